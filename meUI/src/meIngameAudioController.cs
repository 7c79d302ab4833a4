using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one scene-wide handle to the in-play music clip and sound-effect list; the first instance
/// to wake wins.
/// </summary>
public class meIngameAudioController : MonoBehaviour
{
    public static meIngameAudioController instance;
    public AudioClip gamePlayClip;

    public List<AudioSoruces> inGameSFX;

    private void Awake()
    {
        AssignInstance();
    }

    public void AssignInstance()
    {
        if (instance == null)
            instance = this;
    }
    /// <summary>
    /// Clears the handle only when this instance owns it, so a disabled duplicate leaves the live
    /// one in place.
    /// </summary>
    private void OnDisable()
    {
        if (instance == this)
            instance = null;
    }
}
