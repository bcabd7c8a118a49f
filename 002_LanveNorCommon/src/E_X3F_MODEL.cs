namespace LanveNor.Common
{
    /// <summary>Data formats of the older X3F cameras, as held in the file's data format field.</summary>
    public enum E_X3F_MODEL : int
    {
        e_X3F_MODEL_SD9 = 0x01,
        e_X3F_MODEL_SD10 = 0x02,
        e_X3F_MODEL_DP1 = 0x03,
        e_X3F_MODEL_DP1S = 0x04,
        e_X3F_MODEL_DP2 = 0x05,
        e_X3F_MODEL_DP2S = 0x06,
        e_X3F_MODEL_DP2M = 0x07,
        e_X3F_MODEL_DP3H = 0x08,
    }
}
