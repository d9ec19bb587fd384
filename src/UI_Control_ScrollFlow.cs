using UnityEngine;

/// <summary>
/// 图片滚动特效的父物体：子项的值 v 为 0 时在正中，每差 1 就是一格；位置、透明度、缩放都由 v 算出
/// </summary>
public class UI_Control_ScrollFlow : MonoBehaviour
{
    /// <summary>
    /// 一格的横向距离
    /// </summary>
    public float width = 400f;
    public float maxScale = 1f;
    public float minScale = 0.6f;

    public float GetPosition(float v)
    {
        return v * width;
    }

    public float GetApa(float v)
    {
        return Mathf.Clamp01(1f - Mathf.Abs(v) * 0.5f);
    }

    public float GetScale(float v)
    {
        return Mathf.Lerp(maxScale, minScale, Mathf.Abs(v));
    }
}
