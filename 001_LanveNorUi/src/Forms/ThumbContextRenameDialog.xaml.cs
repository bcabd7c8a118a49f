/*
 * Rename dialog for a single image file. When the layout's handler attaches, it shows the base
 * name from Common.RefPreviewImagePath for editing. On OK, if that path equals the preview path,
 * the dialog renames the display image instead. It refuses when that file is marked as opened, and
 * keeps the original extension. It asks before replacing an existing file and moves the file. It
 * dismisses only on success.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Ui.Control;
using FileIOManager_MAUI;
using Folder = FileIOManager_MAUI.Folder;

namespace LanveNor.Ui.Forms
{
    public partial class ThumbContextRenameDialog : CtmPage4Modal
    {
        public ThumbContextRenameDialog(string sFileNameFull) : base(EWindowType.ThumbContextRenameDialog)
        {
            InitializeComponentThumbContextRenameDialog(sFileNameFull);
        }

        private void absLayout_HandlerChanged(object sender, EventArgs e)
        {
            //リネーム元ファイルのパスをファイル名をセットする
            LabelFileName.Text = Path.GetFileNameWithoutExtension(new File(Common.RefPreviewImagePath).FileName);
            TextEditFileName.Text = LabelFileName.Text;
        }

        public void dialogOk(object sender, EventArgs e)
        {
            string sOrgFile = Common.RefPreviewImagePath;
            // The reference path can point at the preview copy. In that case the real source is
            // the displayed image, so the rename acts on DisplayImagePath.
            if (Common.RefPreviewImagePath == Common.PreviewImagePath)
                sOrgFile = Common.DisplayImagePath;

            string sFileExtension = (new File(sOrgFile)).Extension;

            //開いているファイルの場合は処理を中断
            for (int nFileNum = 0; nFileNum < Common.NewImageFileList.Count; nFileNum++)
            {
                // The open-file check compares sOrgFile, so the redirect above applies here too.
                if (Common.NewImageFileList[nFileNum] == sOrgFile)
                {
                    // NewImageFileList and NewImageOpenedFlgList are read at the same index. A
                    // flag of 1 marks an opened file, which blocks the rename.
                    if (Common.NewImageOpenedFlgList[nFileNum] == 1)
                    {
                        //開いているファイルの場合は処理を中断します
                        MainPage.DispMessage("Alert_RENAME_OPEN", "Alert_RENAME_OPEN_TITLE", false, this);
                        return;
                    }
                }
            }

            //リネーム
            string sNewName = TextEditFileName.Text;
            // The original extension is always appended to the typed name, so "photo" for a .jpg
            // source becomes "photo.jpg" in the same folder.
            sNewName += sFileExtension;

            File orgFile = new File(sOrgFile);
            File newFile = new File(orgFile.FolderPath.CatPath(sNewName));
            // An existing target is replaced only when the user agrees to overwrite it; otherwise
            // the dialog stays open so another name can be entered.
            if (newFile.Exists)
            {
                //既にファイルが存在しています上書きしても問題ありませんか？
                if (!MainPage.DispMessage("Alert_RENAME_PATH_OVERWRITE", "Alert_RENAME_PATH_OVERWRITE_TITLE", true, this))
                    return;
            }
            // The move is called with true, so an existing target is replaced once the user has
            // agreed. A false result shows the error and leaves the dialog open.
            if (!orgFile.MoveTo(newFile, true))
            {
                //変更に失敗した際のエラー　ファイルリネーム変更に失敗しました。
                MainPage.DispMessage("Alert_RENAME_NG", "Alert_RENAME_NG_TITLE", false, this);
                return;
            }

            // The dialog is dismissed only after a successful move.
            Dismiss();
        }

        public void dialogCancel(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void TextEditFileName_TextChanged(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
        {
        }

        private void InitializeComponentThumbContextRenameDialog(string sFileNameFull)
        {
            InitializeComponent();
        }
    }
}
