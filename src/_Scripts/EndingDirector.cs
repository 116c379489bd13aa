/*
 * Plays the game's ending cutscene as one chain of coroutines. Start picks the character variant
 * from ProgressionManager, may unlock a new reality level, sets testModeOn from the
 * completed-character count, and launches DoSequence. DoSequence runs one of two branches,
 * awaiting each step before the next. The short branch covers the opening, the walk past the
 * beggar and a fall to black. The full branch adds the begging street, the city crumbling, the
 * fall into the ocean, swimming, climbing, ending texts and credits. Both end by starting
 * BringInProgression on theHopeManager. The steps share fields such as playerCharacter,
 * playerAnim, mainAnimation and the renderers, which earlier steps swap, so later steps act on
 * whatever was left there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-level component; Start publishes it through the static instance field before the sequence
/// begins.
/// </summary>
public class EndingDirector : MonoBehaviour 
{
	/// <summary>
	/// Stage labels, listed roughly in the order the full ending's steps run.
	/// </summary>
	public enum STATES
	{
		OPENING,
		WALKING,
		WALKING_BEGGED,
		WALKING_BEGGAR,
		CITY_CRUMBLE,
		FALLING,
		DROWNING,
		SWIMMING,
		CLIMBING,
		ENDING,
		CREDITS
	}
	/// <summary>
	/// World X targets for the walk: Walking lerps X1 to X2, both begging steps lerp X2 to X3,
	/// SwitchToOtherTramp tweens the second tramp to X3, and WalkingBeggar lerps from wherever the
	/// character stands to X4.
	/// </summary>
	[HeaderAttribute("Walking scene config")]
	public int walkingPositionX1;
	public int walkingPositionX2;
	public int walkingPositionX3;
	public int walkingPositionX4;
	public int mountainBaseXPosition, mountainPeakXPosition;
	public GameObject[] otherStreets;
	/// <summary>
	/// Animator whose states ("Walking", "WaterHit", "swimmingToCrawling" and others) are played by
	/// name; SwitchToOtherTramp replaces it with properMainAnim, so every step after that drives
	/// the second tramp.
	/// </summary>
	public Animator mainAnimation;
	public GameObject iceLine;
	public Bird[] birdObjects;
	public GameObject fallingParticles;
	public GameObject swimmingObject;
	public GameObject icePedestrianObject;
	public EndingCam theEndingCam;
	public Rigidbody2D waterBallRigidbody;
	/// <summary>
	/// SetupTramp overwrites this with the first Light found under the chosen character, so the
	/// Inspector value does not survive Start.
	/// </summary>
	public Light lightningLight;
	public GameObject underIceStreetObject;
	public GameObject properTrampObject;
	public Animator properMainAnim;
	public SpriteRenderer mountainMaskRenderer;
	public SpriteRenderer streetArtForeground;
	public SpriteRenderer streetArtForeground2;
	/// <summary>
	/// Needs at least three entries; DoSequence hides indices 0 to 2 in the short branch and Ending
	/// fades them in the full one.
	/// </summary>
	public Text[] endingTexts;
	public Rigidbody2D waterBall2Rigidbody;
  public GameObject finalStandingObject;
  /// <summary>
  /// Selects the full ending when true; Start overwrites it whenever ProgressionManager exists, so
  /// the Inspector value only matters without one.
  /// </summary>
  public bool testModeOn;
  public GameObject whiteBackgroundFlashObject;
	public GameObject whiteForegroundFlashObject;
	public STATES currentState;
	public Rigidbody2D explodeRigidbody;
	public GameObject swimmingParticles;
	public Explodable[] backgroundExploders;
	/// <summary>
	/// Each piece gets one random push and spin from ApplyRandomForce when the city crumbles.
	/// </summary>
	public Rigidbody2D[] rigidbodyPieces;
	/// <summary>
	/// Receives the final hand-off: both branches end by starting its BringInProgression coroutine.
	/// </summary>
	public HopeManager theHopeManager;
	/// <summary>
	/// Carries the short ending's closing message; Start may append the reality-level notice to
	/// whatever text it already holds.
	/// </summary>
	public Text centreText;
	public UnityEngine.PostProcessing.PostProcessingBehaviour thePP;
	
	[Space][HeaderAttribute("Falling scene config")]
	public float CamZoomAmount = 300f;
  /// <summary>
  /// The character every movement step acts on; SetupTramp may replace it with a class or female
  /// variant, and SwitchToOtherTramp later replaces it with properTrampObject.
  /// </summary>
  public GameObject playerCharacter;
  public GameObject PovertyCharacterF;
  public GameObject veteranCharacter;
  public GameObject veteranCharacterF;
  public GameObject mentalCharacter;
  public GameObject mentalCharacterF;
  public GameObject addictCharacter;
  public GameObject addictCharacterF;
  public GameObject abandonedCharacter;
  public GameObject abandonedCharacterF;
  /// <summary>
  /// Index 0 begs in WalkingBegged, index 1 in WalkingBeggar, and indices 2 and up in
  /// DoMultipleBegs; beggingRenderers is indexed with the same numbers, so it must be at least as
  /// long.
  /// </summary>
  public GameObject[] trampCharacters;
	public GameObject artsyCharacter;
	public Explodable theExploadableCity;
	public MessageBubble messageBubbleWhite, messageBubbleBlack;
	/// <summary>
	/// Climbing reads indices 0 to 7, so eight points are required, ordered from the water's edge
	/// to the peak.
	/// </summary>
	public Transform[] climbingPoints;
	/// <summary>
	/// theCanvasGroup is the full-screen overlay that Opening fades out and FadeBlack fades in and
	/// out; textCanvasGroup holds the centre, ending and credits texts.
	/// </summary>
	public CanvasGroup theCanvasGroup, whiteFadeCanvasGroup, blackFadeCanvasGroup, textCanvasGroup;
	public AudioClip doorSlamClip;
  public SpriteRenderer mainRenderer, firstTrampRenderer, secondTrampRenderer;
  public SpriteRenderer[] beggingRenderers;
  public MeshRenderer trampRenderer, normalSkinRenderer;
  /// <summary>
  /// These start as the default male set; SetupTramp copies one of the class-specific sets below
  /// into them, so the ending's steps only ever touch these fields.
  /// </summary>
  public TheAnimator playerAnim, normalSkinAnim;
  public MeshRenderer trampRendererF, normalSkinRendererF;
  public TheAnimator playerAnimF, normalSkinAnimF;
  public MeshRenderer veteranTrampRenderer, veteranNormalSkinRenderer;
  public TheAnimator veteranPlayerAnim, veteranNormalSkinAnim;
  public MeshRenderer veteranTrampRendererF, veteranNormalSkinRendererF;
  public TheAnimator veteranPlayerAnimF, veteranNormalSkinAnimF;
  public MeshRenderer mentalTrampRenderer, mentalNormalSkinRenderer;
  public TheAnimator mentalPlayerAnim, mentalNormalSkinAnim;
  public MeshRenderer mentalTrampRendererF, mentalNormalSkinRendererF;
  public TheAnimator mentalPlayerAnimF, mentalNormalSkinAnimF;
  public MeshRenderer addictTrampRenderer, addictNormalSkinRenderer;
  public TheAnimator addictPlayerAnim, addictNormalSkinAnim;
  public MeshRenderer addictTrampRendererF, addictNormalSkinRendererF;
  public TheAnimator addictPlayerAnimF, addictNormalSkinAnimF;
  public MeshRenderer abandonedTrampRenderer, abandonedNormalSkinRenderer;
  public TheAnimator abandonedPlayerAnim, abandonedNormalSkinAnim;
  public MeshRenderer abandonedTrampRendererF, abandonedNormalSkinRendererF;
  public TheAnimator abandonedPlayerAnimF, abandonedNormalSkinAnimF;
  public ParticleSystem rain1, rain2;
	/// <summary>
	/// Set in Start; it is not cleared anywhere in this class.
	/// </summary>
	public static EndingDirector instance;
	public GameObject fallingScene;
	public GameObject underIceScene;
    public GameObject[] icePedestrians;
	public Animator[] iceAnimators;
    public GameObject[] swimPedestrians;
	public Animator[] swimAnimators;
	public Text creditsText1, creditsText2, creditsText3, creditsText4, creditsText5, creditsText6;
	public Image creditsChangeLogo;
	public AudioClip trueEndingMusic;
	public AudioClip nonTrueEndingMusic;
    AudioSource theAudio;
	public Text openingText;
	/// <summary>
	/// Baseline camera Z that every later camera target is offset from; Start reads it after
	/// Opening has already forced Z to -550.
	/// </summary>
	float cameraZPosition;
	/// <summary>
	/// Lets a new black fade stop the one before it; only fades started through this field are
	/// tracked, so the second FadeBlack calls in the falling steps run untracked.
	/// </summary>
	Coroutine currentBlackFadeCoroutine;
	Coroutine currentWhiteFadeCoroutine;
	/// <summary>
	/// The scene object SwitchScene last enabled; it is disabled on the next switch.
	/// </summary>
	GameObject currentScene;
  GameObject theCamera;
  /// <summary>
  /// The Animator that mainAnimation held before SwitchToOtherTramp; DoFlashCharacter plays
  /// "Walking" on it, so it must be assigned before that flash reaches its fourth wait.
  /// </summary>
  Animator otherTrampAnim;
  public AudioClip thunderClip;
  public Light lightning;

	/// <summary>
	/// Runs once before the sequence: it resolves progression, chooses the character, starts
	/// DoSequence and sets the bloom baseline.
	/// </summary>
	void Start () 
	{
    theAudio = GetComponent<AudioSource>();

    if (ProgressionManager.instance)
    {
      // Stays 0 for any class not listed, so only reality level 0 could then match below.
      int maxRealityLevel = 0;
      switch (ProgressionManager.instance.currentCharacterClass)
      {
        case (GameManager.CHARACTER_CLASS.POVERTY):
          maxRealityLevel = ProgressionManager.instance.POVERTY_MAX_REALITY_LEVEL;
          break;
        case (GameManager.CHARACTER_CLASS.MENTAL_ILLNESS):
          maxRealityLevel = ProgressionManager.instance.MENTAL_MAX_REALITY_LEVEL;
          break;
        case (GameManager.CHARACTER_CLASS.VETERAN):
          maxRealityLevel = ProgressionManager.instance.VETERAN_MAX_REALITY_LEVEL;
          break;
        case (GameManager.CHARACTER_CLASS.ADDICT):
          maxRealityLevel = ProgressionManager.instance.ADDICT_MAX_REALITY_LEVEL;
          break;
        case (GameManager.CHARACTER_CLASS.ABANDONED):
          maxRealityLevel = ProgressionManager.instance.ABANDONED_MAX_REALITY_LEVEL;
          break;
        default:
          break;
      }
      
      // Bringn in new reality level
      if (ProgressionManager.instance.currentRealityLevel < 10 && ProgressionManager.instance.currentRealityLevel == maxRealityLevel)
      {
        centreText.text = centreText.text + "\n\n\nA new reality level has been unlocked...";
        ProgressionManager.instance.RealityLevelIncrease();
      }

      if (ProgressionManager.instance)
      {
        // More than two completed characters plays the full ending; two or fewer plays the short
        // one.
        if (ProgressionManager.instance.GetCompletedCharactersCount() > 2) {
          testModeOn = true;
        } else {
          testModeOn = false;
        }
      }
    }
    
    if (MusicManager.theMusicManager)
    {
      // Stops the shared music so only this component's AudioSource plays during the ending.
      MusicManager.theMusicManager.StopMusic(true);
    }
		
		theEndingCam.shouldFollow = true;
		SunbeamManager.theSunbeamManager.enabled = true;
		instance = this;
    // Reads the animator of the default character; SetupTramp may then replace both
    // playerCharacter and playerAnim.
    playerAnim = playerCharacter.GetComponent<TheAnimator>();

    System.GC.Collect();
    SetupTramp();

    // Assigned after SetupTramp so the ending camera tracks the chosen variant, not the default
    // one.
    theEndingCam.trampObject = playerCharacter;

    theCamera = Camera.main.gameObject;
		// StartCoroutine runs DoSequence, and through it Opening, up to the first yield right
		// here, and Opening moves the camera to Z -550 before yielding. So cameraZPosition, read
		// on the next line, becomes -550 and not the scene's starting Z.
		StartCoroutine(DoSequence());
		cameraZPosition = Camera.main.transform.position.z;
    // The bloom settings are copied out, edited and assigned back as a whole; this 0.23/0.09/1
    // baseline is what DoBloomIntensify raises later.
    UnityEngine.PostProcessing.BloomModel.Settings bloomSettings = thePP.profile.bloom.settings;
    bloomSettings.bloom.intensity = 0.23f;
    bloomSettings.bloom.threshold = 0.09f;
    bloomSettings.bloom.radius = 1f;
    thePP.profile.bloom.settings = bloomSettings;

    if (ProgressionManager.instance)
    {
        ProgressionManager.instance.mentalUnlocked = true;
    }
  }

    /// <summary>
    /// Swaps in the character set that matches the saved class and visual gender, then activates
    /// whichever character ended up selected.
    /// </summary>
    void SetupTramp() 
    {
        if (ProgressionManager.instance)
        {
            if (ProgressionManager.instance.isFemaleVisual)
            {
                // In the female branch the default character is always hidden first; with an
                // unlisted class playerCharacter stays the same object, and the SetActive(true) at
                // the end shows it again.
                playerCharacter.SetActive(false);

                switch (ProgressionManager.instance.currentCharacterClass)
                {
                    case (GameManager.CHARACTER_CLASS.POVERTY):
                        playerCharacter = PovertyCharacterF;
                        playerAnim = playerAnimF;
                        trampRenderer = trampRendererF;
                        normalSkinAnim = normalSkinAnimF;
                        normalSkinRenderer = normalSkinRendererF;
                        break;
                    case (GameManager.CHARACTER_CLASS.VETERAN):
                        playerCharacter = veteranCharacterF;
                        playerAnim = veteranPlayerAnimF;
                        trampRenderer = veteranTrampRendererF;
                        normalSkinAnim = veteranNormalSkinAnimF;
                        normalSkinRenderer = veteranNormalSkinRendererF;
                        break;
                    case (GameManager.CHARACTER_CLASS.MENTAL_ILLNESS):
                        playerCharacter = mentalCharacterF;
                        playerAnim = mentalPlayerAnimF;
                        trampRenderer = mentalTrampRendererF;
                        normalSkinAnim = mentalNormalSkinAnimF;
                        normalSkinRenderer = mentalNormalSkinRendererF;
                        break;
                    case (GameManager.CHARACTER_CLASS.ADDICT):
                        playerCharacter = addictCharacterF;
                        playerAnim = addictPlayerAnimF;
                        trampRenderer = addictTrampRendererF;
                        normalSkinAnim = addictNormalSkinAnimF;
                        normalSkinRenderer = addictNormalSkinRendererF;
                        break;
                    case (GameManager.CHARACTER_CLASS.ABANDONED):
                        playerCharacter = abandonedCharacterF;
                        playerAnim = abandonedPlayerAnimF;
                        trampRenderer = abandonedTrampRendererF;
                        normalSkinAnim = abandonedNormalSkinAnimF;
                        normalSkinRenderer = abandonedNormalSkinRendererF;
                        break;
                    default:
                        break;
                }
            } 
            else 
            {
                // The male poverty class and any unlisted class keep the Inspector defaults, so
                // only the four listed classes hide and replace the default character.
                switch (ProgressionManager.instance.currentCharacterClass)
                {
                    case (GameManager.CHARACTER_CLASS.VETERAN):
                        playerCharacter.SetActive(false);
                        playerCharacter = veteranCharacter;
                        playerAnim = veteranPlayerAnim;
                        trampRenderer = veteranTrampRenderer;
                        normalSkinAnim = veteranNormalSkinAnim;
                        normalSkinRenderer = veteranNormalSkinRenderer;
                        break;
                    case (GameManager.CHARACTER_CLASS.MENTAL_ILLNESS):
                        playerCharacter.SetActive(false);
                        playerCharacter = mentalCharacter;
                        playerAnim = mentalPlayerAnim;
                        trampRenderer = mentalTrampRenderer;
                        normalSkinAnim = mentalNormalSkinAnim;
                        normalSkinRenderer = mentalNormalSkinRenderer;
                        break;
                    case (GameManager.CHARACTER_CLASS.ADDICT):
                        playerCharacter.SetActive(false);
                        playerCharacter = addictCharacter;
                        playerAnim = addictPlayerAnim;
                        trampRenderer = addictTrampRenderer;
                        normalSkinAnim = addictNormalSkinAnim;
                        normalSkinRenderer = addictNormalSkinRenderer;
                        break;
                    case (GameManager.CHARACTER_CLASS.ABANDONED):
                        playerCharacter.SetActive(false);
                        playerCharacter = abandonedCharacter;
                        playerAnim = abandonedPlayerAnim;
                        trampRenderer = abandonedTrampRenderer;
                        normalSkinAnim = abandonedNormalSkinAnim;
                        normalSkinRenderer = abandonedNormalSkinRenderer;
                        break;
                    default:
                        break;
                }
            }
        }

        // Reads the light under whichever character was selected; the lightning flickers in
        // WalkingBeggar and DoFlashCharacter use it.
        lightningLight = playerCharacter.GetComponentInChildren<Light>();
        playerCharacter.SetActive(true);
    }

  /// <summary>
  /// Picks the branch from testModeOn and awaits each step in turn, so a step starts only after the
  /// previous coroutine has finished.
  /// </summary>
  IEnumerator DoSequence()
	{
    if (!testModeOn)
    {
      // The clip must be set before Opening, which checks it: the short-ending clip starts in
      // Opening, while the true-ending clip starts partway through Walking.
      theAudio.clip = nonTrueEndingMusic;
      endingTexts[0].enabled = false;
      endingTexts[1].enabled = false;
      endingTexts[2].enabled = false;
      centreText.enabled = true;

      // Opening
      yield return StartCoroutine(Opening());

      // Walk towards intro
      yield return StartCoroutine(Walking());

      yield return StartCoroutine(WalkingBeggedNoEnding());

      //Fall!
      yield return StartCoroutine(FallingEndingNotUnlocked());
    }
    else
    {
      theAudio.clip = trueEndingMusic;
      // Opening
      yield return StartCoroutine(Opening());

      // Walk towards intro
      yield return StartCoroutine(Walking());

      yield return StartCoroutine(WalkingBegged());

      yield return StartCoroutine(WalkingBeggar());

      //Crumble of city
      yield return StartCoroutine(CityCrumble());

      //Fall!
      yield return StartCoroutine(FallingIntoOcean());

      // Swim rest of the way
      yield return StartCoroutine(Swimming());

      // Climbing escape
      yield return StartCoroutine(Climbing());

      // Ending
      yield return StartCoroutine(Ending()); 

      yield return StartCoroutine(Credits());
    }
	}
	
	/// <summary>
	/// Places a bubble 2.2 units plus GameManager.speechBubbleMaxScale above the target and 12
	/// units nearer the camera in Z. isBlack only changes the fourth argument passed to
	/// MessageBubbleManager.
	/// </summary>
	public void saySomething(string s, bool isBlack, GameObject targetObject)
	{
		Vector3 speechPosition;
		
		if (!isBlack)
		{
			speechPosition = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y + 2.2f + GameManager.speechBubbleMaxScale, targetObject.transform.position.z - 12f);
			MessageBubbleManager.instance.SaySomething(s, speechPosition, false, false, false, targetObject);
		}
		else
		{
			speechPosition = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y + 2.2f + GameManager.speechBubbleMaxScale, targetObject.transform.position.z - 12f);
			MessageBubbleManager.instance.SaySomething(s, speechPosition, false, true, false, targetObject);
		}
	}

  /// <summary>
  /// Fades the title in, pulls the camera back, starts or ramps the music while lifting the black
  /// overlay, then plays the opening lines.
  /// </summary>
  IEnumerator Opening()
	{
    if (ProgressionManager.instance)
    {
        ProgressionManager.instance.mentalUnlocked = true;
    }

    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -550f);

    // t grows by real frame time, so the title fades from clear to white over about one second.
    for (float t = 0; t < 1.0f; t += Time.deltaTime)
		{
			openingText.color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		}

		yield return new WaitForSeconds(2.5f);

		// Moves from Z -550 to -730 over 7 s with an exponential ease-out, so most of the
		// pull-back happens early.
		Vector3 cameraPosition = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z - 180f);
		LeanTween.move(theCamera, cameraPosition, 7f).setEase(LeanTweenType.easeOutExpo);
    theAudio.volume = GameManager.MusicVolume;

    // The short-ending clip is started muted 21.5% of the way in, then ramped up in the loop
    // below. The true-ending clip is only ramped here and starts later in Walking.
    if (theAudio.clip == nonTrueEndingMusic)
    {
      theAudio.volume = 0;
      theAudio.time = nonTrueEndingMusic.length * 0.215f;
      theAudio.Play();
    }
    
    // Runs for about 3.3 s (0.3 per second). The title uses t times 2, and Color.Lerp clamps its
    // input, so the title is clear after about 1.7 s while the volume and overlay take the full
    // time.
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.3f)
    {
      theAudio.volume = Mathf.Lerp(0f, GameManager.MusicVolume, t);
      openingText.color = Color.Lerp(Color.white, Color.clear, t * 2f);
      theCanvasGroup.alpha = Mathf.Lerp(1f, 0, t);

      yield return null;
    }

		yield return new WaitForSeconds(1.7f);
    saySomething("...I finally made it.", false, playerCharacter);
    yield return new WaitForSeconds(2.9f);
		saySomething("The first day of my new life begins here...", false, playerCharacter);

		yield return new WaitForSeconds(2.8f);
    saySomething("I really need some help...", true, properTrampObject);
  }

	/// <summary>
	/// After a 2.7 s pause, walks the character from walkingPositionX1 to X2 over about 4.45 s with
	/// walk animations on both skins, then returns them to idle.
	/// </summary>
	IEnumerator Walking()
	{
    yield return new WaitForSeconds(1.8f);

    yield return new WaitForSeconds(0.9f);
    playerAnim.switchAnim(TheAnimator.animStates.STATE_WALK);
    normalSkinAnim.switchAnim(TheAnimator.animStates.STATE_WALK);

    bool done = false;
		
		for (float t = 0; t < 1.0f; t += Time.deltaTime / 4.45f)
		{
			float newX = Mathf.Lerp(walkingPositionX1, walkingPositionX2, t);
			playerCharacter.transform.position = new Vector3(newX, playerCharacter.transform.position.y, playerCharacter.transform.position.z);

			// At 75% of the walk, about 3.3 s in, the true-ending music starts once; the done flag
			// keeps Play from restarting the clip each frame.
			if (t > 0.75f && !done)
			{
        if (theAudio.clip == trueEndingMusic)
        {
          theAudio.Play();
        }

        done = true;
      }
			yield return null;
		} 

    playerAnim.switchAnim(TheAnimator.animStates.STATE_IDLE);
    normalSkinAnim.switchAnim(TheAnimator.animStates.STATE_IDLE);
  }

  /// <summary>
  /// The short branch's pass-by: the character walks X2 to X3 over about 4.6 s without any
  /// dialogue, then the scene holds for 2.4 s.
  /// </summary>
  IEnumerator WalkingBeggedNoEnding()
  {
    firstTrampRenderer.flipX = true;
    normalSkinAnim.switchAnim(TheAnimator.animStates.STATE_WALK);
    playerAnim.switchAnim(TheAnimator.animStates.STATE_WALK);

    bool flipDone = false;

    for (float t = 0; t < 1.0f; t += Time.deltaTime / 4.6f)
    {
      float newX = Mathf.Lerp(walkingPositionX2, walkingPositionX3, t);
      playerCharacter.transform.position = new Vector3(newX, playerCharacter.transform.position.y, playerCharacter.transform.position.z);

      // At 16%, about 0.74 s in, the camera stops following, so the character walks out of frame,
      // and the first tramp turns back.
      if (t > 0.16f && !flipDone)
      {
        theEndingCam.shouldFollow = false;
        firstTrampRenderer.flipX = false;

        flipDone = true;
      }

      yield return null;
    }

    yield return new WaitForSeconds(2.4f);
  }


	/// <summary>
	/// Plays the first exchange, then walks X2 to X3. Partway through, it hands the camera and the
	/// story to the second tramp.
	/// </summary>
	IEnumerator WalkingBegged()
	{
    firstTrampRenderer.flipX = true;
    saySomething("Hey, any spare change?", true, trampCharacters[0]);
    yield return new WaitForSeconds(1.6f);
    saySomething("Oh, no I don't, sorry.", false, playerCharacter);
    yield return new WaitForSeconds(1.5f);
    normalSkinAnim.switchAnim(TheAnimator.animStates.STATE_WALK);
    playerAnim.switchAnim(TheAnimator.animStates.STATE_WALK);

    bool flipDone = false;

    for (float t = 0; t < 1.0f; t += Time.deltaTime / 4.6f)
    {
      float newX = Mathf.Lerp(walkingPositionX2, walkingPositionX3, t);
			playerCharacter.transform.position = new Vector3(newX, playerCharacter.transform.position.y, playerCharacter.transform.position.z);

      // Fires once at 16%, about 0.74 s into the walk. FlashCharacter must start before
      // SwitchToOtherTramp, which sets otherTrampAnim before its first yield, well ahead of the
      // flash's use of it about 0.17 s later.
      if (t > 0.16f && !flipDone)
      {
        StartCoroutine(FadeOutBeggar(beggingRenderers[0]));
        FlashCharacter();

        firstTrampRenderer.flipX = false;

        flipDone = true;
        theEndingCam.shouldFollow = false;
        theEndingCam.trampObject = properTrampObject;

        StartCoroutine(SwitchToOtherTramp());
      }

      yield return null;
    }

		// Covers most of SwitchToOtherTramp, which takes about 3.8 + 11.6 s after its start.
		// WalkingBeggar's first 1.6 s wait absorbs the small remainder before it reads
		// playerCharacter.
		yield return new WaitForSeconds(11.4f); 
	}

  /// <summary>
  /// Replaces the player with the second tramp: it activates and offsets the new animator, pans the
  /// camera to the tramp, walks the tramp to X3, then makes that tramp the playerCharacter.
  /// </summary>
  IEnumerator SwitchToOtherTramp()
  {
    otherTrampAnim = mainAnimation;
    mainAnimation = properMainAnim;
    mainAnimation.gameObject.SetActive(true);
    // The X and Y offsets are local, but the new local Z comes from the old animator's world Z
    // minus 9.
    mainAnimation.gameObject.transform.localPosition = new Vector3(mainAnimation.gameObject.transform.localPosition.x - 0.04f, mainAnimation.gameObject.transform.localPosition.y - 0.18f, otherTrampAnim.gameObject.transform.position.z - 9);
    // Moves the tramp 10 units toward the camera in Z so it draws in front of the street.
    properTrampObject.transform.position = new Vector3(properTrampObject.transform.position.x, properTrampObject.transform.position.y, properTrampObject.transform.position.z - 10f);

    if (MusicManager.theMusicManager)
    {
      MusicManager.theMusicManager.FadeAmbienceOutEntire();
    }

    yield return new WaitForSeconds(3.8f);

    mainAnimation.Play("Walking");

    var start = theCamera.transform.position.x;
    var done = false;
    theAudio.volume = GameManager.MusicVolume;
    
    // Pans the camera over about 11.6 s. Each frame lerps from the fixed start toward the tramp's
    // current X, so the pan keeps up when the tramp starts moving.
    for (float t = 0; t < 1.0f; t += Time.deltaTime / 11.6f)
    {
      var newX = Mathf.Lerp(start, properTrampObject.transform.position.x, t);
      theCamera.transform.position = new Vector3(newX, theCamera.transform.position.y, theCamera.transform.position.z);

      // At 61%, about 7.1 s into the pan, the tramp starts an 8.6 s tween to walkingPositionX3, so
      // it is still walking when the pan ends.
      if (t > 0.61f && !done)
      {
        done = true;
        LeanTween.moveX(properTrampObject, walkingPositionX3, 8.6f);
      }

      yield return null;
    } 

    mainAnimation.Play("Walking");
    playerCharacter.SetActive(false);
    // From here on, every step that moves playerCharacter moves the second tramp. The old
    // character is hidden, and the camera follows again.
    playerCharacter = properTrampObject;
    theEndingCam.shouldFollow = true;
  }

  /// <summary>
  /// The second tramp's begging street: a plea, the foreground turns white, the remaining beggars
  /// plead and fade, and a lightning flicker briefly shows the tramp and then the artsy character.
  /// After that the tramp walks on to walkingPositionX4.
  /// </summary>
  IEnumerator WalkingBeggar()
	{
    secondTrampRenderer.flipX = true;
    yield return new WaitForSeconds(1.6f);
		saySomething("Hey there, any Change? Please?", true, trampCharacters[1]);
    yield return new WaitForSeconds(1f);
    LeanTween.color(streetArtForeground.gameObject, Color.white, 3f);
    LeanTween.color(streetArtForeground2.gameObject, Color.white, 3f);
		StartCoroutine(FadeOutBeggar(beggingRenderers[1]));
		yield return new WaitForSeconds(0.6f);
    StartCoroutine(DoMultipleBegs());
    // Uses lightningLight from the first chosen character. The flicker turns trampRenderer on and
    // normalSkinRenderer off, then turns trampRenderer off as artsyCharacter appears, and it
    // leaves them that way.
    lightningLight.enabled = true;
    yield return new WaitForSeconds(0.05f);
    lightningLight.enabled = false;
    lightningLight.enabled = true;
    yield return new WaitForSeconds(0.05f);
    lightningLight.enabled = false;
    trampRenderer.enabled = true;
    normalSkinRenderer.enabled = false;
    yield return new WaitForSeconds(0.16f);
    lightningLight.enabled = true;
    yield return new WaitForSeconds(0.05f);
    lightningLight.enabled = false;
    yield return new WaitForSeconds(0.05f);
    lightningLight.enabled = true;
    trampRenderer.enabled = false;
    artsyCharacter.SetActive(true);
    mainAnimation.Play("Walking");
    yield return new WaitForSeconds(0.05f);
    lightningLight.enabled = false;
    SunbeamManager.theSunbeamManager.enabled = false;

    bool flipDone = false;
    // Starts from wherever SwitchToOtherTramp's tween left the tramp, not from a fixed X, so the
    // 11 s lerp to X4 has no jump.
    float startX = playerCharacter.transform.position.x;

    for (float t = 0; t < 1.0f; t += Time.deltaTime / 11f)
    {
      if (t > 0.1f && !flipDone)
      {
        secondTrampRenderer.flipX = false;
        flipDone = true;
      }
      float newX = Mathf.Lerp(startX, walkingPositionX4, t);
      playerCharacter.transform.position = new Vector3(newX, playerCharacter.transform.position.y, playerCharacter.transform.position.z);
      yield return null;
    }

    mainAnimation.Play("WalkingToFalling");

  }

  /// <summary>
  /// Sends the birds up, explodes the city and background, scatters the loose pieces, hides the
  /// other streets, intensifies bloom, and gives a two-layer white flash of about 0.12 s.
  /// </summary>
  IEnumerator CityCrumble ()
  {
		for (int i = 0; i < birdObjects.Length; i++)
		{
			birdObjects[i].currentState = Bird.birdStates.STATE_FLYING_UP;
		}

		fallingParticles.SetActive(true);
    theExploadableCity.explode();

    for (int i = 0; i < backgroundExploders.Length; i++) 
    {
      backgroundExploders[i].explode();
    }

    for (int i = 0; i < rigidbodyPieces.Length; i++)
    {
      ApplyRandomForce(rigidbodyPieces[i]);
    }
    
    for (int i = 0; i < otherStreets.Length; i++)
    {
      otherStreets[i].SetActive(false);
    }

    // The coroutine runs up to its only yield immediately, so the bloom change and the bird hiding
    // happen in this same frame.
    StartCoroutine(DoBloomIntensify());

    whiteBackgroundFlashObject.SetActive(true);
    yield return new WaitForSeconds(0.08f);
    whiteForegroundFlashObject.SetActive(true);
    yield return new WaitForSeconds(0.04f);
    whiteForegroundFlashObject.SetActive(false);
    whiteBackgroundFlashObject.SetActive(false);
    yield return null;
  }

	/// <summary>
	/// Raises bloom from the Start baseline to threshold 0.05, intensity 1.2 and radius 1.6, and
	/// deactivates every bird object.
	/// </summary>
	IEnumerator DoBloomIntensify()
	{
		var bloomSettings = thePP.profile.bloom.settings;
		bloomSettings.bloom.threshold = 0.05f;
		for (int i = 0; i < birdObjects.Length; i++)
		{
			birdObjects[i].gameObject.SetActive(false);
		}
		
    bloomSettings.bloom.intensity = 1.2f;
    bloomSettings.bloom.radius = 1.6f;
    thePP.profile.bloom.settings = bloomSettings;
    yield return null;
  }

  /// <summary>
  /// Starts a black fade that switches to underIceScene, stopping any fade still tracked, then
  /// waits 12.9 s.
  /// </summary>
  IEnumerator UnderIce()
  {
    if (currentBlackFadeCoroutine != null)
    {
      StopCoroutine(currentBlackFadeCoroutine);
    }

    currentBlackFadeCoroutine = StartCoroutine(FadeBlack(0.2f, 1f, underIceScene));

    yield return new WaitForSeconds(12.9f);
  }
  /// <summary>
  /// Fades to the falling scene, waits 5.1 s, starts a 30 s pull-back to cameraZPosition -
  /// CamZoomAmount, starts a second fade 4 s later, and stops all of this component's coroutines
  /// 5.5 s after that.
  /// </summary>
  IEnumerator Falling1()
  {
    if (currentBlackFadeCoroutine != null)
    {
      StopCoroutine(currentBlackFadeCoroutine);
    }

    currentBlackFadeCoroutine = StartCoroutine(FadeBlack(0.2f, 0f, fallingScene));

    yield return new WaitForSeconds(5.1f);

    Vector3 targetZPoint = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, cameraZPosition - CamZoomAmount);

    LeanTween.moveZ(theCamera, targetZPoint.z, 30f);

    yield return new WaitForSeconds(4f);
    StartCoroutine(FadeBlack(0.1f, 5f, fallingScene));
    yield return new WaitForSeconds(5.5f);

    StopAllCoroutines();
  }

  /// <summary>
  /// A fixed-timing sequence: the camera descends, the water ball drops, the character hits the
  /// water and darkens, and the camera drops under the ice. The character then floats up to the ice
  /// and the camera returns to its baseline Z. Each camera re-target is preceded by a cancel, so
  /// only the newest tween drives it.
  /// </summary>
  IEnumerator FallingIntoOcean ()
  {
    yield return new WaitForSeconds(1.1f);

    theEndingCam.shouldFollow = false;
    // Targets Z cameraZPosition + 64, for example -486 from a -550 baseline, 1.4 units lower, over
    // 7.4 s.
    Vector3 targetCamPosition = new Vector3(Camera.main.transform.position.x, (Camera.main.transform.position.y - 1.4f), cameraZPosition + 64f); 
    LeanTween.move(theCamera, targetCamPosition, 7.4f);

    yield return new WaitForSeconds(5.8f);
    LeanTween.moveY(iceLine, -1f, 1.1f);
    // Turning gravity on lets the water ball fall under physics from this moment.
    waterBallRigidbody.gravityScale = 1f;

    yield return new WaitForSeconds(0.9f);
    mainAnimation.Play("WaterHit");
    Color theTargetColour = new Color(0.3f, 0.3f, 0.3f, 1.0f);
    // Darkens the main sprite toward 30% grey over about 17 s; see FadeMainAnimColour.
    StartCoroutine(FadeMainAnimColour(theTargetColour));
    LeanTween.moveY(playerCharacter, playerCharacter.transform.position.y - 1f, 1.6f);
    fallingParticles.SetActive(false);

    yield return new WaitForSeconds(0.2f);
		// Cancels the first ice-line tween before starting a new one so the two moveY tweens do
		// not fight over Y.
		LeanTween.cancel(iceLine);

    LeanTween.moveY(iceLine, -1.87f, 3f);
		yield return new WaitForSeconds(0.2f);

    underIceStreetObject.SetActive(true);
    // Pulls the camera back to 15 units behind the baseline Z, slightly higher, over 5 s.
    targetCamPosition = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.1f, cameraZPosition - 15f); 
    LeanTween.cancel(theCamera);
    LeanTween.move(theCamera, targetCamPosition, 5f);

		yield return new WaitForSeconds(2f);
		LeanTween.cancel(playerCharacter);

    yield return new WaitForSeconds(1.9f);
		StartCoroutine(ActivateIcePedestrians());

    yield return new WaitForSeconds(1.6f);

		yield return new WaitForSeconds(1.4f);

		yield return new WaitForSeconds(1.2f);
    
		// Moves 1.15 up and to baseline + 85 Z over 8 s with a cubic ease-out while the character
		// floats 1.6 up over 3.95 s.
		targetCamPosition = new Vector3(Camera.main.transform.position.x, (Camera.main.transform.position.y + 1.15f), cameraZPosition + 85f); 
		LeanTween.cancel(theCamera);
		LeanTween.move(theCamera, targetCamPosition, 8f).setEase(LeanTweenType.easeOutCubic);

		mainAnimation.Play("FloatingToUnderIce");
		LeanTween.moveY(playerCharacter, playerCharacter.transform.position.y + 1.6f, 3.95f).setEase(LeanTweenType.easeInOutCirc);

		yield return new WaitForSeconds(1.55f);

		yield return new WaitForSeconds(4.6f);

		yield return new WaitForSeconds(1.45f);
		// Returns to the baseline Z and 1.05 lower, and the ice line rises to Y 1 over the same 5
		// s.
		targetCamPosition = new Vector3(Camera.main.transform.position.x, (Camera.main.transform.position.y - 1.05f), cameraZPosition); 
		LeanTween.cancel(theCamera);
		LeanTween.move(theCamera, targetCamPosition, 5f);
		LeanTween.moveY(iceLine, 1f, 5f);

    yield return new WaitForSeconds(0.1f);
		mainAnimation.Play("underIceToFloating");

    yield return new WaitForSeconds(0.2f);
  }

  /// <summary>
  /// Same steps and timings as Falling1, except the first fade passes a holdTime of 1.
  /// </summary>
  IEnumerator Falling ()
	{
    if (currentBlackFadeCoroutine != null)
    {
      StopCoroutine(currentBlackFadeCoroutine);
    }

    currentBlackFadeCoroutine = StartCoroutine(FadeBlack(0.2f, 1f, fallingScene));

    yield return new WaitForSeconds(5.1f);

		Vector3 targetZPoint = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, cameraZPosition - CamZoomAmount);
		LeanTween.moveZ(theCamera, targetZPoint.z, 30f);
    yield return new WaitForSeconds(4f);
		StartCoroutine(FadeBlack(0.1f, 5f, fallingScene));
    yield return new WaitForSeconds(5.5f);
    
    StopAllCoroutines();
  }

  /// <summary>
  /// The short branch's last step: it fades to the falling scene and pulls the camera back. It then
  /// brings up the centre text over black, fades once more, fades the text out and hands off to
  /// theHopeManager.
  /// </summary>
  IEnumerator FallingEndingNotUnlocked()
  {
    if (currentBlackFadeCoroutine != null)
    {
      StopCoroutine(currentBlackFadeCoroutine);
    }

    theEndingCam.shouldFollow = false;
    SunbeamManager.theSunbeamManager.enabled = false;
    currentBlackFadeCoroutine = StartCoroutine(FadeBlack(0.2f, 1f, fallingScene));
    yield return new WaitForSeconds(4.1f);

    // moveZ uses only the Z component, which is cameraZPosition - CamZoomAmount, for example -850.
    Vector3 targetZPoint = new Vector3(-200, -0.3f, cameraZPosition - CamZoomAmount);
    LeanTween.moveZ(theCamera, targetZPoint.z, 30f);
    yield return new WaitForSeconds(7f);
    
    centreText.color = Color.white;

    // The overlay and the text rise together over about one second, so the centre text appears
    // over black.
    for (float t = 0; t < 1.0f; t += Time.deltaTime)
		{
			theCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t);
			textCanvasGroup.alpha = Mathf.Lerp(0f, 1f, t);
			yield return null;
		}

    yield return new WaitForSeconds(2f);

    StartCoroutine(FadeBlack(0.1f, 5f, fallingScene));
    yield return new WaitForSeconds(6.9f);

    for (float t = 0; t < 1.0f; t += Time.deltaTime)
		{
			textCanvasGroup.alpha = Mathf.Lerp(1f, 0f, t);
			yield return null;
		}
    yield return new WaitForSeconds(0.8f);

    // StopAllCoroutines affects only coroutines on this component, which ends DoSequence and the
    // fades; BringInProgression runs on theHopeManager, outside that.
    StopAllCoroutines();

    theHopeManager.StartCoroutine("BringInProgression");
  }

	/// <summary>
	/// Starts the swimming crowd, clears the under-ice set, switches to swimming, and later lets
	/// the camera follow. It then moves the character to the first climbing point, lowers the ice
	/// line and pushes the second water ball.
	/// </summary>
	IEnumerator Swimming ()
	{
		yield return new WaitForSeconds(2.7f);
		ActivateSwimPedestrians();
		yield return new WaitForSeconds(4f);

    icePedestrianObject.SetActive(false);
    underIceStreetObject.SetActive(false);
		mainAnimation.Play("IdleFloatToSwimming");
    Vector3 targetCamPosition = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, cameraZPosition - 100f); 
		LeanTween.cancel(theCamera);
		LeanTween.move(theCamera, targetCamPosition, 6f).setEase(LeanTweenType.easeOutCubic);
		yield return new WaitForSeconds(2.1f);
    yield return new WaitForSeconds(4.1f);
    theEndingCam.shouldFollow = true;

    LeanTween.moveX(playerCharacter, climbingPoints[0].position.x, 7f).setEase(LeanTweenType.easeInOutCirc);
		LeanTween.moveY(iceLine, -2.85f, 6f).setEase(LeanTweenType.easeInOutQuad);
    targetCamPosition = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 1.25f, cameraZPosition + 80f);
    // The earlier 6 s camera tween has finished after the 6.2 s of waits above, so no cancel
    // precedes this one.
    LeanTween.move(theCamera, targetCamPosition, 4.5f).setEase(LeanTweenType.easeOutCubic);
		
    yield return new WaitForSeconds(2.5f);
		// The push is (1,1) plus two more (1,0), that is (3,1), times 680, giving (2040, 680):
		// mostly rightward with some lift.
		waterBall2Rigidbody.AddForce((Vector2.up + Vector2.right + Vector2.right + Vector2.right) * 680f);
    yield return new WaitForSeconds(0.4f);
		swimmingObject.SetActive(false);
		// Started by name, so it runs alongside; Climbing later forces the speed back to 1.
		StartCoroutine("SlowDownAnim");
    
		yield return new WaitForSeconds(2.6f);
  }
	/// <summary>
	/// Each frame lerps from the current speed toward 0.7 by a t that reaches 1 after about 2.6 s,
	/// so the approach accelerates and ends near 0.7.
	/// </summary>
	IEnumerator SlowDownAnim ()
	{
		for (float t = 0; t < 1.0f; t += Time.deltaTime / 2.6f)
		{
			mainAnimation.speed = Mathf.Lerp(mainAnimation.speed, 0.7f, t);
			yield return null;
		}
	}

  /// <summary>
  /// Moves the character through climbingPoints 1 to 7 in hops while the camera rises toward the
  /// peak, then pulls the camera far back for the closing shot.
  /// </summary>
  IEnumerator Climbing ()
  {
		swimmingParticles.SetActive(false);

    theEndingCam.shouldFollow = false;
		LeanTween.cancel(playerCharacter);
		// Resets the speed that SlowDownAnim lowered so the climbing animations play at normal
		// rate.
		mainAnimation.speed = 1f;
    mainAnimation.Play("swimmingToCrawling");

    yield return new WaitForSeconds(1.8f);

    LeanTween.cancel(theCamera);

    // Keeps the camera's current Z and heads for one unit right of point 6 at height 3.8 over 12
    // s, while the character climbs.
    Vector3 peakPosition = new Vector3(climbingPoints[6].position.x + 1f, 3.8f, theCamera.transform.position.z);
    LeanTween.move(theCamera, peakPosition, 12f);

    yield return new WaitForSeconds(1.6f);
		LeanTween.cancel(playerCharacter);

    peakPosition = new Vector3(climbingPoints[1].position.x, climbingPoints[1].position.y, 0);
    // Each hop's duration scales with distance, so the pace stays roughly even: a 5-unit hop at
    // factor 1.3 takes 6.5 s. Z is forced to 0 on every hop.
    float distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.3f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    yield return new WaitForSeconds(distanceTime);

    LeanTween.cancel(playerCharacter);
    peakPosition = new Vector3(climbingPoints[2].position.x, climbingPoints[2].position.y, 0);
    distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.3f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    yield return new WaitForSeconds(distanceTime + 0.6f);

    LeanTween.cancel(playerCharacter);
    peakPosition = new Vector3(climbingPoints[3].position.x, climbingPoints[3].position.y, 0);
    distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.2f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    yield return new WaitForSeconds(distanceTime);

    LeanTween.cancel(playerCharacter);
    peakPosition = new Vector3(climbingPoints[4].position.x, climbingPoints[4].position.y, 0);
    distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.4f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    
		yield return new WaitForSeconds(distanceTime + 0.35f);
		LeanTween.cancel(playerCharacter);
		peakPosition = new Vector3(climbingPoints[5].position.x, climbingPoints[5].position.y, 0);
    distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.1f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    yield return new WaitForSeconds(distanceTime);

    peakPosition = new Vector3(climbingPoints[6].position.x, climbingPoints[6].position.y, 0);
    distanceTime = Vector3.Distance(playerCharacter.transform.position, peakPosition) * 1.3f;
    LeanTween.move(playerCharacter, peakPosition, distanceTime).setEase(LeanTweenType.easeInOutCubic);
    // Waits only 80% of this hop, then cuts over to the standing animation and a 1.1 s move onto
    // point 7.
    yield return new WaitForSeconds(distanceTime * 0.8f);

    LeanTween.cancel(playerCharacter);
    peakPosition = new Vector3(climbingPoints[7].position.x, climbingPoints[7].position.y, 0);
		mainAnimation.Play("ClimbingToClimbingStanding");
		LeanTween.move(playerCharacter, peakPosition, 1.1f);
		yield return new WaitForSeconds(3.45f);

    // A 19 s ease-out to 2.1 units right of point 4, height 3.7 and 640 units farther back in Z.
    // Only 14.4 s are waited, so the pull-back is still settling as Ending begins.
    peakPosition = new Vector3(climbingPoints[4].position.x + 2.1f, 3.7f, theCamera.transform.position.z - 640);
    LeanTween.move(theCamera, peakPosition, 19f).setEase(LeanTweenType.easeOutCubic);

    yield return new WaitForSeconds(14.4f);
	}
	
	/// <summary>
	/// Cuts the overlay and the text group to full at once, fades the three ending lines in one
	/// after another, holds them 6 s, then fades all three out together over 2 s.
	/// </summary>
	IEnumerator Ending ()
	{
		theCanvasGroup.alpha = 1f;
		textCanvasGroup.alpha = 1f;
		
    yield return new WaitForSeconds(2f);
    // At 0.35 per second each line takes about 2.9 s to reach white, followed by a 0.9 s gap.
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.35f) 
		{
			endingTexts[0].color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		} 
    yield return new WaitForSeconds(0.9f);

    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.35f) 
		{
			endingTexts[1].color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		}
    yield return new WaitForSeconds(0.9f);

    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.35f) 
		{
			endingTexts[2].color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		}
    yield return new WaitForSeconds(6f);
		
		for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.5f)
		{
			Color theColour = Color.Lerp(Color.white, Color.clear, t);
			endingTexts[0].color = theColour;
			endingTexts[1].color = theColour;
			endingTexts[2].color = theColour;
			yield return null; 
		} 
  }

	/// <summary>
	/// Grants the true-ending achievement when SteamContoller.instance exists, then shows six
	/// credit texts in turn. Each fades in, holds and fades out with a 1 s gap before the next.
	/// Then the logo is shown and faded, the text group fades out, and theHopeManager takes over.
	/// The whole run lasts about a minute.
	/// </summary>
	IEnumerator Credits ()
	{
    yield return new WaitForSeconds(1f);

    if (SteamContoller.instance)
    {
        SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.TRUE_ENDING);
    }

    // The first credit fades in over 2 s; the later ones use 0.75 per second, about 1.3 s, and all
    // fade out in about 0.8 s.
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.5f)
    {
      creditsText1.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		yield return new WaitForSeconds(3f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.2f)
    {
      creditsText1.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		yield return new WaitForSeconds(1f);
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.75f)
    {
      creditsText2.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		yield return new WaitForSeconds(3f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.25f)
    {
      creditsText2.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		yield return new WaitForSeconds(1f);
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.75f)
    {
      creditsText3.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		yield return new WaitForSeconds(3f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.25f)
    {
      creditsText3.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		yield return new WaitForSeconds(1f);
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.75f)
    {
      creditsText4.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		yield return new WaitForSeconds(3f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.25f)
    {
      creditsText4.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }
		
		yield return new WaitForSeconds(1f);
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.75f)
    {
      creditsText5.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		// Credits 5 and 6 hold for 10 s instead of the 3 s used for the earlier ones.
		yield return new WaitForSeconds(10f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.25f)
    {
      creditsText5.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		yield return new WaitForSeconds(1f);
    for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.75f)
    {
      creditsText6.color = Color.Lerp(Color.clear, Color.white, t);
      yield return null;
    }

		yield return new WaitForSeconds(10f);

		for (float t = 0; t < 1.0f; t += Time.deltaTime * 1.25f)
    {
      creditsText6.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		yield return new WaitForSeconds(2f);
		creditsChangeLogo.enabled = true;
		yield return new WaitForSeconds(4f);

		// The logo fades over 5 s at 0.2 per second, then the whole text group fades out over 1 s.
		for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.2f)
    {
      creditsChangeLogo.color = Color.Lerp(Color.white, Color.clear, t);
      yield return null;
    }

		for (float t = 0; t < 1.0f; t += Time.deltaTime)
    {
      textCanvasGroup.alpha = Mathf.Lerp(1f, 0f, t);
      yield return null;
    }

		theHopeManager.StartCoroutine("BringInProgression");
	}

  /// <summary>
  /// Raises rain1 emission to 900, gives two quick lightning flashes, adds rain2 at 100, then uses
  /// iTween to bring this object's audio to volume 0.35 at pitch 1 over 4 s.
  /// </summary>
  IEnumerator BeginStorm()
  {
    rain1.emissionRate = 900;
    yield return new WaitForSeconds(0.54f);
    lightning.enabled = true;
    yield return new WaitForSeconds(0.07f);
    lightning.enabled = false;
    yield return new WaitForSeconds(0.05f);
    lightning.enabled = true;
    yield return new WaitForSeconds(0.07f);
    lightning.enabled = false;
    yield return new WaitForSeconds(0.47f);
    rain2.emissionRate = 100;
	
		iTween.AudioTo(this.gameObject, 0.35f, 1f, 4f);
	}
	
	/// <summary>
	/// Unlike the lerp-from-current fades, this one lerps from the captured start colour, so it
	/// fades linearly to clear over 5 s.
	/// </summary>
	IEnumerator FadeOutMountainMask()
	{
		Color startColour = mountainMaskRenderer.color;
		for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.2f)
		{
			mountainMaskRenderer.color = Color.Lerp(startColour, Color.clear, t);
			yield return null;
		}
	}

  /// <summary>
  /// Fades theCanvasGroup toward opaque, calls SwitchScene while the screen is covered, then fades
  /// it back toward clear. Each frame lerps from the current alpha by a growing t, so most of the
  /// change comes early; with speed 0.2 each half of the fade lasts about 5 s.
  /// </summary>
  IEnumerator FadeBlack(float speed, float holdTime, GameObject scene)
  {
    for (float t = 0; t < 1.0f; t += Time.deltaTime * speed)
    {
      theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 1f, t);
      yield return null;
    }

    SwitchScene(scene);
    WaitForSeconds waiter = new WaitForSeconds(holdTime);

    for (float t = 0; t < 1.0f; t += Time.deltaTime * speed)
    {
      theCanvasGroup.alpha = Mathf.Lerp(theCanvasGroup.alpha, 0f, t);
      yield return null;
    }
  }

  /// <summary>
  /// Same shape as FadeBlack, applied to whiteFadeCanvasGroup and without a scene switch.
  /// </summary>
  IEnumerator FadeWhite(float speed, float holdTime)
  {
    for (float t = 0; t < 1.0f; t += Time.deltaTime * speed)
    {
      whiteFadeCanvasGroup.alpha = Mathf.Lerp(whiteFadeCanvasGroup.alpha, 1f, t);
      yield return null;
    }

    WaitForSeconds waiter = new WaitForSeconds(holdTime);

    for (float t = 0; t < 1.0f; t += Time.deltaTime * speed)
    {
      whiteFadeCanvasGroup.alpha = Mathf.Lerp(whiteFadeCanvasGroup.alpha, 0f, t);
      yield return null;
    }
  }

	void FlashCharacter()
  {
		StartCoroutine(DoFlashCharacter());
	}

	/// <summary>
	/// An approximately 0.26 s flicker: two light flashes, then the tramp skin, then the artsy
	/// character while the previous animator walks. It ends with the normal skin restored and the
	/// light, tramp skin and artsy character off.
	/// </summary>
	IEnumerator DoFlashCharacter()
  {
    lightningLight.enabled = true;
    yield return new WaitForSeconds(0.02f);
    lightningLight.enabled = false;
    yield return new WaitForSeconds(0.04f);
    lightningLight.enabled = true;
    yield return new WaitForSeconds(0.02f);
    lightningLight.enabled = false;
    trampRenderer.enabled = true;
    normalSkinRenderer.enabled = false;
    yield return new WaitForSeconds(0.09f);
    lightningLight.enabled = true;
    trampRenderer.enabled = false;
    artsyCharacter.SetActive(true);
    otherTrampAnim.Play("Walking");
    yield return new WaitForSeconds(0.09f);
    artsyCharacter.SetActive(false);
    lightningLight.enabled = false;
    trampRenderer.enabled = false;
    normalSkinRenderer.enabled = true;

  }

	/// <summary>
	/// Centres the camera on the target's X at Y 0 and the baseline Z, hides the previous scene and
	/// shows the target. Passing the current scene again hides and re-shows that same object.
	/// </summary>
	void SwitchScene(GameObject target)
	{
		Camera.main.transform.position = new Vector3(target.transform.position.x, 0, cameraZPosition);
		if (currentScene)
		{
			currentScene.SetActive(false);
		}
		currentScene = target;
		target.SetActive(true);
	}

	/// <summary>
	/// Gives a 0.54 s glimpse of the falling scene from 2000 units behind the baseline, then
	/// restores the camera's position. It re-parents the camera to playerCharacter with its local X
	/// set to 0.
	/// </summary>
	IEnumerator ShowFallingFast ()
  {
    Vector3 prevCamPosition = Camera.main.transform.position;
    Camera.main.transform.position = new Vector3(fallingScene.transform.position.x, 0, cameraZPosition - 2000);
    Camera.main.transform.parent = null;

    fallingScene.SetActive(true);
    
    if (currentScene)
		{
			currentScene.SetActive(false);
		}

		yield return new WaitForSeconds(0.54f);
    fallingScene.SetActive(false);

    Camera.main.transform.position = prevCamPosition;
    Camera.main.transform.parent = playerCharacter.transform;
    Camera.main.transform.localPosition = new Vector3(0, Camera.main.transform.localPosition.y, Camera.main.transform.localPosition.z);
  }

  /// <summary>
  /// Resets the game state before loading build index 0, so the reloaded scene starts from the
  /// reset values.
  /// </summary>
  void BackToMenu()
  {
    GameManager.theGameManager.Reset();
    SceneManager.LoadScene(0);
  }

  /// <summary>
  /// These are the integer overloads of Random.Range, so the upper bounds are exclusive: X in
  /// -40..39, Y in -10..-1 (always downward or sideways), torque in -100..99.
  /// </summary>
  void ApplyRandomForce(Rigidbody2D theRigidbody)
  {
    float jumpX = UnityEngine.Random.Range(-40, 40);
    float jumpY = UnityEngine.Random.Range(-10, 0);
    theRigidbody.AddForce(new Vector2(jumpX, jumpY));
    theRigidbody.AddTorque(UnityEngine.Random.Range(-100, 100));
  }

  /// <summary>
  /// Staggers the walkers: before each one it waits 0.01 to 0.1 s plus 0.17 s per index, so
  /// pedestrian 3 waits about 0.52 to 0.61 s after pedestrian 2. Each moves to local X 8 over 7.7
  /// to 9 s. iceAnimators must be at least as long as icePedestrians.
  /// </summary>
  IEnumerator ActivateIcePedestrians()
  {
        for (int i = 0; i < icePedestrians.Length; i++)
        {
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.1f) + i * 0.17f);
			LeanTween.moveLocalX(icePedestrians[i], 8, UnityEngine.Random.Range(7.7f, 9f));
			// Starting at a normalized time of 0 to 0.4 plus 0.1 per index keeps the walk cycles
			// out of step.
			iceAnimators[i].Play("Walking", 0, UnityEngine.Random.Range(0.0f, 0.4f) + i * 0.1f);
        }
	}

    /// <summary>
    /// Starts every swimmer in the same frame, each moving 54 units right of its own local X over
    /// 14.7 to 16 s with offset animation phases.
    /// </summary>
    void ActivateSwimPedestrians()
    {
        for (int i = 0; i < swimPedestrians.Length; i++)
        {
			LeanTween.moveLocalX(swimPedestrians[i], swimPedestrians[i].transform.localPosition.x + 54, UnityEngine.Random.Range(14.7f, 16f));
			swimAnimators[i].Play("Swimming", 0, UnityEngine.Random.Range(0.0f, 0.4f) + i * 0.1f);
        }
    }

	/// <summary>
	/// Works through the tramps from index 2, one per second; only even indices speak, but every
	/// one fades. With ten tramps, indices 2, 4, 6 and 8 speak.
	/// </summary>
	IEnumerator DoMultipleBegs()
	{
		for (int i = 2; i < trampCharacters.Length; i ++)
		{
			yield return new WaitForSeconds(1f);
			
			if (i % 2 == 0)
			{
				saySomething(GetRandomBegText(i), true, trampCharacters[i]); 
			}
			
			StartCoroutine(FadeOutBeggar(beggingRenderers[i]));
		} 
	}
	
	/// <summary>
	/// Waits 1.6 s, then lerps from the current colour toward transparent black by a growing t,
	/// about 5 s in all at 0.2 per second.
	/// </summary>
	IEnumerator FadeOutBeggar(SpriteRenderer theRenderer)
	{
		Color targetColour = new Color(0, 0, 0, 0);
		yield return new WaitForSeconds(1.6f);
		
		for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.2f)
		{
			theRenderer.color = Color.Lerp(theRenderer.color, targetColour, t);
			yield return null;
		}
	}
	
	/// <summary>
	/// Maps an index to a fixed line; indices 2 to 9 each have their own, and any other index gets
	/// "Please...". DoMultipleBegs asks only for even ones, so index 4 yields "Spare some change?".
	/// </summary>
	string GetRandomBegText(int i)
	{
		string theText = "Please...";
		switch (i) 
		{ 
			case (2): 
				theText = "I need some change..."; 
				break;
			case (3): 
				theText = "Please help me!"; 
				break;
			case (4): 
				theText = "Spare some change?"; 
				break;
			case (5): 
				theText = "Can you give me change?"; 
				break;
			case (6): 
				theText = "Please! Any change?!"; 
				break;
			case (7): 
				theText = "I don't want to be out here..."; 
				break;
			case (9): 
				theText = "You can make a difference for me..."; 
				break;
			case (8): 
				theText = "We need change..."; 
				break;
				
		}
		return theText;
	}
	
	/// <summary>
	/// Lerps from the current colour by a t that grows at 0.06 per second, so the loop lasts about
	/// 17 s but most of the darkening happens in its early part.
	/// </summary>
	IEnumerator FadeMainAnimColour(Color targetColour)
	{
		for (float t = 0; t < 1.0f; t += Time.deltaTime * 0.06f)
		{
			mainRenderer.color = Color.Lerp(mainRenderer.color, targetColour, t);
			yield return null;
		}
	}
}
