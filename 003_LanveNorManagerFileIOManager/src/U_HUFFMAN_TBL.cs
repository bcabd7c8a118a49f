using System.Runtime.InteropServices;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Structure for u-bit huffman tree. 
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public struct U_HUFFMAN_TBL
    {
        /// <summary>
        /// All fields are 2-byte ushorts, so Pack = 4 adds no padding. This struct takes 6 bytes
        /// and bit takes 4.
        /// </summary>
        ushort usHword;
        bit stBit;
    }

    /// <summary>
    /// bit code
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public struct bit
    {
        ushort len;		/* Code length */
        ushort code;		/* Code word */
    }
}
