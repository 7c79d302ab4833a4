/// <summary>
/// Audio reference held by stations; the code reads no member of it.
/// </summary>
[System.Serializable]
public class Audios
{
}
