/*
 * Lists chroma sample positions, numbered implicitly from 0; AVCHROMA_LOC_NB is 7, the count of
 * entries before it.
 */
namespace FFmpeg.AutoGen
{
    public enum AVChromaLocation
    {
        AVCHROMA_LOC_UNSPECIFIED,

        AVCHROMA_LOC_LEFT,

        AVCHROMA_LOC_CENTER,

        AVCHROMA_LOC_TOPLEFT,

        AVCHROMA_LOC_TOP,

        AVCHROMA_LOC_BOTTOMLEFT,

        AVCHROMA_LOC_BOTTOM,

        AVCHROMA_LOC_NB,
    }
}
