using System.IO;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// ファイル情報の読み直し（読込後にファイルが変わっていた場合）
        /// The info held for a file is read again when the file on disk no longer has the size it
        /// had when it was read (it was rewritten since). The new info is handed back in newInfo;
        /// newInfo stays null when the held info is still that of the file.
        /// </summary>
        /// <param name="fileInfo">保持しているファイル情報</param>
        /// <param name="newInfo">読み直したファイル情報（読み直さなかった場合 null のまま）</param>
        /// <param name="bNotOverWriteRAW">true: RAW(X3F/X3I) は書き込まないので読み直さない</param>
        /// <returns>OK: 成功、NOT_EXIST: ファイルがない、それ以外: 読込エラー</returns>
        public EmReturn reReadFileInfoIfSkip(ImageFileInfo fileInfo, ref ImageFileInfo newInfo, bool bNotOverWriteRAW = false)
        {
            if (fileInfo == null || string.IsNullOrEmpty(fileInfo.FileName) || !File.Exists(fileInfo.FileName))
            {
                return EmReturn.NOT_EXIST;
            }
            if (bNotOverWriteRAW && (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi))
            {
                return EmReturn.OK;
            }
            if (new FileInfo(fileInfo.FileName).Length == fileInfo.fileSize)
            {
                return EmReturn.OK;
            }

            ImageFileInfo reread = new ImageFileInfo();
            EmReturn ret = m_fileIoManager.readFileInfo(fileInfo.FileName, reread);
            if (ret == EmReturn.OK)
            {
                newInfo = reread;
            }
            return ret;
        }
    }
}
