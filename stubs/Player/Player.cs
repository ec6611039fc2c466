// Stand-in for the Unity player, which starts the game: it builds each scene's objects in code, as
// the scene files would hold them, with blank placeholder art and sounds, opens MainMenu, runs frames
// at 60 a second and takes typed commands, one a line (see README.md).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	static Player()
	{
		var builds = new (string, Action)[] { ("MainMenu", MainMenuScene), ("ModeSelection", ModeSelectionScene),
			("EnemySelection", EnemySelectionScene), ("LevelSelection", LevelSelectionScene), ("Loading", LoadingScene),
			("GamePlay", GamePlayScene), ("EnvironmentSelection", EnvironmentSelectionScene), ("ZombieTown", SurvivalScene),
			("Winterland", SurvivalScene), ("InfectedCity", SurvivalScene), ("Graveyard", SurvivalScene) };
		foreach (var (name, build) in builds)
			Engine.scenes.Add((name, () => {
				// Every scene built here starts with a "Main Camera" object that has both an
				// AudioSource and a Camera, before the scene's own objects.
				Add<AudioSource>("Main Camera").gameObject.AddComponent<Camera>();
				build();
			}));
	}

	public static void Main()
	{
		Start();
		// Commands come from standard input, one per line. Frames run only after each command, not
		// on a real-time clock as in the Unity player. The loop ends at end of input or once quit
		// is set.
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
			Do(line);
	}

	public static void Start()
	{
		// Setting pending to 0 makes the next Frame open build scene 0, MainMenu. Calling Start
		// again relaunches without touching saved prefs.
		Engine.quit = false;
		Engine.pending = 0;
		Engine.Frame();
	}

	/// <summary>
	/// Runs one command, then one frame, so a scene it opens shows at once.
	/// </summary>
	public static void Do(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words[0]) {
			case "slide":
				Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2]);
				break;
			case "enable":
			case "disable":
				Find(words[1]).SetActive(words[0] == "enable");
				break;
			case "wait":
				// Frames stand in for time. "wait 4" gives 240 frames: the loop runs 239 and the
				// frame after every command makes 240. "wait 0" runs just that one frame.
				for (int frames = (int)(float.Parse(words[1]) * 60); frames > 1; frames--)
					Engine.Frame();
				break;
			case "show":
				Console.WriteLine("scene " + Engine.scenes[Engine.loaded].name + " timeScale " + Time.timeScale + " volume " + AudioListener.volume + " fog " + (RenderSettings.fog ? "on" : "off"));
				foreach (var g in Engine.roots)
					Show(g, "");
				break;
			case "prefs":
				foreach (var pref in File.ReadAllLines(PlayerPrefs.file))
					Console.WriteLine(pref);
				break;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Call(words);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Engine.Frame();
	}

	/// <summary>
	/// Class.Member args: calls that public method of the loaded scene's component, an active one
	/// first, or reads that property, and prints what it returns.
	/// </summary>
	static void Call(string[] words)
	{
		var names = words[0].Split('.');
		var target = Engine.Objects(true).OrderBy(g => !g.activeInHierarchy).SelectMany(g => g.components)
			.FirstOrDefault(c => c.GetType().Name == names[0]) ?? throw new Exception("unknown command or component " + words[0]);
		var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == names[^1] && m.GetParameters().Length == words.Length - 1);
		var result = method != null
			? method.Invoke(target, method.GetParameters().Select((p, i) => p.ParameterType == typeof(GameObject) ? Find(words[i + 1]) : Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray())
			: (target.GetType().GetProperty(names[^1]) ?? throw new Exception("unknown member " + words[0])).GetValue(target);
		if (method?.ReturnType != typeof(void))
			Console.WriteLine(result);
	}

	static GameObject Find(string name)
	{
		return Engine.Objects(true).FirstOrDefault(g => g.name == name) ?? throw new Exception("unknown object " + name);
	}

	static void Show(GameObject g, string path)
	{
		path += g.name;
		var line = path + (g.activeSelf ? " on" : " off");
		foreach (var c in g.components)
			line += c switch {
				Text t => " text \"" + t.text + "\"",
				Image i => " sprite " + i.sprite?.name + " fill " + i.fillAmount,
				Slider s => " value " + s.value,
				AudioSource a => a.mute ? " mute" : "",
				ParticleSystem p => p.isPlaying ? " playing" : "",
				_ => ""
			};
		var at = g.transform.position;
		if (at.x != 0 || at.y != 0 || at.z != 0)
			line += " at " + at.x + " " + at.y + " " + at.z;
		Console.WriteLine(line);
		for (int i = 0; i < g.transform.childCount; i++)
			Show(g.transform.GetChild(i).gameObject, path + "/");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name);
		if (parent)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static GameObject[] Row(string name, GameObject parent, int count, bool active = true)
	{
		return Enumerable.Range(0, count).Select(i => Make(name + i, parent, active)).ToArray();
	}

	static Sprite[] Art(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static void Clicks(Component script, out AudioSource ad, out AudioClip ac)
	{
		ad = script.gameObject.AddComponent<AudioSource>();
		ac = Clip("click");
	}

	static Slider MakeSlider(string name, GameObject parent, Action changed)
	{
		var slider = Add<Slider>(name, parent);
		slider.onValueChanged = changed;
		return slider;
	}

	static void MainMenuScene()
	{
		var m = Add<MainMenu>("MainMenu");
		m.panels = new[] { Make("MainPanel"), Make("SettingsPanel"), Make("ExitPanel") };
		m.steeringControls = Row("Steer", m.panels[1], 3);
		foreach (var steer in m.steeringControls) {
			steer.AddComponent<Image>();
			steer.AddComponent<Button>().spriteState.disabledSprite = new Sprite { name = "normal" };
		}
		m.pressedSprites = Art("pressed", 3);
		Clicks(m, out m.ad, out m.ac);
		m.btn = Make("RemoveAds", m.panels[0]);
		m.musics = MakeSlider("Music", m.panels[1], m.onMusicVolumeChange);
		m.sounds = MakeSlider("Sound", m.panels[1], m.onSoundVolumeChange);
		m.SliderX = MakeSlider("SliderX", m.panels[1], m.OnHorizontalSliderValueChanged);
		m.SliderY = MakeSlider("SliderY", m.panels[1], m.OnVerticalSliderValueChanged);
		var utils = Add<LAGameUtils>("LAGameUtils");
		utils.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.zombies";
		utils.moreAppsURL = "https://play.google.com/store/apps/developer?id=Example";
		Add<LoadAds>("LoadAds");
		var play = Add<PlayButtonAnimation>("PlayButton", m.panels[0]);
		play.Rope = Make("Rope", play.gameObject);
		play.MoveSpeed = 60;
		Add<PlayerPrefsDeleteAll>("DeleteAll", null, false);
	}

	static void ModeSelectionScene()
	{
		var m = Add<ModeSelection>("ModeSelection");
		m.BestScoreText = Add<Text>("BestScore");
		m.LockedItems = new[] { Make("SurvivalLock") };
		Add<WatchModeRewardVideo>("WatchModeVideo", m.LockedItems[0]);
		Clicks(m, out m.ad, out m.ac);
	}

	static void EnemySelectionScene()
	{
		var m = Add<EnemySelection>("EnemySelection");
		m.Enemies = Make("Enemies");
		Row("Enemy", m.Enemies, 4);
		m.ZombieNames = Make("ZombieNames");
		Row("Name", m.ZombieNames, 4);
		m.AllEnemyImages = Make("EnemyImages");
		foreach (var image in Row("Image", m.AllEnemyImages, 4))
			image.AddComponent<Image>();
		m.pressedForm = Art("pressed", 4);
		m.EnemysimpleSprites = Art("simple", 4);
		Clicks(m, out m.ad, out m.ac);
	}

	/// <summary>
	/// Each level has its lock as child 0, then its medals (0 to 3 stars) and its watch-video button.
	/// </summary>
	static void LevelSelectionScene()
	{
		var m = Add<LevelSelection>("LevelSelection");
		m.AllLevels = Make("Levels");
		m.Content = (RectTransform)m.AllLevels.transform;
		var levels = Row("Level", m.AllLevels, 15);
		foreach (var level in levels) {
			level.AddComponent<Image>();
			Make("Lock", level);
		}
		m.Medals = levels.Select(level => Make("Medals", level)).ToArray();
		foreach (var medals in m.Medals)
			Row("Stars", medals, 4, false);
		m.WatchVideoBtns = levels.Select(level => Add<WatchRewardVideo>("WatchVideo", level, false).gameObject).ToArray();
		m.LevelLocked = Make("LevelLocked", null, false);
		m.pressedLevels = Art("pressed", 15);
		m.LevelsimpleSprites = Art("simple", 15);
		Clicks(m, out m.ad, out m.btnclick);
	}

	static void LoadingScene()
	{
		var m = Add<Loading>("Loading");
		m.loadingImage1 = Add<Image>("Bar1");
		m.loadingImage2 = Add<Image>("Bar2");
		m.loadingImage1.fillAmount = m.loadingImage2.fillAmount = 0;
	}

	static void EnvironmentSelectionScene()
	{
		var m = Add<EnvironmentSelection>("EnvironmentSelection");
		Clicks(m, out m.ad, out m.ac);
	}

	/// <summary>
	/// Panels: 0 play HUD, 1 pause, 2 complete, 3 failed, 4 survival over.
	/// </summary>
	static void GamePlayScene()
	{
		var m = Add<GamePlayManager>("GamePlayManager");
		m.panel = new[] { "PlayPanel", "PausePanel", "CompletePanel", "FailedPanel", "SurvivalPanel" }.Select((name, i) => Make(name, null, i == 0)).ToArray();
		m.Stars = Row("Star", m.panel[2], 3, false);
		m.CurrentScore = Add<Text>("CurrentScore", m.panel[2]);
		m.BestScore = Add<Text>("BestScore", m.panel[2]);
		m.RemainingEnemiesText = Add<Text>("RemainingEnemies", m.panel[0]);
		m.CurrentLiveScore = Add<Text>("Score", m.panel[0]);
		m.WaveCurrent = Add<Text>("Wave", m.panel[0]);
		m.MidText = Add<Text>("MidText", m.panel[0], false);
		m.HealthSlider = MakeSlider("Health", m.panel[0], null);
		m.sounds = MakeSlider("Sound", m.panel[1], m.SetSoundSliderFunction);
		m.RewardVideoPanel = Add<ShowRewardVideo>("RewardVideoPanel", m.panel[3], false).gameObject;
		m.panel[1].AddComponent<ShowAd>();
		m.panel[2].AddComponent<ShowUnityAd>();
		m.panel[3].AddComponent<ShowCustomAd>();
		Clicks(m, out m.ad, out m.ac);
		m.levelCompleteSource = Add<AudioSource>("LevelCompleteSource");
		m.PanelSound = Add<AudioSource>("PanelSound");
		m.GamePlaySource = Add<AudioSource>("GamePlaySource");
		m.LevelCompleteSound = Clip("complete");
		m.LevelFailedSound = Clip("failed");
		m.totalEnemies = 10;
		Row("Level", Add<GamePlayLoader>("Levels").gameObject, 15);
		Row("Enemy", Add<EnemyManager>("Enemies").gameObject, 4);
		Add<Rewarding>("Rewarding");
		Add<HideBanner>("HideBanner");
		Add<ParticleSystem>("Sparks").gameObject.AddComponent<REmitter>();
		var follow = Add<SmoothFollowTarget>("Follower");
		follow.target = Make("Target").transform;
		follow.target.position = new Vector3(1, 2, 3);
		var water = Add<Renderer>("Water");
		water.sharedMaterials = new[] { new Material { name = "water" }, new Material { name = "foam" } };
		var queue = water.gameObject.AddComponent<SetRenderQueue>();
		queue.queues = new[] { 3000, 3100 };
		queue.queue = 2000;
	}

	static void SurvivalScene()
	{
		GamePlayScene();
		RenderSettings.fog = true;
		Add<ClearFog>("ClearFog", null, false);
	}
}
