/*
 * Builds the "Splash" and "Game" scenes in code. Register gives EngineHost one builder per scene
 * name, and each builder creates objects with Make and wires the scripts' public fields directly.
 * Objects made inactive serve as prefabs that the scripts copy. The Game builder makes the prefabs
 * first, then the camera and sounds, pooling, the game controller, and the interface tree, which
 * Fill creates from GuiController_CS's field names. Last come the level panel and four level
 * items, each holding a generated layout. Order matters throughout: later Fill calls and wiring
 * read fields that earlier calls set.
 */
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The "Splash" and "Game" scenes, built in code as the scene files would hold them. Art is blank.
/// </summary>
public static class Scenes_CS {

	/// <summary>
	/// One clip object, kept in a static field, is given to the soundtrack AudioSource built by
	/// either scene.
	/// </summary>
	static readonly AudioClip soundtrackClip = new AudioClip { name = "Soundtrack" };

	public static void Register () {
		EngineHost.RegisterScene("Splash", BuildSplash);
		EngineHost.RegisterScene("Game", BuildGame);
	}

	/// <summary>
	/// The parent is set before SetActive. Children made active under an inactive object, such as a
	/// prefab, stay inactive in the hierarchy until it is activated.
	/// </summary>
	static GameObject Make (string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		go.SetActive(active);
		return go;
	}

	static T Make<T> (string name, Transform parent, bool active = true) where T : Component, new() {
		return Make(name, parent, active).AddComponent<T>();
	}

	static void BuildSplash () {
		Make<Splash_CS>("Splash", null);
		Make<Review_CS>("Review", null);
		BuildSoundtrack();
	}

	static void BuildSoundtrack () {
		GameObject soundtrack = Make("Soundtrack", null);
		soundtrack.AddComponent<AudioSource>().clip = soundtrackClip;
		soundtrack.AddComponent<Soundtrack_CS>();
	}

	/// <summary>
	/// The Game scene builds its own soundtrack object as Splash does.
	/// </summary>
	static void BuildGame () {
		BuildSoundtrack();
		Make<MainController_CS>("MainController", null);
		GameObject gameContainer = Make("GameContainer", null);

		// Prefabs: inactive objects that the scripts copy.
		GameObject ship = Make("Ship", null, false);
		SpaceShip_CS spaceShip = ship.AddComponent<SpaceShip_CS>();
		Rigidbody2D body = ship.AddComponent<Rigidbody2D>();
		// With mass 0.5, Rigidbody2D turns an impulse of 1 into a speed of 2. Drag 1 divides the
		// velocity by (1 + dt) each physics step.
		body.drag = 1f;
		body.mass = 0.5f;
		ship.AddComponent<CircleCollider2D>().radius = 0.1f;
		spaceShip.spriteContainer = Make("SpriteContainer", ship.transform).transform;
		spaceShip.spaceshipSprite = Make<SpriteRenderer>("Sprite", spaceShip.spriteContainer);
		spaceShip.spaceShipsFireLine = Make<SpaceShipsFireLine_CS>("FireLine", ship.transform, false);
		spaceShip.spaceShipsFireLine.meshRenderer = spaceShip.spaceShipsFireLine.gameObject.AddComponent<MeshRenderer>();
		spaceShip.spaceShipsFireLine.plane = Make("Plane", spaceShip.spaceShipsFireLine.transform).transform;

		PlanetsLinkLine_CS linkLine = Make<PlanetsLinkLine_CS>("LinkLine", null, false);
		linkLine.meshRenderer = linkLine.gameObject.AddComponent<MeshRenderer>();
		linkLine.plane = Make("Plane", linkLine.transform).transform;

		Planet_CS planet = Make<Planet_CS>("Planet", null, false);
		GameObject planetBody = Make("PlanetBody", planet.transform);
		planetBody.AddComponent<CircleCollider2D>().radius = 0.5f;
		planet.planetSprite = planetBody.AddComponent<SpriteRenderer>();
		planetBody.AddComponent<Rotate_Planet_CS>().planetRotation = new Vector3(0, 0, 10);
		planet.lifeLabel = Make<TextMesh>("LifeLabel", planet.transform);
		planet.energyBar = Make<PlanetEnergyBar_CS>("EnergyBar", planet.transform);
		planet.energyBar.barSprite = Make<SpriteRenderer>("Bar", planet.energyBar.transform);
		planet.energyBar.bar = planet.energyBar.barSprite.transform;
		// Each planet copy refers to the same inactive link line and ship prefabs.
		planet.planetsLinkLine = linkLine;
		planet.spaceShipPrefab = spaceShip;

		TeamData_CS team = Make<TeamData_CS>("Team", null, false);
		// TeamManager_CS shares the prefab object with the TeamData_CS it points at.
		team.gameObject.AddComponent<TeamManager_CS>().teamData = team;

		TouchEffect_CS touchEffect = Make<TouchEffect_CS>("TouchEffect", null, false);
		touchEffect.sprite = touchEffect.gameObject.AddComponent<SpriteRenderer>();

		// The camera, with the sound managers as its child.
		GameObject cameraObject = Make("Main Camera", null);
		// The camera stands back at z -10 while planets and taps sit at z 0.
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cameraObject.AddComponent<Camera>();
		CameraManager_CS cameraManager = cameraObject.AddComponent<CameraManager_CS>();
		cameraManager.touchEffect = touchEffect;
		GameObject sounds = Make("Sounds", cameraObject.transform);
		sounds.AddComponent<AudioSource>();
		SoundsManager_CS soundsManager = sounds.AddComponent<SoundsManager_CS>();
		soundsManager.shotSound = new AudioClip { name = "Shot" };
		soundsManager.cameraManager = cameraManager;
		// The second sound manager lives on the same Sounds object as the first.
		soundsManager.soundsManager2 = sounds.AddComponent<SoundsManager_2_CS>();
		soundsManager.soundsManager2.planetConqueredSound = new AudioClip { name = "PlanetConquered" };
		soundsManager.soundsManager2.planetLostSound = new AudioClip { name = "PlanetLost" };

		SpaceShipsPooling_CS pooling = Make<SpaceShipsPooling_CS>("SpaceShipsPooling", null);
		pooling.spaceShipPrefab = spaceShip;
		pooling.gameContainer = gameContainer;

		GameController_CS gameController = Make<GameController_CS>("GameController", null);
		gameController.aPlanet = planet.transform;
		gameController.teamData = team;
		gameController.gameCamera = cameraManager;
		gameController.spaceShipsPooling = pooling;
		gameController.gameContainer = gameContainer;
		// The camera and controller refer to each other, so this link can only be set once both
		// exist.
		cameraManager.gameController = gameController;

		// The interface: every panel, label, button and toggle that GuiController_CS names, under
		// the panel that shows it.
		GameObject uiRoot = Make("UI Root", null);
		GuiController_CS gui = uiRoot.AddComponent<GuiController_CS>();
		// Each name becomes a child object of UI Root, and its type comes from the field of that
		// name.
		Fill(gui, uiRoot.transform, "startPanel", "gameModePanel", "teamPanel", "gamePanel", "pausePanel", "wonPanel",
			"deathPanel", "videoPanel", "videoPanelMoreTime", "videoPanelRemoveAds", "androidBackPanel", "tutorialPanel",
			"levelsScrollPanel", "levelPanel", "soundtrackToggle", "adsBannerBg");
		// These calls read panel fields filled just above. Filling a child before its parent's
		// field is set would hit a null parent.
		Fill(gui, gui.startPanel.transform, "noAdsButton_1");
		Fill(gui, gui.gameModePanel.transform, "noAdsButton_2");
		Fill(gui, gui.teamPanel.transform, "difficultyEasyLabel", "difficultyNormalLabel", "difficultyHardLabel",
			"difficultyInsaneLabel", "difficultyBlindLabel", "galaxyDimSmallButton", "galaxyDimNormalButton",
			"galaxyDimBigButton", "galaxyDimHugeButton");
		Fill(gui, gui.galaxyDimSmallButton.transform, "galaxyDimSmall");
		Fill(gui, gui.galaxyDimNormalButton.transform, "galaxyDimNormal");
		Fill(gui, gui.galaxyDimBigButton.transform, "galaxyDimBig");
		Fill(gui, gui.galaxyDimHugeButton.transform, "galaxyDimHuge");
		Fill(gui, gui.gamePanel.transform, "attackButton", "healthButton", "speedButton", "attackValue", "healthValue",
			"speedValue", "upgradesAvailableContainer", "energyBarSlider", "videoAddButton",
			"deahtTimerAndVideoButtonContainer", "gameTimerLabel", "inGameTimeLabelTarget", "inGameLightyearLabel",
			"inGameLightyearLabelTarget");
		// The container field is already a Transform, so it is passed as the parent without
		// .transform.
		Fill(gui, gui.upgradesAvailableContainer, "upgradesAvailableValue");
		Fill(gui, gui.deahtTimerAndVideoButtonContainer.transform, "deathTimerContainer", "videoMoreTimeButton");
		Fill(gui, gui.deathTimerContainer.transform, "deathTimerLabel");
		Fill(gui, gui.pausePanel.transform, "resumeLabel");
		Fill(gui, gui.wonPanel.transform, "endPanelTitle", "winLabel", "statTimeElapsed", "statLightyear",
			"statPlanetsConquered", "statShipsDestroyed");
		Fill(gui, gui.tutorialPanel.transform, "tutorial_1", "tutorial_2", "tutorial_3", "tutorial_4");
		Fill(gui, gui.levelsScrollPanel.transform, "uiCenterOnChild");
		// Panels are switched off only after everything under them is built, so they start hidden
		// until the scripts show them.
		foreach (UIPanel panel in uiRoot.GetComponentsInChildren<UIPanel>()) {
			panel.gameObject.SetActive(false);
		}
		gui.deahtTimerAndVideoButtonContainer.SetActive(false);
		gui.inGameTimeLabelTarget.gameObject.SetActive(false);
		gui.tutorial_1.SetActive(false);
		gui.tutorial_2.SetActive(false);
		gui.tutorial_3.SetActive(false);
		gui.tutorial_4.SetActive(false);

		// The five team labels, each with its line sprite and its level target marker.
		gameController.teamInfoLabels = new UILabel[5];
		// Labels are numbered from 1 in names but stored from index 0. Each targetTeam_i field is
		// found by its name and hidden.
		for (int i = 1; i <= 5; i++) {
			Transform teamInfo = Make("TeamInfo_" + i, gui.gamePanel.transform).transform;
			gameController.teamInfoLabels[i - 1] = Make<UILabel>("TeamLabel_" + i, teamInfo);
			Make<UI2DSprite>("Line_" + i, teamInfo);
			Fill(gui, teamInfo, "targetTeam_" + i);
			((GameObject)typeof(GuiController_CS).GetField("targetTeam_" + i).GetValue(gui)).SetActive(false);
		}

		GameObject soundToggles = gui.soundtrackToggle;
		// Both sound toggles are children of the soundtrackToggle object.
		soundsManager.soundtrackToggle = Make<UIToggle>("SoundtrackToggle", soundToggles.transform);
		soundsManager.soundsToggle = Make<UIToggle>("SoundsToggle", soundToggles.transform);

		gui.gameController = gameController;
		gui.soundsManager = soundsManager;
		gui.spaceShipPooling = pooling;
		gui.videoAds = Make<VideoAds_CS>("VideoAds", null);
		gui.videoAds.guiController = gui;
		gui.googleA = Make<GoogleAnalytics>("GoogleAnalytics", null);
		gui.bgAnim = Make<Bg_Anim_CS>("Background", null);
		gui.bgAnim.meshRenderer = gui.bgAnim.gameObject.AddComponent<MeshRenderer>();
		gameController.guiController = gui;

		// The level panel and the level list, one level for each objective type.
		LevelMenuSettings_CS levelMenu = Make<LevelMenuSettings_CS>("LevelMenuSettings", gui.levelPanel.transform);
		levelMenu.guiController = gui;
		levelMenu.levelConfig = levelMenu.gameObject.AddComponent<LevelConfig_CS>();
		levelMenu.titleLabel = Make<UILabel>("titleLabel", levelMenu.transform);
		levelMenu.objectiveLabel = Make<UILabel>("objectiveLabel", levelMenu.transform);
		levelMenu.previewSprite = Make<UI2DSprite>("previewSprite", levelMenu.transform);
		levelMenu.teamSprite = Make<UI2DSprite>("teamSprite", levelMenu.transform);
		levelMenu.difficultButtons = new UIButton[4];
		levelMenu.difficultLabels = new UILabel[4];
		// Four difficulty buttons, each with its label as a child, indexed 0 to 3.
		for (int i = 0; i < 4; i++) {
			levelMenu.difficultButtons[i] = Make<UIButton>("DifficultButton_" + i, levelMenu.transform);
			levelMenu.difficultLabels[i] = Make<UILabel>("DifficultLabel_" + i, levelMenu.difficultButtons[i].transform);
		}
		gui.levelMenuSettings = levelMenu;

		// Parallel arrays indexed by level. Level 0 reads "DESTROY Team_5", level 1 "SURVIVE in 3
		// min", and level 3 "ROUTE in 4 min 0.02 ly".
		string[] objectives = { "DESTROY", "SURVIVE", "CONQUER", "ROUTE" };
		string[] teams = { "Team_1", "Team_3", "Team_2", "Team_4" };
		int[] times = { 0, 3, 5, 4 };
		for (int i = 0; i < 4; i++) {
			LevelsScrollItem_CS item = Make<LevelsScrollItem_CS>("Level_" + i, gui.uiCenterOnChild.transform);
			item.level = i;
			item.objectiveType = objectives[i];
			item.title = "Level " + (i + 1);
			item.team = teams[i];
			item.time = times[i];
			item.targetTeam = objectives[i] == "DESTROY" ? "Team_5" : null;
			item.lightyear = objectives[i] == "ROUTE" ? 0.02f : 0f;
			item.objectiveDescription = objectives[i] + (item.targetTeam != null ? " " + item.targetTeam : "")
				+ (item.time > 0 ? " in " + item.time + " min" : "") + (item.lightyear > 0 ? " " + item.lightyear + " ly" : "");
			item.winMessage = objectives[i] + " COMPLETED";
			item.previewSprite = Make<UI2DSprite>("Preview", item.transform);
			item.previewSprite.sprite2D = new Sprite { name = "Level_" + i + "_Preview" };
			// Layouts hold 8, 10, 12 and 14 planets.
			item.levelPrefab = BuildLevel("LevelLayout_" + i, planet, 8 + 2 * i);
		}
	}

	/// <summary>
	/// A level layout: its planets on two rings, 4 inside and the rest outside.
	/// </summary>
	static GameObject BuildLevel (string name, Planet_CS planetPrefab, int planetsNum) {
		// The layout object is inactive and holds active planet copies, so they show only once the
		// layout is copied and activated.
		GameObject level = Make(name, null, false);
		LevelData_CS levelData = level.AddComponent<LevelData_CS>();
		for (int p = 0; p < planetsNum; p++) {
			// The first 4 planets sit on an inner ring of radius 4.5 and the rest spread evenly on
			// an outer ring of radius 9, with y squashed by 0.7. With 8 planets, planet 5 is a
			// quarter turn round the outer ring, at (0, 6.3).
			int ring = p < 4 ? 1 : 2;
			int inRing = ring == 1 ? 4 : planetsNum - 4;
			float angle = 2 * Mathf.PI * (ring == 1 ? p : p - 4) / inRing;
			// Each copy of the inactive prefab is placed under the layout and then activated.
			Planet_CS aPlanet = (Planet_CS)Object.Instantiate(planetPrefab);
			aPlanet.transform.parent = level.transform;
			aPlanet.transform.position = new Vector3(4.5f * ring * Mathf.Cos(angle), 4.5f * ring * Mathf.Sin(angle) * 0.7f, 0);
			aPlanet.gameObject.SetActive(true);
			levelData.planets.Add(aPlanet);
		}
		return level;
	}

	/// <summary>
	/// Makes an object for each named field of the interface, under the given parent, with the
	/// component of the field's type.
	/// </summary>
	static void Fill (GuiController_CS gui, Transform parent, params string[] fieldNames) {
		foreach (string fieldName in fieldNames) {
			// A name that is not a public field of GuiController_CS gives a null field, and the
			// first use of it throws.
			FieldInfo field = typeof(GuiController_CS).GetField(fieldName);
			GameObject go = Make(fieldName, parent);
			object value = go;
			if (field.FieldType == typeof(Transform)) {
				value = go.transform;
			} else if (field.FieldType != typeof(GameObject)) {
				// For a component type, AddComponent is built for that type through reflection, so
				// the field's type must be a Component.
				value = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(go, null);
			}
			field.SetValue(gui, value);
		}
	}
}
