/*
 * Holds part of the review window form: state fields for rulers, dragging, zoom, palette links and
 * menu items, plus the handlers that rotate, rate and label the file under review. Rotation picks,
 * by file type and stored orientation, between rewriting an orientation tag in place and saving a
 * turned copy through a dialog. The in-place path writes the tag through the main process, using a
 * one-entry IFD built by setIfdTagHead, and then asks for a re-develop. After a successful turn,
 * the thumbnail and quick-check views are turned as well, and with display sync on the partner
 * item's file and view are turned too. MainWindow's isShowDialog flag is raised while a save
 * dialog is open.
 */
namespace LanveNor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using LanveNor.Common;
    using LanveNor.Main.MainProcess;
    using static LanveNor.Main.MainProcess.CancelManager;
    using LanveNor.Manager.ImageProcessingManager;
    using LanveNor.Manager.FileIOManager;
    using LanveNor.Ui.Common;
    using LanveNor.Ui.Forms;
    using LanveNor.Ui.Control;
    using LanveNor.Ui.View;
    using LanveNor.Ui.Guide;

    /// <summary>
    /// レビューウィンドウ
    /// </summary>
    public partial class ReviewWindow : Form
    {
        #region 定数定義
        private const Int32 m_iRulerInLinePos = 14;


        private const Int32 m_iLargeScalePos = 1;

        private const Int32 m_iSmallScalePos = 9;

        #endregion

        private ERulerMode m_eRulerMode = ERulerMode.E_RULER_MODE_OFF;

        private Image m_ImageRulerUpper = null;

        private Image m_ImageRulerLeft = null;

        private float m_fOldMagnificationUpper = 1.0f;

        private float m_fOldMagnificationLeft = 1.0f;

        private int m_iOldCalX = 0;

        private int m_iOldCalY = 0;

        private float m_oldRatio = 0.0f;

        private ushort m_TrimL = 0;
        private ushort m_TrimT = 0;
        private uint uiDevelopingDesignationPre = 0;

        /// <summary>
        /// PictBoxでのマウスイベントパラメータ
        /// </summary>
        private System.Windows.Forms.MouseEventArgs m_mNewMouseArgs = null;

        private bool m_bDragged = false;

        private bool m_bRequestDragged = false;

		#region private member
		private bool m_bRequestDraggedSC = false;

        private bool m_bRequestDraggedSCClick = false;

		private int tempCachWidth = 0;
		private int tempCachHeight = 0;
		private PictureBox m_PictFromCover = null;
		private float iNowX;

        private float iNowY;

        private float m_topDiffX = 0.0f;

        private float m_topDiffY = 0.0f;

        private ProgressStatusDialogRevWindowFullRes m_dialogFullRes = null;
        private Boolean btnX3fSaveDisable = false;

        private EColorMode m_ePrevColorMode = EColorMode.E_COLOR_MODE_STANDARD;
        private ClassAdjustmentParameters m_AdjustParamForToneCurve;
		#endregion
		#region 内部定数



        #endregion

        #region member


        private Boolean m_FirstRequestDone = false;

        private Boolean m_bActiveUninitialized = true;

        private Boolean m_PaletteInitialized = false;




        private Boolean is_close = false;
        private Boolean is_cmbZoom = false;
        private Boolean is_zoomMove = false;


        /// <summary>
        /// Drag state: whether a drag is running, which mouse button started it, and its origin in
        /// double precision.
        /// </summary>
        private Boolean IsDragging = false;
        private MouseButtons DraggingButton = MouseButtons.None;
        private double OriginX = 0.0, OriginY = 0.0;
        private funcCancelPtr m_funcCancelCallBack;
        /// <summary>
        /// Created empty with the form, so code can add frame numbers without a null check.
        /// </summary>
        private List<int> m_x3fTargetFrameNumList = new List<int>();
		#endregion

		#region パレットパネル連携用

		// パレット→レビューパネルガイドパネルへのパラメータバックアップ

        // パレットパネル→レビューウィンドウ　毎回の処理で登録されるアドレス


        String prevFileName = null;

        PaletteDialog1 palette1 = null;

        AdjustModePanel pnlAdjustMode = null;

        /// <summary>
        /// 現在選択中のパレットのｓｓｐファイルIndex値
        /// </summary>
        short m_ssEProcessMode = (short)EProcessMode.E_PROCESS_MODE_COLOR;


        #endregion

        #region マネージャ・プロセス連携用

        Boolean m_bManualResize = false;

		/// <summary>
		/// パレットのフィルターモード
		/// </summary>
		private EmFilterMode mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;

        #endregion

        #region guiデータ定義
        /// <summary>
        /// 調整パラメータ(ルーペ用保持変数)
        /// </summary>
        private ClassAdjustmentParameters m_AdjustParamLoupe = null;
        /// <summary>
        /// 動作Mode
        /// </summary>
        private EProcessMode m_PrevProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;

        #endregion

        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustX3fG1;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustX3fG2;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustX3fG3;
        private Image m_imgBW;
        private Image m_imgMark;
        private Image m_imgLock;
        private Image m_imgNonBW;
        private Image m_imgNonMark;
        private Image m_imgNonLock;
        private ClassAdjustmentParameters m_clsAdjustParam_forCaptReset;
        private Boolean m_isFinalizeCalled;



        
        private Boolean m_isChangingOwner = false;
        private GeneralPurposeControl iconMark;
        private GeneralPurposeControl iconLock;
        private GeneralPurposeControl iconBW;
        private GeneralPurposeControl iconR1;
        private GeneralPurposeControl iconR2;
        private GeneralPurposeControl iconR3;
        private GeneralPurposeControl iconR4;
        private GeneralPurposeControl iconR5;
        private GeneralPurposeControl iconCL;
        private Boolean m_bAdjustParamCustomBackupColor = false;
        private Boolean m_bAdjustParamCustomBackupBw = false;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mX3fSettingG1;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mX3fSettingG2;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mX3fSettingG3;
        private CtmListViewItem m_clsItemBackup = null;
        private Boolean m_bAfterShownEvent = false;
        private string m_tmpPath = "";



        private FileSystemWatcher m_RevItemWatcher;



        private Boolean m_isCalledFromXE = false;

        private bool m_bPrevZoomDeveloping = false;
        private bool m_bHistogramUpdateOnZoom;
        private bool m_bHistogramUpdate;
        private bool m_bLoupeLockActiveRelease = false;
        private System.Windows.Forms.Timer m_DisplayLoupeWarningTimer = null;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;

        private System.ComponentModel.IContainer components = null;

        #region 画面部品
        private MenuStrip menuStrip;
        private LanveNor.Ui.Control.CtmToolStripMenuItem menuFile;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mNewReview;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSaveData;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mInfo;
        private LanveNor.Ui.Control.CtmToolStripMenuItem menuEdit;
        private LanveNor.Ui.Control.CtmToolStripMenuItem menuDisp;
        private LanveNor.Ui.Control.CtmToolStripMenuItem menuAdjut;
        private LanveNor.Ui.Control.CtmToolStripMenuItem menuHelp;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mHelpBRIREREL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAboutBRIREREL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mUpdateBRIREREL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustX3f;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSWN;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustAuto;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustCustom;
        private ToolStripSeparator toolStripSeparator1;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjuctDispWarning;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustDispPalete;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrevImage;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mNextImage;
        private ToolStripSeparator toolStripSeparator2;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupe;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeSmall;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeMiddle;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeLarge;
        private ToolStripSeparator toolStripSeparator3;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispRuler;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRotateR;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRotateL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mMark;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRate;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateOne;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateTwo;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateThree;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateFour;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateFive;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRateNone;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabel;
        public LanveNor.Ui.Control.CtmToolStripMenuItem mLabelRed;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabelYellow;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabelGreen;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabelBlue;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabelPurple;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLabelNone;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mLock;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDelete;
        private ToolStripSeparator toolStripSeparator4;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mX3fSetting;
        private ToolStripSeparator toolStripSeparator5;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mImport;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mExport;
        private ToolStripSeparator toolStripSeparator6;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrinterSetting;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrint;
        private ToolStripSeparator toolStripSeparator7;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mClose;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mExit;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mUndo;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRedo;
        private ToolStripSeparator toolStripSeparator8;
        private ContextMenuStrip contextMenuStripPictureBox;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mNewReviewConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSaveDataConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeSizeConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispZoomSameSizeConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispZoomFitConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom25;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom50;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom200;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom400;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrintConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeSmallConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeMiddleConText;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDispLoupeLargeConText;
        private CtmRulerPanel pnlRulerUpper;
        private CtmRulerPanel pnlRulerLeft;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAdjustDispGuide;
        #endregion

        /// @param[in]  value    IFDタグのValue
        public Ifd setIfdTagHead(UInt32 tagHead, UInt32 value)
        {
            // Builds a one-entry IFD that holds a single 32-bit LONG value under tagHead.
            // rotateFileFunc passes the result, together with the changed file info, to
            // setImageHeaderInfo so the header tag is written. The uint head-rotation value
            // selects this overload.
            Ifd ifd = new Ifd();
            IfdEntry ifd_entry = new IfdEntry();
            // Under the TIFF IFD layout, count is the number of values, so it must stay 1 while
            // exactly one value is added below.
            ifd_entry.count = 1;
            ifd_entry.fieldType = EmFieldType.LONG;
            ifd_entry.tagId = tagHead;
            ifd_entry.Value.Add(value);
            ifd.addEntry(ifd_entry);
            return ifd;
        }
        /// <summary>
        /// Same as the overload above, but stores a 16-bit SHORT. The argument's static type picks
        /// the overload, so the ushort TAG_ORIENTATION value in rotateFileFunc lands here and the
        /// uint head rotation lands above.
        /// </summary>
        public Ifd setIfdTagHead(UInt32 tagHead, UInt16 value)
        {
            Ifd ifd = new Ifd();
            IfdEntry ifd_entry = new IfdEntry();
            ifd_entry.count = 1;
            ifd_entry.fieldType = EmFieldType.SHORT;
            ifd_entry.tagId = tagHead;
            ifd_entry.Value.Add(value);
            ifd.addEntry(ifd_entry);
            return ifd;
        }
        #region クイックチェック時の回転反転処理
        /// <summary>
        /// Turns the file under review by one step. Only Rotate90FlipNone counts as adding;
        /// Rotate270FlipNone or any other value passes false as isAddition. If the shown image
        /// check passes and eRotate is already present in the current adjustment parameters, it
        /// returns before touching the file. Otherwise it ends with UpdateAllItemInfo, whether the
        /// turn succeeded, failed or was cancelled.
        /// </summary>
        public void rotateFileFunc(RotateFlipType rotateFlipType)
        {
			if (m_mainProcess.checkFuncImage() == true)
            {
                // An eRotate already set in the current parameters stops the method here, so
                // neither the file nor the views are changed and UpdateAllItemInfo is not called.
                if (SetAdjustmentParameters.IsFieldPresents(m_mainProcess.CurrentAdjustParam, EAdjustmentParameters.E_FID_eRotate))
                {
                    return;
                }
            }

            uint OrientationInfo = (uint)0;
            ushort OrientationInfoJPEG = (ushort)0;
            bool isAddition = rotateFlipType == RotateFlipType.Rotate90FlipNone;// 方向加算か
            // Set once the tag write succeeds or the turned copy is saved; the views below follow it.
            bool isRotated = false;
            //  Fovb & JPEG
            OrientationInfoJPEG = 0;
            // The return code is ignored, and the value was set to 0 just above. If the read
            // leaves it at 0, the test below sends JPEG, TIFF and DNG files to the save dialog.
            // Because && binds tighter than ||, FOVb and FOVi take the tag-rewrite path at any
            // orientation.
            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref OrientationInfoJPEG);

			//（FOVb orJPEG）&& 回転タグあり→メイン＋メタファイルを書き換える
			if ((EmFileType.FOVb == imageFileInfo.FileType || EmFileType.FOVi == imageFileInfo.FileType) ||
				(EmFileType.JPEG == imageFileInfo.FileType || EmFileType.TIFF == imageFileInfo.FileType ||
				(EmFileType.FOVb == imageFileInfo.FileType || EmFileType.DNG == imageFileInfo.FileType)) && OrientationInfoJPEG != 0)
            {
                //  FOVb
                if (EmFileType.FOVb == imageFileInfo.FileType || EmFileType.FOVi == imageFileInfo.FileType)
                {
                    #region 歯抜けMap対応　レビューウィンドウ回転時のプレビュー上方への画像移動部対応
                    // Clears the zoomed image before the head rotation changes, so no zoomed image
                    // from before the turn is kept.
                    pictBox.ClearZoomImage();

                    // If the head-rotation tag cannot be read, nothing is written and isRotated
                    // stays false, so the views below are not turned. The re-develop request after
                    // this branch is still sent.
                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref OrientationInfo) == EmReturn.OK)
                    {
                        // When the item's Rotate flag is set, the value just read is written back
                        // as it is instead of being advanced.
                        if (!Item.Rotate)
                        {
                            OrientationInfo = BusinessLogic.GetRotateNextValueFOVb(OrientationInfo, isAddition);

                        }
                        // The header is written through the main process only after the in-memory
                        // tag was set. OrientationInfo is a uint, so setIfdTagHead builds a LONG
                        // entry here.
                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, OrientationInfo) == EmReturn.OK)
                        {
                            Ifd ifd = setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, OrientationInfo);
                            m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);

                            // Converts the stored FOVb head value into the eRotate form kept in
                            // m_AdjustParam.
                            this.m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstFOVb(OrientationInfo);
                            // The eRotate bit marks eRotate as present in the adjustment
                            // parameters. The re-develop request below depends on the parameters
                            // carrying the new rotation.
                            SetAdjustmentParameters.SetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_eRotate);
                            // Turns the picture box image at once with the same RotateFlipType,
                            // before any re-developed image arrives.
                            pictBoxImageRotate(rotateFlipType);
                            isRotated = true;
                        }
                    }
                    #endregion
                }
                //	DNG or JPEG or tiff or X3FまたはDNG
                else
                {
                    #region  歯抜けMap対応 レビューウィンドウ回転時のプレビュー上方への画像移動部対応

                    // FOVb files always take the branch above, so in this branch only DNG clears
                    // the zoom image; JPEG and TIFF keep it.
                    if (EmFileType.FOVb == imageFileInfo.FileType || EmFileType.DNG == imageFileInfo.FileType)
                    {
                        pictBox.ClearZoomImage();
                    }

                    // Steps the non-zero orientation value in the isAddition direction. The value
                    // is a ushort, so the IFD built below uses the SHORT overload.
                    OrientationInfoJPEG = BusinessLogic.GetRotateNextValueJPEG(OrientationInfoJPEG, isAddition);

                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, OrientationInfoJPEG) == EmReturn.OK)
                    {
                        Ifd ifd = setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, OrientationInfoJPEG);
                        m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);

						// Same bookkeeping as the FOVb branch, but through the JPEG orientation
						// mapping.
						this.m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstJPEG(OrientationInfoJPEG);
						SetAdjustmentParameters.SetFieldPresents(this.m_AdjustParam, EAdjustmentParameters.E_FID_eRotate);
						pictBoxImageRotate(rotateFlipType);
						isRotated = true;
                    }
                    #endregion
                }
                //ImageProcessによる再現像リクエスト
                if (m_AdjustParam.uiDevelopingDesignation == (uint)E_DecisionProcessType.DECISION_OFF)
                {
                    // Both values of uiDevelopingDesignation lead to the same palette re-develop
                    // request with the same flag. The request is sent whether or not the tag write
                    // above succeeded.
                    this.getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, true);
                }
                else
                {
                    this.getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, true);
                }
            }
            //ファイル読込所属先がMainWindowの場合
            //実体の回転ファイルか
            //  FOVb
            else
            {
                // Files outside the tag-rewrite path, including JPEG, TIFF or DNG files with no
                // orientation value, are turned by saving a rotated copy. The dialog receives this
                // item's file info, the rotation and the list item.
                SaveImageDialogReview sv = new SaveImageDialogReview(this.m_item.imageFileInfoItem.imageFileInfo, rotateFlipType, this.m_item);
                // Raised while the modal dialog is open. It is lowered after the whole if/else, on
                // this path and on the tag path alike.
                MainWindow.GetInstance().isShowDialog = true;

                // Only OK counts as a turn. On cancel, isRotated stays false and the thumbnail and
                // quick-check views keep their orientation.
                if (System.Windows.Forms.DialogResult.OK == sv.ShowDialog(this))
                {
                    MainWindow main = MainWindow.GetInstance();
                    if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG
                        || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                    {
                        //同一ファイルへの上書きがされたかの判断（ホントは上書き保存以外でもこの分岐に入る）
                        if (this.m_item.FileName == sv.saveFileName)
                        {
                            //同一ファイルが再度読み込まれた時の再表示処理
                            //ここまでの処理でファイル情報リストが更新されてるので再度ファイルをロードして再現像する
                            main.ReloadReviewWindowSameFile(this.m_item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF);
                        }
                    }

                    //UI更新
                    main.folderRedisplayProvisional(sv.saveDirPath);//更新先のフォルダが現在表示しているフォルダと異なる可能性がある
                    isRotated = true;
                }
                // Disposed after the result has been read, whether the dialog returned OK or not.
                sv.Dispose();
            }

            // Lowered on both paths; on the tag-rewrite path it was never raised, so this has no
            // effect there.
            MainWindow.GetInstance().isShowDialog = false;

            #region クイックチェックへの反映

            // The thumbnail and quick-check views are rotated only when the item's Rotate flag is
            // not set and the file was turned above: not when the dialog was cancelled or the tag
            // write failed.
            if (!Item.Rotate && isRotated)
            {
                // A null thumbnail skips every quick-check and partner update below, even when the
                // file itself was turned.
                if (m_item.imageFileInfoItem.imageThumb != null)
                {
                    m_item.imageFileInfoItem.imageThumb.RotateFlip(rotateFlipType);
                    // The list's thumbnail cache is rebuilt so the list shows the turned
                    // thumbnail.
                    m_clv.thumbnailCacheRebuild();

                    CtmListViewItem currentListItem = null;
                    CtmListViewItem otherListItem = null;

                    bool isMainlist = false;
                    bool isSublist = false;

                    // The main quick-check view is turned only when exactly one list item is
                    // selected and its file info compares equal to this window's.
                    if (m_clv.SelectedItems.Count == 1)
                    {
                        currentListItem = m_clv.SelectedItems[0]; //履歴が連続して表示されてる中でのクイックチェック＝選択状態はSelectedItems.Countが１
                        if (currentListItem.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                        {
                            isMainlist = true;
                            isSublist = false;
                            MainWindow main = MainWindow.GetInstance();
                            main.RotateQuickCheckImage(rotateFlipType);
                        }
                    }

                    // An OtherFocusIndex of -1 means there is no other-focus item. Otherwise that
                    // item is compared the same way, and a match turns the sub quick-check view.
                    // If both items match, the flags end with isSublist true and isMainlist false.
                    if (MainWindow.GetInstance().getCtmListView.OtherFocusIndex != -1)
                    {
                        otherListItem = MainWindow.GetInstance().getCtmListView.Items[MainWindow.GetInstance().getCtmListView.OtherFocusIndex]; //別フォーカス項目＝選択状態はSelectedItems.Countが0
                        if (otherListItem.imageFileInfoItem.imageFileInfo == m_item.imageFileInfoItem.imageFileInfo)
                        {
                            isMainlist = false;
                            isSublist = true;
                            MainWindow main = MainWindow.GetInstance();
                            main.RotateQuickCheckImageSub(rotateFlipType);
                        }
                    }
                    // With display sync on, a selected item and an other-focus item must both
                    // exist, and one of them must be this window's file. The other one becomes
                    // partnerItem, and its quick-check view and file are turned in the same
                    // direction.
                    if (MainWindow.GetInstance().isDisplaySync)
                    {
                        if (currentListItem != null && otherListItem != null && (isMainlist || isSublist))
                        {
                            MainWindow main = MainWindow.GetInstance();
                            CtmListViewItem partnerItem = null;
                            // The flags are set so that exactly one is true here, so partnerItem
                            // is always assigned before it is used below.
                            if (isMainlist)
                            {
                                partnerItem = otherListItem;
                                main.RotateQuickCheckImageSub(rotateFlipType);
                            }
                            if (isSublist)
                            {
                                partnerItem = currentListItem;
                                main.RotateQuickCheckImage(rotateFlipType);
                            }

                            // This local hides the imageFileInfo member for the rest of the block,
                            // so every check and write below acts on the partner's file, not this
                            // window's.
                            ImageFileInfo imageFileInfo = partnerItem.imageFileInfoItem.imageFileInfo;

                            OrientationInfoJPEG = 0;
                            // As above, the read result is ignored, and a value left at 0 sends
                            // JPEG, TIFF and DNG partners to the save dialog.
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref OrientationInfoJPEG);

                            // Grouped as the earlier check: FOVb and HPR always take the
                            // tag-rewrite path, JPEG, TIFF and DNG only with a non-zero JPEG
                            // orientation; others go to the save dialog.
                            if ((EmFileType.FOVb == imageFileInfo.FileType || EmFileType.NON == imageFileInfo.FileType) || (EmFileType.JPEG == imageFileInfo.FileType || EmFileType.TIFF == imageFileInfo.FileType ||
                                 (EmFileType.FOVb == imageFileInfo.FileType || EmFileType.DNG == imageFileInfo.FileType))
                                 && OrientationInfoJPEG != 0)
                            {
                                //  FOVb
                                if (EmFileType.FOVb == imageFileInfo.FileType || EmFileType.NON == imageFileInfo.FileType)
                                {
                                    // For FOVb or NON partners, the head-rotation tag is stepped
                                    // with this window's isAddition value. A failed read or write
                                    // leaves the partner's file and thumbnail unchanged.
                                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref OrientationInfo) == EmReturn.OK)
                                    {
                                        if (!Item.Rotate)
                                        {
                                            OrientationInfo = BusinessLogic.GetRotateNextValueFOVb(OrientationInfo, isAddition);
                                        }
                                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, OrientationInfo) == EmReturn.OK)
                                        {
                                            Ifd ifd = setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, OrientationInfo);
                                            m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                            // In this branch the partner's stored thumbnail is
                                            // turned before the cache rebuild; the JPEG/DNG branch
                                            // below only rebuilds the cache.
                                            partnerItem.imageFileInfoItem.imageThumb.RotateFlip(rotateFlipType);
                                            m_clv.thumbnailCacheRebuild();
                                        }
                                    }
                                }
                                //	DNG or JPEG
                                else
                                {

                                    // Partner JPEG, TIFF or DNG with a non-zero orientation: the
                                    // tag is stepped and written. Only the thumbnail cache is
                                    // rebuilt; the partner's stored thumbnail is not turned.
                                    OrientationInfoJPEG = BusinessLogic.GetRotateNextValueJPEG(OrientationInfoJPEG, isAddition);

                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, OrientationInfoJPEG) == EmReturn.OK)
                                    {
                                        Ifd ifd = setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, OrientationInfoJPEG);
                                        m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                        m_clv.thumbnailCacheRebuild();
                                    }
                                }
                            }
                            //ファイル読込所属先がMainWindowの場合
                            //実体の回転ファイルか
                            //  FOVb
                            else
                            {
                                // Partners outside the tag path go through the same save dialog,
                                // with the partner's file info and item. Unlike this window's
                                // dialog path, isShowDialog is lowered inside this branch.
                                SaveImageDialogReview sv = new SaveImageDialogReview(imageFileInfo, rotateFlipType, partnerItem);
                                MainWindow.GetInstance().isShowDialog = true;

                                if (System.Windows.Forms.DialogResult.OK == sv.ShowDialog(this))
                                {

                                    // Uses the main window reference taken at the start of the
                                    // sync block.
                                    if (imageFileInfo.FileType == EmFileType.JPEG
                                        || imageFileInfo.FileType == EmFileType.TIFF)
                                    {
                                        //同一ファイルへの上書きがされたかの判断（ホントは上書き保存以外でもこの分岐に入る）
                                        if (partnerItem.FileName == sv.saveFileName)
                                        {
                                            //同一ファイルが再度読み込まれた時の再表示処理
                                            //ここまでの処理でファイル情報リストが更新されてるので再度ファイルをロードして再現像する
                                            main.ReloadReviewWindowSameFile(partnerItem, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF);
                                        }
                                    }

                                    //UI更新
                                    main.folderRedisplayProvisional(sv.saveDirPath);//更新先のフォルダが現在表示しているフォルダと異なる可能性がある
                                    m_clv.thumbnailCacheRebuild();
                                }
                                sv.Dispose();
                                MainWindow.GetInstance().isShowDialog = false;

                            }
                        }

                    }
                }
            }
            #endregion
            // Refreshes the item information on every path that got past the early return,
            // including a cancelled dialog or a failed tag write.
            UpdateAllItemInfo();
        }
        #endregion
        #region レーティングOn/Off
        /// <summary>
        /// Applies rating rateno to the current file. Values outside 0 to 5 are ignored with no
        /// change; for example, 6 or -1 return at once. ToggleRate acts on the file info first,
        /// then the list item's RatingNo is set to rateno itself. So rateno 3 always leaves
        /// RatingNo at 3, whatever the toggle did in the file info.
        /// </summary>
        public void rateFileFunc(int rateno)
        {
            if (rateno < 0 || rateno > 5)
            {
                return;
            }
            BusinessLogic.ToggleRate(this.imageFileInfo, rateno);
            m_item.RatingNo = rateno;
        }
        #endregion

        #region ラベルOn/Off
        /// <summary>
        /// Same pattern for colour labels. labelno must be 0 to 5 inclusive, or the call does
        /// nothing. ToggleColor changes the file info, and the list item's LabeleColorNo is then
        /// set to labelno directly.
        /// </summary>
        public void labelFileFunc(int labelno)
        {
            if (labelno < 0 || labelno > 5)
            {
                return;
            }

            BusinessLogic.ToggleColor(this.imageFileInfo, labelno);
            m_item.LabeleColorNo = labelno;
        }
        #endregion
    }
}
