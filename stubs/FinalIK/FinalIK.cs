// Stand-in for Final IK (RootMotion): plain components that solve no IK; their enabled is the engine's.
namespace RootMotion
{
    public class SolverManager : UnityEngine.MonoBehaviour { }
}

namespace RootMotion.FinalIK
{
    public class Grounder : UnityEngine.MonoBehaviour { }
}
