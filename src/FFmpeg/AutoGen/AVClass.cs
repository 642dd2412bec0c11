/*
 * Describes a class of objects for logging and options. The IntPtr fields hold native callbacks,
 * and the two offset fields locate values within each instance.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public unsafe struct AVClass
    {
        public sbyte* class_name;

        public System.IntPtr item_name;

        public AVOption* option;

        public int version;

        public int log_level_offset_offset;

        public int parent_log_context_offset;

        public System.IntPtr child_next;

        public System.IntPtr child_class_next;

        public AVClassCategory category;

        public System.IntPtr get_category;

        public System.IntPtr query_ranges;
    }
}
