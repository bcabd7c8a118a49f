namespace LanveNor.Common
{
    /// <summary>
    /// Which custom setting name a palette shows, stored as a number in the settings
    /// ("Filter/X3F_Name_Num", "Filter/X3F_NameBW_Num"). The files name the three kinds in two ways.
    /// </summary>
    public enum E_CUSTOM_SETTING : int
    {
        /// <summary>Untitled.</summary>
        E_CUSTOM_SETTING_CUSTOM0 = 0,
        NO_TITLE = 0,
        /// <summary>The setting of the original image.</summary>
        E_CUSTOM_SETTING_CUSTOM1 = 1,
        ORIGINAL_IMAGE = 1,
        /// <summary>A preset chosen by its stored name.</summary>
        E_CUSTOM_SETTING_SELECT = 2,
        CUSTOM = 2,
    }
}
