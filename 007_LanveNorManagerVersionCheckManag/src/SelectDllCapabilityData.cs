using System;
using System.Collections.Generic;
using System.Globalization;

using LanveNor.Manager.VersionCheckManager;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 画像に合った現像処理DLLのケーパビリティを選ぶ
    /// Chooses, from the libraries that ClassVersionCheckManager.makeDllCapabilityDataList loaded,
    /// the one that develops an image of a given file version, camera model and process version.
    /// </summary>
    public class SelectDllCapabilityData
    {
        /// <summary>
        /// メジャー・マイナー・リビジョン マスク (ビルド番号を除く)
        /// </summary>
        private const UInt64 ulMajorMinorRevisionMask = 0xffffffffffff0000;

        /// <summary>
        /// 画像に合ったケーパビリティを選ぶ
        /// A library serves an image when its process version has the image's major and minor
        /// version (the camera generation). Among those, the one with the same revision is taken;
        /// otherwise the newest one. No library is chosen (null) when the list is empty, when the
        /// file version does not go with the camera model and process version
        /// (ClassVersionCheckManager.checkX3FFileVersion), when the image is beyond the size limit,
        /// or when no library has the image's major and minor version.
        /// </summary>
        /// <param name="clsDllCapabilityDataList">読み込んだDLLのケーパビリティ</param>
        /// <param name="uiX3FileVersion">X3Fファイルバージョン (JPEG/TIFFは0)</param>
        /// <param name="sCammodel">カメラモデル名</param>
        /// <param name="ulProcessVersion">現像処理バージョン (モデルとファームから selectusProcessVersion が求めたもの)</param>
        /// <param name="sCamFWVersion">カメラのファームバージョン (ulProcessVersion に織り込み済み)</param>
        /// <param name="bImageLimitStatus">画像サイズ制限値のチェック結果 (true:OK)</param>
        /// <returns>ケーパビリティ、なければnull</returns>
        public static ClassDllCapabilityData selectDllCapabilityData(List<ClassDllCapabilityData> clsDllCapabilityDataList,
                                                                     UInt32 uiX3FileVersion,
                                                                     string sCammodel,
                                                                     UInt64 ulProcessVersion,
                                                                     string sCamFWVersion,
                                                                     bool bImageLimitStatus)
        {
            if (null == clsDllCapabilityDataList || 0 == clsDllCapabilityDataList.Count)
            {
                return null;
            }
            if (!bImageLimitStatus)
            {
                return null;
            }
            if (0 != ClassVersionCheckManager.checkX3FFileVersion(uiX3FileVersion, sCammodel, ulProcessVersion))
            {
                return null;
            }

            ClassDllCapabilityData clsSelected = null;
            foreach (ClassDllCapabilityData clsCapability in clsDllCapabilityDataList)
            {
                if ((clsCapability.ulProcessVersion & ClassImageProcessingConst.ulMajorMinorVersionMask)
                    != (ulProcessVersion & ClassImageProcessingConst.ulMajorMinorVersionMask))
                {
                    continue;
                }
                if ((clsCapability.ulProcessVersion & ulMajorMinorRevisionMask) == (ulProcessVersion & ulMajorMinorRevisionMask))
                {
                    return clsCapability;
                }
                if (null == clsSelected || clsSelected.ulProcessVersion < clsCapability.ulProcessVersion)
                {
                    clsSelected = clsCapability;
                }
            }
            return clsSelected;
        }

        /// <summary>
        /// カメラモデルとファームバージョンから現像処理バージョンを求める (X3Fファイルバージョン 0x00040000 未満)
        /// The SD1 (Merrill) and the DP Merrill models changed their processing with their firmware
        /// generation; the boot versions that start each generation are in ClassImageProcessingConst.
        /// An unknown model gives ulProcessVersionILLEGAL.
        /// </summary>
        /// <param name="uiX3FileVersion">X3Fファイルバージョン</param>
        /// <param name="sCammodel">カメラモデル名</param>
        /// <param name="sCamFWVersion">カメラのファームバージョン ("1.04" の形、なければnull)</param>
        /// <param name="ulProcessVersion">現像処理バージョン</param>
        public static void selectusProcessVersion(UInt32 uiX3FileVersion, string sCammodel, string sCamFWVersion, out UInt64 ulProcessVersion)
        {
            float fFWVersion = 0.0f;
            if (null != sCamFWVersion)
            {
                float.TryParse(sCamFWVersion, NumberStyles.Float, CultureInfo.InvariantCulture, out fFWVersion);
            }

            switch (sCammodel)
            {
                case ClassImageProcessingConst.sCammodelF7_SD9:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF7;
                    break;
                case ClassImageProcessingConst.sCammodelF7N_SD10:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF7N;
                    break;
                case ClassImageProcessingConst.sCammodelF13B_SD14:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13B;
                    break;
                case ClassImageProcessingConst.sCammodelF13M4_DP1:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M4;
                    break;
                case ClassImageProcessingConst.sCammodelF13M4_DP1s:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M4S;
                    break;
                case ClassImageProcessingConst.sCammodelF13M5_DP2:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M5;
                    break;
                case ClassImageProcessingConst.sCammodelF13M5_DP2s:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M5S;
                    break;
                case ClassImageProcessingConst.sCammodelF13M5A_SD15:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M5A;
                    break;
                case ClassImageProcessingConst.sCammodelF13M5A_DP1x:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M5X1;
                    break;
                case ClassImageProcessingConst.sCammodelF13M5A_DP2x:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF13M5X2;
                    break;
                case ClassImageProcessingConst.sCammodelF20M5_SD1:
                case ClassImageProcessingConst.sCammodelF20M5_SD1Merrill:
                    if (fFWVersion >= ClassImageProcessingConst.fSD1_FWVersion_3rdGen)
                    {
                        ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF20M5_3;
                    }
                    else if (fFWVersion >= ClassImageProcessingConst.fSD1_FWVersion_2ndGen)
                    {
                        ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF20M5_2;
                    }
                    else
                    {
                        ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF20M5;
                    }
                    break;
                case ClassImageProcessingConst.sCammodelDP20M6_DP1Merrill:
                case ClassImageProcessingConst.sCammodelDP20M6_DP2Merrill:
                case ClassImageProcessingConst.sCammodelDP20M6_DP3Merrill:
                    if (fFWVersion >= ClassImageProcessingConst.fDP2m_FWVersion_2ndGen)
                    {
                        ulProcessVersion = ClassImageProcessingConst.ulProcessVersionDP20M6_2;
                    }
                    else
                    {
                        ulProcessVersion = ClassImageProcessingConst.ulProcessVersionDP20M6;
                    }
                    break;
                case ClassImageProcessingConst.sCammodelF23_TBD:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF23M7;
                    break;
                default:
                    ulProcessVersion = ClassImageProcessingConst.ulProcessVersionILLEGAL;
                    break;
            }
        }
    }
}
