/*
 * Counts down from WaitSeconds on CountDownText, then restores the value saved in OnEnable, runs
 * the booster watch-video callback and equip, and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWatchVideo : MonoBehaviour
{
    public float WaitSeconds;
	private float tempWaitSeconds;
    public Text CountDownText;
    
    private void OnEnable() {
		tempWaitSeconds = WaitSeconds;
    }
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator StartCountDown ( ) {
		while ( WaitSeconds > 1 ) {
			WaitSeconds -= Time.deltaTime;
			// The cast truncates and the loop stops at 1, so a 3-second wait displays 2, then 1,
			// and never 0.
			CountDownText.text = "" + ( int ) WaitSeconds;
			yield return null;
		}
		WaitSeconds = tempWaitSeconds;
		BoosterConfigure.getInstance.WatchVideo_Callback ( );
		BoosterConfigure.getInstance.EquipBooster ( );
		this.gameObject.SetActive ( false );
	}

}
