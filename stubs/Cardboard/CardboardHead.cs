// Stand-in for the Cardboard head tracker (a device's SDK, not rebuilt): CardboardHead sits on the
// camera rig's Head and turns it with the phone. There is no phone to follow here, so it only keeps
// whether tracking is on; the Head's transform is the scripts' and the host's to set.
using UnityEngine;

public class CardboardHead : MonoBehaviour
{
    /// <summary>Whether the head turns with the phone.</summary>
    public bool trackRotation = true;
}
