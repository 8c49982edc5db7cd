/*
 * Names four kinds of water movement as an enum, without explicit numeric values.
 */
using UnityEngine;

public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still
}
