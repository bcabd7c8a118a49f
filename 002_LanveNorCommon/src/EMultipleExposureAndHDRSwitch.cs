namespace LanveNor.Common
{
  /// @brief 多重露光/HDR処理種別
  public enum EMultipleExposureAndHDRSwitch : ushort
  {
      /// <summary>
      /// Values are implicit: NORMAL is 0, MULTIEXP is 1 and HDR is 2.
      /// </summary>
      E_TOOL_NORMAL //!  通常現像
    , E_TOOL_MULTIEXP //!  多重露光/HDR時の単一画像
    , E_TOOL_HDR //!  Auto Exposure-Bracket（HDR）/Exposure-Fusion
  }
}
