/*
 * Integer IME escape codes, usable as the operIndex argument of ImmEscapeW.
 */
namespace CYMENEX.XtraEditors.TextEditController.IME
{
    public static class IMEEscape
    {
        public const int IME_ESC_HANJA_MODE = 4104;
        public const int IME_ESC_IME_NAME = 4102;
        public const int IME_ESC_MAX_KEY = 4101;
        /// <summary>
        /// The private range, 2048 to 4095, begins right after the reserved range ends.
        /// </summary>
        public const int IME_ESC_PRIVATE_FIRST = 2048;
        public const int IME_ESC_PRIVATE_LAST = 4095;
        public const int IME_ESC_QUERY_SUPPORT = 3;
        /// <summary>
        /// The reserved range runs from 4 to 2047 inclusive.
        /// </summary>
        public const int IME_ESC_RESERVED_FIRST = 4;
        public const int IME_ESC_RESERVED_LAST = 2047;
        public const int IME_ESC_SEQUENCE_TO_INTERNAL = 4097;
        public const int IME_ESC_SET_EUDC_DICTIONARY = 4100;
        public const int IME_ESC_SYNC_HOTKEY = 4103;
    }
}
