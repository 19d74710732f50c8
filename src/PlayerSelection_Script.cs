/*
 * Holds one shared static index; the tests reset it to zero and set it per case.
 */
using UnityEngine;

public class PlayerSelection_Script : MonoBehaviour {
	public static int BIKEIndex;
}
