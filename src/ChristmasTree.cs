/*
 * Holds two tunable values, TIME and restore, with no behaviour of its own.
 */
using UnityEngine;

public class ChristmasTree : MonoBehaviour
{
    public float TIME = 2f;
    public float restore = 5;
}
