/*
 * Checks the menu scene. Open saves the given prefs and only then runs the first frame, so the
 * menu's Awake and Start read them. Each button name after that is sent to the first script of
 * that class and followed by one frame. The assertions read the panels and buttons that the host
 * wired in Menu, the log captured from standard output, and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu scene's jobs, through the example's scene 0.
public class MenuTests : Host {
	/// <summary>
	/// Read afresh on each use, so it is the instance of the scene now loaded.
	/// </summary>
	static MainMenu Menu => MainMenu.instance;

	/// <summary>
	/// Zero-based: button 0 is level1, because the host parents level1 to level10 in order. With
	/// lvl 3 saved, Level(3) is the fourth button and Level(4) the first that should stay locked.
	/// </summary>
	static bool Level (int button) => Menu.btnContainer.transform.GetChild (button).GetComponent<Button> ().interactable;

	[Fact]
	public void OpenAppliesTheSavedSoundLevelsAndCar () {
		Open (("sound", 1), ("lvl", 3), ("MyCar", 2));
		Assert.True (AudioListener.pause);
		Assert.Equal ("soundOff", Menu.sound.GetComponent<Image> ().sprite.name);
		Assert.True (Level (0) && Level (3));
		Assert.False (Level (4));
		Assert.True (Menu.levelUnlockBtn.activeSelf && Menu.CarUnlockBtn.activeSelf && Menu.pnl_mainPnal.activeSelf);
		Assert.Equal (2, MainMenu.count);
		Assert.Contains ("Ad: smart banner at the top", log.ToString ());
	}

	[Fact]
	public void OpenAfterNextShowsTheLevelListAndHidesWhatIsUnlocked () {
		// Set before Open's first frame so that the menu's Start sees it; the Host constructor
		// clears it again for every test.
		UIManager.isNext = true;
		Open (("lvl", 9), ("car4", 1));
		Assert.False (AudioListener.pause);
		Assert.Equal ("soundOn", Menu.sound.GetComponent<Image> ().sprite.name);
		Assert.True (Menu.pnl_lvlPanal.activeSelf);
		Assert.False (Menu.pnl_mainPnal.activeSelf || Menu.levelUnlockBtn.activeSelf || Menu.CarUnlockBtn.activeSelf);
		// Level(9) is the tenth and last button, expected open with lvl 9 saved.
		Assert.True (Level (9));
	}

	[Fact]
	public void SwitchSoundTogglesAndSaves () {
		Open ();
		Do ("MainMenu.switchSound");
		Assert.True (AudioListener.pause);
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal ("soundOff", Menu.sound.GetComponent<Image> ().sprite.name);
		Do ("MainMenu.switchSound");
		Assert.False (AudioListener.pause);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void CoinsShowTheSavedBalance () {
		Open (("coins", 1200));
		Assert.Equal ("1200", Menu.TotalCoins.text);
	}

	[Fact]
	public void ShowroomStepsThroughTheCarsWithTheirState () {
		Open (("car3", 1));
		Do ("MainMenu.Showroom");
		Assert.True (Menu.pnl_CarShowPnal.activeSelf && Menu.ShowRoom.activeSelf && Menu.nextBtn.activeSelf);
		// The engine stub names each Instantiate result after the original with "(Clone)", and
		// Find sees it because new objects start active.
		Assert.NotNull (GameObject.Find ("Car1(Clone)"));
		Do ("MainMenu.NextCar");
		Assert.True (Menu.carLock2.activeSelf && Menu.BuyBtn.activeSelf && Menu.prevBtn.activeSelf);
		Assert.False (Menu.SelectBtn.activeSelf);
		Assert.Null (GameObject.Find ("Car1(Clone)"));
		Do ("MainMenu.NextCar");
		Assert.False (Menu.carLock3.activeSelf || Menu.BuyBtn.activeSelf);
		Assert.True (Menu.SelectBtn.activeSelf);
		Do ("MainMenu.NextCar");
		Assert.True (Menu.carLock4.activeSelf);
		Assert.False (Menu.nextBtn.activeSelf);
		Do ("MainMenu.PrevCar", "MainMenu.PrevCar", "MainMenu.PrevCar");
		// Three PrevCar presses from the fourth car bring the count back to 0.
		Assert.Equal (0, MainMenu.count);
		Assert.False (Menu.prevBtn.activeSelf);
		Do ("MainMenu.Carback1");
		Assert.True (Menu.pnl_mainPnal.activeSelf);
		Assert.False (Menu.ShowRoom.activeSelf || GameObject.Find ("Car1(Clone)") != null);
	}

	[Fact]
	public void ShowroomOpensAndReturnsOnTheCountedCar () {
		Open (("MyCar", 2), ("car3", 1));
		Do ("MainMenu.Showroom");
		Assert.NotNull (GameObject.Find ("Car3(Clone)"));
		Assert.True (Menu.SelectBtn.activeSelf && Menu.prevBtn.activeSelf && Menu.nextBtn.activeSelf);
		// CarSelect, then criminalPnl_Back, returns to the showroom, which should show the car
		// counted last: the locked fourth one.
		Do ("MainMenu.NextCar", "MainMenu.CarSelect", "MainMenu.criminalPnl_Back");
		Assert.NotNull (GameObject.Find ("Car4(Clone)"));
		Assert.True (Menu.carLock4.activeSelf && Menu.BuyBtn.activeSelf);
	}

	[Fact]
	public void CarBuySpendsCoinsOrShowsTheNoCoinsPanel () {
		Open (("coins", 4000));
		Do ("MainMenu.Showroom", "MainMenu.NextCar", "MainMenu.CarBuy");
		// Buying the second car takes 4000 coins down to 500, so it costs 3500; the third car then
		// costs more than is left.
		Assert.Equal (500, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car2"));
		Assert.True (Menu.SelectBtn.activeSelf);
		Do ("MainMenu.NextCar", "MainMenu.CarBuy");
		Assert.True (Menu.noCoins.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("car3"));
		Do ("MainMenu.OK");
		Assert.False (Menu.noCoins.activeSelf);
	}

	[Fact]
	public void CarSelectLeadsThroughTheCriminalsToTheLevels () {
		Open (("car2", 1));
		Do ("MainMenu.Showroom", "MainMenu.NextCar", "MainMenu.CarSelect");
		Assert.Equal (1, PlayerPrefs.GetInt ("MyCar"));
		Assert.True (Menu.pnl_CriminalPanal.activeSelf && Menu.crimSelection.activeSelf);
		Do ("MainMenu.criminalNxtBtn", "MainMenu.criminalNxtBtn");
		Assert.True (Menu.criminal3.activeSelf && Menu.crPrev.activeSelf);
		Assert.False (Menu.criminal2.activeSelf || Menu.crNext.activeSelf);
		Do ("MainMenu.criminalPreBtn");
		// Two nexts and one previous leave crCount at 1, the second criminal.
		Assert.Equal (1, MainMenu.crCount);
		Assert.True (Menu.criminal2.activeSelf && Menu.crNext.activeSelf);
		Do ("MainMenu.crSelect");
		Assert.True (Menu.pnl_lvlPanal.activeSelf);
		Do ("MainMenu.back");
		Assert.True (Menu.pnl_CriminalPanal.activeSelf);
		Assert.False (Menu.pnl_lvlPanal.activeSelf);
		Do ("MainMenu.criminalPnl_Back");
		Assert.True (Menu.pnl_CarShowPnal.activeSelf && Menu.ShowRoom.activeSelf);
		Assert.False (Menu.crimSelection.activeSelf);
	}

	[Fact]
	public void LevelChoiceLoadsTheGameplaySceneAfterTheWait () {
		Open ();
		// Each button name runs one frame after it, so these three calls use up three frames of
		// the loading wait.
		Do ("MainMenu.fnc_Play", "MainMenu.total_enemy 3", "MainMenu.fnc_lvlSlection 4");
		Assert.True (Menu.pnl_lvlPanal.activeSelf && Menu.pnl_loadingPanal.activeSelf);
		Assert.Equal ((4, 3), (MainMenu.current_lvl, MainMenu.totalEnemy));
		Assert.Contains ("Ad: interstitial", log.ToString ());
		// Thirty frames later the menu is still loaded; by sixty, the load it asked for has run at
		// the end of a frame.
		Do ("wait 0.5");
		Assert.Equal (0, Application.loadedLevel);
		Do ("wait 0.5");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Contains ("Ad: banner hidden", log.ToString ());
	}

	[Fact]
	public void RewardedVideoAdds500Coins () {
		Open (("coins", 100));
		Do ("MainMenu.watchVideo");
		Assert.Equal (600, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void StoreSceneAndUnlockPanels () {
		Open ();
		Do ("MainMenu.RemoveAds", "MainMenu.ShowRewrdedVideo", "MainMenu.YesUnlock", "MainMenu.YesCarUnlock");
		// Split gives one more piece than there are matches. So 4 means each of the four calls
		// asked for InAppScene, which Engine.Request refuses because no such scene is registered.
		Assert.Equal (4, log.ToString ().Split ("Scene InAppScene couldn't be loaded").Length - 1);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal ((0, 0), (PlayerPrefs.GetInt ("lvl"), PlayerPrefs.GetInt ("car4")));
		Do ("MainMenu.UnlockPanel", "MainMenu.UnlockCarpanel");
		Assert.True (Menu.LevelUnlockPanel.activeSelf && Menu.CarUnlockPanel.activeSelf);
		Do ("MainMenu.NoUnlockPanel", "MainMenu.NocarUnLock");
		Assert.False (Menu.LevelUnlockPanel.activeSelf || Menu.CarUnlockPanel.activeSelf);
	}

	[Fact]
	public void QuitAsksFirst () {
		Open ();
		Do ("MainMenu.onQuit");
		Assert.True (Menu.pnl_Quit.activeSelf);
		Assert.False (Menu.pnl_mainPnal.activeSelf);
		Do ("MainMenu.No");
		Assert.True (Menu.pnl_mainPnal.activeSelf);
		// Engine.quit is the flag that Application.Quit sets and that Game.Main's read loop
		// checks.
		Assert.False (Menu.pnl_Quit.activeSelf || Engine.quit);
		Do ("MainMenu.Quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ShareMoreGamesAndRate () {
		Open ();
		Do ("ShareApp.shareText", "ShareApp.more", "ShareApp.rateUs");
		Assert.Matches ("OpenURL mailto:\\?subject=[^ &]+&body=https%3A%2F%2F[^ ]+\n", log.ToString ());
		// Counted the same way as the scene messages: two OpenURL calls to store pages.
		Assert.Equal (2, log.ToString ().Split ("OpenURL https://play.google.com/store/apps/").Length - 1);
	}
}
