// Stand-in for DOTween's DOTweenAnimation (DG.Tweening): a tween set up in the scene on a game
// object (move, local move, rotate, local rotate, scale or fade of that object), built on Start,
// paused there unless autoPlay, and found by its id through DOTween.Restart/Rewind/Pause/PlayForward.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    /// <summary>What a DOTweenAnimation tweens, numbered as in DOTween.</summary>
    public enum DOTweenAnimationType { None = 0, Move = 1, LocalMove = 2, Rotate = 3, LocalRotate = 4, Scale = 5, Fade = 7 }
}

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        // Set by the scene.
        public DOTweenAnimationType animationType;
        /// <summary>The end of a move, rotation (euler angles) or scale.</summary>
        public Vector3 endValueV3;
        /// <summary>The end alpha of a fade (of this object's SpriteRenderer, else its Image).</summary>
        public float endValueFloat;
        public float duration = 1f;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        /// <summary>-1 = forever.</summary>
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public RotateMode optionalRotationMode = RotateMode.Fast;
        /// <summary>"" = none.</summary>
        public string id = "";
        public bool autoPlay = true;
        public bool autoKill = true;

        internal Tween tween;

        void Start()
        {
            tween = Build();
            if (tween == null) return;
            tween.SetDelay(delay).SetEase(easeType).SetLoops(loops, loopType);
            tween.autoKill = autoKill;
            if (!string.IsNullOrEmpty(id)) tween.id = id;
            if (!autoPlay) tween.DoPause();
        }

        Tween Build()
        {
            switch (animationType)
            {
                case DOTweenAnimationType.Move: return transform.DOMove(endValueV3, duration);
                case DOTweenAnimationType.LocalMove: return transform.DOLocalMove(endValueV3, duration);
                case DOTweenAnimationType.Rotate: return transform.DORotate(endValueV3, duration, optionalRotationMode);
                case DOTweenAnimationType.LocalRotate: return transform.DOLocalRotate(endValueV3, duration, optionalRotationMode);
                case DOTweenAnimationType.Scale: return transform.DOScale(endValueV3, duration);
                case DOTweenAnimationType.Fade:
                    var sprite = GetComponent<SpriteRenderer>();
                    if (sprite != null) return sprite.DOFade(endValueFloat, duration);
                    var image = GetComponent<Image>();
                    return image != null ? image.DOFade(endValueFloat, duration) : null;
                default: return null;
            }
        }

        /// <summary>Plays from the start again (after the delay); nothing once the tween was killed.</summary>
        public void DORestart() => tween?.DoRestart(true, -1);
        /// <summary>Plays back towards the start from where it is.</summary>
        public void DOPlayBackwards() => tween?.DoPlay(true);

        void OnDestroy() => tween.Kill();
    }
}
