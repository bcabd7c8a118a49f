namespace LanveNor.Common
{
    /// <summary>DC cropping of the raw data (usDCCroppingRaw): ON when the data is the DC area.</summary>
    public enum EDCCroppingRAW : ushort
    {
        ON = 1,
    }
}
