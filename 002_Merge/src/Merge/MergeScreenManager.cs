using UnityEngine;

namespace Merge {
/// <summary>
/// Lays out the two eye cameras as side-by-side pixel rectangles of fixed physical size in
/// millimetres, using the Android display metrics. Initialize must run before any other member.
/// </summary>
public static class MergeScreenManager
{
	private static Camera camLeft;												//Camera on the Virtual Glasses left side
	private static Camera camRight;												//Camera on the Virtual Glasses right side
	private static Camera camRaycast;												//Camera used by for raycast input
	private static float viewportWidth;											//Virtual Glasses viewport width in pixels
	private static float viewportHeight;										//Virtual Glasses viewport height in pixels
	private static float viewportBottom;										//Virtual Glasses viewport bottom position from the physical display bottom
	private static float viewportDivider;										//Virtual Glasses viewport divider distance in pixels
	private static float viewportLeftXpos;										//Virtual Glasses left viewport X position in pixels
	private static float viewportRightXpos;										//Virtual Glasses right viewport X position in pixels
	private static float viewportYpos;											//Virtual Glasses viewport Y position in pixels
	/// <summary>
	/// The 227 defaults hold only until Initialize reads the real densities.
	/// </summary>
	private static float displayPPI=227;										//Device display pixels in inch
	private static float displayPPIX=227;										//Device display pixels in inch
	private static float displayPPIY=227;										//Device display pixels in inch
	private static readonly float viewboxWidth =52.75f;							//Physical in mm, Android Jelly Bean phone viewport width 65.15mm (52.75mm for inner Left or Right image)
	private static readonly float viewboxHeight=52.75f;							//Physical in mm, Android Jelly Bean phone viewport height
	private static readonly float viewboxBottom=4.68f;							//Physical in mm, Android Jelly Bean phone viewport bottom
	private static readonly float viewboxDivider=2.25f;							//Physical in mm, Android Jelly Bean phone viewport divider	
	private static readonly float stylusToLensDistance=19.0f;						//Physical in mm, distance from touch screen to lens center
	private static readonly float screenBorder=4.0f;							//Physical in mm, border for android dialog
	private static float lensPosition = 30;										//Lens position in mm
	public static TextMesh Debugger;											//Text for debug purpose
	
	//#####################################################################
	//### Inserts viewport resolution depending on the size of the screen 
	//#####################################################################	
	public static void Initialize()
	{
		Debug.Log ("SyvoNoBridge MergeScreenManager Initialize");
		// The metrics must be filled before the density reads below and before any screen width or
		// height read.
		DisplayMetricsAndroid.DisplayMetricsAndroidSet ();
		displayPPIX = GetDevicePixelDensityX();
		displayPPIY = GetDevicePixelDensityY();
		displayPPI = GetDevicePixelDensity();
		// Must come before the layout step, which assigns pixelRect on camLeft and camRight.
		getCameras ();
		SetViewPortResolutionAndPostion();
	}	
	
	//#####################################################################
	//### Gets the Cameras to merge array
	//#####################################################################
	private static void getCameras()
	{
		Camera[] cams = null;
		cams = Object.FindObjectsOfType<Camera>();
		
		// Matching is by substring, so any camera whose name contains the text qualifies. If
		// several match, the last one found wins. If none match, the field stays null and the
		// layout step throws.
		foreach(Camera item in cams){
			if(item.name.Contains("MergeCameraLeft"))
				camLeft = item;
			if(item.name.Contains("MergeCameraRight"))
				camRight = item;
		}
		
		// Find returns null when no active object has exactly this name, and GetComponent then
		// throws.
		camRaycast = GameObject.Find("CameraRaycast").GetComponent<Camera>();
	}
	
	//#####################################################################
	//### Inserts viewport resolution depending on the size of the screen 
	//#####################################################################	
	private static void SetViewPortResolutionAndPostion()
	{
		//Image Viewport pixels
		viewportWidth =ConvertToPixelsX (viewboxWidth);											//Viewport width resolution in pixels
		viewportHeight =ConvertToPixelsY (viewboxHeight);			  							//Viewport height resolution in pixels
		// Millimetres to pixels: at 227 PPI the 52.75 mm image is 52.75 × 0.03937 × 227 ≈ 471 px.
		// The bottom is (4.68 − 4.0) mm ≈ 6 px, and the divider is 2.25 mm ≈ 20 px.
		viewportBottom =ConvertToPixelsY (viewboxBottom) - ConvertToPixelsY(screenBorder);		//Inner image starting position from bottom
		viewportDivider=ConvertToPixelsX (viewboxDivider);										//Viewport divider distance in pixels						
		viewportYpos=viewportBottom;															//Same as bottom
	
		//Set viewport
		Debug.Log ("SyvoNoBridge SetViewPortResolutionAndPostion viewportHeight="+viewportHeight);
		Debug.Log ("SyvoNoBridge SetViewPortResolutionAndPostion XDPI="+DisplayMetricsAndroid.XDPI+" YDPI= "+DisplayMetricsAndroid.YDPI);
		
		//Left eye mask position
		viewportLeftXpos = (GetScreenWidth() /2) - viewportDivider - viewportWidth;								//Left stereo image starting position from the left
		// Both eyes straddle the screen centre with a gap of twice the divider. On a 1920 px
		// screen, left x ≈ 960 − 20 − 471 = 469 and right x ≈ 960 + 20 = 980.
		camLeft.pixelRect = new Rect(viewportLeftXpos, viewportYpos, viewportWidth, viewportHeight);			//Left stereo image resolution
		
		//Right eye mask position
		viewportRightXpos = (GetScreenWidth () / 2) + viewportDivider;											//Right stereo image starting position from the left
		camRight.pixelRect = new Rect(viewportRightXpos, viewportYpos, viewportWidth, viewportHeight);	//Right stereo image resolution
			
		if(Debugger!=null)
			Debugger.text += "\nvr res "+viewportWidth + " x " + viewportHeight;	
	}
	
	//#####################################################################
	//### Inserts viewport resolution depending on the size of the screen 
	//#####################################################################	
	private static void SetViewPortResolutionAndPostionDesktop()
	{
		//Image Viewport pixels
		viewportHeight =GetScreenHeight();	  							//Viewport height resolution in pixels
		// Here each eye takes exactly half the screen, and the raycast camera spans both halves.
		viewportWidth =GetScreenWidth()/2;										//Viewport width resolution in pixels
		
		//Left eye mask position
		camLeft.pixelRect = new Rect(0, 0, viewportWidth, viewportHeight);			//Left stereo image resolution
		
		//Right eye mask position
		camRight.pixelRect = new Rect(GetScreenWidth()/2, 0, viewportWidth, viewportHeight);	//Right stereo image resolution
			
		//Raycast camera
		camRaycast.pixelRect = new Rect(0, 0, viewportWidth*2, viewportHeight);	//Raycast image resolution
	}		
	
	//#########################################################################
	//### Checks if the lens positions are okay
	//#########################################################################		
	public static void CheckLensPositions()
	{
	}
	
	//#########################################################################
	//### Find the touches on the phone to recognize the lens center and recalc
	//#########################################################################
	private static void GetTouchesForLensPosition ()
	{
		// Each touch is processed in turn, so for each side the last touch handled sets that
		// side's lens.
		for (int i=0;i< Input.touchCount;i++)
		{
			CalculateLensPosition(Input.GetTouch(i).position);
		}
	}
	
	//#########################################################################
	//### Recalculates the merge center for both eyes and setups the camera
	//#########################################################################
	private static void CalculateLensPosition(Vector2 touchPoint)	
	{
		// Example: a touch at x = 1200 on a 1920 px screen at 227 DPI is 240 px off centre, about
		// 26.9 mm. Adding 19 mm gives +45.9 mm, which moves the right camera.
		float distanceFromCenter = Mathf.Abs(touchPoint.x - (GetScreenWidth() /2));
		float relativePosition = 1;
		// A touch exactly at the centre keeps the preset 1 and counts as the right side.
		if(touchPoint.x < GetScreenWidth() /2)
			relativePosition = -1.0f;
		if(touchPoint.x > GetScreenWidth() /2)
			relativePosition = 1.0f;
		// The offset is signed: negative goes to the left camera and positive to the right one.
		lensPosition = (ConvertToMilimeters(distanceFromCenter)+stylusToLensDistance) * relativePosition;
		ModifyCameraPosition(lensPosition);
		if(Debugger!=null)
			Debugger.text += "\n"+lensPosition;
	}
	
	//##############################################################################
	//### Recalculates the merge center for both eyes and setups the camera
	//##############################################################################	
	private static void ModifyCameraPosition(float offset)
	{
		// A zero offset moves neither camera. Dividing by 100 turns 45.9 into 0.459 local units.
		if(offset < 0)
		camLeft.transform.localPosition= new Vector3(offset/100, Camera.main.transform.position.y, Camera.main.transform.position.z);
		if(offset > 0)
		camRight.transform.localPosition= new Vector3(offset/100, Camera.main.transform.position.y, Camera.main.transform.position.z);
	}	
	
	//#########################################################################
	//### Converts milimeters to pixels in X axis 
	//#########################################################################
	private static float ConvertToPixelsX(float mm)
	{
		// 0.03937 is inches per millimetre, so mm × 0.03937 × DPI gives pixels.
		float pix = mm * 0.03937f * displayPPIX;
		return pix;
	}
	
	//#########################################################################
	//### Converts milimeters to pixels in Y axis 
	//#########################################################################	
	private static float ConvertToPixelsY(float mm)
	{
		float pix = mm * 0.03937f * displayPPIY;
		return pix;
	}
	
	//#########################################################################
	//### Converts pixels to milimeters
	//#########################################################################	
	private static float ConvertToMilimeters(float pixels)
	{
		// This uses DensityDPI, not XDPI, so it is an exact inverse of ConvertToPixelsX only when
		// the two densities are equal.
		float mmx = (pixels / displayPPI) * 25.4f;
		return mmx;
	}
	
	//#########################################################################
	//### Gets the device display pixel density in DPI from Android metrics
	//#########################################################################
	private static float GetDevicePixelDensity()
	{
		return DisplayMetricsAndroid.DensityDPI;
	}	

	//#########################################################################
	//### Gets the device display pixel density in X in DPI from Android metrics
	//#########################################################################
	private static float GetDevicePixelDensityX()
	{
		return DisplayMetricsAndroid.XDPI;
	}	
	
	//#########################################################################
	//### Gets the device display pixel density in Y in DPI from Android metrics
	//#########################################################################
	private static float GetDevicePixelDensityY()
	{
		return DisplayMetricsAndroid.YDPI;
	}	
	
	//#########################################################################
	//### Gets the screen width in pixels
	//#########################################################################	
	static float GetScreenWidth()
	{
		return DisplayMetricsAndroid.WidthPixels;
	}	
	
	//#########################################################################
	//### Gets the screen height in pixels
	//#########################################################################	
	static float GetScreenHeight()
	{
		return DisplayMetricsAndroid.HeightPixels;
	}	
}

}// namespace
