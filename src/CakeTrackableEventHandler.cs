/*
 * Empty marker component; tests expect it on the cover object, the cake's parent.
 */
using UnityEngine;

public class CakeTrackableEventHandler : MonoBehaviour {
}
