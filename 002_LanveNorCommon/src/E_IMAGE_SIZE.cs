/*
 * UInt32 image size classes pinned 0 to 4, with 0 used for any size other than the four named
 * ones.
 */
using System;

namespace LanveNor.Common
{
  public enum E_IMAGE_SIZE : UInt32
  {
    E_IMAGE_SIZE_UNKNOWN  = 0         //!< その他.
    ,E_IMAGE_SIZE_HI      = 0x00000001  //!< HI.
    ,E_IMAGE_SIZE_WIDE    = 0x00000002  //!< WIDE.
    ,E_IMAGE_SIZE_MED     = 0x00000003  //!< MED.
    ,E_IMAGE_SIZE_LOW     = 0x00000004  //!< LOW..
  };
}
