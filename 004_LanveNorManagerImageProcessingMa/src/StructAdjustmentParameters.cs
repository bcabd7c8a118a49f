using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像パラメータ構造体
    /// The engine's marshalled form of ClassAdjustmentParameters: passed by value to requestProcess,
    /// requestProcess_quickdisplay, requestCompose, requestEstimate and queryAllocationSize, and
    /// through a pointer to querySelfAdjustment (which writes it back).
    /// Layout: sequential, natural alignment. A header (usNumberOfFields, ulFieldPresents0..3) is
    /// followed by the fields in the order of LanveNor.Common.EAdjustmentParameters; field number N
    /// is bit (N % 32) of ulFieldPresents(N / 32), set when the field carries a value.
    /// SRATIONAL is {Int32 slNum; Int32 slDen}, RATIONAL is {UInt32 ulNum; UInt32 ulDen}; the
    /// enums have the sizes of their underlying types; the b* switches are one byte (1:ON 0:OFF).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct StructAdjustmentParameters
    {
        /// <summary>値を持つフィールドの数</summary>
        public UInt16 usNumberOfFields;
        /// <summary>フィールド有無 0～31</summary>
        public UInt32 ulFieldPresents0;
        /// <summary>フィールド有無 32～63</summary>
        public UInt32 ulFieldPresents1;
        /// <summary>フィールド有無 64～95</summary>
        public UInt32 ulFieldPresents2;
        /// <summary>フィールド有無 96～127</summary>
        public UInt32 ulFieldPresents3;
        /// <summary>画像の幅 (field 0)</summary>
        public UInt16 usWidth;
        /// <summary>画像の高さ (field 1)</summary>
        public UInt16 usHeight;
        /// <summary>回転角度 (field 2)</summary>
        public Common.ERotate eRotate;
        /// <summary>カメラ名 (field 3)</summary>
        public Common.ESensorModel eSensorModel;
        /// <summary>プロセスバージョン (field 4)</summary>
        public Common.EProcessVersion eProcessVersion;
        /// <summary>カメララボプロファイルデータ (field 5)</summary>
        public IntPtr pCamfileData;
        /// <summary>ISO感度 (field 6)</summary>
        public UInt32 ulIsoSpeed;
        /// <summary>焦点距離 (field 7)</summary>
        public ClassAdjustmentParameters.RATIONAL urFocalLength;
        /// <summary>F値 (field 8)</summary>
        public ClassAdjustmentParameters.RATIONAL urFNumber;
        /// <summary>シャッタースピード (field 9)</summary>
        public ClassAdjustmentParameters.RATIONAL urShutterSpeed;
        /// <summary>被写体距離 (field 10)</summary>
        public ClassAdjustmentParameters.RATIONAL urObjectDistance;
        /// <summary>露出（カメラ） (field 11)</summary>
        public ClassAdjustmentParameters.SRATIONAL srExposureCamera;
        /// <summary>フラッシュの使用 (1:使用 0:未使用) (field 12)</summary>
        public Byte bFlash;
        /// <summary>レンズラボプロファイルデータ (field 13)</summary>
        public IntPtr pLensProfileData;
        /// <summary>処理方式 (field 14)</summary>
        public Common.EProcessMode eProcessMode;
        /// <summary>露出（カラー） (field 15)</summary>
        public ClassAdjustmentParameters.SRATIONAL srExposureColor;
        /// <summary>コントラスト（カラー） (field 16)</summary>
        public ClassAdjustmentParameters.SRATIONAL srContrastColor;
        /// <summary>シャドー（カラー） (field 17)</summary>
        public ClassAdjustmentParameters.SRATIONAL srShadowColor;
        /// <summary>ハイライト（カラー） (field 18)</summary>
        public ClassAdjustmentParameters.SRATIONAL srHighlightColor;
        /// <summary>彩度（カラー） (field 19)</summary>
        public ClassAdjustmentParameters.SRATIONAL srSaturationColor;
        /// <summary>シャープネス（カラー） (field 20)</summary>
        public ClassAdjustmentParameters.SRATIONAL srSharpnessColor;
        /// <summary>X3FillLightパラメータ（カラー） (field 21)</summary>
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightColor;
        /// <summary>露出（モノクローム） (field 22)</summary>
        public ClassAdjustmentParameters.SRATIONAL srExposureMonochrome;
        /// <summary>コントラスト（モノクローム） (field 23)</summary>
        public ClassAdjustmentParameters.SRATIONAL srContrastMonochrome;
        /// <summary>シャドー（モノクローム） (field 24)</summary>
        public ClassAdjustmentParameters.SRATIONAL srShadowMonochrome;
        /// <summary>ハイライト（モノクローム） (field 25)</summary>
        public ClassAdjustmentParameters.SRATIONAL srHighlightMonochrome;
        /// <summary>シャープネス（モノクローム） (field 26)</summary>
        public ClassAdjustmentParameters.SRATIONAL srSharpnessMonochrome;
        /// <summary>X3FillLightパラメータ（モノクローム） (field 27)</summary>
        public ClassAdjustmentParameters.SRATIONAL srX3FillLightMonochrome;
        /// <summary>ハイライト補正パラメータ (field 28)</summary>
        public ClassAdjustmentParameters.SRATIONAL srHighlightCorrection;
        /// <summary>色調整度（Red） 0x8000 = 1.0 (field 29)</summary>
        public UInt16 usColorAdjustRed;
        /// <summary>色調整度（Green） 0x8000 = 1.0 (field 30)</summary>
        public UInt16 usColorAdjustGreen;
        /// <summary>色調整度（Blue） 0x8000 = 1.0 (field 31)</summary>
        public UInt16 usColorAdjustBlue;
        /// <summary>撮影時WB設定値 (field 32)</summary>
        public Common.EWhiteBalancePreset eWhiteBalancePreset;
        /// <summary>カラーモード (field 33)</summary>
        public Common.EColorMode eColorMode;
        /// <summary>Chromaノイズ除去（カラー） (field 34)</summary>
        public ClassAdjustmentParameters.SRATIONAL srChromaNoiseColor;
        /// <summary>Lumaノイズ除去（カラー） (field 35)</summary>
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseColor;
        /// <summary>Bandingノイズ除去（カラー） (field 36)</summary>
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseColor;
        /// <summary>Lumaノイズ除去（モノクローム） (field 37)</summary>
        public ClassAdjustmentParameters.SRATIONAL srLumaNoiseMonochrome;
        /// <summary>Bandingノイズ除去（モノクローム） (field 38)</summary>
        public ClassAdjustmentParameters.SRATIONAL srBandingNoiseMonochrome;
        /// <summary>色収差補正設定 (field 39)</summary>
        public Common.EColorAberrationSwitch eColorAberrationSwitch;
        /// <summary>色収差補正プロファイルパラメータ (field 40)</summary>
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationProfile;
        /// <summary>色収差補正マニュアルレベル（Red） (field 41)</summary>
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationRed;
        /// <summary>色収差補正マニュアルレベル（Blue） (field 42)</summary>
        public ClassAdjustmentParameters.SRATIONAL srColorAberrationBlue;
        /// <summary>Defringe設定 (field 43)</summary>
        public Common.EFringeCorrectionSwitch eDefringeSwitch;
        /// <summary>G除去Hue (field 44)</summary>
        public Int16 ssDefringeGreenHue;
        /// <summary>G除去Range (field 45)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenRange;
        /// <summary>G除去Fuzziness (field 46)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDefringeGreenFuzziness;
        /// <summary>M除去Hue (field 47)</summary>
        public Int16 ssDefringeMagentaHue;
        /// <summary>M除去Range (field 48)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaRange;
        /// <summary>M除去Fuzziness (field 49)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDefringeMagentaFuzziness;
        /// <summary>R色混合 (field 50)</summary>
        public UInt16 usColorMixingRed;
        /// <summary>G色混合 (field 51)</summary>
        public UInt16 usColorMixingGreen;
        /// <summary>B色混合 (field 52)</summary>
        public UInt16 usColorMixingBlue;
        /// <summary>フィルムグレイン設定 (1:ON 0:OFF) (field 53)</summary>
        public Byte bFilmGrainSwitch;
        /// <summary>フィルムグレインSize (field 54)</summary>
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainSize;
        /// <summary>フィルムグレインRoughness (field 55)</summary>
        public ClassAdjustmentParameters.SRATIONAL srFilmGrainRoughness;
        /// <summary>Vignetting Effect設定 (1:ON 0:OFF) (field 56)</summary>
        public Byte bVignettingEffectSwitch;
        /// <summary>Vignetting Effect Midpoint (field 57)</summary>
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectMidpoint;
        /// <summary>Vignetting Effect Amount (field 58)</summary>
        public ClassAdjustmentParameters.SRATIONAL srVignettingEffectAmount;
        /// <summary>モノクロトーンRed (field 59)</summary>
        public UInt16 usMonochromeToneRed;
        /// <summary>モノクロトーンGreen (field 60)</summary>
        public UInt16 usMonochromeToneGreen;
        /// <summary>モノクロトーンBlue (field 61)</summary>
        public UInt16 usMonochromeToneBlue;
        /// <summary>画像サイズ (field 62)</summary>
        public Common.E_IMAGE_SIZE eImageSize;
        /// <summary>色空間 (field 63)</summary>
        public Common.E_COLOR_SPACE eColorSpace;
        /// <summary>内蔵フラッシユ露光パラメータ (field 64)</summary>
        public ClassAdjustmentParameters.SRATIONAL srFlashExposure;
        /// <summary>画像識別ID (field 65)</summary>
        public IntPtr pImageUniqueID;
        /// <summary>画像種別 (field 66)</summary>
        public Common.E_IMAGE_DATA eImageData;
        /// <summary>ウィンドウ識別子 (field 67)</summary>
        public UInt16 usWindowID;
        /// <summary>WB色温度 (field 68)</summary>
        public ClassAdjustmentParameters.SRATIONAL srWhiteBalanceTemperature;
        /// <summary>トリミング位置（左） (field 69)</summary>
        public UInt16 usTrimmingLeft;
        /// <summary>トリミング位置（上） (field 70)</summary>
        public UInt16 usTrimmingTop;
        /// <summary>トリミング位置（右） (field 71)</summary>
        public UInt16 usTrimmingRight;
        /// <summary>トリミング位置（下） (field 72)</summary>
        public UInt16 usTrimmingBottom;
        /// <summary>Color HP Correction設定 (1:ON 0:OFF) (field 73)</summary>
        public Byte bColorHPCorrectionSwitch;
        /// <summary>Color HP Correction 補正値 (field 74)</summary>
        public ClassAdjustmentParameters.SRATIONAL srColorHPCorrectionLevel;
        /// <summary>Monochrome HP Correction設定 (1:ON 0:OFF) (field 75)</summary>
        public Byte bMonochromeHPCorrectionSwitch;
        /// <summary>Monochrome HP Correction 補正値 (field 76)</summary>
        public ClassAdjustmentParameters.SRATIONAL srMonochromeHPCorrectionLevel;
        /// <summary>ブラケット撮影時の多重適用時に使用するパラメータ (field 77)</summary>
        public UInt16 usBracket;
        /// <summary>連続撮影時の多重適用時に使用するパラメータ (field 78)</summary>
        public UInt16 usBurst;
        /// <summary>撮影時のホワイトバランス (field 79)</summary>
        public Common.EWhiteBalancePreset eWB_Desc;
        /// <summary>撮影時のカラーモード (field 80)</summary>
        public Common.EColorMode eCM_Desc;
        /// <summary>補正EV値 (field 81)</summary>
        public ClassAdjustmentParameters.SRATIONAL srExpnet;
        /// <summary>露光時間 (field 82)</summary>
        public ClassAdjustmentParameters.SRATIONAL srExptime;
        /// <summary>フォーカスモード (field 83)</summary>
        public Common.E_FOCUS_MODE eFocus;
        /// <summary>Binning設定 (field 84)</summary>
        public Common.EBinningSettingParameters eBinningSetting;
        /// <summary>残存色収差（カラー） (field 85)</summary>
        public ClassAdjustmentParameters.SRATIONAL srResidualColor;
        /// <summary>残存色収差（モノクローム） (field 86)</summary>
        public ClassAdjustmentParameters.SRATIONAL srResidualMonochrome;
        /// <summary>デバッグ用 (field 87)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug3;
        /// <summary>デバッグ用 (field 88)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug4;
        /// <summary>K除去 (field 89)</summary>
        public UInt16 usGCRemovalColor;
        /// <summary>DC機内RAWモード使用時の画像中心位置からのシフト量 (field 90)</summary>
        public UInt16 usDCCroppingRaw;
        /// <summary>デバッグ用 (field 91)</summary>
        public UInt16 usDebug7;
        /// <summary>デバッグ用 (field 92)</summary>
        public UInt16 usDebug8;
        /// <summary>デバッグ用 (field 93)</summary>
        public Common.EWhiteBalancePreset eDebug9;
        /// <summary>デバッグ用 (field 94)</summary>
        public Common.EColorMode eDebug10;
        /// <summary>GPU処理使用制御 (1:ON 0:OFF) (field 95)</summary>
        public Byte bGPUProcessing;
        /// <summary>利用GPU情報 (field 96)</summary>
        public IntPtr stSavedGPUCard;
        /// <summary>デバッグ用 (field 97)</summary>
        public IntPtr pDebug13;
        /// <summary>デバッグ用 (field 98)</summary>
        public IntPtr pDebug14;
        /// <summary>デバッグ用 (field 99)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug15;
        /// <summary>デバッグ用 (field 100)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug16;
        /// <summary>デバッグ用 (field 101)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug17;
        /// <summary>デバッグ用 (field 102)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug18;
        /// <summary>デバッグ用 (field 103)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug19;
        /// <summary>デバッグ用 (field 104)</summary>
        public ClassAdjustmentParameters.SRATIONAL srDebug20;
        /// <summary>デバッグ用 (field 105)</summary>
        public UInt16 usDebug21;
        /// <summary>デバッグ用 (field 106)</summary>
        public UInt16 usDebug22;
        /// <summary>デバッグ用 (field 107)</summary>
        public UInt16 usDebug23;
        /// <summary>デバッグ用 (field 108)</summary>
        public UInt16 usDebug24;
        /// <summary>デバッグ用 (field 109)</summary>
        public UInt16 usDebug25;
        /// <summary>デバッグ用 (1:ON 0:OFF) (field 110)</summary>
        public Byte bDebug26;
        /// <summary>デバッグ用 (1:ON 0:OFF) (field 111)</summary>
        public Byte bDebug27;
        /// <summary>デバッグ用 (1:ON 0:OFF) (field 112)</summary>
        public Byte bDebug28;
    }
}
