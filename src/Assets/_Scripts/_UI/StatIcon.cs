/*
 * Drives one status icon in the UI. ShowIcon picks a sprite and tooltip type for a STAT_TYPE,
 * raises the matching flag on StatIconManager.instance, punches the icon's scale and position with
 * iTween, and starts a colour flash. Hide disables the icon and clears that flag again. The flash
 * runs as the DoFlash coroutine, which for four types hands over to the self-repeating DoPulse.
 * ShowIcon and Hide share thisType, which Hide reads to know which flag to clear, and
 * currentPulseColour, which ShowIcon sets before DoFlash reads it. Start must run first, since it
 * caches the Image, TooltipObject and BoxCollider2D that every other method uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatIcon : MonoBehaviour {

    /// <summary>
    /// NOTHING marks an idle icon and is set by Start and by Hide. It has no branch in ShowIcon, so
    /// showing it keeps the previous sprite and tooltip type.
    /// </summary>
    public enum STAT_TYPE
    {
        NOTHING,
        HUNGRY,
        SICK,
        EXPOSED,
        DOG_HUNGRY,
        DRUNK,
        RAIN,
        BEGGING_WARNING,
        DEO,
        LAY_LOW,
        BAD_HYGIENE,
        COFFEE,
        SANITIZER,
        WARMED,
        ILL_PREVENT,
        ILL_NEGATE,
        BRAIN_DRAIN,
        LIBRARY_BOOK,
        MANIC,
        DEPRESSIVE,
        PEP_DRINK,
        PERIOD
    }

    /// <summary>
    /// Set true by ShowIcon and false by Hide; this class writes it but never reads it.
    /// </summary>
    public bool isShowing = false;
    /// <summary>
    /// One sprite per shown type, assigned in the Inspector. BEGGING_WARNING uses crimeSprite.
    /// </summary>
    public Sprite hungrySprite;
    public Sprite sickSprite;
    public Sprite exposedSprite;
    public Sprite drunkSprite;
    public Sprite rainSprite;
    public Sprite dogHungerSprite;
    public Sprite crimeSprite;
    public Sprite deoSprite;
    public Sprite layingLowSprite;
    public Sprite badHygieneSprite;
    public Sprite coffeeSprite;
    public Sprite sanitizerSprite;
    public Sprite warmedSprite;
    public Sprite illNegateSprite;
    public Sprite illPreventSprite;
    public Sprite brainDrainSprite;
    public Sprite libraryBookSprite;
    public Sprite manicSprite;
    public Sprite depressiveSprite;
    public Sprite pepSprite;
    public Sprite periodSprite;

    /// <summary>
    /// The type currently shown. Hide reads it to choose which StatIconManager flag to clear, and
    /// DoFlash reads it to decide whether to keep pulsing.
    /// </summary>
    public STAT_TYPE thisType = STAT_TYPE.NOTHING;
    Image theImage;
    /// <summary>
    /// Peak colour of DoFlash: red by default, or green for the types that set useStandardShake in
    /// ShowIcon. DoPulse does not use it and always pulses red.
    /// </summary>
    Color currentPulseColour = Color.red;
    TooltipObject theTooltip;
    BoxCollider2D theCollider;
    /// <summary>
    /// Rest position captured in Start. ShowIcon snaps back to it before each punch, so an
    /// interrupted PunchPosition cannot leave a growing offset.
    /// </summary>
    Vector3 origPos;

    // Use this for initialization
    void Start () {
        theCollider = GetComponent<BoxCollider2D>();
        theImage = GetComponent<Image>();
        theTooltip = GetComponent<TooltipObject>();
        // Overrides any value set in the Inspector, so the icon starts idle.
        thisType = STAT_TYPE.NOTHING;
        origPos = transform.localPosition;
	}

    /// <summary>
    /// Each type check is a separate if, and the enum values are distinct, so at most one branch
    /// runs. Every branch sets the tooltip type, the sprite and the matching StatIconManager flag,
    /// which Hide clears again.
    /// </summary>
    public void ShowIcon(STAT_TYPE theType)
    {
        // Reset first, so a green colour from an earlier show does not carry over to a type
        // without useStandardShake.
        currentPulseColour = Color.red;
        theTooltip.enabled = true;
        thisType = theType;
        // Set by the DEO, COFFEE, SANITIZER, WARMED, ILL_NEGATE, ILL_PREVENT and LIBRARY_BOOK
        // branches. Despite the name, it only turns the flash green; the punch tweens are the same
        // for every type.
        bool useStandardShake = false;
        if (theType == STAT_TYPE.HUNGRY)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_HUNGRY;
            theImage.sprite = hungrySprite;
            StatIconManager.instance.hungerDone = true;
        }
        // MANIC and DEPRESSIVE share bipolarDone, so a single flag covers either mood icon.
        if (theType == STAT_TYPE.MANIC)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.MANIC;
            theImage.sprite = manicSprite;
            StatIconManager.instance.bipolarDone = true;
        }
        if (theType == STAT_TYPE.PERIOD)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.PERIOD;
            theImage.sprite = periodSprite;
            StatIconManager.instance.periodDone = true;
        }
        if (theType == STAT_TYPE.PEP_DRINK)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.PEP_DRINK;
            theImage.sprite = pepSprite;
            StatIconManager.instance.pepDrinkDone = true;
        }
        if (theType == STAT_TYPE.DEPRESSIVE)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.DEPRESSIVE;
            theImage.sprite = depressiveSprite;
            StatIconManager.instance.bipolarDone = true;
        }
        if (theType == STAT_TYPE.BAD_HYGIENE)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_BADHYGIENE;
            theImage.sprite = badHygieneSprite;
            StatIconManager.instance.badHygieneDone = true;
        }
        if (theType == STAT_TYPE.LAY_LOW)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_LAYLOW;
            theImage.sprite = layingLowSprite;
            StatIconManager.instance.layingLowDone = true;
        }
        if (theType == STAT_TYPE.SICK)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_SICK;
            theImage.sprite = sickSprite;
            StatIconManager.instance.sickDone = true;
        }
        if (theType == STAT_TYPE.EXPOSED)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_EXPOSED;
            theImage.sprite = exposedSprite;
            StatIconManager.instance.exposedDone = true;
        }
        if (theType == STAT_TYPE.DRUNK)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_DRUNK;            
            theImage.sprite = drunkSprite;
            StatIconManager.instance.drunkDone = true;
        }
        if (theType == STAT_TYPE.RAIN)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_RAIN;
            theImage.sprite = rainSprite;
            StatIconManager.instance.rainDone = true;
        }
        if (theType == STAT_TYPE.DOG_HUNGRY)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_DOG_HUNGRY;
            theImage.sprite = dogHungerSprite;
            StatIconManager.instance.dogHungerDone = true;
        }
        if (theType == STAT_TYPE.BEGGING_WARNING)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_POLICEWARNING;
            theImage.sprite = crimeSprite;
            StatIconManager.instance.begWarningDone = true;
        }
        if (theType == STAT_TYPE.DEO)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.TYPE_DEO;
            theImage.sprite = deoSprite;
            StatIconManager.instance.deoDone = true;
            useStandardShake = true;
        }
        if (theType == STAT_TYPE.COFFEE)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.COFFEE_STATUS;
            theImage.sprite = coffeeSprite;
            StatIconManager.instance.coffeeDone = true;
            useStandardShake = true;
        }
        if (theType == STAT_TYPE.SANITIZER)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.SANITIZER_STATUS;
            theImage.sprite = sanitizerSprite;
            StatIconManager.instance.sanitizerDone = true;
            useStandardShake = true;
        }
        if (theType == STAT_TYPE.WARMED)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.WARMED;
            theImage.sprite = warmedSprite;
            StatIconManager.instance.warmedDone = true;
            useStandardShake = true;
        }
        if(theType == STAT_TYPE.ILL_NEGATE)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.ILL_NEGATE;
            theImage.sprite = illNegateSprite;
            StatIconManager.instance.illNegateDone = true;
            useStandardShake = true;
        }
        if(theType == STAT_TYPE.ILL_PREVENT)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.ILL_PREVENT;
            theImage.sprite = illPreventSprite;
            StatIconManager.instance.illPreventDone = true;
            useStandardShake = true;
        }
        if(theType == STAT_TYPE.BRAIN_DRAIN)
        {
            theTooltip.theType = Tooltip.TIP_TYPE.BRAIN_DRAIN;
            theImage.sprite = brainDrainSprite;
            StatIconManager.instance.brainDrainDone = true;
        }
        if(theType == STAT_TYPE.LIBRARY_BOOK)
        {
            // The tooltip type follows the book effect currently set on LibraryMenu.instance. An
            // effect not listed here leaves the tooltip type from the icon's previous use.
            switch (LibraryMenu.instance.currentBookEffect)
            {
                case BOOK_EFFECTS.CONCENTRATION:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_CONCENTRATION;
                    break;
                case BOOK_EFFECTS.IDEALISM:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_IDEALISM;
                    break;
                case BOOK_EFFECTS.INSPIRATION:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_INSPIRATION;
                    break;
                case BOOK_EFFECTS.MUSIC_THEORY:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_MUSIC_THEORY;
                    break;
                case BOOK_EFFECTS.PEOPLE_SKILLS:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_PEOPLE_SKILLS;
                    break;
                case BOOK_EFFECTS.REALISM:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_REALISM;
                    break;
                case BOOK_EFFECTS.SCRAP_MASTER:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_SCRAP_MASTER;
                    break;
                case BOOK_EFFECTS.SURVIVAL_SKILLS:
                    theTooltip.theType = Tooltip.TIP_TYPE.LIBRARY_SURVIVAL_SKILLS;
                    break;
            }

            theImage.sprite = libraryBookSprite;
            StatIconManager.instance.libraryDone = true;
            useStandardShake = true;
        }
        if (useStandardShake)
        {
            currentPulseColour = Color.green;
        }
        // Restores position and scale and stops running tweens before starting new punches.
        // Without this, a second ShowIcon during a punch would start from the displaced transform.
        transform.localPosition = origPos;
        isShowing = true;
        theImage.enabled = true;
        theCollider.enabled = true;
        iTween.Stop(gameObject);
        transform.localScale = Vector3.one;
        // Punches the scale by 1.085 on each axis over 1.65 s and the position 0.9 units downward
        // over 2.15 s. iTween punches swing back to the starting values.
        iTween.PunchScale(gameObject, new Vector3(1.085f, 1.085f, 1.085f), 1.65f);
        iTween.PunchPosition(gameObject, new Vector3(0f, -.9f, 0), 2.15f);
        
        // Starts from white, the colour both coroutines fade back to.
        theImage.color = Color.white;
        // A coroutine cannot be started on an inactive GameObject. When the icon is inactive in
        // the hierarchy, the flash is deferred to CheckToDoFlash instead.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("DoFlash");
        }
        else
        {
            Invoke("CheckToDoFlash", 1f);
        }
        
    }

    /// <summary>
    /// Checks once a second until the GameObject is active, then starts the flash. It reschedules
    /// itself for as long as the object stays inactive.
    /// </summary>
    void CheckToDoFlash()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine("DoFlash");
        }
        else
        {
            Invoke("CheckToDoFlash", 1f);
        }
    }

    /// <summary>
    /// Each loop lasts about 0.5 s because t grows by twice the frame time. The image fades white
    /// to red, then back, and the coroutine starts a fresh copy of itself. Only StopAllCoroutines
    /// in Hide ends the cycle.
    /// </summary>
    IEnumerator DoPulse()
    {
        Color returnColour = Color.white;
        for (float t = 0f; t < 1; t += Time.deltaTime * 2f)
        {
            theImage.color = Color.Lerp(returnColour, Color.red, t);
            yield return null;
        }
        for (float t = 0f; t < 1; t += Time.deltaTime * 2f)
        {
            // Lerping from the current colour rather than from red means each frame closes a
            // fraction t of the remaining gap. The colour therefore nears white faster than a
            // straight fade would.
            theImage.color = Color.Lerp(theImage.color, returnColour, t);
            yield return null;
        }
        StartCoroutine("DoPulse");
    }

    /// <summary>
    /// Three flashes from white to currentPulseColour, each slower than the last. The six loops
    /// last about 1/12, 1/12, 1/8, 1/4, 1/4 and 1 s, roughly 1.8 s in total, because each loop ends
    /// once t, grown by the frame time times its rate, reaches 1.
    /// </summary>
    IEnumerator DoFlash()
    {
        theImage.color = Color.white;
        Color returnColour = Color.white;
        for (float t = 0f; t < 1; t += Time.deltaTime * 12f)
        {
            theImage.color = Color.Lerp(returnColour, currentPulseColour, t);
            yield return null;
        }
        for (float t = 0f; t < 1; t += Time.deltaTime * 12f)
        {
            theImage.color = Color.Lerp(theImage.color, returnColour, t);
            yield return null;
        }       
        for (float t = 0f; t < 1; t += Time.deltaTime *8f)
        {
            theImage.color = Color.Lerp(returnColour, currentPulseColour, t);
            yield return null;
        }
        for (float t = 0f; t < 1; t += Time.deltaTime * 4f)
        {
            theImage.color = Color.Lerp(theImage.color, returnColour, t);
            yield return null;
        }
        for (float t = 0f; t < 1; t += Time.deltaTime * 4f)
        {
            theImage.color = Color.Lerp(returnColour, currentPulseColour, t);
            yield return null;
        }
        for (float t = 0f; t < 1; t += Time.deltaTime * 1f)
        {
            theImage.color = Color.Lerp(theImage.color, returnColour, t);
            yield return null;
        }

        // Only BRAIN_DRAIN, RAIN, EXPOSED and HUNGRY go on to pulse after the flash. Every other
        // type ends on white. The check is skipped if the object went inactive during the flash.
        if (gameObject.activeInHierarchy)
        {
            if(thisType == STAT_TYPE.BRAIN_DRAIN || thisType == STAT_TYPE.RAIN || thisType == STAT_TYPE.EXPOSED || thisType == STAT_TYPE.HUNGRY)
            StartCoroutine("DoPulse");
        }
    }

    /// <summary>
    /// Disables the image, tooltip and collider, so the icon is neither drawn nor hit. Also clears
    /// the StatIconManager flag set by the matching ShowIcon branch.
    /// </summary>
    public void Hide()
    {
        isShowing = false;
        theImage.enabled = false;
        theTooltip.enabled = false;
        theCollider.enabled = false;
        // MANIC and DEPRESSIVE both clear bipolarDone, mirroring ShowIcon.
        if (thisType == STAT_TYPE.MANIC)
        {
            StatIconManager.instance.bipolarDone = false;
        }
        if (thisType == STAT_TYPE.DEPRESSIVE)
        {
            StatIconManager.instance.bipolarDone = false;
        }
        if (thisType == STAT_TYPE.EXPOSED)
        {
            StatIconManager.instance.exposedDone = false;
        }
        if (thisType == STAT_TYPE.HUNGRY)
        {
            StatIconManager.instance.hungerDone = false;           
        }
        if(thisType == STAT_TYPE.SICK)
        {
            StatIconManager.instance.sickDone = false;
        }
        if(thisType == STAT_TYPE.DRUNK)
        {
            StatIconManager.instance.drunkDone = false;
        }
        if(thisType == STAT_TYPE.RAIN)
        {
            StatIconManager.instance.rainDone = false;
        }
        if (thisType == STAT_TYPE.LAY_LOW)
        {
            StatIconManager.instance.layingLowDone = false;
        }
        if (thisType == STAT_TYPE.BEGGING_WARNING)
        {
            StatIconManager.instance.begWarningDone = false;
        }
        if (thisType == STAT_TYPE.DOG_HUNGRY)
        {
            StatIconManager.instance.dogHungerDone = false;
        }
        if (thisType == STAT_TYPE.BAD_HYGIENE)
        {
            StatIconManager.instance.badHygieneDone = false;
        }
        if (thisType == STAT_TYPE.COFFEE)
        {
            StatIconManager.instance.coffeeDone = false;
        }
        if (thisType == STAT_TYPE.SANITIZER)
        {
            StatIconManager.instance.sanitizerDone = false;
        }
        if (thisType == STAT_TYPE.WARMED)
        {
            StatIconManager.instance.warmedDone = false;
        }
        if(thisType == STAT_TYPE.ILL_NEGATE)
        {
            StatIconManager.instance.illNegateDone = false;
        }
        if (thisType == STAT_TYPE.ILL_PREVENT)
        {
            StatIconManager.instance.illPreventDone = false;
        }
        if (thisType == STAT_TYPE.BRAIN_DRAIN)
        {
            StatIconManager.instance.brainDrainDone = false;
        }
        if(thisType == STAT_TYPE.LIBRARY_BOOK)
        {
            StatIconManager.instance.libraryDone = false;
        }
        if(thisType == STAT_TYPE.PEP_DRINK)
        {
            StatIconManager.instance.pepDrinkDone = false;
        }
        if(thisType == STAT_TYPE.PERIOD)
        {
            StatIconManager.instance.periodDone = false;
        }

        // Resets the icon to idle and white, then stops DoFlash or the self-restarting DoPulse.
        // The white reset is needed because stopping a coroutine mid-fade would otherwise leave
        // the image tinted.
        thisType = STAT_TYPE.NOTHING;
        theImage.color = Color.white;
        StopAllCoroutines();
    }
}
