/*
 * Holds the player's audio toggles and a singleton that plays one-shot effects, switches
 * background music and hands meAudio components their effect entries. Awake caches the background
 * AudioSource from aData.GameBG_Main along with its starting volume. setBG_Music picks a clip by
 * state and restores that volume for most states, while its two-argument overload only changes the
 * volume. GetAudioData looks up a named entry in meIngameAudioController's inGameSFX list.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AudioSettings
{
    public bool Sfx;
    public bool Music;
    public bool InGameSfx;
    public bool Notification;

    /// <summary>
    /// Every toggle starts on. PlayAudio and UIAnchoring's pop-up sound check Sfx before playing.
    /// </summary>
    public AudioSettings()
    {
        Sfx = true;
        Music = true;
        InGameSfx = true;
        Notification = true;
    }
}

public class meAudioController : MonoBehaviour {
    public static meAudioController instance;

    public AudioSource Thissource;

    public AudioData aData;
    public BGStates currentBGState;
    AudioSource bgSource;
    /// <summary>
    /// This is read in Awake, before anything changes the volume. World map, level select and
    /// HipnoTip music return to this level, while GAMEPLAY_MUSIC keeps whatever volume was last
    /// set.
    /// </summary>
    float initBG_Volume;

    void Awake()
    {
        instance = this;
        Thissource = GetComponent<AudioSource>();
        bgSource = aData.GameBG_Main.GetComponent<AudioSource>();
        initBG_Volume = bgSource.volume;
    }

    void Start()
    {

        setBG_Music(BGStates.WORLDMAP_MUSIC);
    }

    public void PlayAudio(AudioClip clip)
    {
        if (meGameController.playerData.audioSettings.Sfx)
        Thissource.PlayOneShot(clip);
    }

    /// <summary>
    /// Removes the meAudio component from each active object found with an AudioSource and leaves
    /// the AudioSource in place. DestroyImmediate removes it at once rather than at the end of the
    /// frame.
    /// </summary>
    public void ClearAudioSources()
    {
        AudioSource[] allSources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < allSources.Length; i++)
        {
            if (allSources[i].gameObject.GetComponent<meAudio>())
            {
                DestroyImmediate(allSources[i].gameObject.GetComponent<meAudio>());
            }
        }
    }

    /// <summary>
    /// LEVELSELECT_MUSIC_1 treats CurrentcuisineIndex as 1-based, so index 1 plays
    /// levelSelectBGClip[0]. NONE clears the clip without calling Stop. SET_VOLUME has no case
    /// here, so passing it to this overload does nothing.
    /// </summary>
    public void setBG_Music(BGStates bgstates)
    {
        switch (bgstates)
        {
            case BGStates.GAMEPLAY_MUSIC:
                bgSource.clip = meIngameAudioController.instance.gamePlayClip;
                bgSource.Play();
                break;
            case BGStates.WORLDMAP_MUSIC:
                setBG_Music(BGStates.SET_VOLUME, initBG_Volume);
                bgSource.clip = aData.worldBGClip;
                bgSource.Play();
                break;
            case BGStates.LEVELSELECT_MUSIC_1:
                setBG_Music(BGStates.SET_VOLUME, initBG_Volume);
                bgSource.clip = aData.levelSelectBGClip[UIRoot.root.uiWorldPopUp.CurrentcuisineIndex - 1];
                bgSource.Play();
                break;
            case BGStates.HipnoTip:
                setBG_Music(BGStates.SET_VOLUME, initBG_Volume);
                bgSource.clip = aData.InGameBoosterHypnoTip;
                bgSource.Play();
                break;
            case BGStates.NONE:
                bgSource.clip = null;
                break;
        }
    }

    /// <summary>
    /// Only SET_VOLUME acts here; it writes volume straight to the background source.
    /// </summary>
    public void setBG_Music(BGStates bgstates, float volume)
    {
        switch (bgstates)
        {
            case BGStates.NONE:
                break;
            case BGStates.SET_VOLUME:
                bgSource.volume = volume;
                break;
        }
    }

    /// <summary>
    /// All three cases run the same lookup, whatever the cuisineId. When no in-game controller
    /// instance is set, one is searched for and AssignInstance is called on it. The first inGameSFX
    /// entry whose sourceName equals objName is assigned, and with no match thisSouce keeps its
    /// previous value.
    /// </summary>
    public void GetAudioData(meAudio audSource, string objName)
    {
        switch (meCuisineController.instance.selectedCuisineController.cuisineId)
        {
            default:
                if (meIngameAudioController.instance == null)
                {
                    meIngameAudioController ing = FindObjectOfType<meIngameAudioController>();
                    ing.AssignInstance();
                }
                for (int i = 0; i < meIngameAudioController.instance.inGameSFX.Count; i++)
                {
                    AudioSoruces asource = meIngameAudioController.instance.inGameSFX[i];
                    if (asource.sourceName == objName)
                    {
                        audSource.thisSouce = meIngameAudioController.instance.inGameSFX[i];
                        break;
                    }
                }
                break;

            case 1:
                if (meIngameAudioController.instance == null)
                {
                    meIngameAudioController ing = FindObjectOfType<meIngameAudioController>();
                    ing.AssignInstance();
                }
                for (int i = 0; i < meIngameAudioController.instance.inGameSFX.Count; i++)
                {
                    AudioSoruces asource = meIngameAudioController.instance.inGameSFX[i];
                    if (asource.sourceName == objName)
                    {
                        audSource.thisSouce = meIngameAudioController.instance.inGameSFX[i];
                        break;
                    }
                }
                break;

            case 2:
                if (meIngameAudioController.instance == null)
                {
                    meIngameAudioController ing = FindObjectOfType<meIngameAudioController>();
                    ing.AssignInstance();
                }
                for (int i = 0; i < meIngameAudioController.instance.inGameSFX.Count; i++)
                {
                    AudioSoruces asource = meIngameAudioController.instance.inGameSFX[i];
                    if (asource.sourceName == objName)
                    {
                        audSource.thisSouce = meIngameAudioController.instance.inGameSFX[i];
                        break;
                    }
                }
                break;
        }
    }
}
