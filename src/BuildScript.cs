/*
 * Holds a build type name, which SetBuildType replaces outright.
 */
using UnityEngine;

public class BuildScript : MonoBehaviour
{
    public string buildType;

    public void SetBuildType(string name)
    {
        this.buildType = name;
    }
}
