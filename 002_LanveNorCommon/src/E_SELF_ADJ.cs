/*
 * Uint automatic adjustment kinds: color and monochrome pairs at 0/1 and 2/3, then 4 and 5, while
 * NONE is 0xFFFFFFFF, the largest uint.
 */
namespace LanveNor.Common
{
  public enum E_SELF_ADJ : uint
  {
    E_SELF_ADJ_AUTO_COLOR = 0x00000000 //!< 画像自動調整（カラー）.
    ,E_SELF_ADJ_AUTO_MONOCHROME = 0x00000001//!< 画像自動調整（モノクローム）.
    ,E_SELF_ADJ_EXPOSURE_COLOR = 0x00000002 //!< 自動露出（カラー）.
    ,E_SELF_ADJ_EXPOSURE_MONOCHROME = 0x00000003  //!< 自動露出（モノクローム）.
    ,E_SELF_ADJ_COLOR_BALANCE = 0x00000004  //!< 色かぶり補正.
    ,E_SELF_ADJ_DEFRINGE = 0x00000005  //!< Defringe【枠内人物認識】.
    ,E_SELF_ADJ_NONE = 0xFFFFFFFF
  };
}
