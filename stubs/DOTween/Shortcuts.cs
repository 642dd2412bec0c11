// Stand-in for the DOTween plug-in's shortcut extensions (DG.Tweening): DOMove/DOMoveZ/DOLocalMoveZ
// on a Transform, DOFade on a CanvasGroup or a UI Graphic (Text, Image), DOColor on a Graphic. Each
// makes a Tweener whose target is the component, so destroying the component kills the tween.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return p => target.position = from + (endValue - from) * p;
            });
        }

        /// <summary>Moves only the world z; x and y stay as they are.</summary>
        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.z;
                return p => { Vector3 v = target.position; v.z = from + (endValue - from) * p; target.position = v; };
            });
        }

        /// <summary>Moves only the local z; x and y stay as they are.</summary>
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.z;
                return p => { Vector3 v = target.localPosition; v.z = from + (endValue - from) * p; target.localPosition = v; };
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return p => target.alpha = from + (endValue - from) * p;
            });
        }

        /// <summary>Fades the color's alpha, keeping its current rgb.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return p => { Color c = target.color; c.a = from + (endValue - from) * p; target.color = c; };
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                    from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p);
            });
        }
    }
}
