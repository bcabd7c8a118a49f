/*
 * Builds and runs a print preview dialog for photos taken from a list view, with a choice of all,
 * marked or selected items. The constructor filters the items into three lists. Load creates a
 * PrintManager, reads saved settings from the preference XML into the controls and the manager,
 * and then fetches page images through a modal ProgressStatusDialogPrint. m_listOriginImage and
 * m_listOriginImageInfo are the shared cache: getPrintImages refills them and PrintManager draws
 * from the same objects. Most handlers do nothing until Load has set m_printDocument; after that,
 * each change recomputes the page count, refetches images when needed and redraws. Print saves the
 * settings, and FormClosed releases native data and empties the cache.
 */
using LanveNor.Common;
using LanveNor.Common.Print;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// プリントレビュー画面
    /// </summary>
    public partial class PrintReviewDialog : CtmDialog
    {
        /// <summary>
        /// X3F補正設定
        /// </summary>
        public enum X3FSetting
        {
            /// <summary>
            /// Saved under PrintSetting/X3FSetting as an integer and cast back in getPritParameter,
            /// so the order gives X3F = 0, Auto = 1, Custom = 2. Any other stored integer falls to
            /// the default branch of the switch and acts as X3F.
            /// </summary>
            X3F,
            Auto,
            Custom
        }

        /// <summary>
        /// 印刷元情報構造体
        /// </summary>
        public struct structImageIndex
        {
            /// <summary>
            /// updateImageIndexWithCopyPict fills these. With 2 source images and 3 copies, the
            /// list reads (0,0),(0,1),(0,2),(1,0),(1,1),(1,2) as (source index, copy index).
            /// </summary>
            public int    iOrgImageINdex;             // 印刷元画像 0,1,2,....
            public int    iCopyIndex;                 // コピー枚数が2以上の時、0：コピー枚数先頭　>0：2,3,4...
        }

        /// <summary>印刷処理を行うメインクラス</summary>
        private MainProcess m_mainProcess;

        /// <summary>印刷対象画像リスト</summary>
        private List<System.Drawing.Image> m_listOriginImage;

        /// <summary>印刷対象画像の情報リスト</summary>
        private List<PhotoInfo> m_listOriginImageInfo;

        /// <summary>すべて画像情報</summary>
        private List<CtmListViewItem> m_saveAllItemList;

        /// <summary>すべて画像サイズ</summary>
        private long m_saveAllItemSize;

        /// <summary>マーク画像情報</summary>
        private List<CtmListViewItem> m_saveMarkItemList;

        /// <summary>マーク画像サイズ</summary>
        private long m_saveMarkItemSize;

        /// <summary>選択画像情報</summary>
        private List<CtmListViewItem> m_saveSelectItemList;

        /// <summary>選択画像サイズ</summary>
        private long m_saveSelectItemSize;

        /// <summary>自動補正定数</summary>
        private const string SETTING_X3F    = "0";
        /// <summary>
        /// Text forms of the X3FSetting ordinals: "0" matches X3F, "1" Auto and "2" Custom.
        /// </summary>
        private const string SETTING_AUTO   = "1";
        private const string SETTING_CUSTOM = "2";

        /// <summary>印刷に関する処理</summary>
        private PrintManager m_printManager;

        /// <summary>印刷に関する情報</summary>
        private PrintDocument m_printDocument;

        /// <summary>X3F補正設定</summary>
        private X3FSetting x3FSetting;

        /// <summary>
        /// Native pointer that getPrintImages hands to each ProgressStatusDialogPrint and takes
        /// back from it. The first time the pointer comes back non-zero while this field is still
        /// zero, m_isX3IEdit is set, and FormClosed then finalizes that edit.
        /// </summary>
        private IntPtr m__inputimage = IntPtr.Zero;
        /// <summary>After Capture計算結果へのポインタ</summary>
        public  IntPtr inputimage { get { return m__inputimage; } set { m__inputimage = value; } }

        /// <summary>
        /// These travel to and from the progress dialog with inputimage. FormClosed frees lensinfo
        /// and caminfo with Marshal.FreeHGlobal, the counterpart of Marshal.AllocHGlobal, and only
        /// when m_isX3IEdit is set.
        /// </summary>
        private IntPtr lensinfo    = IntPtr.Zero;      /* レンズ情報 */
        private IntPtr caminfo     = IntPtr.Zero;       /* カメラ情報 */
        private IntPtr uniqueID    = IntPtr.Zero;       /* 固有情報 */
        
        /// <summary>コピー枚数チェック状態</summary>
        private bool m_isPictCopyChecked;   

        /// <summary>コピー枚数チェック状態 取得</summary>
        public  bool isPictCopy { get { return m_isPictCopyChecked; } }

        /// <summary>プリントする画像</summary>
        public EmPrintSource m_source;

        /// <summary>プリントソースの選択が変更されたか</summary>
        private bool m_isSelecetedChanged;

        /// <summary>フィルターモードの初期設定</summary>
        public  EmFilterMode m_filterMode = EmFilterMode.X3F_MODE;

        /// <summary>レビューウィンドウから呼び出されたかどうか</summary>
        private bool m_isCalledFromReview;

        /// <summary>拡張情報ウィンドウから呼び出されたかどうか</summary>
        private bool m_isCalledFromXE;

        /// <summary>印刷元情報</summary>
        public  List<structImageIndex> m_listImageIndex;
        
        /// <summary>自動補正（X3F補正）</summary>
        private ClassAdjustmentParameters m_clsAdjustParam;

        /// <summary>印刷先情報</summary>
        private CtmListView m_ctmListView;

        /// <summary> オリジナル設定の表示名 </summary>
        private string formerSetting = "";

        /// <summary> 表示オプションチェック前保存用情報 </summary>
        private bool m_ctmRadioBefor = false;

        /// <summary>
        /// Snapshot written by savectmRadioValue. Once m_ctmRadioBefor is true and the dialog was
        /// not opened from a review window, ctmRadioEnableCheck restores these values rather than
        /// rereading preferences, so switching between all, marked and selected keeps the user's
        /// adjustment choice and combo picks.
        /// </summary>
        private bool m_ctmRadioX3F_CheckedBefor;
        private bool m_ctmRadioAuto_CheckedBefor;
        private bool m_ctmRadioCustom_CheckedBefor;
        private EmFilterMode m_filterModeBefor;
        private int m_ctmComboCustomColor_SelectedIndex = 0;
        private int m_ctmComboCustomBw_SelectedIndex = 0;

        /// <summary>
        /// Set by the adjustment handlers before CustomChangeValue or getPrintImages runs. True
        /// means the preview was on page 1, so the cache is kept and getPrintImages is called with
        /// bImageRequestFlg false. False means the cache is cleared first and images are requested
        /// again.
        /// </summary>
        private bool bTopPage = true;
        /// <summary>
        /// Becomes true when a progress dialog first returns a non-zero input image. FormClosed
        /// checks it to finalize the edit and free the native info blocks.
        /// </summary>
        private bool m_isX3IEdit;
        /// <summary>
        /// Set on SelectedIndexChanged and consumed on DropDownClosed, so images are reloaded once
        /// when the list closes and not on every index change while the user browses it.
        /// </summary>
        bool m_ComboCustomColor_SelectedIndexChanged = false;
        bool m_ComboCustomBw_SelectedIndexChanged = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="clv">印刷設定情報</param>
        /// <param name="listOriginImage">印刷元情報リスト</param>
        /// <param name="listOriginImageInfo">印刷元情報リスト　プリント入力欄用</param>
        /// <param name="clsAdjustParam">自動補正情報</param>
        /// <param name="isCalledFromReview">レビューから呼び出されたか</param>
        /// <param name="revItem">レビューアイテム情報</param>
        public PrintReviewDialog(CtmListView clv, List<System.Drawing.Image> listOriginImage, List<PhotoInfo> listOriginImageInfo,
                                 ClassAdjustmentParameters clsAdjustParam, bool isCalledFromReview = false, CtmListViewItem revItem = null)
        {
            // The caller's list objects are kept, not copied. clearOriginImageInfo later disposes
            // their images and empties them, so the caller sees the lists emptied too.
            m_listOriginImage = listOriginImage;
            m_listOriginImageInfo = listOriginImageInfo;
            m_ctmListView = clv;
            m_saveAllItemList = new List<CtmListViewItem>();
            String sfileName;
            // Only items that are not 16-bit TIFF and not FOVi enter the "all" list. The mark and
            // select lists below come from this list, so they never hold excluded items either.
            foreach (CtmListViewItem item in clv.SafeItems)
            {
                if ((Ui.Common.BusinessLogic.IsTiff16bit(item.imageFileInfoItem.imageFileInfo) == false) && 
                    (item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi) &&
                    (item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi))
                {
                    m_saveAllItemList.Add(item);
                }
            }

            // Both queries are evaluated once here with ToList. Later marking or selection in the
            // list view does not change what this dialog prints.
            m_saveMarkItemList = (from ex in m_saveAllItemList where ex.Mark select ex).ToList();
            m_saveSelectItemList = (from ex in m_saveAllItemList where ex.Selected select ex).ToList();

            // レビューまたは拡張ウィンドウから呼び出された場合、印刷元は1枚
            if (isCalledFromReview || clv.WindowMode == (int)EmWindowMode.WINDOW_MODE_EXTEND)
            {
                // From a review window or the extended window, all three lists collapse to
                // revItem, which must be non-null here because revItem.Mark is read. The mark list
                // gets it only if it is marked, and the select list always gets it. As a result,
                // soucFileCheck in Load returns SELECT_SOURCE in this mode.
                m_saveAllItemList.Clear();
                m_saveAllItemList.Add(revItem);

                m_saveMarkItemList.Clear();
                if (revItem.Mark)
                {
                    m_saveMarkItemList.Add(revItem);
                }

                m_saveSelectItemList.Clear();
                m_saveSelectItemList.Add(revItem);
            }

            // Each value is the sum of FileSize over its list, and 0 for an empty list. Load
            // appends the count and size text to a radio's label only when its sum is not zero.
            m_saveAllItemSize = getListDataSize(m_saveAllItemList);
            m_saveMarkItemSize = getListDataSize(m_saveMarkItemList);
            m_saveSelectItemSize = getListDataSize(m_saveSelectItemList);
            m_listImageIndex = new List<structImageIndex>();
            
            m_isCalledFromReview = isCalledFromReview;
            // Read by changeSppaGroupControl, which falls back to the select list when no source
            // radio is checked.
            if (clv.WindowMode == (int)EmWindowMode.WINDOW_MODE_EXTEND)
            {
                m_isCalledFromXE = true;
            }
            else
            {
                m_isCalledFromXE = false;
            }

            m_clsAdjustParam = clsAdjustParam;
            // The controls exist only after InitializeComponent, so it must run before the event
            // subscriptions below.
            InitializeComponent();
            initialzeMinMaxControl();
            
            // CtmDialog に Background プロパティ関連のプログラムがないので一時対応
            if (this.BackgroundImage != null)
            {
                // The client area is resized to the background image, so the designer's ClientSize
                // is replaced whenever that image is present.
                this.ClientSize = this.BackgroundImage.Size;
            }

            // イベントハンドラ登録
            ctmSppaSelectorH1.ChangeSelectedSection += ctmSppaSelectorH1_ChangeSelectedSection;
            // For these combos, SelectedIndexChanged only sets a flag; the matching DropDownClosed
            // handler does the reload.
            ctmComboPrintSize.SelectedIndexChanged += new EventHandler(this.cmbPsSize_SelectedIndexChanged);
            ctmComboImgCount.SelectedIndexChanged += new EventHandler(this.cmbPsImgcnt_SelectedIndexChanged);
            ctmComboPrintSize.DropDownClosed += new EventHandler(this.cmbPsSize_DropdownClosed);
            ctmComboCustomColor.SelectedIndexChanged += new EventHandler(this.cmbCustomColor_SelectedIndexChanged);
            ctmComboCustomBw.SelectedIndexChanged += new EventHandler(this.cmbCustomBw_SelectedIndexChanged);
            ctmComboCustomColor.DropDownClosed += new EventHandler(this.cmbCustomColor_DropDownClosed);
            ctmComboCustomBw.DropDownClosed += new EventHandler(this.cmbCustomBw_DropDownClosed);
            ctmComboImgCount.DropDownClosed += new EventHandler(this.cmbPsImgcnt_DropdownClosed);

            this.ctmRadioAll.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioAllPrint_evtHandlerChangeValue);
            this.ctmRadioMark.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioButtonMark_evtHandlerChangeValue);
            this.ctmRadioSelect.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioSelect_evtHandlerChangeValue);
            this.ctmRadioX3F.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioX3F_evtHandlerChangeValue);
            this.ctmRadioAuto.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioAuto_evtHandlerChangeValue);
            this.ctmRadioCustom.evtHandlerChangeValue += new CtmRadioButton.CtmRadioButtonEventHandler(this.ctmRadioCustom_evtHandlerChangeValue);

            // formerSetting stays "" when either lookup yields null. setView puts it at index 0 of
            // both custom combos, and index 0 is the fallback whenever a saved name is not found.
            sfileName = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
            if (sfileName != null)
            {
                StringTxtData stringds = PreferenceManager.getStringTxtData(sfileName);
                if (null != stringds)
                {
                    formerSetting = stringds.Text;
                }
            }

            // Every top-level control gets TabIndex 0 and TabStop false, which overrides the
            // designer's tab order and turns off tab navigation between these controls.
            foreach (System.Windows.Forms.Control ctl in Controls)
            {
                ctl.TabIndex = 0;
                ctl.TabStop = false;
            }

            // EnterKeyDown is routed to btnPrint_Click, so it prints, saves settings and closes
            // just as the Print button does.
            EnterKeyDown += btnPrint_Click;

            // Cancel is the default result. Only btnPrint_Click sets OK, and a failed
            // PrintManager.initialize in Load sets Abort.
            DialogResult = DialogResult.Cancel;
            // The designer leaves the form disabled; a disabled form cannot be shown modally.
            Enabled = true;
        }

        /// ---------------------------------------------------------------------
        /// <summary>
        ///     ctmSppaSelectorH1_ChangeSelectedSection(SPPAのセクション変更)</summary>
        /// <param name="eSelectedSection">
        ///     SPPAのセクション</param>
        /// <returns>
        ///     なし</returns>
        /// ---------------------------------------------------------------------
        private void ctmSppaSelectorH1_ChangeSelectedSection(E_SPPA_SELECT_GROUP eSelectedSection)
        {
            // The handler reads neither sender nor e, so nulls are passed. Besides refetching, the
            // call sets m_filterMode to X3F_MODE, resets to page 1 and stores a new radio
            // snapshot, whatever radio is currently checked.
            ctmRadioX3F_evtHandlerChangeValue(null, null); // 直前にX3Fだった場合、AUTOかCUSTOMの画像がプリントプレビューされる場合があるため、再度XF3を再取得
        }

        /// <summary>
        /// 印刷レビュー初期化処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void PrintReviewDialog_Load(object sender, EventArgs e)
        {
            //画面の表示内容を設定
            ctmCheckAutoSpin.Text = "E_STR_PRINTDLG_PS_AUTOSPIN";
            ctmCheckAutoCrop.Text = "E_STR_PRINTDLG_PS_AUTOCRP";
            ctmCheckImgCount.Text = "E_STR_PRINTDLG_PS_IMGCNT";
            ctmCheckInfoPrint.Text = "E_STR_PRINTDLG_PS_INFOPRINT";
            ctmCheckHeadFooter.Text = "E_STR_PRINTDLG_PS_HEADPRINT";
            // Unlike the other check handlers, this one is attached here and does not test
            // m_printDocument. It needs only m_printManager, which Load creates before
            // getPritParameter sets this box.
            ctmCheckAutoCrop.CheckedChanged += new CtmCheckBox.CheckBoxEventHandler(this.ctmCheckAutoCrop_CheckedChanged);
            
            String txt = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
            StringTxtData stringds = PreferenceManager.getStringTxtData(txt);
            // These single items are placeholders. setView clears both combos and refills them
            // with formerSetting and the adjustment names.
            if (null != stringds && !String.IsNullOrEmpty(stringds.Text))
            {
                ctmComboCustomColor.Items.Add(stringds.Text);
                ctmComboCustomBw.Items.Add(stringds.Text);
            }
            else 
            {
                ctmComboCustomColor.Items.Add("");
                ctmComboCustomBw.Items.Add("");
            }

            //印刷枚数のアイテムを設定
            for (int nCnt = 1; nCnt <= 10; nCnt++)
            {
                // The items are the strings "1" to "10". getSamePrintNumber turns the selected one
                // back into an int with Convert.ToInt32.
                ctmComboImgCount.Items.Add(nCnt.ToString());
            }
            //印刷情報を設定　ダイアログにフォーカスがあたるタイミングで行う
            ctmComboCustomColor.SelectedIndex = 0;
            ctmComboCustomBw.SelectedIndex = 0;
            // Index 0 is "1", so getSamePrintNumber yields 1 until getPritParameter restores the
            // saved copy count.
            ctmComboImgCount.SelectedIndex = 0;
            ctmButtonInfoPrintSetting.Enabled = false;
            ctmButtonHeaderFooterSetting.Enabled = false;

            this.m_mainProcess = MainProcess.getInstance();

            // 印刷元チェック
            m_source = soucFileCheck();
            // setSizeString below fills this second label only for some results, so it starts
            // empty. soucFileCheck, just above, has already disabled the mark and select radios
            // for empty lists.
            ctmShadowFIPlural2.Text = "";

            // 印刷元号チェック
            if ((m_isCalledFromReview == false) && (m_ctmListView.WindowMode != (int)EmWindowMode.WINDOW_MODE_EXTEND))
            {
                // どの印刷で印刷元が変更できる
                if (m_source == EmPrintSource.ALL_SOURCE)
                {
                    // soucFileCheck prefers the selected list, then the marked one, then all. The
                    // matching radio is checked, and the size text is taken from that list.
                    ctmRadioAll.Checked = true;
                    setSizeString(m_saveAllItemList);
                }
                else if (m_source == EmPrintSource.MARK_SOURCE)
                {
                    ctmRadioMark.Checked = true;
                    setSizeString(m_saveMarkItemList);
                }
                else
                {
                    ctmRadioSelect.Checked = true;
                    setSizeString(m_saveSelectItemList);
                }
            }
            else
            {
                // In review or extended mode every list holds only revItem, so the select list
                // gives the size text.
                setSizeString(m_saveSelectItemList);
            }
            // Taken before PrintManager exists. getPritParameter uses it to decide whether the
            // adjustment radios are usable.
            List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);

            // 印刷用のパラメータの初期化
            m_printManager = new PrintManager();
            // On failure the dialog closes with Abort before m_printDocument is set, so every
            // handler that tests m_printDocument stays inert. The steps after it must run in this
            // order: info settings, size list and landscape, custom names, saved parameters, then
            // the page count from the final size and copies.
            if (m_printManager.initialize(this) == false)
            {
                this.Close();
                DialogResult = DialogResult.Abort;
                return;
            }

            // 印刷情報設定
            setPrintInfo(sender);

            // 印刷設定初期化処理
            initializeControlPrintSetting();

            // 印刷設定初期化処理2
            setView();

            // プリント設定パラメータの取得
            getPritParameter(sender, e, ctmListViewItemList);
            
            // ページコントロール初期化処理
            initializePageControl();

            // The count and size text is appended only outside review mode and only for non-empty
            // sums. This runs after getPritParameter, which may have disabled the mark and select
            // radios.
            if ((m_saveAllItemSize != 0) && (m_isCalledFromReview == false))
            {
                ctmRadioAll.Text = ctmRadioAll.Text + Ui.Common.BusinessLogic.GetImagesCountAndTotalSizeString(m_saveAllItemList, true);
            }

            if (ctmRadioMark.Enabled && (m_isCalledFromReview == false) && (m_saveMarkItemSize != 0))
            {
                ctmRadioMark.Text = ctmRadioMark.Text + Ui.Common.BusinessLogic.GetImagesCountAndTotalSizeString(m_saveMarkItemList, true);
            }

            if (ctmRadioSelect.Enabled && (m_isCalledFromReview == false) && (m_saveSelectItemSize != 0))
            {
                ctmRadioSelect.Text = ctmRadioSelect.Text + Ui.Common.BusinessLogic.GetImagesCountAndTotalSizeString(m_saveSelectItemList, true);
            }

            // ページごとの画像サイズを確保 → 画像表示
            if (getPrintImages(true, true))
            {
                // The manager receives the same list objects the dialog keeps filling. Later
                // clears and refetches are therefore seen by the preview without being assigned
                // again.
                m_printManager.OriginImageList = m_listOriginImage;
                m_printManager.PhotoInfoList = m_listOriginImageInfo;

                // From here on m_printDocument is non-null, which is the signal the change
                // handlers check before reacting.
                m_printDocument = m_printManager.getPrintReviewPrintDocument();
                ppcPrintReview.Document = m_printDocument;
                // Mono's PrintPreviewControl lays its pages out for Rows + 1 rows (one page takes
                // the upper half at half size); 0 gives the one row that this dialog's frames and
                // pictures are laid over.
                ppcPrintReview.Rows = 0;
                ppcPrintReview.InvalidatePreview();
            }

            // SPPA選択肢を決める
            changeSppaGroupControl();
        }

        /// <summary>
        /// 印刷元画像情報を破棄
        /// </summary>
        /// <param name="bTerminate">完全破棄フラグ 通常はListの中身だけクリア、最後はNothingにする</param>
        private void clearOriginImageInfo(bool bTerminate = false)
        {
            // Images are disposed before the list is cleared, so any PrintManager reference to the
            // same list sees an empty list rather than disposed images.
            if (m_listOriginImage != null)
            {
                foreach (Image img in m_listOriginImage)
                {
                    if (img != null) img.Dispose();
                }
                m_listOriginImage.Clear();
            }

            if (m_listOriginImageInfo != null)
            {
                m_listOriginImageInfo.Clear();
            }

            // Only FormClosed passes true. After that the fields are null, and nothing in the
            // dialog reads them again.
            if (bTerminate)
            {
                m_listOriginImage = null;
                m_listOriginImageInfo = null;
            }
        }

        /// <summary>
        /// 画像サイズ文字列を設定する
        /// </summary>
        /// <param name="ctmListViewList">画像ファイル情報</param>
        private void setSizeString(List<CtmListViewItem> ctmListViewList)
        {
            // GetImageSizeMP returns either size text or a resource key. When the text is null or
            // empty, only the second label is cleared and the first keeps its previous text.
            String sizeMP = Ui.Common.BusinessLogic.GetImageSizeMP(ctmListViewList);
            ctmShadowFIPlural2.Text = "";
            string sfind = "E_STR_";
            if (!String.IsNullOrEmpty(sizeMP))
            {
                // A result that starts with "E_STR_" is a resource key. It is resolved and shown
                // only in the second label, and the first label is emptied.
                if (sizeMP.Substring(0, sfind.Length) == sfind)
                {
                    ctmShadowFIPlural.Text = "";
                    ctmShadowFIPlural2.Text = Utility.GetResourceStringIfNeeded(sizeMP);
                    return;
                }
                // Otherwise the text is split by CutSourceSizeTextLF into two parts. The second
                // label changes only when the second part is non-empty, after being cleared above.
                String txt = null;
                String txt2 = null;
                Ui.Common.BusinessLogic.CutSourceSizeTextLF(sizeMP, ref txt, ref txt2);
                this.ctmShadowFIPlural.Text = txt;
                if (!String.IsNullOrEmpty(txt2))
                {
                    this.ctmShadowFIPlural2.Text = txt2;
                }
            }
        }

        /// <summary>
        /// 印刷設定初期化処理
        /// </summary>
        private void initializeControlPrintSetting()
        {
            // プレビュー必要あり。定義は2つしかないので、これを使って横か縦を判定する
            if (m_printManager.getLandscape() == true)
            {
                // The preview is moved and has width and height swapped by orientation. The
                // portrait bounds equal the designer's 264 by 373 at (405, 82), and landscape uses
                // 373 by 264 at (345, 132).
                ppcPrintReview.SetBounds(345, 132, 373, 264);
                m_printManager.LandScape = true;
            }
            else
            {
                ppcPrintReview.SetBounds(405, 82, 264, 373);
                m_printManager.LandScape = false;
            }

            // 解像度情報を取得
            ResolutionDpi resolutionDpi;
            // Screen DPI from the dialog's Graphics is stored in the manager. getPrintImages
            // divides by it to scale the frame size to printer resolution when printing.
            Graphics g = this.CreateGraphics();
            resolutionDpi.X = g.DpiX;
            resolutionDpi.Y = g.DpiY;
            m_printManager.ResolutionDpi = resolutionDpi;

            // プリントサイズ画面表示
            ctmShadowLabelSizeMilli.Text = m_printManager.getPrintSizeMilli();
            ctmShadowLabelSizeInchi.Text = m_printManager.getPrintSizeInch();
            // プリントサイズの取得
            String[] sPrintSizeList = m_printManager.getPrintSizeList();

            // iNoPrint carries the old selection into the rebuilt size list. On the first call
            // from Load the combo has no selection yet, so it stays 0.
            int iNoPrint = 0;
            if (ctmComboPrintSize.SelectedIndex > -1)
            {
                int i;
                string sfileName = StringTextUtility.GetStringText(StringTextEnums.E_STR_COMMON_SETTING_CAPTURE_INFO.ToString());
                StringTxtData stringds = PreferenceManager.getStringTxtData(sfileName);
                // If the old selection is the capture-info entry, its text is searched from the
                // end of the new list.
                if (stringds.Text == ctmComboPrintSize.SelectedText)
                {
                    for (i = sPrintSizeList.Length - 1; 0 <= i; i--)
                    {
                        if (stringds.Text == sPrintSizeList[i])
                        {
                            iNoPrint = i;
                            break;
                        }
                    }
                }
                else
                {
                    // Otherwise the first four characters are compared, so the old text must be at
                    // least four characters long. For example, if the old text and the third new
                    // entry share their first four characters, iNoPrint becomes 2.
                    String subSelectedText = ctmComboPrintSize.SelectedText.Substring(0, 4);
                    // This forward search stops before the last entry, so the last entry can be
                    // found again only through the capture-info branch above.
                    for (i = 0; i < sPrintSizeList.Length - 1; i++)
                    {
                        if (subSelectedText == sPrintSizeList[i].Substring(0, 4))
                        {
                            iNoPrint = i;
                            break;
                        }
                    }
                }
            }

            // The list is rebuilt from the manager each time, for instance after a paper change,
            // and the manager's PrintSize index is kept equal to the combo index.
            ctmComboPrintSize.Items.Clear();
            ctmComboPrintSize.Items.AddRange(sPrintSizeList);
            ctmComboPrintSize.SelectedIndex = iNoPrint;
            m_printManager.PrintSize = iNoPrint;

            // プレビュー初期化
            m_printManager.CurrentPageNumber = 1;
            this.Refresh();
        }

        /// <summary>
        /// ページコントロール初期化処理
        /// </summary>
        private void initializePageControl()
        {
            //同一画像コピー枚数
            int iSamePictCopy = 1;

            // Copies enter the page count only when the copy box is checked. Otherwise 1 is used,
            // and the manager's PictCopyNumber is left as it was.
            if (ctmCheckImgCount.Checked == true)
            {
                // m_printManager、ctmTextStepperPageにコピー枚数情報をセットする
                iSamePictCopy = getSamePrintNumber();

                m_printManager.PictCopyNumber = iSamePictCopy;
            }

            // ページコントロール
            ctmTextStepperPage.IndexStr = "%d/%d";
            // The stepper shows "current/total" and is reset to page 1 of a range that starts at
            // 1.
            ctmTextStepperPage.DisplayType = CtmTextStepper.TYPES.INDEX;
            ctmTextStepperPage.MinValue = 1;

            List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
            // The maximum page is computed from the number of source images, copies, the paper
            // size index and the copy flag, so it must be recomputed whenever any of these
            // changes.
            ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, iSamePictCopy,
                                                                      ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
            ctmTextStepperPage.TickMarksCount = 1;
            ctmTextStepperPage.IntValue = 1;
        }

        /// <summary>
        /// プリント設定パラメータの取得
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        /// <param name="list">印刷元情報リスト</param>
        private void getPritParameter(object sender, System.EventArgs e, List<CtmListViewItem> list)
        {
            // Set when the saved paper size is no longer in the list. Further down it forces a
            // default info-print font sized for the fallback paper.
            bool increment = false;

            string regkey = "PrintSetting/";
            //プリントサイズ削除した場合保存されていた印刷サイズが見つからないので、デフォルトのサイズを設定する。
            string strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "PrintSize");
            // The saved value is the displayed size text, not an index, so a list whose order
            // changes still restores the right entry. A missing text yields -1 and falls back to
            // index 0.
            int printsizecombo = ctmComboPrintSize.Items.IndexOf(strName);
            if (-1 == printsizecombo)
            {
                this.ctmComboPrintSize.SelectedIndex = 0;
                this.m_printManager.PrintSize = 0;
                increment = true;
            }
            else
            {
                this.ctmComboPrintSize.SelectedIndex = printsizecombo;
                ctmComboPrintSize.SelectedItem = strName;
                this.m_printManager.PrintSize = printsizecombo;
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "AutoRotate");
            // The booleans are stored as "0" or "1". A null string reads as 0, which is false,
            // while an empty or non-numeric string makes Convert.ToInt32 throw.
            ctmCheckAutoSpin.Checked = Convert.ToBoolean(Convert.ToInt32(strName));
            if (ctmCheckAutoSpin.Checked == true)
            {
                this.m_printManager.AutoRotate = true;
            }
            else
            {
                this.m_printManager.AutoRotate = false;
            }

            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "AutoCrop");
            ctmCheckAutoCrop.Checked = Convert.ToBoolean(Convert.ToInt32(strName));
            if (ctmCheckAutoCrop.Checked == true)
            {
                this.m_printManager.AutoCrop = true;
            }
            else
            {
                this.m_printManager.AutoCrop = false;
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "PictCopy");
            ctmCheckImgCount.Checked = Convert.ToBoolean(Convert.ToInt32(strName));
            if (ctmCheckImgCount.Checked == true)
            {
                this.m_isPictCopyChecked = true;
            }
            else
            {
                this.m_isPictCopyChecked = false;
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "PictCopyNumber");
            // The saved copy count is matched as an item string such as "3". The combo is usable
            // only while the copy box is checked.
            ctmComboImgCount.SelectedItem = strName;

            if (ctmCheckImgCount.Checked == true)
            {
                ctmComboImgCount.Enabled = true;
            }
            else
            {
                ctmComboImgCount.Enabled = false;
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Info");
            // Info and header flags go to the manager first, and the checkboxes then mirror them.
            // Each settings button is enabled only while its box is checked.
            this.m_printManager.InfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            ctmCheckInfoPrint.Checked = this.m_printManager.InfoPrint;
            if (ctmCheckInfoPrint.Checked == true)
            {
                ctmButtonInfoPrintSetting.Enabled = true;
            }
            else
            {
                ctmButtonInfoPrintSetting.Enabled = false;
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Header");
            this.m_printManager.HeaderFooterPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            ctmCheckHeadFooter.Checked = this.m_printManager.HeaderFooterPrint;
            if (ctmCheckHeadFooter.Checked == true)
            {
                ctmButtonHeaderFooterSetting.Enabled = true;
            }
            else
            {
                ctmButtonHeaderFooterSetting.Enabled = false;
            }

            // フィルターモードによるラジオボタンのセット
            x3FSetting = (X3FSetting)PreferenceManager.getSPhotoproXMLFileIntValue(regkey + "X3FSetting");

            // From a review window, the saved mode is replaced by the filter mode of the last
            // active review window. Its number is 1-based, hence index - 1, and a number of 0 or
            // below keeps the saved mode.
            if (m_isCalledFromReview == true)
            {
                // lastActiveWindowNo selects the entry in reviewWindowInfoItemArray whose form is
                // cast to ReviewWindow to read FilterMode.
                int index = m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo;
                if (index > 0)
                {
                    switch (((ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[index - 1].ReviewWindowForm).FilterMode)
                    {
                        case EmFilterMode.X3F_MODE:
                            x3FSetting = X3FSetting.X3F;
                            break;
                        case EmFilterMode.AUTO_MODE:
                            x3FSetting = X3FSetting.Auto;
                            break;
                        case EmFilterMode.CUSTOM_MODE:
                            x3FSetting = X3FSetting.Custom;
                            break;
                        default:
                            x3FSetting = X3FSetting.X3F;
                            break;
                    }
                }
            }

            // Checks the radio that matches the mode and sets m_filterMode, which getPrintImages
            // passes to the progress dialog. Only Custom enables the two name combos.
            switch (x3FSetting)
            {
                case X3FSetting.Auto:
                    ctmRadioX3F.Checked = false;
                    ctmRadioAuto.Checked = true;
                    ctmRadioCustom.Checked = false;
                    m_filterMode = EmFilterMode.AUTO_MODE;
                    break;
                case X3FSetting.Custom:
                    ctmRadioX3F.Checked = false;
                    ctmRadioAuto.Checked = false;
                    ctmRadioCustom.Checked = true;
                    ctmComboCustomColor.Enabled = true;
                    ctmComboCustomBw.Enabled = true;
                    m_filterMode = EmFilterMode.CUSTOM_MODE;
                    break;
                default:
                    ctmRadioX3F.Checked = true;
                    ctmRadioAuto.Checked = false;
                    ctmRadioCustom.Checked = false;
                    m_filterMode = EmFilterMode.X3F_MODE;
                    break;
            }

            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "X3FSettingName");
            // Saved adjustment names are looked up by text. A name no longer offered falls back to
            // index 0, which setView filled with formerSetting.
            int customColorcombo = ctmComboCustomColor.Items.IndexOf(strName);
            if (-1 == customColorcombo)
            {
                this.ctmComboCustomColor.SelectedIndex = 0;
            }
            else
            {
                this.ctmComboCustomColor.SelectedIndex = customColorcombo;
            }

            int customBwcombo;
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "X3FSettingBWName");
            customBwcombo = ctmComboCustomBw.Items.IndexOf(strName);
            if (-1 == customBwcombo)
            {
                this.ctmComboCustomBw.SelectedIndex = 0;
            }
            else
            {
                this.ctmComboCustomBw.SelectedIndex = customBwcombo;
            }

            //Review or 拡張情報ウインドウからの呼び出しであれば
            if (m_isCalledFromReview == true)
            {
                // In review mode every radio is cleared and disabled. m_filterMode keeps the mode
                // chosen above, so images are still fetched with the review window's mode.
                ctmRadioX3F.Checked = false;
                ctmRadioX3F.Enabled = false;
                ctmRadioAuto.Checked = false;
                ctmRadioAuto.Enabled = false;
                ctmRadioCustom.Checked = false;
                ctmRadioCustom.Enabled = false;
                ctmComboCustomColor.Enabled = false;
                ctmComboCustomBw.Enabled = false;

                ctmRadioAll.Enabled = false;
                ctmRadioSelect.Enabled = false;
                ctmRadioMark.Enabled = false;
            }
            // 拡張情報ウィンドウ
            else if (m_ctmListView.WindowMode == (int)EmWindowMode.WINDOW_MODE_EXTEND)
            {
                // The extended window locks only the source choice. The adjustment radios stay
                // usable there.
                ctmRadioAll.Enabled = false;
                ctmRadioSelect.Enabled = false;
                ctmRadioMark.Enabled = false;
            }

            //対象となるファイルがX3Fでなければ
            int x3fCountInDispList = (from ex in list where (Ui.Common.BusinessLogic.isX3F(ex) == true) || ((Ui.Common.BusinessLogic.isX3I(ex) == true)) || ((Ui.Common.BusinessLogic.isDNGProcess6(ex, true) == true))  select ex).ToList().Count;
            // When no X3F, X3I or DNG process 6 file is in the target list, all adjustment
            // controls are cleared and disabled, whatever was restored above.
            if (x3fCountInDispList <= 0)
            {
                ctmRadioX3F.Checked = false;
                ctmRadioX3F.Enabled = false;
                ctmRadioAuto.Checked = false;
                ctmRadioAuto.Enabled = false;
                ctmRadioCustom.Checked = false;
                ctmRadioCustom.Enabled = false;
                ctmComboCustomColor.Enabled = false;
                ctmComboCustomBw.Enabled = false;
            }

            // 設定ファイルから印刷範囲を取得
            int iSppaSelectorGroup = PreferenceManager.getSPhotoproXMLFileIntValue(regkey + "SppaSelectGroup");
            // The stored integer is cast straight to the selector group enum.
            ctmSppaSelectorH1.eSelectedGroup = (E_SPPA_SELECT_GROUP)iSppaSelectorGroup;

            // The info-print keys are read again here, after setPrintInfo. This time the default
            // font size can follow the selected paper size.
            regkey = "InfoPrintSetting/";
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Basic");
            this.m_printManager.BasicInfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Capture");
            this.m_printManager.CaptureInfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Pos");
            this.m_printManager.InfoPrintingPosition = (InfoPrintingPosition)Convert.ToInt32(strName);
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Color");
            if (!string.IsNullOrEmpty(strName))
            {
                this.m_printManager.InfoPrintFontColor = getColorParameter(strName);
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Font");
            // A missing font, or a saved paper size that no longer exists, gives a new font sized
            // by getInfoPrintFontSize for the current paper. The colour is then reset to black,
            // replacing any colour read just above.
            if (string.IsNullOrEmpty(strName) || increment == true)
            {
                // sender is the Load event sender. It must be a Form, because its font family is
                // used for the default font.
                Form form = (Form)sender;
                int fontSize = m_printManager.getInfoPrintFontSize(ctmComboPrintSize.SelectedIndex);
                Font font = new Font(form.Font.FontFamily, fontSize);
                this.m_printManager.InfoPrintFont = font;
                this.m_printManager.InfoPrintFontColor = Color.Black;
            }
            else
            {
                this.m_printManager.InfoPrintFont = getFontParameter(strName);
            }

            regkey = "HeadFootPrintSetting/";
            // The header and footer settings follow the same pattern, but a missing paper size
            // does not force a default font here.
            this.m_printManager.HeaderFooterText = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "HeadFoot");
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Pos");
            this.m_printManager.HeaderFooterPosition = (HeaderFooterPosition)Convert.ToInt32(strName);
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Color");
            if (!string.IsNullOrEmpty(strName))
            {
                this.m_printManager.HeaderFooterFontColor = getColorParameter(strName);
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Font");
            if (string.IsNullOrEmpty(strName))
            {
                Form form = (Form)sender;
                int fontSize = m_printManager.getInfoPrintFontSize(ctmComboPrintSize.SelectedIndex);
                Font font = new Font(form.Font.FontFamily, fontSize);
                this.m_printManager.HeaderFooterFont = font;
                this.m_printManager.HeaderFooterFontColor = Color.Black;
            }
            else
            {
                this.m_printManager.HeaderFooterFont = getFontParameter(strName);
            }
            this.Refresh();
        }

        /// <summary>
        /// カスタム用色、BW用色取得
        /// </summary>
        public void setView()
        {
            // Each custom combo is rebuilt with formerSetting at index 0, followed by the names
            // from customAdjust. Saved names are later matched against these items by text.
            String fileName = null;
            List<String> strNameList = null;
            string sfileName = null;
            strNameList = this.m_mainProcess.customAdjust.getColorNameList();
            sfileName = "Filter/X3F_Name";
            fileName = PreferenceManager.getSPhotoproXMLFileStringValue(sfileName);
            this.ctmComboCustomColor.Items.Clear();
            // Rebuilding clears any placeholder added in Load, so this must run before
            // getPritParameter restores the selected indexes.
            this.ctmComboCustomColor.Items.Add(formerSetting);
            foreach (String sName in strNameList)
            {
                this.ctmComboCustomColor.Items.Add(sName);
            }
            strNameList.Clear();

            strNameList = this.m_mainProcess.customAdjust.getBWNameList();
            sfileName = "Filter/X3F_NameBW";
            fileName = PreferenceManager.getSPhotoproXMLFileStringValue(sfileName);
            this.ctmComboCustomBw.Items.Clear();
            this.ctmComboCustomBw.Items.Add(formerSetting);
            foreach (String sName in strNameList)
            {
                this.ctmComboCustomBw.Items.Add(sName);
            }
        }

        /// <summary>
        /// カスタム用色　コンボボックスのドロップダウンを閉じた時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbCustomColor_DropDownClosed(object sender, EventArgs e)
        {
            // Reacts only if the index changed while the list was open. bTopPage must be set here,
            // before CustomChangeValue, because that method passes !bTopPage as the request flag.
            if (m_ComboCustomColor_SelectedIndexChanged == true)
            {
                //すべて、マーク、選択中の印刷切り替え時にトップページから表示する
                bTopPage = this.m_printManager.CurrentPageNumber <= 1;
                // Away from page 1 the cache is emptied so that page 1's images are fetched again.
                // On page 1 the cached images are kept.
                if (!bTopPage) clearOriginImageInfo();

                CustomChangeValue();
                m_ComboCustomColor_SelectedIndexChanged = false;
            }
        }

        /// <summary>
        /// BW用色　コンボボックスのドロップダウンを閉じた時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbCustomBw_DropDownClosed(object sender, EventArgs e)
        {
            if (m_ComboCustomBw_SelectedIndexChanged == true)
            {
                //すべて、マーク、選択中の印刷切り替え時にトップページから表示する
                bTopPage = this.m_printManager.CurrentPageNumber <= 1;
                if (!bTopPage) clearOriginImageInfo();

                CustomChangeValue();
                m_ComboCustomBw_SelectedIndexChanged = false;
            }
        }

        /// <summary>
        /// プリントレビュー印刷元情報作成
        /// </summary>
        /// <param name="ctmListViewItemCollection">印刷設定情報</param>
        private void createOriginImageList(IList<CtmListViewItem> ctmListViewItemCollection)
        {
            // An image and its PhotoInfo are added only together, when getPreviewImage returns 0,
            // so both lists stay the same length. An item whose preview fails adds nothing to
            // either list.
            foreach (CtmListViewItem item in ctmListViewItemCollection)
            {
                System.Drawing.Image image = null;

                if (m_mainProcess.getPreviewImage(item.imageFileInfoItem.imageFileInfo, ref image) == 0)
                {
                    m_listOriginImage.Add(image);
                    var photoInfo = PrintManager.getPhotoInfo(item);
                    m_listOriginImageInfo.Add(photoInfo);
                 }
            }
         }

        /// <summary>
        /// 印刷範囲サイズのselectedindexchangedイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbPsSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only records that a change happened after Load. cmbPsSize_DropdownClosed does the
            // work.
            if (this.m_printDocument != null)
            {
                m_isSelecetedChanged = true;
            }
        }

        /// <summary>
        /// 印刷範囲サイズのドロップダウンを閉じた時のイベント
        /// ページ数を更新する
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbPsSize_DropdownClosed(object sender, EventArgs e)
        {
            // m_isSelecetedChanged is shared with the copy-count combo, so whichever dropdown
            // closes next consumes a change made in either one.
            if (this.m_printDocument != null && m_isSelecetedChanged == true)
            {
                m_isSelecetedChanged = false;

                // sender is cast to CtmComboBox and its index becomes the manager's paper size.
                // The page returns to 1 because the number of pictures per page changes.
                CtmComboBox combo = (CtmComboBox)sender;
                this.m_printManager.PrintSize = combo.SelectedIndex;

                this.m_printManager.CurrentPageNumber = 1;

                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                ctmTextStepperPage.IntValue = 1;

                // インフォプリントのON/OFF
                if (combo.SelectedIndex == combo.Items.Count - 1)
                {
                    ctmCheckInfoPrint.Checked = false;
                    ctmCheckInfoPrint.Enabled = false;
                    ctmButtonInfoPrintSetting.Enabled = false;
                    this.m_printManager.InfoPrint = false;
                }
                else
                {
                    ctmCheckInfoPrint.Enabled = true;
                }

                // The frame size depends on the paper, so every cached image is disposed and the
                // current page is fetched again.
                clearOriginImageInfo();

                if (getPrintImages(true, true))
                {
                    ppcPrintReview.InvalidatePreview();
                }
            }
        }

        /// <summary>
        /// オートスピンのchecked変更時のイベント
        /// ページ数を更新する
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ckbPsAutospin_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            if (this.m_printDocument != null)
            {
                // Rotation changes only how cached images are placed, so the page count is
                // recomputed and the preview redrawn without a fetch.
                this.m_printManager.AutoRotate = e.Checked;

                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);

                // 画像はもうキャッシュしているので取得イメージは不要
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// コピー枚数のcheckedchange
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ckbPsImgcnt_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            if (this.m_printDocument != null)
            {
                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);

                // Turning copies on reads the copy combo, enables it, resets to page 1 and
                // rebuilds m_listImageIndex. Turning copies off sets PictCopyNumber to 1.
                if (e.Checked)
                {
                    // SelectedItem is one of the strings "1" to "10" from Load, so Convert.ToInt32
                    // gives the copy count.
                    String item = (String)ctmComboImgCount.SelectedItem;
                    int ipictCopyNumber = Convert.ToInt32(item);
                    this.m_printManager.PictCopyNumber = ipictCopyNumber;
                    ctmComboImgCount.Enabled = true;
                    this.m_printManager.CurrentPageNumber = 1;
                    m_isPictCopyChecked = true;
                    ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, ipictCopyNumber,
                                                                              ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                    ctmTextStepperPage.IntValue = 1;

                    updateImageIndexWithCopyPict();
                }
                else
                {
                    this.m_printManager.PictCopyNumber = 1;
                    ctmComboImgCount.Enabled = false;
                    this.m_printManager.CurrentPageNumber = 1;
                    m_isPictCopyChecked = false;
                    ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                              ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                    ctmTextStepperPage.IntValue = 1;
                }

                // 前回のコピー枚数から、今回のコピー枚数で表示すべき画像が変わる
                if (isReloadImage(m_printManager.PieceCount))
                {
                    // A fetch happens only when isReloadImage finds fewer cached images than
                    // PieceCount or a null among them. Otherwise the existing cache is reused.
                    if (getPrintImages(true, true))
                    {
                        ppcPrintReview.InvalidatePreview();
                    }
                }

                // The index list and the maximum page are recomputed after any fetch, so they
                // follow the copy number now held by the manager.
                updateImageIndexWithCopyPict();

                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// コピー枚数のドロップダウンを開いた時のイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbPsImgcnt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.m_printDocument != null)
            {
                m_isSelecetedChanged = true;
            }
        }

        /// <summary>
        /// コピー枚数のドロップダウンを閉じた時のイベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbPsImgcnt_DropdownClosed(object sender, EventArgs e)
        {
            if (this.m_printDocument != null && m_isSelecetedChanged == true)
            {
                m_isSelecetedChanged = false;
                CtmComboBox combo = (CtmComboBox)sender;

                // The new copy number is stored, the page returns to 1, and m_listImageIndex is
                // rebuilt before deciding whether to fetch.
                int ipictCopyNumber = getSamePrintNumber();
                this.m_printManager.PictCopyNumber = ipictCopyNumber;

                this.m_printManager.CurrentPageNumber = 1;

                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, ipictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                ctmTextStepperPage.IntValue = 1;

                updateImageIndexWithCopyPict();

                // This is the number of distinct source images on one page, rounded up. For
                // example, PieceCount 4 with 3 copies gives 4 / 3 = 1, plus 1 for the remainder,
                // so 2 images.
                int iDispImageMax = m_printManager.PieceCount / ipictCopyNumber + (((m_printManager.PieceCount % ipictCopyNumber) != 0) ? 1 : 0);
                if (isReloadImage(iDispImageMax))
                {                
                    if (getPrintImages(true, true))
                    {
                        ppcPrintReview.InvalidatePreview();
                    }
                }
                else
                {
                    ppcPrintReview.InvalidatePreview();            
                }
            }
        }

        /// <summary>
        /// インフォプリントのcheckedchange
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ckbPsInfoprint_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            if (this.m_printDocument != null)
            {
                // The checkbox state goes straight to the manager, and the settings button follows
                // it.
                this.m_printManager.InfoPrint = e.Checked;
                if (e.Checked == true)
                {
                    ctmButtonInfoPrintSetting.Enabled = true;
                }
                else
                {
                    ctmButtonInfoPrintSetting.Enabled = false;
                }

                // 画像に情報を埋めるとインフォ削ると一枚あたりの大きさが大きくなる(ページ数減少)
                initializeControlPrintSetting();
                // Info text changes the space per picture, so the size list and page count are
                // recomputed and the current page is always fetched again.
                initializePageControl();

                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                ctmTextStepperPage.IntValue = 1;

                // 画像が減少する。減少画像を表示する必要はないので、ここで原稿画像を再取得して、再表示する必要あり
                int iDispImageMax = m_printManager.PieceCount / m_printManager.PictCopyNumber + (((m_printManager.PieceCount % m_printManager.PictCopyNumber) != 0) ? 1 : 0);
                // 印刷イメージ画像再取得 → 画像再表示 
                if (getPrintImages(true, true))
                {
                    ppcPrintReview.InvalidatePreview();
                }
            }
        }

        /// <summary>
        /// インフォボタンのクリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPsInfosetting_Click(System.Object sender, System.EventArgs e)
        {
            // The sub-dialog is seeded from the manager, and its font size is the one the manager
            // gives for the current paper. Nothing changes unless it returns OK.
            InfoPrintDialog infoDlg = new InfoPrintDialog();

            infoDlg.BasicInfoPrint              = m_printManager.BasicInfoPrint;
            infoDlg.CaptureInfoPrint            = m_printManager.CaptureInfoPrint;
            infoDlg.FontInfoPrint               = m_printManager.InfoPrintFont;
            infoDlg.FontColor                   = m_printManager.InfoPrintFontColor;
            infoDlg.PrintPosition               = (int)m_printManager.InfoPrintingPosition;
            infoDlg.FontSize                    = m_printManager.getInfoPrintFontSize(ctmComboPrintSize.SelectedIndex);

            if (DialogResult.OK != infoDlg.ShowDialog()) return;

            bool bChanged = false;

            // bChanged records whether a change alters the layout: the basic or capture flags, or
            // a move between position groups. Each test runs only while bChanged is still false.
            if (m_printManager.BasicInfoPrint != infoDlg.BasicInfoPrint)
            {
                bChanged = true;
            }
            m_printManager.BasicInfoPrint = infoDlg.BasicInfoPrint;

            if (    !bChanged
                 && m_printManager.CaptureInfoPrint != infoDlg.CaptureInfoPrint)
            {
                bChanged = true;
            }
            m_printManager.CaptureInfoPrint = infoDlg.CaptureInfoPrint;

            // Font and colour are always copied back, but on their own they lead only to a redraw.
            m_printManager.InfoPrintFont = infoDlg.FontInfoPrint;
            m_printManager.InfoPrintFontColor = infoDlg.FontColor;

            if (    !bChanged
                 && isChangeInfoPrintingPosition((InfoPrintingPosition)infoDlg.PrintPosition))
            {
                bChanged = true;
            }
            m_printManager.InfoPrintingPosition = (InfoPrintingPosition)infoDlg.PrintPosition;

            // Layout changes rebuild the size list and page count, reset to page 1 and fetch
            // again. Other changes only redraw.
            if (bChanged)
            {
                initializeControlPrintSetting();
                initializePageControl();

                ctmTextStepperPage.IntValue = 1;

                int iDispImageMax = m_printManager.PieceCount / m_printManager.PictCopyNumber + (((m_printManager.PieceCount % m_printManager.PictCopyNumber) != 0) ? 1 : 0);
                if (getPrintImages(true, true))
                {
                    ppcPrintReview.InvalidatePreview();
                }
            }
            else
            {
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// 現在の情報設定位置と設定する位置の区分が異なるかのチェック
        /// 区分が異なる場合は、ページ数の取得の為に印刷レビューの更新が必要
        /// </summary>
        /// <param name="pos">設定する位置</param>
        /// <returns>更新フラグ</returns>
        private bool isChangeInfoPrintingPosition(InfoPrintingPosition pos)
        {
            // Positions 0 to 3 and 4 to 6 form two groups, and only a move between groups counts.
            // For example, current 2 and target 5 gives true, while 1 and 3 gives false. Any
            // current value above 6 always gives false.
            bool isChange = false;
            uint current = (uint)this.m_printManager.InfoPrintingPosition;
            uint target = (uint)pos;
            if (current <= 3)
            {
                if (target >= 4 && target <= 6) isChange = true;
            }
            else if (current <= 6)
            {
                if (target <= 3) isChange = true;
            }
            return isChange;
        }

        /// <summary>
        /// ヘッダー/フッタープリントのchecked change
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ckbPsHeadprint_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            if (this.m_printDocument != null)
            {
                // Header and footer printing keeps the image cache: the page count is recomputed
                // and the preview redrawn.
                this.m_printManager.HeaderFooterPrint = e.Checked;

                if (e.Checked == true)
                {
                    ctmButtonHeaderFooterSetting.Enabled = true;
                }
                else
                {
                    ctmButtonHeaderFooterSetting.Enabled = false;
                }

                // The maximum page is recomputed, but the current page number is not reset here.
                List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(ctmListViewItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// ヘッダー/フッタープリント設定ボタンのクリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPsHeadsetting_Click(System.Object sender, System.EventArgs e)
        {
            // The sub-dialog is seeded from the manager, and its four values are copied back only
            // on OK.
            PrintHeaderFooterDialog headerDlg = new PrintHeaderFooterDialog();
            
            headerDlg.HeaderFooterText = m_printManager.HeaderFooterText;
            headerDlg.FontHeaderFooter = m_printManager.HeaderFooterFont;
            headerDlg.FontColor = m_printManager.HeaderFooterFontColor;
            headerDlg.PrintPosition = (int)m_printManager.HeaderFooterPosition;

            if (DialogResult.OK != headerDlg.ShowDialog()) return;

            m_printManager.HeaderFooterText = headerDlg.HeaderFooterText;
            m_printManager.HeaderFooterFont = headerDlg.FontHeaderFooter;
            m_printManager.HeaderFooterFontColor = headerDlg.FontColor;
            m_printManager.HeaderFooterPosition = (HeaderFooterPosition)headerDlg.PrintPosition;

            // 特に計算がないので、印刷レビューの更新のみ
            ppcPrintReview.InvalidatePreview();
        }

        /// <summary>
        /// テキストステッパーのclick
        /// </summary>
        /// <param name="sender">送信元</param>
        private void ctmTextStepperPage_ClickBtnEvt(Object sender)
        {
            // Nothing happens if the stepper's value equals the current page, so pressing a button
            // at either end changes nothing.
            if (this.m_printManager.CurrentPageNumber != ctmTextStepperPage.IntValue)
            {
                // ページが変わると紙の回転タグを初期化
                for (int i = 0; i < this.m_printManager.PieceCount; i++)
                {
                    // The auto-crop positions of the page being left are reset to (1, 1). Slot i
                    // of page p is i + (p - 1) * PieceCount, so leaving page 2 with 4 pieces
                    // resets slots 4 to 7.
                    Utility.m_listAutoCropPos[i + (m_printManager.CurrentPageNumber - 1) * m_printManager.PieceCount] = new Point(1, 1);
                }

                // The new page is stored before the fetch, because getPrintImages computes its
                // image range from CurrentPageNumber.
                this.m_printManager.CurrentPageNumber = ctmTextStepperPage.IntValue;

                // Called with bReloadFlg false and bImageRequestFlg true, the cache is emptied and
                // only the new page's images are fetched.
                if (getPrintImages(false, true))
                {
                    ppcPrintReview.InvalidatePreview();
                }
            }
        }

        /// <summary>
        /// プリンタ設定ボタンのクリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPs_Click(object sender, System.EventArgs e)
        {
            // The printer dialog edits m_printDocument directly, so a change made there already
            // applies to the preview document.
            PrintDialog printDlg = new PrintDialog();
            printDlg.Document = m_printDocument;
                        
            // Paper kind and orientation are captured before the dialog opens. If neither changed,
            // the method returns without any layout work.
            PaperSize oldPaperSize = m_printDocument.DefaultPageSettings.PaperSize;
            bool oldLandscapeInfo = m_printDocument.DefaultPageSettings.Landscape;
            if (DialogResult.OK != printDlg.ShowDialog())
            {
                return;
            }

            if (printDlg.Document.DefaultPageSettings.PaperSize.Kind == oldPaperSize.Kind
                && printDlg.Document.DefaultPageSettings.Landscape == oldLandscapeInfo)
            {
                return;
            }
                        
            // During the re-layout, every CtmDraggablePictBox on the form and the preview are
            // hidden. Only ppcPrintReview is shown again at the end of this method.
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is UiParts.CtmDraggablePictBox)
                {
                    Controls[i].Visible = false;
                }
            }
            // The new orientation moves and resizes the preview in initializeControlPrintSetting,
            // and the page count and page 1 follow from the new paper.
            ppcPrintReview.Visible = false;

            initializeControlPrintSetting();
            initializePageControl();
            ctmTextStepperPage.IntValue = 1;

            int iDispImageMax = m_printManager.PieceCount / m_printManager.PictCopyNumber + (((m_printManager.PieceCount % m_printManager.PictCopyNumber) != 0) ? 1 : 0);
        
            if (isReloadImage(iDispImageMax))
            {
                if (getPrintImages(true, true))
                {
                    ppcPrintReview.InvalidatePreview();
                }
            }
            else
            {
                ppcPrintReview.InvalidatePreview();            
            }
            ppcPrintReview.Visible = true;
        }

        /// <summary>
        /// 印刷ボタンのクリック時の処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void btnPrint_Click(object sender, System.EventArgs e)
        {
            // The number of pages printed is the stepper's maximum, which is the page count for
            // the current settings.
            m_printManager.PrintPageCount = ctmTextStepperPage.MaxValue;
            if (m_clsAdjustParam != null)
            {
                // With an adjustment parameter present, its developing designation is set to
                // E_FURUREZO_DEVELOPMENT before the final fetch.
                m_clsAdjustParam.uiDevelopingDesignation = (uint)EDevelopingDesignation.E_FURUREZO_DEVELOPMENT;
            }

            // bAllFlg true fetches every remaining source image at printer resolution, not just
            // one page at preview size. The manager prints from these images next.
            getPrintImages(false, true, true);

            m_printManager.print();

            // The settings are saved only after a print, so Cancel leaves the stored preferences
            // as they were.
            savePritParameter();
            saveInfoPritParameter();
            saveHeadFootParameter();

            if (m_clsAdjustParam != null)
            {
                String gLocalAppData;
                String gUserDir;
                String CACHEDIR;

                // The cache file path is the local application data folder followed by the joined
                // directory constants, the temp directory, the cache name, the window ID and the
                // cache extension.
                gLocalAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);                                              // ローカルアプリケーション格納場所
                gUserDir = gLocalAppData  + Path.Combine(LanveNor.Common.Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);        // photo Process 格納場所
                CACHEDIR = gUserDir + LanveNor.Common.Const.TMP_DIRECTORY;

                String fpath = CACHEDIR + LanveNor.Common.Const.TMP_CACHE_BIN + m_clsAdjustParam.usWindowID.ToString() + LanveNor.Common.Const.TMP_CACHE_EXT;
                // File.Delete does not throw when the file itself is absent, but it throws when
                // the folder does not exist.
                File.Delete(fpath);
            }

            // OK is set before Close, so the caller sees a successful print.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// プリント設定パラメータの保存
        /// </summary>
        private void savePritParameter()
        {
            // プリント設定
            string regkey = "PrintSetting/";
            // These keys are the same ones getPritParameter reads. Size and names are stored as
            // display text, and flags as "0" or "1".
            string strValue = (String)ctmComboPrintSize.SelectedItem;
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "PrintSize", strValue, true);

            // A bool becomes "1" or "0" through Convert.ToInt32 followed by Convert.ToString,
            // which getPritParameter reverses.
            strValue = Convert.ToString(Convert.ToInt32(ctmCheckAutoSpin.Checked));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "AutoRotate", strValue, true);

            strValue = Convert.ToString(Convert.ToInt32(ctmCheckAutoCrop.Checked));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "AutoCrop", strValue, true);

            strValue = Convert.ToString(Convert.ToInt32(ctmCheckImgCount.Checked));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "PictCopy", strValue, true);

            strValue = (String)ctmComboImgCount.SelectedItem;
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "PictCopyNumber", strValue, true);

            strValue = Convert.ToString(Convert.ToInt32(ctmCheckInfoPrint.Checked));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Info", strValue, true);

            strValue = Convert.ToString(Convert.ToInt32(ctmCheckHeadFooter.Checked));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Header", strValue, true);

            // The enum is stored by ordinal, which is why X3FSetting's member order must stay
            // fixed.
            strValue = Convert.ToString(Convert.ToInt32(x3FSetting));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "X3FSetting", strValue, true);

            strValue = (String)ctmComboCustomColor.SelectedItem;
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "X3FSettingName", strValue, true);

            strValue = (String)ctmComboCustomBw.SelectedItem;
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "X3FSettingBWName", strValue, true);

            // The selector group is stored as its integer value and cast back in getPritParameter
            // and ctmRadioEnableCheck.
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "SppaSelectGroup", ((int)this.ctmSppaSelectorH1.eSelectedGroup).ToString(), true);
        }

        /// <summary>
        /// インフォメーションプリント設定情報の保存
        /// </summary>
        private void saveInfoPritParameter()
        {
            string regkey = "InfoPrintSetting/";
            // Writes the same InfoPrintSetting keys that setPrintInfo and getPritParameter read.
            // Colour and font go through the string encoders below.
            string strValue = Convert.ToString(Convert.ToInt32(this.m_printManager.BasicInfoPrint));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Basic", strValue, true);

            strValue = Convert.ToString(Convert.ToInt32(this.m_printManager.CaptureInfoPrint));
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Capture", strValue, true);
                        
            strValue = Convert.ToString((int)this.m_printManager.InfoPrintingPosition);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Pos", strValue, true);

            strValue = getSaveColorParameter(this.m_printManager.InfoPrintFontColor);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Color", strValue, true);

            strValue = getSaveFontParameter(this.m_printManager.InfoPrintFont);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Font", strValue, true);
        }

        /// <summary>
        /// ヘッドフッターメーション設定情報の保存
        /// </summary>
        private void saveHeadFootParameter()
        {
            string regkey = "HeadFootPrintSetting/";
            // The header and footer text is stored as entered, with its position as an integer and
            // its colour and font encoded the same way as for info printing.
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "HeadFoot", this.m_printManager.HeaderFooterText, true);
            String strValue = Convert.ToString((int)this.m_printManager.HeaderFooterPosition);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Pos", strValue, true);

            strValue = getSaveColorParameter(this.m_printManager.HeaderFooterFontColor);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Color", strValue, true);

            strValue = getSaveFontParameter(this.m_printManager.HeaderFooterFont);
            PreferenceManager.setSPhotoproXMLFileValue(regkey + "Font", strValue, true);
        }

        /// <summary>
        /// レジストリ文字コード（色）を取得
        /// </summary>
        /// <param name="value">文字コード（色）</param>
        private Color getColorParameter(string value)
        {
            // 数対象に変換
            int numValue = Convert.ToInt32(value);
            // 16進数に変換
            string strHex = numValue.ToString("X6");

            // 16進数に変換した数字を２桁区切りで整数型に変換
            string strHexBlue = strHex.Substring(0, 2);
            // The stored integer, printed as six hex digits, holds blue, green and red in that
            // order. For example, 255 becomes "0000FF", giving blue 0, green 0, red 255, which is
            // pure red.
            int intHexBlue = Convert.ToByte(strHexBlue, 16);

            strHexBlue = strHex.Substring(2, 2);
            int intHexGreen = Convert.ToByte(strHexBlue, 16);

            strHexBlue = strHex.Substring(4, 2);
            int intHexRed = Convert.ToByte(strHexBlue, 16);

            // 色構造体に変換
            return Color.FromArgb(intHexRed, intHexGreen, intHexBlue);
        }

        /// <summary>
        /// 文字コードを取得
        /// </summary>
        /// <param name="color">レジストリ保存色</param>
        /// <returns>レジストリ保存色文字</returns>
        private string getSaveColorParameter(Color color)
        {
            // 色範囲を２桁に収める
            string strB = color.B.ToString("X2");
            // This is the inverse of getColorParameter: B, G and R hex pairs are joined and read
            // as one number. For example, R 255, G 128, B 0 gives "0080FF", stored as "33023".
            string strG = color.G.ToString("X2");
            string strR = color.R.ToString("X2");

            // ２桁に収めて数対象に変換
            int colorValue = Convert.ToInt32(strB + strG + strR, 16);

            // 数字を文字に変換
            return Convert.ToString(colorValue);
        }

        /// <summary>
        /// レジストリ文字を取得
        /// </summary>
        /// <param name="value">文字コード</param>
        /// <returns>文字</returns>
        private Font getFontParameter(string value)
        {
            // The value must hold at least nine comma-separated fields in the order
            // getSaveFontParameter writes: name, size, unit, charset, vertical flag, bold, italic,
            // strikeout, underline.
            string[] font = value.Split(',');
            float fsize = 0f;
            LanveNorUtility.floatParse (font[1], out fsize);
            GraphicsUnit graphicsUnit = (GraphicsUnit)Convert.ToInt32(font[2]);
            byte gdiCharSet = Convert.ToByte(font[3]);
            bool gdiVerticalFont = Convert.ToBoolean(Convert.ToInt32(font[4]));
            bool bold = Convert.ToBoolean(Convert.ToInt32(font[5]));
            bool italic = Convert.ToBoolean(Convert.ToInt32(font[6]));
            bool strikeout = Convert.ToBoolean(Convert.ToInt32(font[7]));
            bool underline = Convert.ToBoolean(Convert.ToInt32(font[8]));

            FontStyle fontStyle = FontStyle.Regular;
            // The four flags are combined into one FontStyle. For example,
            // "Arial,10,3,1,0,1,0,0,0" gives bold Arial at size 10, where unit 3 is
            // GraphicsUnit.Point.
            fontStyle =  (bold?FontStyle.Bold:0) | (italic?FontStyle.Italic:0) | (strikeout?FontStyle.Strikeout:0) | (underline?FontStyle.Underline:0);
            return new Font(font[0], fsize, fontStyle, graphicsUnit, gdiCharSet);
        }

        /// <summary>
        /// レジストリ文字を取得
        /// </summary>
        /// <param name="font">フォント</param>
        /// <returns>フォント文字</returns>
        private string getSaveFontParameter(Font font)
        {
            // The size uses Font.Size.ToString() with the current culture, and getFontParameter
            // reads it back with LanveNorUtility.floatParse.
            string strFontName = font.Name + ",";
            string strFontSize = font.Size.ToString() + ",";
            string strFontUnit = Convert.ToString((int)font.Unit) + ",";
            string strFontGdiCharSet = font.GdiCharSet.ToString() + ",";
            string strFontGdiVerticalFont = Convert.ToString(Convert.ToInt32(font.GdiVerticalFont)) + ",";
            string strFontStyle1 = Convert.ToString(Convert.ToInt32(font.Bold)) + ",";
            string strFontStyle2 = Convert.ToString(Convert.ToInt32(font.Italic)) + ",";
            string strFontStyle3 = Convert.ToString(Convert.ToInt32(font.Strikeout)) + ",";
            string strFontStyle4 = Convert.ToString(Convert.ToInt32(font.Underline));

            // The fields are joined with commas and no trailing comma, producing the nine fields
            // getFontParameter splits.
            return strFontName + strFontSize + strFontUnit + strFontGdiCharSet + strFontGdiVerticalFont + strFontStyle1 + strFontStyle2 + strFontStyle3 + strFontStyle4;
        }

        /// <summary>
        /// 印刷設定画面でクローズボタンのクリック時の処理
        /// 印刷設定画面を閉じる
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The user's close path sets Cancel explicitly, and nothing is saved.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// PrintReviewDialog_FormClosed
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void PrintReviewDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only when a progress dialog returned an input image is the first item's edit
            // finalized, the two native blocks freed and their pointers zeroed. isEditPrint is
            // then cleared.
            if (m_isX3IEdit == true)
            {
                // The item finalized is the first entry of the "all" list.
                m_mainProcess.finalizeEditImage(m_saveAllItemList[0].imageFileInfoItem.imageFileInfo, true, E_FREE_DLL.E_FREE_DLL_WINDOW, 1);
                if (IntPtr.Zero != lensinfo)
                {
                    Marshal.FreeHGlobal(lensinfo);
                    lensinfo = IntPtr.Zero;
                }

                if (IntPtr.Zero != caminfo)
                {
                    Marshal.FreeHGlobal(caminfo);
                    caminfo = IntPtr.Zero;
                }

                m_mainProcess.isEditPrint = false;
            }

            // end runs on every close, including the Abort path in Load, where the manager exists
            // but its initialize failed.
            m_printManager.end();

            // The cached images are disposed and both list fields set to null, so the caller's
            // lists are left empty.
            clearOriginImageInfo(true);
        }

        #region << [区画] 表示オプション>>
        /// <summary>
        /// すべての画像印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioAllPrint_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // The source must be set first: ctmRadioEnableCheck and the fetch both read m_source
            // through getItemList.
            this.m_source = EmPrintSource.ALL_SOURCE;

            // 各Radioのチェック状態で有効/無効を判定する
            ctmRadioEnableCheck();

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            // A source change always empties the cache and fetches page 1 of the new list.
            clearOriginImageInfo();

            // ページ数の表示はクリアしておく
            m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            // The size text and page count are updated only when the progress dialog returned a
            // result.
            if(getPrintImages(true, true))
            {
                // 画像サイズを更新
                setSizeString(this.m_saveAllItemList);

                // The "all" list's own count is used here, which equals what getItemList returns
                // for ALL_SOURCE.
                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(m_saveAllItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                this.Refresh();
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// Markが付いている画像印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioButtonMark_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            this.m_source = EmPrintSource.MARK_SOURCE;

            // 各Radioのチェック状態で有効/無効を判定する
            ctmRadioEnableCheck();

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            clearOriginImageInfo();
            // ページ数の表示はクリアしておく
            m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            if (getPrintImages(true, true))
            {
                setSizeString(this.m_saveMarkItemList);

                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(m_saveMarkItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                this.Refresh();
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// 選択中のみ印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioSelect_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            this.m_source = EmPrintSource.SELECT_SOURCE;

            // 各Radioのチェック状態で有効/無効を判定する
            ctmRadioEnableCheck();

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            clearOriginImageInfo();
            // ページ数の表示はクリアしておく
            m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            if (getPrintImages(true, true))
            {
                setSizeString(this.m_saveSelectItemList);

                ctmTextStepperPage.MaxValue = m_printManager.getPageCount(m_saveSelectItemList.Count, m_printManager.PictCopyNumber,
                                                                          ctmComboPrintSize.SelectedIndex, m_isPictCopyChecked);
                this.Refresh();
                ppcPrintReview.InvalidatePreview();
            }
        }

        /// <summary>
        /// X3F補正印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioX3F_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Both the filter mode and the saved enum change, so a later print writes X3F as the
            // stored choice.
            this.m_filterMode = EmFilterMode.X3F_MODE;
            x3FSetting = X3FSetting.X3F;

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            //すべて、マーク、選択中の印刷切り替え時にトップページから表示する
            bTopPage = this.m_printManager.CurrentPageNumber <= 1;                          // 最終ページが1のときに次のページにボタンを踏んだ場合は getPrintImages にスキップ画像指定が必要
            if (!bTopPage) clearOriginImageInfo();
            this.m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            ctmComboCustomColor.Enabled = false;
            ctmComboCustomBw.Enabled = false;

            List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);

            // On page 1 the cache is kept and no new image request is made. Otherwise the cleared
            // cache is filled again for page 1.
            if (getPrintImages(true, !bTopPage))
            {
                ppcPrintReview.InvalidatePreview();
            }

            // The snapshot records this choice, so a later source switch restores it instead of
            // reading preferences.
            savectmRadioValue();
        }

        /// <summary>
        /// 自動補正印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioAuto_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Auto follows the same path as the X3F handler, differing only in the mode set and
            // without a local item list.
            this.m_filterMode = EmFilterMode.AUTO_MODE;
            x3FSetting = X3FSetting.Auto;

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            //すべて、マーク、選択中の印刷切り替え時にトップページから表示する
            bTopPage = this.m_printManager.CurrentPageNumber <= 1;

            if (!bTopPage) clearOriginImageInfo();
            this.m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            ctmComboCustomColor.Enabled = false;
            ctmComboCustomBw.Enabled = false;

            // !bTopPage is the request flag, so the cache is refilled only when the user was past
            // page 1.
            if (getPrintImages(true, !bTopPage))
            {
                ppcPrintReview.InvalidatePreview();
            }

            savectmRadioValue();
        }

        /// <summary>
        /// カスタム印刷選択時イベント
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void ctmRadioCustom_evtHandlerChangeValue(object sender, CtmRadioButton.CtmRadioButtonEventArgs e)
        {
            // Custom enables both name combos and leaves the page reset and fetch to
            // CustomChangeValue, which the name combos also use.
            this.m_filterMode = EmFilterMode.CUSTOM_MODE;
            x3FSetting = X3FSetting.Custom;

            // 印刷範囲選択肢変更チェック
            changeSppaGroupControl();

            //すべて、マーク、選択中の印刷切り替え時にトップページから表示する
            bTopPage = this.m_printManager.CurrentPageNumber <= 1;
            // bTopPage is stored in the field before CustomChangeValue runs, because that method
            // reads it.
            if (!bTopPage) clearOriginImageInfo();

            ctmComboCustomColor.Enabled = true;
            ctmComboCustomBw.Enabled = true;

            // The page reset and fetch run before the snapshot, so the snapshot captures the
            // combos as enabled.
            CustomChangeValue();
            savectmRadioValue();
        }
        /// <summary>
        /// カスタム印刷選択後ページ遷移の共通処理
        /// </summary>
        private void CustomChangeValue()
        {
            // Shared by the Custom radio and both name combos, which must set bTopPage and clear
            // the cache before calling it.
            this.m_printManager.CurrentPageNumber = 1;
            ctmTextStepperPage.IntValue = 1;

            // The current custom names go to the progress dialog through SelectedText in
            // getPrintImages.
            if (getPrintImages(true, !bTopPage))
            {
                ppcPrintReview.InvalidatePreview();
            }
        }
        #endregion << [区画] 表示オプション>>

        /// <summary>
        /// 表示オプションのラジオボタンを有効にする
        /// </summary>
        private void ctmRadioEnableCheck()
        {
            // 印刷対象画像を取得
            List<CtmListViewItem> ctmListViewItemList = getItemList(m_source);
            // Runs on every source change, so the adjustment controls reflect the new target list.
            string regkey = "PrintSetting/";

            // Preferences and the review window mode are read again each time, but they are
            // applied only when no snapshot exists or in review mode.
            x3FSetting = (X3FSetting)PreferenceManager.getSPhotoproXMLFileIntValue(regkey + "X3FSetting");
            if (m_isCalledFromReview == true)
            {
                // Unlike getPritParameter, this reads window number index - 1 without checking
                // index first.
                int index = this.m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo;
                switch (((ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[index - 1].ReviewWindowForm).FilterMode)
                {
                    case EmFilterMode.X3F_MODE:
                        x3FSetting = X3FSetting.X3F;
                        break;
                    case EmFilterMode.AUTO_MODE:
                        x3FSetting = X3FSetting.Auto;
                        break;
                    case EmFilterMode.CUSTOM_MODE:
                        x3FSetting = X3FSetting.Custom;
                        break;
                    default:
                        x3FSetting = X3FSetting.X3F;
                        break;
                }
            }

            // All three radios are enabled first, and the file-type check at the end may disable
            // them again.
            ctmRadioX3F.Enabled = true;
            ctmRadioAuto.Enabled = true;
            ctmRadioCustom.Enabled = true;

            // Without a snapshot, or in review mode, the radios and names come from preferences
            // and a snapshot is then stored. After that, source switches restore the user's choice
            // instead.
            if ((m_ctmRadioBefor == false)
             || (this.m_isCalledFromReview == true))
            {
                // フィルターモードによるラジオボタンのセット
                switch (x3FSetting)
                {
                    case X3FSetting.Auto:
                        ctmRadioX3F.Checked = false;
                        ctmRadioAuto.Checked = true;
                        ctmRadioCustom.Checked = false;
                        this.m_filterMode = EmFilterMode.AUTO_MODE;
                        break;
                    case X3FSetting.Custom:
                        ctmRadioX3F.Checked = false;
                        ctmRadioAuto.Checked = false;
                        ctmRadioCustom.Checked = true;
                        this.m_filterMode = EmFilterMode.CUSTOM_MODE;
                        break;
                    default:
                        ctmRadioX3F.Checked = true;
                        ctmRadioAuto.Checked = false;
                        ctmRadioCustom.Checked = false;
                        this.m_filterMode = EmFilterMode.X3F_MODE;
                        break;
                }
                String fileName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "X3FSettingName");
                int customColorcombo = ctmComboCustomColor.Items.IndexOf(fileName);
                if (-1 == customColorcombo)
                {
                    this.ctmComboCustomColor.SelectedIndex = 0;
                }
                else
                {
                    this.ctmComboCustomColor.SelectedIndex = customColorcombo;
                }
                fileName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "X3FSettingBWName");
                int customBwcombo = ctmComboCustomBw.Items.IndexOf(fileName);
                if (-1 == customBwcombo)
                {
                    this.ctmComboCustomBw.SelectedIndex = 0;
                }
                else
                {
                    this.ctmComboCustomBw.SelectedIndex = customBwcombo;
                }
                // This first snapshot sets m_ctmRadioBefor, so later calls take the restore
                // branch.
                savectmRadioValue();
            }
            else 
            {
                //印刷設定ウィンドウを開いている状況で、印刷方法が変わった時に、
                //印刷設定を変更しないように保存値ある場合はここで処理する
                ctmRadioX3F.Checked = m_ctmRadioX3F_CheckedBefor;
                // The checked states and mode are restored as saved. The name combos are
                // re-enabled and reselected only when Custom was the saved choice.
                ctmRadioAuto.Checked = m_ctmRadioAuto_CheckedBefor;
                ctmRadioCustom.Checked = m_ctmRadioCustom_CheckedBefor;
                m_filterMode = m_filterModeBefor;

                // Both conditions must hold, so a restored Custom radio with a different saved
                // mode leaves the combos as they are.
                if ((ctmRadioCustom.Checked == true) && (m_filterMode == EmFilterMode.CUSTOM_MODE))
                {
                    ctmComboCustomColor.Enabled = true;
                    ctmComboCustomBw.Enabled = true;
                    ctmComboCustomColor.SelectedIndex = m_ctmComboCustomColor_SelectedIndex;
                    ctmComboCustomBw.SelectedIndex  = m_ctmComboCustomBw_SelectedIndex;
                }
            }

            //対象となるファイルがX3Fでなければ
            int x3fCountInList = (from ex in ctmListViewItemList where (Ui.Common.BusinessLogic.isX3F(ex) == true) || (Ui.Common.BusinessLogic.isDNGProcess6(ex, true) == true) select ex).ToList().Count;
            // When no X3F or DNG process 6 file is in the new target list, all adjustment controls
            // are cleared and disabled.
            if (x3fCountInList <= 0)
            {
                ctmRadioX3F.Checked = false;
                ctmRadioX3F.Enabled = false;
                ctmRadioAuto.Checked = false;
                ctmRadioAuto.Enabled = false;
                ctmRadioCustom.Checked = false;
                ctmRadioCustom.Enabled = false;
                ctmComboCustomColor.Enabled = false;
                ctmComboCustomBw.Enabled = false;
            }

            // The selector group is reset from preferences on every source change, not from a
            // snapshot.
            int i8SppaSelectorGroup = PreferenceManager.getSPhotoproXMLFileIntValue(regkey + "SppaSelectGroup");
            this.ctmSppaSelectorH1.eSelectedGroup = (E_SPPA_SELECT_GROUP)i8SppaSelectorGroup;
        }

        /// <summary>
        /// Called after every adjustment change and combo index change, so the snapshot tracks the
        /// last visible state.
        /// </summary>
        private void savectmRadioValue()
        {
            // Once set, this flag stays true for the dialog's life, and ctmRadioEnableCheck then
            // restores rather than rereads outside review mode.
            m_ctmRadioBefor = true;
            m_ctmRadioX3F_CheckedBefor = ctmRadioX3F.Checked;
            m_ctmRadioAuto_CheckedBefor = ctmRadioAuto.Checked;
            m_ctmRadioCustom_CheckedBefor = ctmRadioCustom.Checked;
            m_filterModeBefor = m_filterMode;
            m_ctmComboCustomColor_SelectedIndex = ctmComboCustomColor.SelectedIndex;
            m_ctmComboCustomBw_SelectedIndex = ctmComboCustomBw.SelectedIndex;
        }

        /// <summary>
        /// Cropping only changes how cached images are framed, so no images are fetched.
        /// </summary>
        private void ctmCheckAutoCrop_CheckedChanged(object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            // 画像の再取得は不要
            this.m_printManager.AutoCrop = ctmCheckAutoCrop.Checked;

            // プレビューだけ更新
            ppcPrintReview.InvalidatePreview();
        }

        /// <summary>
        /// 印刷元チェック
        /// </summary>
        private EmPrintSource soucFileCheck()
        {
            // 2> 印刷対象に画像が選択されているかどうか判定する
            EmPrintSource ret = EmPrintSource.ALL_SOURCE;

            // マーク画像
            if (m_saveMarkItemList.Count > 0)
            {
                //選択画像のラジオボタンが有効になっていない場合
                if (ret != EmPrintSource.SELECT_SOURCE)
                {
                    // At this point ret is still ALL_SOURCE, so any marked item makes MARK_SOURCE
                    // the candidate.
                    ret = EmPrintSource.MARK_SOURCE;
                }
            }
            else
            {
                // An empty list disables its radio, and getPritParameter and
                // changeSppaGroupControl then see that state.
                ctmRadioMark.Enabled = false;
            }

            // 選択中画像
            if (m_saveSelectItemList.Count > 0)
            {
                // Selected items win over marked ones. For example, 3 marked and 1 selected gives
                // SELECT_SOURCE, while 0 marked and 0 selected leaves ALL_SOURCE with both radios
                // disabled.
                ret = EmPrintSource.SELECT_SOURCE;
            }
            else
            {
                ctmRadioSelect.Enabled = false;
            }

            // Load checks the radio for this result and takes the size text from the matching
            // list.
            return ret;
        }

        /// <summary>
        /// すべて/マーク/選択の印刷対象情報のデータサイズを取得
        /// </summary>
        /// <param name="itemList">画像リスト</param>
        /// <returns>画像サイズ</returns>
        private long getListDataSize(List<CtmListViewItem> itemList)
        {
            // Null and empty lists both give 0, and the FileSize values of every item are summed
            // as long.
            long iSize = 0;
            if (itemList != null)
            {
                foreach (CtmListViewItem itemIndex in itemList)
                {
                    iSize = iSize + itemIndex.FileSize;
                }
            }
            return iSize;
        }
        
        /// <summary>
        /// m_sourceに対応するリストを返す
        /// </summary>
        /// <param name="source">ソース情報</param>
        /// <returns> source　に対応する画像リスト</returns>
        private List<CtmListViewItem> getItemList(EmPrintSource source)
        {
            // The list is chosen from the m_source field. The list returned is the stored one
            // itself, not a copy.
            List<CtmListViewItem> ctmListViewList = new List<CtmListViewItem>();
            
            // 印刷対象画像を取得
            if (m_source == EmPrintSource.ALL_SOURCE)
            {
                // The caller receives the field's list, so clearing it would clear the dialog's
                // source list.
                ctmListViewList = this.m_saveAllItemList;
            }
            else if (m_source == EmPrintSource.MARK_SOURCE)
            {
                ctmListViewList = this.m_saveMarkItemList;
            }
            else
            {
                ctmListViewList = this.m_saveSelectItemList;
            }

            return ctmListViewList;
        }

        /// <summary>
        /// 印刷画像情報を更新
        /// </summary>
        private void updateImageIndexWithCopyPict()
        {
            //印刷画像情報を再作成する。

            if (m_listImageIndex != null)
            {
                // The old list is emptied and then replaced by a new one.
                m_listImageIndex.Clear();
            }

            // 印刷対象画像を取得
            List<CtmListViewItem> ctmListViewList = getItemList(m_source);

            // 同一画像コピーも含めると、印刷画像は何枚あるのか
            int iAllImageCnt = m_printManager.PictCopyNumber * ctmListViewList.Count;

            // 印刷画像情報を作成する。
            m_listImageIndex = new List<structImageIndex>();

            // Each source index repeats PictCopyNumber times, and copyIndex runs 0 to
            // PictCopyNumber - 1 within each repeat.
            int copyIndex = 0;       // コピー枚数が2枚以上の時、1,2,3,4.... :対象元画像番号   0: 対象元画像の先頭
            int orgIndex  = 0;       //           対象元画像番号　0：先頭
            // The entry count is copies times sources. For example, 3 sources with 2 copies give 6
            // entries, and a count of 0 in either gives none.
            for (int k = 0; k < iAllImageCnt; k++)
            {
                structImageIndex image;
                image.iCopyIndex = copyIndex;
                image.iOrgImageINdex = orgIndex;
                m_listImageIndex.Add(image);

                copyIndex++;
                // With PictCopyNumber 1, copyIndex returns to 0 after every entry, so each entry
                // gets its own source index and copy index 0.
                if (copyIndex == m_printManager.PictCopyNumber)
                {
                    copyIndex = 0;
                    orgIndex++;
                }
            }
        }

        /// <summary>
        /// SPPAの範囲選択肢を決める
        /// </summary>
        private void changeSppaGroupControl()
        {
            // The range selector is usable only in X3F mode. The checked source radio picks the
            // list, and in the extended window the select list is used.
            if (this.ctmRadioX3F.Checked)
            {
                List<CtmListViewItem> ctmListViewList;
                if (this.ctmRadioAll.Checked)
                {
                    ctmListViewList = this.m_saveAllItemList;
                }
                else if (this.ctmRadioMark.Checked)
                {
                    ctmListViewList = this.m_saveMarkItemList;
                }
                else if (this.ctmRadioSelect.Checked)
                {
                    ctmListViewList = this.m_saveSelectItemList;
                }
                else if (this.m_isCalledFromXE)
                {
                    ctmListViewList = this.m_saveSelectItemList;
                }
                else
                {
                    // With no source radio checked outside the extended window, which is the
                    // review case, the selector is disabled.
                    this.ctmSppaSelectorH1.Enabled = false;
                    return;
                }

                // One qualifying item is enough to enable the selector, and the loop stops at the
                // first match.
                for (int i = 0; i < ctmListViewList.Count; i++)
                {
                    // An item qualifies by a file version at or above 0x00040000, or by being of
                    // type FOVi, FOVb or NON.
                    if (ctmListViewList[i].imageFileInfoItem.imageFileInfo.version >= 0x00040000u
                        || ctmListViewList[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi
                        || ctmListViewList[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                        || ctmListViewList[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON
                        )
                    {
                        this.ctmSppaSelectorH1.Enabled = true;
                        return;
                    }
                }
                // No qualifying item in the list leaves the selector disabled, and an empty list
                // gives the same result.
                this.ctmSppaSelectorH1.Enabled = false;
            }
            else
            {
                this.ctmSppaSelectorH1.Enabled = false;
            }
        }

        /// <summary>
        /// カスタム色コンボボックスの選択時処理 
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbCustomColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only marks the change and stores a snapshot. cmbCustomColor_DropDownClosed does the
            // reload.
            m_ComboCustomColor_SelectedIndexChanged = true;
            savectmRadioValue();
        }

        /// <summary>
        /// BW色コンボボックスの選択時処理	
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cmbCustomBw_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same as the colour combo: the flag is consumed when the dropdown closes.
            m_ComboCustomBw_SelectedIndexChanged = true;
            savectmRadioValue();
        }

        /// <summary>
        /// 表示に必要な印刷画像が取得済みかどうかを判定する
        /// </summary>
        /// <param name="iDispImage">表示する画像数</param>
        /// <param name="iListIndex">判定の開始位置</param>
        /// <returns>True:再取得が必要　False:取得済み</returns>
        private bool isReloadImage(int iDispImage, int iListIndex = 0)
        {
            // Reads the manager's OriginImageList, which after Load is the same list as
            // m_listOriginImage.
            bool bReload = false;
            int iImageCount = m_printManager.OriginImageList.Count;
            // Too few cached entries means a reload. For example, 3 cached with iDispImage 4 and
            // iListIndex 0 gives true.
            if (iImageCount < iListIndex + iDispImage)
            {
                bReload = true;
            }
            else
            {
                // With enough entries, any null in the checked range also forces a reload. Null
                // entries come from the padding in getPrintImages.
                for (int i = iListIndex; i < iDispImage; i++)
                {
                    if (m_printManager.OriginImageList[i] == null)
                    {
                        bReload = true;
                    }
                }
            }
            return bReload;
        }

        /// <summary>
        /// 設定されている印刷枚数を取得する
        /// </summary>
        /// <returns>設定されている印刷枚数</returns>
        private int getSamePrintNumber()
        {
            // m_printManager、ctmTextStepperPageにコピー枚数情報をセットする
            String item = (String)ctmComboImgCount.SelectedItem;
            // The selected item is one of "1" to "10". A null selection converts to 0.
            return Convert.ToInt32(item);
        }


        /// <summary>
        /// setPrintInfo
        /// </summary>
        /// <param name="sender">送信元</param>
        private void setPrintInfo(object sender)
        {
            // Runs in Load before the size list exists, so the default info font here has a fixed
            // size of 10. getPritParameter later rereads these keys with the paper-based size.
            string regkey = "PrintSetting/";
            string strName;
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Info");
            this.m_printManager.InfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            ctmCheckInfoPrint.Checked = this.m_printManager.InfoPrint;
            if (ctmCheckInfoPrint.Checked == true)
            {
                ctmButtonInfoPrintSetting.Enabled = true;
            }
            else
            {
                ctmButtonInfoPrintSetting.Enabled = false;
            }

            regkey = "InfoPrintSetting/";
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Basic");
            this.m_printManager.BasicInfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Capture");
            this.m_printManager.CaptureInfoPrint = Convert.ToBoolean(Convert.ToInt32(strName));
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Pos");
            this.m_printManager.InfoPrintingPosition = (InfoPrintingPosition)Convert.ToInt32(strName);
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Color");
            if (!string.IsNullOrEmpty(strName))
            {
                this.m_printManager.InfoPrintFontColor = getColorParameter(strName);
            }
            strName = PreferenceManager.getSPhotoproXMLFileStringValue(regkey + "Font");
            // A missing font gives the sender's font family at size 10 in black. sender must be a
            // Form, as in getPritParameter.
            if (string.IsNullOrEmpty(strName))
            {
                Form form = (Form)sender;
                Font font = new Font(form.Font.FontFamily, 10);
                this.m_printManager.InfoPrintFont = font;
                this.m_printManager.InfoPrintFontColor = Color.Black;
            }
            else
            {
                this.m_printManager.InfoPrintFont = getFontParameter(strName);
            }
        }

        /// <summary>
        /// １ページに表示する印刷対象画像情報を取得する（コピー枚数を展開した印刷対象画像配列）
        /// リスト項目は対象元原稿の画像、画像indexはコピー枚数で展開された後（コピー枚数を展開した印刷対象画像配列）の連続値
        /// </summary>
        /// <param name="srcImageAllCnt">  印刷対象画像数　コピー枚数展開しない</param>
        /// <param name="ctlSameCopyEnable">コピー枚数設定有効 true:   枚数展開　false:　枚数変換なし</param>
        /// <param name="sameCopyCount">　　コピー枚数　ctlSameCopyEnable= false のときコピー枚数は無視されて　1　が使用される</param>
        /// <param name="onePagePieceCnt">１ページに表示されるコピー枚数を展開した数</param>
        /// <param name="currentPageNo">　　表示するページNo</param>
        /// <param name="startAllImgIndex">１ページに表示される画像インデックスの開始位置 </param>
        /// <param name="endAllImgIndex">　１ページに表示される画像インデックスの終了位置　startAllImgIndex～endAllImgIndex</param>
        /// <returns>印刷対象のコピー枚数を展開した印刷対象画像配列</returns>
        public List<int> getOnePageImageInfoAll(int srcImageAllCnt, bool ctlSameCopyEnable, int sameCopyCount, int onePagePieceCnt, int currentPageNo,
                                             ref int startAllImgIndex, ref int endAllImgIndex)
        {
            // データ
            int iSamePictCopy = 1;
            // The copy count is used only when enabled, otherwise 1. Callers pass
            // ctmComboImgCount.Enabled as the flag.
            if (ctlSameCopyEnable)
            {
                iSamePictCopy = sameCopyCount;
            }

            //　印刷対象画像のコピー枚数を展開する
            List<int> allImgIndexAll = new List<int>();       // 全ページに印刷される枚数
            // Each source index appears once per copy. For example, 3 images with 2 copies give
            // [0,0,1,1,2,2].
            for (int k = 0; k < srcImageAllCnt; k++)        
            {
                for (int p = 0; p < iSamePictCopy; p++)
                {
                    allImgIndexAll.Add(k);
                }
            }

            // iPageNoにおける開始画像、終了画像のインデックスを求める
            startAllImgIndex = (currentPageNo - 1) * onePagePieceCnt + 1 - 1;
            // The page spans pieces (page - 1) * onePagePieceCnt to page * onePagePieceCnt - 1.
            // For example, page 2 with 4 pieces gives 4 to 7.
            endAllImgIndex = currentPageNo * onePagePieceCnt - 1;
            // The end is clamped to the last expanded entry. In the example above, a six-entry
            // list clamps 7 to 5, while start stays 4.
            if (endAllImgIndex + 1 >= allImgIndexAll.Count)
            {
                endAllImgIndex = allImgIndexAll.Count - 1;
            }

            return allImgIndexAll;
        }

        /// <summary>
        /// １ページに表示する印刷対象画像情報を取得する（その結果、重複削除あり）
        /// リスト項目は対象元原稿の画像indexの限定したもので、重複を持つ（コピー枚数を展開した印刷対象画像配列－＞同じ画像が複数存在するため重複が存在）
        /// リスト数は、実際に画像キャッシュすべき枚数　印刷画像キャッシュデータ配列の画像indexの設定基準となる
        /// </summary>
        /// <param name="srcImageAllCnt">  印刷対象画像数　コピー枚数展開しない</param>
        /// <param name="sameCopybEnable">コピー枚数設定有効 true:   枚数展開　false:　枚数変換なし</param>
        /// <param name="sameCopyCount"> コピー枚数　sameCopybEnable= false のときコピー枚数は無視されて　1　が使用される</param>
        /// <param name="onePagePieceCnt">１ページに表示されるコピー枚数を展開した数</param>
        /// <param name="currentPageNo">表示するページNo</param>
        /// <returns>　印刷対象のコピー枚数重複削除した印刷対象画像配列</returns>
        public List<int> getOnePageImageInfoUnique(int srcImageAllCnt, bool sameCopybEnable, int sameCopyCount, int onePagePieceCnt, int currentPageNo)
        {
           // The page's slice is cut from the expanded list and duplicates removed. Page 1 of
           // [0,0,1,1,2,2] with 4 pieces gives [0,1], and page 2 gives [2].
           int startIndex = 0;
           int endIndex = 0;

           // 印刷画像のコピー枚数展開、印刷画像の取捨選択
           List<int> allImageIndexDup = this.getOnePageImageInfoAll(srcImageAllCnt, sameCopybEnable, sameCopyCount, onePagePieceCnt, currentPageNo, ref startIndex, ref endIndex);

           //印刷表示対象の印刷対象画像情報で同一のものを削除
           return allImageIndexDup.GetRange(startIndex, endIndex - startIndex + 1).Distinct().ToList();
        }
        
        /// <summary>
        /// 印刷画像取得
        /// </summary>
        /// <param name="bReloadFlg">再ロードフラグ 1ページ削除再取得する  False 必要のみ取得する</param>
        /// <param name="bImageRequestFlg">キャッシュ取得フラグ True:取得　false:リクエストを投げない</param>
        /// <param name="bAllFlg">全部取得フラグ True:取得　false:表示範囲のみを取得</param>
        /// <returns>結果　True:成功　false:失敗</returns>
        private bool getPrintImages(bool bReloadFlg, bool bImageRequestFlg, bool bAllFlg = false)
        {
            // 対象データ選択判定
            List<CtmListViewItem> ctmListViewList = getItemList(m_source);
            
            // With the request flag set, every cached Bitmap is disposed and the list emptied
            // before refilling.
            if (bImageRequestFlg == true)
            {
                // 印刷対象元の画像を解放
                for (int i = 0; i < this.m_listOriginImage.Count; i++)
                {
                    Bitmap bitmap = this.m_listOriginImage[i] as Bitmap;
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
                this.m_listOriginImage.Clear();
            }

            // 印刷画像サイズ
            Size resizeRequestSize = Size.Empty;

            // itemPageStartIndex is the first source index to fetch, and pageDispCopyNum is the
            // number of distinct images to fetch.
            Int32 itemPageStartIndex = 0;
            Int32 pageDispCopyNum = 0;
            if (bAllFlg == false)
            {
                // Total pictures per page for the selected paper size come from the manager's
                // piece table.
                int iAllSizeCount = m_printManager.m_listPrintPiece[ctmComboPrintSize.SelectedIndex].Total;

                //① 印刷画像の印刷対象indexを求める
                List<int> allImgIndexList = getOnePageImageInfoUnique(ctmListViewList.Count,
                                                                      ctmComboImgCount.Enabled, getSamePrintNumber(), iAllSizeCount, m_printManager.CurrentPageNumber);

                // The first unique source index on the page becomes the start, and the number of
                // unique indices the count. For example, page 2 of [0,0,1,1,2,2] with 4 pieces
                // gives start 2 and count 1.
                itemPageStartIndex = allImgIndexList[0];
                pageDispCopyNum = allImgIndexList.Count;

                // ページめくり時の計算の整合性あまりよくないのでここで印刷イメージ画像の本数を補整する
                if ((itemPageStartIndex + 1 < m_listOriginImage.Count) && (m_listOriginImage.Count < itemPageStartIndex + pageDispCopyNum + 1) &&
                    (bImageRequestFlg == true))
                {
                    int startIndex = itemPageStartIndex;
                    itemPageStartIndex = m_listOriginImage.Count - 1;
                    pageDispCopyNum = pageDispCopyNum - (itemPageStartIndex - startIndex);
                }

                // 先頭画像を指定位置に移動する
                for (int i = 0; i < itemPageStartIndex; i++)
                {
                    // When the list was emptied above, these nulls put the first requested image
                    // at list index itemPageStartIndex, matching its index in the source list.
                    m_listOriginImage.Add(null);
                }

                // 印刷データ作成要求の画像ピース枚数
                resizeRequestSize = this.m_printManager.PrintFrameSize;
            }
            else 
            {
                // 要求枚数は全画像
                itemPageStartIndex = m_listOriginImage.Count;
                // For printing, fetching resumes after the images already cached and covers the
                // rest of the source list.
                pageDispCopyNum = (ctmListViewList.Count - m_listOriginImage.Count);
                
                // 印刷データ作成要求の画像ピースサイズはDPIを基準で作成するので入力解像度の解像度を調べる ここから
                int xRes = m_printDocument.DefaultPageSettings.PrinterResolution.X;
                // A printer resolution of 0 or less is treated as 300 DPI on that axis.
                if (xRes <= 0)
                {
                    xRes = 300;
                }
                int yRes = m_printDocument.DefaultPageSettings.PrinterResolution.Y;
                if (yRes <= 0)
                {
                    yRes = 300;
                }

                //入力画像の解像度は出力済みである。出力解像度画像を作るために手間いらずにこれから作成すべき画像サイズを調べるには
                ResolutionDpi resolutionDpi = m_printManager.ResolutionDpi;
                // The on-screen frame is scaled by printer DPI over screen DPI. For example, a
                // 400-pixel frame at 96 DPI printed at 300 DPI requests 400 * 300 / 96 = 1250
                // pixels.
                resizeRequestSize = new Size((m_printManager.PrintFrameSize.Width * xRes / (int)resolutionDpi.X), (m_printManager.PrintFrameSize.Height * yRes / (int)resolutionDpi.Y));
                // ここまで
            }

            //プログレスダイアログの作成
            ProgressStatusDialogPrint progressDialog = new ProgressStatusDialogPrint(ctmListViewList,                              // 印刷対象画像リスト
                                                                                     m_listOriginImage,                         // 格納リスト
                                                                                     m_listOriginImageInfo,                     // 印刷対象画像情報の格納リスト
                                                                                     resizeRequestSize,                         // リサイズフレームサイズ www, hhh
                                                                                     pageDispCopyNum,                           // 要求データ数
                                                                                     m_filterMode,                              // フィルターモード
                                                                                     this.ctmComboCustomColor.SelectedText,     // カスタム色
                                                                                     this.ctmComboCustomBw.SelectedText,        // カスタム白黒
                                                                                     itemPageStartIndex,                        // 起動index
                                                                                     bImageRequestFlg,                          // imageRequestフラグ
                                                                                     this.ctmSppaSelectorH1.eSelectedGroup,     // 範囲選択 (レビュー印刷、拡張情報印刷は範囲選択の場合もあり）
                                                                                     !m_isCalledFromReview,                     // 自動補正可能（この画面側に属する印刷設定ダイアログから呼ばれているかを示す 自動補正は他方の理由できないとき)
                                                                                     m_clsAdjustParam, inputimage);       // 自動補正の状態変数

            // The native pointers from earlier fetches are passed back in, so the progress dialog
            // can reuse them.
            progressDialog.m_caminfo  = caminfo;
            progressDialog.m_lensinfo = lensinfo;
            progressDialog.m_uniqueID = uniqueID;
            progressDialog.Enabled = true;
            progressDialog.bDoPrint = bAllFlg;

            //プログレスダイアログの実行
            DialogResult reselt = progressDialog.ShowDialog();

            //プログレスダイアログの結果判定
            if (reselt != DialogResult.None)
            {
                // コピー枚数が複数枚の時に印刷イメージとコピー情報を同期する
                if (ctmComboImgCount.Enabled)
                {
                    updateImageIndexWithCopyPict();
                }

                // Only a non-zero input image replaces the stored pointers. The first one marks an
                // edit that FormClosed must finalize.
                if (progressDialog.m_inputImage != IntPtr.Zero)
                {
                    if (inputimage == IntPtr.Zero)
                    {
                        this.m_isX3IEdit = true;
                    }
                    inputimage = progressDialog.m_inputImage;
                    caminfo = progressDialog.m_caminfo;
                    lensinfo = progressDialog.m_lensinfo;
                    uniqueID = progressDialog.m_uniqueID;
                }
                // Success means the progress dialog closed with any result other than None.
                // Callers redraw the preview only in that case.
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
