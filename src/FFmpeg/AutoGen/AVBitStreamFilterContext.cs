/*
 * Links private data, its filter, a parser and an argument string, with next chaining contexts
 * into a list.
 */
using System.Security;

namespace FFmpeg.AutoGen
{
    public unsafe struct AVBitStreamFilterContext
    {
        public void* priv_data;

        public AVBitStreamFilter* filter;

        public AVCodecParserContext* parser;

        public AVBitStreamFilterContext* next;

        public sbyte* args;
    }
}
