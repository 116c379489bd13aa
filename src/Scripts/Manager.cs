/*
 * Runs the title and menu scene. The title canvas fades in, and the first click after an intro
 * delay opens the main menu. Button callbacks then start or continue a run, quit, show patch
 * notes, info, options, or the story and reality-level screen. Update runs a two-state machine: it
 * either handles input or waits for a requested scene to load and then starts the fade sprite's
 * "fade" coroutine. Most panels are shown by coroutines that lerp CanvasGroup alpha and switch
 * interactable and blocksRaycasts. Progress, save and reality-level data come from
 * ProgressionManager and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{	
	/// <summary>
	/// Set true when MoveOptionsIn starts and false only when MoveOptionsOut reaches its end.
	/// </summary>
	bool optionsShowing = false;
	public GameObject optionsObject;
	public AutoSpriteFade fadeSprite;
	/// <summary>
	/// Holds a time in Time.timeSinceLevelLoad seconds, with 0 meaning no fade is scheduled.
	/// handleInput uses it as a one-shot guard for the first click. In STATE_LOADING it marks when
	/// control returns to STATE_PLAYING.
	/// </summary>
	float fadeTime;
	bool isLoadingLevel = false;

	public CanvasGroup theCanvasGroup;
	public CanvasGroup theMenuGroup;
	public CanvasGroup thePatchGroup;
	public CanvasGroup theInfoGroup;
	public CanvasGroup theStoryGroup;

	public GameObject realityButtonDown;
	public GameObject realityButtonUp;
	public Text realityLevelDescText;
	public Text realityLevelNumberText;

	public GameObject nextLevelRewardsObject;

	/// <summary>
	/// STATE_LOADING waits for targetScene and its fade. STATE_PLAYING is the only state in which
	/// handleInput runs.
	/// </summary>
	enum managerStates { STATE_LOADING, STATE_PLAYING };
	managerStates currentState;
	/// <summary>
	/// The build index that STATE_LOADING waits for. It is reset to -1 once the post-load fade time
	/// has passed.
	/// </summary>
	int targetScene;

	public AudioClip buttonPress;
	public AudioClip sceneChangeSound;

	public Image titleText;
	public Text beginText;
	public Text loadingText;

	[Space]
	public Button startGameButton;
	public Button abandonGameButton;
	public Text startGameText;
	public Text abandonGameText;

	public Text playerLevelText;
	public Text playerXPText;
	public Image[] itemUnlockImages;

	public SettingsManager theSettingsManager;
	public CanvasGroup theSettingsCanvas;

	public bool deathsceneShowing;

	public GameObject optionsTooltip;
	public GameObject menuTooltip;

	public BoxCollider[] menuTooltips;
	public BoxCollider2D[] optionsTooltips;

	private bool firstClickDone = false;
	/// <summary>
	/// BeginGameNew needs two clicks. The first click only sets this to 1 and changes the abandon
	/// button's text into a confirmation.
	/// </summary>
	private int newGameClickCount = 0;

	public Sprite barBuildingSprite;
	public Sprite clinicBuildingSprite;
	public Sprite subwayBuildingSprite;

	// Initialisation
	void Start(){
		// Starts in STATE_PLAYING, so input is read straight away. fadeTime begins at 0, so the
		// first-click checks in handleInput are open.
		currentState = managerStates.STATE_PLAYING;
		fadeTime = 0;
		StartCoroutine("FadeInTitle");
		SetupMenuText();
		SetupProgressionUI();

		Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
	}
	
	/// <summary>
	/// In STATE_LOADING, the first frame on which the loaded scene equals targetScene sets fadeTime
	/// 0.1s ahead and restarts the fade sprite. For example, if the scene is detected at
	/// timeSinceLevelLoad 0.02, fadeTime becomes 0.12, and the first frame past 0.12 switches back
	/// to STATE_PLAYING.
	/// </summary>
	void Update () {
		switch(currentState) {
			case managerStates.STATE_LOADING:
			if(Application.loadedLevel == targetScene && fadeTime == 0) {
				fadeTime = 0.1f + Time.timeSinceLevelLoad;
				fadeSprite.StopAllCoroutines();
				fadeSprite.StartCoroutine("fade");
			}
			// The fadeTime != 0 test stops this branch from ending the loading state before the
			// scene check above has scheduled the fade.
			if(fadeTime < Time.timeSinceLevelLoad && fadeTime != 0) {
				currentState = managerStates.STATE_PLAYING;
				targetScene = -1;
			}
			break;
			case managerStates.STATE_PLAYING:
			handleInput();
			break;
		}
	}
	
	void handleInput () {
		if(!firstClickDone) {
			// In scene 0 a click counts only after 6.1s and only while fadeTime is 0. Setting
			// fadeTime to now + 1 makes it non-zero, so later clicks in this scene load skip this
			// branch.
			if(Application.loadedLevel == 0 && Input.GetMouseButtonDown(0) && fadeTime == 0 && Time.timeSinceLevelLoad > 6.1f) {
			if(MusicManager.theMusicManager)
				MusicManager.theMusicManager.Click();
			fadeTime = 1 + Time.timeSinceLevelLoad;
			if(fadeSprite)
				fadeSprite.StopAllCoroutines();
				StartCoroutine("OpenMenu");
			}
			// In scene 2 a click after 3s plays the fade sprite's fade and sets fadeTime 5s ahead.
			// The non-zero fadeTime then blocks further clicks here.
			if(Application.loadedLevel == 2 && Input.GetMouseButtonDown(0) && fadeTime == 0 && Time.timeSinceLevelLoad > 3f) {
				MusicManager.theMusicManager.Click();
				fadeTime = 5 + Time.timeSinceLevelLoad;
				fadeSprite.StopAllCoroutines();
				fadeSprite.StartCoroutine("fade");
			}
		}
		// Escape quits only while in STATE_PLAYING, because Update calls this method in no other
		// state.
		if(Input.GetKeyDown (KeyCode.Escape) ) {
			Application.Quit();
		}
	}

	/// <summary>
	/// After a 0.1s delay, clears the prompt text and eases the menu in. Each frame moves alpha a
	/// fraction t of the way to 1. Since t grows by 0.7 per second, the loop lasts about 1.4s. The
	/// menu accepts input once alpha passes 0.7, and again after the loop in case that threshold
	/// was never crossed.
	/// </summary>
	IEnumerator OpenMenu() {
		yield return new WaitForSeconds(0.1f);

		beginText.text = string.Empty;

		theMenuGroup.alpha = 0.05f;
		float t = 0f;
		while(t < 1f) {
			theMenuGroup.alpha = Mathf.Lerp(theMenuGroup.alpha, 1f, t);

			if(theMenuGroup.alpha > 0.7f) {
				theMenuGroup.interactable = true;
				theMenuGroup.blocksRaycasts = true;
			}

			yield return null;
			t += Time.deltaTime * 0.7f;
		}

		theMenuGroup.interactable = true;
		theMenuGroup.blocksRaycasts = true;
	}

	/// <summary>
	/// Stops every coroutine here and on the fade sprite, so no running fade can change the UI
	/// during the switch. It then records the target and enters STATE_LOADING with fadeTime at 0,
	/// so Update is waiting before the load is requested. Scene 1 goes through
	/// GameManager.EnterGameFromMenu when a GameManager exists; every other case loads the scene by
	/// index.
	/// </summary>
	void nextScene(int sceneTarget) {
		StopAllCoroutines();
		fadeSprite.StopAllCoroutines();
		targetScene = sceneTarget;
		currentState = managerStates.STATE_LOADING;
		fadeTime = 0;

		if(sceneTarget == 1 && GameManager.theGameManager != null)
			GameManager.theGameManager.EnterGameFromMenu();
		else
			SceneManager.LoadScene(sceneTarget);
	}

	/// <summary>
	/// Waits 3.5s, then lerps the title canvas from its current alpha toward 1 while t grows by
	/// only 0.04 per second. Because each step covers a t-sized share of the remaining distance,
	/// alpha nears 1 long before t reaches 0.95. The loop ends there, about 24s in, and alpha is
	/// then set exactly to 1.
	/// </summary>
	IEnumerator FadeInTitle() {
		yield return new WaitForSeconds(3.5f);

		float t = 0;
		while(t < 1f) {
			theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 1f, t);

			if(t > 0.95f)
				break;

			yield return null;
			t+= Time.deltaTime * 0.04f;
		}
		theCanvasGroup.alpha = 1;
	}

	/// <summary>
	/// Opens a fixed external profile page in the system browser.
	/// </summary>
	public void openTwitter() {
		Application.OpenURL("https://twitter.com/example_developer");
	}
	
	public void BeginGame () {
		MusicManager.theMusicManager.Click();
		// With no save, a call made while the menu is interactive goes to the story screen
		// instead. StoryFade sets theMenuGroup.interactable to false, so the same call made from
		// the story screen passes this check and starts the run.
		if(PlayerPrefs.GetInt("saveExists", 0) == 0 && theMenuGroup.interactable) {
			OpenStoryMenu();
			return;
		}

		// Start the game
		theCanvasGroup.alpha = 1f;

		// Turns the title screen into a loading screen: a large LOADING label, the title hidden,
		// and a random tip in place of the pulsing prompt with its fade component turned off.
		loadingText.fontSize = 70;
		loadingText.transform.position = new Vector3(0, 0, 0);
		loadingText.text = "LOADING";

		titleText.enabled = false;
		beginText.text = GetTip();
		beginText.GetComponent<AutoTextFade>().enabled = false;
		beginText.color = new Color(0.85f, 0.85f, 0.85f, 1f);
		beginText.fontSize = 16;

		// Running coroutines are stopped before the story and menu alphas are set to 0, so a fade
		// still in progress cannot raise them again.
		StopAllCoroutines();
		MusicManager.theMusicManager.StopMusic(true);
		theStoryGroup.alpha = 0f;
		theMenuGroup.alpha = 0f;

		fadeSprite.StopAllCoroutines();
		nextScene(1);
	}

	public void BeginGameNew () {
		MusicManager.theMusicManager.Click();
		// The first click only asks for confirmation; the second click performs the reset.
		if(newGameClickCount == 0) {
			newGameClickCount = 1;
			abandonGameText.text = "REALLY START A NEW RUN?";
			return;
		}

		// The days survived are read before PlayerPrefs.DeleteAll, from the live GameManager if
		// there is one or otherwise from the saved dayCount. Read afterwards, the saved value
		// would already be gone.
		if(GameManager.theGameManager) {
			ProgressionManager.instance.daysSurvivedPreviously = GameManager.theGameManager.dayCount;
		}else{
			ProgressionManager.instance.daysSurvivedPreviously = PlayerPrefs.GetInt("dayCount", 0);
		}

		// Start a new game
		PlayerPrefs.DeleteAll();
		// Progression data is written back right after the wipe, so it is saved again along with
		// the daysSurvivedPreviously just set.
		ProgressionManager.instance.SaveData();
		InventoryManager.instance.Reset();

		if(GameManager.theGameManager) {
			GameManager.theGameManager.Reset();
		}

		ProgressionManager.instance.isFemaleVisual = false;
		ProgressionManager.instance.currentGender = GENDERS.MALE;
		ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.POVERTY;

		// Random.Range with ints excludes its upper bound, giving 0 to 9998, which is then scaled
		// by a value in [0,1] and truncated. For example, 5000 * 0.37 gives a seed of 1850. The
		// seed reseeds Unity's RNG for the new run.
		GameManager.theRandomSeed = (int)(UnityEngine.Random.Range(0,9999) * UnityEngine.Random.value);
		UnityEngine.Random.InitState(GameManager.theRandomSeed);
		
		// saveExists was just deleted, so BeginGame sends the player to the story screen whenever
		// the menu is interactive.
		BeginGame();
	}
	
	public void Quit () {
		// Quitting is ignored during the first 5s of the scene and while the title canvas is below
		// 0.9 alpha.
		if(Time.timeSinceLevelLoad < 5f || theCanvasGroup.alpha < 0.9f)
		return;
		
		MusicManager.theMusicManager.Click();
		Application.Quit();
	}
	
	public void OpenPatchNotes() {
		MusicManager.theMusicManager.Click();
		StopCoroutine(FadePatch(true));
		StartCoroutine(FadePatch(true));
	}
	
	public void ClosePatchNotes() {
		MusicManager.theMusicManager.Click();
		StopCoroutine(FadePatch(true));
		StopCoroutine(FadePatch(false));
		StartCoroutine(FadePatch(false));
	}
	
	/// <summary>
	/// interactable and blocksRaycasts are set before the fade, so the panel takes or releases
	/// input at once. Alpha then eases from its current value toward the target, with t rising by 2
	/// per second, so the fade lasts about 0.5s.
	/// </summary>
	IEnumerator FadePatch(bool fadeIn = true) {
		float targetAlpha = 1f;

		thePatchGroup.interactable = fadeIn;
		thePatchGroup.blocksRaycasts = fadeIn;

		if(!fadeIn)
			targetAlpha = 0f;

		float t = 0;
		while(t < 1f) {
			thePatchGroup.alpha = Mathf.Lerp(thePatchGroup.alpha, targetAlpha, t);
			
			yield return null;
			t+= Time.deltaTime * 2f;
		}
	}
	
	/// <summary>
	/// With no save, the start button moves into the abandon button's place and the abandon button
	/// is hidden. The label reads BEGIN AGAIN if any level or XP progress exists, otherwise BEGIN.
	/// </summary>
	void SetupMenuText() {
		int saveExists = PlayerPrefs.GetInt("saveExists", 0);
		if(saveExists == 0) {
				startGameButton.transform.position = abandonGameButton.transform.position;
				startGameText.text = "BEGIN";
				if(ProgressionManager.instance.currentLevel > 1 || ProgressionManager.instance.currentXP > 0)
					startGameText.text = "BEGIN AGAIN";

				abandonGameButton.gameObject.SetActive(false);
		}
	}

	public void OpenInfoNotes() {
		MusicManager.theMusicManager.Click();
		Tooltip.theTooltip.Hide();
		StopCoroutine(FadeInfo(true));
		StartCoroutine(FadeInfo(true));
	}
	
	public void CloseInfoNotes() {
		MusicManager.theMusicManager.Click();
		Tooltip.theTooltip.Hide();
		StopCoroutine(FadeInfo(true));
		StopCoroutine(FadeInfo(false));
		StartCoroutine(FadeInfo(false));
	}
	
	/// <summary>
	/// Works the same way as FadePatch, but on the info panel: input is switched at once, then a
	/// fade of about 0.5s.
	/// </summary>
	IEnumerator FadeInfo(bool fadeIn = true) {
		float targetAlpha = 1f;

		theInfoGroup.interactable = fadeIn;
		theInfoGroup.blocksRaycasts = fadeIn;

		if(!fadeIn)
			targetAlpha = 0f;

		float t = 0;
		while(t < 1f) {
			theInfoGroup.alpha = Mathf.Lerp(theInfoGroup.alpha, targetAlpha, t);
			
			yield return null;
			t+= Time.deltaTime * 2f;
		}
	}

	public void BackButton() {
		MusicManager.theMusicManager.Click();
		Tooltip.theTooltip.Hide();
		CloseStoryMenu();
	}

	public void RealityDownButton() {
		MusicManager.theMusicManager.Click();
		// There is no lower bound here. UpdateRealityUI hides the down button at 0, so the UI
		// cannot take the level below 0.
		ProgressionManager.instance.currentRealityLevel--;
		UpdateRealityUI();
	}

	public void RealityUpButton() {
		MusicManager.theMusicManager.Click();
		// UpdateRealityUI clamps an overshoot back to the class maximum and hides the up button at
		// the limit.
		ProgressionManager.instance.currentRealityLevel++;
		UpdateRealityUI();
	}

	/// <summary>
	/// Uses the poverty maximum unless the current class has its own case. A level at or above the
	/// maximum is written back as the maximum. The up button shows only below both the maximum and
	/// 10. With a maximum of 3 and a level of 3, for example, up is hidden, down is shown, and the
	/// label reads REALITY LEVEL 3. A class maximum of 0 hides the number label.
	/// </summary>
	public void UpdateRealityUI() {
		int pointsChosen = ProgressionManager.instance.currentRealityLevel;
		int maxRealityPoints = ProgressionManager.instance.POVERTY_MAX_REALITY_LEVEL;

		switch(ProgressionManager.instance.currentCharacterClass) {
			case GameManager.CHARACTER_CLASS.ABANDONED:
				maxRealityPoints = ProgressionManager.instance.ABANDONED_MAX_REALITY_LEVEL;
				break;
			case GameManager.CHARACTER_CLASS.ADDICT:
				maxRealityPoints = ProgressionManager.instance.ADDICT_MAX_REALITY_LEVEL;
				break;
			case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
				maxRealityPoints = ProgressionManager.instance.MENTAL_MAX_REALITY_LEVEL;
				break;
			case GameManager.CHARACTER_CLASS.VETERAN:
				maxRealityPoints = ProgressionManager.instance.VETERAN_MAX_REALITY_LEVEL;
				break;
		}

		if(pointsChosen >= maxRealityPoints) {
			ProgressionManager.instance.currentRealityLevel = maxRealityPoints;
			pointsChosen = maxRealityPoints;
		}
		
		if(pointsChosen == 0)
			realityButtonDown.SetActive(false);
		else
			realityButtonDown.SetActive(true);

		if(pointsChosen < maxRealityPoints && pointsChosen < 10)
			realityButtonUp.SetActive(true);
		else
			realityButtonUp.SetActive(false);

		realityLevelNumberText.text = "REALITY LEVEL " + pointsChosen;
		realityLevelDescText.text = ProgressionManager.instance.GetRealityLevelText();

		if(maxRealityPoints == 0)
			realityLevelNumberText.gameObject.SetActive(false);
		else
			realityLevelNumberText.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// At the maximum player level, the next-level rewards preview is hidden. OpenMenu is stopped
	/// so its fade-in cannot fight the fade-out of the menu. The reality controls are refreshed for
	/// the current class.
	/// </summary>
	void OpenStoryMenu() {
		MusicManager.theMusicManager.Click();
		Tooltip.theTooltip.Hide();
		if(ProgressionManager.instance.currentLevel >= ProgressionManager.MAX_LEVEL)
			nextLevelRewardsObject.SetActive(false);

		StopCoroutine("OpenMenu");
		StopCoroutine("StoryFadeOut");
		StopCoroutine("StoryFade");
		StartCoroutine("StoryFade");

		UpdateRealityUI();
	}
	
	void CloseStoryMenu() {
		MusicManager.theMusicManager.Click();
		Tooltip.theTooltip.Hide();
		StopCoroutine("StoryFade");
		StopCoroutine("StoryFadeOut");
		StartCoroutine("StoryFadeOut");
	}
	
	/// <summary>
	/// Stops FadeInTitle so it cannot raise the title canvas again. It removes input from the menu
	/// and title before fading them out. At 2.75 per second t passes 0.95 after about 0.35s, and
	/// both alphas are then snapped to 0. The story panel then fades in over about 0.55s. Only
	/// after that is it given input, and all final alphas are set explicitly.
	/// </summary>
	IEnumerator StoryFade() {
		StopCoroutine("FadeInTitle");
		theMenuGroup.blocksRaycasts = false;
		theCanvasGroup.blocksRaycasts = false;
		theMenuGroup.interactable = false;
		theCanvasGroup.interactable = false;
		float t = 0f;
		while(t < 1f) {
			theMenuGroup.alpha = Mathf.Lerp(theMenuGroup.alpha, 0f, t);
			theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 0f, t);
			
			if(t > 0.95f) {
				theMenuGroup.alpha = 0f;
				theCanvasGroup.alpha = 0f;
				break;
			}

			yield return null;
			t+= Time.deltaTime * 2.75f;
		}
		
		t = 0f;
		while(t < 1f) {
			theStoryGroup.alpha = Mathf.Lerp(theStoryGroup.alpha, 1f, t);
			
			if(t > 0.95f) {
				theStoryGroup.alpha = 1f;
				break;
			}
			
			yield return null;
			t+= Time.deltaTime * 1.75f;
		}

		theStoryGroup.blocksRaycasts = true;
		theStoryGroup.interactable = true;
		theStoryGroup.alpha = 1f;
		theMenuGroup.alpha = 0f;
		theCanvasGroup.alpha = 0f;
	}

	/// <summary>
	/// Reverses StoryFade. The story panel loses input first and fades over about 0.4s, then the
	/// menu and title fade in over about 0.65s. Interaction on them is restored only after both
	/// loops finish.
	/// </summary>
	IEnumerator StoryFadeOut() {
		theStoryGroup.blocksRaycasts = false;
		theStoryGroup.interactable = false;
		float t = 0f;
		while(t < 1f) {
			theStoryGroup.alpha = Mathf.Lerp(theStoryGroup.alpha, 0f, t);
			
			if(t > 0.95f)
				break;

			yield return null;
			t+= Time.deltaTime * 2.5f;
		}
		
		t = 0f;
		while(t < 1f) {
			theMenuGroup.alpha = Mathf.Lerp(theMenuGroup.alpha, 1f, t);
			theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 1f, t);
			
			if(t > 0.95f)
				break;

			yield return null;
			t+= Time.deltaTime * 1.5f;
		}

		theMenuGroup.blocksRaycasts = true;
		theCanvasGroup.blocksRaycasts = true;
		theMenuGroup.interactable = true;
		theCanvasGroup.interactable = true;
	}
	
	/// <summary>
	/// Random.Range with ints excludes 38, so r is 0 to 37. Any r without its own case, such as 37,
	/// uses the default text, so the initial value of s is always replaced.
	/// </summary>
	string GetTip() {
		string s = "You should always try to find shelter, especially in winter.";

		int r = Random.Range(0, 38);
		switch(r) {
			case 0:
				s = "People are more generous if you have good hygiene.";
				break;
			case 1:
				s = "Spend time in bars or libraries and wait for rain to stop.";
				break;
			case 2:
				s = "You'll get a bonus at the start of your next run from the man in the starting area if you make it past winter...";
				break;
			case 3:
				s = "Bars are a good way to boost happiness, but don't get an addiction...";
				break;
			case 4:
				s = "Night events are influenced by your actions and many things can happen. You might even make some friends...";
				break;
			case 5:
				s = "Studying in libraries will make job applications more successful.";
				break;
			case 6:
				s = "Job applications are more successful if you have good hygiene.";
				break;
			case 7:
				s = "Perks can be gained by repeating certain actions. Almost everything has a perk tied to it.";
				break;
			case 8:
				s = "You can get sick if you eat bad food or are exposed to bad weather in the night.";
				break;
			case 9:
				s = "Some shop items give new ways of getting cash...";
				break;
			case 10:
				s = "Walking will make your hunger decrease slightly faster.";
				break;
			case 11:
				s = "Staying out in the rain will drain happiness & walk speed, but your hygiene won't go down.";
				break;
			case 12:
				s = "Starvation and not staying warm in winter will drain happiness rapidly!";
				break;
			case 13:
				s = "Hygiene, happiness, study level, certain items & perks will help you get a job.";
				break;
			case 14:
				s = "Always remember to stay in areas with a nearby shelter as it gets dark...";
				break;
			case 15:
				s = "Staying out in the streets at night can be risky, but there's also unique night events...";
				break;
			case 16:
				s = "Night events are random, but change depending on your situation, past choices and stats...";
				break;
			case 17:
				s = "Winter arrives every 3 days and then lasts for 2 days. Be prepared.";
				break;
			case 18:
				s = "Remember, it's all over if your happiness gets to 0.";
				break;
			case 19:
				s = "Shops and Job buildings have new items everyday.";
				break;
			case 21:
				s = "Be careful begging while police are around, they might force you to move elsewhere.";
				break;
			case 22:
				s = "Stealing from shops is very risky.";
				break;
			case 23:
				s = "If you're arrested, you spend a night in jail and gain full hunger and hygiene.\nBut you lose an item and a lot of happiness.";
				break;
			case 24:
				s = "All the streets are named after the backers of our Kickstarter";
				break;
			case 25:
				s = "Check out the real estate building to rent a home.";
				break;
			case 26:
				s = "Every city is different, if you don't like where you are, you can keep walking to generate a new one.";
				break;
			case 27:
				s = "You'll study better if you're happy.";
				break;
			case 28:
				s = "The other homeless will remember your actions. Will they be friends, or enemies?";
				break;
			case 29:
				s = "More features and possibilities in the park are unlocked as your street reputation increases...";
				break;
			case 30:
				s = "As the days go by, city events will bring new challenges to your run.";
				break;
			case 31:
				s = "Staying in shelters can give a variety of bonuses, but it's not always safe...";
				break;
			case 32:
				s = "You can sober up faster if you sleep it off on a bench.";
				break;
			case 33:
				s = "People are slightly more generous in bad weather";
				break;
			case 34:
				s = "The more items and cash you carry, the more likely it is you'll be mugged in the night...";
				break;
			case 35:
				s = "The guy in the starting area will help you if you made it past winter last time...";
				break;
			case 36:
				s = "There are different options in the park, depending on what time of day you go there...";
				break;
			default:
				s = "You'll study better if you're happy.";
				break;
		}
		return s;
	}
	
	/// <summary>
	/// Switches the tooltip hit areas from the menu's 3D colliders to the options panel's 2D
	/// colliders and swaps the visible tooltip objects. It stops both options coroutines before
	/// starting MoveOptionsIn, so an unfinished fade-out cannot run alongside the fade-in.
	/// </summary>
	public void OptionsButton() {
		MusicManager.theMusicManager.Click();

		foreach(BoxCollider thisCollider in menuTooltips) {
			thisCollider.enabled = false;
		}

		foreach(BoxCollider2D thisCollider in optionsTooltips) {
			thisCollider.enabled = true;
		}

		optionsTooltip.SetActive(true);
		menuTooltip.SetActive(false);
		
		StopCoroutine("MoveOptionsIn");
		StopCoroutine("MoveOptionsOut");
		StartCoroutine("MoveOptionsIn"); 
	}
	
	public void CloseOptions() {
		MusicManager.theMusicManager.Click();

		foreach(BoxCollider thisCollider in menuTooltips) {
			thisCollider.enabled = true;
		}
		
		foreach(BoxCollider2D thisCollider in optionsTooltips) {
			thisCollider.enabled = false;
		}

		optionsTooltip.SetActive(false);
		menuTooltip.SetActive(true);
		
		// Settings are saved when the panel closes, before the fade-out begins.
		theSettingsManager.SaveData();
		StopCoroutine("MoveOptionsIn");
		StopCoroutine("MoveOptionsOut");
		StartCoroutine("MoveOptionsOut"); 
	}
	
	/// <summary>
	/// Mathf.Lerp clamps its t, so with t * 3 the panel is fully opaque once t reaches 1/3, about
	/// 0.37s at 0.9 per second. The loop still runs until t reaches 1, about 1.1s.
	/// </summary>
	IEnumerator MoveOptionsIn() {
		optionsShowing = true;
		Vector3 optionsPosition = new Vector3(0, 0, 0);
		theSettingsCanvas.blocksRaycasts = true;
		theSettingsCanvas.interactable = true;
		
		float t = 0;
		while(t < 1f) {
			theSettingsCanvas.alpha = Mathf.Lerp(0, 1, t * 3);
			
			yield return null;
			t+= Time.deltaTime * 0.9f;
		}
	}
	
	/// <summary>
	/// The panel is fully transparent once t * 3 reaches 1, about 0.28s at 1.2 per second.
	/// optionsShowing only turns false when the loop ends, about 0.83s after it starts.
	/// </summary>
	IEnumerator MoveOptionsOut() {
		Vector3 optionsPosition = new Vector3(0, 600, 0);
		theSettingsCanvas.blocksRaycasts = false;
		theSettingsCanvas.interactable = false;
		
		float t = 0;
		while(t < 1f) {
			theSettingsCanvas.alpha = Mathf.Lerp(1, 0, t * 3);
			
			yield return null;
			t+= Time.deltaTime * 1.2f;
		}
		optionsShowing = false;
	}


	/// <summary>
	/// Below the maximum level it shows current/required XP; at the maximum it shows "Lv Max" with
	/// an empty XP line and fills no unlock slots.
	/// </summary>
	void SetupProgressionUI() {
		playerLevelText.text = "Lv " + ProgressionManager.instance.currentLevel;
		if(ProgressionManager.instance.currentLevel < ProgressionManager.MAX_LEVEL)
			playerXPText.text = ProgressionManager.instance.currentXP + "/" + ProgressionManager.instance.GetRequiredXPForCurrentLevel() + " XP";
		else {
			playerLevelText.text = "Lv Max";
			playerXPText.text = "";
		}

		// Every slot is hidden first, so only slots filled below stay visible.
		foreach(Image thisImage in itemUnlockImages) {
			thisImage.gameObject.SetActive(false);
		}

		int i = 0;
		if(ProgressionManager.instance.currentLevel < ProgressionManager.MAX_LEVEL) {
			// playerDataList is indexed by currentLevel - 1, so level 1 reads entry 0, and
			// currentLevel must be at least 1. Items fill slots from 0 upward. Buildings continue
			// from the same i, so itemUnlockImages needs at least as many slots as there are items
			// plus buildings.
			foreach(ITEM_TYPES thisItem in ProgressionManager.instance.playerDataList[ProgressionManager.instance.currentLevel - 1].unlockedItems) {
				itemUnlockImages[i].sprite = InventoryManager.instance.GetSpriteForItem(thisItem);
				itemUnlockImages[i].gameObject.SetActive(true);
				i++;
			}
			
			foreach(Building.buildingTypes thisBuilding in ProgressionManager.instance.playerDataList[ProgressionManager.instance.currentLevel - 1].unlockedBuildings) {
				switch(thisBuilding) {
					case Building.buildingTypes.BAR:
						itemUnlockImages[i].sprite = barBuildingSprite;
						break;
					case Building.buildingTypes.CLINIC:
						itemUnlockImages[i].sprite = clinicBuildingSprite;
						break;
					case Building.buildingTypes.SUBWAY:
						itemUnlockImages[i].sprite = subwayBuildingSprite;
						break;
				}
				itemUnlockImages[i].gameObject.SetActive(true);
				i++;
			}
		}
	}
}
