/*
 * Plain data structs whose sequential layout keeps fields in declared order for marshalling. One
 * holds a controller's orientation, acceleration, buttons, joystick, battery and status fields.
 * The other holds a bundle identifier with a status.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Merge
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ControllerData
	{
		public string UUID;
	    public Quaternion FusedSensorOrientation;
	    public Vector3 LinearAcceleration;
	    public int Buttons;
	    public float RSSI;
	    public bool Connected;
	    public float xJoyStick;
	    public float yJoyStick;
	    public int BatteryLevel;
	    public int EventCode;
	    public string EventMessage;
	    public bool calibrated;
		public string firmwareVersion;
		public int calibration_status;
		public int cardboard_status;
	};

	[StructLayout(LayoutKind.Sequential)]
	public struct BundleIdentifierData
	{
		public string bundleIdentifier;
		public int status;
	}
}
