using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	// Init sets up platform, controls, quality and VR, then Menu shows the main panel, the garage
	// of aircraft and the best-score text; the Init systems live on; a second start keeps the settings.
	[Fact]
	public void InitLoadsMenuWithItsPanelAndKeepsTheSystems()
	{
		string data = TestHost.Start();
		Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		string screen = Host.Screen();
		Assert.Contains("Hlavni Panel", screen);
		Assert.Contains("Play [button] \"PLAY\"", screen);
		Assert.Contains("Nejlepsi skore", screen);
		Assert.Equal(GameScenes.Aircraft.Length, Object.FindObjectsOfType<Litatko>().Length);
		Assert.NotNull(TestHost.Find<PlatformyManager>());
		Assert.NotNull(TestHost.Find<HudbaManager>());
		Assert.NotNull(TestHost.Find<ReklamaManager>());
		Assert.Equal(1, PlayerPrefs.GetInt("grafika"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("Citlivost"));
		Assert.False(VR_System.MamVR());
		TestHost.NoErrors();

		PlayerPrefs.SetFloat("Citlivost", 0.5f);
		TestHost.Restart(data);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Citlivost"));
		Host.Click("Nastaveni tlacitko");
		Host.Frame();
		Assert.Equal(0.5f, Object.FindObjectOfType<Slider>().value);
	}
}
