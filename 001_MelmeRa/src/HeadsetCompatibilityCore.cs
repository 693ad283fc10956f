/*
 * Keeps a local cache of headset thumbnails and configuration files under the app's persistent
 * data folder, syncs it with a remote server, and picks the configuration entry closest to the
 * current screen. Start either loads the cache at once or, when no version is stored, goes
 * straight to the server. CheckUpdate compares the server version with the stored one and, on a
 * change, UpdateFiles prunes old entries, downloads files, saves the new version and reloads.
 * LoadHeadsets rebuilds the list that GetHeadsets hands out and sets dataIsReady. GetConf reads
 * one headset's JSON and passes it to WhichToUse. Failed requests reschedule themselves through
 * Invoke rather than throwing.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace MelmeRa
{
	
	/// <summary>
	/// One entry per cached headset: name is the thumbnail file name without its extension, thumb
	/// the raw file bytes, and isSupported whether a .conf file with the same name exists.
	/// </summary>
	[System.Serializable]
	public class HeadsetsButtonData
	{
		public string name;
		public byte[] thumb;
		public bool isSupported;
	}

	/// <summary>
	/// One profile from a conf file; deviceScreen holds the target screen's width and height in
	/// pixels in x and y and its dpi in z, which WhichToUse compares with Screen.
	/// </summary>
	[System.Serializable]
	public class HeadsetsConfigurationData
	{
		public Vector2 size;
		public Vector2 positions;
		public Vector2 distortionCoefficients;
		public Vector3 deviceScreen;


	}
	/// <summary>
	/// Root object for JsonUtility, so a conf file must hold a JSON object with a headsetList
	/// array.
	/// </summary>
	[System.Serializable]
	public class HeadsetsConfigurationDataList
	{
		public List<HeadsetsConfigurationData> headsetList;
		
		
	}
	
	public class HeadsetCompatibilityCore : MonoBehaviour
	{
		
		/// <summary>
		/// Set by Awake to the first instance; later instances remove themselves.
		/// </summary>
		public static HeadsetCompatibilityCore instance;
		/// <summary>
		/// Rebuilt from disk by each LoadHeadsets call; GetHeadsets returns this same list, so
		/// callers see it cleared and refilled after an update.
		/// </summary>
		List<HeadsetsButtonData> allHeadsets = new List<HeadsetsButtonData> ();
		
		/// <summary>
		/// Base address for the version, list and file requests; each request appends its own
		/// action query.
		/// </summary>
		string URL_Com = "http://toolverification.vendor.example/MCSDK/HEADSETS/";
		/// <summary>
		/// Folders below Application.persistentDataPath; the files inside them are named after the
		/// server's headset names plus .thumb or .conf.
		/// </summary>
		string PATH_HeadsetThumbFile ="/mcsdkdata/headset/thumb/";
		string PATH_HeadsetConfFile = "/mcsdkdata/headset/conf/";
		/// <summary>
		/// Same folder MelmeRaUtility uses for its keys, so the stored version file sits beside
		/// those.
		/// </summary>
		string PATH_MergePrefs = "/mcsdkdata/playerprefs/";
		
		[HideInInspector]
		public bool debug = false;
		/// <summary>
		/// Version stored on disk and the one just read from the server; newVersion is written to
		/// disk only after every download in UpdateFiles succeeds.
		/// </summary>
		string currVersion ="";
		string newVersion ="";
		
		bool isDataReady = false;
		
		/// <summary>
		/// Creates the three cache folders up front so later GetFiles and WriteAllBytes calls do
		/// not fail on a missing directory.
		/// </summary>
		void Awake()
		{
			if (instance != null) {
				Debug.LogError("More than 1 HeadsetCompatibilityCore!!!");
				// Removes only this component, not its GameObject.
				DestroyImmediate(this);
			} else {
				instance = this;
				if (!Directory.Exists (Application.persistentDataPath + PATH_HeadsetThumbFile)) {
					Directory.CreateDirectory (Application.persistentDataPath + PATH_HeadsetThumbFile);
				}	
				if (!Directory.Exists (Application.persistentDataPath + PATH_HeadsetConfFile)) {
					Directory.CreateDirectory (Application.persistentDataPath + PATH_HeadsetConfFile);
				}		
				if (!Directory.Exists (Application.persistentDataPath + PATH_MergePrefs)) {
					Directory.CreateDirectory (Application.persistentDataPath + PATH_MergePrefs);
				}		
			}
		}
		public List<HeadsetsButtonData> GetHeadsets()
		{
			return allHeadsets;
		}
		public bool dataIsReady
		{
			get {return isDataReady;}
		}
		void Start()
		{
			// An empty string means no version file exists, so nothing has been downloaded yet.
			currVersion = GetString ("MergeHeadsetVersion");
			if(currVersion =="")
			{
				// first time so start update right away
				StartCheckUpdate ();
			}
			else
			{
				
				LoadHeadsets();
				// check for update 2 second later so it doesn't slow down the loading time
				Invoke ("StartCheckUpdate",2f);
			}
			
			
		}
		
		
		
		/// <summary>
		/// Reads the bytes of each .thumb file and marks the headset supported when a conf of the
		/// same name exists; a headset whose conf an update removed stays listed but unsupported.
		/// </summary>
		void LoadHeadsets ()
		{
			allHeadsets.Clear ();
			
			DirectoryInfo dir = new DirectoryInfo (Application.persistentDataPath + PATH_HeadsetThumbFile);
			
			FileInfo[] info = dir.GetFiles ("*.thumb");
			foreach (FileInfo f in info) {
				HeadsetsButtonData newheadsetData = new HeadsetsButtonData ();
				
				newheadsetData.name = f.Name.Replace (".thumb","");
				newheadsetData.thumb = File.ReadAllBytes (Application.persistentDataPath + PATH_HeadsetThumbFile+f.Name);
				newheadsetData.isSupported = File.Exists (Application.persistentDataPath + PATH_HeadsetConfFile + newheadsetData.name + ".conf");
				allHeadsets.Add (newheadsetData);
			}
			// Set true after the first load and never reset, so it only tells that the list has
			// been filled once.
			isDataReady = true;
		}
		
		
		/// <summary>
		/// While offline, the check is retried every 300 seconds until a request can be made.
		/// </summary>
		void StartCheckUpdate ()
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine (CheckUpdate ());
			}
			else
			{
				Invoke ("StartCheckUpdate", 300f);
			}
		}
		/// <summary>
		/// A successful reply that differs from currVersion in any way starts the file update; a
		/// failed request retries after 300 seconds, and a matching version ends the checks for
		/// this session.
		/// </summary>
		IEnumerator CheckUpdate ()
		{
			if (debug)
				Debug.Log ("Start Check Update");
			WWW mywww = new WWW (URL_Com + "?action=version");
			yield return mywww;
			
			if (String.IsNullOrEmpty (mywww.error))
			{
				if (mywww.text != currVersion)
				{
					newVersion = mywww.text;
					StartUpdateFiles ();
				}
				else
				{
					if (debug)
						Debug.LogWarning ("DB Version Are Same");
				}
			}
			else
			{
				// some how can't get model text
				if (debug)
					Debug.LogError ("mywww.error - " + mywww.error);
				Invoke ("StartCheckUpdate", 300f);
			}
			
			
		}
		/// <summary>
		/// Retries every 120 seconds while offline; UpdateFiles uses the same delay after its own
		/// failures.
		/// </summary>
		void StartUpdateFiles ()
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine (UpdateFiles ());
				
				
			}
			else
			{
				Invoke ("StartUpdateFiles", 120f);
			}
		}
		/// <summary>
		/// Deletes each cached thumbnail whose name is not in the server list, together with its
		/// conf if one exists.
		/// </summary>
		void RemoveUnsupport (List<string> strArray)
		{
			DirectoryInfo dir = new DirectoryInfo (Application.persistentDataPath + PATH_HeadsetThumbFile);
			
			FileInfo[] info = dir.GetFiles ("*.thumb");
			foreach (FileInfo f in info) {
				string temp = f.Name.Replace (".thumb","");
				if (!strArray.Contains (temp))
				{
					
					File.Delete (Application.persistentDataPath + PATH_HeadsetThumbFile + f.Name);
					
					if (File.Exists (Application.persistentDataPath + PATH_HeadsetConfFile + temp + ".conf"))
					{
						File.Delete (Application.persistentDataPath + PATH_HeadsetConfFile + temp + ".conf");
					}
					
				}
			}
			
		}
		
		/// <summary>
		/// Pulls the comma-separated name list, prunes stale entries, then downloads each named
		/// thumb and conf in turn. A failed download disposes its requests, schedules
		/// StartUpdateFiles in 120 seconds and stops. The version stays unsaved, so the whole run
		/// repeats next time, while files already written remain.
		/// </summary>
		IEnumerator UpdateFiles ()
		{
			if (debug)
				Debug.Log ("Start File Update");
			WWW mywww = new WWW (URL_Com + "?action=file&arg=list");
			yield return mywww;
			
			if (String.IsNullOrEmpty (mywww.error))
			{
				string allFiles = mywww.text;
				// Example: a reply of "a,b,,c" gives four entries, and the loop below skips the
				// empty one.
				string[] strArray = allFiles.Split (',');
				
				RemoveUnsupport(new List<string>(strArray));
				
				
				for (int i = 0; i < strArray.Length; i++)
				{
					
					// Names that would resolve outside the cache folders or into a subfolder fail
					// IsInFolder and are neither downloaded nor written.
					if (strArray[i] != ""
						&& IsInFolder (Application.persistentDataPath + PATH_HeadsetThumbFile, Application.persistentDataPath + PATH_HeadsetThumbFile + strArray[i] + ".thumb")
						&& IsInFolder (Application.persistentDataPath + PATH_HeadsetConfFile, Application.persistentDataPath + PATH_HeadsetConfFile + strArray[i] + ".conf"))
					{
						
						WWW thumbDownload = new WWW (URL_Com + "?action=file&arg=" + strArray[i] + ".thumb");
						yield return thumbDownload;
						
						// The thumb is held in memory and written only after the conf request
						// succeeds, so a failed conf request leaves both files of this headset
						// unchanged.
						if (!String.IsNullOrEmpty (thumbDownload.error))
						{
							if (debug)
								Debug.LogError ("error - Download MelmeRa.dat Server Error");
							thumbDownload.Dispose ();
							Invoke ("StartUpdateFiles", 120f);
							yield break;
						}
						
						WWW confDownload = new WWW (URL_Com + "?action=file&arg=" + strArray[i] + ".conf");
						yield return confDownload;
						if (String.IsNullOrEmpty (confDownload.error))
						{
							// A body of exactly none means the server has no profile for this
							// headset.
							if (confDownload.text != "none")
							{
								File.WriteAllBytes (Application.persistentDataPath + PATH_HeadsetConfFile + strArray[i] + ".conf", confDownload.bytes);
							}
							else if (File.Exists (Application.persistentDataPath + PATH_HeadsetConfFile + strArray[i] + ".conf"))
							{
								// The headset has no configuration any more, so it is no longer supported.
								File.Delete (Application.persistentDataPath + PATH_HeadsetConfFile + strArray[i] + ".conf");
							}
							
							File.WriteAllBytes (Application.persistentDataPath + PATH_HeadsetThumbFile + strArray[i] + ".thumb", thumbDownload.bytes);
							thumbDownload.Dispose ();
							confDownload.Dispose ();
							
						}
						else
						{
							if (debug)
								Debug.LogError ("error - Download MelmeRa.dat Server Error");
							thumbDownload.Dispose ();
							confDownload.Dispose ();
							Invoke ("StartUpdateFiles", 120f);
							yield break;
						}
					}
					
					
					
				} // end for
				
				if (debug)
					Debug.Log ("Done All File Download");
				mywww.Dispose ();
				// Reached only when every download succeeded; saving the version here keeps the
				// next CheckUpdate from repeating the run.
				currVersion = newVersion;
				SetString ("MergeHeadsetVersion", newVersion);
				LoadHeadsets ();
				
			}
			else
			{
				if (debug)
					Debug.LogError ("error - Download MelmeRa.xml Server Error");
				mywww.Dispose ();
				Invoke ("StartUpdateFiles", 120f);
				
			}
			
			
		}
		
		/// <summary>
		/// Resolves both paths and accepts path only when it starts with folder plus a trailing
		/// separator and has no further separator after that, so it names a file directly inside
		/// folder. Example: folder/x.conf passes, while folder/sub/x.conf and folder/../x.conf do
		/// not. Any exception from GetFullPath, such as one caused by invalid characters, gives
		/// false.
		/// </summary>
		private static bool IsInFolder (string folder, string path)
		{
			try
			{
				string root = Path.GetFullPath (folder);
				if (!root.EndsWith (Path.DirectorySeparatorChar.ToString ()))
				{
					root += Path.DirectorySeparatorChar;
				}
				string full = Path.GetFullPath (path);
				return full.StartsWith (root, StringComparison.Ordinal)
					&& full.IndexOf (Path.DirectorySeparatorChar, root.Length) < 0;
			}
			catch (Exception)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Stores each key as one text file in the prefs folder; a missing file reads as an empty
		/// string.
		/// </summary>
		string GetString (string key)
		{
			if (File.Exists (Application.persistentDataPath + PATH_MergePrefs + key))
			{
				return File.ReadAllText (Application.persistentDataPath + PATH_MergePrefs + key);
			}
			else
				return "";
		}
		void SetString (string key, string value)
		{
			
			if (!Directory.Exists (Application.persistentDataPath + PATH_MergePrefs))
			{
				Directory.CreateDirectory (Application.persistentDataPath + PATH_MergePrefs);
			}
			File.WriteAllText (Application.persistentDataPath + PATH_MergePrefs + key, value);
		}
		
		
		/// <summary>
		/// Returns null when the headset has no conf file; otherwise the parsed list goes to
		/// WhichToUse, which may also return null.
		/// </summary>
		public HeadsetsConfigurationData GetConf (string name)
		{
			// read the conf file and return the data
			
			if (File.Exists (Application.persistentDataPath + PATH_HeadsetConfFile + name + ".conf"))
			{
				string confText = File.ReadAllText (Application.persistentDataPath + PATH_HeadsetConfFile + name + ".conf");
				
				HeadsetsConfigurationDataList dataListTemp = JsonUtility.FromJson<HeadsetsConfigurationDataList> (confText);
				
				return WhichToUse (dataListTemp);
				
			}
			else
				return null;
		}

		/// <summary>
		/// Collects the profiles whose stored screen lies within pixelRange pixels in width and
		/// height and within dpiRange in dpi of the current screen. After each empty round it
		/// widens the ranges, for at most five rounds. On devices dpi grows 4x and pixels 3x per
		/// round (20/100, 80/300, 320/900, 1280/2700, 5120/8100); in the editor they grow 5x and
		/// 4x.
		/// </summary>
		HeadsetsConfigurationData WhichToUse (HeadsetsConfigurationDataList dataListTemp)
		{
			
			float dpiRange = 20;
			float pixelRange = 100;
			
			
			List<HeadsetsConfigurationData> listData = new List<HeadsetsConfigurationData> ();
			
			int count = 0;
			while (true)
			{
				if(debug)
					Debug.Log("Screen = "+Screen.width+"  "+Screen.height+"   DPI="+Screen.dpi);
				foreach (HeadsetsConfigurationData cData in dataListTemp.headsetList)
				{
					if (Mathf.Abs (cData.deviceScreen.x - Screen.width)	<= pixelRange
						&& Mathf.Abs (cData.deviceScreen.y - Screen.height) <= pixelRange
						&& Mathf.Abs (cData.deviceScreen.z - Screen.dpi) <= dpiRange)
					{
						// A copy holds the difference, so the conf returned keeps its real screen.
						HeadsetsConfigurationData difference = new HeadsetsConfigurationData ();
						difference.size = cData.size;
						difference.positions = cData.positions;
						difference.distortionCoefficients = cData.distortionCoefficients;
						difference.deviceScreen = new Vector3(Mathf.Abs (cData.deviceScreen.x - Screen.width), Mathf.Abs(cData.deviceScreen.y - Screen.height),
						                                 Mathf.Abs(cData.deviceScreen.z - Screen.dpi));
						listData.Add (difference);
					}
				}
				
				if(debug)
					Debug.LogWarning("dataListTemp.headsetList = "+dataListTemp.headsetList.Count+"  After Count = "+listData.Count);
				count+=1;
				
				
				if (listData.Count != 0)
				{
					break;
				}
				else
				{
					if(count >= 5)
					{
						break;
					}
					
					if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
					{
						dpiRange *= 5;
						pixelRange *= 4;
					}
					else
					{
						dpiRange *= 4;
						pixelRange *= 3;
					}
				}
			}
			
			if (listData.Count == 0)
			{
				Debug.LogWarning("None Match Find.");
				return null;
			}
			
			// Starts from a difference of 5000 on every axis and takes each candidate whose
			// differences are all no larger than the current pick's. A candidate that is closer on
			// one axis but further on another does not replace the pick, and a candidate over 5000
			// on any axis is never taken.
			HeadsetsConfigurationData returnData = new HeadsetsConfigurationData ();
			returnData.deviceScreen = new Vector3 (5000, 5000, 5000);
			bool found = false;
			foreach (HeadsetsConfigurationData hData in listData)
			{
				
				
				if (hData.deviceScreen.x <= returnData.deviceScreen.x && hData.deviceScreen.y <= returnData.deviceScreen.y && hData.deviceScreen.z <= returnData.deviceScreen.z)
				{
					returnData = hData;
					found = true;
				}
				
				
			}
			if (found)
			{
				// The pick is a copy holding differences, so this loop finds the original profile
				// with the same size, positions and distortion to return; if several match, the
				// last one wins.
				foreach (HeadsetsConfigurationData cData in dataListTemp.headsetList)
				{
					if (cData.distortionCoefficients == returnData.distortionCoefficients && cData.positions == returnData.positions && cData.size == returnData.size)
					{
						returnData = cData;
					}
				}
				
				if (debug)
					Debug.LogWarning ("Data Return : " + returnData.deviceScreen + "    " + returnData.distortionCoefficients + "    " + returnData.positions + "    " + returnData.size);
				return returnData;
			}
			else
			{
				if (debug)
					Debug.LogWarning ("Return Null Data End");
				
				return null;
			}
		}
	}
}
