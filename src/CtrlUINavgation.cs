/*
 * Rebuilds one selectable's UI navigation on start or on demand: the manager first applies
 * automatic navigation, then each direction keeps the neighbour found that way if its flag is set
 * and gets null otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CtrlUINavgation : MonoBehaviour
{
    [SerializeField]
    public Selectable m_Selectable;
    public bool left;
    public bool right;
    public bool up;
    public bool down;
    private void Start()
    {
        ReSetSelectNavigation();
    }
    /// <summary>
    /// Public so other code can rerun it after neighbours change, as MainPageLogic does once a tile
    /// is hidden.
    /// </summary>
    public void ReSetSelectNavigation()
    {
        FenmeLixSelectableManager.Instance.SetAutomaticNavigation(m_Selectable);
        FenmeLixSelectableManager.Instance.SetSelecableNavigation(
            m_Selectable,
            left  ? m_Selectable.FindSelectableOnLeft() : null,
            right ? m_Selectable.FindSelectableOnRight() : null,
            up    ? m_Selectable.FindSelectableOnUp() : null,
            down  ? m_Selectable.FindSelectableOnDown() : null
            );
    }
}
