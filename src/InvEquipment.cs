/*
 * A component type with no members beyond those MonoBehaviour gives.
 */
using UnityEngine;

public class InvEquipment : MonoBehaviour {
}
