/*
 * Drives a phone menu with home, map and call pages. Each time it is enabled, it shows the subway,
 * bar and clinic map buttons only when matching buildings exist, shows the call buttons for
 * numbers the player has, and redraws the credit bar. Disabling it returns to the home page.
 * Opening the map or call page costs one credit, stored on the game manager, and is refused at
 * zero; a top-up spends cash to refill the credit. Map buttons call the pause menu's leave button,
 * then pass a building type to the GPS.
 */
using UnityEngine;
using UnityEngine.UI;

public class MobileMenu : MonoBehaviour
{
    public GameObject homeMenu, mapMenu, callMenu;
    public Image creditBar;

    /// <summary>
    /// Credit level after a top-up. It also scales the credit bar's fill.
    /// </summary>
    public static int MAX_CREDIT = 30;
    /// <summary>
    /// Cash required and taken for one top-up.
    /// </summary>
    public static float creditPrice = 5.0f;

    // button refs
    public GameObject subwayMapButton, barMapButton, ClinicMapButton, maggieCallButton, joeCallButton, billCallButton, dealerCallButton;

    public Text callMenuText;

    void OnEnable()
    {
        if (GameManager.theGameManager.subwayBuildings.Count > 0)
        {
            subwayMapButton.SetActive(true);
        }
        else
        {
            subwayMapButton.SetActive(false);
        }
        if (GameManager.theGameManager.barBuildings.Count>0)
        {
            barMapButton.SetActive(true);
        }
        else
        {
            barMapButton.SetActive(false);
        }
        if (GameManager.theGameManager.clinicBuildings.Count > 0)
        {
            ClinicMapButton.SetActive(true);
        }
        else
        {
            ClinicMapButton.SetActive(false);
        }
        // call menu check
        maggieCallButton.SetActive(GameManager.theGameManager.hasMaggiesNumber);
        joeCallButton.SetActive(GameManager.theGameManager.hasJoesNumber);
        billCallButton.SetActive(GameManager.theGameManager.hasBillsNumber);
        dealerCallButton.SetActive(GameManager.theGameManager.hasDealersNumber);
        // The prompt text depends only on whether any of the four numbers is known.
        if (GameManager.theGameManager.hasMaggiesNumber || GameManager.theGameManager.hasJoesNumber || GameManager.theGameManager.hasBillsNumber || GameManager.theGameManager.hasDealersNumber)
        {
            callMenuText.text = "Select a number";
        }
        else
        {
            callMenuText.text = "You have no phone numbers";
        }
        UpdateCreditUI();
    }

    void OnDisable()
    {
        OpenHomeMenu();
    }

    /// <summary>
    /// Spends one credit and redraws the bar. Returns false without changing anything when credit
    /// is already zero.
    /// </summary>
    private bool RemoveCredit()
    {
        if (GameManager.theGameManager.mobileCredit >0)
        {
            GameManager.theGameManager.mobileCredit--;
            UpdateCreditUI();
            return true;
        }
        else
        {
            return false;
        }
    }

    private void UpdateCreditUI()
    {
        int currentCredits = GameManager.theGameManager.mobileCredit;

        // Fill is credits × (30 / 100) / 10, so 30 credits give 0.9 and 10 credits give 0.3.
        float fillAmount = currentCredits * (MAX_CREDIT / 100.0f) / 10.0f;
        print(currentCredits);
        print(fillAmount);
        creditBar.fillAmount = fillAmount;
    }

    public void OpenHomeMenu()
    {
        homeMenu.SetActive(true);
        callMenu.SetActive(false);
        mapMenu.SetActive(false);
    }

    public void OpenCallMenu()
    {
        // With no credit the page doesn't open, and the home page stays shown.
        if (!RemoveCredit())
        {
            return;
        }
        homeMenu.SetActive(false);
        callMenu.SetActive(true);
    }

    public void OpenMapMenu()
    {
        if (!RemoveCredit())
        {
            return;
        }
        homeMenu.SetActive(false);
        mapMenu.SetActive(true);
    }

    public void TopupCredit()
    {
        // Refills to the maximum no matter how much credit is left, always charging the full
        // price.
        if (Tramp.cashAmount < creditPrice)
        {
            return;
        }
        Tramp.theTramp.giveCash(-creditPrice);
        GameManager.theGameManager.mobileCredit = MAX_CREDIT;
        UpdateCreditUI();
    }

    // places
    public void MapShop()
    {
        // Calls the pause menu's leave button before the GPS search. Every map method below does
        // the same with its own building type.
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.SHOP);
    }
    public void MapBank()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.BANK);
    }
    public void MapLaundrette()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.LAUNDRETTE);
    }
    public void MapBar()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.BAR);
    }
    public void MapClinic()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.CLINIC);
    }
    public void MapHouse()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.HOUSE);
    }
    public void MapJob()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.JOB);
    }
    public void MapLibrary()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.LIBRARY);
    }
    public void MapShelter()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.SHELTER);
    }
    public void MapSubway()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.SUBWAY);
    }
    public void MapToilet()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.TOILET);
    }
    public void MapTrash()
    {
        PauseMenu.instance.leaveButton();
        GPSManager.instance.FindBuilding(Building.buildingTypes.TRASH);
    }

    // CONTACTS
    public void CallTaxi()
    {
    }

}
