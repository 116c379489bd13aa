/*
 * Plays the game's music, ambience and sound effects through one persistent instance held in a
 * static field. Music goes through one source. PlayMusic picks a clip by type, avoids the last two
 * clips played, and can fade the clip in. Perk and fanfare stings dip the music and later raise it
 * back. Effects are spread over a pool of sources by a rotating index, with optional small pitch
 * changes, and two ambience sources crossfade when the area changes. Most fades are coroutines
 * started and stopped by name, so starting a fade first stops its competitors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public enum MUSIC_TYPES { MAIN_MENU, MISC, OUTRO, SAD_MOMENT, HAPPY_MOMENT, STORY_INTRO, STORY_END,WINTER,DEATH }
	[HideInInspector] public static bool isplaying = false;

	public AudioSource theAmbience, ambience2;

	[HideInInspector]
	public AudioSource currentAmbience;
	public AudioSource theAudio, sfxAudio;
	public AudioSource[] sfxAudios;
	public AudioSource perkAudio;

    // clips
    public AudioClip nearDeathClip, deathLoop, deathEnd;
    public AudioClip[] canClips, dayStartTracks;
	public AudioClip menuMusic, storyIntro;
	public AudioClip[] happyTracks, sadTracks;
	public AudioClip winterTrack, perkClip, lampOnClip, washClip, clickClip, bigClickClip, bookClip, eatClip;
	public AudioClip[] vendorGreetClips;
	public AudioClip drinkClip, negativeClickClip, bagOpenClip, bagCloseClip, badFanfareClip,deoClip;
	public AudioClip[] vendingClips, guitarClips, moneyClips;
	public AudioClip phoneRingClip;

	//Ambience
	public AudioClip cityAmbience, parkAmbience, subwayAmbience;
	public AudioClip clockTickClip, minorFanfare;
	/// <summary>
	/// Rotating index into sfxAudios, shared by every effect method. Each call increments it and
	/// wraps it to 0 once it reaches Length-1, so with five sources the sequence runs 1, 2, 3, 0,
	/// 1.
	/// </summary>
	private int currentSFXAudioPlayingID = 0;
	/// <summary>
	/// Set by the first instance to run Awake. Later instances find it set and destroy themselves.
	/// </summary>
	[HideInInspector] public static MusicManager theMusicManager;
	[HideInInspector] public MUSIC_TYPES theCurrentType;
	AudioClip previousClip;
	/// <summary>
	/// Clips from the last two PlayMusic calls, oldest first. PlayMusic rerolls any random track
	/// that appears here.
	/// </summary>
	List<AudioClip> previousClips = new List<AudioClip>();

	private AudioSource currentLoopingSource;
	/// <summary>
	/// Last pitch slot chosen (0 low, 1 normal, 2 high). Both pitch-fluctuation routines share it,
	/// so they alternate together.
	/// </summary>
	int currentPitchID = 0;
	/// <summary>
	/// Volume the current fade-in climbs to. PlayMusic sets it before zeroing the source.
	/// </summary>
	float fadeInTargetVolume = 1f;
	Coroutine musicDipRoutine;
	/// <summary>
	/// Music volume captured when a dip starts from rest. It is kept across overlapping dips so the
	/// music returns to its level from before the dips.
	/// </summary>
	float musicDipReturnVolume;

	private void Awake()
	{
		// A manager already exists, so its music stops at once and this copy is discarded, keeping
		// the existing instance and its settings.
		if (theMusicManager)
		{
			theMusicManager.StopMusic(false);
			Destroy(this.gameObject);
			return;
		}
		currentAmbience = theAmbience;
		// Ambience and effect sources start at the saved effect volume, or 1 when nothing is
		// saved.
		float vol = PlayerPrefs.GetFloat("SFXVolume", 1f);
		currentAmbience.volume = vol;
		for (int i = 0; i < sfxAudios.Length; i++)
		{
			sfxAudios[i].volume = vol;
		}

		theMusicManager = this;
		// Only scene index 0 schedules menu music, after a 3.4 s delay.
		if (Application.loadedLevel!=0)
		{
			return;
		}
		Invoke("MenuTimer", 3.4f);
	}

    private void MenuTimer()
    {
        PlayMusic(MUSIC_TYPES.MAIN_MENU, true, 0.37f, 0.031f);
    }

    public void VendorGreeting(bool deep)
	{
		if (deep)
		{
			DoSFX(vendorGreetClips[Random.Range(0, vendorGreetClips.Length)], 0.8f, 0.89f);
			return;
		}
		DoSFX(vendorGreetClips[Random.Range(0, vendorGreetClips.Length)], 0.8f, 1.02f);
	}

	public void SetMusicVolume(float volume)
	{
        // After the first 3 s since load, every running coroutine on this object is stopped,
        // including music fades, dips and ambience fades, so none of them overwrites the new
        // volume. Before that, they keep running.
        if (Time.timeSinceLevelLoad>3)
        {
			StopAllCoroutines();
			musicDipRoutine = null;
		}
        theAudio.volume = volume;
    }

    public void MinorFanfareSFX()
    {
        DoSFX(minorFanfare,1,true);
    }

	public void RecycleSFX()
	{
		StartCoroutine("DoRecycleSFX");
	}

    /// <summary>
    /// Plays the first can clip, then 0.7 s later the second or third clip with equal chance.
    /// </summary>
    private IEnumerator DoRecycleSFX()
	{
        DoSFX(canClips[0], 0.85f, true);
		yield return new WaitForSeconds(0.7f);
		if (Random.value > 0.5f)
		{
            DoSFX(canClips[1], 0.85f, true);
		}
		else
		{
			DoSFX(canClips[2], 0.85f, true);
		}
	}

	public void PlayMusic(MUSIC_TYPES theType, bool fading = false, float volume = 1f, float speed = 0.031f)
	{
		// Pending fades are stopped first so they don't keep changing the volume of the new track.
		StopCoroutine("FadeVolume");
		StopCoroutine("FadeVolumeIn");
		theAudio.Stop();
		theAudio.volume = volume*GameManager.MusicVolume;
	
		// When the two remembered clips already cover every track of a mood, for example a mood
		// with two sad tracks that both just played, that mood falls back to the outro tracks so
		// the reroll loop below has something left to pick.
		if (theType == MUSIC_TYPES.SAD_MOMENT && AllClipsIsInPrevious(sadTracks))
		{
			theType = MUSIC_TYPES.OUTRO;
		}
		
		if (theType == MUSIC_TYPES.HAPPY_MOMENT && AllClipsIsInPrevious(happyTracks))
		{
			theType = MUSIC_TYPES.OUTRO;
		}

		switch (theType)
		{
			case MUSIC_TYPES.MAIN_MENU:
				theAudio.clip = menuMusic;
				break;
			case MUSIC_TYPES.DEATH:
                theAudio.clip = deathEnd;
                break;
			case MUSIC_TYPES.MISC:
				theAudio.clip = menuMusic;
				break;
		
			case MUSIC_TYPES.SAD_MOMENT:
				// Rerolls while the clip is among the last two played. It starts from the clip
				// left on the source, which after an earlier PlayMusic call is the newest entry in
				// the list. Below 40 happiness, about one draw in five is swapped for the
				// near-death clip, which is rerolled too if it played recently.
				while (ClipIsInPrevious(theAudio.clip))
				{
					theAudio.clip = sadTracks[Random.Range(0, sadTracks.Length)];

					if (Tramp.theTramp.happiness < 40 && Random.value > 0.8f)
					{
						theAudio.clip = nearDeathClip;
					}
				}
				break;
			case MUSIC_TYPES.HAPPY_MOMENT:
                while (ClipIsInPrevious(theAudio.clip))
                {
                    theAudio.clip = happyTracks[Random.Range(0, happyTracks.Length)];
				}
                break;

			case MUSIC_TYPES.OUTRO:
				while (ClipIsInPrevious(theAudio.clip))
				{
                    theAudio.clip = dayStartTracks[Random.Range(0, dayStartTracks.Length)];
					if (Tramp.theTramp.happiness < 40 && Random.value > 0.8f)
					{
						theAudio.clip = nearDeathClip;
					}
				}
                break;
			case MUSIC_TYPES.STORY_INTRO:
                theAudio.clip = storyIntro;
                break;
			case MUSIC_TYPES.STORY_END:
				theAudio.clip = menuMusic;
				break;
			case MUSIC_TYPES.WINTER:
                theAudio.clip = winterTrack;
				// The winter track plays at half the requested volume, and a fade-in targets that
				// halved level.
				theAudio.volume *= 0.5f;
                break;
		}
		previousClip = theAudio.clip;
		//Add and remove past two clips
		previousClips.Add(theAudio.clip);
		// Keeps only the two newest clips.
		if (previousClips.Count>2)
		{
			previousClips.RemoveAt(0);
		}
		theAudio.Play();
		// The fade-in starts from silence after Play. With the default speed of 0.031, the
		// coroutine's t reaches 1 after about 32 s.
		if (fading)
		{
			fadeInTargetVolume = theAudio.volume;
			theAudio.volume = 0f;
			StartCoroutine("FadeVolumeIn",speed);
		}
	}

	bool ClipIsInPrevious(AudioClip clip)
	{
		return previousClips.Contains(clip);
	}

	/// <summary>
	/// Returns true only when every clip in the array is in the history. An empty array returns
	/// false.
	/// </summary>
	bool AllClipsIsInPrevious(AudioClip[] clips)
	{
		bool everyInList = false;

		foreach(AudioClip clip in clips)
		{
			if(previousClips.Contains(clip))
			{
				everyInList = true;
			}
			else
			{
				return false;
			}
		}

		return everyInList;
	}

	public void StopSfx(AudioClip theClip)
	{
        // PlayOneShot leaves a source's clip unchanged, so only sounds started by assigning the
        // clip, such as the clock tick and the looping sound, are matched here. A null clip
        // matches nothing.
        for (int i = 0; i < sfxAudios.Length; i++)
        {
            if (theClip && sfxAudios[i].clip == theClip)
            {
                sfxAudios[i].Stop();
            }
		}
	}

    public void PhoneRing()
    {
		DoSFX(phoneRingClip, 0.2f);
	}

	/// <summary>
	/// Unlike DoSFX, this has no start-of-level guard, and it assigns the clip before playing it,
	/// so StopSfx can find it later.
	/// </summary>
	public void DoClockTick(float pitch)
	{
        currentSFXAudioPlayingID++;
        if (currentSFXAudioPlayingID >= sfxAudios.Length-1)
        {
            currentSFXAudioPlayingID = 0;
        }
        sfxAudios[currentSFXAudioPlayingID].pitch = pitch;
        sfxAudios[currentSFXAudioPlayingID].volume = 0.9f*GameManager.SFXVolume;
		sfxAudios[currentSFXAudioPlayingID].clip = clockTickClip;
		sfxAudios[currentSFXAudioPlayingID].Play();
	}

	public void DoVendingMachineSFX()
	{
        DoSFX(vendingClips[Random.Range(0, vendingClips.Length)]);
	}
	public void DoGuitarSFX()
	{
		DoSFX(guitarClips[Random.Range(0, guitarClips.Length)],2f);
	}

	public void DoSFX(AudioClip theClip)
	{
		// Effects requested in the first second after a level loads are dropped.
		if (Time.timeSinceLevelLoad<1)
		{
			return;
		}
		currentSFXAudioPlayingID++;
		if (currentSFXAudioPlayingID >= sfxAudios.Length - 1)
		{
			currentSFXAudioPlayingID = 0;
		}
		// Sets the source volume itself rather than passing a one-shot scale. The other overloads
		// leave the source volume as it is and multiply it by their own scale.
		sfxAudios[currentSFXAudioPlayingID].pitch = 1;
        sfxAudios[currentSFXAudioPlayingID].volume = GameManager.SFXVolume;
        sfxAudios[currentSFXAudioPlayingID].PlayOneShot(theClip);
	}

	/// <summary>
	/// Two-argument calls bind here rather than to the overload with an optional bool, because C#
	/// prefers the candidate that needs no default values.
	/// </summary>
	public void DoSFX(AudioClip theClip, float volume)
	{
		if (Time.timeSinceLevelLoad < 1)
		{
			return;
		}
		currentSFXAudioPlayingID++;
		if (currentSFXAudioPlayingID >= sfxAudios.Length - 1)
		{
			currentSFXAudioPlayingID = 0;
		}
		sfxAudios[currentSFXAudioPlayingID].pitch = 1;
		sfxAudios[currentSFXAudioPlayingID].PlayOneShot(theClip, volume * GameManager.SFXVolume);
	}

	public void DoSFX(AudioClip theClip, float volume, float pitch)
	{
        if (Time.timeSinceLevelLoad < 1)
        {
            return;
        }
        currentSFXAudioPlayingID++;
		if (currentSFXAudioPlayingID >= sfxAudios.Length - 1)
		{
			currentSFXAudioPlayingID = 0;
		}
        sfxAudios[currentSFXAudioPlayingID].pitch = pitch;
        sfxAudios[currentSFXAudioPlayingID].PlayOneShot(theClip, volume * GameManager.SFXVolume);
	}

	/// <summary>
	/// Takes the next pooled source for a looping clip and remembers it. Only the latest looping
	/// source can be stopped with StopLoopingAudio.
	/// </summary>
	public void StartLoopingSFX(AudioClip theClip, float volume, bool pitchFluctuation = false)
	{
		currentSFXAudioPlayingID++;
		if (currentSFXAudioPlayingID >= sfxAudios.Length - 1)
		{
			currentSFXAudioPlayingID = 0;
		}
		currentLoopingSource = sfxAudios[currentSFXAudioPlayingID];
		currentLoopingSource.loop = true;
		currentLoopingSource.clip = theClip;
		currentLoopingSource.volume = volume * GameManager.SFXVolume;
		float pitch = 1;
		if (pitchFluctuation)
		{
            // nextPitch starts at 1, so the loop only draws when the last slot was 1. Pitch
            // therefore alternates between normal and a random low or high, for example 1.0, 1.05,
            // 1.0, 0.95.
            int nextPitch = 1;
			while (nextPitch == currentPitchID)
			{
				nextPitch = Random.Range(0,3);
			}
			currentPitchID = nextPitch;
            switch (nextPitch)
			{
				
				case 0:
					pitch = 0.95f;
					break;
				case 1:
					pitch = 1;
					break;
				case 2:
					pitch = 1.05f;
					break;
			}
		}
		currentLoopingSource.pitch = pitch;
		currentLoopingSource.Play();
    }
	public void StopLoopingAudio()
	{
		if (currentLoopingSource)
		{
            currentLoopingSource.loop = false;
            currentLoopingSource.Stop();
		}
	}

	public void DoSFX(AudioClip theClip, float volume, bool pitchFluctuation = false)
	{
        if (Time.timeSinceLevelLoad < 1)
        {
            return;
        }
        currentSFXAudioPlayingID++;
		if (currentSFXAudioPlayingID >= sfxAudios.Length - 1)
		{
			currentSFXAudioPlayingID = 0;
		}
		float pitch = 1;
		if (pitchFluctuation)
		{
			// Uses the same alternation as the looping version, with wider steps of 0.88 and 1.12.
			int nextPitch = 1;
			while (nextPitch == currentPitchID)
			{
				nextPitch = Random.Range(0, 3);
			}
			currentPitchID = nextPitch;
			switch (nextPitch)
			{

				case 0:
					pitch = 0.88f;
					break;
				case 1:
					pitch = 1;
					break;
				case 2:
					pitch = 1.12f;
					break;
			}
		}
		sfxAudios[currentSFXAudioPlayingID].pitch = pitch;
		sfxAudios[currentSFXAudioPlayingID].PlayOneShot(theClip, volume * GameManager.SFXVolume);
	}

	public void Click()
	{
		DoSFX(clickClip,5,true);
	}
	
	public void BookSFX()
	{
		DoSFX(bookClip,1,true);
	}

	public void BigClick()
	{
		DoSFX(bigClickClip, 5, true);
	}

	public void NegClick()
	{
		DoSFX(negativeClickClip, 5, true);
	}

	public void Wash()
	{
		DoSFX(washClip,0.6f,true);
	}

	public void Eat()
	{
		DoSFX(eatClip,1, true);
	}

    public void DeoSound()
    {
        DoSFX(deoClip, 0.9f);
    }

    public void Drink()
	{
		DoSFX(drinkClip,1, true);
	}

	/// <summary>
	/// Only dips music that is already playing, for as long as the perk clip's length dictates.
	/// </summary>
	public void DoPerkMusic()
	{
		if (theAudio.isPlaying)
		{
			StartMusicDip(perkClip.length);
		}
	}

	public void DoBadFanfareMusic()
	{
		if (theAudio.isPlaying)
		{
			StartMusicDip(badFanfareClip.length);
		}
	}

	private void StartMusicDip(float waitTime)
	{
		// A dip that is already running is restarted, but the return volume from the first dip is
		// kept because the current volume is already lowered.
		if (musicDipRoutine != null)
		{
			StopCoroutine(musicDipRoutine);
		}
		else
		{
			musicDipReturnVolume = theAudio.volume;
		}
		musicDipRoutine = StartCoroutine(MusicDip(waitTime));
	}

	public void DoPerkSound()
	{
		perkAudio.PlayOneShot(perkClip, GameManager.MusicVolume*0.6f);
	}
	public void DoBadFanfare()
	{
		perkAudio.PlayOneShot(badFanfareClip, GameManager.MusicVolume*0.8f);
	}


	public void MoneySound(bool bigMoney)
	{
		if (bigMoney)
		{
			// Big payments draw from index 4 to the end and small ones from 0 to 3, since
			// Random.Range with ints excludes the upper bound.
			DoSFX(moneyClips[Random.Range(4 , moneyClips.Length)],0.6f);
		}
		else
		{
			DoSFX(moneyClips[Random.Range(0, 4)],0.6f);
		}
	}

	public void BagOpen()
	{
		DoSFX(bagOpenClip);
	}

	public void BagClose()
	{
		DoSFX(bagCloseClip);
	}

	/// <summary>
	/// Each frame lerps from the current volume toward 0 with a rising t that reaches 1 after 2.1
	/// s. It then holds for 38% of waitTime (1.9 s for a 5 s clip) and eases back to the saved
	/// volume over 24 s.
	/// </summary>
	IEnumerator MusicDip(float waitTime)
	{
		var returnVolume = musicDipReturnVolume;
		float t = 0;

		while (t < 1)
		{
			theAudio.volume = Mathf.Lerp(theAudio.volume, 0, t);
			yield return null;
			t += (Time.deltaTime / 2.1f);
        }
		yield return new WaitForSeconds(waitTime*0.38f);
		t = 0;
        while (t < 1)
		{
		    theAudio.volume = Mathf.Lerp(theAudio.volume, returnVolume, t);
			yield return null;
			t += (Time.deltaTime/24);
		}
		musicDipRoutine = null;
	}

	/// <summary>
	/// Stops every coroutine on this object, not only music fades, then either fades the music out
	/// or cuts it.
	/// </summary>
	public void StopMusic(bool fadeOut = false)
	{
		StopAllCoroutines();
		musicDipRoutine = null;
		if (fadeOut)
		{
			StartCoroutine("FadeVolume");
		}
		else
		{
			theAudio.Stop();
		}
	}

	IEnumerator FadeVolumeIn(float speed)
	{
		float t = 0;
		while (t < 1)
		{
			// Lerping from the current volume with a growing t approaches the target quickly at
			// first. The final assignment sets the exact target.
			theAudio.volume = Mathf.Lerp(theAudio.volume, fadeInTargetVolume, t);
			yield return null;
			t += (Time.deltaTime * speed);
		}
		theAudio.volume = fadeInTargetVolume;

	}

	IEnumerator FadeVolume()
	{
		//Speed of the fade out in the coroutine for a pause game/something
		float t = 0;
		while (t < 1) 
		{
			theAudio.volume = Mathf.Lerp(theAudio.volume, 0, t);
			yield return null;
			// At 0.03 per second the fade lasts about 33 s. Afterwards the source is stopped and
			// reset to the global music volume.
			t += (Time.deltaTime*0.03f);
		}
		theAudio.Stop();
		theAudio.volume = GameManager.MusicVolume;
	}

	public void FadeAmbienceIn()
	{
		// Ignored in the first 3 s after load. Otherwise it restarts the fade toward 94% of effect
		// volume over 0.5 s and refreshes the car's volume.
		if (Time.timeSinceLevelLoad < 3f)
		{
			return;
		}
		StopCoroutine("FadeAmbienceInTimer");
		StopCoroutine("FadeAmbienceOutTimer");
		StartCoroutine("FadeAmbienceInTimer");
		if (Car.instance)
		{
			Car.instance.SetCarVolume();
		}
	}

	/// <summary>
	/// Works like FadeAmbienceIn, but the target is 32% of effect volume.
	/// </summary>
	public void FadeAmbienceOut()
	{
		if (Time.timeSinceLevelLoad < 3f)
		{
			return;
		}
		StopCoroutine("FadeAmbienceOutTimer");
    	StopCoroutine("FadeAmbienceInTimer");
		StartCoroutine("FadeAmbienceOutTimer");
		if (Car.instance)
		{
			Car.instance.SetCarVolume();
		}
	}

	/// <summary>
	/// Fades the ambience to silence over 1 s, with no start-of-level guard.
	/// </summary>
	public void FadeAmbienceOutEntire()
	{
		StopCoroutine("FadeAmbienceOutTimer");
		StopCoroutine("FadeAmbienceInTimer");
		StartCoroutine("FadeAmbienceOutTimerEntire");

	}

	/// <summary>
	/// Loads the clip onto whichever ambience source is not current, starts it, then crossfades. An
	/// ambience type not listed here keeps that source's previous clip.
	/// </summary>
	public void SwitchAmbience(AMBIENCE_TYPES theType)
	{
		var targetAudio = ambience2;
		if (currentAmbience == ambience2)
		{
			targetAudio = theAmbience;
        }

        switch (theType)
		{
			case AMBIENCE_TYPES.STREET:
				targetAudio.clip = cityAmbience;
				break;
			case AMBIENCE_TYPES.PARK:
				targetAudio.clip = parkAmbience;
				break;
			case AMBIENCE_TYPES.SUBWAY:
				targetAudio.clip = subwayAmbience;
				break;
		}
		targetAudio.Play();
		StopCoroutine("DoAmbienceSwitch");
		StartCoroutine("DoAmbienceSwitch");
	}

	private IEnumerator DoAmbienceSwitch()
	{
		AudioSource secondTargetAudio = ambience2;
		if (currentAmbience == ambience2)
		{
			secondTargetAudio = theAmbience;
		}
		float t = 0;
		while (t < 1)
		{
			currentAmbience.volume = Mathf.Lerp(currentAmbience.volume, 0, t);
			secondTargetAudio.volume = Mathf.Lerp(secondTargetAudio.volume, 0.94f * GameManager.SFXVolume, t);
			yield return null;
			t += (Time.deltaTime*1.6f);
		}
		// The faded-in source becomes current only after about 0.6 s of crossfading.
		currentAmbience = secondTargetAudio;
	}

	IEnumerator FadeAmbienceInTimer()
	{
		float t = 0;
		while (t < 1)
		{
			currentAmbience.volume = Mathf.Lerp(currentAmbience.volume, 0.94f * GameManager.SFXVolume, t);
			yield return null;
			t += (Time.deltaTime*2);
		}
	}

	IEnumerator FadeAmbienceOutTimer()
	{
		float t = 0;
		while (t < 1)
		{
			currentAmbience.volume = Mathf.Lerp(currentAmbience.volume, 0.32f * GameManager.SFXVolume, t);
			yield return null;
			t += (Time.deltaTime * 2);
		}
	}

	IEnumerator FadeAmbienceOutTimerEntire()
	{
		float t = 0;
		while (t < 1)
		{
			currentAmbience.volume = Mathf.Lerp(currentAmbience.volume, 0, t);
			yield return null;
			t += (Time.deltaTime);
		}
	}

}
