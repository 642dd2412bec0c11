/*
 * Coroutine that, after a short wait, wires controller navigation for the Selectables under each
 * child of this object, treating each child's children as one row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;


public class RadialLayout : MonoBehaviour
{
	[SerializeField]
	public GameObject m_MoveLeft;

	[SerializeField]
	public GameObject m_MoveRight;

	public IEnumerator SetSelecableNavigation()
	{
		if (transform.childCount == 0)
		{
			yield break;
		}

		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			for (int j = 0; j < child.childCount; j++)
			{
				// Each grandchild must carry a Selectable, or the calls below throw
				// NullReferenceException.
				Selectable m_Selectable = child.GetChild(j).GetComponent<Selectable>();
				switch (j)
				{
					case 0:
						// The first item in a row gets no left neighbour; a row with only one item
						// lands here too, keeping its automatic right neighbour.
						FenmeLixSelectableManager.Instance.SetSelecableNavigation(m_Selectable, null, m_Selectable.FindSelectableOnRight(), m_Selectable.FindSelectableOnUp(), m_Selectable.FindSelectableOnDown());
						break;
					default:
						if (j == child.childCount - 1)
						{
							FenmeLixSelectableManager.Instance.SetSelecableNavigation(m_Selectable, m_Selectable.FindSelectableOnLeft(), null, m_Selectable.FindSelectableOnUp(), m_Selectable.FindSelectableOnDown());
						}
						else
						{
							FenmeLixSelectableManager.Instance.SetAutomaticNavigation(m_Selectable);
						}
						break;
				}
			}
			
		}
	}

	
}
