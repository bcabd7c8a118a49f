/*
 * UInt16 correction modes pinned to 0, 1 and 2, with 0 as the default.
 */
using System;

namespace LanveNor.Common
{
  //! 色収差補正設定.
  public enum EColorAberrationSwitch : UInt16
  {
    E_ABERRATION_OFF          = 0 //!< OFF.
    , E_ABERRATION_MANUAL     = 1 //!< MANUAL.
    , E_ABERRATION_PROFILE    = 2 //!< PROFILE.
  };
}
