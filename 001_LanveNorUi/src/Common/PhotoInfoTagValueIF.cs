/*
 * Wraps one ImageFileInfo so callers can read a single camera setting tag by ID alone. Each read
 * goes through SetAdjustmentParametersFileIO.
 */
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Common
{
   
    /// <summary>
    /// 写真情報本来のIFをつなぎで生かすためのクラス
    /// </summary>
    public class PhotoInfoTagValueIF
    {
        /// <summary>
        /// ヘッダー情報のメンバ変数
        /// </summary>
        private ImageFileInfo m_clsImageFileInfo;

        //コンストラクタ
        public PhotoInfoTagValueIF(ImageFileInfo clsImageFileInfo) 
        {
            // The reference is stored as passed, with no null check.
            m_clsImageFileInfo = clsImageFileInfo;
        }

        /// <summary>
        ///  カメラ設定値取得
        /// </summary>
        /// <param name="uiId">取得するタグID</param>
        /// <returns>エラーが起きたらnull</returns>
        public object getTagValueCustom(EmTagID uiId)
        {
            // Each call passes the stored file info and the tag ID straight to the static reader.
            return SetAdjustmentParametersFileIO.getTagValueCustom(m_clsImageFileInfo, uiId);
        }
    }
}
