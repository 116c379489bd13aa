/*
 * Runs the character-select screen. It has five classes, and each has a male portrait object, a
 * female portrait object, a lock label and a star badge. Start caches components, tints unlocked
 * portraits and shows stars from saved progression. Each Select* call goes through
 * SelectCharacter, which checks the lock, stores and saves the class in ProgressionManager, and
 * picks the on-screen images. It then restarts the DoSelection coroutine, which swaps portrait
 * positions and fades colours, text and stars. ToggleGender and TransButton change
 * ProgressionManager's gender and female-visual flag, then recolour both portrait sets so only one
 * set is visible. The shared movingCharacters flag blocks new selections while a swap is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Start dereferences every portrait object, lock label, star image and theManager without checks,
/// so these inspector references must be assigned before the component starts.
/// </summary>
public class CharacterSelectorMenu : MonoBehaviour
{
    /// <summary>
    /// Screen spot for the featured character. It is taken from the poverty portrait's position in
    /// Start, because that portrait begins as the selection.
    /// </summary>
    Vector3 selectedPosition;
    Vector3 addictPosition;
    Vector3 veteranPosition;
    Vector3 mentalPosition;
    Vector3 abandonedPosition;
    public Manager theManager;

    /// <summary>
    /// Male-set portraits. Start caches the Image and Button from each one, and DoSelection moves
    /// their transforms when two characters trade places.
    /// </summary>
    public GameObject povertyObject;
    public GameObject veteranObject;
    public GameObject mentalObject;
    public GameObject abandonedObject;
    public GameObject addictObject;

    /// <summary>
    /// Female-set portraits. Only their Image components are read here; they are coloured visible
    /// or clear, the opposite of the male set.
    /// </summary>
    public GameObject povertyObjectFemale;
    public GameObject veteranObjectFemale;
    public GameObject mentalObjectFemale;
    public GameObject abandonedObjectFemale;
    public GameObject addictObjectFemale;

    /// <summary>
    /// Lock labels are hidden in Start once the matching class is unlocked. Poverty has no label
    /// because SelectCharacter never checks a lock for it.
    /// </summary>
    public GameObject veteranLockText;
    public GameObject mentalLockText;
    public GameObject abandonedLockText;
    public GameObject addictLockText;

    Button veteranButton;
    Button povertyButton;
    Button mentalButton;
    Button abandonedButton;
    Button addictButton;

    Image povertyImage;
    Image veteranImage;
    Image mentalImage;
    Image abandonedImage;
    Image addictImage;

    Image povertyImageFemale;
    Image veteranImageFemale;
    Image mentalImageFemale;
    Image abandonedImageFemale;
    Image addictImageFemale;

    /// <summary>
    /// Star badges. Start shows each one only when that class's max reality level is above zero,
    /// and each carries a BoxCollider that is cached below.
    /// </summary>
    public Image povertyStarImage;
    public Image addictStarImage;
    public Image veteranStarImage;
    public Image mentalStarImage;
    public Image abandonedStarImage;

    /// <summary>
    /// DoSelection fades the groups of unselected classes to alpha 0, then fades in only the
    /// selected class's group.
    /// </summary>
    public CanvasGroup povertyStarGroup;
    public CanvasGroup addictStarGroup;
    public CanvasGroup veteranStarGroup;
    public CanvasGroup mentalStarGroup;
    public CanvasGroup abandonedStarGroup;

    public Text descriptionText;

    /// <summary>
    /// The two male portrait objects that trade places: the new choice moves into selectedPosition
    /// and the previous one takes the spot the new one left.
    /// </summary>
    GameObject currentSelectedCharacter;
    GameObject previousSelectedCharacter;

    /// <summary>
    /// These are the visible Images (female or male set, following isFemaleVisual) of the new and
    /// previous selection. DoSelection fades them to white and to unlockedColour respectively.
    /// </summary>
    Image currentCharacterImage;
    Image previousCharacterImage;

    public Text didYouKnowText;

    /// <summary>
    /// True during the swap phase of DoSelection. SelectCharacter ignores clicks while it is set,
    /// so the swap pair cannot change mid-move.
    /// </summary>
    bool movingCharacters;

    /// <summary>
    /// Tint for unlocked but unselected portraits. In the recolouring code, white marks the
    /// selected class and black a locked one.
    /// </summary>
    public Color unlockedColour;

    /// <summary>
    /// DoSelection sorts this last after bringing a portrait to the front, so it still draws above
    /// the portraits.
    /// </summary>
    public GameObject tooltipUIObject;

    /// <summary>
    /// DoSelection disables all five and then re-enables only the selected class's collider.
    /// </summary>
    BoxCollider povertyStarTooltipCollider;
    BoxCollider mentalStarTooltipCollider;
    BoxCollider addictStarTooltipCollider;
    BoxCollider veteranStarTooltipCollider;
    BoxCollider abandonedStarTooltipCollider;

    public Image genderIcon;
    public Sprite maleSprite;
    public Sprite femaleSprite;
    public Sprite transSprite;
    public Sprite enbySprite;

    /// <summary>
    /// Shown on transImage instead of the female and male icons while the gender is OTHER.
    /// </summary>
    public Sprite number1;
    public Sprite number2;

    /// <summary>
    /// Faded out and made non-interactive during the swap, so the gender cannot change while
    /// portraits are moving.
    /// </summary>
    public CanvasGroup genderButtonGroup;

    /// <summary>
    /// Holds the trans button. It fades in when the gender reaches TRANS and fades out when it
    /// returns to MALE.
    /// </summary>
    public CanvasGroup transGroup;

    public Image transImage;
    public Image transToImage;

    public Sprite chevronSprite;
    public Sprite questionMarkSprite;

    /// <summary>
    /// Enabled only while the gender is OTHER; ToggleGender turns it off for every other value.
    /// </summary>
    public Text visageText;

    /// <summary>
    /// Runs once before the first frame. The selection always starts on the poverty portrait, so
    /// that object's position defines the featured slot and the other portraits keep their scene
    /// positions.
    /// </summary>
    void Start ()
    {
        currentSelectedCharacter = povertyObject;

        selectedPosition = povertyObject.transform.position;

        addictPosition = addictObject.transform.position;
        veteranPosition = veteranObject.transform.position;
        mentalPosition = mentalObject.transform.position;
        abandonedPosition = abandonedObject.transform.position;

        // Male Images are used for both colour fades and lock tinting; the female ones below only
        // for fades and gender recolouring.
        povertyImage = povertyObject.GetComponent<Image>();
        veteranImage = veteranObject.GetComponent<Image>();
        mentalImage = mentalObject.GetComponent<Image>();
        abandonedImage = abandonedObject.GetComponent<Image>();
        addictImage = addictObject.GetComponent<Image>();

        povertyImageFemale = povertyObjectFemale.GetComponent<Image>();
        veteranImageFemale = veteranObjectFemale.GetComponent<Image>();
        mentalImageFemale = mentalObjectFemale.GetComponent<Image>();
        abandonedImageFemale = abandonedObjectFemale.GetComponent<Image>();
        addictImageFemale = addictObjectFemale.GetComponent<Image>();

        povertyButton = povertyObject.GetComponent<Button>();
        veteranButton = veteranObject.GetComponent<Button>();
        mentalButton = mentalObject.GetComponent<Button>();
        abandonedButton = abandonedObject.GetComponent<Button>();
        addictButton = addictObject.GetComponent<Button>();


        // Locked portraits keep the colour set in the scene; only unlocked ones are tinted here.
        if (ProgressionManager.instance.veteranUnlocked)
        {
            veteranImage.color = unlockedColour;
            veteranLockText.SetActive(false);
            veteranLockText.SetActive(false);
        }

        if (ProgressionManager.instance.mentalUnlocked)
        {
            mentalImage.color = unlockedColour;
            mentalLockText.SetActive(false);
        }

        if(ProgressionManager.instance.abandonedUnlocked)
        {
            abandonedImage.color = unlockedColour;
            abandonedLockText.SetActive(false);
        }

        if (ProgressionManager.instance.addictUnlocked)
        {
            addictImage.color = unlockedColour;
            addictLockText.SetActive(false);
        }

        // Colliders are cached so DoSelection can switch them per selection without repeated
        // GetComponent calls.
        povertyStarTooltipCollider = povertyStarImage.GetComponent<BoxCollider>();
        mentalStarTooltipCollider = mentalStarImage.GetComponent<BoxCollider>();
        veteranStarTooltipCollider = veteranStarImage.GetComponent<BoxCollider>();
        addictStarTooltipCollider = addictStarImage.GetComponent<BoxCollider>();
        abandonedStarTooltipCollider = abandonedStarImage.GetComponent<BoxCollider>();

        // A star appears only for classes whose max reality level is at least 1, e.g. a level of 0
        // leaves that badge inactive.
        povertyStarImage.gameObject.SetActive(ProgressionManager.instance.POVERTY_MAX_REALITY_LEVEL > 0);
        veteranStarImage.gameObject.SetActive(ProgressionManager.instance.VETERAN_MAX_REALITY_LEVEL > 0);
        addictStarImage.gameObject.SetActive(ProgressionManager.instance.ADDICT_MAX_REALITY_LEVEL > 0);
        mentalStarImage.gameObject.SetActive(ProgressionManager.instance.MENTAL_MAX_REALITY_LEVEL > 0);
        abandonedStarImage.gameObject.SetActive(ProgressionManager.instance.ABANDONED_MAX_REALITY_LEVEL > 0);

        // The gender goes back to MALE on each entry to the menu before theManager redraws its
        // reality display.
        ProgressionManager.instance.currentGender = GENDERS.MALE;
        theManager.UpdateRealityUI();

        // Fills the fact line once per menu start; other code can call DoDidYouKnowText again for
        // a new fact.
        DoDidYouKnowText();
    }

    /// <summary>
    /// Parameterless wrappers so UI events can call them; each passes one fixed class to
    /// SelectCharacter.
    /// </summary>
    public void SelectPoverty()
    {
        SelectCharacter(GameManager.CHARACTER_CLASS.POVERTY);
    }

    public void SelectVeteran()
    {
        SelectCharacter(GameManager.CHARACTER_CLASS.VETERAN);
    }

    public void SelectMental()
    {
        SelectCharacter(GameManager.CHARACTER_CLASS.MENTAL_ILLNESS);
    }

    public void SelectAbandoned()
    {
        SelectCharacter(GameManager.CHARACTER_CLASS.ABANDONED);
    }

    public void SelectAddict()
    {
        SelectCharacter(GameManager.CHARACTER_CLASS.ADDICT);
    }

    /// <summary>
    /// The previous class is read from ProgressionManager before the switch overwrites it, because
    /// the image lookup after the switch needs both old and new classes. A locked class plays
    /// NegClick and returns. Re-picking the current class returns silently. Only a real change
    /// plays BigClick, saves, chooses the visible images, refreshes the reality UI and restarts
    /// DoSelection.
    /// </summary>
    void SelectCharacter(GameManager.CHARACTER_CLASS theCharacter)
    {
        // Clicks during the swap phase are dropped with no sound and no state change.
        if (movingCharacters)
        {
            return;
        }

        GameManager.CHARACTER_CLASS previousCharacter = ProgressionManager.instance.currentCharacterClass;

        // On any early return below, currentSelectedCharacter is unchanged and the saved class is
        // untouched.
        previousSelectedCharacter = currentSelectedCharacter;

        switch (theCharacter)
        {
            case GameManager.CHARACTER_CLASS.POVERTY:

                // Poverty has no lock check, so it is always selectable.
                if (currentSelectedCharacter == povertyObject)
                {
                    return;
                }

                currentSelectedCharacter = povertyObject;
                ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.POVERTY;

                break;

            case GameManager.CHARACTER_CLASS.VETERAN:

                // A locked class gives the negative click and leaves the selection and saved data
                // as they were.
                if (!ProgressionManager.instance.veteranUnlocked)
                {
                    MusicManager.theMusicManager.NegClick();
                    return;
                }

                if (currentSelectedCharacter == veteranObject)
                {
                    return;
                }

                currentSelectedCharacter = veteranObject;
                ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.VETERAN;
                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:

                if (!ProgressionManager.instance.mentalUnlocked)
                {
                    MusicManager.theMusicManager.NegClick();
                    return;
                }

                if (currentSelectedCharacter == mentalObject)
                {
                    return;
                }

                currentSelectedCharacter = mentalObject;
                ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.MENTAL_ILLNESS;
                break;

            case GameManager.CHARACTER_CLASS.ABANDONED:

                if (!ProgressionManager.instance.abandonedUnlocked)
                {
                    MusicManager.theMusicManager.NegClick();
                    return;
                }

                if (currentSelectedCharacter == abandonedObject)
                {
                    return;
                }


                currentSelectedCharacter = abandonedObject;
                ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.ABANDONED;
                break;

            case GameManager.CHARACTER_CLASS.ADDICT:

                if (!ProgressionManager.instance.addictUnlocked)
                {
                    MusicManager.theMusicManager.NegClick();
                    return;
                }

                if (currentSelectedCharacter == addictObject)
                {
                    return;
                }

                currentSelectedCharacter = addictObject;
                ProgressionManager.instance.currentCharacterClass = GameManager.CHARACTER_CLASS.ADDICT;
                break;

            default:
                break;
        }

        // Reached only when the selection actually changed, so the save and animation below run
        // once per real change.
        MusicManager.theMusicManager.BigClick();

        // Persists the new currentCharacterClass immediately, before any animation.
        ProgressionManager.instance.SaveData();

        // Picks images from the set currently on screen, so DoSelection's fades act on what the
        // player sees. For example, with isFemaleVisual true, going from POVERTY to ADDICT gives
        // previous povertyImageFemale and current addictImageFemale.
        if (ProgressionManager.instance.isFemaleVisual)
        {
            switch (previousCharacter)
            {
                case GameManager.CHARACTER_CLASS.ABANDONED:
                    previousCharacterImage = abandonedImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.ADDICT:
                    previousCharacterImage = addictImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                    previousCharacterImage = mentalImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.POVERTY:
                    previousCharacterImage = povertyImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.VETERAN:
                    previousCharacterImage = veteranImageFemale;
                    break;

                default:
                    break;
            }

            switch (ProgressionManager.instance.currentCharacterClass)
            {
                case GameManager.CHARACTER_CLASS.ABANDONED:
                    currentCharacterImage = abandonedImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.ADDICT:
                    currentCharacterImage = addictImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                    currentCharacterImage = mentalImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.POVERTY:
                    currentCharacterImage = povertyImageFemale;
                    break;

                case GameManager.CHARACTER_CLASS.VETERAN:
                    currentCharacterImage = veteranImageFemale;
                    break;

                default:
                    break;
            }
        }
        else
        {
            switch (previousCharacter)
            {
                case GameManager.CHARACTER_CLASS.ABANDONED:
                    previousCharacterImage = abandonedImage;
                    break;

                case GameManager.CHARACTER_CLASS.ADDICT:
                    previousCharacterImage = addictImage;
                    break;

                case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                    previousCharacterImage = mentalImage;
                    break;

                case GameManager.CHARACTER_CLASS.POVERTY:
                    previousCharacterImage = povertyImage;
                    break;

                case GameManager.CHARACTER_CLASS.VETERAN:
                    previousCharacterImage = veteranImage;
                    break;

                default:
                    break;
            }

            switch (ProgressionManager.instance.currentCharacterClass)
            {
                case GameManager.CHARACTER_CLASS.ABANDONED:
                    currentCharacterImage = abandonedImage;
                    break;

                case GameManager.CHARACTER_CLASS.ADDICT:
                    currentCharacterImage = addictImage;
                    break;

                case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                    currentCharacterImage = mentalImage;
                    break;

                case GameManager.CHARACTER_CLASS.POVERTY:
                    currentCharacterImage = povertyImage;
                    break;

                case GameManager.CHARACTER_CLASS.VETERAN:
                    currentCharacterImage = veteranImage;
                    break;

                default:
                    break;
            }
        }

        // Redrawn after the class changes, because the reality display follows the current class.
        theManager.UpdateRealityUI();

        // StopAllCoroutines cancels an earlier DoSelection still fading, and any trans-button
        // fade, so two runs cannot pull the same alpha and colour values toward different targets.
        StopAllCoroutines();
        StartCoroutine(DoSelection());
    }

    /// <summary>
    /// Works in two phases. The first swaps the two portraits, fades the description and all other
    /// stars out, and snaps everything to its target once step passes 0.3. The second writes the
    /// new description and fades it, the selected star group and the gender buttons back in.
    /// </summary>
    IEnumerator DoSelection()
    {
        genderButtonGroup.blocksRaycasts = genderButtonGroup.interactable = false;

        movingCharacters = true;

        genderButtonGroup.alpha = 0;

        // Captured before anything moves, so the previous portrait can take exactly the spot the
        // new one leaves.
        Vector3 switchPosition = currentSelectedCharacter.transform.position;

        // The last sibling draws on top in a UI hierarchy, so the moving portrait passes over the
        // others.
        currentSelectedCharacter.transform.SetAsLastSibling();

        tooltipUIObject.transform.SetAsLastSibling();

        // Defaults to the poverty group; the switch replaces it for every other class. The loop
        // below uses it to skip fading the selected star group out.
        CanvasGroup theStarGroup = povertyStarGroup;

        povertyStarTooltipCollider.enabled = false;
        addictStarTooltipCollider.enabled = false;
        veteranStarTooltipCollider.enabled = false;
        mentalStarTooltipCollider.enabled = false;
        abandonedStarTooltipCollider.enabled = false;

        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.POVERTY:
                povertyStarTooltipCollider.enabled = true;
                break;

            case GameManager.CHARACTER_CLASS.VETERAN:
                theStarGroup = veteranStarGroup;
                veteranStarTooltipCollider.enabled = true;
                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                theStarGroup = mentalStarGroup;
                mentalStarTooltipCollider.enabled = true;
                break;

            case GameManager.CHARACTER_CLASS.ABANDONED:
                theStarGroup = abandonedStarGroup;
                abandonedStarTooltipCollider.enabled = true;
                break;

            case GameManager.CHARACTER_CLASS.ADDICT:
                theStarGroup = addictStarGroup;
                addictStarTooltipCollider.enabled = true;
                break;

            default:
                break;
        }

        // Each frame lerps from the current value toward the target by fraction step, so a growing
        // step gives an ease-out. step itself rises by deltaTime*0.4 after each yield.
        float step = 0;

        while (step < 1)
        {
            currentSelectedCharacter.transform.position = Vector3.Lerp(currentSelectedCharacter.transform.position, selectedPosition, step);
            previousSelectedCharacter.transform.position = Vector3.Lerp(previousSelectedCharacter.transform.position, switchPosition, step);


            currentCharacterImage.color = Color.Lerp(currentCharacterImage.color, Color.white, step);
            previousCharacterImage.color = Color.Lerp(previousCharacterImage.color, unlockedColour, step);


            descriptionText.color = Color.Lerp(descriptionText.color, Color.clear, step);

            if (theStarGroup != povertyStarGroup)
            {
                povertyStarGroup.alpha = Mathf.Lerp(povertyStarGroup.alpha, 0, step);
            }

            if (theStarGroup != addictStarGroup)
            {
                addictStarGroup.alpha = Mathf.Lerp(addictStarGroup.alpha, 0, step);
            }

            if (theStarGroup != veteranStarGroup)
            {
                veteranStarGroup.alpha = Mathf.Lerp(veteranStarGroup.alpha, 0, step);
            }

            if (theStarGroup != abandonedStarGroup)
            {
                abandonedStarGroup.alpha = Mathf.Lerp(abandonedStarGroup.alpha, 0, step);
            }

            if (theStarGroup != mentalStarGroup)
            {
                mentalStarGroup.alpha = Mathf.Lerp(mentalStarGroup.alpha, 0, step);
            }

            // At 60 fps, step grows by about 0.0067 per frame and passes 0.3 after roughly 45
            // frames (about 0.75 s). Every value is then snapped to its target, and step is set to
            // 1 so the loop ends after this frame's yield.
            if (step > 0.3f)
            {
                currentSelectedCharacter.transform.position = selectedPosition;
                previousSelectedCharacter.transform.position = switchPosition;

                currentCharacterImage.color = Color.white;

                povertyStarGroup.alpha = 0;
                mentalStarGroup.alpha = 0;
                veteranStarGroup.alpha = 0;
                abandonedStarGroup.alpha = 0;
                addictStarGroup.alpha = 0;

                previousCharacterImage.color = unlockedColour;

                step = 1;

                movingCharacters = false;
            }

            // Waits one frame. Because the first pass runs with step 0, it changes nothing on
            // screen.
            yield return null;

            step += Time.deltaTime * 0.4f;
        }

        // Also clears the flag when step jumps from at most 0.3 to 1 or more without hitting the
        // snap branch. That needs a single frame of about 1.75 s or longer.
        movingCharacters = false;

        // The text is swapped while descriptionText is fully clear, so the old and new
        // descriptions never show together.
        SetDescriptionText();

        // The gender buttons accept input again from the start of the fade-in, not after it
        // finishes.
        genderButtonGroup.interactable = genderButtonGroup.blocksRaycasts = true;

        step = 0;

        // The rate here is 0.8 per second, so this phase lasts about 1.25 s. There is no snap; the
        // values converge as the lerp fraction approaches 1.
        while (step < 1)
        {
            descriptionText.color = Color.Lerp(descriptionText.color, Color.white, step);
            theStarGroup.alpha = Mathf.Lerp(theStarGroup.alpha, 1, step);
            genderButtonGroup.alpha = Mathf.Lerp(genderButtonGroup.alpha, 1, step);


            yield return null;

            step += Time.deltaTime * 0.8f;
        }
    }

    /// <summary>
    /// One fixed description per class. An unknown class leaves the previous text in place.
    /// </summary>
    void SetDescriptionText()
    {
        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.POVERTY:
                descriptionText.text = "The default experience. Starts with £5";
                break;

            case GameManager.CHARACTER_CLASS.VETERAN:
                descriptionText.text = "Starts with a random item of clothing, £7 & unique maladies";
                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                descriptionText.text = "Starts with £12 & 2 random mental maladies";
                break;

            case GameManager.CHARACTER_CLASS.ABANDONED:
                descriptionText.text = "Starts with supplies, earn perks faster & unique maladies";
                break;

            case GameManager.CHARACTER_CLASS.ADDICT:
                descriptionText.text = "Starts with cigarettes & unique addiction maladies";
                break;

            default:
                break;
        }
    }

    public void DoDidYouKnowText()
    {
        didYouKnowText.text = GetDidYouKnowString();
    }

    /// <summary>
    /// The integer Random.Range excludes its maximum, so random is 0 to 12. A roll of 12 falls to
    /// default and keeps the initial string, giving each of the 13 facts a 1-in-13 chance.
    /// </summary>
    string GetDidYouKnowString()
    {
        string didYouKnow = "DID YOU KNOW: Nearly half of foster children without a family become homeless after leaving care";

        int random = Random.Range(0, 13);

        switch (random)
        {
            case 0:
                didYouKnow = "DID YOU KNOW: Escape from abusive or broken relationships is the leading cause of homelessness among women";
                break;

            case 1:
                didYouKnow = "DID YOU KNOW: The average life expectancy of a homeless person is 44";
                break;

            case 2:
                didYouKnow = "DID YOU KNOW: Homeless people are more than 5 times as likely to suffer from mental illness";
                break;

            case 3:
                didYouKnow = "DID YOU KNOW: Approximatetely 1 in 10 homeless have reported being urinated on by the public";
                break;

            case 4:
                didYouKnow = "DID YOU KNOW: More than 3 in 10 women are sexually assaulted after becoming homeless";
                break;

            case 5:
                didYouKnow = "DID YOU KNOW: Begging, loitering or vagrancy is illegal and can get you arrested in many cities across the world, including New York and London";
                break;

            case 6:
                didYouKnow = "DID YOU KNOW: Recycling is a major source of income for homeless in certain parts of the USA and Asia. But it's rarely seen elsewhere";
                break;

            case 7:
                didYouKnow = "DID YOU KNOW: Many homeless use drugs as a way to self-medicate their physical or mental health, as access to medical services is uncommon";
                break;

            case 8:
                didYouKnow = "DID YOU KNOW: Approximately 1 in 4 homeless people suffer from arthritis or another chronic pain condition";
                break;

            case 9:
                didYouKnow = "DID YOU KNOW: Approximately 1 in 4 homeless are children";
                break;

            case 10:
                didYouKnow = "DID YOU KNOW: Most homeless aren't seen on the streets, they stay hidden in hostels, libraries or social housing services";
                break;

            case 11:
                didYouKnow = "DID YOU KNOW: A Lack of low-income housing in cities is one of the leading causes of homelessness";
                break;

            default:
                break;
        }

        return didYouKnow;
    }

    /// <summary>
    /// Moves currentGender to the next enum value, wrapping from OTHER back to MALE. It then
    /// updates the icons and trans button, re-picks the selected class's image, and recolours both
    /// portrait sets.
    /// </summary>
    public void ToggleGender()
    {
        if(ProgressionManager.instance.currentGender == GENDERS.OTHER)
        {
            ProgressionManager.instance.currentGender = GENDERS.MALE;
        }
        else
        {
            ProgressionManager.instance.currentGender += 1;
        }

        // Cleared on every toggle; only the OTHER case turns it back on.
        visageText.enabled = false;

        switch (ProgressionManager.instance.currentGender)
        {
            case GENDERS.MALE:
                // Both fades are stopped by name before one is started, so they never run
                // together. Stopping by string matches the string form used to start them.
                StopCoroutine("FadeInTransButton");
                StopCoroutine("FadeOutTransButton");
                StartCoroutine("FadeOutTransButton");
                ProgressionManager.instance.isFemaleVisual = false;
                genderIcon.sprite = maleSprite;
                break;

            // Only MALE and FEMALE set isFemaleVisual. TRANS and OTHER keep the current visual,
            // which TransButton can then flip.
            case GENDERS.FEMALE:
                ProgressionManager.instance.isFemaleVisual = true;
                genderIcon.sprite = femaleSprite;
                transImage.sprite = femaleSprite;
                break;

            case GENDERS.TRANS:
                StopCoroutine("FadeOutTransButton");
                StopCoroutine("FadeInTransButton");
                StartCoroutine("FadeInTransButton");
                transToImage.sprite = chevronSprite;
                genderIcon.sprite = transSprite;
                break;

            case GENDERS.OTHER:
                transToImage.sprite = chevronSprite;
                genderIcon.sprite = enbySprite;
                transImage.sprite = number1;
                visageText.enabled = true;
                break;

            default:
                break;
        }

        // Picks the selected class's image from the set that matches the visual flag set just
        // above.
        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.ABANDONED:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = abandonedImageFemale;
                }
                else
                {
                    currentCharacterImage = abandonedImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.ADDICT:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = addictImageFemale;
                }
                else
                {
                    currentCharacterImage = addictImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = mentalImageFemale;
                }
                else
                {
                    currentCharacterImage = mentalImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.POVERTY:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = povertyImageFemale;
                }
                else
                {
                    currentCharacterImage = povertyImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.VETERAN:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = veteranImageFemale;
                }
                else
                {
                    currentCharacterImage = veteranImage;
                }
                break;

            default:
                break;
        }

        // The visible set gets white for the selected class, unlockedColour for unlocked others
        // and black for locked ones. The matching image in the other set is made clear. Poverty is
        // treated as always unlocked.
        if (ProgressionManager.instance.isFemaleVisual)
        {
            abandonedImage.color = Color.clear;

            if (ProgressionManager.instance.abandonedUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
                {
                    abandonedImageFemale.color = Color.white;
                }
                else
                {
                    abandonedImageFemale.color = unlockedColour;
                }
            }
            else
            {
                abandonedImageFemale.color = Color.black;
            }

            addictImage.color = Color.clear;

            if (ProgressionManager.instance.addictUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ADDICT)
                {
                    addictImageFemale.color = Color.white;
                }
                else
                {
                    addictImageFemale.color = unlockedColour;
                }
            }
            else
            {
                addictImageFemale.color = Color.black;
            }

            povertyImage.color = Color.clear;

            if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.POVERTY)
            {
                povertyImageFemale.color = Color.white;
            }
            else
            {
                povertyImageFemale.color = unlockedColour;
            }

            mentalImage.color = Color.clear;

            if (ProgressionManager.instance.mentalUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.MENTAL_ILLNESS)
                {
                    mentalImageFemale.color = Color.white;
                }
                else
                {
                    mentalImageFemale.color = unlockedColour;
                }
            }
            else
            {
                mentalImageFemale.color = Color.black;
            }

            veteranImage.color = Color.clear;

            if (ProgressionManager.instance.veteranUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.VETERAN)
                {
                    veteranImageFemale.color = Color.white;
                }
                else
                {
                    veteranImageFemale.color = unlockedColour;
                }
            }
            else
            {
                veteranImageFemale.color = Color.black;
            }

            // Remaps previousCharacterImage into the visible set as well, keeping it in the same
            // set as currentCharacterImage.
            if(previousCharacterImage == abandonedImage)
            {
                previousCharacterImage = abandonedImageFemale;
            }
            if(previousCharacterImage == povertyImage)
            {
                previousCharacterImage = povertyImageFemale;
            }
            if(previousCharacterImage == mentalImage)
            {
                previousCharacterImage = mentalImageFemale;
            }
            if(previousCharacterImage == addictImage)
            {
                previousCharacterImage = addictImageFemale;
            }
            if(previousCharacterImage == veteranImage)
            {
                previousCharacterImage = veteranImageFemale;
            }

        }
        else
        {
            if (ProgressionManager.instance.abandonedUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
                {
                    abandonedImage.color = Color.white;
                }
                else
                {
                    abandonedImage.color = unlockedColour;
                }
            }
            else
            {
                abandonedImage.color = Color.black;
            }

            abandonedImageFemale.color = Color.clear;

            if (ProgressionManager.instance.addictUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ADDICT)
                {
                    addictImage.color = Color.white;
                }
                else
                {
                    addictImage.color = unlockedColour;
                }
            }
            else
            {
                addictImage.color = Color.black;
            }

            addictImageFemale.color = Color.clear;

            if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.POVERTY)
            {
                povertyImage.color = Color.white;
            }
            else
            {
                povertyImage.color = unlockedColour;
            }

            povertyImage.color = unlockedColour;
            povertyImageFemale.color = Color.clear;

            if (ProgressionManager.instance.mentalUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.MENTAL_ILLNESS)
                {
                    mentalImage.color = Color.white;
                }
                else
                {
                    mentalImage.color = unlockedColour;
                }
            }
            else
            {
                mentalImage.color = Color.black;
            }

            mentalImageFemale.color = Color.clear;

            if (ProgressionManager.instance.veteranUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.VETERAN)
                {
                    veteranImage.color = Color.white;
                }
                else
                {
                    veteranImage.color = unlockedColour;
                }
            }
            else
            {
                veteranImage.color = Color.black;
            }

            veteranImageFemale.color = Color.clear;

            if (previousCharacterImage == abandonedImageFemale)
            {
                previousCharacterImage = abandonedImage;
            }
            if (previousCharacterImage == povertyImageFemale)
            {
                previousCharacterImage = povertyImage;
            }
            if (previousCharacterImage == mentalImageFemale)
            {
                previousCharacterImage = mentalImage;
            }
            if (previousCharacterImage == addictImageFemale)
            {
                previousCharacterImage = addictImage;
            }
            if (previousCharacterImage == veteranImageFemale)
            {
                previousCharacterImage = veteranImage;
            }
        }

        // Whatever the per-class branches above assigned, the selected class's visible image ends
        // white.
        currentCharacterImage.color = Color.white;
    }

    /// <summary>
    /// Interaction is enabled at once. Alpha then eases toward 1 as step rises by 2*deltaTime per
    /// frame, so the fade takes about 0.5 s at any frame rate.
    /// </summary>
    IEnumerator FadeInTransButton()
    {
        transGroup.interactable = transGroup.blocksRaycasts = true;

        float step = 0;

        while(step < 1)
        {
            transGroup.alpha = Mathf.Lerp(transGroup.alpha, 1, step);

            yield return null;

            step += Time.deltaTime * 2;
        }
    }

    /// <summary>
    /// Interaction is disabled first, so the button cannot be pressed while it fades over about 0.5
    /// s.
    /// </summary>
    IEnumerator FadeOutTransButton()
    {
        transGroup.interactable = transGroup.blocksRaycasts = false;

        float step = 0;

        while (step < 1)
        {
            transGroup.alpha = Mathf.Lerp(transGroup.alpha, 0, step);

            yield return null;

            step += Time.deltaTime * 2;
        }
    }

    /// <summary>
    /// Flips isFemaleVisual without changing currentGender, then applies the same image re-pick and
    /// two-set recolouring as ToggleGender. transImage shows the visual now in use: the female or
    /// male sprite, or number1 and number2 for OTHER.
    /// </summary>
    public void TransButton ()
    {
        ProgressionManager.instance.isFemaleVisual = !ProgressionManager.instance.isFemaleVisual;

        if(ProgressionManager.instance.isFemaleVisual)
        {
            if (ProgressionManager.instance.currentGender == GENDERS.OTHER)
            {
                transImage.sprite = number1;
            }
            else
            {
                transImage.sprite = femaleSprite;
            }
        }
        else
        {
            if (ProgressionManager.instance.currentGender == GENDERS.OTHER)
            {
                transImage.sprite = number2;
            }
            else
            {
                transImage.sprite = maleSprite;
            }
        }

        // Re-picks currentCharacterImage for the flipped visual, so the final white assignment
        // below lands on an on-screen image.
        switch (ProgressionManager.instance.currentCharacterClass)
        {
            case GameManager.CHARACTER_CLASS.ABANDONED:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = abandonedImageFemale;
                }
                else
                {
                    currentCharacterImage = abandonedImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.ADDICT:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = addictImageFemale;
                }
                else
                {
                    currentCharacterImage = addictImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = mentalImageFemale;
                }
                else
                {
                    currentCharacterImage = mentalImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.POVERTY:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = povertyImageFemale;
                }
                else
                {
                    currentCharacterImage = povertyImage;
                }
                break;

            case GameManager.CHARACTER_CLASS.VETERAN:
                if (ProgressionManager.instance.isFemaleVisual)
                {
                    currentCharacterImage = veteranImageFemale;
                }
                else
                {
                    currentCharacterImage = veteranImage;
                }
                break;

            default:
                break;
        }

        // Same colouring as in ToggleGender: white for selected, unlockedColour for unlocked,
        // black for locked, and clear for the hidden set.
        if (ProgressionManager.instance.isFemaleVisual)
        {
            abandonedImage.color = Color.clear;

            if (ProgressionManager.instance.abandonedUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
                {
                    abandonedImageFemale.color = Color.white;
                }
                else
                {
                    abandonedImageFemale.color = unlockedColour;
                }
            }
            else
            {
                abandonedImageFemale.color = Color.black;
            }

            addictImage.color = Color.clear;

            if (ProgressionManager.instance.addictUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ADDICT)
                {
                    addictImageFemale.color = Color.white;
                }
                else
                {
                    addictImageFemale.color = unlockedColour;
                }
            }
            else
            {
                addictImageFemale.color = Color.black;
            }

            povertyImage.color = Color.clear;

            if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.POVERTY)
            {
                povertyImageFemale.color = Color.white;
            }
            else
            {
                povertyImageFemale.color = unlockedColour;
            }

            mentalImage.color = Color.clear;

            if (ProgressionManager.instance.mentalUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.MENTAL_ILLNESS)
                {
                    mentalImageFemale.color = Color.white;
                }
                else
                {
                    mentalImageFemale.color = unlockedColour;
                }
            }
            else
            {
                mentalImageFemale.color = Color.black;
            }

            veteranImage.color = Color.clear;

            if (ProgressionManager.instance.veteranUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.VETERAN)
                {
                    veteranImageFemale.color = Color.white;
                }
                else
                {
                    veteranImageFemale.color = unlockedColour;
                }
            }
            else
            {
                veteranImageFemale.color = Color.black;
            }

            // Keeps previousCharacterImage in the visible set after the flip, the same as
            // currentCharacterImage.
            if (previousCharacterImage == abandonedImage)
            {
                previousCharacterImage = abandonedImageFemale;
            }
            if (previousCharacterImage == povertyImage)
            {
                previousCharacterImage = povertyImageFemale;
            }
            if (previousCharacterImage == mentalImage)
            {
                previousCharacterImage = mentalImageFemale;
            }
            if (previousCharacterImage == addictImage)
            {
                previousCharacterImage = addictImageFemale;
            }
            if (previousCharacterImage == veteranImage)
            {
                previousCharacterImage = veteranImageFemale;
            }

        }
        else
        {
            if (ProgressionManager.instance.abandonedUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ABANDONED)
                {
                    abandonedImage.color = Color.white;
                }
                else
                {
                    abandonedImage.color = unlockedColour;
                }
            }
            else
            {
                abandonedImage.color = Color.black;
            }

            abandonedImageFemale.color = Color.clear;

            if (ProgressionManager.instance.addictUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.ADDICT)
                {
                    addictImage.color = Color.white;
                }
                else
                {
                    addictImage.color = unlockedColour;
                }
            }
            else
            {
                addictImage.color = Color.black;
            }

            addictImageFemale.color = Color.clear;

            if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.POVERTY)
            {
                povertyImage.color = Color.white;
            }
            else
            {
                povertyImage.color = unlockedColour;
            }

            povertyImage.color = unlockedColour;
            povertyImageFemale.color = Color.clear;

            if (ProgressionManager.instance.mentalUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.MENTAL_ILLNESS)
                {
                    mentalImage.color = Color.white;
                }
                else
                {
                    mentalImage.color = unlockedColour;
                }
            }
            else
            {
                mentalImage.color = Color.black;
            }

            mentalImageFemale.color = Color.clear;

            if (ProgressionManager.instance.veteranUnlocked)
            {
                if (ProgressionManager.instance.currentCharacterClass == GameManager.CHARACTER_CLASS.VETERAN)
                {
                    veteranImage.color = Color.white;
                }
                else
                {
                    veteranImage.color = unlockedColour;
                }
            }
            else
            {
                veteranImage.color = Color.black;
            }

            veteranImageFemale.color = Color.clear;

            // Moves previousCharacterImage back to the male set when the visual returns to male.
            if (previousCharacterImage == abandonedImageFemale)
            {
                previousCharacterImage = abandonedImage;
            }
            if (previousCharacterImage == povertyImageFemale)
            {
                previousCharacterImage = povertyImage;
            }
            if (previousCharacterImage == mentalImageFemale)
            {
                previousCharacterImage = mentalImage;
            }
            if (previousCharacterImage == addictImageFemale)
            {
                previousCharacterImage = addictImage;
            }
            if (previousCharacterImage == veteranImageFemale)
            {
                previousCharacterImage = veteranImage;
            }
        }

        // The selected class's visible image ends white after all the per-class assignments above.
        currentCharacterImage.color = Color.white;
    }
}
