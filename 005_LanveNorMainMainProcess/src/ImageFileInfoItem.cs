using System.Drawing;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// One image file of the browser: its file information (filled by MainProcess.getFileInfo)
    /// and the images shown for it.
    /// </summary>
    public class ImageFileInfoItem
    {
        ImageFileInfo m_imageFileInfo = null;       // イメージファイル情報
        Image m_imageThumb = null;                  // サムネイル画像
        Image m_imagePrintPreview = null;           // 印刷プレビュー画像

        /// <summary>
        /// イメージファイル情報
        /// </summary>
        public ImageFileInfo imageFileInfo
        {
            set { m_imageFileInfo = value; }
            get { return m_imageFileInfo; }
        }

        /// <summary>
        /// サムネイル画像
        /// </summary>
        public Image imageThumb
        {
            set { m_imageThumb = value; }
            get { return m_imageThumb; }
        }

        /// <summary>
        /// 印刷プレビュー画像
        /// </summary>
        public Image imagePrintPreview
        {
            set { m_imagePrintPreview = value; }
            get { return m_imagePrintPreview; }
        }
    }
}
