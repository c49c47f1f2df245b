/*
 * Builds each scene's objects in code: Add registers one builder per scene with Host.AddScene, and
 * each builder calls Survivors first, then makes the named objects, field values and button
 * listeners that the game scripts look up. Make and Add<T> create named objects, optionally
 * parented. Panel makes a hidden child carrying an Animator. Tap binds a button to a script's
 * public method, and Wire fills public fields by reflection with children named after them. Since
 * the survivors are rebuilt on every load, which copies remain is up to each script's own Awake;
 * GameSettingsScript and MissionsDataScript destroy any later copy at once.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The scenes in build order, filled as the editor's scene files would be: every object that a script
/// looks up by name, with the components and children it fetches, the fields that a scene sets, and
/// the buttons wired to the public methods a player's tap calls. The tests play the same scenes.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Set by the first call to Add, so any later call returns at once and no scene name is
	/// registered twice.
	/// </summary>
	static bool added;

	/// <summary>Build order: 0 "loading", 1 "menu", then "level_1" to "level_16".</summary>
	public static void Add() {
		if (added)
			return;
		added = true;
		// The order of these calls gives the build indices, so LoadScene(0) reaches the loading
		// scene and index 1 is the menu.
		Host.AddScene("loading", Loading);
		Host.AddScene("menu", Menu);
		for (int n = 1; n <= 16; n++) {
			// Copies the loop counter: a for loop's variable is shared by all iterations, so
			// without this copy every lambda would see its value after the loop, 17.
			int level = n;
			Host.AddScene("level_" + level, () => Level(level));
		}
	}

	static GameObject Make(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		// Unity's bool test on an object is false for null, so a root object is made when no
		// parent is given.
		if (parent)
			go.transform.SetParent(parent.transform);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>A hidden panel whose object carries the Animator that the panel scripts play.</summary>
	static GameObject Panel(string name, GameObject parent) {
		// Only this child is hidden and the script's own object stays active, so GameObject.Find,
		// which skips inactive objects, still finds the panel by name.
		GameObject go = Make(name, parent);
		go.AddComponent<Animator>();
		go.SetActive(false);
		return go;
	}

	static Button Tap(string name, GameObject parent, UnityAction onClick) {
		Button button = Add<Button>(name, parent);
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>
	/// Gives each named field of the script a child named after it that carries the field's
	/// component; "name[3]" fills an array of three.
	/// </summary>
	static void Wire(Component script, params string[] fields) {
		foreach (string entry in fields) {
			// For "missionsStr[3]", TrimEnd gives "missionsStr[3" and Split gives {"missionsStr",
			// "3"}; a plain name gives a single part.
			string[] parts = entry.TrimEnd(']').Split('[');
			// GetField(string) sees public fields only, so every wired field must be public.
			FieldInfo field = script.GetType().GetField(parts[0]);
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			// Without a count, an array of one is made and later unwrapped, so a plain field gets
			// a single child.
			Array items = Array.CreateInstance(type, parts.Length > 1 ? int.Parse(parts[1]) : 1);
			for (int i = 0; i < items.Length; i++) {
				// Children for an array take an index suffix, as missionsStr_0 to missionsStr_2; a
				// single child keeps the field's name.
				GameObject child = Make(parts[0] + (parts.Length > 1 ? "_" + i : ""), script.gameObject);
				// A GameObject field takes the bare child and a RectTransform field takes its
				// transform; any other type gets a new component of that type on the child.
				items.SetValue(type == typeof(GameObject) ? child : type == typeof(RectTransform) ? child.transform : (object)child.AddComponent(type), i);
			}
			// An array field receives the whole array; any other field receives its only element.
			field.SetValue(script, field.FieldType.IsArray ? items : items.GetValue(0));
		}
	}

	/// <summary>The gems offer, in the menu and in each level.</summary>
	static PanelGemsScript Gems() {
		PanelGemsScript gems = Add<PanelGemsScript>("PanelGems");
		gems.mainGO = Panel("main", gems.gameObject);
		Tap("close", gems.mainGO, gems.Close);
		return gems;
	}

	/// <summary>The objects that survive scene loads stand in every scene; the first ones are kept.</summary>
	static void Survivors() {
		Add<GameSettingsScript>("GameSettings");
		Add<BonusSettingsScript>("BonusSettings");
		MedalReferenceScript medals = Add<MedalReferenceScript>("MedalReference");
		// The challenge thresholds sit on the MedalReference object, so finding that one object
		// reaches both scripts.
		ChallengeReferenceScript challenge = medals.gameObject.AddComponent<ChallengeReferenceScript>();
		challenge.levels = new ChallengeReferenceScript.Timer[16];
		for (int n = 1; n <= 16; n++) {
			// Seconds for {wood, iron, gold}; level 1: iron at 24, gold at 17.
			typeof(MedalReferenceScript).GetField("level_" + n).SetValue(medals, new int[] { 30 + 6 * n, 20 + 4 * n, 14 + 3 * n });
			// Level 1 gets {30, 19, 13} and level 16 gets {105, 64, 43}; GetTimer(n) reads
			// levels[n - 1].
			challenge.levels[n - 1] = new ChallengeReferenceScript.Timer { time = new int[] { 25 + 5 * n, 16 + 3 * n, 11 + 2 * n } };
		}
		// The order follows MissionsDataScript.mission, whose values index this array: monster is
		// 0 and nitroGold is 7.
		Add<MissionsDataScript>("MissionsData").textMissions = new string[] {
			"Monsters defeated", "Monsters trapped", "Monsters blown up", "Boxes broken",
			"Secret areas", "Circles", "Gold", "Nitro gold"
		};
		Add<GooglePlayGamesScript>("GooglePlayGames");
	}

	public static void Loading() {
		Survivors();
		LoadingScreenScript screen = Add<LoadingScreenScript>("LoadingScreen");
		screen.name_scene = "menu";
		Wire(screen, "loading", "valuePercent");
	}

	public static void Menu() {
		Survivors();
		Add<PanelManagerScript>("PanelManager");
		Add<CompleteProject.Purchaser>("Purchaser");
		MenuManagerScript menu = Add<MenuManagerScript>("MenuManager");
		Wire(menu, "backgroundMap", "contentScroll", "contentShop", "mainAnim");
		// The order of this array fixes the onglets indices: onglets[0] is the shop tab and
		// onglets[4] the settings tab.
		UnityAction[] tabs = { menu.GoShop, menu.GoUpgrade, menu.GoMap, menu.GoChallenge, menu.GoSettings };
		menu.onglets = new ButtonMenuScript[tabs.Length];
		for (int i = 0; i < tabs.Length; i++) {
			menu.onglets[i] = Tap("tab_" + i, menu.gameObject, tabs[i]).gameObject.AddComponent<ButtonMenuScript>();
			menu.onglets[i].gameObject.AddComponent<Animator>();
			menu.onglets[i].color = new Color[] { Color.white, new Color(1f, 0.8f, 0.2f) };
			Wire(menu.onglets[i], "background");
		}
		Tap("gems", menu.gameObject, menu.GoShopGems);
		Tap("gold", menu.gameObject, menu.GoShopGold);
		menu.shopCardsScript = Add<ShopCardsScript>("ShopCards", menu.gameObject);
		Wire(menu.shopCardsScript, "notif");
		menu.localizePrice = new LocalizePriceScript[7];
		for (int i = 0; i < 7; i++) {
			GameObject price = Make("price_" + i, menu.shopCardsScript.gameObject);
			price.AddComponent<Text>().text = "...";
			menu.localizePrice[i] = price.AddComponent<LocalizePriceScript>();
			// The cast ties price_i to the i-th value of LocalizePriceScript.id, so these seven
			// objects follow the enum's order.
			menu.localizePrice[i].currID = (LocalizePriceScript.id)i;
		}
		menu.panelChallenge = Add<PanelChallengeScript>("PanelChallenge", menu.gameObject);
		Wire(menu.panelChallenge, "medal");

		Gems();

		PanelShopScript shop = Add<PanelShopScript>("PanelShop");
		shop.menuManager = menu;
		foreach (int gold in new int[] { 500, 5000, 50000 })
			Tap("gold_" + gold, shop.gameObject, () => shop.buyGold(gold));

		PanelLifeMenuScript lifeShop = Add<PanelLifeMenuScript>("PanelLifeMenu");
		lifeShop.menuManager = menu;
		lifeShop.redColor = Color.red;
		lifeShop.mainGO = Panel("main", lifeShop.gameObject);
		lifeShop.textPrice = Add<Text>("price", lifeShop.mainGO);
		Tap("open", lifeShop.gameObject, lifeShop.Show);
		Tap("buy", lifeShop.mainGO, lifeShop.Buy);

		PanelNeedEmeraldScript need = Add<PanelNeedEmeraldScript>("PanelNeedEmerald");
		need.colorRed = Color.red;
		need.popUp = Panel("popUp", need.gameObject);
		need.valueEmerald = Add<Text>("value", need.popUp);
		Tap("use", need.popUp, need.UseEmerald);

		PanelQuitScript quit = Add<PanelQuitScript>("PanelQuit");
		quit.mainGO = Panel("main", quit.gameObject);
		Tap("yes", quit.mainGO, quit.CloseAppli);
		Tap("no", quit.mainGO, quit.Close);

		PanelRateScript rate = Add<PanelRateScript>("PanelRate");
		rate.mainGO = Panel("main", rate.gameObject);
		rate.description = Add<Text>("description", rate.mainGO);
		Tap("rate", rate.mainGO, rate.Rate);
		Tap("later", rate.mainGO, rate.Later);

		LevelUnlockManagerScript map = Add<LevelUnlockManagerScript>("LevelUnlockManager");
		map.menuManager = menu;
		map.panelRate = rate;
		map.clipUnlock = map.gameObject.AddComponent<AudioSource>();
		// Gold medals, then stars, needed by the bosses of levels 4, 8, 12 and 16.
		map.bossMM = new int[] { 2, 6, 5, 14, 8, 22, 11, 30 };
		// These per-level arrays are indexed by level - 1; infoBoss has one slot per boss level.
		map.infoLevel = new GameObject[16];
		map.iconLevel = new Image[16];
		map.buttonLevel = new Button[16];
		map.infoBoss = new GameObject[4];
		Material grey = new Material(null);
		for (int n = 1; n <= 16; n++) {
			string scene = "level_" + n;
			// scene is declared inside the loop, so each button loads its own level.
			Button button = Tap(scene, map.gameObject, () => SceneManager.LoadScene(scene));
			// Every level button starts disabled; Program reports a level as unlocked by reading
			// this enabled flag.
			button.enabled = false;
			map.buttonLevel[n - 1] = button;
			map.iconLevel[n - 1] = Add<Image>("icon", button.gameObject);
			// All sixteen icons share one grey material.
			map.iconLevel[n - 1].material = grey;
			map.infoLevel[n - 1] = Panel("info", button.gameObject);
			MedalMenuScript medal = Add<MedalMenuScript>("medal", button.gameObject);
			medal.gameObject.AddComponent<Image>();
			medal.colors = new Color[] { Color.black, Color.white };
			medal.worldMenu = button.gameObject.AddComponent<WorldMenuLevelScript>();
			medal.worldMenu.level = n;
			// For the boss levels, n / 4 - 1 gives the infoBoss slot: level 4 uses slot 0 and
			// level 16 uses slot 3.
			if (n % 4 == 0) {
				Add<Animator>("unlock", button.gameObject).enabled = false;
				map.infoBoss[n / 4 - 1] = Make("boss", button.gameObject);
			}
		}

		LifeSettingsScript lives = Add<LifeSettingsScript>("LifeSettings");
		lives.notificationsScript = lives.gameObject.AddComponent<NotificationScript>();
		lives.goTime = Make("time", lives.gameObject);
		// The time to the next life starts hidden.
		lives.goTime.SetActive(false);
		lives.valueTime = Add<Text>("value", lives.goTime);

		Wire(Add<LaunchLevelScript>("LaunchLevel"), "boardScore_name", "boardScore_time");

		// Makes one label per LevelTextBonusScript.bonus value, named "level_" followed by the
		// value's name.
		foreach (LevelTextBonusScript.bonus kind in Enum.GetValues(typeof(LevelTextBonusScript.bonus))) {
			GameObject label = Make("level_" + kind, menu.gameObject);
			label.AddComponent<Text>();
			label.AddComponent<LevelTextBonusScript>().currBonus = kind;
		}

		OneRewardScript card = Add<OneRewardScript>("RewardCard");
		card.gameObject.AddComponent<Animator>();
		Wire(card, "nameItem", "kindText", "levelText", "numericText", "cardBB", "sliderText", "slider", "resourcesAnim",
			"resourcesText", "iconResources", "iconCard", "progressAnim", "progressImg", "arrowProgress", "resourceCard",
			"bonusBoostCard", "resourcesGO", "sliderGO", "upgradeAvailable");
		// Red rises and blue falls by 1/8 per step: index 0 is (0, 0.5, 1) and index 4 is (0.5,
		// 0.5, 0.5).
		card.color = Enumerable.Range(0, 8).Select(i => new Color(i / 8f, 0.5f, 1f - i / 8f)).ToArray();
	}

	public static void Level(int level) {
		Survivors();
		Add<PanelManagerScript>("PanelManager");
		GameObject canvas = Make("Canvas");
		Add<Image>("jump", Make("Canvas_controller", canvas));
		Add<Text>("value_gold", canvas);
		Add<Text>("timer_minute", canvas);
		Add<Text>("timer_second", canvas);
		Add<Animator>("MonsterRemovedText", canvas).gameObject.AddComponent<Text>();
		foreach (string name in new string[] { "Button_shield", "Button_sleep", "Button_speed" }) {
			GameObject button = Make(name, canvas);
			button.AddComponent<Button>();
			button.AddComponent<Animator>();
			Add<Image>("plus", button);
			Add<Image>("icon", button);
			Add<Text>("value", button);
		}
		Add<AudioSource>("Music");
		Add<AudioSource>("victory_sound");
		SoundsScript sounds = Add<SoundsScript>("SoundsManager");
		sounds.gameObject.AddComponent<AudioSource>();
		sounds.clips = Enumerable.Range(0, 12).Select(i => new AudioClip { name = "sound_" + i }).ToArray();

		LevelDataScript data = Add<LevelDataScript>("LevelData");
		data.level = level;
		Wire(data, "endAnim", "NitroReward");
		data.NitroReward.SetActive(false);
		Add<MissionsLevelScript>("Missions");

		GameObject player = Make("Voulpy");
		// ActivateBonusScript checks this tag in OnTriggerEnter, so the pick-ups react only to the
		// player.
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerController>();
		player.AddComponent<GliderScript>();
		GrounderScript grounder = player.AddComponent<GrounderScript>();
		Wire(grounder, "tntGO", "grounderSlider", "canvasSlider");
		// The TNT object and the canvas of its use slider start hidden.
		grounder.tntGO.SetActive(false);
		grounder.canvasSlider.SetActive(false);
		player.AddComponent<NitroScript>();
		ShieldPlayerScript shield = player.AddComponent<ShieldPlayerScript>();
		Wire(shield, "shieldGO");
		shield.shieldGO.SetActive(false);

		GameObject mainCamera = Make("Main Camera", Make("Camera 3D"));
		// The MainCamera tag is what lets Camera.main find this camera.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<CameraShake>();
		GrayscaleLayers grayscale = mainCamera.AddComponent<GrayscaleLayers>();
		grayscale.shader = new Shader();
		grayscale.textureRamp = new Texture();
		// Only bit 5 is set, value 32, so the grayscale effect leaves layer 5 out.
		grayscale.excludeLayers = 1 << 5;

		BoostScript boost = Add<BoostScript>("Boost");
		// BoostScript gets the player's own ShieldPlayerScript, and its Enemy array holds the four
		// crabs made below.
		boost.shieldScript = shield;
		boost.greyMaterial = new Material(null) { name = "grey" };
		Wire(boost, "particleActivateBoost");
		// Crab 0 and box 0 stand within the TNT blast of the player's start.
		boost.Enemy = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			GameObject crab = Make("crab_" + i);
			crab.layer = 15;
			// The crabs stand 20 apart, at x = 2, 22, 42 and 62.
			crab.transform.position = new Vector3(2 + 20 * i, 0, 0);
			crab.AddComponent<Collider>();
			CrabeScript crabe = crab.AddComponent<CrabeScript>();
			// Each crab's script starts disabled; BecomeVisibleScript holds a reference to it.
			crabe.enabled = false;
			crab.AddComponent<BecomeVisibleScript>().crabeScript = crabe;
			boost.Enemy[i] = crab;
		}
		for (int i = 0; i < 2; i++) {
			GameObject box = Make("box_" + i);
			// The boxes stand at x = -2 and 28.
			box.transform.position = new Vector3(-2 + 30 * i, 0, 0);
			box.AddComponent<Collider>();
			box.AddComponent<BoxScript>();
		}
		foreach (ActivateBonusScript.bonus kind in Enum.GetValues(typeof(ActivateBonusScript.bonus))) {
			// The grounder's parent is named BonusGrounder and the others Bonus_flying and
			// Bonus_nitro; each pick-up child is named pick_up.
			GameObject pickUp = Make("pick_up", Make(kind == ActivateBonusScript.bonus.grounder ? "BonusGrounder" : "Bonus_" + kind));
			pickUp.AddComponent<Collider>();
			pickUp.AddComponent<ActivateBonusScript>().currBonus = kind;
		}
		GameObject respawns = Make("AllRespawn");
		for (int i = 0; i < 3; i++)
			Add<MeshRenderer>("respawn_" + i, respawns).transform.position = new Vector3(60 * i, 0, 0);

		ButtonStopScript stop = Add<ButtonStopScript>("ButtonStop");
		// At x = 150 the stop button is the farthest object along x.
		stop.transform.position = new Vector3(150, 0, 0);
		stop.gameObject.AddComponent<Collider>();
		stop.redMaterial = new Material(null);
		Wire(stop, "myAnimator", "buttonMesh", "goSmoke");
		stop.goSmoke.SetActive(false);

		HammerScript hammer = Add<HammerScript>("Hammer");
		hammer.transform.position = new Vector3(100, 0, 0);
		hammer.gameObject.AddComponent<Collider>();
		Wire(hammer, "myAnimator", "groundParticles", "trail");
		Add<GroundKillScript>("GroundKill").gameObject.AddComponent<Collider>();
		Add<BossDoorScript>("BossDoor").gameObject.AddComponent<Animator>();
		MagnetScript magnet = Add<MagnetScript>("Magnet");
		magnet.transform.position = new Vector3(80, 10, 0);
		magnet.speed = 5;
		Add<Animator>("BladeBoat").gameObject.AddComponent<BladeBoatScript>().speed = 2;
		GameObject bernard = Make("Bernard");
		BernardScript advice = bernard.AddComponent<BernardScript>();
		advice.myAdvice = level == 1 ? BernardScript.advice.hello : BernardScript.advice.monster;
		Wire(advice, "valueText");
		Wire(bernard.AddComponent<BenardVisibleScript>(), "myAnimator", "imageAnim");
		Add<CameraFacingBillboard>("Billboard");
		LoopSpriteScript loop = Add<LoopSpriteScript>("Waves");
		loop.allSprite = Enumerable.Range(0, 3).Select(i => new Sprite { name = "wave_" + i }).ToArray();
		Wire(loop, "reference");

		PanelBonusManagerScript pops = Add<PanelBonusManagerScript>("PanelBonus");
		pops.panels = new GameObject[3];
		pops.animator = new Animator[3];
		for (int i = 0; i < 3; i++) {
			pops.panels[i] = Panel("pop_" + i, pops.gameObject);
			// The animator array reuses the Animator that Panel put on each pop panel.
			pops.animator[i] = pops.panels[i].GetComponent<Animator>();
			Tap("ok", pops.panels[i], pops.RemoveGameobject);
		}
		PanelStartScript start = Add<PanelStartScript>("PanelStart");
		start.goPanel = start.gameObject.AddComponent<Animator>();
		Tap("go", start.gameObject, start.ClosePanel);

		// One gems panel serves the revive, no-life and boost panels below.
		PanelGemsScript gems = Gems();

		PanelRezScript rez = Add<PanelRezScript>("Panel_rez");
		rez.panelGems = gems;
		Wire(rez, "mainGO", "circle", "priceGO", "freeGO", "animatorCircle");
		// Wire gives a GameObject field a bare child, so the Animator is added here.
		rez.mainGO.AddComponent<Animator>();
		Tap("revive", rez.mainGO, rez.RezMe);

		PanelNoLifeScript noLife = Add<PanelNoLifeScript>("Panel_life");
		noLife.panelGems = gems;
		noLife.colorRed = Color.red;
		noLife.mainGO = Panel("main", noLife.gameObject);
		noLife.timer = Add<Text>("timer", noLife.mainGO);
		noLife.priceButton = Add<Text>("price", noLife.mainGO);
		Wire(noLife, "loadingGO");
		noLife.loadingGO.SetActive(false);
		Tap("buy", noLife.mainGO, noLife.BuyLife);
		Tap("menu", noLife.mainGO, noLife.GoMenu);

		PanelBoostScript boostShop = Add<PanelBoostScript>("Panel_boost");
		boostShop.panelGems = gems;
		boostShop.colorRed = Color.red;
		boostShop.mainGO = Panel("main", boostShop.gameObject);
		// icon[2] makes icon_0 and icon_1, and priceText[3] makes priceText_0 to priceText_2.
		Wire(boostShop, "title", "description", "icon[2]", "priceText[3]");
		Tap("small", boostShop.mainGO, boostShop.BuySmall);
		Tap("medium", boostShop.mainGO, boostShop.BuyMedium);
		Tap("big", boostShop.mainGO, boostShop.BuyBiggie);
		Tap("close", boostShop.mainGO, boostShop.Hide);

		PanelPauseScript pause = Add<PanelPauseScript>("PanelPause");
		pause.mainGO = Panel("main", pause.gameObject);
		Wire(pause, "timeSec", "missionsStr[3]", "stars[3]", "loadingGO", "missionsGO");
		pause.loadingGO.SetActive(false);
		// The pause button sits on the HUD canvas, while resume and menu sit in the hidden main
		// panel.
		Tap("pause", canvas, pause.Show);
		Tap("resume", pause.mainGO, pause.Close);
		Tap("menu", pause.mainGO, pause.GoMenu);

		PanelEndScript end = Add<PanelEndScript>("PanelEnd");
		// PanelEnd starts inactive, so GameObject.Find finds it only after it is shown; LevelData
		// reaches it earlier through panelEnd.
		end.gameObject.SetActive(false);
		end.sound = new AudioClip();
		Wire(end, "timerText", "bestText", "buttonRetry", "newRecordText", "goldText", "goldIcon", "wordBest", "valueBest",
			"ranking_name", "ranking_time", "animatorStars[3]", "explodeStarsParticles[3]", "starsSprite[3]", "textEmerald",
			"imageEmerald", "medal", "missionsStr[3]", "chestImg", "chestShadow", "nbrRewardsText");
		end.newRecordText.SetActive(false);
		// buttonRetry is wired as a bare GameObject, so its Button and the Retry listener are
		// added here.
		end.buttonRetry.AddComponent<Button>().onClick.AddListener(end.Retry);
		Tap("share", end.gameObject, end.Share);
		data.panelEnd = end;
	}
}
