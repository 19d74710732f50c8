/*
 * Empty script component that Scenes adds to the Player racer.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour {
}
