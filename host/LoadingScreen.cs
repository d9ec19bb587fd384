using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>The "Loading" scene: a loading picture while AsyncLoading adds the Main scene.</summary>
public static class LoadingScreen
{
    public static void Build()
    {
        var canvas = B.Canvas("LoadingCanvas");
        B.UI("LoadingBg", canvas.transform, 0, 0, 1920, 1080);
        B.Go("AsyncLoading").AddComponent<AsyncLoading>();
        B.Go("EventSystem").AddComponent<EventSystem>();
    }
}
