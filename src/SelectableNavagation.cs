/*
 * Moves uGUI selection in response to the Client singleton's direction events, using Unity's
 * built-in Selectable navigation. The current Selectable is tracked in m_CurrentSelectObj rather
 * than read back from the EventSystem. It starts from m_FirstSelectObj or from a later
 * SetFirstSelectedGameObject call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectableNavagation : INVRInputBase {

	public Selectable m_FirstSelectObj;

	private Selectable m_CurrentSelectObj;

	void Start(){
		Singleton<Client>.Instance.inputUp += InputUp;
		Singleton<Client>.Instance.inputDown += InputDown;
		Singleton<Client>.Instance.inputLeft += InputLeft;
		Singleton<Client>.Instance.inputRight += InputRight;

		if (m_FirstSelectObj != null) {
			EventSystem.current.SetSelectedGameObject (m_FirstSelectObj.gameObject);
			m_CurrentSelectObj = m_FirstSelectObj;
		}
	}

	void OnDestroy(){
		Singleton<Client>.Instance.inputUp -= InputUp;
		Singleton<Client>.Instance.inputDown -= InputDown;
		Singleton<Client>.Instance.inputLeft -= InputLeft;
		Singleton<Client>.Instance.inputRight -= InputRight;
	}

	public override void InputUp (bool isUp){
		// Each direction asks the current Selectable for its neighbour and hands the result to
		// SetNextSelectable.
		Selectable next = m_CurrentSelectObj.FindSelectableOnUp ();
		SetNextSelectable (next);
	}

	public override void InputDown (bool isDown){
		Selectable next = m_CurrentSelectObj.FindSelectableOnDown ();
		SetNextSelectable (next);
	}

	public override void InputLeft (bool isLeft){
		Selectable next = m_CurrentSelectObj.FindSelectableOnLeft ();
		SetNextSelectable (next);
	}

	public override void InputRight (bool isRight)
	{
		Selectable next = m_CurrentSelectObj.FindSelectableOnRight ();
		SetNextSelectable (next);
	}

	private void SetNextSelectable(Selectable next){
		// When there is no neighbour in that direction, the current object is selected again. This
		// keeps selection on it even if the EventSystem had cleared it.
		if (next != null) {
			EventSystem.current.SetSelectedGameObject (next.gameObject);
			m_CurrentSelectObj = next;
		} else {
			EventSystem.current.SetSelectedGameObject (m_CurrentSelectObj.gameObject);
		}
	}

	public void SetFirstSelectedGameObject(Selectable obj){
		// A null argument leaves the current selection unchanged.
		if (obj == null) {
			return;
		}
		EventSystem.current.SetSelectedGameObject (obj.gameObject);
		m_CurrentSelectObj = obj;
	}

}
