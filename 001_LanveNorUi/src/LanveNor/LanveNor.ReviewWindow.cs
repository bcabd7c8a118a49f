/*
 * Picks the color profile used to draw the picture, keeps the shared adjustment palette and guide
 * bound to whichever review window is active, and tears the window down when it closes. Activation
 * arrives through WndProc and OnActivated and ends in changeActiveWindow, which points the static
 * PaletteParam panels, the main window's photo dialog and the cancel callback at this window.
 * While that rebinding runs, m_isChangingOwner is raised so that WndProc swallows activating
 * WM_ACTIVATE messages. Closing happens in two stages: OnClosing can cancel while background work
 * is busy, then saves settings, finalizes the editing library and clears this window's slot.
 * OnFormClosed then resets the palette panels, disposes the images and saves the per-item
 * adjustment parameters.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.MemoryMappedFiles;


using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.View;
using LanveNor.Ui;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Main;
using LanveNor.Ui.Control;
using static LanveNor.Ui.Common.BusinessLogic;
using System.Security.Policy;
using System.Timers;
using FileIOManager = LanveNor.Manager.FileIOManager;
using MainProcess = LanveNor.Main.MainProcess;

namespace LanveNor
{
    /// <summary>
    /// Summary description for ReviewWindow.
    /// </summary>
    public partial class ReviewWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// カラーモードから、参照するカラープロファイルを決定する
        /// </summary>
        /// <param name="eColor"></param>
        private void setColorModeOfView(E_COLOR_SPACE eColor)
        {
            // 参照するカラープロファイルのファイルパスを取得
            string strColorProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\spool\\drivers\\color";

            // An unknown color space is first resolved from the image's tag through the main
            // process, so the switch below normally sees a concrete value.
            if (eColor == E_COLOR_SPACE.E_COLOR_SPACE_UNKNOWN)
            {
                eColor = m_mainProcess.getMakerColorSpaceFromTag(m_item.imageFileInfoItem.imageFileInfo);
            }
            // Each plain color space and its converted variant share one profile file, appended to
            // the system color folder path. For example, E_COLOR_SPACE_ADOBERGB2SRGB goes to the
            // same case as E_COLOR_SPACE_SRGB.
            switch (eColor)
            {
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB:
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2ADOBERGB:
                    strColorProfilePath += "\\ICCProfile_AdobeRGB.icc";
                    break;

                case E_COLOR_SPACE.E_COLOR_SPACE_APPLERGB:
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2APPLERGB:
                    strColorProfilePath += "\\ICCProfile_AppleRGB.icc";
                    break;

                case E_COLOR_SPACE.E_COLOR_SPACE_COLORMATCH:
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2COLORMATCH:
                    strColorProfilePath += "\\ICCProfile_ColorMatchRGB.icc";
                    break;

                case E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO:
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2PROPHOTO:
                    strColorProfilePath += "\\ICCProfile_ROMMRGB.icc";
                    break;

                case E_COLOR_SPACE.E_COLOR_SPACE_SRGB:
                case E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB2SRGB:
                    {
                        strColorProfilePath += "\\ICCProfile_sRGB.icc";

                        string prof = strColorProfilePath;
                        // Only the sRGB case checks that the file exists. If the preferred profile
                        // is missing, the path is rebuilt from the folder root and points at the
                        // system's own sRGB .icm file instead.
                        if (!File.Exists(prof))
                        {
                            strColorProfilePath = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\spool\\drivers\\color";
                            strColorProfilePath += "\\sRGB Color Space Profile.icm";
                        }
                    }
                    break;

                // Any value not listed, including an unknown space that the tag could not resolve,
                // leaves the path null.
                default:
                    strColorProfilePath = null;
                    break;
            }
            // The picture box receives either a full file path or null. The null case is handed
            // over as is, with no existence check.
            pictBox.strColorProfilePath = strColorProfilePath;
        }

        /// <summary>
        /// レビューウィンドウの情報を更新
        /// </summary>
        private void updateRevItemInfo()
        {
            // レビューウィンドウの上部情報ラベル
            this.lblReviewUpper.Text = this.editPhotoInfo(m_item);
        }

        /// <summary>
        /// X3Fセクション設定処理
        /// </summary>
        /// <param name="eProcMode"></param>
        private void setX3FSection(EProcessMode eProcMode)
        {
            // Section state is refreshed only when the image version is at least 262144 or the
            // file type is NON. Otherwise m_eColorSection, m_eMonoSection and the control's
            // selected section keep whatever values they held before.
            if ((((262144 <= m_item.imageFileInfoItem.imageFileInfo.version) || 
                (m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON)) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON)) ||
                (m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON)) 
            {
                // Both the color and the mono last sections are read and stored whatever the mode
                // is. Only the one that matches eProcMode is pushed into the middle control.
                m_eColorSection = m_mainProcess.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);
                m_eMonoSection = m_mainProcess.getSppaLastSection(m_item.imageFileInfoItem.imageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
                if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    this.m_MultiCtrlMid.eSelectedSection = m_eColorSection;
                }
                else
                {
                    this.m_MultiCtrlMid.eSelectedSection = m_eMonoSection;
                }
            }
        }

        /// <summary>
        /// ルーペモードがロックされていたら警告を表示する
        /// </summary>
        private void loupeWarningTimer_Tick(object sender, EventArgs e)
        {
            // The timer fires once. It is stopped, disposed and set to null before the modal
            // dialog opens, so it cannot tick again while the dialog blocks. The null also lets
            // OnActivated's null check create a fresh timer the next time a loupe-lock redirect
            // happens.
            m_DisplayLoupeWarningTimer.Enabled = false;
            m_DisplayLoupeWarningTimer.Dispose();
            m_DisplayLoupeWarningTimer = null;

            // ルーペモードの情報保護通知
            MessageBoxDialogOK mbox = new MessageBoxDialogOK("E_STR_MSGDLG_ERR_LOUPE_LOCK", null);
            // ダイアログを表示する。
            mbox.ShowDialog();
            // ShowDialog returns only after the user closes the notice, so the dialog is disposed
            // right away.
            mbox.Dispose();
        }

        /// <summary>
        /// 調整パレットのフィルターモードを初期化する.
        /// </summary>
        private void resetLastFilterModeToPanel()
        {
            // Every panel's last filter mode is reset to NON_MODE (no previous mode). Each panel is null-checked
            // on its own, so a missing panel is skipped.
            EmFilterMode prefFilterMode = EmFilterMode.NON_MODE;

            // カラーモード調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode.eLastFilterMode = prefFilterMode;
            }

            // 総合調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust.eLastFilterMode = prefFilterMode;
            }

            // ホワイトバランス
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance.eLastFilterMode = prefFilterMode;
            }

            // 色調調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust.eLastFilterMode = prefFilterMode;
            }

            // トーンカーブ
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve.eLastFilterMode = prefFilterMode;
            }
        }

        /// <summary>
        /// Copies the middle control's current filter mode into eFilterMode on each palette panel
        /// that exists; a null Palette1 or a null panel is skipped. It is the counterpart of
        /// resetLastFilterModeToPanel, which sets eLastFilterMode on the same five panels to
        /// NON_MODE.
        /// </summary>
        private void setFilterModeToPanel()
        {
            // 調整パレット用の情報のフィルターモードを取得する
            EmFilterMode prefFilterMode = this.m_MultiCtrlMid.FilterMode;

            // カラーモード調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode.eFilterMode = prefFilterMode;
            }

            // 総合調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust.eFilterMode = prefFilterMode;
            }

            // ホワイトバランス
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance.eFilterMode = prefFilterMode;
            }

            // 色調調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust.eFilterMode = prefFilterMode;
            }

            // トーンカーブ
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve.eFilterMode = prefFilterMode;
            }
        }

        /// <summary>
        /// アクティブ状態がオンになった時に呼び出されるイベントハンドラ。
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            // Any exception inside leads to an early return through the catch, so base.OnActivated
            // and the trailing Activate are skipped for that activation.
            try
            {
                //ルーペモードのロック解除
                //MainWindowにてActiveになったウィンドウに対して行うべき処理を行うするとレビューウィンドウのActivatedを抑止する必要があるので
                //MainWindowのAcrtiveメソッドの中で実行はしない
                for (int i = 0; i < 3; i++)
                {
                    // Slots 0 to 2 are indexed directly, so the window array must hold at least
                    // three entries. A shorter array throws, and the catch below ends the
                    // activation quietly.
                    ReviewWindow rev = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                    // A window whose loupe lock is active keeps the focus. Activating any other
                    // review window hands the activation back to the locked window.
                    if (rev != null && E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE == rev.GuideCtl.eLoupeLockStatus)
                    {
                        if (this != rev)
                        {
                            // Focus returns to the locked window, and the warning dialog is
                            // delayed by a 200 ms timer so it appears after that activation has
                            // been drawn. The null check allows at most one pending warning timer.
                            rev.Activate();
                            //Activatedを抑止するために他のフォームのActivateをコールすると、
                            //ルーペロック警告表示がチラつく為、Activate結果が表示されてから
                            //警告文を表示する
                            if (m_DisplayLoupeWarningTimer == null)
                            {
                                m_DisplayLoupeWarningTimer = new System.Windows.Forms.Timer();
                                m_DisplayLoupeWarningTimer.Tick += new System.EventHandler(loupeWarningTimer_Tick);
                                m_DisplayLoupeWarningTimer.Interval = 200;
                                m_DisplayLoupeWarningTimer.Enabled = true;
                            }
                            // Returning here skips base.OnActivated, so this window never runs its
                            // own activation logic while another window holds the loupe lock.
                            return;
                        }
                    }
                }

                //Windowsのメッセージボックスが表示されているが場合などにメッセージボックスをアクティブにする
                //直接メッセージボックスを表示していないが、表示しなければならないならば別の方法を考える
                foreach (Form f in Application.OpenForms)
                {
                    // Any open modal form, such as a dialog from any window, takes the focus
                    // first, and the review window's own activation is abandoned.
                    if (f.Modal == true)
                    {
                        f.Activate();
                        return;
                    }
                }

                // During background processing started from a review window, activation never
                // reaches changeActiveWindow. If the processing form is not a review window,
                // control falls through to the status checks below.
                if (m_mainProcess.checkFuncImage())       //バックグラウンド処理中か？
                {
                    //非アクティブでも処理を停止しない様に変更した為、実装
                    if ((null != m_mainProcess.oProcessingFrom) &&
                        (m_mainProcess.oProcessingFrom is ReviewWindow))
                    {
                        // Review windows are compared by number. A different window that is still
                        // processing is brought to the front. When it is this window, only
                        // lastActiveWindowNo is updated.
                        if (reviewWindowNo != ((ReviewWindow)m_mainProcess.oProcessingFrom).reviewWindowNo)
                        {
                            //処理中のレビューウィンドウを表に持ってくる
                            ((ReviewWindow)m_mainProcess.oProcessingFrom).Activate();
                            return;
                        }
                        else
                        {
                            //処理中のレビューウィンドウが操作された時
                            //lastActiveWindowNoのみ変更する
                            m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo = reviewWindowNo;
                        }
                        // Both branches return, so the palette and photo dialog are not rebound
                        // while the background job is running.
                        return;
                    }
                }
                // An uninitialized window records that it was activated and returns without
                // becoming the active window. This keeps an activation during close or setup from
                // changing the main process state.
                if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_UNINITIALIZED)
                {
                    // レビューウィンドワの初期化が終了していない場合はActiveな状態にしない
                    // レビューウィンドウが閉じるときにActivedの処理が呼び出され處理と非活性にされてしまう事を防ぐために抑止機能入れています
                    m_bActiveUninitialized = true;
                    return;
                }
                else
                {
                    //Activeになったレビューウィンドウに合わせてメインプロセスの状態変更を行う
                    changeActiveWindow(emumFileLoadFilterMode.PRE_REVIEW);
                }
            }
            catch(Exception) 
            {
                //OnActivatedの中で出た例外は放置が得策(画像が無い窓が有る等で例外が発生してもwhileループを待たずに窓を開けるようにする)
                //いずれにせよOnActivated処理を抜けてOnActivatedの呼び出し元に制御が帰る
                return;
            }
            // Reached only after changeActiveWindow has run. The base handler is called and the
            // window reactivates itself.
            base.OnActivated(e);
            this.Activate();
        }

        /// <summary>
        /// Rebinds shared state to this window: it marks this window as the loupe master, installs
        /// its cancel callback and hands its item to the photo dialog. When the palette's owner
        /// changes or has never been set, it also rebuilds the palette, guide and picker state.
        /// Exceptions are swallowed after m_isChangingOwner is cleared, so a failure never leaves
        /// WndProc blocking activation.
        /// </summary>
        private void changeActiveWindow(emumFileLoadFilterMode eFileLoadFilterMode)
        {
            try
            {
                // Console timing markers use the "hh" format, so hours are on a 12-hour clock.
                Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start changeActiveWindow");

                //Activeになったウィンドウをルーペモードのマスターとする
                m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo = m_reviewWindowNo;

                //CancelManagerに自分のキャンセルデリゲートを渡す
                MainProcess.CancelManager.funcCancelCallBack = m_funcCancelCallBack;

                //メインウィンドウのインスタンスを取得する。
                MainWindow mainWindow = MainWindow.GetInstance(null);
                //レビューウィンドウをカレントに移す
                if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage)
                {
                    // A duplicated image passes a null item, so the photo dialog gets this window
                    // without its list item.
                    mainWindow.setItemToPhotoDialogFromRev(this, null);
                }
                else
                {
                    mainWindow.setItemToPhotoDialogFromRev(this, m_item);
                }

                //調整パレットの情報に現在のレビューウィンドウをセットする。
                if ((LanveNor.Ui.Forms.PaletteParam.Owner != (object)this) || !m_PaletteInitialized)
                {
                    //調整パレットを初期化したか？
                    bool prevInited = m_PaletteInitialized;
                    // prevInited records whether this window had ever set up the palette before.
                    // The flag is set at once, so the first-time blocks below run only on the very
                    // first rebinding, while the owner-change work runs each time another window
                    // owned the palette.
                    m_PaletteInitialized = true;

                    //追加設定モードでパレットを置き換える為、初回のみ置き換える
                    if (this.pnlAdjustMode != null)
                    {
                        // The middle control is handed to the adjust-mode panel on each rebinding,
                        // not only the first.
                        this.pnlAdjustMode.setControl(m_MultiCtrlMid);
                    }

                    // 初回のみ処理
                    if (prevInited == false)
                    {
                        // First-time setup tags each existing palette panel with this window's
                        // number, copies the filter mode, then loads this window's adjustment
                        // values, capability and change callback into PaletteParam and invalidates
                        // it.
                        Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start 調整パレットに調整値をセット");

                        // 調整パレットの情報にレビューウィンドウ番号をセットする
                        if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode != null))
                        {
                            LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode.usWindowID = m_reviewWindowNo;
                        }

                        // 総合調整
                        if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust != null))
                        {
                            LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust.usWindowID = m_reviewWindowNo;
                        }

                        // ホワイトバランス
                        if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance != null))
                        {
                            LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance.usWindowID = m_reviewWindowNo;
                        }

                        // 色調調整
                        if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust != null))
                        {
                            LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust.usWindowID = m_reviewWindowNo;
                        }

                        // トーンカーブ
                        if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve != null))
                        {
                            LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve.usWindowID = m_reviewWindowNo;
                        }

                        // 調整パレットの情報にフィルターモードを設定する
                        setFilterModeToPanel();
                        // レビューウィンドウトップが持つ調整値の情報を調整パレットに代入
                        LanveNor.Ui.Forms.PaletteParam.initPaletteParam(
                            this.m_AdjustParam,
                            this.m_Capability,
                            this.m_CbPaletteParamChange);
                        // customInvalidate runs only after initPaletteParam, so the repaint shows
                        // the newly loaded values.
                        LanveNor.Ui.Forms.PaletteParam.customInvalidate();

                        Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end 調整パレットに調整値をセット");
                    }

                    // オーナー変更中は、WM_ACTIVATEの伝播を無視する為
                    this.m_isChangingOwner = true;

                    // パレットのOriginal値を現在の値と一致させる
                    LanveNor.Ui.Forms.PaletteParam.setOriginalValuePalettePanelItem(
                        m_clsAdjustParam_forCaptReset.eColorMode, m_clsAdjustParam_forCaptReset.eWhiteBalancePreset);
                    // The palette's "original" values are taken from
                    // m_clsAdjustParam_forCaptReset, not from the current adjustments. These are
                    // the color mode, the white balance preset, the effect slider's numerator and
                    // denominator, and the duotone preset.
                    LanveNor.Ui.Forms.PaletteParam.setOriginalValuePalettePanelColorSlider(
                        m_clsAdjustParam_forCaptReset.srColorModeEffectSlider.slNum, m_clsAdjustParam_forCaptReset.srColorModeEffectSlider.slDen);
                    LanveNor.Ui.Forms.PaletteParam.eOriginalValuePalettePanelItemDuoTone = m_clsAdjustParam_forCaptReset.eDuoTonePreset;

                    // PaletteParamの親ウィンドウ変更
                    LanveNor.Ui.Forms.PaletteParam.Owner = this;
                    // The owner is switched to this window before UpdatePaletteParamFromItem. That
                    // way any code that checks PaletteParam.Owner during the update, such as
                    // OnResize, already sees this window.
                    UpdatePaletteParamFromItem();
                    // 選択デバイスに応じて各調整項目の有効/無効状態を切り替える
                    this.setEnableAdjustForDataFormat();

                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start ガイドの情報を更新");
                    // ガイドの情報を更新
                    setGuideParam();
                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end ガイドの情報を更新");

                    //2015.06.30  BRIREREL6.6 トーンカーブ追加
                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start BRIREREL6.6 トーンカーブ追加 #3247");
                    // The palette's tone-curve image is replaced by this window's histogram data
                    // on every owner change.
                    PaletteParam.orgCurveImage = m_pToneCurveHistogramData;
                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end BRIREREL6.6 トーンカーブ追加 #3247");

                    //★★★★★★★for picker

                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★  start ピッカー情報を一時保存");
                    // The picker is restored only when revParam exists and its picker was
                    // initialized. Otherwise the palette keeps its current picker state.
                    if ((revParam != null) && (revParam.bPicerInit == true))
                    {
                        PaletteParam.setPicker(m_eSelfAdjMode);
                    }
                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   wnd ピッカー情報を一時保存");


                    //----------------------------------------------------

                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★  start  調整パレットを初期化していない場合、表示状態を更新する(#932)");
                    //調整パレットを初期化していない場合、表示状態を更新する
                    if (prevInited == false)
                    {
                        //起動したレビュー窓が1つだった場合、環境設定の表示状態で起動する。
                        int iRevWinCnt = 0;
                        // Counts the occupied slots across the whole array, including this
                        // window's own slot.
                        for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
                        {
                            if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                            {
                                iRevWinCnt++;
                            }
                        }
                        // The stored preference decides palette and guide visibility only when
                        // exactly one window is open and the mode is NEW. For example, opening a
                        // second window gives a count of 2, so the current visibility is kept.
                        // Calls from OnActivated pass PRE_REVIEW and always keep it as well.
                        if ((iRevWinCnt == 1) && (eFileLoadFilterMode == emumFileLoadFilterMode.NEW))
                        {
                            PaletteParam.PaletteShowStatus = RevWindowPreference.bOpenAdjustPalette1;
                            PaletteParam.GuideShowStatus = RevWindowPreference.bOpenDispGuidePalette;
                        }
                        else
                        {
                            //上記以外は現状維持
                            PaletteParam.PaletteShowStatus = PaletteParam.Palette1.Visible;
                            // Keeping the state reads Palette1.Visible and Guide.Visible directly,
                            // so both must be non-null here. Otherwise the catch ends the
                            // rebinding.
                            PaletteParam.GuideShowStatus = PaletteParam.Guide.Visible;

                        }
                    }
                    Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★    end  調整パレットを初期化していない場合、表示状態を更新する(#932)");

                    //-----------------------------------------------

                    //オーナー変更
                    this.m_isChangingOwner = false;
                }

                // The first edit-image request is sent only once the window is initialized and
                // m_FirstRequestDone is still false.
                if (m_eRevWindowSts != E_RevWindowStatus.E_REVWINDOW_UNINITIALIZED &&
                    m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_INITIALIZED && !m_FirstRequestDone)
                {
                    this.getEditImageRequestFirst(m_ssEProcessMode);
                }

            }
            catch (Exception)
            {
                // Clears the flag so that a failure partway through the rebinding does not leave
                // WndProc swallowing every later activation.
                this.m_isChangingOwner = false;
                //OnActivatedの中で出た例外は放置が得策(画像が無い窓が有る等で例外が発生してもwhileループを待たずに窓を開けるようにする)
                //いずれにせよOnActivated処理を抜けてOnActivatedの呼び出し元に制御が帰る
            }
        }
        /// <summary>
        /// レビューウィンドウがクローズされる前の処理。
        /// </summary>
        /// <param name="e">終了イベント引数。</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // OnClosing logs each stage, including the cancel path, so the order of close events
            // can be followed in the log.
            LanveNorUtility.Log("Start", false);


            // バックグラウンド処理中および最後にアクティブだったレビュー窓か？
            if (m_mainProcess.checkFuncImage() && m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo == reviewWindowNo)
            {
                // The close is negotiated only while background work is running and this window is
                // the last active one. A BUSY result cancels the close and leaves all state as it
                // was.
                EReturnStatus sts = m_mainProcess.getRequestProcessExecute(E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW, null);
                if (EReturnStatus.E_RTS_BUSY_ERROR == sts)
                {
                    LanveNorUtility.Log("Cancel Return", false);

                    e.Cancel = true;
                    return;
                }
            }

            LanveNorUtility.Log("Closing run", false);
            // is_close is set before any teardown below. Nothing earlier in this method has
            // released resources, so a cancelled close leaves the window intact.
            is_close = true;

            // Runs before the images are released further down, so m_ImageBase is still available
            // to it.
            saveDNGFrameImageWhenNotExist(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParam, m_ImageBase, m_eRevWindowSts);

            if (m_RevItemWatcher != null)
            {
                m_RevItemWatcher.Dispose();
                m_RevItemWatcher = null;
            }

            // Unhooks pictBox_PaintFunc. deleteEventHandler separately unhooks pictBox_Paint and
            // the mouse handlers.
            this.pictBox.paintEvent -= new LanveNor.Ui.Control.CtmPictureBox.CustomPaintHandler(this.pictBox_PaintFunc);

            int iLoupeCnt = 0;
            // Queries the shared loupe-lock state. The count comes back by ref and is not used
            // here.
            bool bLoupeLock = MainWindow.GetReviewLoupeLock(ref iLoupeCnt);
            // Adjustment information is saved only when all four conditions hold: the file still
            // exists, the item allows separate saving under the current loupe lock, the palette
            // Save button is enabled, and the window is not closing after an error.
            if ((System.IO.File.Exists(m_item.FileName)) && FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, bLoupeLock) &&
                m_MultiCtrlMid.btnPltSave.Enabled && !m_reviewWindowErrorClose)
            {
                x3fSettingNotSaveFunc();//画像調整情報の保存
            }

            // The filter mode is remembered per file family. FOVb and NON types go to the X3F
            // preference, and every other type goes to the eJT preference.
            if ((FileIOManager.EmFileType.FOVb == m_item.imageFileInfoItem.imageFileInfo.FileType) ||
                (FileIOManager.EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType) ||
                (FileIOManager.EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType) ||
                (FileIOManager.EmFileType.NON == m_item.imageFileInfoItem.imageFileInfo.FileType))
            {
                AdjustPreference.eX3F_FilterMode = m_MultiCtrlMid.FilterMode;
            }
            else
            {
                AdjustPreference.eJT_FilterMode = m_MultiCtrlMid.FilterMode;
            }

            // イベントハンドラから削除する。
            deleteEventHandler();

            // RevWindow　Finalize
            RevWindowFinalize();

            m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(item_valueChanged);

            //プレビューを表示する予定の場合に移動が発生した場合
            dirChangeItemDispose();

            // Only duplicated images have a temporary image to delete.
            if (duplicateImage == DuplicateImage.Duplicate)
            {        // 現像済み・複製可能
                BusinessLogic.deleteTempImage(m_item);
            }

            //クローズする前にタイマー停止
            timAdjustChangeSend.Tick -= new System.EventHandler(this.tickAdjustParamsend);

            MainWindow mainWindow;
            // m_isFinalizeCalled is set before the finalize call. A later pass through here skips
            // finalization, even if the first call threw.
            try
            {
                // アプリケーションのForm内若しくはワーカスレッド内の場所にて、
                // アプリケーションが終了する前に、編集ライブラリを利用するリソースの開放処理を行ないます。
                if (!m_isFinalizeCalled)
                {
                    m_isFinalizeCalled = true;
                    m_mainProcess.finalizeEditImageMain(m_Capability, true, this.reviewWindowNo, E_FREE_DLL.E_FREE_DLL_WINDOW);
                }
            }
            catch (LanveNorException ex)
            {
                // A library error marks the window as closed by error, which stops the settings
                // save at the check above. The exception is then rethrown with this window and
                // file name attached, so the rest of OnClosing does not run.
                m_reviewWindowErrorClose = true;

                ex.oWindow = this;
                ex.strFileName = m_item.FileName;
                throw ex;
            }
            catch (Exception e2)
            {
                m_reviewWindowErrorClose = true;

                // Any other exception is wrapped with the file name and this window by the
                // LanveNorException helper, after the same error flag is set.
                LanveNorException.throwDortanexException(e2, m_item.FileName, this);
            }

            // バックグラウンド用コールバックをリリースする
            m_mainProcess.releaseCallback();

            //ルーペロック中だったらロック解除
            if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE)
            {
                // A loupe lock in any state other than disabled is released, and the button
                // display is updated to match.
                m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_DISABLE;
                //ボタン表示変更
                this.revfuncChangeLoupeLockMode(true);
            }

            // 保存前に、Pickerの状態の保存を行なっておく.
            revParam.savePickerStatus(this.m_Capability, m_eSelfAdjMode);
            // 調整パレットにOwnerとして自分が引っかかっていたら削除する。
            PaletteParam.ejectPaletteGuide(this);

            //ForeGroundFileListを削除する処理を行う。
            mainWindow = MainWindow.GetInstance(null);
            // After the palette and guide are detached from this window, the main window drops
            // this window's entry from the photo dialog.
            mainWindow.removeItemToPhotoDialogFromRev(this);

            // reviewWindowInfoItemArrayの該当するインデックスにあるWindowFormをクリアする
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].clearReviewWindowInfoItem();
            //終了レビューウィンドウがルーペのマスターだったら、バックグラウンド情報をクリアする
            if (m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo == this.reviewWindowNo)
            {
                // If this window was the loupe master, the stored background request information
                // is cleared, since no window owns it any more.
                m_mainProcess.delRequestProcessExecuteInfo();
            }

            // Removes the docking handlers that OnLoad added, so the shared docking panels stop
            // calling into a closing window.
            this.pnlDockBaseLeft.ChangeStatusDockingCtrl -= new CtmSpritControl.ChangeStatusDockingControl(pnlDockBase_ChangeStatusDockingCtrl);
            this.pnlDockBaseRight.ChangeStatusDockingCtrl -= new CtmSpritControl.ChangeStatusDockingControl(pnlDockBase_ChangeStatusDockingCtrl);

            // Only in a 32-bit process (4-byte pointers), and only when an image is shown, are the
            // image and DIB released here and a collection forced. A 64-bit process waits for
            // OnFormClosed to release them.
            if (System.IntPtr.Size == 4)
            {
                if (pictBox.Image != null)
                {
                    // 画像/DIB を解放する
                    pictBox.Image = null;
                    if (m_ImageBase != null)
                    {
                        m_ImageBase.Dispose();
                        m_ImageBase = null;
                    }

                    LanveNorUtility.garbageCollect();
                }
            }

            // base.OnClosing runs last, after all of this window's shared state has been detached.
            base.OnClosing(e);
        }

        /// <summary>
        /// イベントハンドラから削除する
        /// </summary>
        private void deleteEventHandler()
        {
            // Removes each picture-box handler with a new delegate to the same method, which
            // matches and removes the subscription that was added earlier.
            this.pictBox.Click -= new System.EventHandler(this.pictBox_Click);
            this.pictBox.paintEvent -= new LanveNor.Ui.Control.CtmPictureBox.CustomPaintHandler(this.pictBox_Paint);
            this.pictBox.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
            this.pictBox.MouseEnter -= new System.EventHandler(this.pictBox_MouseEnter);
            this.pictBox.MouseLeave -= new System.EventHandler(this.pictBox_MouseLeave);
            this.pictBox.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseMove);
            this.pictBox.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseUp);
        }

        /// <summary>
        /// ロード時に呼び出すメソッド。
        /// </summary>
        /// <param name="e">イベント引数。</param>
        protected override void OnLoad(EventArgs e)
        {
            // Initialization runs after base.OnLoad and uses the NEW load mode with the stored
            // process mode.
            base.OnLoad(e);
            initReviewWindow(this.m_ssEProcessMode, emumFileLoadFilterMode.NEW);

            //★ドッキング時調整窓と左右一緒に動かす為
            this.pnlDockBaseLeft.ChangeStatusDockingCtrl += new CtmSpritControl.ChangeStatusDockingControl(pnlDockBase_ChangeStatusDockingCtrl);
            // The same handler serves both docking panels. OnClosing removes both subscriptions.
            this.pnlDockBaseRight.ChangeStatusDockingCtrl += new CtmSpritControl.ChangeStatusDockingControl(pnlDockBase_ChangeStatusDockingCtrl);
        }

        /// <summary>
        /// アイドル時に呼ばれるイベント
        /// </summary>
        private void Application_IdleInit(object sender, EventArgs e)
        {
            // A full Refresh repaints the form and all its child controls at once.
            this.Refresh();
        }

        /// <summary>
        /// FormClosed の際に発生するイベントハンドラです。
        /// </summary>
        /// <param name="e">引数情報。</param>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            LanveNorUtility.Log("Start", false);

            // The base handler runs first. Then each existing palette panel is tagged with this
            // window's number and its previous values are cleared, so stale values from this
            // window are not carried into the next one.
            base.OnFormClosed(e);
            //調整パレットに情報を伝えていたらクリアする
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode.usWindowID = m_reviewWindowNo;
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorMode.clearSliderValue();
            }

            // 総合調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust.usWindowID = m_reviewWindowNo;
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlTotalAdjust.clearPrevValue();
            }

            // ホワイトバランス
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance.usWindowID = m_reviewWindowNo;
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlWhiteBalance.clearPrevValue();
            }

            // 色調調整
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust.usWindowID = m_reviewWindowNo;
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlColorAdjust.clearPrevColor();
            }

            // トーンカーブ
            if ((LanveNor.Ui.Forms.PaletteParam.Palette1 != null) && (LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve != null))
            {
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve.usWindowID = m_reviewWindowNo;
                LanveNor.Ui.Forms.PaletteParam.Palette1.PnlToneCurve.clearPrevStatus();
            }

            //パレットをこのタイミングで隠さないと、フォームが開いた際についてくるパレットの配置が正しくならない。
            this.Visible = false;

            // m_ImageBase may already be null after the 32-bit release in OnClosing. Both paths
            // null-check before disposing.
            if (m_ImageBase != null)
            {
                m_ImageBase.Dispose();
            }
            m_ImageBase = null;

            if (pictBox.Image != null)
            {
                pictBox.Image.Dispose();
            }
            // The picture box's image is disposed before the reference is cleared, unlike
            // OnClosing, which only clears it.
            pictBox.Image = null;

            // 個別調整値ファイルの保存
            BusinessLogic.saveAdjustParameters(m_AdjustParamCustom,
                                               m_item,
                                               this.m_MultiCtrlMid.cmbSetting.SelectedText);
            // Window numbers start at 1, so window 1 clears slot 0. This slot is also cleared in
            // OnClosing.
            m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo-1].clearReviewWindowInfoItem();

            // The guide control writes its state to the preferences before it is disposed and set
            // to null.
            m_GuideCtl.closeGuideInfoToPreference();
            m_GuideCtl.Dispose();
            m_GuideCtl = null;
            // メインウィンドウが持つ拡張機能一覧を更新
            MainWindow.GetInstance(null).UpdateToolStripButton();

            // 調整変更イベントハンドラを削除
            m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(item_valueChanged);

            // A forced collection follows the image and guide disposal, so that the released
            // memory is reclaimed.
            LanveNorUtility.garbageCollect();

            LanveNorUtility.Log("End", false);
        }

        /// <summary>
        /// Windowsの基本的なメッセージをオーバーライドする。
        /// </summary>
        /// <param name="m">メッセージ。</param>
        protected override
       void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                // The low word of WParam is the activation state, and 0 means WA_INACTIVE. While
                // the owner is changing, any activating value returns zero without calling base.
                // For example, WParam 0x00010001 has low word 1 and is swallowed, while
                // deactivation still goes through.
                case 0x06://WM_ACTIVATE
                    // オーナー変更中は、WM_ACTIVATEの伝播を無効化する
                    if (this.m_isChangingOwner)
                    {
                        // WA_INACTIVEでない、アクティブ状態の変更を抑止する
                        int wa = m.WParam.ToInt32() & 0xFFFF;
                        if (wa != 0)
                        {
                            m.Result = System.IntPtr.Zero;
                            return;
                        }
                    }
                    break;

                // The end of a user move or resize marks the size as manual.
                case 0x0232://WM_EXITSIZEMOVE
                    this.m_bManualResize = true;
                    break;

                case 0x0112://WM_SYSCOMMAND
                    // The low four bits of a system command are used by Windows itself, so they
                    // are masked off before the command is compared.
                    switch (m.WParam.ToInt32() & 0xFFF0)
                    {
                        case 0xF030://SC_MAXIMIZE
                            // An active loupe lock blocks maximizing. The return skips
                            // base.WndProc, so the command is dropped.
                            if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                            {
                                // The normal-state bounds are saved before maximizing. The Right
                                // and Bottom fields actually receive the width and height, not
                                // edge coordinates.
                                if (WindowState == FormWindowState.Normal)
                                {
                                    RevWindowPreference.iWindowLeft = this.Location.X;
                                    RevWindowPreference.iWindowTop = this.Location.Y;
                                    RevWindowPreference.iWindowRight = this.Size.Width;
                                    RevWindowPreference.iWindowBottom = this.Size.Height;
                                }
                                this.m_bManualResize = true;
                                setApplicationIdleEvent();
                            }
                            else
                            {
                                return;
                            }
                            break;
                        case 0xF020://SC_MINIMIZE
                            // Minimizing records the current location and size whatever the window
                            // state, so a maximized window saves its maximized bounds.
                            RevWindowPreference.iWindowLeft = this.Location.X;
                            RevWindowPreference.iWindowTop = this.Location.Y;
                            RevWindowPreference.iWindowRight = this.Size.Width;
                            RevWindowPreference.iWindowBottom = this.Size.Height;
                            break;
                        // Restore marks the size as manual and schedules idle handling, in the
                        // same way as maximize.
                        case 0xF120://SC_RESTORE
                            this.m_bManualResize = true;
                            setApplicationIdleEvent();
                            break;
                        default:
                            break;
                    }
                    break;
            }
            // Every message not returned above, including the handled commands that break, reaches
            // the default processing.
            base.WndProc(ref m);
        }

        /// <summary>
        /// レビューウィンドウのサイズが変化した時に呼ばれるイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Size changes are forwarded to the docked palette only when this window owns it, so
            // other windows' resizes do not move it.
            base.OnResize(e);
            // 調整パレットのオーナーがこのレビューウィンドウだったら、調整パレットにもサイズ変更を通知する
            if (LanveNor.Ui.Forms.PaletteParam.Owner == this)
            {
                LanveNor.Ui.Forms.PaletteParam.resizeDockWindow();
            }
        }
    }
}
