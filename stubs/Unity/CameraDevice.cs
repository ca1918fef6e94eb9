// Stand-in for Vuforia's CameraDevice, the AR camera: it keeps and prints the focus mode.
using System;

public class CameraDevice
{
	public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

	static CameraDevice sInstance = new CameraDevice();

	public FocusMode mFocusMode = FocusMode.FOCUS_MODE_NORMAL;

	public static CameraDevice Instance { get { return sInstance; } }

	public bool SetFocusMode(FocusMode mode)
	{
		mFocusMode = mode;
		Console.WriteLine("ar camera: focus mode " + mode);
		return true;
	}
}
