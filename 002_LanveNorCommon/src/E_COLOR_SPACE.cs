using System;

namespace LanveNor.Common
{
  /// <summary>
  /// 色空間.
  /// </summary>
  public enum E_COLOR_SPACE : UInt32
  {
    /// <summary>
    /// Base color spaces count up from 0.
    /// </summary>
    E_COLOR_SPACE_UNKNOWN = 0,        //!< 指定なし（画像保存時等は無効な値）
    E_COLOR_SPACE_SRGB,               //!< sRGB
    E_COLOR_SPACE_ADOBERGB,           //!< Adobe RGB
    E_COLOR_SPACE_APPLERGB,           //!< Apple RGB
    E_COLOR_SPACE_COLORMATCH,         //!< ColorMatch RGB
    E_COLOR_SPACE_PROPHOTO,           //!< Pro Photo RGB
    /// <summary>
    /// The converting profiles start at 0x101, so the low byte matches the base space: 0x101 goes
    /// with SRGB (1), and 0x105 goes with PROPHOTO (5).
    /// </summary>
    E_COLOR_SPACE_ADOBERGB2SRGB = 0x00000101,      //!< AdobeRGBCorrect用プロファイルから sRGB
    E_COLOR_SPACE_ADOBERGB2ADOBERGB,  //!< AdobeRGBCorrect用プロファイルから AdobeRGB
    E_COLOR_SPACE_ADOBERGB2APPLERGB,  //!< AdobeRGBCorrect用プロファイルから AppleRGB
    E_COLOR_SPACE_ADOBERGB2COLORMATCH,//!< AdobeRGBCorrect用プロファイルから ColorMatchRGB
    E_COLOR_SPACE_ADOBERGB2PROPHOTO,  //!< AdobeRGBCorrect用プロファイルから ProPhotoRGB
  };
}
