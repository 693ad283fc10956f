/*
 * Handles a device-bound user account through an in-app web page, then asks a server for the
 * account fields that page produced. Awake registers a single instance, appends the device
 * identifier to each endpoint and routes the browser's close, back-button and JavaScript "close"
 * events to FullClose. Each opened page carries a fresh communication code in lastComCode, and
 * GetSignupResult sends that code back to fetch UID, PID, cube code and name. Those fields and the
 * derived status are saved as one small file per key and reloaded by CheckUserLocalLogin. Callers
 * get loginClose, then loginResult with the user name; in editors or debugMode, rotating fake
 * users replace all network work.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

namespace MelmeRa
{
	public class MergeUserAccount : MonoBehaviour {

        /// <summary>
        /// Assigned in Awake; a second component finding it already set removes itself instead.
        /// </summary>
        public static MergeUserAccount instance;

		/// <summary>
		/// The integers match what is stored under "UserState" and decoded by SetUserStatus;
		/// UpdateStatus picks one from which of UID, cube code and PID are non-empty.
		/// </summary>
		public enum UserStatusEnum { 
			none = 0,
			code = 1,     // signup, not connected code
			email = 2,    // no profile, connected code/email
			bothNoProfile = 3, // fill profile, connected code/email
			both = 4      // all good
        }

		
		private UserStatusEnum userStatus = UserStatusEnum.none;
		public UserStatusEnum UserStatus{get{ return userStatus; }}
		
		public UserSetupCall loginResult;
		public UserSetupCallDone loginClose;

		/// <summary>
		/// Awake appends the device identifier once; these two already have a query string, so
		/// "&amp;UDID=" is added, while the two account endpoints get "?UDID=".
		/// </summary>
		private string URL_Default = "https://base.vendor.example?product=cube";
		private string URL_ProfileDefault = "https://base.vendor.example/?action=profiles";
		private string URL_LookUp =  "https://accounts.vendor.example/lookup";
		private string URL_Com = "https://accounts.vendor.example/com";
		
		private string UDID = "";
		
		private string currCubeCode = "";
		private string currUName;
		private string currUID; // UID - connected email
		private string currPID;
		/// <summary>
		/// Overwritten by every GenerateComCode call, so the result fetch always matches the most
		/// recently opened page.
		/// </summary>
		private string lastComCode  = "";
		
		/// <summary>
		/// Relative to Application.persistentDataPath; each key becomes a file name inside this
		/// folder.
		/// </summary>
		private string PATH_MergePrefs = "/mcsdkdata/playerprefs/";
		
		bool isFirstTimeRun = true;
		
		public bool debug = false;
		
		public string UserName{get{return currUName;}}
        public string UserID{get{ return currPID; }}

        // Debug log in
        public bool debugMode = false;
        /// <summary>
        /// Cycles 0 to 5 in NextDebugUser.
        /// </summary>
        private int currUserIndex = 0;

		private bool isCancelTitleOpen = false;

		void Awake()
		{
			if (instance != null)
			{
				Debug.LogError("More than 1 MergeUserAccount!!!");
				// Destroys only this component, not its GameObject.
				DestroyImmediate(this);
				return;
			}
			instance = this;
			
			UDID = SystemInfo.deviceUniqueIdentifier;
			URL_Default += "&UDID=" + UDID;
			URL_ProfileDefault += "&UDID=" + UDID;
			URL_LookUp += "?UDID=" + UDID;
			URL_Com += "?UDID=" + UDID;

            // Child object that receives browser events; its three events are wired to the Bridge
            // methods below.
            GameObject bridgeObj = new GameObject("InAppBrowserBridge");
            bridgeObj.transform.parent = transform;
            InAppBrowserBridge bridge = bridgeObj.AddComponent<InAppBrowserBridge>();
            bridge.onBrowserClosed += BridgeCallBackClose;
            bridge.onAndroidBackButtonPressed += BridgeAndroidBackBtn;
            bridge.onJSCallback += BridgeJS;
        }

        public void   Init()
        {
            // Editors and debugMode skip stored state and network entirely and return the next
            // fake user.
            if (debugMode || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                NextDebugUser();
                return;
            }

            // Must run before the isFirstTimeRun test, because it loads that flag from the
            // "FirstTimeRun" file.
            CheckUserLocalLogin();
			
			if (userStatus == UserStatusEnum.both)
			{
				ReturnLoginResult();
			}
			else
			{
				if (isFirstTimeRun)
				{
					isFirstTimeRun = false;
					SetString("FirstTimeRun", "Done");
					// Started by name so TitleScreenOpenUserAccount can stop it with StopCoroutine
					// by the same name; it runs only on the first run of the install.
					StartCoroutine("IsUDIDExist");
				}
			}
		}
		
		
		public void   TitleScreenOpenUserAccount()
		{
			if (userStatus == UserStatusEnum.both)
			{
				ReturnLoginResult();
			}
			else
			{
				// Stops the device lookup so it cannot overwrite account fields while the page is
				// open.
				if (isTryingAutoLogin) StopCoroutine("IsUDIDExist");
				OpenUserAccount();
			}
		}
		
		
		bool isTryingAutoLogin = false;
		
		/// <summary>
		/// Looks up an account by device identifier alone. A reply of "none" leaves state as is; a
		/// four-field reply supplies only UID (field 0) and cube code (field 1), with "NULL" turned
		/// into empty. Example: "u1,NULL,x,y" sets UID to u1 and keeps the stored cube code.
		/// </summary>
		IEnumerator IsUDIDExist()
		{
			isTryingAutoLogin = true;
            WWW www = new WWW(URL_LookUp);
            yield return www;
			
            if (string.IsNullOrEmpty(www.error))
			{
				if (www.text != "none")
				{
					string[] parts = www.text.Split(',');
					if (parts.Length == 4)
					{
                        UpdateLocalUserLogin(parts[0].Replace("NULL" , ""), "" , parts[1].Replace("NULL" , ""), "");
					}
				}
            }
			else
			{
                Debug.LogError("Auto Signin Error");
            }
			isTryingAutoLogin = false;
        }
		
		private void OpenLogin( bool isProfile = false)
		{
			string url = URL_Default;
			
			if (isProfile)
			{
				url = URL_ProfileDefault + "&UID=" + currUID;
			}
			else
			{
				if (currUID != "")
				{
					url += "&UID=" + currUID;
				}
				if (currCubeCode != "")
				{
					url += "&cubeCode=" + currCubeCode;
				}
			}
			
			// Also stores the code in lastComCode for the later result fetch.
			url += "&comCode=" + GenerateComCode();

			StartCoroutine(OpenUrlMergeTitle(url));
		}

		
		private void CheckResult()
		{
            CloseLoginWindow();

            StartCoroutine(GetSignupResult());
		}
		
		/// <summary>
		/// Expects "UID,PID,cubeCode,name". On a request error or another field count, stored state
		/// stays unchanged, but ReturnLoginResult still runs, so the caller always receives a
		/// callback.
		/// </summary>
		IEnumerator GetSignupResult()
		{
		    WWW www = new WWW(URL_Com + "&comCode=" + lastComCode);
            yield return www;
			
            if (string.IsNullOrEmpty(www.error))
			{
				string[] parts = www.text.Split(',');
				if (parts.Length == 4)
				{
					UpdateLocalUserLogin(
						  parts[0].Replace("NULL" , ""),
						  parts[1].Replace("NULL" , ""),
						  parts[2].Replace("NULL" , ""),
						  parts[3].Replace("NULL" , "")
					);
				}
				
            }
			ReturnLoginResult();
        }
		
		private void CloseLoginWindow()
		{
			if (loginClose != null)
			loginClose();
		}
		
		private void ReturnLoginResult()
		{
			// The window-close callback always fires before the name is delivered.
			CloseLoginWindow();
			
			// Send login user to upper level
			if (loginResult != null)
			loginResult(currUName);
		}
		
		public void   OpenUserAccount()
		{
            if (debugMode || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
			{
				NextDebugUser();
				return;
			}
			StartCoroutine(OpenUserAccountBtnClick());
		}
		
		/// <summary>
		/// Fully set-up users get the profile page; others get the signup page with whatever UID
		/// and cube code are already known.
		/// </summary>
		IEnumerator OpenUserAccountBtnClick()
		{
			string userInfoLink = "";
			
			if (userStatus == UserStatusEnum.both)
			{
				userInfoLink = URL_ProfileDefault + "&UID=" + currUID;
			}
			else
			{
				userInfoLink = URL_Default;
				if (currUID != "")
				{
					userInfoLink += "&UID=" + currUID;
				}
				if (currCubeCode != "")
				{
					userInfoLink += "&cubeCode=" + currCubeCode;
				}
			}
			
			userInfoLink += "&comCode=" + GenerateComCode();
			
			StartCoroutine(OpenUrlMergeTitle(userInfoLink, true));
			
			yield return null;
		}
		
		/// <summary>
		/// An empty argument means "keep the stored value", except an empty UID while a UID is
		/// stored. That clears UID, PID and name but keeps the cube code, so the status falls to 1
		/// or 0. Any change rewrites all four files and recomputes the status.
		/// </summary>
		void UpdateLocalUserLogin(string UID, string PID, string cubeCode, string UName)
		{
			if (debug)
			{
				Debug.LogWarning("UID = " + UID + "   PID = " + PID + "   cubeCode = " + cubeCode + "   UName = " + UName);
			}
			
			bool changed = false;
            if (UID    != "" ) { changed = true; currUID    = UID;    }
            if (PID    != "" ) { changed = true; currPID    = PID;    }
			if (cubeCode != "" ) { changed = true; currCubeCode = cubeCode; }
			if (UName  != "" ) { changed = true; currUName  = UName;  }
			// Runs after the assignments above, so a name passed together with an empty UID is set
			// and then cleared.
			if (currUID  != "" && UID == "" ) { 
                changed = true; 
                currUID    = ""; 
                currPID    = ""; 
                currUName  = ""; 
            }
			
			if (changed)
			{
				SetString("UID"      , currUID);
				SetString("PID"      , currPID);
				SetString("UName"    , currUName);
				SetString("CubeCode" , currCubeCode);
				UpdateStatus();
			}
		}
		
		void CheckUserLocalLogin()
		{
            // Status is read back as stored, not recomputed; missing files give 0 and empty
            // strings.
            SetUserStatus(GetInt("UserState"));
            currUID         = GetString("UID");
            currPID         = GetString("PID");
            currUName       = GetString("UName");
            currCubeCode    = GetString("CubeCode");
            isFirstTimeRun  = GetString("FirstTimeRun") != "Done";
		}

        void SetUserStatus(int stateCode)
        {
            switch (stateCode)
            {
                // Any code outside 1 to 4, including the 0 returned for a missing or unreadable
                // file, maps to none.
                default:  userStatus = UserStatusEnum.none;             break;
                case 1:   userStatus = UserStatusEnum.code;             break;
                case 2:   userStatus = UserStatusEnum.email;            break;
                case 3:   userStatus = UserStatusEnum.bothNoProfile;    break;
                case 4:   userStatus = UserStatusEnum.both;             break;
            }
        }
		
		
		void UpdateStatus()
		{
			// 0  None Login
			// 1  currCubeCode
			// 2  currUID
			// 3  Fill profile
			// 4  cubeCode + profile
			if (currUID != "" && currCubeCode != "" && currPID != "")
			{
                SetUserStatus(4);
			}
			else if (currUID != "" && currCubeCode != "" && currPID == "")
			{
                SetUserStatus(3);
			}
			else if (currUID != "" && currCubeCode == "")
			{
                SetUserStatus(2);
			}
			else if (currUID == "" && currCubeCode != "")
			{
                SetUserStatus(1);
			}
			else
			{
                SetUserStatus(0);
			}
			
            SetInt("UserState", (int)userStatus);
        }

        public void   BridgeCallBackClose()
        {
            // Prevent close
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                FullClose();
            }
        }

        public void   BridgeAndroidBackBtn()
        {
            // Prevent close
            if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
            {
                FullClose(); // Can block
            }
        }

        public void   BridgeJS(string info)
        {
            Debug.LogWarning("Bridge JS - " + info);
            if (info == "close")
            {
                FullClose(); // Can block
            }
        }

        private void  FullClose()
        {
            // The browser is closed and its cache cleared before the server is asked for the
            // signup result.
            InAppBrowser.CloseBrowser();
            InAppBrowser.ClearCache();
            CheckResult();
        }

        public void SimulateBroswerClose()
        {
            CheckResult();
        }

		string GenerateComCode()
		{
			// Ten digits of local month, day, hour, minute and second, so two pages opened within
			// the same second share a code.
			lastComCode = DateTime.Now.ToString("MMddHHmmss");
			return lastComCode;
		}
		
		// ---- PlayerPrefs ----
		string GetString(string key)
		{
			// A missing file reads as an empty string; callers treat empty as "not set".
			string filePath = Application.persistentDataPath + PATH_MergePrefs + key;
			if (File.Exists(filePath))
			{
				return File.ReadAllText(filePath);
			}
			return "";
		}
		
		void SetString(string key, string value)
		{
			// Creates the folder on the first write.
			if (!Directory.Exists(Application.persistentDataPath + PATH_MergePrefs))
			{
				Directory.CreateDirectory(Application.persistentDataPath + PATH_MergePrefs);
			}
			File.WriteAllText(Application.persistentDataPath + PATH_MergePrefs + key, value);
		}
		
		int GetInt(string key)
		{
			string filePath = Application.persistentDataPath + PATH_MergePrefs + key;
			if (File.Exists(filePath))
			{
				string content = File.ReadAllText(filePath);
				int result = 0;
				// TryParse leaves 0 on failure, so non-numeric content reads as 0.
				int.TryParse(content, out result);
				return result;
			}
			return 0;
		}
		
		void SetInt(string key, int value)
		{
			if (!Directory.Exists(Application.persistentDataPath + PATH_MergePrefs))
			{
				Directory.CreateDirectory(Application.persistentDataPath + PATH_MergePrefs);
			}
			File.WriteAllText(Application.persistentDataPath + PATH_MergePrefs + key, value.ToString());
		}
		
		
	    void NextDebugUser()
        {
			// Index 0 yields a signed-out user, and 1 to 5 yield User-1 to User-5 with full
			// status. The index advances after the result is sent, so successive calls give 0, 1,
			// …, 5 and then 0 again.
			currUID      = currUserIndex != 0 ? SystemInfo.deviceUniqueIdentifier : "";
			currPID        = currUserIndex != 0 ? "PID-" + currUserIndex : "";
			currUName  = currUserIndex != 0 ? "User-" + currUserIndex : "";
			currCubeCode = currUserIndex != 0 ? "PPPAAA" : "";
			userStatus   = currUserIndex != 0 ? UserStatusEnum.both : UserStatusEnum.none;
			
			ReturnLoginResult();
			
			currUserIndex ++;
			if (currUserIndex > 5)
			{
				currUserIndex = 0;
			}
		}
		
		
        IEnumerator   OpenUrlMergeTitle(string url, bool isUserAction = false)
        {
			// While isCancelTitleOpen is true, no page is opened.
			if (!isCancelTitleOpen)
			{
			    InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
			    options.displayURLAsPageTitle = false;
			    options.pageTitle = browserTitle;
                options.backButtonText = "Close";
				InAppBrowser.OpenURL(url, options);
			}
			yield return null;
		}



		/// <summary>
		/// Replaced by the stored "BrowserTitle" in Start and by a newer title from GetTitle.
		/// </summary>
		string browserTitle = "Welcome To Northwind";
		
		void Start()
		{
			string title = GetString("BrowserTitle");
			if (!string.IsNullOrEmpty(title))
			{
				browserTitle = title;
			}
			
			// The remote title is fetched 4 seconds after start; until then the cached or default
			// title is used.
			Invoke("UpdateTitle" , 4);
		}
		
		void UpdateTitle()
		{
			StartCoroutine(GetTitle());
		}

        /// <summary>
        /// Reads the text between the title tags of the base page and saves it only when it differs
        /// from the current title.
        /// </summary>
        IEnumerator GetTitle()
        {
            WWW www = new WWW("https://base.vendor.example?product=cube");
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                if (www.text.Contains("title"))
                {
                    string title = ExtractString(www.text, "title");
                    Debug.LogWarning("Title = " + title);
                    if (title != browserTitle)
                    {
                        browserTitle = title;
                        SetString("BrowserTitle", browserTitle);
                    }
                }
                else
                {
                    Debug.LogError(" No Title ");
                }
            }
            else
            {
                Debug.LogError("Error Update Title");
            }
        }
		
		
		/// <summary>
		/// Returns the first element's inner text. Example: "&lt;title&gt;Hi&lt;/title&gt;" gives
		/// startIndex 0+7=7 and endIndex 9, so Substring(7, 2) returns "Hi".
		/// </summary>
		string ExtractString(string s, string tag)
		{
		   string startTag = "<" + tag + ">";
		   int startIndex = s.IndexOf(startTag) + startTag.Length;
		   int endIndex = s.IndexOf("</" + tag + ">", startIndex);
		   return s.Substring(startIndex, endIndex - startIndex);
		}
	}
}
