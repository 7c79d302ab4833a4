using UnityEngine;

/// <summary>
/// The sounds of one in-game object, found by sourceName, and the AudioSource they play through.
/// </summary>
[System.Serializable]
public class AudioSoruces
{
    public string sourceName;
    public AudioSource source;
    public AudioClip processing;
    public AudioClip postProcessing;
    public AudioClip sourcePickUp;
    public AudioClip sourceDrop;
    public AudioClip DestinationDrop;
}
