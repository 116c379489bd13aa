// The scene builders for build indexes 0-3: each creates the game's objects that Unity's scene would hold, with the
// names, tags, array lengths and prefabs that the game's code looks up. Everything else is left to the stand-in's
// placeholders, as an editor-made scene would hold it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	public static void Register() {
		UnityHost.RegisterScene(0, Title);
		UnityHost.RegisterScene(1, City);
		UnityHost.RegisterScene(2, Death);
		UnityHost.RegisterScene(3, Ending);
		// What the player looks at (Tramp.lookTarget) is set by the code at run time: the scene leaves it empty, with no placeholder.
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => { foreach (Tramp tramp in UnityHost.AllComponents<Tramp>()) tramp.lookTarget = null; };
	}

	static T Obj<T>(string name = null, Transform parent = null) where T : Component {
		GameObject go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.SetParent(parent, false);
		return typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? go.GetComponent<T>() : go.AddComponent<T>();
	}

	// Gives every empty array of sprites, sounds, textures or engine components (texts, images, audio sources...) of the
	// component that many blank ones.
	static T Blanks<T>(T c, int n = 3) where T : Component {
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
			Type e = f.FieldType.GetElementType();
			if (e == null || (f.GetValue(c) as Array)?.Length > 0) continue;
			bool component = typeof(Component).IsAssignableFrom(e) && e.Assembly == typeof(Component).Assembly;
			if (e != typeof(Sprite) && e != typeof(AudioClip) && e != typeof(Texture2D) && !component) continue;
			Array a = Array.CreateInstance(e, n);
			for (int i = 0; i < n; i++) a.SetValue(component ? Obj<Transform>(f.Name, c.transform).gameObject.AddComponent(e) : Activator.CreateInstance(e), i);
			f.SetValue(c, a);
		}
		return c;
	}

	static void Common() {
		Camera cam = Obj<Camera>("Main Camera");
		cam.tag = "MainCamera";
		Obj<SteamContoller>();
		ProgressionManager progression = Obj<ProgressionManager>();
		progression.lockedBuildings = new List<Building.buildingTypes> { Building.buildingTypes.BAR, Building.buildingTypes.CLINIC, Building.buildingTypes.SUBWAY };
		progression.lockedItems = new List<ITEM_TYPES> { ITEM_TYPES.RADIO, ITEM_TYPES.TENT, ITEM_TYPES.WINTERCOAT };
		progression.playerDataList = Enumerable.Range(1, ProgressionManager.MAX_LEVEL).Select(level => new PlayerLevelData {
			requiredXp = 100 * level, unlockedBuildings = new List<Building.buildingTypes>(), unlockedItems = new List<ITEM_TYPES>() }).ToList();
		for (int i = 0; i < 3; i++) {
			progression.playerDataList[i].unlockedBuildings.Add(progression.lockedBuildings[i]);
			progression.playerDataList[i].unlockedItems.Add(progression.lockedItems[i]);
		}
		Blanks(Obj<MusicManager>(), 6).gameObject.AddComponent<DontDestroy>();
		Obj<Tooltip>();
		Obj<InventoryManager>().itemSprites = Enum.GetValues(typeof(ITEM_TYPES)).Cast<ITEM_TYPES>().Select(item => new Sprite { name = item.ToString() }).ToArray();
	}

	static T[] Many<T>(int n, string name = null) where T : Component => Enumerable.Range(0, n).Select(i => Obj<T>(name)).ToArray();

	static void Title() {
		Common();
		Obj<ResolutionTimer>();
		Obj<SettingsManager>();
		Obj<CharacterSelectorMenu>();
		Obj<AutoSpriteFade>();
		MenuManager();
	}

	static Manager MenuManager() {
		Manager manager = Obj<Manager>();
		manager.itemUnlockImages = Many<UnityEngine.UI.Image>(4, "unlockImage");
		manager.beginText = Obj<AutoTextFade>("beginText").gameObject.AddComponent<UnityEngine.UI.Text>();
		return manager;
	}

	static GameObject Tagged(string tag, string name = null) {
		GameObject go = new GameObject(name ?? tag);
		go.tag = tag;
		return go;
	}

	// An object with the component, kept out of the scene as a prefab.
	static GameObject Prefab<T>(string name = null) where T : Component => UnityHost.Prefab(Obj<T>(name).gameObject);
	// A prefab of something the player clicks in the street: it carries its collider.
	static GameObject Clickable<T>(string name = null) where T : Component => UnityHost.Prefab(Obj<BoxCollider>(name ?? typeof(T).Name).gameObject.AddComponent<T>().gameObject);

	static void City() {
		// Script execution order: the bus before the GameManager, which hands it the city's buildings, and the story,
		// which the speech bubbles read, before the rest.
		Obj<BusManager>("BusManager", Obj<CanvasGroup>("BusManagerCanvas").transform);
		GameManager game = Obj<GameManager>();
		Obj<StoryManager>();
		Common();
		Sunbeams();
		Obj<Camera>("orthoCam", Obj<Transform>("orthoCamParent"));
		// The HUD's canvas, with the row where reward icons pop up on their way to the bag.
		Obj<UnityEngine.UI.HorizontalLayoutGroup>("RewardIcons", Tagged("UICANVAS").AddComponent<Canvas>().transform);
		game.theRewardPopIcon = Prefab<UnityEngine.UI.Image>("RewardPopIcon").AddComponent<RewardPopIcon>();
		foreach (string bar in new[] { "hungerBar", "happinessBar", "hygieneBar", "buskingBar" }) Obj<UnityEngine.UI.Image>(bar);
		Obj<UnityEngine.UI.Text>("CashText");
		Obj<CanvasGroup>("BlackOverlay");
		Tagged("BAG").AddComponent<UnityEngine.UI.Image>();
		Tagged("TREEPARENT");
		Tagged("WINTERPARTICLES");
		Tagged("WARNINGTEXT").AddComponent<UnityEngine.UI.Text>();
		Tagged("NEWIMAGE").AddComponent<UnityEngine.UI.Image>();
		Tagged("BUSMENU").AddComponent<CanvasGroup>();

		// The pause menu, whose Start loads the options that the characters' Start reads, and its tabs.
		PauseMenu pause = Blanks(Obj<PauseMenu>("PauseMenu", Obj<CanvasGroup>("PauseMenuCanvas").transform));
		foreach (Type tab in new[] { typeof(MobileMenu), typeof(CityMenu), typeof(JobInfoMenu) }) Blanks(Obj<Transform>(tab.Name, pause.transform).gameObject.AddComponent(tab));

		// The player's characters, one for each story and look; TrampSelector turns on the chosen one.
		TrampSelector selector = Obj<TrampSelector>();
		GameObject[] characters = new GameObject[10];
		for (int i = 0; i < characters.Length; i++) {
			Tramp tramp = Obj<Tramp>("Tramp" + i);
			tramp.enabled = false;
			tramp.transform.position = new Vector3(0, 0, 3.75f); // on the street, among its people
			tramp.moveSpeed = 2;
			// What the birds in the street meet: a body on the layer that the mouse's rays ignore.
			tramp.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 8, 10);
			tramp.gameObject.AddComponent<Rigidbody>();
			tramp.gameObject.layer = 2;
			tramp.gameObject.AddComponent<TheAnimator>();
			Obj<ColdBreath>("ColdBreath", tramp.transform);
			tramp.gameObject.SetActive(false);
			characters[i] = tramp.gameObject;
		}
		selector.povertyCharacter = characters[0]; selector.veteranCharacter = characters[1]; selector.mentalCharacter = characters[2];
		selector.abandonedCharacter = characters[3]; selector.addictCharacter = characters[4]; selector.povertyCharacterFemale = characters[5];
		selector.veteranCharacterFemale = characters[6]; selector.mentalCharacterFemale = characters[7];
		selector.abandonedCharacterFemale = characters[8]; selector.addictCharacterFemale = characters[9];

		// The building menus, each under its canvas.
		foreach (Type menu in new[] { typeof(BuildingMenu), typeof(ShelterMenu), typeof(JobsMenu), typeof(ClinicMenu), typeof(LibraryMenu),
			typeof(BarMenu), typeof(HouseMenu), typeof(TrashMenu), typeof(ToiletMenu), typeof(PoliceMenu), typeof(ParkMenu), typeof(SubwayMenu),
			typeof(BankMenu), typeof(LaundretteMenu) }) {
			GameObject canvas = new GameObject(menu.Name + "Canvas");
			canvas.AddComponent<CanvasGroup>().alpha = 0;
			GameObject menuObject = new GameObject(menu.Name);
			menuObject.transform.SetParent(canvas.transform, false);
			Component menuComponent = Blanks(menuObject.AddComponent(menu));
			// What the shops ask where the code gives no price: a plain £2 an item.
			foreach (FieldInfo f in menu.GetFields().Where(f => f.FieldType == typeof(float) && (f.Name.EndsWith("Price") || f.Name == "price") && !f.IsStatic && (float)f.GetValue(menuComponent) == 0))
				f.SetValue(menuComponent, 2f);
		}
		// The shelter's charity event panel is part of the shelter menu.
		Blanks(Obj<CharityEvent>("CharityEvent", Get<ShelterMenu>().transform));
		selector.theShop = Parent<BuildingMenu>(); selector.theShelter = Parent<ShelterMenu>(); selector.theJob = Parent<JobsMenu>();
		selector.theClinic = Parent<ClinicMenu>(); selector.theLibrary = Parent<LibraryMenu>(); selector.theBar = Parent<BarMenu>();
		selector.theHouse = Parent<HouseMenu>(); selector.theTrash = Parent<TrashMenu>(); selector.theToilet = Parent<ToiletMenu>();
		selector.thePolice = Parent<PoliceMenu>(); selector.thePark = Parent<ParkMenu>(); selector.theSubway = Parent<SubwayMenu>();
		selector.theBank = Parent<BankMenu>(); selector.theLaundrette = Parent<LaundretteMenu>();

		StatIcon[] icons = Enumerable.Range(1, 14).Select(i => Obj<StatIcon>("stat" + i)).ToArray();
		foreach (StatIcon icon in icons) icon.gameObject.AddComponent<TooltipObject>();
		foreach (Type manager in new[] { typeof(TimeManager), typeof(Popup), typeof(PedestrianManager), typeof(HomelessManager),
			typeof(MaladyManager), typeof(PerkManager), typeof(GovEvent), typeof(StatIconManager), typeof(StartText), typeof(TutorialManager),
			typeof(GPSManager), typeof(PoliceLookController), typeof(PocketManager), typeof(ItemDescription), typeof(MessageBubbleManager),
			typeof(PayphoneMenu), typeof(SyndicateManager), typeof(SubwayManager), typeof(VendorMenu), typeof(TalkManager),
			typeof(DayLabourManager), typeof(TradeMenu), typeof(PerkChooser), typeof(PopupInterrupter),
			typeof(SaturationController), typeof(PicnicMenu), typeof(BridgeMenu), typeof(CampMenu), typeof(ParkMapManager), typeof(NightEvent),
			typeof(NightEventManager), typeof(Dog), typeof(FloatingTextManager), typeof(TrashFireMenu),
			typeof(ParkedCarMenu), typeof(MysteryParkEvent), typeof(PrisonEvent), typeof(BarEvent), typeof(EatButton),
			typeof(BuskingMenu), typeof(papersCanvas), typeof(SettingsManager), typeof(ResolutionTimer), typeof(StudyBar), typeof(CrimeBar), typeof(TimerTextColourPulse), typeof(Car),
			typeof(UnityEngine.PostProcessing.PostProcessingBehaviour) })
			Blanks(Obj<Transform>(manager.Name, Obj<CanvasGroup>(manager.Name + "Canvas").transform).gameObject.AddComponent(manager));
		Obj<AudioSource>("CarSound", Get<Car>().transform);
		// The park's map: the way out, the picnic area, the bridge, the camp, and three places where mysteries happen, each on
		// one of the bridge's paths, which it blocks while it is there (to the camp, the picnic area, the way out).
		ParkMapManager map = Get<ParkMapManager>();
		ParkMapNode exit = MapNode(map, MapIDs.EXIT), picnic = MapNode(map, MapIDs.PICNIC), bridge = MapNode(map, MapIDs.BRIDGE), camp = MapNode(map, MapIDs.CAMP);
		map.topMysteryNode = MapNode(map, MapIDs.MYSTERY);
		map.midMysteryNode = MapNode(map, MapIDs.MYSTERY);
		map.botMysteryNode = MapNode(map, MapIDs.MYSTERY);
		map.startNode = exit;
		Path(exit, picnic); Path(exit, bridge); Path(picnic, bridge); Path(bridge, camp); Path(picnic, camp);
		Path(bridge, map.topMysteryNode); Path(camp, map.topMysteryNode); Path(bridge, map.midMysteryNode); Path(picnic, map.midMysteryNode);
		Path(bridge, map.botMysteryNode); Path(exit, map.botMysteryNode);

		BubblePools(Get<MessageBubbleManager>());

		// The subway's train, below the street: three cars, each with the place where the player stands, the next car's,
		// and four passengers.
		SubwayManager subway = Get<SubwayManager>();
		subway.theTrainCars = Enumerable.Range(0, 3).Select(i => Obj<TrainCar>("TrainCar" + i, subway.transform)).ToArray();
		for (int i = 0; i < 3; i++) {
			TrainCar car = subway.theTrainCars[i];
			car.transform.position = new Vector3(i * 10, -200, 0);
			car.startPositionObject = Obj<Transform>("StandPoint", car.transform).gameObject;
			car.peopleObjects = Enumerable.Range(0, 4).Select(_ => Obj<Transform>("Passenger", car.transform).gameObject).ToArray();
		}
		for (int i = 0; i < 2; i++) subway.theTrainCars[i].nextPositionObject = subway.theTrainCars[i + 1].startPositionObject;

		// The Jobs tab's five work buff icons.
		Get<JobInfoMenu>().workBuffIcons = Enumerable.Range(0, 5).Select(i => Blanks(Obj<WorkBuffIcon>("WorkBuff" + i, Get<JobInfoMenu>().transform), 7)).ToArray();

		// The speech bubbles of Bill, Maggie and Joe in their places of the park, and the librarian's: a text in a bubble.
		BuildingTextScript[] speech = new[] { (BuildingTexts.Types.BILL, (Component)Get<BridgeMenu>()), (BuildingTexts.Types.MAGGIE, Get<CampMenu>()),
			(BuildingTexts.Types.JOE, Get<CampMenu>()), (BuildingTexts.Types.LIBRARY, Get<LibraryMenu>()) }.Select(who => {
			BuildingTextScript text = Obj<UnityEngine.UI.Text>(who.Item1 + "Speech", Obj<UnityEngine.UI.Image>(who.Item1 + "Bubble", who.Item2.transform).transform).gameObject.AddComponent<BuildingTextScript>();
			text.theType = who.Item1;
			return text;
		}).ToArray();
		Get<BridgeMenu>().billBuildingText = Get<TradeMenu>().bridgeSpeech = speech[0];
		Get<CampMenu>().maggieBuildingText = Get<TradeMenu>().campSpeech = speech[1];
		Get<CampMenu>().joeBuildingText = speech[2];
		Get<LibraryMenu>().theBuildingSpeech = speech[3];

		// The start bonus's three choices, which the popup shows.
		StartBonus bonus = Blanks(Obj<StartBonus>("StartBonus", Get<Popup>().transform));
		bonus.buttonObjects = bonus.buttonTexts.Select(text => text.gameObject).ToArray();
		bonus.gameObject.SetActive(false);
		Get<Popup>().startBonusObject = bonus.gameObject;

		// The tutorial man stands in the street where the player starts; the dog, once the player has one, follows him.
		Get<TutorialManager>().gameObject.AddComponent<BoxCollider>();
		Get<Dog>().gameObject.AddComponent<BoxCollider>();
		Get<PerkChooser>().thePerkChoiceParents = Enumerable.Range(0, 3).Select(i => new GameObject("PerkChoice" + i)).ToArray();
		Get<PerkManager>().perkPointLevelAmounts = Enumerable.Range(1, PerkManager.GENERAL_PERK_MAX + 1).Select(level => 150 * level).ToArray();
		for (int i = 0; i < icons.Length; i++) typeof(StatIconManager).GetField("stat" + (i + 1)).SetValue(Get<StatIconManager>(), icons[i]);
		Get<HomelessManager>().TrampPrefabs = new[] { TRAMP_TYPES.BILL, TRAMP_TYPES.MAGGIE, TRAMP_TYPES.JOE, TRAMP_TYPES.STRANGER }.Select(who => {
			OtherTramp other = Obj<BoxCollider>(who.ToString()).gameObject.AddComponent<OtherTramp>();
			other.characterType = who;
			other.gameObject.AddComponent<TheAnimator>();
			return UnityHost.Prefab(other.gameObject);
		}).ToArray();
		Get<JobsMenu>().currentWorkBuffs = new List<WORK_BUFFS> { WORK_BUFFS.NOTHING, WORK_BUFFS.NOTHING, WORK_BUFFS.NOTHING, WORK_BUFFS.NOTHING, WORK_BUFFS.NOTHING };
		GameObject note = Clickable<MusicNote>();
		foreach (GameObject character in characters) {
			character.GetComponent<Tramp>().prisonEvent = Get<PrisonEvent>().gameObject;
			character.GetComponent<Tramp>().theNote = note;
		}
		Get<BarMenu>().barEvent = Get<BarEvent>().gameObject;
		Get<TimeManager>().nightEvent = Get<NightEvent>().gameObject;
		Get<PauseMenu>().mobileMenuObject = Get<MobileMenu>().gameObject;
		Get<PauseMenu>().cityMenu = Get<CityMenu>().gameObject;
		Get<PauseMenu>().jobsMenu = Get<JobInfoMenu>().gameObject;
		foreach (Type menu in new[] { typeof(NightEvent), typeof(PrisonEvent), typeof(BarEvent), typeof(MobileMenu), typeof(CityMenu), typeof(JobInfoMenu) })
			UnityHost.FindComponent(menu.Name).gameObject.SetActive(false);

		// The nights: a quiet night, a cold one in the street, and in the shelter a warm night, a snorer's, a neighbour's question
		// (the texts after the first answer yes, yes, no, no) and a trade that he offers for one of the player's permanent items.
		NightEventManager nights = Get<NightEventManager>();
		nights.firstStreetEvents = new[] { Night("QuietNight", NightEventTypes.SAFE, "You sleep through a quiet night.", NightRewardTypes.Happiness, 2) };
		nights.firstShelterEvents = new[] { Night("ShelterNight", NightEventTypes.SAFE, "The shelter is warm and dry tonight.", NightRewardTypes.Warming, 1) };
		NightEventObject cold = Night("ColdNight", NightEventTypes.BAD, "The cold wakes you again and again.", NightRewardTypes.Happiness, -4);
		NightEventObject snorer = Night("SnorerNight", NightEventTypes.BAD, "A snorer in the next bed keeps you up all night.", NightRewardTypes.Happiness, -2);
		NightEventObject question = Night("WatchBagNight", NightEventTypes.SAFE, "The man in the next bed asks you to watch his bag while he showers. Will you?|"
			+ "He comes back and shares his biscuits with you.|He thanks you with a smile.|He takes his bag with him.|He shrugs and takes his bag along.", NightRewardTypes.Happiness, 3);
		NightEventObject trade = Night("Trade", NightEventTypes.SAFE, "The man in the next bed looks over your things. 'A hot meal for your |"
			+ "He hands you a tin of stew, still warm.|He hands you a tin of stew, still warm.|He turns over and goes to sleep.|He turns over and goes to sleep.", NightRewardTypes.Hunger, 30);
		nights.firstShelterEvents[0].indoorsOnly = snorer.indoorsOnly = question.indoorsOnly = trade.indoorsOnly = cold.outdoorsOnly = true;
		question.yes1RewardsA = question.yes1RewardsB = question.rewards;
		trade.yes1RewardsA = trade.yes1RewardsB = trade.rewards;
		question.rewards = trade.rewards = new NightEventReward[0];
		trade.theRequirements = new[] { new NightEventRequirements { theRequirement = NightEventRequirements.REQUIREMENTS.HasItemForTrade, theCondition = NightEventRequirements.CONDITIONS.EqualTo, theAmount = 1 } };
		nights.allNightEvents = new[] { nights.firstStreetEvents[0], nights.firstShelterEvents[0], cold, snorer, question, trade };
		// The nights that come of the player's state: a stray dog that shares the food, the hungry dog that leaves, drugs.
		nights.getDogEvent = Night("DogNight", NightEventTypes.SAFE, "A stray dog shares your food, and stays by your side.", NightRewardTypes.GetDog, 1);
		nights.loseDogEvent = Night("DogLostNight", NightEventTypes.BAD, "Your dog was too hungry to stay. In the morning it's gone.", NightRewardTypes.GetDog, 0);
		nights.drugsEvent = Night("DrugsNight", NightEventTypes.BAD, "Someone offers you something to take the edge off.", NightRewardTypes.HadDrugs, 1);
		// The nights of the other homeless people's stories, each until its person is met: helped through a bad night, Bill,
		// Maggie or Joe is met and likes the player after it ("Thanks a bunch for helping me the other night."); Joe is
		// talked into giving up drink.
		const int liked = StoryManager.LIKED_STANDING;
		StoryManager story = Get<StoryManager>();
		story.storyEvents = new[] {
			Night("BillNight", NightEventTypes.SAFE, "An older man shares his fire with you and the day labour tricks he knows. His name's Bill.", NightRewardTypes.Bill_standing, liked, NightRewardTypes.BillMet),
			Night("MaggieNight", NightEventTypes.SAFE, "Two drunks hassle a woman sleeping near you. You stand by her until they leave. She's called Maggie.", NightRewardTypes.Maggie_standing, liked, NightRewardTypes.MaggieMet),
			Night("JoeNight", NightEventTypes.SAFE, "Maggie's friend Joe shakes through the night without a drink. You sit up with him, and he swears to stay off it.", NightRewardTypes.Joe_standing, liked, NightRewardTypes.JoeMet, NightRewardTypes.JoeConvincedNoAlc) };
		NightEventRequirements.REQUIREMENTS[] met = { NightEventRequirements.REQUIREMENTS.MetBill, NightEventRequirements.REQUIREMENTS.MetMaggie, NightEventRequirements.REQUIREMENTS.MetJoe };
		for (int i = 0; i < met.Length; i++)
			story.storyEvents[i].theRequirements = new[] { new NightEventRequirements { theRequirement = met[i], theCondition = NightEventRequirements.CONDITIONS.EqualTo } };

		// The bag: ordinary items in the normal inventory, permanent ones in the special inventory.
		pause.normalInventoryObject = Obj<Transform>("NormalInventory", pause.transform).gameObject;
		pause.specialInvenotryObject = Obj<Transform>("SpecialInventory", pause.transform).gameObject;
		pause.inventoryManagerParent = Obj<Transform>("Items", pause.normalInventoryObject.transform);
		pause.inventoryManagerSpecialParent = Obj<Transform>("SpecialItems", pause.specialInvenotryObject.transform);

		// The malady tab: an icon for each malady, shown when the player has it.
		pause.maladyMenu = Obj<Transform>("MaladyMenu", pause.transform).gameObject;
		foreach (MaladyTypes type in Enum.GetValues(typeof(MaladyTypes))) {
			MaladyIcon icon = Obj<UnityEngine.UI.Image>(type.ToString(), pause.maladyMenu.transform).gameObject.AddComponent<MaladyIcon>();
			icon.theImage = icon.GetComponent<UnityEngine.UI.Image>();
			icon.type = type;
		}
		pause.maladyMenu.SetActive(false);

		// The bag's button for one item.
		InventoryButton itemButton = Obj<InventoryButton>("InventoryButton");
		Obj<UnityEngine.UI.Text>("Count", itemButton.transform);
		UnityHost.Prefab(itemButton.gameObject);
		UnityHost.AllComponents<InventoryManager>().First().inventoryButtonPrefab = itemButton.gameObject;
		// The pocket's quick slots, which a right click empties to choose their item.
		Get<PocketManager>().theQuickBarSlots = Enumerable.Range(0, 3).Select(i => {
			QuickBarSlot slot = Obj<BoxCollider>("QuickSlot" + i, Get<PocketManager>().transform).gameObject.AddComponent<UnityEngine.UI.Image>().gameObject.AddComponent<QuickBarSlot>();
			Obj<UnityEngine.UI.Text>("Count", slot.transform);
			return slot;
		}).ToArray();

		// The people of the street: pools of pedestrians, and the policeman, rat, child and dog prefabs.
		PedestrianManager pedestrians = Get<PedestrianManager>();
		pedestrians.personPool = Enumerable.Range(0, 16).Select(i => Person("Person" + i, false)).ToList();
		pedestrians.personWinterPool = Enumerable.Range(0, 16).Select(i => Person("WinterPerson" + i, false)).ToList();
		// The begging choice a passer-by may offer: their question and answer, and the player's two answers to click.
		ChoiceBubbles choice = Obj<ChoiceBubbles>("ChoiceBubbles");
		choice.thePersonMessageBubble = UnityHost.Prefab(Bubble("PersonBubble").gameObject);
		choice.theMessageBubble = UnityHost.Prefab(Bubble("ChoiceBubble").gameObject.AddComponent<BoxCollider>().gameObject);
		UnityHost.Prefab(choice.gameObject);
		foreach (GameObject person in pedestrians.personPool.Concat(pedestrians.personWinterPool)) person.GetComponent<Person>().theChoiceBubbles = choice.gameObject;
		pedestrians.police = UnityHost.Prefab(Person("Police", true));
		pedestrians.police.GetComponent<Person>().isPolice = true;
		AutoRun rat = Obj<SpriteRenderer>("Rat").gameObject.AddComponent<AutoRun>();
		rat.speed = 6;
		pedestrians.rat = UnityHost.Prefab(rat.gameObject);
		// Birds above the street, which come down to peck near the player and fly off when he comes.
		foreach (Bird bird in Many<Bird>(3)) {
			bird.transform.position = new Vector3(0, 9, 3);
			BoxCollider body = bird.gameObject.AddComponent<BoxCollider>();
			body.size = new Vector3(0.25f, 0.25f, 1);
			body.isTrigger = true;
		}
		pedestrians.child = UnityHost.Prefab(Person("Child", true));
		pedestrians.dog = UnityHost.Prefab(Person("Dog", true));
		pedestrians.dog.GetComponent<Person>().isDog = true;

		// What the city is generated from.
		GameObject enterIcon = Prefab<EnterBuildingIcon>();
		game.resScenes = Enumerable.Range(0, 12).Select(i => Block("Block" + i, enterIcon)).ToArray();
		// The street under everything: a click that hits no building or object hits the ground.
		BoxCollider street = Obj<BoxCollider>("Street");
		street.transform.position = new Vector3(0, 0, 900);
		street.size = new Vector3(100000, 100, 1);
		// The park: one facade, of the park type.
		game.parkObject = Block("Park", enterIcon);
		Building park = game.parkObject.GetComponent<Building>();
		park.isPark = true;
		park.theTypes = new[] { Building.buildingTypes.PARK, Building.buildingTypes.PARK, Building.buildingTypes.PARK };
		game.perkCollection = new bool[Enum.GetValues(typeof(GameManager.thePerks)).Length];
		game.backgroundBuildings = new[] { Prefab<SpriteRenderer>("BackgroundBuilding") };
		game.theSmallBackgroundBuildingsLight = new[] { Prefab<SpriteRenderer>("SmallBuildingLight") };
		game.theSmallBackgroundBuildingsDark = new[] { Prefab<SpriteRenderer>("SmallBuildingDark") };
		game.backgroundBush = Prefab<SpriteRenderer>("Bush");
		game.backgroundTree = Prefab<TreeColour>("Tree");
		game.treeForeground = Prefab<TreeColour>("TreeForeground");
		game.billboard = Clickable<DayLabourBillboard>();
		game.busStop = Clickable<BusStop>();
		game.streetSign = Prefab<StreetSign>();
		game.streetSign.GetComponent<StreetSign>().namesList = new[] { "Dale", "Market", "Station", "Church", "Mill" };
		game.trash = Clickable<Trash>();
		game.fountain = Prefab<AnimatedDecor>("Fountain");
		game.bench = Clickable<Bench>();
		game.lamp = Prefab<LampSprite>();
		game.decorations = Enumerable.Range(0, 3).Select(i => UnityHost.Prefab(Blanks(Obj<BoxCollider>("Decor" + i).gameObject.AddComponent<RandomDecor>(), 10).gameObject)).ToArray();
		selector.parkedCars = Enumerable.Range(0, 4).Select(i => Obj<BoxCollider>("ParkedCar" + i).gameObject.AddComponent<Interactable>().gameObject.AddComponent<ParkedCar>()).Select(car => Blanks(car).gameObject).ToArray();
	}

	// A block of the street: a Building with three facades, each with its door and its collider, and a payphone. The facades
	// stand 5 apart, so that a player at any door is within 25 of the block, as GPSManager's "You are already there" reckons.
	static GameObject Block(string name, GameObject enterIcon) {
		Building building = Obj<Building>(name);
		building.enterIconPrefab = enterIcon;
		building.theBuildings = new GameObject[3];
		building.theDoors = new SpriteRenderer[3];
		building.theColliders = new BoxCollider[3];
		for (int i = 0; i < 3; i++) {
			building.theBuildings[i] = Obj<ShouldFlip>("Facade" + i, building.transform).gameObject;
			building.theBuildings[i].transform.localPosition = new Vector3(i * 5 - 5, 0, 0);
			building.theDoors[i] = Obj<SpriteRenderer>("Door", building.theBuildings[i].transform);
			building.theColliders[i] = building.gameObject.AddComponent<BoxCollider>();
			building.theColliders[i].center = new Vector3(i * 5 - 5, 0, 0);
			building.theColliders[i].size = new Vector3(4.5f, 10, 1);
		}
		PayPhone phone = Obj<BoxCollider>("PayPhone", building.theBuildings[0].transform).gameObject.AddComponent<PayPhone>();
		phone.transform.localPosition = new Vector3(0, -4, -26); // on the pavement, in front of the block
		building.thePayphones = new[] { phone };
		// Street vendors (food, drinks vending machine, clothing) on the pavement, beside the doors.
		StreetVendor[] vendors = Enumerable.Range(0, 3).Select(i => Obj<BoxCollider>("Vendor" + i, building.theBuildings[(i + 1) % 3].transform).gameObject.AddComponent<StreetVendor>()).ToArray();
		for (int i = 0; i < 3; i++) {
			vendors[i].vendorType = (STREET_VENDOR_TYPES)i;
			vendors[i].transform.localPosition = new Vector3(2.5f, -4, -26);
		}
		building.streetVendors = new[] { vendors[0], vendors[2] };
		building.vendingMachine = vendors[1];
		return UnityHost.Prefab(building.gameObject);
	}

	static ParkMapNode MapNode(ParkMapManager map, MapIDs id) {
		ParkMapNode node = Obj<ParkMapNode>(id.ToString(), map.transform);
		node.mapType = id;
		node.nodeConnections = new ParkMapNode[0];
		node.minutesToTravel = new int[0];
		map.nodes.Add(node);
		return node;
	}

	// Two places of the park a 20-minute walk apart.
	static void Path(ParkMapNode a, ParkMapNode b) {
		a.nodeConnections = a.nodeConnections.Append(b).ToArray(); a.minutesToTravel = a.minutesToTravel.Append(20).ToArray();
		b.nodeConnections = b.nodeConnections.Append(a).ToArray(); b.minutesToTravel = b.minutesToTravel.Append(20).ToArray();
	}

	// The speech bubbles, pooled by colour.
	static void BubblePools(MessageBubbleManager bubbles) {
		bubbles.whiteBubblePool = Bubbles("WhiteBubble", true);
		bubbles.blackBubblePool = Bubbles("BlackBubble", false);
		bubbles.phoneBubblePool = Bubbles("PhoneBubble", true);
		bubbles.leftPointBubblePool = Bubbles("LeftBubble", true);
	}

	static MessageBubble[] Bubbles(string name, bool white) => Enumerable.Range(0, 4).Select(i => {
		MessageBubble bubble = Bubble(name + i);
		bubble.isWhite = white;
		bubble.gameObject.SetActive(false);
		return bubble;
	}).ToArray();

	static MessageBubble Bubble(string name) {
		MessageBubble bubble = Obj<MessageBubble>(name);
		bubble.theText = Obj<TextMesh>("Text", bubble.transform);
		return bubble;
	}

	static NightEventObject Night(string name, NightEventTypes kind, string text, NightRewardTypes reward, int amount, params NightRewardTypes[] more) {
		NightEventObject night = Obj<NightEventObject>(name);
		night.identifier = name;
		night.theType = kind;
		night.theTexts = text.Split('|');
		night.rewards = more.Prepend(reward).Select(type => new NightEventReward { theType = type, rewardMin = amount, rewardMax = amount, awardedItems = new ITEM_TYPES[0], awardedPerk = new GameManager.thePerks[0] }).ToArray();
		return night;
	}

	static GameObject Person(string name, bool active) {
		Person person = Blanks(Obj<BoxCollider>(name).gameObject.AddComponent<Interactable>().gameObject.AddComponent<Person>());
		person.walkSpeed = 1.2f;
		person.gameObject.AddComponent<TheAnimator>();
		person.theActualSizeUpSprite = Obj<SpriteRenderer>("SizeUp", person.transform).gameObject.AddComponent<SizeUpSprite>();
		person.sizeUpSprite = person.theActualSizeUpSprite.gameObject;
		person.theMessageBubble = UnityHost.Prefab(Bubble(name + "Bubble").gameObject).GetComponent<MessageBubble>();
		person.gameObject.SetActive(active);
		return person.gameObject;
	}

	static T Get<T>() where T : Component => UnityHost.AllComponents<T>().First();

	static CanvasGroup Parent<T>() where T : Component => Get<T>().transform.parent.GetComponent<CanvasGroup>();

	// The manager that keeps the city's and the ending's light shafts coming, from its prefab.
	static void Sunbeams() => Obj<SunbeamManager>().sunbeam = UnityHost.Prefab(Obj<SpriteRenderer>("Sunbeam").gameObject.AddComponent<Sunbeam>().gameObject);

	static void Death() {
		Common();
		Obj<HopeManager>();
		Obj<AutoSpriteFade>();
		MenuManager().deathsceneShowing = true;
	}

	static void Ending() {
		Common();
		Sunbeams();
		Obj<EndingCam>();
		Obj<Explodable>("City");
		Obj<MessageBubble>("Bubble");
		Obj<Bird>();
		Obj<UnityEngine.PostProcessing.PostProcessingBehaviour>();
		Obj<HopeManager>();
		BubblePools(Obj<MessageBubbleManager>());
		// Eight climbing points, a begging renderer for each of the five characters.
		EndingDirector director = Blanks(Obj<EndingDirector>(), 8);
		// The characters of each story and look, each with its animator.
		foreach (FieldInfo f in typeof(EndingDirector).GetFields().Where(f => f.FieldType == typeof(GameObject) && (f.Name.Contains("haracter") || f.Name.Contains("Tramp"))))
			f.SetValue(director, Obj<TheAnimator>(f.Name).gameObject);
		foreach (FieldInfo f in typeof(EndingDirector).GetFields().Where(f => f.FieldType == typeof(TheAnimator))) f.SetValue(director, Obj<TheAnimator>(f.Name));
		director.trampCharacters = Enumerable.Range(0, 5).Select(i => Obj<TheAnimator>("trampCharacter" + i).gameObject).ToArray();
	}
}
