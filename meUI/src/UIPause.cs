/*
 * Drives the in-game pause popup. Show resets the choice to Resume, hides the HUD, sets time state
 * 0 and enables the four buttons. Each button handler stores its choice in state, clears the popup
 * animator bool, plays a click sound when SFX is on and disables every button. Hide then acts on
 * the stored state and deactivates root. Hide reads whatever state a handler last stored, so the
 * handler has to run before Hide.
 */
using meUI;
using UnityEngine;
using UnityEngine.UI;

public class UIPause : UIMonoProperty
{
    
    #region Public Members
      
    private int state = 0;       // 0 = Resume,1 = Replay, 2 = Option, 3 = Leave
    public Animator PauseAnim;
    public Animator PauseButtonAnim;
    public Animator HomeButtonAnim;
    public Animator ReplayButtonAnim;
    public Animator OptionButtonAnim;
    public Animator ResumeButtonAnim;

    public UnityEngine.UI.Button Resumebtn;
    public UnityEngine.UI.Button levelbtn;
    public UnityEngine.UI.Button optionsbtn;
    public UnityEngine.UI.Button restartbtn;

    private Text musicText, audioText;
    #endregion

    public override void Show()
    {
        // Resetting here means a Hide with no button chosen takes the Resume branch.
        state = 0;
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        root.SetActive(true);
        PauseAnim.SetBool("GenericPopUp", true);
        UIRoot.root.preLevelSelect.InGameHUD.SetActive(false);
        // Show uses time state 0, and Hide passes 1 on every branch except Options.
        meGameController.getInstance.setTimeState(0);
        // The handlers disable these buttons, so Show has to enable them again each time it opens.
        Resumebtn.interactable = true;
        levelbtn.interactable = true;
        optionsbtn.interactable = true;
        restartbtn.interactable = true;
    }

    public override void Hide()
    {
        
        // Any state other than 0 to 3 matches no case, and Hide only deactivates root.
        switch (state)
        {
            //Resume 
            case 0:
                UIRoot.root.preLevelSelect.InGameHUD.SetActive(true);
                meGameController.getInstance.screenstate = meGameController.ScreenState.InGame;
                meGameController.getInstance.tempScreenState = meGameController.ScreenState.InGame;
                meGameController.getInstance.setTimeState(1);                                
                break;
            //To Restart
            case 1:
                // isReplayClick is set only after ReryLevel has returned.
                UIRoot.root.result.ReryLevel();
                meGameController.getInstance.setTimeState(1);
                UIRoot.root.result.isReplayClick = true;
                break;
            //To Options
            case 2:
                // Options leaves the HUD hidden and time state unchanged, so the settings screen
                // opens over the paused game.
                UIRoot.root.uiSettings.Show();
                break;
            //To Level Select 
            case 3:
                UIRoot.root.result.Menu();
                meGameController.getInstance.setTimeState(1);
                break;
                
        }
        // Runs after every branch, including Options.
        root.SetActive(false);
    }

    /// <summary>
    /// Sets both screen states to Pause, while Show later sets only screenstate back to none, so
    /// tempScreenState stays Pause while the popup is open.
    /// </summary>
    public void OpenPopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.Pause;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.Pause;
         
    }

    public void PauseButton()
    {
        // The check passes when any one of the three FTUE event slots is null.
        if (meFTUEController.getInstance.currentEvent == null
    || meFTUEController.getInstance.queuedEvent == null
    || meFTUEController.getInstance.nextProductEvent == null)
        {
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
            {
                PauseButtonAnim.SetTrigger("ButtonTap");
            }
        }
    }

    /// <summary>
    /// Every button handler calls this, and only the animator bool is cleared here, not root.
    /// </summary>
    public void PauseCloseAnimation()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        PauseAnim.SetBool("GenericPopUp", false);
    }

   

    #region OnButton Clicked
    public void OnResumeGame()
    {
        state = 0;
        // Restores time state and the HUD right away, and Hide case 0 repeats both.
        meGameController.getInstance.setTimeState(1);
        UIRoot.root.preLevelSelect.InGameHUD.SetActive(true);
        PauseCloseAnimation();
        if (meGameController.playerData.audioSettings.Sfx)
        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        // With the buttons disabled, no second tap can overwrite state before Hide runs.
        Resumebtn.interactable = false;
        levelbtn.interactable = false;
        optionsbtn.interactable = false;
        restartbtn.interactable = false;
    }
    public void OnRestart()
    {
        state = 1;
        // Restart and World Map reset this count to 0, and Resume and Options leave it as is.
        UIRoot.root.result.premium_Item_serveCount = 0;
        meBoostersController.instance.HipnoTipMusicNotes.SetActive(false);
        PauseCloseAnimation();
        if (meGameController.playerData.audioSettings.Sfx)
        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        Resumebtn.interactable = false;
        levelbtn.interactable = false;
        optionsbtn.interactable = false;
        restartbtn.interactable = false;
    }

    public void OnWorldMap()
    {
        state = 3;
        meBoostersController.instance.HipnoTipMusicNotes.SetActive(false);
        UIRoot.root.result.premium_Item_serveCount = 0;

        PauseCloseAnimation();
     if (meGameController.playerData.audioSettings.Sfx)
        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        Resumebtn.interactable = false;
        levelbtn.interactable = false;
        optionsbtn.interactable = false;
        restartbtn.interactable = false;
    }

    public void OnOptions()
    {
        state = 2;
        PauseCloseAnimation();
        if (meGameController.playerData.audioSettings.Sfx)
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        Resumebtn.interactable = false;
        levelbtn.interactable = false;
        optionsbtn.interactable = false;
        restartbtn.interactable = false;
    }
    #endregion

   
}
