/*
 * Gives every image adjustment field an int index. The leading members are numbered implicitly,
 * from E_FID_usWidth = 0 to E_FID_bDebug28 = 112, so E_FID_usNumberOfFieldsCurrentMax comes out as
 * 113, the size of that block. E_FID_usNumberOfFieldsItemMax is pinned at 128. The palette members
 * are then pinned explicitly from 113 to 158, with E_FID_eAspectRatio at 159, so the explicit
 * block starts exactly where the implicit count ends. As a result several names share a value:
 * CurrentMax and E_FID_bDiffractionSwitchColor are both 113, and ItemMax and
 * E_FID_bVignettingProfileSwitchMonochrome are both 128.
 */
namespace LanveNor.Common
{
  /// <summary>
  /// 画像調整コントロールで使用される値.
  /// </summary>
  public enum EAdjustmentParameters : int
  {
    /// <summary>
    /// In the implicit block the order is the numbering. Inserting, removing or moving any member
    /// before E_FID_usNumberOfFieldsCurrentMax shifts every later value and CurrentMax itself,
    /// which then no longer meets E_FID_bDiffractionSwitchColor at 113. Sample positions:
    /// E_FID_eProcessMode is 14, E_FID_eColorMode is 33, E_FID_usTrimmingLeft is 69 and
    /// E_FID_srDebug3 is 87. Because values repeat, a switch cannot list both names of a shared
    /// value as separate case labels, and Enum.GetName or ToString on 113 or 128 returns only one
    /// of the names.
    /// </summary>
    E_FID_usWidth   //!< 画像の幅.
    , E_FID_usHeight  //!< 画像の高さ.
    , E_FID_eRotate  //!< 回転角度.
    , E_FID_eSensorModel  //!< カメラ名.
    , E_FID_eProcessVersion  //!< プロセスバージョン.     
    , E_FID_pCamfileData //!< カメララボプロファイルデータ.   
    , E_FID_ulIsoSpeed  //!< ISO感度.
    , E_FID_urFocalLength //!< 焦点距離.
    , E_FID_urFNumber  //!< F値.
    , E_FID_urShutterSpeed //!< シャッタースピード.
    , E_FID_urObjectDistance //!< 被写体距離.
    , E_FID_srExposureCamera //!< 露出（カメラ）
    , E_FID_bFlash    //!< フラッシュの使用
    , E_FID_pLensProfileData //!< レンズラボプロファイルデータ. 
    , E_FID_eProcessMode //!< 処理方式.  
    , E_FID_srExposureColor //!< 露出（カラー）.   
    , E_FID_srContrastColor //!< コントラスト（カラー）. 
    , E_FID_srShadowColor //!< シャドー（カラー）. 
    , E_FID_srHighlightColor //!< ハイライト（カラー）.  
    , E_FID_srSaturationColor //!< 彩度（カラー）.   
    , E_FID_srSharpnessColor //!< シャープネス（カラー）. 
    , E_FID_srX3FillLightColor //!< X3FillLightパラメータ（カラー）.  
    , E_FID_srExposureMonochrome //!< 露出（モノクローム）. 
    , E_FID_srContrastMonochrome //!< コントラスト（モノクローム）.   
    , E_FID_srShadowMonochrome //!< シャドー（モノクローム）.   
    , E_FID_srHighlightMonochrome //!< ハイライト（モノクローム）.  
    , E_FID_srSharpnessMonochrome //!< シャープネス（モノクローム）.   
    , E_FID_srX3FillLightMonochrome //!< X3FillLightパラメータ（モノクローム）. 
    , E_FID_srHighlightCorrection //!< ハイライト補正パラメータ.  
    , E_FID_usColorAdjustRed //!< 色調整度（Red）.   
    , E_FID_usColorAdjustGreen //!< 色調整度（Green）.  
    , E_FID_usColorAdjustBlue //!< 色調整度（Blue）.  
    , E_FID_eWhiteBalancePreset //!< 撮影時WB設定値.     
    , E_FID_eColorMode  //!< カラーモード
    , E_FID_srChromaNoiseColor //!< Chromaノイズ除去（カラー）.  
    , E_FID_srLumaNoiseColor  //!< Lumaノイズ除去（カラー）.  
    , E_FID_srBandingNoiseColor //!< Bandingノイズ除去（カラー）.  
    , E_FID_srLumaNoiseMonochrome //!< Lumaノイズ除去（モノクローム）. 
    , E_FID_srBandingNoiseMonochrome //!< Bandingノイズ除去（モノクローム）. 
    , E_FID_eColorAberrationSwitch //!< 色収差補正設定.  
    , E_FID_srColorAberrationProfile //!< 色収差補正プロファイルパラメータ.  
    , E_FID_srColorAberrationRed //!< 色収差補正マニュアルレベル（Red）.  
    , E_FID_srColorAberrationBlue //!< 色収差補正マニュアルレベル（Blue）. 
    , E_FID_eDefringeSwitch //!< Defringe設定.    
    , E_FID_ssDefringeGreenHue //!< G除去Hue.  
    , E_FID_srDefringeGreenRange //!< G除去Range.  
    , E_FID_srDefringeGreenFuzziness //!< G除去Fuzziness.  
    , E_FID_ssDefringeMagentaHue //!< M除去Hue.  
    , E_FID_srDefringeMagentaRange //!< M除去Range.  
    , E_FID_srDefringeMagentaFuzziness //!< M除去Fuzziness.  
    , E_FID_usColorMixingRed //!< R色混合.   
    , E_FID_usColorMixingGreen //!< G色混合.   
    , E_FID_usColorMixingBlue //!< B色混合.   
    , E_FID_bFilmGrainSwitch //!< フィルムグレイン設定.  
    , E_FID_srFilmGrainSize //!< フィルムグレインSize.  
    , E_FID_srFilmGrainRoughness //!< フィルムグレインRoughness. 
    , E_FID_bVignettingEffectSwitch //!< Vignetting Effect設定.  
    , E_FID_srVignettingEffectMidpoint //!< Vignetting Effect Midpoint. 
    , E_FID_srVignettingEffectAmount //!< Vignetting Effect Amount.  
    , E_FID_usMonochromeToneRed  //!< モノクロトーンRed.   
    , E_FID_usMonochromeToneGreen //!< モノクロトーンGreen.  
    , E_FID_usMonochromeToneBlue //!< モノクロトーンBlue.   
    , E_FID_eImageSize  //!< 画像サイズ
    , E_FID_eColorSpace //!< 色空間.   
    , E_FID_srFlashExposure //!< 内蔵フラッシユ露光パラメータ.   
    , E_FID_pImageUniqueID  //!< APSC画像識別ID.   
    , E_FID_eImageDataType //!< 画像種別.   
    , E_FID_usWindowID  //!< ウィンドウ識別子.   
    , E_FID_srWhiteBalanceTemperature //!<  WB色温度.  
    , E_FID_usTrimmingLeft //!< トリミング位置.（左）  
    , E_FID_usTrimmingTop //!< トリミング位置（上）.  
    , E_FID_usTrimmingRight //!< トリミング位置（右）.  
    , E_FID_usTrimmingBottom //!< トリミング位置（下）.  
    , E_FID_bColorHPCorrectionSwitch //!< Color HP Correction設定.  
    , E_FID_srColorHPCorrectionLevel //!< Color HP Correction 補正値.  
    , E_FID_bMonochromeHPCorrectionSwitch //!< Monochrome HP Correction設定.  
    , E_FID_srMonochromeHPCorrectionLevel //!< Monochrome HP Correction 補正値.  
    , E_FID_usBracket   //!< ブラケット撮影時の多重適用時に使用するパラメータ.  
    , E_FID_usBurst  //!< 連続撮影時の多重適用時に使用するパラメータ.   
    , E_FID_eWB_Desc  //!< 撮影時のホワイトバランス.  
    , E_FID_eCM_Desc  //!< 撮影時のカラーモード.     
    , E_FID_srExpnet  //!< 補正EV値.      
    , E_FID_srExptime
    , E_FID_eFocus  //!< フォーカスモード.      
    , E_FID_eBinningSetting//!<Binning設定       
    , E_FID_srResidualColor //!<残存色収差（採用）      
    , E_FID_srResidualMonochrome//!<残存色収差（モノクローム）      
    , E_FID_srDebug3  //!<デバッグ用.      
    , E_FID_srDebug4  //!<デバッグ用.      
    , E_FID_usGCRemovalColor//!<K除去      
    , E_FID_usDCCroppingRaw //!<DC機内RAWモード使用時の画像中心位置からのシフト量海外拠点版対応      
    , E_FID_usDebug7  //!<デバッグ用.      
    , E_FID_usDebug8  //!<デバッグ用.      
    , E_FID_eDebug9 //!<デバッグ用.      
    , E_FID_eDebug10//!<デバッグ用.  
    , E_FID_bGPUProcessing  //!<GPU処理使用制御       
    , E_FID_stSavedGPUCard//!<利用GPU情報       
    , E_FID_pDebug13//!<デバッグ用.       
    , E_FID_pDebug14//!<デバッグ用.       
    , E_FID_srDebug15//!<デバッグ用.       
    , E_FID_srDebug16//!<デバッグ用.       
    , E_FID_srDebug17//!<デバッグ用.       
    , E_FID_srDebug18//!<デバッグ用.  
    , E_FID_srDebug19//!<デバッグ用.       
    , E_FID_srDebug20//!<デバッグ用.       
    , E_FID_usDebug21//!<デバッグ用.       
    , E_FID_usDebug22//!<デバッグ用.       
    , E_FID_usDebug23//！<デバッグ用.       
    , E_FID_usDebug24//！<デバッグ用.       
    , E_FID_usDebug25//！<デバッグ用.       
    , E_FID_bDebug26//!<デバッグ用.
    , E_FID_bDebug27//!<デバッグ用.       
    , E_FID_bDebug28//!<デバッグ用.  
    , E_FID_usNumberOfFieldsCurrentMax
    , E_FID_usNumberOfFieldsItemMax = 128
    // パレットの調整項目: ClassAdjustmentParameters のフィールド有無のビット番号 (113 以降)
    , E_FID_bDiffractionSwitchColor = 113
    , E_FID_bDiffractionSwitchMonochrome = 114
    , E_FID_bDistortionProfileSwitchColor = 115
    , E_FID_srDistortionProfileControlColor = 116
    , E_FID_bDistortionProfileSwitchMonochrome = 117
    , E_FID_srDistortionProfileControlMonochrome = 118
    , E_FID_bShadingCorrectionSwitchColor = 119
    , E_FID_srShadingCorrectionRedColor = 120
    , E_FID_srShadingCorrectionBlueColor = 121
    , E_FID_bShadingCorrectionSwitchMonochrome = 122
    , E_FID_srShadingCorrectionRedMonochrome = 123
    , E_FID_srShadingCorrectionBlueMonochrome = 124
    , E_FID_bVignettingProfileSwitchColor = 125
    , E_FID_srVignettingManualRadiusColor = 126
    , E_FID_srVignettingManualAmountColor = 127
    , E_FID_bVignettingProfileSwitchMonochrome = 128
    , E_FID_srVignettingManualRadiusMonochrome = 129
    , E_FID_srVignettingManualAmountMonochrome = 130
    , E_FID_srColorAberrationControl = 131
    , E_FID_eDuoTonePreset = 132
    , E_FID_eMonochromeTonePreset = 133
    , E_FID_eToneCurveEditorStringColor = 134
    , E_FID_eToneurveEditorStringMonochrome = 135
    , E_FID_srColorModeEffectSlider = 136
    , E_FID_srMonochromeToneEffectSlider = 137
    , E_FID_srDarkCurve = 138
    , E_FID_srShadowCurve = 139
    , E_FID_srLightCurve = 140
    , E_FID_srHighlightCurve = 141
    , E_FID_srToneCurveEditorDarkMonochrome = 142
    , E_FID_srToneCurveEditorShadowMonochrome = 143
    , E_FID_srToneCurveEditorLightMonochrome = 144
    , E_FID_srToneCurveEditorHighlightMonochrome = 145
    , E_FID_usToneCurveEditorRangeSlider1st = 146
    , E_FID_usToneCurveEditorRangeSlider2nd = 147
    , E_FID_usToneCurveEditorRangeSlider3rd = 148
    , E_FID_usToneCurveEditorRangeSlider4th = 149
    , E_FID_usToneCurveEditorRangeSlider5th = 150
    , E_FID_usToneCurveEditorRangeSlider1stMonochrome = 151
    , E_FID_usToneCurveEditorRangeSlider2ndMonochrome = 152
    , E_FID_usToneCurveEditorRangeSlider3rdMonochrome = 153
    , E_FID_usToneCurveEditorRangeSlider4thMonochrome = 154
    , E_FID_usToneCurveEditorRangeSlider5thMonochrome = 155
    , E_FID_pToneCurveEditorPointsColor = 156
    , E_FID_pToneCurveEditorPointsMonochrome = 157
    , E_FID_usInCameraToneControl = 158
    // アスペクト比 (トリミングと共に変わる現像要求の項目): パレットの項目の次のビット
    , E_FID_eAspectRatio = 159
  };
}
