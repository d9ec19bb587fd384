// Stand-in for TouchScript (TouchScript.Gestures): the game only imports the namespace; nothing in
// it is called.
namespace TouchScript.Gestures
{
    /// <summary>Only so the namespace exists for the game's using lines.</summary>
    internal static class NamespaceMarker { }
}
