using System.Collections;
using UnityEngine;

/// <summary>
/// Base effect script
/// </summary>
public class meEffect : MonoBehaviour
{
    public bool useStaticTime;
    public bool poolAfterComplete = true;

    public float effectLength = 1f;

    /// <summary>
    /// Only effects flagged useStaticTime start on their own when enabled; others wait for
    /// PlayEffectForTime.
    /// </summary>
    private void OnEnable()
    {
        if (useStaticTime)
        {
            StartEffect();
        }
    }

    /// <summary>
    /// Plays the the effect.
    /// </summary>
    /// <param name="length">Length.</param>
    public void PlayEffectForTime(float length)
    {
        // The new length also stays as the default for later OnEnable runs.
        effectLength = length;
        StartEffect();
    }

    /// <summary>
    /// Resets the effect.
    /// </summary>
    public virtual void ResetEffect()
    {
        // The object is hidden even when poolAfterComplete is false, so it is never left visible
        // after the timer.
        gameObject.SetActive(false);
        if (poolAfterComplete)
        {
            welmeVanController.vfxController.PoolObject(gameObject);
        }
    }

    /// <summary>
    /// Resets the effect to default
    /// </summary>
    public virtual void Reset()
    {
        // Unlike ResetEffect, this pools the object without hiding it and ignores
        // poolAfterComplete.
        welmeVanController.vfxController.PoolObject(gameObject);
    }

    /// <summary>
    /// Starts effect.
    /// </summary>
    void StartEffect()
    {
        // Each call starts its own timer, so calling twice before completion resets and pools the
        // object twice.
        StartCoroutine(WaitForCompletion());
    }

    #region "Coroutines"
    /// <summary>
    /// Waits for completion.
    /// </summary>
    /// <returns>The for completion.</returns>
    public IEnumerator WaitForCompletion()
    {
        // Wait for time to elapse
        yield return new WaitForSeconds(effectLength);
        ResetEffect();
    }
    #endregion
}
