/*
 * Shows a popup offering three different randomly rolled start bonuses and grants the one the
 * player picks. Enabling the object marks the popup as showing and rolls the offers.
 * CreateStartBonus rerolls every button until the three types differ, and SetupButtonUI writes
 * each roll into currentStartBonuses and sets that button's icon and label. ButtonPress later
 * reads the same array by button index, so the three UI arrays and currentStartBonuses must line
 * up slot for slot. The startBonusDone flag on the game manager lets only the first press award
 * anything, after which the popup closes and the tutorial is triggered.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartBonus : MonoBehaviour
{
    public GameObject[] buttonObjects;
    public Text[] buttonTexts;
    public Image[] buttonIcons;
    /// <summary>
    /// Bonus type offered on each button. It is sized to three in CreateStartBonus, filled by
    /// SetupButtonUI and read by ButtonPress.
    /// </summary>
    StartBonusTypes[] currentStartBonuses;

    public Sprite survivalKitIcon, perkIcon, foodIcon, utilityIcon, cashIcon, permItemIcon;

    private void OnEnable()
    {
        Popup.isShowing = true;
        // Passing false rolls from the full pool of six bonus types.
        CreateStartBonus(false);
       MusicManager.theMusicManager.DoPerkSound();
    }

    public void CreateStartBonus(bool isCrap)
    {
        // Create the three start bonus buttons

        // prevent duplicates
        currentStartBonuses = new StartBonusTypes[3];
        // Seeding all three slots with the same type makes the duplicate check fail, so the loop
        // below runs at least once.
        currentStartBonuses[0] = StartBonusTypes.FOOD;
        currentStartBonuses[1] = StartBonusTypes.FOOD;
        currentStartBonuses[2] = StartBonusTypes.FOOD;

        // Every button is rerolled, not just the clashing one, until all three differ. With isCrap
        // only three types exist, so each pass has to land on one of the six orderings before the
        // loop stops.
        while (currentStartBonuses[0] == currentStartBonuses[1]
            || currentStartBonuses[0] == currentStartBonuses[2]
            || currentStartBonuses[1] == currentStartBonuses[2])
        {
            // Expects exactly three buttons, because the slots array has three entries and the
            // check above only looks at indices 0 to 2.
            for (int i = 0; i < buttonObjects.Length; i++)
            {
                // The integer Range excludes its top, so this gives 0 to 6. A 6 falls to the
                // default CASH, which makes cash twice as likely as any other type (2 in 7).
                int bonusNumber = Random.Range(0, 7);

                if (isCrap)
                {
                    // The restricted roll of 0 to 2 limits the offers to CASH, FOOD and UTILITY.
                    bonusNumber = Random.Range(0, 3);
                }

                StartBonusTypes thisBonusType;

                switch (bonusNumber)
                {
                    case 0:
                        thisBonusType = StartBonusTypes.CASH;
                        break;
                    case 1:
                        thisBonusType = StartBonusTypes.FOOD;
                        break;
                    case 2:
                        thisBonusType = StartBonusTypes.UTILITY;
                        break;
                    case 3:
                        thisBonusType = StartBonusTypes.SURVIVAL_KIT;
                        break;
                    case 4:
                        thisBonusType = StartBonusTypes.PERK;
                        break;
                    case 5:
                        thisBonusType = StartBonusTypes.PERM_ITEM;
                        break;
                    default:
                        thisBonusType = StartBonusTypes.CASH;
                        break;
                }

                // SetupButtonUI records the roll into currentStartBonuses, which is the array the
                // while condition tests.
                SetupButtonUI(buttonObjects[i], thisBonusType);
            }
        }
    }

    void Hide()
    {
        Popup.thePopup.Hide();
        TutorialManager.instance.YesTutorial();
    }

    public void ButtonPress(int buttonID)
    {
        // The guard lives on GameManager, so a second press, or a press after the bonus was
        // already taken, does nothing.
        if (!GameManager.theGameManager.startBonusDone)
        {
            GameManager.theGameManager.startBonusDone = true;
            // buttonID is the slot index 0 to 2 and must match the button's position in
            // buttonObjects.
            GiveReward(currentStartBonuses[buttonID]);
            Hide();
        }
    }

    void GiveReward(StartBonusTypes bonusType)
    {
        switch (bonusType)
        {
            case StartBonusTypes.CASH:
                CashReward();
                break;
            case StartBonusTypes.FOOD:
                FoodReward();
                break;
            case StartBonusTypes.PERK:
                PerkReward();
                break;
            case StartBonusTypes.PERM_ITEM:
                PermReward();
                break;
            case StartBonusTypes.SURVIVAL_KIT:
                SurvivalReward();
                break;
            case StartBonusTypes.UTILITY:
                UtilityReward();
                break;
        }
    }

    void FoodReward()
    {
        // 3 food items
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.SANDWICH, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.CHOCOLATE, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.BREAD_LOAF, 1);
    }

    void CashReward()
    {
        // The spare change bonus is a fixed 4 units of cash.
        Tramp.theTramp.giveCash(4f);
    }

    void UtilityReward()
    {
        // 3 utility items
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.COFFEE, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.DEODORANT, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.VITAMINS, 1);
    }

    void SurvivalReward()
    {
        // 4 survival items
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.PILLS, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.MEALDEAL, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.HOT_CHOC, 1);
        InventoryManager.instance.AddItemToInventory(ITEM_TYPES.FRUIT, 1);
    }

    void PerkReward()
    {
        // 1 perk
        GameManager.theGameManager.AwardStartBonusPerk();
    }

    void PermReward()
    {
        // 1 permanent item
        InventoryManager.instance.AwardStartBonusItem();
    }

    void SetupButtonUI(GameObject theButtonObject, StartBonusTypes theBonusType)
    {
        // Finds the button's slot by reference. If the object is not in buttonObjects, the slot
        // stays 0 and button 0 is overwritten.
        int buttonNumber = 0;
        for (int i = 0; i < buttonObjects.Length; i++)
        {
            if (buttonObjects[i] == theButtonObject)
            {
                buttonNumber = i;
            }
        }

        switch (theBonusType)
        {
          
            case StartBonusTypes.CASH:
                // cash icon
                buttonIcons[buttonNumber].sprite = cashIcon;
                buttonTexts[buttonNumber].text = "SPARE CHANGE";
                break;
            case StartBonusTypes.FOOD:
                // food icon
                buttonIcons[buttonNumber].sprite = foodIcon;
                buttonTexts[buttonNumber].text = "SUPPLIES";
                break;
            case StartBonusTypes.PERK:
                // perk icon
                buttonIcons[buttonNumber].sprite = perkIcon;
                buttonTexts[buttonNumber].text = "STREET\nLESSONS";
                break;
            case StartBonusTypes.PERM_ITEM:
                // perm item icon
                buttonIcons[buttonNumber].sprite = permItemIcon;
                buttonTexts[buttonNumber].text = "WELL PREPARED";
                break;
            case StartBonusTypes.SURVIVAL_KIT:
                // survival kit icon
                buttonIcons[buttonNumber].sprite = survivalKitIcon;
                buttonTexts[buttonNumber].text = "SURVIVAL KIT";
                break;
            case StartBonusTypes.UTILITY:
                // utility icon
                buttonIcons[buttonNumber].sprite = utilityIcon;
                buttonTexts[buttonNumber].text = "UTILITY KIT";
                break;
        }

        currentStartBonuses[buttonNumber] = theBonusType;

        // Reveals the button only once it has its icon and label.
        buttonObjects[buttonNumber].SetActive(true);

    }



}
