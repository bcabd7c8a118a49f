/*
 * Shows details for the image selected in a browser list: a framed thumbnail, four file-level
 * labels, and two four-column grids of photo and setting info, which the user can copy to the
 * clipboard as tab-separated text. setPhotoInfoFIle(CtmListView) shows a placeholder when nothing
 * is usable or several items are selected, and otherwise forwards the single item to
 * setPhotoInfoFIle(CtmListViewItem). The X3I and X3F-in-X3I entry points are called directly. Each
 * entry point picks a PhotoInfoImageBase subclass by file type, version, SPPA check and the item's
 * Mono flag, has it build row lists, and passes them to setGridData. setGridData renders columns 0
 * and 1 as bitmaps and stores plain text in columns 2 and 3, which the clipboard handler reads.
 * CurImageFileInfo remembers the last file shown so the general and X3I paths skip grid rebuilds
 * and repaints when the same file is shown again, while OnLoad and the Disposed handler restore
 * and save the window bounds through PhotoInfoPreference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;



namespace LanveNor.Ui.Forms
{
    public class PhotoInfoDialog : CtmDialog
    {
        // Photo Info関連
        ImageFileInfo imageFileInfo;
        /// <summary>
        /// Last file shown. Null means nothing is displayed, which makes the next cngFlg true; the
        /// placeholder branches reset it to null.
        /// </summary>
        ImageFileInfo CurImageFileInfo = null;
        /// <summary>
        /// 調整パラメータ
        /// </summary>
        private ClassAdjustmentParameters adjustParam = new ClassAdjustmentParameters();
        /// <summary>
        /// List item passed to the latest entry point; its imageFileInfoItem.imageFileInfo may be
        /// replaced by a re-read copy.
        /// </summary>
        private CtmListViewItem m_item;
        /// <summary>
        /// Singleton fetched again at each entry point before it is used for re-reads, thumbnails
        /// and SPPA checks.
        /// </summary>
        private Main.MainProcess.MainProcess mainProcess;

        /// <summary>
        /// Localized title prefix loaded in the constructor; if the lookup returns null it stays
        /// empty and titles start with " - ".
        /// </summary>
        private String m_strWindowTitleBase = "";

        public PhotoInfoDialog()
        {
            // Must run first, because every later step touches designer-created controls.
            InitializeComponent();
            initialzeMinMaxControl();

            // The dialog forwards wheel movement to the grid's scroll control so the grids scroll
            // without having focus.
            this.MouseWheel += PhotoInfoDialog_MouseWheel;

            this.panelImageNoSelect.Visible = true;
            // Localizes the static labels and blanks the settings title before the grids are
            // built.
            setTitle();

            this.Disposed += PhotoInfoDialog_Disposed;

            // The photo grid gets 23 fixed rows and the settings grid 47. setGridData indexes
            // these rows directly, so a data list must not be longer than its grid.
            gridInit(this.InfoGrid.gridFotoInfo.Grid, 4, 23);
            gridInit(this.InfoGrid.gridSettingInfo.Grid, 4, 47);

            this.ShowInTaskbar = false;

            // Only direct children of the form are reached here; controls nested inside panels or
            // InfoGrid keep their own tab settings.
            foreach (System.Windows.Forms.Control con in this.Controls)
            {
                con.TabIndex = 0;
                con.TabStop = false;
            }

            // The same string id as the photo grid title is resolved through PreferenceManager to
            // get the window title prefix.
            String strStringId = StringTextUtility.GetStringText(StringTextEnums.INFO_TITLE_NAME_S.ToString());
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                m_strWindowTitleBase = data.Text;
            }
        }


        /// <summary>
        /// フォーカス上でのマウスホイール動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotoInfoDialog_MouseWheel(object sender, MouseEventArgs e)
        {
            // A positive delta (wheel turned away from the user) scrolls up; zero or negative
            // deltas both scroll down.
            if (e.Delta > 0)
            {
                this.InfoGrid.ctmPaletteBaseScroll1.upScroll();
            }
            else
            {
                this.InfoGrid.ctmPaletteBaseScroll1.downScroll();
            }
        }

        /// <summary>
        /// データグリッドの初期設定
        /// </summary>
        /// <param name="dataGrid">データグリッドテーブル</param>
        /// <param name="iColum">カラム数</param>
        /// <param name="iRow">行数</param>
        private void gridInit(DataGridView dataGrid, int iColum, int iRow)
        {

            // Sets up a read-only display grid with no headers, no user row changes and no
            // resizing, with alternating row colors for readability.
            dataGrid.AutoGenerateColumns = false;
            dataGrid.ColumnHeadersVisible = false;
            dataGrid.RowHeadersVisible = false;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            dataGrid.BorderStyle = BorderStyle.None;
            dataGrid.RowsDefaultCellStyle.BackColor = Color.FromArgb(222, 219, 221);
            dataGrid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(204, 199, 201);
            dataGrid.MultiSelect = false;
            dataGrid.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
             dataGrid.AllowUserToResizeColumns=false;
             dataGrid.AllowUserToAddRows=false;
             dataGrid.AllowUserToDeleteRows = false;
             dataGrid.ReadOnly = true;
             dataGrid.RowTemplate.Resizable = DataGridViewTriState.False;

            // Builds column 0 as a 222 px image column, column 1 as a 500 px image column, and
            // every later column as a 220 px text column. With iColum 4 this gives image, image,
            // text, text. The image columns show the rendered text, and the text columns hold the
            // plain strings that the clipboard copy reads.
            for(int i=0; i<iColum; i++)
            {
                if(i<1)
                {
                    DataGridViewImageColumn img = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the image
                    // column's default placeholder image.
                    img.DefaultCellStyle.NullValue = null;
                    img.ImageLayout = DataGridViewImageCellLayout.NotSet;
                    img.Width = 222;
                    dataGrid.Columns.Add(img);
                }
                else if (i < 2)
                {
                    DataGridViewImageColumn img = new DataGridViewImageColumn();
                    img.DefaultCellStyle.NullValue = null;
                    img.ImageLayout = DataGridViewImageCellLayout.NotSet;
                    img.Width = 500;
                    dataGrid.Columns.Add(img);
                }
                else
                {
                    DataGridViewTextBoxColumn txt = new DataGridViewTextBoxColumn();
                    txt.DefaultCellStyle.NullValue = null;
                    txt.Width = 220;
                    dataGrid.Columns.Add(txt);
                }
            }

            // Every row is 19 px high. OnLoad sizes each grid as RowCount × 19, so this height and
            // that formula must change together.
            for (int i = 0; i < iRow; i++)
            {
                dataGrid.Rows.Add();
                dataGrid.Rows[i].Height = 19;
                dataGrid.Rows[i].Cells[0].Selected = false;
                dataGrid.Rows[i].Cells[1].Selected = false;
            }
            // Clears the current cell and any leftover selection so no row shows as highlighted
            // after setup.
            dataGrid.CurrentCell = null;
            if (dataGrid.SelectedCells.Count > 0)
            {
                dataGrid.SelectedCells[0].Selected = false;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PhotoInfoDialog()
        {
        }

        /// <summary>
        /// Photo Info情報を取得しControlに設定する
        /// </summary>
        /// <param name="item">選択画像のCtmListViewItem</param>
        public void setPhotoInfoFIleX3I(CtmListViewItem item)
        {
            // Entry point for X3I files. It shows an original X3F data set from x3fDataList in the
            // photo grid and whole-file settings in the settings grid.
            mainProcess = Main.MainProcess.MainProcess.getInstance();

            // A partial clear keeps the title so it can be overwritten below. Because
            // setShadowLabel makes lblImageNotSelect visible, the label has to be hidden again
            // right after the clear.
            this.clearVal(false);
            Text = m_strWindowTitleBase + " - " + Path.GetFileName(item.imageFileInfoItem.imageFileInfo.FileName);
            lblImageNotSelect.Visible = false;

            m_item = item;

            ImageFileInfo reread = null;
            // reReadFileInfoIfSkip may return a fresh ImageFileInfo. When it does, the copy
            // replaces the one on the list item so later readers of the item see it too.
            mainProcess.reReadFileInfoIfSkip(m_item.imageFileInfoItem.imageFileInfo, ref reread);
            if (reread != null)
            {
                m_item.imageFileInfoItem.imageFileInfo = reread;
            }
            imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            // Computed before CurImageFileInfo is updated at the end. For example, showing the
            // same file name twice leaves both grids untouched and skips the repaint.
            bool cngFlg = (CurImageFileInfo == null) || ((CurImageFileInfo != null) && (CurImageFileInfo.FileName != imageFileInfo.FileName));

            // Index of the first x3fDataList entry whose OrgIndex is 0. For OrgIndex values [2, 0,
            // 1] this gives 1; if none match it stays 0.
            int orgDataList = 0;
            for (int i = 0; i < imageFileInfo.x3fDataList.Count(); i++)
            {
                if(imageFileInfo.x3fDataList[i].OrgIndex == 0)
                {
                    orgDataList = i;
                    break;
                }
            }

            // Uses the cached thumbnail if the item has one. Otherwise it tries up to three
            // fetches and rotates the first image it gets. A fetched image is not stored back on
            // the item, and if all three fail the picture box is cleared.
            Image img = item.imageFileInfoItem.imageThumb;

            if (img == null)
            {
                for (int i = 0; i < 3; i++)
                {
                    mainProcess.getThumbnailImage(item.imageFileInfoItem.imageFileInfo.FileName, ref img, item.imageFileInfoItem.imageFileInfo);
                    if (img != null)
                    {
                        BusinessLogic.ImageRotate(img, item.imageFileInfoItem.imageFileInfo);
                        break;
                    }
                }
            }

            picImage.Image = img;


            //縦横比を求めて、表示範囲を設定
            DrawingThumbnailFramePhotoInfoDialog();

            this.panelImageNoSelect.Visible = false;

            /// Photo Infoに表示する情報を格納
            PhotoInfoImageBase imageInfo = null;

            {
                // Second builder made from the whole file info. It is created only in the SPPA-OK
                // branch and supplies WB and CM rows to imageInfo.
                PhotoInfoImageBase imgInfo = null;
                int iXAxisDPIMode = 0;
                imageFileInfo.getTagValue(EmTagID.NON, ref iXAxisDPIMode);
                uint version = (uint)0;
                // The version comes from the first x3fDataList entry, not the orgDataList entry.
                // At or above 0x40000 the V4 classes are used; below it, the V3 classes.
                version = imageFileInfo.x3fDataList[0].version;     // FOVb 対応
                if (version >= 0x40000u)
                {
                    // A RETURN_OK from checkSppaSection selects the BRIREREL variants, which is the
                    // only case where imgInfo is built.
                    if (mainProcess.checkSppaSection(imageFileInfo) == EmReturn.OK)
                    {
                        if (item.Mono)
                        {
                            // imageInfo is built from the single original data set and imgInfo
                            // from the whole file; item.Mono picks the Bw or Color class.
                            imageInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                            imgInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                                
                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                            imgInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }

                    }
                    else
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4Bw(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4Color(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                    }

                }
                else
                {
                    if (item.Mono)
                    {
                        imageInfo = new PhotoInfoX3fV3Bw(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                    else
                    {
                        imageInfo = new PhotoInfoX3fV3Color(imageFileInfo.x3fDataList[orgDataList],PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                }
                if (imageInfo != null)
                {
                    // Both parts stay null unless imgInfo was built in the BRIREREL branch above.
                    PhotoInfoData rowDataWb = null;
                    PhotoInfoData rowDataCm = null;
                    if (imgInfo != null)
                    {
                        // Fills the two rows by reference; createListData_PhotoInfoX3I then merges
                        // them into the photo list.
                        imgInfo.createListData_PhotoInfoX3IWBCM(ref rowDataWb, ref rowDataCm);
                    }

                    // The photo grid is rebuilt only when a different file is shown.
                    if (cngFlg == true)
                    {
                        imageInfo.createListData_PhotoInfoX3I(imageFileInfo,rowDataWb, rowDataCm);
                        setGridData(this.InfoGrid.gridFotoInfo.Grid, imageInfo.PhotoInfoList);
                    }
                    // Disposed once the grid holds its own rendered bitmaps and copied strings.
                    imageInfo.Dispose();
                }

                //////////////////////////
                /// 表示情報の取得元ファイル情報表示部
                if (version >= 0x40000u)
                {
                    // Second pass: a new builder made from the whole file info feeds the settings
                    // grid. Below 0x40000 this pass uses the V4 classes, unlike the first pass.
                    if (mainProcess.checkSppaSection(imageFileInfo) == EmReturn.OK)
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);

                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }

                    }
                    else
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                    }

                }
                else
                {
                    if (item.Mono)
                    {
                        imageInfo = new PhotoInfoX3fV4Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                    else
                    {
                        imageInfo = new PhotoInfoX3fV4Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                }
                // The setting list is always built, but it is written to the grid only when the
                // file changed.
                imageInfo.createListData_X3iInfo();
                if (cngFlg == true)
                {
                    // The settings grid is cleared before refilling, so rows past the new list do
                    // not keep values from the previous file.
                    this.InfoGrid.gridSettingInfo.clearGridTable();
                    setGridData(this.InfoGrid.gridSettingInfo.Grid,imageInfo.SettingInfoList);
                }
                
                imageInfo.Dispose();

            }


            // This path always shows the INFO_D28 text as the settings heading, with no date-time
            // alternative.
            this.InfoGrid.gridSettingInfo.lblTitle.Text = StringTextEnums.INFO_D28.ToString();
            setValue(imageFileInfo, item.Mono);
            ctmCmnButtonClip.Enabled = true;
            if (cngFlg == true)
            {
                // Forces a repaint only when the file changed, matching the grid rebuilds.
                this.Refresh();
            }

            // Records the shown file so the next call's cngFlg compares against its FileName.
            CurImageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            CurImageFileInfo.copyFileInfo(imageFileInfo);

        }

        /// <summary>
        /// Photo Info情報を取得しControlに設定する
        /// </summary>
        /// <param name="items">選択画像を持つブラウザのCtmListView</param>
        public void setPhotoInfoFIle(CtmListView items)
        {
            // Layout is suspended here, and each of the three exits below calls ResumeLayout
            // before it returns.
            this.SuspendLayout();

            // The placeholder is shown when the list is null, nothing is selected, or the single
            // selection's file no longer exists on disk.
            if (items == null || items.SelectedItems.Count == 0 || (items.SelectedItems.Count == 1 && !File.Exists(items.SelectedItems[0].FileName)))
            {
                // Full clear: the title falls back to the bare prefix.
                clearVal(true);
                this.picImage.Image = null;
                this.lblImageNotSelect.Text = StringTextEnums.COMMON_MSG_N.ToString();
                this.panelImageNoSelect.Visible = true;

                /// Photo Infoに表示する情報を格納
                PhotoInfoNoSupport photoInfoNoSp = new PhotoInfoNoSupport(null,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                photoInfoNoSp.createListData_PhotoInfo();

                setGridData(this.InfoGrid.gridFotoInfo.Grid, photoInfoNoSp.PhotoInfoList);

                photoInfoNoSp.Dispose();
                this.InfoGrid.gridSettingInfo.clearGridTable();
                this.InfoGrid.gridSettingInfo.lblTitle.Refresh();
                // Resetting to null makes the next real item count as a change, so its grids are
                // always filled.
                CurImageFileInfo = null;
                // Copying is disabled while no single image is shown and re-enabled by the entry
                // points.
                ctmCmnButtonClip.Enabled = false;

                this.ResumeLayout();

                return;
            }
            else if (items.SelectedItems.Count > 1)
            {
                // Multi-selection gets the same placeholder as the empty case, with a different
                // message.
                clearVal(true);
                this.picImage.Image = null;
                this.lblImageNotSelect.Text = StringTextEnums.CAP_MSG_MANY_IMAGE_SELECT.ToString();
                this.panelImageNoSelect.Visible = true;

                /// Photo Infoに表示する情報を格納
                PhotoInfoNoSupport photoInfoNoSp = new PhotoInfoNoSupport(null,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                photoInfoNoSp.createListData_PhotoInfo();

                setGridData(this.InfoGrid.gridFotoInfo.Grid, photoInfoNoSp.PhotoInfoList);

                photoInfoNoSp.Dispose();
                this.InfoGrid.gridSettingInfo.clearGridTable();
                this.InfoGrid.gridSettingInfo.lblTitle.Refresh();
                CurImageFileInfo = null;
                ctmCmnButtonClip.Enabled = false;

                this.ResumeLayout();

                return;
            }
            ctmCmnButtonClip.Enabled = true;
            // Exactly one existing file is selected at this point, so its item is shown through
            // the general path.
            setPhotoInfoFIle(items.SelectedItems[0]);

            this.ResumeLayout();
        }

        /// <summary>
        /// Photo Info情報を取得しControlに設定する
        /// </summary>
        /// <param name="item">画像のCtmListViewItem</param>
        public void setPhotoInfoFIle(CtmListViewItem item)
        {
            // General entry point used for X3F, JPEG, TIFF and DNG items, and for all other types
            // as placeholders.
            mainProcess = Main.MainProcess.MainProcess.getInstance();

            // As in the X3I path, the not-selected label is hidden after the clear because
            // setShadowLabel makes it visible.
            this.clearVal(false);
            Text = m_strWindowTitleBase + " - " + Path.GetFileName(item.imageFileInfoItem.imageFileInfo.FileName);
            lblImageNotSelect.Visible = false;

            m_item = item;
            ImageFileInfo reread = null;
            // A re-read copy, when returned, replaces the item's file info before anything is read
            // from it.
            mainProcess.reReadFileInfoIfSkip(m_item.imageFileInfoItem.imageFileInfo, ref reread);
            if (reread != null)
            {
                m_item.imageFileInfoItem.imageFileInfo = reread;
            }
            imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            // True when nothing was shown or the file name differs from the last one shown; it
            // gates grid rebuilds and the repaint.
            bool cngFlg = (CurImageFileInfo == null) || ((CurImageFileInfo != null) && (CurImageFileInfo.FileName != imageFileInfo.FileName));

            // Same thumbnail fallback as the X3I path: up to three fetches, with rotation on the
            // first success.
            Image img = item.imageFileInfoItem.imageThumb;

            if (img == null)
            {
                for (int i = 0; i < 3; i++)
                {
                    mainProcess.getThumbnailImage(item.imageFileInfoItem.imageFileInfo.FileName, ref img, item.imageFileInfoItem.imageFileInfo);
                    if (img != null)
                    {
                        BusinessLogic.ImageRotate(img, item.imageFileInfoItem.imageFileInfo);
                        break;
                    }
                }
            }

            picImage.Image = img;


            //縦横比を求めて、表示範囲を設定
            DrawingThumbnailFramePhotoInfoDialog();

            this.panelImageNoSelect.Visible = false;

            /// Photo Infoに表示する情報を格納
            PhotoInfoImageBase imageInfo = null;

            int iXAxisDPIMode = 0;
            // The value read here decides whether JPEG, TIFF and NON types get the JpegTiff
            // builders or fall through to the later branches.
            imageFileInfo.getTagValue(EmTagID.NON, ref iXAxisDPIMode);
            // Dispatch on file type. X3F is split by version and BRIREREL section. JPEG, TIFF and
            // integrated viewer files are handled only when the XAxisDPIMode tag is 0. The three
            // DNG kinds have their own classes, and every other type gets the NoSupport
            // placeholder.
            if (imageFileInfo.FileType == EmFileType.FOVb)
            {
                uint version = (uint)0;
                // The version is read from the file info itself here, not from an x3fDataList
                // entry as in the X3I path.
                version = imageFileInfo.version;
                if (version >= 0x40000u)
                {
                    if (mainProcess.checkSppaSection(imageFileInfo) == EmReturn.OK)
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);

                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }

                    }
                    else
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                    }

                }
                else
                {
                    if (item.Mono)
                    {
                        imageInfo = new PhotoInfoX3fV3Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                    else
                    {
                        imageInfo = new PhotoInfoX3fV3Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                }
            }
            else if ((iXAxisDPIMode == 0) && ((imageFileInfo.FileType == EmFileType.JPEG) ||
                (imageFileInfo.FileType == EmFileType.TIFF) || (imageFileInfo.FileType == EmFileType.NON)))
            {
                if (item.Mono)
                {
                    imageInfo = new PhotoInfoJpegTiffBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
                else
                {
                    imageInfo = new PhotoInfoJpegTiffColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
            }
            else if ((imageFileInfo.FileType == EmFileType.DNG) ||
                (imageFileInfo.FileType == EmFileType.DNG) ||
                (imageFileInfo.FileType == EmFileType.DNG))
            {
                if (item.Mono)
                {
                    imageInfo = new PhotoInfoStillDngBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
                else
                {
                    imageInfo = new PhotoInfoStillDngColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
            }
            else
            {

                // Unsupported types get placeholder rows; the builder is given null rather than
                // the real file info.
                imageInfo = new PhotoInfoNoSupport(null,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
            }

            if (imageInfo != null)
            {
                // Both grids are filled only when the file changed; the builder is still disposed
                // either way.
                if (cngFlg == true)
                {
                    // Four ushorts are reserved for the makernote tag, and only the first one is
                    // tested.
                    ushort[] makernote = new ushort[4];
                    imageFileInfo.getTagValue(EmTagID.TAG_MAKERNOTE, ref makernote);
                    //dp1Sの時は再度生成
                    if (makernote[0] == 7 || 1024 < imageFileInfo.usMakerNoteVer)
                    {
                        InfoGrid.gridFotoInfo.Grid.Columns.Clear();
                        InfoGrid.gridFotoInfo.Grid.Rows.Clear();
                        gridInit(InfoGrid.gridFotoInfo.Grid, 4, 23);
                    }
                    imageInfo.createListData_PhotoInfo();
                    setGridData(this.InfoGrid.gridFotoInfo.Grid, imageInfo.PhotoInfoList);
                    // The settings grid is replaced only when the setting list builds with
                    // E_RTS_NORMAL; on any other status it keeps the previous file's rows.
                    EReturnStatus ret = imageInfo.createListData_X3fInfo();
                    if (ret == EReturnStatus.E_RTS_NORMAL)
                    {
                        this.InfoGrid.gridSettingInfo.clearGridTable();
                        setGridData(this.InfoGrid.gridSettingInfo.Grid, imageInfo.SettingInfoList);
                    }
                }

                imageInfo.Dispose();
            }

            // The settings heading is the INFO_D28 text for X3F, X3F-in-X3I and items accepted by
            // isDNGProcess6(item, true); for all others it is the image's date-time string.
            if (LanveNor.Ui.Common.BusinessLogic.isX3F(item) || LanveNor.Ui.Common.BusinessLogic.isX3FInX3I(item) || LanveNor.Ui.Common.BusinessLogic.isDNGProcess6(item, true))
            {
                this.InfoGrid.gridSettingInfo.lblTitle.Text = StringTextEnums.INFO_D28.ToString();
            }
            else
            {
                String strDateTime = FuncPhotoInfo.getDateTime(imageFileInfo);
                this.InfoGrid.gridSettingInfo.lblTitle.Text = strDateTime;
            }
            // The file-level labels are filled on every call, whether or not the file changed.
            setValue(imageFileInfo, item.Mono);
            ctmCmnButtonClip.Enabled = true;
            if (cngFlg == true)
            {
                this.Refresh();
            }

            // Records the shown file for the next cngFlg comparison.
            CurImageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            CurImageFileInfo.copyFileInfo(imageFileInfo);
        }

        /// <summary>
        /// Photo Info情報を取得しControlに設定する
        /// </summary>
        /// <param name="item">画像のCtmListViewItem</param>
        public void setPhotoInfoFIleX3fInX3i(CtmListViewItem item)
        {

            // Entry point for images made from an X3F inside an X3I. It skips the re-read step,
            // and it refills both grids on every call.
            this.clearVal(false);
            // X3F-In-X3Iから生成した Jpeg1/Tiff1 の表記を特別に表示
            Text = m_strWindowTitleBase + " - " + Path.GetFileNameWithoutExtension(Path.GetFileName(item.imageFileInfoItem.imageFileInfo.FileName)) + "_" + (item.Index+1).ToString();
            // Hidden after clearVal because setShadowLabel turns the label visible.
            lblImageNotSelect.Visible = false;

            m_item = item;
            // The item's file info is used as is, with no reReadFileInfoIfSkip call.
            imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            // Here cngFlg only gates the repaint; both grids are refilled regardless.
            bool cngFlg = (CurImageFileInfo == null) || ((CurImageFileInfo != null) && (CurImageFileInfo.FileName != imageFileInfo.FileName));

            mainProcess = Main.MainProcess.MainProcess.getInstance();
            // Same thumbnail fallback as the other entry points.
            Image img = item.imageFileInfoItem.imageThumb;

            if (img == null)
            {
                for (int i = 0; i < 3; i++)
                {
                    mainProcess.getThumbnailImage(item.imageFileInfoItem.imageFileInfo.FileName, ref img, item.imageFileInfoItem.imageFileInfo);
                    if (img != null)
                    {
                        BusinessLogic.ImageRotate(img, item.imageFileInfoItem.imageFileInfo);
                        break;
                    }
                }
            }

            picImage.Image = img;


            //縦横比を求めて、表示範囲を設定
            DrawingThumbnailFramePhotoInfoDialog();

            this.panelImageNoSelect.Visible = false;

            /// Photo Infoに表示する情報を格納
            PhotoInfoImageBase imageInfo = null;

            int iXAxisDPIMode = 0;
            imageFileInfo.getTagValue(EmTagID.NON, ref iXAxisDPIMode);
            // This dispatch has no DNG branch, so DNG and other types get the NoSupport
            // placeholder.
            if (imageFileInfo.FileType == EmFileType.FOVb)
            {
                uint version = (uint)0;
                version = imageFileInfo.version;
                if (version >= 0x40000u)
                {
                    if (mainProcess.checkSppaSection(imageFileInfo) == EmReturn.OK)
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);

                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4BRIRERELColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }

                    }
                    else
                    {
                        if (item.Mono)
                        {
                            imageInfo = new PhotoInfoX3fV4Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                        else
                        {
                            imageInfo = new PhotoInfoX3fV4Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                        }
                    }

                }
                else
                {
                    if (item.Mono)
                    {
                        imageInfo = new PhotoInfoX3fV3Bw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                    else
                    {
                        imageInfo = new PhotoInfoX3fV3Color(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                    }
                }
            }
            else if ((iXAxisDPIMode == 0) && ((imageFileInfo.FileType == EmFileType.JPEG) ||
                (imageFileInfo.FileType == EmFileType.TIFF) || (imageFileInfo.FileType == EmFileType.NON)))
            {
                if (item.Mono)
                {
                    imageInfo = new PhotoInfoJpegTiffBw(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
                else
                {
                    imageInfo = new PhotoInfoJpegTiffColor(imageFileInfo,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
                }
            }
            else
            {
                imageInfo = new PhotoInfoNoSupport(null,PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog);
            }

            if (imageInfo != null)
            {
                // One builder call fills both the photo list and the setting list, and both grids
                // are rewritten unconditionally.
                imageInfo.createListData_PhotoInfoX3iInX3f();
                setGridData(this.InfoGrid.gridFotoInfo.Grid, imageInfo.PhotoInfoList);

                this.InfoGrid.gridSettingInfo.clearGridTable();
                setGridData(this.InfoGrid.gridSettingInfo.Grid, imageInfo.SettingInfoList);
                imageInfo.Dispose();
            }

            // The settings heading uses the same rule as the general path but without the DNG
            // check.
            if (LanveNor.Ui.Common.BusinessLogic.isX3F(item) || LanveNor.Ui.Common.BusinessLogic.isX3FInX3I(item))
            {
                this.InfoGrid.gridSettingInfo.lblTitle.Text = StringTextEnums.INFO_D28.ToString();
            }
            else
            {
                String strDateTime = FuncPhotoInfo.getDateTime(imageFileInfo);
                this.InfoGrid.gridSettingInfo.lblTitle.Text = strDateTime;
            }

            // Jpegのため以下非表示
            this.lblFileFormVal.Text = "-";
            // setValue is not called in this path, so these dashes remain until another entry
            // point fills the labels.
            this.lblImageSizeVal.Text = "-";
            this.lblFileSizeVal.Text = "-";
            this.lblLocVal.Text = "-";
            ctmCmnButtonClip.Enabled = true;

            if (cngFlg == true)
            {
                this.Refresh();
            }

            // Records the shown file for the next cngFlg comparison.
            CurImageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            CurImageFileInfo.copyFileInfo(imageFileInfo);
        }

        /// <summary>
        /// データグリッドにデータを設定する
        /// </summary>
        /// <param name="dataGrid">データグリッド</param>
        /// <param name="data">photo情報</param>
        private void setGridData(DataGridView dataGrid, List<PhotoInfoData> data)
        {
            // Text origin inside each rendered cell bitmap: 3 px from the left and 4 px from the
            // top.
            Point pTxt = new Point(3,4);

            // Writes only data.Count rows. Grid rows past that keep their earlier contents, and
            // each listed row needs a matching grid row with at least 4 cells.
            for (int row = 0; row < data.Count; row++)
            {
                // The grid cells own the bitmaps made on earlier calls, so those bitmaps are
                // disposed before new ones replace them.
                if (dataGrid.Rows[row].Cells[0].Value != null)
                {
                    ((Image)dataGrid.Rows[row].Cells[0].Value).Dispose();
                    dataGrid.Rows[row].Cells[0].Value = null;
                }
                if (dataGrid.Rows[row].Cells[1].Value != null)
                {
                    ((Image)dataGrid.Rows[row].Cells[1].Value).Dispose();
                    dataGrid.Rows[row].Cells[1].Value = null;
                }

                // Column 0 label: the bitmap is 1 px smaller than the cell each way (221 × 18 for
                // the 222 px column and 19 px rows), filled with the cell's style back color, and
                // then the text is drawn in its own color and font.
                if (data[row].RowItems[0].sData != null)
                {
                    Bitmap bmpD = new Bitmap(dataGrid.Columns[0].Width-1, dataGrid.Rows[row].Height-1);
                    Graphics g = Graphics.FromImage(bmpD);
                    SolidBrush brs = new SolidBrush(dataGrid[0, row].Style.BackColor);
                    g.FillRectangle(brs,0, 0, bmpD.Width, bmpD.Height);
                    brs = new SolidBrush(data[row].RowItems[0].sData.StringColor);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    g.DrawString(data[row].RowItems[0].sData.Text, data[row].RowItems[0].sData.StringFont, brs, pTxt);
                    dataGrid.Rows[row].Cells[0].Value = bmpD;
                    dataGrid.Rows[row].Cells[0].Selected = false;
                    // The same text, color and font are stored in text column 2, which the
                    // clipboard copy reads instead of the bitmap.
                    dataGrid.Rows[row].Cells[2].Value = data[row].RowItems[0].sData.Text;
                    dataGrid.Rows[row].Cells[2].Style.ForeColor = data[row].RowItems[0].sData.StringColor;
                    dataGrid.Rows[row].Cells[2].Style.Font = data[row].RowItems[0].sData.StringFont;
                    dataGrid.Rows[row].Cells[2].Selected = false;

                    brs.Dispose();
                    g.Dispose();
                }
                else
                {
                    // An item with no label data leaves the image cell empty.
                    dataGrid.Rows[row].Cells[0].Value = null;
                }

                // Column 1 value, rendered the same way into a bitmap 1 px smaller than the 500 px
                // column.
                if (data[row].DisplayItem.sData.Text != null)
                {
                    Bitmap bmpD = new Bitmap(dataGrid.Columns[1].Width-1, dataGrid.Rows[row].Height-1);
                    Graphics g = Graphics.FromImage(bmpD);
                    SolidBrush brs = new SolidBrush(dataGrid[1, row].Style.BackColor);
                    g.FillRectangle(brs, 0,0, bmpD.Width, bmpD.Height);
                    brs = new SolidBrush(data[row].DisplayItem.sData.StringColor);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    g.DrawString(data[row].DisplayItem.sData.Text, data[row].DisplayItem.sData.StringFont, brs, pTxt);
                    // When the row has a third item holding a Bitmap, the icon is drawn at native
                    // size just right of the measured text. For a text 80 px wide it lands at x =
                    // 3 + 80 + 6 = 89, y = 4. Nearest-neighbor interpolation and half pixel offset
                    // keep small icons crisp.
                    if ((data[row].RowItems.Count >= 3) && (data[row].RowItems[2].oData != null) && (data[row].RowItems[2].oData.GetType() == typeof(Bitmap)))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                        SizeF size = g.MeasureString(data[row].DisplayItem.sData.Text, data[row].DisplayItem.sData.StringFont);
                        g.DrawImage((Image)data[row].RowItems[2].oData, pTxt.X + size.Width + 6, pTxt.Y, ((Image)data[row].RowItems[2].oData).Width, ((Image)data[row].RowItems[2].oData).Height);
                    }
                    dataGrid.Rows[row].Cells[1].Value = bmpD;
                    dataGrid.Rows[row].Cells[1].Selected = false;
                    brs.Dispose();
                    g.Dispose();
                    // The plain value goes to text column 3 for the clipboard copy.
                    dataGrid.Rows[row].Cells[3].Value = data[row].DisplayItem.sData.Text;
                    dataGrid.Rows[row].Cells[3].Style.ForeColor = data[row].DisplayItem.sData.StringColor;
                    dataGrid.Rows[row].Cells[3].Style.Font = data[row].DisplayItem.sData.StringFont;
                    dataGrid.Rows[row].Cells[3].Selected = false;
                }
                else
                {
                    dataGrid.Rows[row].Cells[1].Value = null;

                }
            }
            // Clears the current cell and any selection so the refreshed grid shows no highlight.
            dataGrid.CurrentCell = null;
            if (dataGrid.SelectedCells.Count > 0)
            {
                dataGrid.SelectedCells[0].Selected = false;
            }
        }

        /// <summary>
        /// Photo Infoの静的タイトルの文言をShadowLabelに設定する
        /// </summary>
        private void setTitle()
        {
            /////////// Text設定（初期化時、言語切替時）
            setShadowLabel(lblFileForm, "E_STR_INFO_FORMAT");
            // The four static labels get localized text, color and font; this runs at
            // construction.
            setShadowLabel(lblImageSize, "E_STR_INFO_PICT_SIZE");
            setShadowLabel(lblFileSize, "E_STR_INFO_FILE_SIZE");
            setShadowLabel(lblLoc, "E_STR_INFO_FILE_LOC");
            InfoGrid.gridFotoInfo.lblTitle.Text = StringTextEnums.INFO_TITLE_NAME_S.ToString();
            // The settings heading stays blank until an entry point sets it.
            InfoGrid.gridSettingInfo.lblTitle.Text = "";

        }

        /// <summary>
        /// Shadow付きのCommonLabelの文言を取得して
        /// CommonLabelに設定する
        /// </summary>
        /// <param name="con">CommonLabel</param>
        /// <param name="stringText">PreferenceManagerの文言ID</param>
        private void setShadowLabel(Ui.Control.CtmShadowLabel con, String stringText)
        {
            // The id is first mapped by StringTextUtility, then looked up. On a null lookup the
            // label keeps its designer text, but shadow is still turned off and the label is made
            // visible.
            String strStringId = StringTextUtility.GetStringText(stringText);
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                con.Text = data.Text;
                con.TextColor = data.StringColor;
                con.TextFont = data.StringFont;
            }
            con.Shadow = false;
            con.Visible = true;
        }

        /// <summary>
        /// Shadow付きのCommonLabelの色とフォント設定をする
        /// </summary>
        /// <param name="con">CommonLabel</param>
        /// <param name="stringText">PreferenceManagerの文言ID</param>
        private void setShadowFontColor(Ui.Control.CtmShadowLabel con, String stringText)
        {
            // Like setShadowLabel but leaves the text and visibility alone; only color and font
            // change when the lookup succeeds.
            String strStringId = StringTextUtility.GetStringText(stringText);
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                con.TextColor = data.StringColor;
                con.TextFont = data.StringFont;
            }
            con.Shadow = false;
        }

        /// <summary>
        /// Photo Infoの静的項目のタイトルの文言を取得して
        /// DataGridViewに設定する
        /// </summary>
        /// <param name="grid">DataGridView</param>
        /// <param name="colum">カラム</param>
        /// <param name="row">列</param>
        /// <param name="stringId">PreferenceManagerの文言ID</param>
        private void setGridTitle(DataGridView grid, int colum, int row, String stringId)
        {
            // On a null lookup the cell keeps whatever value it had.
            String strStringId = StringTextUtility.GetStringText(stringId);
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                grid[colum, row].Value = data.Text;
            }
        }

        /// <summary>
        /// Photo Infoの静的項目のタイトルの色とフォントを設定する
        /// </summary>
        /// <param name="grid">DataGridView</param>
        /// <param name="colum">カラム</param>
        /// <param name="row">行</param>
        /// <param name="stringId">PreferenceManagerの文言ID</param>
        private void setGridFontColor(DataGridView grid, int colum, int row, String stringId)
        {
            // Applies only color and font to the cell, leaving its value alone; nothing changes
            // when the lookup fails.
            String strStringId = StringTextUtility.GetStringText(stringId);
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                grid[colum, row].Style.ForeColor = data.StringColor;
                grid[colum, row].Style.Font = data.StringFont;
            }
        }

        /// <summary>
        /// CommonLabelの文言を設定した物を取得して返す
        /// </summary>
        /// <param name="stringId">CommonLabel</param>
        /// <returns>CommonLabelの文言</returns>
        private String getStringText(String stringId)
        {
            // Returns null when the id has no string data, so callers must handle null.
            String strStringId = StringTextUtility.GetStringText(stringId);
            StringTxtData data = Manager.PreferenceManager.PreferenceManager.getStringTxtData(strStringId);
            if (data != null)
            {
                return data.Text;
            }
            return null;
        }

        /// <summary>
        /// Photo Infoの値をクリアする
        /// </summary>
        private void clearVal(bool bAllClear = true)
        {
            // A full clear resets the title to the bare prefix. A partial clear leaves it for the
            // caller to overwrite with a file name.
            if (bAllClear == true)
            {
                // "Photo Info"
                Text = m_strWindowTitleBase;
            }
            // Re-localizes the not-selected label on every clear; setShadowLabel also makes it
            // visible.
            setShadowLabel(lblImageNotSelect, "E_STR_INFO_IMAGE_NOT_SELECT");
            lblFileFormVal.Text = "";
            lblImageSizeVal.Text = "";
            lblFileSizeVal.Text = "";
            lblLocVal.Text = "";
            // Blanks the settings heading; each entry point sets it again afterward.
            InfoGrid.gridSettingInfo.lblTitle.Text = "";  
        }

        /// <summary>
        /// Photo Infoの値をShadowLabelにファイル情報を設定する
        /// </summary>
        /// <param name="item">ファイル情報</param>
        private void setValue(ImageFileInfo imageFileInfo, bool mono)
        {
            // Each label is formatted by FuncPhotoInfo from the file info; the mono argument is
            // not read.
            lblFileFormVal.Text = FuncPhotoInfo.getFileType(imageFileInfo);
            lblImageSizeVal.Text = FuncPhotoInfo.getImageSize(imageFileInfo);
            lblFileSizeVal.Text = FuncPhotoInfo.getFileSize(imageFileInfo);
            lblLocVal.Text = FuncPhotoInfo.getLoc(imageFileInfo);
        }

        /// <summary>
        /// 列から行の変更
        /// </summary>
        /// <param name="colum">列</param>
        /// <param name="row">行</param>
        private void nextColumRow(ref int colum, ref int row)
        {
            // Steps through a two-pair layout: column 0 moves to column 2 on the same row, and any
            // other column goes back to 0 on the next row. For example (0,5) → (2,5) → (0,6).
            switch (colum)
            {
                case 0:
                    colum = 2;
                    break;
                default:
                    colum = 0;
                    row++;
                    break;
            }
        }


        /// <summary>
        /// Windowサイズを再設定
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLoad(EventArgs e)
        {
            // The saved bounds are restored when Utility.ContainsScreen accepts the saved position
            // with the minimum width less 12. Otherwise the window goes to the top-left of the
            // current working area with the saved size.
            if (Utilities.Utility.ContainsScreen(PhotoInfoPreference.iWindowX, PhotoInfoPreference.iWindowY, this.MinimumSize.Width - 12, 12, 12, 12))
            {
                this.Bounds = new Rectangle(PhotoInfoPreference.iWindowX, PhotoInfoPreference.iWindowY, PhotoInfoPreference.iWindowWidth, PhotoInfoPreference.iWindowHeight);
            }
            else
            {
                this.Bounds = new Rectangle(Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top, PhotoInfoPreference.iWindowWidth, PhotoInfoPreference.iWindowHeight);
            }
            // The grids are undocked so they can be stacked by hand. Each grid is as tall as its
            // rows, so the outer scroll control does the scrolling instead of the grids.
            InfoGrid.gridFotoInfo.Dock = DockStyle.None;
            InfoGrid.gridSettingInfo.Dock =DockStyle.None;

            // The container height is the grid's top offset plus rows × 19 plus 2. For 23 rows the
            // grid is 437 px; for the 47-row settings grid it is 893 px.
            InfoGrid.gridFotoInfo.Height = InfoGrid.gridFotoInfo.Grid.Top + InfoGrid.gridFotoInfo.Grid.RowCount * 19+2;
            InfoGrid.gridFotoInfo.Grid.Height = InfoGrid.gridFotoInfo.Grid.RowCount * 19;
            // The settings grid sits directly under the photo grid, and panel1 is sized to end at
            // the settings grid's bottom.
            InfoGrid.gridSettingInfo.Location = new Point(InfoGrid.gridFotoInfo.Left, InfoGrid.gridFotoInfo.Bottom);
            InfoGrid.gridSettingInfo.Height = InfoGrid.gridSettingInfo.Grid.Top + InfoGrid.gridSettingInfo.Grid.RowCount * 19+2;
            InfoGrid.gridSettingInfo.Grid.Height = InfoGrid.gridSettingInfo.Grid.RowCount * 19;
            InfoGrid.panel1.Height = InfoGrid.gridSettingInfo.Bottom;
            // The scroll control then scrolls panel1, which the mouse wheel handler drives.
            InfoGrid.ctmPaletteBaseScroll1.InnerControls = InfoGrid.panel1;

            // Called after the layout is set, so Load handlers see the final bounds and grid
            // sizes.
            base.OnLoad(e);

        }

        private void PhotoInfoDialog_Disposed(object sender, EventArgs e)
        {
            // Saves the window position and size for the next OnLoad to restore.
            PhotoInfoPreference.iWindowX = this.Location.X;
            PhotoInfoPreference.iWindowY = this.Location.Y;
            PhotoInfoPreference.iWindowWidth = this.Size.Width;
            PhotoInfoPreference.iWindowHeight = this.Size.Height;
        }

        /// <summary>
        /// photoInfoの黒枠を描く
        /// </summary>
        private void DrawingThumbnailFramePhotoInfoDialog()
        {
            // A temporary CtmListView is created only to read its Colors, and it is disposed once
            // the frame is drawn.
            CtmListView ctmListView = new CtmListView();
             Bitmap image = new Bitmap(picImageFrame.Width, picImageFrame.Height);
             Graphics g = Graphics.FromImage(image);

            SolidBrush brs = new SolidBrush(ctmListView.Colors.BackColor);

            int sizeW = picImageFrame.Width;
            int sizeH = picImageFrame.Height;

            Pen pen;
            Rectangle r;

            // The first outline at (1,1) sized W × H reaches past the bitmap's right and bottom
            // edges, so only its top and left lines show. It sits just inside the second outline.
            pen = new Pen(ctmListView.Colors.UnFocusedColor2);
            r = new Rectangle(1, 1, sizeW, sizeH);
            g.DrawRectangle(pen, r);
            pen.Dispose();

            // The second outline covers the full bitmap edge; for the 93 × 93 frame it runs from 0
            // to 92 on each axis.
            pen = new Pen(ctmListView.Colors.UnFocusedColor1);
            r = new Rectangle(0, 0, sizeW - 1, sizeH - 1);
            g.DrawRectangle(pen, r);
            pen.Dispose();
            brs.Dispose();

            ctmListView.Dispose();
            g.Dispose();

            // The finished frame bitmap is handed to the frame picture box.
            picImageFrame.Image = image;
        }

        /// <summary>
        /// クリップボードにコピーボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmCmnButtonClip_Click(object sender, EventArgs e)
        {
            // Builds tab-separated text: a file-name line, four label/value lines, each photo grid
            // row's text columns, the INFO_D28 heading, then each settings row.
            String strClipText = null;

            StringTxtData strColumn1 = null;
            strColumn1 = Utilities.Utility.GetStringTxt4Control(StringTextEnums.CAP_CMN_FILE.ToString());
            // The file name comes from the location label. In the X3F-in-X3I path that label is
            // "-", so the line ends with "-".
            strClipText = strClipText + strColumn1.Text + "\t" + Path.GetFileName(lblLocVal.Text) + Environment.NewLine;
           
            strClipText = strClipText + lblFileForm.Text + "\t" + lblFileFormVal.Text + Environment.NewLine;
            // Line breaks inside the image-size value are removed so it stays on one clipboard
            // line.
            strClipText = strClipText + lblImageSize.Text + "\t" + lblImageSizeVal.Text.Replace("\r", "").Replace("\n", "") + Environment.NewLine;
            strClipText = strClipText + lblFileSize.Text + "\t" + lblFileSizeVal.Text + Environment.NewLine;
            strClipText = strClipText + lblLoc.Text + "\t" + lblLocVal.Text + Environment.NewLine;

            String strColumn3 = "\t";
            String strColumn4 = "\t";

            // Reads columns 2 and 3 of every grid row, including unused ones; a null cell joins as
            // empty, so an empty row becomes a lone tab.
            for (int row = 0; row < this.InfoGrid.gridFotoInfo.Grid.Rows.Count; row++)
            {
                    strColumn3 = (String)this.InfoGrid.gridFotoInfo.Grid[2, row].Value;
                    strColumn4 = (String)this.InfoGrid.gridFotoInfo.Grid[3, row].Value;

                    strClipText = strClipText + strColumn3 + "\t" + strColumn4 + Environment.NewLine;
                    strColumn3 = "\t";
                    strColumn4 = "\t";
            }

            StringTxtData txtData = null;
            txtData = Utilities.Utility.GetStringTxt4Control(StringTextEnums.INFO_D28.ToString());
            strClipText = strClipText + txtData.Text + Environment.NewLine;

            for (int row = 0; row < this.InfoGrid.gridSettingInfo.Grid.Rows.Count; row++)
            {
                    strColumn3 = (String)this.InfoGrid.gridSettingInfo.Grid[2, row].Value;
                    strColumn4 = (String)this.InfoGrid.gridSettingInfo.Grid[3, row].Value;

                    strClipText = strClipText + strColumn3 + "\t" + strColumn4 + Environment.NewLine;
                    strColumn3 = "\t";
                    strColumn4 = "\t";
            }
            
            // The clipboard is cleared before the text is set; the text always has at least the
            // header lines.
            Clipboard.Clear();
            Clipboard.SetText(strClipText);
        }

        /// <summary>
        /// 終了ボタンがクリックされた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctmCmnButtonExit_Click(object sender, EventArgs e)
        {
            // Closing the window ends with the Disposed handler saving the window bounds when the
            // form is disposed.
            Close();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, and the base call then disposes
            // the form and its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and the check in Dispose skips
        /// it.
        /// </summary>
        private IContainer components = null;
        private Panel panelImage;
        private Ui.Control.CtmShadowLabel lblImageSize;
        private Ui.Control.CtmShadowLabel lblFileForm;
        private PictureBox picImage;
        private Ui.Control.CtmShadowLabel lblFileSize;
        private Ui.Control.CtmShadowLabel lblLoc;
        private Ui.Control.CtmShadowLabel lblFileSizeVal;
        private Ui.Control.CtmShadowLabel lblImageSizeVal;
        private Ui.Control.CtmShadowLabel lblFileFormVal;
        private Ui.Control.CtmShadowLabel lblLocVal;
        private Panel panelImageNoSelect;
        private Ui.Control.CtmShadowLabel lblImageNotSelect;
        private Ui.Control.CtmCmnButton ctmCmnButtonClip;
        private Ui.Control.CtmCmnButton ctmCmnButtonExit;
        private PictureBox picImageFrame;
        /// <summary>
        /// Holds both grids, their titles, panel1 and the scroll control that OnLoad lays out.
        /// </summary>
        private Ui.UiParts.PhotoInfoDataGrid InfoGrid;

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PhotoInfoDialog));
            this.panelImage = new Panel();
            this.panelImageNoSelect = new Panel();
            this.lblImageNotSelect = new Ui.Control.CtmShadowLabel();
            this.picImage = new PictureBox();
            this.lblLocVal = new Ui.Control.CtmShadowLabel();
            this.lblFileSizeVal = new Ui.Control.CtmShadowLabel();
            this.lblImageSizeVal = new Ui.Control.CtmShadowLabel();
            this.lblFileFormVal = new Ui.Control.CtmShadowLabel();
            this.lblLoc = new Ui.Control.CtmShadowLabel();
            this.lblFileSize = new Ui.Control.CtmShadowLabel();
            this.lblImageSize = new Ui.Control.CtmShadowLabel();
            this.lblFileForm = new Ui.Control.CtmShadowLabel();
            this.picImageFrame = new PictureBox();
            this.ctmCmnButtonClip = new Ui.Control.CtmCmnButton();
            this.ctmCmnButtonExit = new Ui.Control.CtmCmnButton();
            this.InfoGrid = new Ui.UiParts.PhotoInfoDataGrid();
            this.panelImage.SuspendLayout();
            this.panelImageNoSelect.SuspendLayout();
            ((ISupportInitialize)(this.picImage)).BeginInit();
            ((ISupportInitialize)(this.picImageFrame)).BeginInit();
            this.SuspendLayout();
            // 
            // panelImage
            // 
            this.panelImage.Controls.Add(this.panelImageNoSelect);
            this.panelImage.Controls.Add(this.picImage);
            this.panelImage.Controls.Add(this.lblLocVal);
            this.panelImage.Controls.Add(this.lblFileSizeVal);
            this.panelImage.Controls.Add(this.lblImageSizeVal);
            this.panelImage.Controls.Add(this.lblFileFormVal);
            this.panelImage.Controls.Add(this.lblLoc);
            this.panelImage.Controls.Add(this.lblFileSize);
            this.panelImage.Controls.Add(this.lblImageSize);
            this.panelImage.Controls.Add(this.lblFileForm);
            this.panelImage.Controls.Add(this.picImageFrame);
            this.panelImage.Dock = DockStyle.Top;
            this.panelImage.Location = new Point(0, 0);
            this.panelImage.Name = "panelImage";
            this.panelImage.Size = new Size(460, 120);
            this.panelImage.TabIndex = 0;
            // 
            // panelImageNoSelect
            // 
            this.panelImageNoSelect.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelImageNoSelect.Controls.Add(this.lblImageNotSelect);
            this.panelImageNoSelect.Location = new Point(7, 4);
            this.panelImageNoSelect.Name = "panelImageNoSelect";
            this.panelImageNoSelect.Size = new Size(446, 116);
            this.panelImageNoSelect.TabIndex = 0;
            // 
            // lblImageNotSelect
            // 
            this.lblImageNotSelect.BackColor = Color.Transparent;
            this.lblImageNotSelect.fAlignment = 0F;
            this.lblImageNotSelect.Location = new Point(5, 46);
            this.lblImageNotSelect.Name = "lblImageNotSelect";
            this.lblImageNotSelect.Shadow = true;
            this.lblImageNotSelect.Size = new Size(436, 25);
            this.lblImageNotSelect.TabIndex = 0;
            this.lblImageNotSelect.TabStop = false;
            this.lblImageNotSelect.TextAlign = HorizontalAlignment.Center;
            this.lblImageNotSelect.TextColor = Color.FromArgb(255, 255, 255);
            this.lblImageNotSelect.TextFont = new Font("Verdana", 7F);
            // 
            // picImage
            // 
            this.picImage.Location = new Point(12, 12);
            this.picImage.Name = "picImage";
            this.picImage.Size = new Size(90, 90);
            this.picImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.picImage.TabIndex = 0;
            this.picImage.TabStop = false;
            // 
            // lblLocVal
            // 
            this.lblLocVal.BackColor = Color.Transparent;
            this.lblLocVal.fAlignment = 0F;
            this.lblLocVal.Location = new Point(130, 86);
            this.lblLocVal.Name = "lblLocVal";
            this.lblLocVal.Shadow = true;
            this.lblLocVal.Size = new Size(328, 30);
            this.lblLocVal.TabIndex = 0;
            this.lblLocVal.TabStop = false;
            this.lblLocVal.Text = "lblLocVal";
            this.lblLocVal.TextAlign = HorizontalAlignment.Left;
            this.lblLocVal.TextColor = Color.FromArgb(255, 255, 255);
            this.lblLocVal.TextFont = new Font("Verdana", 7F);
            // 
            // lblFileSizeVal
            // 
            this.lblFileSizeVal.BackColor = Color.Transparent;
            this.lblFileSizeVal.fAlignment = 0F;
            this.lblFileSizeVal.Location = new Point(225, 55);
            this.lblFileSizeVal.Name = "lblFileSizeVal";
            this.lblFileSizeVal.Shadow = true;
            this.lblFileSizeVal.Size = new Size(104, 18);
            this.lblFileSizeVal.TabIndex = 0;
            this.lblFileSizeVal.TabStop = false;
            this.lblFileSizeVal.Text = "E_STR_INFO_FILE_SIZE";
            this.lblFileSizeVal.TextAlign = HorizontalAlignment.Left;
            this.lblFileSizeVal.TextColor = Color.FromArgb(255, 255, 255);
            this.lblFileSizeVal.TextFont = new Font("Verdana", 7F);
            // 
            // lblImageSizeVal
            // 
            this.lblImageSizeVal.BackColor = Color.Transparent;
            this.lblImageSizeVal.fAlignment = 0F;
            this.lblImageSizeVal.Location = new Point(225, 26);
            this.lblImageSizeVal.Name = "lblImageSizeVal";
            this.lblImageSizeVal.Shadow = true;
            this.lblImageSizeVal.Size = new Size(251, 30);
            this.lblImageSizeVal.TabIndex = 0;
            this.lblImageSizeVal.TabStop = false;
            this.lblImageSizeVal.Text = "E_STR_INFO_PICT_SIZE";
            this.lblImageSizeVal.TextAlign = HorizontalAlignment.Left;
            this.lblImageSizeVal.TextColor = Color.FromArgb(255, 255, 255);
            this.lblImageSizeVal.TextFont = new Font("Verdana", 7F);
            // 
            // lblFileFormVal
            // 
            this.lblFileFormVal.BackColor = Color.Transparent;
            this.lblFileFormVal.fAlignment = 0F;
            this.lblFileFormVal.Location = new Point(225, 12);
            this.lblFileFormVal.Name = "lblFileFormVal";
            this.lblFileFormVal.Shadow = true;
            this.lblFileFormVal.Size = new Size(262, 21);
            this.lblFileFormVal.TabIndex = 0;
            this.lblFileFormVal.TabStop = false;
            this.lblFileFormVal.Text = "E_STR_INFO_FORMAT";
            this.lblFileFormVal.TextAlign = HorizontalAlignment.Left;
            this.lblFileFormVal.TextColor = Color.FromArgb(255, 255, 255);
            this.lblFileFormVal.TextFont = new Font("Verdana", 7F);
            // 
            // lblLoc
            // 
            this.lblLoc.BackColor = Color.Transparent;
            this.lblLoc.fAlignment = 0F;
            this.lblLoc.Location = new Point(120, 70);
            this.lblLoc.Name = "lblLoc";
            this.lblLoc.Shadow = true;
            this.lblLoc.Size = new Size(110, 21);
            this.lblLoc.TabIndex = 0;
            this.lblLoc.TabStop = false;
            this.lblLoc.Text = "E_STR_INFO_FILE_LOC";
            this.lblLoc.TextAlign = HorizontalAlignment.Left;
            this.lblLoc.TextColor = Color.FromArgb(255, 255, 255);
            this.lblLoc.TextFont = new Font("Verdana", 7F);
            // 
            // lblFileSize
            // 
            this.lblFileSize.BackColor = Color.Transparent;
            this.lblFileSize.fAlignment = 0F;
            this.lblFileSize.Location = new Point(120, 55);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Shadow = true;
            this.lblFileSize.Size = new Size(100, 21);
            this.lblFileSize.TabIndex = 0;
            this.lblFileSize.TabStop = false;
            this.lblFileSize.Text = "E_STR_INFO_FILE_SIZE";
            this.lblFileSize.TextAlign = HorizontalAlignment.Left;
            this.lblFileSize.TextColor = Color.FromArgb(255, 255, 255);
            this.lblFileSize.TextFont = new Font("Verdana", 7F);
            // 
            // lblImageSize
            // 
            this.lblImageSize.BackColor = Color.Transparent;
            this.lblImageSize.fAlignment = 0F;
            this.lblImageSize.Location = new Point(120, 26);
            this.lblImageSize.Name = "lblImageSize";
            this.lblImageSize.Shadow = true;
            this.lblImageSize.Size = new Size(100, 37);
            this.lblImageSize.TabIndex = 0;
            this.lblImageSize.TabStop = false;
            this.lblImageSize.Text = "E_STR_INFO_PICT_SIZE";
            this.lblImageSize.TextAlign = HorizontalAlignment.Left;
            this.lblImageSize.TextColor = Color.FromArgb(255, 255, 255);
            this.lblImageSize.TextFont = new Font("Verdana", 7F);
            // 
            // lblFileForm
            // 
            this.lblFileForm.BackColor = Color.Transparent;
            this.lblFileForm.fAlignment = 0F;
            this.lblFileForm.Location = new Point(120, 12);
            this.lblFileForm.Name = "lblFileForm";
            this.lblFileForm.Shadow = true;
            this.lblFileForm.Size = new Size(100, 21);
            this.lblFileForm.TabIndex = 0;
            this.lblFileForm.TabStop = false;
            this.lblFileForm.Text = "E_STR_INFO_FORMAT";
            this.lblFileForm.TextAlign = HorizontalAlignment.Left;
            this.lblFileForm.TextColor = Color.FromArgb(255, 255, 255);
            this.lblFileForm.TextFont = new Font("Verdana", 7F);
            // 
            // picImageFrame
            // 
            this.picImageFrame.Location = new Point(10, 10);
            this.picImageFrame.Name = "picImageFrame";
            this.picImageFrame.Size = new Size(93, 93);
            this.picImageFrame.SizeMode = PictureBoxSizeMode.Zoom;
            this.picImageFrame.TabIndex = 1;
            this.picImageFrame.TabStop = false;
            // 
            // ctmCmnButtonClip
            // 
            this.ctmCmnButtonClip.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ctmCmnButtonClip.BackColor = Color.Transparent;
            this.ctmCmnButtonClip.bFocusedMouseOperation = false;
            this.ctmCmnButtonClip.bSeton = false;
            this.ctmCmnButtonClip.clickImage = ((Image)(resources.GetObject("ctmCmnButtonClip.clickImage")));
            this.ctmCmnButtonClip.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonClip.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonClip.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.ctmCmnButtonClip.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ctmCmnButtonClip.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ctmCmnButtonClip.FlatStyle = FlatStyle.Flat;
            this.ctmCmnButtonClip.Location = new Point(68, 606);
            this.ctmCmnButtonClip.Name = "ctmCmnButtonClip";
            this.ctmCmnButtonClip.nonactive = ((Image)(resources.GetObject("ctmCmnButtonClip.nonactive")));
            this.ctmCmnButtonClip.onrolloverImage = ((Image)(resources.GetObject("ctmCmnButtonClip.onrolloverImage")));
            this.ctmCmnButtonClip.onStayImage = ((Image)(resources.GetObject("ctmCmnButtonClip.onStayImage")));
            this.ctmCmnButtonClip.rolloverImage = ((Image)(resources.GetObject("ctmCmnButtonClip.rolloverImage")));
            this.ctmCmnButtonClip.Size = new Size(207, 23);
            this.ctmCmnButtonClip.stayImage = ((Image)(resources.GetObject("ctmCmnButtonClip.stayImage")));
            this.ctmCmnButtonClip.Tab = false;
            this.ctmCmnButtonClip.TabIndex = 0;
            this.ctmCmnButtonClip.TabStop = false;
            this.ctmCmnButtonClip.Text = "E_STR_INFO_COPY_CLIPBOARD";
            this.ctmCmnButtonClip.ticked = false;
            this.ctmCmnButtonClip.ToneDown = false;
            this.ctmCmnButtonClip.Universal = true;
            this.ctmCmnButtonClip.UseVisualStyleBackColor = false;
            this.ctmCmnButtonClip.Click += new EventHandler(this.ctmCmnButtonClip_Click);
            // 
            // ctmCmnButtonExit
            // 
            this.ctmCmnButtonExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.ctmCmnButtonExit.BackColor = Color.Transparent;
            this.ctmCmnButtonExit.bFocusedMouseOperation = false;
            this.ctmCmnButtonExit.bSeton = false;
            this.ctmCmnButtonExit.clickImage = ((Image)(resources.GetObject("ctmCmnButtonExit.clickImage")));
            this.ctmCmnButtonExit.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.ctmCmnButtonExit.FlatAppearance.BorderSize = 0;
            this.ctmCmnButtonExit.FlatAppearance.CheckedBackColor = Color.Transparent;
            this.ctmCmnButtonExit.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.ctmCmnButtonExit.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.ctmCmnButtonExit.FlatStyle = FlatStyle.Flat;
            this.ctmCmnButtonExit.Location = new Point(297, 606);
            this.ctmCmnButtonExit.Name = "ctmCmnButtonExit";
            this.ctmCmnButtonExit.nonactive = ((Image)(resources.GetObject("ctmCmnButtonExit.nonactive")));
            this.ctmCmnButtonExit.onrolloverImage = ((Image)(resources.GetObject("ctmCmnButtonExit.onrolloverImage")));
            this.ctmCmnButtonExit.onStayImage = ((Image)(resources.GetObject("ctmCmnButtonExit.onStayImage")));
            this.ctmCmnButtonExit.rolloverImage = ((Image)(resources.GetObject("ctmCmnButtonExit.rolloverImage")));
            this.ctmCmnButtonExit.Size = new Size(75, 23);
            this.ctmCmnButtonExit.stayImage = ((Image)(resources.GetObject("ctmCmnButtonExit.stayImage")));
            this.ctmCmnButtonExit.Tab = false;
            this.ctmCmnButtonExit.TabIndex = 0;
            this.ctmCmnButtonExit.TabStop = false;
            this.ctmCmnButtonExit.Text = "E_STR_INFO_CLOSE";
            this.ctmCmnButtonExit.ticked = false;
            this.ctmCmnButtonExit.ToneDown = false;
            this.ctmCmnButtonExit.Universal = true;
            this.ctmCmnButtonExit.UseVisualStyleBackColor = false;
            this.ctmCmnButtonExit.Click += new EventHandler(this.ctmCmnButtonExit_Click);
            // 
            // InfoGrid
            // 
            this.InfoGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.InfoGrid.Location = new Point(0, 120);
            this.InfoGrid.MaximumSize = new Size(750, 910);
            this.InfoGrid.MinimumSize = new Size(460, 0);
            this.InfoGrid.Name = "InfoGrid";
            this.InfoGrid.Size = new Size(460, 464);
            this.InfoGrid.TabIndex = 1;
            // 
            // PhotoInfoDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(460, 641);
            this.Controls.Add(this.ctmCmnButtonExit);
            this.Controls.Add(this.ctmCmnButtonClip);
            this.Controls.Add(this.InfoGrid);
            this.Controls.Add(this.panelImage);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.MaximumSize = new Size(750, 1126);
            this.MinimumSize = new Size(476, 400);
            this.Name = "PhotoInfoDialog";
            this.panelImage.ResumeLayout(false);
            this.panelImageNoSelect.ResumeLayout(false);
            ((ISupportInitialize)(this.picImage)).EndInit();
            ((ISupportInitialize)(this.picImageFrame)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
