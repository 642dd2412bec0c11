// Stand-in for the headset SDK (a device's SDK, not rebuilt): DvrManager.SDK and the touchpad's
// swipe events. There is no touchpad here: the host raises a swipe by name with DvrSDK.Swipe.
using System;

namespace DVR.Engine
{
    public static class DvrManager
    {
        public static readonly DVR.SystemCore.DvrSDK SDK = new DVR.SystemCore.DvrSDK();
    }
}

namespace DVR.SystemCore
{
    public class DvrSDK
    {
        public event Action OnTouchMoveUp;
        public event Action OnTouchMoveDown;
        public event Action OnTouchMoveForward;
        // a swipe back on the touchpad, the pair of OnTouchMoveForward (DvrInput moves left on it)
        public event Action OnTouchMoveBack;

        /// <summary>
        /// The host's hook: raises the touchpad swipe named "up", "down", "forward" or "back".
        /// False for another name.
        /// </summary>
        public bool Swipe(string direction)
        {
            Action handler;
            switch ((direction ?? "").ToLowerInvariant())
            {
                case "up": handler = OnTouchMoveUp; break;
                case "down": handler = OnTouchMoveDown; break;
                case "forward": handler = OnTouchMoveForward; break;
                case "back": handler = OnTouchMoveBack; break;
                default: return false;
            }
            if (handler != null) handler();
            return true;
        }

        /// <summary>The host's hook for a fresh start of the app: no one subscribed yet.</summary>
        public void Reset()
        {
            OnTouchMoveUp = OnTouchMoveDown = OnTouchMoveForward = OnTouchMoveBack = null;
        }
    }
}
