using UnityEngine;
using System;


namespace MelmeRa{
	[System.Serializable]
	public class LicenseData {

		public enum ErrorCodeEnum {
			/// <summary>
			/// ERROR is -1, so the following members count up from 0 with NOT_EXISTS.
			/// </summary>
			ERROR = -1,
			NOT_EXISTS,
			ACTIVE,
			DEACTIVE,
			DELETED,
			CONF_FILE_MISSING, 
			DEV_KEY_MISSING,
			CONF_FILE_NOT_ASSIGNED
		}
		string mDeveloperKey;
		bool mValidated;
		bool mValid;
		string mApplicationID;
		ErrorCodeEnum mErrorCode;

		public LicenseData():this("",true,false,"",ErrorCodeEnum.ACTIVE) {
		}

		public LicenseData (string devKey, bool validated, bool valid, string appID, ErrorCodeEnum errC)	{
			mDeveloperKey = devKey;
			mValidated = validated;
			mValid = valid;
			mApplicationID = appID;
			mErrorCode = errC;
		}

		/// <summary>
		/// returns developer key
		/// </summary>
		/// <value>The developer key.</value>
		public string DeveloperKey {
			get { return mDeveloperKey; }
			set { mDeveloperKey = value; }
		}
		
		/// <summary>
		/// returns if the key is validated
		/// </summary>
		/// <value><c>true</c> if validated; otherwise, <c>false</c>.</value>
		public bool Validated {
			get { return mValidated; }
			set { mValidated = value; }
		}
		
		/// <summary>
		/// Returns if the developer is valid
		/// </summary>
		/// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
		public bool Valid {
			get { return mValid; }
			set { mValid = value; }
		}

		/// <summary>
		/// Returns application identifier on server
		/// </summary>
		/// <value>The application identifier.</value>
		public string ApplicationID {
			get { return mApplicationID; }
			set { mApplicationID = value; }
		}

		/// <summary>
		/// Returns error code
		/// </summary>
		/// <value>The error code for.</value>
		public ErrorCodeEnum ErrorCodeFor {
			get { return mErrorCode; }
			set { mErrorCode = value; }
		}
		/// <summary>
		/// Parses newline-separated KEY=VALUE lines, reading only VALIDATED and VALID, where 1
		/// means true and any other number means false. A line with one of these keys but no "="
		/// throws IndexOutOfRangeException, and a non-numeric value throws FormatException. The
		/// developer key and application ID always end up empty.
		/// </summary>
		public LicenseData(string tt)
		{
			string devKey = "";
			bool Validated = false;
			bool Valid = false ;

			string[] words = tt.Split('\n');
			foreach (string word in words)
			{
				string[] parts = word.Split('=');
				switch (parts[0])
				{
					case "VALIDATED":
						{
							Validated = (Convert.ToInt32(parts[1]) == 1);
							break;
						}
					
					case "VALID":
						{
							Valid = (Convert.ToInt32(parts[1]) == 1);
							break;
						}
				}
			}
			mDeveloperKey = devKey;
			mValidated = Validated;
			mValid = Valid;
			mApplicationID = "";
			mErrorCode = ErrorCodeEnum.ACTIVE;
		}

	}

}
