/*
 * Drives post-processing from the tramp's state. Chromatic aberration rises while the tramp is
 * drunk, and colour grading saturation follows happiness. Each change reads a settings struct from
 * the profile, edits it and assigns it back, because editing the copy alone has no effect. DoDrunk
 * and StopDrunk start and cancel the drunk coroutine and set Tramp.isDrunk to match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.PostProcessing;

public class SaturationController : MonoBehaviour
{
    public static SaturationController instance;

    public PostProcessingBehaviour thePP;

    void Awake() {
        instance = this;

        var chromaticAberrationSetting = thePP.profile.chromaticAberration.settings;
        chromaticAberrationSetting.intensity = 0f;
        thePP.profile.chromaticAberration.settings = chromaticAberrationSetting;
    }

    public void DoDrunk() {
        // Restarting keeps a single drunk timer. The ramp-up lerps from the current intensity, so
        // a repeat drink continues from the present level.
        StopCoroutine("DrunkTimer");
        StartCoroutine("DrunkTimer");
    }


    IEnumerator DrunkTimer() {
        var chromaticAberrationSetting = thePP.profile.chromaticAberration.settings;
        float targetValue = 0.8f;

        Tramp.theTramp.isDrunk = true;

        yield return new WaitForSeconds(2f);

        // t grows by deltaTime/16, so the ramp toward 0.8 takes about 16 seconds. Lerping from the
        // current value each frame eases it in.
        for (float t = 0f; t < 1f; t += Time.deltaTime / 16f) {
            chromaticAberrationSetting.intensity = Mathf.Lerp(chromaticAberrationSetting.intensity, targetValue, t);
            thePP.profile.chromaticAberration.settings = chromaticAberrationSetting;
            yield return null;
        }

        WaitForSeconds waiter = new WaitForSeconds(1f);

        int waitTime = 44;
        if (MaladyManager.instance.HasMalady(MaladyTypes.ALC_TOLERANCE)) {
            waitTime = 30;
        }

        // Counts 44 one-second ticks, or 30 with alcohol tolerance. Seconds spent with a menu or
        // popup open do not count, except job or study popups and the park menu while in the park.
        for (int i = 0; i < waitTime; i++) {
            while (BuildingMenu.isShowing || BarMenu.isShowing || BarEvent.isShowing || ToiletMenu.isShowing || LibraryMenu.isShowing || HouseMenu.isShowing || ClinicMenu.isShowing || ShelterMenu.isShowing || BankMenu.isShowing || LaundretteMenu.isShowing || PrisonEvent.isShowing || PoliceMenu.isShowing || SubwayMenu.isShowing || (ParkMenu.isShowing && !Tramp.theTramp.isInPark) || VendorMenu.isShowing || PayphoneMenu.isShowing || TrashMenu.isShowing || SyndicateManager.isShowing || NightEvent.isShowing || (Popup.isShowing && Popup.thePopup.theType != Popup.POPUP_TYPES.JOB && Popup.thePopup.theType != Popup.POPUP_TYPES.STUDY) || PauseMenu.isShowing) {
                yield return null;
            }
            // Decrementing the loop bound on a bench makes each bench second count twice. For
            // example, 44 becomes 22 seconds of bench time.
            if (Tramp.theTramp.isOnBench) {
                waitTime--;
            }

            yield return waiter;
        }

        // Fades linearly from 0.8 to 0 over about 12 seconds, then sets exactly 0 in case the last
        // frame stopped short.
        for (float t = 0f; t < 1f; t += Time.deltaTime / 12f) {
            chromaticAberrationSetting.intensity = Mathf.Lerp(targetValue, 0f, t);
            thePP.profile.chromaticAberration.settings = chromaticAberrationSetting;
            yield return null;
        }
        chromaticAberrationSetting.intensity = 0f;
        thePP.profile.chromaticAberration.settings = chromaticAberrationSetting;

        Tramp.theTramp.isDrunk = false;

    }


    public void StopDrunk() {
        StopCoroutine("DrunkTimer");
        var chromaticAberrationSetting = thePP.profile.chromaticAberration.settings;
        chromaticAberrationSetting.intensity = 0f;
        thePP.profile.chromaticAberration.settings = chromaticAberrationSetting;

        Tramp.theTramp.isDrunk = false;
    }

    /// <summary>
    /// Every 5 seconds, eases saturation toward a target set by happiness, then restarts itself.
    /// </summary>
    IEnumerator CheckHappiness() {

        WaitForSeconds waiter = new WaitForSeconds(5f);
        yield return waiter;

        while (Tramp.theTramp == null) {
            yield return null;
        }

        var colorGradingSettings = thePP.profile.colorGrading.settings;
        float target = 1f;

        // Bands override the scaled value at low happiness: 20 gives 0.25, 35 gives 0.8, 45 gives
        // 0.9.
        target = (Tramp.theTramp.happiness * 0.096f);
        if (Tramp.theTramp.happiness < 25f) {
            target = 0.25f;
        } else if (Tramp.theTramp.happiness < 30f) {
            target = 0.6f;
        } else if (Tramp.theTramp.happiness < 40f) {
            target = 0.8f;
        } else if (Tramp.theTramp.happiness < 50f) {
            target = 0.9f;
        }

        // t grows by deltaTime*5, so each blend lasts about 0.2 seconds.
        for (float t = 0f; t < 1f; t += Time.deltaTime * 5f) {
            colorGradingSettings.basic.saturation = Mathf.Lerp(colorGradingSettings.basic.saturation, target, t);
            thePP.profile.colorGrading.settings = colorGradingSettings;
            yield return null;
        }


        StartCoroutine("CheckHappiness");

    }

    /// <summary>
    /// Sets saturation immediately to happiness × 0.0138, capped at 1. For example, 50 gives 0.69.
    /// Below 26 happiness the value is floored at 0.26, after the unchanged-value early exit has
    /// been checked.
    /// </summary>
    public void SetSaturation() {
        var colorGradingSettings = thePP.profile.colorGrading.settings;
        float target = 1f;
        target = Tramp.theTramp.happiness * 0.0138f;
        if (target > 1f) {
            target = 1f;
        }

        if (colorGradingSettings.basic.saturation == target || colorGradingSettings.basic.saturation >= 1f && target > 1f) {
            return;
        }

        if (Tramp.theTramp.happiness < 26f) {
            target = 0.26f;
        }
        colorGradingSettings.basic.saturation = target;
        thePP.profile.colorGrading.settings = colorGradingSettings;
    }

}
