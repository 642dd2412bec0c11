/*
 * Mirrors the left-eye flow effect on a right-eye hotspot. For both the circle and the rectangle
 * flow child, it toggles the "Image_select" frame and, when animating, restarts or stops the
 * Animator playback.
 */
using UnityEngine;

namespace HotSpot
{
    /// <summary>
    /// 3D 视频右眼热点的流光：跟着左眼 FenmeLixHotSpotFlow 的进入、离开和取消选中
    /// </summary>
    public class HotSpot3dEffectItem : MonoBehaviour
    {
        public void OnPointerEnter()
        {
            SetFlow(true, true);
        }

        public void OnPointerExit()
        {
            SetFlow(false, true);
        }

        //气泡打开着时取消选中：只去掉选中框，流光不停
        public void OnDeselect()
        {
            SetFlow(false, false);
        }

        void SetFlow(bool isEnter, bool isAnimate)
        {
            foreach (string name in new[] { "Image_Flow_Circle", "Image_Flow_Rectangle" })
            {
                GameObject flow = FenmeLixUtility.FindGameChildObject(gameObject, name);
                // FindGameChildObject returns null for a null parent, so a missing flow child
                // leaves select null and skips it.
                GameObject select = FenmeLixUtility.FindGameChildObject(flow, "Image_select");
                if (select)
                {
                    select.SetActive(isEnter);
                }
                if (flow && isAnimate)
                {
                    Animator animator = flow.GetComponent<Animator>();
                    if (isEnter)
                    {
                        // Rebind resets the animator to its default state before playback starts,
                        // so each entry begins from the start.
                        animator.Rebind();
                        animator.StartPlayback();
                    }
                    else
                    {
                        animator.StopPlayback();
                    }
                }
            }
        }
    }
}
