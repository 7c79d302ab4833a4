/*
 * Destroys a handed-in component timeToDestroy seconds later by invoking RemoveCompo after that
 * delay.
 */
using UnityEngine;

public class AutoDestroyComponent : MonoBehaviour {

	public float timeToDestroy;

	Component	component;
	
	public void doDestroyComponent ( Component compo ) {
		component = compo;
		Invoke ( "RemoveCompo", timeToDestroy );
	}

	void RemoveCompo ( ) {
		DestroyImmediate ( component );
	}
}
