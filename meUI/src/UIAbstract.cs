using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no members of its own; Start and Update are empty.
/// </summary>
public class UIAbstract : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
