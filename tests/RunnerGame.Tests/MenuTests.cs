/*
 * Drives the main menu from a fresh guest boot: choosing and locking characters, the volume
 * sliders and their saved values, the right panel's timed close, scene changes with the outside
 * link, and logging out. Each test calls Play.Boot first because scene objects and Constans are
 * static and carry over between tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// A character object's child 0 is its lock mark and child 1 its selection mark, and each
	/// helper reads whether that child is active.
	/// </summary>
	static bool Locked(string character) => Play.Find(character).transform.GetChild(0).gameObject.activeSelf;
	static bool Selected(string character) => Play.Find(character).transform.GetChild(1).gameObject.activeSelf;

	[Fact]
	public void ChoosingAnUnlockedCharacterPlaysWithIt()
	{
		Play.Boot();
		Play.Do("click MenuManager.AvailablePlayers", "click MenuManager.ShowDescriptionPlayer Yoko");
		Assert.True(Locked("Yoko"));
		Assert.False(Locked("Coco"));
		// A locked character's description offers CERRAR and leaves the chosen player at Bongo.
		Assert.Equal("CERRAR", Play.Text("PlayerButton"));
		Assert.Equal("Bongo", Constans.selectPlayer);

		Play.Do("click MenuManager.ShowDescriptionPlayer Coco", "click MenuManager.SelectPlayer");
		Assert.Equal("JUGAR CON COCO", Play.Text("PlayerButton"));
		Assert.Equal("Coco", Play.Find("Description").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.True(Selected("Coco"));
		Assert.False(Selected("Bongo"));

		Play.Do("click MenuManager.AccessScene Game", "click MenuManager.AccessScene Game");
		// The Player's look output ends with its sprite, so the choice of Coco carries into the
		// run.
		Assert.EndsWith("sprite Coco", Play.Output("look Player").Trim());
	}

	[Fact]
	public void VolumeIsShownSavedAndReadBack()
	{
		Play.Boot();
		Play.Do("type SliderVolumeMusic 0.46", "click MenuManager.ControllerSliderVolume SliderVolumeMusic");
		// 0.46 on the slider shows as 5, which is the value times ten, rounded.
		Assert.Equal("5", Play.Text("VolumeMusic"));
		Assert.Equal(0.46f, PlayerPrefs.GetFloat("SliderVolumeMusic"));
		Assert.Equal(0.46f, Play.Find("SoundManager").GetComponents<AudioSource>()[1].volume);

		// UpdateSlider replaces the typed values with the saved ones: music was saved above as
		// 0.46, and effects were never saved after Boot, so they read back as 1.
		Play.Do("type SliderVolumeMusic 0", "type SliderVolumeEffects 0.3", "click MenuManager.UpdateSlider");
		Assert.Equal(0.46f, Play.Find("SliderVolumeMusic").GetComponent<UnityEngine.UI.Slider>().value);
		Assert.Equal(1f, Play.Find("SliderVolumeEffects").GetComponent<UnityEngine.UI.Slider>().value);
	}

	[Fact]
	public void RightPanelShowsTheRankingButtonAndHidesHalfASecondAfterClosing()
	{
		Play.Boot();
		Play.Do("on RightInterfaz", "click MenuManager.ControllerRightInterfaz true");
		Assert.True(Play.Active("ButtonRankingGuest"));
		Assert.False(Play.Active("ButtonRankingLogin"));

		Constans.login = true;
		// The login button shows at once because Constans.login is now true, and the panel is
		// still active 0.4 seconds after closing but gone by 0.6.
		Play.Do("click MenuManager.ControllerRightInterfaz false", "wait 0.4");
		Assert.True(Play.Active("ButtonRankingLogin"));
		Play.Do("wait 0.2");
		Assert.False(Play.Active("RightInterfaz"));
	}

	[Fact]
	public void GameOpensTheInstructionsFirstAndPagesOpenInTheBrowser()
	{
		Play.Boot();
		Play.Do("click MenuManager.AccessScene Game");
		Assert.True(Play.Active("InstructionsPopup"));
		// The first Game click only shows the instructions, and the run with its Player starts on
		// the second.
		Assert.Null(Play.Find("Player"));
		Play.Do("click MenuManager.AccessScene Game");
		Assert.NotNull(Play.Find("Player"));

		Play.Boot();
		Play.Do("click MenuManager.AccessScene Scanner");
		Assert.NotNull(Play.Find("ContinuousDemo"));
		Play.Boot();
		Assert.Contains("OpenURL https://www.runner-game.example/", Play.Output("click MenuManager.ActivePage https://www.runner-game.example/"));
	}

	[Fact]
	public void LogOutReturnsTheMenuToAGuest()
	{
		Play.Boot();
		Constans.nickname = "ana";
		Constans.stars = "120";
		Constans.players = "Bongo,Coco,Yoko";
		// Starting the host again makes the menu rebuild from the session set above.
		Host.Start();
		Assert.Equal("ana", Play.Text("Nickname"));

		Play.Do("click MenuManager.LogOut");
		Assert.Equal("", Constans.nickname);
		Assert.False(Play.Active("Nickname"));
		Assert.True(Play.Active("ButtonLogin") && Play.Active("ButtonNewUser"));
		Assert.Equal("00000", Play.Text("Stars"));
		// Logging out trims the unlocked list back to the guest's two characters.
		Assert.Equal(new[] { "Bongo", "Coco" }, Constans.playersList);
		Play.Do("click MenuManager.AccessScene Boot", "click MenuManager.AvailablePlayers");
		Assert.Equal("00000", Play.Text("Stars"));
		Assert.True(Play.Find("Yoko").transform.GetChild(0).gameObject.activeSelf);
	}
}
