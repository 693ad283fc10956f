/*
 * Places two cameras named L and R symmetrically along x, using a lens offset derived from the
 * phone's physical screen width.
 */
using UnityEngine;

namespace MelmeRa
{
	public class MelmeRaBase : MonoBehaviour
	{
		public enum ViewMode
		{
			HEADSET, FULLSCREEN
		}
		
		protected static ViewMode currentViewMode = ViewMode.FULLSCREEN;
		public ViewMode viewMode = ViewMode.FULLSCREEN;
	
		private const string LEFT_CAM_NAME = "L";
		private const string RIGHT_CAM_NAME = "R";
		

		// Use this for initialization
		public virtual void Start () 
		{
			
		}


		private void SetBothCameraPosition (float pos)
		{
			SetCameraPosition (LEFT_CAM_NAME,pos);
			SetCameraPosition (RIGHT_CAM_NAME,pos);
		}

		/// <summary>
		/// Looks the camera up by name in the scene; R gets the mirrored negative position, and a
		/// missing object is skipped.
		/// </summary>
		private void SetCameraPosition (string name, float pos)
		{
			
			GameObject g = GameObject.Find (name);
			switch (name) {
			case RIGHT_CAM_NAME:
				{
					pos *= -1;
					break;
				}
			}
			if(g != null)
			{
                
				g.transform.localPosition = new Vector3(pos,0f,0f);
				
			}
		}

		/// <summary>
		/// Example on Android with a 12 cm wide screen: offset is 5.2 × (12 − 11.2) / 11.2 ≈ 0.371,
		/// so L sits at x ≈ 4.829 and R at −4.829; other platforms use 5.2 unchanged.
		/// </summary>
		public void AdjustLense () 
		{
			float baseCameraPosition = MelmeRaUtility.DEFAULT_LENS_POS;
			float offset = 0f;
			
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				offset = MelmeRaUtility.GetAdjustment (MelmeRaUtility.IPHONE_WIDTH);
				SetBothCameraPosition(baseCameraPosition-offset);
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				offset = MelmeRaUtility.GetAdjustment (MelmeRaUtility.ANDROID_WIDTH);
				SetBothCameraPosition(baseCameraPosition-offset);
			}
			else
			{
				SetBothCameraPosition(baseCameraPosition);
			}
		}
	}
}
