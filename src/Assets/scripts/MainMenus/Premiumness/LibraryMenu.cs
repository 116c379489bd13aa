/*
 * Runs the library panel. SetCanUse decides which buttons show and what the librarian says, from
 * the hour, hygiene, drunkenness, the building's turn-away flag, the library card, a held book and
 * any fine. buy spends hours studying, and RentBook pays fines, issues cards, and lends or takes
 * back a book. A lent book gets a random effect through CreateLibraryBookEffect and
 * ActivateBookEffect, stored under the PlayerPrefs key "currentBookEffect". DoRentalChecks ages
 * that effect and the loan and adds a capped fine once the book is overdue. Opening and leaving
 * use the same slide-and-fade coroutines as the launderette.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class LibraryMenu : MonoBehaviour
{
    public Color nightColour, dayColour;
    /// <summary>
    /// At or past this hour the library is closed; the message prints CLOSED_HOUR - 12, so 15 reads
    /// "3PM".
    /// </summary>
    public static int CLOSED_HOUR = 15;
    public static int MAX_BOOK_DAYS = 2;
    public BuildingTextScript theBuildingSpeech;
    public static LibraryMenu instance;
    public static bool isShowing;
    public RectTransform thePanel;
    public BOOK_EFFECTS currentBookEffect;
    public Image theBackgroundRenderer;
    public GameObject theLibrarian, theSpeechBubbleObject;
    static bool firstShown;
    /// <summary>
    /// Grows in DoRentalChecks while the fine is active, up to 15, and returns to 0 only when it is
    /// paid in RentBook.
    /// </summary>
    public float currentRentalFine = 0;
    public GameObject theRentButton, theRestButton;
    public Text theText, timeText;
    public GameObject theLeaveButton;
    public StudyBar theStudyBar;
    public Text rentBookText;
    private Color origTextColour;
    private const int HygieneRequirement = 30;
    /// <summary>
    /// While true, studying is refused and the rent button becomes a fine payment.
    /// </summary>
    private bool rentalFineActive = false;
    /// <summary>
    /// Added to the fine on each DoRentalChecks call while the book is overdue.
    /// </summary>
    private float rentalFineAdder = 0.99f;
    public float price = 5;

    private void Awake()
    {
        instance = this;
        origTextColour = new Color(0.6f, 0.6f, 0.6f, 1);
    }

    /// <summary>
    /// Switching the bubble's parent off and on makes its enabled components run OnDisable and
    /// OnEnable again.
    /// </summary>
    public void UpdateSpeech()
    {
        theBuildingSpeech.transform.parent.gameObject.SetActive(false);
        theBuildingSpeech.transform.parent.gameObject.SetActive(true);
    }

    public void buy()
    {
        MusicManager.theMusicManager.Click();

        // Refreshes the panel before the guards, so it updates even when studying is refused.
        instance.SetCanUse();

        // Each refusal returns silently: already studying, a second visit today without a card,
        // closed, hygiene under 30, or an unpaid fine.
        if (Tramp.theTramp.isInLibrary)
        {
            return;
        }

        if (GameManager.theGameManager.usedLibraryToday && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) < 1)
        {
            return;
        }

        if (TimeManager.hours >= CLOSED_HOUR || Tramp.theTramp.hygiene < HygieneRequirement)
        {
            return;
        }

        if (rentalFineActive)
        {
            return;
        }

        // Marked before the wait, so a later visit the same day needs a library card.
        GameManager.theGameManager.usedLibraryToday = true;

        Tramp.theTramp.isInLibrary = true;

        theRestButton.SetActive(false);
        theLeaveButton.SetActive(false);

        // Study costs 2 hours. STUDENT makes the first use 1 hour (tracked by shortStudyUsed),
        // ADHD and HYPER_FOCUS each add 1, and FOCUSED with happiness over 90 takes 1 off, with a
        // floor of 1. Example: STUDENT first use plus FOCUSED gives 0, which is raised to 1.
        int ReduceTime = 2;

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STUDENT) && !GameManager.theGameManager.shortStudyUsed)
        {
            GameManager.theGameManager.shortStudyUsed = true;
            ReduceTime = 1;
        }

        if (MaladyManager.instance.HasMalady(MaladyTypes.ADHD))
        {
            ReduceTime++;
        }

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.HYPER_FOCUS))
        {
            ReduceTime++;
        }

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.FOCUSED) && Tramp.theTramp.happiness > 90)
        {
            ReduceTime--;
        }

        if (ReduceTime < 1)
        {
            ReduceTime = 1;
        }

        TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + ReduceTime);

        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STUDY, string.Empty, null, PERK_TYPES.BEGGING, 0);

        // Caps study at 100 before the study bar is rescaled.
        if (Tramp.theTramp.study > 100)
        {
            Tramp.theTramp.study = 100;
        }

        StudyBar.theBar.SetScale();
    }

    /// <summary>
    /// Works in passes, and later assignments win. First it sets the rest button and the message by
    /// priority: closed, turned away, no card after today's visit, drunk without MASKING_MASTER,
    /// low hygiene, fine, otherwise the welcome text. Depression with happiness at or below 40 then
    /// overrides, but only while the rest button is still shown. Next it sets the rent button's
    /// label and colour. Last, closing time hides every button.
    /// </summary>
    public void SetCanUse()
    {
        bool turnAway = false;

        if (Building.currentSelectedBuilding && Building.currentSelectedBuilding.willTurnAwayHomeless)
        {
            turnAway = true;
        }

        if (TimeManager.hours >= CLOSED_HOUR || Tramp.theTramp.hygiene < HygieneRequirement || turnAway || rentalFineActive || (Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER)))
        {
            theRestButton.SetActive(false);
        }
        else
        {
            theRestButton.SetActive(true);
        }

        // Restores the day look first, so a panel last shown after closing loses the night colour
        // and gets its librarian back.
        theBackgroundRenderer.color = dayColour;
        theLibrarian.SetActive(true);
        theSpeechBubbleObject.SetActive(true);

        if (TimeManager.hours >= CLOSED_HOUR)
        {
            theText.text = "Sorry, we're closed after " + (CLOSED_HOUR - 12) + "PM...";

            theBackgroundRenderer.color = nightColour;
            theLibrarian.SetActive(false);
            theSpeechBubbleObject.SetActive(false);
        }
        else if (Building.currentSelectedBuilding && Building.currentSelectedBuilding.willTurnAwayHomeless)
        {
            theText.text = "Homeless aren't allowed in here right now.";
            theRestButton.SetActive(false);
        }
        else if (GameManager.theGameManager.usedLibraryToday && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) < 1)
        {
            theRestButton.SetActive(false);
            theText.text = "Sorry, you'll need a library card to stay in here longer...";
        }
        else if (Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER))
        {
            theText.text = "You cannot study while drunk";
        }
        else if (Tramp.theTramp.hygiene < HygieneRequirement)
        {
            theText.text = "Your hygiene is too low to enter...";
        }
        else if (rentalFineActive)
        {
            theText.text = "You need to pay your book return fines...";
        }
        else
        {
            theText.text = "Take shelter and study" + "\n\n" + "Good hygiene required";
        }

        if (MaladyManager.instance.HasMalady(MaladyTypes.DEPRESSION) && Tramp.theTramp.happiness <= 40)
        {
            // Reflects the earlier passes, so the depression message never replaces a closed,
            // hygiene or fine message.
            if (theRestButton.activeInHierarchy)
            {
                theText.text = "You don't have the will to study right now.";
                theRestButton.SetActive(false);
            }
        }

        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) > 0)
        {
            if (TimeManager.hours >= CLOSED_HOUR)
            {
                theRentButton.SetActive(false);
            }
            else
            {
                theRentButton.SetActive(true);

                if (GameManager.theGameManager.daysSinceLastRental == 0 && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
                {
                }
                else
                {
                    rentBookText.text = "RENT BOOK";
                }

                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
                {
                    rentBookText.text = "RETURN BOOK";
                }

                if (rentalFineActive)
                {
                    theRentButton.SetActive(true);
                    // F2 gives two decimals; for example, two overdue checks show "PAY FINE -
                    // 1.98".
                    rentBookText.text = "PAY FINE - " + currentRentalFine.ToString("F2");

                    if (Tramp.cashAmount >= currentRentalFine)
                    {
                        rentBookText.color = origTextColour;
                    }
                    else
                    {
                        rentBookText.color = Color.red;
                    }
                }
            }
        }
        else
        {
            // Without a card the button offers one. It is grey when residency or a held book lets
            // RentBook act, and red otherwise.
            theRentButton.SetActive(true);
            rentBookText.text = "LIBRARY CARD";
             
            if (GameManager.theGameManager.hasResidency || InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
            {
                rentBookText.color = origTextColour;
            }
            else
            {
                rentBookText.color = Color.red;
            }
        }

        // A held book always makes the button RETURN BOOK, overriding the card labels set above.
        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
        {
            rentBookText.text = "RETURN BOOK";
            theRentButton.SetActive(true);
        }

        // A positive fine overrides again, and the colour shows whether cash covers it.
        if (rentalFineActive)
        {
            if (currentRentalFine > 0)
            {
                theRentButton.SetActive(true);
                rentBookText.text = "PAY FINE - " + currentRentalFine.ToString("F2");

                if (Tramp.cashAmount >= currentRentalFine)
                {
                    rentBookText.color = origTextColour;
                }
                else
                {
                    rentBookText.color = Color.red;
                }
            }
        }

        // Final pass: after closing, every button is hidden, including the rent button shown
        // above. The turned-away case gets its final wording here.
        if (TimeManager.hours >= CLOSED_HOUR)
        {
            theText.text = "Sorry, we're closed after " + (CLOSED_HOUR - 12) + "PM...";

            theBackgroundRenderer.color = nightColour;
            theLibrarian.SetActive(false);
            theRentButton.SetActive(false);
            theRestButton.SetActive(false);
            theSpeechBubbleObject.SetActive(false);
        }
        else if (Building.currentSelectedBuilding && Building.currentSelectedBuilding.willTurnAwayHomeless)
        {
            theText.text = "Sorry, I've been told not too let to many of you in here...";
            theRestButton.SetActive(false);
        }

        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STUDENT))
        {
            timeText.text = "1H";
        }
        else
        {
            timeText.text = "2H";
        }
    }

    public void leaveButton()
    {
        MusicManager.theMusicManager.Click();

        // Leaving is ignored while the player is studying or a popup is open.
        if (!Tramp.theTramp.isInLibrary && !Popup.isShowing)
        {
            MusicManager.theMusicManager.FadeAmbienceIn();

            StopAllCoroutines();
            Tramp.theTramp.DoZoom(false);
            StartCoroutine("movePanelsBack");
            StartCoroutine("shopFade");
        }
    }

    private void OnEnable()
    {
        // Skips the first enable ever (firstShown is static) and any enable within 3 seconds of a
        // level load.
        if (Time.timeSinceLevelLoad < 3 || !firstShown)
        {
            firstShown = true;

            return;
        }

        MusicManager.theMusicManager.FadeAmbienceOut();

        GameManager.theGameManager.TogglePauseOff();

        SetCanUse();

        // Rescaled on every open so the bar matches the current study value.
        theStudyBar.SetScale();

        if (Tramp.theTramp.isSellingPapers)
        {
            Tramp.theTramp.stopSellingPapers();
        }

        isShowing = true;

        StopAllCoroutines();
        StartCoroutine("movePanels");
    }

    /// <summary>
    /// Each call ages the book effect and the loan. A non-zero effect increments
    /// currentLibraryBookDays, which ActivateBookEffect set to 0, so the effect is cleared and
    /// saved on the second call (days = 2). If the effect was SCRAP_MASTER, ScrapMaster is turned
    /// off first.
    /// </summary>
    public void DoRentalChecks()
    {
        if (currentBookEffect != 0)
        {
            GameManager.theGameManager.currentLibraryBookDays++;
        }

        if (GameManager.theGameManager.currentLibraryBookDays > 1)
        {
            if (currentBookEffect == BOOK_EFFECTS.SCRAP_MASTER)
            {
                GameManager.theGameManager.DeactivateScrapMaster();
            }

            currentBookEffect = BOOK_EFFECTS.NONE;

            PlayerPrefs.SetInt("currentBookEffect", (int)currentBookEffect);
        }

        // daysSinceLastRental counts only while a book is held, and RentBook resets it to 0 when
        // it lends one. The fine turns on from the second counted call and turns off whenever no
        // book is held; currentRentalFine keeps its amount.
        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
        {
            GameManager.theGameManager.daysSinceLastRental++;
        }

        if (GameManager.theGameManager.daysSinceLastRental > 1 && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
        {
            rentalFineActive = true;
        }
        else
        {
            rentalFineActive = false;
        }

        if (rentalFineActive)
        {
            // Example: overdue calls give 0.99, 1.98, 2.97 and so on; the sixteenth would reach
            // 15.84 and is cut to 15.
            currentRentalFine += rentalFineAdder;

            if (currentRentalFine > 15)
            {
                currentRentalFine = 15;
            }
        }
    }

    /// <summary>
    /// One button covering several cases, checked in order. With no residency, card, fine or book,
    /// it shows the residency hint. An active fine is paid if cash allows. With a card or a book,
    /// it refuses a second loan the same day, takes back a held book, refuses while a book effect
    /// is still running, or lends a new book with a fresh effect. With neither, residency grants a
    /// card. canRental records the outcome: 1 for refused, 2 for lent or returned.
    /// </summary>
    public void RentBook()
    {
        int canRental = 0;

        if (!GameManager.theGameManager.hasResidency && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) < 1 && !rentalFineActive && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) < 1)
        {
            theText.text = "You need an address before you can get a library card" + "\n\n" + "Stay at the same shelter " + GameManager.RESIDENCY_DAYS_REQUIRED + " days in a row to get residency";

            return;
        }

        if (rentalFineActive)
        {
            if (Tramp.cashAmount >= currentRentalFine)
            {
                Tramp.theTramp.giveCash(-currentRentalFine);

                currentRentalFine = 0;
                rentalFineActive = false;

                GameManager.theGameManager.saveGame();
                SetCanUse();
            }
            else
            {
                MusicManager.theMusicManager.NegClick();
            }

            return;
        }

        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) > 0 || InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
        {
            // A value under 1 while the book is held means it was lent since the last
            // DoRentalChecks, so it can't be returned yet.
            if (GameManager.theGameManager.daysSinceLastRental < 1 && InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
            {
                canRental = 1;
            }
            else
            {
                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
                {
                    InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.LIBRARY_BOOK, 1);
                    // Clearing this lets the next loan roll a new effect.
                    GameManager.theGameManager.currentLibraryBookUsed = false;

                    GameManager.theGameManager.saveGame();

                    canRental = 2;
                }
                else
                {
                    // A running book effect blocks a new loan until DoRentalChecks clears it.
                    if (currentBookEffect != 0)
                    {
                        canRental = 1;
                    }
                    else
                    {
                        if (instance.currentBookEffect == 0 || !GameManager.theGameManager.currentLibraryBookUsed)
                        {
                            GameManager.theGameManager.currentLibraryBookUsed = true;
                            instance.CreateLibraryBookEffect();
                            Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.LIBRARY_BOOK_EFFECT, string.Empty, null, PERK_TYPES.BEGGING, 0);
                        }

                        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIBRARY_BOOK, 1);
                        // Both counters restart so the overdue count begins with this loan.
                        GameManager.theGameManager.bookRentalDays = 0;
                        GameManager.theGameManager.daysSinceLastRental = 0;

                        canRental = 2;
                    }
                }
            }
        }
        else
        {
            if (GameManager.theGameManager.hasResidency)
            {
                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_CARD) < 1)
                {
                    InventoryManager.instance.AddItemToInventory(ITEM_TYPES.LIBRARY_CARD, 1);
                }
            }
        }

        // SetCanUse rewrites theText, so the outcome message has to come after it. When canRental
        // is 0, for example after a card is granted, SetCanUse's text stays.
        GameManager.theGameManager.saveGame();
        SetCanUse();

        if (canRental == 1)
        {
            theText.text = "You've already rented a book recently.\n\nCome back tomorrow.";
        }
        else if (canRental == 2)
        {
            if (InventoryManager.instance.GetItemCount(ITEM_TYPES.LIBRARY_BOOK) > 0)
            {
                theText.text = "Remember to bring the book back tomorrow!";
            }
            else
            {
                theText.text = "Thanks for returning this...";
            }
        }
    }

    private void OnDisable()
    {
        GameManager.theGameManager.TogglePauseOn();

        if (!isShowing)
        {
            return;
        }

        isShowing = false;
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the roll is 1-7 normally and 0-7 with a
    /// guitar; MUSIC_THEORY therefore needs a guitar. A roll of 7 falls to default, so outside
    /// winter and without a guitar PEOPLE_SKILLS has 2 chances in 7.
    /// </summary>
    public void CreateLibraryBookEffect()
    {
        int TheEffect = Random.Range(1, 8);

        if (InventoryManager.instance.GetItemCount(ITEM_TYPES.GUITAR) > 0)
        {
            TheEffect = Random.Range(0, 8);
        }

        switch (TheEffect)
        {
            case 0:
                currentBookEffect = BOOK_EFFECTS.MUSIC_THEORY;
                break;

            case 1:
                currentBookEffect = BOOK_EFFECTS.IDEALISM;
                break;

            case 2:
                currentBookEffect = BOOK_EFFECTS.INSPIRATION;
                break;

            case 3:
                currentBookEffect = BOOK_EFFECTS.CONCENTRATION;
                break;

            case 4:
                currentBookEffect = BOOK_EFFECTS.PEOPLE_SKILLS;
                break;

            case 5:
                currentBookEffect = BOOK_EFFECTS.REALISM;
                break;

            case 6:
                currentBookEffect = BOOK_EFFECTS.SCRAP_MASTER;
                break;

            default:
                if (GameManager.theGameManager.isWinter)
                {
                    currentBookEffect = BOOK_EFFECTS.SURVIVAL_SKILLS;
                }
                else
                {
                    currentBookEffect = BOOK_EFFECTS.PEOPLE_SKILLS;
                }
                break;
        }

        ActivateBookEffect(currentBookEffect);
    }

    /// <summary>
    /// Sets the effect and turns on ScrapMaster when that effect is chosen. It restarts the day
    /// count that DoRentalChecks uses to expire the effect and stores the effect's integer in
    /// PlayerPrefs.
    /// </summary>
    public void ActivateBookEffect(BOOK_EFFECTS theEffect)
    {
        currentBookEffect = theEffect;

        if (currentBookEffect == BOOK_EFFECTS.SCRAP_MASTER)
        {
            GameManager.theGameManager.ActivateScrapMaster();
        }

        GameManager.theGameManager.currentLibraryBookDays = 0;
        PlayerPrefs.SetInt("currentBookEffect", (int)currentBookEffect);
    }

    /// <summary>
    /// Calls TurnDayTime(false) first, then eases the panel toward x -220 over about 1.5 seconds.
    /// </summary>
    private IEnumerator movePanels()
    {
        StopCoroutine("movePanelsBack");

        TimeManager.theTimeManager.TurnDayTime(false);

        for (float t = 0; t < 1;)
        {
            float X = thePanel.localPosition.x;

            X = Mathf.Lerp(X, -220, t);

            thePanel.localPosition = new Vector3(X, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;

            t += Time.deltaTime / 1.5f;
        }
    }

    private IEnumerator movePanelsBack()
    {
        StopCoroutine("movePanels");

        for (float t = 0; t < 1;)
        {
            float X = thePanel.localPosition.x;

            X = Mathf.Lerp(X, -720, t);

            // Once t passes 0.125, TurnDayTime(true) is called on every remaining frame.
            if (t > 0.125f)
            {
                TimeManager.theTimeManager.TurnDayTime(true);
            }

            thePanel.localPosition = new Vector3(X, thePanel.localPosition.y, thePanel.localPosition.z);

            yield return null;

            t += Time.deltaTime / 1.5f;
        }
    }

    /// <summary>
    /// After 0.25 s it fades the parent CanvasGroup over about 0.5 s and sets alpha to 0. After
    /// another 0.15 s it disables input and deactivates the parent, which fires OnDisable.
    /// </summary>
    private IEnumerator shopFade()
    {
        yield return new WaitForSeconds(0.25f);

        CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

        for (float t = 0; t < 1;)
        {
            theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t);

            yield return null;

            t += Time.deltaTime * 2;
        }

        theCanvas.alpha = 0;

        yield return new WaitForSeconds(0.15f);

        Tramp.theTramp.updateScale();

        isShowing = false;

        theCanvas.interactable = false;
        theCanvas.blocksRaycasts = false;

        transform.parent.gameObject.SetActive(false);
    }
}
