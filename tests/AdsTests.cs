using System.Linq;
using AirpushSDK;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
	// A counted Menu load as a player makes it: play, pause (the pause panel asks for an
	// interstitial), back to the menu (the scene reloads).
	static void Pause()
	{
		foreach (string t in new[] { "mobil", "ovladac", "desktop" }) PlayerPrefs.SetInt("Tutorial " + t + "_tutorial", 1);
		Assert.True(Host.Click("Play"));
		Host.RunUntil(() => Host.FindActive("Ingame") != null, 2);
		Assert.True(Host.Click("Pauza tlacitko"));
		Host.Frame();
	}
	static void PauseAndReload()
	{
		Pause();
		Assert.True(Host.Click("Menu tlacitko"));
		Host.Seconds(0.5f);
	}

	// With the schedule {3, 9} the interstitial cached on the first counted Menu load shows on
	// the third, not on the first or second (Init is not counted).
	[Fact]
	public void InterstitialShowsOnTheThirdCountedMenuLoad()
	{
		TestHost.Start();
		PauseAndReload();
		PauseAndReload();
		Assert.Empty(Advertisement.Shown);
		Pause();
		Assert.Equal(new[] { "video" }, Advertisement.Shown);
		Assert.Empty(Chartboost.Shown);
		TestHost.NoErrors();
	}

	// A network that is not ready hands over to the next: Chartboost is cached on load 1 and shown
	// on load 3; the show uses it up and the next cache comes on load 4, not before.
	[Fact]
	public void NotReadyNetworkHandsOverAndTheNextCacheComesAfterTheShow()
	{
		TestHost.Start(setup: () => Advertisement.Ready = false);
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
		PauseAndReload();
		PauseAndReload();
		Pause();
		Assert.Equal(new[] { "interstitial:Default" }, Chartboost.Shown);
		Assert.Empty(Advertisement.Shown);
		Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
		Assert.True(Host.Click("Menu tlacitko"));
		Host.Seconds(0.5f);
		Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
		TestHost.NoErrors();
	}

	// Ads are off on a TV and in key control (a gamepad) outside VR: no load counts, none shows.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TvAndKeyControlSwitchInterstitialsOff(bool tv)
	{
		TestHost.Start(setup: () =>
		{
			if (tv) AndroidJavaObject.uiModeType = 4;
			else Input.joystickNames = new[] { "Xbox Wireless Controller" };
		});
		PauseAndReload();
		PauseAndReload();
		Pause();
		Assert.Empty(Advertisement.Shown);
		Assert.Empty(Chartboost.Shown);
	}

	// After NastavDeaktivaci no interstitial shows again, in this session or after a restart.
	[Fact]
	public void PermanentSwitchOffSurvivesARestart()
	{
		string data = TestHost.Start();
		TestHost.Find<ReklamaManager>().NastavDeaktivaci();
		PauseAndReload();
		PauseAndReload();
		Assert.Empty(Advertisement.Shown);
		TestHost.Restart(data);
		PauseAndReload();
		PauseAndReload();
		Pause();
		Assert.Empty(Advertisement.Shown);
		Assert.Empty(Chartboost.Shown);
	}

	// In VR, Play on a locked aircraft plays a rewarded VirtualSky ad in the VRAds scene
	// behind its loading canvas; the game comes back to Menu and the aircraft is unlocked.
	[Fact]
	public void VirtualSkyAdPlaysInItsSceneAndReturnsWithTheReward()
	{
		string data = TestHost.Start();
		PlayerPrefs.SetInt("VRSystem", 1);
		PlayerPrefs.SetInt("posunuto", System.Array.IndexOf(Example.GameScenes.Aircraft, "Raketa"));
		TestHost.Restart(data);
		int menuLoads = 0;
		SceneManager.sceneLoaded += (s, m) => { if (s.name == "Menu") menuLoads++; };
		Host.Seconds(3.1f);
		Assert.True(CallAdManager.AdCached);
		Assert.True(Host.Click("Play"));
		Host.Frame();
		Assert.Equal("VRAds", SceneManager.GetActiveScene().name);
		Assert.Contains("Loading \"LOADING ...\"", Host.Screen());
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("litatko_Raketa"));
		Host.Seconds(2.2f);
		Assert.DoesNotContain("LOADING", Host.Screen());
		TestHost.Find<VirtualSky_moje>().NavratDoHry(); // an error callback after the end
		Host.Seconds(1.5f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("litatko_Raketa"));
		Assert.Equal(1, menuLoads);
		TestHost.NoErrors();

		// The next ad is an interstitial, on the third counted load: it comes back once, with no reward.
		Host.Seconds(2.5f);
		Assert.True(CallAdManager.AdCached);
		EncryptedPlayerPrefs.SetInt("litatko_Raketa", 0);
		SceneManager.LoadScene("Menu");
		Host.Seconds(0.5f);
		TestHost.Find<ReklamaManager>().ZobrazReklamu();
		Host.Seconds(3.5f);
		Assert.Equal(2, CallAdManager.Calls.Count(c => c == "ShowCachedAd"));
		Assert.Equal(3, menuLoads);
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("litatko_Raketa"));
	}

	// The purchase button shows the store's title and price; the store refuses to be paid, so
	// nothing is owned and the button stays; restore hides itself on Android.
	[Fact]
	public void PurchaseButtonShowsTheProductAndTheStoreAnswersUnpaid()
	{
		TestHost.Start();
		Assert.True(Host.Click("Nastaveni tlacitko"));
		Host.Frame();
		Assert.Contains("Odstraneni reklam [button] \"Remove ads\" \"0.99 USD\"", Host.Screen());
		Assert.Null(Host.FindActive("Obnoveni nakupu"));
		Assert.True(Host.Click("Odstraneni reklam"));
		Assert.Equal(new[] { "odstraneni_reklam" }, UnityPurchasing.PurchaseRequests);
		Assert.Contains("InAppy: Nakup odstraneni_reklam selhal | PaymentDeclined", Debug.log);
		Assert.False(InAppy_moje.m_StoreController.products.WithID("odstraneni_reklam").hasReceipt);
		Assert.Empty(UnityPurchasing.Owned);
		Assert.True(Host.FindActive("Odstraneni reklam").GetComponent<Button>().interactable);
		TestHost.NoErrors();
	}

	// A paid (test-approved) product is owned, and its button is disabled from the next load on;
	// off Android the restore button shows and asks the store to restore.
	[Fact]
	public void OwnedProductDisablesItsButtonAndRestoreWorksOffAndroid()
	{
		string data = TestHost.Start();
		UnityPurchasing.ApprovePurchasesForTests(true);
		Assert.True(Host.Click("Nastaveni tlacitko"));
		Host.Frame();
		Assert.True(Host.Click("Odstraneni reklam"));
		Assert.Contains("odstraneni_reklam", UnityPurchasing.Owned);
		SceneManager.LoadScene("Menu");
		Host.Seconds(0.5f);
		Assert.True(Host.Click("Nastaveni tlacitko"));
		Host.Frame();
		Assert.False(Host.FindActive("Odstraneni reklam").GetComponent<Button>().interactable);

		TestHost.Restart(data, setup: () => Application.platform = RuntimePlatform.IPhonePlayer);
		Host.Click("Nastaveni tlacitko");
		Host.Frame();
		Assert.True(Host.Click("Obnoveni nakupu"));
		Assert.Equal(1, UnityPurchasing.RestoreRequests);
		TestHost.NoErrors();
	}
}
