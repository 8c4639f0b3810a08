// The scenes of the game, built in code as the engine would load them from its scene files: the objects, names,
// tags, children and script settings that the scripts look up, and each button wired to the method it calls.
// Art, sounds and animations are blank placeholders. Distances are in world units, 5 to a metre.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Each scene is a builder method that creates all of its objects straight into Host.scene.
/// Register maps scene names to these builders, and Shell accepts a load command only for a name
/// found there.
/// </summary>
public static class Scenes
{
	/// <summary>Rival names for the javelin table and the championship draw.</summary>
	public static readonly string[] Names = { "Kowalski", "Okafor", "Lindqvist", "Moreau", "Tanaka", "Ferreira", "Novak", "Haddad" };

	public static void Register()
	{
		// Each builder serves two names, the 2D and the headset version. The names must match
		// those the scripts pass to Application.LoadLevel, such as ChampScreenScript's 110h3D or
		// Javelin2D.
		Host.scenes["Menu2D"] = () => Menu(false);
		Host.scenes["Menu3D"] = () => Menu(true);
		Host.scenes["110h2D"] = () => Hurdles(false);
		Host.scenes["110h3D"] = () => Hurdles(true);
		Host.scenes["Javelin2D"] = () => Javelin(false);
		Host.scenes["Javelin3D"] = () => Javelin(true);
		Host.scenes["ChampScreen2D"] = () => ChampScreen(false);
		Host.scenes["ChampScreen3D"] = () => ChampScreen(true);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		// The GameObject constructor already adds the object to Host.scene, so every helper below
		// puts its object into the running scene at once.
		GameObject go = new GameObject(name);
		// worldPositionStays is false, so x, y and z are local to the parent: a Head at y 0.8
		// under a player at y 1 sits at world y 1.8.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// An inactive object also hides its children, because activeInHierarchy checks every
		// parent, and GameObject.Find skips all of them.
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		// Each label gets its own object named after it, and that is the name Show prints.
		Text t = Obj(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static GameObject Btn(string name, GameObject parent, params UnityAction[] calls)
	{
		GameObject go = Obj(name, parent);
		Button button = go.AddComponent<Button>();
		// Listeners are added in the order the calls are given, so PauseBut first opens its panel
		// and then calls the pause script.
		foreach (UnityAction call in calls) button.onClick.AddListener(call);
		return go;
	}

	/// <summary>
	/// One helper sizes every collider kind, since size lives on the Collider base. Trigger boxes
	/// mark the hurdles, the lines and the finish.
	/// </summary>
	static T Box<T>(GameObject go, float x, float y, float z, bool trigger = false) where T : Collider, new()
	{
		T c = go.AddComponent<T>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	static void Body(GameObject go, bool gravity) { go.AddComponent<Rigidbody>().useGravity = gravity; }

	static void Clips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		// Every clip is registered under its own name with a fixed length of 1.5 seconds, so Play
		// and GetClip find it by that name.
		foreach (string n in names) animation.AddClip(new AnimationClip { name = n, length = 1.5f }, n);
	}

	/// <summary>A private [SerializeField] as the scene file sets it.</summary>
	static void Serialized(object script, string field, object value)
	{
		// GetField with these flags searches only the script's own class for private fields. A
		// name not declared there gives null, and SetValue then throws.
		script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
	}

	/// <summary>The object tagged FinishCanvas with GameOverClickScript, its restart button (with a Text child) and its
	/// menu button, wired to the 2D or the headset methods.</summary>
	static GameOverClickScript FinishCanvas(bool is3D, string scene, string restart, string restartText)
	{
		GameObject end = Obj("FinishCanvas");
		// The tag lets scripts reach this canvas with FindWithTag, which finds only active
		// objects. So the canvas itself stays active while callers hide its children.
		end.tag = "FinishCanvas";
		GameOverClickScript over = end.AddComponent<GameOverClickScript>();
		// The restart button gets a Text child holding restartText. The lambda captures is3D and
		// scene and picks the 2D or headset method when clicked.
		Label("Text", Btn(restart, end, () => { if (is3D) over.ClickedRestart3D(scene); else over.ClickedRestart(scene); }), restartText);
		// The menu button returns to the menu of the same mode: Menu3D for the headset, Menu2D
		// otherwise.
		Btn("MenuBut", end, () => { if (is3D) over.ClickedMenu3D("Menu3D"); else over.ClickedMenu("Menu2D"); });
		return over;
	}

	static Texture Art(string name) { return new Texture { name = name }; }

	static void Menu(bool is3D)
	{
		GameObject root = Obj("Menu");
		// Every panel below is a child of this root, and all but MainMenu start inactive, so Find
		// skips their objects until a click switches panels.
		Menu3DScript menu = root.AddComponent<Menu3DScript>();
		menu.is3D = is3D;
		if (!is3D) Obj("Ads").AddComponent<AdsManager>();
		// d completes the event scene names: 110h plus 2D gives 110h2D, one of the keys Register
		// adds.
		string d = is3D ? "3D" : "2D";

		GameObject main = Obj("MainMenu", root);
		Btn("PracticeBut", main, menu.ClickedPracticePlay);
		Btn("CareerBut", main, menu.ClickedCareerPlay);
		Btn("OptionsBut", main, menu.ClickedOptions);
		Btn("InstructionsBut", main, menu.ClickedInstr);
		Btn("MoreGamesBut", main, menu.ClickedMoreGames);
		Btn("AchievementsBut", main, menu.ClickedAchievements);
		Btn("LeaderboardBut", main, menu.ClickedHigh);
		Btn("RateBut", main, menu.ClickedRate);
		Btn("SignOutBut", main, menu.ClickedSignOut);
		// The change button passes the menu scene of the other mode.
		Btn("ChangeMenuBut", main, () => menu.ClickedChangeMenu(is3D ? "Menu2D" : "Menu3D"));

		GameObject options = Obj("Options", root, false);
		Obj("TiltToggle", options).AddComponent<Toggle>().onValueChanged.AddListener(menu.TiltMode);
		Btn("TiltBut", options, menu.TiltModeBut);
		Btn("AboutBut", options, menu.ClickedAbout);
		Btn("OptionsBackBut", options, () => menu.ClickedBackToMenu("Options"));

		GameObject about = Obj("About", root, false);
		Label("AboutText", about, "110 m hurdles and javelin");
		Btn("AboutBackBut", about, () => menu.ClickedBackToOptions("About"));
		GameObject instructions = Obj("Instructions", root, false);
		Label("InstructionsText", instructions, "Touch to start, touch again at the pistol");
		Btn("InstructionsBackBut", instructions, () => menu.ClickedBackToMenu("Instructions"));
		if (is3D)
		{
			// active gets the panel one level up and notActive the panel itself: About goes back
			// to Options, and Instructions goes back to MainMenu.
			backMenu3DScript back = about.AddComponent<backMenu3DScript>(); back.active = "Options"; back.notActive = "About";
			back = instructions.AddComponent<backMenu3DScript>(); back.active = "MainMenu"; back.notActive = "Instructions";
		}
		else
		{
			backMenuScript back = about.AddComponent<backMenuScript>(); back.active = "Options"; back.notActive = "About";
			back = instructions.AddComponent<backMenuScript>(); back.active = "MainMenu"; back.notActive = "Instructions";
		}

		GameObject elect = Obj("ElectMenu", root, false);
		Btn("HurdlesBut", elect, () => menu.ClickedEvent("110h" + d));
		Btn("JavelinBut", elect, () => menu.ClickedEvent("Javelin" + d));
		Btn("ElectBackBut", elect, () => menu.ClickedBackFromElect("MainMenu"));

		GameObject career = Obj("CareerMenu", root, false);
		Btn("TrainBut", career, menu.ClickedTrainPlay);
		Btn("RaceBut", career, menu.ClickedRacePlay);
		Btn("ChampBut", career, menu.ClickedChampPlay);
		Btn("PlayerBut", career, menu.ClickedGoToPlayer);
		Btn("CareerBackBut", career, () => menu.ClickedBackToMenu("CareerMenu"));

		GameObject champ = Obj("ChampMenu", root, false);
		for (int i = 1; i <= 5; i++)
		{
			// level copies i because all lambdas made in a for loop share its one variable.
			// Without the copy, every level button would pass 6, the value i holds when the loop
			// ends.
			int level = i;
			Btn("Level" + i + "But", champ, () => { if (is3D) menu.ClickedChampionsip3D(level); else menu.ClickedChampionsip2D(level); });
			GameObject medal = Obj("Medal" + i, champ);
			// Each medal image starts black with no texture. Its MedalCheck gets the level number
			// and the three textures.
			medal.AddComponent<RawImage>().color = new Color(0, 0, 0);
			MedalCheck check = medal.AddComponent<MedalCheck>();
			check.champ = i;
			check.bronce = Art("bronze"); check.plata = Art("silver"); check.oro = Art("gold");
		}
		Btn("ChampBackBut", champ, menu.ClickedBackToCareer);

		GameObject capacity = Obj("CapacityMenu", root, false);
		foreach (string t in new[] { "LText 1", "SText 1", "aText 1", "StText 1", "PText 1", "PoText" }) Label(t, capacity);
		Obj("ExpSlider", capacity).AddComponent<Slider>();
		// The confirm panel starts hidden inside the capacity panel. Its Cancel and Ok buttons
		// call the dialog script on the panel itself.
		GameObject confirm = Obj("ConfirmPanel", capacity, false);
		ModalDialogManag dialog = confirm.AddComponent<ModalDialogManag>();
		Label("ConfirmTitle", confirm, "Improve");
		Label("QuestionText", confirm);
		Label("CostText", confirm);
		Btn("CancelBut", confirm, dialog.ClickedCancelImprovement);
		Btn("OkBut", confirm, dialog.ClickedOkImprovement);
		foreach (string stat in new[] { "Speed", "Acceleration", "Strenght", "Power" })
			Btn(stat + "But", capacity, () => confirm.SetActive(true), () => dialog.SetType(stat));
		Btn("CapacityBackBut", capacity, () => menu.ClickedBackToMenu("CapacityMenu"));

		GameObject more = Obj("MoreGamesMenu", root, false);
		Btn("DownloadBut", more, () => menu.ClickedDownload("com.example.Decathlon"));
		Btn("DeveloperBut", more, menu.ClickedBrimerex);
		Btn("MoreGamesBackBut", more, () => menu.ClickedBackToMenu("MoreGamesMenu"));
		Label("SignOutText", root, "You are signed out", false);
	}

	/// <summary>A straight along +z with the finish at z 550 (110 m); the player in lane 0, the rivals in the next lanes.</summary>
	static void Hurdles(bool is3D)
	{
		string scene = is3D ? "110h3D" : "110h2D";
		GameObject canvas = Obj(is3D ? "Canvas" : "TCanvas");
		Label("FalseStartText", canvas, "False start!", false);
		Label("InstructionsInit", canvas, "Touch to start, then touch again at the pistol");
		GameObject results = Obj("ResultsPanel", canvas, false);
		Label("ResultsText", results);

		// The player stands in lane 0 at x 0, 1 unit up, with no rotation, so its forward axis
		// points along +z toward the finish.
		GameObject player = Obj("CardboardMain", null, true, 0, 1, 0);
		// The phone runner gets StartRun and Score. The headset runner gets StartRun3D and, below,
		// a Rigidbody without gravity.
		if (is3D) player.AddComponent<StartRun3D>();
		else { player.AddComponent<StartRun>(); player.AddComponent<Score>(); }
		Clips(player, "Salida", "Salida 1", "Salida 2");
		player.AddComponent<AudioSource>();
		if (is3D) { player.AddComponent<FirstPersonController3D>(); Body(player, false); }
		else player.AddComponent<FirstPersonController>();
		Box<CharacterController>(player, 1, 1.8f, 1);
		GameObject head = Obj("Head", player, true, 0, 0.8f, 0.3f);
		head.AddComponent<HeadCollider>().is3D = is3D;
		Box<CapsuleCollider>(head, 0.5f, 0.5f, 0.5f);
		head.AddComponent<AudioSource>();
		if (is3D)
		{
			// In the headset the time text is a child of the player, so it moves with the runner
			// and carries a UITime. On the phone it sits on the canvas.
			Label("TimeText", player).gameObject.AddComponent<UITime>();
			Label("BeginText", player, "Pull the trigger to begin");
			Obj("Camera", player).AddComponent<CardboardHead>();
		}
		else Label("TimeText", canvas);

		string[] rivals = { "Bekele", "Arroyo", "Ishikawa" };
		for (int i = 0; i < 3; i++)
		{
			// Rivals take the lanes at x 6, 12 and 18, level with the player at z 0.
			GameObject rival = Obj("Rival" + (i + 1), null, true, 6 * (i + 1), 1, 0);
			rival.tag = "Enemy";
			AICharacterControl ai = rival.AddComponent<AICharacterControl>();
			// Speeds are 20, 23 and 26 units a second (4, 4.6 and 5.2 m/s), so over 550 units they
			// need about 27.5, 23.9 and 21.2 seconds. Each stays disabled, and so does not move,
			// until a script enables it.
			ai.speed = 20 + 3 * i;
			ai.enabled = false;
			EnemyCollide enemy = rival.AddComponent<EnemyCollide>();
			enemy.enName = rivals[i];
			// enNum runs from 1 to 3, matching the ChampEn1 to ChampEn3 names a championship
			// saves, which replace enName.
			enemy.enNum = i + 1;
			Box<CapsuleCollider>(rival, 1, 1.8f, 1);
			Body(rival, false);
		}
		for (int i = 0; i < 10; i++)
		{
			// This is the standard 110 m spacing times 5: the first hurdle at 13.72 m (z 68.6),
			// then one every 9.14 m, so the tenth stands at 95.98 m (z 479.9), 14.02 m before the
			// finish.
			GameObject hurdle = Obj("Hurdle" + (i + 1), null, true, 0, 1, 5 * (13.72f + 9.14f * i));
			hurdle.tag = "dangerCube";
			hurdle.AddComponent<dangerController>();
			Body(hurdle, false);
			// The trigger box and the renderer bounds share the size 2 by 2 by 0.3, so both
			// describe the same hurdle.
			Box<Collider>(hurdle, 2, 2, 0.3f, true);
			hurdle.AddComponent<Renderer>().size = new Vector3(2, 2, 0.3f);
		}

		// At x 9 and 40 wide, the line spans x -11 to 29, covering all four lanes from 0 to 18.
		GameObject finish = Obj("FinishLine", null, true, 9, 1, 550);
		Box<Collider>(finish, 40, 4, 0.5f, true);
		ResultsShow show = finish.AddComponent<ResultsShow>();
		show.text = results;
		show.is3D = is3D;
		finish.AddComponent<AudioSource>();

		GameOverClickScript over = FinishCanvas(is3D, scene, "RestartBut", "Restart");
		GameObject end = over.gameObject;
		Label("TimeFText", end);
		Obj("Firework", end).AddComponent<fireworkAch>();
		// Hiding runs after TimeFText and Firework are added, so every child, buttons included,
		// starts hidden while the tagged canvas stays active.
		foreach (Transform child in end.transform) child.gameObject.SetActive(false);

		if (!is3D)
		{
			PauseScript pause = canvas.AddComponent<PauseScript>();
			GameObject panel = Obj("PausePanel", canvas, false);
			GameObject pauseBut = Btn("PauseBut", canvas, () => panel.SetActive(true), pause.ClickedPause);
			// PauseBut's image starts disabled, so Shell will not click the button and Show lists
			// it as off until something enables the image.
			pauseBut.AddComponent<Image>().enabled = false;
			Btn("ResumeBut", panel, () => panel.SetActive(false), pause.ClickedResume);
			// The pause panel's restart and menu buttons call ClickedResume first, then the finish
			// canvas's restart or menu method.
			Btn("RestartButP", panel, pause.ClickedResume, () => over.ClickedRestart(scene));
			Btn("MenuButP", panel, pause.ClickedResume, () => over.ClickedMenu("Menu2D"));
			Obj("Ads").AddComponent<AdsManager>();
		}
	}

	/// <summary>A runway along +x: the thrower at x 0, the lines at x 50, 100, 140 and 150, the ground's top at y 0.</summary>
	static void Javelin(bool is3D)
	{
		string scene = is3D ? "Javelin3D" : "Javelin2D";
		// The lines stand at 10, 20, 28 and 30 m along the runway. Each is a thin trigger 4 high
		// and 20 wide across it.
		string[] lines = { "FirstLine", "ChangeLine", "ThrowLine", "NullLine" };
		float[] at = { 50, 100, 140, 150 };
		for (int i = 0; i < 4; i++) Box<Collider>(Obj(lines[i], null, true, at[i], 1, 0), 0.2f, 4, 20, true);
		// The ground box is centred at y -5 and is 10 high, so its top is at y 0. It is 2000 long
		// around x 500, so it runs from x -500 to 1500.
		Box<Collider>(Obj("Mesh1", null, true, 500, -5, 0), 2000, 10, 40);

		GameObject javelin = Obj("Javelin");
		javelin.AddComponent<Javelin>();
		javelin.AddComponent<Rigidbody>();
		Box<Collider>(javelin, 0.4f, 0.4f, 0.4f);
		// The javelin is handed to Host.Prefab only after its script, body and collider are added.
		Host.Prefab(javelin);

		GameObject canvas = Obj("TCanvas");
		canvas.AddComponent<AudioSource>();
		GameObject table = Obj("ResultsPanel", canvas, false);
		Label("ResultsText", table);
		JavelinResults results = canvas.AddComponent<JavelinResults>();
		results.text = table;
		results.names = Names;
		results.is3D = is3D;
		Label("FalseStartText", canvas, "Foul!", false);
		GameObject anglePanel = Obj("AnglePanel", canvas, false);
		Obj("AngleRect", anglePanel);
		Label("TimeText", canvas);
		Label("InstructionsInit", canvas, "Touch to run; hold at the change line, release at the throw line, then shout");
		// These texts start disabled, so Show leaves them out until a script enables them.
		Label("HowText", canvas).enabled = false;
		Label("InsText", canvas).enabled = false;
		// The loudness bar is only a RectTransform, whose height Show prints as the bar's value.
		Obj("LoudBar", canvas).AddComponent<RectTransform>();
		if (is3D)
		{
			Label("StartInsText", canvas, "Pull the trigger to run");
			Obj("CardboardInputManager").AddComponent<CardboardManager>();
		}

		GameObject thrower = Obj("Thrower", null, true, 0, 1, 0);
		// A 90 degree yaw turns the forward axis from +z to +x, so a runner moving along its
		// forward axis runs down the runway.
		thrower.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Both script types are reached through MonoBehaviour, so their public javelin and
		// anglePanel fields are set by reflection. GetField with no flags finds public fields,
		// inherited ones included, and a missing name gives null.
		MonoBehaviour start = is3D ? (MonoBehaviour)thrower.AddComponent<StartThrow3D>() : thrower.AddComponent<StartThrow>();
		start.GetType().GetField("javelin").SetValue(start, javelin);
		start.GetType().GetField("anglePanel").SetValue(start, anglePanel);
		Serialized(start, "m_Power", 2f);
		Serialized(start, "m_Strenght", 40f);
		// The run-up uses the hurdles' runner, so in a career the bought Speed and Acceleration
		// raise it too.
		thrower.AddComponent<FirstPersonControllerJavelin>();
		thrower.AddComponent<ScoreDistance>().is3D = is3D;
		Box<CharacterController>(thrower, 1, 1.8f, 1);
		thrower.AddComponent<AudioSource>();
		Clips(Obj("Athlete", thrower), "Jabalina1", "Jabalina2", "Jabalina3");
		if (is3D) Obj("Camera", thrower).AddComponent<CardboardHead>();

		GameObject mic = Obj("MicControl");
		// The Microphone here returns a clip whose samples all equal Microphone.level.
		mic.AddComponent<AudioSource>();
		mic.AddComponent<MicrophoneInput>();

		GameOverClickScript over = FinishCanvas(is3D, scene, "NextBut", "Next Throw");
		GameObject end = over.gameObject;
		// Besides Next Throw, the javelin finish canvas gets a New series button that calls the
		// javelin restart method of the same mode.
		Btn("NewSeriesBut", end, () => { if (is3D) over.ClickedRestartJav3D(scene); else over.ClickedRestartJav(scene); });
		Label("PosText", end);
		foreach (Transform child in end.transform) child.gameObject.SetActive(false);

		if (!is3D)
		{
			PauseScript pause = canvas.AddComponent<PauseScript>();
			GameObject panel = Obj("PausePanel", canvas, false);
			// Unlike the hurdles' PauseBut, this one keeps its image enabled, so it can be clicked
			// from the start.
			Btn("PauseBut", canvas, () => panel.SetActive(true), pause.ClickedPauseJ).AddComponent<Image>();
			Btn("ResumeBut", panel, () => panel.SetActive(false), pause.ClickedResumeJ);
			Obj("Ads").AddComponent<AdsManager>();
		}
	}

	static void ChampScreen(bool is3D)
	{
		GameObject canvas = Obj("ChampCanvas");
		ChampScreenScript champ = canvas.AddComponent<ChampScreenScript>();
		champ.is3D = is3D;
		// The standings screen gets the same rival names as the javelin table, and its first round
		// draws three different ones from them.
		champ.names = Names;
		champ.text = Label("StandingsText", canvas);
		// ClickedNext picks the next scene from the saved ChampRound: the hurdles after round 0,
		// the javelin after round 1, the menu otherwise.
		Btn("NextBut", canvas, champ.ClickedNext);
	}
}
