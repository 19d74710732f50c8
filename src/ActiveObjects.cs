/*
 * Holds one shared static flag, activewait, with no logic of its own.
 */
using UnityEngine;

public class ActiveObjects : MonoBehaviour {
	public static bool activewait;
}
