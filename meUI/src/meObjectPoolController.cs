/*
 * Hands out and takes back pre-made copies of prefabs through a static singleton, matching by
 * object name against a prefab list whose index lines up with a list of inactive copies. OnEnable
 * creates the lists and starts LoadPool, which fills them one frame later by instantiating each
 * entry's amount and passing every copy to PoolObject. GetObjectForType takes an inactive copy or
 * instantiates a new one, and the one-argument GetObject records the result in sceneObjects so
 * resetPool can return it. Both lookup and return reach into meInGamePoolController's lists for
 * names this pool does not hold.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu-side pool; lookups and returns fall back to the in-play pool when a name is not among its
/// own prefabs.
/// </summary>
public class meObjectPoolController : MonoBehaviour
{
    public static meObjectPoolController objectPool;
    /// <summary>
    /// Inspector setup, one prefab and copy count per entry; CopyCuisinePoolInGame copies it into
    /// the in-play pool.
    /// </summary>
    public ObjectToPool[] objectToPoolPrefab;
    /// <summary>
    /// Index i here is the prefab whose free copies sit in pooledObjects[i]; LoadPool adds to both
    /// lists together so the indexes stay aligned.
    /// </summary>
    public List<GameObject> tempObjectToPoolPrefab;
    protected GameObject containerObject;
    public List<List<GameObject>> pooledObjects;
    /// <summary>
    /// Holds objects handed out by the one-argument GetObject, apart from names containing "Item";
    /// resetPool empties it.
    /// </summary>
    public List<GameObject> sceneObjects;
    protected GameObject newObj;
    public int defaultBufferAmount = 3;
    /// <summary>
    /// Set per instance, so a re-enabled instance, the singleton included, runs at most one extra
    /// LoadPool.
    /// </summary>
    bool alreadyPooled;

    /// <summary>
    /// The first enabled pool becomes the singleton; a later one triggers a single extra load, and
    /// LoadPool writes into the singleton.
    /// </summary>
    private void OnEnable()
    {
        if (objectPool == null)
        {
            containerObject = this.gameObject;
            pooledObjects = new List<List<GameObject>>();
            // Set before LoadPool starts because LoadPool and PoolObject write through objectPool
            // rather than this.
            objectPool = this;
            sceneObjects = new List<GameObject>();

            tempObjectToPoolPrefab = new List<GameObject>();
            StartCoroutine(LoadPool());
        }
        else
        {
            if (!alreadyPooled)
            {
                alreadyPooled = true;
                Debug.LogError("Already available");
                StartCoroutine(LoadPool());
            }
        }
    }

    /// <summary>
    /// Unlike the one-argument overload, the result is not added to sceneObjects, so resetPool will
    /// not take it back and the caller must pass it to PoolObject.
    /// </summary>
    public static GameObject GetObject(string effName, Vector3 pos)
    {
        GameObject retVal = objectPool.GetObjectForType(effName, false);

        if (retVal != null)
        {
            retVal.transform.position = pos;
        }

        return retVal;
    }

    public static GameObject GetObject(string effName)
    {
        GameObject retVal = objectPool.GetObjectForType(effName, false);
        if (retVal != null)
        {
            // Substring, case-sensitive test: a name such as "HealthItem" is skipped, while
            // "healthitem" is tracked.
            if (!effName.Contains("Item"))
            {
                objectPool.sceneObjects.Add(retVal);
            }
        }
        return retVal;
    }

    IEnumerator LoadPool()
    {
        // Waits one frame before filling, so objects requested in that frame are created fresh.
        yield return new WaitForSeconds(0f);

        int i = 0;

        foreach (ObjectToPool objPool in objectToPoolPrefab)
        {
            // Skips prefabs already pooled so a repeated load does not duplicate lists or copies.
            if(!objectPool.tempObjectToPoolPrefab.Contains(objPool.objectPrefab))
            {
                objectPool.pooledObjects.Add(new List<GameObject>());
                objectPool.tempObjectToPoolPrefab.Add(objPool.objectPrefab);
                for (int j = 0; j < objPool.amountToPool; j++)
                {
                    // Copies are renamed to the prefab name, since lookup and return both match by
                    // name.
                    newObj = Instantiate(objPool.objectPrefab);
                    newObj.name = objPool.objectPrefab.name;
                    PoolObject(newObj);
                }
                i++;
            }
        }
        
    }

    void Start ()
    {
		
	}

    GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        GameObject newObj = null;
        // Both GetObject overloads pass onlyPooled as false, so the first entry whose name matches
        // always returns, either a free copy or a new one.
        for (int i = 0; i < objectPool.tempObjectToPoolPrefab.Count; i++)
        {
            GameObject F = null;
            GameObject temporaryGameObject = objectPool.tempObjectToPoolPrefab[i];
            if(temporaryGameObject.name == objectType)
            {
                if (objectPool.pooledObjects[i].Count > 0)
                {
                    // Takes the first non-null inactive copy; breaking right after RemoveAt keeps
                    // the shifted indexes from being read. Null entries are left in the list.
                    for (int j = 0; j < objectPool.pooledObjects[i].Count; j++)
                    {
                        if (objectPool.pooledObjects[i][j] != null)
                        {
                            if (!objectPool.pooledObjects[i][j].activeSelf)
                            {
                                F = objectPool.pooledObjects[i][j];
                                objectPool.pooledObjects[i].RemoveAt(j);
                                // Detaching from the container and activating it means the copy is
                                // no longer seen as free until PoolObject takes it back.
                                F.transform.SetParent(null);
                                F.SetActive(true);
                                break;
                            }
                        }
                    }
                }

                if (!onlyPooled && F == null)
                {
                    // The new copy is renamed so PoolObject can file it later; with amountToPool 3
                    // and four copies out at once, the fourth is created here and the list holds
                    // four after all are returned.
                    F = Instantiate(objectPool.tempObjectToPoolPrefab[i]);
                    F.name = objectPool.tempObjectToPoolPrefab[i].name;
                }
            }

            if (F != null)
            {
                newObj = F;
                return F;
            }
        }
        // Only reached when the name is not in this pool; the in-play pool must already exist or
        // this throws.
        if (newObj == null)
        {
            // Repeats the same search on the in-play pool's lists, logging an error whenever it
            // has to instantiate.
            for (int i = 0; i < meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab.Count; i++)
            {
                GameObject F = null;
                GameObject temporaryGameObject = meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab[i];
                if (temporaryGameObject.name == objectType)
                {
                    if (meInGamePoolController.inGameObjectPool.pooledObjects[i].Count > 0)
                    {
                        for (int j = 0; j < meInGamePoolController.inGameObjectPool.pooledObjects[i].Count; j++)
                        {
                            if (meInGamePoolController.inGameObjectPool.pooledObjects[i][j] != null)
                            {
                                if (!meInGamePoolController.inGameObjectPool.pooledObjects[i][j].activeSelf)
                                {
                                    F = meInGamePoolController.inGameObjectPool.pooledObjects[i][j];
                                    meInGamePoolController.inGameObjectPool.pooledObjects[i].RemoveAt(j);
                                    F.transform.SetParent(null);
                                    F.SetActive(true);
                                    break;
                                }
                            }
                        }
                    }

                    if (!onlyPooled && F == null)
                    {
                        Debug.LogError("Creating New Object for Pool::" + meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab[i].name);
                        F = Instantiate(meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab[i]);
                        F.name = meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab[i].name;
                    }
                }

                if (F != null)
                {
                    newObj = F;
                    return F;
                }
            }
        }
        // Reached when neither pool has a prefab with this name.
        return null;
    }


    public void PoolObject(GameObject obj)
    {
        // A name known to this pool is never handed to the in-play pool, even when its copy is
        // already stored here.
        if (objectPool.tempObjectToPoolPrefab.Exists(objt => objt.name == obj.name))
        {
            for (int i = 0; i < objectPool.tempObjectToPoolPrefab.Count; i++)
            {
                if (objectPool.tempObjectToPoolPrefab[i].name == obj.name)
                {
                    // When the object is already listed, nothing is changed and the scan goes on
                    // to any later entry with the same name.
                    if (!objectPool.pooledObjects[i].Contains(obj))
                    {
                        obj.SetActive(false);
                        obj.transform.SetParent(objectPool.containerObject.transform);
                        objectPool.pooledObjects[i].Add(obj);
                        break;
                    }
                }
            }
        }
        else if (meInGamePoolController.inGameObjectPool != null)
        {
            // An object whose name matches neither pool stays active where it is.
            for (int i = 0; i < meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab.Count; i++)
            {
                if (meInGamePoolController.inGameObjectPool.tempObjectToPoolPrefab[i].name == obj.name)
                {
                    if (!meInGamePoolController.inGameObjectPool.pooledObjects[i].Contains(obj))
                    {
                        obj.SetActive(false);
                        obj.transform.SetParent(meInGamePoolController.inGameObjectPool.containerObject.transform);
                        meInGamePoolController.inGameObjectPool.pooledObjects[i].Add(obj);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns each tracked object to its pool, then resets customer seats before clearing the
    /// list.
    /// </summary>
    public void resetPool()
    {
        // PoolObject does not change sceneObjects, so indexing over it while returning is stable.
        for (int i=0; i < sceneObjects.Count;i++)
        {
            PoolObject(sceneObjects[i]);
        }

        // Needs meCuisineController.instance and its selected cuisine controller to be set; runs
        // after every tracked object is returned and before the list is cleared.
        meCuisineController.instance.selectedCuisineController.customersSeatReference.ResetSeat();
        sceneObjects.Clear();
    }

    public int getPool_SceneObjectsCount()
    {
        return sceneObjects.Count;
    }

    public void CopyCuisinePoolInGame()
    {
        meInGamePoolController mcp = FindObjectOfType<meInGamePoolController>();

        // The two ObjectToPool structs are separate types, so each field is copied by hand; the
        // prefab references are shared, not duplicated.
        mcp.objectToPoolPrefab = new meInGamePoolController.ObjectToPool[objectToPoolPrefab.Length];

        // meInGamePoolController reads objectToPoolPrefab only in the LoadPool started from its
        // Start, so this copy affects its lists only if made before that Start runs.
        for (int i=0; i<objectToPoolPrefab.Length;i++)
        {
            mcp.objectToPoolPrefab[i].amountToPool = objectToPoolPrefab[i].amountToPool;
            mcp.objectToPoolPrefab[i].objectPrefab = objectToPoolPrefab[i].objectPrefab;
        }
    }

    /// <summary>
    /// Marked serializable so the objectToPoolPrefab array can be edited in the inspector.
    /// </summary>
    [System.Serializable]
    public struct ObjectToPool
    {
        public GameObject objectPrefab;
        public int amountToPool;
    }
}
