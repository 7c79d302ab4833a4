using UnityEngine.UI;

/// <summary>
/// The result screen's texts, for a won level and (the _fail / _Fail ones) a lost level.
/// </summary>
[System.Serializable]
public class TextReferences
{
    public Text LevelResult_Text;
    public Text LevelResult_Text_Fail;
    public Text TotalEarnings_Text;
    public Text Earnings_Text;
    public Text Earnings_Text_fail;
    public Text Tips_Text;
    public Text Tips_Text_fail;
    public Text TimeLeft_Text;
    public Text TimeLeft_Text_fail;
    public Text CustServed_Text;
    public Text CustServed_Text_Fail;
    public Text TotalCustServed_Text;
    public Text TotalCustServed_Text_Fail;
    public Text CustPatience_Text;
}
