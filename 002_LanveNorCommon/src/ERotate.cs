/*
 * UInt16 orientation codes numbered implicitly from 0 (unknown) to 8, so reordering the members
 * changes stored values.
 */
using System;
namespace LanveNor.Common
{
  //! 回転角度.
  public enum ERotate : UInt16
  {
    E_ROTATE_UNKNOWN
    ,E_ROTATE_0
    ,E_ROTATE_0_MIRROR
    ,E_ROTATE_180
    ,E_ROTATE_180_MIRROR
    ,E_ROTATE_90CCW_MIRROR
    ,E_ROTATE_90CW
    ,E_ROTATE_90CW_MIRROR
    ,E_ROTATE_90CCW
  };
}
