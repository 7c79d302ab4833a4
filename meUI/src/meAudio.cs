/*
 * Plays a cooking station's processing, post-processing and burnt sounds and follows the player's
 * SFX settings. OnEnable must run first to look up the clips and the AudioSource.
 */
using UnityEngine;

public class meAudio : MonoBehaviour
{
    public AudioSoruces thisSouce;
    private bool isBurntPlayed;

    void OnEnable()
    {
        // An empty sourceName means the clips are looked up by the GameObject's name and the
        // controller's shared source is used. Otherwise this object's own AudioSource is used.
        if (string.Empty == thisSouce.sourceName)
        {
            meAudioController.instance.GetAudioData(this, this.name);
            thisSouce.source = meAudioController.instance.Thissource;
        }
        else
        {
            meAudioController.instance.GetAudioData(this, thisSouce.sourceName);
            thisSouce.source = GetComponent<AudioSource>();
        }
    }

    public void resetIsBurnt()
    {
        isBurntPlayed = false;
    }
    public void PlayAudio( PlayType audioType)
    {
        if (thisSouce.source == null)
            return;
        if (audioType == PlayType.PROCESSING && (thisSouce.processing != null))
        {
            thisSouce.source.clip = thisSouce.processing;
            thisSouce.source.Play();
        }
        else if (audioType == PlayType.POST_PROCESSING && (thisSouce.postProcessing != null))
        {
            // The clip is cleared so that a later Play or Stop does not replay the processing clip
            // over the one-shot.
            thisSouce.source.clip = null;
            thisSouce.source.PlayOneShot(thisSouce.postProcessing);
        }
        else if(audioType==PlayType.BURNT && !isBurntPlayed)
        {
            thisSouce.source.PlayOneShot(meAudioController.instance.aData.burntFoodClip);
            isBurntPlayed = true;
        }
    }

    public void StopAudio()
    {
        thisSouce.source.Stop();
    }
    public void Mute()
    {
        // The source is unmuted only when both the general and in-game SFX settings are on.
        if (meGameController.playerData.audioSettings.Sfx && meGameController.playerData.audioSettings.InGameSfx)
        {
            if (thisSouce.source != null)
                thisSouce.source.mute = false;
        }
        else
        {
            if (thisSouce.source != null)
                thisSouce.source.mute = true;
        }
    }


    public void StopInGameSfx()
    {
        if (thisSouce.source != null)
        {
            thisSouce.source.Stop();
            thisSouce.source.clip = null;
        }
    }
}
