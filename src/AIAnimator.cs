/*
 * Empty script component that Scenes adds to each of the five opponent racers.
 */
using UnityEngine;

public class AIAnimator : MonoBehaviour {
}
