/*
 * Flies a pooled reward effect from its spawn point to a target, then plays the coin, gem or XP
 * feedback once and returns the object to the pool. Init resets the path and starts moveVFX only
 * when a target is set and StartVFXMove is true.
 */
using System.Collections;
using UnityEngine;

public class meStarCollection : MonoBehaviour
{
    public Vector3 startPos;
    public GameObject _target;
    private Vector3 _startPoint;
    public GameObject starObj;
    private float _animationTimePosition;
    public float speed=0.1f;
    [Header("For booster InstaServe")]
    public float animTimeBoster;
    public float i = 0;
    public bool isCoinEffect;
    public bool isGemEffect;
    public bool isXPEffect;
  public  bool reachedvfx;
  public  bool StartVFXMove=false;

    public void Init()
    {
        UpdatePath();

    }


    public IEnumerator moveVFX()
    {

        // The target's position is re-read every frame, and the loop ends once the Lerp reaches it
        // at t ≥ 1; with speed 0.1 that takes 10 seconds.
        while (_target.transform.position!= transform.position) {
            _animationTimePosition += Time.deltaTime; 

          	transform.position = Vector3.Lerp(_startPoint, _target.transform.position,_animationTimePosition*speed);

            yield return null;
        }


        // reachedvfx makes sure each path plays its feedback only once.
        if(isCoinEffect && !reachedvfx ){
            if(meCustomerController.instance.coinvfxRef.Count>0){
               meCustomerController.instance.coinvfxRef.RemoveAt(0);
           }
           meUIReferences.instance.playGameCoin();
              reachedvfx = true;
            if (meFTUEController.getInstance.isAutoMachinePurchaseFTUE) {

            	meFTUEController.getInstance.PlayAMPurchaseEvent();
              meFTUEController.getInstance.isAutoMachinePurchaseFTUE=false;
            }
        }else if(isGemEffect && !reachedvfx){
            meUIReferences.instance.playCommonGem();
            reachedvfx = true;
        }else if(isXPEffect && !reachedvfx){
            meUIReferences.instance.playGameXp();
            reachedvfx = true;
        }
          // Returns the object to the pool 0.1 s later through welmeVanController.
          Invoke("poolBack", 0.1f);
          StartVFXMove=false;
        yield return null;
    }

    void UpdatePath()
    {
        // The start point keeps x and y but forces z to 80.
        _startPoint = new Vector3(transform.position.x, transform.position.y, 80);
     
        reachedvfx =false;
        _animationTimePosition = 0;
        if (_target != null && StartVFXMove)
        {
            StartCoroutine(moveVFX());
        }
    }

    void poolBack()
    {
     welmeVanController.vfxController.PoolObject(gameObject);
    }
}
