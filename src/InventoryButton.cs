/*
 * A UI button that stands for one inventory item. It shows the item's sprite and count, swaps a
 * shared description label when the pointer hovers, and on click applies the item's effect through
 * the singleton managers. setupPerks must run before hovering does anything, because it is the
 * only place that sets the private unlocked flag that changeText and mouseExited check; Awake just
 * caches components. Click branches on theItem: most items go to InventoryManager.ConsumeItem,
 * tools put the Tramp into a targeting mode and close the pause menu, and the flask applies its
 * current fill directly and then empties it. While the pause menu is picking a quick item, a click
 * puts the item into the selected pocket slot instead of using it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventoryButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Shared description label. It may be unassigned, so every write to it is guarded by a null
    /// check.
    /// </summary>
    public Text descriptionText;
    /// <summary>
    /// Shows the held count for PAPERS and TRASH and is cleared for every other item; Awake and
    /// setupPerks fill it with the first Text found on this object or its children.
    /// </summary>
    public Text questionMarkText;
    public Image buttonImage;
    public Sprite lockedImage;
    /// <summary>
    /// Only element 0 is ever shown; an empty array leaves the button's current sprite in place.
    /// </summary>
    public Sprite[] unlockedImages;
    /// <summary>
    /// setupPerks assigns this only for GUITAR, PAPERS, SLEEPINGBAG and TRASH; other items keep
    /// whatever value it already had. changeText shows it as the fallback description.
    /// </summary>
    public string theDescriptionText;

    /// <summary>
    /// Starts false and is set only in setupPerks, so the hover handlers do nothing until
    /// setupPerks has been called.
    /// </summary>
    bool unlocked;

    /// <summary>
    /// Chooses the branch taken in setupPerks, changeText and Click.
    /// </summary>
    public ITEM_TYPES theItem;

    /// <summary>
    /// Caches the Image and the first child Text. GetComponentInChildren also searches this
    /// GameObject itself, so a Text on the button would be picked before one on a child.
    /// </summary>
    void Awake()
    {
        buttonImage = GetComponent<Image>();
        questionMarkText = GetComponentInChildren<Text>();
    }

    /// <summary>
    /// Refreshes the button's text, sprite, interactability and count label from the current
    /// inventory state. The null checks let it work even when Awake has not run yet, as happens for
    /// an object that has never been active.
    /// </summary>
    public virtual void setupPerks()
    {
        if (!buttonImage)
        {
            buttonImage = GetComponent<Image>();
        }
        if (!questionMarkText)
        {
            questionMarkText = GetComponentInChildren<Text>();
        }

        switch (theItem)
        {
            case ITEM_TYPES.GUITAR:
                theDescriptionText = "Click to start busking";
                break;
            case ITEM_TYPES.PAPERS:
                theDescriptionText = "Click to start selling papers";
                break;
            case ITEM_TYPES.SLEEPINGBAG:
                theDescriptionText = "You lose less happiness from sleeping rough + safer nights";
                break;
            case ITEM_TYPES.TRASH:
                // The scrap limit is read once here, so the text keeps the old limit until
                // setupPerks runs again.
                theDescriptionText = "Scrap. Exhange for money at a recycling depot. You cannot carry more than " + InventoryManager.instance.GetScrapMax();
                break;
        }

        unlocked = true;

        // Guards against an empty array so that indexing element 0 cannot throw.
        if (unlockedImages.Length > 0)
        {
            buttonImage.sprite = unlockedImages[0];
        }

        if (!unlocked)
        {
            buttonImage.enabled = false;
            GetComponent<Button>().interactable = false;
        } else
        {
            // Re-enables the image and the Button component, which must be on this GameObject or
            // GetComponent returns null.
            buttonImage.enabled = true;
            GetComponent<Button>().interactable = true;

            // Clears the label first so only the two counted item types show a number.
            questionMarkText.text = string.Empty;
            if (theItem == ITEM_TYPES.PAPERS)
            {                
                questionMarkText.text = InventoryManager.instance.GetItemCount(ITEM_TYPES.PAPERS).ToString();
            }
            if (theItem == ITEM_TYPES.TRASH)
            {
                questionMarkText.text = InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH).ToString();
            }

            // The label is left untouched while the pause menu is choosing a quick item.
            if (descriptionText && !PauseMenu.instance.isSelectingQuickItem)
            {
                descriptionText.text = "Hover over an item for a description";
            }

        }
    }

    /// <summary>
    /// Pointer events from the EventSystem are routed to the public methods below, which can also
    /// be called directly.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        changeText();
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        mouseExited();
    }

    /// <summary>
    /// Updates the description for hover. SetupDescriptionForItem is always called first and may
    /// show its own panel. Only when it returns false and at least one of the item is held does the
    /// label show theDescriptionText. For example, a GUITAR with no panel and a count of 1 shows
    /// "Click to start busking". With a count of 0, or when the panel was shown, the label reads
    /// "Select an item" if the inventory has any entries, and is blank otherwise.
    /// </summary>
    public void changeText()
    {
        if (unlocked)
        {
            if (descriptionText && !PauseMenu.instance.isSelectingQuickItem)
            {
                if (!ItemDescription.instance.SetupDescriptionForItem(theItem) && InventoryManager.instance.GetItemCount(theItem) > 0)
                {
                    descriptionText.text = theDescriptionText;
                }
                else if (InventoryManager.instance.theInventory.Count > 0)
                {
                    descriptionText.text = "Select an item";
                } else
                {
                    descriptionText.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Hides the description panel and puts back the hover prompt. Unlike changeText, it writes the
    /// label even while a quick item is being selected.
    /// </summary>
    public void mouseExited()
    {
        if (unlocked)
        {
            ItemDescription.instance.Hide();
            if (descriptionText)
            {
                descriptionText.text = "Hover over an item for a description";
            }
        }
    }

    /// <summary>
    /// Uses the item. Nothing happens while a popup is open. In quick-item mode the item is only
    /// assigned to the pocket slot currently selected, and the menu is left.
    /// </summary>
    public virtual void Click()
    {
        if (Popup.isShowing)
            return;

        if (PauseMenu.instance.isSelectingQuickItem)
        {
            PocketManager.instance.SetItemSlot(PocketManager.instance.currentlySelectedSlot, theItem);
            PauseMenu.instance.leaveButton();
            return;
        }


        float hungerMult = 1;
        // The label is cleared before the effect so that any failure message written below
        // replaces the old description.
        if (descriptionText)
            descriptionText.text = string.Empty;
        if (GameManager.theGameManager.HasPerk(GameManager.thePerks.RATIONER))
        {
            hungerMult = GameManager.rationerHungerMultiplier;
        }

        switch (theItem)
        {
            // Plain consumables hand both the effect and the stock change to
            // InventoryManager.ConsumeItem.
            case ITEM_TYPES.BEER:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.BEER);
                break;
            case ITEM_TYPES.DRUGS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.DRUGS);
                break;
            case ITEM_TYPES.CIGARETTES:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.CIGARETTES);
                break;
            case ITEM_TYPES.CRISPS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.CRISPS);
                break;
            // Targeting tools set a Tramp mode flag and close the menu so the player can pick a
            // target in the world. The tool itself is not removed here.
            case ITEM_TYPES.LIGHTER:
                MusicManager.theMusicManager.Click();
                Tramp.theTramp.isSettingFire = true;
                PauseMenu.instance.leaveButton();
                GameManager.theGameManager.WarningTextSaySomething("Select a trash can to light on fire...");
                break;

            case ITEM_TYPES.ROCK:
                MusicManager.theMusicManager.Click();
                Tramp.theTramp.isBreakingInFast = true;
                PauseMenu.instance.leaveButton();
                GameManager.theGameManager.WarningTextSaySomething("Select a car to break into...");
                break;
            case ITEM_TYPES.MATCHES:
                MusicManager.theMusicManager.Click();
                Tramp.theTramp.isSettingFireFast = true;
                PauseMenu.instance.leaveButton();
                GameManager.theGameManager.WarningTextSaySomething("Select a trash can to light on fire...");
                break;
            case ITEM_TYPES.MARKER_PEN:
                // Crafts one begging sign from SIGN_SCRAP_REQUIREMENT scrap; the pen is kept. On
                // success both BigClick and Click play, and on failure only the message and Click.
                if (InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) >= InventoryManager.SIGN_SCRAP_REQUIREMENT)
                {
                    MusicManager.theMusicManager.BigClick();
                    InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.TRASH, InventoryManager.SIGN_SCRAP_REQUIREMENT);
                    InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BEGGING_SIGN, 1);
                } else
                {
                    if (descriptionText)
                        descriptionText.text = "You don't have enough scrap to make a sign";
                }
                MusicManager.theMusicManager.Click();
                break;
            case ITEM_TYPES.RESIDENCY_CARD:
                // The pause menu is closed before the GPS search starts.
                PauseMenu.instance.leaveButton();
                GPSManager.instance.FindResidencyShelter();
                MusicManager.theMusicManager.Click();
                break;

            case ITEM_TYPES.LIBRARY_BOOK:
                // Nothing is read if no LibraryMenu exists, but the book sound still plays. The
                // read flag is set before the effect is created, so a second click is refused
                // unless currentBookEffect is NONE.
                if (LibraryMenu.instance) 
                {
                    if (LibraryMenu.instance.currentBookEffect == BOOK_EFFECTS.NONE || !GameManager.theGameManager.currentLibraryBookUsed)
                    {
                        GameManager.theGameManager.currentLibraryBookUsed = true;
                        LibraryMenu.instance.CreateLibraryBookEffect();
                        Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.LIBRARY_BOOK_EFFECT,string.Empty, null, PERK_TYPES.BEGGING, 0);
                    } else
                    {
                        if (descriptionText)
                            descriptionText.text = "You've already read this book";
                    }
                }
                MusicManager.theMusicManager.BookSFX();
                break;
            case ITEM_TYPES.DEODORANT:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.DEODORANT);
                break;
            case ITEM_TYPES.JUICE:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.JUICE);
                break;
            case ITEM_TYPES.FISH_N_CHIPS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.FISH_N_CHIPS);
                break;
            case ITEM_TYPES.PEP_DRINK:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.PEP_DRINK);
                break;
            case ITEM_TYPES.DOGFOOD:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.DOGFOOD);
                break;
            case ITEM_TYPES.FRUIT:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.FRUIT);
                break;
            case ITEM_TYPES.SANITARIES:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SANITARIES);
                break;
            // Busking and paper selling close the pause menu through the helper methods at the end
            // of this class.
            case ITEM_TYPES.GUITAR:
                MusicManager.theMusicManager.Click();
                startBusking();
                break;
            case ITEM_TYPES.MEALDEAL:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.MEALDEAL);
                break;
            case ITEM_TYPES.PAPERS:
                MusicManager.theMusicManager.Click();
                startSellingPapers();
                break;

            case ITEM_TYPES.SANDWICH:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SANDWICH);
                break;
            case ITEM_TYPES.SAUSAGEROLL:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SAUSAGEROLL);
                break;
            case ITEM_TYPES.COFFEE:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.COFFEE);
                break;
            case ITEM_TYPES.ENERGY_DRINK:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.ENERGY_DRINK);
                break;
            case ITEM_TYPES.BREAD_LOAF:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.BREAD_LOAF);
                break;
            case ITEM_TYPES.SALAD:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SALAD);
                break;
            case ITEM_TYPES.SPIRITS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SPIRITS);
                break;
            case ITEM_TYPES.CUP:
                // Turns one cup into one scrap. If the scrap capacity is full it plays a negative
                // click and returns before the cup is removed.
                if (!InventoryManager.instance.CanAddScrap(1))
                {
                    MusicManager.theMusicManager.NegClick();
                    return;
                }

                MusicManager.theMusicManager.Click();
                InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.CUP, 1);
                InventoryManager.instance.AddItemToInventory(ITEM_TYPES.TRASH, 1);
                break;
            case ITEM_TYPES.CHOCOLATE:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.CHOCOLATE);
                break;
            case ITEM_TYPES.WET_WIPES:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.WET_WIPES);
                break;
            case ITEM_TYPES.FLASK:
                // An empty flask does nothing and plays no sound. Otherwise the fill's effect is
                // applied here rather than through ConsumeItem, and the flask stays in the
                // inventory.
                if (InventoryManager.instance.currentFlaskFill != FLASK_FILLS.NOTHING)
                {
                    MusicManager.theMusicManager.Drink();
                    int bonus = 0;
                    // This bonus counts only in the BEER branch; SPIRITS resets it and uses its
                    // own bonus.
                    if (MaladyManager.instance.HasMalady(MaladyTypes.DOPAMINE_DISORDER))
                    {
                        bonus = 5;
                    }
                    switch (InventoryManager.instance.currentFlaskFill)
                    {
                        

                        case FLASK_FILLS.BEER:
                            if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE))
                            {
                                Tramp.theTramp.changeHappiness(InventoryManager.BEER_HAPPINESS_TOLERANCE+bonus);
                            } else
                            {
                                Tramp.theTramp.changeHappiness(InventoryManager.BEER_HAPPINESS + bonus);
                            }
                            // Liver damage removes half of the current hunger, so a hunger of 10
                            // gives changeHunger(-5).
                            if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE) && Tramp.theTramp.hunger >0)
                            {
                                Tramp.theTramp.changeHunger((int)-(Tramp.theTramp.hunger / 2));
                            }
                            Tramp.theTramp.hasDrunkToday = true;
                            Tramp.theTramp.daysWithoutDrinking = 0;
                            SaturationController.instance.DoDrunk();
                            // Addiction roll: Random.Range(0,12) returns 0 to 11, so the chance is
                            // (2 + count) out of 12. At a count of 3 the roll must be below 5,
                            // which is 5 in 12; from a count of 10 the roll always passes. At a
                            // happiness of 97 or more nothing happens and the count is not reset,
                            // so it keeps rising.
                            GameManager.theGameManager.beerUseCount ++;

                            if (GameManager.theGameManager.beerUseCount > 2)
                            {
                                if(Random.Range(0,12) <2 + GameManager.theGameManager.beerUseCount)
                                {
                                    if (Tramp.theTramp.happiness < 97)
                                    {
                                        MaladyManager.instance.IncreaseAlcAddiction();
                                        GameManager.theGameManager.beerUseCount = 0;
                                    }
                                }
                            }

                            break;
                        
                        case FLASK_FILLS.COFFEE:
                            // The speed buff is assigned, not added, so repeated drinks do not
                            // stack.
                            Tramp.theTramp.walkSpeedBuff = 0.4f;
                            Tramp.theTramp.drankCoffeeToday = true;
                            break;
                        
                        case FLASK_FILLS.ENERGY_DRINK:
                            Tramp.theTramp.walkSpeedBuff = 0.4f;
                            Tramp.theTramp.drankCoffeeToday = true;
                            // Energy drink does the same as coffee and also adds two energy days.
                            GameManager.theGameManager.AddEnergyDays(2);
                            break;

                        case FLASK_FILLS.HOT_CHOC:
                            Tramp.theTramp.SetWarmed();
                            Tramp.theTramp.changeHappiness(InventoryManager.HOT_CHOC_HAPPINESS);
                            break;

                        case FLASK_FILLS.SPIRITS:
                            // Spirits use a bonus of 4 for NEED_TO_FORGET in place of the dopamine
                            // bonus.
                            bonus = 0;
                            if (MaladyManager.instance.HasMalady(MaladyTypes.NEED_TO_FORGET))
                            {
                                bonus = 4;
                            }
                            if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE))
                            {
                                Tramp.theTramp.changeHappiness(InventoryManager.SPIRITS_HAPPINESS_TOLERANCE+bonus);
                            }
                            else
                            {
                                Tramp.theTramp.changeHappiness(InventoryManager.SPIRITS_HAPPINESS + bonus);
                            }
                            if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_LIVER_DAMAGE) && Tramp.theTramp.hunger > 0)
                            {
                                Tramp.theTramp.changeHunger((int)-(Tramp.theTramp.hunger / 2));
                            }
                            Tramp.theTramp.hasDrunkToday = true;
                            Tramp.theTramp.daysWithoutDrinking = 0;
                            SaturationController.instance.DoDrunk();
                            // Spirits count double. A first drink from 0 reaches 2, which is not
                            // above the threshold; a second reaches 4, giving a 6 in 12 chance.
                            GameManager.theGameManager.beerUseCount += 2;
                            if (GameManager.theGameManager.beerUseCount > 2)
                            {
                                if (Random.Range(0, 12) < 2 + GameManager.theGameManager.beerUseCount)
                                {
                                    if (Tramp.theTramp.happiness < 97)
                                    {
                                        GameManager.theGameManager.beerUseCount = 0;
                                        MaladyManager.instance.IncreaseAlcAddiction();
                                    }
                                }
                            }
                            break;

                        case FLASK_FILLS.SODA:
                            Tramp.theTramp.changeHappiness(InventoryManager.SODA_HAPPINESS);
                            Tramp.theTramp.changeHunger(InventoryManager.SODA_HUNGER);
                            break;

                        case FLASK_FILLS.JUICE:
                            // Juice restores the same hunger amount as a juice item from the
                            // inventory.
                            Tramp.theTramp.changeHunger(InventoryManager.instance.GetItemHungerRestoreAmount(ITEM_TYPES.JUICE));
                            break;

                    }
                    // The flask is emptied after any fill, including a fill value that has no case
                    // above.
                    InventoryManager.instance.currentFlaskFill = FLASK_FILLS.NOTHING;
                }
                break;
            case ITEM_TYPES.HOTDOG:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.HOTDOG);
                break;
            case ITEM_TYPES.BURGER:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.BURGER);
                break;

            case ITEM_TYPES.SNACK_BAR:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SNACK_BAR);
                break;
            case ITEM_TYPES.MAGAZINE:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.MAGAZINE);
                break;
            case ITEM_TYPES.PILLS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.PILLS);
                break;
            case ITEM_TYPES.VITAMINS:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.VITAMINS);
                break;
            case ITEM_TYPES.SANITIZER:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SANITIZER);
                break;
            case ITEM_TYPES.HOT_CHOC:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.HOT_CHOC);
                break;
            case ITEM_TYPES.CAKE:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.CAKE);
                break;
            case ITEM_TYPES.SODA:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SODA);
                break;

            case ITEM_TYPES.MOBILE_PHONE:
                // The phone is ignored, with no sound, while the park map is showing.
                if (ParkMapManager.isShowing)
                {
                    return;
                }
                MusicManager.theMusicManager.Click();
                PauseMenu.instance.OpenMobile();
                break;
            case ITEM_TYPES.SCRATCHCARD:
                InventoryManager.instance.ConsumeItem(ITEM_TYPES.SCRATCHCARD);
                break;
            case ITEM_TYPES.TEXTBOOK:
                // Study is possible before hour 19 and once per day. It advances time by 2 hours,
                // or by 1 when the STUDENT perk's short study is still unused. For example, hours
                // 17.5 gives (int)17 + 2, so WaitToHour(19).
                if (TimeManager.hours < 19 && !GameManager.theGameManager.usedTextbookToday)
                {
                    GameManager.theGameManager.usedTextbookToday = true;
                    int totalTime = 2;
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STUDENT) && !GameManager.theGameManager.shortStudyUsed)
                    {
                        GameManager.theGameManager.shortStudyUsed = true;
                        totalTime = 1;
                    }
                    // The menu is closed before time is skipped and the study popup opens.
                    if (PauseMenu.isShowing)
                    {
                        PauseMenu.instance.leaveButton();
                    }
                    TimeManager.theTimeManager.WaitToHour((int)TimeManager.hours + totalTime);
                    Popup.thePopup.ShowPopup(Popup.POPUP_TYPES.STUDY,string.Empty, null, PERK_TYPES.BEGGING, 0);
                    MusicManager.theMusicManager.Click();
                } else
                {
                    // The refusal goes to the menu label when the menu is open and the label
                    // exists; otherwise the Tramp says it.
                    if (PauseMenu.isShowing && descriptionText)
                    {
                        descriptionText.text = "You feel too tired to study right now.";
                    } else
                    {
                        Tramp.theTramp.saySomething("I'm too tired for that now...");
                    }
                   
                }
                break;
            case ITEM_TYPES.NOVEL:
                // Reading is possible before hour 20 and once per day, and does not advance time.
                // Random.Range with ints excludes the upper bound, so happiness rises by 1 to 3,
                // and with BOOKWORM study rises by 3 or 4 instead of 2.
                if (TimeManager.hours < 20 && !GameManager.theGameManager.usedNovelToday)
                {
                    GameManager.theGameManager.usedNovelToday = true;
                    Tramp.theTramp.changeHappiness(Random.Range(1, 4));
                    if (GameManager.theGameManager.HasPerk(GameManager.thePerks.BOOKWORM))
                    {
                        Tramp.theTramp.changeStudy(Random.Range(3, 5));
                    } else
                    {
                        Tramp.theTramp.changeStudy(2);
                    }
                    if (PauseMenu.isShowing)
                    {
                        PauseMenu.instance.leaveButton();
                    }

                    MusicManager.theMusicManager.Click();
                } else
                {
                    if (descriptionText && PauseMenu.isShowing)
                    {
                        descriptionText.text = "You feel too tired to read right now";
                    } else
                    {
                        Tramp.theTramp.saySomething("I'm too tired for that now...");
                    }
                    
                }
                break;
        }
    }

    

    /// <summary>
    /// The pause menu is closed before the Tramp starts the activity.
    /// </summary>
    public void startBusking()
    {
        
        PauseMenu.instance.leaveButton();
        Tramp.theTramp.startBusking();
    }

    public void startSellingPapers()
    {
        
        PauseMenu.instance.leaveButton();
        Tramp.theTramp.startSellingPapers();
    }
}
