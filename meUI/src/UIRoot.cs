/*
 * Scene hub reached through the static root field. It holds references to screens, popups, HUD
 * labels and buttons, owns the navigation stack of popups, plays UI sounds and refreshes the coin
 * and gem labels. Awake sets root. Start scales the HUD for near-4:3 screens, empties the
 * navigation list and shows the current currency. The market and decor stats screens open through
 * coroutines that load the world map and cuisine setup first, then wait for the screen reference
 * before showing it. AddNavigations hides the current top popup before pushing a new one, and
 * NavigationSequence later reopens that popup with "Show".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//This is the root from which we'll have control over the entire scene and all the initialisation/updation will happen from here
public class UIRoot : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, or by Init; other classes, such as UIBaseProperty and meUIReferences,
    /// reach this object through it.
    /// </summary>
    public static UIRoot root; //Making this root as static so we can access this class from anywhere
    public Camera mainCamera;
    public UIWorldMap worldmap;
    public UIInGameHUD hud;
    public UIPreLevelSelect preLevelSelect;
    public UIResultScreen result;
    public UIPause pause;
    public UILevelSelection levelSelection;
    public UIMarket marketData;
    public NavigationSequence navigations;
    public UIAudio uiAudio;
    public UIDecore uiDecore;
    public UIWorldPopUp uiWorldPopUp;
    public UISettings uiSettings;
    public UIIAPShop uiShop;
    public UICredits uicredit;
    public CuisineInfoData CInfoData;
    public GameObject AssistPriya_Button;
    public GameObject DeliveryGuy_Button;
    public GameObject HappyCustomers_Button;
    public GameObject ExtraTips_Button;
    [Space(5)]
    public Text AssistPriya_Count;
    public Text CoinsText;
    public Text GemsText;
    public Text AMTimerText;

    [Space(10)]
    [Header("UI General PopUps")]
    public UIGeneralPopUps UILevelUP;
    public UIGeneralPopUps UICuisineLevelUp;
    public UIGeneralPopUps UIAds;
    public UIGeneralPopUps UIConnection;
    public UIGeneralPopUps UINoCoins;
    public UIGeneralPopUps UINoJems;
    public UIGeneralPopUps UIOffer;
    public UIGeneralPopUps UIQuit;
    public UIGeneralPopUps UiFeedBack;
    public UIGeneralPopUps UIInfo;
    public UIGeneralPopUps UIOfferAutoMachine;

    [Space(10)]
    [Space(10)]
    public GameObject commonhudRoot;
    public GameObject buttonSetting;
    /// <summary>
    /// The latest coroutine started by showMarket_Stats or showDecor_Stats.
    /// </summary>
    public IEnumerator currentCoroutine;

    private AudioSource uiAudioSource;
    public AudioSource UiAudioSource
    {
        get
        {
            return uiAudioSource;
        }
    }
    /// <summary>
    /// Returns without effect when either the clip or the source is null. Otherwise it unmutes the
    /// source, so a previous MuteSFXAudio(true) does not silence this clip.
    /// </summary>
    public void PlayLocationAudio(AudioSource Lsource, AudioClip clip, bool inLoop)
    {
        if (clip == null || Lsource == null)
        {
            return;
        }
        Lsource.mute = false;
        Lsource.loop = inLoop;
        Lsource.PlayOneShot(clip);
    }
    public void MuteSFXAudio(bool mute)
    {
        UiAudioSource.mute = mute;
    }
    void Awake()
    {
        root = this;

    }
    /// <summary>
    /// Sets root by searching the loaded scene instead of waiting for Awake; root stays null if no
    /// UIRoot exists.
    /// </summary>
    public static void Init()
    {
        root = FindObjectOfType<UIRoot>();
    }
    // Update is called once per frame
    void Update()
    {

    }
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The 1.3 to 1.34 window catches 4:3 screens: 1024x768 gives an aspect of 1.333, which
        // shrinks the HUD to 0.78 and raises it 70 units. A 16:9 aspect of 1.777 keeps scale 1 at
        // the origin.
        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
        {
            commonhudRoot.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            commonhudRoot.transform.localPosition = new Vector3(0, 70, 0);
        }
        else
        {
            commonhudRoot.transform.localScale = new Vector3(1f, 1f, 1f);
            commonhudRoot.transform.localPosition = new Vector3(0, 0, 0);
        }
        // Any list filled in the inspector is discarded, so navigation starts empty.
        navigations.rootObjs = new List<GameObject>();
        UpdateCoinsNGems();
        Application.targetFrameRate = 60;
        buttonSetting.SetActive(true);

    }
    /// <summary>
    /// Ignored while an intermediate load is running. It needs either internet access or an already
    /// downloaded bundle; otherwise the connection popup is shown instead.
    /// </summary>
    public void showMarket_Stats()
    {
        if (!meCuisineController.instance.loadingIntermediate)
        {
            if (worldmap.checkInternetAvl() || worldmap.checkBundleDownloaded())
            {
                currentCoroutine = waitFormarketLoad();
                StartCoroutine(currentCoroutine);
            }
            else
            {
                UIConnection.manualShow();
            }
        }
    }
    /// <summary>
    /// Loads the world map and cuisine setup, then polls every frame until marketData is non-null,
    /// shows its stats, and loads world map 0 again.
    /// </summary>
    IEnumerator waitFormarketLoad()
    {
        meCuisineController.instance.LoadWorldMap(0);
        meCuisineController.instance.LoadCuisineSetup();

        yield return new WaitUntil(() => marketData != null);
        marketData.statsMarketShow();

        meCuisineController.instance.LoadWorldMap(0);

    }
    /// <summary>
    /// Same sequence as waitFormarketLoad, but it waits for and shows the decor screen.
    /// </summary>
    IEnumerator waitForDecorLoad()
    {
        meCuisineController.instance.LoadWorldMap(0);
        meCuisineController.instance.LoadCuisineSetup();

        yield return new WaitUntil(() => uiDecore != null);
        uiDecore.statsDecoreShow();

        meCuisineController.instance.LoadWorldMap(0);
    }
    public void showDecor_Stats()
    {
        if (!meCuisineController.instance.loadingIntermediate)
        {
            if (worldmap.checkInternetAvl() || worldmap.checkBundleDownloaded())
            {
                currentCoroutine = waitForDecorLoad();
                StartCoroutine(currentCoroutine);
            }
            else
            {
                UIConnection.manualShow();
            }
        }
    }
    /// <summary>
    /// Swaps in a new empty list; popups that were on the stack are not hidden.
    /// </summary>
    public void ClearNavigations()
    {
        navigations.rootObjs = new List<GameObject>();
    }
    /// <summary>
    /// Moves obj to the top, hiding the old top first. Trace with stack [A,B]: adding A removes A,
    /// sends Hide to B and gives [B,A]; adding B leaves [A,B] unchanged; adding C hides B and gives
    /// [A,B,C]. obj itself is not shown here.
    /// </summary>
    public void AddNavigations(GameObject obj)
    {
        if (navigations.rootObjs.Contains(obj))
        {
            if (obj == navigations.LastRoot)
            {
                return;
            }
            navigations.rootObjs.Remove(obj);
        }
        if (navigations.LastRoot != null)
        {
            navigations.LastRoot.SendMessage("Hide");
        }
        navigations.Add(obj);
    }
    /// <summary>
    /// Removes from, if present, and appends to, so to becomes the top. No Show or Hide message is
    /// sent to either.
    /// </summary>
    public void ReplaceNavigationFromTo(GameObject from, GameObject to)
    {
        navigations.rootObjs.Remove(from);
        navigations.rootObjs.Add(to);
    }
    /// <summary>
    /// Removes the object from the stack without reopening the one below it.
    /// </summary>
    public void RemoveNavigation(GameObject gameobj)
    {
        navigations.rootObjs.Remove(gameobj);
    }
    public void UpdateCoinsNGems()
    {
        // Leaves the labels unchanged while player data or its currency stack is null.
        if (meGameController.playerData != null && meGameController.playerData.playerCurrencyStack != null)
        {
            CoinsText.text = "" + meGameController.playerData.playerCurrencyStack._coins;
            GemsText.text = "" + meGameController.playerData.playerCurrencyStack._gems;
        }
    }
    public void OpenNoGems_PopUp()
    {
        root.UINoJems.manualShow();
    }
    public void OpenNoCoins_PopUp()
    {
        root.UINoCoins.manualShow();
    }
    /// <summary>
    /// When state is true, the shop opens directly unless the first-time tutorial is still running.
    /// During the tutorial it opens only if checkForButtonClick accepts this UIRoot object's name.
    /// When state is false, the screen state is reset and the shop's close animation is triggered.
    /// </summary>
    public void dummyShop_Popup(bool state)
    {
        if (state)
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    root.uiShop.Show();
                }
            }
            else
            {
                root.uiShop.Show();
            }
        }
        else
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            uiShop.shopCloseAnim.SetTrigger("Clicked");
        }
    }
    //-----------NEW CLASSES-----------//
    [System.Serializable]
    public class UIAudio
    {
        //These are for setting up the base background and splash screens like main menu,GameWorld,
        public AudioClip menuAudioClip;
        public AudioClip storyAudioClip;
        public AudioClip playButtonTap;
        public AudioClip splashScreen;
        /// <summary>
        /// Played by UIBaseProperty.Show and ShowRoot.
        /// </summary>
        public AudioClip uiPopupIn;
        public AudioClip uiPopupOut;
        public AudioClip uiRewardShow;
        public AudioClip uiCuisineUnlock;
    }


}
