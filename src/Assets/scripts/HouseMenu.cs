/*
 * Drives the rent-a-home menu. Enabling its object slides the panel in, refreshes the two
 * requirement toggles and stops paper selling. leaveButton slides the panel out and fades and
 * deactivates the parent canvas, which in turn runs OnDisable. A successful buy spends the price,
 * locks the menu, grants Steam achievements when a Steam controller exists and starts the Tramp's
 * ending. The locked flag and the static firstShown and isShowing flags carry state across these
 * calls.
 */
using UnityEngine;
using Steamworks;
using System.Collections;
using UnityEngine.UI;

public class HouseMenu : MonoBehaviour
{
   /// <summary>
   /// Static so other scripts can check whether the menu is open; set on enable and cleared when
   /// the fade-out finishes or the object is disabled.
   /// </summary>
   public static bool isShowing = false;

   public RectTransform thePanel;
   public Image theBackgroundRenderer;

   /// <summary>
   /// Static, so it stays set across scene loads.
   /// </summary>
   static bool firstShown = false;

   public GameObject theRestButton;

   public Text theText;

   public Button theBuyButton;
   public Toggle jobToggle;
   public Toggle moneyToggle;

   /// <summary>
   /// Static cost in cash, shared by every instance; checked by both SetCanUse and buy.
   /// </summary>
   public static float price = 200;

   /// <summary>
   /// Set once a purchase succeeds and never cleared here, so it blocks further purchases. It also
   /// stops OnDisable from calling TogglePauseOn.
   /// </summary>
   bool locked;
   void Start()
   {
   }

   public void buy()
   {
      MusicManager.theMusicManager.Click();

      // Repeats the job and cash checks instead of relying on the rest button being hidden.
      if(Tramp.cashAmount < price || !Tramp.hasJob || locked)
      {
         return;
      }

      locked = true;

      Tramp.cashAmount -= price;

      // Disables interaction on the parent canvas so no further input reaches the menu while the
      // ending starts.
      CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();
      theCanvas.interactable = false;

      if(SteamContoller.instance)
      {
         switch (ProgressionManager.instance.currentRealityLevel)
         {
            case 1: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_1);
            break;
            case 2: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_2);
            break;
            case 3: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_3);
            break;
            case 4: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_4);
            break;
            case 5: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_5);
            break;
            case 6: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_6);
            break;
            case 7: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_7);
            break;
            case 8: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_8);
            break;
            case 9: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_9);
            break;
            case 10: 
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.REALITY_10);
            break;
         }

         switch (ProgressionManager.instance.currentCharacterClass)
         {
            case GameManager.CHARACTER_CLASS.POVERTY:
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.POVERTY_COMPLETE);
            break;
            case GameManager.CHARACTER_CLASS.MENTAL_ILLNESS:
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.MENTAL_COMPLETE);
            break;
            case GameManager.CHARACTER_CLASS.VETERAN:
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.VETERAN_COMPLETE);
            break;
            case GameManager.CHARACTER_CLASS.ADDICT:
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.ADDICT_COMPLETE);
            break;
            case GameManager.CHARACTER_CLASS.ABANDONED:
               SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.ABANDONED_COMPLETE);
            break;
         }
      }

      Tramp.theTramp.DoEnding();

      if(SteamContoller.instance)
      {
         SteamContoller.instance.AddAchievement(SteamContoller.ACHIEVEMENTS.RENTAHOME);
      }
   }

   public void leaveButton()
   {
      MusicManager.theMusicManager.Click();

      MusicManager.theMusicManager.FadeAmbienceIn();
      StopAllCoroutines();
      Tramp.theTramp.DoZoom(false);
      StartCoroutine("movePanelsBack");
      StartCoroutine("shopFade");
   }

   void OnEnable()
   {
      // The very first enable, and any enable within three seconds of a level load, only marks
      // firstShown and skips opening the menu.
      if(Time.timeSinceLevelLoad < 3 || !firstShown)
      {
         firstShown = true;
         return;
      }

      GameManager.theGameManager.TogglePauseOff();

      SetCanUse();
      MusicManager.theMusicManager.FadeAmbienceOut();

      if(Tramp.theTramp.isSellingPapers)
      {
         Tramp.theTramp.stopSellingPapers();
      }

      isShowing = true;
      StopAllCoroutines();
      StartCoroutine("movePanels");
   }

   void SetCanUse()
   {
      if(Tramp.cashAmount >= price)
      {
         moneyToggle.isOn = true;
      }
      else
      {
         moneyToggle.isOn = false;
      }

      if(Tramp.hasJob)
      {
         jobToggle.isOn = true;
      }
      else
      {
         jobToggle.isOn = false;
      }

      if(jobToggle.isOn && moneyToggle.isOn)
      {
         theRestButton.SetActive(true);
      }
      else
      {
         theRestButton.SetActive(false);
      }
   }

   void OnDisable()
   {
      if(locked)
      {
         return;
      }

      GameManager.theGameManager.TogglePauseOn();

      if(!isShowing)
         return;

      isShowing = false;
   }

   IEnumerator movePanels()
   {
      // Each slide stops the other, so only one coroutine moves the panel at a time.
      StopCoroutine("movePanelsBack");
      TimeManager.theTimeManager.TurnDayTime(false);
      // Lerps from the panel's current x toward -220 with a growing t, easing in over about 1.5
      // seconds.
      for (float t = 0; t < 1; t += Time.deltaTime / 1.5f)
      {
         float x = thePanel.localPosition.x;
         x = Mathf.Lerp(x, -220, t);

         thePanel.localPosition = new Vector3(x, thePanel.localPosition.y, thePanel.localPosition.z);

         yield return null;
      }
   }

   IEnumerator movePanelsBack()
   {
      StopCoroutine("movePanels");
      for (float t = 0; t < 1; t += Time.deltaTime / 1.5f)
      {
         float y = thePanel.localPosition.x;
         y = Mathf.Lerp(y, -550, t);

         // Daytime is switched back on every frame once an eighth of the slide-out has elapsed.
         if(t > 0.125f)
         {
            TimeManager.theTimeManager.TurnDayTime(true);
         }

         thePanel.localPosition = new Vector3(y, thePanel.localPosition.y, thePanel.localPosition.z);

         yield return null;
      }
   }

   IEnumerator shopFade(){

      yield return new WaitForSeconds(0.25f);

      CanvasGroup theCanvas = transform.parent.GetComponent<CanvasGroup>();

      // Fades alpha over about half a second, then snaps it to 0 in case the lerp stopped short.
      for (float t = 0; t < 1; t += Time.deltaTime * 2)
      {
         theCanvas.alpha = Mathf.Lerp(theCanvas.alpha, 0, t);
         yield return null;
      }

      theCanvas.alpha = 0;

      yield return new WaitForSeconds(0.15f);

      isShowing = false;

      theCanvas.interactable = false;
      theCanvas.blocksRaycasts = false;

      // Deactivating the parent disables this object and triggers OnDisable.
      transform.parent.gameObject.SetActive(false);
   }
}
