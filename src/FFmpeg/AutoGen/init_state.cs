/*
 * Lists three link initialization stages, numbered 0 to 2 in declaration order.
 */
namespace FFmpeg.AutoGen
{
    public enum init_state
    {
        /// <summary>
        /// Value 0, so a default or zeroed field reads as this state.
        /// </summary>
        AVLINK_UNINIT,
        AVLINK_STARTINIT,
        AVLINK_INIT,
    }
}
