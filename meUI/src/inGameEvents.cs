/// <summary>
/// What a tutorial step does to the running level when it starts.
/// </summary>
[System.Serializable]
public class inGameEvents
{
    public float eventTime;
    public bool stopCustomers;
    public bool resumeCustomers;
    public bool callNextCustomer;
    public bool pauseGame;
    public bool unPauseGame;
    public bool playNextEvent;
    public bool stopRawBurning;
    public bool stopProcessing;
    public bool resumeRawBurning;
}
