/*
 * UInt16 process mode: color is 0, monochrome is 1, and none is 0xFFFF, the type's maximum.
 */
using System;
namespace LanveNor.Common
{
  //! 処理方式設定区分.
  public enum EProcessMode : UInt16
  {
    E_PROCESS_MODE_COLOR      = 0 //!<  カラー.
    ,E_PROCESS_MODE_MONO      = 1 //!<  モノクローム.
    ,E_PROCESS_MODE_NONE      = 0xFFFF //!< 無し.
  };
}
