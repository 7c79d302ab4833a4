/*
 * Manages visual effects attached to game objects. Each Effects entry pairs an effectStates value
 * with an effect prefab and the instance spawned for it, and effectRef maps a state to that
 * entry's index. Playing a state reuses the stored instance or spawns one through
 * welmeVanController, placing it at vfx_Ref or at the object's position plus offsetVector.
 * Stopping only deactivates the instance, and resetVFX_Ref returns all instances to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Effects
{
    public effectStates     State;
    public GameObject       effect;
    public GameObject       effectSpawnRef;

    /// <summary>
    /// Local scale of the instance, recorded when it is placed under vfx_Ref.
    /// </summary>
    [HideInInspector]public Vector3 effectScale; 
}


/// <summary>
/// Abstract MonoBehaviour base; components that inherit it get the effect play, stop and pool-reset
/// behaviour.
/// </summary>
public abstract class welmeVanOperations : MonoBehaviour
{

    [HeaderAttribute("VFX Parameters")]
    [Space(10)]
    public GameObject vfx_Ref;
    public bool useAddedRefs;
    public additionalReferences AddedRefs;

    /// <summary>
    /// The state last passed to playEffect, or NONE if that state was unmapped or after a reset.
    /// Callers use it to stop whatever is showing, as ProductProgress does.
    /// </summary>
    public effectStates lastVFX_State;

    public List<Effects> effects = new List<Effects>();
    public  Vector3 offsetVector;
    public bool addRotationOffset;
    /// <summary>
    /// Maps a state to its index in effects; a state missing here can be neither played nor
    /// stopped.
    /// </summary>
    public  Dictionary<effectStates,int> effectRef = new Dictionary<effectStates, int>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Reuses an existing spawned effect when there is one, otherwise takes a new one from
    /// welmeVanController; an unmapped state only records NONE.
    /// </summary>
    public void playEffect(effectStates effectstate)
    {
        int effect_Ref = 0;

        if(effectRef.TryGetValue(effectstate,out effect_Ref))
        {
            if(effects[effect_Ref].effectSpawnRef != null)
            {
                if (vfx_Ref == null)
                {
                    // Parents to the object's own transform and places the effect at the offset from it.
                    effects[effect_Ref].effectSpawnRef.transform.SetParent(transform);
                    effects[effect_Ref].effectSpawnRef.transform.position = transform.position + offsetVector;
                }
                else
                {
                    // SetParent keeps the world transform by default, so the scale is recorded
                    // before reparenting.
                    effects[effect_Ref].effectScale = effects[effect_Ref].effectSpawnRef.transform.localScale;
                    effects[effect_Ref].effectSpawnRef.transform.SetParent(vfx_Ref.gameObject.transform);
                    effects[effect_Ref].effectSpawnRef.transform.position = vfx_Ref.gameObject.transform.position; 
                }

                effects[effect_Ref].effectSpawnRef.SetActive(true);
            }
            else
            {
                if(vfx_Ref == null)
                {
                    // Spawned by prefab name; the returned instance is kept so later calls reuse
                    // it.
                    effects[effect_Ref].effectSpawnRef = welmeVanController.PlayEffects(effects[effect_Ref].effect.name,transform.position + offsetVector);
                }
                else
                {
                    effects[effect_Ref].effectSpawnRef  = welmeVanController.PlayEffects(effects[effect_Ref].effect.name, vfx_Ref.transform.position);
                    effects[effect_Ref].effectScale = effects[effect_Ref].effectSpawnRef.transform.localScale; 
                    effects[effect_Ref].effectSpawnRef.transform.position = vfx_Ref.gameObject.transform.position;
                    if(addRotationOffset) 
                        effects[effect_Ref].effectSpawnRef.transform.rotation = vfx_Ref.gameObject.transform.rotation;
                    effects[effect_Ref].effectSpawnRef.transform.SetParent(vfx_Ref.gameObject.transform);
                    // After parenting, forcing local scale to one makes the effect follow
                    // vfx_Ref's scale, while effectScale still holds the spawned scale.
                    effects[effect_Ref].effectSpawnRef.transform.localScale = Vector3.one;
                }
            }

            lastVFX_State = effectstate;
            
        }
        else
        {
            lastVFX_State = effectStates.NONE;
        }

    }

    public void stopEffect(effectStates effectstate)
    {
        int effect_Ref = 0;

        if (effectRef.TryGetValue(effectstate, out effect_Ref))
        {
            // Only deactivates, so the next playEffect reuses the same instance.
            if (effects[effect_Ref].effectSpawnRef != null) { effects[effect_Ref].effectSpawnRef.SetActive(false); }
        }
    }

    /// <summary>
    /// Returns 0 for an unmapped state, the same value as the first entry's index.
    /// </summary>
    int getEffect_Ref(effectStates effectstate)
    {
        int effect_Ref = 0;

        if (effectRef.TryGetValue(effectstate, out effect_Ref))
        {
            return effect_Ref;
        }
        else
        {
            return effect_Ref;
        }
    }

    public void resetVFX_Ref()
    {
        for(int i=0; i< effects.Count; i++)
        {
            if(effects[i].effectSpawnRef != null)
            {
                // Returns each instance to the pool and forgets it, so the next playEffect spawns
                // a fresh one.
                welmeVanController.vfxController.PoolObject(effects[i].effectSpawnRef);
                effects[i].effectSpawnRef = null;
            }
        }

        lastVFX_State = effectStates.NONE;
    }
}
