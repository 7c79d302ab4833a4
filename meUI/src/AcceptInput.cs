/// <summary>
/// Kind of input a station or container takes; set in the Inspector, no value is read by the code.
/// </summary>
public enum AcceptInput
{
}
