/*
 * Coroutines animate this object's local position and scale along AnimationCurves set in the
 * editor, with each loop moving a parameter from 0 to 1 at a fixed rate per frame. StartAnim is a
 * single move and scale. The InstaServe sequence chains instaBegin into instaOutofshell into
 * shellEnding, and each stage re-reads the current position as its start. TakeAwayBegin serves and
 * then snaps the object back through ResetTakeAway. The select and deselect coroutines pulse the
 * scale. The animating flag is set during each loop but cleared at the start of every coroutine,
 * so a new call always runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LorroNix.AssetBundles;
using UnityEngine.UI;

public class animationCurve : MonoBehaviour
{
    public Vector3 startPos;
    public Vector3 endpos;
    public Vector3 startScale;
    public Vector3 EndScale;
    /// <summary>
    /// Duration of StartAnim in seconds. Its rate is 1/animTime, so 0.5 gives a rate of 2, about 30
    /// frames at 60 fps.
    /// </summary>
    public float animTime;
    public bool animating;
    public float animTimeBoster;
    /// <summary>
    /// Used as a per-frame blend toward InstaHatScale starting from the original scale each time,
    /// so 5 at 60 fps puts the scale about 8% of the way there.
    /// </summary>
    public float scaletimer;
    [Header("For booster GoalBoard")]
    public AnimationCurve booster = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public Vector3 startPosB;
    public Vector3 endposB;
    public float i = 0;
    [Space(10)]
    [Header("For booster InstaServe")]
    public AnimationCurve booster2 = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public AnimationCurve booster3 = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public AnimationCurve booster4 = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    /// <summary>
    /// instaBegin uses only the y of this value as its target height.
    /// </summary>
    public Vector3 outofshell;
    /// <summary>
    /// instaOutofshell moves toward this x, with its y reached through booster3.
    /// </summary>
    public Vector3 servingend;
    public AnimationCurve boosterSpeed = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public AnimationCurve boosterScale = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    [Header("For booster TakeAway")]
    public List<AnimationCurve> TakeAwayCurves;
    public float TakeAwayBoosterTime;
    public float scaletimer1;
    public Vector3 startPosTB;
    public Vector3 outofshellTB;
    public Vector3 servingendTB;
    public Vector3 endposTB;
    public AnimationCurve TakeAwaySpeed = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public AnimationCurve TakeAwayScaleCycle = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    [Space(5)]
    public Vector3 TakeAwayBoosterScale;
    public Vector3 TakeAwayScaleReset;
    [Space(5)]
    public Vector3 InstaHatScale;    

    [Header("Booster Select")]

    public AnimationCurve BoosterSelect = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));
    public AnimationCurve BoosterDeselect = new AnimationCurve(new Keyframe(0,0),new Keyframe(1,1));

    private void Start()
    {
    }

    /// <summary>
    /// Position and scale both follow the booster curve using Slerp, and a name containing "Chest"
    /// then opens the grandchild's animation.
    /// </summary>
    public IEnumerator StartAnim()
    {
        startPos = transform.localPosition;
        startScale = transform.localScale;
        animating = false;
        if (!animating)
        {
            
            animating = true;
            float i = 0.0f;
            float rate = 1.0f / animTime;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localPosition = Vector3.Slerp(startPos, endpos, booster.Evaluate(i));
                transform.localScale = Vector3.Slerp(startScale, EndScale, booster.Evaluate(i));
                yield return 0;
            }
            animating = false;
            if (gameObject.name.Contains("Chest"))
            {
                transform.GetChild(0).GetChild(0).GetComponent<meAnimationGraphicEvents>().OpenAnim();
            }
        }
    }

    /// <summary>
    /// Moves x by up to 150 units along booster2 and y toward outofshell.y, keeping z, with
    /// boosterSpeed setting the overall pace.
    /// </summary>
    public IEnumerator instaBegin()
    {
        startPosB = transform.localPosition;

        Vector3 LocalScale = transform.localScale;
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float rate = 1.0f / animTimeBoster;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localPosition = Vector3.Lerp(startPosB, new Vector3(startPosB.x + 150*booster2.Evaluate(i), outofshell.y, startPosB.z), boosterSpeed.Evaluate(i));
                transform.localScale = Vector3.Lerp(LocalScale, new Vector3(InstaHatScale.x, InstaHatScale.y, InstaHatScale.z), scaletimer * Time.deltaTime);
                yield return 0;
            }
            animating = false;
            StartCoroutine(instaOutofshell());
        }
    }

    /// <summary>
    /// Enables FastPriya_obj's BoxCollider2D before moving toward servingend.
    /// </summary>
    public IEnumerator instaOutofshell()
    {
        (meBoostersController.instance.FastPriya_obj.GetComponent<BoxCollider2D>()).enabled = true;
        startPosB = transform.localPosition;
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float rate = 1.0f / animTimeBoster;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localPosition = Vector3.Lerp(startPosB, new Vector3(servingend.x, startPosB.y + (servingend.y - startPosB.y) * booster3.Evaluate(i), startPosB.z), boosterSpeed.Evaluate(i));
                yield return 0;
            }
            animating = false;
            StartCoroutine(shellEnding());
        }
    }

    /// <summary>
    /// At the end, hides FastPriya_obj and clears AssistPriyaON, which is cleared even after the
    /// loop.
    /// </summary>
    public IEnumerator shellEnding()
    {
        startPosB = transform.localPosition;
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float rate = 1.0f / animTimeBoster;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localPosition = Vector3.Lerp(startPosB, new Vector3(endposB.x, startPosB.y + (endposB.y - startPosB.y) * booster4.Evaluate(i), startPosB.z), boosterSpeed.Evaluate(i));
                yield return 0;
            }
            animating = false;
            meBoostersController.instance.FastPriya_obj.SetActive(false);
        }
        LevelConfigure.getInstance.AssistPriyaON = false;
        
       
    }

    /// <summary>
    /// Moves toward servingendTB.x with a vertical offset of up to 10 units shaped by curve 0,
    /// forcing z to 0, and then calls Serve.
    /// </summary>
    public IEnumerator TakeAwayBegin()
    {
        startPosTB = transform.localPosition;
        Vector3 LocalScale = transform.localScale;
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float dif = 10f;
            float rate = 1.0f / TakeAwayBoosterTime;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localPosition = Vector3.Lerp(startPosTB, new Vector3(servingendTB.x, startPosTB.y+ dif * TakeAwayCurves[0].Evaluate(i), 0), TakeAwaySpeed.Evaluate(i));
                transform.localScale = Vector3.Lerp(LocalScale, new Vector3(TakeAwayBoosterScale.x, TakeAwayBoosterScale.y, TakeAwayBoosterScale.z), scaletimer1 * Time.deltaTime);
                yield return 0;
            }
            animating = false;
            meBoostersController.instance.Serve();
            animating = false;
            StartCoroutine(ResetTakeAway());
        }
    }



    /// <summary>
    /// A rate of 1.5 gives about 0.67 s to reach a scale of 1.1.
    /// </summary>
    public IEnumerator BoosterSelectAnim()
    {
        Vector3 StartScale = transform.localScale;
        Vector3 Endscale = new Vector3(1.1f, 1.1f, 1.1f);
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float rate = 1.5f;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localScale = Vector3.Slerp( StartScale, Endscale, BoosterSelect.Evaluate(i));                
                yield return 0;
            }
            animating = false;
        }
    }

    /// <summary>
    /// Uses the same rate to return the scale to 1.
    /// </summary>
    public IEnumerator BoosterDeselectAnim()
    {
        Vector3 StartScale = transform.localScale;
        Vector3 Endscale = new Vector3(1f, 1f, 1f);
        animating = false;
        if (!animating)
        {
            animating = true;
            float i = 0.0f;
            float rate = 1.5f;
            while (i < 1.0f)
            {
                i += Time.deltaTime * rate;
                transform.localScale = Vector3.Slerp(StartScale, Endscale, BoosterDeselect.Evaluate(i));
                yield return 0;
            }
            animating = false;
        }
    }

    /// <summary>
    /// Snaps the object to endposTB and TakeAwayScaleReset, deactivates the booster, hides the
    /// second child of the TakeAway button's parent and makes the button clickable again.
    /// </summary>
    public IEnumerator ResetTakeAway()
    {
        transform.localPosition = endposTB;
        transform.localScale = TakeAwayScaleReset;
        meBoostersController.instance.DeactiveTakeAway();
        UIRoot.root.hud.TakeAway.gameObject.transform.parent.GetChild(1).gameObject.SetActive(false);
        UIRoot.root.hud.TakeAway.interactable = true;
        yield return null;
    }

    public void copyCurves()
    {
    }

   
}
