/// <summary>
/// Plain data record for one hotspot, with timing, tip text, position, content, an id and branch
/// segment nodes; the voice-support and root-dialog flags start false.
/// </summary>
public class D_HotSpotInfo
{
    public string type;
    public float time;
    public string tips;
    public string autoShow;
    public float pauseWait;
    public string transition;
    public D_HotSpotContent content;
    public D_Longlatitude pos;
    public long id;
    public P_VideoSegmentInfo[] branch_nodes;
    public bool suptVoice = false;
    public bool isRootDialog = false;
    public string coordinate;

    public string bubble;
    public string orientation;
}
