/*
 * UInt16 sensor codes: unknown is implicitly 0, and the others are pinned to sparse values from 7
 * to 24.
 */
using System;
namespace LanveNor.Common
{
  //! カメラ名区分.
  public enum ESensorModel : UInt16
  {
    E_SENSOR_UNKNOWN
    ,E_SENSOR_F7              = 7
    ,E_SENSOR_F13             = 13
    ,E_SENSOR_F20             = 20
    ,E_SENSOR_DP23            = 22
    ,E_SENSOR_F23             = 23
    ,E_SENSOR_TIGER           = 24
  };
}
