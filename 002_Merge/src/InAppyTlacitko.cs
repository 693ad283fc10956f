/*
 * Drives one in-app purchase button. Proved finds the InAppy_moje object in the scene and either
 * restores purchases or buys the product ID picked from one of three ID arrays by type and
 * IDIndex. On enable, a restore button hides itself on Android. Any other button starts a
 * coroutine that waits for the static store controller, then shows the product's title and price
 * and locks the button if a receipt already exists. Regaining application focus runs the enable
 * logic again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class InAppyTlacitko : MonoBehaviour
{
    public enum TypInappu
    {
        NonConsumable,
        Consumable,
        Subscription,
        ObnoveniNakupu,
    }

    [Header("Nastaveni")]
    [Tooltip("Obnoveni Nakupu bude na Androidu skryte (build)\nOstatni polozky pak nic nedelaji")]
    public TypInappu typInappu;
    /// <summary>
    /// Used directly as an index into the ID array for the chosen type, so it must also be below
    /// that array's length.
    /// </summary>
    [Range(0, 10)]
    public int IDIndex;
    [Space]
    public Button tlacitkoInappu;
    public Text textJmenoInappu;
    public Text textCenaInappu;

    [Header("Inapp popisky")]
    [Tooltip("Jmeno inappu ktere se odstrani, pro dodatecne texty")]
    public string jmenoSmaz = " (Voxel Fly VR)";

    /// <summary>
    /// Stops OnEnable and focus regains from starting a second polling coroutine. It stays true
    /// once the labels are set, so they are only refreshed after a disable and enable.
    /// </summary>
    bool popiskyVolany = false;

    public void Proved()
    {
        InAppy_moje s_InAppy = GameObject.FindObjectOfType<InAppy_moje>();

        if (typInappu == TypInappu.ObnoveniNakupu)
        {
            s_InAppy.ObnoveniNakupu();
        }
        else
        {
            s_InAppy.BuyProductID(VratIdentifikator());
        }
    }

    string VratIdentifikator()
    {
        InAppy_moje s_InAppy = GameObject.FindObjectOfType<InAppy_moje>();

        switch (typInappu)
        {

            case TypInappu.NonConsumable: return s_InAppy.IDNonConsumable[IDIndex];
            case TypInappu.Consumable: return s_InAppy.IDConsumable[IDIndex];
            case TypInappu.Subscription: return s_InAppy.IDSubscription[IDIndex];

            // Only ObnoveniNakupu reaches this, and that type never asks for an ID.
            default: return string.Empty;
        }
    }

    void OnEnable()
    {
        if (typInappu == TypInappu.ObnoveniNakupu)
        {

            if (Application.platform == RuntimePlatform.Android)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (!popiskyVolany)
                StartCoroutine(NastavPopisky());
        }
    }

    // Deactivation stops a pending load, so the next enable starts it again.
    void OnDisable()
    {
        popiskyVolany = false;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
            OnEnable();
    }

    IEnumerator NastavPopisky()
    {

        if (textJmenoInappu != null)
        {
            textJmenoInappu.text = "LOADING ...";
        }
        if (textCenaInappu != null)
        {
            textCenaInappu.text = string.Empty;
        }

        popiskyVolany = true;

        Product s_Produkt = null;

        // Polls once a second until the store controller exists and returns a product for this ID.
        while (s_Produkt == null)
        {
            if (InAppy_moje.m_StoreController != null)
            {
                s_Produkt = InAppy_moje.m_StoreController.products.WithID(VratIdentifikator());
            }

            // Leaves as soon as the product is found, skipping one more second of waiting.
            if (s_Produkt != null) break;

            yield return new WaitForSeconds(1f);
        }

        if (s_Produkt != null)
        {
            //kdyz uz mame produkt koupeny, tak nepovolim koupi
            if (tlacitkoInappu != null && s_Produkt.hasReceipt)
            {
                tlacitkoInappu.interactable = false;
            }

            if (textJmenoInappu != null)
            {
                //editor
                if (Application.isEditor)
                {
                    textJmenoInappu.text = "INAPP NAME";
                }
                else
                {
                    // Cuts the jmenoSmaz suffix from the store title, so the app name appended to
                    // the product title is not shown.
                    textJmenoInappu.text = s_Produkt.metadata.localizedTitle.Replace(jmenoSmaz, string.Empty);
                }
            }
            if (textCenaInappu != null)
            {
                // Price and currency code joined by a space, for example 0.99 and EUR give "0.99
                // EUR".
                textCenaInappu.text = s_Produkt.metadata.localizedPrice.ToString() + " " + s_Produkt.metadata.isoCurrencyCode;
            }
        }
    }
}
