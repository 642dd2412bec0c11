/*
 * Turns a UI element toward the main camera and can make it trail the camera's horizontal heading
 * at the distance measured at start.
 */
using UnityEngine;

public class LeVRUIHorizontalMovement : MonoBehaviour
{
    [SerializeField]
    private Transform m_UIElement;

    private Transform m_Camera;

    [SerializeField]
    private bool m_RotateWithCamera;

    [SerializeField]
    private bool m_LookatCamera = true;

    private float m_DistanceFromCamera;

    [SerializeField]
    private float m_OffsetX;

    [SerializeField]
    private float m_FollowSpeed = 10.0f;

    public Vector3 offsetMinMap = Vector3.zero;

    void OnEnable()
    {
        Debug.Log("ehhehehehehehehehehheheheehehehhehe");
    }

    void OnDisable()
    {
        Debug.Log("ehhehehehehehehehehheheheehehehhehe");
    }
    void Start()
    {
        m_Camera = Camera.main.transform;
        // The distance is measured once, so rotating with the camera keeps the element on a circle
        // of this radius.
        m_DistanceFromCamera = Vector3.Distance(m_UIElement.position, m_Camera.position);
    }

    void Update()
    {
        if (m_Camera == null)
            return;
        if (m_LookatCamera)
        {
            // offsetMinMap shifts the point the element looks from without moving the element
            // itself.
            Vector3 v = ((m_UIElement.position + offsetMinMap) - m_Camera.position);
            v = new Vector3(v.x, v.y, v.z);
            m_UIElement.rotation = Quaternion.LookRotation(v);
        }

        if (m_RotateWithCamera)
        {
            // Copy camera's panning direction
            Vector3 dir = Vector3.ProjectOnPlane(m_Camera.forward, Vector3.up).normalized;
            // The element is placed along that horizontal direction and lowered by m_OffsetX along
            // camera up.
            Vector3 finalPosition = m_Camera.position + dir * m_DistanceFromCamera - m_Camera.up * (m_OffsetX);

            // Eases toward the target: at speed 10 and 0.016 s per frame, the element covers 16%
            // of the remaining gap, and Lerp clamps t at 1.
            finalPosition = Vector3.Lerp(m_UIElement.position, finalPosition, m_FollowSpeed * Time.deltaTime);
            m_UIElement.position = finalPosition;
        }
    }
}
