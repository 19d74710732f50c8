/*
 * Flips DogFinalPosition between two fixed local rotations every three seconds. The coroutine sets
 * one pose, waits, sets the other, then starts a fresh copy of itself.
 */
using UnityEngine;
using System.Collections;

public class Cycle_rotation : MonoBehaviour {

	public GameObject DogFinalPosition;
	
	void Start () {
		DogFinalPosition.transform.localEulerAngles = new Vector3 (-90.0f, 90, 0);
		StartCoroutine (resetpos());
	}

	IEnumerator resetpos (){
		yield return new WaitForSeconds (3);
		DogFinalPosition.transform.localEulerAngles = new Vector3 (-90.0f, 90, 0);
		yield return new WaitForSeconds (3);
		DogFinalPosition.transform.localEulerAngles = new Vector3 (0, 0, 0);
		StartCoroutine (resetpos());
	}
}
