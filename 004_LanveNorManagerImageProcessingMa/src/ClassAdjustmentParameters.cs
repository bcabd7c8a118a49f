using System;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像パラメータクラス
    /// The managed set of every developing parameter. The fields from usWidth to bDebug28 follow
    /// LanveNor.Common.EAdjustmentParameters; field number N has bit (N % 32) in ulFieldPresents(N / 32).
    /// SetAdjustmentParameters copies it to and from StructAdjustmentParameters, the engine's form.
    /// </summary>
    public class ClassAdjustmentParameters
    {
        /// <summary>
        /// 符号付き有理数 (slNum / slDen)
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SRATIONAL
        {
            /// <summary>分子</summary>
            public Int32 slNum;
            /// <summary>分母</summary>
            public Int32 slDen;
        }

        /// <summary>
        /// 符号無し有理数 (ulNum / ulDen)
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct URATIONAL
        {
            /// <summary>分子</summary>
            public UInt32 ulNum;
            /// <summary>分母</summary>
            public UInt32 ulDen;
        }

        /// <summary>値を持つフィールドの数</summary>
        public UInt16 usNumberOfFieldsInner;
        /// <summary>フィールド有無 0～31</summary>
        public UInt32 ulFieldPresents0;
        /// <summary>フィールド有無 32～63</summary>
        public UInt32 ulFieldPresents1;
        /// <summary>フィールド有無 64～95</summary>
        public UInt32 ulFieldPresents2;
        /// <summary>フィールド有無 96～127</summary>
        public UInt32 ulFieldPresents3;
        /// <summary>値を持つフィールドの数 (元の値)</summary>
        public UInt16 usNumberOfFieldsOrg;
        /// <summary>フィールド有無 0～31 (元の値)</summary>
        public UInt32 ulFieldPresents0Org;
        /// <summary>フィールド有無 32～63 (元の値)</summary>
        public UInt32 ulFieldPresents1Org;
        /// <summary>フィールド有無 64～95 (元の値)</summary>
        public UInt32 ulFieldPresents2Org;
        /// <summary>フィールド有無 96～127 (元の値)</summary>
        public UInt32 ulFieldPresents3Org;

        /// <summary>画像の幅</summary>
        public UInt16 usWidth;
        /// <summary>画像の高さ</summary>
        public UInt16 usHeight;
        /// <summary>回転角度</summary>
        public Common.ERotate eRotate;
        /// <summary>カメラ名</summary>
        public Common.ESensorModel eSensorModel;
        /// <summary>プロセスバージョン</summary>
        public Common.EProcessVersion eProcessVersion;
        /// <summary>カメララボプロファイルデータ</summary>
        public IntPtr pCamfileData;
        /// <summary>ISO感度</summary>
        public UInt32 ulIsoSpeed;
        /// <summary>焦点距離</summary>
        public URATIONAL urFocalLength;
        /// <summary>F値</summary>
        public URATIONAL urFNumber;
        /// <summary>シャッタースピード</summary>
        public URATIONAL urShutterSpeed;
        /// <summary>被写体距離</summary>
        public URATIONAL urObjectDistance;
        /// <summary>露出（カメラ）</summary>
        public SRATIONAL srExposureCamera;
        /// <summary>フラッシュの使用 (1:使用 0:未使用)</summary>
        public bool bFlash;
        /// <summary>レンズラボプロファイルデータ</summary>
        public IntPtr pLensProfileData;
        /// <summary>処理方式</summary>
        public Common.EProcessMode eProcessMode;
        /// <summary>露出（カラー）</summary>
        public SRATIONAL srExposureColor;
        /// <summary>コントラスト（カラー）</summary>
        public SRATIONAL srContrastColor;
        /// <summary>シャドー（カラー）</summary>
        public SRATIONAL srShadowColor;
        /// <summary>ハイライト（カラー）</summary>
        public SRATIONAL srHighlightColor;
        /// <summary>彩度（カラー）</summary>
        public SRATIONAL srSaturationColor;
        /// <summary>シャープネス（カラー）</summary>
        public SRATIONAL srSharpnessColor;
        /// <summary>X3FillLightパラメータ（カラー）</summary>
        public SRATIONAL srX3FillLightColor;
        /// <summary>露出（モノクローム）</summary>
        public SRATIONAL srExposureMonochrome;
        /// <summary>コントラスト（モノクローム）</summary>
        public SRATIONAL srContrastMonochrome;
        /// <summary>シャドー（モノクローム）</summary>
        public SRATIONAL srShadowMonochrome;
        /// <summary>ハイライト（モノクローム）</summary>
        public SRATIONAL srHighlightMonochrome;
        /// <summary>シャープネス（モノクローム）</summary>
        public SRATIONAL srSharpnessMonochrome;
        /// <summary>X3FillLightパラメータ（モノクローム）</summary>
        public SRATIONAL srX3FillLightMonochrome;
        /// <summary>ハイライト補正パラメータ</summary>
        public SRATIONAL srHighlightCorrection;
        /// <summary>色調整度（Red） 0x8000 = 1.0</summary>
        public UInt16 usColorAdjustRed;
        /// <summary>色調整度（Green） 0x8000 = 1.0</summary>
        public UInt16 usColorAdjustGreen;
        /// <summary>色調整度（Blue） 0x8000 = 1.0</summary>
        public UInt16 usColorAdjustBlue;
        /// <summary>撮影時WB設定値</summary>
        public Common.EWhiteBalancePreset eWhiteBalancePreset;
        /// <summary>カラーモード</summary>
        public Common.EColorMode eColorMode;
        /// <summary>Chromaノイズ除去（カラー）</summary>
        public SRATIONAL srChromaNoiseColor;
        /// <summary>Lumaノイズ除去（カラー）</summary>
        public SRATIONAL srLumaNoiseColor;
        /// <summary>Bandingノイズ除去（カラー）</summary>
        public SRATIONAL srBandingNoiseColor;
        /// <summary>Lumaノイズ除去（モノクローム）</summary>
        public SRATIONAL srLumaNoiseMonochrome;
        /// <summary>Bandingノイズ除去（モノクローム）</summary>
        public SRATIONAL srBandingNoiseMonochrome;
        /// <summary>色収差補正設定</summary>
        public Common.EColorAberrationSwitch eColorAberrationSwitch;
        /// <summary>色収差補正プロファイルパラメータ</summary>
        public SRATIONAL srColorAberrationProfile;
        /// <summary>色収差補正マニュアルレベル（Red）</summary>
        public SRATIONAL srColorAberrationRed;
        /// <summary>色収差補正マニュアルレベル（Blue）</summary>
        public SRATIONAL srColorAberrationBlue;
        /// <summary>Defringe設定</summary>
        public Common.EFringeCorrectionSwitch eDefringeSwitch;
        /// <summary>G除去Hue</summary>
        public Int16 ssDefringeGreenHue;
        /// <summary>G除去Range</summary>
        public SRATIONAL srDefringeGreenRange;
        /// <summary>G除去Fuzziness</summary>
        public SRATIONAL srDefringeGreenFuzziness;
        /// <summary>M除去Hue</summary>
        public Int16 ssDefringeMagentaHue;
        /// <summary>M除去Range</summary>
        public SRATIONAL srDefringeMagentaRange;
        /// <summary>M除去Fuzziness</summary>
        public SRATIONAL srDefringeMagentaFuzziness;
        /// <summary>R色混合</summary>
        public UInt16 usColorMixingRed;
        /// <summary>G色混合</summary>
        public UInt16 usColorMixingGreen;
        /// <summary>B色混合</summary>
        public UInt16 usColorMixingBlue;
        /// <summary>フィルムグレイン設定 (1:ON 0:OFF)</summary>
        public bool bFilmGrainSwitch;
        /// <summary>フィルムグレインSize</summary>
        public SRATIONAL srFilmGrainSize;
        /// <summary>フィルムグレインRoughness</summary>
        public SRATIONAL srFilmGrainRoughness;
        /// <summary>Vignetting Effect設定 (1:ON 0:OFF)</summary>
        public bool bVignettingEffectSwitch;
        /// <summary>Vignetting Effect Midpoint</summary>
        public SRATIONAL srVignettingEffectMidpoint;
        /// <summary>Vignetting Effect Amount</summary>
        public SRATIONAL srVignettingEffectAmount;
        /// <summary>モノクロトーンRed</summary>
        public UInt16 usMonochromeToneRed;
        /// <summary>モノクロトーンGreen</summary>
        public UInt16 usMonochromeToneGreen;
        /// <summary>モノクロトーンBlue</summary>
        public UInt16 usMonochromeToneBlue;
        /// <summary>画像サイズ</summary>
        public Common.E_IMAGE_SIZE eImageSize;
        /// <summary>色空間</summary>
        public Common.E_COLOR_SPACE eColorSpace;
        /// <summary>内蔵フラッシユ露光パラメータ</summary>
        public SRATIONAL srFlashExposure;
        /// <summary>画像識別ID</summary>
        public IntPtr pImageUniqueID;
        /// <summary>画像種別</summary>
        public Common.E_IMAGE_DATA eImageData;
        /// <summary>ウィンドウ識別子</summary>
        public UInt16 usWindowID;
        /// <summary>WB色温度</summary>
        public SRATIONAL srWhiteBalanceTemperature;
        /// <summary>トリミング位置（左）</summary>
        public UInt16 usTrimmingLeft;
        /// <summary>トリミング位置（上）</summary>
        public UInt16 usTrimmingTop;
        /// <summary>トリミング位置（右）</summary>
        public UInt16 usTrimmingRight;
        /// <summary>トリミング位置（下）</summary>
        public UInt16 usTrimmingBottom;
        /// <summary>Color HP Correction設定 (1:ON 0:OFF)</summary>
        public bool bColorHPCorrectionSwitch;
        /// <summary>Color HP Correction 補正値</summary>
        public SRATIONAL srColorHPCorrectionLevel;
        /// <summary>Monochrome HP Correction設定 (1:ON 0:OFF)</summary>
        public bool bMonochromeHPCorrectionSwitch;
        /// <summary>Monochrome HP Correction 補正値</summary>
        public SRATIONAL srMonochromeHPCorrectionLevel;
        /// <summary>ブラケット撮影時の多重適用時に使用するパラメータ</summary>
        public UInt16 usBracket;
        /// <summary>連続撮影時の多重適用時に使用するパラメータ</summary>
        public UInt16 usBurst;
        /// <summary>撮影時のホワイトバランス</summary>
        public Common.EWhiteBalancePreset eWB_Desc;
        /// <summary>撮影時のカラーモード</summary>
        public Common.EColorMode eCM_Desc;
        /// <summary>補正EV値</summary>
        public SRATIONAL srExpnet;
        /// <summary>露光時間</summary>
        public SRATIONAL srExptime;
        /// <summary>フォーカスモード</summary>
        public Common.E_FOCUS_MODE eFocus;
        /// <summary>Binning設定</summary>
        public Common.EBinningSettingParameters eBinningSetting;
        /// <summary>残存色収差（カラー）</summary>
        public SRATIONAL srResidualColor;
        /// <summary>残存色収差（モノクローム）</summary>
        public SRATIONAL srResidualMonochrome;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug3;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug4;
        /// <summary>K除去</summary>
        public UInt16 usGCRemovalColor;
        /// <summary>DC機内RAWモード使用時の画像中心位置からのシフト量</summary>
        public UInt16 usDCCroppingRaw;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug7;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug8;
        /// <summary>デバッグ用</summary>
        public Common.EWhiteBalancePreset eDebug9;
        /// <summary>デバッグ用</summary>
        public Common.EColorMode eDebug10;
        /// <summary>GPU処理使用制御 (1:ON 0:OFF)</summary>
        public bool bGPUProcessing;
        /// <summary>利用GPU情報</summary>
        public IntPtr stSavedGPUCard;
        /// <summary>デバッグ用</summary>
        public IntPtr pDebug13;
        /// <summary>デバッグ用</summary>
        public IntPtr pDebug14;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug15;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug16;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug17;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug18;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug19;
        /// <summary>デバッグ用</summary>
        public SRATIONAL srDebug20;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug21;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug22;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug23;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug24;
        /// <summary>デバッグ用</summary>
        public UInt16 usDebug25;
        /// <summary>デバッグ用 (1:ON 0:OFF)</summary>
        public bool bDebug26;
        /// <summary>デバッグ用 (1:ON 0:OFF)</summary>
        public bool bDebug27;
        /// <summary>デバッグ用 (1:ON 0:OFF)</summary>
        public bool bDebug28;

        /// <summary>現像指定</summary>
        public UInt32 uiDevelopingDesignation;
        /// <summary>ルーペロック画像の矩形 (ピクセル)</summary>
        public stRECT rcLoupeLockImagePixel;
        /// <summary>アスペクト比設定</summary>
        public Common.E_ASPECT_RATIO_SETTING eAspectRatio;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClassAdjustmentParameters()
        {
        }
    }
}
