/*
 * Fills the job information panel with the current job's title, description, pay, start time and
 * hours, plus icons for the active work buffs. It refreshes each time the object is enabled. Pay
 * and start time are adjusted by perks from GameManager and buffs from JobsMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobInfoMenu : MonoBehaviour {

	public Text jobTitleText,jobHoursText,startTimeText,cashPerHourText,descText;
	public GameObject mainObject;

	public WorkBuffIcon[] workBuffIcons;

	/// <summary>
	/// Runs on every enable, so the panel reflects any job change made since it was last shown.
	/// </summary>
	void OnEnable () 
	{
		if (Tramp.hasJob) 
		{
			mainObject.SetActive (true);

			SetupMenu ();

		} 
		else 
		{
		
			mainObject.SetActive (false);
			
			descText.text = "YOU DON'T HAVE A JOB";
		}
	}

	public void SetupMenu()
	{

		// The EMPLOYEE perk moves each start hour one later, so 10AM becomes 11AM.
		int employeeBoost = 0;
		
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.EMPLOYEE))
		{
			
			employeeBoost ++;
			
		}

		float workMultiplier = 1.0f;

		// Returns before touching any text when no JobsMenu exists, because the buff checks and
		// buff icons below depend on it.
		if(!JobsMenu.theJobsMenu)
		{

			return;

		}

		if(JobsMenu.theJobsMenu.currentWorkBuffs.Contains(WORK_BUFFS.PAY_RISE))
		{

			// The perk bonus below adds to this value. With both a pay rise and WORKETHICS the
			// multiplier is 1.25, so the shop rate of 3.25 shows as £4.06.
			workMultiplier = 1.15f;

		}
		
		if (GameManager.theGameManager.HasPerk (GameManager.thePerks.WORKETHICS)) {

			workMultiplier += 0.1f;

		}

		switch (JobsMenu.currentJob) 
		{

		case JobsMenu.jobTypes.BIG_ISSUE:

			jobTitleText.text = "DAILY ISSUE VENDOR";
			descText.text = "Buy and sell papers to people, sell all your papers by the end of each day!";
			
			
			startTimeText.text = string.Empty;
			jobHoursText.text = "?H";

			// Vendor pay ignores workMultiplier. WORKETHICS raises the price per paper instead.
			float paperPrice = 1.5f;

			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.WORKETHICS))
			{
			
				paperPrice = 1.75f;
			
			}

			cashPerHourText.text = "£" + paperPrice.ToString("F2") + " per paper sold";
			
			break;

		case JobsMenu.jobTypes.SHOP_ASSISTANT:

			jobTitleText.text = "SHOP ASSISTANT";
			descText.text = "Stacking shelves and serving customers";

			cashPerHourText.text = "£" + (3.25f * workMultiplier).ToString("F2") + " per hour";
			startTimeText.text = "START TIME: " + (10 + employeeBoost).ToString() + "AM";
			jobHoursText.text = (5).ToString() + "H";

			break;
		
		case JobsMenu.jobTypes.CAFE:
			
			jobTitleText.text = "CAFE ASSISTANT";
			descText.text = "Cleaning dishes and washing tables";
			
			cashPerHourText.text = "£" + (3f * workMultiplier).ToString("F2") + " per hour";
			startTimeText.text = "START TIME: " + (10 + employeeBoost).ToString() + "AM";
			jobHoursText.text = (6).ToString() + "H";
			
			break;

		case JobsMenu.jobTypes.CONSTRUCTION:
			
			jobTitleText.text = "CONSTRUCTION & LABOUR";
			descText.text = "Digging, carrying heavy loads and hard labour";

			cashPerHourText.text = "£" + (4.25f * workMultiplier).ToString("F2") + " per hour";
			startTimeText.text = "START TIME: " + (9 + employeeBoost).ToString() + "AM";
			jobHoursText.text = (5).ToString() + "H";
			
			break;

		case JobsMenu.jobTypes.FAST_FOOD:
			
			jobTitleText.text = "FAST FOOD SERVER";
			descText.text = "Flipping burgers and serving customers";
			
			cashPerHourText.text = "£" + (2.75f * workMultiplier).ToString("F2") + " per hour";
			// This is the only job whose start can reach noon: 11 plus the employee boost gives
			// 12, which shows as 12PM.
			startTimeText.text = "START TIME: " + (11 + employeeBoost).ToString() + (11 + employeeBoost < 12 ? "AM" : "PM");
			jobHoursText.text = (4).ToString() + "H";
			
			break;

		case JobsMenu.jobTypes.STREET_CLEANER:
			
			jobTitleText.text = "CLEANER";
			descText.text = "Mop floors, remove trash and scrub toilets";
			
			cashPerHourText.text = "£" + (2.25f * workMultiplier).ToString("F2") + " per hour";
			startTimeText.text = "START TIME: " + (9 + employeeBoost).ToString() + "AM";
			jobHoursText.text = (6).ToString() + "H";
			
			break;

		}



		// Copies the buffs into slots by index, so workBuffIcons needs at least as many entries as
		// there are buffs. Slots past the buff count are not rewritten here.
		for (int i = 0; i < JobsMenu.theJobsMenu.currentWorkBuffs.Count; i++) 
		{
		
			workBuffIcons[i].buff = JobsMenu.theJobsMenu.currentWorkBuffs[i];

		}

		for (int i = 0; i < workBuffIcons.Length; i++) 
		{

			// Setup runs before activation, so each slot is configured before it becomes visible.
			if(workBuffIcons[i].buff != WORK_BUFFS.NOTHING)
			{
			
				workBuffIcons[i].Setup ();

				workBuffIcons[i].gameObject.SetActive(true);

			}
			else
			{
			
				workBuffIcons[i].gameObject.SetActive(false);

			}
		
		}


	}
}
