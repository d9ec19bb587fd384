/*
 * Keeps the scroll content in a vertical band: after every scroll change its y is clamped to
 * 760–2600, so 3000 becomes 2600, and x is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClinicOut_Move : MonoBehaviour
{
    public ScrollRect scrollRect;

    public RectTransform content_RTf;

    private void Start()
    {
        scrollRect.onValueChanged.AddListener(delegate(Vector2 callPos)
        {
            content_RTf.anchoredPosition = new Vector2(content_RTf.anchoredPosition.x, Mathf.Clamp(content_RTf.anchoredPosition.y, 760f, 2600f));
        });
    }
}
