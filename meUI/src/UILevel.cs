/*
 * Drives one level button on the level selection map: its lock, star, master-chef and chest
 * visuals, and what a tap on it does. Active lays out the button from the current cuisine's
 * levelInfo entry at index level - 1, since level numbers are 1-based. On a level's first unlock
 * or first chest opening, Active starts timed coroutines that play the reveal animations.
 * HackActive is a reduced variant that handles only playable levels. A tap runs PlayThisLevel,
 * which records the level, loads it, hides the selection screen and saves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UILevel : MonoBehaviour
{
    public GameObject[] stars;
    public Sprite deactivatedState;
    public Sprite activatedState;
    public Text levelNo_Text;
    private Button thisButton;
    public GameObject MasterChefIcon;
    public GameObject LockedIcon;
    public GameObject starBase;
    public Color Lockcolor;
    public Color unlockColor;
    public GameObject OpenChest;
    public GameObject ClosedChest;
    public GameObject chestShadow;
    public GameObject TempVFX;
    /// <summary>
    /// 1-based level number from the last Active or HackActive call, used when the button is
    /// tapped.
    /// </summary>
    private int levelNumber;
    public Animator StarsAnim;
    /// <summary>
    /// Sets up a playable level without the unlock animation; a call with canPlay false changes
    /// nothing.
    /// </summary>
    public void HackActive(int level, bool canPlay)
    {
        thisButton = GetComponent<Button>();
        levelNumber = level;
        if (canPlay)
        {
            LockedIcon.transform.GetChild(0).gameObject.SetActive(false);
            starBase.SetActive(true);
            levelNo_Text.color = unlockColor;
            thisButton.interactable = true;
            thisButton.image.sprite = deactivatedState;
            // The master chef icon is shown whatever the star count.
            MasterChefIcon.SetActive(true);
            if (ClosedChest != null)
            {
                // When a chest slot exists, the level number is raised to y 20 to make room for
                // the chest.
                Vector3 pos = new Vector3(0, 20, 0);
                levelNo_Text.GetComponent<RectTransform>().localPosition = pos;
                if (meGameController.getInstance.getUserLevel(level - 1) != null)
                {
                    if (meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].levelStars == 0)
                    {
                        ClosedChest.SetActive(true);
                        OpenChest.SetActive(false);
                        chestShadow.SetActive(true);
                    }
                }
                else if (meGameController.getInstance.getUserLevel(level - 1) != null)
                {
                    if (meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].isChestUlocked)
                    {
                        ClosedChest.SetActive(false);
                        OpenChest.SetActive(false);
                        chestShadow.SetActive(false);
                    }
                }
                else
                {
                    // When no level record is found for level - 1, the chest is shown open and the
                    // level selection's chest animation is started.
                    ClosedChest.SetActive(false);
                    UIRoot.root.levelSelection.disableImage.SetActive(true);
                    UIRoot.root.levelSelection.ChestAnim.SetBool("ChestAnim", true);
                    OpenChest.SetActive(true);
                    chestShadow.SetActive(true);
                    if (meGameController.getInstance.getUserLevel(level - 1) != null)
                    {
                        meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].isChestUlocked = true;
                    }
                }
            }

            // Stars come from levelInfo[level - 1] when a record exists for level; otherwise none
            // are shown.
            if (meGameController.getInstance.getUserLevel(level) != null)
            {
                SetStars(meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].levelStars);

            }
            else
            {
                SetStars(0);
            }
            stars[0].transform.parent.gameObject.SetActive(true);
            thisButton.onClick.AddListener(PlayThisLevel);

        }
    }

    /// <summary>
    /// Lays out the button for a 1-based level, and levelInfo[level - 1] must exist when canPlay is
    /// true. Unplayable levels are shown locked and non-interactive.
    /// </summary>
    public void Active(int level, bool canPlay)
    {
        thisButton = null;
        thisButton = GetComponent<Button>();
        levelNumber = level;
        if (canPlay)
        {
            LockedIcon.transform.GetChild(0).gameObject.SetActive(false);
            starBase.SetActive(true);



            // On the first time this level shows as playable, the lock-open child is shown and the
            // stars hidden while PlayUnlockAnim runs. isUnlocked is saved at once, so the
            // animation plays only once.
            if (!meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].isUnlocked)
            {
                LockedIcon.transform.GetChild(1).gameObject.SetActive(true);
                starBase.SetActive(false);
                StartCoroutine(PlayUnlockAnim());
                meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].isUnlocked = true;
                meGameController.getInstance.Save();
            }

            levelNo_Text.color = unlockColor;
            thisButton.interactable = true;
            thisButton.image.sprite = deactivatedState;
            if (meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].levelStars == 3)
            {
                MasterChefIcon.SetActive(true);
            }
            else
            {
                MasterChefIcon.SetActive(false);
            }
            if (ClosedChest != null)
            {
                Vector3 pos = new Vector3(0, 20, 0);
                levelNo_Text.GetComponent<RectTransform>().localPosition = pos;
                // Chest states: with no stars yet, the closed chest stays. An already opened chest
                // is hidden and the number moved down to y -6. Otherwise, with stars earned and
                // the chest not yet opened, the opening sequence runs.
                if (meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].levelStars == 0)
                {
                    ClosedChest.SetActive(true);
                    ClosedChest.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    ClosedChest.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                    OpenChest.SetActive(false);
                    chestShadow.SetActive(true);
                }
                else if (meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].isChestUlocked)
                {
                    ClosedChest.SetActive(false);
                    ClosedChest.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    ClosedChest.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                    OpenChest.SetActive(false);
                    chestShadow.SetActive(false);
                    pos = new Vector3(0, -6, 0);
                    levelNo_Text.GetComponent<RectTransform>().localPosition = pos;
                }
                else
                {
                    ClosedChest.SetActive(true);
                    OpenChest.SetActive(false);
                    chestShadow.SetActive(true);
                    ClosedChest.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
                    ClosedChest.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                    // The overlay and chestEvent flag are set before the sequence starts, and
                    // DisappearLevelChest removes the overlay about 2.36 s later (1.16 s plus 1.2
                    // s). isChestUlocked is not set in this method.
                    UIRoot.root.levelSelection.disableImage1.SetActive(true);
                    UIRoot.root.levelSelection.chestEvent = true;
                    meGameController.getInstance.updateCurrentLevel(levelNumber);
                    meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    StartCoroutine(StartchestPop());
                }
            }

            if (meGameController.getInstance.getUserLevel(level) != null)
            {
                SetStars(meGameController.getInstance.CurrentCusineStack.levelInfo[level - 1].levelStars);

            }
            else
            {
                SetStars(0);
            }
            stars[0].transform.parent.gameObject.SetActive(true);
            // Clearing listeners first keeps repeated Active calls from adding PlayThisLevel more
            // than once.
            thisButton.onClick.RemoveAllListeners();
            thisButton.onClick.AddListener(PlayThisLevel);
        }
        else
        {
            // Locked levels hide their stars, use the lock colour, show the closed chest and turn
            // the button off.
            starBase.SetActive(false);
            levelNo_Text.color = Lockcolor;
            MasterChefIcon.SetActive(false);
            if (ClosedChest != null)
            {
                Vector3 pos = new Vector3(0, 20, 0);
                levelNo_Text.GetComponent<RectTransform>().localPosition = pos;
                ClosedChest.SetActive(true);
                ClosedChest.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                ClosedChest.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                OpenChest.SetActive(false);
                chestShadow.SetActive(true);
            }
            LockedIcon.transform.GetChild(0).gameObject.SetActive(true);
            thisButton.interactable = false;
            thisButton.image.sprite = activatedState;
            SetStars(0);
            stars[0].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Gives the same end layout as an opened chest in Active: all chest parts hidden and the
    /// number at y -6.
    /// </summary>
    public void HideChestElements()
    {
        ClosedChest.SetActive(false);
        OpenChest.SetActive(false);
        chestShadow.SetActive(false);
        Vector3 pos = new Vector3(0, -6, 0);
        levelNo_Text.GetComponent<RectTransform>().localPosition = pos;
    }


    /// <summary>
    /// Plays the lock sound and waits 2 seconds. It then shows the stars with their animation and
    /// hides the lock-open child that Active turned on.
    /// </summary>
    IEnumerator PlayUnlockAnim()
    {
        if (meGameController.playerData.audioSettings.Sfx)
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.Lock3Stars);
        yield return new WaitForSeconds(2f);
        starBase.SetActive(true);
        StarsAnim.SetTrigger("StarAnim");
        if (meGameController.playerData.audioSettings.Sfx)
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.InGameStarAchieve);
        LockedIcon.transform.GetChild(1).gameObject.SetActive(false);
    }
    /// <summary>
    /// Waits 1.16 s, plays the closed chest's disappear animation, then chains DisappearLevelChest.
    /// </summary>
    IEnumerator StartchestPop()
    {
        yield return new WaitForSeconds(1.16f);
        ClosedChest.transform.GetChild(0).GetChild(0).gameObject.GetComponent<meAnimationGraphicEvents>().DisappearAnim();
        StartCoroutine(DisappearLevelChest());
    }

    /// <summary>
    /// After another 1.2 s, swaps the overlays, starts the selection's chest animation and hides
    /// this chest's shadow.
    /// </summary>
    IEnumerator DisappearLevelChest()
    {
        yield return new WaitForSeconds(1.2f);
        UIRoot.root.levelSelection.disableImage.SetActive(true);
        UIRoot.root.levelSelection.ChestAnim.SetBool("ChestAnim", true);
        UIRoot.root.levelSelection.disableImage1.SetActive(false);
        chestShadow.SetActive(false);
    }
    /// <summary>
    /// Turns on the first totalStars stars and turns off the rest. Example: 2 with three stars
    /// shows the first two; a value at or above the array length shows all, and zero or a negative
    /// value shows none.
    /// </summary>
    public void SetStars(int totalStars)
    {
        for (int i = 0; i < stars.Length; i++)
        {
        
            if (i < totalStars)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// While the tutorial is unfinished, the level opens only if meFTUEController accepts a click
    /// on this object's name; the sound, lock reset and save below run either way.
    /// </summary>
    void PlayThisLevel()
    {
        if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
        {
            if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
            {
                UIRoot.root.preLevelSelect.currentLevel = levelNumber;
                meGameController.getInstance.updateCurrentLevel(levelNumber);
                LevelConfigure.getInstance.LoadLevel_UI(UIRoot.root.preLevelSelect.currentLevel);
                UIRoot.root.levelSelection.LevelSelectionHide(3);
                poolBack();
                // In cuisine 1 or 2, a tap sends its analytics event only once. PlayerPrefs.GetInt
                // returns 0 for a missing key, and the flag set to 1 afterwards stops repeats.
                if(meCuisineController.instance.selectedCuisineController.cuisineId==1)
                {
                    int isClicked = PlayerPrefs.GetInt("is_Tap_On_Level1");                 
                    if (isClicked == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Level1_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Level1", 1);
                    }                   
                }
                else if(meCuisineController.instance.selectedCuisineController.cuisineId == 2)
                {
                    int isClicked = PlayerPrefs.GetInt("is_Tap_On_Level1_Cuisine2");
                    if (isClicked == 0)
                    {                       
                        meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_Cuisine2_Level1_Start, meAnalyticsManager.EventParameter.Tap_on_Cuisine2_Level1);                        
                        PlayerPrefs.SetInt("is_Tap_On_Level1_Cuisine2", 1);
                    }
                }
            }
        }
        else
        {
            UIRoot.root.preLevelSelect.currentLevel = levelNumber;
            meGameController.getInstance.updateCurrentLevel(levelNumber);
            LevelConfigure.getInstance.LoadLevel_UI(UIRoot.root.preLevelSelect.currentLevel);
            UIRoot.root.levelSelection.LevelSelectionHide(3);
            poolBack();
        }
        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.LevelSelect);
        }
        LockedIcon.transform.GetChild(1).gameObject.SetActive(false);
        meGameController.getInstance.Save();
    }


    /// <summary>
    /// Returns the effect held in TempVFX to the VFX pool and clears the field so it is not pooled
    /// twice.
    /// </summary>
    public void poolBack()
    {
        if (TempVFX != null)
        {
            welmeVanController.vfxController.PoolObject(TempVFX);
            TempVFX = null;
        }
    }

}
