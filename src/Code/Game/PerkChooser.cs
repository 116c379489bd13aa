/*
 * Builds a three-way perk offer for one perk category and passes the picked perk to GameManager.
 * CreateChoice checks the category's cap of ten and builds the category's pool, adding extra perks
 * in five of the seven categories once two from that category are held. It then strips perks
 * already held, draws up to three distinct entries into the perkChoice fields, fills the slot
 * widgets and starts the reveal coroutines. The Choice and Hover handlers later read those same
 * fields, so they only make sense after a CreateChoice that returned true. Input stays blocked
 * from the start of CreateChoice until SetInteractableTimer reopens it, 0.4 seconds after a
 * successful call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PerkChooser : MonoBehaviour
{
	public Image pulseGlowImage;

	/// <summary>
	/// Assigned in Awake; the last PerkChooser to awaken overwrites it.
	/// </summary>
	public static PerkChooser instance;

	/// <summary>
	/// Indexed 0 to 2 by slot; CreateChoice hides a slot's parent when that slot is left unfilled,
	/// and shows the third only to holders of STREETSAVVY.
	/// </summary>
	public GameObject[] thePerkChoiceParents;

	/// <summary>
	/// One entry per slot, indexed 0 to 2, filled with sprites from PerkManager; BringInOptions
	/// also punches their scale.
	/// </summary>
	public Image[] perkChoiceIcons;

	public Text[] perkChoiceTexts;

	/// <summary>
	/// The three picks are written by CreateChoice and read later by the Choice and Hover handlers;
	/// ALC_ADDICT in a slot means it was never filled.
	/// </summary>
	private GameManager.thePerks perkChoice1;

	private GameManager.thePerks perkChoice2;

	private GameManager.thePerks perkChoice3;

	public Text descriptionText;

	/// <summary>
	/// Made non-interactable at the start of CreateChoice and turned back on by
	/// SetInteractableTimer.
	/// </summary>
	public CanvasGroup theCanvasGroup;

	public Text categoryText;

	/// <summary>
	/// The three per-slot groups are faded from 0 to 1 by BringInOptions.
	/// </summary>
	public CanvasGroup perk1CanvasGroup;

	public CanvasGroup perk2CanvasGroup;

	public CanvasGroup perk3CanvasGroup;

	public void Awake()
	{
		instance = this;
	}

	public bool CreateChoice(PERK_TYPES perkType)
	{
		// Input is blocked before any check, so an early false return leaves the group
		// non-interactable; only a successful call schedules SetInteractableTimer to reopen it.
		theCanvasGroup.interactable = false;
		theCanvasGroup.blocksRaycasts = false;
		// Each category allows ten perks; at ten or more no offer is made. A perk type outside
		// these seven cases passes this check, gets no pool entries below and ends in the
		// empty-pool return.
		switch (perkType)
		{
		case PERK_TYPES.BEGGING:
			if (PerkManager.instance.beggingPerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.BUSKING:
			if (PerkManager.instance.buskingPerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.CRIME:
			if (PerkManager.instance.crimePerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.SCAVENGING:
			if (PerkManager.instance.scavengingPerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.STREET:
			if (PerkManager.instance.streetPerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.SURVIVAL:
			if (PerkManager.instance.survivalPerkTotal >= 10)
			{
				return false;
			}
			break;
		case PERK_TYPES.WORKSTUDY:
			if (PerkManager.instance.workStudyPerkTotal >= 10)
			{
				return false;
			}
			break;
		}
		List<GameManager.thePerks> list = new List<GameManager.thePerks>();
		switch (perkType)
		{
		case PERK_TYPES.BEGGING:
			list.Add(GameManager.thePerks.BEGGAR);
			list.Add(GameManager.thePerks.BEGUILER);
			list.Add(GameManager.thePerks.CHARISMA);
			list.Add(GameManager.thePerks.SMOOTH_TALKER);
			list.Add(GameManager.thePerks.HEART_OF_STONE);
			list.Add(GameManager.thePerks.EMOTIONAL_WALL);
			list.Add(GameManager.thePerks.SIZE_UP);
			list.Add(GameManager.thePerks.MANIPULATOR);
			list.Add(GameManager.thePerks.HUMILITY);
			list.Add(GameManager.thePerks.NEEDY);
			list.Add(GameManager.thePerks.SILVER_TONGUE);
			list.Add(GameManager.thePerks.TENACITY);
			list.Add(GameManager.thePerks.MARTYR);
			list.Add(GameManager.thePerks.PLUVIORRO);
			list.Add(GameManager.thePerks.EARNER);
			list.Add(GameManager.thePerks.DEPRIVED);
			// Extra perks join the pool once two perks from this category are held; for example, a
			// beggingPerkTotal of 2 adds three more, raising the pool from 16 to 19.
			if (PerkManager.instance.beggingPerkTotal >= 2)
			{
				list.Add(GameManager.thePerks.GRATEFUL);
				list.Add(GameManager.thePerks.CHARM);
				list.Add(GameManager.thePerks.M_BEGGAR);
			}
			// Shows the number of the perk being chosen; a total of 3 reads "BEGGING - 4/10".
			categoryText.text = "BEGGING - " + (PerkManager.instance.beggingPerkTotal + 1) + "/10";
			break;
		case PERK_TYPES.CRIME:
			list.Add(GameManager.thePerks.THIEF);
			list.Add(GameManager.thePerks.VAGRANT);
			list.Add(GameManager.thePerks.SLIPPERY);
			list.Add(GameManager.thePerks.LOOKOUT);
			list.Add(GameManager.thePerks.CONCEALMENT);
			list.Add(GameManager.thePerks.HARMLESS);
			list.Add(GameManager.thePerks.DRIFTER);
			list.Add(GameManager.thePerks.THRILL_SEEKER);
			list.Add(GameManager.thePerks.SNEAKY);
			list.Add(GameManager.thePerks.AGILE);
			list.Add(GameManager.thePerks.SHAMELESS);
			list.Add(GameManager.thePerks.SMALL_FRY);
			list.Add(GameManager.thePerks.EARLY_BIRD);
			list.Add(GameManager.thePerks.OPPORTUNIST);
			list.Add(GameManager.thePerks.PERMISSIVE_PRONE);
			list.Add(GameManager.thePerks.STEALTHY);
			list.Add(GameManager.thePerks.DESPERATION);
			if (PerkManager.instance.crimePerkTotal >= 2)
			{
				list.Add(GameManager.thePerks.TOLERATED);
				list.Add(GameManager.thePerks.PRACTICALLY_INVISIBLE);
			}
			categoryText.text = "CRIME - " + (PerkManager.instance.crimePerkTotal + 1) + "/10";
			break;
		case PERK_TYPES.SURVIVAL:
			list.Add(GameManager.thePerks.EXPLORER);
			list.Add(GameManager.thePerks.TRAVELLER);
			list.Add(GameManager.thePerks.HEALTHY);
			list.Add(GameManager.thePerks.IRON_STOMACH);
			list.Add(GameManager.thePerks.HIKER);
			list.Add(GameManager.thePerks.STRONG_LEGS);
			list.Add(GameManager.thePerks.CONSERVER);
			list.Add(GameManager.thePerks.SURVIVALIST);
			list.Add(GameManager.thePerks.SUSTAINED);
			list.Add(GameManager.thePerks.WARMER);
			list.Add(GameManager.thePerks.DISCIPLINE);
			list.Add(GameManager.thePerks.POWER_WALKER);
			list.Add(GameManager.thePerks.ABSTAINER);
			list.Add(GameManager.thePerks.GOURMAND);
			list.Add(GameManager.thePerks.EXPLOITER);
			if (PerkManager.instance.survivalPerkTotal >= 2)
			{
				list.Add(GameManager.thePerks.MORSEL_MISER);
				list.Add(GameManager.thePerks.RATIONER);
				list.Add(GameManager.thePerks.SURVIVOR);
				list.Add(GameManager.thePerks.WILLPOWER);
			}
			categoryText.text = "SURVIVAL - " + (PerkManager.instance.survivalPerkTotal + 1) + "/10";
			break;
		// Street and busking have no unlockable extras.
		case PERK_TYPES.STREET:
			list.Add(GameManager.thePerks.STREETSAVVY);
			list.Add(GameManager.thePerks.SHELTERED);
			list.Add(GameManager.thePerks.SHELTER_REG);
			list.Add(GameManager.thePerks.CONNECTED);
			list.Add(GameManager.thePerks.BENCH_WARMER);
			list.Add(GameManager.thePerks.ALERT);
			list.Add(GameManager.thePerks.SOCIAL);
			list.Add(GameManager.thePerks.ROUGH_SLEEPER);
			list.Add(GameManager.thePerks.CITY_PHOBE);
			list.Add(GameManager.thePerks.PRIDE);
			list.Add(GameManager.thePerks.VERMIN_HATER);
			list.Add(GameManager.thePerks.BENCHED);
			list.Add(GameManager.thePerks.HAGGLER);
			list.Add(GameManager.thePerks.STOIC);
			list.Add(GameManager.thePerks.NOMAD);
			list.Add(GameManager.thePerks.DETERMINED);
			list.Add(GameManager.thePerks.PEACEFUL_SLEEPER);
			list.Add(GameManager.thePerks.HEAVY_SLEEPER);
			list.Add(GameManager.thePerks.OUSTED);
			categoryText.text = "STREET - " + (PerkManager.instance.streetPerkTotal + 1) + "/10";
			break;
		case PERK_TYPES.SCAVENGING:
			list.Add(GameManager.thePerks.STRONG_STOMACH);
			list.Add(GameManager.thePerks.FORAGER);
			list.Add(GameManager.thePerks.COLLECTOR);
			list.Add(GameManager.thePerks.DUMPSTER_DIVER);
			list.Add(GameManager.thePerks.STRONG_BACK);
			list.Add(GameManager.thePerks.JUNKER);
			list.Add(GameManager.thePerks.SCROUNGER);
			list.Add(GameManager.thePerks.MORSEL_MASTER);
			list.Add(GameManager.thePerks.RUMMAGER);
			list.Add(GameManager.thePerks.SALVAGER);
			list.Add(GameManager.thePerks.SCRUFFY);
			list.Add(GameManager.thePerks.PRECISE_PICKER);
			list.Add(GameManager.thePerks.HOARDER);
			list.Add(GameManager.thePerks.TOTTER);
			list.Add(GameManager.thePerks.SCOURER);
			list.Add(GameManager.thePerks.FASTIDIOUS);
			if (PerkManager.instance.scavengingPerkTotal >= 2)
			{
				list.Add(GameManager.thePerks.TRASH_MASTER);
				list.Add(GameManager.thePerks.RECYCLER);
				list.Add(GameManager.thePerks.GATHERER);
			}
			categoryText.text = "SCAVENGING - " + (PerkManager.instance.scavengingPerkTotal + 1) + "/10";
			break;
		case PERK_TYPES.WORKSTUDY:
			list.Add(GameManager.thePerks.WORKETHICS);
			list.Add(GameManager.thePerks.EMPLOYEE);
			list.Add(GameManager.thePerks.EXPERIENCED);
			list.Add(GameManager.thePerks.PRO);
			list.Add(GameManager.thePerks.HARD_WORKER);
			list.Add(GameManager.thePerks.STUDENT);
			list.Add(GameManager.thePerks.LIBRARY_REGULAR);
			list.Add(GameManager.thePerks.GOOD_MEMORY);
			list.Add(GameManager.thePerks.CAUTIOUS_WORKER);
			list.Add(GameManager.thePerks.TWO_ENDED_CANDLE);
			list.Add(GameManager.thePerks.BOOKWORM);
			list.Add(GameManager.thePerks.WELL_READ);
			list.Add(GameManager.thePerks.INSIGHT);
			list.Add(GameManager.thePerks.HYPER_FOCUS);
			if (PerkManager.instance.workStudyPerkTotal >= 2)
			{
				list.Add(GameManager.thePerks.LABOURER);
				list.Add(GameManager.thePerks.BLAGGER);
				list.Add(GameManager.thePerks.AMBITION);
				list.Add(GameManager.thePerks.CONFIDENCE);
				list.Add(GameManager.thePerks.FOCUSED);
			}
			categoryText.text = "WORK & STUDY - " + (PerkManager.instance.workStudyPerkTotal + 1) + "/10";
			break;
		case PERK_TYPES.BUSKING:
			list.Add(GameManager.thePerks.AMATEUR);
			list.Add(GameManager.thePerks.PERFORMER);
			list.Add(GameManager.thePerks.CROWD_PLEASER);
			list.Add(GameManager.thePerks.STREET_BARD);
			list.Add(GameManager.thePerks.TALENTED);
			list.Add(GameManager.thePerks.ARTIST);
			list.Add(GameManager.thePerks.ENCORED);
			list.Add(GameManager.thePerks.SHOW_OFF);
			list.Add(GameManager.thePerks.MUSICIAN);
			list.Add(GameManager.thePerks.IMPROVISOR);
			categoryText.text = "BUSKING - " + (PerkManager.instance.buskingPerkTotal + 1) + "/10";
			break;
		}
		// Strips owned perks from the pool. Each pass finds the first owned perk and removes it,
		// then, if another owned perk remains, removes the first such one as well. Every removal
		// is followed at once by a break, so no foreach continues over a changed list. Six passes
		// remove at most twelve owned perks; any beyond that stay in the pool.
		for (int i = 0; i < 6; i++)
		{
			foreach (GameManager.thePerks perk in list)
			{
				if (GameManager.theGameManager.HasPerk(perk) && list.Contains(perk))
				{
					list.Remove(perk);
					foreach (GameManager.thePerks perk2 in list)
					{
						if (GameManager.theGameManager.HasPerk(perk2) && list.Contains(perk2))
						{
							list.Remove(perk);
							foreach (GameManager.thePerks perk3 in list)
							{
								if (GameManager.theGameManager.HasPerk(perk3) && list.Contains(perk3))
								{
									list.Remove(perk3);
									break;
								}
							}
							break;
						}
					}
					break;
				}
			}
		}
		// ALC_ADDICT marks an unfilled slot, and every later step tests against it.
		perkChoice1 = GameManager.thePerks.ALC_ADDICT;
		perkChoice2 = GameManager.thePerks.ALC_ADDICT;
		perkChoice3 = GameManager.thePerks.ALC_ADDICT;
		// With nothing left to offer, all three slots keep the marker and only the category label
		// has changed.
		if (list.Count == 0)
		{
			return false;
		}
		int tries = 0;
		// For the first street perk, STREETSAVVY is seeded into slot one before the random draw.
		if (perkType == PERK_TYPES.STREET && PerkManager.instance.streetPerkTotal < 1)
		{
			perkChoice1 = GameManager.thePerks.STREETSAVVY;
		}
		// Rerolls slots until all three differ and none holds the marker. A slot is redrawn only
		// when it matches another slot, so a seeded slot one survives: STREETSAVVY, marker, marker
		// redraws only slots two and three. With fewer than three pool entries this cannot
		// succeed, and the loop ends after 10,001 passes, possibly leaving duplicates.
		while (perkChoice1 == perkChoice2 || perkChoice2 == perkChoice3 || perkChoice1 == perkChoice3 || perkChoice1 == GameManager.thePerks.ALC_ADDICT || perkChoice2 == GameManager.thePerks.ALC_ADDICT || perkChoice3 == GameManager.thePerks.ALC_ADDICT)
		{
			if (perkChoice1 == perkChoice2 || perkChoice1 == perkChoice3)
			{
				perkChoice1 = list[UnityEngine.Random.Range(0, list.Count)];
			}
			if (perkChoice1 == perkChoice2 || perkChoice2 == perkChoice3)
			{
				perkChoice2 = list[UnityEngine.Random.Range(0, list.Count)];
			}
			if (perkChoice2 == perkChoice3 || perkChoice1 == perkChoice3)
			{
				perkChoice3 = list[UnityEngine.Random.Range(0, list.Count)];
			}
			tries++;
			if (tries > 10000)
			{
				break;
			}
		}
		// Slot three is shown only to players holding STREETSAVVY, so for the first street perk
		// only slots one and two are checked; when neither holds it, slot one is overwritten with
		// it.
		if (perkType == PERK_TYPES.STREET && PerkManager.instance.streetPerkTotal < 1 && perkChoice1 != GameManager.thePerks.STREETSAVVY && perkChoice2 != GameManager.thePerks.STREETSAVVY)
		{
			perkChoice1 = GameManager.thePerks.STREETSAVVY;
		}
		// These three fallbacks handle any slot still marked after the draw. Each scans the pool
		// from its start for an entry that differs from the other two slots, stopping before the
		// last entry, and runs only when the pool has more than two entries.
		if (perkChoice1 == GameManager.thePerks.ALC_ADDICT && list.Count > 2)
		{
			int index = 0;
			while (perkChoice1 == GameManager.thePerks.ALC_ADDICT || perkChoice1 == perkChoice2 || perkChoice1 == perkChoice3)
			{
				if (index >= list.Count - 1)
				{
					break;
				}
				perkChoice1 = list[index];
				index++;
			}
		}
		if (perkChoice2 == GameManager.thePerks.ALC_ADDICT && list.Count > 2)
		{
			int index = 0;
			while (perkChoice2 == GameManager.thePerks.ALC_ADDICT || perkChoice1 == perkChoice2 || perkChoice2 == perkChoice3)
			{
				if (index >= list.Count - 1)
				{
					break;
				}
				perkChoice2 = list[index];
				index++;
			}
		}
		if (perkChoice3 == GameManager.thePerks.ALC_ADDICT && list.Count > 2)
		{
			int index = 0;
			while (perkChoice3 == GameManager.thePerks.ALC_ADDICT || perkChoice3 == perkChoice2 || perkChoice1 == perkChoice3)
			{
				if (index >= list.Count - 1)
				{
					break;
				}
				perkChoice3 = list[index];
				index++;
			}
		}
		// Sprites and names are set even for marked slots; those slots are hidden just below.
		perkChoiceIcons[0].sprite = PerkManager.instance.GetPerkSprite(perkChoice1);
		perkChoiceIcons[1].sprite = PerkManager.instance.GetPerkSprite(perkChoice2);
		perkChoiceIcons[2].sprite = PerkManager.instance.GetPerkSprite(perkChoice3);
		perkChoiceTexts[0].text = PerkManager.instance.GetPerkNameText(perkChoice1);
		perkChoiceTexts[1].text = PerkManager.instance.GetPerkNameText(perkChoice2);
		perkChoiceTexts[2].text = PerkManager.instance.GetPerkNameText(perkChoice3);
		// Popup.isShowing is raised here, before the final check that can still return false.
		Popup.isShowing = true;
		if (perkChoice1 == GameManager.thePerks.ALC_ADDICT)
		{
			thePerkChoiceParents[0].SetActive(false);
		}
		if (perkChoice2 == GameManager.thePerks.ALC_ADDICT)
		{
			thePerkChoiceParents[1].SetActive(false);
		}
		// Slot three is shown only to holders of STREETSAVVY with more than two pool entries, and
		// the marker check that follows can still hide it.
		if (GameManager.theGameManager.HasPerk(GameManager.thePerks.STREETSAVVY) && list.Count > 2)
		{
			thePerkChoiceParents[2].SetActive(true);
		}
		else
		{
			thePerkChoiceParents[2].SetActive(false);
		}
		if (perkChoice3 == GameManager.thePerks.ALC_ADDICT)
		{
			thePerkChoiceParents[2].SetActive(false);
		}
		descriptionText.text = string.Empty;
		// An empty third slot is tolerated, but an empty first or second slot makes the offer fail
		// without starting the reveal coroutines.
		if (perkChoice1 == GameManager.thePerks.ALC_ADDICT || perkChoice2 == GameManager.thePerks.ALC_ADDICT)
		{
			return false;
		}
		// The two coroutines run in parallel, so input opens at 0.4s while the options only start
		// fading in at 0.65s.
		StartCoroutine(BringInOptions());
		StartCoroutine(SetInteractableTimer());
		return true;
	}

	/// <summary>
	/// Waits 0.4s, flashes the glow, then reopens the input that CreateChoice blocked.
	/// </summary>
	private IEnumerator SetInteractableTimer()
	{
		yield return new WaitForSeconds(0.4f);
		DoPulse();  // Call the DoPulse method when the set interactable timer is complete
		theCanvasGroup.interactable = true;
		theCanvasGroup.blocksRaycasts = true;
	}

	/// <summary>
	/// Plays the click, hides the popup, then awards the perk CreateChoice stored in slot one;
	/// Choice2 and Choice3 do the same for their slots.
	/// </summary>
	public void Choice1()
	{
		MusicManager.theMusicManager.Click();
		Popup.thePopup.Hide();
		GameManager.theGameManager.AwardPerkNoww(perkChoice1);
	}

	public void Choice2()
	{
		MusicManager.theMusicManager.Click();
		Popup.thePopup.Hide();
		GameManager.theGameManager.AwardPerkNoww(perkChoice2);
	}

	public void Choice3()
	{
		MusicManager.theMusicManager.Click();
		Popup.thePopup.Hide();
		GameManager.theGameManager.AwardPerkNoww(perkChoice3);
	}

	/// <summary>
	/// Shows the slot's description; HoverOff clears it back to empty.
	/// </summary>
	public void Choice1Hover()
	{
		descriptionText.text = PerkManager.instance.GetPerkDescriptionText(perkChoice1);
	}

	public void Choice2Hover()
	{
		descriptionText.text = PerkManager.instance.GetPerkDescriptionText(perkChoice2);
	}

	public void Choice3Hover()
	{
		descriptionText.text = PerkManager.instance.GetPerkDescriptionText(perkChoice3);
	}

	public void HoverOff()
	{
		descriptionText.text = string.Empty;
	}

	public void DoPulse()  // Start the pulse effect
	{
		// Pulse is started by name so that this string-based StopCoroutine can find and stop it; a
		// second call restarts the flash rather than running two at once.
		StopCoroutine("Pulse");  // Stop any existing pulse coroutines
		StartCoroutine("Pulse");  // Start a new pulse coroutine
	}

	/// <summary>
	/// t grows by deltaTime times the rate, so the fade-in takes about 1/4.5 ≈ 0.22s and the
	/// fade-out about 1/1.5 ≈ 0.67s, ending just short of fully clear.
	/// </summary>
	private IEnumerator Pulse()
	{
		// First the glow is shown. In 0.2s it is fully visible
		for (float t = 0f; t < 1f; t += Time.deltaTime * 4.5f)  // Increase the multiplier to make it fade in faster
		{
			pulseGlowImage.color = Color.Lerp(Color.clear, Color.white, t);
			yield return null;
		}

		// Then the glow dims.
		for (float t = 0f; t < 1f; t += Time.deltaTime * 1.5f)
		{
			pulseGlowImage.color = Color.Lerp(Color.white, Color.clear, t);
			yield return null;
		}
	}

	/// <summary>
	/// Hides all three options, waits 0.65s, sets the prompt text, fades the options in, then
	/// punches the three icons.
	/// </summary>
	private IEnumerator BringInOptions()
	{
		perk1CanvasGroup.alpha = 0f;
		perk2CanvasGroup.alpha = 0f;
		perk3CanvasGroup.alpha = 0f;
		yield return new WaitForSeconds(0.65f);
		descriptionText.text = "Choose a new perk";
		float speed = 1.5f;
		// Each frame lerps from the current alpha toward 1 by a growing t, so the approach speeds
		// up; at speed 1.5 the loop runs about 0.64s until t passes 0.96. On exit only the first
		// group is set to exactly 1, and the other two keep their last lerped value.
		for (float t = 0f; t < 1f; t += Time.deltaTime * speed)
		{
			perk1CanvasGroup.alpha = Mathf.Lerp(perk1CanvasGroup.alpha, 1f, t);
			perk2CanvasGroup.alpha = Mathf.Lerp(perk2CanvasGroup.alpha, 1f, t);
			perk3CanvasGroup.alpha = Mathf.Lerp(perk3CanvasGroup.alpha, 1f, t);
			if (t > 0.96f)
			{
				perk1CanvasGroup.alpha = 1f;
				break;
			}
			yield return null;
		}
		// Punches each icon's scale by 0.4 over 1.2 seconds, starting with the third icon;
		// iTween's punch returns each object to its starting scale.
		iTween.PunchScale(perkChoiceIcons[2].gameObject, new Vector3(0.4f, 0.4f, 0.4f), 1.2f);
		iTween.PunchScale(perkChoiceIcons[0].gameObject, new Vector3(0.4f, 0.4f, 0.4f), 1.2f);
		iTween.PunchScale(perkChoiceIcons[1].gameObject, new Vector3(0.4f, 0.4f, 0.4f), 1.2f);
	}
}
