// Stand-in for the curved-canvas plug-in (a renderer, not rebuilt): CurvedUISettings sits on a
// canvas and bends its graphics. Nothing is drawn here, so there is no effect to add.
using UnityEngine;

namespace CurvedUI
{
    public class CurvedUISettings : MonoBehaviour
    {
        /// <summary>Gives the canvas's children (added since) the curve: nothing to do here.</summary>
        public void AddEffectToChildren() { }
    }
}
