/*
 * UInt16 GPU vendor codes pinned 0 to 3, with unidentified 0 as the default.
 */
using System;

namespace LanveNor.Common
{
  //! GPU提供会社
  public enum EVendeorNameEnum : UInt16
  {
      E_UNKNOWN       = 0     //!< 提供会社識別不能
    , E_AMD           = 1     //!< AMD社
    , E_NVIDIA        = 2     //!< NVIDIA社
    , E_IN_CPU        = 3     //!< GPUなし（内臓CPU)
  }
}
