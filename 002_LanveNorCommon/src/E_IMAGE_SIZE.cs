using System;

namespace LanveNor.Common
{
  public enum E_IMAGE_SIZE : UInt32
  {
    /// <summary>
    /// Zero is "other". Real sizes run from 1 to 4.
    /// </summary>
    E_IMAGE_SIZE_UNKNOWN  = 0         //!< その他.[03_LensProfile] マジックナンバーの修正
    ,E_IMAGE_SIZE_HI      = 0x00000001  //!< HI.[03_LensProfile] 表記統一
    ,E_IMAGE_SIZE_WIDE    = 0x00000002  //!< WIDE.[03_LensProfile] 表記統一
    ,E_IMAGE_SIZE_MED     = 0x00000003  //!< MED.[03_LensProfile] 表記統一
    ,E_IMAGE_SIZE_LOW     = 0x00000004  //!< LOW..[03_LensProfile] 表記統一
  };
}
