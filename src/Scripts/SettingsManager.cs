/*
 * Keeps the options menu controls, the engine's audio, display and quality settings, a few static
 * gameplay flags and PlayerPrefs in step. Start wires each control's change event to a handler
 * that reads the control itself, fills the resolution list, then runs LoadData. LoadData writes
 * saved values into the controls. UpdateAll then calls every handler, so each setting is applied
 * even when a control's value did not change. Every handler ends in SaveData, which writes nothing
 * while loading or during the first two seconds after a level loads.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.PostProcessing;
using System;
using System.Collections;
using System.Collections.Generic;


public class SettingsManager : MonoBehaviour
{
	float origMusicVolume = 0.5f;

	/// <summary>
	/// Static flags set by LoadData and the handlers below; SaveData persists them.
	/// </summary>
	public static bool FastStartOn;
	public static bool AutoEatOn = true;
	public static MouseMode theMouseMode;

	public Text mouseModeButtonText;
	/// <summary>
	/// 0 means Simple and 1 means right-click-to-move; SetMouseMode, SaveData and LoadData all use
	/// this same mapping.
	/// </summary>
	int mouseButtonNumber;

	public Slider SFXSlider;
	public Slider MusicSlider;
	public Slider MasterSlider;
	public Dropdown resolutionDropdown;
	public Toggle grainToggle;
	public Toggle fullScreenToggle;
	public Toggle vsyncToggle;
	public Toggle autoEatToggle;
	public Toggle fastStartToggle;
	public PostProcessingBehaviour theGrain;
	public Image backgroundImage;
	AudioSource musicAudio;
	/// <summary>
	/// Last resolution index the player accepted. ScreenChange compares against it to decide
	/// whether to ask for confirmation, and RevertResolution returns the dropdown to it.
	/// </summary>
	public int previousResolutionDropdownSelection;
	Resolution previousResolution;

	/// <summary>
	/// Index i of this list is option i of the resolution dropdown, so the two must be filled
	/// together.
	/// </summary>
	List<Resolution> supportedResolutions = new List<Resolution>();
	/// <summary>
	/// True while LoadData sets controls, whose change events would otherwise save a mix of loaded
	/// and old values.
	/// </summary>
	bool isLoadingData;

	void Start()
	{
		// Each listener ignores the passed value and the handler reads the control directly, so
		// calling a handler with no event, as UpdateAll does, gives the same result.
		SFXSlider.onValueChanged.AddListener((float a) => { SFXSliderChanged(); });
		MusicSlider.onValueChanged.AddListener((float a) => { MusicSliderChanged(); });
		MasterSlider.onValueChanged.AddListener((float a) => { MasterSliderChanged(); });
		grainToggle.onValueChanged.AddListener((bool a) => { GrainToggleChanged(); });
		vsyncToggle.onValueChanged.AddListener((bool a) => { vSyncToggleChanged(); });
		resolutionDropdown.onValueChanged.AddListener((int a) => { ResolutionChanged(); });
		autoEatToggle.onValueChanged.AddListener((bool a) => { AutoEatToggleChanged(); });
		fastStartToggle.onValueChanged.AddListener((bool a) => { FastStartToggleChanged(); });
		fullScreenToggle.onValueChanged.AddListener((bool a) => { fullScreenToggleChanged(); });

		musicAudio = MusicManager.theMusicManager.theAudio;
		origMusicVolume = musicAudio.volume;
		PopulateResolutionsDropDown();
		LoadData();
		// The loaded selection counts as already accepted, so it does not raise the resolution
		// confirmation.
		previousResolutionDropdownSelection = resolutionDropdown.value;
	}

	public void MouseModeButton()
	{
		// Cycles 0, 1, 0, and so on between the two mouse modes.
		mouseButtonNumber++;

		if (mouseButtonNumber > 1)
		{
			mouseButtonNumber = 0;
		}

		SetMouseMode();
		SaveData();
	}

	void SetMouseMode()
	{
		switch (mouseButtonNumber)
		{
			case 0:
			default:
				theMouseMode = MouseMode.Simple;
				mouseModeButtonText.text = "SIMPLE";
				break;
			case 1:
				theMouseMode = MouseMode.RightClick_To_Move;
				mouseModeButtonText.text = "R-CLICK MOVE";
				break;
		}
	}

	void SFXSliderChanged()
	{
		GameManager.SFXVolume = SFXSlider.value;

		// Ambience stays at 89% of the effect volume; for example, a slider at 0.5 gives 0.445.
		MusicManager.theMusicManager.currentAmbience.volume = 0.89f * GameManager.SFXVolume;
		SaveData();
	}
	void MusicSliderChanged()
	{
		if (!musicAudio)
		{
			return;
		}

		MusicManager.theMusicManager.StopAllCoroutines();

		GameManager.MusicVolume = MusicSlider.value;

		// During the first second of a level, the volume is stored but not pushed to the music
		// manager.
		if (Time.timeSinceLevelLoad > 1)
		{
			MusicManager.theMusicManager.SetMusicVolume(GameManager.MusicVolume);
		}

		SaveData();
	}
	void MasterSliderChanged()
	{
		AudioListener.volume = MasterSlider.value;
		SaveData();
	}

	void PopulateResolutionsDropDown()
	{
		for (int i = 0; i < Screen.resolutions.Length; i++)
		{
			// Drops modes below 480 pixels high or under 60 Hz; if the system reports none that
			// qualify, the dropdown ends up empty.
			if (Screen.resolutions[i].height >= 480 && Screen.resolutions[i].refreshRate >= 60)
			{
				supportedResolutions.Add(Screen.resolutions[i]);
			}
		}

		List<string> resStringList = new List<string>();
		for (int i = 0; i < supportedResolutions.Count; i++)
		{
			resStringList.Add(supportedResolutions[i].ToString());
		}
		resolutionDropdown.ClearOptions();
		resolutionDropdown.AddOptions(resStringList);
	}

	void ResolutionChanged()
	{
		bool canDoMax = false;

		// Fallback size: 1920x1080 if listed, otherwise the first listed mode of at least
		// 1280x720, otherwise 1920x1080 anyway. It is used only when the dropdown index falls
		// outside the list, such as index 0 with an empty list.
		for (int y = 0; y < supportedResolutions.Count; y++)
		{
			if(supportedResolutions[y].width == 1920)
			{
				if(supportedResolutions[y].height == 1080)
				{
					canDoMax = true;
				}
			}
		}

		int supportedW = 1920;
		int supportedH = 1080;

		if(!canDoMax)
		{
			for (int i = 0; i < supportedResolutions.Count; i++)
			{
				if (supportedResolutions[i].height >= 720 && supportedResolutions[i].width >= 1280)
				{
					supportedW = supportedResolutions[i].width;
					supportedH = supportedResolutions[i].height;
					break;
				}
			}
		}

		// Recorded before the change so ScreenChange can tell whether the resolution actually
		// moved.
		previousResolution = Screen.currentResolution;
		Resolution resToSetAs = new Resolution();
		resToSetAs.width = supportedW;
		resToSetAs.height = supportedH;
		if (resolutionDropdown.value < supportedResolutions.Count)
		{
			resToSetAs = supportedResolutions[resolutionDropdown.value];
		}
		// No coroutine starts when the chosen size already matches, so reselecting the current
		// mode only saves.
		if (resToSetAs.width != Screen.currentResolution.width
			|| resToSetAs.height != Screen.currentResolution.height)
		{
			StartCoroutine(ScreenChange(resToSetAs.width, resToSetAs.height, Screen.fullScreen));
		}

		SaveData();
	}

	public void RevertResolution()
	{
		// Setting the value fires ResolutionChanged again; because the index then equals the
		// accepted one, no confirmation follows.
		resolutionDropdown.value = previousResolutionDropdownSelection;
	}
	IEnumerator ScreenChange(int w, int h, bool fullscreen)
	{
		Screen.fullScreen = fullscreen;
		// The resolution is applied two frames after the fullscreen flag, then checked one frame
		// later.
		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();
		Screen.SetResolution(w, h, Screen.fullScreenMode);
		yield return new WaitForEndOfFrame();
		if (Screen.currentResolution.width == previousResolution.width 
			&& Screen.currentResolution.height == previousResolution.height)
		{
			//Do nothing
		}
		else
		{
			// The confirmation timer appears only after the level has run for more than three
			// seconds, and only for a selection that differs from the accepted one, so changes
			// made at load time and reverts skip it.
			if(ResolutionTimer.instance && Time.timeSinceLevelLoad > 3 && resolutionDropdown.value != previousResolutionDropdownSelection)
			{
				ResolutionTimer.instance.ShowResolutionTimer();
			}
		}
	}

	public void SetResolutionDropdownValue(int value)
	{
		resolutionDropdown.value = value;
		// Marks the value as accepted, so no confirmation is asked for it.
		previousResolutionDropdownSelection = value;
	}

	void GrainToggleChanged()
	{
		if (!theGrain)
		{
			// Looks up the post-processing component in the scene when none is assigned.
			theGrain = GameObject.FindObjectOfType<PostProcessingBehaviour>();
		}
		if (grainToggle.isOn)
		{
			theGrain.enabled = true;
		}
		else
		{
			theGrain.enabled = false;
		}
		SaveData();
	}

	void FastStartToggleChanged()
	{
		if (fastStartToggle.isOn)
		{
			FastStartOn = true;
		}
		else
		{
			FastStartOn = false;
		}
		SaveData();
	}

	void AutoEatToggleChanged()
	{
		if( autoEatToggle.isOn)
		{
			AutoEatOn = true;
		}
		else
		{
			AutoEatOn = false;
		}
		SaveData();
	}

	void fullScreenToggleChanged()
	{
		// Acts only when the toggle and the screen disagree, so reapplying the same state does
		// nothing but save.
		if (fullScreenToggle.isOn && !Screen.fullScreen)
		{
			Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
			Screen.fullScreen = true;
		}
		else if(Screen.fullScreen && !fullScreenToggle.isOn)
		{
			Screen.fullScreenMode = FullScreenMode.Windowed;
			Screen.fullScreen = false;
		}
		SaveData();
	}

	void vSyncToggleChanged()
	{
		if (vsyncToggle.isOn)
		{
			// 1 waits for every vertical blank; 0 turns syncing off.
			QualitySettings.vSyncCount = 1;
		}
		else
		{
			QualitySettings.vSyncCount = 0;
		}
		SaveData();
	}

	public void SaveData()
	{
		// Skipping early saves stops values applied by LoadData and UpdateAll during level start
		// from being written back.
		if (Time.timeSinceLevelLoad < 2 || isLoadingData)
		{
			return;
		}
		PlayerPrefs.SetInt("Vsync", QualitySettings.vSyncCount);

		if (AutoEatOn)
		{
			PlayerPrefs.SetInt("AutoEat", 1);
		}
		else
		{
			PlayerPrefs.SetInt("AutoEat", 0);
		}

		if (FastStartOn)
		{
			PlayerPrefs.SetInt("FastStart", 1);
		}
		else
		{
			PlayerPrefs.SetInt("FastStart", 0);
		}

		if (fullScreenToggle.isOn)
		{
			PlayerPrefs.SetInt("Fullscreen", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Fullscreen", 0);
		}

		PlayerPrefs.SetFloat("MusicVolume", MusicSlider.value);
		PlayerPrefs.SetFloat("SFXVolume", SFXSlider.value);
		PlayerPrefs.SetFloat("MasterVolume", MasterSlider.value);
		PlayerPrefs.SetInt("ResolutionNew", resolutionDropdown.value);

		// The dropdown index is also mirrored into the game manager when one exists.
		if(GameManager.theGameManager)
		{
			GameManager.theGameManager.resolutionSetting = resolutionDropdown.value;
		}

		if (grainToggle.isOn)
		{
			PlayerPrefs.SetInt("PostProcessing", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PostProcessing", 0);
		}


		switch (theMouseMode)
		{
			case MouseMode.Simple:
			default:
				PlayerPrefs.SetInt("MouseMode", 0);
				break;
			case MouseMode.RightClick_To_Move:
				PlayerPrefs.SetInt("MouseMode", 1);
				break;
		}

		PlayerPrefs.Save();
	}

	public void LoadData()
	{
		isLoadingData = true;
		// Missing keys fall back to defaults: vsync, auto-eat, fullscreen and post-processing on,
		// fast start off, music 0.31, effects and master 1, and simple mouse mode.
		if (PlayerPrefs.GetInt("Vsync", 1) == 1)
		{
			vsyncToggle.isOn = true;
		}
		else
		{
			vsyncToggle.isOn = false;
		}



		if (PlayerPrefs.GetInt("AutoEat", 1) == 1)
		{
			AutoEatOn = true;
			autoEatToggle.isOn = true;
		}
		else
		{
			AutoEatOn = false;
			autoEatToggle.isOn = false;
		}

		if (PlayerPrefs.GetInt("FastStart", 0) == 1)
		{
			FastStartOn = true;
			fastStartToggle.isOn = true;
		}
		else
		{
			FastStartOn = false;
			fastStartToggle.isOn = false;
		}

		MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume", 0.31f);
		SFXSlider.value = PlayerPrefs.GetFloat("SFXVolume", 1);
		MasterSlider.value = PlayerPrefs.GetFloat("MasterVolume", 1);
		AudioListener.volume = MasterSlider.value;
		// Default resolution index: the first mode 1080 high, otherwise the last mode seen that is
		// at least 720 high, otherwise the last mode. Heights 480, 720, 900, 1080, 1440 give index
		// 3; heights 480, 600 give 1.
		int res = supportedResolutions.Count - 1;
		for (int i = 0; i < supportedResolutions.Count; i++)
		{
			if (supportedResolutions[i].height >= 720)
			{
				res = i;
			}
			if(supportedResolutions[i].height == 1080)
			{
				res = i;
				break;
			}
		}
		// A saved index takes precedence over the computed default.
		resolutionDropdown.value = PlayerPrefs.GetInt("ResolutionNew", res);

		if (PlayerPrefs.GetInt("Fullscreen", 1) == 0)
		{
			fullScreenToggle.isOn = false;
		}
		else
		{
			fullScreenToggle.isOn = true;
		}

		if (GameManager.theGameManager)
		{
			GameManager.theGameManager.resolutionSetting = resolutionDropdown.value;
		}

		if (PlayerPrefs.GetInt("PostProcessing", 1) == 1)
		{
			grainToggle.isOn = true;
		}
		else
		{
			grainToggle.isOn = false;
		}

		switch (PlayerPrefs.GetInt("MouseMode", 0))
		{
			case 0:
			default:
				mouseButtonNumber = 0;
				break;
			case 1:
				mouseButtonNumber = 1;
				break;
		}

		SetMouseMode();

		// Cleared before UpdateAll so its handlers may save, subject to the two-second rule in
		// SaveData.
		isLoadingData = false;
		UpdateAll();
	}

	void UpdateAll()
	{
		SFXSliderChanged();
		MusicSliderChanged();
		MasterSliderChanged();
		vSyncToggleChanged();
		GrainToggleChanged();
		FastStartToggleChanged();
		AutoEatToggleChanged();
		fullScreenToggleChanged();
		// The resolution is applied a quarter second later. Invoke finds the method by name, so
		// renaming it breaks this call.
		Invoke("ResolutionChanged", 0.25f);
	}
}
