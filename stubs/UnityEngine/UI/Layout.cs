// Stand-in for Unity's HorizontalLayoutGroup (UnityEngine.UI): places the active children side by
// side from left to right, each its width (sizeDelta.x) plus spacing after the one before, as Unity's
// layout pass does before drawing; here the group does it in its LateUpdate, every frame.
namespace UnityEngine.UI
{
    public class HorizontalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            float x = 0f;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                child.localPosition = new Vector3(x, child.localPosition.y, child.localPosition.z);
                x += ((RectTransform)child).sizeDelta.x + spacing;
            }
        }
    }
}
