/*
 * Stores the Info window's position and size as integers in the preference store. Each property
 * reads or writes one key under Info/ through PreferenceManager on every access, and nothing is
 * held in this class.
 */
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// InfoWindowの設定クラス
    /// </summary>
    public static class PhotoInfoPreference
    {
        /// <summary>
        /// InfoWindowの位置[X]
        /// </summary>
        public static int iWindowX
        {
            set
            {
                // The value is written as its decimal text, so 120 becomes "120" and a negative
                // coordinate such as -8 keeps its minus sign.
                PreferenceManager.setSPhotoproXMLFileValue("Info/WindowLeft", value.ToString(), true);
            }
            get
            {
                // Reads the key back through the integer getter of PreferenceManager, so a value
                // only round-trips when it was written as decimal text.
                return PreferenceManager.getSPhotoproXMLFileIntValue("Info/WindowLeft");
            }
        }
        /// <summary>
        /// InfoWindowの位置[Y]
        /// </summary>
        public static int iWindowY
        {
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Info/WindowTop", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Info/WindowTop");
            }
        }
        /// <summary>
        /// InfoWindowの位置[Width]
        /// </summary>
        public static int iWindowWidth
        {
            set
            {
                // The width is kept under the key Info/WindowRight, so it shares that entry name
                // with no other property of this class.
                PreferenceManager.setSPhotoproXMLFileValue("Info/WindowRight", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Info/WindowRight");
            }
        }
        /// <summary>
        /// InfoWindowの位置[Height]
        /// </summary>
        public static int iWindowHeight
        {
            set
            {
                // The height is kept under Info/WindowBottom, and the value is stored as plain
                // decimal text like the other three.
                PreferenceManager.setSPhotoproXMLFileValue("Info/WindowBottom", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Info/WindowBottom");
            }
        }
    }
}
