using System;
namespace LanveNor.Common
{

  //! 撮影時WB設定値区分.
  public enum EWhiteBalancePreset : UInt16
  {
    /// <summary>
    /// Values are implicit with UNKNOWN = 0, so the order of the members is part of the mapping.
    /// Add new presets only at the end.
    /// </summary>
    E_WB_UNKNOWN
    , E_WB_AUTO                //!< AWB.
    , E_WB_DAYLIGHT            //!< 太陽光.
    , E_WB_SHADE	           //!< 日陰.
    , E_WB_OVERCAST            //!< 薄曇り.
    , E_WB_INCANDESCENT        //!< 白熱灯.
    , E_WB_FLUORESCENT         //!< 蛍光灯.
    , E_WB_FLASH               //!< フラッシュ.
    , E_WB_CUSTOM              //!< カスタム.
    , E_WB_MONOCHROME          //!< モノクロ.
    , E_WB_AUTO_LIGHT          //!< AWB（陽光色重視）.
    , E_WB_COLOR_TEMP          //!< 色温度重視.
  };
}
