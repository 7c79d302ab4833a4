/*
 * Keeps a stock of inactive instances for each configured prefab under this object, hands them out
 * by prefab name and takes them back. Start sets the static handle and empty lists, then LoadPool
 * instantiates amountToPool copies of each prefab and parks them through PoolObject. Position i in
 * tempObjectToPoolPrefab names the prefab whose idle instances sit in pooledObjects[i], so every
 * lookup finds its list by that shared index. GetObject reuses an inactive instance or
 * instantiates a new one; the one-argument overload also records it in sceneObjects, and resetPool
 * parks everything recorded there.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class meInGamePoolController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so the static GetObject calls work only once Start has run.
    /// </summary>
    public static meInGamePoolController inGameObjectPool;
    public ObjectToPool[] objectToPoolPrefab;
    public List<GameObject> tempObjectToPoolPrefab;
    public GameObject containerObject;
    /// <summary>
    /// Parallel to tempObjectToPoolPrefab by index; each inner list holds the idle instances of
    /// that prefab.
    /// </summary>
    public List<List<GameObject>> pooledObjects;
    /// <summary>
    /// Objects handed out by the one-argument GetObject, parked again and cleared by resetPool.
    /// </summary>
    public List<GameObject> sceneObjects;
    protected GameObject newObj;
    public int defaultBufferAmount = 3;
    bool alreadyPooled;

    // Use this for initialization
    void Start()
    {
        containerObject = this.gameObject;
        pooledObjects = new List<List<GameObject>>();
        inGameObjectPool = this;
        sceneObjects = new List<GameObject>();

        tempObjectToPoolPrefab = new List<GameObject>();
        // StartCoroutine runs LoadPool up to its single yield at once, so the pool is filled
        // before Start returns.
        StartCoroutine(LoadPool());
    }


    public static GameObject GetObject(string effName, Vector3 pos)
    {
        // With onlyPooled false, a prefab with no idle instance yields a fresh one, so the result
        // is null only when no prefab has this name.
        GameObject retVal = inGameObjectPool.GetObjectForType(effName, false);

        if (retVal != null)
        {
            retVal.transform.position = pos;
        }

        return retVal;
    }

    public static GameObject GetObject(string effName)
    {
        GameObject retVal = inGameObjectPool.GetObjectForType(effName, false);
        if (retVal != null)
        {
            // Names containing "Item" are not tracked, so resetPool leaves them out.
            if (!effName.Contains("Item"))
            {
                inGameObjectPool.sceneObjects.Add(retVal);
            }
        }
        return retVal;
    }

    IEnumerator LoadPool()
    {
        

        int i = 0;

        foreach (ObjectToPool objPool in objectToPoolPrefab)
        {
            // The list and the prefab are appended together, which keeps both collections aligned
            // by index.
            inGameObjectPool.pooledObjects.Add(new List<GameObject>());
            inGameObjectPool.tempObjectToPoolPrefab.Add(objPool.objectPrefab);
            for (int j = 0; j < objPool.amountToPool; j++)
            {
                newObj = Instantiate(objPool.objectPrefab);
                // Instantiate appends "(Clone)" to the name; restoring the prefab name lets
                // PoolObject and GetObjectForType match it.
                newObj.name = objPool.objectPrefab.name;
                PoolObject(newObj);
            }
            i++;
        }
        yield return null;
        
    }

    GameObject GetObjectForType(string objectType, bool onlyPooled)
    {
        GameObject newObj = null;
        for (int i = 0; i < inGameObjectPool.tempObjectToPoolPrefab.Count; i++)
        {
            GameObject F = null;
            GameObject temporaryGameObject = inGameObjectPool.tempObjectToPoolPrefab[i];
            // Only the first prefab with this name is used; for prefabs [A, B] and "B", i is 1 and
            // pooledObjects[1] is searched.
            if(temporaryGameObject.name == objectType)
            {
                if (inGameObjectPool.pooledObjects[i].Count > 0)
                {
                    for (int j = 0; j < inGameObjectPool.pooledObjects[i].Count; j++)
                    {
                        if (inGameObjectPool.pooledObjects[i][j] != null)
                        {
                            // Only inactive entries count as idle; the chosen one is removed from
                            // the list, so the list keeps only parked instances.
                            if (!inGameObjectPool.pooledObjects[i][j].activeSelf)
                            {
                                F = inGameObjectPool.pooledObjects[i][j];
                                inGameObjectPool.pooledObjects[i].RemoveAt(j);
                                F.transform.SetParent(null);
                                F.SetActive(true);
                                break;
                            }
                        }
                    }
                }

                // A fallback instance is not added to any list until PoolObject is called on it.
                if (!onlyPooled && F == null)
                {
                    Debug.LogError("Creating New Object for Pool::" + inGameObjectPool.tempObjectToPoolPrefab[i].name);
                    F = Instantiate(inGameObjectPool.tempObjectToPoolPrefab[i]);
                    F.name = inGameObjectPool.tempObjectToPoolPrefab[i].name;
                }
            }

            if (F != null)
            {
                newObj = F;
                return F;
            }
        }
        return null;
    }


    public void PoolObject(GameObject obj)
    {
        for (int i = 0; i < inGameObjectPool.tempObjectToPoolPrefab.Count; i++)
        {
            // Matches by name, so an object whose name fits no prefab stays active and where it
            // is; the Contains check stops one instance from being listed twice.
            if (inGameObjectPool.tempObjectToPoolPrefab[i].name == obj.name)
            {
                if (!inGameObjectPool.pooledObjects[i].Contains(obj))
                {
                    obj.SetActive(false);
                    obj.transform.SetParent(inGameObjectPool.containerObject.transform);
                    inGameObjectPool.pooledObjects[i].Add(obj);
                    break;
                }
            }
        }
    }

    public void resetPool()
    {
        for (int i = 0; i < sceneObjects.Count; i++)
        {
            PoolObject(sceneObjects[i]);
        }

        // Seats are reset before the tracked list is emptied, leaving sceneObjects empty for the
        // next round.
        meCuisineController.instance.selectedCuisineController.customersSeatReference.ResetSeat();
        sceneObjects.Clear();
    }


    public int getPool_SceneObjectsCount()
    {
        return sceneObjects.Count;
    }

    public void CopyCuisinePoolInGame()
    {
        // Takes the first active pool controller the scene search returns, which may be this one.
        meInGamePoolController mcp = FindObjectOfType<meInGamePoolController>();

        // The clone copies every entry's prefab and amount.
        mcp.objectToPoolPrefab = (ObjectToPool[])objectToPoolPrefab.Clone();
    }


    [System.Serializable]
    public struct ObjectToPool
    {
        public GameObject objectPrefab;
        public int amountToPool;
    }
}
