/*
 * UInt16 binning choices numbered implicitly 0 to 2: always on, always off, follow the file.
 */
using System;

namespace LanveNor.Common
{
  public enum EBinningSettingParameters : UInt16
  {
    E_BINNING_ALWAYS_ON
    , E_BINNING_ALWAYS_OFF
    , E_BINNING_FILE_SETTING
  }
}
