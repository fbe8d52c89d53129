/*
 * Marks a slot object and holds the barricade spawned into it.
 */
using UnityEngine;

public class BarricadeSlot : MonoBehaviour {
public Barricade myBarricade;
}
