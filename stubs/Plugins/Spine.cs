// Stand-in for the Spine runtime (Spine, Spine.Unity): the game only imports these namespaces
// (src/Main_YiLong.cs also aliases Spine.AnimationState); nothing in them is called.
namespace Spine
{
    public class AnimationState { }
}

namespace Spine.Unity
{
    /// <summary>Only so the namespace exists for the game's using lines.</summary>
    internal static class NamespaceMarker { }
}
