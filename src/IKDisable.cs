/*
 * Enables or disables the Grounder and its SolverManager components, following the global
 * MyGameManager.useIK setting while the object is visible and forcing them off while it is
 * invisible. Start gathers the solvers, applies the setting and subscribes to EventUpdateUseIK;
 * OnDestroy unsubscribes.
 */
using UnityEngine;
using RootMotion.FinalIK;
using RootMotion;

public class IKDisable : MonoBehaviour
{
    public Grounder grounder;
    private SolverManager[] solvers;
    private bool isVisible = true;

	// Use this for initialization
	void Start ()
    {
        solvers = grounder.GetComponents<RootMotion.SolverManager>();
        if (solvers == null || solvers.Length == 0)
        {
            // Solvers are searched on the grounder's own object first, then in its children.
            solvers = grounder.GetComponentsInChildren<RootMotion.SolverManager>();
        }
        if (!isVisible)
        {
            return;
        }
        SetValue(MyGameManager.useIK);
        Events.instance.AddListener<EventUpdateUseIK>(UpdateUseIKListener);
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<EventUpdateUseIK>(UpdateUseIKListener);
    }

    void UpdateUseIKListener(EventUpdateUseIK arg)
    {
        // While invisible, IK stays off; OnBecameVisible reapplies the current setting.
        if (!isVisible)
        {
            return;
        }
        SetValue(MyGameManager.useIK);
    }

    void OnBecameVisible()
    {
        isVisible = true;
        SetValue(MyGameManager.useIK);
    }

    void OnBecameInvisible()
    {
        isVisible = false;
        SetValue(false);
    }

    void SetValue(bool value)
    {
        grounder.enabled = value;
        for (int i = 0; i < solvers.Length; i++)
        {
            solvers[i].enabled = value;
        }
    }
}
