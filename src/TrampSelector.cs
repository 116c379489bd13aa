/*
 * Picks and switches on the player character for the current run, and passes a few stop actions
 * through to the active Tramp. In Awake it reads the female-visual flag and the character class
 * from ProgressionManager. It then activates the matching one of ten character objects and enables
 * that object's Tramp component. The three Stop methods go through the static Tramp.theTramp, so
 * they depend on that reference being set. The building canvas groups and menus are public fields
 * reachable through the static instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrampSelector : MonoBehaviour {
	public CanvasGroup theShop;
	public CanvasGroup theShelter;
	public CanvasGroup theJob;
	public CanvasGroup theClinic;
	public CanvasGroup theLibrary;
	public CanvasGroup theBar;
	public CanvasGroup theHouse;
	public CanvasGroup theTrash;
	public CanvasGroup theToilet;
	public CanvasGroup thePolice;
	public CanvasGroup thePark;
	public CanvasGroup theSubway;
	public CanvasGroup theBank;
    public CanvasGroup theLaundrette;
	[Space]
	public BuildingMenu thePanel;
	public ShelterMenu shelterPanel;
	public JobsMenu theJobsMenu;
	public ClinicMenu clinicMenu;
	public LibraryMenu theLibraryMenu;
	public BarMenu theBarMenu;
	public HouseMenu theHouseMenu;
	public TrashMenu theTrashMenu;
	public ToiletMenu theToiletMenu;
	public PoliceMenu thePoliceMenu;
	public ParkMenu theParkMenu;
	public SubwayMenu theSubwayMenu;
	public BankMenu theBankMenu;
    public LaundretteMenu theLaundretteMenu;
	//Character selection - male
	[Space]
	public GameObject povertyCharacter;
	public GameObject veteranCharacter;
	public GameObject mentalCharacter;
	public GameObject abandonedCharacter;
	public GameObject addictCharacter;
	//Character selection - female
	[Space]
	public GameObject povertyCharacterFemale;
	public GameObject veteranCharacterFemale;
	public GameObject mentalCharacterFemale;
	public GameObject abandonedCharacterFemale;
	public GameObject addictCharacterFemale;

	//Var
	public Tramp selectedTramp;

	public Camera uiCam;

	//Particles
	public GameObject theWinterParticles; //Assign winter particles in the inspector 

	/// <summary>
	/// Set in Awake. If more than one TrampSelector exists, the last one to run Awake is the one
	/// stored.
	/// </summary>
	public static TrampSelector instance;

	public GameObject[] parkedCars;

	/// <summary>
	/// Requires ProgressionManager.instance to exist already, since Awake reads it. Only the object
	/// matching the class is switched on here. A class value outside the five cases matches nothing
	/// and switches no character on. The object must carry a Tramp component, or GetComponent
	/// returns null and the enable line throws.
	/// </summary>
	void Awake () {
		instance = this;
		// The female and male branches mirror each other case by case; only the set of objects
		// differs.
		if(ProgressionManager.instance.isFemaleVisual) {
			switch(ProgressionManager.instance.currentCharacterClass) {
				case GameManager.CHARACTER_CLASS.POVERTY:
					povertyCharacterFemale.SetActive(true);
					povertyCharacterFemale.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.VETERAN:
					veteranCharacterFemale.SetActive(true);
					veteranCharacterFemale.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
					mentalCharacterFemale.SetActive(true);
					mentalCharacterFemale.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.ABANDONED:
					abandonedCharacterFemale.SetActive(true);
					abandonedCharacterFemale.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.ADDICT:
					addictCharacterFemale.SetActive(true);
					addictCharacterFemale.GetComponent<Tramp>().enabled = true;
					break;
			}
		}
		else {
			switch(ProgressionManager.instance.currentCharacterClass) {
				case GameManager.CHARACTER_CLASS.POVERTY:
					povertyCharacter.SetActive(true);
					povertyCharacter.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.VETERAN:
					veteranCharacter.SetActive(true);
					veteranCharacter.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
					mentalCharacter.SetActive(true);
					mentalCharacter.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.ABANDONED:
					abandonedCharacter.SetActive(true);
					abandonedCharacter.GetComponent<Tramp>().enabled = true;
					break;
				case GameManager.CHARACTER_CLASS.ADDICT:
					addictCharacter.SetActive(true);
					addictCharacter.GetComponent<Tramp>().enabled = true;
					break;
			}
		}
	}

	/// <summary>
	/// These three forward UI button actions to the active Tramp through its static reference.
	/// </summary>
	public void StopBench() {
		Tramp.theTramp.StopBench();
	}

	public void StopBusking() {
		Tramp.theTramp.stopBusking();
	}
	public void StopSellingPapers() {
		Tramp.theTramp.stopSellingPapers();
	}
}
