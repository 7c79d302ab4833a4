/*
 * Maps the pre-level booster dropdown to the equipped booster and the in-game booster buttons.
 * Start calls onValueChanged(0), so the screen opens with no booster and every button hidden.
 * Index 0 sets NONE and hides all buttons. Index 1 hides all buttons without changing the equipped
 * booster. Index 2 shows Happy Customers and index 3 shows Extra Tips. Index 4 equips AssistPriya
 * and index 5 equips DeliveryGuy, each showing its own button. Happy Customers and Extra Tips are
 * only shown here; their Start methods equip them when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class meBoosterDropDown : MonoBehaviour
{
    public Dropdown DropDwn;
    public GameObject ViolinWala;

    void Start()
    {
        onValueChanged(0);
    }

    public void onValueChanged(int val)
    {
        switch (val)
        {
            case (0):
                meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;
                TogglePowerButtons(0);
                ResetHappyCustomers();
                break;

            case (1):
                TogglePowerButtons(0);
                ResetHappyCustomers();

                break;

            case (2):
                TogglePowerButtons(1);


                break;

            case (3):
                TogglePowerButtons(2);

                break;

            case (4):

                meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.AssistPriya;
                TogglePowerButtons(3);
                ResetHappyCustomers();
                break;

            case (5):
                meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.DeliveryGuy;
                TogglePowerButtons(4);
                ResetHappyCustomers();
                break;
        }

    }

    /// <summary>
    /// Turns off the ViolinWala object. The main background music object comes back only when music
    /// is enabled.
    /// </summary>
    void ResetHappyCustomers()
    {
        ViolinWala.SetActive(false);

        if (meGameController.playerData.audioSettings.Music)
            meAudioController.instance.aData.GameBG_Main.SetActive(true);
    }

    /// <summary>
    /// Starts the level, then hides the pre-level panel a quarter second later.
    /// </summary>
    void StartGame()
    {
        LevelConfigure.getInstance.StartAfter();

        Invoke("CloseDropDown", 0.25f);
    }

    public void CloseDropDown()
    {
        UIRoot.root.result.PreLevelSelect_Obj.SetActive(false);
    }

    /// <summary>
    /// State 0 hides all four buttons. States 1 to 4 each show exactly one button (Happy Customers,
    /// Extra Tips, Assist, Delivery, in that order) and hide the rest.
    /// </summary>
    public void TogglePowerButtons(int state)
    {
        switch (state)
        {
            case (0):
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;

            case (1):
                UIRoot.root.HappyCustomers_Button.SetActive(true);
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;

            case (2):
                UIRoot.root.ExtraTips_Button.SetActive(true);
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                break;

            case (3):
                UIRoot.root.AssistPriya_Button.SetActive(true);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;

            case (4):
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(true);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;
        }
    }
}
[Serializable]
public class BoosterData
{
    public enum BoosterSelected
    {
        /// <summary>
        /// First member, so it is the default value of EquippedBooster.
        /// </summary>
        NONE,
        HappyCustomers,
        ExtraTips,
        AssistPriya,
        DeliveryGuy
    }

    public BoosterSelected EquippedBooster;
}
