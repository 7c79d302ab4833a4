/*
 * Plays the result-screen count-ups one after another. startSequences picks the win list for state
 * 1 or the fail list for state 0; any other value does nothing. A coroutine starts each entry's
 * count-up together with the aggregated total, then waits for that entry's countUpDone before
 * moving on. When the last entry starts, a delayed coroutine hands TotalEarnings to the shop's
 * coin collection, guarded by hasgratificationended. instance is set in Start, so it is null
 * before this object's first frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITextSequencer : MonoBehaviour {

	public static UITextSequencer instance;

	public bool startSequence;
	public List<UITextCountup> winTextSequences;

	[Space(10)]
	public List<UITextCountup> failTextSequences;

	public UITextCountup winAggregatedText;
	public UITextCountup failAggregatedText;

	int totalSequenceCount;
	int currentSequence;

	public int TotalEarnings;

	public bool hasgratificationended;

	void Start ( ) {
		instance = this;
		hasgratificationended = false;
	}

	public void startSequences ( int state ) {

		if ( state == 1 ) {
			StartCoroutine ( startWinSequencePlayer ( ) );
		} else if ( state == 0 ) {
			StartCoroutine ( startLoseSequencePlayer ( ) );
		}
	}

	IEnumerator startWinSequencePlayer ( ) {
		for ( int i = 0; i < winTextSequences.Count; i++ ) {
			// The aggregated text's total is set to this entry's target before both count-ups
			// start together.
			winAggregatedText.AggregatedTotal	= winTextSequences[i].TargetCount;
			winTextSequences[i].StartTheCountUp ( );
			winAggregatedText.StartTheCountUp ( );
			// Each of the first three entries triggers its own coin animation on the result
			// screen; entries after the third trigger none.
			if ( i == 0 ) {
				UIResultScreen.instance.earningsCoinImgAnimation.GetComponent<Animator> ( ).SetBool ( "StartAnim", true );
			} else if ( i == 1 ) {
				UIResultScreen.instance.tipsCoinImgAnimation.GetComponent<Animator> ( ).SetBool ( "StartAnim", true );
			} else if ( i == 2 ) {
				UIResultScreen.instance.timeBonusCoinImgAnimation.GetComponent<Animator> ( ).SetBool ( "StartAnim", true );
			}
			// The payout starts when the last entry begins, not when it finishes, so its delay
			// runs alongside the final count-up.
			if ( i == winTextSequences.Count - 1 ) {
				StartCoroutine ( startLevelEndGratification ( meGameController.getInstance.globalData.resultTotalCoinDelay ) );
				UIRoot.root.result.enableExtraCoins ( );
			}
			yield return new WaitUntil ( ( ) => winTextSequences[i].countUpDone == true );
		}
	}

	IEnumerator startLevelEndGratification ( float t ) {
		yield return new WaitForSeconds ( t );
		// Within this script the flag is cleared only in Start, so the coins are awarded at most
		// once per Start.
		if ( !hasgratificationended ) {
			UIRoot.root.uiShop.CollectCoinNGem ( TotalEarnings, 1, UIRoot.root.result.TextRefs.TotalEarnings_Text.transform.position, false );
			hasgratificationended = true;
		}
	}

	IEnumerator startLoseSequencePlayer ( ) {
		for ( int i = 0; i < failTextSequences.Count; i++ ) {
			failAggregatedText.AggregatedTotal	= failTextSequences[i].TargetCount;
			failTextSequences[i].StartTheCountUp ( );
			failAggregatedText.StartTheCountUp ( );
			if ( i == failTextSequences.Count - 1 ) {
				StartCoroutine ( startLevelEndGratification_Fail ( 1.2f ) );
			}
			yield return new WaitUntil ( ( ) => failTextSequences[i].countUpDone == true );
		}
	}

	IEnumerator startLevelEndGratification_Fail ( float t ) {
		yield return new WaitForSeconds ( t );
		UIRoot.root.result.enableExtraCoins ( );
		if ( !hasgratificationended ) {
			UIRoot.root.uiShop.CollectCoinNGem ( TotalEarnings, 1, UIRoot.root.result.TextRefs.TotalEarnings_Text.transform.position, false );
			hasgratificationended = true;
		}
	}
}
