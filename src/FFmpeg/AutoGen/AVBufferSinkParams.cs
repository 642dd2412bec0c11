/*
 * Holds a pointer to a list of pixel formats for a buffer sink.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public struct AVBufferSinkParams
    {
        public unsafe AVPixelFormat* pixel_fmts;
    }
}
