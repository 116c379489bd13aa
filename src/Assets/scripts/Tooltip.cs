/*
 * Keeps a single tooltip that follows the mouse on the UI canvas and shows text chosen by
 * TIP_TYPE. ShowTip enables the image, the background and the text, and fills the text from game
 * state. Hide disables all three and stops Update from moving the tooltip. Callers reach it
 * through the static theTooltip, which is set in Awake and again on each OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour {
	public static Tooltip theTooltip;

	public Canvas theUICanvas;
    public Camera uiCam;
    public Text theTipText;
    public Image theTipImage;
    public Image theTipImageBackground;

    /// <summary>
    /// isShowing gates Update. Only ShowTip sets it and only Hide clears it.
    /// </summary>
    bool isShowing;
    /// <summary>
    /// Font size read from the text in Awake. ShowTip restores it on every call, so each tip starts
    /// from this size.
    /// </summary>
    int theFontSize;
    RectTransform theRect;

    // Use this for initialization
    void Awake () {
		theTooltip = this;
        theRect = GetComponent<RectTransform>();
        theFontSize = theTipText.fontSize;
        // Calling Hide in Awake starts the tooltip with its text, image and background all
        // disabled.
        Hide();
        isShowing = false;
    }
	
	void OnEnable()
	{
		// The static reference is reassigned on every enable, so callers reach whichever tooltip
		// was enabled most recently.
		theTooltip = this;
	}

	// Update is called once per frame
	void Update () {
        if (!isShowing)
			return;

		Vector2 anchoredPosition;

        // Converts the mouse's screen position into a point local to the canvas rect, using the
        // canvas's world camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(theUICanvas.transform as RectTransform, Input.mousePosition, theUICanvas.worldCamera, out anchoredPosition);

        // Above 70 units, y is scaled by 0.46 instead of offset, which pulls the tip toward the
        // rect's origin. For example, y = 200 becomes 92, while y = 50 becomes 75. Crossing the
        // threshold makes the tip jump inward; y = 70 gives 95, but y = 71 gives about 32.7.
        if (anchoredPosition.y > 70)
        {
            anchoredPosition.y = anchoredPosition.y * 0.46f;
        }
        else
        {
            anchoredPosition.y += 25;
        }

        // Uses the same rule on x with a 250 threshold: x = 400 becomes 184, while x = 100 becomes
        // 125.
        if (anchoredPosition.x > 250)
        {
            anchoredPosition.x = anchoredPosition.x * 0.46f;
        }
        else
        {
            anchoredPosition.x += 25;
        }

        // Turns the adjusted local point back into world space through the canvas transform and
        // sets it as this object's world position.
        transform.position = theUICanvas.transform.TransformPoint(anchoredPosition);
	}

    /// <summary>
    /// TooltipObject stores this enum as a serialized field. Unity serializes enums by their
    /// integer value, so inserting a value before existing ones would shift what saved objects
    /// refer to; new values belong at the end. A value with no case in ShowTip, such as
    /// TYPE_WITHDRAWAL or SHOP through RECYCLING, keeps whatever text was last set but still shows
    /// the tooltip.
    /// </summary>
    public enum TIP_TYPE{
        TYPE_HAPPY_STAT, 
        TYPE_HUNGER_STAT, 
        TYPE_HYGIENE_STAT, 
        TYPE_BADHYGIENE, 
        TYPE_STUDY_STAT, 
        TYPE_DOG_STAT, 
        TYPE_CRIME_STAT, 
        TYPE_HUNGRY,
        TYPE_EXPOSED,
        TYPE_WITHDRAWAL,
        TYPE_STINKY,
        TYPE_SICK,
        TYPE_DRUNK,
        TYPE_RAIN,
        TYPE_DEO,
        TYPE_POLICEWARNING,
        TYPE_DOG_HUNGRY,
        TYPE_THOUGHT_BUTTON,
        TYPE_PAUSE_BUTTON,
        TYPE_REP_BAR,
        TYPE_AUTO_EAT,
        TYPE_LAYLOW,
        SHOP,
        BAR,
        SHELTER,
        TOILETS,
        LIBRARY,
        CLINIC,
        POLICE,
        PARK,
        REAL_ESTATE,
        RECYCLING,
        OPTIONS_FASTSTART,
        COFFEE_STATUS,
        SANITIZER_STATUS,
        TIME_STAT,
        WARMED,
        ILL_PREVENT,
        ILL_NEGATE,
        BRAIN_DRAIN,
        SUBWAY_ANGER,
        LIBRARY_CONCENTRATION,
        LIBRARY_IDEALISM,
        LIBRARY_INSPIRATION,
        LIBRARY_SCRAP_MASTER,
        LIBRARY_PEOPLE_SKILLS,
        LIBRARY_REALISM,
        LIBRARY_MUSIC_THEORY,
        LIBRARY_SURVIVAL_SKILLS,
        WORK_BUFF_WATCHED,
        WORK_BUFF_DISLIKED,
        WORK_BUFF_PAY_RISE,
        WORK_BUFF_PUNCTUAL,
        WORK_BUFF_SORE_BACK,
        WORK_BUFF_TRUSTED, 
        SPECIAL_INVENTORYBUTTON,
        NORMAL_INVENTORYBUTTON,
        MENU_LEVELXP,
        MENU_LEVELREWARDS,
        MANIC,
        DEPRESSIVE,
        EAT_BUTTON,
        EAT_REMINDER,
        STAT_DETAILS_OPTIONS,
        SWEARING_OPTION,
        V_SYNC,
        POST_PROCESSING,
        PEP_DRINK,
        UNLOCK_ENDING,
        POCKET,
        PERIOD
    }

    public void ShowTip(TIP_TYPE theTipType)
    {
        // The image and background are enabled before the switch. The text is enabled only after
        // the switch has set it, at the same point as isShowing.
        theTipImage.enabled = true;
        theTipImageBackground.enabled = true;

        // Font size and left-middle alignment are reset on every call, so each tip starts from the
        // same layout.
        theTipText.fontSize = theFontSize;
        theTipText.alignment = TextAnchor.MiddleLeft;

        // Without a GameManager, daysExtra stays "0 days left.". With one, it is MAX_BOOK_DAYS
        // minus the days the current book has been held. Any value under 2 takes the singular, so
        // 1 gives "1 day left." and 0 gives "0 day left.". Only the library book cases use it.
        int daysSince = 0;
        string daysExtra = daysSince + " days left.";

        if (GameManager.theGameManager)
        {
            daysSince = LibraryMenu.MAX_BOOK_DAYS - GameManager.theGameManager.currentLibraryBookDays;
            daysExtra = daysSince + " days left.";

            if(daysSince < 2){
                daysExtra = daysSince + " day left.";
            }
        }

        switch(theTipType)
		{
            case TIP_TYPE.TYPE_HAPPY_STAT:
                theTipText.text = "This is your happiness; it represents your motivation and general well-being. It's all over if it runs out...";
            break;
            case TIP_TYPE.V_SYNC:
                theTipText.text = "V-Sync prevents visual tearing. Turning it off may improve performance";
            break;
            case TIP_TYPE.PERIOD:
                theTipText.text = "You're on your period and you haven't used sanitaries. Hygiene is decreasing faster";
            break;
            case TIP_TYPE.POCKET:
                theTipText.text = "Fill your pockets with quick use items. Open the pocket and r-click to customise a slot.";
            break;
            case TIP_TYPE.UNLOCK_ENDING:
                // Counts the stories still needed for the true ending. For example, if
                // UNLOCK_ENDING_CHAR_COUNT were 5 and 3 stories were complete, the text would ask
                // for 2 more. At zero or below, the short message is used instead.
                int charsLeft = ProgressionManager.UNLOCK_ENDING_CHAR_COUNT - ProgressionManager.instance.GetCompletedCharactersCount();
                if(charsLeft > 0){
                    theTipText.text = "You have completed this story. Complete "+charsLeft+" more stories to unlock the true ending...";
                }else{
                    theTipText.text = "You have completed this story...";
                }
            break;
            case TIP_TYPE.PEP_DRINK:
                // Unlike the library cases, this reads GameManager.theGameManager without checking
                // it, so this tip needs a GameManager in the scene.
                theTipText.text = "Your illness is less severe. "+GameManager.theGameManager.pepDrinkDays+" days left";
            break; 
            case TIP_TYPE.POST_PROCESSING:
                theTipText.text = "Post processing adds visual effects. Turning it off may improve performance";
            break;
            case TIP_TYPE.SWEARING_OPTION:
                theTipText.text = "If unchecked, all swear words will be removed";
            break;
            case TIP_TYPE.EAT_REMINDER:
                theTipText.text = "Click to choose your eat reminder setting:\nLOWEST VALUE: Eat your lowest vaue food\nHIGHEST VALUE: Eat your highest value food\nOFF: The Eat button won't appear";
            break;
            case TIP_TYPE.STAT_DETAILS_OPTIONS:
                theTipText.text = "If checked, you will see floating text details when your primary stats are affected.";
            break;
            case TIP_TYPE.EAT_BUTTON:
                // The eat button text follows the current reminder mode. Any mode other than
                // lowest or highest value gets the generic wording.
                switch(PauseMenu.currentEatReminderMode)
                {
                    case EatReminderMode.LOWEST_VALUE_FOOD: 
                        theTipText.text = "You are starving! Click to eat your lowest value food item.";
                    break;
                    case EatReminderMode.HIGHEST_VALUE_FOOD:
                        theTipText.text = "You are starving! Click to eat your highest value food item.";
                    break;
                    default:
                        theTipText.text = "You are starving! Click to eat some food";
                    break;
                }
            break;
            case TIP_TYPE.MANIC:
                theTipText.text = "You are manic. Positive & negative happiness effects are increased, walk faster & better studying";
            break;
            case TIP_TYPE.DEPRESSIVE:
                theTipText.text = "You are depressive. Lose happiness at the end of the day & studying is ineffective";
            break;
            case TIP_TYPE.OPTIONS_FASTSTART:
                theTipText.text = "Check this to stop the intro cutscene and get into the game quickly on new runs.";
            break;
            case TIP_TYPE.ILL_NEGATE:
                theTipText.text = "Your next illness is negated.";
            break;
            case TIP_TYPE.ILL_PREVENT:
                theTipText.text = "You won't become ill today.";
            break;
            case TIP_TYPE.BRAIN_DRAIN:
                theTipText.text = "BRAIN DRAIN: You haven't studied for awhile. Study is decreasing rapidly each day!";
            break;
            case TIP_TYPE.TIME_STAT:
                theTipText.text = "The time affects many things... each day ends at 9PM.";
            break;
            case TIP_TYPE.TYPE_LAYLOW:
                theTipText.text = "Laying low. You were caught stealing today; you cannot enter shops.";
			break;
			case TIP_TYPE.TYPE_HUNGER_STAT:
                theTipText.text = "This is your hunger. Your happiness will decrease if it gets low, so you should always try to stock up on food.";
            break;
			case TIP_TYPE.TYPE_DEO:
                // The remaining count is 2 minus deoDays. Above 1 it takes the plural, so deoDays
                // 0 reads "2 Days left." and deoDays 1 reads "1 Day left.".
                if (2 - Tramp.deoDays > 1)
                {
                    theTipText.text = "Your deodorant is stopping your hygiene from decreasing. " + (2 - Tramp.deoDays) + " Days left.";
                }
                else
                {
                    theTipText.text = "Your deodorant is stopping your hygiene from decreasing. " + (2 - Tramp.deoDays) + " Day left.";
                }
            break;
			case TIP_TYPE.TYPE_HYGIENE_STAT:
                theTipText.text = "This is your hygiene. People will be less kind if it gets low.";
            break;
			case TIP_TYPE.TYPE_BADHYGIENE:
                theTipText.text = "Your hygiene is low. People may be less kind.";
            break;
            case TIP_TYPE.TYPE_AUTO_EAT:
                theTipText.text = "If checked, food will be automatically eaten when received instead of added to the inventory, unless you're already full.";
            break;
            case TIP_TYPE.TYPE_PAUSE_BUTTON:
                theTipText.text = "Check your inventory, perks and options here.";
            break;
			case TIP_TYPE.TYPE_HUNGRY:
                theTipText.text = "You are starving. Happiness is decreasing rapidly!";
            break;
			case TIP_TYPE.TYPE_POLICEWARNING:
                theTipText.text = "The cops have their eye on you. If you get caught begging again you'll be moved out of the area.";
            break;
			case TIP_TYPE.TYPE_THOUGHT_BUTTON:
                theTipText.text = "What are your thoughts & feelings right now?";
                break;
			case TIP_TYPE.TYPE_EXPOSED:
                theTipText.text = "It's freezing outside. Happiness is decreasing rapidly and walk speed is reduced until you warm up. Try spending time inside!";
            break;
			case TIP_TYPE.TYPE_REP_BAR:
                theTipText.text = "This is your reputation with other homeless people. It can affect night events and other things...";
            break;
			case TIP_TYPE.TYPE_STINKY:
                theTipText.text = "Your hygiene is low. Try finding a place to wash.";
            break;
			case TIP_TYPE.TYPE_STUDY_STAT:
                theTipText.text = "This is your study level. Better study means better jobs; increase it in the library! Not studying for awhile can cause brain drain.";
            break;
			case TIP_TYPE.TYPE_DOG_STAT:
                theTipText.text = "How hungry is your dog? Remember to buy them dog food from a shop regularly.";
            break;
			case TIP_TYPE.TYPE_SICK:
                theTipText.text = "You are sick. Hunger is decreasing much faster, but maybe you'll feel better after a couple of days.";
            break;
			case TIP_TYPE.TYPE_CRIME_STAT:
                theTipText.text = "This is your crime level. Don't let police see you begging.";
            break;
			case TIP_TYPE.TYPE_DRUNK:
                theTipText.text = "You are drunk. People will be less kind to you, but you can sleep it off on a bench.";
            break;
			case TIP_TYPE.TYPE_RAIN:
                theTipText.text = "You are cold and wet, happiness is decreasing. Try spending time inside and waiting for the rain to pass";
            break;
			case TIP_TYPE.TYPE_DOG_HUNGRY:
                theTipText.text = "The dog is getting very hungry. Try looking for dog food in the shops.";
            break;
			case TIP_TYPE.COFFEE_STATUS:
                theTipText.text = "The coffee you drank is giving you more energy for walking.";
            break;
			case TIP_TYPE.SANITIZER_STATUS:
                // Tips built from live state, such as the sanitizer count here, the deodorant days
                // or the pep drink days, show the value at the moment ShowTip runs.
                theTipText.text = "Negates your next " + Tramp.theTramp.sanitizerCountRemaining + " actions that would decrease your hygiene.";
            break;
			case TIP_TYPE.WARMED:
                theTipText.text = "Staying indoors has warmed you up and is protecting you from the cold for awhile.";
            break;
			case TIP_TYPE.SUBWAY_ANGER:
                theTipText.text = "How are the other passengers? Trains with more people have a higher chance of giving change, but they are also more easily annoyed..";
            break;
			case TIP_TYPE.LIBRARY_CONCENTRATION:
                    // Each library book case appends the shared daysExtra computed before the
                    // switch.
                    theTipText.text = "CONCENTRATION: Hunger drain while working or studying reduced. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_IDEALISM:
                    theTipText.text = "IDEALISM: Increases happiness gains sometimes. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_INSPIRATION:
                    theTipText.text = "INSPIRATION: Study gains increased. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_SCRAP_MASTER:
                    theTipText.text = "SCRAP MASTER: Auto-collect and carry more. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_PEOPLE_SKILLS:
                    theTipText.text = "PEOPLE SKILLS: Begging success rate increased. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_REALISM:
                    theTipText.text = "REALISM: Some happiness decreases reduced. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_MUSIC_THEORY:
                    theTipText.text = "MUSIC THEORY: Busking is more effective. " + daysExtra;
			break;
			case TIP_TYPE.LIBRARY_SURVIVAL_SKILLS:
                    theTipText.text = "SURVIVAL SKILLS: You know how to get warm fast. " + daysExtra;
			break;
			case TIP_TYPE.WORK_BUFF_WATCHED:
                    theTipText.text = "BEING WATCHED: You can't get any more work buffs from this job";
			break;
			case TIP_TYPE.WORK_BUFF_DISLIKED:
                    theTipText.text = "DISLIKED: They'll fire you at the first chance they get";
			break;
			case TIP_TYPE.WORK_BUFF_PAY_RISE:
                    theTipText.text = "PAY RISE: Wages increased";
			break;
			case TIP_TYPE.WORK_BUFF_PUNCTUAL:
                    theTipText.text = "PUNCTUAL: You may work extra shifts";
			break;
			case TIP_TYPE.WORK_BUFF_SORE_BACK:
                    theTipText.text = "SORE BACK: You lose more happiness while working";
			break;
			case TIP_TYPE.WORK_BUFF_TRUSTED:
                    theTipText.text = "TRUSTED: The first time you would be fired, get a warning instead";
			break;
			case TIP_TYPE.SPECIAL_INVENTORYBUTTON:
                theTipText.text = "Click here to view your clothing and other special items.";
            break;
			case TIP_TYPE.NORMAL_INVENTORYBUTTON:
                theTipText.text = "Click here to view your food and other one-use items.";
			break;
			case TIP_TYPE.MENU_LEVELXP:
                theTipText.text = "Every playthrough gives exp and each level awards new features and items for your next game";
			break;
			case TIP_TYPE.MENU_LEVELREWARDS:
                theTipText.text = "If you progress far enough in this run, your next playthrough will include these items";
			break;
		}

        // isShowing is set last, so Update starts following the mouse from its next run.
        isShowing = true;
        theTipText.enabled = true;
    }

    public void Hide()
    {
        // Clearing isShowing stops Update from repositioning, so the hidden tooltip stays where it
        // last was.
        isShowing = false;
        theTipText.enabled = false;
        theTipImage.enabled = false;
        theTipImageBackground.enabled = false;
    }
}
