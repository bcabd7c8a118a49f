/*
 * UInt16 color mode codes pinned explicitly from 0 to 12, so reordering the members leaves stored
 * values unchanged; 0 is unknown and is also the default.
 */
using System;

namespace LanveNor.Common
{
  //! カラーモード区分.
  public enum EColorMode : UInt16
  {
    E_COLOR_MODE_UNKNOWN        = 0
    , E_COLOR_MODE_SEPIA        = 1
    , E_COLOR_MODE_MONOCHROME   = 2
    , E_COLOR_MODE_STANDARD     = 3
    , E_COLOR_MODE_VIVID        = 4
    , E_COLOR_MODE_NEUTRAL      = 5
    , E_COLOR_MODE_PORTRAIT     = 6
    , E_COLOR_MODE_LANDSCAPE    = 7
    , E_COLOR_MODE_FCBLUE       = 8
    , E_COLOR_MODE_SUNSETRED    = 9
    , E_COLOR_MODE_FCGREEN      = 10
    , E_COLOR_MODE_FCYELLOW     = 11
    , E_COLOR_MODE_CINEMA       = 12
  };
}
