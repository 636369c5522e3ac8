/*
 * An empty MonoBehaviour whose Start and Update have no bodies.
 */
using UnityEngine;

public class DialogEditor : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	}
}
