/*
 * Builds and runs a save-image dialog for one reviewed file, on top of the base save dialog's
 * controls and preference fields. The constructors store the inputs and pick a layout: for file
 * types other than FOVb and NON, the adjustment-mode area is hidden, the rest moves up and the
 * output type is limited to JPEG or 8-bit TIFF; otherwise the picture-quality tag may add a
 * double-size output option. On Load the dialog fills in the source name, destination folder,
 * adjustment-mode text and size, and keeps OK disabled while MainProcess reports the save request
 * busy. OK checks the inputs, builds an IFD, hides the dialog and runs
 * ProgressStatusDialogSaveImage, then stores preferences and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;

using System.ComponentModel.Design;
using LanveNor.Ui.UiParts;


namespace LanveNor.Ui.Forms
{
    public partial class SaveImageDialogReview : SaveImageDialogBase
    {
        /// <summary>
        /// Full path of the written file, set only after the progress dialog returns
        /// DialogResult.OK; it is reset to null during construction, so null means nothing was
        /// saved.
        /// </summary>
        public string saveFileName
        {
            get; set;
        }
        /// <summary>
        /// Fetched in the Load handler, so OnClosed depends on Load having run before it
        /// unsubscribes.
        /// </summary>
        private MainProcess m_mainProcess;

        /// <summary>
        /// Pixel distance every control below the hidden adjustment-mode area is moved up, e.g. the
        /// option panel goes from 186 to 103 and OK/Cancel from 449 to 366.
        /// </summary>
        private const int JPEG_HEIGHT_CORRECTIOM = 83;

        private EmFilterMode m_filterMode = EmFilterMode.AUTO_MODE;
        private string m_customName = "";
        /// <summary>
        /// Source file description; its FileName must name an existing file with a directory part
        /// when Load and OK run.
        /// </summary>
        private ImageFileInfo m_fileInfo;
        /// <summary>
        /// Image passed to the progress dialog; replaced by a rotated preview image when a rotation
        /// was requested.
        /// </summary>
        private Image m_image;
        private ClassAdjustmentParameters m_clAdjustParam;
        /// <summary>
        /// Source file name without extension; setExtension appends the current extension to it to
        /// fill txbFileName.
        /// </summary>
        private string m_sBase;
        private Image m_imageThumb;
        /// <summary>
        /// Name typed by the user after changeMakeFileName cleaned it; it is passed to the progress
        /// dialog and used to build saveFileName.
        /// </summary>
        private string m_txbFileName = "";

        /// <summary>
        /// Rotation applied to the preview image on OK; RotateNoneFlipNone means no rotation and a
        /// normal save.
        /// </summary>
        private RotateFlipType m_rotateFlipType;
        private CtmListViewItem m_ctmListViewItem;


        /// <summary>
        /// Constructor used with adjustment parameters and images; it always passes
        /// RotateNoneFlipNone, so this path never rotates.
        /// </summary>
        public SaveImageDialogReview(ImageFileInfo fileInfo,
            ClassAdjustmentParameters clAdjustParam,
            Image image, Image imageThumb,
            EmFilterMode filterMode,
            string customName,
            E_SPPA_SELECT_GROUP eSppaApd,
            CtmListViewItem ctmListViewItem)
            : base(fileInfo, clAdjustParam, image, imageThumb,
                   filterMode, customName)
        {

            InitializeComponent();

            // Runs after InitializeComponent because it works on controls created there.
            initialzeMinMaxControl();
            // Enter acts like OK; Load may remove this handler again while a save is busy.
            EnterKeyDown += new CtmDialog.EnterKeyEventHandler(btnOk_Click);

            InitializeComponentSaveImageDialogReview(fileInfo, clAdjustParam, image, imageThumb,
                filterMode, customName, eSppaApd, RotateFlipType.RotateNoneFlipNone, ctmListViewItem);

            // Runs last so it also covers controls shown or moved above, leaving every top-level
            // control with TabIndex 0 and no tab stop.
            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                ctl.TabIndex = 0;
                ctl.TabStop = false;
            }
        }

        /// <summary>
        /// Constructor for a rotated save without adjustment data: the parameters and images are
        /// null, the filter mode is NON_MODE and the SPPA group starts at E_SPPA_LAST_STG.
        /// </summary>
        public SaveImageDialogReview(ImageFileInfo fileInfo,
            RotateFlipType rotateFlipType,
            CtmListViewItem ctmListViewItem)
            : base(fileInfo, null, null, null)
        {

            InitializeComponent();

            initialzeMinMaxControl();
            EnterKeyDown += new CtmDialog.EnterKeyEventHandler(btnOk_Click);

            // A null image here is later replaced by the rotated preview in btnOk_ClickEvent when
            // rotateFlipType asks for a rotation.
            InitializeComponentSaveImageDialogReview(fileInfo, null, null, null,
                EmFilterMode.NON_MODE, "", E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG, rotateFlipType, ctmListViewItem);

            foreach (System.Windows.Forms.Control ctl in this.Controls)
            {
                ctl.TabIndex = 0;
                ctl.TabStop = false;
            }
        }

        /// <summary>
        /// Shared by both constructors; it copies the inputs into fields and then switches the
        /// layout on the file type.
        /// </summary>
        private void InitializeComponentSaveImageDialogReview(ImageFileInfo fileInfo,
            ClassAdjustmentParameters clAdjustParam,
            Image image, Image imageThumb,
            EmFilterMode filterMode,
            string customName,
            E_SPPA_SELECT_GROUP eSppaApd,
            RotateFlipType rotateFlipType,
            CtmListViewItem ctmListViewItem)
		{
            m_fileInfo = fileInfo;
            m_image = image;
            m_clAdjustParam = clAdjustParam;
            m_imageThumb = imageThumb;
            m_filterMode = filterMode;
            m_customName = customName;
            this.saveFileName = null;
            m_rotateFlipType = rotateFlipType;
            m_ctmListViewItem = ctmListViewItem;

            // X3F以外の場合変更
            if (EmFileType.FOVb != fileInfo.FileType 
                && EmFileType.NON != fileInfo.FileType
                && EmFileType.NON != fileInfo.FileType
                && EmFileType.NON != fileInfo.FileType)
            {
                // For these files the whole adjustment-mode block, the X3F checkbox and the SPPA
                // selector are hidden, so that space is removed below.
                ctmDialogPanelBaseAdjustmentMode.Visible = false;
                ckbX3fSetting.Visible = false;
                this.ctmSppaSelectorH1.Visible = false;
                this.lblAdjustmentModeSetting.Visible = false;

                // コントロールを手前に持っていく
                ctmDialogPanelBaseOption.Top -= JPEG_HEIGHT_CORRECTIOM;
                lblOutputImageSize.Top -= JPEG_HEIGHT_CORRECTIOM;
                lblColorSpace.Top -= JPEG_HEIGHT_CORRECTIOM;
                lblOutputFileType.Top -= JPEG_HEIGHT_CORRECTIOM;
                lblJpegQuality.Top -= JPEG_HEIGHT_CORRECTIOM;
                ctmComboBoxOutputImageSize.Top -= JPEG_HEIGHT_CORRECTIOM;
                ctmComboBoxColorSpace.Top -= JPEG_HEIGHT_CORRECTIOM;
                ctmComboBoxOutputFileType.Top -= JPEG_HEIGHT_CORRECTIOM;
                ctmMultiSliderJpegQuality.Top -= JPEG_HEIGHT_CORRECTIOM;
                lblJpegValue.Top -= JPEG_HEIGHT_CORRECTIOM;

                ctmDialogPanelBaseDestination.Top -= JPEG_HEIGHT_CORRECTIOM;
                btnChoose.Top -= JPEG_HEIGHT_CORRECTIOM;
                txbChoose.Top -= JPEG_HEIGHT_CORRECTIOM;

                lblSpFileName.Top -= JPEG_HEIGHT_CORRECTIOM;
                txbFileName.Top -= JPEG_HEIGHT_CORRECTIOM;
                btnOk.Top -= JPEG_HEIGHT_CORRECTIOM;
                btnCancel.Top -= JPEG_HEIGHT_CORRECTIOM;

                // The form shrinks by the same 83 pixels so no empty band is left at the bottom.
                this.Height -= JPEG_HEIGHT_CORRECTIOM;

                // Size and color space cannot be chosen in this layout.
                ctmComboBoxOutputImageSize.Enabled = false;
                ctmComboBoxColorSpace.Enabled = false;

                // Replaces the output-type list with exactly two entries, JPEG first; setting
                // index 0 fires SelectedIndexChanged, which calls setExtension.
                ctmComboBoxOutputFileType.CtmRemove<ESavedlgFileType>();
                ctmComboBoxOutputFileType.CtmAdd<ESavedlgFileType>(ESavedlgFileType.E_SAVEDLG_OP_JPEG, "E_STR_SAVEDLG_OP_JPEG");
                ctmComboBoxOutputFileType.CtmAdd<ESavedlgFileType>(ESavedlgFileType.E_SAVEDLG_OP_8TIFF, "E_STR_SAVEDLG_OP_8TIFF");
                ctmComboBoxOutputFileType.SelectedIndex = 0;
            }
            else    // X3Fの場合の出力設定判定
            {
                // Receives the TAG_PICTUREQUALITYMODE value; it stays null when the tag read
                // fails.
                String sDataValue = null;
                EmReturn emRet;
                if (m_fileInfo.FileType == EmFileType.FOVi)
                {
                    // For X3I (frames in x3fDataList) the tag is read from the first frame's IFD,
                    // for the other types from the file info itself.
                    emRet = m_fileInfo.x3fDataList[0].IfdInfo.getTagValue(EmTagID.TAG_PICTUREQUALITYMODE, ref sDataValue);
                }
                else
                {
                    emRet = m_fileInfo.getTagValue(EmTagID.TAG_PICTUREQUALITYMODE, ref sDataValue);
                }
                // The double-size option is offered only when the tag read succeeds, the file
                // passes the type and version test, and the value is exactly "HI".
                if(emRet == EmReturn.OK)
                {
                    // バージョンヒストリー
                    // dp1Merrill 0x00040001
                    // ver 6.7.0 0x00040002
                    // sd1Merrill 0x00050001
                    // ver 6.9.2 0x00050002
                    if (((0x00040002u <= m_fileInfo.version)
                        && (EmFileType.FOVb == m_fileInfo.FileType))
                        || (EmFileType.NON == m_fileInfo.FileType) || (EmFileType.NON == m_fileInfo.FileType) || (EmFileType.NON == m_fileInfo.FileType))
                    {

                        if (sDataValue == "HI")
                        {
                            // 2倍
                            ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, "E_STR_SAVEDLG_OP_SUPERHI");
                            // m_stOutputImagesize holds the stored size choice as the decimal
                            // string of the enum value, so it is compared with that value turned
                            // into a string.
                            if (m_stOutputImagesize == ((int)ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE).ToString())
                            {
                                int iEnum = 0;
                                // Turns the enum back into its integer, so the selected index
                                // equals the enum value; this only matches the list when entries
                                // sit at indexes equal to their enum values.
                                int.TryParse(((int)ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE).ToString(), out iEnum);
                                ctmComboBoxOutputImageSize.SelectedIndex = iEnum;
                            }
                        }
                    }
                }

                // Hooked here so that any later check or enable change of the X3F checkbox
                // re-evaluates whether the SPPA selector is usable.
                ckbX3fSetting.CheckedChanged += ckbX3fSetting_CheckedChanged;
                ckbX3fSetting.EnabledChanged += ckbX3fSetting_EnabledChanged;

                // Starts from the group passed in by the caller, then lets changeSppaGroupControl
                // decide whether it can be changed.
                this.ctmSppaSelectorH1.bLastSetting = false;
                this.ctmSppaSelectorH1.eSelectedGroup = eSppaApd;
                changeSppaGroupControl();

            }

            // Text設定
            txbChoose.Font = new Font(lblColorSpace.Font.Name, txbChoose.Font.Size);

        }

        /// <summary>
        /// フォーム表示前に実行する処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void SaveImageDialogReview_Load(object sender, EventArgs e)
        {
            // Used to find the last directory separator in the source path.
            char[] splitChar = { Path.DirectorySeparatorChar };
            m_mainProcess = MainProcess.getInstance();
            int iLast = 0;

            // 拡張子変更時に利用するファイル名を設定する
            if (m_fileInfo.DuplicateImage)
            {

                // A duplicate image takes its base name and folder from FileNameBase instead of
                // FileName.
                m_sBase = Path.GetFileNameWithoutExtension(m_fileInfo.FileNameBase);
                iLast         = m_fileInfo.FileNameBase.LastIndexOfAny(splitChar);       // 最後のディレクトリの場所を判断する
                // Takes everything before the last separator as the default folder, e.g. a source
                // in folder D plus file F gives folder D; a path with no separator gives -1, which
                // Substring cannot take.
                txbChoose.Text = m_fileInfo.FileNameBase.Substring(0, iLast);
            }
            else
            {
                m_sBase = Path.GetFileNameWithoutExtension(m_fileInfo.FileName);
                iLast         = m_fileInfo.FileName.LastIndexOfAny(splitChar);           // 最後のディレクトリの場所を判断する
                txbChoose.Text = m_fileInfo.FileName.Substring(0, iLast);
            }

            // 拡張子を取得する
            setExtension();

            lblFileNameText.Text = Path.GetFileName(m_fileInfo.FileName);

            // For any save-place setting other than "0", the stored last folder replaces the
            // source folder, but only if it is non-empty and still exists.
            if ("0" != m_stgSavePlace)
            {
                string sLastDir = PreferenceManager.getSPhotoproXMLFileStringValue("SaveDlg/LastDirPath");

                if (sLastDir != "" &&
                    System.IO.Directory.Exists(sLastDir))
                {
                    txbChoose.Text = sLastDir;
                }

            }

            // An empty folder text leaves m_lastDirPath at whatever value it already had.
            if (txbChoose.Text != "")
            {
                m_lastDirPath = txbChoose.Text;
            }

            // The text added after the mode name: "-" followed by the custom name in custom mode,
            // nothing in auto or X3F mode.
            string surffix = "-";
            StringTxtData adjustModeStringTxt;
            
            if (EmFilterMode.AUTO_MODE == m_filterMode)
            {
                adjustModeStringTxt = Ui.Utilities.Utility.GetStringTxt4Control("E_STR_SAVEDLG_ADJ_AUTO");
                surffix = "";
                this.ckbX3fSetting.Enabled = true;

                // A stored ChkX3F value of "1" restores the checked state; the SPPA selector is
                // then re-evaluated.
                if ("1" == this.m_stChkX3b)
                {
                    this.ckbX3fSetting.Checked = true;
                    changeSppaGroupControl();
                }

            }
            else if (EmFilterMode.X3F_MODE == m_filterMode)
            {
                adjustModeStringTxt = Ui.Utilities.Utility.GetStringTxt4Control("E_STR_SAVEDLG_ADJ_X3F");
                surffix = "";
                // Disabling the checkbox fires EnabledChanged, which can enable the selector in
                // X3F mode; the next line disables it again, so this order matters.
                this.ckbX3fSetting.Enabled = false;
                this.ctmSppaSelectorH1.Enabled = false;
            }
            else
            {
                // Every mode other than AUTO_MODE and X3F_MODE, NON_MODE included, takes the
                // custom text and appends m_customName.
                adjustModeStringTxt = Ui.Utilities.Utility.GetStringTxt4Control("E_STR_SAVEDLG_ADJ_CUSTOM");
                surffix += m_customName;
                this.ckbX3fSetting.Enabled = true;
                if ("1" == this.m_stChkX3b)
                {
                    this.ckbX3fSetting.Checked = true;
                    changeSppaGroupControl();
                }
            }

            // Adds to the designer text instead of replacing it, so the label reads setting text,
            // mode name and suffix.
            lblAdjustmentModeSetting.Text += adjustModeStringTxt.Text;
            lblAdjustmentModeSetting.Text += surffix;

            // 画像サイズの設定
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_fileInfo);

            // While this request is queued behind running work (BUSY), OK stays disabled and Enter
            // is unhooked until MainProcess raises FuncBtnOkEnabledTrue.
            if (EReturnStatus.E_RTS_BUSY_ERROR == m_mainProcess.getRequestProcessExecute(E_RPEventID.E_RP_EVENT_SAVE_RUN, null))
            {

                // OKボタンを使用不可にする。
                btnOk.Enabled = false;

                // Unsubscribed in OnClosed, so MainProcess does not keep a handler on a closed
                // dialog.
                m_mainProcess.FuncBtnOkEnabledTrue += HandleBtnOkEnabledTrue;

                // 保存処理が終わるまでに、ENTERキーが押下されると、複数回保存処理が実行されるのを防止する為、一時的にEnterキーイベントを削除
                // ②チェックボックスとか、エンターを押したらOKボタンの処理が起動する。　重複起動の抑止
                EnterKeyDown -= new CtmDialog.EnterKeyEventHandler(btnOk_Click);
            }

            // Read only to find whether the source is read-only.
            FileAttributes atr = File.GetAttributes(m_fileInfo.FileName);

            // ★★★　相乗り版用処理
            if (m_fileInfo.DuplicateImage == true || (atr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                this.ckbX3fSetting.Enabled = false;
                this.ckbX3fSetting.Checked = false;
            }
        }
        
        /// <summary>
        /// Raised by MainProcess when the busy save request may run; it enables OK and adds the
        /// Enter handler that Load removed.
        /// </summary>
        private void HandleBtnOkEnabledTrue(object sender, EventArgs e)//OKボタンを使用可能にする。
        {
            // OKボタンを使用可能にする
            this.btnOk.Enabled = true;

            // 元の処理同様、Enterキーを押下した場合の処理を設定する
            this.EnterKeyDown += new CtmDialog.EnterKeyEventHandler(btnOk_Click);
        }

        #region=== コントロールのイベント ===

        /// <summary>
        /// 出力ファイルタイプのイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void cmbOutputFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the displayed file name's extension in step with the chosen output type.
            setExtension();
        }
 
        /// <summary>
        /// 拡張子を取得する処理
        /// </summary>
        private void setExtension()
        {
            // The selected index is compared directly with ESavedlgFileType values, so list order
            // must follow the enum's integer values.
            int format = ctmComboBoxOutputFileType.SelectedIndex;

            switch( format )
            {
              case (int)ESavedlgFileType.E_SAVEDLG_OP_8TIFF:
              case (int)ESavedlgFileType.E_SAVEDLG_OP_16TIFF:
                  m_extension = EXTENSION_TIFF;
                  break;
              default:
                  // Any other index, including -1 when nothing is selected, gives JPEG.
                  m_extension = EXTENSION_JPEG;
                  break;
            }
            
            // ファイル名＋拡張子の表示にする
            txbFileName.Text = m_sBase + m_extension;
        }

        #endregion
        
        #region=== IFD設定の作成 ===
        /// <summary>
        /// IFD設定の作成を行う
        /// </summary>
        /// <param name="ifd">出力IFD</param>
        protected override void getIfdSetting(ref Ifd ifd)
        {
            //　基底クラスの処理
            base.getIfdSetting(ref ifd);
            
            //　調整モード
            IfdEntry ifdEntry = new IfdEntry();
            // Stays null for NON_MODE or any other mode, and then no tag is added.
            String emFilterModeStr = null;
            switch (m_filterMode)
            {
                case EmFilterMode.AUTO_MODE:
                    emFilterModeStr = "Auto";
                    break;
                case EmFilterMode.CUSTOM_MODE:
                    emFilterModeStr = "Custom";
                    break;
                case EmFilterMode.X3F_MODE:
                    emFilterModeStr = "RAW";
                    break;
            }
            if (!String.IsNullOrEmpty(emFilterModeStr))
            {
                // Adds the mode word as an ASCII entry under the tag id written here, after the
                // base class entries.
                BusinessLogic.AddIfdEntryAscii(ifd, (EmTagID)0x00080015, emFilterModeStr);
            }
        }
        #endregion

        #region=== ＯＫボタンとキャンセルボタン ===

        /// <summary>
        /// ＯＫボタンのイベント処理
        /// </summary>
        private bool btnOk_ClickEvent()
        {
            //-------------------------------------------------------------------
            // 起動時チェック
            //-------------------------------------------------------------------
            if (!System.IO.File.Exists(m_fileInfo.FileName))
            {
                // The source vanished after the dialog opened, so an error is shown and the dialog
                // is cancelled.
                var ok = new MessageBoxDialogOK(StringTextEnums.E_STR_MESSAGEDLG_OPEN_ERROR.ToString());
                ok.ShowDialog();
                ok.Dispose();

                btnCancel_ClickEvent();
                return false;
            }

            // ファイル名が変則でないかチェックを行う。
            m_txbFileName = changeMakeFileName(txbFileName.Text);
            // null comes only from a backslash in the name; an empty name returns "" and is
            // accepted here.
            if (m_txbFileName == null)
            {
                // 指定されたファイル名が異常な為、警告を出して保存ボタンを押さなくする
                var ng = new MessageBoxDialogOK(StringTextEnums.E_STR_MESSAGEDLG_FILENAME_ERROR.ToString());
                ng.ShowDialog();
                ng.Dispose();

                return false;
            }


            // 保存するプログレスダイアログへの要求引数を作成する
            E_RPProgressStatusDialogSave eProgStDlgSaveEvent = E_RPProgressStatusDialogSave.E_RP_PROGRESS_STATUS_DIALOG_SAVE_NORMAL;
            // For a rotation the saved image is a rotated copy of the preview, and the progress
            // dialog gets the OTHER save event.
            if (RotateFlipType.RotateNoneFlipNone != m_rotateFlipType)
            {
                // 画像をプレビュー用をもつ FileInfoクラスから画像クラス取得
                Image	selectimage = null;
                // selectimage is then rotated in place, so it must not be null after this call.
                m_mainProcess.getPreviewImage(m_fileInfo, ref selectimage);

                // その画像クラスを Rotate処理
                selectimage.RotateFlip(m_rotateFlipType);

                // 保存画像に上書きして保存処理へ飛ばす
                m_image = selectimage;

                // プログレスバー処理へ飛ばす
                eProgStDlgSaveEvent = E_RPProgressStatusDialogSave.E_RP_PROGRESS_STATUS_DIALOG_SAVE_OTHER;
            }

            //-------------------------------------------------------------------
            // 入力判定
            //-------------------------------------------------------------------
            DialogResult	ret = DialogResult.Cancel;
            // The progress dialog takes a list; here it always holds only the single item passed
            // to the constructor.
            List<CtmListViewItem> vSelItem = new List<CtmListViewItem>();

            vSelItem.Add(m_ctmListViewItem);

            //-------------------------------------------------------------------
            // IFDを作成
            //-------------------------------------------------------------------

            Ifd ifd = new Ifd();

            //　継承後のテーブル追加＆バージョン更新
            getIfdSetting(ref ifd);

            //　反映したワグリ設定を行う
            bool bX3fCorrect = false;
            IfdEntry ifdEntry = new IfdEntry();

            // The X3F flag entry is written only when the checkbox is enabled and checked and
            // there are adjustment parameters; otherwise bX3fCorrect stays false.
            if( ckbX3fSetting.Enabled && ckbX3fSetting.Checked
                && m_clAdjustParam != null)
            {
                // ONでアクティブ
                bX3fCorrect           = true;

                ifdEntry.Value.Add((ushort) 0x0001);
                ifdEntry.fieldType = EmFieldType.SHORT;
                ifdEntry.tagId     = 0x10000004;
                ifd.addEntry(ifdEntry);
            }


            //------------------------------------------
            //　隅付コピーライト表示処理分岐（画像設定）
            //------------------------------------------
            ushort uCopyrightSave = 0;
            // Unlike the X3F flag, this entry is always written, with 1 when
            // CommonPreference.bCopyrightSave is set and 0 otherwise.
            if (CommonPreference.bCopyrightSave)
            {
                // ONで有効
                uCopyrightSave = 0x0001;
            }
 
            // A new entry is needed; the one above may already have been added to the IFD.
            ifdEntry = new IfdEntry();
            ifdEntry.Value.Add(uCopyrightSave);
            ifdEntry.fieldType = EmFieldType.SHORT;
            ifdEntry.tagId     = 0x10000006;
            ifd.addEntry(ifdEntry);

            //-------------------------------------------------------------------
            // ダイアログを自分を最前面に持っていく。
            //-------------------------------------------------------------------
            if (Owner != null)
            {
                // Activates the owner window before the folder check and the progress dialog.
                Owner.Activate();
            }

            // Checked after the IFD is built; returning false keeps this dialog open so the user
            // can fix the folder.
            if (System.IO.Directory.Exists(txbChoose.Text) == false)
            {
                //　指定されたフォルダが存在しなかった為アラート表示
                var ok = new MessageBoxDialogOK(StringTextEnums.E_STR_MESSAGEDLG_SAVEDLG_NOT_EXIST.ToString());
                ok.ShowDialog(this);
                ok.Dispose();

                return false;
            }

            // Hidden, not closed, so it can own the progress dialog and still set DialogResult and
            // close later.
            this.Hide();

            ClassAdjustmentParameters clAdjustParam = m_clAdjustParam;
            if (clAdjustParam != null)
            {
                // The progress dialog works on a clone, so later changes to the parameters do not
                // affect the copy held here.
                clAdjustParam = (ClassAdjustmentParameters)clAdjustParam.clone();
            }

            m_lastDirPath = txbChoose.Text;

            // The custom name is passed twice, and true asks the progress dialog to show the info
            // bar.
            ProgressStatusDialogSaveImage dlg = new ProgressStatusDialogSaveImage(vSelItem,
                                                                                  m_lastDirPath,
                                                                                  ifd,
                                                                                  m_filterMode,
                                                                                  m_extension,
                                                                                  bX3fCorrect,
                                                                                  m_imageThumb,
                                                                                  m_txbFileName,
                                                                                  m_customName,
                                                                                  m_customName,
                                                                                  true,//InfoBar表示を行う。
                                                                                  clAdjustParam,
                                                                                  this.ctmSppaSelectorH1.eSelectedGroup,
                                                                                  m_image,
                                                                                  eProgStDlgSaveEvent,
                                                                                  Owner);

            var mainWindow = LanveNor.MainWindow.GetInstance();
            // The main window's isShowDialog flag is true only while the progress dialog is open.
            mainWindow.isShowDialog = true;

            ret = dlg.ShowDialog(this);

            mainWindow.isShowDialog = false;
            if (ret == DialogResult.OK)
            {
                // Built from folder, separator, cleaned name and extension; the result is compared
                // with the source path below.
                saveFileName = BusinessLogic.MakeSaveFileName(m_lastDirPath + Path.DirectorySeparatorChar, m_txbFileName, m_extension);

                // 上書き保存時はファイルサイズの再取得をする必要がある
                if (m_fileInfo.FileName == saveFileName)
                {
                    var fileInfo = new System.IO.FileInfo(saveFileName);

                    // If the source file was overwritten, its stored size is refreshed from disk
                    // when it changed.
                    if (fileInfo.Length != (long)m_fileInfo.fileSize)
                    {
                        m_fileInfo.fileSize = (uint)fileInfo.Length;

                    }
                }
            }
            
            // Preferences below are saved whether the save succeeded or was cancelled.
            dlg.Dispose();
            
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath",
                                                       txbChoose.Text,
                                                       true);

            // プロダクトポカヨケ
            PreferenceManager.setSPhotoproXMLFileValue( "SaveDlg/SppaSelectGroup",
                                                       ((int)this.ctmSppaSelectorH1.eSelectedGroup).ToString(),
                                                        true);

            vSelItem.Clear();

            // Passes the progress dialog's result on to the caller.
            DialogResult = ret;

            // true even when the progress dialog was cancelled, since the dialog is done either
            // way and btnOk_Click closes it.
            return true;
        }

        /// <summary>
        /// Returns null for a name containing a backslash; otherwise it encodes the other invalid
        /// file-name characters and drops any extension, e.g. "a:b.jpg" becomes "a%003Ab.jpg" and
        /// then "a%003Ab".
        /// </summary>
        String changeMakeFileName(String txbFileName)
        {

            String txbString = txbFileName;

            if (txbString != "")
            {
                // Path禁区文字
                if (-1 != txbString.IndexOfAny(new char[] { '\\' }))
                {
                    // A backslash rejects the name outright, so the backslash removal below never
                    // finds one.
                    return null;
                }

                // ファイル名禁区文字
                if (-1 != txbString.IndexOfAny(new char[]{ '\\', '/', ':', '*', '?', '\"', '<', '>' , '|' }))
                {
                    txbString = txbString.Replace(@"\", "");
                    // "/" is encoded before GetFileNameWithoutExtension, so that call cannot cut
                    // off a part of the name as a folder.
                    txbString = txbString.Replace("/"   , "%002F");
                    txbString = txbString.Replace(":"   , "%003A");
                    txbString = txbString.Replace("*"   , "%002A");
                    txbString = txbString.Replace("?"   , "%003F");
                    txbString = txbString.Replace("\""  , "%0022");
                    txbString = txbString.Replace("<"   , "%003C");
                    txbString = txbString.Replace(">"   , "%003E");
                    txbString = txbString.Replace("|"   , "%007C");
                }

                // The extension is dropped because it is set separately from the output type
                // through m_extension.
                txbString = Path.GetFileNameWithoutExtension(txbString);
            }
            return txbString;
        }

        /// <summary>
        /// クローズイベント
        /// </summary>
        /// <param name="e">引数</param>
        protected override void OnClosed(EventArgs e)
        {
            // Removes the handler added in Load while the save was busy; removing one that was
            // never added has no effect.
            m_mainProcess.FuncBtnOkEnabledTrue -= HandleBtnOkEnabledTrue;

            base.OnClosed(e);
        }
        
        /// <summary>
        /// SPPAバリュエーション切替処理
        /// </summary>
        private void changeSppaGroupControl()
        {
            // The selector can only be enabled in X3F mode or when the X3F checkbox is both
            // enabled and checked; the file must also pass the type and version test below.
            if (  (this.m_filterMode == EmFilterMode.X3F_MODE) ||
                  (this.ckbX3fSetting.Enabled && this.ckbX3fSetting.Checked))
            {
                // X3fRAW調整
                if ((
                      (EmFileType.FOVb == m_fileInfo.FileType &&
                       0x00040002u <= m_fileInfo.version) ||   //ver 6.7.0　　0x00040002
                      (EmFileType.NON == m_fileInfo.FileType) ||                           //ver 6.9.2 　 0x00800003の時の0x00050002の為、0x00040002以上と仮定
                      (EmFileType.NON == m_fileInfo.FileType) ||                           //ver 6.9.2　　0x00800006の時の0x00050002の為、0x00040002以上と仮定
                      (EmFileType.NON == m_fileInfo.FileType))                           //ver 6.9.2　　0x00800009の時の0x00050002の為、0x00040002以上と仮定
                    )
                {
                    // Allowed for FOVb with version at least 0x00040002, or for type NON; e.g.
                    // FOVb with version 0x00040001 stays disabled.
                    this.ctmSppaSelectorH1.Enabled = true;
                }
                else
                {
                    this.ctmSppaSelectorH1.Enabled = false;
                }
            }
            else
            {
                this.ctmSppaSelectorH1.Enabled = false;
            }
        }
        
        /// <summary>
        /// OKボタンの実施判定
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントパラメータ</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Preferences are written and the dialog closed only when btnOk_ClickEvent returns
            // true; on a validation failure the dialog stays open.
            if (btnOk_ClickEvent())
            {                
                //------------------------------------------
                //　環境設定への記録
                //------------------------------------------
                //　保存ダイアログの環境設定パネルからの取得を行う
                setSaveDlgPreference();

                //　X3F関連
                if (ckbX3fSetting.Enabled)
                {
                      // ONで有効
                    PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/ChkX3F",
                                                              (ckbX3fSetting.Checked) ? ("1") : ("0"),
                                                               true);

                }
                

                // プロダクトポカヨケ
                    if (this.ctmSppaSelectorH1.Enabled)
                    {
                        // Saved a second time here, but only while the selector is enabled;
                        // btnOk_ClickEvent already saved it without that condition.
                        PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup",
                                                                    ((int)this.ctmSppaSelectorH1.eSelectedGroup).ToString(),
                                                                    true);
                    }

                // Called only after preferences are saved; OnClosed then unsubscribes from
                // MainProcess.
                Close();

            }
        }
        
        /// <summary>
        /// Access ワグリ調整を行うをクリックしたときのイベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">チェンジイベント</param>
        private void ckbX3fSetting_CheckedChanged(object sender, Ui.Control.CtmCheckBox.CheckBoxEventArgs e)
        {
            // Re-evaluates the SPPA selector whenever the X3F checkbox is toggled.
            changeSppaGroupControl();
        }

        private void ckbX3fSetting_EnabledChanged(object sender, EventArgs e)
        {
            // Also runs when Load disables the checkbox, so the selector follows the checkbox's
            // enabled state.
            changeSppaGroupControl();
        }
        #endregion
    }
}
