using System;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GamearterInternal;

public class garter : MonoBehaviour
{
	/// <summary>
	/// Cache behind I. It is overwritten on every read of I, so it is never used as a shortcut by
	/// itself.
	/// </summary>
	private static garter _g;

    /// <summary>
    /// Set only by command 7 in apiMnger, and nothing here ever resets it. No code in this class
    /// reads it.
    /// </summary>
    public static bool contentLimitation = false;

    #region JS Integration

    #region GameFocus
    /// <summary>
    /// Focus locks the cursor. When hideCursor is null, visibility is the inverse of focus, so a
    /// focused cursor is hidden. An explicit value overrides this: (true, false) gives a locked but
    /// visible cursor.
    /// </summary>
    public void gameFocus(bool focus, bool? hideCursor = null)
    {
        if (focus)
            Cursor.lockState = CursorLockMode.Locked;
        else
            Cursor.lockState = CursorLockMode.None;

        if (hideCursor != null)
            Cursor.visible = !(bool)hideCursor;
        else
            Cursor.visible = !focus;
    }
    #endregion

    #region Muting
    /// <summary>Mutes current scene</summary>
    public void muteSounds(bool mute)
    {
        // AudioListener.pause halts all audio globally and stays in effect until it is set to
        // false again.
        if (mute)
            AudioListener.pause = true;
        else
            AudioListener.pause = false;
    }
    #endregion

    #region Pausing
    /// <summary>Pauses current scene</summary>
    public void pauseGame(bool pause)
    {
        // A timeScale of 0 freezes physics and anything scaled by Time.deltaTime. Update still
        // runs and unscaled time keeps advancing.
        if (pause)
            Time.timeScale = 0f;
        else
            Time.timeScale = 1f;
        Debug.Log("ga__game paused? " + pause);
    }
    #endregion

    public void protection()
    {
        Debug.Log("ga__api version 0.1.3");
        // Notifies the page's apiManager function before the host check runs.
        Application.ExternalEval("apiManager(3)");

        // A new Protection is created on each call and keeps no state between checks.
        Protection l_protection = new Protection();
        l_protection.Check();
    }

    /// <summary>
    /// <para>calls an Ad</para>
	/// <param name="0">Automatic selection based on cursor.lockstate, use this if the game is only Singleplayer or Multiplayer</param>
	/// <param name="1">Singleplayer mode  -  pauses the game during an ad, does not do actual pausing!</param>
	/// <param name="2">Multiplayer mode</param>
    /// </summary>
    public void callAd(int num = 0)
    {
        CursorLockMode m_set = Cursor.lockState;
        string type = m_set.ToString();
        bool look = Cursor.visible;

        // Adding one turns the 0..2 modes into 1..3, so the leading digit is never zero and the
        // three digits survive as a JavaScript number.
        int merge = num + 1;
        int lookset = 0;
        int looky = 0;

        // A Confined lock state falls through to the error log and leaves lookset at 0.
        if (type == "None")
            lookset = 0;
        else if (type == "Locked")
            lookset = 1;
        else
            Debug.LogErrorFormat("ga__!!! unspecific type of adCall !!! Select 0 for automatic selection, 1 for Singleplayer mode, 2 for multiplayer code");

        if (look)
            looky = 1;
        else
            looky = 0;

        // Example: num 0 with the cursor locked and hidden gives "1" + "1" + "0" = 110. A num
        // above 8 makes the first part two digits long.
        string callCommand = merge.ToString() + lookset.ToString() + looky.ToString();
        Debug.Log("ga_ad call: " + num);

        // The code is passed as a bare numeric literal, not as a quoted string.
        Application.ExternalEval("midrollSurprise (" + callCommand + ")");
    }

    /// <summary>
    /// Entry point for page commands. Numbers outside 0..7 are only logged.
    /// </summary>
    public void apiMnger(int num)
    {
        switch (num)
        {
            case 0://muting
                muteSounds(true);
                break;
            case 1://unmuting
                muteSounds(false);
                break;
            case 2://pausing
                pauseGame(true);
                break;
            case 3://unpausing
                pauseGame(false);
                break;
            case 4://allow focus and hide cursor
                gameFocus(true, null);
                break;
            case 5://prevents focus and shows cursor
                gameFocus(false, null);
                break;
            case 6://allow focus and shows cursor
                // Passing hideCursor false makes the cursor visible while it stays locked.
                gameFocus(true, false);
                break;
            case 7://loaded from a non unity wrapper
                contentLimitation = true;
                break;

            default:
                Debug.Log("ga__!!! unspecific command for Api Manager !!!");
                break;
        }
    }
    #endregion

    public static garter I
    {
        get
        {
            // Every read searches the loaded scenes for an existing component, so a copy placed in
            // a scene is returned as it is.
            _g = FindObjectOfType<garter>();
            if (_g == null)
            {
                Debug.Log("ga__gamearter_api loaded automatically");
                // Only this freshly created copy is marked DontDestroyOnLoad and renamed.
                _g = Instantiate(Resources.Load<garter>("garter_api"));
                if (_g == null)
                    Debug.LogErrorFormat("garter_api prefab is not in a Resources folder.");

                DontDestroyOnLoad(_g.gameObject);
                _g.name = "GameArter_api";
            }
            return _g;
        }
    }
}

namespace GamearterInternal
{
    class Protection
    {
        public void Check()
        {
            string visibleURL = Application.absoluteURL;

            // A URL without any slash skips the whole check.
            if (visibleURL.IndexOf("/") != -1)
            {
                string host = new Uri(visibleURL).Host;
                string[] parts = host.Split('.');
                int length = parts.Length;
                // Keeps the last two host labels: "play.games.example.com" becomes "example.com",
                // so subdomains never affect the result.
                string origurlx = parts[length - 2] + "." + parts[length - 1];

                try
                {
                    // The three names are decrypted on every comparison. The page is accepted if
                    // the host matches any one of them.
                    if ((origurlx != Encryptor(false, "/WYJa49PXAg/oVqK28d9fg==")) && (origurlx != Encryptor(false, "IrSgJ7B2irJUjBXKma0eQg==")) && (origurlx != Encryptor(false, "tcW9cyuvZBbx3AMHyGsMHw==")))
                    {
                        garter.I.apiMnger(2);
                        DisplayMsg(origurlx);
                        // The earlier pause changes the global timeScale, and loading the scene
                        // does not reset it.
                        SceneManager.LoadScene(0);
                        Application.OpenURL("http://www." + Encryptor(false, "/WYJa49PXAg/oVqK28d9fg==") + "/en");
                    }
                }
                catch
                {
                    garter.I.apiMnger(2);
                    DisplayMsg(origurlx);
                    SceneManager.LoadScene(0);
                    Application.OpenURL("http://www." + Encryptor(false, "/WYJa49PXAg/oVqK28d9fg==") + "/en");
                }
            }
        }

        void DisplayMsg(string host = "")
        {
            float width;
            float height;
            #region splashScreen
            // Reuses an object named exactly "Canvas", or creates a bare one carrying only a
            // Canvas component.
            GameObject canvas = GameObject.Find("Canvas");
            if (canvas == null)
            {
                canvas = new GameObject("Canvas");
                canvas.AddComponent<Canvas>();
            }
            RectTransform inCanvas = canvas.GetComponent<RectTransform>();
            if (inCanvas == null)
            {
                inCanvas = canvas.AddComponent<RectTransform>();
            }
            // The size is read once, so the overlay does not follow later canvas resizes.
            width = inCanvas.rect.width;
            height = inCanvas.rect.height;

            GameObject protection = new GameObject("Protection");
            protection.transform.SetParent(canvas.transform);
            protection.AddComponent<Image>();
            Image mainBg = protection.GetComponent<Image>();
            mainBg.rectTransform.localPosition = new Vector3(0, 0, 0);
            mainBg.rectTransform.sizeDelta = new Vector2(width, height);
            // A transparent, full-size root that only groups the panel and the text.
            mainBg.color = Color.clear;

            GameObject background = new GameObject("Background");
            background.transform.SetParent(mainBg.transform);
            background.AddComponent<Image>();
            Image bg = background.GetComponent<Image>();
            bg.rectTransform.localPosition = new Vector3(0, 0, 0);
            // The panel is inset 100 px left and right and 180 px top and bottom. For example, a
            // 1280×720 canvas gives a 1080×360 panel, and the text gets 1060×340.
            bg.rectTransform.sizeDelta = new Vector2(width - 200, height - 360);
            bg.color = new Color32(31, 13, 19, 205);
            #endregion
            #region text
            GameObject textbox = new GameObject("message");
            // The text is a later sibling of the panel under the same root, so it draws on top of
            // it.
            textbox.transform.SetParent(protection.transform);
            textbox.AddComponent<Text>();
            Text textie = textbox.GetComponent<Text>();
            textie.rectTransform.sizeDelta = new Vector2(width - 220, height - 380);
            Font ArialFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
            textie.font = ArialFont;
            // Best fit shrinks the font between 22 and 15 to fit the box.
            textie.resizeTextForBestFit = true;
            textie.resizeTextMaxSize = 22;
            textie.resizeTextMinSize = 15;
            textie.alignment = TextAnchor.MiddleCenter;
            textie.material = ArialFont.material;
            textie.text = host + " has published this game illegally.\n Play the game at www.arcadeportal.example";
            textie.rectTransform.localPosition = new Vector3(0, 0, 0);
            #endregion
        }

        /// <summary>
        /// Rijndael with a 32-byte key and the default 128-bit block acts as AES-256, used here in
        /// ECB mode with PKCS7 padding. Encryption goes UTF-8 → cipher → Base64, and decryption
        /// reverses it. Bad Base64 throws FormatException and bad padding throws
        /// CryptographicException.
        /// </summary>
        string Encryptor(bool encrypt, string text)
        {
            // The key must stay exactly 32 UTF-8 bytes to remain a valid key size.
            byte[] key = System.Text.Encoding.UTF8.GetBytes("12345678901234567890123456789012");

            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = key;
            rijndael.Mode = CipherMode.ECB;
            rijndael.Padding = PaddingMode.PKCS7;
            if (encrypt)
            {
                byte[] toEncrypt = System.Text.Encoding.UTF8.GetBytes(text);
                ICryptoTransform encryptor = rijndael.CreateEncryptor();
                byte[] encryptedBytes = encryptor.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);

                string e_enter = Convert.ToBase64String(encryptedBytes, 0, encryptedBytes.Length);
                return e_enter;
            }
            else
            {
                byte[] toDecrypt = Convert.FromBase64String(text);
                ICryptoTransform decryptor = rijndael.CreateDecryptor();
                byte[] decryptedBytes = decryptor.TransformFinalBlock(toDecrypt, 0, toDecrypt.Length);

                string d_enter = System.Text.Encoding.UTF8.GetString(decryptedBytes);
                return d_enter;
            }
        }
    }
}
