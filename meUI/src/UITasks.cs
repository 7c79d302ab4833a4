/*
 * Drives the task panel for one cuisine at a time through a static instance.
 * LoadCurrentCuisineTask runs first: it merges the saved task states with the task configuration,
 * saves them, and builds one pooled card per task in TaskContentPool and TaskCards.
 * SetTaskContent, called from Show, relies on those lists to order the cards by state under
 * TaskRoot and fill in each card. updateTaskPercent keeps CompletedTasks and the stored completion
 * percentage in step. A coroutine shows the queued toast strings one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITasks : UIBaseProperty
{
    /// <summary>
    /// Assigned in Awake, and read through the class (including from its own methods) to reach the
    /// notification objects.
    /// </summary>
    public static UITasks instance;
    /// <summary>
    /// Queue of toast texts, consumed front-first by ShowToastMessege.
    /// </summary>
    public List<string> CompletedTaskToastText = new List<string>();
    /// <summary>
    /// Cards are reused by index across cuisines. The pool grows when a cuisine needs more cards
    /// than it holds, and nothing here removes entries.
    /// </summary>
    public List<GameObject> TaskContentPool = new List<GameObject>();
    public GameObject TaskContent, TaskRoot;
    public ScrollRect TaskScroll;
    /// <summary>
    /// Rebuilt in LoadCurrentCuisineTask so that index i matches both TaskContentPool[i] and task
    /// configuration entry i.
    /// </summary>
    public List<UITaskContent> TaskCards;
    public RectTransform  gridBase;

    /// <summary>
    /// Scroll offset applied to the list content each time SetTaskContent runs.
    /// </summary>
    public Vector2 myPosition = new Vector2(0f, 0f);
    public Coroutine ToastCoroutine;
    public GameObject ToastRoot;
    public Text ToastMessege;
    public Animator taskAnim;
    public Animator closeButton;
    public bool isAnyTaskCompleted;
    public Transform Poolcontainer;
    public bool tasknotification = false;
    public bool taskFtue = false;
    public bool TaskIconNotification = false;
    /// <summary>
    /// Count of tasks in a nonzero state, accumulated through updateTaskPercent and reset to 0 on
    /// each load.
    /// </summary>
    public int CompletedTasks;
    public Animator taskIconNotification;
    public GameObject taskInotification;
    /// <summary>
    /// One-based cuisine id, so it is always used as currentCuisineid - 1 when indexing.
    /// </summary>
    int currentCuisineid;
    /// <summary>
    /// Separate from CompletedTasks; only completedtaskcountUpdate advances it, and it decides when
    /// AllTaskcompletedText appears.
    /// </summary>
    int completedtaskcount;
    /// <summary>
    /// Scratch list that the user-ID branch of LoadCurrentCuisineTask fills, copies into the save
    /// and then clears.
    /// </summary>
    public List<TaskStateData> Temptaskstatedata;
    public GameObject AllTaskcompletedText;
    private void Awake() {
        isAnyTaskCompleted = false;
        instance = this;
        TaskCards = new List<UITaskContent>();
         tasknotification = false;
        TaskIconNotification = false;
        completedtaskcount = 0;
        AllTaskcompletedText.SetActive(false);

    }

    private void Start()
    {

    }

    /// <summary>
    /// id is one-based: cuisineStack[id - 1] is the saved cuisine whose task states are reconciled
    /// before the cards are rebuilt.
    /// </summary>
    public void LoadCurrentCuisineTask(int id)
    {
        print("....................................LoadCurrentCuisineTask is called.........");
        if (meGameController.playerData.userID != string.Empty)
        {
            print("....................................updating task data.........");

            // Starts from one fresh entry per configured task, all in state 0, so the result
            // follows the configuration's order and length.
            for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.taskdata.Count; i++)
            {
                Temptaskstatedata.Add(new TaskStateData()
                {
                    ID = TaskConfiguration.getInstance.CuisineTasks.taskdata[i].TaskID,
                    TaskState = 0
                });
            }

            // If the configured tasks carry IDs, the saved states are matched by ID. Otherwise
            // they are copied by position in the else branch below.
            if (Temptaskstatedata[0].ID != string.Empty)
            {
                if (meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count != 0)
                {
                    // Saved entries with IDs are matched by ID. For example, config [A,B,C] with
                    // saved [B:2] gives [A:0,B:2,C:0], and any saved ID that is not in the config
                    // is dropped.
                    if (meGameController.playerData.cuisineStack[id - 1].TaskStatedata[0].ID != string.Empty)
                    {
                        for (int k = 0; k < meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count; k++)
                        {
                            for (int j = 0; j < Temptaskstatedata.Count; j++)
                            {
                                if (Temptaskstatedata[j].ID == meGameController.playerData.cuisineStack[id - 1].TaskStatedata[k].ID)
                                {
                                    TaskStateData merged = Temptaskstatedata[j];
                                    merged.TaskState = meGameController.playerData.cuisineStack[id - 1].TaskStatedata[k].TaskState;
                                    Temptaskstatedata[j] = merged;
                                }
                            }
                        }
                    }
                    else
                        for (int k = 0; k < meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count; k++)
                        {
                            // Saved entries without IDs replace the fresh entries by position as
                            // whole structs, so the saved, empty ID is carried over too.
                            Temptaskstatedata[k] = meGameController.playerData.cuisineStack[id - 1].TaskStatedata[k];
                        }
                }
            }

            else
            {
                // With no IDs in the configuration, only the TaskState values are copied by
                // position, and each fresh entry keeps its configured ID.
                print("....................................updating when data is not got from bundle task data........." + Temptaskstatedata[0].ID + "/" + (meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count != 0 ? meGameController.playerData.cuisineStack[id - 1].TaskStatedata[0].ID : string.Empty));
                for (int k = 0; k < meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count; k++)
                {
                    TaskStateData updated = Temptaskstatedata[k];
                    updated.TaskState = meGameController.playerData.cuisineStack[id - 1].TaskStatedata[k].TaskState;
                    Temptaskstatedata[k] = updated;
                }
            }

            // The saved list is replaced by the merged list, so its length now equals the
            // configured task count.
            meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Clear();
            for (int k = 0; k < Temptaskstatedata.Count; k++)
            {
                meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Add(Temptaskstatedata[k]);
            }
            Temptaskstatedata.Clear();

            // The older per-cuisine TaskState int list, if present, overwrites states by position
            // up to the shorter of the two lengths. For example, 5 tasks with 3 legacy values
            // update the first 3.
            if (meGameController.playerData.cuisineStack[id - 1].TaskState.Count != 0)
            { //just for version update so that if the person has previously played hell fried rice then this code will take the data and then update into the new class
                print("....................................updating if old task state where used from previous build........." + meGameController.playerData.cuisineStack[id - 1].TaskStatedata[0].ID + "/" + meGameController.playerData.cuisineStack[id - 1].TaskStatedata[0].ID);

                for (int l = 0; l < Math.Min(TaskConfiguration.getInstance.CuisineTasks.taskdata.Count, meGameController.playerData.cuisineStack[id - 1].TaskState.Count); l++)
                {
                    TaskStateData migrated = meGameController.playerData.cuisineStack[id - 1].TaskStatedata[l];
                    migrated.TaskState = meGameController.playerData.cuisineStack[id - 1].TaskState[l];
                    meGameController.playerData.cuisineStack[id - 1].TaskStatedata[l] = migrated;
                }
            }
            // Cleared whatever its count was, so the legacy migration can only apply once.
            meGameController.playerData.cuisineStack[id - 1].TaskState.Clear();
            meGameController.getInstance.Save();
        }
        else
        {
            print("....................................user id is null while data is created.........");

            // Without a user ID only fresh entries missing from the saved data are appended, with no
            // merge, and no earlier entries are cleared first.
            for (int k = meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Count; k < TaskConfiguration.getInstance.CuisineTasks.taskdata.Count; k++)
            {
                meGameController.playerData.cuisineStack[id - 1].TaskStatedata.Add(new TaskStateData()
                {
                    ID = TaskConfiguration.getInstance.CuisineTasks.taskdata[k].TaskID,
                    TaskState = 0
                });
            }
            meGameController.getInstance.Save();
        }



        // Per-cuisine counters and flags are reset here because the loop below recounts completed
        // tasks through updateTaskPercent.
        completedtaskcount = 0;
        AllTaskcompletedText.SetActive(false);

        TaskIconNotification = false;

        currentCuisineid = id;
        CompletedTasks = 0;
        tasknotification = false;
        isAnyTaskCompleted = false;


        TaskCards.Clear();
        taskFtue = false;
        // Every pooled card is deactivated first, including any beyond this cuisine's task count.
        for (int m = 0; m < TaskContentPool.Count; m++)
        {
            TaskContentPool[m].SetActive(false);
        }
        // Card count follows NumberOfTasks, which is read separately from taskdata.Count.
        for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
            GameObject tempTask;
            if (TaskContentPool.Count > i)
                tempTask = TaskContentPool[i];
            else
            {
                tempTask = Instantiate(TaskContent);
                TaskContentPool.Add(tempTask);
            }

            tempTask.name = "Task" + i;
            // Each card is parked under Poolcontainer until SetTaskContent moves it into the
            // visible list.
            TaskContentPool[i].transform.SetParent(Poolcontainer);

            UITaskContent tempTaskTask = tempTask.GetComponent<UITaskContent>();

            TaskCards.Add(tempTaskTask);

            // Any nonzero state counts as one completed task, and only state 1 raises the
            // notification. For example, states [0,1,2,3] with NumberOfTasks 4 give CompletedTasks
            // 3 and 75 percent. Each call also saves.
            if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState != 0)
            {
                if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState == 1)
                    updateTaskPercent(1, true);
                else
                    updateTaskPercent(1, false);
            }
        }
    }

    /// <summary>
    /// Refreshes the open panel: it clears the notification icon, resets the scroll, rechecks the
    /// three booster-served tasks, then orders and fills the cards. It indexes TaskContentPool and
    /// TaskCards by task index, so LoadCurrentCuisineTask must already have built them.
    /// </summary>
    public void SetTaskContent()
    {

        completedtaskcount = 0;
        AllTaskcompletedText.SetActive(false);


        taskIconNotification.SetBool("play", false);
            instance.taskInotification.SetActive(false);
        TaskIconNotification = false;
        TaskScroll.content.anchoredPosition = myPosition;
        bool tasknot = true;

        for (int i = 0; i < 3; i++) //adding this to cehck the serversd status for the booster task
        {

            TaskConfiguration.getInstance.Task_CheckBoosterServed(i + 1);
        }

        Tasks tempTasks = TaskConfiguration.getInstance.CuisineTasks;

        for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
            // Parking every card under Poolcontainer first means each move to TaskRoot below
            // appends it as the last child. The visible order then follows the three passes: state
            // 1 first, then state 2, then states 3 and 0 by index.
            TaskContentPool[i].transform.SetParent(Poolcontainer);
            if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState == 1)
            {
              
                // Only the first matching card gets this treatment, checked among state 1 cards
                // and then state 2 cards, while a TaskFTUE event is active. Its Claim object is
                // renamed "TaskClaim" and handed to the current FTUE event as its target. tasknot
                // blocks any later card.
                if (tasknot && meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent != null && meFTUEController.getInstance.currentEvent.gameObject.transform.parent.name.Contains("TaskFTUE"))
                {
                    TaskContentPool[i].GetComponent<UITaskContent>().Claim.name = "TaskClaim";
                    meFTUEController.getInstance.currentEvent.referenceEventObjs.referenceEventObj = TaskContentPool[i].GetComponent<UITaskContent>().Claim;
                    meFTUEController.getInstance.currentEvent.referenceEventObjs.eventObjName = TaskContentPool[i].GetComponent<UITaskContent>().Claim.name;
                    tasknot = false;
                }

                TaskContentPool[i].transform.SetParent(TaskRoot.transform);
                // SetParent keeps the world transform by default, which changes localScale. The
                // fixed scale is therefore reapplied after every reparent, and the same happens in
                // each pass.
                TaskContentPool[i].transform.localScale = new Vector3(6.25f, 6.25f, 6.25f);
               
            }
              
        }
        for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
            if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState == 2) {
                if (tasknot && meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && meFTUEController.getInstance.currentEvent != null &&  meFTUEController.getInstance.currentEvent.gameObject.transform.parent.name.Contains("TaskFTUE"))
                {
                    TaskContentPool[i].GetComponent<UITaskContent>().Claim.name = "TaskClaim";
                    meFTUEController.getInstance.currentEvent.referenceEventObjs.referenceEventObj = TaskContentPool[i].GetComponent<UITaskContent>().Claim;
                    meFTUEController.getInstance.currentEvent.referenceEventObjs.eventObjName = TaskContentPool[i].GetComponent<UITaskContent>().Claim.name;
                    tasknot = false;
                }

                TaskContentPool[i].transform.SetParent(TaskRoot.transform);
                TaskContentPool[i].transform.localScale = new Vector3(6.25f, 6.25f, 6.25f);
               
            }
        }
        for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
            // States 3 and 0 share the last pass, so those cards interleave by task index instead
            // of being grouped.
            if (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState == 3 || meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState == 0)
            {
           
                TaskContentPool[i].transform.SetParent(TaskRoot.transform);
                TaskContentPool[i].transform.localScale = new Vector3(6.25f, 6.25f, 6.25f);
               
            }
        }

        // Every card gets its task data and has its claim animation reset. Only states 0 to 3 call
        // SetTask, which receives the state as its last argument, and any other value leaves the
        // card's texts as they were.
        for (int i = 0; i < TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks; i++)
        {
            TaskCards[i].ThisTaskData = tempTasks.taskdata[i];
            TaskCards[i].claimedAnim.SetBool("taskClaim", false);
            switch (meGameController.getInstance.CurrentCusineStack.TaskStatedata[i].TaskState)
            {
                case 0:
                    TaskCards[i].SetTask(i, tempTasks.taskdata[i].description, tempTasks.taskdata[i].InfoforPlayers, tempTasks.taskdata[i].T_XpReward, tempTasks.taskdata[i].T_CoinsReward, 0);
                    break;
                case 1:
                    TaskCards[i].GetComponent<UITaskContent>().SetTask(i, tempTasks.taskdata[i].description, tempTasks.taskdata[i].InfoforPlayers, tempTasks.taskdata[i].T_XpReward, tempTasks.taskdata[i].T_CoinsReward, 1);
                    break;
                case 2:
                    TaskCards[i].GetComponent<UITaskContent>().SetTask(i, tempTasks.taskdata[i].description, tempTasks.taskdata[i].InfoforPlayers, tempTasks.taskdata[i].T_XpReward, tempTasks.taskdata[i].T_CoinsReward, 2);
                    break;
                case 3:
                    TaskCards[i].GetComponent<UITaskContent>().SetTask(i, tempTasks.taskdata[i].description, tempTasks.taskdata[i].InfoforPlayers, tempTasks.taskdata[i].T_XpReward, tempTasks.taskdata[i].T_CoinsReward, 3);
                    break;
                default:
                    break;
            }
        }
        tasknotification = false;
    }

    /// <summary>
    /// Needs at least one queued string in CompletedTaskToastText, because ShowToastMessege reads
    /// element 0 without checking.
    /// </summary>
    public void setToast()
    {
        isAnyTaskCompleted = true;
        ToastCoroutine = null;
        ToastCoroutine = StartCoroutine(ShowToastMessege());
    }

    /// <summary>
    /// Adds Incremental to CompletedTasks and stores CompletedTasks * 100 / NumberOfTasks with
    /// integer division; for example, 2 of 3 gives 66. NumberOfTasks must be nonzero. The notify
    /// path raises the task notification, and PlayerPrefs.GetInt returns 0 when the "TaskFTUE" key
    /// has never been set.
    /// </summary>
    public void updateTaskPercent(int Incremental, bool notify)
    {
     
        if (notify)
        {
            if (PlayerPrefs.GetInt("TaskFTUE") == 0)
            {
                tasknotification = true;
                UIRoot.root.levelSelection.disableImage2.SetActive(true);
                // The task FTUE coroutine only starts outside decor mode, with level selection
                // showing and the FTUE unfinished. Any coroutine already running is stopped first,
                // so only one plays.
                if (meGameController.getInstance.screenstate != meGameController.ScreenState.decore && UIRoot.root.levelSelection.root.activeSelf && instance.tasknotification && meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("TaskFTUE") == 0)
                {
                    if (UIRoot.root.levelSelection.taskftuecoroutine != null)
                    {
                        UIRoot.root.levelSelection.StopCoroutine(UIRoot.root.levelSelection.taskftuecoroutine);
                        UIRoot.root.levelSelection.taskftuecoroutine = null;
                    }

                    instance.taskInotification.SetActive(true);
                    instance.taskIconNotification.SetBool("play", true);
                    UIRoot.root.levelSelection.StartCoroutine(UIRoot.root.levelSelection.playtaskftueEvent());
                }
               
            }
            TaskIconNotification = true;
        }            
        int Taskbarfraction = TaskConfiguration.getInstance.CuisineTasks.NumberOfTasks;
        CompletedTasks += Incremental;
        // Writes to the slot of the cuisine loaded last, saving on every call.
        meGameController.playerData.taskCompletedPercent[currentCuisineid - 1] = CompletedTasks * 100 / Taskbarfraction;
        meGameController.getInstance.Save();
      
    }

    /// <summary>
    /// Shows the front message for 2 seconds and removes it. While more remain, it chains another
    /// run through setToast, so the queue drains one message at a time.
    /// </summary>
    IEnumerator ShowToastMessege()
    {
        ToastRoot.SetActive(true);
        ToastMessege.text = CompletedTaskToastText[0];
        CompletedTaskToastText.RemoveAt(0);
        yield return new WaitForSeconds(2f);
        ToastRoot.SetActive(false);
        ToastCoroutine = null;
        if (CompletedTaskToastText.Count != 0)
        {
            setToast();
            yield return null;
        }
        isAnyTaskCompleted = false;
    }   

    /// <summary>
    /// AllTaskcompletedText appears only when the counter exactly equals the saved state list's
    /// length for the current cuisine.
    /// </summary>
    public void completedtaskcountUpdate(int plus)
    {
        completedtaskcount += plus;
        if(completedtaskcount==meGameController.getInstance.CurrentCusineStack.TaskStatedata.Count)
        {
            AllTaskcompletedText.SetActive(true);
      
        }
    }
     public void updateGridBase()
    {
    }
    /// <summary>
    /// Plays the open sound when SFX is enabled, then refreshes the cards through SetTaskContent on
    /// every opening.
    /// </summary>
    public void Show()
    {
        if (meGameController.playerData.audioSettings.Sfx)
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.TasksMenuOpened);
        root.SetActive(true);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        taskAnim.SetBool("PopIn", true);
        SetTaskContent();
    }

    /// <summary>
    /// Hides the panel and sets both screen states back to level selection.
    /// </summary>
    public void close()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.LevelSelection;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.LevelSelection;
        root.SetActive(false);
    }
    public void TaskScreenOpened()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.Task;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.Task;
    }
    /// <summary>
    /// Sets the screen state to none and fires the close button's "Clicked" trigger, and nothing
    /// here hides the panel.
    /// </summary>
    public void CloseButton()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        closeButton.SetTrigger("Clicked");
    }
    public void TaskOutAnim()
    {
        // Clearing PopIn is the counterpart of the PopIn set to true in Show.
        taskAnim.SetBool("PopIn", false);
    }
}
