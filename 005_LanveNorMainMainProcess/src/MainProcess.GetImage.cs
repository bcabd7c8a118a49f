using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using System.Drawing;
using System.Runtime.InteropServices;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.PreferenceManager;
#if __MACOS__
using AppKit;
#endif

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// 一括エクスポートパラメータ作成
        /// </summary>
        /// <param name="BatchParam">一括エクスポート画像編集パラメータ</param>
        /// <param name="updataAdjust">更新調整項目リスト</param>
        /// <param name="IfParamTemp">メイン画像の調整パラメータ</param>
        /// <returns>編集パラメータ</returns>
        public ClassAdjustmentParameters createAdjustParamBatch(ClassAdjustmentParameters BatchParam, List<EAdjustmentParameters> updataAdjust, AdjustmentParametersIF IfParamTemp)
        {
            // Capability data comes from the target image (IfParamTemp), so one batch setting can
            // be accepted for some images and dropped for others.
            ClassDllCapabilityData clsDllCapability = this.getClsDllCapabilityData(IfParamTemp.cFileInfo);
            ClassAdjustmentParameters createParameter = new ClassAdjustmentParameters();
            // The result starts from this image's own first-generation parameters in AUTOTONEMODE,
            // not from BatchParam. Every item missing from updataAdjust, and every item this
            // image's capability data rejects, keeps that baseline value. An empty list therefore
            // returns the baseline unchanged.
            m_mainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.AUTO_MODE, 0, "", IfParamTemp, ref createParameter);

            foreach (var item in updataAdjust)
            {
                switch (item)
                {
                    case EAdjustmentParameters.E_FID_srExposureColor:
                        // A step count of zero means the image does not support this adjustment,
                        // so the batch value is not copied. The same test gates every step-based
                        // item below.
                        if (clsDllCapability.srExposureColorStep.slNum != 0)
                        {
                            createParameter.srExposureColor = BatchParam.srExposureColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srContrastColor:
                        if (clsDllCapability.srContrastColorStep.slNum != 0)
                        {
                            createParameter.srContrastColor = BatchParam.srContrastColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srShadowColor:
                        if (clsDllCapability.srShadowColorStep.slNum != 0)
                        {
                            createParameter.srShadowColor = BatchParam.srShadowColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srSaturationColor:
                        if (clsDllCapability.srSaturationColorStep.slNum != 0)
                        {
                            createParameter.srSaturationColor = BatchParam.srSaturationColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srSharpnessColor:
                        if (clsDllCapability.srSharpnessColorStep.slNum != 0)
                        {
                            createParameter.srSharpnessColor = BatchParam.srSharpnessColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srHighlightColor:
                        if (clsDllCapability.srHighlightColorStep.slNum != 0)
                        {
                            createParameter.srHighlightColor = BatchParam.srHighlightColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srX3FillLightColor:
                        if (clsDllCapability.srX3FillLightColorStep.slNum != 0)
                        {
                            createParameter.srX3FillLightColor = BatchParam.srX3FillLightColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch:
                        // For switch items, a false capability flag means the switch keeps its
                        // baseline state.
                        if (clsDllCapability.bColorHPCorrectionSwitch)
                        {
                            createParameter.bColorHPCorrectionSwitch = BatchParam.bColorHPCorrectionSwitch;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_usGCRemovalColor:
                        // A zero maximum marks the item as unsupported for this image.
                        if (clsDllCapability.usGCRemovalColorMax != 0)
                        {
                            createParameter.usGCRemovalColor = BatchParam.usGCRemovalColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srHighlightCorrection:
                        if (clsDllCapability.srHighlightCorrectionStep.slNum != 0)
                        {
                            createParameter.srHighlightCorrection = BatchParam.srHighlightCorrection;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_eWhiteBalancePreset:
                        // Bit (n - 1) of usWhiteBalancePreset marks preset value n as supported.
                        // For example, preset value 3 is tested against bit 2 (mask 0x0004). If
                        // the bit is clear, the baseline preset from line 32 is kept.
                        if ((clsDllCapability.usWhiteBalancePreset & (1 << ((ushort)BatchParam.eWhiteBalancePreset - 1))) > 0)
                        {
                            createParameter.eWhiteBalancePreset = BatchParam.eWhiteBalancePreset;
                        }
                        // This tests the preset that ended up in createParameter, not the one
                        // requested. A Temperature request the image can't take leaves the
                        // baseline preset, so the batch temperature is skipped. If the baseline
                        // preset is already Temperature, the batch temperature is applied even
                        // though the requested preset was rejected.
                        if (EWhiteBalancePreset.E_WB_COLOR_TEMP == createParameter.eWhiteBalancePreset)
                        {
                            createParameter.srWhiteBalanceTemperature = BatchParam.srWhiteBalanceTemperature;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_eColorMode:
                        // Two conditions must both hold: the capability bit (n - 1) is set for the
                        // requested mode, and the image's own process version falls in the range
                        // accepted by checkColorModeProcessVersion. The version is read from the
                        // baseline, so the batch source image's version plays no part.
                        if ((clsDllCapability.usColorMode & (1 << ((ushort)BatchParam.eColorMode - 1))) > 0 && checkColorModeProcessVersion(createParameter.eProcessVersion))
                        {
                            createParameter.eColorMode = BatchParam.eColorMode;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_usColorAdjustRed:
                        // Red, green and blue are gated one by one. A channel whose maximum is
                        // zero keeps its baseline value while the others change.
                        if (clsDllCapability.usColorAdjustRedMax != 0)
                        {
                            createParameter.usColorAdjustRed = BatchParam.usColorAdjustRed;
                        }
                        if (clsDllCapability.usColorAdjustGreenMax != 0)
                        {
                            createParameter.usColorAdjustGreen = BatchParam.usColorAdjustGreen;
                        }
                        if (clsDllCapability.usColorAdjustBlueMax != 0)
                        {
                            createParameter.usColorAdjustBlue = BatchParam.usColorAdjustBlue;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srChromaNoiseColor:
                        if (clsDllCapability.srChromaNoiseColorStep.slNum != 0)
                        {
                            // At process version VER400 and earlier, chroma noise is applied only
                            // when the image's ISO is 400 or more. Below ISO 400 the baseline
                            // value stays. Later versions take the batch value at any ISO.
                            if (createParameter.eProcessVersion <= EProcessVersion.E_PROCESS_4000)
                            {
                                if (createParameter.ulIsoSpeed >= 400)
                                {
                                    createParameter.srChromaNoiseColor = BatchParam.srChromaNoiseColor;
                                }
                            }
                            else
                            {
                                createParameter.srChromaNoiseColor = BatchParam.srChromaNoiseColor;
                            }
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srLumaNoiseColor:
                        if (clsDllCapability.srLumaNoiseColorStep.slNum != 0)
                        {
                            // Same ISO 400 rule as chroma noise: at VER400 and earlier, luma noise
                            // is copied only for ISO 400 or above.
                            if (createParameter.eProcessVersion <= EProcessVersion.E_PROCESS_4000)
                            {
                                if (createParameter.ulIsoSpeed >= 400)
                                {
                                    createParameter.srLumaNoiseColor = BatchParam.srLumaNoiseColor;
                                }
                            }
                            else
                            {
                                createParameter.srLumaNoiseColor = BatchParam.srLumaNoiseColor;
                            }
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srBandingNoiseColor:
                        if (clsDllCapability.srBandingNoiseColorStep.slNum != 0)
                        {
                            createParameter.srBandingNoiseColor = BatchParam.srBandingNoiseColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srResidualColor:
                        if (clsDllCapability.srResidualColorStep.slNum != 0)
                        {
                            createParameter.srResidualColor = BatchParam.srResidualColor;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_eColorAberrationSwitch:
                        // A usColorAberrationSwitch of zero means no aberration setting at all, so
                        // the switch, profile amount and red/blue amounts are all skipped
                        // together.
                        if (clsDllCapability.usColorAberrationSwitch != 0)
                        {
                            if (BatchParam.eColorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_MANUAL)
                            {
                                // Bit 0x0001 must be set before the CYALens mode is taken.
                                if ((clsDllCapability.usColorAberrationSwitch & 0x0001) > 0)
                                {
                                    createParameter.eColorAberrationSwitch = BatchParam.eColorAberrationSwitch;
                                }
                            }
                            else if (BatchParam.eColorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_PROFILE)
                            {
                                // LensProfile needs both bit 0x0002 and a lens profile present for
                                // this file. Without either, the baseline switch stays.
                                if (((clsDllCapability.usColorAberrationSwitch & 0x0002) > 0) && SetAdjustmentParametersFileIO.getLensProfileExistence(IfParamTemp.cFileInfo))
                                {
                                    createParameter.eColorAberrationSwitch = BatchParam.eColorAberrationSwitch;
                                }
                            }
                            else
                            {
                                // Any switch value other than CYALens or LensProfile is copied
                                // without a per-mode bit check, as long as some aberration
                                // capability exists.
                                createParameter.eColorAberrationSwitch = BatchParam.eColorAberrationSwitch;
                            }
                            // The profile amount is decided separately from the switch. It is
                            // copied whenever profiles are possible, even if the switch chosen
                            // above is not LensProfile.
                            if (((clsDllCapability.usColorAberrationSwitch & 0x0002) > 0) && SetAdjustmentParametersFileIO.getLensProfileExistence(IfParamTemp.cFileInfo))
                            {
                                if (clsDllCapability.srColorAberrationProfileStep.slNum != 0)
                                {
                                    createParameter.srColorAberrationProfile = BatchParam.srColorAberrationProfile;
                                }
                            }
                            // Red and blue aberration amounts are copied whatever switch value
                            // results, each gated only by its own step count.
                            if (clsDllCapability.srColorAberrationRedStep.slNum != 0)
                            {
                                createParameter.srColorAberrationRed = BatchParam.srColorAberrationRed;
                            }
                            if (clsDllCapability.srColorAberrationBlueStep.slNum != 0)
                            {
                                createParameter.srColorAberrationBlue = BatchParam.srColorAberrationBlue;
                            }
                        }
                        break;
                    case EAdjustmentParameters.E_FID_eDefringeSwitch:
                        // The defringe switch and each hue, fuzziness and range value are gated
                        // separately. A sub-value can be copied while the switch keeps its
                        // baseline value, and the reverse.
                        if (clsDllCapability.usDefringeSwitch != 0)
                        {
                            createParameter.eDefringeSwitch = BatchParam.eDefringeSwitch;
                        }
                        // The hue steps are plain values, not step records like the other fields,
                        // so the test is on the value itself.
                        if (clsDllCapability.ssDefringeGreenHueStep != 0)
                        {
                            createParameter.ssDefringeGreenHue = BatchParam.ssDefringeGreenHue;
                        }
                        if (clsDllCapability.srDefringeGreenFuzzinessStep.slNum != 0)
                        {
                            createParameter.srDefringeGreenFuzziness = BatchParam.srDefringeGreenFuzziness;
                        }
                        if (clsDllCapability.srDefringeGreenRangeStep.slNum != 0)
                        {
                            createParameter.srDefringeGreenRange = BatchParam.srDefringeGreenRange;
                        }
                        if (clsDllCapability.ssDefringeMagentaHueStep != 0)
                        {
                            createParameter.ssDefringeMagentaHue = BatchParam.ssDefringeMagentaHue;
                        }
                        if (clsDllCapability.srDefringeMagentaFuzzinessStep.slNum != 0)
                        {
                            createParameter.srDefringeMagentaFuzziness = BatchParam.srDefringeMagentaFuzziness;
                        }
                        if (clsDllCapability.srDefringeMagentaRangeStep.slNum != 0)
                        {
                            createParameter.srDefringeMagentaRange = BatchParam.srDefringeMagentaRange;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srExposureMonochrome:
                        if (clsDllCapability.srExposureMonochromeStep.slNum != 0)
                        {
                            createParameter.srExposureMonochrome = BatchParam.srExposureMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srContrastMonochrome:
                        if (clsDllCapability.srContrastMonochromeStep.slNum != 0)
                        {
                            createParameter.srContrastMonochrome = BatchParam.srContrastMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srShadowMonochrome:
                        if (clsDllCapability.srShadowMonochromeStep.slNum != 0)
                        {
                            createParameter.srShadowMonochrome = BatchParam.srShadowMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srSharpnessMonochrome:
                        if (clsDllCapability.srSharpnessMonochromeStep.slNum != 0)
                        {
                            createParameter.srSharpnessMonochrome = BatchParam.srSharpnessMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srHighlightMonochrome:
                        if (clsDllCapability.srHighlightMonochromeStep.slNum != 0)
                        {
                            createParameter.srHighlightMonochrome = BatchParam.srHighlightMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srX3FillLightMonochrome:
                        if (clsDllCapability.srX3FillLightMonochromeStep.slNum != 0)
                        {
                            createParameter.srX3FillLightMonochrome = BatchParam.srX3FillLightMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch:
                        if (clsDllCapability.bMonochromeHPCorrectionSwitch)
                        {
                            createParameter.bMonochromeHPCorrectionSwitch = BatchParam.bMonochromeHPCorrectionSwitch;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_usColorMixingRed:
                        // Each mixing channel is gated by its own maximum, so a partial update is
                        // possible.
                        if (clsDllCapability.usColorMixingRedMax != 0)
                        {
                            createParameter.usColorMixingRed = BatchParam.usColorMixingRed;
                        }
                        if (clsDllCapability.usColorMixingGreenMax != 0)
                        {
                            createParameter.usColorMixingGreen = BatchParam.usColorMixingGreen;
                        }
                        if (clsDllCapability.usColorMixingBlueMax != 0)
                        {
                            createParameter.usColorMixingBlue = BatchParam.usColorMixingBlue;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_bFilmGrainSwitch:
                        if (clsDllCapability.bFilmGrainSwitch)
                        {
                            createParameter.bFilmGrainSwitch = BatchParam.bFilmGrainSwitch;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srFilmGrainSize:
                        if (clsDllCapability.srFilmGrainSizeStep.slNum != 0)
                        {
                            createParameter.srFilmGrainSize = BatchParam.srFilmGrainSize;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srFilmGrainRoughness:
                        if (clsDllCapability.srFilmGrainRoughnessStep.slNum != 0)
                        {
                            createParameter.srFilmGrainRoughness = BatchParam.srFilmGrainRoughness;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srLumaNoiseMonochrome:
                        if (clsDllCapability.srLumaNoiseMonochromeStep.slNum != 0)
                        {
                            createParameter.srLumaNoiseMonochrome = BatchParam.srLumaNoiseMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srBandingNoiseMonochrome:
                        if (clsDllCapability.srBandingNoiseMonochromeStep.slNum != 0)
                        {
                            createParameter.srBandingNoiseMonochrome = BatchParam.srBandingNoiseMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srResidualMonochrome:
                        if (clsDllCapability.srResidualMonochromeStep.slNum != 0)
                        {
                            createParameter.srResidualMonochrome = BatchParam.srResidualMonochrome;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_bVignettingEffectSwitch:
                        if (clsDllCapability.bVignettingEffectSwitch)
                        {
                            createParameter.bVignettingEffectSwitch = BatchParam.bVignettingEffectSwitch;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srVignettingEffectAmount:
                        if (clsDllCapability.srVignettingEffectAmountStep.slNum != 0)
                        {
                            createParameter.srVignettingEffectAmount = BatchParam.srVignettingEffectAmount;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_srVignettingEffectMidpoint:
                        if (clsDllCapability.srVignettingEffectMidpointStep.slNum != 0)
                        {
                            createParameter.srVignettingEffectMidpoint = BatchParam.srVignettingEffectMidpoint;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_usMonochromeToneRed:
                        // Each tone channel is gated by its own maximum. Channels with a zero
                        // maximum keep the baseline value.
                        if (clsDllCapability.usMonochromeToneRedMax != 0)
                        {
                            createParameter.usMonochromeToneRed = BatchParam.usMonochromeToneRed;
                        }
                        if (clsDllCapability.usMonochromeToneGreenMax != 0)
                        {
                            createParameter.usMonochromeToneGreen = BatchParam.usMonochromeToneGreen;
                        }
                        if (clsDllCapability.usMonochromeToneBlueMax != 0)
                        {
                            createParameter.usMonochromeToneBlue = BatchParam.usMonochromeToneBlue;
                        }
                        break;
                    case EAdjustmentParameters.E_FID_usTrimmingLeft:
                        if (clsDllCapability.usTrimmingMode != 0)
                        {
                            // The crop is recomputed only when the aspect ratio is below AR_SIZE
                            // or the file's data format is 0x27 or higher. Otherwise the baseline
                            // trimming stays. The box is built from this image's own rows and
                            // columns, so images of different sizes get different pixel edges for
                            // the same ratio.
                            if ((BatchParam.eAspectRatio < E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL) || (IfParamTemp.cFileInfo.DataFormat >= 0x27))
                            {
                                ushort usLeft = 0;
                                ushort usTop = 0;
                                ushort usRight = 0;
                                ushort usBottom = 0;
                                LanveNorUtility.getCropPosFromAspectRate(
                                    (int)IfParamTemp.cFileInfo.FileHeader.imageRows,    // in 画像の行数
                                    (int)IfParamTemp.cFileInfo.FileHeader.imageColumns, // in 画像の列数
                                    BatchParam.eAspectRatio,                            // in アスペクト比
                                    ref usLeft,                                         // out トリミング左端
                                    ref usTop,                                          // out トリミング上端
                                    ref usRight,                                        // out トリミング右端
                                    ref usBottom                                        // out トリミング下端
                                );
                                // All four edges are replaced together, so the crop box never
                                // mixes batch edges with baseline edges.
                                createParameter.usTrimmingLeft = usLeft;
                                createParameter.usTrimmingTop = usTop;
                                createParameter.usTrimmingRight = usRight;
                                createParameter.usTrimmingBottom = usBottom;
                            }
                        }
                        break;
                    default:
                        // Items with no case here are only logged. They leave the result unchanged
                        // and don't stop the loop.
                        LanveNorUtility.Log("default:" + item.ToString(), false);
                        break;
                }
            }
            // A new object is always returned; BatchParam and IfParamTemp are only read.
            return createParameter;
        }

        /// <summary>
        /// カラーモード処理バージョンチェック
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public Boolean checkColorModeProcessVersion(EProcessVersion value)
        {
            // The range is half-open: VER200 passes and DORTANEX6 fails, and so does every version
            // at or above DORTANEX6.
            if ((value >= EProcessVersion.E_PROCESS_2000) && (value < EProcessVersion.E_PROCESS_FFFE))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// unsigned char型配列をIntPtrに詰めなおす
        /// </summary>
        /// <remarks>
        /// unsigned char型配列情報を入数に渡し、
        /// unsigned char*型ポンインターに変換するメソッド
        /// デストラクタで、AllocHGlobalにより確保したメモリは解放する必要がある
        /// （解放を怠った場合、メモリリークが発生する）
        /// </remarks>
        /// <param name="byteData">bit列</param>
        /// <returns>ポインター</returns>
        private IntPtr convertByteToIntPtr(byte[] byteData)
        {
            // Null or empty input returns IntPtr.Zero without allocating anything. Callers must
            // check for Zero before using or freeing the pointer.
            IntPtr bitPtr = IntPtr.Zero;

            if ((null != byteData) &&
                (0 != byteData.Length))
            {
                try
                {
                    // 領域確保
                    bitPtr = Marshal.AllocHGlobal(Marshal.SizeOf(byteData[0]) * byteData.Length);
                    // 領域複写
                    Marshal.Copy(byteData, 0, bitPtr, byteData.Length);
                }
                catch
                {
                    // 失敗したらNULL
                    bitPtr = IntPtr.Zero;

                    // 呼び出し元へ渡す
                    throw;
                }
            }

            return bitPtr;
        }

        /// <summary>
        /// ピクセルの情報のバイト数の取得
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="cpInputImage">入力画像</param>
        /// <returns>ピクセルの情報のバイト数</returns>
        private Int32 getPixcelByteSize(ImageFileInfo fileInfo, IntPtr cpInputImage)
        {
            Int32 bytePixceleSize = 0;
            string errorCode = null;
            try
            {
                if (null != fileInfo)
                {
                    // X3F and X3I_x files use a fixed size and never read cpInputImage, so the
                    // pointer may be Zero for them.
                    if (EmFileType.FOVb == fileInfo.FileType ||
                        EmFileType.FOVi == fileInfo.FileType)
                    {
                        bytePixceleSize = X3F_PIXCEL_BYTE_SIZE;
                    }
                    else if (IntPtr.Zero != cpInputImage)
                    {
                        // 入力画像よりbit数を取得

                        // ビットマップヘッダー取得
                        Byte[] imageHeader = new Byte[30];
                        // 複写
                        Marshal.Copy(cpInputImage, imageHeader, 0, 30);
                        // "BM"か？
                        if ('B' == imageHeader[0] &&
                            'M' == imageHeader[1])
                        {
                            // ビットマップ
                            Int16 imageBitCount = BitConverter.ToInt16(imageHeader, 28);
                            if (0 != imageBitCount)
                            {
                                // Bits are converted to whole bytes, for example 24 gives 3 and 32
                                // gives 4. Counts below 8 give 0, the same as an unreadable
                                // header.
                                bytePixceleSize = imageBitCount / 8;
                            }
                        }
                    }
                }
                else
                {
                    // A null fileInfo returns 0 and logs the code; it does not throw.
                    errorCode = ERROR_CODE_C_14;
                }
            }
            catch (LanveNorException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (null != errorCode)
                {
                    logOut(errorCode);
                }
            }
            // A return of 0 means the size could not be determined. Callers should treat it as a
            // failure, not as a real pixel size.
            return bytePixceleSize;
        }

        /// <summary>
        /// メイン画像の取得(WinForm用).
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="img">メイン画像</param>
        /// <returns>処理結果(0：正常終了、-1：異常終了)</returns>
        public int getPreviewImage(ImageFileInfo fileInfo, ref System.Drawing.Image img)
        {
            int returnValue = 0;
            EmReturn fileIOReturn = 0;
            // This one code is logged for every failure path below, whether the cause was a null
            // argument, a non-zero file result or an exception.
            string errorCode = ERROR_CODE_C_14;
            try
            {
                if (null != fileInfo && getPreliminaryImage(fileInfo.FileName, ref img))
                {
                    // 先行読込済み
                }
                else if (null != fileInfo)
                {
                    fileIOReturn = m_fileIoManager.readMainImage(fileInfo, ref img);
                    // Any non-zero file result becomes the general -1. The specific EmReturn value
                    // is not passed to the caller.
                    if (fileIOReturn != 0)
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                // Application exceptions are logged and rethrown as they are. The finally block
                // still runs, but returnValue is 0 on this path, so logOut is skipped.
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                // Other exceptions are converted to the application's exception type. returnValue
                // is set first so that the finally block logs the error code.
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }
#if __MACOS__
        /// <summary>
        /// メイン画像の取得(Mac用).
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="img">出力画像</param>
        /// <returns>処理結果(0：正常終了、-1：異常終了)</returns>
        public int getPreviewImageForMac(ImageFileInfo fileInfo, ref NSImage img)
        {
            int returnValue = 0;
            EmReturn fileIOReturn = (EmReturn)0;
            string errorCode = ERROR_CODE_C_14;
            try
            {
                if (null != fileInfo)
                {
                    // Mac counterpart of the WinForm reader. It returns the same 0 or -1 and
                    // follows the same logging rules.
                    fileIOReturn = m_fileIoManager.readMainImageForMac(fileInfo, ref img);
                    if (fileIOReturn != 0)
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }
#endif

        /// <summary>
        /// メイン画像の取得.
        /// RAW&JPEGファイルの場合、index指定でJPEG画像を取得できる
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="img">メイン画像</param>
        /// <param name="targetIndex">取得対象index(0：default画像 1：JPEG画像)</param>
        /// <returns>処理結果(0：正常終了、-1：異常終了)</returns>
        public int getPreviewImage(ImageFileInfo fileInfo, ref Image img, int targetIndex)
        {
            int returnValue = 0;
            EmReturn fileIOReturn = 0;

            string errorCode = ERROR_CODE_C_14;
            try
            {
                if (null != fileInfo)
                {
                    // targetIndex is passed on unchanged: 0 asks for the default image and 1 for
                    // the JPEG inside a RAW+JPEG file. It is not checked here.
                    fileIOReturn = m_fileIoManager.readMainImage(fileInfo, ref img, targetIndex);
                    if (fileIOReturn != 0)
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// メイン画像の取得.
        /// カメラ内Jpeg画像の取得
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="img">メイン画像</param>
        /// <returns>処理結果(0：正常終了、-1：異常終了)</returns>
        public int getInCameraJPEGImage(ImageFileInfo fileInfo, ref Image img)
        {
            int returnValue = 0;
            EmReturn fileIOReturn = 0;

            string errorCode = ERROR_CODE_C_14;
            try
            {
                if (null != fileInfo)
                {
                    // This reads the in-camera JPEG. Failure follows the same -1 and logging rules
                    // as the main image readers.
                    fileIOReturn = m_fileIoManager.readInCameraJPEGImage(fileInfo, ref img);
                    if (fileIOReturn != 0)
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }
#if __MACOS__
        /// <summary>
        /// メイン画像の取得.
        /// カメラ内Jpeg画像の取得
        /// (Mac用)
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="img">出力画像</param>
        /// <returns>処理結果(0：正常終了、-1：異常終了)</returns>
        public int getInCameraJPEGImageForMac(ImageFileInfo fileInfo, ref NSImage img)
        {
            int returnValue = 0;
            // The success value is named here, while the other readers compare against 0.
            EmReturn fileIOReturn = EmReturn.Success;

            string errorCode = ERROR_CODE_C_14;
            try
            {
                if (null != fileInfo)
                {
                    fileIOReturn = m_fileIoManager.readInCameraJPEGImageForMac(fileInfo, ref img);
                    if (fileIOReturn != EmReturn.Success)
                    {
                        returnValue = -1;
                    }
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }
#endif

        /// <summary>
        /// 編集画像の取得(WinForm用).
        /// </summary>
        /// <param name="eRpEventId">イベントID</param>
        /// <param name="clsAdjustmentParameters">クラス調整パラメータ</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="progressBarCallBack">プログレスバー関数ポインタ</param>
        /// <param name="imageEditEndCallBack">画像取得終了時の呼び出し関数</param>
        /// <param name="cpInputImage">切り抜き後画像</param>
        /// <param name="cpLensInfo">レンズ補正情報</param>
        /// <param name="rcInputImagePixel">名称変更</param>
        /// <param name="oRevForm">日付、時刻変更前、変更後オブジェクト</param>
        /// <returns>処理結果（0：正常終了、-1：異常終了）</returns>
        public int getEditImage(E_RPEventID eRpEventId,
                                ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcProgressBarPtr progressBarCallBack,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                Object oRevForm)
        {
            // This overload has no auto-adjust output, so a local null is passed. Any result
            // written into prm for it never reaches the caller.
            ClassAdjustmentParameters clsAutoAdjustmentParameters = null;
            return this.getEditImageMain(eRpEventId, clsAdjustmentParameters, fileInfo, progressBarCallBack, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, EmFilterMode.NON_MODE, ref clsAutoAdjustmentParameters, oRevForm);
        }

        /// <summary>
        /// 編集画像の取得(WinForm用).
        /// </summary>
        /// <param name="eRpEventId">イベントID</param>
        /// <param name="clsAdjustmentParameters">クラス調整パラメータ</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="progressBarCallBack">プログレスバー関数ポインタ</param>
        /// <param name="imageEditEndCallBack">画像取得終了時の呼び出し関数</param>
        /// <param name="cpInputImage">切り抜き後画像</param>
        /// <param name="cpLensInfo">レンズ補正情報</param>
        /// <param name="rcInputImagePixel">名称変更</param>
        /// <param name="oRevForm">日付、時刻変更前、変更後オブジェクト</param>
        /// <param name="mode">フィルター</param>
        /// <returns>処理結果（0：正常終了、-1：異常終了）</returns>
        public int getEditImage(E_RPEventID eRpEventId,
                                ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcProgressBarPtr progressBarCallBack,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                Object oRevForm,
                                EmFilterMode mode)
        {
            // Same as the overload above, but the caller chooses the filter mode.
            ClassAdjustmentParameters clsAutoAdjustmentParameters = null;
            return this.getEditImageMain(eRpEventId, clsAdjustmentParameters, fileInfo, progressBarCallBack, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, mode, ref clsAutoAdjustmentParameters, oRevForm);
        }

        /// <summary>
        /// ホワイトバランスピッカー処理の結果を反映した編集済み画像データの取得要求(Win用)
        /// </summary>
        /// <param name="clsAdjustmentParameters">処理対象の調整項目</param>
        /// <param name="fileInfo">処理対象のファイル情報</param>
        /// <param name="progressBarCallBack">処理進捗状況のコールバック</param>
        /// <param name="imageEditEndCallBack">処理完了時のコールバック</param>
        /// <param name="cpInputImage">入力原画像</param>
        /// <param name="cpLensInfo">レンズ補正情報</param>
        /// <param name="rcInputImagePixel">入力原画像領域</param>
        /// <param name="eType">ホワイトバランス調整処理種別</param>
        /// <param name="usPositionX">ホワイトバランス調整のポジションX</param>
        /// <param name="usPositionY">ホワイトバランス調整のポジションY</param>
        /// <returns>処理結果（0：正常終了、-1：異常終了）</returns>
        public int getEditImage(ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcProgressBarPtr progressBarCallBack,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                E_SELF_ADJ eType,
                                ushort usPositionX,
                                ushort usPositionY)
        {
            ClassAdjustmentParameters outParam = null;
            // Picker requests always use EmFilterMode.NON_MODE. The adjusted parameters stay in the
            // local outParam and are not returned.
            return this.getEditImageWithPicker(clsAdjustmentParameters, fileInfo, progressBarCallBack, imageEditEndCallBack, cpInputImage,
                                               cpLensInfo, rcInputImagePixel, EmFilterMode.NON_MODE, ref outParam, eType, usPositionX, usPositionY);
        }

        /// <summary>
        /// 編集画像の取得.
        /// </summary>
        /// <param name="eRpEventId">イベントID</param>
        /// <param name="clsAdjustmentParameters">クラス調整パラメータ</param>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="progressBarCallBack">プログレスバー関数ポインタ</param>
        /// <param name="imageEditEndCallBack">画像取得終了時の呼び出し関数</param>
        /// <param name="cpInputImage">切り抜き後画像</param>
        /// <param name="cpLensInfo">レンズ補正情報</param>
        /// <param name="rcInputImagePixel">名称変更</param>
        /// <param name="filterMode">フィルター</param>
        /// <param name="clsAutoAdjustmentParameters">調整後のパラーメータ</param>
        /// <param name="oRevForm">日付、時刻変更前、変更後オブジェクト</param>
        /// <returns>処理結果（0：正常終了、-1：異常終了）</returns>
        public int getEditImage(E_RPEventID eRpEventId,
                                ClassAdjustmentParameters clsAdjustmentParameters,
                                ImageFileInfo fileInfo,
                                funcProgressBarPtr progressBarCallBack,
                                funcImageEditEndPtr imageEditEndCallBack,
                                IntPtr cpInputImage,
                                IntPtr cpLensInfo,
                                stRECT rcInputImagePixel,
                                EmFilterMode filterMode,
                                ref ClassAdjustmentParameters clsAutoAdjustmentParameters,
                                Object oRevForm)
        {
            return this.getEditImageMain(eRpEventId, clsAdjustmentParameters, fileInfo, progressBarCallBack, imageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, filterMode, ref clsAutoAdjustmentParameters, oRevForm);
        }

        /// <summary>
        /// This only queues the work. The image arrives later through imageEditEndCallBack, and
        /// progress through progressBarCallBack. A return of 0 means the request was accepted or
        /// skipped, not that an image is ready.
        /// </summary>
        private int getEditImageMain(E_RPEventID eRpEventId,
                                    ClassAdjustmentParameters clsAdjustmentParameters,
                                    ImageFileInfo fileInfo,
                                    funcProgressBarPtr progressBarCallBack,
                                    funcImageEditEndPtr imageEditEndCallBack,
                                    IntPtr cpInputImage,
                                    IntPtr cpLensInfo,
                                    stRECT rcInputImagePixel,
                                    EmFilterMode filterMode,
                                    ref ClassAdjustmentParameters clsAutoAdjustmentParameters,
                                    Object oRevForm)
        {
            int returnValue = 0;
            string errorCode = ERROR_CODE_C_14;

            try
            {
                // パラメータチェック
                if (null != clsAdjustmentParameters &&
                    null != fileInfo &&
                    null != progressBarCallBack &&
                    null != imageEditEndCallBack)
                {
                    // The flag is instance state, set on the calling thread before the task
                    // starts. A later request can overwrite it while an earlier task is still
                    // running.
                    if (E_RPEventID.E_RP_EVENT_SAVE == eRpEventId &&   // ファイル保存処理
                        EmFileType.FOVi == fileInfo.FileType)
                    {
                        isX3IPrint = true;
                    }
                    else
                    {
                        isX3IPrint = false;
                    }

                    FuncImagePram prm = new FuncImagePram();
                    prm.fileInfo = fileInfo;
                    prm.progressBarCallBack = progressBarCallBack;
                    prm.imageEditEndCallBack = imageEditEndCallBack;
                    prm.clsAdjustmentParameters = clsAdjustmentParameters;
                    prm.cpInputImage = cpInputImage;
                    prm.cpLensInfo = cpLensInfo;
                    prm.rcInputImagePixel = rcInputImagePixel;
                    // The current reference is stored in prm. This method never assigns to its ref
                    // parameter, so the caller's variable is not changed by this call.
                    prm.clsAutoAdjustmentParameters = clsAutoAdjustmentParameters;
                    prm.filterMode = filterMode;
                    prm.RevForm = oRevForm;

                    // 要求イベントに対してプロセスが実行中かチェック
                    if (EReturnStatus.E_RTS_NORMAL != this.getRequestProcessExecute(eRpEventId, prm))
                    { 
                        // 実行中ならば終了する
                        return returnValue;
                    }

                    LanveNorUtility.Log("***RunFuncImageThread***", false);
                    // The parameters are passed as the task state object rather than captured, so
                    // the task works on this prm instance only.
                    Task<int> funcImageTask = new Task<int>((obj) =>
                    {
                        return funcImage((FuncImagePram)obj);
                    }, prm);

                    LanveNorUtility.Log("funcImageTask.Start()", false);
                    // The task is started and not awaited. funcImage's return value and any
                    // exception it throws stay inside the task, and none of the catch blocks here
                    // can see them.
                    funcImageTask.Start();
                }
                else
                {
                    returnValue = -1;
                }
            }
            catch (LanveNorException ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                throw;
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("Exception occurred msg:" + ex.Message, false);
                returnValue = -1;
                LanveNorException.throwDortanexException(ex, ref errorCode);
            }
            finally
            {
                if (returnValue != 0)
                {
                    logOut(errorCode);
                }
            }
            return returnValue;
        }
    }
}
