/*
 * Runs one pooled restaurant customer from arrival to departure and books what it pays. Init
 * resets the object when it comes out of the pool, SetSeat picks a seat and a start side, and
 * MoveIn walks to the seat. On arrival DisplayProducts shows the order and PatienceCounter drains
 * patience, while an optional premium order runs on its own timer. Each matching serve goes
 * through hasRightItemToServe, DisableIcon and CanMoveOut, and once the last icon is gone
 * checkCanMove books the payout and starts MovesOut. Running out of patience leads to MoveOut
 * instead. A Spine Complete handler chains the mood animations, and all coins, tips and XP go into
 * the seat's payOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

/// <summary>
/// Every path that ends a visit reaches MovesOut or FastPriyaPoof, and both hand the object back to
/// the pool, so Init must run again before the object is reused.
/// </summary>
public class meCustomer : MonoBehaviour {
    public meGameController gameController;
    public LevelCustomer customer;
    public Direction enteryDirection;
    public Slider progressBar;
    public GameObject productHolder;
    public GameObject premiumProductHolder;
    /// <summary>
    /// Set only by SetSeat, and read by the walks, by the payout code and by MoveOut, so SetSeat
    /// must come before MoveIn.
    /// </summary>
    Seat seatReference;

    /// <summary>
    /// MovesIn and MovesOut overwrite this from global data before each walk, so the inspector
    /// value is not used once a walk starts.
    /// </summary>
    public float moveSpeed = 1f;

    /// <summary>
    /// Filled in Awake from productDisplay's local positions. The array is fixed at three entries,
    /// so a productDisplay with more than three slots would throw in Awake.
    /// </summary>
    Vector3[] OrigPos = new Vector3[3];
    /// <summary>
    /// Scratch layout positions that DisplayProducts computes for one, two or three ordered items.
    /// </summary>
    Vector3[] tempPos = new Vector3[3];

    [Space (10)]
    public SpriteRenderer[] productDisplay;
    public SpriteRenderer PremDisplay;
    /// <summary>
    /// Pooled icon objects, added by DisplayProducts as it walks the order slots. DisableIcon and
    /// DeliveryGuy_MoveOut index into it by slot and set entries to null once the icons are pooled.
    /// </summary>
    List<GameObject> displayProd = new List<GameObject>();
    /// <summary>
    /// Seconds of patience left. tempPatience keeps the starting value and serves as both the bar's
    /// denominator and the cap in Increment_Patience.
    /// </summary>
    float patience = 0f;
    float tempPatience;

    #region PremiumItem
    /// <summary>
    /// Premium order countdown in seconds. It is set in DisplayPremiumOrder and drained by
    /// Premium_PatienceCounter, separately from the main patience.
    /// </summary>
    float Premium_patience = 0f;
    float tempPremiumPatience;
    public bool isCustomerPaid;
    public bool isHoldingPremiumItem;
    public int premiumItemID;
    public Slider Premium_progressBar;
    #endregion

    [Space (10)]
    public List<meProduct> holdingProducts = new List<meProduct>();
    public meProduct servedProduct;
    bool hasServedPremium = false;

    [Header ("Audio Settings")]
    AudioSource customerAudioSource;
    /// <summary>
    /// One-shot guards for the 50% sound, the 25% sound and the heart animation, all cleared in
    /// Init.
    /// </summary>
    bool onceHappy, onceSad,onceHeart;
    public CustomerAudio audioData;
    public bool isDeliveryGuyServed = false;
    Vector3 OrigPosPrem;
#region
    [System.Serializable]
    public struct CustomerAudio {
        public AudioClip serveState;
        public AudioClip happy;
        public AudioClip sad;
        public AudioClip exit;
        public AudioSource Entry;
        public AudioSource Exit;
    }
#endregion

    public GameObject HappyCustomer_Particle;
#region
    public enum Direction { LEFT, RIGHT };
#endregion
    [Space]
    float patMultiplier;
    bool premiumServed;
    /// <summary>
    /// Together with premiumServed, this lets premiumPayout pay the premium item at most once per
    /// visit.
    /// </summary>
    bool premiumCalculated;
    public SkeletonAnimation customerSkeleton;
    GameObject displayPremProd;
    /// <summary>
    /// Counts how many times each animation name has completed. It is rebuilt in Init and read by
    /// the Complete handler to pick the next clip.
    /// </summary>
    Dictionary<string, int> animationLoops;

    #region Animation_Strings
    [SpineAnimation] public string enterAnimation;
    /// <summary>
    /// Each of these int fields holds the hash of the animation name above it, computed in Awake so
    /// the Complete handler can compare ints.
    /// </summary>
    private int enterAnimation1;
    [SpineAnimation] public string initialHappyAnimation;
    private int initialHappyAnimation1;
    [SpineAnimation] public string loopableHappyAnimationAlt;
    private int loopableHappyAnimationAlt1;
    [SpineAnimation] public string initialUniqueHappyAnimation;
    private int initialUniqueHappyAnimation1;
    [SpineAnimation] public string initialUniqueHappyAnimationAlt;
    private int initialUniqueHappyAnimationAlt1;
    [SpineAnimation] public string normalIdleAnimation;
    private int normalIdleAnimation1;
    [SpineAnimation] public string loopableNormalIdleAnimation;
    private int loopableNormalIdleAnimation1;
    [SpineAnimation] public string uniqueNormalAnimationAlt;
    private int uniqueNormalAnimationAlt1;
    [SpineAnimation] public string initialSadAnimation;
    private int initialSadAnimation1;
    [SpineAnimation] public string uniqueSadAnimationAlt;
    private int uniqueSadAnimationAlt1;
    [SpineAnimation] public string loopableSadAnimationAlt;
    private int loopableSadAnimationAlt1;
    [SpineAnimation] public string initalAngryAnimation;
    private int initalAngryAnimation1;
    [SpineAnimation] public string loopableAngryAnimationAlt;
    private int loopableAngryAnimationAlt1;
    [SpineAnimation] public string uniqueAngryLeaveAnimation;
    private int uniqueAngryLeaveAnimation1;
    [SpineAnimation] public string happyAnimation;
    private int happyAnimation1;
    [SpineAnimation] public string uniqueHappyAnimation;
    private int uniqueHappyAnimation1;
    [SpineAnimation] public string hipnoTipAnimation;
    private int hipnoTipAnimation1;
    int prodId;
#endregion
    #region ColorLerp
    /// <summary>
    /// Sampled by changeColorByAnim and clamped to 0..1 to blend the takeaway popup's color.
    /// </summary>
    public AnimationCurve colorAnimCurve = new AnimationCurve(    new Keyframe(0, 0),new Keyframe(1, 1),new Keyframe(0, 0));
    public AnimationCurve colorAnimCurve2 = new AnimationCurve(new Keyframe(1, 1),new Keyframe(0, 0));
    #endregion
    Vector3 refVelocity;
    int lastValue;
    /// <summary>
    /// Record which patience band PatienceCounter last entered, so the band's animation and color
    /// lerp start only once, on entry.
    /// </summary>
    bool mid, low, verylow, full, playonce;
    /// <summary>
    /// Same band tracking, for the premium bar.
    /// </summary>
    bool midP, lowP, verylowP;
    Color OrangeColor;
    #region Delivery_guy_objects
    public List<int> deliveryGuysProd_Ids = new List<int>();
    public bool isDeliveryGuy;
    Collider2D customerCollider;
    /// <summary>
    /// Number of non-zero order slots, set by DisplayProducts and used for layout and by
    /// ShowOrderIcons.
    /// </summary>
    int NumberOfItemOrdered =0;
    public bool custReached;
    /* Result Data */
    public bool notserved;
    /// <summary>
    /// Order icons shown and not yet served. ShowOrderIcons adds one per icon and
    /// hasRightItemToServe subtracts one per serve, and CheckIfServed treats zero as fully served.
    /// </summary>
    int TotalOrder;
    public Animator HeartAnim;
    bool IsServed;
    int payoutValue, xpGained;
    bool extraTipPaid;

    /// <summary>
    /// Counts up every frame in PatienceCounter while the booster isn't HappyCustomers, including
    /// frames where patience is paused.
    /// </summary>
    public float waitingTime=0f;
    /// <summary>
    /// Kept so that MoveIn and MovesOut callers can stop a running walk before starting another.
    /// </summary>
    public Coroutine moveinRef;
    public Coroutine moveoutRef;
    /// <summary>
    /// c1 and c2 hold the two ping-pong takeaway color coroutines that stopLerp stops. lerping and
    /// lerpingP hold the color fades of the patience bars.
    /// </summary>
    Coroutine c1, c2,lerping,lerpingP;
    #endregion

    #region Initialize
    private void Awake() {
        TotalOrder = 0;
        // Records each slot's layout position once, so ResetProductPos can restore it after
        // DisplayProducts moves the icons.
        for (int i=0;i<productDisplay.Length;i++) {
            OrigPos[i] = productDisplay[i].transform.localPosition;
            // This sits inside the loop but stores the same premium position each time, and only
            // when PremDisplay is assigned.
            if (PremDisplay != null) OrigPosPrem = PremDisplay.transform.localPosition;
        }
        // Requires the meGameController instance to exist before this Awake runs.
        OrangeColor = meGameController.getInstance.orangeColorBar;
        // The names are hashed once here, so the Complete handler compares an int per frame
        // instead of strings.
        enterAnimation1 = enterAnimation.GetHashCode();
        initialHappyAnimation1 = initialHappyAnimation.GetHashCode();
        loopableHappyAnimationAlt1 = loopableHappyAnimationAlt.GetHashCode();
        initialUniqueHappyAnimation1 = initialUniqueHappyAnimation.GetHashCode();
        initialUniqueHappyAnimationAlt1 = initialUniqueHappyAnimationAlt.GetHashCode();
        normalIdleAnimation1 = normalIdleAnimation.GetHashCode();
        loopableNormalIdleAnimation1 = loopableNormalIdleAnimation.GetHashCode();
        uniqueNormalAnimationAlt1 = uniqueNormalAnimationAlt.GetHashCode();
        initialSadAnimation1 = initialSadAnimation.GetHashCode();
        uniqueSadAnimationAlt1 = uniqueSadAnimationAlt.GetHashCode();
        loopableSadAnimationAlt1 = loopableSadAnimationAlt.GetHashCode();
        initalAngryAnimation1 = initalAngryAnimation.GetHashCode();
        loopableAngryAnimationAlt1 = loopableAngryAnimationAlt.GetHashCode();
        uniqueAngryLeaveAnimation1 = uniqueAngryLeaveAnimation.GetHashCode();
        happyAnimation1 = happyAnimation.GetHashCode();
        uniqueHappyAnimation1 = uniqueHappyAnimation.GetHashCode();
        hipnoTipAnimation1 = hipnoTipAnimation.GetHashCode();
    }

    /// <summary>
    /// Called when cusomer is taken as object.
    /// </summary>
    public void Init() {
        // A pooled object can still carry walks or timers from its last visit, so every coroutine
        // is stopped before the state is reset.
        StopAllCoroutines();
        customerSkeleton.enabled = true;
        customerSkeleton.AnimationState.ClearTracks();
        customerSkeleton.skeleton.SetToSetupPose();
        IsServed = false;
        TotalOrder = 0;
        if (customerCollider == null) {
            customerCollider = GetComponent<Collider2D>();
        }
        if (customerSkeleton != null) {
            animationLoops = new Dictionary<string, int> ();
            // Hooks the handler that chains the mood animations. It fires at the end of every
            // clip, and at the end of every loop of a looping clip.
            customerSkeleton.state.Complete += CustomerSkeleton_state_Complete;
            customerSkeleton.state.Start += CustomerSkeleton_state_Start;
        }
        if (customerSkeleton != null) {
            // With the HappyCustomers booster the customer shows the hipnoTip animation from the
            // start instead of the entry walk.
            if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                customerSkeleton.state.SetAnimation(0, enterAnimation, true);
            } else {
                customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
            }
        }
        productHolder.SetActive(false);
        premiumProductHolder.SetActive(false);
        // Level patience plus the selected cuisine's decor wait bonus. cuisineId counts from 1,
        // hence the -1; for example 30 + 5 gives 35 seconds. MovesIn repeats this calculation.
        patience = LevelConfigure.getInstance.LevelPatience + meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId-1].cuisineDecorStatsData.custWaitTime;
        waitingTime = 0f;
        tempPatience = patience;
        // Stays off until DisplayProducts turns it on at the seat, so a walking customer can't be
        // hit by touches.
        GetComponent<PolygonCollider2D>().enabled = false;
        holdingProducts = new List<meProduct>();
        if (customerAudioSource == null) {
            customerAudioSource = GetComponent<AudioSource>();
        }
        notserved = true;
        onceHappy = false;
        onceSad = false;
        onceHeart = false;
        HeartAnim.gameObject.SetActive(false);
        for (int i = 0; i < productDisplay.Length; i++) {
            productDisplay[i].gameObject.SetActive(false);
        }
        premiumServed = false;
        isDeliveryGuyServed = false;
        // Read here once per visit, so a change to the global multiplier during a visit only
        // applies from the next Init.
        patMultiplier = meGameController.getInstance.globalData.patienceMultiplier;
        payoutValue = 0;
        xpGained = 0;
        extraTipPaid = false;
        premiumCalculated = false;
    }
    private void CustomerSkeleton_state_Start(TrackEntry trackEntry) {

    }
    /// <summary>
    /// First counts completions per animation name, then picks the follow-up clip on track 0. Happy
    /// chain: initialHappy, then the looping happy alt, then initialUniqueHappy, then its Alt.
    /// Idle: normalIdle, then uniqueNormalAlt; that clip's first completion (count 1) leads to the
    /// looping idle, its second (count 2) back to normalIdle, and later ones change nothing. Sad
    /// cycles loopableSad and uniqueSad. Angry: initalAngry, then the looping angry clip (clearing
    /// track 1), then uniqueAngryLeave, returning to looping angry on its second completion. happy
    /// and uniqueHappy return to enterAnimation.
    /// </summary>
    private void CustomerSkeleton_state_Complete(TrackEntry trackEntry) {
        if (animationLoops.ContainsKey(trackEntry.Animation.Name)) {
            animationLoops[trackEntry.Animation.Name]++;
        }
        else {
            animationLoops.Add(trackEntry.Animation.Name, 1);
        }
        if (trackEntry.Animation.Name.GetHashCode() == initialHappyAnimation1) {
            customerSkeleton.state.SetAnimation(0, loopableHappyAnimationAlt, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == loopableHappyAnimationAlt1) {
            customerSkeleton.state.SetAnimation(0, initialUniqueHappyAnimation, false);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == initialUniqueHappyAnimation1 && initialUniqueHappyAnimationAlt != null) {
            customerSkeleton.state.SetAnimation(0, initialUniqueHappyAnimationAlt, false);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == normalIdleAnimation1) {
            customerSkeleton.state.SetAnimation(0, uniqueNormalAnimationAlt, false);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == uniqueNormalAnimationAlt1 && animationLoops[trackEntry.Animation.Name] < 2) {
            customerSkeleton.state.SetAnimation(0, loopableNormalIdleAnimation, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == uniqueNormalAnimationAlt1 && animationLoops[trackEntry.Animation.Name] == 2) {
            customerSkeleton.state.SetAnimation(0, normalIdleAnimation, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == initialSadAnimation1) {
            customerSkeleton.state.SetAnimation(0, loopableSadAnimationAlt, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == loopableSadAnimationAlt1) {
            customerSkeleton.state.SetAnimation(0, uniqueSadAnimationAlt, false);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == uniqueSadAnimationAlt1) {
            customerSkeleton.state.SetAnimation(0, loopableSadAnimationAlt, false);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == initalAngryAnimation1) {
            customerSkeleton.state.SetAnimation(0, loopableAngryAnimationAlt, true);
            // Also empties track 1, so nothing layered there keeps playing over the angry loop.
            customerSkeleton.state.ClearTrack(1);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == loopableAngryAnimationAlt1) {
            customerSkeleton.state.SetAnimation(0, uniqueAngryLeaveAnimation, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == uniqueAngryLeaveAnimation1 && animationLoops[trackEntry.Animation.Name] == 2) {
            customerSkeleton.state.SetAnimation(0, loopableAngryAnimationAlt, true);
        }
        else if (trackEntry.Animation.Name.GetHashCode() == uniqueHappyAnimation1 || trackEntry.Animation.Name.GetHashCode() == happyAnimation1) {
            customerSkeleton.state.SetAnimation(0, enterAnimation, true);
        }
    }
    #endregion

    #region Moves_In
    /// <summary>
    /// Assigns the seat to the customer and places it at a random entry side.
    /// </summary>
    /// <param name="seat"></param>
    public void SetSeat (Seat seat) {
        // Marked occupied at once, so the seat can't be handed to a second customer while this one
        // walks in. MoveOut or the seat's payOut frees it again.
        seat.isOccupied = true;
        seatReference = seat;
        // Cleared here and set again by TipPayout when the customer is paid.
        seatReference.payOut.patienceLevel = CustomerPatienceConfig.Patience.NONE;
        enteryDirection = getRandomDirection();
        // Spawn point in world units: x = -7.5 on the left or 8.5 on the right, at z = 1.
        if (enteryDirection == Direction.LEFT) this.transform.position = new Vector3(-7.5f, 0f, 1f);
        else this.transform.position = new Vector3(8.5f, 0f, 1f);
        int id = customer.CustomerID;
        // Only CustomerID 3 is linked to the seat as its delivery guy; every other ID skips the
        // switch.
        switch (id) {
            case 3:
                seatReference.AssignedDeliveryGuy = this;
                break;
        }
    }

    private Direction getRandomDirection () {
        // Random.Range with ints excludes the upper bound, so dir is 0 or 1 with even odds.
        int dir = Random.Range(0, 2);
        if (dir == 0) return Direction.LEFT;
        else return Direction.RIGHT;
    }


    // Called by Customer generator
    public void MoveIn () {
        // CustomerID 3 also joins the booster controller's list of delivery guys in the scene.
        if (customer.CustomerID == 3) {
            meBoostersController.instance.DeliveryGuysInScene.Add(this);
        }
        StartCoroutine(PlayEntryHonk());
        // Stops a walk already running from an earlier call, so two coroutines never move the same
        // transform.
        if (moveinRef != null) {
            StopCoroutine(moveinRef);
            moveinRef = null;
        }
        moveinRef = StartCoroutine(MovesIn());
    }

    // Called in several situations
    public void MoveOut () {
        // The collider goes off first so items can't be served to a leaving customer.
        customerCollider.enabled = false;
        StartCoroutine(CloseAnimOrderPopUps());
        StartCoroutine(PremCloseAnimOrderPopUps());
        // Without the HappyCustomers booster the angry leave clip plays; with it the current clip
        // stays.
        if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
            customerSkeleton.state.SetAnimation(0, uniqueAngryLeaveAnimation, true);
        }
        StartCoroutine(PlayExitHonk());
        if (moveoutRef != null) {
            StopCoroutine(moveoutRef);
            moveoutRef = null;
        }
        moveoutRef = StartCoroutine(MovesOut());
        // If coins were booked, the seat's payOut is activated. Otherwise the seat is freed here
        // and, while the game is Playing, the controller is asked to seat a queued customer.
        if (seatReference.payOut.coinEarned > 0) {
            seatReference.payOut.Activate();
        }
        else {
            seatReference.isOccupied = false;
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing) {
                meCustomerController.instance.CheckIfCustomerInQueue();
            }
        }
    }

    /// <summary>
    /// Customer Moves from entry point to seat reference.
    /// </summary>
    /// <returns></returns>
    public IEnumerator MovesIn () {
        // Resets both bars to full green, because a pooled object keeps its last bar state.
        progressBar.value = 1f;
        Premium_progressBar.value = 1f;
        progressBar.image.color = Color.green;
        Premium_progressBar.image.color = Color.green;
        patience = LevelConfigure.getInstance.LevelPatience + meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId-1].cuisineDecorStatsData.custWaitTime;
        waitingTime = 0f;
        tempPatience = patience;
        // Premium_patience may still hold the previous visit's value here. DisplayPremiumOrder
        // sets both values again when a premium order appears.
        tempPremiumPatience = Premium_patience;
        notserved = true;
        custReached = false;
        moveSpeed = meGameController.getInstance.globalData.customerMoveIn_Speed;
        if (customerSkeleton!=null) {
            if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                customerSkeleton.state.SetAnimation(0, enterAnimation, true);
            }
            else {
                customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
            }
        }
        // Walks until it is within 0.02 units of the seat anchor. For example, at speed 2 from x =
        // -7.5 to x = 0 the walk takes about 3.75 seconds.
        while (Vector3.Distance(transform.position, seatReference.tRef.position) > 0.02f) {
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing) {
                // MoveTowards is given Vector2 values, so the assigned position has z = 0 for the
                // whole walk.
                transform.position = Vector2.MoveTowards(transform.position, seatReference.tRef.position, moveSpeed * Time.deltaTime);
                yield return null;
            }
            else {
                // When the game leaves Playing, the walk stops through moveinRef and does not
                // resume by itself.
                if (moveinRef!=null) StopCoroutine(moveinRef);
                else StopCoroutine(MovesIn());
                yield return null;
            }
        }
        custReached = true;
        // At the seat the skeleton is drawn at z = -0.1. MovesOut puts it back to 0 before walking
        // away.
        customerSkeleton.gameObject.transform.position = new Vector3(customerSkeleton.gameObject.transform.position.x, customerSkeleton.gameObject.transform.position.y, -0.1f);
        DisplayProducts();
        // A tutorial customer (ftueCustomer set) gets no patience timer, so it never leaves on its
        // own.
        if (meFTUEController.getInstance!=null) {
            if (!meFTUEController.getInstance.ftueCustomer) {
                StartCoroutine(PatienceCounter());
            }
        }
        else {
            StartCoroutine(PatienceCounter());
        }
    }
    #endregion

    /// <summary>
    /// Reached from CanMoveOut once every order slot is hidden. If the premium popup is still up,
    /// control goes to WaitForPremium, which polls until the popup closes and then runs this again.
    /// </summary>
    private IEnumerator checkCanMove () {
        if (!premiumProductHolder.activeInHierarchy) {
            // Plays the leave animation and honk, turns the collider off and activates the payout,
            // then records the serve in the controller and task stats.
            LeavingAnimationFeedback();
            StartCoroutine(PlayExitHonk());
            customerCollider.enabled = false;
            /* Result Data */
            seatReference.payOut.Activate();
            meCustomerController.instance.custServed++;
            // Stores the controller's rev_levelTime at the moment of serving, which the
            // quick-serve task check then reads.
            TaskConfiguration.getInstance.servetimes.Add(meCustomerController.instance.rev_levelTime);
            TaskConfiguration.getInstance.customerServed++;
            TaskConfiguration.getInstance.CheckQuickServeCustomers();
            // The 1.5 second pause lets the leave animation play at the seat before the walk
            // starts.
            yield return new WaitForSeconds(1.5f);
            if (moveoutRef != null) {
                StopCoroutine(moveoutRef);
                moveoutRef = null;
            }
            moveoutRef = StartCoroutine(MovesOut());
        }
        else {
            StopCoroutine(checkCanMove());
            StartCoroutine(WaitForPremium());
        }
    }

    #region Move_Out
    /// <summary>
    /// Customer Moves from sear reference to exit point.
    /// </summary>
    /// <returns></returns>
    public IEnumerator MovesOut () {
        // The whole departure is skipped while the premium popup is active. In that case the
        // coroutine ends with no effect.
        if (!premiumProductHolder.activeInHierarchy) {
            Vector3 tempRef = seatReference.exitRef.position;
            // Counts the customer as done and checks for game end before the walk, so the level
            // can end while the customer is still walking away.
            meCustomerController.instance.doneCustomers++;
            // A guest that was served leaves customerInScene here, before the walk. An unserved
            // guest is counted in custLost and removed after the walk, further down.
            if (!notserved) {
                meCustomerController.instance.customerInScene.Remove(this);
            }
            meCustomerController.instance.checkGameEnd();
            moveSpeed = meGameController.getInstance.globalData.customerMoveOut_Speed;
            customerSkeleton.gameObject.transform.position = new Vector3(customerSkeleton.gameObject.transform.position.x,customerSkeleton.gameObject.transform.position.y,0f);
            // Walks to the seat's exit anchor at the global move-out speed, with z flattened to 0
            // as in MovesIn.
            while (Vector3.Distance(transform.position, tempRef) > 0.02f) {
                transform.position = Vector2.MoveTowards(transform.position, tempRef, moveSpeed * Time.deltaTime);
                yield return null;
            }
            ResetPremProd();
            ResetProductPos();
            custReached = false;
            // An unserved customer is counted lost only after reaching the exit.
            if (notserved) {
                meCustomerController.instance.custLost += 1;
                meCustomerController.instance.customerInScene.Remove(this);
            }
            customerSkeleton.gameObject.transform.position = new Vector3(customerSkeleton.gameObject.transform.position.x,customerSkeleton.gameObject.transform.position.y,-0.1f);
            customerSkeleton.enabled = false;
            // Pooled only after the icons, premium item and ids are reset, so the next Init starts
            // from empty slots.
            meObjectPoolController.objectPool.PoolObject(gameObject);
        }
    }

    #region AssistPriyaMoveOut
    /// <summary>
    /// Ends the visit at once, with no walk. The popups close, the payout is booked through
    /// FastPriyaPoof, and the seat's payOut and blast particle show immediately.
    /// </summary>
    public void AssistPriya_MoveOut () {
        StartCoroutine(CloseAnimOrderPopUps());
        StopCoroutine(PatienceCounter());
        if (customer.premiumID != -1 && premiumProductHolder.activeInHierarchy) {
            // When the cuisine has no premium items left to give, the premium order is marked
            // served, so premiumPayout (run inside FastPriyaPoof) will pay for it.
            if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount <= 0) {
                premiumServed = true;
            }
            StartCoroutine(PremCloseAnimOrderPopUps());
        }
        FastPriyaPoof();
        seatReference.payOut.Activate();
        seatReference.BlastParticle.SetActive(true);
        // Counted as served and dropped from customerInScene here. FastPriyaPoof already counted
        // it as done.
        meCustomerController.instance.custServed++;
        meCustomerController.instance.customerInScene.Remove(this);
    }

    /// <summary>
    /// Computes the payout, clears the icons and premium item, pools the object, then counts the
    /// customer as done and checks for game end.
    /// </summary>
    void FastPriyaPoof () {
        Vector3 tempRef = meCuisineController.instance.selectedCuisineController.customersSeatReference.exitRef.position;
        CalculatePayout();
        ResetProductPos();
        ResetPremProd();
        customerSkeleton.enabled = false;
        meObjectPoolController.objectPool.PoolObject(gameObject);
        meCustomerController.instance.doneCustomers++;
        meCustomerController.instance.checkGameEnd();
    }

    #endregion
    #endregion

    #region Customer_Coroutines

    #region PatienceCounter
    /// <summary>
    /// Decrements patience value and setting patiencebar values.
    /// </summary>
    IEnumerator PatienceCounter () {
        // Runs every frame until patience reaches zero. A serve sets IsServed, which keeps the end
        // of this method from calling MoveOut.
        while (patience > 0) {
            playonce = false;
            if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                if (!isDeliveryGuy && !meCustomerController.instance.pauseTimer) {
                    // Delivery guys and a paused controller timer freeze the countdown, but
                    // waitingTime still grows.
                    patience = patience - Time.deltaTime;
                }
                waitingTime += Time.deltaTime;
                // Worked example: 20 of 35 seconds left gives 0.571, so progressInt is 57.
                progressBar.value = patience / tempPatience;
                int progressInt = (int)(progressBar.value * 100);
                // With band thresholds of, say, 75, 50 and 25, a value of 57 falls in the second
                // branch (yellow, normalIdle). The bounds overlap at exactly 75 and 50, and the
                // earlier branch wins.
                if (progressInt > meGameController.getInstance.globalData.customerPatience[0].minPercentage) {
                    if (!full) {
                        if (lerping!=null) {
                            StopCoroutine(lerping);
                            lerping = null;
                        }
                        lerping = StartCoroutine(LerpPatienceColor(Color.green));
                    }
                    lastValue = progressInt;
                    full = true;
                    mid = false;
                    low = false;
                    verylow = false;
                }
                else if (progressInt <= meGameController.getInstance.globalData.customerPatience[0].minPercentage && progressInt >= meGameController.getInstance.globalData.customerPatience[1].minPercentage) {
                    if (!mid) {
                        if (customerSkeleton != null) {
                            customerSkeleton.state.SetAnimation(0, normalIdleAnimation, true);
                            if (lerping != null) {
                                StopCoroutine(lerping);
                                lerping = null;
                            }
                            lerping = StartCoroutine(LerpPatienceColor(Color.yellow));
                        }
                        lastValue = progressInt;
                        mid = true;
                        low = false;
                        verylow = false;
                        full = false;
                    }
                }
                else if (progressInt <= meGameController.getInstance.globalData.customerPatience[1].minPercentage && progressInt >= meGameController.getInstance.globalData.customerPatience[2].minPercentage) {
                    if (!low) {
                        if (customerSkeleton != null) {
                            customerSkeleton.state.SetAnimation(0, initialSadAnimation, false);
                            if (lerping != null) {
                                StopCoroutine(lerping);
                                lerping = null;
                            }
                            lerping = StartCoroutine(LerpPatienceColor(OrangeColor));
                        }
                        lastValue = progressInt;
                        mid = false;
                        low = true;
                        verylow = false;
                        full = false;
                    }
                }
                else if (progressInt <= meGameController.getInstance.globalData.customerPatience[2].minPercentage && !verylow) {
                    if (customerSkeleton != null) {
                        customerSkeleton.state.SetAnimation(0, initalAngryAnimation, false);
                            if (lerping != null) {
                                StopCoroutine(lerping);
                                lerping = null;
                            }
                            lerping = StartCoroutine(LerpPatienceColor(Color.red));
                        }
                        lastValue = progressInt;
                        mid = false;
                        low = false;
                        verylow = true;
                        full = false;
                    }
                // The sounds play only if some frame lands exactly on 50 or 25; a frame that skips
                // over the value plays nothing.
                switch (progressInt) {
                    case 50:
                        if (!onceHappy) {
                            if (meGameController.playerData.audioSettings.Sfx) {
                                customerAudioSource.PlayOneShot(audioData.happy); 
                            }
                            onceHappy = true;
                        }
                        break;
                    case 25:
                        if (!onceSad) {
                            if (meGameController.playerData.audioSettings.Sfx) {
                                customerAudioSource.PlayOneShot(audioData.sad);
                            }
                            onceSad = true;
                        }
                        break;
                }
            }
            else {
                // With the HappyCustomers booster patience doesn't drain, and the heart animation
                // plays once.
                if (!onceHeart) {
                    StartCoroutine(PlayHeartAnimation());
                    onceHeart = true;
                }
            }
            yield return null;
        }
        // Reached when patience runs out: plays the leave clip and exit sound, then MoveOut unless
        // the customer was served or the game isn't Playing.
        if (customerSkeleton != null && !playonce) {
            if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                customerSkeleton.state.SetAnimation(0, uniqueAngryLeaveAnimation, true);
            }
            else {
                customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
            }
            playonce = true;
        }
        if (meGameController.playerData.audioSettings.Sfx) {
            customerAudioSource.PlayOneShot(audioData.exit);
        }
        if (!IsServed && meGameController.getInstance.gameState == meGameController.GameState.Playing) {
            MoveOut();
        }
    }

    /// <summary>
    /// The lerp factor 0.2 * temp grows with elapsed time. By temp = 5 seconds it reaches 1, so the
    /// target color is set exactly and the loop ends at the latest then.
    /// </summary>
    IEnumerator LerpPatienceColor (Color currentColor) {
        float temp = 0;
        while (progressBar.image.color != currentColor) {
            temp += Time.deltaTime;
            progressBar.image.color = Color.Lerp(progressBar.image.color, currentColor, 0.2f * temp);
            // This wait is far shorter than a frame, so in practice each step waits one frame.
            yield return new WaitForSeconds(0.00001f);
        }
        // Clears the shared handle so the next band change doesn't try to stop a finished
        // coroutine.
        if (lerping != null) {
            StopCoroutine(lerping);
            lerping = null;
        }
    }

    /// <summary>
    /// When Customer patience falls below minimum range but a special item is served.
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayHeartAnimation () {
        // Resets the visible mood after 0.8 seconds: all band flags cleared, bar green and
        // patience refilled to tempPatience, so the next band entry triggers again.
        if (customerSkeleton != null) {
            customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
        }
        HeartAnim.gameObject.SetActive(true);
        HeartAnim.SetTrigger("HeartPop");
        yield return new WaitForSeconds(0.8f);
        full = false;
        mid = false;
        low = false;
        verylow = false;
        if (lerping != null) {
            StopCoroutine(lerping);
            lerping = null;
        }
        progressBar.image.color = Color.green;
        if (patience != tempPatience) {
            patience = tempPatience;
        }
        progressBar.value = patience / tempPatience;
        if (customerSkeleton != null && customerSkeleton.AnimationName != hipnoTipAnimation) {
            customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
        }
    }
    #endregion

    #region PremiumPatienceCounter

    IEnumerator Premium_PatienceCounter () {
        Premium_progressBar.image.color = Color.green;
        // Fixed bands at 0.75, 0.5 and 0.25 of the premium time. This timer ignores the booster
        // and the controller's pauseTimer.
        while (Premium_patience > 0) {
            Premium_patience = Premium_patience - Time.deltaTime;
            Premium_progressBar.value = Premium_patience / tempPremiumPatience;
            if (Premium_progressBar.value >= 0.75f) {
                Premium_progressBar.image.color = Color.green;
            }
            else if (Premium_progressBar.value < 0.75f && Premium_progressBar.value >= 0.5f) {
                if (!midP) {
                    if (lerpingP != null) {
                        StopCoroutine(lerpingP);
                        lerpingP = null;
                    }
                    lerpingP = StartCoroutine(LerpPremPatienceColor(Color.yellow));
                }
                midP = true;
                lowP = false;
                verylowP = false;
            }
            else if (Premium_progressBar.value < 0.5f && Premium_progressBar.value >= 0.25f) {
                if (!lowP) {
                    if (lerpingP != null) {
                        StopCoroutine(lerpingP);
                        lerpingP = null;
                    }
                    lerpingP = StartCoroutine(LerpPremPatienceColor(OrangeColor));
                }
                midP = false;
                lowP = true;
                verylowP = false;
            }
            else if (Premium_progressBar.value < 0.25f && Premium_progressBar.value >= 0f) {
                if (!verylowP) {
                    if (lerpingP != null) {
                        StopCoroutine(lerpingP);
                        lerpingP = null;
                    }
                    lerpingP = StartCoroutine(LerpPremPatienceColor(Color.red));
                }
                midP = false;
                lowP = false;
                verylowP = true;
            }
            yield return null;
        }
        // When the premium time runs out, the premium order is withdrawn, but the main order
        // stays.
        RemovePremiumID();
    }

    IEnumerator LerpPremPatienceColor (Color currentColor) {
        float temp = 0;
        while (Premium_progressBar.image.color != currentColor) {
            temp += Time.deltaTime;
            Premium_progressBar.image.color = Color.Lerp(Premium_progressBar.image.color, currentColor, 0.2f * temp);
            yield return new WaitForSeconds(0.00001f);
        }
        if (lerpingP != null) {
            StopCoroutine(lerpingP);
            lerpingP = null;
        }
    }
    #region PremiumID_Removal

    void RemovePremiumID () {
        // Stores this customer's position in customerInScene on the controller before the popup
        // closes.
        meCustomerController.instance.index = meCustomerController.instance.customerInScene.IndexOf(this);
        premiumProductHolder.GetComponent<Animator>().SetBool("ShowOrder", false);
        StartCoroutine(PremCloseAnimOrderPopUps());
    }

    /// <summary>
    /// Polls every frame until the premium popup is gone (served or expired), then retries
    /// checkCanMove.
    /// </summary>
    IEnumerator WaitForPremium () {
        while (premiumProductHolder.activeInHierarchy) {
            yield return null;
        }
        StartCoroutine(checkCanMove());
    }
        #endregion
    #endregion

    /// <summary>
    /// Get Products that customer is ordering.
    /// </summary>
    /// <returns>The products count.</returns>
    int GetProducts_Count () {
        // Counts slots with a positive id; for example {4, 0, 7} gives 2.
        int temp = 0;
        for (int i = 0; i < customer.productHoldingIds.Length; i++) {
            if (customer.productHoldingIds[i] > 0) {
                temp += 1;
            }
        }
        return temp;
    }

    private void DisplayProducts() {
        // Arrival turns both colliders on, so the customer can now receive items.
        customerCollider.enabled = true;
        NumberOfItemOrdered = 0;
        if (customerSkeleton != null) {
            if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                customerSkeleton.state.SetAnimation(0, initialHappyAnimation, false);
            }
            else {
                customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
            }
        }
        GetComponent<PolygonCollider2D>().enabled = true;
        productHolder.SetActive(true);
        productHolder.GetComponent<Animator>().SetBool("ShowOrder", true);
        NumberOfItemOrdered = GetProducts_Count();
        if (meGameController.playerData.audioSettings.Sfx) {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.CustomerFoodOrder);
        }
        // Layout for the icons. With OrigPos y values of 1, 0 and -1: one item sits at the middle
        // slot (y = 0); two items sit at the midpoints 0.5 and -0.5; three keep their original
        // places.
        switch(NumberOfItemOrdered) {
            case 1:
                tempPos[0] = OrigPos[1];
                productDisplay[0].transform.localPosition = tempPos[0];
                break;
            case 2:
                tempPos[0] = new Vector3(OrigPos[0].x,(OrigPos[0].y + OrigPos[1].y)/2,OrigPos[0].z);
                tempPos[1] = new Vector3(OrigPos[1].x, (OrigPos[1].y + OrigPos[2].y)/2, OrigPos[1].z);
                productDisplay[0].transform.localPosition = tempPos[0];
                productDisplay[1].transform.localPosition = tempPos[1];
                break;
            case 3:
                tempPos[0] = new Vector3(OrigPos[0].x, OrigPos[0].y, OrigPos[0].z);
                tempPos[1] = new Vector3(OrigPos[1].x, OrigPos[1].y, OrigPos[1].z);
                tempPos[2] = new Vector3(OrigPos[2].x, OrigPos[2].y, OrigPos[2].z);
                productDisplay[0].transform.localPosition = tempPos[0];
                productDisplay[1].transform.localPosition = tempPos[1];
                productDisplay[2].transform.localPosition = tempPos[2];
                break;
        }
        for (int i = 0; i < customer.productHoldingIds.Length; i++) {
            // Slots with id 0 get their renderer turned off and no icon.
            if (customer.productHoldingIds[i] != 0) {
                productDisplay[i].sprite = null;
                string objName;
                // Id 100, or any slot of a delivery guy, shows the takeaway icon.
                // assignDeliveryGuyOrders then rolls random product ids into productHoldingIds.
                if (customer.productHoldingIds[i] != 100 && !customer.isDeliveryGuy) {
                    objName = meCuisineController.instance.selectedCuisineController.getProductName(customer.productHoldingIds[i]);
                }
                else {
                    objName = "TakeAway_OrderIcon";
                    assignDeliveryGuyOrders();
                }
                GameObject prod = meObjectPoolController.GetObject(objName);
                displayProd.Add(prod);
                prod.transform.SetParent(productDisplay[i].transform);
                prod.transform.localScale = Vector3.one;
                // With three items the icon's local y is zeroed, so the slot's own y places it;
                // with one or two the slot's full local position is reused.
                if (NumberOfItemOrdered <= 2) {
                    prod.transform.localPosition = productDisplay[i].transform.localPosition;
                }
                else {
                    prod.transform.localPosition = new Vector3(productDisplay[i].transform.localPosition.x,0f, productDisplay[i].transform.localPosition.z);
                }
                // A delivery guy shows only the first slot's icon at double scale, because both
                // this break and the one at the end of the loop stop it.
                if (customer.isDeliveryGuy) {
                    prod.transform.localScale = new Vector3(2, 2, 2);
                    break;
                }
                meProduct productObj = prod.GetComponent<meProduct>();
                if (productObj != null) {
                    productObj.Init();
                }
                if (productObj != null) {
                    // Adds a sprite for each ingredient of the catalog product, then turns on the
                    // non-layered view.
                    meProduct actualProd = meCuisineController.instance.selectedCuisineController.getProductByID(customer.productHoldingIds[i]);
                    if (actualProd != null && actualProd.product.ingredientIds != null) {
                        for (int id = 0; id < actualProd.product.ingredientIds.Count; id++) {
                            productObj.SetProductSprite(actualProd.product.ingredientIds[id]);
                        }
                    }
                    productObj.Init_NonLayered();
                }
                else prod.transform.localScale = new Vector3(2, 2, 2);
            }
            else productDisplay[i].enabled = false; 
            if (customer.isDeliveryGuy) {
                break;
            }
        }
        // The icons appear one by one, and TotalOrder rises as each one appears.
        StartCoroutine(ShowOrderIcons());
        if (meFTUEController.getInstance != null) {
            meFTUEController.getInstance.playNextFTUE_Sequence();
        }
        // The premium popup follows 0.75 seconds later. Invoke finds the method by its name
        // string, so renaming DisplayPremiumOrder would silently stop it.
        Invoke("DisplayPremiumOrder", 0.75f);
        progressBar.image.color = Color.green;
    }

    void DisplayPremiumOrder () {
        // Shown when either the holding flag is set or the level customer has a premiumID other
        // than -1.
        if (isHoldingPremiumItem || customer.premiumID != -1) {
            Premium_patience = meGameController.getInstance.globalData.premiumOrderPatienceTime;
            tempPremiumPatience = Premium_patience;
            premiumProductHolder.SetActive(true);

            #region NeedToChange
            string prodName;
            // cuisineId below 2 shows GulabJamun; every other cuisine shows Halwa.
            if (meCuisineController.instance.selectedCuisineController.cuisineId < 2) {
                prodName = "GulabJamun";
            }
            else {
                prodName = "Halwa";
            }
            GameObject prod = meObjectPoolController.GetObject(prodName);
            displayPremProd = prod;
            prod.transform.SetParent(PremDisplay.transform);
            prod.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            prod.transform.localPosition = PremDisplay.transform.localPosition;
            meProduct productObj = prod.GetComponent<meProduct>();
            if (productObj != null) {
                productObj.Init();
                productObj.Init_NonLayered();
            }
            #endregion
            premiumProductHolder.GetComponent<Animator>().SetBool("ShowOrder", true);
            // Starts the premium countdown, which withdraws the order if it expires.
            StartCoroutine(Premium_PatienceCounter());
        }
        else {
            premiumProductHolder.SetActive(false);
        }
    }

    IEnumerator ShowOrderIcons() {
        // Activates slots 0 to NumberOfItemOrdered-1 at 0.25 second intervals; for example, three
        // items take 0.5 seconds before the last one shows.
        for (int i= 0;i<NumberOfItemOrdered;i++) {
            productDisplay[i].gameObject.SetActive(true);
            productDisplay[i].GetComponent<Animator>().SetBool("ShowOrderIcon", true);
            TotalOrder++;
            yield return new WaitForSeconds(0.25f);
        }
    }
    #endregion




    #region Check_For_Served_Products


    /// <summary>
    /// Scans the slots and consumes the first active slot whose id matches, so duplicate ids are
    /// served one per call. If slot i doesn't match but the id is this customer's premiumID, the
    /// premium branch decides the result: true only while the premium popup is active.
    /// </summary>
    public bool hasRightItemToServe (int productID) {
        for (int i = 0; i < customer.productHoldingIds.Length; i++) {
            if (productID == customer.productHoldingIds[i] && productDisplay[i].gameObject.activeInHierarchy) {

                productDisplay[i].GetComponent<Animator>().SetBool("ShowOrderIcon", false);
                // Decremented before DisableIcon runs CheckIfServed, so the last serve sees
                // TotalOrder at 0.
                TotalOrder -= 1;
                StartCoroutine(DisableIcon(i));
                // RESULT
                QuickServeProductsData data = new QuickServeProductsData();
                data.ID = productID;
                data.ServeTime = meCustomerController.instance.rev_levelTime;
                meCustomerController.instance.Quickserveproductsdata.Add(data);
                // Looks up this product's entry in tempServeData by id to update the serve count.
                meGameController.getInstance.setProductServeCount(meGameController.getInstance.tempServeData[productID]);
                TaskConfiguration.getInstance.Task_CheckProductsServed(productID);
                TaskConfiguration.getInstance.T_CheckQuickProductsServed();
                if (meGameController.playerData.audioSettings.Sfx)
                {
                    customerAudioSource.PlayOneShot(audioData.serveState);
                }
                return true;
            }
            else if (productID == customer.premiumID) {
                if (premiumProductHolder.activeInHierarchy) {
                    // Hiding the premium popup is also what releases WaitForPremium and allows
                    // MovesOut to run.
                    premiumProductHolder.SetActive(false);
                    // RESULT
                    QuickServeProductsData data = new QuickServeProductsData();
                    data.ID = productID;
                    data.ServeTime = meCustomerController.instance.rev_levelTime;
                    meCustomerController.instance.Quickserveproductsdata.Add(data);
                    meGameController.getInstance.setProductServeCount(meGameController.getInstance.tempServeData[productID]);
                    TaskConfiguration.getInstance.Task_CheckProductsServed(productID);
                    TaskConfiguration.getInstance.T_CheckQuickProductsServed();
                    premiumServed = true;
                    if (displayPremProd != null) {
                        meObjectPoolController.objectPool.PoolObject(displayPremProd);
                        premiumItemID = 0;
                        isHoldingPremiumItem = false;
                        displayPremProd = null;
                    }
                    return true;
                }
                else return false;
            }
        }
        return false;
    }

    /// <summary>
    /// CheckIfServed runs at once, so IsServed is set before the icon's 0.25 second close
    /// animation. After the wait the icon goes back to the pool, the slot hides, and CanMoveOut
    /// tests whether every slot is now hidden.
    /// </summary>
    IEnumerator DisableIcon (int k) {
        CheckIfServed();
        yield return new WaitForSeconds(0.25f);
        meObjectPoolController.objectPool.PoolObject(displayProd[k]);
        displayProd[k] = null;
        productDisplay[k].gameObject.SetActive(false);
        CanMoveOut();
    }


    /// <summary>
    /// Stores product reference and calls patience time if not premium.
    /// </summary>
    /// <param name="prod"></param>
    public void AddProductRefToCustomer (meProduct prod) {
        // The product is kept for CalculatePayout. A non-premium serve, while orders remain, also
        // gives some patience back.
        servedProduct = prod;
        if (prod.productType != ProductType.Premium) {
            if (TotalOrder>0)
            Increment_Patience();
        }
    }

    /// <summary>
    /// Calculates the income to be awarded to worker.
    /// </summary>
    public void CalculatePayout () {
        // Both sums are reset, then filled from one of two sources: the single servedProduct in
        // normal play, or every order slot when the assist mode is on or isDeliveryGuy is set.
        payoutValue = 0;
        xpGained = 0;
        if (!LevelConfigure.getInstance.AssistPriyaON && !isDeliveryGuy) {
            if (servedProduct != null) {
                // A product with no assembled ingredients pays its direct cost and XP by id, which
                // is skipped for id 9. Names containing Uttapa also add getDirect_ProdCost(1).
                if (servedProduct.assembledIngredientIds.Count == 0) {
                    if (servedProduct.product.ID!=9) {
                        if (servedProduct.gameObject.name.Contains("Uttapa")) {
                            payoutValue += meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(1);
                        }
                        payoutValue += meCuisineController.instance.selectedCuisineController.getDirectIngredientCost(servedProduct.product.ID);
                        xpGained += meCuisineController.instance.selectedCuisineController.getDirectIngredientXp(servedProduct.product.ID);
                    }
                }
                else {
                    if (servedProduct.gameObject.name.Contains("Uttapa")) {
                        payoutValue += meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(1);
                    }
                    // Assembled products are priced and given XP from the list of ingredients
                    // actually assembled.
                    payoutValue += meCuisineController.instance.selectedCuisineController.getProductCost(servedProduct.assembledIngredientIds);
                    xpGained += meCuisineController.instance.selectedCuisineController.getProductXP(servedProduct.assembledIngredientIds);
                }
            }
        }
        else if (LevelConfigure.getInstance.AssistPriyaON || customer.CustomerID == 3 || isDeliveryGuy) {
            // Sums direct cost and XP over every slot, zero slots included.
            for (int i = 0; i < customer.productHoldingIds.Length; i++) {
                payoutValue += meCuisineController.instance.selectedCuisineController.getDirect_ProdCost(customer.productHoldingIds[i]);
                xpGained += meCuisineController.instance.selectedCuisineController.getDirect_ProdXP(customer.productHoldingIds[i]);
            }
        }
        int premiumPay = premiumPayout();
        // Added with +=, so several calls in one visit add up on the seat's payOut.
        seatReference.payOut.coinEarned += payoutValue + premiumPay;
        if (servedProduct != null) {
            if (servedProduct.product.ID != 9) {
                // Tips are paid only for a served product whose id isn't 9, or in the assist and
                // delivery cases below.
                seatReference.payOut.tipEarned += TipPayout() + ExtraTipPayout();
            }
        }
        else if (LevelConfigure.getInstance.AssistPriyaON || customer.CustomerID == 3 || isDeliveryGuy) {
            seatReference.payOut.tipEarned += TipPayout() + ExtraTipPayout();
        }
        seatReference.payOut.xpEarned += xpGained;
        // Cleared so that a later call without a new serve adds nothing from the first branch.
        servedProduct = null;
    }

    int TipPayout () {
        if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
            // The band thresholds are lowered by the decor's TipTime. Example: threshold 75 and
            // TipTime 10 give 0.65, so a bar at 0.70 earns the High tip. A bar below the lowest
            // shifted threshold gets 0, and patienceLevel is left unchanged.
            if (progressBar.value >= (meGameController.getInstance.globalData.customerPatience[0].minPercentage - meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime)/ 100f) {
                seatReference.payOut.patienceLevel = CustomerPatienceConfig.Patience.High;
                return meGameController.getInstance.getCustomerTipValue(customer.CustomerID, CustomerPatienceConfig.Patience.High);
            }
            else if (progressBar.value < (meGameController.getInstance.globalData.customerPatience[0].minPercentage - meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime) /100f  && progressBar.value >= (meGameController.getInstance.globalData.customerPatience[1].minPercentage - meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime)/100f) {
                seatReference.payOut.patienceLevel = CustomerPatienceConfig.Patience.Medium;
                return meGameController.getInstance.getCustomerTipValue(customer.CustomerID, CustomerPatienceConfig.Patience.Medium);
            }
            else if (progressBar.value < (meGameController.getInstance.globalData.customerPatience[1].minPercentage - meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime)/100f && progressBar.value >= (meGameController.getInstance.globalData.customerPatience[2].minPercentage - meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime)/100f) {
                seatReference.payOut.patienceLevel = CustomerPatienceConfig.Patience.Low;
                return meGameController.getInstance.getCustomerTipValue(customer.CustomerID, CustomerPatienceConfig.Patience.Low);
            }
        }
        else if (meBoostersController.instance.Booster.EquippedBooster == BoosterData.BoosterSelected.HappyCustomers) {
            // The HappyCustomers booster always pays the High happy-customer tip, whatever the bar
            // shows.
            seatReference.payOut.patienceLevel = CustomerPatienceConfig.Patience.High;
            return meGameController.getInstance.getHappyCustomerTipValue(customer.CustomerID,CustomerPatienceConfig.Patience.High);
        }
        return 0;
    }

    int premiumPayout() {
        int premiumPayout = 0;
        // Pays only when a premium order existed and its popup is closed, it was served, and it
        // wasn't already paid. The premium serve count in the result UI rises with each payment.
        if (customer.premiumID != -1 && !premiumProductHolder.activeInHierarchy) {
            if (premiumServed && !premiumCalculated) {
                premiumPayout = meCuisineController.instance.selectedCuisineController.getDirectIngredientCost(customer.premiumID);
                mePremiumContainer premiumCont = FindObjectOfType<mePremiumContainer>();
                if (LevelConfigure.getInstance.AssistPriyaON) {
                    // In assist mode the premium container's premiumAutoServe runs as part of the
                    // payment.
                    premiumCont.premiumAutoServe();
                }
                /* RESULT */
                UIRoot.root.result.premium_Item_serveCount += 1;
                premiumCalculated = true;
            }
        }
        return premiumPayout;
    }

    int ExtraTipPayout () {
        int tip = 0;
        // Paid at most once per visit, and only with the ExtraTips or HappyCustomers booster;
        // extraTipPaid is reset in Init.
        if (!extraTipPaid) {
            if (meBoostersController.instance.Booster.EquippedBooster == BoosterData.BoosterSelected.ExtraTips ||
                meBoostersController.instance.Booster.EquippedBooster == BoosterData.BoosterSelected.HappyCustomers) {
                tip = meBoostersController.instance.extraTip;
                extraTipPaid = true;
            }
        }
        return tip;
    }
    #endregion


    #region Utility_Functions
    void CanMoveOut () {
        bool canMove = false;
        // Returns as soon as any slot is still visible, so it goes on only when every slot is
        // hidden. An empty productDisplay leaves canMove false.
        for (int i = 0; i < productDisplay.Length; i++) {
            if (!productDisplay[i].gameObject.activeInHierarchy) {
                canMove = true;
            }
            else {
                return;
            }
        }
        if (canMove) {
            notserved = false;
            /* Result Data */
            TaskConfiguration.getInstance.CheckCustomerServeTime(gameObject);
            StopCoroutine(PatienceCounter());
            // Resets the order to three empty slots so later serves can't match it again.
            customer.productHoldingIds = new int[3];
            displayProd.Clear();
            // tempPatience - (tempPatience - patience) is just the patience left. Example: 35
            // seconds at the start, 20 left and multiplier 10 add 200 to the score and a time
            // bonus of 200.
            meGameController.getInstance.score += (tempPatience - (tempPatience - patience)) * meGameController.getInstance.globalData.scoreMultiplier;
            seatReference.payOut.timeBonusEarned = Mathf.RoundToInt((tempPatience - (tempPatience - patience)) * meGameController.getInstance.globalData.scoreMultiplier);
            StartCoroutine(CloseAnimOrderPopUps());
            StartCoroutine(checkCanMove());
        }
    }

    void CheckIfServed () {
        IsServed = false;
        // IsServed becomes true only when no shown order icon remains unserved.
        if (TotalOrder == 0) {
            IsServed = true;
        }
    }

    void LeavingAnimationFeedback() {
        // Bar at 50% or more plays uniqueHappy, otherwise happyAnimation. The Complete handler
        // turns either one back into enterAnimation, and HappyCustomers keeps hipnoTip.
        int value = (int)(progressBar.value * 100);
        if (value >= 50) {
            if (customerSkeleton != null) {
                if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                    customerSkeleton.state.SetAnimation(0, uniqueHappyAnimation, false);
                }
                else {
                    customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
                }
            }
        }
        else if(value<50) {
            if (customerSkeleton != null) {
                if (meBoostersController.instance.Booster.EquippedBooster != BoosterData.BoosterSelected.HappyCustomers) {
                    customerSkeleton.state.SetAnimation(0, happyAnimation, false);
                }
                else {
                    customerSkeleton.state.SetAnimation(0, hipnoTipAnimation, true);
                }
            }
        }
    }
    #endregion


    #region Delivery_guy
    /// <summary>
    /// Called When Delivery guy reaches destination.
    /// </summary>
    public void ServeDeliveryGuy () {

    }
    #region MoveOut
    public IEnumerator DeliveryGuy_MoveOut () {
        // Waits for the booster controller's shared served flag. The flag is cleared at the end,
        // so the next delivery guy waits for a new signal.
        while (!meBoostersController.instance.served) {
            yield return null;
        }
        seatReference.DeliveryGuyBox.gameObject.SetActive(true);
        seatReference.DeliveryGuyBox.transform.GetChild(0).gameObject.SetActive(true);
        CalculatePayout();
        custReached = false;
        // Assumes DisplayProducts added at least one icon; the delivery guy's single icon is
        // pooled here.
        if (displayProd[0] != null) {
            meObjectPoolController.objectPool.PoolObject(displayProd[0]);
            productDisplay[0].gameObject.SetActive(false);
            displayProd[0] = null;
            deliveryGuysProd_Ids.Clear();
        }
        StartCoroutine(CloseAnimOrderPopUps());
        StopCoroutine(PatienceCounter());
        StartCoroutine(PlayBaGVfx(seatReference));
        // Leaves customerInScene and the booster's delivery list, and counts one booster serve.
        meCustomerController.instance.customerInScene.Remove(this);
        meCustomerController.instance.custServed++;
        // Served, so its walk-out does not count it lost.
        notserved = false;
        meGameController.getInstance.setboosterServeCount(2);
        meBoostersController.instance.DeliveryGuysInScene.Remove(this);
        isDeliveryGuyServed = false;
        meBoostersController.instance.served = false;
    }

    public IEnumerator PlayBaGVfx (Seat thisseat) {
        // Waits on this customer's seat box animation, then hands the given seat to the coin step.
        while (!seatReference.DeliveryGuyBox.Animationdone) {
            yield return null;
        }
        StartCoroutine(GenerateCoinsAfterDelivery(thisseat));
    }
    #endregion
    public IEnumerator GenerateCoinsAfterDelivery (Seat thisSeat) {
        // After 0.5 seconds the delivery box hides, the walk out starts, and the seat's payout
        // activates.
        customerCollider.enabled = false;
        yield return new WaitForSeconds(0.5f);
        thisSeat.DeliveryGuyBox.gameObject.SetActive(false);
        thisSeat.DeliveryGuyBox.transform.GetChild(0).gameObject.SetActive(false);
        if (moveoutRef != null) {
            StopCoroutine(moveoutRef);
            moveoutRef = null;
        }
        moveoutRef = StartCoroutine (MovesOut());
        thisSeat.payOut.Activate();
    }

    void assignDeliveryGuyOrders () {
        // Integer Random.Range excludes 3, so each delivery guy orders 1 or 2 items.
        int productCount = Random.Range(1, 3);
        deliveryGuysProd_Ids.Clear();
        for (int i = 0; i < productCount; i++) {
            prodId = meCuisineController.instance.selectedCuisineController.cuisineProducts[Random.Range(0, meCuisineController.instance.selectedCuisineController.cuisineProducts.Count)].product.ID;
            // A roll of id 9 is replaced by id 8, so 9 never enters a delivery order.
            if (prodId == 9) {
                Debug.Log("Selected Premium But NOOO!");
                prodId = 8;
            }
            deliveryGuysProd_Ids.Add(prodId);
        }
        for (int i = 0; i < deliveryGuysProd_Ids.Count; i++) {
            // Writes over slots 0 and up of productHoldingIds, so that array needs at least two
            // slots.
            customer.productHoldingIds[i] = deliveryGuysProd_Ids[i];
        }
        // Starts the endless color pulse on the takeaway popup, which runs until stopLerp.
        StartCoroutine(changeColorByAnim());     
    }

    #region ColorLerp
    IEnumerator changeColorByAnim() {
        // Moves 1/takeAwayLerpSpeed along the curve per frame; for example, a speed of 30 takes
        // about 31 frames. It then starts the reverse blend, and the two keep restarting each
        // other.
        for (float i = 0; i <= 1f; i += 1f / meGameController.getInstance.takeAwayLerpSpeed) {
            float y = Mathf.Clamp(colorAnimCurve.Evaluate(i), 0f, 1f);
            productHolder.GetComponent<SpriteRenderer>().color = Color.Lerp(meGameController.getInstance.takeAwayColorLerp1, meGameController.getInstance.takeAwayColorLerp2, y);
            yield return null;
        }
        c2 = StartCoroutine(changeColorByAnim2());
        yield return null;
    }

    IEnumerator changeColorByAnim2() {
        for (float i = 0; i <= 1f; i += 1f / meGameController.getInstance.takeAwayLerpSpeed) {
            float y = Mathf.Clamp(colorAnimCurve2.Evaluate(i), 0f, 1f);
            productHolder.GetComponent<SpriteRenderer>().color = Color.Lerp(meGameController.getInstance.takeAwayColorLerp2, meGameController.getInstance.takeAwayColorLerp1, y);
            yield return null;
        }
        // Each half stores the handle of the coroutine it starts, so stopLerp can stop whichever
        // one is running.
        c1 = StartCoroutine(changeColorByAnim());
        yield return null;
    }

    public void stopLerp() {
        // Stops the pulse and puts the popup's color back to white.
        productHolder.GetComponent<SpriteRenderer>().color = Color.white;
        if (c1 != null) StopCoroutine(c1);
        if (c2 != null) StopCoroutine(c2);
    }
    #endregion
    #endregion

    #region Reset 
    /// <summary>
    /// Resets the position of Product icons.
    /// </summary>
    public void ResetProductPos () {
        // Pools every remaining icon, restores the slot positions from Awake, and clears the order
        // ids, the delivery flag and both lists for the next visit.
        for (int i= 0; i < displayProd.Count;i++) {
            if (displayProd[i] != null) {
                meObjectPoolController.objectPool.PoolObject(displayProd[i]);
                displayProd[i] = null;
            }
        }
        for (int i = 0; i < productDisplay.Length; i++) {
            productDisplay[i].transform.localPosition = new Vector3(OrigPos[i].x,OrigPos[i].y,OrigPos[i].z);
            productDisplay[i].gameObject.SetActive(false);
        }
        custReached = false;
        stopLerp();
        // A fresh array of three zeros, which GetProducts_Count counts as no items.
        customer.productHoldingIds = new int[3];
        isDeliveryGuy = false;
        displayProd.Clear();
        deliveryGuysProd_Ids.Clear();
    }
    /// <summary>
    /// Resets premium product.
    /// </summary>
    public void ResetPremProd() {
        // Pools the premium icon if one is shown and clears the premium fields.
        if (displayPremProd != null) {
            meObjectPoolController.objectPool.PoolObject(displayPremProd);
            displayPremProd = null;       
        }
        premiumItemID = 0;
        isHoldingPremiumItem = false;
    }
    #endregion


    #region UI Elements

    #region AudioPlayBack
    IEnumerator PlayEntryHonk() {
        // The honk starts 0.2 seconds after the walk, and only if an entry source is assigned.
        yield return new WaitForSeconds(0.2f);
        if (audioData.Entry != null) {
            audioData.Entry.Play();
        }
    }

    IEnumerator PlayExitHonk () {
        yield return new WaitForSeconds(0.2f);
        if (audioData.Exit != null) {
            audioData.Exit.Play();
        }
    }
    #endregion

    /// <summary>
    /// Raises patience by the patience multiplier share, capped at the full value.
    /// </summary>
    public void Increment_Patience () {
        // Example: tempPatience 35 and patMultiplier 20 add 7 seconds; 30 seconds left becomes 37,
        // clamped to 35.
        patience = Mathf.Clamp(patience + (tempPatience * (patMultiplier) / 100), 0, tempPatience);
    }

    public Seat getSeatRef () {
        return seatReference;
    }

    private IEnumerator DisableOrderPopUp () {
        // The 0.2 second wait gives the close animation time before the icons reset and the popup
        // hides.
        yield return new WaitForSeconds(0.2f);
        ResetProductPos();
        productHolder.SetActive(false);
    }

    IEnumerator CloseAnimOrderPopUps () {
        // Closes the order popup after 0.05 seconds, then DisableOrderPopUp resets and hides it,
        // about 0.25 seconds in all.
        yield return new WaitForSeconds(0.05f);
        if (productHolder.activeSelf) {
            productHolder.GetComponent<Animator>().SetBool("ShowOrder", false);
        }
        StartCoroutine(DisableOrderPopUp());
    }
    IEnumerator PremCloseAnimOrderPopUps () {
        yield return new WaitForSeconds(0.05f);
        // The premium icon is pooled before the close animation is set, and the popup is hidden in
        // the same frame.
        ResetPremProd();
        if (premiumProductHolder.activeSelf) {
            premiumProductHolder.GetComponent<Animator>().SetBool("ShowOrder", false);
        }
        premiumProductHolder.SetActive(false);
    }
    #endregion
}
