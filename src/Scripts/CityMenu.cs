/*
 * Shows the city's seven government-event levels. Each time the menu is enabled, it writes every
 * level as "Lv n" and shows only the buttons whose level is above 0. It lights up to three level
 * indicators per event and then sets the description. The hover methods swap the description for
 * text chosen by that event's current level, and ResetText restores it. Every value is read from
 * GovEvent.instance at call time, so the menu keeps no state of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityMenu : MonoBehaviour
{
	public Text descriptionText;
	/// <summary>
	/// One button per event type, active only while that event's level is above 0.
	/// </summary>
	public GameObject policeFundingButton,welfareButton,antiBenchesButton,wasteDisposalButton,inflationButton,tabloidSlurButton,pestButton;
	public Text policeFundingLevelText,welfareLevelText,antiBenchesLevelText,wasteDisposalLevelText,inflationLevelText,tabloidSlurLevelText,pestLevelText;
	// level indicators
	public Text[] policeFundingTexts,welfareTexts,antiBenchesTexts,wasteDisposalTexts,inflationTexts,tabloidSlurTexts,pestTexts;

	/// <summary>
	/// Runs on every enable, so levels changed since the last visit are shown.
	/// </summary>
	void OnEnable()
	{
		policeFundingLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.POLICE_FUNDING);
		welfareLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS);
		antiBenchesLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.ANTI_SLEEP_BENCHES);
		wasteDisposalLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.WASTE_DISPOSAL);
		inflationLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.INFLATION);
		tabloidSlurLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR);
		pestLevelText.text = "Lv " + GovEvent.instance.GetEventLevel (GovEvent.TYPE.PEST_INFEST);

		// Buttons must be set before ResetText, which decides its message from their
		// activeInHierarchy.
		policeFundingButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.POLICE_FUNDING) > 0);
		welfareButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS) > 0);
		antiBenchesButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 0);
		wasteDisposalButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.WASTE_DISPOSAL) > 0);
		inflationButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.INFLATION) > 0);
		tabloidSlurButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR) > 0);
		pestButton.SetActive(GovEvent.instance.GetEventLevel (GovEvent.TYPE.PEST_INFEST) > 0);
		// enable numbers
		ActivateLevelTexts();

		ResetText ();
	}

	/// <summary>
	/// Each array needs at least three elements. Element i is enabled when the level exceeds i, so
	/// level 2 lights indicators 0 and 1 but not 2. Levels above 3 still light only three.
	/// </summary>
	void ActivateLevelTexts()
	{
		antiBenchesTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 0;
		antiBenchesTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 1;
		antiBenchesTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.ANTI_SLEEP_BENCHES) > 2;

		policeFundingTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.POLICE_FUNDING) > 0;
		policeFundingTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.POLICE_FUNDING) > 1;
		policeFundingTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.POLICE_FUNDING) > 2;

		inflationTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.INFLATION) > 0;
		inflationTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.INFLATION) > 1;
		inflationTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.INFLATION) > 2;

		pestTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.PEST_INFEST) > 0;
		pestTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.PEST_INFEST) > 1;
		pestTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.PEST_INFEST) > 2;

		tabloidSlurTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR) > 0;
		tabloidSlurTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR) > 1;
		tabloidSlurTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.TABLOID_SLUR) > 2;

		wasteDisposalTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WASTE_DISPOSAL) > 0;
		wasteDisposalTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WASTE_DISPOSAL) > 1;
		wasteDisposalTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WASTE_DISPOSAL) > 2;

		welfareTexts[0].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS) > 0;
		welfareTexts [1].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS) > 1;
		welfareTexts [2].enabled = GovEvent.instance.GetEventLevel (GovEvent.TYPE.WELFARE_CUTS) > 2;
	}
	
	/// <summary>
	/// Levels 1 and 2 have their own text. The default branch covers level 3 and above, and also 0
	/// or negative levels.
	/// </summary>
	public void HoverPolice()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.POLICE_FUNDING)){
		case 1:new_text = "The city has increased police funding, police will scold you for searching trash";break;
		case 2:new_text = "The city has increased police funding even further, a lot of police will be on the streets...";break;
		// Every Hover method below uses this same pattern: case 1, case 2, then a default branch
		// for any other level.
		default:new_text = "Police are everywhere... and they're cracking down on vagrancy";break;
		}
		descriptionText.text = new_text;
	}

	/// <summary>
	/// Welfare level 1 matches the reduced charity chance in CharityEvent.GenerateEvent, where any
	/// welfare-cut level blanks 3 in 10 events.
	/// </summary>
	public void HoverWelfare()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.WELFARE_CUTS)){
		case 1:new_text = "The city has made cuts to welfare, resulting in less charity events in shelters...";break;
		case 2:new_text = "The city has made more cuts to welfare, some shelters have been shut down";break;
		default:new_text = "Shelters no longer provide food.";break;
		}
		descriptionText.text = new_text;
	}

	public void HoverBenches()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.ANTI_SLEEP_BENCHES)){
		case 1:new_text = "The city is replacing benches with ones designed to stop people from sleeping on them";break;
		case 2:new_text = "Homeless are sometimes turned away from some city buildings";break;
		default:new_text = "Many anti-homeless benches are now installed throughout the city";break;
		}
		descriptionText.text = new_text;
	}

	public void HoverWaste()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.WASTE_DISPOSAL)){
		case 1:new_text = "The city is investing in waste disposal, less scrap is in the city";break;
		case 2:new_text = "Waste disposal is now well funded, many trash cans are empty...";break;
		default:new_text = "Scrap no longer re-appears each night in an area.";break;
		}
		descriptionText.text = new_text;
	}

	public void HoverInflation()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.INFLATION)){
		case 1:new_text = "A bad economy has caused shop prices to increase...";break;
		case 2:new_text = "The economy is spiralling, shop prices are high";break;
		default:new_text = "The economy is tanking, shop prices are very high";break;
		}
		descriptionText.text = new_text;
	}

	public void HoverTabloid()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.TABLOID_SLUR)){
		case 1:new_text = "Some Anti-homeless stories in the papers has made people less kind...";break;
		case 2:new_text = "More Anti-homeless articles, some people no longer believe homelessness. Less cash gained from begging.";break;
		default:new_text = "Lots of Anti-homeless articles printed, many people believe homeless are fake. Pedestrians no longer give items.";break;
		}
		descriptionText.text = new_text;
	}

	public void HoverPest()
	{
		string new_text = string.Empty;
		switch(GovEvent.instance.GetEventLevel(GovEvent.TYPE.PEST_INFEST)){
		case 1:new_text = "Pests at night are now more common...";break;
		case 2:new_text = "Even more pests roam the streets... taking even more food.";break;
		default:new_text = "Pests can now be encountered in shelters";break;
		}
		descriptionText.text = new_text;
	}

	/// <summary>
	/// Clears the description when any button is active, and falls back to the no-events message
	/// only when all seven are hidden.
	/// </summary>
	public void ResetText() {
		if (policeFundingButton.activeInHierarchy || welfareButton.activeInHierarchy || antiBenchesButton.activeInHierarchy || wasteDisposalButton.activeInHierarchy || inflationButton.activeInHierarchy || tabloidSlurButton.activeInHierarchy || pestButton.activeInHierarchy) {
			descriptionText.text = string.Empty;
		} else {
			descriptionText.text = "No City events... yet";
		}
	}
}
