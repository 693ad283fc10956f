using System;
using System.IO;
using System.Linq;
using MelmeRa;
using SdkExample;
using StandInServer;
using UnityEngine;
using Xunit;

// Through the library's example scene, the catalogue served by the server stand-in.
public class HeadsetTests : IDisposable
{
	/// <summary>
	/// A fresh GUID per test instance keeps each test's catalogue files apart from every other
	/// test's.
	/// </summary>
	readonly string root = Path.Combine(Path.GetTempPath(), "merge-headsets", Guid.NewGuid().ToString("N"));
	readonly string dir;
	readonly Server server;

	public HeadsetTests()
	{
		// The server is given `root`, while the catalogue files sit under this subfolder, which
		// the drop test edits between starts.
		dir = Path.Combine(root, "MCSDK", "HEADSETS");
		Directory.CreateDirectory(dir);
		// The two thumbnails differ in size, so Beta's bytes can be told apart from Alpha's. Only
		// Alpha gets a conf, which is why Beta is expected as unsupported.
		File.WriteAllBytes(Path.Combine(dir, "Alpha.thumb"), WebTests.Png(10, 10));
		File.WriteAllBytes(Path.Combine(dir, "Beta.thumb"), WebTests.Png(12, 12));
		// Three confs for 2560x1440 at 515 dpi, 1920x1080 at 440 and 1280x720 at 320, tagged 1, 2
		// and 3 in their size field.
		File.WriteAllText(Path.Combine(dir, "Alpha.conf"), "{\"headsetList\":[" + Conf(1, 2560, 1440, 515) + "," + Conf(2, 1920, 1080, 440) + "," + Conf(3, 1280, 720, 320) + "]}");
		server = new Server(root);
	}
	public void Dispose() { server.Dispose(); }

	static string Conf(int n, int w, int h, int dpi)
	{
		// `size` carries only the tag `n`, and `positions` and `distortionCoefficients` are fixed.
		// `deviceScreen` holds width as x, height as y and dpi as z.
		return "{\"size\":{\"x\":" + n + ",\"y\":" + n + "},\"positions\":{\"x\":0.1,\"y\":0.2},\"distortionCoefficients\":{\"x\":0.3,\"y\":0.4},\"deviceScreen\":{\"x\":" + w + ",\"y\":" + h + ",\"z\":" + dpi + "}}";
	}
	/// <summary>
	/// Passing the data directory returned by an earlier start lets the next start reuse its saved
	/// state.
	/// </summary>
	string Start(string data = null) { return TestHost.Start(data, server.Url, HeadsetExample.Register); }
	static HeadsetCompatibilityCore Core { get { return HeadsetCompatibilityCore.instance; } }
	/// <summary>
	/// The picked conf is identified by its size tag. For example, 1300x740 at 330 dpi is nearest
	/// 1280x720 at 320, so the result is 3.
	/// </summary>
	static float PickedFor(int w, int h, float dpi) { Screen.width = w; Screen.height = h; Screen.dpi = dpi; return Core.GetConf("Alpha").size.x; }

	// The catalogue downloads, lists the headsets with their support flag and picks the conf
	// for this screen.
	[Fact]
	public void CatalogueListsHeadsetsWithSupportAndPicksTheConfForThisScreen()
	{
		Start();
		Assert.True(Core.dataIsReady);
		Assert.Equal(new[] { "Alpha:True", "Beta:False" }, Core.GetHeadsets().Select(h => h.name + ":" + h.isSupported).OrderBy(s => s));
		Assert.Equal(WebTests.Png(12, 12), Core.GetHeadsets().First(h => h.name == "Beta").thumb);
		Assert.Equal(2f, Core.GetConf("Alpha").size.x);
		Assert.Null(Core.GetConf("Beta"));
		TestHost.NoErrors();
	}

	// A headset that leaves the server's list is dropped on the next start's update.
	[Fact]
	public void HeadsetsNoLongerListedAreDropped()
	{
		string data = Start();
		File.Delete(Path.Combine(dir, "Alpha.thumb"));
		Start(data);
		Assert.Equal(2, Core.GetHeadsets().Count);
		// Right after the restart the old list still holds both headsets; the wait lets the update
		// drop Alpha.
		Host.Seconds(2.5f);
		Assert.Equal(new[] { "Beta" }, Core.GetHeadsets().Select(h => h.name));
		Assert.False(File.Exists(Path.Combine(data, "mcsdkdata/headset/conf/Alpha.conf")));
	}

	// The conf whose screen is nearest wins; with none in range the ranges widen.
	[Fact]
	public void TheConfIsPickedByTheNearestScreen()
	{
		Start();
		Assert.Equal(3f, PickedFor(1300, 740, 330));
		// No conf is near 2960x1440 at 570, so the widened ranges fall back to the 2560x1440 conf,
		// tag 1.
		Assert.Equal(1f, PickedFor(2960, 1440, 570));
	}

	// Lens adjustment for the screen size, screen size in cm, touch halves, valid touch, the
	// prefs files and the licence answer's parsing.
	[Fact]
	public void HelpersAdjustLensesAndReadScreenTouchesPrefsAndLicence()
	{
		Start();
		Assert.Contains("(11.084, 6.235, 12.717) cm", HeadsetExample.Run("screen 1920 1080 440"));
		Assert.Equal(5.254f, GameObject.Find("L").transform.localPosition.x, 3);
		Assert.Equal(-5.254f, GameObject.Find("R").transform.localPosition.x, 3);
		Application.platform = RuntimePlatform.IPhonePlayer;
		HeadsetExample.Run("screen");
		Assert.Equal(4.858f, GameObject.Find("L").transform.localPosition.x, 3);
		Application.platform = RuntimePlatform.LinuxPlayer;
		HeadsetExample.Run("screen");
		Assert.Equal(5.2f, GameObject.Find("L").transform.localPosition.x, 3);

		// The pixels 960 and 961 probe the exact boundary between the left and right button
		// halves.
		Assert.Equal(MelmeRaUtility.MergeClicker.LEFT_BUTTON, MelmeRaUtility.WhichButtonClicked(new Vector3(960, 10, 0)));
		Assert.Equal(MelmeRaUtility.MergeClicker.RIGHT_BUTTON, MelmeRaUtility.WhichButtonClicked(new Vector3(961, 10, 0)));
		Assert.True(MelmeRaUtility.IsValidTouch(new Touch { phase = TouchPhase.Began }));
		Assert.False(MelmeRaUtility.IsValidTouch(new Touch { phase = TouchPhase.Moved }));

		MelmeRaUtility.SetInt("runs", 3);
		MelmeRaUtility.SetFloat("diagonal", 12.5f);
		MelmeRaUtility.SetString("name", "Alpha");
		Assert.Equal((3, 12.5f, "Alpha"), (MelmeRaUtility.GetInt("runs"), MelmeRaUtility.GetFloat("diagonal"), MelmeRaUtility.GetString("name")));
		// Keys that were never set read back as 0, 0f and an empty string.
		Assert.Equal((0, 0f, ""), (MelmeRaUtility.GetInt("none"), MelmeRaUtility.GetFloat("none"), MelmeRaUtility.GetString("none")));
		Assert.NotEmpty(MelmeRaUtility.GetString("MergeHeadsetVersion"));

		// The licence answer is a set of newline-separated KEY=value lines; VALIDATED=1 sets
		// `Validated` and VALID=0 leaves `Valid` false.
		LicenseData l = new LicenseData("DEV_KEY=abc\nVALIDATED=1\nVALID=0");
		Assert.True(l.Validated && !l.Valid);
	}
}
