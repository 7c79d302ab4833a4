/// <summary>
/// Status of an automatic machine; set in the Inspector, no value is read by the code.
/// </summary>
public enum MachineStatus
{
}
