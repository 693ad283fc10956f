/*
 * Static helpers for the headset SDK: screen metrics in physical units, a lens offset derived from
 * them, touch and platform checks, and a small key-value store that keeps one text file per key in
 * a folder under the persistent data path.
 */
using UnityEngine;

using System.IO;

namespace MelmeRa
{
	public class MelmeRaUtility
	{

		#region CONSTANTS
		public const string WINDOW_TITLE = "Initialization Error";

		public const string MC_MANAGER_GAME_OBJECT = "MelmeRaManager";

		public const string PERSSTANT_FILE_NAME = "MelmeRaPersistantFile.dat";
		public const string MELMERA_CONFIG_FILE_PATH = "Assets/Resources/";
		public const string MELMERA_CONFIG_FILE = "MelmeRaConfiguration";
		public const string MELMERA_CONFIG_FILE_EXT = ".asset";

		public const string FORWARD_SLASH = "/";
		public const char ASSIGNMENT_DELIM = '=';
		public const string DEV_KEY= "DEV_KEY";
		public const string VALIDATED = "VALIDATED";
		public const string VALID ="VALID";
		public const string APP_ID = "APP_ID";

		// server configs

		public const string URL_PREFIX = "https://keycheck.vendor.example/checkKey?";
		public const string URL_PREFIX_ANDROID = "http://accounts.vendor.example/check?";

		#endregion CONSTANTS


		/// <summary>
		/// Base screen widths in centimetres that GetAdjustment compares with the measured width; a
		/// screen exactly that wide leaves the cameras at DEFAULT_LENS_POS.
		/// </summary>
		public const float IPHONE_WIDTH = 10.4f;
		public const float ANDROID_WIDTH = 11.2f;
		public const float DEFAULT_LENS_POS = 5.2f;
		public const float INCH_TO_CM = 2.54f;

		public static readonly Vector3 BASE_IPHONE_DIMENSION = new Vector3(10.4f,5.8f,11.9f);
		public static readonly Vector3 BASE_ANDROID_DIMENSION = new Vector3(11.2f,6.3f,12.85f);

		/// <summary>
		/// Same folder as HeadsetCompatibilityCore's prefs, so keys written from either class share
		/// files.
		/// </summary>
		private static string PATH_MergePrefs = "/mcsdkdata/playerprefs/";
		public enum MergeClicker
		{
			LEFT_BUTTON,
			RIGHT_BUTTON
		}
		public enum PhoneType
		{
			IPHONE,
			ANDROID,
			UNKKNOWN, 
			DEFAULT
		}




		/// <summary>
		/// On Android, reads the display's separate horizontal and vertical dpi through the
		/// activity's DisplayMetrics; elsewhere both axes use Screen.dpi.
		/// </summary>
		public static Vector2 GetDPI()
		{
			Vector2 returnValue = Vector2.zero;
			if (Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject actObject = actClass.GetStatic<AndroidJavaObject>("currentActivity");
				
				AndroidJavaObject metrics = new AndroidJavaObject ("android.util.DisplayMetrics");
				actObject.Call<AndroidJavaObject> ("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay").Call ("getMetrics", metrics);
				

				returnValue = new Vector2 (metrics.Get<float>("xdpi"),metrics.Get<float>("ydpi"));

			}
			else
			{
				returnValue = new Vector2(Screen.dpi,Screen.dpi);
			}
			return returnValue;
		}

		public static Vector2 GetResolution()
		{
			return new Vector2(Screen.width,Screen.height);
		}
		/// <summary>
		/// Integer division puts the split at floor(width/2), and a touch exactly on it counts as
		/// left; for example, width 1081 gives 540.
		/// </summary>
		public static MergeClicker WhichButtonClicked(Vector3 touchPosition)
		{
			int middlePosition = Screen.width/2;
			
			if(touchPosition.x <= middlePosition)
			{
				return MergeClicker.LEFT_BUTTON;
			}
			else
			{
				return MergeClicker.RIGHT_BUTTON;
			}
		}


		/// <summary>
		/// Converts pixels to centimetres per axis and orders them so x is the longer side in
		/// either orientation; z is the diagonal. Example: 1920×1080 at 400 dpi gives 12.192 ×
		/// 6.858 cm and a diagonal of about 13.99 cm.
		/// </summary>
		public static Vector3 GetActualLadscapeScreenSize()
		{
			Vector2 dpi = GetDPI();
			Vector2 pixelResolution =  new Vector2(Screen.width,Screen.height);
			
			float w = pixelResolution.x / dpi.x * INCH_TO_CM;   // width in cm
			float h = pixelResolution.y / dpi.y * INCH_TO_CM;   // height in cm
			float d = Mathf.Sqrt(w*w + h*h);  
			Vector3 screenSize = Vector3.zero;
			if (w >= h) {
				screenSize.x = w;
				screenSize.y = h;
			} else {
				screenSize.y = w;
				screenSize.x = h;
			}
			screenSize.z = d;
			return screenSize;
		}

		public static bool IsEditor()
		{
			if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor
			   || Application.platform == RuntimePlatform.LinuxEditor)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool IsMobileDevice()
		{
			return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		}


		/// <summary>
		/// True only when the touch phase is Began.
		/// </summary>
		public static bool IsValidTouch(Touch t)
		{
			return t.phase == TouchPhase.Began &&  t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended;
		}

		/// <summary>
		/// Gets the adjustment to the camera lens to make it comfortable to see
		/// </summary>
		/// <returns>The adjustment.</returns>
		/// <param name="baseDistance">Base distance.</param>
		public static float GetAdjustment(float baseDistance)
		{
			// Relative excess of the measured width over baseDistance, scaled by DEFAULT_LENS_POS;
			// a narrower screen gives a negative offset, which AdjustLense subtracts, moving the
			// cameras outwards.
			float offset = GetActualLadscapeScreenSize().x -baseDistance;
			offset = DEFAULT_LENS_POS * (offset/baseDistance);
			return offset;
		}
		
		
		/// <summary>
		/// Gets the adjustment.
		/// </summary>
		/// <returns>The adjustment.</returns>
		/// <param name="baseDistance">Base distance.</param>
		/// <param name="baseScreenPos">Base screen position.</param>
		public static float GetAdjustment(float baseDistance,float baseScreenPos)
		{
			// Same formula, but scaled by baseScreenPos instead of DEFAULT_LENS_POS.
			float offset = GetActualLadscapeScreenSize().x -baseDistance;
			offset = baseScreenPos * (offset/baseDistance);
			return offset;
		}


		/// <summary>
		/// Gets the debug string.
		/// </summary>
		/// <returns>The debug string.</returns>
		/// <param name="msg">Message.</param>
		public static string GetDebugString(string msg)
		{
			return "Merge_"+msg;
		}


		/// <summary>
		/// A missing key file reads as an empty string.
		/// </summary>
		public static string GetString(string key)
		{
			if(File.Exists (Application.persistentDataPath+PATH_MergePrefs+key))
			{
				return File.ReadAllText(Application.persistentDataPath+PATH_MergePrefs+key);
			}
			else
				return "";
		}
		public static void SetString(string key,string value)
		{
			
			if (!Directory.Exists (Application.persistentDataPath+PATH_MergePrefs))
			{
				Directory.CreateDirectory (Application.persistentDataPath+PATH_MergePrefs);
			}
			File.WriteAllText (Application.persistentDataPath+PATH_MergePrefs+key,value);
		}

		
		/// <summary>
		/// A missing file and text that does not parse both yield 0, since TryParse sets the out
		/// value to 0 on failure.
		/// </summary>
		public static int GetInt(string key)
		{
			if(File.Exists (Application.persistentDataPath+PATH_MergePrefs+key))
			{
				string temp =  File.ReadAllText(Application.persistentDataPath+PATH_MergePrefs+key);
				int returnInt = 0;
				int.TryParse(temp,out returnInt);
				return returnInt;
			}
			else
				return 0;
		}
		public static void SetInt(string key,int value)
		{
			if (!Directory.Exists (Application.persistentDataPath+PATH_MergePrefs))
			{
				Directory.CreateDirectory (Application.persistentDataPath+PATH_MergePrefs);
			}
			File.WriteAllText (Application.persistentDataPath+PATH_MergePrefs+key,value.ToString());
		}
		
		
		/// <summary>
		/// As with GetInt, an absent or unparsable value returns 0.
		/// </summary>
		public static float GetFloat(string key)
		{
			if(File.Exists (Application.persistentDataPath+PATH_MergePrefs+key))
			{
				string temp =  File.ReadAllText(Application.persistentDataPath+PATH_MergePrefs+key);
				float returnFloat = 0;
				float.TryParse(temp,out returnFloat);
				return returnFloat;
			}
			else
				return 0;
		}
		/// <summary>
		/// Written with the current culture's ToString and read back by float.TryParse, which also
		/// uses the current culture.
		/// </summary>
		public static void SetFloat(string key,float value)
		{
			
			if (!Directory.Exists (Application.persistentDataPath+PATH_MergePrefs))
			{
				Directory.CreateDirectory (Application.persistentDataPath+PATH_MergePrefs);
			}
			File.WriteAllText (Application.persistentDataPath+PATH_MergePrefs+key,value.ToString());

		}

	}
}
