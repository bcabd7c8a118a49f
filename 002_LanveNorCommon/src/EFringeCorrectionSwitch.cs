/*
 * UInt16 defringe modes 0 to 3; GM's value of 3 numerically equals G (1) OR M (2).
 */
using System;

namespace LanveNor.Common
{

  //! Defringe設定.
  public enum EFringeCorrectionSwitch : UInt16
  {
    E_DEFRINGE_OFF          = 0       //!< OFF.
    , E_DEFRINGE_G          = 1       //!< G除去.
    , E_DEFRINGE_M          = 2       //!< M除去.
    , E_DEFRINGE_GM         = 3       //!< GM除去.
  };
}
