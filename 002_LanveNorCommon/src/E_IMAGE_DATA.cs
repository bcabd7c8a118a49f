using System;

namespace LanveNor.Common
{
  /// <summary>
  /// 画像種別.
  /// </summary>
  public enum E_IMAGE_DATA : UInt32
  {
    /// <summary>
    /// DARK is 0, so a zeroed field reads as DARK, not unknown.
    /// </summary>
    E_IMAGE_DATA_DARK = 0x00000000, //!< DARK.
    E_IMAGE_DATA_UNPROCESSED = 0x00000001, //!< unprocessed image.
    E_IMAGE_DATA_PREVIEW = 0x00000002, //!< Preview image.
    E_IMAGE_DATA_DARKSUB = 0x00000003  //!< Dark Subtract image.
  };
}
