/*
 * Collects the coin and tip payout left at a customer's seat. The first call while the coins child
 * is visible hides both payouts and frees the seat for the queue. It then flies star and XP
 * effects to the HUD counters and adds the seat's earnings before resetting its payout.
 */
using UnityEngine;

public class mepayoutCollector : MonoBehaviour
{
    public int index;
    Seat thisSeat;
    public bool Collected;
    /// <summary>
    /// Element 0 is the coins child and element 1 the tips child, both found by name in Start.
    /// </summary>
    public Transform[] payoutTypes = new Transform[2];
    // Start is called before the first frame update
    void Start()
    {
        payoutTypes[0] = transform.Find("coins");
        payoutTypes[1] = transform.Find("tips");
    }
    public void DisableIt()
    {
        // Runs only while the coins child is visible, and only once, because Collected is set here
        // and never cleared in this class.
        if (payoutTypes[0].gameObject.activeInHierarchy)
        {
            if (Collected == false)
            {
                Collected = true;
                payoutTypes[0].gameObject.SetActive(false);
                payoutTypes[1].gameObject.SetActive(false);
                meAudioController.instance.PlayAudio(meAudioController.instance.aData.CoinCollection);
                // index selects this collector's seat among the cuisine's seat references.
                thisSeat = meCuisineController.instance.selectedCuisineController.customersSeatReference.references[index];
                thisSeat.isOccupied = false;
                // The waiting queue is checked only during play.
                if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
                    meCustomerController.instance.CheckIfCustomerInQueue();

                var _star = welmeVanController.PlayEffects("Star_Collection_VFX", new Vector3(transform.position.x, transform.position.y + 1.51f, transform.position.z));

                // The effect is configured while inactive and re-enabled before Init, positioned
                // 1.51 units above the collector.
                _star.SetActive(false);
                _star.transform.localPosition = new Vector3(transform.position.x, transform.position.y + 1.51f, transform.position.z);
                meStarCollection _starScript = _star.GetComponent<meStarCollection>();
                _starScript._target = meUIReferences.instance.gameCoin_Anim.gameObject;
                _starScript.speed = 2;
                _starScript.StartVFXMove = true;
                _star.SetActive(true);
                _starScript.Init();


                var _star1 = welmeVanController.PlayEffects("ME_VFX_XPCollection", new Vector3(transform.position.x, transform.position.y + 1.51f, transform.position.z));

                _star1.SetActive(false);
                _star1.transform.localPosition = new Vector3(transform.position.x, transform.position.y + 1.51f, transform.position.z);
                meStarCollection _starScript1 = _star1.GetComponent<meStarCollection>();
                _starScript1._target = meUIReferences.instance.gameXp_Anim.gameObject;
                _starScript1.speed = 2;
                _starScript1.StartVFXMove = true;
                _star1.SetActive(true);
                _starScript1.Init();

                meUIReferences.instance.InXPCollecting = true;
                meGameController.getInstance.TotalPlayer_XP += thisSeat.payOut.xpEarned;
                // When the runtime time bonus is on, the coin, tip and time bonus amounts are
                // queued for the HUD; XP is always added directly above.
                if (meGameController.getInstance.addTimeBonus_Runtime)
                {
                    meUIReferences.instance.InGameCollecting = true;
                    meUIReferences.instance.InGameCoinsToCollect.Add(thisSeat.payOut.coinEarned);
                    meUIReferences.instance.InGameTipToCollect.Add(thisSeat.payOut.tipEarned);
                    meUIReferences.instance.InGameBonusToCollect.Add(thisSeat.payOut.timeBonusEarned);
                }
                meGameController.getInstance.getXPlevel();
                UIRoot.root.UpdateCoinsNGems();
                // The seat payout is reset only after its values have been read above.
                thisSeat.payOut.reset(this);
            }

        }
    }
}
