/*
 * Keeps a local copy of a dataset made of an XML file and a binary file in the app's persistent
 * data folder, and rewrites the XML's size and face offsets to match
 * NorvaRen.instance.cubeScaleFactor. Awake claims the single instance, creates the folders, and
 * then either seeds both files from Resources or rescales the existing XML. Start then begins a
 * polling chain that asks a server for a version string and downloads both files when it differs.
 * Offline or failed steps reschedule themselves with Invoke. The XML is edited by replacing text
 * between fixed fragments, not by parsing it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MelmeRa
{

    public class MergeMultiTargetCore : MonoBehaviour
    {

        /// <summary>
        /// Holds the first instance to run Awake; any later copy destroys its own GameObject.
        /// </summary>
        private static MergeMultiTargetCore s_ins;

        public static MergeMultiTargetCore instance
        {
            get { return s_ins; }
        }

        /// <summary>
        /// Full path of the local XML, set in Awake; it stays null until an instance has woken.
        /// </summary>
        public static string DataSet { get; private set; }

        private string URL_Com = "http://updates.example/MCSDK/MULTICUBE/";

        /// <summary>
        /// Read from the prefs file in Start and empty when no version was saved, so any non-empty
        /// server reply then counts as new.
        /// </summary>
        private string currVersion = "";
        /// <summary>
        /// Holds the server's version between CheckUpdate and UpdateFiles; it is saved only after
        /// both files are written.
        /// </summary>
        private string newVersion = "";

        /// <summary>
        /// Both paths start and end with a slash, so they join persistentDataPath and a file name
        /// by plain concatenation.
        /// </summary>
        private string PATH_MultiFile = "/mcsdkdata/multicube/";
        private string PATH_MergePrefs = "/mcsdkdata/playerprefs/";

        [HideInInspector]
        public bool debug = false;

        void Awake()
        {
            // A second instance returns here before it touches s_ins or any file.
            if (instance != null)
            {
                Destroy(this.gameObject);
                if (debug) Debug.LogError("More Than 1 MergeMultiTargetCore!!!");
                return;
            }

            s_ins = this;

            DataSet = Application.persistentDataPath + "/mcsdkdata/multicube/MelmeRa.xml";

            if (!Directory.Exists(Application.persistentDataPath + PATH_MultiFile))
            {
                Directory.CreateDirectory(Application.persistentDataPath + PATH_MultiFile);
            }

            if (!Directory.Exists(Application.persistentDataPath + PATH_MergePrefs))
            {
                Directory.CreateDirectory(Application.persistentDataPath + PATH_MergePrefs);
            }

            // If either file is missing, both are rewritten from Resources, so the pair always
            // comes from one source.
            if (!File.Exists(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.xml") || !File.Exists(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.dat"))
            {
                LoadInitData();
            }
            else
            {
                // This is an exact float comparison with the factor saved at the last rescale; on
                // a mismatch the existing XML is rescaled rather than replaced.
                if(MelmeRaUtility.GetFloat("cubeScaleFactor") != NorvaRen.instance.cubeScaleFactor)
                {
                    StartCoroutine(UpdateScale());
                }
            }

        }

        IEnumerator UpdateScale()
        {
            string content = File.ReadAllText(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.xml");
            // The file text is already read; the rewrite waits frame by frame until Camera.main
            // exists.
            while(Camera.main == null)
            {
                yield return null;
            }
            content = ScaleFactorTheXML(content);
            File.WriteAllText(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.xml", content);
            // The factor is saved only after the write, so a rescale that does not finish is tried
            // again on a later run.
            MelmeRaUtility.SetFloat("cubeScaleFactor", NorvaRen.instance.cubeScaleFactor);
        }

        // Each value is replaced together with its tags, so the same number elsewhere is kept.
        string ScaleFactorTheXML(string XMLData)
        {
            // Sets the size attribute to the factor twice, e.g. factor 0.1 gives size="0.1 0.1".
            // Invariant culture keeps a dot as the decimal point.
            string StartTag = "size=\"";
            string EndTag = "\"/>";
            string strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + NorvaRen.instance.cubeScaleFactor.ToString(CultureInfo.InvariantCulture) + " " + NorvaRen.instance.cubeScaleFactor.ToString(CultureInfo.InvariantCulture) + EndTag);

            // Each face sits half the factor from the centre: factor 0.1 gives 0.05, written after
            // the fixed minus sign for Left, Back and Bottom.
            string scaleFactor = (NorvaRen.instance.cubeScaleFactor / 2.0f).ToString(CultureInfo.InvariantCulture);
            // Each start fragment holds the face name and the fixed coordinates before the offset,
            // and each end fragment holds those after it, so only the offset on that face's axis
            // is swapped.
            StartTag = "Left\" translation=\"-";
            EndTag = " 0 0\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);
            StartTag = "Right\" translation=\"";
            EndTag = " 0 0\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);
            StartTag = "Front\" translation=\"0 0 ";
            EndTag = "\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);
            StartTag = "Back\" translation=\"0 0 -";
            EndTag = "\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);
            StartTag = "Top\" translation=\"0 ";
            EndTag = " 0\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);
            StartTag = "Bottom\" translation=\"0 -";
            EndTag = " 0\" rotation";
            strExtract = ExtractString(XMLData, StartTag, EndTag);
            XMLData = XMLData.Replace(StartTag + strExtract + EndTag, StartTag + scaleFactor + EndTag);

            // ExtractString reads only the first match of each fragment, but Replace changes every
            // occurrence of that exact text.
            return XMLData;
        }

        void LoadInitData()
        {
            if (debug) Debug.Log("Load Merge Initdata");

            TextAsset xmlFile = Resources.Load("MelmeRa") as TextAsset;
            // The bundled XML is rescaled before its first write, so the file on disk always
            // carries the current factor.
            string DataText = ScaleFactorTheXML(xmlFile.text);

            File.WriteAllText(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.xml", DataText);

            TextAsset datFile = Resources.Load("MelmeRaDat") as TextAsset;

            File.WriteAllBytes(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.dat", datFile.bytes);

            Resources.UnloadAsset(xmlFile);
            Resources.UnloadAsset(datFile);
        }

        void Start()
        {
            // The result is empty when the prefs file does not exist yet.
            currVersion = GetString("MergeMultiTargetVersion");

            StartCheckUpdate();
        }

        void StartCheckUpdate()
        {
            // When offline, the method retries itself every 300 seconds; Invoke finds it by name,
            // so renaming it stops the retry.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(CheckUpdate());
            }
            else
            {
                Invoke("StartCheckUpdate", 300);
            }
        }

        IEnumerator CheckUpdate()
        {
            if (debug) Debug.Log("Start Check Update");

            WWW mywww = new WWW(URL_Com + "?action=version");
            yield return mywww;

            if (string.IsNullOrEmpty(mywww.error))
            {
                // Any different text counts as an update, not only a higher version.
                if (mywww.text != currVersion)
                {
                    newVersion = mywww.text;
                    StartUpdateFiles();
                }
                else
                {
                    if (debug) Debug.LogWarning("DB Version Are Same");
                }
            }
            else
            {
                if (debug) Debug.LogError("mywww.error - " + mywww.error);
                // Only an error schedules another check; when the versions match, no further check
                // runs in this session.
                Invoke("StartCheckUpdate", 300);
            }
            mywww.Dispose();
        }

        void StartUpdateFiles()
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                StartCoroutine(UpdateFiles());
            }
            else
            {
                Invoke("StartUpdateFiles", 120);
            }
        }

        IEnumerator UpdateFiles()
        {
            if (debug) Debug.Log("Start File Update");
            // The dat request starts only after the XML arrives without error, and a failure of
            // either download retries the whole pair after 120 seconds.
            WWW mywww = new WWW(URL_Com + "?action=file&arg=MelmeRa.xml");
            yield return mywww;
            if (!string.IsNullOrEmpty(mywww.error))
            {
                if (debug) Debug.LogError("error - Download MelmeRa.xml Server Error");
                mywww.Dispose();
                Invoke("StartUpdateFiles", 120);
            }
            else
            {
                WWW mywwwD = new WWW(URL_Com + "?action=file&arg=MelmeRa.dat");
                yield return mywwwD;
                if (!string.IsNullOrEmpty(mywwwD.error))
                {
                    if (debug) Debug.LogError("error - Download MelmeRa.dat Server Error");
                    mywww.Dispose();
                    mywwwD.Dispose();
                    Invoke("StartUpdateFiles", 120);
                }
                else
                {
                    // The server XML is rescaled to the local factor before it replaces the local
                    // copy.
                    string refile = ScaleFactorTheXML(mywww.text);
                    File.WriteAllText(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.xml", refile);
                    File.WriteAllBytes(Application.persistentDataPath + PATH_MultiFile + "MelmeRa.dat", mywwwD.bytes);

                    mywww.Dispose();
                    mywwwD.Dispose();

                    // The version is saved last, so if a write throws first, the old version stays
                    // and the next start downloads again.
                    SetString("MergeMultiTargetVersion", newVersion);
                    if (debug) Debug.Log("Done File Update");
                }
            }
        }

        /// <summary>
        /// Each key is one file under PATH_MergePrefs, and the file's whole text is the value.
        /// </summary>
        string GetString(string key)
        {
            if (File.Exists(Application.persistentDataPath + PATH_MergePrefs + key))
            {
                return File.ReadAllText(Application.persistentDataPath + PATH_MergePrefs + key);
            }
            else
            {
                return "";
            }

        }

        void SetString(string key, string value)
        {
            // The folder is created again here in case it was removed after Awake.
            if (!Directory.Exists(Application.persistentDataPath + PATH_MergePrefs))
            {
                Directory.CreateDirectory(Application.persistentDataPath + PATH_MergePrefs);
            }

            File.WriteAllText(Application.persistentDataPath + PATH_MergePrefs + key, value);
        }

        //Get String Method
        private String ExtractString(String sourceStr, String startTag, String endTag)
        {
            // The value starts just after the start fragment, and the search for the end fragment
            // begins there, so the nearest following end is used.
            int iStartPos = sourceStr.IndexOf(startTag) + startTag.Length;
            int iEndPos = sourceStr.IndexOf(endTag, iStartPos);

            // Returns an empty string when no end fragment follows or nothing lies between the
            // two.
            if (iEndPos == -1 || iStartPos == iEndPos)
            {
                return "";
            }
            else
            {
                return sourceStr.Substring(iStartPos, iEndPos - iStartPos);
            }
        }

    }

}
