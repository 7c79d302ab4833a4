/*
 * Animates a UI Text counting up to TargetCount over timeTobeTaken seconds, using a coroutine
 * started by StartTheCountUp. OnEnable resets progress, and aggregator instances also zero their
 * totals. Each aggregator start adds AggregatedTotal to the running target and resumes from the
 * last shown count after a global delay. Plain instances count from zero and play one sound on
 * their first step. countUpDone turns true once the target is reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextCountup : MonoBehaviour
{
    /// <summary>
    ///   PUBLIC VARIABLES
    /// </summary>

    #region -- PUBLIC --

    public int TargetCount;

    public float countUpSpeed;

    int currentCount;

    int aggregatedCount;

    public int AggregatedTotal;

    [HideInInspector]
    public bool countUpDone;

    public Text countUpText;

    public float timeTobeTaken;
    public bool isAggregator;

    bool playedAudio;

    public bool isCoin;

    public bool isTip;

    public bool isBonus;

    float elapsedTime;

    #endregion

    /// <summary>
    /// Resets per-show state, so a re-enabled object counts again from zero.
    /// </summary>
    void OnEnable()
    {
        playedAudio = false;
        currentCount = 0;
        countUpDone = false;
        elapsedTime = 0;

        if (isAggregator)
        {
            TargetCount = 0;
            aggregatedCount = 0;
            AggregatedTotal = 0;
        }

        if (countUpText == null)
        {
            countUpText = GetComponent<Text>();
        }
    }

    public void StartTheCountUp()
    {
        elapsedTime = 0;

        if (isAggregator)
        {

            aggregatedCount = currentCount;
            // Cleared so the coroutine loop runs again after an earlier finished count.
            countUpDone = false;

            // Example: an earlier count ended at 100 and AggregatedTotal is 50, so the display
            // runs from 100 to 150.
            TargetCount += AggregatedTotal;

            StartCoroutine(startAggregatedCountUp());
           
        }
        else
        {
           

            StartCoroutine(startCountUp());

        }
    }


    IEnumerator startCountUp()
    {
        while (!countUpDone)
        {
            // A TargetCount of zero or less ends the loop on its first pass, with no text change
            // and no sound.
            if (currentCount < TargetCount)
            {
                

                    elapsedTime += Time.deltaTime;

                    // Mathf.Lerp clamps t to 0..1 and the cast truncates: for a target of 200 over
                    // 2 seconds, 0.5 seconds gives 50. Past the duration it yields exactly
                    // TargetCount, which ends the loop.
                    currentCount = (int)Mathf.Lerp(0, TargetCount, elapsedTime / timeTobeTaken);


                    countUpText.text = string.Empty + Mathf.Clamp(currentCount, 0, TargetCount);

                if (playedAudio == false)
                {
                    playedAudio = true;
                    playAudio();
                }

            }
            else
            {
                countUpDone = true;
            }

            yield return null;
        }
    }

    IEnumerator startAggregatedCountUp()
    {
        // Waits for the configured delay before the total starts counting.
        yield return new WaitForSeconds(meGameController.getInstance.globalData.resultTotalCountDelay);
        while (!countUpDone)
        {
            if (currentCount < TargetCount)
            {
                elapsedTime += Time.deltaTime;

                currentCount = (int)Mathf.Lerp(aggregatedCount, TargetCount, elapsedTime / timeTobeTaken);

                countUpText.text = string.Empty + Mathf.Clamp(currentCount, aggregatedCount, TargetCount);


            }
            else
            {
                countUpDone = true;
            }

            yield return null;
        }
    }


    void playAudio()
    {
        // Plays only with sound effects on, and checks the flags in order coin, tip, bonus; with
        // none set it stays silent.
        if (meGameController.playerData.audioSettings.Sfx == true)
        {
            if (isCoin == true)
            {
                meAudioController.instance.aData.resultScreenTextSource.PlayOneShot(meAudioController.instance.aData.LevelEndCoins);
            }
            else if (isTip == true)
            {
                meAudioController.instance.aData.resultScreenTextSource.PlayOneShot(meAudioController.instance.aData.LevelEndTips);
            }
            else if (isBonus == true)
            {
                meAudioController.instance.aData.resultScreenTextSource.PlayOneShot(meAudioController.instance.aData.LevelEndTimeBonus);
            }
        }
    }
}
