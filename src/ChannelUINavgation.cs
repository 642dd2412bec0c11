/*
 * Rewires gamepad navigation for a grid whose rows are this object's children and whose cells are
 * their children. The coroutine waits 0.2 s, then gives the first cell of each row a left-edge
 * setup, the last a right-edge setup and the rest a middle setup. Each setup is passed to the
 * selectable manager with neighbours found from the current layout. The final target in each setup
 * goes to the left arrow, the right arrow or the quit button, depending on which arrows are
 * interactable.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChannelUINavgation : UIBehaviour
{
    [SerializeField]
    public Selectable m_MoveLeft;
    [SerializeField]
    public Selectable m_MoveRight;
    [SerializeField]
    public Selectable m_Quit;

    

    protected override void OnRectTransformDimensionsChange()
    {
    }

    /// <summary>
    /// Must be started with StartCoroutine; WaitForSeconds counts scaled time, so the wait does not
    /// finish while Time.timeScale is 0.
    /// </summary>
    public IEnumerator SetSelecableNavigation()
    {

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < this.transform.childCount; i++)
        {
            UnityEngine.Transform child = this.transform.GetChild(i);
            for (int j = 0; j < child.childCount;j++ )
            {  
                
                // Every cell needs a Selectable, since the setup methods call its Find methods.
                Selectable selectable = child.GetChild(j).GetComponent<Selectable>();
                // In a row of 4, cell 0 gets the left-edge setup, cells 1 and 2 the middle one and
                // cell 3 the right-edge one. A row with a single cell takes only case 0, so that
                // cell keeps a right neighbour from FindSelectableOnRight.
                switch( j )
                {
                    case 0:
                        SetLeftCornerNavgation( selectable );
                        break;
                    default:
                        if( j == child.childCount-1 )
                        {
                            SetRightCornerNavgation( selectable );
                        }
                        else
                        {
                            SetLeftNavgation( selectable );
                        }
                        break;
                } 
            }
        }
    }

    /// <summary>
    /// The left slot gets null here, where the other setups pass FindSelectableOnLeft; the final
    /// target prefers the left arrow, then the right arrow, then quit.
    /// </summary>
    void SetLeftCornerNavgation( Selectable selectable )
    {
        if( m_MoveLeft.IsInteractable() )
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable, null, 
                selectable.FindSelectableOnRight(), 
                selectable.FindSelectableOnUp(),
                m_MoveLeft);
        }
        else if( m_MoveRight.IsInteractable() )
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable, null,
                selectable.FindSelectableOnRight(),
                selectable.FindSelectableOnUp(),
                m_MoveRight);
        }
        else
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable, null,
                selectable.FindSelectableOnRight(),
                selectable.FindSelectableOnUp(),
                m_Quit);
        }
    }

    /// <summary>
    /// Middle cells keep their found left, right and up neighbours and use the same arrow priority
    /// as the left edge.
    /// </summary>
    void SetLeftNavgation( Selectable selectable )
    {
        if (m_MoveLeft.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnRight(),
                selectable.FindSelectableOnUp(),
                m_MoveLeft);
        }
        else if (m_MoveRight.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnRight(),
                selectable.FindSelectableOnUp(),
                m_MoveRight);
        }
        else
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnRight(),
                selectable.FindSelectableOnUp(),
                m_Quit);
        }
    }

    /// <summary>
    /// The right slot gets null, and the final target prefers the right arrow before the left arrow
    /// and quit.
    /// </summary>
    void SetRightCornerNavgation( Selectable selectable)
    {
        if (m_MoveRight.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                null,
                selectable.FindSelectableOnUp(),
                m_MoveRight);
        }
        else if (m_MoveLeft.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                null,
                selectable.FindSelectableOnUp(),
                m_MoveLeft);
        }
        else
        {

            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                null,
                selectable.FindSelectableOnUp(),
                m_Quit);
        }
    }

    /// <summary>
    /// The final target prefers the right arrow, then the left arrow, then quit.
    /// </summary>
    void SetRightNavgation(Selectable selectable)
    {
        if (m_MoveRight.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnUp(),
                m_MoveRight);
        }
        else if (m_MoveLeft.IsInteractable())
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnUp(),
                m_MoveLeft);
        }
        else
        {
            FenmeLixSelectableManager.Instance.SetSelecableNavigation(
                selectable,
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnLeft(),
                selectable.FindSelectableOnUp(),
                m_Quit);
        }
    }
   
}
