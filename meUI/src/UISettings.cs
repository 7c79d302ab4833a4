/*
 * Runs the settings popup. It copies the saved sound and music flags in playerData onto paired
 * on/off toggle objects, writes user changes back to those flags, mutes the audio source or
 * switches the background-music object, and reports each change to analytics. Show and Hide work
 * with the pause screen and the controller's screen state, so closing returns to the screen the
 * popup was opened from and then saves. The support actions open configured URLs, or build a
 * prefilled mail once an app instance token has been fetched.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UISettings : UIBaseProperty
{
    public GameObject SoundToggleRootOn;

    public GameObject MusicToggleRootOn;

    public GameObject NotificationToggleRootOn;

    public GameObject SoundToggleRootOff;

    public GameObject MusicToggleRootOff;

    public GameObject NotificationToggleRootOff;

    public GameObject CreditsScreen;

    public AudioSettings audioSettings;

    public Animator SettingButtonAnim;

    public Animator CloseButtonAnim;

    public Animator SettingPanelAnim;

    public string feedbackURL;

    public string moreGamesURL;

    public string rateGamesURL;

    private void Start()
    {
    }

    public void InitSettings()
    {
        // The whole refresh is skipped while time is frozen (timeScale 0), so the toggles keep
        // whatever they last showed.
        if (Time.timeScale != 0f)
        {
            if (meGameController.playerData.audioSettings.Sfx)
            {
                SoundToggleRootOn.SetActive(value: true);
                SoundToggleRootOff.SetActive(value: false);
            }
            else
            {
                SoundToggleRootOn.SetActive(value: false);
                SoundToggleRootOff.SetActive(value: true);
            }
            if (meGameController.playerData.audioSettings.Music)
            {
                // The saved music flag also switches the background-music object itself, so
                // opening settings re-applies the audio state as well as the visuals.
                meAudioController.instance.aData.GameBG_Main.SetActive(value: true);
                MusicToggleRootOn.SetActive(value: true);
                MusicToggleRootOff.SetActive(value: false);
            }
            else
            {
                meAudioController.instance.aData.GameBG_Main.SetActive(value: false);
                MusicToggleRootOn.SetActive(value: false);
                MusicToggleRootOff.SetActive(value: true);
            }
        }
    }

    public void SettingButtonClicked()
    {
        // Clearing the screen state here runs before the tap animation trigger.
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        SettingButtonAnim.SetTrigger("ButtonTap");
    }

    public void SettingButtonClose()
    {
        CloseButtonAnim.SetTrigger("Clicked");
    }

    public void SettingPanelCloseAnim()
    {
        // Clears the same GenericPopUp bool that Show sets to true to open the panel.
        SettingPanelAnim.SetBool("GenericPopUp", value: false);
    }

    public override void Show()
    {
        // After the base show, the toggles are refreshed, the pause screen's root is hidden so
        // only this popup shows, and the open animation is started.
        base.Show();
        InitSettings();
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        UIRoot.root.pause.root.SetActive(value: false);
        SettingPanelAnim.SetBool("GenericPopUp", value: true);
    }

    public override void Hide()
    {
        // The return screen is chosen in priority order. An active game goes back to the pause
        // screen. Otherwise a visible level-selection root wins, then a non-null world map, each
        // setting both screenstate and tempScreenState. If none matches, both states stay
        // unchanged.
        base.Hide();
        if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            UIRoot.root.pause.Show();
        }
        else if (UIRoot.root.levelSelection.root.activeSelf)
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.LevelSelection;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.LevelSelection;
        }
        else if (UIRoot.root.worldmap != null)
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
        }
        // Saving runs on every path, so toggle changes made in the popup persist.
        meGameController.getInstance.Save();
    }

    public void OpenPopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.Settings;
        // tempScreenState is set too because other popups restore from it; UIShop.Hide copies it
        // back into screenstate.
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.Settings;
    }

    public void ToggleSFX()
    {
        // The argument passed is always the new value: on calls SoundToggleOff(false), off calls
        // SoundToggleOn(true).
        if (meGameController.playerData.audioSettings.Sfx)
        {
            SoundToggleOff(state: false);
        }
        else
        {
            SoundToggleOn(state: true);
        }
    }

    public void SoundToggleOn(bool state)
    {
        meGameController.playerData.audioSettings.Sfx = state;
        // InGameSfx only follows the change while the game is not paused.
        if (Time.timeScale != 0f)
        {
            meGameController.playerData.audioSettings.InGameSfx = state;
        }
        // Audioactioins is an optional delegate, and the null check skips the call when nothing is
        // subscribed.
        if (meGameController.getInstance.Audioactioins != null)
        {
            meGameController.getInstance.Audioactioins();
        }
        // Mute is the inverse of the flag, so state true unmutes the source.
        meAudioController.instance.Thissource.mute = !state;
        SoundToggleRootOn.SetActive(value: true);
        SoundToggleRootOff.SetActive(value: false);
        // Analytics receives the zero-based currentXpIndex plus one; index 0 is reported as level
        // 1.
        int currentLevel = meGameController.getInstance.currentXpIndex + 1;
        meAnalyticsManager.instance.Set_Sound_Event(currentLevel, "On");
    }

    public void SoundToggleOff(bool state)
    {
        meGameController.playerData.audioSettings.Sfx = state;
        if (Time.timeScale != 0f)
        {
            meGameController.playerData.audioSettings.InGameSfx = state;
            meGameController.playerData.audioSettings.Sfx = state;
        }
        meAudioController.instance.Thissource.mute = !state;
        SoundToggleRootOn.SetActive(value: false);
        SoundToggleRootOff.SetActive(value: true);
        int currentLevel = meGameController.getInstance.currentXpIndex + 1;
        meAnalyticsManager.instance.Set_Sound_Event(currentLevel, "Off");
    }

    public void MusicToggleOn(bool state)
    {
        meGameController.playerData.audioSettings.Music = state;
        // The background-music object's active state follows the flag directly, which starts or
        // stops the music.
        meAudioController.instance.aData.GameBG_Main.SetActive(state);
        MusicToggleRootOn.SetActive(value: true);
        MusicToggleRootOff.SetActive(value: false);
        int currentLevel = meGameController.getInstance.currentXpIndex + 1;
        meAnalyticsManager.instance.Set_Music_Event(currentLevel, "On");
    }

    public void MusicToggleOff(bool state)
    {
        meGameController.playerData.audioSettings.Music = state;
        meAudioController.instance.aData.GameBG_Main.SetActive(state);
        MusicToggleRootOn.SetActive(value: false);
        MusicToggleRootOff.SetActive(value: true);
        int currentLevel = meGameController.getInstance.currentXpIndex + 1;
        meAnalyticsManager.instance.Set_Music_Event(currentLevel, "Off");
    }

    public void ToggleMusicButton()
    {
        Debug.LogError("ToggleMusicButton");
        // Uses the same pattern as ToggleSFX: the current flag picks the opposite handler, and
        // that handler receives the new value.
        if (meGameController.playerData.audioSettings.Music)
        {
            MusicToggleOff(state: false);
        }
        else
        {
            MusicToggleOn(state: true);
        }
    }

    public void NotificationToggleOff(bool state)
    {
    }

    public void NotificationToggleOn(bool state)
    {
    }

    public void ToggleNotifications()
    {
    }

    public void provideFeedback()
    {
        Application.OpenURL(feedbackURL);
    }

    public void MoreGames()
    {
        Application.OpenURL(moreGamesURL);
    }

    public void EmailUs()
    {
        Application.OpenURL(moreGamesURL);
    }

    public void RateUs()
    {
        Application.OpenURL(rateGamesURL);
    }

    public void Credits()
    {
        CreditsScreen.SetActive(value: true);
    }

    public void SendMail()
    {
        try
        {
            // A failed token request is only logged; the coroutine below still starts and waits
            // for a token.
            meFireInstanceId.Instance.GetMyAppInstanceToken();
            Debug.Log("App Instance token Firebase instance token success");
        }
        catch
        {
            Debug.Log("App Instance token Firebase instance token error ");
        }
        StartCoroutine(waitTillTokenFetched());
    }

    private IEnumerator waitTillTokenFetched()
    {
        // Polls once per frame until appInstanceToken is non-empty. If it is never set, the mail
        // client is never opened.
        yield return new WaitWhile(() => meFireInstanceId.Instance.appInstanceToken == string.Empty);
        string email = "support@studio.example";
        string subject = MyEscapeURL("Masala Madness");
        string body = MyEscapeURL(MainBody());
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        // EscapeURL encodes a space as '+', which a mailto handler would show literally, so it is
        // swapped for %20; "a b" becomes "a+b" and then "a%20b". A literal '+' in the input is
        // already escaped to %2B, so only spaces are affected.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    /// <summary>
    /// The body puts a greeting and blank lines for the user's text above a divider. Below it come
    /// "Label: value" lines for app version, the UserId from PlayerPrefs, XP level, local time,
    /// platform, device name and model, OS, app id and instance token.
    /// </summary>
    private string MainBody()
    {
        string welcome = "Hello There,";
        string comment = "Please write your feedback here:";
        string info = "We need the following data so that we can respond to your queries quickly.";
        string annotation = "Please do not delete anything below this line + \n----------------------------------------------------------------------------------------------------------------";
        string appVersion = "App Version: " + Application.version;
        string userId = "User ID: " + PlayerPrefs.GetString("UserId");
        string platform = "Platform: ";
        string dateTime = "Date and Time: " + DateTime.Now.ToString();
        // The platform label is fixed text, not read from the running system.
        platform += "Android";
        string deviceName = "Device Name: " + SystemInfo.deviceName;
        string deviceModel = "Device Model: " + SystemInfo.deviceModel;
        string osName = "OS Version: " + SystemInfo.operatingSystem;
        string appId = "App Id : " + meFireInstanceId.Instance.appIDString;
        string appToken = "App Token : " + meFireInstanceId.Instance.appInstanceToken + "________";
        string playerXp = "Player XP Level: " + meGameController.playerData.xpLevel;
        return welcome + "\n" + comment + "\n\n\n\n" + info + "\n" + annotation + "\n" + appVersion + "\n" + userId + "\n" + playerXp + "\n" + dateTime + "\n" + platform + "\n" + deviceName + "\n" + deviceModel + "\n" + osName + "\n" + appId + "\n" + appToken + "\n";
    }
}
