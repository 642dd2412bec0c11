// TEMPORARY compile shim: the real FenmeLixHotSpotManager / FenmeLixHotSpotTimeManager /
// FenmeLixHotSpotItemBase files are still <Compile Remove> (issue 6 brings them in). Only the
// members that PlayerCtr, PlayControlLogic and HotSpotPlayerCtr name; delete this file then.
using System.Collections.Generic;
using UnityEngine;

public class FenmeLixHotSpotItemBase : MonoBehaviour { }

public class FenmeLixHotSpotManager : MonoBehaviour
{
    public static FenmeLixHotSpotManager Instance;
    public List<FenmeLixHotSpotItemBase> m_HotSpotItemList = new List<FenmeLixHotSpotItemBase>();
    public void PlayBackVideo() { }
}

public class FenmeLixHotSpotTimeManager : MonoBehaviour
{
    public static FenmeLixHotSpotTimeManager Instance;
    public void StopHideItem() { }
    public void StopSkipItem() { }
    public void StopTimer() { }
    public void Clear() { }
}
