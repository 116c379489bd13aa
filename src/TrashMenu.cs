/*
 * Shows the recycling point's offer and pays the player for carried scrap. OnEnable builds the
 * quote from the trash count, perks and bin liners, then slides the panel in. buy recomputes the
 * payout, pays it and empties the trash. leaveButton slides the panel out, then fades and
 * deactivates the parent canvas, which runs OnDisable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class TrashMenu : MonoBehaviour {
	//Vars
	public RectTransform thePanel;
	public static bool isShowing = false;
	public Image theBackgroundRenderer;
	private static bool firstShown = false;
	public GameObject theRestButton;
	public Text theText;

	public float price = 5f;
	private float bonusAmount = 0f;
	/// <summary>
	/// Pay per piece of trash. OnEnable raises it to 0.08 with the TOTTER perk, and nothing in this
	/// class lowers it again.
	/// </summary>
	private float scrapBaseValue = 0.07f;

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Does nothing when no trash is carried. Every count check reads the trash total before the
	/// last lines clear it. Example with 45 pieces: the base is 0.07 × 45 = £3.15. With RECYCLER,
	/// 45 / 20 is integer division giving 2, so the bonus is 0.2 × 2 × 2 = £0.80. One bin liner is
	/// used up to turn 3.95 into £5.53. HOARDER at full capacity then multiplies the result by 1.2.
	/// </summary>
	public void buy() {
		MusicManager.theMusicManager.Click();
		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) > 0) {
			MusicManager.theMusicManager.RecycleSFX();
			GameManager.theGameManager.scrapRecycleCount++;
			// Unity's integer Random.Range excludes its upper bound, so 45 pieces give a
			// scavenging gain from 9 to 26.
			PerkManager.instance.IncreaseScavenging(Random.Range((int)(InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) * 0.2f), (int)(InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) * 0.6f)));
			float recyclerTotal = 0f;
			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) == InventoryManager.instance.GetScrapMax() && GameManager.theGameManager.HasPerk(GameManager.thePerks.SALVAGER)) {
				Tramp.theTramp.changeHappiness(2, false, 0);
			}
			float baseScrap = scrapBaseValue * InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH);
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.RECYCLER)) {
				float recyclerCount = InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) / 20;
				recyclerTotal = 0.2f * (recyclerCount);
				recyclerTotal *= (int)recyclerCount;
			}
			float finalAmount = baseScrap + recyclerTotal;

			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.BIN_LINERS) > 0) {
				InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.BIN_LINERS, 1);
				finalAmount *= 1.4f;
			}
			if(GameManager.theGameManager.HasPerk(GameManager.thePerks.HOARDER) && InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) == InventoryManager.instance.GetScrapMax()) {
				finalAmount *= 1.2f;
			}
			Tramp.theTramp.giveCash(finalAmount);
			InventoryManager.instance.RemoveItemFromInventory(ITEM_TYPES.TRASH, InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH));
			Tramp.theTramp.trashCount = 0;
			theText.text = "Thanks for doing your part";
			theRestButton.SetActive(false);
		}
	}

	public void leaveButton() {
		MusicManager.theMusicManager.Click();
		MusicManager.theMusicManager.FadeAmbienceIn();
		StopAllCoroutines();
		Tramp.theTramp.DoZoom(false);
		StartCoroutine("movePanelsBack");
		StartCoroutine("shopFade");
	}

	/// <summary>
	/// Returns early within the first 3 seconds of the level, or on the very first enable, since
	/// firstShown is static and only set here.
	/// </summary>
	void OnEnable() {
		//If firstShown is false, OnEnable will have been called by the gameobject being 'reset' in the inspector
		//Therefore we should just set it to true, as OnEnable will be called again when you enter the shop for real
		if(Time.timeSinceLevelLoad < 3f || !firstShown) {
			firstShown = true;
			return;
		}
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.TOTTER)) {
			scrapBaseValue = 0.08f;
		}
		GameManager.theGameManager.TogglePauseOff();
		MusicManager.theMusicManager.FadeAmbienceOut();
		if(Tramp.theTramp.isSellingPapers) { //Stop selling papers
			Tramp.theTramp.stopSellingPapers();
		}
		float baseScrap = scrapBaseValue * InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH);
		float recyclerTotal = 0f;
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.RECYCLER)) {
			float recyclerCount = InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) / 20;
			recyclerTotal = 0.2f * (recyclerCount);
			recyclerTotal *= (int)recyclerCount;
		}
		// In the quote, HOARDER appears as 20% of the base added to the bonus line. The liner line
		// shows the extra 40%, raised by 1.2 under HOARDER.
		if(GameManager.theGameManager.HasPerk(GameManager.thePerks.HOARDER) && InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) == InventoryManager.instance.GetScrapMax()) {
			recyclerTotal += (baseScrap * 0.2f);
		}

		if(InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) > 0) {
			theText.text = "You have " + InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH).ToString() + " pieces to recycle, so that's... £" + baseScrap.ToString("F");
			if(recyclerTotal > 0f) { //we have some recyclers
				theText.text += "\n\nPlus a bonus of £" + recyclerTotal.ToString("F2");
			}
			float finalAmount = baseScrap + recyclerTotal;

			if(InventoryManager.instance.GetItemCount(ITEM_TYPES.BIN_LINERS) > 0) {
				finalAmount *= 1.4f;
				float linerBonus = finalAmount - (baseScrap + recyclerTotal);
				if(GameManager.theGameManager.HasPerk(GameManager.thePerks.HOARDER) && InventoryManager.instance.GetItemCount(ITEM_TYPES.TRASH) == InventoryManager.instance.GetScrapMax()) {
					linerBonus *= 1.2f;
				}
				theText.text += "\n\n Plus £" + linerBonus.ToString("F2") + " for bagging your scrap";
			}
			theRestButton.SetActive(true);
		}
		else {
			theText.text = "Collect £" + scrapBaseValue + " per scrap recycled";
			theRestButton.SetActive(false);
		}
		isShowing = true;
		StopAllCoroutines();
		StartCoroutine("movePanels");
	}

	/// <summary>
	/// Runs whenever this object or its parent is deactivated, so pause is toggled back on even
	/// when the early return is taken.
	/// </summary>
	void OnDisable() {
		GameManager.theGameManager.TogglePauseOn();
		if(!isShowing) {
			return;
		}
		isShowing = false;
	}

	/// <summary>
	/// Lerping from the current x with a growing t eases the panel toward -220, reaching it after
	/// about 1.5 seconds.
	/// </summary>
	IEnumerator movePanels() {
		StopCoroutine("movePanelsBack");
		//Make wall less visible
		TimeManager.theTimeManager.TurnDayTime(false);
		float t = 0f;
		while(t < 1f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp(x, -220, t);
			thePanel.localPosition = new Vector3(x, 0, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}	

	IEnumerator movePanelsBack() {
		StopCoroutine("movePanels");
		float t = 0f;
		while(t < 1f) {
			float x = thePanel.localPosition.x;
			x = Mathf.Lerp(x, -720, t);
			// Daytime is restored once t passes 0.125, about 0.19 seconds into the slide, and is
			// set again on every later frame.
			if(t > 0.125f) {
				TimeManager.theTimeManager.TurnDayTime(true);
			}
			thePanel.localPosition = new Vector3(x, 0, thePanel.localPosition.z);
			yield return null;
			t += Time.deltaTime / 1.5f;
		}
	}

	/// <summary>
	/// Waits 0.25 seconds, fades the parent canvas over about half a second, then waits 0.15
	/// seconds more. It then deactivates the parent, which stops this coroutine and triggers
	/// OnDisable.
	/// </summary>
	IEnumerator shopFade() {
		yield return new WaitForSeconds(0.25f);
		CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
		float t = 0f;
		while(t < 1f) {
			theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0f, t);
			yield return null;
			t += Time.deltaTime * 2f;
		}
		theCanvas.alpha = 0f;
		yield return new WaitForSeconds(0.15f);
		Tramp.theTramp.updateScale();
		isShowing = false;
		theCanvas.interactable = false;
		theCanvas.blocksRaycasts = false;
		transform.parent.gameObject.SetActive(false);
	}
}
