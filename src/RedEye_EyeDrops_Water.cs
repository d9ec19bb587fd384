/*
 * A pooled eye-drop sprite. StartDrop makes it fall 0.3 units in 0.4 s and plays the drop sound,
 * then squashes and fades it out over about 0.7 s. MyReset then deactivates it and restores its
 * scale and color for reuse.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;


public class RedEye_EyeDrops_Water : MonoBehaviour
{
    private DG.Tweening.Tweener moveTwen;
    private DG.Tweening.Tweener scaleTween;
    private DG.Tweening.Tweener fadeTween;
    private SpriteRenderer SR;

    private void Awake()
    {
        SR = GetComponent<SpriteRenderer>();
    }

    public void StartDrop()
    {
        gameObject.SetActive(true);
        transform.DOMoveY(transform.position.y - 0.3f, 0.4f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            MonoSingleton<AudioManager>.Instance.PlaySound(SoundType.oneEyeDrops);
            transform.DOScaleY(0.2f, 0.5f);
            SR.DOFade(0, 0.5f).SetDelay(0.2f).OnComplete(() =>
            {
                MyReset();
            });
        });
    }

    public void MyReset()
    {
        gameObject.SetActive(false);
        KillAllTween();//清空tween方法需要放在DOTween执行到一半时，在执行完设置为激活未激活前才不报错。
        transform.localScale = Vector3.one;
        // White restores full alpha after the fade.
        SR.color = Color.white;
    }

    private void KillAllTween()
    {
        moveTwen.Kill();
        scaleTween.Kill();
        fadeTween.Kill();
    }
}
