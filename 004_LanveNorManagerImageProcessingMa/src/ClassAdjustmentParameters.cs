using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像パラメータクラス
    /// The managed set of every developing parameter. The fields from usWidth to bDebug28 are the
    /// engine's field table (LanveNor.Common.EAdjustmentParameters order, the order of
    /// StructAdjustmentParameters); field number N has bit (N % 32) in ulFieldPresents(N / 32).
    /// The palette's further parameters have their bits in ulFieldPresents4 and ulFieldPresents5.
    /// SetAdjustmentParameters copies the table to and from StructAdjustmentParameters.
    /// </summary>
    public class ClassAdjustmentParameters : IDisposable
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
        public struct RATIONAL
        {
            /// <summary>分子</summary>
            public UInt32 ulNum;
            /// <summary>分母</summary>
            public UInt32 ulDen;
        }

        /// <summary>値を持つフィールドの数 (SetAdjustmentParameters.SetNumberOfFields が数える)</summary>
        public UInt16 usNumberOfFieldsInner;
        /// <summary>フィールド有無 0～31</summary>
        public UInt32 ulFieldPresents0;
        /// <summary>フィールド有無 32～63</summary>
        public UInt32 ulFieldPresents1;
        /// <summary>フィールド有無 64～95</summary>
        public UInt32 ulFieldPresents2;
        /// <summary>フィールド有無 96～127</summary>
        public UInt32 ulFieldPresents3;
        /// <summary>フィールド有無 128～159</summary>
        public UInt32 ulFieldPresents4;
        /// <summary>フィールド有無 160～191</summary>
        public UInt32 ulFieldPresents5;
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
        /// <summary>フィールド有無 128～159 (元の値)</summary>
        public UInt32 ulFieldPresents4Org;
        /// <summary>フィールド有無 160～191 (元の値)</summary>
        public UInt32 ulFieldPresents5Org;

        //-------------------------------------------------------
        // エンジンのフィールドテーブル (StructAdjustmentParameters と同じ順)
        //-------------------------------------------------------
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
        public RATIONAL urFocalLength;
        /// <summary>F値</summary>
        public RATIONAL urFNumber;
        /// <summary>シャッタースピード</summary>
        public RATIONAL urShutterSpeed;
        /// <summary>被写体距離</summary>
        public RATIONAL urObjectDistance;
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

        //-------------------------------------------------------
        // パレットの調整項目
        //-------------------------------------------------------
        /// <summary>回折補正設定（カラー）</summary>
        public bool bDiffractionSwitchColor;
        /// <summary>回折補正設定（モノクローム）</summary>
        public bool bDiffractionSwitchMonochrome;
        /// <summary>歪曲収差補正設定（カラー）</summary>
        public bool bDistortionProfileSwitchColor;
        /// <summary>歪曲収差補正量（カラー）</summary>
        public SRATIONAL srDistortionProfileControlColor;
        /// <summary>歪曲収差補正設定（モノクローム）</summary>
        public bool bDistortionProfileSwitchMonochrome;
        /// <summary>歪曲収差補正量（モノクローム）</summary>
        public SRATIONAL srDistortionProfileControlMonochrome;
        /// <summary>色シェーディング補正設定（カラー）</summary>
        public bool bShadingCorrectionSwitchColor;
        /// <summary>色シェーディング補正Red（カラー）</summary>
        public SRATIONAL srShadingCorrectionRedColor;
        /// <summary>色シェーディング補正Blue（カラー）</summary>
        public SRATIONAL srShadingCorrectionBlueColor;
        /// <summary>色シェーディング補正設定（モノクローム）</summary>
        public bool bShadingCorrectionSwitchMonochrome;
        /// <summary>色シェーディング補正Red（モノクローム）</summary>
        public SRATIONAL srShadingCorrectionRedMonochrome;
        /// <summary>色シェーディング補正Blue（モノクローム）</summary>
        public SRATIONAL srShadingCorrectionBlueMonochrome;
        /// <summary>周辺光量補正設定（カラー）</summary>
        public bool bVignettingProfileSwitchColor;
        /// <summary>周辺光量補正 半径（カラー）</summary>
        public SRATIONAL srVignettingManualRadiusColor;
        /// <summary>周辺光量補正 量（カラー）</summary>
        public SRATIONAL srVignettingManualAmountColor;
        /// <summary>周辺光量補正設定（モノクローム）</summary>
        public bool bVignettingProfileSwitchMonochrome;
        /// <summary>周辺光量補正 半径（モノクローム）</summary>
        public SRATIONAL srVignettingManualRadiusMonochrome;
        /// <summary>周辺光量補正 量（モノクローム）</summary>
        public SRATIONAL srVignettingManualAmountMonochrome;
        /// <summary>色収差補正量</summary>
        public SRATIONAL srColorAberrationControl;
        /// <summary>カラーモード デュオトーン</summary>
        public Common.EColorModeDuoTone eDuoTonePreset;
        /// <summary>モノクロトーン プリセット</summary>
        public Common.enMonochromeTorningPreset eMonochromeTonePreset;
        /// <summary>トーンカーブ プリセット（カラー）</summary>
        public Common.enTornCurveEditorPreset eToneCurveEditorStringColor;
        /// <summary>トーンカーブ プリセット（モノクローム）</summary>
        public Common.enTornCurveEditorPreset eToneurveEditorStringMonochrome;
        /// <summary>カラーモード効果</summary>
        public SRATIONAL srColorModeEffectSlider;
        /// <summary>モノクロトーン効果</summary>
        public SRATIONAL srMonochromeToneEffectSlider;
        /// <summary>トーンカーブ ダーク（カラー）</summary>
        public SRATIONAL srDarkCurve;
        /// <summary>トーンカーブ シャドー（カラー）</summary>
        public SRATIONAL srShadowCurve;
        /// <summary>トーンカーブ ライト（カラー）</summary>
        public SRATIONAL srLightCurve;
        /// <summary>トーンカーブ ハイライト（カラー）</summary>
        public SRATIONAL srHighlightCurve;
        /// <summary>トーンカーブ ダーク（モノクローム）</summary>
        public SRATIONAL srToneCurveEditorDarkMonochrome;
        /// <summary>トーンカーブ シャドー（モノクローム）</summary>
        public SRATIONAL srToneCurveEditorShadowMonochrome;
        /// <summary>トーンカーブ ライト（モノクローム）</summary>
        public SRATIONAL srToneCurveEditorLightMonochrome;
        /// <summary>トーンカーブ ハイライト（モノクローム）</summary>
        public SRATIONAL srToneCurveEditorHighlightMonochrome;
        /// <summary>トーンカーブ 範囲スライダー1（カラー）</summary>
        public UInt16 usToneCurveEditorRangeSlider1st;
        /// <summary>トーンカーブ 範囲スライダー2（カラー）</summary>
        public UInt16 usToneCurveEditorRangeSlider2nd;
        /// <summary>トーンカーブ 範囲スライダー3（カラー）</summary>
        public UInt16 usToneCurveEditorRangeSlider3rd;
        /// <summary>トーンカーブ 範囲スライダー4（カラー）</summary>
        public UInt16 usToneCurveEditorRangeSlider4th;
        /// <summary>トーンカーブ 範囲スライダー5（カラー）</summary>
        public UInt16 usToneCurveEditorRangeSlider5th;
        /// <summary>トーンカーブ 範囲スライダー1（モノクローム）</summary>
        public UInt16 usToneCurveEditorRangeSlider1stMonochrome;
        /// <summary>トーンカーブ 範囲スライダー2（モノクローム）</summary>
        public UInt16 usToneCurveEditorRangeSlider2ndMonochrome;
        /// <summary>トーンカーブ 範囲スライダー3（モノクローム）</summary>
        public UInt16 usToneCurveEditorRangeSlider3rdMonochrome;
        /// <summary>トーンカーブ 範囲スライダー4（モノクローム）</summary>
        public UInt16 usToneCurveEditorRangeSlider4thMonochrome;
        /// <summary>トーンカーブ 範囲スライダー5（モノクローム）</summary>
        public UInt16 usToneCurveEditorRangeSlider5thMonochrome;
        /// <summary>トーンカーブ 点データ（カラー）</summary>
        public IntPtr pToneCurveEditorPointsColor;
        /// <summary>トーンカーブ 点データ（モノクローム）</summary>
        public IntPtr pToneCurveEditorPointsMonochrome;
        /// <summary>カメラ内トーンコントロール</summary>
        public UInt16 usInCameraToneControl;

        //-------------------------------------------------------
        // 画像情報
        //-------------------------------------------------------
        /// <summary>トーンカーブ ヒストグラム（カラー）</summary>
        public IntPtr pToneCurveEditorHistogram;
        /// <summary>トーンカーブ ヒストグラム（モノクローム）</summary>
        public IntPtr pToneCurveEditorHistogramMonochrome;
        /// <summary>RAW IFDデータ</summary>
        public IntPtr pRawIFDData;
        /// <summary>RAW IFDデータのオフセット</summary>
        public UInt32 uiRawIFDOffset;
        /// <summary>メーカーノートデータ</summary>
        public IntPtr pMakerNoteData;
        /// <summary>メーカーノートデータのオフセット</summary>
        public UInt32 uiMakerNoteOffset;
        /// <summary>色収差補正の効果あり</summary>
        public bool bCACorrectionEffect;
        /// <summary>色収差補正のOFFを許可</summary>
        public bool bColorAberrationAllowedOFF;
        /// <summary>歪曲収差補正の効果あり</summary>
        public bool bDistCorrectionEffect;
        /// <summary>歪曲収差補正のOFFを許可</summary>
        public bool bDistortionAllowedOFF;
        /// <summary>周辺光量補正の効果あり</summary>
        public bool bVignettingCorrectionEffect;

        //-------------------------------------------------------
        // 現像要求
        //-------------------------------------------------------
        /// <summary>現像指定</summary>
        public UInt32 uiDevelopingDesignation;
        /// <summary>ルーペロック画像の矩形 (ピクセル)</summary>
        public stRECT rcLoupeLockImagePixel;
        /// <summary>アスペクト比設定</summary>
        public Common.E_ASPECT_RATIO_SETTING eAspectRatio;
        /// <summary>自動調整を行う</summary>
        public bool bAutoProcess;
        /// <summary>ズーム範囲（左） 65535:未設定</summary>
        public UInt16 usZoomLeft;
        /// <summary>ズーム範囲（上） 65535:未設定</summary>
        public UInt16 usZoomTop;
        /// <summary>ズーム範囲（右） 65535:未設定</summary>
        public UInt16 usZoomRight;
        /// <summary>ズーム範囲（下） 65535:未設定</summary>
        public UInt16 usZoomBottom;
        /// <summary>ズーム表示範囲（左） 65535:未設定</summary>
        public UInt16 usZoomDisplayLeft;
        /// <summary>ズーム表示範囲（上） 65535:未設定</summary>
        public UInt16 usZoomDisplayTop;
        /// <summary>ズーム表示範囲（右） 65535:未設定</summary>
        public UInt16 usZoomDisplayRight;
        /// <summary>ズーム表示範囲（下） 65535:未設定</summary>
        public UInt16 usZoomDisplayBottom;
        /// <summary>表示ズーム率</summary>
        public SRATIONAL srDisplayRatio;

        /// <summary>
        /// ulFieldPresents3 のうちエンジンのフィールドテーブルのビット (96～112)
        /// </summary>
        private const UInt32 PRESENTS3_TABLE_MASK = 0x0001FFFF;

        /// <summary>
        /// パレットの調整項目 (ulFieldPresents3 の 113 以降, ulFieldPresents4, ulFieldPresents5)
        /// </summary>
        private static readonly string[] s_asPaletteFields = new string[]
        {
            "bDiffractionSwitchColor", "bDiffractionSwitchMonochrome", "bDistortionProfileSwitchColor",
            "srDistortionProfileControlColor", "bDistortionProfileSwitchMonochrome",
            "srDistortionProfileControlMonochrome", "bShadingCorrectionSwitchColor",
            "srShadingCorrectionRedColor", "srShadingCorrectionBlueColor",
            "bShadingCorrectionSwitchMonochrome", "srShadingCorrectionRedMonochrome",
            "srShadingCorrectionBlueMonochrome", "bVignettingProfileSwitchColor",
            "srVignettingManualRadiusColor", "srVignettingManualAmountColor",
            "bVignettingProfileSwitchMonochrome", "srVignettingManualRadiusMonochrome",
            "srVignettingManualAmountMonochrome", "srColorAberrationControl", "eDuoTonePreset",
            "eMonochromeTonePreset", "eToneCurveEditorStringColor", "eToneurveEditorStringMonochrome", "srColorModeEffectSlider",
            "srMonochromeToneEffectSlider", "srDarkCurve", "srShadowCurve", "srLightCurve",
            "srHighlightCurve", "srToneCurveEditorDarkMonochrome", "srToneCurveEditorShadowMonochrome",
            "srToneCurveEditorLightMonochrome", "srToneCurveEditorHighlightMonochrome",
            "usToneCurveEditorRangeSlider1st", "usToneCurveEditorRangeSlider2nd",
            "usToneCurveEditorRangeSlider3rd", "usToneCurveEditorRangeSlider4th",
            "usToneCurveEditorRangeSlider5th", "usToneCurveEditorRangeSlider1stMonochrome",
            "usToneCurveEditorRangeSlider2ndMonochrome", "usToneCurveEditorRangeSlider3rdMonochrome",
            "usToneCurveEditorRangeSlider4thMonochrome", "usToneCurveEditorRangeSlider5thMonochrome",
            "pToneCurveEditorPointsColor", "pToneCurveEditorPointsMonochrome",
            "usInCameraToneControl"
        };

        /// <summary>
        /// 自動調整で求まるフィールド (copyAutoParam が写す)
        /// The fields that querySelfAdjustment computes: automatic adjustment (colour and
        /// monochrome), automatic exposure, colour cast correction, white balance and defringe.
        /// </summary>
        private static readonly Common.EAdjustmentParameters[] s_aeAutoFields = new Common.EAdjustmentParameters[]
        {
            Common.EAdjustmentParameters.E_FID_srExposureColor,
            Common.EAdjustmentParameters.E_FID_srContrastColor,
            Common.EAdjustmentParameters.E_FID_srShadowColor,
            Common.EAdjustmentParameters.E_FID_srHighlightColor,
            Common.EAdjustmentParameters.E_FID_srSaturationColor,
            Common.EAdjustmentParameters.E_FID_srX3FillLightColor,
            Common.EAdjustmentParameters.E_FID_srExposureMonochrome,
            Common.EAdjustmentParameters.E_FID_srContrastMonochrome,
            Common.EAdjustmentParameters.E_FID_srShadowMonochrome,
            Common.EAdjustmentParameters.E_FID_srHighlightMonochrome,
            Common.EAdjustmentParameters.E_FID_srX3FillLightMonochrome,
            Common.EAdjustmentParameters.E_FID_usColorAdjustRed,
            Common.EAdjustmentParameters.E_FID_usColorAdjustGreen,
            Common.EAdjustmentParameters.E_FID_usColorAdjustBlue,
            Common.EAdjustmentParameters.E_FID_eWhiteBalancePreset,
            Common.EAdjustmentParameters.E_FID_srWhiteBalanceTemperature,
            Common.EAdjustmentParameters.E_FID_eDefringeSwitch,
            Common.EAdjustmentParameters.E_FID_ssDefringeGreenHue,
            Common.EAdjustmentParameters.E_FID_srDefringeGreenRange,
            Common.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness,
            Common.EAdjustmentParameters.E_FID_ssDefringeMagentaHue,
            Common.EAdjustmentParameters.E_FID_srDefringeMagentaRange,
            Common.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness
        };

        /// <summary>
        /// コンストラクタ
        /// Every rational starts at 0/1 and the zoom range at 65535 (not set).
        /// </summary>
        public ClassAdjustmentParameters()
        {
            foreach (FieldInfo fi in typeof(ClassAdjustmentParameters).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (fi.FieldType == typeof(SRATIONAL))
                {
                    SRATIONAL sr = new SRATIONAL();
                    sr.slNum = 0;
                    sr.slDen = 1;
                    fi.SetValue(this, sr);
                }
                else if (fi.FieldType == typeof(RATIONAL))
                {
                    RATIONAL ur = new RATIONAL();
                    ur.ulNum = 0;
                    ur.ulDen = 1;
                    fi.SetValue(this, ur);
                }
            }
            usZoomLeft = usZoomTop = usZoomRight = usZoomBottom = 0xFFFF;
            usZoomDisplayLeft = usZoomDisplayTop = usZoomDisplayRight = usZoomDisplayBottom = 0xFFFF;
        }

        /// <summary>
        /// 複製を作る
        /// </summary>
        /// <returns>全フィールドの値を持つ新しいインスタンス</returns>
        public ClassAdjustmentParameters clone()
        {
            return (ClassAdjustmentParameters)this.MemberwiseClone();
        }

        /// <summary>
        /// 全フィールドの値を clsDest に写す
        /// The destination object stays the same object, so whoever shares it sees the values.
        /// </summary>
        /// <param name="clsDest">写し先</param>
        public void copy(ref ClassAdjustmentParameters clsDest)
        {
            foreach (FieldInfo fi in typeof(ClassAdjustmentParameters).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                fi.SetValue(clsDest, fi.GetValue(this));
            }
        }

        /// <summary>
        /// フィールド有無とフィールド数以外の値を clsDest に写す
        /// </summary>
        /// <param name="clsDest">写し先</param>
        public void copy_WithoutFieldPresent(ref ClassAdjustmentParameters clsDest)
        {
            foreach (FieldInfo fi in typeof(ClassAdjustmentParameters).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (fi.Name.StartsWith("ulFieldPresents") || fi.Name.StartsWith("usNumberOfFields"))
                {
                    continue;
                }
                fi.SetValue(clsDest, fi.GetValue(this));
            }
        }

        /// <summary>
        /// 自動調整の結果を clsDest に写す
        /// Copies the fields that the automatic adjustment computes and marks them present in
        /// clsDest.
        /// </summary>
        /// <param name="clsDest">写し先</param>
        public void copyAutoParam(ref ClassAdjustmentParameters clsDest)
        {
            foreach (Common.EAdjustmentParameters eField in s_aeAutoFields)
            {
                FieldInfo fi = SetAdjustmentParameters.GetTableField((int)eField);
                fi.SetValue(clsDest, fi.GetValue(this));
                SetAdjustmentParameters.SetFieldPresents(clsDest, eField);
            }
            SetAdjustmentParameters.SetNumberOfFields(clsDest);
        }

        /// <summary>
        /// 自動調整用のフィールド有無をリセットする
        /// </summary>
        public void initAutoParam()
        {
            ulFieldPresents0 = ulFieldPresents1 = ulFieldPresents2 = 0;
            ulFieldPresents3 = ulFieldPresents4 = ulFieldPresents5 = 0;
            usNumberOfFieldsInner = 0;
        }

        /// <summary>
        /// clsSrc で値を持つフィールドを取り込む
        /// Every field of the engine's table that is present in clsSrc takes clsSrc's value and
        /// becomes present here; fields that clsSrc does not carry keep their values.
        /// </summary>
        /// <param name="clsSrc">取り込むパラメータ</param>
        public void Synthesize(ClassAdjustmentParameters clsSrc)
        {
            for (int iField = 0; iField < (int)Common.EAdjustmentParameters.E_FID_usNumberOfFieldsCurrentMax; iField++)
            {
                if (SetAdjustmentParameters.IsFieldPresents(clsSrc, (Common.EAdjustmentParameters)iField))
                {
                    FieldInfo fi = SetAdjustmentParameters.GetTableField(iField);
                    fi.SetValue(this, fi.GetValue(clsSrc));
                }
            }
            // The palette's items have no place in the engine's table: they are taken together
            // when clsSrc carries any of their bits.
            if (0 != (clsSrc.ulFieldPresents3 & ~PRESENTS3_TABLE_MASK) || 0 != clsSrc.ulFieldPresents4 || 0 != clsSrc.ulFieldPresents5)
            {
                foreach (string sName in s_asPaletteFields)
                {
                    FieldInfo fi = typeof(ClassAdjustmentParameters).GetField(sName);
                    fi.SetValue(this, fi.GetValue(clsSrc));
                }
            }
            ulFieldPresents0 |= clsSrc.ulFieldPresents0;
            ulFieldPresents1 |= clsSrc.ulFieldPresents1;
            ulFieldPresents2 |= clsSrc.ulFieldPresents2;
            ulFieldPresents3 |= clsSrc.ulFieldPresents3;
            ulFieldPresents4 |= clsSrc.ulFieldPresents4;
            ulFieldPresents5 |= clsSrc.ulFieldPresents5;
            SetAdjustmentParameters.SetNumberOfFields(this);
        }

        /// <summary>
        /// 解放処理
        /// The pointer fields are shared by the copies of a parameter set and belong to whoever
        /// allocated them, so nothing is freed here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
