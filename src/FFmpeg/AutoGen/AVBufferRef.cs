/*
 * References a shared buffer and exposes its data pointer and size.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public unsafe struct AVBufferRef
    {
        public AVBuffer* buffer;

        public sbyte* data;

        public int size;
    }
}
