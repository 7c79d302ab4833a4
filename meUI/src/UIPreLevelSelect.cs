/*
 * Runs the pre-level popup where the player picks one of three boosters before a level, buys one
 * with gems or earns one with a rewarded video, watches a per-booster video cooldown, and then
 * starts or leaves the level. Show resets the selection and calls setSelected_LevelData, which
 * recounts the unlocked boosters into BoostersCount and lets SelectedLevel pick the booster for
 * the info panel. Icon taps go through setHighlighter, which equips a stocked booster or opens the
 * buy/watch popup; useJems and watchVideo_Booster_CallBack raise the stock, then call Use and
 * updateBoosterInfo. The field selectedBooster (0 for none, 1 to 3 otherwise) is shared by nearly
 * all methods, and many of them index arrays with selectedBooster-1. PreLevelSelectClose stores
 * ClickState, and OnClose later reads it to either return to level select or call StartGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

/// <summary>
/// Show and Hide override UIBaseProperty. Show calls the base version first and Hide calls it last,
/// so the per-screen setup and teardown here wrap the base behaviour.
/// </summary>
public class UIPreLevelSelect : UIBaseProperty {
	/// <summary>
	/// Static handle to the popup. Awake sets it, and Init sets it through FindObjectOfType. If
	/// several instances run Awake, the last one assigned is the one other code reaches.
	/// </summary>
	public static UIPreLevelSelect instance;

    /// <summary>
    /// Only ResetHappyCustomers touches this object, and it only deactivates it.
    /// </summary>
    public GameObject ViolinGuy;

    /// <summary>
    /// setHighlighter compares an icon's sprite with this one to decide whether a tap equips or
    /// unequips. Use assigns it to mark a booster as equipped, so the next tap on that icon
    /// unequips it.
    /// </summary>
    public Sprite highlightSprite;
    /// <summary>
    /// Sprite for an unselected icon. setSelected_LevelData, setHighlighter and removeBooseter put
    /// it back on an icon to clear its highlight.
    /// </summary>
    public Sprite deHighlightSprite;

    /// <summary>
    /// The booster icon Image that was last highlighted or chosen. SelectedLevel and Use assign it,
    /// and setHighlighter and setSelected_LevelData reset its sprite before another icon takes
    /// over.
    /// </summary>
    Image oldPressed_Booster;
    GameObject Booster_Page;
    GameObject PreLevelSelect_Page;
    List<Image> Booster_Thumbnails;   
    Text ActiveBoosts_Text;
    
    List<int> Selected_Boosters;
	[Space,Header("Level Dependent Data")]
    
	List<int> SlotsUnlock_XP_Values;
	/// <summary>
	/// 1-based booster number, 0 when none is chosen. Index-based arrays are read at
	/// selectedBooster-1, so any path that reads them needs a value of 1 to 3.
	/// </summary>
	[HideInInspector]
    public int selectedBooster;

	/// <summary>
	/// Booster row container. setSelected_LevelData and disableSelectedBooster turn it on.
	/// </summary>
	public GameObject boosters_Panel;

	/// <summary>
	/// Activated when booster 2 or booster 3 is found unlocked in setSelected_LevelData.
	/// </summary>
	public GameObject SelectText;

	public GameObject SelectedBooster_panellock; 
	/// <summary>
	/// Buy/watch popup panel. setHighlighter opens it for a booster with no stock, and
	/// setSelected_LevelData and disableSelectedBooster hide it.
	/// </summary>
	public GameObject selectedBooster_Panel;

	/// <summary>
	/// setGeometry replaces this with the loaded cuisine's wireframe, and StartGame activates
	/// whatever object it holds at that moment.
	/// </summary>
	public GameObject Geometry;

	public GameObject InGameHUD;

	/// <summary>
	/// Hidden by StartGame when gameplay begins.
	/// </summary>
	public GameObject CommonHUD;

	/// <summary>
	/// Shown by checkEquip when the booster being displayed has no stock, and hidden when it has
	/// one or more.
	/// </summary>
	public GameObject notavailable;

	/// <summary>
	/// 1-based level number. It is shown as "level N" and passed as currentLevel-1 to the game
	/// controller's pre-level and new-level calls.
	/// </summary>
	public int currentLevel ;

	//Inspector Assignment
   
	public animationCurve[] AnimCurves;

	/// <summary>
	/// Holds the info panel's name, description, icon and level label, plus the name and
	/// description arrays, which are read at booster number minus 1.
	/// </summary>
	[Space(10)]
	public PreLevelSelect_Data PreLevelSelection_Config;
   
    [HideInInspector]
    public int TotalBoosters_Selected;
    
	/// <summary>
	/// One icon per booster, in booster order. Its length sizes the timer arrays in Start. Each
	/// entry must carry a meTimer, and child 1 of each is the reveal marker that Hide switches off.
	/// </summary>
	[Space(10)]   
    public GameObject[] BoosterIcons;
    /// <summary>
    /// Locked-state icon for each booster. On the first unlock, setSelected_LevelData turns its
    /// child 1 off and child 0 on.
    /// </summary>
    public GameObject[] BoosterLocekdIcons;
    
    /// <summary>
    /// The Image of each unlocked booster icon. Its sprite is the equip state that setHighlighter
    /// reads.
    /// </summary>
    public Image[] BoosterUnlocked;
    
    public List<GameObject> Booster_Selected;   
    
    /// <summary>
    /// Buttons for the three icons. While a booster's tutorial key is still 0,
    /// setSelected_LevelData disables the other two buttons.
    /// </summary>
    public List<Button> Booster_Buttons;    

    /// <summary>
    /// Stock labels, one per booster. setSelected_LevelData loops over its length, and the purchase
    /// and reward paths rewrite single entries.
    /// </summary>
    public Text[] CountText;
	/// <summary>
	/// Per-booster art, read at booster number minus 1, for the popup icon and the selected-booster
	/// image.
	/// </summary>
	public Sprite[] SelectedBoosterSprite;
	public Text SelectedBoosterSpriteCount;
	/// <summary>
	/// Lock label under each booster. setSelected_LevelData writes an unlock hint and clears it
	/// once the booster is unlocked.
	/// </summary>
	public Text[] TxtBoosterUnlockLevel;
	public Image SelectedBoosteriMAGE;

	/// <summary>
	/// setSelected_LevelData shows use and hides remove each time it rebuilds the row.
	/// </summary>
	public GameObject remove;
	public GameObject use;

	/// <summary>
	/// True while a booster is equipped through setHighlighter or Use. removeBooseter reads it to
	/// know whether a selection animation must be stopped.
	/// </summary>
	[HideInInspector]
	public bool Inuse = false ;

    /// <summary>
    /// Its "PreLevelSelect" bool opens the popup when true (set in Show) and closes it when false
    /// (set in PreLevelSelectClose).
    /// </summary>
    [Space(10)]
	public Animator PreLevelAnim;
    
	[Space(10)]
	public Animator PlayAnim;

    [Space(10)]
	public Animator CloseAnim;

	/// <summary>
	/// Its "GenericPopUp" bool opens and closes the buy/watch popup.
	/// </summary>
	[Space(10)]
	public Animator BoosterPopupAnim;

	/// <summary>
	/// One animator per booster. Its "BoosterAnimation" bool marks that booster as equipped.
	/// </summary>
	public Animator[] AnimBoosterSelected;

    /*** PRIVATE VALUES ***/
    int ClickState;
    /// <summary>
    /// Number of boosters found unlocked for this level, from 0 to 3. setSelected_LevelData
    /// rebuilds it and SelectedLevel switches on it.
    /// </summary>
    int BoostersCount;

	/// <summary>
	/// Set by Use just before it calls BoosterSelectClose, so closing the popup keeps the
	/// selection. Show and BoosterSelectClose clear it.
	/// </summary>
	public bool boosteraddingactiontaken = false;

	[Space(10)]
	public GameObject[] PlusIcons;
	/// <summary>
	/// Count badge per booster. It is hidden while the booster is equipped and shown again on
	/// deselect when stock remains.
	/// </summary>
	public GameObject[] CountRoot;

	/// <summary>
	/// One meTimer per booster icon. Start sizes the array and Show fills it, so anything that
	/// reads it needs Show to have run.
	/// </summary>
	private meTimer[] metimerprelevel = null;
	/// <summary>
	/// Elapsed share of the running cooldown, from 0 to 100, written by Update.
	/// </summary>
	public float videoTimePercent = 0;

	public Text timerVideotext = null;
	/// <summary>
	/// Per-booster flag that tells Update which cooldown to show. Show clears all of them and
	/// checkBoosterOnVideoAvalability sets them.
	/// </summary>
	private bool[] timerRunning = null;

	/// <summary>
	/// buttonVideoFree and buttonVideoGems1 are shown as a pair when no cooldown runs.
	/// buttonVideoTimer and buttonVideoGems2 are shown as a pair while one runs. The methods here
	/// always swap the two pairs together.
	/// </summary>
	public GameObject buttonVideoFree = null;
	public GameObject buttonVideoGems1 = null;

	public GameObject buttonVideoTimer = null;
	public GameObject buttonVideoGems2 = null;
	public UnityEngine.UI.Text boosterGemCostText = null;

	/// <summary>
	/// Analytics scratch values. gameXp is always the XP index plus one, so an index of 4 is
	/// reported as 5.
	/// </summary>
	private int gameXp;
	private int sourceCoin;
	private int sourceGems;
	private int sinkCoin;
	private int sinkGems;
	/// <summary>
	/// Booster selection effect. Show creates it once and hides it, and it is then moved onto
	/// whichever icon is equipped.
	/// </summary>
	private GameObject BoosterParticleRef;
	/// <summary>
	/// Booster index, from 0 to 2, used to build the "Booster_&lt;n&gt;PreLevel" tutorial key in
	/// setSelected_LevelData.
	/// </summary>
	private int boosterIndex;
	public int[] stackBoosters = new int[3];
	/// <summary>
	/// screenName and pointName are filled just before each analytics call. pointName stays empty
	/// when no booster is selected.
	/// </summary>
	private string screenName = string.Empty;
	private string pointName = string.Empty;

	void Awake()
	{
		// Runs before Start and Show, so other scripts can reach the popup through instance as
		// soon as the scene loads.
		instance = this;
	}

	/// <summary>
	/// Finds the instance in the scene when Awake has not assigned one yet; only logs an error if
	/// none exists.
	/// </summary>
	public static void Init()
    {
        // FindObjectOfType returns the first active UIPreLevelSelect it finds, or null when none
        // is active.
        instance = FindObjectOfType<UIPreLevelSelect>();
        if (instance == null)
        {
            Debug.LogError("There is no Cuisine Controller in the Game!");
        }
		
    }
	private void Start()
	{
		// Both arrays are sized by BoosterIcons.Length. Show indexes them, so Show needs Start to
		// have run first.
		timerRunning = new bool[BoosterIcons.Length];
		metimerprelevel = new meTimer[BoosterIcons.Length];
	}
	public override void Show()
	{
		// The base Show runs first. Everything below then resets this screen's own state on top of
		// it.
		base.Show();


		// Cleared on each open, so a stale true from an earlier session cannot make
		// BoosterSelectClose keep a selection.
		boosteraddingactiontaken = false;

		// A pending gameplay level-up is shown once here, then its flag is cleared so the next
		// open does not show it again.
		if (meGameController.getInstance.isGamePlayXPlevelUp) {
			meGameController.getInstance.ShowXP_LevelUp (meGameController.getInstance.gamePlayXPIndex);
			meGameController.getInstance.isGamePlayXPlevelUp = false;
		}

		// Refreshes the gem-cost label from the remote value before any popup can show it.
		checkRemoteGemsValue();

		for (int i = 0; i < BoosterIcons.Length; i++) {
			// Each booster icon must carry a meTimer. numberOfBooster is 1-based to match
			// selectedBooster.
			metimerprelevel [i] = BoosterIcons [i].GetComponent<meTimer> ();
			// Setting this on every open keeps each timer's booster number in line with its
			// position in BoosterIcons.
			metimerprelevel [i].numberOfBooster = i+1;
			timerRunning [i] = false;
		}

		// The coroutine is started by name on the level-selection component, so it runs on that
		// object, and a method with that name must exist there.
		UIRoot.root.levelSelection.StartCoroutine ("assignCuisineBG");

		// The effect is created only on the first open. Later opens reuse it, and it stays hidden
		// until a booster is equipped.
		if (BoosterParticleRef == null) {
			BoosterParticleRef = welmeVanController.PlayEffects ("VFX_Booster selection", Vector3.zero);
			BoosterParticleRef.SetActive (false);
		}
		// Cleared here and again at the start of setSelected_LevelData, so the count is rebuilt
		// from zero on each open.
		this.BoostersCount = 0;	
		PreLevelAnim.SetBool ("PreLevelSelect", true);

		// Aspect ratios between 1.3 and 1.34 (4:3 screens such as 1024x768, aspect 1.333) shrink
		// the panel to 78%. All other screens use full scale.
		if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f) {
			root.transform.localScale = new Vector3 (0.78f, 0.78f, 0.78f);
		} else {
			root.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
		// Clears the selection first, so setSelected_LevelData below starts from selectedBooster 0
		// when it calls TogglePowerButtons.
		onBoosterSelect (0);

		setSelected_LevelData ();

		// Done after setSelected_LevelData, so any booster it marks for the panel is not carried
		// into gameplay.
		meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;

		// Runs after setSelected_LevelData, whose SelectedLevel call picks a default booster for
		// the info panel. So the screen always opens with nothing equipped, even though that panel
		// shows a booster.
		selectedBooster = 0 ;

		// Calls the decor check by name after a one-second delay on uiDecore, not on this object.
		UIRoot.root.uiDecore.Invoke ("checkIfDecoreUpdateTimefinished",(float)1);
	}
	public override void Hide()
	{
		// Clears the screen state first, so other UI stops treating the pre-level popup as active.
		meGameController.getInstance.screenstate = meGameController.ScreenState.none;
		// Child 1 is the first-unlock reveal marker. It is turned off so it is not shown again on
		// the next open.
		BoosterIcons [0].transform.GetChild(1).gameObject.SetActive (false);
		BoosterIcons [1].transform.GetChild(1).gameObject.SetActive (false);
		BoosterIcons [2].transform.GetChild(1).gameObject.SetActive (false);
		
		
		// The base Hide runs last, after this screen's markers are cleared.
		base.Hide();
	}

	/// <summary>
	/// Marks the pre-level screen as active in both state fields once the popup is up. PlayButton
	/// clears both fields.
	/// </summary>
	public void AfterPopUp()
	{
		// Both fields are set together, and PlayButton clears both. CloseButton clears only
		// screenstate.
		meGameController.getInstance.screenstate = meGameController.ScreenState.PreLevel;
		meGameController.getInstance.tempScreenState = meGameController.ScreenState.PreLevel;
	}

    /// <summary>
    /// Only one cooldown is shown at a time. The first running timer in index order drives
    /// timerVideotext and videoTimePercent. checkBoosterOnVideoAvalability clears the other flags
    /// to keep it that way.
    /// </summary>
    void Update()
	{
		if (timerRunning [0] == true) {
			
			// The label and percentage change only while checkforTimer_Start reports true.
			// Otherwise they keep their last values. Because the branches are chained with
			// else-if, timers 1 and 2 are not checked while timer 0 is flagged.
			if (metimerprelevel [0].checkforTimer_Start () == true) {

					// Percentage of the cooldown recorded in totalSecondsTemp. For example, 150 of
					// 300 seconds gives 50.
					videoTimePercent = (float)(metimerprelevel [0].totalSecondsTemp * 100.0 / metimerprelevel [0].BuildingGen_Time);
					
				// Under one minute, only seconds are shown, zero-padded and indented, e.g. "
				// 07 s". Under ten minutes the minutes are zero-padded too, e.g. "03m  07s". Ten
				// minutes or more, e.g. "12m  07s".
				if (metimerprelevel [0].rem_minutes < 1.0f) {
					if (metimerprelevel [0].rem_seconds < 10.0f) {
						timerVideotext.text = "      " + "0" + (int)metimerprelevel [0].rem_seconds +  " s";
					} else {
						timerVideotext.text = "      " + (int)metimerprelevel [0].rem_seconds + " s";
					}
				} else if (metimerprelevel [0].rem_minutes < 10.0f) {
					if (metimerprelevel [0].rem_seconds < 10.0f) {
						timerVideotext.text = "0" + (int)metimerprelevel [0].rem_minutes + "m  " + "0" + (int)metimerprelevel [0].rem_seconds + "s";
					} else {
						timerVideotext.text = "0" + (int)metimerprelevel [0].rem_minutes + "m  " + (int)metimerprelevel [0].rem_seconds + "s";
					}
				} else if (metimerprelevel [0].rem_seconds < 10.0f) {
					timerVideotext.text = (int)metimerprelevel [0].rem_minutes + "m  " + "0" + (int)metimerprelevel [0].rem_seconds + "s";
				} else {
					timerVideotext.text = (int)metimerprelevel [0].rem_minutes + "m  " + (int)metimerprelevel [0].rem_seconds + "s";
				}

				}


		} else if (timerRunning [1] == true)
		{
			
			if (metimerprelevel [1].checkforTimer_Start () == true) {

				videoTimePercent = (float)(metimerprelevel [1].totalSecondsTemp * 100.0 / metimerprelevel [1].BuildingGen_Time);

				if (metimerprelevel [1].rem_minutes < 1.0f) {
					if (metimerprelevel [1].rem_seconds < 10.0f) {
						timerVideotext.text = "      " + "0" + (int)metimerprelevel [1].rem_seconds +  " s";
					} else {
						timerVideotext.text = "      " + (int)metimerprelevel [1].rem_seconds + " s";
					}
				} else if (metimerprelevel [1].rem_minutes < 10.0f) {
					if (metimerprelevel [1].rem_seconds < 10.0f) {
						timerVideotext.text = "0" + (int)metimerprelevel [1].rem_minutes + "m  " + "0" + (int)metimerprelevel [1].rem_seconds + "s";
					} else {
						timerVideotext.text = "0" + (int)metimerprelevel [1].rem_minutes + "m  " + (int)metimerprelevel [1].rem_seconds + "s";
					}
				} else if (metimerprelevel [1].rem_seconds < 10.0f) {
					timerVideotext.text = (int)metimerprelevel [1].rem_minutes + "m  " + "0" + (int)metimerprelevel [1].rem_seconds + "s";
				} else {
					timerVideotext.text = (int)metimerprelevel [1].rem_minutes + "m  " + (int)metimerprelevel [1].rem_seconds + "s";
				}

			}


		} 
		else if (timerRunning [2] == true) {

			if (metimerprelevel [2].checkforTimer_Start () == true) {

				videoTimePercent = (float)(metimerprelevel [2].totalSecondsTemp * 100.0 / metimerprelevel [2].BuildingGen_Time);

				if (metimerprelevel [2].rem_minutes < 1.0f) {
					if (metimerprelevel [2].rem_seconds < 10.0f) {
						timerVideotext.text = "      " + "0" + (int)metimerprelevel [2].rem_seconds +  " s";
					} else {
						timerVideotext.text = "      " + (int)metimerprelevel [2].rem_seconds + " s";
					}
				} else if (metimerprelevel [2].rem_minutes < 10.0f) {
					if (metimerprelevel [2].rem_seconds < 10.0f) {
						timerVideotext.text = "0" + (int)metimerprelevel [2].rem_minutes + "m  " + "0" + (int)metimerprelevel [2].rem_seconds + "s";
					} else {
						timerVideotext.text = "0" + (int)metimerprelevel [2].rem_minutes + "m  " + (int)metimerprelevel [2].rem_seconds + "s";
					}
				} else if (metimerprelevel [2].rem_seconds < 10.0f) {
					timerVideotext.text = (int)metimerprelevel [2].rem_minutes + "m  " + "0" + (int)metimerprelevel [2].rem_seconds + "s";
				} else {
					timerVideotext.text = (int)metimerprelevel [2].rem_minutes + "m  " + (int)metimerprelevel [2].rem_seconds + "s";
				}

			}

		}


	}

	/// <summary>
	/// A Remote Config cost of zero or less falls back to 2 gems. useJems and updateBoosterInfo use
	/// the same rule, so the label matches what is charged.
	/// </summary>
	void checkRemoteGemsValue()
	{
		if ( meFireRemote.meFireremote.boosterGemCost > 0 ) 
		{
			boosterGemCostText.text = meFireRemote.meFireremote.boosterGemCost.ToString ();
			Debug.Log ("$$$ Booster  Gems cost changed");
		}
		else
		{
			boosterGemCostText.text = "2";
		}

	}
	/// <summary>
	/// val is the 1-based booster number (1 to 3) and maps to timer index val-1. The itemID values
	/// 11, 12 and 13 identify each booster's timer.
	/// </summary>
	void checkBoosterOnVideoAvalability(int val)
	{
		// Values other than 1, 2 or 3 match no case and change nothing.
		switch (val)
		{
		case 1:
			if(metimerprelevel[0] != null)
			{
				// The instanceID string and the numeric itemID carry the same value, 11 for
				// booster 1.
				metimerprelevel[0].instanceID = "11";
				metimerprelevel[0].itemID = 11;

				// The cooldown comes from Remote Config. It falls back to 300 seconds if the list
				// is empty, the entry is zero or negative, or reading it throws (for example, a
				// list shorter than the booster index).
				try {
					if (meFireRemote.meFireremote.boosterCoolDownFromRemote.Count > 0) {
						if (meFireRemote.meFireremote.boosterCoolDownFromRemote [0] > 0) {
							metimerprelevel [0].BuildingGen_Time = meFireRemote.meFireremote.boosterCoolDownFromRemote [0];
						} else {
							metimerprelevel [0].BuildingGen_Time = 300;
						}
					} else {
						metimerprelevel [0].BuildingGen_Time = 300;
					}

				} catch {
					metimerprelevel [0].BuildingGen_Time = 300;
				}


			}
			// While the cooldown runs, the free-video button is swapped for the timer button. Only
			// this booster's running flag stays set, so Update formats its countdown.
			if(metimerprelevel[0].checkforTimer_Start() == true)
			{
				buttonVideoFree.SetActive (false);
				buttonVideoGems1.SetActive (false);

				buttonVideoTimer.SetActive (true);
				buttonVideoGems2.SetActive (true);
				timerRunning[0] = true;
				timerRunning [1] = false;
				timerRunning [2] = false;

				// Elapsed time is recomputed only when the cooldown is found running. An idle
				// timer is left untouched.
				metimerprelevel[0].CheckTime_Difference();
			}
			else
			{
				// With no running cooldown, the free-video pair comes back and only this booster's
				// flag is cleared. The other flags are left as they are.
				buttonVideoFree.SetActive (true);
				buttonVideoGems1.SetActive (true);

				buttonVideoTimer.SetActive (false);
				buttonVideoGems2.SetActive (false);
				timerRunning[0] = false;
			}
			break;
		case 2:
			if(metimerprelevel[1] != null)
			{
				metimerprelevel[1].instanceID = "12";
				metimerprelevel[1].itemID = 12;

				try {
					// Worked example: with remote cooldowns {120, 0, 600}, booster 2 reads 0 and
					// gets 300 seconds, while booster 3 gets 600 and booster 1 gets 120.
					if (meFireRemote.meFireremote.boosterCoolDownFromRemote.Count > 0) {
						if (meFireRemote.meFireremote.boosterCoolDownFromRemote [1] > 0) {
							metimerprelevel [1].BuildingGen_Time = meFireRemote.meFireremote.boosterCoolDownFromRemote [1];
						} else {
							metimerprelevel [1].BuildingGen_Time = 300;
						}
					} else {
						metimerprelevel [1].BuildingGen_Time = 300;
					}

				} catch {
					metimerprelevel [1].BuildingGen_Time = 300;
				}

			}
			if(metimerprelevel[1].checkforTimer_Start() == true)
			{
				buttonVideoFree.SetActive (false);
				buttonVideoGems1.SetActive (false);

				buttonVideoTimer.SetActive (true);
				buttonVideoGems2.SetActive (true);
				// Booster 2's flag is set and the other two are cleared, so Update formats timer 1
				// only.
				timerRunning[1] = true;
				timerRunning [0] = false;
				timerRunning [2] = false;

				metimerprelevel[1].CheckTime_Difference();
				Debug.Log ("uiprelevel CheckFortimer true");
			}
			else
			{
				timerRunning [1] = false;
				buttonVideoFree.SetActive (true);
				buttonVideoGems1.SetActive (true);

				buttonVideoTimer.SetActive (false);
				buttonVideoGems2.SetActive (false);
				Debug.Log ("uiprelevel CheckFortimer false");
			}

			Debug.Log ("UIPrelevelSelect checkBooster availability");
			break;
		case 3:
			if(metimerprelevel[2] != null )
			{
				metimerprelevel[2].instanceID = "13";
				metimerprelevel[2].itemID = 13;
				try {
					if (meFireRemote.meFireremote.boosterCoolDownFromRemote.Count > 0) {
						if (meFireRemote.meFireremote.boosterCoolDownFromRemote [2] > 0) {
							metimerprelevel [2].BuildingGen_Time = meFireRemote.meFireremote.boosterCoolDownFromRemote [2];
						} else {
							metimerprelevel [2].BuildingGen_Time = 300;
						}
					} else {
						metimerprelevel [2].BuildingGen_Time = 300;
					}

				} catch {
					metimerprelevel [2].BuildingGen_Time = 300;
				}

			}
			if(metimerprelevel[2].checkforTimer_Start() == true)
			{
				buttonVideoFree.SetActive (false);
				buttonVideoGems1.SetActive (false);

				buttonVideoTimer.SetActive (true);
				buttonVideoGems2.SetActive (true);
				// Booster 3's flag is set and the other two are cleared, so Update formats timer 2
				// only.
				timerRunning[2] = true;
				timerRunning [0] = false;
				timerRunning [1] = false;

				metimerprelevel[2].CheckTime_Difference();
				Debug.Log ("uiprelevel CheckFortimer true");
			}
			else
			{
				timerRunning [2] = false;
				buttonVideoFree.SetActive (true);
				buttonVideoGems1.SetActive (true);

				buttonVideoTimer.SetActive (false);
				buttonVideoGems2.SetActive (false);
				Debug.Log ("uiprelevel CheckFortimer false");
			}

			Debug.Log ("UIPrelevelSelect checkBooster availability");
			break;
		}
	}
	/// <summary>
	/// Only requests the ad; the reward arrives through watchVideo_Booster_CallBack. The request
	/// event is skipped while an ad is already being fetched.
	/// </summary>
	public void boosterSelectionOnWatchVideo()
	{
		// The ad is requested before the analytics values are built. The booster is credited later
		// in watchVideo_Booster_CallBack, according to selectedBooster at that time.
		meVideoAdController.instance.ShowAds (AdsType.LevelPreloadAds);

		gameXp = meGameController.getInstance.currentXpIndex + 1;
		int levelNumber = meGameController.playerData.lastlevelplayed;
		screenName = "Pre_Level_Screen";
		pointName = "";
		// Each booster number gets its own point label. A selectedBooster of 0 sends an empty
		// point label.
		switch (selectedBooster) {
		case 1:
			pointName = "Booster_" + selectedBooster.ToString () + "_Hypno_Tip";
			break;
		case 2:
			pointName = "Booster_" + selectedBooster.ToString () + "_Take_Away";
			break;
		case 3:
			pointName = "Booster_" + selectedBooster.ToString () + "_Assist_Priya";
			break;
		default:
			break;
		}
		if (!meVideoAdController.instance.AdFetching) {
			meAnalyticsManager.instance.Set_Video_Ad_Requested_Event (gameXp, screenName,levelNumber, pointName, meGameController.playerData.lastCuisineplayed);
		}
	
	}

	public void onTimerButtonClick()
	{
		Debug.Log (" :) ");
	}
	/// <summary>
	/// index is 0-based (booster number minus 1). TimerFinsihed is cleared after StartTimer.
	/// </summary>
	private void startTimerForBoosterOnVideo(int index)
	{
		// Starts the cooldown, then clears TimerFinsihed, so the timer is treated as running from
		// this moment.
		metimerprelevel [index].StartTimer ();
		metimerprelevel [index].TimerFinsihed = false;
		
		// The buttons are swapped at once rather than waiting for the next availability check.
		buttonVideoFree.SetActive (false);
		buttonVideoGems1.SetActive (false);

		buttonVideoTimer.SetActive (true);
		buttonVideoGems2.SetActive (true);
		Debug.Log ("UIPrelevelSelect timer start");
	}

	/// <summary>
	/// The buttons are restored only if the expiring timer belongs to the booster currently shown.
	/// </summary>
	public void resetBoosterVideoTimer(int selectedboosterindex)
	{
		// selectedboosterindex is compared with the 1-based selectedBooster, so callers must pass
		// 1 to 3.
		if (selectedBooster ==selectedboosterindex) {
			buttonVideoFree.SetActive (true);
			buttonVideoGems1.SetActive (true);

			buttonVideoTimer.SetActive (false);
			buttonVideoGems2.SetActive (false);
			Debug.Log ("UIPrelevelSelect timer reset");
		}
	}
	/// <summary>
	/// Spends one unit of the equipped booster when the level starts. With no booster (0), nothing
	/// is deducted.
	/// </summary>
	public void PlayButton()
	{
		// Both screen-state fields are cleared before the level starts, matching what AfterPopUp
		// set.
		meGameController.getInstance.screenstate = meGameController.ScreenState.none;
		meGameController.getInstance.tempScreenState = meGameController.ScreenState.none;

		PlayAnim.SetTrigger ("Clicked");

		if (selectedBooster != 0) {
			// One unit is taken from the equipped booster's stock at play time. Worked example:
			// booster 2 with a stock of 3 drops to 2.
			meGameController.playerData.boosterscount.Boostercnt [selectedBooster - 1]--;

		}

		// PlayerPrefs.GetInt returns 0 for a missing key. Each of these flags therefore sends its
		// FTUE event once per device, then stores 1.
		int isTapPlaybtn = PlayerPrefs.GetInt ("is_Tap_On_Play_Button");
		if (isTapPlaybtn == 0) {
			meAnalyticsManager.instance.SetFTUE_Tap_On_Play_Button_Event ();
			PlayerPrefs.SetInt ("is_Tap_On_Play_Button", 1);
		}

		//Replay button event has been implemented here
		if (UIRoot.root.result.isReplayClick) {
			Debug.Log (" retry " + UIRoot.root.result.isReplayClick);
			Debug.Log ("get xp " + meGameController.getInstance.currentXpIndex);
			Debug.Log ("current levl " + LevelConfigure.getInstance.currentLevel.levelNumber);
			//analytics code for replay
			int gameXP = meGameController.getInstance.currentXpIndex + 1;
			int levelNo = meGameController.playerData.lastlevelplayed;
			meAnalyticsManager.instance.Set_Level_Retry_Event (gameXP, levelNo, meGameController.getInstance.CurrentCusineStack.cuisineID);
			UIRoot.root.result.isReplayClick = false;
		}
		//Checking For FTUE
		if (LevelConfigure.getInstance.currentLevel.levelNumber == 4) {
			int isEnterLevel4 = PlayerPrefs.GetInt ("is_Enter_Level_4");
			if (isEnterLevel4 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level4_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_4", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 6) {
			int isEnterLevel6 = PlayerPrefs.GetInt ("is_Enter_Level_6");
			if (isEnterLevel6 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level6_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_6", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 8) {
			int isEnterLevel8 = PlayerPrefs.GetInt ("is_Enter_Level_8");
			if (isEnterLevel8 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level8_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_8", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 10) {
			int isEnterLevel10 = PlayerPrefs.GetInt ("is_Enter_Level_10");
			if (isEnterLevel10 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level10_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_10", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 11) {
			int isEnterLevel11 = PlayerPrefs.GetInt ("is_Enter_Level_11");
			if (isEnterLevel11 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level11_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_11", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 13) {
			int isEnterLevel13 = PlayerPrefs.GetInt ("is_Enter_Level_13");
			if (isEnterLevel13 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level13_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_13", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 18) {
			int isEnterLevel18 = PlayerPrefs.GetInt ("is_Enter_Level_18");
			if (isEnterLevel18 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level18_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_18", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 21) {
			int isEnterLevel21 = PlayerPrefs.GetInt ("is_Enter_Level_21");
			if (isEnterLevel21 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level21_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_21", 1);
			}
		} else if (LevelConfigure.getInstance.currentLevel.levelNumber == 23) {
			int isEnterLevel23 = PlayerPrefs.GetInt ("is_Enter_Level_23");
			if (isEnterLevel23 == 0) {
				meAnalyticsManager.instance.SetFTUE_Enter_Level23_Event ();
				PlayerPrefs.SetInt ("is_Enter_Level_23", 1);
			}
		}
	}

	public void CloseButton()
	{
		meGameController.getInstance.screenstate = meGameController.ScreenState.none;
		// Only the close animation is triggered here. The actual navigation happens later in
		// OnClose.
		CloseAnim.SetTrigger ("Clicked");
		// Clearing the replay flag means a later PlayButton does not log a retry for this
		// abandoned attempt.
		UIRoot.root.result.isReplayClick = false;
	}

	/// <summary>
	/// Stores which action OnClose performs once the closing animation has finished: 0 goes back to
	/// level select, 1 starts the level.
	/// </summary>
	public void PreLevelSelectClose(int state)
	{
		ClickState = state;

		if (BoosterParticleRef != null) {
			// The effect may not exist yet if the screen closes before Show created it, hence the
			// null check.
			BoosterParticleRef.SetActive (false);
		}

		// Closing the popup animation leads to OnClose, which acts on the ClickState stored above.
		PreLevelAnim.SetBool("PreLevelSelect", false);
	}

	/// <summary>
	/// Closing the popup without buying or watching drops the pending selection back to 0.
	/// </summary>
	public void BoosterSelectClose()
	{
		if (boosteraddingactiontaken == true) {
			// After a purchase or a video reward, the popup closes but selectedBooster is kept, so
			// Use can still index with it.
			BoosterPopupAnim.SetBool ("GenericPopUp", false);
			boosteraddingactiontaken = false;
		} else {
			selectedBooster = 0;
			BoosterPopupAnim.SetBool ("GenericPopUp", false);
			boosteraddingactiontaken = false;
		}
	}

	/// <summary>
	/// Any ClickState other than 0 or 1 does nothing.
	/// </summary>
	public void OnClose()
	{
		switch(ClickState)
		{
		case 0:
			// Level select is shown before the row is cleared and this popup hidden.
			UIRoot.root.levelSelection.Show();

			// Clears the equipped booster so leaving the screen does not carry it into the next
			// level.
			removeBooseter();
			Hide();
			break;
		case 1:
			// StartGame runs before Hide, so gameplay setup reads selectedBooster and currentLevel
			// while the popup's state is still intact.
			StartGame();
			Hide();
			break;
		}
	}

	/// <summary>
	/// Refreshes the stock icon, video/timer buttons, name and description for booster val (1 to
	/// 3). Any other value does nothing.
	/// </summary>
	void checkEquip(int val)
	{
        // With an FTUE controller present, the refresh runs only when no event is active or the
        // active event is a booster-equip step. Without a controller it always runs. Both paths do
        // the same per-booster work.
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null || (meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.referenceEventObjs.isBoosterEquipEvent))
            {
                switch (val)
                {
                    case 1:
                        // A stock of one or more hides the plus icon and the not-available marker.
                        // A stock of zero shows both.
                        if (meGameController.playerData.boosterscount.Boostercnt[0] > 0)
                        {
                            PlusIcons[0].SetActive(false);
                            notavailable.SetActive(false);
                        }
                        else
                        {
                            notavailable.SetActive(true);
                            PlusIcons[0].SetActive(true);
                        }

                        // Refreshes the cooldown and button state for the booster that is now
                        // displayed.
                        checkBoosterOnVideoAvalability(val);

                        // Name and description arrays are 0-based, so booster 1 reads entry 0.
                        PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                        PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];

                        break;
                    case 2:
                        if (meGameController.playerData.boosterscount.Boostercnt[1] > 0)
                        {
                            PlusIcons[1].SetActive(false);
                            notavailable.SetActive(false);
                        }
                        else
                        {
                            notavailable.SetActive(true);
                            PlusIcons[1].SetActive(true);
                        }

                        checkBoosterOnVideoAvalability(val);

                        PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                        PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];
                        break;
                    case 3:
                        if (meGameController.playerData.boosterscount.Boostercnt[2] > 0 )
                        {
                            PlusIcons[2].SetActive(false);
                            notavailable.SetActive(false);
                        }
                        else
                        {
                            notavailable.SetActive(true);
                            PlusIcons[2].SetActive(true);
                        }

                        checkBoosterOnVideoAvalability(val);

                        PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                        PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];

                        break;
                }
            }
        }
        else
        {
            // Same per-booster refresh as above, used when no FTUE controller exists.
            switch (val)
            {
                case 1:
                    if (meGameController.playerData.boosterscount.Boostercnt[0] > 0)
                    {
                        PlusIcons[0].SetActive(false);
                        notavailable.SetActive(false);
                    }
                    else
                    {
                        notavailable.SetActive(true);
                        PlusIcons[0].SetActive(true);
                    }
                    
                    checkBoosterOnVideoAvalability(val);

                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                    PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];

                    break;
                case 2:
                    if (meGameController.playerData.boosterscount.Boostercnt[1] > 0)
                    {
                        PlusIcons[1].SetActive(false);
                        notavailable.SetActive(false);
                    }
                    else
                    {
                        notavailable.SetActive(true);
                        PlusIcons[1].SetActive(true);
                    }

                    checkBoosterOnVideoAvalability(val);

                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                    PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];
                    break;
                case 3:
                    if (meGameController.playerData.boosterscount.Boostercnt[2] > 0 )
                    {
                        PlusIcons[2].SetActive(false);
                        notavailable.SetActive(false);
                    }
                    else
                    {
                        notavailable.SetActive(true);
                        PlusIcons[2].SetActive(true);
                    }

                    checkBoosterOnVideoAvalability(val);

                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[val - 1];
                    PreLevelSelection_Config.boosterDescription.text = PreLevelSelection_Config.boosterDescriptions[val - 1];

                    break;
            }
        }
	}

	/// <summary>
	/// val 0 unequips the booster; 1 to 3 selects it and sends the first-tap FTUE event once per
	/// booster.
	/// </summary>
	public void onBoosterSelect(int val)
	{
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null || (meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.referenceEventObjs.isBoosterEquipEvent))
            {
                // The count of the previous booster is shown again before the selection moves.
                if (selectedBooster > 0 && meGameController.playerData.boosterscount.Boostercnt[selectedBooster - 1] > 0)
                {
                    CountRoot[selectedBooster - 1].SetActive(true);
                }


                switch (val)
                {
                    case 0:
                        
                        // Only 0 changes EquippedBooster here. Values 1 to 3 only record
                        // selectedBooster, and the equip itself happens in Use or StartGame.
                        meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;

                        break;
                    default:
                      
                        break;
                }


                // selectedBooster is overwritten even when val is outside 0 to 3.
                selectedBooster = val;

                if (val == 1)
                {
                    // PlayerPrefs returns 0 for a missing key, so the first tap on each booster is
                    // reported once per device.
                    int isTap_on_Booster1_icon = PlayerPrefs.GetInt("is_Tap_On_Booster1_Icon");
                    if (isTap_on_Booster1_icon == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Booster1_Icon_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Booster1_Icon", 1);
                    }
                }
                else if (val == 2)
                {
                    int isTap_on_Booster2_icon = PlayerPrefs.GetInt("is_Tap_On_Booster2_Icon");
                    if (isTap_on_Booster2_icon == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Booster2_Icon_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Booster2_Icon", 1);
                    }
                }
                else if (val == 3)
                {
                    int isTap_on_Booster3_icon = PlayerPrefs.GetInt("is_Tap_On_Booster3_Icon");
                    if (isTap_on_Booster3_icon == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Booster3_Icon_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Booster3_Icon", 1);
                    }
                }
            }
        }
        else
        {
            // Same selection logic as the FTUE-gated branch, used when no FTUE controller exists.
            if (selectedBooster > 0 && meGameController.playerData.boosterscount.Boostercnt[selectedBooster - 1] > 0)
            {
                CountRoot[selectedBooster - 1].SetActive(true);
            }


            switch (val)
            {
                case 0:

                    meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;

                    break;
                default:

                    break;
            }


            selectedBooster = val;

            if(val == 1)
            {
                int isTap_on_Booster1_icon = PlayerPrefs.GetInt("is_Tap_On_Booster1_Icon");
                if (isTap_on_Booster1_icon == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Tap_On_Booster1_Icon_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Booster1_Icon", 1);
                }
            }
            else if(val == 2)
            {
                int isTap_on_Booster2_icon = PlayerPrefs.GetInt("is_Tap_On_Booster2_Icon");
                if (isTap_on_Booster2_icon == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Tap_On_Booster2_Icon_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Booster2_Icon", 1);
                }
            }
            else if(val == 3)
            {
                int isTap_on_Booster3_icon = PlayerPrefs.GetInt("is_Tap_On_Booster3_Icon");
                if (isTap_on_Booster3_icon == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Tap_On_Booster3_Icon_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Booster3_Icon", 1);
                }
            }
        }
    }

    void ResetHappyCustomers()
    {
        // Only deactivates ViolinGuy.
        ViolinGuy.SetActive(false);
    }

    /// <summary>
    /// currentLevel is 1-based; the game controller takes a 0-based index, so level 1 becomes 0.
    /// </summary>
    public void StartGame()
    {
		// The customer controller gets the 1-based level, while the game controller gets the
		// 0-based index.
		meCustomerController.instance.currentLevelNumber = currentLevel;

		meGameController.getInstance.SetNewLevelState (currentLevel - 1);

		// Only 0, 2 and 3 set EquippedBooster here. For booster 1 the value already equipped is
		// kept.
		if(selectedBooster == 0)
        {
			meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;
        }
        else if (selectedBooster == 2)
        {
            meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.DeliveryGuy;
        }
        else if (selectedBooster == 3)
        {
            meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.AssistPriya;
        }
        // BoosterParticleRef is created in Show, so StartGame assumes Show has run.
        BoosterParticleRef.SetActive (false);


        // Shows the in-game power button that matches the chosen booster, or hides all of them for
        // 0.
        TogglePowerButtons(selectedBooster);

        UIRoot.root.levelSelection.Hide();


        // The game state is set to Playing and the screen state to goalBoard before the HUD is
        // shown.
        meGameController.getInstance.gameState = meGameController.GameState.Playing;
        meGameController.getInstance.screenstate = meGameController.ScreenState.goalBoard;

        CommonHUD.SetActive(false);

        // The loaded cuisine's automatic machines are set up before the geometry and HUD appear.
        meCuisineController.instance.LoadedCuisineSetup.AutoMachine_Init();

        UIRoot.root.levelSelection.BackgroundImage.gameObject.SetActive(false);
        Geometry.SetActive(true);
        UIRoot.root.hud.Show();
        // The world map may be absent, so it is hidden only when UIRoot holds one.
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Hide();
        }
    }

	public void setGeometry()
	{
		// StartGame activates Geometry, so this must run first for the loaded cuisine's wireframe
		// to be the one shown.
		Geometry       = meCuisineController.instance.LoadedCuisineSetup.wireFrame;
	}
    public void CloseDropDown()
    {
    }

    /// <summary>
    /// state is the booster number: 0 hides every power button, 1 to 3 shows the matching one.
    /// Other values leave the buttons unchanged.
    /// </summary>
    public void TogglePowerButtons(int state)
    {
        // ExtraTips_Button is turned off in every case handled here.
        switch (state)
        {
            case 0:
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;
            case 1:
                UIRoot.root.HappyCustomers_Button.SetActive(true);
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;
            case 2:
                UIRoot.root.AssistPriya_Button.SetActive(false);
                UIRoot.root.DeliveryGuy_Button.SetActive(true);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;
            case 3:
				// Assist charges are reset to 3 each time booster 3 is toggled on.
				meBoostersController.instance.AssistPriyaCount=3; 
				UIRoot.root.AssistPriya_Button.SetActive(true);
                UIRoot.root.DeliveryGuy_Button.SetActive(false);
                UIRoot.root.HappyCustomers_Button.SetActive(false);
                UIRoot.root.ExtraTips_Button.SetActive(false);
                break;

        }
    }

	/// <summary>
	/// Toggles a booster icon, using its sprite as the on/off state. selectedBooster must already
	/// be 1 to 3 when this runs.
	/// </summary>
	public void setHighlighter(Image pressed)
    {
        if (meFTUEController.getInstance != null)
        {
            // During an FTUE event, input is only handled if that event is a booster-equip step.
            if (meFTUEController.getInstance.currentEvent == null || (meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.referenceEventObjs.isBoosterEquipEvent))
            {



                if (oldPressed_Booster != null && oldPressed_Booster != pressed)
                {
                    oldPressed_Booster.sprite = deHighlightSprite;
                }

                // In this branch all three deselect animations restart on every accepted tap. In
                // the branch without an FTUE controller they restart only when a different icon
                // was pressed before.
                for (int i = 0; i < 3; i++)
                {
                    AnimCurves[i].StartCoroutine("BoosterDeselectAnim");
                    AnimBoosterSelected[i].SetBool("BoosterAnimation", false);
                }

                BoosterParticleRef.SetActive(false);

                // Selecting a booster with no stock opens the buy/watch popup instead of equipping
                // it.
                if (pressed.sprite != highlightSprite)
                {
                    // Worked example: tapping booster 2 with a stock of 0 puts
                    // SelectedBoosterSprite[1] on the popup icon and opens the popup, and nothing
                    // is equipped.
                    if (meGameController.playerData.boosterscount.Boostercnt[selectedBooster - 1] < 1)
                    {
                        PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[selectedBooster - 1];
                        selectedBooster_Panel.SetActive(true);
                        BoosterPopupAnim.SetBool("GenericPopUp", true);
                    }
                    else
                    {
                        // Here the highlight sprite is set, the effect moves onto the icon, and
                        // the count badge is hidden.
                        pressed.sprite = highlightSprite;
                        Inuse = true;

                        BoosterParticleRef.transform.position = BoosterIcons[selectedBooster - 1].transform.position;
                        BoosterParticleRef.SetActive(true);
                        CountRoot[selectedBooster - 1].SetActive(false);
                        AnimBoosterSelected[selectedBooster - 1].SetBool("BoosterAnimation", true);
                        AnimCurves[selectedBooster - 1].StartCoroutine("BoosterSelectAnim");
                    }

                    // Recorded even when the popup opened instead, so a later tap on another icon
                    // de-highlights this one.
                    oldPressed_Booster = pressed;
                    // The info panel follows the tapped booster whether it was equipped or sent to
                    // the popup.
                    checkEquip(selectedBooster);

                    if (meGameController.playerData.audioSettings.Sfx)
                    {
                        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.BoosterEquipping);
                    }
                }
                else
                {
                    pressed.sprite = deHighlightSprite;
                    if (meGameController.playerData.boosterscount.Boostercnt[selectedBooster - 1] > 0)
                    {
                        CountRoot[selectedBooster - 1].SetActive(true);
                    }

                    // Deselecting returns selectedBooster to 0. The stock count is shown again
                    // only when stock remains.
                    selectedBooster = 0;
                    Inuse = false;


                    if (meGameController.playerData.audioSettings.Sfx)
                    {
                        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.BoosterUnEquipping);
                    }
                }

            }
        }
        else
        {
            // Path used when no FTUE controller exists. Selection logic matches the branch above.
            if (oldPressed_Booster != null && oldPressed_Booster != pressed)
            {
                oldPressed_Booster.sprite = deHighlightSprite;
                for (int i = 0; i < 3; i++)
                {
                    AnimCurves[i].StartCoroutine("BoosterDeselectAnim");
                    AnimBoosterSelected[i].SetBool("BoosterAnimation", false);
                }

                BoosterParticleRef.SetActive(false);
            }


            if (pressed.sprite != highlightSprite)
            {
                if (meGameController.playerData.boosterscount.Boostercnt[selectedBooster - 1] < 1)
                {
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[selectedBooster - 1];
                    selectedBooster_Panel.SetActive(true);
                    BoosterPopupAnim.SetBool("GenericPopUp", true);
                }
                else
                {
                    pressed.sprite = highlightSprite;
                    Inuse = true;
                
                    BoosterParticleRef.transform.position = BoosterIcons[selectedBooster - 1].transform.position;
                    BoosterParticleRef.SetActive(true);
                    CountRoot[selectedBooster - 1].SetActive(false);
                    AnimBoosterSelected[selectedBooster - 1].SetBool("BoosterAnimation", true);
                }

                oldPressed_Booster = pressed;
                checkEquip(selectedBooster);

                if (meGameController.playerData.audioSettings.Sfx)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.BoosterEquipping);
                }
            }
            else
            {
                pressed.sprite = deHighlightSprite;
                if (meGameController.playerData.boosterscount.Boostercnt[selectedBooster-1] > 0)
                {
                    CountRoot[selectedBooster-1].SetActive(true);
                }

                selectedBooster = 0;
                Inuse = false;


                if (meGameController.playerData.audioSettings.Sfx)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.BoosterUnEquipping);
                }
            }
        }
    }

    /// <summary>
    /// Picks the booster shown in the info panel from BoostersCount, the number of boosters
    /// unlocked for this level. The newest booster comes first while its FTUE key is still 0.
    /// Otherwise the first booster in stock is chosen, in order 1, 2, 3, falling back to 1.
    /// </summary>
    public void SelectedLevel()
    {
        switch (BoostersCount)
        {
            case 3:
                //Check FTUE booster Event
                if(meFTUEController.getInstance!=null && PlayerPrefs.GetInt("Booster_"+(BoostersCount - 1).ToString()+"PreLevel")==0 )
                {
                    checkEquip(3);
                    checkBoosterOnVideoAvalability(3);
                    selectedBooster = 3;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[2];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[2];
                    oldPressed_Booster= BoosterUnlocked[2];
                }
                else if (meGameController.playerData.boosterscount.Boostercnt[0] > 0)
                {
                    checkEquip(1);
                    checkBoosterOnVideoAvalability(1);
                    selectedBooster = 1;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[0];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[0];
					oldPressed_Booster= BoosterUnlocked[0];
                }
                else if (meGameController.playerData.boosterscount.Boostercnt[1] > 0)
                {
                    checkEquip(2);
                    checkBoosterOnVideoAvalability(2);
                    selectedBooster = 2;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[1];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[1];
					oldPressed_Booster= BoosterUnlocked[1];
                }
                else if (meGameController.playerData.boosterscount.Boostercnt[2] > 0 )
                {
                    checkEquip(3);
                    checkBoosterOnVideoAvalability(3);
                    selectedBooster = 3;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[2];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[2];
					oldPressed_Booster= BoosterUnlocked[2];
                }
                else
                {
                    checkEquip(1);
                    checkBoosterOnVideoAvalability(1);
                    selectedBooster = 1;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[0];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[0];
					oldPressed_Booster= BoosterUnlocked[0];
                }
                break;
            case 2:
                //Check FTUE booster Event
                if (meFTUEController.getInstance != null && PlayerPrefs.GetInt("Booster_" + (BoostersCount - 1).ToString() + "PreLevel") == 0)
                {
                    checkEquip(2);
                    checkBoosterOnVideoAvalability(2);
                    selectedBooster = 2;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[1];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[1];
					oldPressed_Booster= BoosterUnlocked[1];
                }
                else if (meGameController.playerData.boosterscount.Boostercnt[0] > 0)
                {
                    checkEquip(1);
                    checkBoosterOnVideoAvalability(1);
                    selectedBooster = 1;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[0];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[0];
					oldPressed_Booster= BoosterUnlocked[0];
                }
                else if (meGameController.playerData.boosterscount.Boostercnt[1] > 0)
                {
                    checkEquip(2);
                    checkBoosterOnVideoAvalability(2);
                    selectedBooster = 2;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[1];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[1];
					oldPressed_Booster= BoosterUnlocked[1];
                }
                else
                {
                    checkEquip(1);
                    checkBoosterOnVideoAvalability(1);
                    selectedBooster = 1;
                    PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[0];
                    PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[0];
					oldPressed_Booster= BoosterUnlocked[0];
                }
                break;
            case 1:

                // A single unlocked booster is always booster 1. A BoostersCount of 0 matches no
                // case and leaves the panel as it was.
                checkEquip(1);
                checkBoosterOnVideoAvalability(1);
                selectedBooster = 1;
                PreLevelSelection_Config.boosterName.text = PreLevelSelection_Config.boosterNames[0];
                PreLevelSelection_Config.boosterIcon.sprite = SelectedBoosterSprite[0];
				oldPressed_Booster= BoosterUnlocked[0];

                break;
        }

    }



    /// <summary>
    /// Rebuilds the booster row for currentLevel: it recounts the unlocked boosters, refreshes the
    /// counts and lock labels, then picks the default booster.
    /// </summary>
    public void setSelected_LevelData()
    {
        // The previous highlight is removed, because the row is rebuilt from scratch below.
        if (oldPressed_Booster != null)
        {
            oldPressed_Booster.sprite = deHighlightSprite;
        }
        // Reset before the three unlock checks below increment it, so repeated calls do not
        // accumulate.
        BoostersCount = 0;
        for (int i = 0; i < 3; i++)
        {
            AnimCurves[i].StartCoroutine("BoosterDeselectAnim");
        }
        // In Show this runs with selectedBooster 0, so every power button is hidden.
        TogglePowerButtons(selectedBooster);

        PreLevelSelection_Config.LevelNo_Text.text = "level " + currentLevel;
        // Passes the 0-based level index. The getPreLevelState calls below test unlock levels
        // against this state.
        meGameController.getInstance.SetPreLevelState(currentLevel - 1);
        use.SetActive(true);
        remove.SetActive(false);

        selectedBooster_Panel.SetActive(false);

        // Child 1 of each gem button holds its cost label. These labels show boosterGemCost as it
        // is.
        buttonVideoGems1.transform.GetChild (1).GetComponent<Text> ().text = meFireRemote.meFireremote.boosterGemCost.ToString ();
        buttonVideoGems2.transform.GetChild (1).GetComponent<Text> ().text = meFireRemote.meFireremote.boosterGemCost.ToString ();

        // Boostercnt and PlusIcons must have at least CountText.Length entries.
        for (int i = 0; i < CountText.Length; i++)
        {
            CountText[i].text = meGameController.playerData.boosterscount.Boostercnt[i].ToString();
        }
        for (int i = 0; i < CountText.Length; i++)
        {
            if (meGameController.playerData.boosterscount.Boostercnt[i] > 0 )
            {
                PlusIcons[i].SetActive(false);
            }
            else
            {
                PlusIcons[i].SetActive(true);
            }
        }
		// Unlock levels only apply to cuisine 1. Other cuisines show a prompt to play it instead.
		if (meCuisineController.instance.selectedCuisineController.cuisineId == 1) {
			TxtBoosterUnlockLevel [0].text = "Unlocks at\nLevel " + meBoostersController.instance.boosterUnlockLevel [0];
			TxtBoosterUnlockLevel [1].text = "Unlocks at\nLevel " + meBoostersController.instance.boosterUnlockLevel [1];
			TxtBoosterUnlockLevel [2].text = "Unlocks at\nLevel " + meBoostersController.instance.boosterUnlockLevel [2];
		} else {
			TxtBoosterUnlockLevel [0].text = "Play\nAmerican Fame";
			TxtBoosterUnlockLevel [1].text = "Play\nAmerican Fame";
			TxtBoosterUnlockLevel [2].text = "Play\nAmerican Fame";
		}
        
        // Outside cuisine 1, a booster stays locked until its FTUE key is set. In cuisine 1 it
        // stays locked while the total unlocked levels are below its unlock level.
        if( meCuisineController.instance.selectedCuisineController.cuisineId != 1 && PlayerPrefs.GetInt("Booster_0PreLevel") ==0) 
        {

            BoosterLocekdIcons [0].SetActive (true);
            BoosterIcons [0].SetActive (false);
        }
        else if (meCuisineController.instance.selectedCuisineController.cuisineId == 1 && meGameController.getInstance.getTotalUnlockedLevels () < meBoostersController.instance.boosterUnlockLevel [0] ) {
			BoosterLocekdIcons [0].SetActive (true);
			BoosterIcons [0].SetActive (false);
		}  else if (meGameController.getInstance.getPreLevelState(meBoostersController.instance.boosterUnlockLevel [0])) {
            // Each unlocked booster adds one, so three unlocked boosters give BoostersCount 3 for
            // SelectedLevel.
            BoostersCount++;
            Booster_Buttons [0].enabled = true;
            TxtBoosterUnlockLevel[0].text = string.Empty;
            // First unlock: the reveal children are shown and the flag is saved in player data, so
            // the reveal plays only once.
            if (!meGameController.playerData.boostersunlocked.Booster [0]) {
                BoosterLocekdIcons [0].transform.GetChild (1).gameObject.SetActive (false);
                BoosterLocekdIcons [0].transform.GetChild (0).gameObject.SetActive (true);
                BoosterIcons [0].transform.GetChild (1).gameObject.SetActive (true);
                BoosterIcons [0].SetActive (true);
                meGameController.playerData.boostersunlocked.Booster [0] = true;
            } else {
                BoosterLocekdIcons [0].SetActive (false);
                BoosterIcons [0].SetActive (true);
            }

            //FTUE Tutorial For First Booster
            boosterIndex = 0;
            // While this booster's tutorial has not run, the other two buttons are disabled so the
            // tutorial tap cannot be bypassed.
            if (meFTUEController.getInstance != null && PlayerPrefs.GetInt("Booster_" + boosterIndex.ToString() + "PreLevel") == 0)
            {
                // Starts the tutorial for booster 0. Disabling the other two buttons forces the
                // tutorial tap onto this icon.
                meFTUEController.getInstance.PlayBoosterFTUE(0);
                Booster_Buttons[1].enabled = false;
                Booster_Buttons[2].enabled = false;
            }
            // Shows the count badge, which is hidden again when the booster is equipped.
            CountRoot[0].SetActive(true);
        }

		// Same lock rules for booster 2, using its own tutorial key and unlock level.
		if (meCuisineController.instance.selectedCuisineController.cuisineId != 1 && PlayerPrefs.GetInt("Booster_1PreLevel") ==0) 
		{
			
			BoosterLocekdIcons [1].SetActive (true);
			BoosterIcons [1].SetActive (false);
		}
		else if (meCuisineController.instance.selectedCuisineController.cuisineId == 1 && meGameController.getInstance.getTotalUnlockedLevels () < meBoostersController.instance.boosterUnlockLevel [1] ) {
			BoosterLocekdIcons [1].SetActive (true);
			BoosterIcons [1].SetActive (false);
		}  else if (meGameController.getInstance.getPreLevelState(meBoostersController.instance.boosterUnlockLevel [1])) {
        BoostersCount++;
        BoosterIcons[1].SetActive(true);
        // Re-enables button 1 even if booster 0's tutorial disabled it above. Worked example: with
        // both keys 0, this block leaves only button 1 enabled, since it also disables buttons 0
        // and 2.
        Booster_Buttons[1].enabled = true;
        TxtBoosterUnlockLevel[1].text = string.Empty;
        SelectText.gameObject.SetActive(true);
        if (!meGameController.playerData.boostersunlocked.Booster[1]) {
            BoosterLocekdIcons[1].transform.GetChild(1).gameObject.SetActive(false);
            BoosterLocekdIcons[1].transform.GetChild(0).gameObject.SetActive(true);
            BoosterIcons[1].transform.GetChild(1).gameObject.SetActive(true);
			BoosterIcons[1].SetActive(true);
            meGameController.playerData.boostersunlocked.Booster[1] = true;

        } else {
            BoosterLocekdIcons[1].SetActive(false);
            BoosterIcons[1].SetActive(true);
        }

            //FTUE Tutorial For Second Booster
            boosterIndex = 1;
            // Starts booster 1's tutorial and disables buttons 0 and 2.
            if (meFTUEController.getInstance != null && PlayerPrefs.GetInt("Booster_" + boosterIndex.ToString() + "PreLevel") == 0)
            {
                meFTUEController.getInstance.PlayBoosterFTUE(1);
                Booster_Buttons[0].enabled = false;
                Booster_Buttons[2].enabled = false;
            }
            CountRoot[1].SetActive(true);
        }

		// Same lock rules for booster 3, using its own key and unlock level.
		if (meCuisineController.instance.selectedCuisineController.cuisineId != 1 && PlayerPrefs.GetInt("Booster_2PreLevel") ==0) 
		{

			BoosterLocekdIcons [2].SetActive (true);
			BoosterIcons [2].SetActive (false);
		}  
		else if (meCuisineController.instance.selectedCuisineController.cuisineId == 1 && meGameController.getInstance.getTotalUnlockedLevels () < meBoostersController.instance.boosterUnlockLevel [2] ) {
			BoosterLocekdIcons [2].SetActive (true);
			BoosterIcons [2].SetActive (false);
		} else if (meGameController.getInstance.getPreLevelState(meBoostersController.instance.boosterUnlockLevel [2])) {
        BoostersCount++;
        BoosterIcons[2].SetActive(true);
        Booster_Buttons[2].enabled = true;
            TxtBoosterUnlockLevel[2].text = string.Empty;
            SelectText.gameObject.SetActive(true);
            if (!meGameController.playerData.boostersunlocked.Booster[2]) {
                BoosterLocekdIcons[2].transform.GetChild(1).gameObject.SetActive(false);
                BoosterLocekdIcons[2].transform.GetChild(0).gameObject.SetActive(true);
                BoosterIcons[2].transform.GetChild(1).gameObject.SetActive(true);
            BoosterIcons[2].SetActive(true);
                meGameController.playerData.boostersunlocked.Booster[2] = true;
            } else {
                BoosterLocekdIcons[2].SetActive(false);
                BoosterIcons[2].SetActive(true);
            }

            //FTUE Tutorial For third Booster
            boosterIndex = 2;
            // Runs last, so a pending tutorial for booster 3 leaves only button 2 enabled.
            if (meFTUEController.getInstance != null && PlayerPrefs.GetInt("Booster_" + boosterIndex.ToString() + "PreLevel") == 0)
            {
                meFTUEController.getInstance.PlayBoosterFTUE(2);
                Booster_Buttons[0].enabled = false;
                Booster_Buttons[1].enabled = false;
            }
            CountRoot[2].SetActive(true);
        }

        boosters_Panel.SetActive(true);

        // Runs after the three unlock checks, because it switches on the BoostersCount they
        // produced.
        SelectedLevel();

        // Nothing is equipped after a rebuild, even though SelectedLevel chose a booster for the
        // panel.
        Inuse = false;
    }

    public void disableSelectedBooster()
    {
        // Closes the popup and shows the row without touching selectedBooster, unlike
        // BoosterSelectClose.
        boosters_Panel.SetActive(true);
        selectedBooster_Panel.SetActive(false);
		BoosterPopupAnim.SetBool ("GenericPopUp", false);
    }

    /// <summary>
    /// Equips the selected booster after it was bought or earned. selectedBooster must be 1 to 3,
    /// because it indexes the arrays at selectedBooster-1.
    /// </summary>
    public void Use()
    {
		// Must be set before BoosterSelectClose. Otherwise that call resets selectedBooster to 0,
		// and the indexing below would go out of range.
		boosteraddingactiontaken = true;
        BoosterSelectClose();
		
		// The effect is moved onto the booster's icon before it is shown, so it does not appear at
		// its old spot.
		BoosterParticleRef.transform.position = BoosterIcons[selectedBooster -1].transform.position ;

		BoosterParticleRef.SetActive (true);
		// Setting the highlight sprite makes the next setHighlighter tap on this icon an unequip.
		BoosterUnlocked[selectedBooster - 1].sprite = highlightSprite;
		oldPressed_Booster = BoosterUnlocked[selectedBooster - 1];
		// The count badge stays hidden while the booster is equipped.
		CountRoot[selectedBooster-1].SetActive(false);
        switch (selectedBooster)
        {
            case 1:
                
				SelectedBoosteriMAGE.sprite = SelectedBoosterSprite[0];
				// The selected-booster image and count reflect the stock, which the callers have
				// already raised.
				SelectedBoosterSpriteCount.text = meGameController.playerData.boosterscount.Boostercnt[0].ToString();
				AnimBoosterSelected[0].SetBool("BoosterAnimation", true);
				AnimCurves [0].StartCoroutine("BoosterSelectAnim");
				AnimCurves [1].StartCoroutine("BoosterDeselectAnim");
				AnimCurves [2].StartCoroutine("BoosterDeselectAnim");
                break;
            case 2:
              
				SelectedBoosteriMAGE.sprite = SelectedBoosterSprite[1];
				SelectedBoosterSpriteCount.text = meGameController.playerData.boosterscount.Boostercnt[1].ToString();
				// Only boosters 2 and 3 set EquippedBooster here. Booster 1 leaves it as it was.
				meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.DeliveryGuy;
                AnimBoosterSelected[1].SetBool("BoosterAnimation", true);
                AnimCurves [0].StartCoroutine ("BoosterDeselectAnim");
				AnimCurves [1].StartCoroutine ("BoosterSelectAnim");
				AnimCurves [2].StartCoroutine ("BoosterDeselectAnim");
                break;
            case 3:
               
				// Booster 3 also equips itself and calls the booster controller's reset method for
				// its charges before its animations start.
				SelectedBoosteriMAGE.sprite = SelectedBoosterSprite[2];
				SelectedBoosterSpriteCount.text = meGameController.playerData.boosterscount.Boostercnt[2].ToString();
                meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.AssistPriya;
				meBoostersController.instance.ResetAssist_Priya();
                AnimBoosterSelected[2].SetBool("BoosterAnimation", true);
                AnimCurves [0].StartCoroutine ("BoosterDeselectAnim");
				AnimCurves [1].StartCoroutine ("BoosterDeselectAnim");
				AnimCurves [2].StartCoroutine ("BoosterSelectAnim");
                break;

        }
		// Marks the booster as equipped, which removeBooseter reads when the selection is removed.
		Inuse = true;
    }

    /// <summary>
    /// Unequips and rebuilds the row. When an FTUE controller exists, this only happens with no
    /// current event, so a tutorial step is not undone.
    /// </summary>
    public void removeBooseter()
    {
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null)
            {
                if (Inuse == true)
                {
                    switch (selectedBooster)
                    {
                        case 1:
                            AnimBoosterSelected[0].SetBool("BoosterAnimation", false);
                            break;
                        case 2:
                            AnimBoosterSelected[1].SetBool("BoosterAnimation", false);
                            break;
                        case 3:
                            // Booster 3 also restarts its curve animation and returns its icon to
                            // the unselected sprite.
                            AnimCurves [2].StartCoroutine ("BoosterSelectAnim");
							BoosterUnlocked [2].sprite = deHighlightSprite;
                            AnimBoosterSelected[2].SetBool("BoosterAnimation", false);
                            break;

                    }
                }
                Inuse = false;
                // First clears the selection, then forces NONE, then rebuilds the row, which also
                // hides all power buttons.
                onBoosterSelect(0);
                meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;
                setSelected_LevelData();
                // setSelected_LevelData picks a default booster; as in Show, nothing stays selected.
                selectedBooster = 0;

            }
        } else {
			// Path used when no FTUE controller exists. It always unequips and rebuilds.
			if (Inuse == true) {
				switch (selectedBooster) {
				case 1:
					AnimBoosterSelected [0].SetBool ("BoosterAnimation", false);
					break;
				case 2:
					AnimBoosterSelected [1].SetBool ("BoosterAnimation", false);
					break;
				case 3:
					AnimBoosterSelected [2].SetBool ("BoosterAnimation", false);
					break;

				}
			}
			Inuse = false;
			onBoosterSelect (0);
			meBoostersController.instance.Booster.EquippedBooster = BoosterData.BoosterSelected.NONE;
			setSelected_LevelData ();
			selectedBooster = 0;


		}
    }
	public void WatchVideo()
	{
		Debug.Log ("watch video");
	}
	private void adcallBack()
	{

		// Reports the failed video with the same screen name that the request event used.
		Debug.Log ("UIPreLevelSelection video ad failed");

		gameXp = meGameController.getInstance.currentXpIndex + 1;
		int levelNumber = meGameController.playerData.lastlevelplayed;
		screenName = "Pre_Level_Screen";

		pointName = "Booster_" + selectedBooster.ToString () + "_Assist_Priya";
		meAnalyticsManager.instance.Set_Video_Ad_Failed_Event (gameXp, screenName,levelNumber,meGameController.playerData.lastCuisineplayed, pointName);


	}

	/// <summary>
	/// The preLevelSelect reference on UIRoot is cleared after the first failure. Later failures
	/// skip the failure event while it stays null.
	/// </summary>
	public void videoFailedCallBack()
	{
		Debug.Log ("UIResultScreen Rewarded Video Ad Watched Failed to Load");
		if (UIRoot.root.preLevelSelect != null) {
			adcallBack ();
		}

		UIRoot.root.preLevelSelect = null;
	}

	/// <summary>
	/// Reward after a completed video. It adds one unit of the selected booster, equips it, starts
	/// that booster's cooldown and logs analytics.
	/// </summary>
	public void watchVideo_Booster_CallBack()
	{
		// Only booster numbers 1 to 3 are rewarded. A selectedBooster of 0 does nothing.
		switch (selectedBooster)
		{
		case 3:
			// The reward is one unit. Worked example: a stock of 0 becomes 1 and the label reads
			// "1".
			meGameController.playerData.boosterscount.Boostercnt[2] ++;
			CountText[2].text = meGameController.playerData.boosterscount.Boostercnt[2].ToString();
			checkEquip(selectedBooster);
			// The cooldown for timer index 2 starts before Use, so the button pair already shows
			// the timer.
			startTimerForBoosterOnVideo(2);
			// Use equips the booster. updateBoosterInfo then saves and refreshes the labels.
			Use ();
			updateBoosterInfo ();

			gameXp = meGameController.getInstance.currentXpIndex + 1;
			screenName = "Pre_Level_Screen";
			pointName = "Booster_" + selectedBooster.ToString () + "_Assist_Priya";
			sourceCoin = 0;
			sourceGems = 0;
			// Switch sections share one scope, so cases 2 and 1 assign levelNumber again instead
			// of declaring it.
			int levelNumber = meGameController.playerData.lastlevelplayed;

			// The video-success total is raised once per reward. It is saved when
			// updateBoosterInfo runs on a later reward or purchase.
			meGameController.playerData.sumVideoAdSuccess++;
			Debug.Log (" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
			// Milestone events fire only when the running total equals exactly 3, 5, 10, 25 or 50,
			// so each one is sent once per save.
			if (meGameController.playerData.sumVideoAdSuccess == 3) {
				meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 5) {
				meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 10) {
				meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 25) {
				meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 50) {
				meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			}
			// A video reward is logged with zero coins and gems as its source.
			meAnalyticsManager.instance.Set_Video_Ad_Watched_Event (gameXp, screenName, pointName, sourceCoin, sourceGems,levelNumber, meGameController.playerData.lastCuisineplayed);
			// Logged as a booster purchase with a cost of 0.
			meAnalyticsManager.instance.Set_Booster_Buy_Event (gameXp, screenName, "Assist_Priya", 0, "Yes");
			break;
		case 2:
			meGameController.playerData.boosterscount.Boostercnt[1] ++;
			CountText[1].text = meGameController.playerData.boosterscount.Boostercnt[1].ToString();
			checkEquip(selectedBooster);
			startTimerForBoosterOnVideo(1);
			Use ();
			updateBoosterInfo ();

			gameXp = meGameController.getInstance.currentXpIndex + 1;
			screenName = "Pre_Level_Screen";
			pointName = "Booster_" + selectedBooster.ToString () + "_Take_Away";
			sourceCoin = 0;
			sourceGems = 0;
			levelNumber = meGameController.playerData.lastlevelplayed;

			meGameController.playerData.sumVideoAdSuccess++;
			Debug.Log (" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
			if (meGameController.playerData.sumVideoAdSuccess == 3) {
				meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 5) {
				meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 10) {
				meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event (gameXp, screenName, pointName, levelNumber,meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 25) {
				meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event (gameXp, screenName, pointName, levelNumber,meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 50) {
				meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event (gameXp, screenName, pointName, levelNumber,meGameController.playerData.lastCuisineplayed);
			}
			meAnalyticsManager.instance.Set_Video_Ad_Watched_Event (gameXp, screenName, pointName, sourceCoin, sourceGems,levelNumber, meGameController.playerData.lastCuisineplayed);
			meAnalyticsManager.instance.Set_Booster_Buy_Event (gameXp, screenName, "Take_Away", 0, "Yes");
			break;
		case 1:
			meGameController.playerData.boosterscount.Boostercnt[0] ++;
			CountText[0].text = meGameController.playerData.boosterscount.Boostercnt[0].ToString();
			checkEquip(selectedBooster);
			// As for boosters 2 and 3, the cooldown starts before Use and updateBoosterInfo.
			startTimerForBoosterOnVideo(0);
			Use ();
			updateBoosterInfo ();
			gameXp = meGameController.getInstance.currentXpIndex + 1;
			screenName = "Pre_Level_Screen";
			pointName = "Booster_" + selectedBooster.ToString () + "_Hypno_Tip";
			sourceCoin = 0;
			sourceGems = 0;
			levelNumber = meGameController.playerData.lastlevelplayed;
			meGameController.playerData.sumVideoAdSuccess++;
			Debug.Log (" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
			if (meGameController.playerData.sumVideoAdSuccess == 3) {
				meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event (gameXp, screenName, pointName,levelNumber,meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 5) {
				meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 10) {
				meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event (gameXp, screenName, pointName, levelNumber,meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 25) {
				meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event (gameXp, screenName, pointName, levelNumber,meGameController.playerData.lastCuisineplayed);
			} else if (meGameController.playerData.sumVideoAdSuccess == 50) {
				meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event (gameXp, screenName, pointName,levelNumber, meGameController.playerData.lastCuisineplayed);
			}
			meAnalyticsManager.instance.Set_Video_Ad_Watched_Event (gameXp, screenName, pointName, sourceCoin, sourceGems,levelNumber, meGameController.playerData.lastCuisineplayed);
			meAnalyticsManager.instance.Set_Booster_Buy_Event (gameXp, screenName, "Hypno_Tip", 0, "Yes");
			break;

		}

	}

    /// <summary>
    /// Buys one unit of the selected booster with gems. The remote cost is used when positive,
    /// otherwise 2. selectedBooster must be 1 to 3. With too few gems, only the no-gems popup opens
    /// and nothing is charged.
    /// </summary>
    public void useJems()
    {
		// Worked example: a cost of 5 with 12 gems leaves 7 gems, adds 5 to _gemsSpent and adds
		// one booster. With 4 gems, only the no-gems popup opens.
		if (meFireRemote.meFireremote.boosterGemCost > 0 ) 
		{
			if (meGameController.playerData.playerCurrencyStack._gems >= meFireRemote.meFireremote.boosterGemCost) {
				meGameController.playerData.playerCurrencyStack._gems -= meFireRemote.meFireremote.boosterGemCost;
				meGameController.playerData.playerCurrencyStack._gemsSpent += meFireRemote.meFireremote.boosterGemCost;
				// The stock is raised before Use, so Use shows the new count.
				meGameController.playerData.boosterscount.Boostercnt [selectedBooster - 1] += 1;
				Use ();
				updateBoosterInfo ();
				if (meGameController.playerData.audioSettings.Sfx) {
					meAudioController.instance.aData.mainSource.PlayOneShot (meAudioController.instance.aData.BoosterPurchased);
				}
			} else {
				UIRoot.root.OpenNoGems_PopUp ();
			}
		} 
		else if (meGameController.playerData.playerCurrencyStack._gems >= 2) 
		{
			meGameController.playerData.playerCurrencyStack._gems -= 2;
			meGameController.playerData.playerCurrencyStack._gemsSpent += 2;
			meGameController.playerData.boosterscount.Boostercnt [selectedBooster - 1] += 1;
			Use ();
			updateBoosterInfo ();
			if (meGameController.playerData.audioSettings.Sfx) {
				meAudioController.instance.aData.mainSource.PlayOneShot (meAudioController.instance.aData.BoosterPurchased);
			}
		} 
		else {
				UIRoot.root.OpenNoGems_PopUp ();
			}
    }

	/// <summary>
	/// Saves the game and refreshes currency and count labels after a purchase or reward. sinkGems
	/// follows the same fallback of 2 as useJems.
	/// </summary>
	void updateBoosterInfo()
	{
		// Currency labels are refreshed and the game is saved, so the new stock and spent gems
		// persist.
		UIRoot.root.UpdateCoinsNGems();
		meGameController.getInstance.Save();
		
		gameXp = meGameController.getInstance.currentXpIndex + 1;

		screenName = "Pre_Level_Screen";
		// sinkGems is set on every call, including after a video reward, where no gems were spent.
		if (meFireRemote.meFireremote.boosterGemCost > 0) {
			sinkGems = meFireRemote.meFireremote.boosterGemCost;
		}
		else {
			sinkGems = 2;	
		}
        // Refreshes only the selected booster's label and info. A selectedBooster of 0 skips this.
        switch (selectedBooster) {
		case 3:
			CountText[2].text = meGameController.playerData.boosterscount.Boostercnt[2].ToString();
			checkEquip(selectedBooster);
			break;
		case 2:
			CountText[1].text = meGameController.playerData.boosterscount.Boostercnt[1].ToString();
			checkEquip(selectedBooster);
			break;
		case 1:
			CountText[0].text = meGameController.playerData.boosterscount.Boostercnt[0].ToString();
			checkEquip(selectedBooster);
			break;
		}

	}

}
