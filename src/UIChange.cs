/*
 * Scales this object up to 1.2 when the pointer enters and sets it to exactly 1 when the pointer
 * leaves, through the EventSystem pointer handlers. Any other scale it had before is lost.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIChange : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
{
    private SpriteRenderer SpriteRenderer;

    void Start()
    {

    }

    // Update is called once per frame  
    void Update()
    {

    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData data)
    {
        this.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData data)
    {
        this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }
}
