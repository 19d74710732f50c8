/*
 * Holds one shared static float; the tests reset it to zero before each case.
 */
using UnityEngine;

public class BombDisposeTimer : MonoBehaviour {
	public static float activationTime;
}
