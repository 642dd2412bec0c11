/*
 * Exposes the gaze reticle's own world position as the hit point, through a static Instance set in
 * Awake.
 */
using UnityEngine;

/// <summary>
/// 头控准星，停在视线击中的位置
/// </summary>
public class CenterCross : MonoBehaviour
{
    public static CenterCross Instance;

    //视线击中的位置
    public Vector3 hitPosition
    {
        get { return transform.position; }
    }

    void Awake()
    {
        Instance = this;
    }
}
