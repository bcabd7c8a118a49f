/*
 * Lays out the review window and holds its per-window state: image sizes, adjustment parameter
 * sets, loupe lock mode, the tone-curve histogram buffer and display resources. On resize,
 * OnSizeChanged ignores events that do not change the size, places the picture box below the
 * toolbar and info strip, positions the info-strip icons for the current icon-size preference, and
 * then refreshes the docking palettes. Switching the loupe lock on copies the main adjustments
 * into a separate loupe set. Switching it off merges that set back, requests a new edit image and
 * resets undo history. BaseImage shares a lock object with other code that reads or swaps the
 * display bitmap.
 */
using System.Runtime.InteropServices;
using SkiaSharp;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Guide;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;

namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{

	#region -------------- MACHOUT_CHGLAYOUT --------------

	/// <summary>
	/// Relays out the window on resize. Events that report an unchanged size, and events that
	/// arrive before the handler-changed setup has run or while the window is closing, leave the
	/// controls where they are.
	/// </summary>
	void OnSizeChanged(object sender, EventArgs evt)
	{
        // Only the size is compared, so a move without a resize exits here. _prevFrame is still
        // refreshed so that the next comparison uses the latest frame.
        if (this._prevFrame.Size == this.Frame.Size)
		{
			this._prevFrame = this.Frame;
			LanveNorUtility.InitLog("# return");
			MAUIUtility.WriteLine("# return");
			return;
        }
		this._prevFrame = this.Frame;

        // _prevFrame is already updated at this point, so an event skipped here is not re-detected
        // later as a size change.
        if (!_bDidHandlerChangedProc || m_bClosingWindow)
        {
			return;
        }
		// Height left for the image area once the toolbar and info strip are removed, e.g. window
		// 700, toolbar 40 and strip 24 give 636.
		double nMenuContentHeight = this.Height
			- frmToolStripTop.HeightRequest
			- RvInfoBackground.HeightRequest;

		// Tests bit 14 (16384) of the native window style mask. A negative mask is treated as not
		// having the bit.
		const int NSWindowStyleMaskFullSizeContentView = 1 << 14;
		long styleMask = MacOSUtilsMgr.GetWindowStyleMask(this._uiw);
		bool isFullSizeContentView = styleMask >= 0 && (styleMask & NSWindowStyleMaskFullSizeContentView) > 0;

		// The picture box starts directly under the toolbar and info strip and spans the full
		// window width.
		AbsLayout.SetLayoutBounds(pictureBox, new Rect(0, frmToolStripTop.HeightRequest + RvInfoBackground.HeightRequest,
			this.Width, nMenuContentHeight));

        // The strip's left block is the render progress control plus 24 px of padding (4+12+8).
        // diff is how far that block exceeds the 20 px text allowance, e.g. progRender.Width 16
        // gives 40 and a diff of 20, and every right-side icon shifts right by diff.
        double RvInfoBackGroundPicWidth = progRender.Width + 4 + 12 + 8;
        double RvInfoBackGroundTxtWidth = 20;
        double diff = RvInfoBackGroundPicWidth - RvInfoBackGroundTxtWidth;
        // Only the three icon-size values are handled. For any other value none of the strip
        // controls are moved. SMALL and MID differ only in the icoMark offset (-268 vs -265) and
        // the rating Y (7.5 vs 8). LARGE moves most items a little lower.
        if (CommonPreference.eCharIconSize == LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_SMALL)
        {
            // The label width shrinks with the window. At Width 1200 it is 1200-280+4-20 = 904,
            // starting at X 44 when RvInfoBackGroundPicWidth is 40.
            RvInfoLayout.SetLayoutBounds(lblFileInfo, new Rect(4 + RvInfoBackGroundPicWidth, 2.0f, this.Width - 280 + 4 - RvInfoBackGroundTxtWidth, 16.0f));

            // The right-side icons are anchored to the window width. At Width 1200 and diff 20,
            // icoLock lands at 1200-280+12+20 = 952.
            RvInfoLayout.SetLayoutBounds(icoLock, new Rect(this.Width - 280 + 12 + diff, 8 - 1.5f, icoLock.Width, icoLock.Height));
       	    RvInfoLayout.SetLayoutBounds(icoMark, new Rect(this.Width - 268 + 9 + diff, 8 - 1.5f, icoMark.Width, icoMark.Height));
     	    RvInfoLayout.SetLayoutBounds(icoBW, new Rect(this.Width - 252 + 8 + diff, 8 + 0.5f, icoBW.Width, icoBW.Height));

			// The five rating marks end up 9 px apart: rate1 at Width-224+diff, then -215, -206,
			// -197 and -188.
			RvInfoLayout.SetLayoutBounds(rate1, new Rect(this.Width - 230 + 6 + diff, 8 - 0.5f, rate1.Width, rate1.Height));
		    RvInfoLayout.SetLayoutBounds(rate2, new Rect(this.Width - 220 + 5 + diff, 8 - 0.5f, rate2.Width, rate2.Height));
		    RvInfoLayout.SetLayoutBounds(rate3, new Rect(this.Width - 210 + 4 + diff, 8 - 0.5f, rate3.Width, rate3.Height));
		    RvInfoLayout.SetLayoutBounds(rate4, new Rect(this.Width - 200 + 3 + diff, 8 - 0.5f, rate4.Width, rate4.Height));
		    RvInfoLayout.SetLayoutBounds(rate5, new Rect(this.Width - 190 + 2 + diff, 8 - 0.5f, rate5.Width, rate5.Height));

		    // シーン解析
            RvInfoLayout.SetLayoutBounds(colorLabel, new Rect(this.Width - 178 + diff, 5.0f, colorLabel.Width, colorLabel.Height));
            // The progress control keeps its own size and stays pinned at X 16, whatever the
            // window width.
            RvInfoLayout.SetLayoutBounds(progRender, new Rect(16, 0, progRender.Width, progRender.Height));
        }
        else if (CommonPreference.eCharIconSize == LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_MID)
        {
            RvInfoLayout.SetLayoutBounds(lblFileInfo, new Rect(4 + RvInfoBackGroundPicWidth, 2.0f, this.Width - 280 + 4 - RvInfoBackGroundTxtWidth, 16.0f));

            RvInfoLayout.SetLayoutBounds(icoLock, new Rect(this.Width - 280 + 12 + diff, 8 - 1.5f, icoLock.Width, icoLock.Height));
            RvInfoLayout.SetLayoutBounds(icoMark, new Rect(this.Width - 265 + 9 + diff, 8 - 1.5f, icoMark.Width, icoMark.Height));
            RvInfoLayout.SetLayoutBounds(icoBW, new Rect(this.Width - 252 + 8 + diff, 8 + 0.5f, icoBW.Width, icoBW.Height));

            RvInfoLayout.SetLayoutBounds(rate1, new Rect(this.Width - 230 + 6 + diff, 8, rate1.Width, rate1.Height));
            RvInfoLayout.SetLayoutBounds(rate2, new Rect(this.Width - 220 + 5 + diff, 8, rate2.Width, rate2.Height));
            RvInfoLayout.SetLayoutBounds(rate3, new Rect(this.Width - 210 + 4 + diff, 8, rate3.Width, rate3.Height));
            RvInfoLayout.SetLayoutBounds(rate4, new Rect(this.Width - 200 + 3 + diff, 8, rate4.Width, rate4.Height));
            RvInfoLayout.SetLayoutBounds(rate5, new Rect(this.Width - 190 + 2 + diff, 8, rate5.Width, rate5.Height));

			// シーン解析
			RvInfoLayout.SetLayoutBounds(colorLabel, new Rect(this.Width - 178 + diff, 5.0f, colorLabel.Width, colorLabel.Height));
            RvInfoLayout.SetLayoutBounds(progRender, new Rect(16, 0, progRender.Width, progRender.Height));
        }
        else if (CommonPreference.eCharIconSize == LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_LARGE)
        {
            RvInfoLayout.SetLayoutBounds(lblFileInfo, new Rect(4 + RvInfoBackGroundPicWidth, 3.0f, this.Width - 280 + 4 - RvInfoBackGroundTxtWidth, 16.0f));
            RvInfoLayout.SetLayoutBounds(icoLock, new Rect(this.Width - 280 + 12 + diff, 8 + 0.5f, icoLock.Width, icoLock.Height));
            RvInfoLayout.SetLayoutBounds(icoMark, new Rect(this.Width - 265 + 9 + diff, 8 + 0.5f, icoMark.Width, icoMark.Height));
            RvInfoLayout.SetLayoutBounds(icoBW, new Rect(this.Width - 252 + 8 + diff, 10 + 0.5f, icoBW.Width, icoBW.Height));
            RvInfoLayout.SetLayoutBounds(rate1, new Rect(this.Width - 230 + 6 + diff, 9 + 0.5f, rate1.Width, rate1.Height));
            RvInfoLayout.SetLayoutBounds(rate2, new Rect(this.Width - 220 + 5 + diff, 9 + 0.5f, rate2.Width, rate2.Height));
            RvInfoLayout.SetLayoutBounds(rate3, new Rect(this.Width - 210 + 4 + diff, 9 + 0.5f, rate3.Width, rate3.Height));
            RvInfoLayout.SetLayoutBounds(rate4, new Rect(this.Width - 200 + 3 + diff, 9 + 0.5f, rate4.Width, rate4.Height));
            RvInfoLayout.SetLayoutBounds(rate5, new Rect(this.Width - 190 + 2 + diff, 9 + 0.5f, rate5.Width, rate5.Height));
            RvInfoLayout.SetLayoutBounds(colorLabel, new Rect(this.Width - 178 + diff, 7.5f, colorLabel.Width, colorLabel.Height));
            RvInfoLayout.SetLayoutBounds(progRender, new Rect(16, 2, progRender.Width, progRender.Height));
        }

        // Keeps the aspect drop-down's X and size and sets its Y to dropDnListAspectTop. The MAUI
        // Rect is cast to a CoreGraphics rectangle.
        dropDnListAspect.Frame = (CoreGraphics.CGRect)new Rect(dropDnListAspect.Frame.Left,
			isFullSizeContentView ? dropDnListAspectTop : dropDnListAspectTop,
            dropDnListAspect.Frame.Width, dropDnListAspect.Frame.Height);

        // Docking palettes are repositioned only after the window's own controls have their new
        // bounds.
        updateDockingPalette(true, true);
    }

    /// <summary>
    /// Exceptions from Initialize are written to the console and swallowed, so the window is still
    /// constructed even if initialization failed partway.
    /// </summary>
    public ReviewWindow()
	{
        InitializeComponent();
        try
        {
            this.Initialize();
        }
        catch (Exception ex)
        {
			Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// ManageNumber, the cascade flag and the update mode are stored before Initialize so that it
    /// can read them. m_update's field initializer runs first and is overwritten here.
    /// </summary>
    public ReviewWindow(int manageNumber, bool bNeedCuscade, LanveNor.Manager.DownloadManager.DownloadManager.UPDATE_APP _mode)
    {
        InitializeComponent();
        ManageNumber = manageNumber;
        m_bNeedsCascade = bNeedCuscade;
        m_update = _mode;
        try
        {
            this.Initialize();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// Used as a 1-based index: the loupe code reads slot ManageNumber - 1 of
    /// reviewWindowInfoItemArray and of the undo/redo buffers.
    /// </summary>
    public int ManageNumber { get; private set; }
    /// <summary>
    /// 主にMacM1,MacOS12のタッチバー更新にて使用
    /// </summary>
    public CtmListViewItem Item { get { return m_item; } }

    private bool _bIsFirstTime = true;
    /// <summary>
    /// A zero-sized native view created with the window.
    /// </summary>
    private UIKit.UIView _viewForDisalbeWindow = new UIKit.UIView(new CoreGraphics.CGRect(0, 0, 0, 0));
    private bool _EnableWindow = true;
    private double minWidth = 1002;
    /// <summary>
    /// A fixed table of ten integer steps, ordered from -15 to 16.
    /// </summary>
    public int[] m_zoomValue = new int[] { -15, -6, -2, 0, 1, 2, 3, 4, 8, 16 };
    /**
     カーソルのスレッド更新用のロック変数
    */
    private Object lock4CursorWatch = new object();

    #region mucc_twproc

    /// <summary>
    /// ReviewWindowUtiliesのQuickAdjustOnCheckedChanged()から利用している
    /// </summary>
    private void setToneCurveHistogramData(IntPtr data)
    {
        // With a non-null pointer, fills the whole managed buffer from native memory. The native
        // block must hold at least m_pToneCurveHistogramData.Length elements. A null pointer
        // clears the buffer instead, so stale histogram values are not kept.
        if (IntPtr.Zero != data)
        {
            Marshal.Copy(data, m_pToneCurveHistogramData, 0, m_pToneCurveHistogramData.Length);
        }
        else
        {
            for (int i = 0; i < m_pToneCurveHistogramData.Length; i++)
            {
                m_pToneCurveHistogramData[i] = 0;
            }
        }
    }



    #endregion


    /// <summary>
    /// ToneCurveUtilityから利用している
    /// </summary>
    private CoreGraphics.CGSize ImageBaseSizeRotate
    {
        // Computed on every access from the rotation-off, aspect-on size and the current file
        // info. The result is not cached.
        get
        {
            return BusinessLogic.getImageBaseSizeRotaition((CoreGraphics.CGSize)m_ImageBaseSizeOffRotateOnAspect, imageFileInfo);
        }
    }

    private CoreGraphics.CGSize m_ImageBaseSizeOnRotateOffAspect
    {
        // Same rotation calculation, but starting from the size without the aspect setting
        // applied.
        get
        {
            return BusinessLogic.getImageBaseSizeRotaition((CoreGraphics.CGSize)m_ImageBaseSizeOffRotateOffAspect, imageFileInfo);
        }
    }

    public LanveNor.Manager.FileIOManager.ImageFileInfo imageFileInfo
    {
        // Reads through m_item on every access, so it follows whatever item the window currently
        // holds.
        get
        {
            return m_item.imageFileInfoItem.imageFileInfo;
        }
    }

    /// <summary>
    /// クイック調整作成時の調整パラメータバックアップ領域
    /// </summary>
    public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParamCaptReset
    {
        get { return m_AdjustParamCaptReset; }
    }

    /// <summary>
    /// ルーペの性質上、保持する調整パラメーターはm_MPのものではない。
    /// </summary>
    public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
    {
        get { return m_AdjustParam; }
    }

    /// <summary>
    /// MachM1,MacOS12の特別仕様タッチパネルを使用する際の表示ItemKeeper
    /// </summary>
    public CtmListViewItem ReservedItem
    {
        set { m_itemReserved = value; }
        get { return m_itemReserved; }
    }

    /// <summary>
    /// 画面表示用Bitmap
    /// </summary>
    public SKImage BaseImage
    {
        get
        {
            // Only the reference read and swap are guarded by the shared lock. Code that uses the
            // returned image does so outside the lock.
            lock (Utility.m_CritSecBaseImage)
            {
                return m_baseImage;
            }
        }
        set
        {
            lock (Utility.m_CritSecBaseImage)
            {
                m_baseImage = value;
            }
        }
    }

    public LanveNor.Ui.Common.ReviewWindowParam revParam { get; set; }

    /// <summary>
    /// ルーペ調整時には、ルーペ調整用フィールドが埋められる。
    /// その際、保持するルーペ専用パラメータの管理は.xaml.cs側が担っている。
    /// </summary>
    public ELoupeLockMode eLoupeLockMode
    {
        // The backing field changes only at the end of the setter, except in the ON->OFF path,
        // which sets it early.
        get
        {
            return m_eLoupeLockMode;
        }
        set
        {
            // On OFF->ON the current adjustments are copied into a fresh loupe set. Undo/redo for
            // this window is cleared and a clone is stored as its "old" parameters, so undo starts
            // from this point.
            if (m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF
                && value == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
            {
                // ルーペがOFF->ONになるとき # ルーペ枠操作を受け付けないとき
                m_AdjustParamLoupe = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
                m_AdjustParam.copy(ref m_AdjustParamLoupe);
                m_MP.clearUndoRedoBuffer(this.ManageNumber - 1);
                m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
            }
            // The mode is set to OFF before the merge and the image request below, so code called
            // from here already sees the loupe as off. If LastActive is null, only the mode
            // changes and the loupe set is neither merged nor disposed.
            if (value == ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF
                && m_eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
            {
                // ルーペがON->OFFになる時
                m_eLoupeLockMode = value;
                if (LastActive != null)
                {
                    if (m_AdjustParam.eProcessMode == LanveNor.Common.EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        // ルーペの調整値を本調整にコピーする。
                        BusinessLogic.UpdateFiledPresentsColor(m_AdjustParamLoupe, false, ref m_AdjustParam, true);
                    }
                    else
                    {
                        // ルーペの調整値を本調整にコピーする。
                        BusinessLogic.UpdateFiledPresentsMono(m_AdjustParamLoupe, false, ref m_AdjustParam, true);
                    }
                    // The loupe set is disposed and nulled after its values are merged into
                    // m_AdjustParam. The next OFF->ON transition creates a new one.
                    m_AdjustParamLoupe.Dispose();
                    m_AdjustParamLoupe = null;


                    // For these two file types DataFormat is forced to 50 so that they take the
                    // branch below. It is reset to 0 after the request.
                    if (m_item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TYPE_LAF || m_item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.TYPE_RAF)
                    {
                        m_item.imageFileInfoItem.imageFileInfo.DataFormat = 50;
                    }
                    uint iDataFormat0 = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                    // Formats 35 to 42 and 50 recompute the processing region before requesting a
                    // parameter change. Other formats request a normal-mode image instead.
                    if ((iDataFormat0 >= 35 && iDataFormat0 <= 42) ||
                       (iDataFormat0 == 50))
                    {
                        /*--------------------------------------------------------------*/
                        /* 表示倍率取得                                                 */
                        /*--------------------------------------------------------------*/
                        if (ImageZoom == null)
                        {
                            // With no zoom view, the region is chosen from the picture box's
                            // magnification ratio alone.
                            float fRatioMagnification = this.pictureBox.getRatioMagnification();
                            m_MP.decision_A(fRatioMagnification,
                                                    m_item.imageFileInfoItem.imageFileInfo,
                                                    ref m_AdjustParam, false,
                                                    isZoomReviewMode(), false);
                        }
                        else
                        {
                            // With a zoom view, the visible scroll-view frame is the region.
                            CoreGraphics.CGRect r = (CoreGraphics.CGRect)this.pictureBox.EnclosingScrollView.Frame;
                            System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)r.X, (int)r.Y, (int)r.Width, (int)r.Height);
                            float fZoom = pictureBox.Magnification;
                            float fRatioMagnification = pictureBox.getRatioMagnification();
                            // Below 1x the frame is scaled by the zoom, e.g. zoom 0.5 turns
                            // (10,20,800,600) into (5,10,400,300). At 1x or more it is used as-is.
                            if (fZoom < 1.0f)
                            {
                                rect.X = (int)(rect.X * fZoom);
                                rect.Y = (int)(rect.Y * fZoom);
                                rect.Width = (int)(rect.Width * fZoom);
                                rect.Height = (int)(rect.Height * fZoom);
                            }

                            // The base size is cast to ushort before decision_B runs.
                            m_AdjustParam.usWidth = (ushort)m_ImageBaseSizeOffRotateOnAspect.Width;
                            m_AdjustParam.usHeight = (ushort)m_ImageBaseSizeOffRotateOnAspect.Height;
                            m_MP.decision_B(fZoom, rect, ref m_AdjustParam, false, false);
                            m_AdjustParam.uiDevelopingDesignation = 10;// キャプチャー表示
                            // The quick-adjust copy is cloned before the presence bits below are
                            // set, so it does not carry them.
                            m_QuickAdjustParam = m_AdjustParam.clone();
                            // Sets bits 9 to 12 and 26 to 29 of ulFieldPresents3, then bits 0 and
                            // 1 of ulFieldPresents0. Bits that are already set stay set.
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x00000200;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x00000400;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x00000800;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x00001000;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x04000000;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x08000000;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x10000000;
                            m_AdjustParam.ulFieldPresents3 = m_AdjustParam.ulFieldPresents3 | 0x20000000;
                            m_AdjustParam.ulFieldPresents0 = m_AdjustParam.ulFieldPresents0 | 0x00000001;
                            m_AdjustParam.ulFieldPresents0 = m_AdjustParam.ulFieldPresents0 | 0x00000002;

                        }
                        getEditImageRequest(E_RPEventID.E_RP_PARM_CHANGE);
                        // Any DataFormat of 50 is reset to 0 here, whether it was set above or
                        // came from the file info.
                        if (m_item.imageFileInfoItem.imageFileInfo.DataFormat == 50)
                        {
                            m_item.imageFileInfoItem.imageFileInfo.DataFormat = 0;
                        }
                    }
                    else
                    {
                        getEditImageRequest(E_RPEventID.E_RP_MODE_NORMAL);
                    }

                    // Undoバッファをクリアする。
                    m_MP.clearUndoRedoBuffer(this.ManageNumber - 1);
                    // The clone is taken after the merge and image request, so undo history
                    // restarts from the merged parameters.
                    m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
                }
            }
            // Setting the current value again, or ON->ON, only reassigns the field. The loupe set
            // is not recreated.
            m_eLoupeLockMode = value;
        }
    }

    private Rect m_rectRequest = new Rect();

    /// <summary>
    /// Ruler text is drawn in 7 pt Verdana. The point starts at the origin.
    /// </summary>
    Font m_RulerFont = Font.OfSize("Verdana", 7, FontWeight.Regular, FontSlant.Default, true);
    Point m_RulerPoint = Point.Zero;

    /// <summary>
    /// EditImageUtiliyから利用している
    /// </summary>
    private int iLoupeX = -1;

    /// <summary>
    /// EditImageUtiliyから利用している
    /// </summary>
    private int iLoupeY = -1;

    /// <summary>
    /// スケールの差分(SPPではX方向のみ使用)
    /// </summary>
    private nfloat m_diffX = (nfloat)0f;
    /// <summary>
    /// スケールの差分(SPPでは未使用だが、歴史的経緯で残す)
    /// </summary>
    private nfloat m_diffY = (nfloat)0f;

    /// <summary>
    /// ReviewWindowUtilitiesから利用している
    /// </summary>
    public bool m_bFullResMode = CommonPreference.bFullResolutionMode;
    /// <summary>
    /// The aspect drop-down is created with the window, and OnSizeChanged moves it on each
    /// relayout.
    /// </summary>
    private CtmCmbAspectSetting dropDnListAspect = new CtmCmbAspectSetting();

    // イベント監視用 
    private MouseState m_mouseSts = ReviewWindow.MouseState.Stay;

    /// <summary>
    /// Three mouse states for event tracking. m_mouseSts starts at Stay.
    /// </summary>
    private enum MouseState
    {
        Stay,
        Press,
        Release,
    }

    /// <summary>
    /// 作業ルーペ表示用Rect
    /// </summary>
    Rect m_LoupeRect = new Rect();
    /// <summary>
    /// 現在カーソル位置の色
    /// </summary>
    Color m_colorCurrentPoint = Color.FromArgb("#00000000");
    /// <summary>
    /// RGB値表示フォント
    /// </summary>
    SKFont m_fontRgb = new SKFont(SKTypeface.FromFamilyName("Verdana"), 13, 1, 0);

    /// <summary>
    /// ビニング設定（内部管理用）
    /// </summary>
    EBinningSettingParameters m_eBinningSetting = EBinningSettingParameters.BINNING_SETTING_4;
    /// <summary>
    /// GPU画像処理中かどうか
    /// </summary>
    Boolean m_bGPUProcessing = true;
    /// <summary>
    /// CPU時はNULLで固定
    /// </summary>
    IntPtr m_stGPU = IntPtr.Zero;
    /// <summary>
    /// Image sizes start at zero until an image is loaded into the window.
    /// </summary>
    Size m_ImageBaseSizeBinning = Size.Zero;

    Size m_ImageBaseSizeOffRotateOnAspect_base = Size.Zero;
    Size m_ImageBaseSizeOffRotateOffAspect = Size.Zero;

    /// <summary>
    /// Default update mode. Only the parameterized constructor replaces it.
    /// </summary>
    LanveNor.Manager.DownloadManager.DownloadManager.UPDATE_APP m_update = LanveNor.Manager.DownloadManager.DownloadManager.UPDATE_APP.UPDATE_APP_NEXT;
    // クイック調整作成時の調整パラメータバックアップ領域
    private LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters m_AdjustParamCaptReset = new Manager.ImageProcessingManager.ClassAdjustmentParameters();

    /// <summary>
    /// 全画面モードで、フィット状態とフィットイン状態に切り替えるためのメソッド中で
    /// 2つの状態を行き来するのに使用
    /// ReviewWindowUtilitiesから利用している
    /// </summary>
    private EReviewMode m_bFitinBackup = EReviewMode.Fitin;
    LanveNor.Ui.Guide.GuideParamBase m_GuideCtlParam = new LanveNor.Ui.Guide.GuideParamBase();

    /// <summary>
    /// The icon image names all start empty.
    /// </summary>
    string m_imgBW = "";
    string m_imgMark = "";
    string m_imgLock = "";
    string m_imgNonBW = "";
    string m_imgNonMark = "";
    string m_imgNonLock = "";

    /// <summary>
    /// MainMenu.CurrentAccentColorの値（LightIcon）で初期化
    /// </summary>
    LanveNor.Common.E_SPPA_SELECT_GROUP m_eColorSection = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_SPPA_LIGHT_ICON;
    /// <summary>
    /// The mono section starts from the same light-icon group as the color section.
    /// </summary>
    LanveNor.Common.E_SPPA_SELECT_GROUP m_eMonoSection = LanveNor.Common.E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_SPPA_LIGHT_ICON;

    /// <summary>
    /// MouseMoveで利用している
    /// </summary>
    private LanveNor.Common.E_ZOOM_SIZE m_preDisplayRatio = LanveNor.Common.E_ZOOM_SIZE.E_ZOOM_SIZE_NONE;

    /// <summary>
    /// Starts empty, so the first name compared against it differs unless that name is also empty.
    /// </summary>
    private string m_PrevCustomName = "" ;
    #endregion
}
