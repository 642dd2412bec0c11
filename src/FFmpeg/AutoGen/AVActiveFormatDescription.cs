/*
 * Lists active format description codes with explicit values 8 to 11 and 13 to 15; 12 has no
 * member, so these values must not be renumbered.
 */
namespace FFmpeg.AutoGen
{
    public enum AVActiveFormatDescription
    {
        AV_AFD_SAME         = 8,

        AV_AFD_4_3          = 9,

        AV_AFD_16_9         = 10,

        AV_AFD_14_9         = 11,

        AV_AFD_4_3_SP_14_9  = 13,

        AV_AFD_16_9_SP_14_9 = 14,

        AV_AFD_SP_4_3       = 15,
    }
}
