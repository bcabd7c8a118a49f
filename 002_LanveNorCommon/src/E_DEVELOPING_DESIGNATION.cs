/*
 * Development designations as uint, using the same numbers as EDevelopingDesignation except that 8
 * has no member here.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// 現像指定
  /// </summary>
  public enum E_DEVELOPING_DESIGNATION : uint
  {
    E_DEVELOPING_DESIGNATION_PREVIEW = 0x00000000, //!< プレビュー現像.
    E_DEVELOPING_DESIGNATION_FULLRES = 0x00000001, //!<  フルレゾ現像.
    E_DEVELOPING_DESIGNATION_LOUPE = 0x00000002, //!<  ルーペ.
    E_DEVELOPING_DESIGNATION_LOUPE_LOCK = 0x00000003, //!<  ルーペ（LOCK）.
    E_DEVELOPING_DESIGNATION_8BIT_SAVE = 0x00000004, //!<  画像保存（8BIT）.
    E_DEVELOPING_DESIGNATION_16BIT_SAVE = 0x00000005, //!<  画像保存（16BIT）.
    E_DEVELOPING_DESIGNATION_AUTO_8BIT_SAVE = 0x00000006, //!<  画像保存（Auto）（8BIT）.
    E_DEVELOPING_DESIGNATION_AUTO_16BIT_SAVE = 0x00000007,  //!<  画像保存（Auto）（16BIT）.
    /// <summary>
    /// Quick preview is pinned at 9, skipping 8, so a cast of 8 gives an undefined value that
    /// Enum.IsDefined rejects.
    /// </summary>
    E_DEVELOPING_DESIGNATION_QUICKPREVIEW = 0x00000009  //!<  簡易プレビュー現像.
  }
}
