/*
 * Keeps a pool of visual-effect objects for each prefab listed in vfxObjectPrefabs, filled one
 * second after Start, and hands them out by prefab name through the static PlayEffects. The pools,
 * the prefab list and vfxObjectPrefabs share indexes, because LoadPool adds to both lists in the
 * order of vfxObjectPrefabs. Objects handed out are tracked in sceneObjects until resetVFX_Pool
 * deactivates them and reparents them under this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//VFX deactivating on CleanUp




public class welmeVanController : MonoBehaviour {

	/// <summary>
	/// Singleton set in Awake; PlayEffects reads it, so calling PlayEffects before Awake throws.
	/// </summary>
	public static welmeVanController vfxController;

	public VFXObject[] vfxObjectPrefabs;
	protected GameObject containerObject;
	public List<List<GameObject>> pooledObjects;
	[HideInInspector]
	List<GameObject> sceneObjects;

	[Space(10)]
	public LevelEndVFX levelEndVFXObjs;

	public List<GameObject> tempvfxObjectToPoolPrefab;

	public bool allVFXReset = false;

	public int defaultBufferAmount = 3;

	void Awake()
	{ 

		vfxController = this;
		sceneObjects = new List<GameObject>();
		// levelEndVFXObjs.levelEndEffect must be assigned, since Awake hides it right away.
		LevelEndVFXState (0);
		tempvfxObjectToPoolPrefab = new List<GameObject> ();
		pooledObjects = new List<List<GameObject>>();
	}

	//for playing VFX
	public static GameObject PlayEffects(string effName,Vector3 pos)
	{		
		// Returns null until LoadPool has run, because the prefab list is still empty, and also
		// for a name that matches no prefab.
		GameObject currentGameObject = vfxController.GetObjectForType (effName, false);
		if (currentGameObject != null) 
		{
			currentGameObject.transform.position = pos;
		}
		return currentGameObject;

	}

	//for pooling

	IEnumerator LoadPool()
	{
		yield return new WaitForSeconds (1);

		foreach (VFXObject obj in vfxObjectPrefabs) 
		{
			pooledObjects.Add (new List<GameObject>());
			tempvfxObjectToPoolPrefab.Add (obj.vfxPrefab);
			for (int n = 0; n < obj.amountToPool; n++) 
			{
				GameObject newObj = (GameObject)Instantiate (obj.vfxPrefab);
				// Naming each copy after its prefab is what lets PoolObject and GetObjectForType
				// match it later.
				newObj.name = obj.vfxPrefab.name;
				PoolObject (newObj);
			}
		}
	}


	//for setting pool gameObject to parent

	void Start () {
		containerObject = this.gameObject;
		StartCoroutine (LoadPool ());
	}

	GameObject GetObjectForType(string objectType, bool onlyPooled)
	{
		GameObject obj = null;
		for (int i = 0; i < tempvfxObjectToPoolPrefab.Count; ++i) {
			GameObject prefab = tempvfxObjectToPoolPrefab [i];
			if (prefab.name == objectType) {
				
				// Takes the first inactive pooled copy, removes it from the pool and tracks it in
				// sceneObjects; if none is free and onlyPooled is false, a new copy is
				// instantiated and tracked, growing the set beyond amountToPool.
				if (pooledObjects [i].Count > 0) {
					for (int j = 0; j < pooledObjects [i].Count; j++) {

						if (pooledObjects [i] [j].gameObject != null && pooledObjects [i] [j].activeSelf == false) {
							obj = pooledObjects [i] [j];
							pooledObjects [i].RemoveAt (j);
							obj.transform.SetParent (null);
							obj.SetActive (true);
							sceneObjects.Add (obj);
							break;
						}
					}
				}
				if (!onlyPooled && obj == null) {
					obj = (GameObject)Instantiate (vfxObjectPrefabs [i].vfxPrefab);
					obj.name = prefab.name;
					obj.transform.parent = null;
					obj.SetActive (true);
					sceneObjects.Add (obj);
				}
				break;
			}
		}
		return obj;

	}

	public void PoolObject(GameObject obj)
	{
		for (int i= 0; i < tempvfxObjectToPoolPrefab.Count; i++)
		{
			// Matches by substring, so the first prefab whose name contains obj.name wins; an
			// object that matches no prefab, or is already in its pool, is left as it is.
			if (tempvfxObjectToPoolPrefab [i].name.Contains (obj.name) && pooledObjects [i].Contains (obj) == false) 
			{
				obj.SetActive(false);
				// Parent it to pooler parent
				obj.transform.SetParent (containerObject.transform);
				pooledObjects [i].Add (obj);
				return;
			}
		}
	}

	public void resetVFX_Pool()
	{
		// Every tracked object goes back to its pool before the list is cleared.
		for (int i = 0; i < sceneObjects.Count; i++) 
		{
			PoolObject (sceneObjects [i]);
		}
		sceneObjects.Clear ();
	}

	public void LevelEndVFXState(int state)
	{
		// State 0 hides the level-end effect and 1 shows it; any other value does nothing.
		switch (state) 
		{
		case 0:
			{
				levelEndVFXObjs.levelEndEffect.gameObject.SetActive (false);
				break;
			}
		case 1:
			{
				levelEndVFXObjs.levelEndEffect.gameObject.SetActive (true);
				break;
			}
		}
	}

	#region VFX Class

	[System.Serializable]
	public class VFXObject
	{
		public GameObject vfxPrefab;
		public int amountToPool;
	}

	[System.Serializable]
	public struct LevelEndVFX
	{
		public ParticleSystem levelEndEffect;
	}
		
	#endregion

	#region getset

	public int getVFX_SceneObjectsCount()
	{
		return sceneObjects.Count;
	}

	#endregion
}
