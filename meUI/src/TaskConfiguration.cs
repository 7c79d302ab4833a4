/*
 * Loads one cuisine's task list from a JSON text asset in an asset bundle, then tests gameplay
 * events against that list to mark tasks complete. LoadTasks runs as a coroutine, fills
 * CuisineTasks and then has UITasks show the cuisine's tasks. Each check is called by gameplay
 * code for one kind of event. It walks task indices up to NumberOfTasks, skips tasks whose state
 * in the current cuisine stack is 1 or more, and filters by task type and a non-zero target field.
 * A passing task then goes through one shared sequence: state set, UI percent, toast queue, save,
 * analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LorroNix.AssetBundles;

/// <summary>
/// As a MonoBehaviour it gets Unity's Awake, Start, OnEnable and OnDisable calls. Other code
/// reaches it through the static getInstance property rather than through a scene reference, so
/// only one instance is served at a time.
/// </summary>
public class TaskConfiguration : MonoBehaviour
{
    /// <summary>
    /// One static instance serves the game. Awake sets it, and Initialize can later reset it to any
    /// TaskConfiguration found in the scene.
    /// </summary>
    private static TaskConfiguration instance;

    /// <summary>
    /// The parsed task list for the loaded cuisine. Its taskdata entries are read by position i,
    /// and so are the cuisine stack's TaskStatedata entries, so both lists must describe the same
    /// tasks in the same order. LoadTasks replaces it whole, and every check treats null as no
    /// tasks.
    /// </summary>
    public Tasks CuisineTasks;

    /// <summary>
    /// servetimes holds one serve time per served customer, in order, and is indexed by
    /// customerServed in the quick-serve check.
    /// </summary>
    public List<float> servetimes;

    /// <summary>
    /// customerServed must match the number of entries in servetimes for the quick-serve window to
    /// read the right times.
    /// </summary>
    public int customerServed;

    /// <summary>
    /// The cuisine index last passed to LoadTasks. It is handed to UITasks after loading and sent
    /// with every Set_Task_completed event. As an int field it reads 0 until LoadTasks assigns it.
    /// </summary>
    private int cuisineID;
         
    /// <summary>
    /// Unity calls Awake on every instance. With more than one TaskConfiguration in the scene, the
    /// static instance holds whichever one's Awake ran last.
    /// </summary>
    private void Awake()
    {
        // The assignment is unconditional, so an instance set earlier by Initialize is replaced as
        // well.
        instance = this;
       
    }

    /// <summary>
    /// customerServed is left as it is here, so it only lines up with the now empty servetimes if
    /// it is 0 at this point.
    /// </summary>
    void Start()
    {
        // The list is recreated in Start, so any entries added before Start would be lost.
        servetimes = new List<float>();
    }

    private void OnEnable()
    {
        // The level-load handler is subscribed while enabled and removed in OnDisable, so a
        // disabled object gets no events.
        Events.onLevelLoad += HandleOnLevelLoad;
    }

    private void OnDisable()
    {
        // Removing the handler through the same method reference undoes exactly the one
        // subscription made in OnEnable, so repeated enable and disable cycles do not stack
        // handlers.
        Events.onLevelLoad -= HandleOnLevelLoad;
    }

    void HandleOnLevelLoad()
    {
    }

    /// <summary>
    /// FindObjectOfType returns an active TaskConfiguration or null, and the returned value
    /// replaces the static instance either way.
    /// </summary>
    public static TaskConfiguration Initialize()
    {
        // FindObjectOfType only searches active loaded objects. A TaskConfiguration on a disabled
        // GameObject is not found, and instance becomes null when no active one exists.
        instance = FindObjectOfType <TaskConfiguration>();
        return instance;
    }

    /// <summary>
    /// This returns whatever was last set by Awake or Initialize, and can be null before either has
    /// run.
    /// </summary>
    public static TaskConfiguration getInstance
    {
        get
        {
            return instance;
        }
    }

    #region tasks

    /// <summary>
    /// Init discards the reference that Initialize returns. Its only effect is to reset the static
    /// instance from the scene search.
    /// </summary>
    public void Init()
    {
        Initialize();
    }

    /// <summary>
    /// This runs as a coroutine and yields until the asset bundle request reports its asset loaded.
    /// If the request never loads, the coroutine never resumes and the task list stays unset.
    /// </summary>
    public IEnumerator LoadTasks(int CurrentCuisine)
    {
        // The cuisine index is logged when the coroutine starts, before any asset request, so the
        // log shows the call even if the load then stalls.
        Debug.LogError("LoadTasks:" + CurrentCuisine);

        // The empty Tasks made here is always replaced by the FromJson result before CuisineTasks
        // is assigned, because the assignment can only be reached through that parse.
        Tasks tsks = new Tasks();
        // cuisineID is set before loading, so analytics and the UI below report this cuisine.
        cuisineID = CurrentCuisine;
        {
            // tst is declared outside the request block so that the text loaded inside it stays in
            // scope for the JSON parse after the block.
            TextAsset tst;
            {
                // The task list is the TaskList.json text asset inside the bundle path for this
                // cuisine.
                var assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("TaskList.json", typeof(UnityEngine.TextAsset), PlayerData.CurrentCuisineConfigPath(CurrentCuisine));
               
                // WaitUntil calls the predicate once per frame and lets the coroutine continue
                // once it returns true. The frame loop keeps going in the meantime.
                yield return new WaitUntil(() =>
                {
                    // gg is always true, so the predicate is the same as returning isAssetsLoaded.
                    bool gg = true;
                    return assetRequest.isAssetsLoaded == gg;
                });
                // The loaded asset is cast to TextAsset. A different asset type fails the cast
                // here.
                tst = ((TextAsset)assetRequest.loadedAsset);
            }
            // JsonUtility fills a new Tasks object from the text. Fields missing from the JSON
            // keep their defaults, so a missing T_time or T_Upgrades reads as 0 and turns off the
            // check that relies on it.
            tsks = JsonUtility.FromJson<Tasks>(tst.ToString());
        }
        // print is the MonoBehaviour shortcut for Debug.Log, and this line marks that parsing has
        // finished.
        print("....................................json of task");
        // CuisineTasks is replaced as a whole, so checks run before this point see the previous
        // cuisine's list or null.
        CuisineTasks = tsks;
        // The null test only guards this log line. UITasks is told to load the cuisine whether or
        // not the parse produced a list.
        if (CuisineTasks != null)
        {
            // NumberOfTasks is the count read from the JSON, and it bounds the loop of every check
            // in this class.
            print("....................................json of task" + CuisineTasks.NumberOfTasks);
        }
        // The UI loads the cuisine's tasks only after CuisineTasks is set, so it can read the new
        // list.
        UITasks.instance.LoadCurrentCuisineTask(cuisineID);
        // A final yield of null makes the coroutine end one frame later. A caller that waits on it
        // with yield return resumes after that frame.
        yield return null;
    }

    /// <summary>
    /// Compares a served customer's ID and waiting time with every open serve-speed task. Example:
    /// a task with T_ItemID [3, 7] and T_time 15 completes when customer 7 is served with a
    /// waitingTime of 12, and stays open when the waitingTime is 16.
    /// </summary>
    public void CheckCustomerServeTime(GameObject thiscutomer)
    {
        // The GameObject must carry a meCustomer component, because its customer and waitingTime
        // fields are read below without a null test.
        meCustomer meCustomer = thiscutomer.GetComponent<meCustomer>();
        if (CuisineTasks != null)
        {
            // The loop runs to NumberOfTasks from the JSON, not to the list length. taskdata and
            // the stack's TaskStatedata must each hold at least that many entries.
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                // A state below 1 means the task is still open. SetTaskState(i, 1) closes it, so
                // each task completes, saves and reports at most once per stack.
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Serve-speed tasks are type 5 with a time limit and a customer list. Tasks
                    // with no list or a zero limit are left for the other type 5 checks.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 5 && CuisineTasks.taskdata[i].T_time != 0 && CuisineTasks.taskdata[i].T_ItemID != null)
                    {
                        // For this task kind the T_ItemID entries are compared with CustomerID, so
                        // here the list holds customer IDs rather than product or decor ids.
                        for (int j = 0; j < CuisineTasks.taskdata[i].T_ItemID.Count; j++)
                        {
                            // A matching customer completes the task only if its own waiting time
                            // is within T_time. Other customers in the list are not needed.
                            if (meCustomer.customer.CustomerID == CuisineTasks.taskdata[i].T_ItemID[j])
                            {
                                // waitingTime is compared with at-most, so a customer served
                                // exactly at T_time still counts.
                                if (meCustomer.waitingTime <= CuisineTasks.taskdata[i].T_time)
                                {
                                    //Success
                                    meGameController.getInstance.CurrentCusineStack.SetTaskState(i,1);
                                    // The UI gets 1 and true for this completion before the toast
                                    // text is queued. Every completion in this class passes the
                                    // same two arguments.
                                    UITasks.instance.updateTaskPercent(1, true);
                                    // The description is queued for the toast even while a toast
                                    // is showing. Only the first completion starts the toast.
                                    UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                    // setToast runs only when no completed-task toast is active,
                                    // which avoids starting a second toast over the queued texts.
                                    if (!UITasks.instance.isAnyTaskCompleted)
                                    {
                                        // setToast is called after the description was added, so
                                        // the toast it starts already finds this task's text in
                                        // CompletedTaskToastText.
                                        UITasks.instance.setToast();
                                    }
                                    // Saving on every completion keeps a finished task closed even
                                    // if the session ends before the level does.
                                    meGameController.getInstance.Save();
                                    // screenstate is read through meGameController.instance, while
                                    // task state goes through getInstance. Its name text is what
                                    // analytics receives as the screen state.
                                    string screenstate3 = meGameController.instance.screenstate.ToString();
                                    // currentXpIndex is zero-based, and the analytics event gets
                                    // it one-based: index 0 is reported as 1.
                                    int num53 = meGameController.instance.currentXpIndex + 1;
                                    // lastlevelplayed and userID are read from the static
                                    // playerData at the moment of completion, after Save has run,
                                    // and go into the analytics event.
                                    int num63 = meGameController.playerData.lastlevelplayed;
                                    string userID3 = meGameController.playerData.userID;
                                    // The event carries the task's description text, so changing a
                                    // description in the task list changes what analytics records.
                                    meAnalyticsManager.instance.Set_Task_completed(num53, cuisineID, screenstate3, num63, CuisineTasks.taskdata[i].description, userID3);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the caller's count of lost customers with each open lose-limit task. The count is
    /// used as passed and is not stored here, so each call judges only the number it is given.
    /// </summary>
    public void CheckLostCustomers(int loseCount)
    {
        // Until LoadTasks has assigned a task list, every check returns without doing anything.
        if(CuisineTasks != null)
        {
            for(int i=0;i<CuisineTasks.NumberOfTasks;i++)
            {
                // TaskStatedata[i] and taskdata[i] are read as a pair. A task's saved state and
                // its definition are tied only by sharing the index i.
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Type 5 tasks are split by their non-zero field: T_lose here, T_count in
                    // quick serve and T_time with an item list in serve time. One task with
                    // several of these set can be completed by more than one check.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 5)
                    {
                        // A zero T_lose means the type 5 task has no lose limit, and the task is
                        // left for the other type 5 checks.
                        if (CuisineTasks.taskdata[i].T_lose!= 0)
                        {
                            // The comparison is strict: with T_T_lose of 3, losing 2 customers
                            // completes the task and losing 3 does not. With T_lose set, a lose
                            // count of 0 always completes.
                            if (loseCount < CuisineTasks.taskdata[i].T_lose)
                            {
                                // State 1 is set before the UI, save and analytics steps, so the
                                // save that follows is taken after the change.
                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                // updateTaskPercent is called once per completed task. Two
                                // lose-limit tasks that pass in the same call update it twice.
                                UITasks.instance.updateTaskPercent(1, true);
                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                if (!UITasks.instance.isAnyTaskCompleted)
                                {
                                    UITasks.instance.setToast();
                                }
                                // Save runs inside the task loop, so every task that completes in
                                // one call triggers its own save.
                                meGameController.getInstance.Save();
                                string screenstate = meGameController.instance.screenstate.ToString();
                                // num is the XP index plus one and num1 is the last level played.
                                // Both go to Set_Task_completed along with the screen state, the
                                // cuisine index and the user ID.
                                int num = meGameController.instance.currentXpIndex + 1;
                                int num1 = meGameController.playerData.lastlevelplayed;
                                string userID = meGameController.playerData.userID;
                                meAnalyticsManager.instance.Set_Task_completed(num, cuisineID, screenstate, num1, CuisineTasks.taskdata[i].description, userID);

                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// customerServed and servetimes are read here. Both must be updated for the newest serve
    /// before this check runs.
    /// </summary>
    public void CheckQuickServeCustomers()
    {
        // time and currentserveTime persist across every task in this call. Each task with a
        // T_count recomputes both before reading them, so no value carries over from one task to
        // the next.
        float time = 0;
        float currentserveTime = 0;
        meCustomerController customercontroller = meCustomerController.instance;
      
        if(CuisineTasks != null)
        {
            for(int i=0;i<CuisineTasks.NumberOfTasks;i++)
            {
                // Only open tasks go on, so a task already at state 1 never indexes servetimes
                // again.
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Only type 5 tasks are considered here. Other task types never read the
                    // serve-time window.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 5)
                    {
                        // A zero T_count means the type 5 task is not a quick-serve window task.
                        // It is left for the serve-time and lose-limit checks.
                        if(CuisineTasks.taskdata[i].T_count!=0)
                        {
                            // Checking is skipped until at least T_count customers have been
                            // served, which keeps both servetimes indices at 0 or above.
                            if(customerServed >= CuisineTasks.taskdata[i].T_count)
                            {
                                // The window covers the last T_count serves, from the oldest one
                                // in it to the newest. With servetimes [2, 5, 9, 12],
                                // customerServed 4 and T_count 3, the newest is servetimes[3] = 12
                                // and the oldest is servetimes[4 - 3] = servetimes[1] = 5, so time
                                // = 7. This relies on servetimes holding at least customerServed
                                // entries, one per served customer, in serve order.
                                currentserveTime = servetimes[customerServed - 1];
                                // Subtracting servetimes[customerServed - T_count] makes the
                                // window span exactly T_count entries, newest included. When
                                // T_count is 1, both indices are the same entry and time is 0.
                                time = currentserveTime - servetimes[customerServed - CuisineTasks.taskdata[i].T_count];
                                // T_time of zero turns the speed check off even when T_count is
                                // set.
                                if (CuisineTasks.taskdata[i].T_time != 0)
                                {
                                    // At-most comparison: a window lasting exactly T_time seconds
                                    // completes the task.
                                    if (time <= CuisineTasks.taskdata[i].T_time)
                                    {
                                        // A zero span cannot complete the task. That covers
                                        // T_count of 1, and any window whose serves share one
                                        // recorded time.
                                        if (time !=0 )
                                        {
                                            //Success
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            // Continuing the window example, a span of 7 against a
                                            // T_time of 8 reaches this point and completes the
                                            // task.
                                            UITasks.instance.updateTaskPercent(1, true);
                                            // The description is appended even while another toast
                                            // is running, and the text then waits in the list.
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            // Saving inside the loop means each window task that
                                            // passes in this call is saved as it completes.
                                            meGameController.getInstance.Save();
                                            string screenstate2 = meGameController.instance.screenstate.ToString();
                                            // num52 is the one-based XP index and num62 is the
                                            // last level played, both read at completion time.
                                            int num52 = meGameController.instance.currentXpIndex + 1;
                                            int num62 = meGameController.playerData.lastlevelplayed;
                                            string userID2 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num52, cuisineID, screenstate2, num62, CuisineTasks.taskdata[i].description, userID2);
                                        }
                                    }
                                   
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Star tasks are checked at the moment of the call, so this should run after the level's stars
    /// are stored in levelInfo.
    /// </summary>
    public void CheckLevelStars()
    {
        // The three counters are shared by every star task in the call. stageWidth and
        // completedStars are cleared per task below, and totalLevelStars is recomputed before each
        // comparison.
        int stageWidth = 0, completedStars = 0,totalLevelStars=0;
        if (CuisineTasks != null)
        {
            for (int i=0;i<CuisineTasks.NumberOfTasks;i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Only type 6 tasks are star or streak tasks, and any other type is skipped by
                    // this check.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 6)
                    {
                        // A zero T_stars marks a type 6 task that has no star target. Such a task
                        // is left to the streak check, which reads T_count.
                        if (CuisineTasks.taskdata[i].T_stars != 0)
                        {
                            // Stars are only summed once the player has completed up to the
                            // stage's last level. Earlier calls leave the task open without
                            // reading levelInfo.
                            if(meGameController.playerData.completedlevel.completedLevel >= CuisineTasks.taskdata[i].T_end)
                            {
                                // Clearing both counters here keeps a second star task in the same
                                // call from starting out with the first task's sum.
                                stageWidth = 0;
                                completedStars = 0;
                                // The stage is inclusive at both ends. T_start 2, T_end 4 and
                                // T_stars 3 give a width of 3 levels and a target of 9 stars.
                                stageWidth = CuisineTasks.taskdata[i].T_end - CuisineTasks.taskdata[i].T_start + 1;
                                totalLevelStars = stageWidth * CuisineTasks.taskdata[i].T_stars;
                                // stageWidth can be zero or negative only if T_end is below
                                // T_start. A negative width skips the sum loop, and so does zero.
                                if(stageWidth != 0)
                                {
                                    // completedStars is cleared again just before the sum. The
                                    // earlier reset has already left it at 0, so this has no
                                    // further effect on the result.
                                    completedStars = 0;
                                    // j walks levelInfo from index T_start - 1 up to T_end - 1, so
                                    // levelInfo must hold at least T_end entries. With T_start 2
                                    // and T_end 4, the indices read are 1, 2 and 3.
                                    for(int j=0;j<stageWidth;j++)
                                    {
                                        // Level n is levelInfo[n - 1]; stars over T_stars on a
                                        // level count as T_stars.
                                        completedStars += Mathf.Min(meGameController.getInstance.CurrentCusineStack.levelInfo[CuisineTasks.taskdata[i].T_start - 1 + j].levelStars, CuisineTasks.taskdata[i].T_stars);

                                    }

                                    // Completion needs exact equality with width times T_stars, so
                                    // every level in the stage must hold at least T_stars stars. One
                                    // level short gives 8 of 9 and the task stays open.
                                    if(totalLevelStars == completedStars)
                                    {
                                        //success
                                        meGameController.getInstance.CurrentCusineStack.SetTaskState(i,1);
                                        // A star task closes only once its whole stage qualifies.
                                        // That can happen on any call made after the stage's last
                                        // level has its stars stored.
                                        UITasks.instance.updateTaskPercent(1, true);
                                        UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                        if (!UITasks.instance.isAnyTaskCompleted)
                                        {
                                            UITasks.instance.setToast();
                                        }
                                        // Save runs right after the star task's state is set,
                                        // within the same call that counted the stars.
                                        meGameController.getInstance.Save();
                                        string screenstate18 = meGameController.instance.screenstate.ToString();
                                        // The analytics call records the current XP index, not the
                                        // stage's levels, so the event does not say which stage
                                        // was finished.
                                        int num75 = meGameController.instance.currentXpIndex + 1;
                                        int num85 = meGameController.playerData.lastlevelplayed;
                                        string userID18 = meGameController.playerData.userID;
                                        meAnalyticsManager.instance.Set_Task_completed(num75, cuisineID, screenstate18, num85, CuisineTasks.taskdata[i].description, userID18);
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// LevelWonInRaw is read from the current cuisine stack. This check does not change it.
    /// </summary>
    public void Task_CheckNumberOFLevelWonInRaw()
    {
        if(CuisineTasks != null)
        {
            for(int i=0;i<CuisineTasks.NumberOfTasks;i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Type 6 covers both star tasks, set through T_stars, and win-streak tasks,
                    // set through T_count. Each check reads only its own field.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 6)
                    {
                        // A zero T_count marks a type 6 task that has no streak target. Such a
                        // task is left to CheckLevelStars, which reads T_stars.
                        if (CuisineTasks.taskdata[i].T_count != 0)
                        {
                            // The streak is compared with at-least. A streak already over T_count
                            // when this check first runs completes the task at once.
                            if(meGameController.getInstance.CurrentCusineStack.LevelWonInRaw >= CuisineTasks.taskdata[i].T_count)
                            {
                                //success
                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i,1);
                                // Example: with T_count 3, a LevelWonInRaw of 3 or more reaches
                                // this point and completes the task.
                                UITasks.instance.updateTaskPercent(1, true);
                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                if (!UITasks.instance.isAnyTaskCompleted)
                                {
                                    UITasks.instance.setToast();
                                }
                                meGameController.getInstance.Save();
                                string screenstate19 = meGameController.instance.screenstate.ToString();
                                // The analytics call comes last. It runs after the state, UI,
                                // toast and save steps for this task.
                                int num76 = meGameController.instance.currentXpIndex + 1;
                                int num86 = meGameController.playerData.lastlevelplayed;
                                string userID19 = meGameController.playerData.userID;
                                meAnalyticsManager.instance.Set_Task_completed(num76, cuisineID, screenstate19, num86, CuisineTasks.taskdata[i].description, userID19);
                            }
                        }
                    }
                }
            }
        }
    }
    //Decore-L
    public void Task_DecoreUpgrades(int id, int insID)
    {
        // Checks decor upgrade tasks, which are type 3, after decor id is upgraded at instance
        // insID. Only the single-item rule reads id and insID. The other rules scan instance slots
        // 0 to 3 of every listed item on each call. The two counters are shared across tasks and
        // set again by each case before use.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    if (CuisineTasks.taskdata[i].TaskTypeID == 3)
                    {
                        // A zero T_Upgrades leaves a type 3 task without a level target, and the
                        // task is skipped.
                        if (CuisineTasks.taskdata[i].T_Upgrades != 0)
                        {
                            // QuantityTypeID chooses the rule: 0 is one item, 1 and 3 need all
                            // listed items, and 2 needs any item, or a sum when Combination is
                            // set.
                            switch (CuisineTasks.taskdata[i].QuantityTypeID)
                            {
                                #region  
                                // QuantityTypeID 0 is the single-item rule. It reads T_ItemID[0],
                                // so such a task must list at least one decor item.
                                case 0:
                                    // Single-item tasks react only when the upgraded decor id is
                                    // the task's first item, and read the level of the instance
                                    // given by insID alone.
                                    if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                    {
                                        // getDecoreCurrentLevel is keyed by both decor id and
                                        // instance, so the same id at a different instance is
                                        // judged by that instance's level.
                                        if (meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(id, insID) >= CuisineTasks.taskdata[i].T_Upgrades)
                                        {
                                            // Example: a task for decor 5 with T_Upgrades 2
                                            // completes when instance 1 of decor 5 is upgraded to
                                            // level 2. An upgrade of decor 6 does not reach this
                                            // line.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            // The save comes after the toast steps, so the UI has
                                            // already been told about the completion when Save
                                            // runs.
                                            meGameController.getInstance.Save();
                                            string screenstate4 = meGameController.instance.screenstate.ToString();
                                            int num54 = meGameController.instance.currentXpIndex + 1;
                                            int num64 = meGameController.playerData.lastlevelplayed;
                                            string userID4 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num54, cuisineID, screenstate4, num64, CuisineTasks.taskdata[i].description, userID4);
                                        }
                                    }
                                    break;
                                #endregion
                                #region
                                case 1:
                                    // tempCounter is cleared per task because the same variable
                                    // serves every task in the loop.
                                    tempCounter = 0;
                                    // Example: items [4, 9] with T_Upgrades 2 need some instance
                                    // of 4 and some instance of 9 at level 2 or more. Slot levels
                                    // {1,2,0,0} and {0,0,0,1} count 1 of 2, and the task stays
                                    // open.
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    for (int j = 0; j < tempCount; j++)
                                    {
                                        // Each decor item is checked across instance slots 0 to 3.
                                        // One instance at the required level is enough for that
                                        // item to count once, and the break stops it being counted
                                        // again.
                                        for (int k = 0; k < 4; k++)
                                        {
                                            if (meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(CuisineTasks.taskdata[i].T_ItemID[j], k) >= CuisineTasks.taskdata[i].T_Upgrades)
                                            {
                                                //For AND
                                                tempCounter++;
                                                break;
                                            }
                                        }
                                    }
                                    // AND rule: every listed item must have an instance at the
                                    // level. An empty T_ItemID gives 0 == 0, which completes the
                                    // task at once.
                                    if (tempCount == tempCounter)
                                    {
                                        // At this point every listed decor item has at least one
                                        // instance at the required level.
                                        meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                        UITasks.instance.updateTaskPercent(1, true);
                                        UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                        if (!UITasks.instance.isAnyTaskCompleted)
                                        {
                                            UITasks.instance.setToast();
                                        }
                                        meGameController.getInstance.Save();
                                        string screenstate5 = meGameController.instance.screenstate.ToString();
                                        int num56 = meGameController.instance.currentXpIndex + 1;
                                        int num66 = meGameController.playerData.lastlevelplayed;
                                        string userID5 = meGameController.playerData.userID;
                                        meAnalyticsManager.instance.Set_Task_completed(num56, cuisineID, screenstate5, num66, CuisineTasks.taskdata[i].description, userID5);
                                    }
                                    break;
                                #endregion
                                #region
                                // Case 2 reads Combination to choose between the OR rule and the
                                // summed rule.
                                case 2:
                                    tempCounter = 0;
                                    // tempCount is the number of listed decor items and bounds the
                                    // item loop in both branches below.
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;

                                    if (!CuisineTasks.taskdata[i].Combination)
                                    {
                                        for (int l = 0; l < tempCount; l++)
                                        {
                                            // The instance loop stops at the first qualifying
                                            // slot. The outer check then decides whether the item
                                            // loop can stop too.
                                            for (int m = 0; m < 4; m++)
                                            {
                                                // The comparison is at-least, so an instance exactly
                                                // at T_Upgrades qualifies.
                                                if (meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(CuisineTasks.taskdata[i].T_ItemID[l], m) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For OR
                                                    tempCounter++;
                                                    break;
                                                }
                                            }
                                            // OR rule: the first item with a qualifying instance
                                            // is enough, so the item loop stops as soon as the
                                            // counter is 1.
                                            if (tempCounter == 1)
                                                break;
                                        }
                                        // tempCounter is only 0 or 1 here, since the item loop
                                        // breaks as soon as it becomes 1.
                                        if(tempCounter == 1)
                                        {
                                            // Example: items [4, 9] with T_Upgrades 3 complete
                                            // here if any single instance of either item is at
                                            // level 3 or more.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate6 = meGameController.instance.screenstate.ToString();
                                            int num57 = meGameController.instance.currentXpIndex + 1;
                                            int num67 = meGameController.playerData.lastlevelplayed;
                                            string userID6 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num57, cuisineID, screenstate6, num67, CuisineTasks.taskdata[i].description, userID6);
                                        }
                                    }
                                    else
                                    {
                                        // The sum starts at 0 for this task, and slots at level 0
                                        // add nothing to it.
                                        int tempdesire_count = 0;
                                        for (int n = 0; n < tempCount; n++)
                                        {
                                            for (int o = 0; o < 4; o++)
                                            {
                                                // Combination sums the current levels of all four
                                                // instance slots of every listed item and compares
                                                // the total with T_Upgrades. Two items with slot
                                                // levels {2,1,0,0} and {3,0,0,0} sum to 6.
                                                tempdesire_count += meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(CuisineTasks.taskdata[i].T_ItemID[n], o);
                                            }
                                        }
                                        // With T_Upgrades 6, the two items in the example above
                                        // sum to exactly 6 and the task completes.
                                        if (tempdesire_count >= CuisineTasks.taskdata[i].T_Upgrades)
                                        {
                                            // A summed task needs no single instance at
                                            // T_Upgrades. Only the total across all slots and
                                            // items counts.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate7 = meGameController.instance.screenstate.ToString();
                                            int num58 = meGameController.instance.currentXpIndex + 1;
                                            int num68 = meGameController.playerData.lastlevelplayed;
                                            string userID7 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num58, cuisineID, screenstate7, num68, CuisineTasks.taskdata[i].description, userID7);
                                        }
                                    }

                                    break;
                                #endregion

                                #region
                                case 3:
                                    // tempCount is the match count in this case, and it starts at
                                    // 0 for each task.
                                    tempCount = 0;
                                    // The counter names are swapped in this case: tempCounter
                                    // holds the item count and tempCount holds the matches. The
                                    // AND test at the end works the same as in case 1.
                                    tempCounter = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    for (int j = 0; j < tempCounter; j++)
                                    {
                                        for (int k = 0; k < 4; k++)
                                        {
                                            // One of the four slots at T_Upgrades or above is
                                            // enough to add the item once before the break.
                                            if (meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(CuisineTasks.taskdata[i].T_ItemID[j], k) >= CuisineTasks.taskdata[i].T_Upgrades)
                                            {
                                                //For AND
                                                tempCount++;
                                                break;
                                            }
                                        }

                                    }
                                    // Example: three listed items, two of them with a qualifying
                                    // instance, give 3 == 2, which is false, and the task stays
                                    // open.
                                    if (tempCounter == tempCount)
                                    {
                                        // Cases 1 and 3 complete on the same data, so a task
                                        // behaves the same under either QuantityTypeID.
                                        meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                        UITasks.instance.updateTaskPercent(1, true);
                                        UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                        if (!UITasks.instance.isAnyTaskCompleted)
                                        {
                                            UITasks.instance.setToast();
                                        }
                                        meGameController.getInstance.Save();
                                        string screenstate8 = meGameController.instance.screenstate.ToString();
                                        int num59 = meGameController.instance.currentXpIndex + 1;
                                        int num69 = meGameController.playerData.lastlevelplayed;
                                        string userID8 = meGameController.playerData.userID;
                                        meAnalyticsManager.instance.Set_Task_completed(num59, cuisineID, screenstate8, num69, CuisineTasks.taskdata[i].description, userID8);
                                    }
                                    break;
                                    #endregion
                            }
                        }
                    }
                }
            }
        }
    }
    #region
    /// <summary>
    /// The id passed in matters only for the single-item rule. The other rules re-check every
    /// listed appliance on each call.
    /// </summary>
    public void Task_MarketApplianceUpgrades(int id)
    {
        // Checks appliance upgrade tasks, which are type 2 with a T_Upgrades target, after
        // appliance id is upgraded. Levels come from getUpgradeLevel with ApplianceUpgrade. In
        // cuisine index 1, items 1 and 2 use a stricter test in every rule.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Type 2 also covers busy-station tasks, which are told apart by T_busy in
                    // Task_CheckBusyStations.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 2)
                    {
                        if (CuisineTasks.taskdata[i].T_Upgrades != 0)
                        {
                            switch (CuisineTasks.taskdata[i].QuantityTypeID)
                            {
                                #region 
                                case 0:
                                    // tempCounter records whether the single item passed, and it
                                    // is cleared per task.
                                    tempCounter = 0;

                                    // Single-item appliance tasks react only when the upgraded id
                                    // is the task's first item. Upgrades to other items leave the
                                    // task unchecked.
                                    if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                    {
                                        // In cuisine index 1, appliance items 1 and 2 must exceed
                                        // T_Upgrades rather than reach it. Every other item, and
                                        // every item in other cuisines, completes at T_Upgrades or
                                        // above.
                                        if (UIWorldMap.CurrentCuisineIndex == 1)
                                        {
                                            // Example: in cuisine index 1, with item 2 and
                                            // T_Upgrades 3, level 3 leaves the task open and level
                                            // 4 completes it. Item 5 in the same cuisine completes
                                            // at level 3.
                                            if (CuisineTasks.taskdata[i].T_ItemID[0] == 1 || CuisineTasks.taskdata[i].T_ItemID[0] == 2)
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[0]) > CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    tempCounter++;
                                                }
                                            }
                                            else
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[0]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    tempCounter++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Outside cuisine index 1, the first listed item
                                            // completes at T_Upgrades or above, whatever its id.
                                            if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[0]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                            {
                                                tempCounter++;
                                            }
                                        }
                                        // tempCounter is at most 1 here, so this is the pass or
                                        // fail of the test above.
                                        if (tempCounter == 1)
                                        {
                                            // Completion follows only from the single test above,
                                            // however many items the task lists.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate9 = meGameController.instance.screenstate.ToString();
                                            int num510 = meGameController.instance.currentXpIndex + 1;
                                            int num610 = meGameController.playerData.lastlevelplayed;
                                            string userID9 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num510, cuisineID, screenstate9, num610, CuisineTasks.taskdata[i].description, userID9);
                                        }
                                    }
                                    break;
                                #endregion
                                #region
                                case 1:
                                    tempCounter = 0;
                                    // tempCount is the number of listed appliances, and
                                    // tempCounter counts those that pass their test.
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    // AND over appliances: the cuisine-1 rule for items 1 and 2
                                    // applies to each listed item separately.
                                    for (int i5 = 0; i5 < tempCount; i5++)
                                    {
                                        // UIWorldMap.CurrentCuisineIndex is read through the type
                                        // name for every item, so each item is judged by the
                                        // cuisine index current at the time of this call.
                                        if (UIWorldMap.CurrentCuisineIndex == 1)
                                        {
                                            if (CuisineTasks.taskdata[i].T_ItemID[i5] == 1 || CuisineTasks.taskdata[i].T_ItemID[i5] == 2)
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) > CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    tempCounter++;
                                                }
                                            }
                                            else
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For AND
                                                    tempCounter++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Outside cuisine index 1, every listed appliance uses
                                            // the at-least test.
                                            if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                    }
                                    // With an empty item list both counts are 0, so the task
                                    // completes at the first appliance upgrade event.
                                    if (tempCount == tempCounter)
                                    {
                                        // Example: appliances [1, 3] with T_Upgrades 2 in cuisine
                                        // index 1 complete when item 1 is at level 3 and item 3 is
                                        // at level 2.
                                        meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                        UITasks.instance.updateTaskPercent(1, true);
                                        UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                        if (!UITasks.instance.isAnyTaskCompleted)
                                        {
                                            UITasks.instance.setToast();
                                        }
                                        meGameController.getInstance.Save();
                                        string screenstate10 = meGameController.instance.screenstate.ToString();
                                        int num511 = meGameController.instance.currentXpIndex + 1;
                                        int num611 = meGameController.playerData.lastlevelplayed;
                                        string userID10 = meGameController.playerData.userID;
                                        meAnalyticsManager.instance.Set_Task_completed(num511, cuisineID, screenstate10, num611, CuisineTasks.taskdata[i].description, userID10);
                                    }
                                    break;
                                #endregion
                                #region
                                case 2:
                                    tempCounter = 0;
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    if (!CuisineTasks.taskdata[i].Combination)
                                    {

                                        // The item loop stops at the first appliance that passes,
                                        // so later items are not read.
                                        for (int i5 = 0; i5 < tempCount; i5++)
                                        {
                                            if (UIWorldMap.CurrentCuisineIndex == 1)
                                            {
                                                if (CuisineTasks.taskdata[i].T_ItemID[i5] == 1 || CuisineTasks.taskdata[i].T_ItemID[i5] == 2)
                                                {
                                                    // OR over appliances: the first item that passes
                                                    // ends the loop with tempCounter at 1.
                                                    if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) > CuisineTasks.taskdata[i].T_Upgrades)
                                                    {
                                                        //For OR
                                                        tempCounter++;
                                                        // This break leaves the item loop, not the switch,
                                                        // so the tempCounter test after the loop still runs.
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                    {
                                                        //For OR
                                                        tempCounter++;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For OR
                                                    tempCounter++;
                                                    break;
                                                }
                                            }
                                        }

                                        // tempCounter only ever reaches 1 because every increment
                                        // is followed by a break.
                                        if (tempCounter == 1)
                                        {
                                            // Example: appliances [1, 4] with T_Upgrades 2,
                                            // outside cuisine index 1, complete here once either
                                            // one is at level 2.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate11 = meGameController.instance.screenstate.ToString();
                                            int num512 = meGameController.instance.currentXpIndex + 1;
                                            int num612 = meGameController.playerData.lastlevelplayed;
                                            string userID11 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num512, cuisineID, screenstate11, num612, CuisineTasks.taskdata[i].description, userID11);
                                        }

                                    }
                                    else
                                    {
                                        // Combination adds the upgrade levels of the listed
                                        // appliances and compares the total with T_Upgrades.
                                        int tempdesire_count = 0;
                                        // The sum takes every listed appliance. The one exception
                                        // is items 1 and 2 in cuisine index 1 at level 1 or below,
                                        // which add nothing.
                                        for (int i5 = 0; i5 < tempCount; i5++)
                                        {
                                            if (UIWorldMap.CurrentCuisineIndex == 1)
                                            {
                                                if (CuisineTasks.taskdata[i].T_ItemID[i5] == 1 || CuisineTasks.taskdata[i].T_ItemID[i5] == 2)
                                                {
                                                    // In cuisine index 1, items 1 and 2 add only when
                                                    // their level is above 1.
                                                    if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) > 1)
                                                    {
                                                        // getUpgradeLevel is read a second time for the
                                                        // value to add. Example: in cuisine index 1, levels
                                                        // 1 and 3 for items 1 and 2 add only the 3.
                                                        tempdesire_count += meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]);
                                                    }
                                                }
                                                else
                                                {
                                                    // In cuisine index 1, every other appliance adds its
                                                    // level with no threshold, including level 0.
                                                    tempdesire_count += meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]);
                                                }
                                            }
                                            else
                                            {
                                                // In every other cuisine, all listed appliances add
                                                // their levels with no threshold.
                                                tempdesire_count += meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]);
                                            }
                                        }
                                        // The combined count is compared with T_Upgrades using
                                        // at-least. If no item added anything, tempdesire_count
                                        // stays 0 and completes only when T_Upgrades is 0 or less,
                                        // which the check further up excludes.
                                        if (tempdesire_count >= CuisineTasks.taskdata[i].T_Upgrades)
                                        {
                                            // Example: outside cuisine index 1, appliance levels 2
                                            // and 3 sum to 5, which completes a T_Upgrades of 5.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);

                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate12 = meGameController.instance.screenstate.ToString();
                                            int num513 = meGameController.instance.currentXpIndex + 1;
                                            int num613 = meGameController.playerData.lastlevelplayed;
                                            string userID12 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num513, cuisineID, screenstate12, num613, CuisineTasks.taskdata[i].description, userID12);

                                        }
                                    }

                                    break;
                                #endregion
                                #region
                                case 3:
                                    tempCounter = 0;
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    for (int i5 = 0; i5 < tempCount; i5++)
                                    {
                                        if (UIWorldMap.CurrentCuisineIndex == 1)
                                        {
                                            if (CuisineTasks.taskdata[i].T_ItemID[i5] == 1 || CuisineTasks.taskdata[i].T_ItemID[i5] == 2)
                                            {
                                                // Case 3 uses the same AND test as case 1, including
                                                // the stricter rule for items 1 and 2 in cuisine
                                                // index 1.
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) > CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For AND
                                                    tempCounter++;
                                                }
                                            }
                                            else
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For AND
                                                    tempCounter++;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, CuisineTasks.taskdata[i].T_ItemID[i5]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                    }

                                    // For the same data, case 3 gives the same result as case 1,
                                    // item by item, including the stricter cuisine-1 test.
                                    if (tempCount == tempCounter)
                                    {
                                        meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                        UITasks.instance.updateTaskPercent(1, true);
                                        UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                        if (!UITasks.instance.isAnyTaskCompleted)
                                        {
                                            UITasks.instance.setToast();
                                        }
                                        meGameController.getInstance.Save();
                                        string screenstate13 = meGameController.instance.screenstate.ToString();
                                        int num514 = meGameController.instance.currentXpIndex + 1;
                                        int num614 = meGameController.playerData.lastlevelplayed;
                                        string userID13 = meGameController.playerData.userID;
                                        meAnalyticsManager.instance.Set_Task_completed(num514, cuisineID, screenstate13, num614, CuisineTasks.taskdata[i].description, userID13);
                                    }
                                    break;
                                    #endregion
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// The same rule layout as the appliance check, without any cuisine-specific rule.
    /// </summary>
    public void Task_MarketIngrediantUpgrades(int id)
    {
        // Checks ingredient upgrade tasks after ingredient id is upgraded. Levels are read with
        // getUpgradeLevel and FoodUpgrade, with no cuisine-specific thresholds.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Type 1 is the food task type, and this check takes only the ingredient
                    // subtype.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 1)
                    {
                        // Food tasks split on FoodSubtype: 1 is ingredient-based (upgrades here,
                        // burns in the burn count check) and 0 is product-based (served and burnt
                        // products).
                        if (CuisineTasks.taskdata[i].FoodSubtype == 1)
                        {
                            // This repeats the test on the line above and is always true here.
                            if (CuisineTasks.taskdata[i].FoodSubtype == 1)
                            {
                                // A zero T_Upgrades means the ingredient task has no upgrade
                                // target, so this check skips it.
                                if (CuisineTasks.taskdata[i].T_Upgrades != 0)
                                {
                                    switch (CuisineTasks.taskdata[i].QuantityTypeID)
                                    {
                                        #region 
                                        // Case 0 reads T_ItemID[0], so a single-item task must
                                        // list one ingredient.
                                        case 0:
                                            // Single-item ingredient tasks react only to an
                                            // upgrade of their first listed item.
                                            if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, CuisineTasks.taskdata[i].T_ItemID[0]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    // Example: ingredient 6 with T_Upgrades 3 completes
                                                    // when ingredient 6 is upgraded to level 3. An
                                                    // upgrade of another ingredient does not reach this
                                                    // line, even if ingredient 6 is already at level 3.
                                                    meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                    //Success
                                                    UITasks.instance.updateTaskPercent(1, true);
                                                    UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                    if (!UITasks.instance.isAnyTaskCompleted)
                                                    {
                                                        UITasks.instance.setToast();
                                                    }
                                                    meGameController.getInstance.Save();
                                                    string screenstate14 = meGameController.instance.screenstate.ToString();
                                                    int num515 = meGameController.instance.currentXpIndex + 1;
                                                    int num615 = meGameController.playerData.lastlevelplayed;
                                                    string userID14 = meGameController.playerData.userID;
                                                    meAnalyticsManager.instance.Set_Task_completed(num515, cuisineID, screenstate14, num615, CuisineTasks.taskdata[i].description, userID14);
                                                }
                                            }
                                            break;
                                        #endregion
                                        #region
                                        case 1:
                                            tempCounter = 0;
                                            // tempCount is the number of listed ingredients. An
                                            // empty list gives 0 == 0 and completes on the first
                                            // ingredient upgrade.
                                            tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                            for (int i6 = 0; i6 < tempCount; i6++)
                                            {
                                                // AND over ingredients: every listed ingredient's
                                                // food upgrade level must reach T_Upgrades.
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, CuisineTasks.taskdata[i].T_ItemID[i6]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For AND
                                                    tempCounter++;
                                                }
                                            }
                                            if (tempCount == tempCounter)
                                            {
                                                // Example: ingredients [2, 5] with T_Upgrades 2 at
                                                // levels 2 and 1 count 1 of 2, so the task waits for
                                                // a later upgrade call.
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                //Success
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                meGameController.getInstance.Save();
                                                string screenstate15 = meGameController.instance.screenstate.ToString();
                                                int num517 = meGameController.instance.currentXpIndex + 1;
                                                int num616 = meGameController.playerData.lastlevelplayed;
                                                string userID15 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num517, cuisineID, screenstate15, num616, CuisineTasks.taskdata[i].description, userID15);
                                            }
                                            break;
                                        #endregion
                                        #region
                                        case 2:
                                            tempCounter = 0;
                                            tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                            if (!CuisineTasks.taskdata[i].Combination)
                                            {
                                                for (int i6 = 0; i6 < tempCount; i6++)
                                                {
                                                    // OR over ingredients: the loop stops at the first
                                                    // ingredient that reaches T_Upgrades.
                                                    if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, CuisineTasks.taskdata[i].T_ItemID[i6]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                    {
                                                        //For OR
                                                        tempCounter++;
                                                        break;
                                                    }
                                                }
                                                // tempCounter is 0 or 1 here, since the loop breaks
                                                // on its first increment.
                                                if (tempCounter == 1)
                                                {
                                                    meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                    //Success
                                                    UITasks.instance.updateTaskPercent(1, true);
                                                    UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                    if (!UITasks.instance.isAnyTaskCompleted)
                                                    {
                                                        UITasks.instance.setToast();
                                                    }
                                                    meGameController.getInstance.Save();
                                                    string screenstate16 = meGameController.instance.screenstate.ToString();
                                                    int num518 = meGameController.instance.currentXpIndex + 1;
                                                    int num617 = meGameController.playerData.lastlevelplayed;
                                                    string userID16 = meGameController.playerData.userID;
                                                    meAnalyticsManager.instance.Set_Task_completed(num518, cuisineID, screenstate16, num617, CuisineTasks.taskdata[i].description, userID16);
                                                }

                                            }
                                            else
                                            {
                                                // The total starts at 0 for this task only.
                                                int tempdesire_count = 0;
                                                for (int i6 = 0; i6 < tempCount; i6++)
                                                {
                                                    // Combination sums the food upgrade levels of all
                                                    // listed ingredients. Levels of 2 and 3 reach a
                                                    // T_Upgrades of 5.
                                                    tempdesire_count += meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, CuisineTasks.taskdata[i].T_ItemID[i6]);
                                                }
                                                if (tempdesire_count >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    // A summed ingredient task can complete on an
                                                    // upgrade of any listed ingredient, because the
                                                    // whole list is re-read on each call.
                                                    meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                    //Success
                                                    UITasks.instance.updateTaskPercent(1, true);
                                                    UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                    if (!UITasks.instance.isAnyTaskCompleted)
                                                    {
                                                        UITasks.instance.setToast();
                                                    }
                                                    meGameController.getInstance.Save();
                                                    string screenstate17 = meGameController.instance.screenstate.ToString();
                                                    int num519 = meGameController.instance.currentXpIndex + 1;
                                                    int num618 = meGameController.playerData.lastlevelplayed;
                                                    string userID17 = meGameController.playerData.userID;
                                                    meAnalyticsManager.instance.Set_Task_completed(num519, cuisineID, screenstate17, num618, CuisineTasks.taskdata[i].description, userID17);
                                                }
                                            }

                                            break;
                                        #endregion

                                        #region
                                        case 3:
                                            tempCounter = 0;
                                            tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                            for (int i6 = 0; i6 < tempCount; i6++)
                                            {
                                                if (meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, CuisineTasks.taskdata[i].T_ItemID[i6]) >= CuisineTasks.taskdata[i].T_Upgrades)
                                                {
                                                    //For AND
                                                    tempCounter++;
                                                }
                                            }
                                            // This is the same test as case 1: every listed
                                            // ingredient must be at T_Upgrades or above.
                                            if (tempCount == tempCounter)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                //Success
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                meGameController.getInstance.Save();
                                                string screenstate18 = meGameController.instance.screenstate.ToString();
                                                int num520 = meGameController.instance.currentXpIndex + 1;
                                                int num619 = meGameController.playerData.lastlevelplayed;
                                                string userID18 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num520, cuisineID, screenstate18, num619, CuisineTasks.taskdata[i].description, userID18);
                                            }

                                            break;
                                            #endregion
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// Each call checks every open product-served task of the cuisine. For single-item tasks only
    /// the served id is checked.
    /// </summary>
    public void Task_CheckProductsServed(int id)
    {
        // Checks product serve-count tasks after product id is served. Serve counts come from
        // getProductServeCount applied to tempServeData entries chosen by item id.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Only food tasks, type 1, are candidates for serve counts.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 1)
                    {
                        // FoodSubtype 0 selects product tasks. Ingredient tasks are handled by the
                        // upgrade and burn checks.
                        if (CuisineTasks.taskdata[i].FoodSubtype == 0)
                        {
                            // A served-count task has a T_serve and no time limit. Food tasks with
                            // T_time set belong to the quick-products check instead, and burn tasks
                            // to the burn check.
                            if (CuisineTasks.taskdata[i].T_time == 0 && CuisineTasks.taskdata[i].T_serve != 0) //Return if time is not 0
                            {

                                // QuantityTypeID picks one of the same rules as the upgrade
                                // checks: single item, AND, OR or sum, and AND again.
                                switch (CuisineTasks.taskdata[i].QuantityTypeID)
                                {
                                    #region 
                                    case 0:
                                        // Case 0 reads T_ItemID[0], so a single-product task must
                                        // list one product.
                                        if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                        {
                                            // The single-item case looks up tempServeData by the
                                            // incoming id, which equals the task's first item
                                            // after the check above.
                                            if (meGameController.getInstance.getProductServeCount(meGameController.getInstance.tempServeData[id]) >= CuisineTasks.taskdata[i].T_serve)
                                            {
                                                //Success
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                // Example: product 3 with T_serve 5 completes on a
                                                // serve of product 3 once its serve count reaches 5.
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                meGameController.getInstance.Save();
                                                string screenstate19 = meGameController.instance.screenstate.ToString();
                                                int num521 = meGameController.instance.currentXpIndex + 1;
                                                int num620 = meGameController.playerData.lastlevelplayed;
                                                string userID19 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num521, cuisineID, screenstate19, num620, CuisineTasks.taskdata[i].description, userID19);

                                            }
                                        }
                                        break;
                                    #endregion
                                    #region
                                    case 1:
                                        tempCounter = 0;
                                        // tempCount is the number of listed products, and each
                                        // product is judged on its own serve count.
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            // tempServeData is indexed by item id, so every id in
                                            // T_ItemID must be a valid index into it.
                                            if (meGameController.getInstance.getProductServeCount(meGameController.getInstance.tempServeData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_serve)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // Example: products [1, 2] with T_serve 4 and counts of 4
                                        // and 3 give 1 of 2, and the task stays open.
                                        if (tempCount == tempCounter)
                                        {
                                            //Success
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate20 = meGameController.instance.screenstate.ToString();
                                            int num522 = meGameController.instance.currentXpIndex + 1;
                                            int num621 = meGameController.playerData.lastlevelplayed;
                                            string userID20 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num522, cuisineID, screenstate20, num621, CuisineTasks.taskdata[i].description, userID20);
                                        }

                                        break;
                                    #endregion
                                    #region
                                    case 2:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;

                                        if (!CuisineTasks.taskdata[i].Combination)
                                        {
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // OR: one product served at least T_serve times is
                                                // enough.
                                                if (meGameController.getInstance.getProductServeCount(meGameController.getInstance.tempServeData[CuisineTasks.taskdata[i].T_ItemID[m]]) >= CuisineTasks.taskdata[i].T_serve)
                                                {
                                                    //For OR
                                                    tempCounter++;
                                                    break;
                                                }
                                            }

                                            // tempCounter can only be 0 or 1 here, because of the
                                            // break.
                                            if (tempCounter == 1)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate21 = meGameController.instance.screenstate.ToString();
                                                int num523 = meGameController.instance.currentXpIndex + 1;
                                                int num622 = meGameController.playerData.lastlevelplayed;
                                                string userID21 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num523, cuisineID, screenstate21, num622, CuisineTasks.taskdata[i].description, userID21);
                                            }

                                        }
                                        else
                                        {
                                            // The total starts at 0 and adds the count of every
                                            // listed product.
                                            int tempdesire_count = 0;
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // Combination adds the serve counts of all listed
                                                // products. 4 and 6 serves reach a T_serve of 10.
                                                tempdesire_count += meGameController.getInstance.getProductServeCount(meGameController.getInstance.tempServeData[CuisineTasks.taskdata[i].T_ItemID[m]]);
                                            }
                                            if (tempdesire_count >= CuisineTasks.taskdata[i].T_serve)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate22 = meGameController.instance.screenstate.ToString();
                                                int num524 = meGameController.instance.currentXpIndex + 1;
                                                int num623 = meGameController.playerData.lastlevelplayed;
                                                string userID22 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num524, cuisineID, screenstate22, num623, CuisineTasks.taskdata[i].description, userID22);
                                            }
                                        }

                                        break;
                                    #endregion

                                    #region
                                    case 3:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            if (meGameController.getInstance.getProductServeCount(meGameController.getInstance.tempServeData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_serve)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // Case 3 applies the case 1 test to the same data.
                                        if (tempCount == tempCounter)
                                        {
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //Success
                                            meGameController.getInstance.Save();
                                            string screenstate23 = meGameController.instance.screenstate.ToString();
                                            int num525 = meGameController.instance.currentXpIndex + 1;
                                            int num624 = meGameController.playerData.lastlevelplayed;
                                            string userID23 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num525, cuisineID, screenstate23, num624, CuisineTasks.taskdata[i].description, userID23);
                                        }
                                        break;
                                        #endregion
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region
    /// <summary>
    /// Checks busy-station tasks when the station with this id reports processtime. Only
    /// single-station tasks, QuantityTypeID 0, can complete here, and only on a report for their
    /// first listed station.
    /// </summary>
    public void Task_CheckBusyStations(int id, int processtime)
    {
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    // Type 2 tasks are filtered further by T_busy below.
                    if (CuisineTasks.taskdata[i].TaskTypeID == 2)
                    {
                        // Busy-station tasks share type 2 with appliance upgrades and are told
                        // apart by a non-zero T_busy.
                        if (CuisineTasks.taskdata[i].T_busy != 0)
                        {
                            // Only the single-station rule exists here. Busy tasks with any other
                            // QuantityTypeID are never completed by this check.
                            switch (CuisineTasks.taskdata[i].QuantityTypeID)
                            {
                                case 0:
                                    // Case 0 reads T_ItemID[0], so a busy task must list one
                                    // station.
                                    if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                    {
                                        // processtime is the caller's measure for the station with
                                        // this id, compared with at-least against T_busy.
                                        if (processtime >= CuisineTasks.taskdata[i].T_busy)
                                        {
                                            // Example: station 2 with T_busy 30 completes on a
                                            // report of processtime 30 or more for station 2.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //Success
                                            meGameController.getInstance.Save();
                                            string screenstate24 = meGameController.instance.screenstate.ToString();
                                            int num526 = meGameController.instance.currentXpIndex + 1;
                                            int num625 = meGameController.playerData.lastlevelplayed;
                                            string userID24 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num526, cuisineID, screenstate24, num625, CuisineTasks.taskdata[i].description, userID24);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region
    /// <summary>
    /// Quick-products tasks check how many listed products were served within a T_time span,
    /// reading Quickserveproductsdata from the customer controller.
    /// </summary>
    public void T_CheckQuickProductsServed()
    {
        // These running values are declared once here and reset for each task at the top of the
        // loop.
        float _timeNow = 0;
        float _tempTime = 0;
        float _diffTime = 0;
        float _sumTime = 0;
        int tempCounter;
        int tempCount;
        // The customer controller holds Quickserveproductsdata, the list of served records walked
        // below. Each record carries an ID and a ServeTime.
        meCustomerController customercontroller = meCustomerController.instance;
        if (CuisineTasks != null)
        {
            // Each task index is tested on its own, and a success on one task does not stop the
            // scan of later tasks.
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                // Each task starts its walk with fresh totals, so one task's span does not carry
                // into the next.
                _sumTime = 0;
                _tempTime = 0;
                tempCounter = 0; ;
                _diffTime = 0;
                _timeNow = 0;
                tempCount = 0; ;
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    if (CuisineTasks.taskdata[i].TaskTypeID == 1)
                    {
                        // Only product tasks, FoodSubtype 0, are quick-products candidates.
                        if (CuisineTasks.taskdata[i].FoodSubtype == 0)
                        {
                            // A zero T_time marks a served-count task, which
                            // Task_CheckProductsServed handles.
                            if (CuisineTasks.taskdata[i].T_time != 0)
                            {
                                // Fewer stored records than T_serve can never reach the target, so
                                // the walk is skipped. Records with other IDs still pass this
                                // check.
                                if (customercontroller.Quickserveproductsdata.Count >= CuisineTasks.taskdata[i].T_serve)
                                {
                                    // tempCount is the number of listed products. A record is
                                    // counted once for each listed entry that equals its ID.
                                    tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                    // The walk runs from the newest quick-serve record back toward
                                    // the oldest. The upper bound always holds because k starts at
                                    // Count - 1 and only decreases, so the loop ends only when k
                                    // drops below 0 or a break is hit.
                                    for (int k = customercontroller.Quickserveproductsdata.Count - 1; k < customercontroller.Quickserveproductsdata.Count && k >= 0; k--)
                                    {
                                        // The newest record only seeds the running time. No gap is
                                        // added for it, so _sumTime is still 0 when it is matched
                                        // against the task items.
                                        if (k == customercontroller.Quickserveproductsdata.Count - 1)
                                        {
                                            // The newest record only sets the starting time.
                                            // _sumTime stays 0 for it, so it always lies within
                                            // T_time.
                                            _timeNow = customercontroller.Quickserveproductsdata[k].ServeTime;
                                            _tempTime = customercontroller.Quickserveproductsdata[k].ServeTime;
                                        }
                                        else
                                        {
                                            // Each older record's serve time becomes _timeNow, and
                                            // the gap to the next newer record is taken from it.
                                            _timeNow = customercontroller.Quickserveproductsdata[k].ServeTime;
                                            _diffTime = 0;
                                            // _tempTime holds the serve time of the record one
                                            // step newer, so each step adds the gap between two
                                            // neighbouring records. Serve times of 20, 17 and 12,
                                            // walked newest first, add gaps of 3 and 5, giving
                                            // _sumTime = 8: the span from the record at 12 to the
                                            // newest.
                                            _diffTime = _tempTime - _timeNow;
                                            // Because the gaps chain, _sumTime after any step
                                            // equals the newest serve time minus this record's
                                            // serve time.
                                            _sumTime += _diffTime;
                                            // _tempTime moves back to this record, so the next gap
                                            // starts from it.
                                            _tempTime = customercontroller.Quickserveproductsdata[k].ServeTime;
                                        }
                                        // Every listed entry is compared with this record's ID.
                                        for (int M = 0; M < tempCount; M++)
                                        {
                                            // A record is counted only if its ID is in T_ItemID
                                            // and the span walked so far is within T_time. An ID
                                            // listed twice in T_ItemID counts the same record
                                            // twice.
                                            if (customercontroller.Quickserveproductsdata[k].ID == CuisineTasks.taskdata[i].T_ItemID[M])
                                            {
                                                // Worked example: T_ItemID [3], T_serve 2 and T_time
                                                // 10, with records walked newest first at (ID 3,
                                                // time 20) and (ID 3, time 14). The first counts
                                                // with a span of 0, the second with a span of 6, and
                                                // the count reaches 2 on the second record.
                                                if (_sumTime <= CuisineTasks.taskdata[i].T_time)
                                                {
                                                    tempCounter++;
                                                }
                                            }
                                        }
                                        // Success is checked after every record. The walk stops at
                                        // the first point where T_serve matching records lie
                                        // inside the time span.
                                        if (tempCounter >= CuisineTasks.taskdata[i].T_serve)
                                        {
                                            // In that example the task completes here at the
                                            // second record, without reading any older records.
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //for andd
                                            meGameController.getInstance.Save();
                                            string screenstate25 = meGameController.instance.screenstate.ToString();
                                            int num527 = meGameController.instance.currentXpIndex + 1;
                                            int num626 = meGameController.playerData.lastlevelplayed;
                                            string userID25 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num527, cuisineID, screenstate25, num626, CuisineTasks.taskdata[i].description, userID25);
                                            // Only this task's walk ends here. The outer loop goes
                                            // on to test the remaining tasks.
                                            break;

                                        }
                                        else if (_sumTime > CuisineTasks.taskdata[i].T_time)
                                        {
                                            // While serve times do not fall from older to newer
                                            // records, every gap is zero or more. Once the span is
                                            // past T_time, no older record can bring it back
                                            // within.
                                            break;
                                        }


                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region
    /// <summary>
    /// The burn check for ingredients runs after every burn of the given id.
    /// </summary>
    public void Task_CheckingBurnCount(int id)
    {
        // Checks ingredient burn tasks, reading burn counts with getingburnCount on
        // tempburntingData entries chosen by item id.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    if (CuisineTasks.taskdata[i].TaskTypeID == 1)
                    {
                        // Ingredient burns use tempburntingData and getingburnCount, and product
                        // burns use tempburntprodData and getProductburnCount. Both checks read
                        // T_Burn.
                        if (CuisineTasks.taskdata[i].FoodSubtype == 1)
                        {
                            // A zero T_Burn leaves the ingredient task without a burn target, so
                            // this check skips it.
                            if (CuisineTasks.taskdata[i].T_Burn != 0)
                            {
                                switch (CuisineTasks.taskdata[i].QuantityTypeID)
                                {
                                    #region 
                                    case 0:
                                        // Case 0 reads T_ItemID[0], so a single-ingredient burn
                                        // task must list one ingredient.
                                        if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                        {
                                            // The burn count is looked up by the task's first
                                            // item, which equals the incoming id after the check
                                            // above.
                                            if (meGameController.getInstance.getingburnCount(meGameController.getInstance.tempburntingData[CuisineTasks.taskdata[i].T_ItemID[0]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //Success
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                // Example: ingredient 4 with T_Burn 2 completes on
                                                // the burn of ingredient 4 that brings its count to
                                                // 2.
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                meGameController.getInstance.Save();
                                                string screenstate26 = meGameController.instance.screenstate.ToString();
                                                int num528 = meGameController.instance.currentXpIndex + 1;
                                                int num627 = meGameController.playerData.lastlevelplayed;
                                                string userID26 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num528, cuisineID, screenstate26, num627, CuisineTasks.taskdata[i].description, userID26);
                                            }
                                        }
                                        break;
                                    #endregion
                                    #region
                                    case 1:
                                        tempCounter = 0;
                                        // tempCount is the number of listed ingredients. Each id
                                        // in T_ItemID must be a valid index into tempburntingData.
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            // AND: every listed ingredient must be burnt at least
                                            // T_Burn times.
                                            if (meGameController.getInstance.getingburnCount(meGameController.getInstance.tempburntingData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // Example: ingredients [1, 4] with T_Burn 2 and counts of
                                        // 3 and 1 give 1 of 2, so the task stays open.
                                        if (tempCount == tempCounter)
                                        {
                                            //Success
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate27 = meGameController.instance.screenstate.ToString();
                                            int num529 = meGameController.instance.currentXpIndex + 1;
                                            int num628 = meGameController.playerData.lastlevelplayed;
                                            string userID27 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num529, cuisineID, screenstate27, num628, CuisineTasks.taskdata[i].description, userID27);
                                        }
                                        break;
                                    #endregion
                                    #region
                                    case 2:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;

                                        if (!CuisineTasks.taskdata[i].Combination)
                                        {
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // OR: the first ingredient reaching T_Burn burns
                                                // ends the loop.
                                                if (meGameController.getInstance.getingburnCount(meGameController.getInstance.tempburntingData[CuisineTasks.taskdata[i].T_ItemID[m]]) >= CuisineTasks.taskdata[i].T_Burn)
                                                {
                                                    //For OR
                                                    tempCounter++;
                                                    break;
                                                }
                                            }

                                            // tempCounter is 0 or 1 here, because of the break.
                                            if (tempCounter == 1)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate28 = meGameController.instance.screenstate.ToString();
                                                int num530 = meGameController.instance.currentXpIndex + 1;
                                                int num629 = meGameController.playerData.lastlevelplayed;
                                                string userID28 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num530, cuisineID, screenstate28, num629, CuisineTasks.taskdata[i].description, userID28);
                                            }

                                        }
                                        else
                                        {
                                            int tempdesire_count = 0;
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // Combination totals the burns of all listed
                                                // ingredients against T_Burn.
                                                tempdesire_count += meGameController.getInstance.getingburnCount(meGameController.getInstance.tempburntingData[CuisineTasks.taskdata[i].T_ItemID[m]]);
                                            }
                                            // Example: burns of 1 and 2 against a T_Burn of 3
                                            // reach 3 and complete the task.
                                            if (tempdesire_count >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate29 = meGameController.instance.screenstate.ToString();
                                                int num531 = meGameController.instance.currentXpIndex + 1;
                                                int num630 = meGameController.playerData.lastlevelplayed;
                                                string userID29 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num531, cuisineID, screenstate29, num630, CuisineTasks.taskdata[i].description, userID29);
                                            }
                                        }

                                        break;
                                    #endregion

                                    #region
                                    case 3:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            if (meGameController.getInstance.getingburnCount(meGameController.getInstance.tempburntingData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // Case 3 applies the case 1 test to the same data.
                                        if (tempCount == tempCounter)
                                        {
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //Success
                                            meGameController.getInstance.Save();
                                            string screenstate30 = meGameController.instance.screenstate.ToString();
                                            int num532 = meGameController.instance.currentXpIndex + 1;
                                            int num631 = meGameController.playerData.lastlevelplayed;
                                            string userID30 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num532, cuisineID, screenstate30, num631, CuisineTasks.taskdata[i].description, userID30);
                                        }
                                        break;
                                        #endregion
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region burntproduct
    /// <summary>
    /// The burn check for products runs after every burn of the given id.
    /// </summary>
    public void Task_CheckProdBurnCount(int id)
    {
        // Checks product burn tasks, the FoodSubtype 0 counterpart of the ingredient burn check,
        // using getProductburnCount on tempburntprodData.
        int tempCounter = 0, tempCount = 0;
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    if (CuisineTasks.taskdata[i].TaskTypeID == 1)
                    {
                        // Product tasks are checked here only when T_Burn is set. T_serve and
                        // T_time are read by the served-product checks.
                        if (CuisineTasks.taskdata[i].FoodSubtype == 0)
                        {
                            if (CuisineTasks.taskdata[i].T_Burn != 0)
                            {
                                switch (CuisineTasks.taskdata[i].QuantityTypeID)
                                {
                                    #region 
                                    case 0:
                                        if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                        {
                                            // Product burn counts are indexed by item id, so each
                                            // id in T_ItemID must be within tempburntprodData.
                                            if (meGameController.getInstance.getProductburnCount(meGameController.getInstance.tempburntprodData[CuisineTasks.taskdata[i].T_ItemID[0]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //Success
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                // Example: product 2 with T_Burn 3 completes on the
                                                // burn of product 2 that brings its count to 3.
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                meGameController.getInstance.Save();
                                                string screenstate31 = meGameController.instance.screenstate.ToString();
                                                int num533 = meGameController.instance.currentXpIndex + 1;
                                                int num632 = meGameController.playerData.lastlevelplayed;
                                                string userID31 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num533, cuisineID, screenstate31, num632, CuisineTasks.taskdata[i].description, userID31);
                                            }
                                        }
                                        break;
                                    #endregion
                                    #region
                                    case 1:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            // AND: every listed product must be burnt at least
                                            // T_Burn times.
                                            if (meGameController.getInstance.getProductburnCount(meGameController.getInstance.tempburntprodData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // An empty product list gives 0 == 0 and completes on the
                                        // first product burn.
                                        if (tempCount == tempCounter)
                                        {
                                            //Success
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            meGameController.getInstance.Save();
                                            string screenstate32 = meGameController.instance.screenstate.ToString();
                                            int num534 = meGameController.instance.currentXpIndex + 1;
                                            int num633 = meGameController.playerData.lastlevelplayed;
                                            string userID32 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num534, cuisineID, screenstate32, num633, CuisineTasks.taskdata[i].description, userID32);
                                        }
                                        break;
                                    #endregion
                                    #region
                                    case 2:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;

                                        if (!CuisineTasks.taskdata[i].Combination)
                                        {
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // OR: one product reaching T_Burn burns is enough.
                                                if (meGameController.getInstance.getProductburnCount(meGameController.getInstance.tempburntprodData[CuisineTasks.taskdata[i].T_ItemID[m]]) >= CuisineTasks.taskdata[i].T_Burn)
                                                {
                                                    //For OR
                                                    tempCounter++;
                                                    break;
                                                }
                                            }

                                            // tempCounter is 0 or 1 here, because of the break.
                                            if (tempCounter == 1)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate33 = meGameController.instance.screenstate.ToString();
                                                int num535 = meGameController.instance.currentXpIndex + 1;
                                                int num634 = meGameController.playerData.lastlevelplayed;
                                                string userID33 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num535, cuisineID, screenstate33, num634, CuisineTasks.taskdata[i].description, userID33);
                                            }

                                        }
                                        else
                                        {
                                            int tempdesire_count = 0;
                                            for (int m = 0; m < tempCount; m++)
                                            {
                                                // Combination adds the burn counts of all listed
                                                // products. 2 and 1 burns reach a T_Burn of 3.
                                                tempdesire_count += meGameController.getInstance.getProductburnCount(meGameController.getInstance.tempburntprodData[CuisineTasks.taskdata[i].T_ItemID[m]]);
                                            }
                                            if (tempdesire_count >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                                UITasks.instance.updateTaskPercent(1, true);
                                                UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                                if (!UITasks.instance.isAnyTaskCompleted)
                                                {
                                                    UITasks.instance.setToast();
                                                }
                                                //Success
                                                meGameController.getInstance.Save();
                                                string screenstate34 = meGameController.instance.screenstate.ToString();
                                                int num536 = meGameController.instance.currentXpIndex + 1;
                                                int num635 = meGameController.playerData.lastlevelplayed;
                                                string userID34 = meGameController.playerData.userID;
                                                meAnalyticsManager.instance.Set_Task_completed(num536, cuisineID, screenstate34, num635, CuisineTasks.taskdata[i].description, userID34);
                                            }
                                        }

                                        break;
                                    #endregion

                                    #region
                                    case 3:
                                        tempCounter = 0;
                                        tempCount = CuisineTasks.taskdata[i].T_ItemID.Count;
                                        for (int k = 0; k < tempCount; k++)
                                        {
                                            if (meGameController.getInstance.getProductburnCount(meGameController.getInstance.tempburntprodData[CuisineTasks.taskdata[i].T_ItemID[k]]) >= CuisineTasks.taskdata[i].T_Burn)
                                            {
                                                //For AND
                                                tempCounter++;
                                            }
                                        }
                                        // Case 3 applies the case 1 test to the same data.
                                        if (tempCount == tempCounter)
                                        {
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //Success
                                            meGameController.getInstance.Save();
                                            string screenstate35 = meGameController.instance.screenstate.ToString();
                                            int num537 = meGameController.instance.currentXpIndex + 1;
                                            int num636 = meGameController.playerData.lastlevelplayed;
                                            string userID35 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num537, cuisineID, screenstate35, num636, CuisineTasks.taskdata[i].description, userID35);
                                        }
                                        break;
                                        #endregion
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion
    #region
    /// <summary>
    /// Booster tasks are checked after a booster with this id is served.
    /// </summary>
    public void Task_CheckBoosterServed(int id)
    {
        // Checks booster tasks, which are type 7, after the booster with this id is served.
        if (CuisineTasks != null)
        {
            for (int i = 0; i < CuisineTasks.NumberOfTasks; i++)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState < 1)
                {
                    if (CuisineTasks.taskdata[i].TaskTypeID == 7)
                    {
                        // Booster tasks are type 7 and use T_count as the number of serves needed.
                        if (CuisineTasks.taskdata[i].T_count != 0)
                        {
                            switch (CuisineTasks.taskdata[i].QuantityTypeID)
                            {
                                // Case 0 reads T_ItemID[0], so a booster task must list one
                                // booster.
                                case 0:
                                    // Only a serve of the task's first listed booster triggers the
                                    // check.
                                    if (id == CuisineTasks.taskdata[i].T_ItemID[0])
                                    {
                                        // The count comes from getboosterServeCount for the
                                        // booster just served. Only the single-booster rule exists
                                        // here.
                                        if (meGameController.getInstance.getboosterServeCount(id) >= CuisineTasks.taskdata[i].T_count)
                                        {
                                            //Success
                                            meGameController.getInstance.CurrentCusineStack.SetTaskState(i, 1);
                                            // Example: booster 1 with T_count 3 completes on a
                                            // serve of booster 1 once getboosterServeCount(1)
                                            // returns 3 or more.
                                            UITasks.instance.updateTaskPercent(1, true);
                                            UITasks.instance.CompletedTaskToastText.Add(CuisineTasks.taskdata[i].description);
                                            if (!UITasks.instance.isAnyTaskCompleted)
                                            {
                                                UITasks.instance.setToast();
                                            }
                                            //Success
                                            meGameController.getInstance.Save();
                                            // These values go to Set_Task_completed together with
                                            // the cuisine index set by LoadTasks.
                                            string screenstate36 = meGameController.instance.screenstate.ToString();
                                            int num538 = meGameController.instance.currentXpIndex + 1;
                                            int num637 = meGameController.playerData.lastlevelplayed;
                                            string userID36 = meGameController.playerData.userID;
                                            meAnalyticsManager.instance.Set_Task_completed(num538, cuisineID, screenstate36, num637, CuisineTasks.taskdata[i].description, userID36);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #endregion
}
