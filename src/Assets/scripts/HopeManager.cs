/*
 * Runs the end-of-run progression screen. BringInProgression slides the main panel away, shows the
 * player's current level and XP, and fades out the previous canvas. It then has DoLevelup turn run
 * statistics into an XP award and hands control to BarFiller. BarFiller animates one full bar per
 * level the award crosses, pausing on ShowPrize to reveal each level's unlocks. Only after those
 * animations does it add the XP to ProgressionManager, animate the final partial bar, reset the
 * GameManager and reload scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class HopeManager : MonoBehaviour
{

   public Sprite barSprite;
   public Sprite clinicSprite;
   public Sprite subwaySprite;

   public CanvasGroup theProgressionCanvas;
   public CanvasGroup thePreviousCanvas;

   public Text progressionUITitle;
   public Text conButtonText;
   public Text xpText;
   public Text levelText;

   public GameObject MenuButtonObject;
   public GameObject conButtonObject;

   public Image barFill;
   public Image prizeImage;

   public GameObject MainPanelMoverObject;

   public Transform gridTransform;

   int buttonUseCount;
   /// <summary>
   /// XP computed by DoLevelup and consumed by BarFiller; cleared to zero once it has been added.
   /// </summary>
   int totalAwardedXP;

   /// <summary>
   /// Level captured before any XP is added, so the fill animation labels each bar with the level
   /// it completes.
   /// </summary>
   int startLevel;

   public Text newItemsText;

   IEnumerator BringInProgression()
   {
      ProgressionManager pManager = ProgressionManager.instance;

      LeanTween.moveLocalY(MainPanelMoverObject, 1000, 1);

      if(pManager.currentLevel < ProgressionManager.MAX_LEVEL)
      {
        // Fraction of the current level's XP, e.g. 50 XP of 200 required gives 50 * 0.5 / 100 =
        // 0.25.
        barFill.fillAmount = (pManager.currentXP * (100f / pManager.GetRequiredXPForCurrentLevel())) / 100f;
      }
      else
      {
         barFill.fillAmount = 1;
      }

      if(pManager.currentXP <= 0)
      {
         xpText.text = "0/" + pManager.GetRequiredXPForCurrentLevel();
      }
      else
      {
         xpText.text = pManager.currentXP + "/" + pManager.GetRequiredXPForCurrentLevel();
      }

      levelText.text = pManager.currentLevel + "";

      if(pManager.currentLevel == ProgressionManager.MAX_LEVEL)
      {
          xpText.text = "Additional Levels coming soon!";
          levelText.text = "Lv Max";
      }

      theProgressionCanvas.alpha = 1;

      for (float t = 0; t < 1; t += Time.deltaTime * 4)
      {      
         thePreviousCanvas.alpha = Mathf.Lerp(1, 0, t);
         yield return null;
      }

      // Must be read before BarFiller calls AddXP, which can raise currentLevel.
      startLevel = pManager.currentLevel;
      DoLevelup();

      yield return StartCoroutine("BarFiller");
   }

   void DoLevelup()
   {
      int hl = GameManager.theGameManager.totalHappinessLost;
      int dc = GameManager.theGameManager.dayCount;
      int ce = (int)GameManager.totalCashEarned;

      // Each factor is raised to at least 1 so a zero statistic cannot zero the product, though
      // small products still round down to 0, e.g. 1 * 1 * 1 / 110 = 0.
      if(hl <= 0)
      {
         hl = 1;
      }
      if(dc <= 0)
      {
         dc = 1;
      }
      if(ce <= 0)
      {
         ce = 1;
      }

      // Integer division, e.g. 10 lost happiness, 5 days and 300 cash give 15000 / 110 = 136 XP;
      // the result is capped at 750.
      int awardXP = (hl * dc * ce) / 110;

      if(awardXP > 750)
      {
         awardXP = 750;
      }

      totalAwardedXP = awardXP;
   }

   IEnumerator BarFiller()
   {
      ProgressionManager pManager = ProgressionManager.instance;

      int barFills = 0;

      int totalRequiredXP = 0;
      // Counts how many level thresholds the existing plus awarded XP reaches, summing
      // requirements from the current level's entry (index level - 1). For example, 100 XP plus a
      // 300 award against requirements 200 and 250 gives 200 <= 400 (one fill), then 450 > 400
      // stops the loop.
      for (int i = pManager.currentLevel - 1; i < pManager.playerDataList.Count; i++)
      {
         totalRequiredXP += pManager.playerDataList[i].requiredXp;
         if(totalAwardedXP + pManager.currentXP >= totalRequiredXP)
         {
            barFills++;
         }
         if(totalAwardedXP + pManager.currentXP < totalRequiredXP)
         {
            break;
         }
      }


      float xpNumber = pManager.currentXP;

      if(barFills > 0)
      {
         for (int l = 0; l < barFills; l ++)
         {
            barFill.fillAmount = 0;

            // Step scales with barFills, so each bar takes about 3 / barFills seconds and all
            // fills together take roughly three seconds.
            for (float t = 0; t < 1; t+= Time.deltaTime / 3 * barFills)
            {
               int reqXp = pManager.GetRequiredXPForLevel(startLevel + l);

               xpNumber = Mathf.Lerp(xpNumber, reqXp, t);
               
               barFill.fillAmount = Mathf.Lerp(barFill.fillAmount, 1, t);

               xpText.text = xpNumber.ToString("####") + "/" + reqXp;

               levelText.text = "Lv " + (startLevel + l);

               // Once the bar is effectively full, it is emptied and t is forced to 1 to end this
               // bar's loop. The prize reveal is awaited before the next bar starts.
               if(barFill.fillAmount >= 0.99f)
               {
                  barFill.fillAmount = 0;
                  t = 1;
                  xpText.text = reqXp + "/" + reqXp;
                  yield return StartCoroutine("ShowPrize", pManager.currentLevel + l);
               }
               yield return null;
            }
            xpNumber = 0;
         }
      }

      barFill.fillAmount = 0;

      // At max level no XP is added, so the level stays capped.
      if(pManager.currentLevel < ProgressionManager.MAX_LEVEL)
      {
        pManager.AddXP(totalAwardedXP);
      }

      float fillAmount = (pManager.currentXP * (100f / pManager.GetRequiredXPForCurrentLevel()))/100f;

      levelText.text = "Lv " + pManager.currentLevel;

      if(pManager.currentLevel == ProgressionManager.MAX_LEVEL)
      {
         levelText.text = "Lv Max";
      }

      totalAwardedXP = 0;
      totalRequiredXP = 0;

      if(pManager.currentLevel != ProgressionManager.MAX_LEVEL)
      {
         for (float t = 0; t < 1; t += Time.deltaTime / 5)
         {
            
            xpNumber = Mathf.Lerp(xpNumber, pManager.currentXP, t);

            xpText.text = xpNumber.ToString("####") + "/" + pManager.GetRequiredXPForCurrentLevel();

            barFill.fillAmount = Mathf.Lerp(barFill.fillAmount, fillAmount, t);
            yield return null;
         }
      }

      // Holds the finished screen for three seconds before the run state is reset and the first
      // scene is loaded.
      yield return new WaitForSeconds(3);

      GameManager.theGameManager.Reset();

      SceneManager.LoadScene(0);
   }

   IEnumerator ShowPrize(int theLevel)
   {
      ProgressionManager pManager = ProgressionManager.instance;

      yield return new WaitForSeconds(0.2f);
      
      // The unlock list for a level lives at index level - 1, matching the indexing in BarFiller.
      ITEM_TYPES[] theItemTypes = pManager.playerDataList[theLevel - 1].unlockedItems.ToArray();
      Building.buildingTypes[] theBuildingTypes = pManager.playerDataList[theLevel - 1].unlockedBuildings.ToArray();

      System.Collections.Generic.List<Sprite> thePrizes = new System.Collections.Generic.List<Sprite>();

      for (int i = 0; i < theItemTypes.Length; i++)
      {
         thePrizes.Add(InventoryManager.instance.GetSpriteForItem(theItemTypes[i]));
      }

      // Only bar, clinic and subway buildings have a prize sprite; any other unlocked building
      // type adds nothing.
      for (int i = 0; i < theBuildingTypes.Length; i++)
      {
         if(theBuildingTypes[i] == Building.buildingTypes.BAR)
         {
            thePrizes.Add(barSprite);
         }
         if(theBuildingTypes[i] == Building.buildingTypes.CLINIC)
         {
            thePrizes.Add(clinicSprite);
         }
         if(theBuildingTypes[i] == Building.buildingTypes.SUBWAY)
         {
            thePrizes.Add(subwaySprite);
         }
      }

      newItemsText.enabled = true;

      for (int i = 0; i < thePrizes.Count; i++)
      {
         // Each prize is a copy of the prizeImage template parented to the grid, revealed one at a
         // time 0.2 seconds apart with a scale punch.
         Image theObject = Instantiate<Image>(prizeImage, gridTransform);
         theObject.sprite = thePrizes[i];
         iTween.PunchScale(theObject.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 1);

         yield return new WaitForSeconds(0.2f);
      }
   }
}
