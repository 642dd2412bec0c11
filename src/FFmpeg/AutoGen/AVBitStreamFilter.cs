/*
 * Describes a bitstream filter by name and private data size, with IntPtr function pointers and a
 * next link that chains filters.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public unsafe struct AVBitStreamFilter
    {
        public sbyte* name;

        public int priv_data_size;

        public System.IntPtr filter;

        public System.IntPtr close;

        public AVBitStreamFilter* next;
    }
}
