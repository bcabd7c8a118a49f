using System;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Flags of the browse window's display filters (the e*State values of MainWindowPreference).
    /// In each group the lowest bit turns the filter on and the other bits choose what stays
    /// shown; the "ALL" value has every bit of the group set.
    /// </summary>
    public static class BRIREREL_DEFINE
    {
        [Flags]
        public enum BRIREREL_THUMB_DISP_FLAG : uint
        {
            FORMAT = 0x01,

            MARK = 0x02,
            NON_MARK = 0x04,
            MARK_ALL = 0x07,

            MONO = 0x02,
            NON_MONO = 0x04,
            MONO_ALL = 0x07,

            LOCK = 0x02,
            NON_LOCK = 0x04,
            LOCK_ALL = 0x07,

            RATE1 = 0x02,
            RATE2 = 0x04,
            RATE3 = 0x08,
            RATE4 = 0x10,
            RATE5 = 0x20,
            RATENONE = 0x40,
            RATEALL = 0x7F,

            LABELRED = 0x02,
            LABELYELLOW = 0x04,
            LABELGREEN = 0x08,
            LABELBLUE = 0x10,
            LABELPURPLE = 0x20,
            LABELNONE = 0x40,
            LABELALL = 0x7F,

            X3F = 0x02,
            X3I = 0x04,
            TIFF = 0x08,
            JPG = 0x10,
            DNG = 0x20,
            AVI = 0x40,
            FILEALL = 0x7F,
        }
    }
}
