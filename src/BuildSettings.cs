/*
 * Holds whether the running player is a debug build, read once when the class initializes.
 */
using UnityEngine;

public class BuildSettings
{
    public static bool isDebug = Debug.isDebugBuild;
}
