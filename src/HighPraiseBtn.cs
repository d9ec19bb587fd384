/*
 * Links this object's click to GetHighPraise.OpenHighPraise. It uses the Button if there is one;
 * otherwise, if a 3D or 2D collider is present, it uses a MyCollButton, adding one if needed. With
 * neither, nothing is linked.
 */
using UnityEngine;
using UnityEngine.UI;
public class HighPraiseBtn : MonoBehaviour {
    private void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(HighPraiseBtnClick);
        }
        else if (GetComponent<Collider>()||GetComponent<Collider2D>())
        {
            MyCollButton myCollButton = GetComponent<MyCollButton>();
            if (!myCollButton)
            {
                myCollButton = gameObject.AddComponent<MyCollButton>();
            }
            myCollButton.OnMouseClick.AddListener(HighPraiseBtnClick);
        }

    }

    //本场景的好评按钮回调 在上面绑定了
    public void HighPraiseBtnClick()
    {
        GetHighPraise.OpenHighPraise();
    }
}
