/*
 * Runs the game from start to finish through the stub player. The constructor sends Console output
 * to a buffer, wipes saved prefs, resets time scale and the static reward flag, then opens
 * MainMenu. Each test sends player commands through Run, which returns only what those commands
 * printed. Tests check the printed "ad:", "sound", "open" and "scene" lines, the active flags of
 * objects found by name, and PlayerPrefs values. Tests must run one at a time because Engine,
 * Time, Console and the prefs file are shared static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from MainMenu with cleared saved settings, as a fresh run, and drives
/// the scripts through the player's scenes, frames and commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds everything the scripts and the stubs print through Console during one test.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// xUnit builds a new instance for each test, so every test gets its own empty buffer.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// This flag is static, so a reward set in one test would still be set in the next one
		// without this reset.
		RewardStatic.isRewarding = false;
		// Start sets pending to 0 and runs one frame, so MainMenu is loaded and its Awake and
		// Start have run before the test body begins.
		Player.Start();
	}

	string Run(params string[] commands)
	{
		// Clearing the buffer first makes the result hold only these commands' output; startup
		// output can still be read straight from the buffer before any Run.
		output.GetStringBuilder().Clear();
		foreach (var command in commands)
			Player.Do(command);
		return output.ToString();
	}

	static GameObject Find(string name)
	{
		// Searches inactive objects too, and throws if no object has the name.
		return Engine.Objects(true).First(g => g.name == name);
	}

	static bool Active(string name)
	{
		// Checks activeSelf and not activeInHierarchy, so an object inside a hidden panel can
		// still count as active.
		return Find(name).activeSelf;
	}

	static string Scene => Engine.scenes[Engine.loaded].name;

	static string Sprite(string name)
	{
		// Returns names made by Player's Art, such as "pressed 2" or "simple 0", so tests can tell
		// which sprite is shown.
		return Find(name).GetComponent<Image>().sprite.name;
	}

	static bool[] Stars()
	{
		// These three stars are children of CompletePanel and are built hidden.
		return new[] { "Star0", "Star1", "Star2" }.Select(Active).ToArray();
	}

	string ToLevels()
	{
		// Play opens ModeSelection, mode 0 opens EnemySelection, and Select opens LevelSelection.
		// Each scene change happens in the frame that runs after each command.
		return Run("MainMenu.BtnEvents Play", "ModeSelection.SelectMode 0", "EnemySelection.Select");
	}

	string ToGamePlay(int level = 0)
	{
		// Picking a level opens Loading. "wait 4" is 240 frames, which is enough for Loading to
		// hand over to GamePlay.
		return ToLevels() + Run("LevelSelection.makeLevelSelected " + level, "wait 4");
	}

	string ToSurvival(int environment)
	{
		// Survival must first be unlocked by the rewarded video, which the ad stub grants at once.
		// The environment index then chooses which survival scene loads.
		return Run("MainMenu.BtnEvents Play", "WatchModeRewardVideo.WatchVideo", "ModeSelection.SelectMode 1", "EnvironmentSelection.SelectEnvironment " + environment, "wait 4");
	}

	static int Count(string text, string line)
	{
		// Counts whole lines only, so a line that merely contains the text is not counted.
		return Regex.Matches(text, "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	// Menus

	[Fact]
	public void MainMenuOpensWithFirstRunDefaultsAndAds()
	{
		// Prefs were wiped, so these values are the first-run defaults that MainMenu writes.
		Assert.Equal(3f, PlayerPrefs.GetFloat("HorizontalTouch"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("VerticalTouch"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.5f, AudioListener.volume);
		// The camera's AudioSource plays the music, so its volume follows MusicVolume.
		Assert.Equal(0.5f, Camera.main.GetComponent<AudioSource>().volume);
		// Reads the buffer directly because these ad calls were printed during startup, before any
		// Run.
		Assert.Contains("ad: showBannerAd", output.ToString());
		Assert.Contains("ad: LoadRewardedVideoAD", output.ToString());
		Assert.True(Active("MainPanel") && Active("RemoveAds"));
		Assert.False(Active("SettingsPanel") || Active("ExitPanel"));
	}

	[Fact]
	public void MainMenuButtonsOpenPanelsScenesAndAds()
	{
		Run("MainMenu.BtnEvents Settings");
		Assert.True(Active("SettingsPanel"));
		Assert.Contains("ad: ShowUnityInterstitial", Run("MainMenu.BtnEvents Exit"));
		Assert.True(Active("ExitPanel"));
		Assert.Contains("ad: showInterstitialAd", Run("MainMenu.BtnEvents No"));
		Assert.True(Active("MainPanel"));
		Run("MainMenu.BtnEvents Settings", "MainMenu.BtnEvents Cross");
		Assert.True(Active("MainPanel") && !Active("SettingsPanel"));
		// Equality proves that the "Nothing" event prints only the click sound.
		Assert.Equal("sound click\n", Run("MainMenu.BtnEvents Nothing"));
		Run("MainMenu.BtnEvents Yes");
		// Yes sets Engine.quit. Do does not check that flag, so the following Play command still
		// runs.
		Assert.True(Engine.quit);
		Run("MainMenu.BtnEvents Play");
		Assert.Equal("ModeSelection", Scene);
	}

	[Fact]
	public void SettingsSaveSteeringMuteVolumesAndSensitivity()
	{
		Run("MainMenu.BtnEvents Settings", "MainMenu.BtnEvents Tilt");
		Assert.Equal(2, PlayerPrefs.GetInt("Steer"));
		// With Tilt chosen (Steer = 2), only the third control shows its pressed sprite.
		Assert.Equal(new[] { "normal", "normal", "pressed 2" }, new[] { "Steer0", "Steer1", "Steer2" }.Select(Sprite));
		Run("MainMenu.BtnEvents Steering");
		Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
		Assert.Equal("pressed 1", Sprite("Steer1"));
		Run("MainMenu.BtnEvents Buttons", "MainMenu.BtnEvents Sounds", "MainMenu.BtnEvents Music");
		Assert.Equal(0, PlayerPrefs.GetInt("Steer"));
		Assert.True(Find("MainMenu").GetComponent<AudioSource>().mute && Camera.main.GetComponent<AudioSource>().mute);
		// The bitwise AND is 1 when both mute flags are saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("SoundSystem") & PlayerPrefs.GetInt("MusicSystem"));
		Run("MainMenu.BtnEvents Sounds", "MainMenu.BtnEvents Music");
		Assert.False(Find("MainMenu").GetComponent<AudioSource>().mute || Camera.main.GetComponent<AudioSource>().mute);
		// Each "slide" sets Slider.value, which calls the scene's change handler. SliderX and
		// SliderY take values above 1.
		Run("slide Music 0.8", "slide Sound 0.3", "slide SliderX 5", "slide SliderY 2");
		Assert.Equal(0.8f, Camera.main.GetComponent<AudioSource>().volume);
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.Equal(new[] { 0.8f, 0.3f, 5f, 2f }, new[] { "MusicVolume", "SoundVolume", "HorizontalTouch", "VerticalTouch" }.Select(key => PlayerPrefs.GetFloat(key)));
	}

	[Fact]
	public void StoreLinksOpen()
	{
		var opened = Run("MainMenu.BtnEvents RateUs", "MainMenu.BtnEvents MoreApp", "MainMenu.BtnEvents Game1", "MainMenu.BtnEvents Game2", "MainMenu.BtnEvents Game3");
		// All five buttons, including the three game links, open store pages.
		Assert.Equal(5, Regex.Matches(opened, "^open https://play.google.com/store/apps/", RegexOptions.Multiline).Count);
		Assert.Contains("details?id=com.example.zombies", opened);
		Assert.Contains("details?id=com.example.game3", opened);
	}

	[Fact]
	public void ModeSelectionShowsBestScoreAndKeepsSurvivalLocked()
	{
		// DeleteAll is built inactive. Enabling it wakes its behaviour, which wipes the prefs
		// before BestScore is set.
		Run("enable DeleteAll");
		PlayerPrefs.SetInt("BestScore", 120);
		Run("MainMenu.BtnEvents Play");
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal("120", Find("BestScore").GetComponent<Text>().text);
		Assert.True(Active("SurvivalLock"));
		// Survival is still locked, so choosing it does not leave ModeSelection.
		Run("ModeSelection.SelectMode 1");
		Assert.Equal("ModeSelection", Scene);
		Run("ModeSelection.Back");
		Assert.Equal("MainMenu", Scene);
		Run("MainMenu.BtnEvents Play", "ModeSelection.SelectMode 0");
		Assert.Equal("EnemySelection", Scene);
	}

	[Fact]
	public void RewardedVideoUnlocksSurvival()
	{
		// The ad stub pays the reward at once by calling GiveReward on every active behaviour.
		Assert.Contains("ad: ShowUnityRewardedVideo", Run("MainMenu.BtnEvents Play", "WatchModeRewardVideo.WatchVideo"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedMode"));
		Assert.False(Active("SurvivalLock"));
		Run("ModeSelection.SelectMode 1", "EnvironmentSelection.Back");
		Assert.False(Active("SurvivalLock"));
	}

	[Fact]
	public void EnemySelectionShowsSavedEnemyAndSavesOnSelect()
	{
		PlayerPrefs.SetInt("SelectedEnemy", 2);
		Run("MainMenu.BtnEvents Play", "ModeSelection.SelectMode 0");
		Assert.True(Active("Enemy2") && Active("Name2") && !Active("Enemy0") && !Active("Name0"));
		Assert.Equal("pressed 2", Sprite("Image2"));
		// SetEnemyAndLoad only previews enemy 1: the saved choice stays 2 until Select runs.
		Run("EnemySelection.SetEnemyAndLoad 1");
		Assert.True(Active("Enemy1") && Active("Name1") && !Active("Enemy2") && !Active("Name2"));
		Assert.Equal(new[] { "simple 0", "pressed 1", "simple 2" }, new[] { "Image0", "Image1", "Image2" }.Select(Sprite));
		Assert.Equal(2, PlayerPrefs.GetInt("SelectedEnemy"));
		Run("EnemySelection.Back");
		Assert.Equal("ModeSelection", Scene);
		Run("ModeSelection.SelectMode 0", "EnemySelection.SetEnemyAndLoad 1", "EnemySelection.Select");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedEnemy"));
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsAndLocksTheRest()
	{
		// Level0 = 2 unlocks the first three levels. Stars01 = 3 should light star child 3 under
		// Level1's Medals.
		PlayerPrefs.SetInt("Level0", 2);
		PlayerPrefs.SetInt("Stars01", 3);
		ToLevels();
		// Children of a level follow the build order: 0 is Lock, 1 is Medals, 2 is the watch-video
		// button.
		var level1 = Find("Level1").transform;
		Assert.False(level1.GetChild(0).gameObject.activeSelf);
		Assert.True(Find("Level3").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(level1.GetChild(1).GetChild(3).gameObject.activeSelf);
		// The highest unlocked level, Level2, shows as pressed; lower levels use the plain sprite.
		Assert.Equal(new[] { "simple 1", "pressed 2" }, new[] { "Level1", "Level2" }.Select(Sprite));
		Assert.True(Find("Level3").transform.GetChild(2).gameObject.activeSelf);
		// Level 3 is locked, so choosing it shows the LevelLocked popup instead of loading.
		Run("LevelSelection.makeLevelSelected 3");
		Assert.True(Active("LevelLocked"));
		Run("LevelSelection.ChangeEvents Cross");
		Assert.False(Active("LevelLocked"));
		Assert.Equal("LevelSelection", Scene);
		Run("LevelSelection.ChangeEvents Back");
		Assert.Equal("EnemySelection", Scene);
		Run("EnemySelection.Select", "LevelSelection.makeLevelSelected 1");
		Assert.Equal("Loading", Scene);
		Run("wait 4");
		Assert.Equal("GamePlay", Scene);
		// GamePlay keeps only the chosen level's object active.
		Assert.True(Active("Level1") && !Active("Level0"));
	}

	[Fact]
	public void RewardedVideoUnlocksNextLevel()
	{
		ToLevels();
		Assert.Contains("ad: ShowRewardedVideoMediation", Run("WatchRewardVideo.WatchVideo"));
		// The reward raises the unlock count from 0 to 1, which opens Level1.
		Assert.Equal(1, PlayerPrefs.GetInt("Level0"));
		Assert.False(Find("Level1").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void EnvironmentSelectionLoadsTheChosenEnvironment()
	{
		Run("MainMenu.BtnEvents Play", "WatchModeRewardVideo.WatchVideo");
		Assert.Contains("ad: showInterstitialAd", Run("ModeSelection.SelectMode 1"));
		Run("EnvironmentSelection.Back");
		Assert.Equal("ModeSelection", Scene);
		var environments = new[] { "ZombieTown", "Winterland", "InfectedCity", "Graveyard" };
		for (int i = 0; i < environments.Length; i++) {
			Run("ModeSelection.SelectMode 1", "EnvironmentSelection.SelectEnvironment " + i);
			Assert.Equal("Loading", Scene);
			Run("wait 4");
			Assert.Equal(environments[i], Scene);
			// Engine.Load turns fog off on every load, so fog being on shows the survival scene
			// builder ran.
			Assert.True(RenderSettings.fog);
			// Home goes back to MainMenu and Play opens ModeSelection, ready for the next
			// environment.
			Run("GamePlayManager.btnEvents Home", "MainMenu.BtnEvents Play");
		}
	}

	[Fact]
	public void LoadingFillsBothBarsShowsOneInterstitialThenOpensGamePlay()
	{
		ToLevels();
		// Checks the exact order: the banner is hidden before the interstitial loads.
		Assert.Contains("ad: HideBannerAd\nad: LoadInterstitial\n", Run("LevelSelection.makeLevelSelected 0"));
		var bar1 = Find("Bar1").GetComponent<Image>();
		var bar2 = Find("Bar2").GetComponent<Image>();
		// After 60 frames the first bar is about half full and the second has not started.
		var loading = Run("wait 1");
		Assert.InRange(bar1.fillAmount, 0.4f, 0.6f);
		Assert.Equal(0, bar2.fillAmount);
		// After 3.2 s in total the first bar is full and the second is filling.
		loading += Run("wait 2.2");
		Assert.Equal(1, bar1.fillAmount);
		Assert.True(bar2.fillAmount > 0);
		loading += Run("wait 1");
		// Over the whole 4.2 s of loading, the interstitial is shown exactly once.
		Assert.Equal(1, Count(loading, "ad: showInterstitialAd"));
		Assert.Equal("GamePlay", Scene);
	}

	// Gameplay

	[Fact]
	public void LevelStartsWithSelectedLevelEnemyAndSavedVolume()
	{
		PlayerPrefs.SetInt("Level1", 2);
		Run("slide Sound 0.3", "MainMenu.BtnEvents Play", "ModeSelection.SelectMode 0", "EnemySelection.SetEnemyAndLoad 1", "EnemySelection.Select", "LevelSelection.makeLevelSelected 2", "wait 4");
		// Objects(false) lists active objects only. Of 15 levels and 4 enemies, just Level2 and
		// Enemy1 are active, in that order.
		Assert.Equal(new[] { "Level2", "Enemy1" }, Engine.Objects(false).Select(g => g.name).Where(n => Regex.IsMatch(n, @"^(Level|Enemy)\d+$")));
		// The sound volume set in MainMenu is saved, and GamePlay's slider reads it back.
		Assert.Equal(0.3f, Find("Sound").GetComponent<Slider>().value);
		Assert.Equal(0.3f, AudioListener.volume);
		Assert.Equal("0", Find("Score").GetComponent<Text>().text);
		Assert.Equal("Current Wave   1", Find("Wave").GetComponent<Text>().text);
	}

	[Fact]
	public void HudShowsScoreWaveHealthRemainingEnemiesAndMessages()
	{
		ToGamePlay();
		// totalEnemies is 10, so two kills leave 8 remaining.
		Run("GamePlayManager.UpdateScore 50", "GamePlayManager.UpdateWave 3", "GamePlayManager.SetHealthSlider 0.7", "GamePlayManager.EnemyKilled", "GamePlayManager.EnemyKilled");
		Assert.Equal(new[] { "50", "Current Wave   3", "8" }, new[] { "Score", "Wave", "RemainingEnemies" }.Select(n => Find(n).GetComponent<Text>().text));
		Assert.Equal(0.7f, Find("Health").GetComponent<Slider>().value);
		// Call converts "2" to the method's float argument. The message should stay up about 2
		// seconds.
		Run("GamePlayManager.ShowMiddleScreenMessage Wave 2");
		Assert.True(Active("MidText"));
		Assert.Equal("Wave", Find("MidText").GetComponent<Text>().text);
		// 1.9 s is 114 frames, and the text is still shown; 0.2 s more passes the 2-second mark.
		Run("wait 1.9");
		Assert.True(Active("MidText"));
		Run("wait 0.2", "slide Sound 0.4");
		Assert.False(Active("MidText"));
		// In GamePlay, the sound slider also saves the value and sets the listener volume.
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.4f, AudioListener.volume);
	}

	[Fact]
	public void PauseMenuPausesResumesRestartsGoesHomeAndNext()
	{
		ToGamePlay();
		Assert.Contains("sound click", Run("GamePlayManager.btnEvents Pause"));
		// Pause stops scaled time and mutes the gameplay audio.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("PausePanel") && !Active("PlayPanel"));
		Assert.True(Find("GamePlaySource").GetComponent<AudioSource>().mute);
		Run("GamePlayManager.btnEvents Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("PlayPanel") && !Active("PausePanel"));
		Assert.True(Find("PanelSound").GetComponent<AudioSource>().mute);
		Run("GamePlayManager.UpdateScore 9", "GamePlayManager.btnEvents Restart");
		// Restart resets the live score from 9 back to 0.
		Assert.Equal("0", Find("Score").GetComponent<Text>().text);
		Run("GamePlayManager.btnEvents Next");
		// Next moves to the following level without leaving GamePlay.
		Assert.Equal(1, LevelSelection.selectedLevel);
		Assert.True(Active("Level1") && !Active("Level0"));
		Run("GamePlayManager.btnEvents Pause", "GamePlayManager.btnEvents Home");
		Assert.Equal("MainMenu", Scene);
		// Going Home from pause restores normal time.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelCompleteUnlocksNextLevelThenShowsPanelAndKeepsStarsAndBestScore()
	{
		ToGamePlay();
		Run("GamePlayManager.LevelComplete");
		Assert.Equal(1, PlayerPrefs.GetInt("Level0"));
		// Level complete unlocks the next level at once and slows time to 0.3.
		Assert.Equal(0.3f, Time.timeScale);
		// At 0.3 each frame is 0.005 s of scaled time: 3 s (180 frames) is 0.9 s, too early, and
		// 3.5 s (210 frames) is 1.05 s, late enough.
		var shown = Run("wait 3");
		Assert.False(Active("CompletePanel"));
		shown += Run("wait 0.5");
		Assert.True(Active("CompletePanel"));
		// Showing the complete panel stops time.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("sound complete", shown);
		Run("GamePlayManager.SaveCurrentLevelStars 2", "GamePlayManager.SaveBestScore 300");
		Assert.Equal(new[] { true, true, false }, Stars());
		Assert.Equal(2, PlayerPrefs.GetInt("Stars00"));
		Assert.Equal("Best Score Are 300", Find("BestScore").GetComponent<Text>().text);
		Run("GamePlayManager.btnEvents Restart", "GamePlayManager.LevelComplete");
		// Completing level 0 again does not raise the unlock count past 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Level0"));
	}

	[Fact]
	public void FailedLevelOffersOneContinueThatKeepsTheKills()
	{
		ToGamePlay();
		Run("GamePlayManager.EnemyKilled", "GamePlayManager.EnemyKilled", "GamePlayManager.EnemyKilled");
		Assert.Contains("sound failed", Run("GamePlayManager.GameOver"));
		Assert.True(Active("FailedPanel") && Active("RewardVideoPanel"));
		// Rewarding.Enemies is a property, so Call reads it and prints its value.
		Assert.Equal("0", Run("Rewarding.Enemies").Trim());
		Run("ShowRewardVideo.WatchVideo");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Active("PlayPanel") && !Active("FailedPanel"));
		// After the continue the value reads 2.
		Assert.Equal("2", Run("Rewarding.Enemies").Trim());
		Run("GamePlayManager.GameOver");
		Assert.True(Active("FailedPanel"));
		// A second failure hides the video offer, so only one continue is given.
		Assert.False(Active("RewardVideoPanel"));
		Assert.Equal("0", Run("Rewarding.Enemies").Trim());
	}

	[Fact]
	public void SurvivalOverShowsItsPanelAndTheFailedSound()
	{
		ToSurvival(0);
		Assert.Contains("sound failed", Run("GamePlayManager.SurvivalModeGameOver"));
		Assert.True(Active("SurvivalPanel") && !Active("PlayPanel"));
		Assert.Equal(0, Time.timeScale);
	}

	// Ads and effects

	[Fact]
	public void AdTriggersReachTheAdService()
	{
		Assert.Contains("ad: HideBannerAd", ToGamePlay());
		Assert.Contains("ad: showInterstitialAd", Run("GamePlayManager.btnEvents Pause"));
		Assert.Contains("ad: ShowUnityInterstitial", Run("GamePlayManager.LevelComplete", "wait 4"));
		// Checks both order and completeness: the Unity ad prints first, then the AdMob call.
		Assert.Equal("ad: ShowUnityInterstitial\nad: showInterstitialAd\n", Run("ShowCustomAd.ShowUnityAd", "ShowCustomAd.ShowAdmobAd"));
		// Failing the level loads the next rewarded video.
		Assert.Contains("ad: LoadRewardedVideoAD", Run("GamePlayManager.GameOver"));
	}

	[Fact]
	public void FogClearsWhenItsObjectIsEnabled()
	{
		ToSurvival(3);
		Assert.Equal("Graveyard", Scene);
		Assert.True(RenderSettings.fog);
		// Enabling the object runs its Awake and OnEnable through SetActive, which turns the fog
		// off.
		Run("enable ClearFog");
		Assert.False(RenderSettings.fog);
	}

	[Fact]
	public void ParticlesPlayAndStopAgainAndAgain()
	{
		ToGamePlay();
		var particles = Find("Sparks").GetComponent<ParticleSystem>();
		int changes = 0;
		// 3600 frames is one minute of game time. Timing looks random, so only a range of
		// play/stop switches is checked.
		for (int frame = 0; frame < 60 * 60; frame++) {
			bool playing = particles.isPlaying;
			Engine.Frame();
			changes += playing != particles.isPlaying ? 1 : 0;
		}
		Assert.InRange(changes, 4, 60);
	}

	[Fact]
	public void RenderQueuesAreSetOnTheMaterials()
	{
		ToGamePlay();
		// Each material gets its own queue from the array; the single value 2000 is not used.
		Assert.Equal(new[] { 3000, 3100 }, Find("Water").GetComponent<Renderer>().sharedMaterials.Select(m => m.renderQueue));
	}

	[Fact]
	public void FollowerFollowsItsTarget()
	{
		ToGamePlay();
		Find("Target").transform.position = new Vector3(4, 5, 6);
		// "wait 0" runs one frame. From a target at (4, 5, 6) the follower ends one unit higher,
		// at (4, 6, 6).
		Run("wait 0");
		var at = Find("Follower").transform.position;
		Assert.Equal((4f, 6f, 6f), (at.x, at.y, at.z));
	}

	[Fact]
	public void PlayButtonMovesTheRopeWhenEnabled()
	{
		// The play button starts active. After 12 frames the rope sits at height 1, checked to 3
		// decimals.
		Run("wait 0.2");
		Assert.Equal(1f, Find("Rope").transform.position.y, 3);
		// Disable, enable and disable again, then 12 frames: the rope stays at 1.
		Run("disable PlayButton", "enable PlayButton", "disable PlayButton", "wait 0.2");
		Assert.Equal(1f, Find("Rope").transform.position.y, 3);
		Run("enable PlayButton", "wait 0.2");
		// After it is enabled again and 12 more frames pass, the rope rises to 2.
		Assert.Equal(2f, Find("Rope").transform.position.y, 3);
	}

	[Fact]
	public void EnablingDeleteAllWipesSavedSettings()
	{
		Run("slide Music 0.8", "enable DeleteAll");
		// DeleteAll writes the prefs file straight away, so the file ends up empty.
		Assert.Equal("", File.ReadAllText(PlayerPrefs.file).Trim());
	}

	// Saved settings, level limits, stars and best score

	[Fact]
	public void LaterRunRestoresSavedVolumesAndSensitivityAndHidesRemoveAds()
	{
		Run("slide Music 0.8", "slide Sound 0.2", "slide SliderX 4", "slide SliderY 2", "MainMenu.BtnEvents Tilt");
		PlayerPrefs.SetInt("RemoveAds", 1);
		// One frame lets MainMenu react to RemoveAds = 1.
		Run("wait 0");
		Assert.False(Active("RemoveAds"));
		// Start loads MainMenu again without wiping prefs, which is how the test mimics a later
		// run.
		Player.Start();
		Assert.Equal(new[] { 0.8f, 0.2f, 4f, 2f }, new[] { "Music", "Sound", "SliderX", "SliderY" }.Select(n => Find(n).GetComponent<Slider>().value));
		Assert.Equal(0.8f, Camera.main.GetComponent<AudioSource>().volume);
		Assert.Equal(0.2f, AudioListener.volume);
		Assert.False(Active("RemoveAds"));
		Run("MainMenu.BtnEvents Settings");
		Assert.Equal("pressed 2", Sprite("Steer2"));
	}

	[Fact]
	public void UnlockedLevelsStopAtTheLastLevel()
	{
		// Every level is unlocked, so the video reward has nothing left to open and prints no
		// scene line.
		PlayerPrefs.SetInt("Level0", LevelSelection.totalLevels);
		ToLevels();
		Assert.DoesNotContain("scene", Run("WatchRewardVideo.WatchVideo"));
		Assert.Contains("Completed All", Run("LevelSelection.makeLevelSelected " + LevelSelection.totalLevels, "wait 4", "GamePlayManager.LevelComplete"));
		Assert.Equal(LevelSelection.totalLevels, PlayerPrefs.GetInt("Level0"));
		Run("GamePlayManager.btnEvents Next");
		// Next after the last level goes back to EnemySelection.
		Assert.Equal("EnemySelection", Scene);
	}

	[Fact]
	public void StarsAndBestScoreKeepTheHigherValue()
	{
		ToGamePlay();
		Run("GamePlayManager.SaveCurrentLevelStars 3");
		Assert.Equal(new[] { true, true, true }, Stars());
		Run("GamePlayManager.SaveCurrentLevelStars 2");
		Assert.Equal(new[] { true, true, false }, Stars());
		Run("GamePlayManager.SaveCurrentLevelStars 1", "GamePlayManager.SaveBestScore 300", "GamePlayManager.SaveBestScore 100");
		Assert.Equal(new[] { true, false, false }, Stars());
		// The saved stars keep the highest count, 3, even though the panel shows only the latest
		// count, 1.
		Assert.Equal(3, PlayerPrefs.GetInt("Stars00"));
		// The lower score, 100, does not replace the saved best of 300.
		Assert.Equal(300, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal("Best Score Are 300", Find("BestScore").GetComponent<Text>().text);
	}
}
