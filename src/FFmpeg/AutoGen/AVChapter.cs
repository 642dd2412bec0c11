/*
 * Describes one chapter; start and end are counted in units of its own time_base.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public unsafe struct AVChapter
    {
        public int id;

        public AVRational time_base;

        public long start;

        public long end;

        public AVDictionary* metadata;
    }
}
