/*
 * Names messages an application sends to a device. Each value packs four characters into one int,
 * so it reads as a four-letter tag.
 */
namespace FFmpeg.AutoGen
{
    public enum AVAppToDevMessageType
    {
        AV_APP_TO_DEV_NONE          = ((int)'N' << 24) | ((int)'O' << 16) | ((int)'N' << 8) | (int)'E',

        AV_APP_TO_DEV_WINDOW_SIZE   = ((int)'G' << 24) | ((int)'E' << 16) | ((int)'O' << 8) | (int)'M',

        AV_APP_TO_DEV_WINDOW_REPAINT= ((int)'R' << 24) | ((int)'E' << 16) | ((int)'P' << 8) | (int)'A',

        AV_APP_TO_DEV_PAUSE         = ((int)'P' << 24) | ((int)'A' << 16) | ((int)'U' << 8) | (int)' ',

        /// <summary>
        /// Each character takes one byte, with the first in the top byte: 'P','L','A','Y' are 0x50,
        /// 0x4C, 0x41, 0x59, which gives 0x504C4159.
        /// </summary>
        AV_APP_TO_DEV_PLAY          = ((int)'P' << 24) | ((int)'L' << 16) | ((int)'A' << 8) | (int)'Y',

        /// <summary>
        /// Differs from AV_APP_TO_DEV_PAUSE only in its last byte, 'T' instead of a space, which
        /// keeps the two values distinct.
        /// </summary>
        AV_APP_TO_DEV_TOGGLE_PAUSE  = ((int)'P' << 24) | ((int)'A' << 16) | ((int)'U' << 8) | (int)'T',

        AV_APP_TO_DEV_SET_VOLUME    = ((int)'S' << 24) | ((int)'V' << 16) | ((int)'O' << 8) | (int)'L',

        AV_APP_TO_DEV_MUTE          = ((int)' ' << 24) | ((int)'M' << 16) | ((int)'U' << 8) | (int)'T',

        AV_APP_TO_DEV_UNMUTE        = ((int)'U' << 24) | ((int)'M' << 16) | ((int)'U' << 8) | (int)'T',

        AV_APP_TO_DEV_TOGGLE_MUTE   = ((int)'T' << 24) | ((int)'M' << 16) | ((int)'U' << 8) | (int)'T',

        AV_APP_TO_DEV_GET_VOLUME    = ((int)'G' << 24) | ((int)'V' << 16) | ((int)'O' << 8) | (int)'L',

        AV_APP_TO_DEV_GET_MUTE      = ((int)'G' << 24) | ((int)'M' << 16) | ((int)'U' << 8) | (int)'T',
    }
}
