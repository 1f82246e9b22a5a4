/*
 * Empty marker component; tests find the cake object through this type.
 */
using UnityEngine;

public class CakeBehavour : MonoBehaviour {
}
