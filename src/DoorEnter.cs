/*
 * Shows Img at start; when the Player-tagged object enters the trigger, it removes Start_Gate and
 * hides Img.
 */
using UnityEngine;

public class DoorEnter : MonoBehaviour 
{

	public GameObject Cycle;
	public GameObject Img;
	// Use this for initialization
	void Start () 
	{
       Img.SetActive (true);
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.transform.tag == "Player")
		{
			Destroy (GameObject.Find ("Start_Gate"));
			Img.SetActive (false);
		}
	}
}
