/*
 * Shows V3 color X3F files with the base class's tables unchanged. It overrides only
 * setAdjustParam, so that the adjustment struct read from the header also carries the X3F file
 * version and process version.
 */
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// 項目をV3x3fファイルように上書きしたもの
    /// 配列の内容などはPhotoInfoDlg1参照
    /// </summary>
    internal class PhotoInfoX3fV3Color : PhotoInfoImageBase
    {
        /// <summary>
        /// PhotoInfoDlgへ情報を渡すInfoControlのフォームのコンストラクタ
        /// </summary>
        /// <param name="clsImageFileInfo">比較をしたい画像ファイルの情報</param>
        /// <param name="eInfoKind">Info Controlの種別</param>
        public PhotoInfoX3fV3Color(ImageFileInfo clsImageFileInfo,
            PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
            : base(clsImageFileInfo, eInfoKind)

        {

        }

        /// <summary>
        /// Reads the header values into stAdjust through a temporary AdjustmentParametersIF. It
        /// then writes the two version fields last, so they hold checkX3FFileVersion's results
        /// whatever the header read set.
        /// </summary>
        protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
        {

            AdjustmentParametersIF clsIF = new AdjustmentParametersIF(m_clsImageFileInfo);
            MainProcess clsMain = MainProcess.getInstance();
            clsMain.getAdjustmentParametersFromHeader(clsIF, ref stAdjust);

            string cameraModel = null;
            ulong processVersion = 0;
            uint x3fVersion = 0;
            // cameraModel is discarded. The process version becomes eProcessVersion and the file
            // version becomes uiX3FileVersion.
            clsMain.checkX3FFileVersion(m_clsImageFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
            stAdjust.uiX3FileVersion = x3fVersion;
            stAdjust.eProcessVersion = processVersion;
            // Released after the header read; the version check does not use it.
            clsIF.Dispose();
            clsMain = null;
        }
    }
}
