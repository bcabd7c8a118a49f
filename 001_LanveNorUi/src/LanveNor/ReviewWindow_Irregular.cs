using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Guide;
using LanveNor.Ui.View;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace LanveNor
{
    public unsafe partial class ReviewWindow : Form
    {
        /// <summary>
        /// カスタム設定保存ダイアログ表示
        /// </summary>
        private void showSaveImageRev()
        {
            //GetInstanse
            MainWindow mw = MainWindow.GetInstance();

            // Returns before anything else while a zoom drag is in progress, so the file watcher
            // is left untouched and no dialog opens.
            if (is_zoomMove == true)
            {
                return;
            }
            // Stops the review-item file watcher from raising events while the dialog may write
            // files, and turns it back on after the dialog in every outcome, including Cancel.
            if (m_RevItemWatcher != null)
            {
                m_RevItemWatcher.EnableRaisingEvents = false;
            }

            //アダプタモード更新
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters.eBinningSetting = m_eBinningSetting;
            // The binning, GPU flag and saved GPU card are written into this window's stored
            // adjustment parameters first because the dialog gets a clone of them. The array is
            // indexed by m_reviewWindowNo - 1, so the window number starts at 1.
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters.bGPUProcessing = m_bGPUProcessing;
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters.stSavedGPUCard = m_stbGPU;

            // The dialog receives a clone, so edits made inside it do not change the stored
            // parameters for this window.
            SaveImageDialogReview saveImage = new SaveImageDialogReview(m_item.imageFileInfoItem.imageFileInfo,
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clsAdjustmentParameters.clone(), this.pictBox.Image,
                m_item.imageFileInfoItem.imageThumb,
                this.FilterMode,
                m_MultiCtrlMid.cmbSetting.SelectedText,
                m_MultiCtrlMid.eSelectedSection,
                m_item);

            // 表示
            DialogResult dr = saveImage.ShowDialog(this);

            // 保存の場合
            if (DialogResult.OK == dr)
            {
                //保存したものと同じ名前のファイルがメインビューにあったら、そのファイルビューも更新する。
                var v_CtmListView = mw.getCtmListView.Items;
                // Only the first list item whose name matches the saved file is refreshed. The
                // loop breaks after the first match.
                foreach (CtmListViewItem item in v_CtmListView)
                {
                    //メインビューでファイル名チェック（同一ファイル名リネーム保存の注意を除く）
                    if (item.FileName == saveImage.saveFileName)
                    {
                        //保存したファイルの情報を取得して具体的にヘッダを保存する
                        ImageFileInfo tmp_ImageFileInfo = new ImageFileInfo();
                        // The header is read again from disk so the list item describes the file
                        // as it was just written, not the state it had before saving.
                        FileIOManager tmp_FileIOManager = new FileIOManager();
                        tmp_FileIOManager.readFileInfo(saveImage.saveFileName, tmp_ImageFileInfo);

                        item.imageFileInfoItem.imageFileInfo = tmp_ImageFileInfo;

                        break; //だぶってみることがないのでいったんここでブレークする
                    }
                }
                // A JPEG or TIFF saved over the file currently shown is reloaded into this window.
                // RAW types are not reloaded here.
                if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                   m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF))
                {
                    // The comparison uses the full file name, so saving the same name to a
                    // different folder does not trigger a reload.
                    if (m_item.FileName == saveImage.saveFileName)//プロファイル保存対象が表示ファイルだった場合
                    {
                        //保存したファイルの情報を取得して具体的にヘッダを保存する
                        ImageFileInfo tmp_ImageFileInfo = new ImageFileInfo();
                        FileIOManager tmp_FileIOManager = new FileIOManager();
                        tmp_FileIOManager.readFileInfo(saveImage.saveFileName, tmp_ImageFileInfo);
                        m_item.imageFileInfoItem.imageFileInfo = tmp_ImageFileInfo;
                        //リロードする
                        mw.ReloadReviewWindowSameFile(m_item, BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF);
                    }
                }
                // ★RAW現像画像確認ウィンドウ情報を用いてパターン保存を行う場合は変更する必要あり
                if (saveImage.X3FChk)
                {
                    // After a pattern save, the header of the file being shown is read again. On
                    // failure the error is only logged and the returned info object is still
                    // assigned.
                    ImageFileInfo imageInfo = new ImageFileInfo();
                    FileIOManager fileIO = new FileIOManager();
                    EmReturn ret = fileIO.readFileInfo(m_item.FileName, imageInfo);//●パターン保存
                    if (ret != EmReturn.OK)
                    {
                        LanveNorUtility.Log("fileIO.readFileInfo error : filename = " + Path.GetFileName(m_item.FileName));

                    }
                    m_item.imageFileInfoItem.imageFileInfo = imageInfo;
                }

                //画像変わったらRefleshItemThumbnailしている
                if (BusinessLogic.UpdateThumbnailMainWindow(mw.getCtmListView.Items, //表示されているリストビューアイテム
                    m_item,     //編集された画像
                    mw.getCtmListView.FolderPath, //表示されているフォルダパス
                    saveImage.saveDirPath,    //保存されたフォルダ
                    saveImage.saveFileName,   //保存されたフォルダ名
                    saveImage.X3FChk          //パターン保存かどうか
                ))
                {
                    // The main list view is refreshed only when the thumbnail update reports a
                    // change.
                    mw.updateListView();
                }
                //AdjustParamをファイルに保存する処理
                BusinessLogic.saveAdjustParameters(
                    m_AdjustParamCustom, // リロードした画像データ
                    m_item,//指定するアイテム
                    m_MultiCtrlMid.cmbSetting.SelectedText);

                // Item info and the review display are refreshed after the adjustment parameters
                // are saved, so they show the values that were stored.
                UpdateAllItemInfo();

                // 再表示
                this.Invoke(new updateReviewWindow(UpdateReviewWindow), false);
            }

            if (m_RevItemWatcher != null)
            {
                m_RevItemWatcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// ウィンドウ終了時の処理
        /// </summary>
        private void RevWindowFinalize()
        {
            //20170609 APP ▽ 編集ウィンドウ１枚だけの時にサイズを保存するようにする
            int i = 0;
            // Counts the open review windows. The size is remembered only when this is the only
            // one open, and the array is assumed to hold exactly three slots.
            int iCount = 0;
            for (i = 0; i < 3; i++)
            {
                if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                {
                    iCount = iCount + 1;
                }
            }
            if (iCount == 1)
            {
                //同時に１枚しか開いていない
                if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                {
                    //最大化で閉じようとしている
                    RevWindowPreference.bMaxSize = true;
                    // A maximized window stores a position offset by 100 pixels and the minimum
                    // size as its width and height, so the next time it opens in normal state it
                    // is not full-screen.
                    RevWindowPreference.iWindowLeft   = this.Location.X + 100;
                    RevWindowPreference.iWindowTop    = this.Location.Y + 100;
                    RevWindowPreference.iWindowRight  = this.MinimumSize.Width;
                    RevWindowPreference.iWindowBottom = this.MinimumSize.Height;
                }
                else
                {
                    //通常サイズで閉じようとしている
                    RevWindowPreference.bMaxSize = false;
                    //アイコン化して閉じようとしている場合は記憶しない
                    if (this.WindowState != System.Windows.Forms.FormWindowState.Minimized)
                    {

                        // In normal state the actual bounds are stored. A minimized window keeps
                        // the previous values, because its location and size do not describe a
                        // usable window.
                        RevWindowPreference.iWindowLeft = this.Location.X;
                        RevWindowPreference.iWindowTop = this.Location.Y;
                        RevWindowPreference.iWindowRight = this.Size.Width;
                        RevWindowPreference.iWindowBottom = this.Size.Height;
                    }
                }
            }
            //20170609 APP ▲ 

            //ガイド情報破棄
            if (m_GuideCtl.strNormalgCachePath != null && File.Exists(m_GuideCtl.strNormalgCachePath) == true)
            {
                // Deletes the cache files for the guide and the displayed image when the window
                // closes. Each path is checked for null and for existence first.
                File.Delete(m_GuideCtl.strNormalgCachePath);
            }

            if (m_GuideCtl.strWarningCachePath != null && File.Exists(m_GuideCtl.strWarningCachePath) == true)
            {
                File.Delete(m_GuideCtl.strWarningCachePath);
            }
            
            //表示画像破棄
            if(m_strCachePath != null && File.Exists(m_strCachePath) == true)
            {
                File.Delete(m_strCachePath);
            }

            //ガイド表示矩形破棄
            m_GuideCtl.orgImage = null;
            // Releases the references to the normal and warning display images. Nothing here
            // disposes them.
            m_GuideCtl.resImage = null;
        }


        /// <summary>
        /// ヒストグラム・ワーニング表示切り替え
        /// </summary>
        public void changeHistWarningImage()
        {
            //ズーム中のときは推論（自動現像済みのものから切り替える）
            if (pictBox.isZoom == true)
            {
                // While zoomed, the warning settings are handed to the picture box, which repaints
                // its own view. The cached bitmaps are not swapped.
                pictBox.bWar = m_GuideCtl.bWarning;
                pictBox.iBlueLevel = m_GuideCtl.iBlueLevel;
                pictBox.iRedLevel = m_GuideCtl.iRedLevel;
                pictBox.iViewColor = m_GuideCtl.iViewColor;
                pictBox.bManualResize = true;
                pictBox.customPaint();
                return;
            }

            pictBox.bManualResize = true;

            if (m_GuideCtl.bWarning)
            {
                // In warning view the image is taken from the first available source: the
                // in-memory warning image, then the warning cache file, then a live render, which
                // happens only in the review window.
                if (pictBox.Image != m_GuideCtl.resImage)
                {
                    if (m_GuideCtl.resImage != null)
                    {
                        pictBox.Image = m_GuideCtl.resImage;
                    }
                    else if (File.Exists(m_GuideCtl.strWarningCachePath) == true)
                    {
                        //サイズ変更処理
                        m_ResizeOrZoomProcessing = true;

                        // readCacheBmp fills the bitmap passed by ref. m_ResizeOrZoomProcessing
                        // brackets the load so other handlers can tell that a load is in progress.
                        Bitmap bmp = (Bitmap)pictBox.Image;
                        FileIOUtility.readCacheBmp(m_GuideCtl.strWarningCachePath, ref bmp);
                        m_ResizeOrZoomProcessing = false;

                        // Only one of orgImage and resImage is kept at a time. Which one is set
                        // records which view is currently loaded.
                        m_GuideCtl.orgImage = null;
                        m_GuideCtl.resImage = bmp;
                    }
                    //リビューウィンドウで、キャッシュファイルがない時はリアルタイムで描画する。
                    else if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
                    {
                        FuncHistogram ctl = new FuncHistogram();
                        ctl.viewWarning(m_GuideCtl, m_GuideCtl.iBlueLevel, m_GuideCtl.iRedLevel, m_GuideCtl.iViewColor, m_GuideCtl.bWarning);
                        m_GuideCtl.orgImage = null;
                    }
                }
            }
            else
            {
                if (pictBox.Image != m_GuideCtl.orgImage)
                {
                    //サイズ変更処理
                    m_ResizeOrZoomProcessing = true;

                    // Normal view is always reloaded from the normal cache file; no in-memory copy
                    // is used.
                    Bitmap bmp = (Bitmap)pictBox.Image;
                    FileIOUtility.readCacheBmp(m_GuideCtl.strNormalgCachePath, ref bmp);
                    m_ResizeOrZoomProcessing = false;

                    m_GuideCtl.resImage = null;
                    m_GuideCtl.orgImage = bmp;
                }
            }
            pictBox.customPaint();
        }
        /// <summary>
        /// レビューウィンドウ内でRAWが存在するか
        /// </summary>
        /// <returns></returns>
        private bool ReviewIsRawExist()
        {
            // The RAW family is RAW, X3F, X3FHyper and SFF. getEditImageRequestQuick uses the same
            // set.
            if (imageFileInfo.FileType == EmFileType.FOVb ||
                imageFileInfo.FileType == EmFileType.FOVb ||
                imageFileInfo.FileType == EmFileType.FOVb ||
                imageFileInfo.FileType == EmFileType.NON)
            {
                return true;
            }
            return false;
        }
        public E_SELF_ADJ eSelfAdjMode
        {
            get { return this.m_eSelfAdjMode; }
            set { this.m_eSelfAdjMode = value; }
        }

        /// <summary>
        /// ピッカー機能の要求を出す
        /// </summary>
        private void changePickerMode()
        {
            // Does nothing when checkFuncImage reports true.
            if (m_mainProcess.checkFuncImage())
            {
                return;
            }

            PointF f_pos = getPickerPointAspect(m_GuideCtl.Position);

            // The picker point is cast to ushort, so coordinates must lie between 0 and 65535.
            // getPickerPointAspect caps them at the upper bound only.
            getEditImageRequestWithPicker(m_eSelfAdjMode, (ushort)f_pos.X, (ushort)f_pos.Y);
        }

        /// <summary>
        /// 画像編集要求
        /// </summary>
        private void requestEditImagePicker()
        {
            // Only the four colour white-balance picker modes send a picker request.
            if (checkPickerMode() == true)
            {
                changePickerMode();
            }
            return;
        }

        /// <summary>
        /// ピッカー機能の判定処理
        /// </summary>
        /// <returns></returns>
        public bool checkPickerMode()
        {
            switch (m_eSelfAdjMode)
            {
                case E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE:
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_COLOR:
                case E_SELF_ADJ.E_SELF_ADJ_EXPOSURE_MONOCHROME:
                case E_SELF_ADJ.E_SELF_ADJ_DEFRINGE:
                    return true;

                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// ピッカー機能ありモードに変更した時の処理
        /// </summary>
        public void changedPickerMode()
        {
            if (checkPickerMode() == true)
            {
                // Picker modes unlock the loupe. All other modes show it as locked.
                m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE;
            }
            else
            {
                m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
            }

            //ガイドナビCtrlのボタン状態のデータ情報を更新
            m_GuideCtl.ePickerMode = eSelfAdjMode;

            //ガイドナビCtrlb表示要素の更新
            revfuncChangeLoupeLockMode(false);

            // The guide navigation is updated after ePickerMode and the loupe state are set, so it
            // draws the new state.
            PaletteParam.Guide.setGuideNaviUpdate(m_GuideCtl);
        }

        /// <summary>
        /// リビューウィンドウ表示倍率と基準画像表示倍率の差異を調整した座標を求める
        /// </summary>
        /// <param name="pos">表示座標</param>
        /// <returns>調整後の座標</returns>
        private Point getPickerPointAspect(Point pos)
        {
            //表示ズーム倍率を考慮して座標を求める
            PointF f_pos = this.changeBasePoint2BeforeRotate(new PointF (pos.X, pos.Y));//画像回転分の座標変換

            //表示画像矩形情報取得
            Size v_ImageBaseSizeOffRotateOnAspect = this.m_ImageBaseSizeOffRotateOnAspect;
            // When a binning size is set, it replaces the uncorrected size as the reference for
            // the offset.
            Size v_ImageBaseSizeOffRotateOffAspect = this.m_ImageBaseSizeOffRotateOffAspect;

            //アスペクト比較正　オフ  & ASG adapter モードオン時は、ASGのサイズを利用する。
            if (m_ImageBaseSizeBinning != System.Drawing.Size.Empty)
            {
                v_ImageBaseSizeOffRotateOffAspect = m_ImageBaseSizeBinning;
            }

            //アスペクト比較正　オフの時と、オンの時の表示矩形サイズの差異から移動距離を求める
            int iWidthDistance = (v_ImageBaseSizeOffRotateOffAspect.Width - v_ImageBaseSizeOffRotateOnAspect.Width) / 2;
            // The point is shifted by half the size difference, which centres it. For example, a
            // width of 6000 off and 5400 on gives a shift of 300.
            int iHeightDistance = (v_ImageBaseSizeOffRotateOffAspect.Height - v_ImageBaseSizeOffRotateOnAspect.Height) / 2;

            //アスペクト比較正　オフ時の座標に移動させる
            Point point = Point.Empty;

            //差異分小数点で移動させる
            point.X = (int)(f_pos.X) + iWidthDistance;//差異分全体を移動させる
            point.Y = (int)(f_pos.Y) + iHeightDistance;

            //アスペクト比較正　オフのサイズを越えない様に調整
            if (this.m_ImageBaseSizeOffRotateOffAspect.Width <= point.X)
            {
                // Clamps to the last valid pixel of the uncorrected size. Negative values are not
                // clamped.
                point.X = this.m_ImageBaseSizeOffRotateOffAspect.Width - 1;
            }
            if (this.m_ImageBaseSizeOffRotateOffAspect.Height <= point.Y)
            {
                point.Y = this.m_ImageBaseSizeOffRotateOffAspect.Height - 1;
            }

            return point;
        }

        /// <summary>
        /// ルーラー描画を行う関数（上側）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlRulerUpper_Paint(object sender, PaintEventArgs e)
        {
            //-----------------------------------------
            //ルーラー表示ON/OFF判定
            //-----------------------------------------
            if (ERulerMode.E_RULER_MODE_OFF == this.eRulerMode)
            {
                // Capture and the other statuses ordered at or before it only draw the frame
                // lines, with no scale. This depends on the enum order.
                return;
            }

            //-----------------------------------------
            //ウィンドウの種類判定
            //-----------------------------------------
            //中央
            if (this.m_eRevWindowSts <= E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_ACK_RECV)
            {
                //目盛りを描いて終わり
                e.Graphics.DrawLine(
                    Pens.Gray,
                    this.pnlRulerLeft.MaximumSize.Width - 1,
                    0,
                    this.pnlRulerLeft.MaximumSize.Width - 1,
                    this.pnlRulerUpper.Height);
                // These lines match the frame drawn into the cached bitmap below.
                e.Graphics.DrawLine(Pens.Gray, 0, m_iRulerOutLinePos, this.pnlRulerUpper.Width, m_iRulerOutLinePos);
                e.Graphics.DrawLine(Pens.Gray, this.pnlRulerLeft.MaximumSize.Width, m_iRulerInLinePos, this.pnlRulerUpper.Width, m_iRulerInLinePos);
                return;
            }

            int iCalX;

            iCalX = pictBox.ImageRectangle.X;

            //変数の初期化は、スコープを狭くする（この場合初期化要らないから宣言だけでいいはずだが・・・
            int iDispPosition = 0;
            int iDispOriginal = 0;

            //-----------------------------------------
            //最新の画像作成
            //-----------------------------------------
            if (this.fMagnification2 != 0)
            {
                // The ruler bitmap is rebuilt only when the magnification or the image offset
                // changes. Other repaints reuse the cached bitmap and redraw only the mouse line.
                if (m_fOldMagnificationUpper != this.fMagnification2 ||
                    this.m_iOldCalX != iCalX)
                {

                    if (m_ImageRulerUpper != null)
                    {
                        this.m_ImageRulerUpper.Dispose();
                        this.m_ImageRulerUpper = null;
                    }
                    this.m_ImageRulerUpper = new Bitmap(this.pnlRulerUpper.Width, this.pnlRulerUpper.Height);

                    Graphics gra = Graphics.FromImage(this.m_ImageRulerUpper);
                    //方法:高品位Bicubic
                    gra.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    //黒く塗りつぶす（ルーラー左上コーナー部）
                    gra.FillRectangle(Brushes.Black, 0, 0, m_ImageRulerUpper.Width, m_ImageRulerUpper.Height);

                    gra.DrawLine(Pens.Gray,
                        this.pnlRulerLeft.MaximumSize.Width - 1,
                        0,
                        this.pnlRulerLeft.MaximumSize.Width - 1,
                        this.pnlRulerUpper.Height);
                    gra.DrawLine(Pens.Gray, 0, m_iRulerOutLinePos, this.pnlRulerUpper.Width, m_iRulerOutLinePos);
                    gra.DrawLine(Pens.Gray, this.pnlRulerLeft.MaximumSize.Width, m_iRulerInLinePos, this.pnlRulerUpper.Width, m_iRulerInLinePos);

                    int iScale = getScaleValue();
                    // Labelled ticks start at the image's left edge, shifted by the width of the
                    // left ruler. Positions down to -50 are still drawn so that a label partly
                    // off-screen shows.
                    iDispPosition = iCalX + this.pnlRulerLeft.MaximumSize.Width;
                    iDispOriginal = 0;

                    while (true)
                    {
                        if (iDispPosition >= -50)
                        {
                            gra.DrawLine(Pens.Gray, iDispPosition, 1, iDispPosition, m_iRulerInLinePos);
                            gra.DrawString(iDispOriginal.ToString(), this.m_RulerFont, Brushes.Gray, iDispPosition, -1);

                            int iSacleWork = 0;
                            // Each labelled interval gets four minor ticks at fifths of the
                            // interval. For example, a scale of 100 puts ticks at 20, 40, 60 and
                            // 80 image pixels.
                            iSacleWork = iScale / 5;
                            while (iSacleWork < iScale)
                            {
                                int iScalePosition = iDispPosition + (int)Math.Round((double)(iSacleWork * this.fMagnification2));

                                gra.DrawLine(Pens.Gray, iScalePosition, 9, iScalePosition, m_iRulerInLinePos);

                                iSacleWork = iSacleWork + (iScale / 5);

                            }
                        }

                        // The exit check follows the drawing, so one tick past the panel edge is
                        // drawn.
                        if (iDispPosition > pnlRulerUpper.Width)
                        {
                            break;
                        }

                        // Each step advances by the scale in image pixels converted to screen
                        // pixels. For example, a scale of 100 at 0.5x is 50 screen pixels.
                        iDispPosition = iDispPosition + (int)Math.Round((double)(iScale * this.fMagnification2));
                        iDispOriginal = iDispOriginal + iScale;
                    }

                    gra.Dispose();
                    this.m_fOldMagnificationUpper = this.fMagnification2;
                    this.m_iOldCalX = iCalX;

                }
            }
            //-----------------------------------------
            //ルーラー上側を再描画
            //-----------------------------------------
            if (this.m_ImageRulerUpper != null)
            {
                // The mouse line uses m_RulerPoint in screen coordinates. The corner is blacked
                // out last so that it covers the ticks and the line.
                Graphics grph = e.Graphics;

                grph.InterpolationMode = InterpolationMode.HighQualityBicubic;

                grph.DrawImage(this.m_ImageRulerUpper, 0, 0);

                //スクリーン座標をクライアント座標に変換
                Point point = this.pnlRulerUpper.PointToClient(this.m_RulerPoint);

                // 現在のマウス位置にラインを追加
                grph.DrawLine(Pens.Red, point.X, 0, point.X, m_iRulerOutLinePos);

                // 左[上]コーナー部に四角を描いて完了
                grph.FillRectangle(Brushes.Black, 0, 0,
                    m_iRulerOutLinePos, m_iRulerOutLinePos);
            }
        }
        /// <summary>
        /// ルーラー描画を行う関数（左側）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlRulerLeft_Paint(object sender, PaintEventArgs e)
        {
            //-----------------------------------------
            //ルーラー表示ON/OFF判定
            //-----------------------------------------
            if (ERulerMode.E_RULER_MODE_OFF == this.eRulerMode)
            {
                return;
            }

            //-----------------------------------------
            //ウィンドウの種類判定
            //-----------------------------------------
            //中央
            if (this.m_eRevWindowSts <= E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_ACK_RECV)
            {
                //目盛りを描いて終わり
                e.Graphics.DrawLine(Pens.Gray, m_iRulerOutLinePos, 0, m_iRulerOutLinePos, this.pnlRulerLeft.Height);
                e.Graphics.DrawLine(Pens.Gray, m_iRulerInLinePos, 0, m_iRulerInLinePos, this.pnlRulerLeft.Height);
                return;
            }

            int iCalY;
            iCalY = this.pictBox.ImageRectangle.Y;

            int iDispPosition = 0;
            int iDispOriginal = 0;

            //-----------------------------------------
            //最新の画像作成
            //-----------------------------------------
            if (this.fMagnification2 != 0)
            {
                if (m_fOldMagnificationLeft != this.fMagnification2 ||
                    this.m_iOldCalY != iCalY)
                {

                    if (m_ImageRulerLeft != null)
                    {
                        this.m_ImageRulerLeft.Dispose();
                        this.m_ImageRulerLeft = null;
                    }
                    this.m_ImageRulerLeft = new Bitmap(this.pnlRulerLeft.Width, this.pnlRulerLeft.Height);

                    Graphics gra = Graphics.FromImage(this.m_ImageRulerLeft);
                    //方法:高品位Bicubic
                    gra.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gra.FillRectangle(Brushes.Black, 0, 0, m_ImageRulerLeft.Width, m_ImageRulerLeft.Height);
                    gra.DrawLine(Pens.Gray, m_iRulerOutLinePos, 0, m_iRulerOutLinePos, this.pnlRulerLeft.Height);
                    gra.DrawLine(Pens.Gray, m_iRulerInLinePos, 0, m_iRulerInLinePos, this.pnlRulerLeft.Height);

                    int iScale = getScaleValue();

                    // The left ruler starts one pixel above the image top. It has no corner
                    // offset, because the upper ruler covers the corner.
                    iDispPosition = iCalY - 1;
                    iDispOriginal = 0;
                    while (true)
                    {
                        if (iDispPosition >= -50)
                        {
                            gra.DrawLine(Pens.Gray, 1, iDispPosition, m_iRulerInLinePos, iDispPosition);

                            //横で書くようにする
                            Bitmap bmp = new Bitmap(26, 9);
                            Graphics tmpGra = System.Drawing.Graphics.FromImage(bmp);
                            tmpGra.FillRectangle(Brushes.Black, 0, 0, bmp.Width, bmp.Height);
                            tmpGra.DrawString(iDispOriginal.ToString(), this.m_RulerFont, Brushes.Gray, -2, -1);

                            bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            gra.DrawImage(bmp, 1, iDispPosition + 1);

                            tmpGra.Dispose();
                            bmp.Dispose();
                            int iSacleWork = 0;
                            iSacleWork = iScale / 5;
                            while (iSacleWork < iScale)
                            {
                                int iScalePosition = iDispPosition + (int)Math.Round((double)(iSacleWork * this.fMagnification2));

                                gra.DrawLine(Pens.Gray, 9, iScalePosition, m_iRulerInLinePos, iScalePosition);

                                iSacleWork = iSacleWork + (iScale / 5);

                            }
                        }

                        if (iDispPosition > pnlRulerLeft.Height)
                        {
                            break;
                        }

                        iDispPosition = iDispPosition + (int)Math.Round((double)(iScale * this.fMagnification2));
                        iDispOriginal = iDispOriginal + iScale;
                    }

                    gra.Dispose();
                    this.m_fOldMagnificationLeft = this.fMagnification2;
                    this.m_iOldCalY = iCalY;

                }
            }

            //-----------------------------------------
            //ルーラー左側を再描画
            //-----------------------------------------
            if (this.m_ImageRulerLeft != null)
            {
                Graphics grph = e.Graphics;

                grph.InterpolationMode = InterpolationMode.HighQualityBicubic;

                grph.DrawImage(this.m_ImageRulerLeft, 0, 0);
                //スクリーン座標をクライアント座標に変換
                Point point = this.pnlRulerLeft.PointToClient(this.m_RulerPoint);

                // 現在のマウス位置にラインを追加
                grph.DrawLine(Pens.Red, 0, point.Y, m_iRulerOutLinePos, point.Y);
            }
        }
        /// <summary>
        ///◆getScaleValue関数
        /// </summary>
        private int getScaleValue()
        {
            // Picks the ruler label spacing in image pixels. Higher magnification gives finer
            // spacing: for example 400 for 0.083–0.25x and 50 for 2x or more. Anything below about
            // 0.0833 keeps 800.
            int iScaleValue = 800;

            if (0.083333336f <= this.fMagnification2 && this.fMagnification2 < 0.25f)
            {
                iScaleValue = 400;
            }
            else if (0.25f <= this.fMagnification2 && this.fMagnification2 < 1)
            {
                iScaleValue = 200;
            }
            else if (1 <= this.fMagnification2 && this.fMagnification2 < 2)
            {
                iScaleValue = 100;
            }
            else if (2 <= this.fMagnification2)
            {
                iScaleValue = 50;
            }

            return iScaleValue;
        }

        /// <summary>
        /// 画像情報リストからSizeリストを得る
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        private Size CalcuImageSize(int width, int height)
        {
            Size imageSize = new Size();
            if (m_mode == EReviewMode.Fitin)
            {
                //画面に合わせる
                Size sizeCalc = getPreviewImageSize(width, height, true);

                imageSize = new Size(sizeCalc.Width, sizeCalc.Height);

                //コンボボックスに表示
                float fSize = (float)imageSize.Width / (float)ImageBaseSizeRotate.Width;
                // Fit mode shows its computed percentage as text at index 0. For example, an image
                // 3000 wide shown 1500 wide displays "50.0 %".
                m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
                m_MultiCtrlRight.ctmCmbZoom.SelectedText = fSize.ToString("P1") + " ";

                // Fit mode never enlarges the image beyond its base size.
                if (1 <= fSize)
                {
                    imageSize.Width = ImageBaseSizeRotate.Width;
                    imageSize.Height = ImageBaseSizeRotate.Height;
                }
            }
            else
            {
                // Indexes beyond 100% use the given size as it is. Smaller indexes scale by the
                // step table.
                if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > (int)E_REVIEW_MODE.E_ZOOM_100_PERCENT)
                {
                    imageSize = new Size(width, height);
                }
                else
                {
                    imageSize = new Size((int)Math.Round(
                        m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex] * width),
                        (int)Math.Round(m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex] * height));
                }
            }
            return imageSize;
        }

        /// <summary>
        /// 表示画像の切り出し領域を取得する
        /// </summary>
        private Rectangle getCroppingAreaFromBaseImage()
        {
            Rectangle cropArea = new Rectangle();
            // The offset is the part of the image scrolled off the top-left edge. The size is the
            // full image rectangle, not only its visible part.
            cropArea.X = this.pictBox.ImageRectangle.X < 0 ? -this.pictBox.ImageRectangle.X : 0;
            cropArea.Y = this.pictBox.ImageRectangle.Y < 0 ? -this.pictBox.ImageRectangle.Y : 0;
            cropArea.Width = this.pictBox.ImageRectangle.Width;
            cropArea.Height = this.pictBox.ImageRectangle.Height;

            return cropArea;
        }


        /// <summary>
        /// 画像編集要求
        /// </summary>
        /// <param name="eID">イベントID</param>
        /// <param name="bLotate">画像が回転するか</param>
        private void getEditImageRequest(E_RPEventID eID, bool bLotate = false)
        {
            // -1 for both coordinates means no picker point.
            getEditImageRequest(eID, -1, -1, bLotate);
        }

        /// <summary>
        /// 最終再現要求
        /// </summary>
        /// <param name="eID">イベントID</param>
        private void getEditImageRequestQuick(E_RPEventID eID)
        {
            // Quick previews are only for the RAW family and only when quick mode is on.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVb &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVb &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVb &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.NON)
            {
                return;
            }
            if (m_mainProcess.isQuick == false)
            {
                return;
            }

            System.Console.WriteLine("◆◆◆◆◆◆◆◆ getEditImageRequestQuick!!!!!!!!!!!!! ◆◆◆◆◆◆◆◆");

            // ◆現在のズーム率を取得して拡大倍率を決定
            float fMagni = ((float)pictBox.ViewSize.Width) / ((float)ImageBaseSizeRotate.Width);

            // Uses the smaller of the two view ratios, so the image fits in both width and height.
            if (fMagni > ((float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height))
            {
                fMagni = ((float)pictBox.ViewSize.Height / (float)ImageBaseSizeRotate.Height);
            }

            if (m_mode != EReviewMode.Fitin)
            {
                // 20170531 --- ▼ 掃除：Fitin モード時にシフトクロップする対応
                fMagni = m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                // A fixed zoom is capped at 1, so the preview is never requested larger than the
                // base size.
                if (fMagni > 1)
                {
                    fMagni = 1;
                }
                 // --- ▲ 掃除：Fitin モード時にシフトクロップする対応
            }

            // 調整パラメータ更新
            ClassAdjustmentParameters param = m_AdjustParam.clone();
            // Width and height are truncated to ushort, so sizes above 65535 wrap around.
            param.usWidth = (ushort)(ImageBaseSizeRotate.Width * fMagni);
            param.usHeight = (ushort)(ImageBaseSizeRotate.Height * fMagni);


            // Developing designation 9 is the value used for this quick request.
            param.uiDevelopingDesignation = 9;
            m_mainProcess.getEditImage(
                eID,
                param,
                m_item.imageFileInfoItem.imageFileInfo,
                this.m_funcProgressBarCallBack,
                System.IntPtr.Zero,
                m_funcImageEditEndCallBack,
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,
                this,
                FilterMode);

            //★ QuickAdjustParamのnullの代入はここ
            m_QuickAdjustParam = null;

        }
    }
}
