/*
 * Static coordinator for three tool windows: two adjustment palettes and a guide dialog, all
 * shared by whichever review window is the current Owner. createPaletteDialog builds the instances
 * and initParam places them from preferences and hooks their close handlers; most other members
 * use the fields directly, so both must run first. Each dialog either floats as a top-level owned
 * form or is hosted inside the owner's left or right dock panel. The toggle*Dock methods switch
 * between the two and write the docking choice back to RevWindowPreference, and the resetpictBox*
 * methods undo docked layout and collapse a dock panel that has become empty. Setting Owner moves
 * all three dialogs to another review window and keeps their visibility. A list of picker buttons
 * is kept in step with the owner's self-adjust mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Manager;

using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;


namespace LanveNor.Ui.Forms
{
	public static class PaletteParam
	{
		// -------------------- member --------------------
		private static PaletteDialog1 m_Palette1 = null;
		private static PaletteDialog2 m_Palette2 = null;
		private static GuideDialog m_Guide = null;
		/// <summary>
		/// Set by initParam, so later calls to initParam skip the placement and event hookup.
		/// </summary>
		private static bool m_bInitialized = false;
		/// <summary>
		/// Is false only while initPaletteParam or setPaletteParam push values into the palettes,
		/// and those methods set it back to true at their end.
		/// </summary>
		private static bool m_bUserAct = true;
		/// <summary>
		/// Pixels subtracted from the cursor's Y when a dialog is undocked by mouse. For example, a
		/// cursor at (800, 300) and a palette 240 wide give a desktop location of (680, 260). A
		/// cursor Y of 25 gives -15, which is clamped to 0.
		/// </summary>
		private const int FLOATING_PANEL_LOCATION_DIFF_Y = 40;
		private static LanveNor.ReviewWindow m_Owner = null;
		private static Image m_resCurveImage = null;
        /// <summary>
        /// Raw bytes that are forwarded to Palette1 as orgImageHistgram.
        /// </summary>
        private static byte[] m_orgCurveImage = null;
        /// <summary>
        /// Buttons registered through addPickerButton, each with its Click wired to PickerBtn_Click
        /// until destroyPaletteDialog unhooks them and empties the list.
        /// </summary>
        private static List<LanveNor.Ui.Control.CtmButtonRepair> listPicker = new List<Control.CtmButtonRepair>();

        /// <summary>
        /// If Palette1 exists, the setter hands it the same array and asks it to rebuild its curve
        /// image. Before createPaletteDialog the value is only stored.
        /// </summary>
        public static byte[] orgCurveImage
        {
            get => m_orgCurveImage;
            set
            {
                m_orgCurveImage = value;
                if (Palette1 != null )
                {
                    Palette1.orgImageHistgram = m_orgCurveImage;
                    Palette1.setCurveImageUpdate();
                }
            }
        }

        /// <summary>
        /// The setter only stores the image and asks Palette1 to refresh. Palette1 is not given the
        /// image here.
        /// </summary>
        public static Image resCurveImage
		{
			get
			{
				return m_resCurveImage;
			}
			set{
				m_resCurveImage = value;
                if (Palette1 != null)
                {
                    Palette1.setCurveImageUpdate();
                }
			}
		}

		public static GuideDialog Guide 
		{
			get
			{
				return m_Guide;
			} 
		}

		public static PaletteDialog1 Palette1
		{
			get
			{
				return m_Palette1;
			} 
		}

		public static PaletteDialog2 Palette2
		{
			get
			{
				return m_Palette2;
			}
		}

		public static bool bUserAct
		{
			get
			{
				return m_bUserAct;
			}
			set
			{
				m_bUserAct = value;
			}
		}

		/// <summary>
		/// Setting this to false makes the next initParam run its placement and event hookup again.
		/// </summary>
		public static bool Initialized
		{
			get
			{
				return m_bInitialized;
			}
			set
			{
				m_bInitialized = value;
			}
		}

		/// <summary>
		/// Keeps the two palettes in the same process mode by faking a click on the matching button
		/// of the other palette. Once that faked click makes the modes equal, the other palette's
		/// handler finds them equal and does nothing, so the echo stops after one step.
		/// </summary>
		private static void btnPalette1MonoMode_Click(object sender, EventArgs e)
		{
			if (m_Palette1.eProcessMode != m_Palette2.eProcessMode)
			{
				m_Palette2.btnMonoMode.clickEventFake();
			}
		}

		private static void btnPalette1ColorMode_Click(object sender, EventArgs e)
		{
			if (m_Palette1.eProcessMode != m_Palette2.eProcessMode)
			{
				m_Palette2.btnColorMode.clickEventFake();
			}
		}

		/// <summary>
		/// Mirror of the Palette1 handlers, driving Palette1 from Palette2.
		/// </summary>
		private static void btnPalette2MonoMode_Click(object sender, EventArgs e)
		{
			if (m_Palette1.eProcessMode != m_Palette2.eProcessMode)
			{
				m_Palette1.btnMonoMode.clickEventFake();
			}
		}

		private static void btnPalette2ColorMode_Click(object sender, EventArgs e)
		{
			if (m_Palette1.eProcessMode != m_Palette2.eProcessMode)
			{
				m_Palette1.btnColorMode.clickEventFake();
			}
		}

		/// <summary>
		/// Wired by initParam. It hides the guide when a close is requested.
		/// </summary>
		private static void Guide_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_Guide.Visible = false;
		}

		/// <summary>
		/// Closing either palette hides both, keeping the two in the same visibility state that
		/// getShowStatusPalette relies on.
		/// </summary>
		private static void Palette_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_Palette1.Visible = false;
			m_Palette2.Visible = false;
		}

		/// <summary>
		/// 現調整処理値をパレットへ設定する
		/// </summary>
		public static void initPaletteParam(ClassAdjustmentParameters AdjustParam, ClassDllCapabilityData Capability, LanveNor.cbClassPaletteParamChange CallBack)
		{
			try
			{
				// Layout is suspended on both palettes while many properties change, and it is
				// resumed without forcing an immediate layout pass.
				m_Palette1.SuspendLayout();
				m_Palette2.SuspendLayout();

				// Marks the programmatic assignments below as not coming from the user.
				m_bUserAct = false;

				// With the callback detached, any change raised while CapabilityData and
				// AdjustParam are assigned has no callback to reach. The callback is reattached
				// only after both values are in place.
				m_Palette1.CbPaletteParam = null;
				m_Palette2.CbPaletteParam = null;

				m_Palette1.CapabilityData = Capability;
				m_Palette2.CapabilityData = Capability;

				m_Palette1.AdjustParam = AdjustParam;
				m_Palette2.AdjustParam = AdjustParam;

				m_Palette1.CbPaletteParam = CallBack;
				m_Palette2.CbPaletteParam = CallBack;

				m_Palette1.ResumeLayout(false);
				m_Palette2.ResumeLayout(false);

				m_bUserAct = true;
			}
			catch (Exception ex) 
			{
			}
		}

		/// <summary>
		/// 現調整処理値をパレットへ設定し、レイアウトを更新する
		/// </summary>
		public static void setPaletteParam(ClassAdjustmentParameters AdjustParam, ClassDllCapabilityData Capability, LanveNor.cbClassPaletteParamChange CallBack, bool isNeedBeforeCallback)
		{
			try
			{
				m_Palette1.SuspendLayout();
				m_Palette2.SuspendLayout();

				m_bUserAct = false;

				// When isNeedBeforeCallback is true, the previously attached callback stays in
				// place while the values are assigned, so changes raised then can still reach it.
				// When it is false, the method behaves like initPaletteParam.
				if (isNeedBeforeCallback == false)
				{
					m_Palette1.CbPaletteParam = null;
					m_Palette2.CbPaletteParam = null;
				}

				m_Palette1.CapabilityData = Capability;
				m_Palette2.CapabilityData = Capability;

				m_Palette1.AdjustParam = AdjustParam;
				m_Palette2.AdjustParam = AdjustParam;

				m_Palette1.CbPaletteParam = CallBack;
				m_Palette2.CbPaletteParam = CallBack;


				// Palette2's height is nudged by one pixel and then restored around
				// ResumeLayout(true), so its layout is measured again. If the maximum allows it,
				// the height grows first: height 500 with maximum 600 goes 501 then 500. Otherwise
				// it shrinks first: height 600 at maximum 600 goes 599 then 600. A MaximumSize
				// height of 0 also takes the shrink branch.
				if (m_Palette2.MaximumSize.Height >= (m_Palette2.Size.Height + 1))
				{
					//物理サイズ変更を検知して、高さを測り直す
					m_Palette2.Size = new System.Drawing.Size(m_Palette2.Size.Width, m_Palette2.Size.Height + 1);
					//高さ再測定
					m_Palette1.ResumeLayout(false);
					m_Palette2.ResumeLayout(true);
					m_Palette2.Size = new System.Drawing.Size(m_Palette2.Size.Width, m_Palette2.Size.Height - 1);
				}
				else
				{
					m_Palette2.Size = new System.Drawing.Size(m_Palette2.Size.Width, m_Palette2.Size.Height - 1);
					m_Palette1.ResumeLayout(false);
					m_Palette2.ResumeLayout(true);
					m_Palette2.Size = new System.Drawing.Size(m_Palette2.Size.Width, m_Palette2.Size.Height + 1);
				}
				// Tooltips are reset after the layout pass so they match the new panel
				// arrangement.
				m_Palette1.ResetPanelToolTip();
				m_Palette2.ResetPanelToolTip();

				m_bUserAct = true;
			}
			catch(Exception ex) 
			{
			}
		}

		/// <summary>
		/// パレットにオリジナル値を設定する
		/// </summary>
		public static void setOriginalValuePalettePanelItem(EColorMode mode, EWhiteBalancePreset preset)
		{
			// Only Palette1 receives original values. Palette2 is not touched by this method or
			// the two members below.
			m_Palette1.setOriginalValue(mode, preset);
		}

		/// <summary>
		/// WBスライダのみを指定できる簡易版
		/// </summary>
		public static void setOriginalValuePalettePanelColorSlider(int slNum, int slDen)
		{
			m_Palette1.setOriginalValueColorSlider(slNum, slDen);
		}

		/// <summary>
		/// パレットにデュオトーンのオリジナル値を設定する
		/// </summary>
		public static EColorModeDuoTone eOriginalValuePalettePanelItemDuoTone
		{
			set
			{
				m_Palette1.eOriginalValueDuoTone = value;
			}
		}

		/// <summary>
		/// 調整パレットの表示状態
		/// </summary>
		public static bool PaletteShowStatus
		{
			// Reads only Palette1's visibility, relying on the two palettes being shown and hidden
			// together.
			get
			{
				return getShowStatusPalette();
			}
			set
			{
				// When shown, the dock toggle is re-run with the palette's current docking state
				// and side, so a docked palette is added back to its panel. When hidden while
				// docked, its docked layout is undone.
				m_Palette1.setShowStatus(value);
				if (value)
				{
					toggleAdjustPalette1Dock(m_Palette1.IsDocking, m_Palette1.IsDockRight, true);
				}
				else
				{
					if (m_Palette1.IsDocking)
					{
						resetpictBoxAdjustPalette1();
					}
				}
				// Palette2 follows Palette1 only for FOVb files. For any other file type it is
				// taken out of its dock panel or simply hidden. This path reads Owner.Item, so
				// Owner must be set.
				if (Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
					Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
					Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
					Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
				)
				{
					m_Palette2.setShowStatus(value);
					if (value)
					{
						toggleAdjustPalette2Dock(m_Palette2.IsDocking, m_Palette2.IsDockRight, true);
					}
					else
					{
						if (m_Palette2.IsDocking)
						{
							resetpictBoxAdjustPalette2();
						}
					}
				}
				else
				{
					if (m_Palette2.IsDocking)
					{
						if (m_Palette2.Owner != null)
						{
							// The panel side comes from the saved preference, where true means the
							// right panel, and not from Palette2.IsDockRight.
							if (RevWindowPreference.bDockingAdjustPalette2Pos)
							{
								Owner.pnlDockBaseRight.RemovePalett2(m_Palette2);
							}
							else
							{
								Owner.pnlDockBaseLeft.RemovePalett2(m_Palette2);
							}
							resetpictBoxAdjustPalette2();
						}
						else
						{
							m_Palette2.Visible = false;
						}
					}
					else
					{
						m_Palette2.Visible = false;
					}
				}
			}
		}
		/// <summary>
		/// ガイドダイアログの表示状態
		/// </summary>
		public static bool GuideShowStatus
		{
			get
			{
				// Unlike the palette status, this reads the guide's own visibility.
				return m_Guide.Visible;
			}
			set
			{
				m_Guide.setShowStatus(value);

				// Showing re-runs the dock toggle with the guide's current state. Hiding a docked
				// guide resets its docked layout.
				if (value)
				{
					toggleGuideDock(m_Guide.IsDocking, m_Guide.IsDockRight, true);
				}
				else
				{
					if (m_Guide.IsDocking)
					{
						resetpictBoxGuide();
					}
				}
			}
		}

		/// <summary>
		/// ダイアログのインスタンスを生成する
		/// </summary>
		public static void createPaletteDialog()
		{
			// 調整パレット
			if (null == m_Palette1)
			{
				m_Palette1 = new PaletteDialog1();
			}

			// 調整パレット
			if (null == m_Palette2)
			{
				m_Palette2 = new PaletteDialog2();
			}
			
			// ガイダンスダイアログ
			if (null == m_Guide)
			{
				m_Guide = new GuideDialog();
			}
		}

		/// <summary>
		/// ダイアログのインスタンスを破棄する
		/// </summary>
		public static void destroyPaletteDialog()
		{
            // Picker handlers are unhooked and the list is emptied before the dialogs are
            // disposed.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i] != null)
                {
                    listPicker[i].Click -= PickerBtn_Click;
                }
            }
            listPicker.Clear();

            // Each dialog's FormClosing handler is detached before Dispose. After this the fields
            // are null, and createPaletteDialog must run again before any member that uses them.
            if (m_Palette1 != null)
			{
				m_Palette1.FormClosing -= Palette_FormClosing;
				m_Palette1.Dispose();
				m_Palette1 = null;
			}
			if (m_Palette2 != null)
			{
				m_Palette2.FormClosing -= Palette_FormClosing;
				m_Palette2.Dispose();
				m_Palette2 = null;
			}
			if (m_Guide != null)
			{
				m_Guide.FormClosing -= Guide_FormClosing;
				m_Guide.Dispose();
				m_Guide = null;
			}
		}

		/// <summary>
		/// 調整パレットの初期化
		/// </summary>
		public static EReturnStatus initParam(LanveNor.ReviewWindow ownerForm)
		{
			// Runs its body once until Initialized is cleared. It always returns E_RTS_NORMAL.
			if (false == m_bInitialized)
			{
				// 表示位置やサイズを設定
				m_Palette1.Location = new Point(AdjustPreference.iPalette1Left, AdjustPreference.iPalette1Top);
				// The Right and Bottom preference values are used as client width and height, not
				// as edge coordinates.
				m_Palette1.ClientSize = new Size(AdjustPreference.iPalette1Right, AdjustPreference.iPalette1Bottom);

				m_Palette2.Location = new Point(AdjustPreference.iPalette2Left, AdjustPreference.iPalette2Top);
				m_Palette2.ClientSize = new Size(AdjustPreference.iPalette2Right, AdjustPreference.iPalette2Bottom);

				m_Guide.Location = new Point(GuidePreference.iWindowLeft, GuidePreference.iWindowTop);
				m_Guide.ClientSize = new Size(GuidePreference.iWindowRight, GuidePreference.iWindowBottom);

                // 親フォームを設定する
                m_Palette1.Owner = ownerForm;
				m_Palette2.Owner = ownerForm;
				m_Guide.Owner = ownerForm;

				// 閉じた際に，Hideするように設定する
				m_Palette1.FormClosing += Palette_FormClosing;
				m_Palette2.FormClosing += Palette_FormClosing;
				m_Guide.FormClosing += Guide_FormClosing;

				m_bInitialized = true;
			}

			return EReturnStatus.E_RTS_NORMAL;
		}

		/// <summary>
		/// パレットの表示状態を取り出す
		/// </summary>
		private static bool getShowStatusPalette()
		{
			// ２つのパレットの表示は同期されているので、どちらを参照しても同じ
			return m_Palette1.Visible;
		}

        /// <summary>
		/// パレットの表示状態を変更する
		/// </summary>
		public static void changeShowStatusPalette(bool val)
        {
            // Does nothing while no review window owns the dialogs.
            if (Owner != null)
            {
                if (val)
                {
                    // Showing takes the docking state and side from the saved preferences instead
                    // of the dialogs' own flags, and passes false for isUpper.
                    toggleAdjustPalette1Dock(RevWindowPreference.bDockingAdjustPalette1,
                                             RevWindowPreference.bDockingAdjustPalette1Pos, false);
                    if (Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                        || Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                        || Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                        || Owner.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                    )
                    {
                        toggleAdjustPalette2Dock(RevWindowPreference.bDockingAdjustPalette2,
                                                RevWindowPreference.bDockingAdjustPalette2Pos, false);
                    }
                }
                else
                {
                    // Hiding hides both palettes. Then, for each palette the preferences mark as
                    // docked, it is removed from the panel on the saved side and its docked layout
                    // is reset. Palette2 is handled this way whatever the file type.
                    m_Palette1.Visible = false;
                    m_Palette2.Visible = false;
                    if (RevWindowPreference.bDockingAdjustPalette1)
                    {
                        if (RevWindowPreference.bDockingAdjustPalette1Pos)
                        {
                            Owner.pnlDockBaseRight.RemovePalett1(m_Palette1);
                        }
                        else
                        {
                            Owner.pnlDockBaseLeft.RemovePalett1(m_Palette1);
                        }
                        resetpictBoxAdjustPalette1();
                    }
                    if (RevWindowPreference.bDockingAdjustPalette2)
                    {
                        if (RevWindowPreference.bDockingAdjustPalette2Pos)
                        {
                            Owner.pnlDockBaseRight.RemovePalett2(m_Palette2);
                        }
                        else
                        {
                            Owner.pnlDockBaseLeft.RemovePalett2(m_Palette2);
                        }
                        resetpictBoxAdjustPalette2();
                    }
                }
            }
        }

        /// <summary>
		/// ガイドダイアログの表示状態を変更する
		/// </summary>
		public static void changeShowStatusGuide(bool Value)
        {
            if (Owner != null)
            {
                if (Value)
                {
                    // Showing docks or floats the guide according to the saved preferences.
                    toggleGuideDock(RevWindowPreference.bDockingGuide,
                                    RevWindowPreference.bDockingGuidePos, false);
                }
                else
                {
                    // The hide path is the same as for the palettes, but for the guide alone.
                    m_Guide.Visible = Value;
                    if (RevWindowPreference.bDockingGuide)
                    {
                        if (RevWindowPreference.bDockingGuidePos)
                        {
                            Owner.pnlDockBaseRight.RemoveGuide(m_Guide);
                        }
                        else
                        {
                            Owner.pnlDockBaseLeft.RemoveGuide(m_Guide);
                        }
                        resetpictBoxGuide();
                    }
                }
            }
        }

		/// <summary>
		/// 画面を再描画する
		/// </summary>
		public static void customInvalidate()
		{
			m_Palette1.Invalidate();
			m_Palette2.Invalidate();
			m_Guide.Invalidate();
		}

		/// <summary>
		/// ダイアログの親フォームを外して非表示にする
		/// </summary>
		public static void customClose()
		{
			// Each dialog is null-checked, so this can run after destroyPaletteDialog. Before the
			// owner is detached, Palette1 resets its curve image and the guide saves its state
			// through setPaletteState.
			if (m_Palette1 != null)
			{
				m_Palette1.initCurveImage();
				m_Palette1.Owner = null;
				m_Palette1.Hide();
			}
			if (m_Palette2 != null)
			{
				m_Palette2.Owner = null;
				m_Palette2.Hide();
			}
			if (m_Guide != null)
			{
				m_Guide.setPaletteState();
				m_Guide.Owner = null;
				m_Guide.Hide();
			}
		}

		/// <summary>
		/// ダイアログの親となるレビューウィンドウ
		/// </summary>
		public static LanveNor.ReviewWindow Owner
		{
			get
			{
				return m_Owner;
			}
			set
			{
                // The previous owner is kept so it can be flagged with IsChangingOwner during the
                // move.
                LanveNor.ReviewWindow oldOwnerForm = m_Owner;

                m_Owner = value;
				// The move runs only when the new value differs from Palette1's current owner.
				// m_Owner itself is updated either way.
				if(value != m_Palette1.Owner)
				{
					// Assigning null just records it, and the dialogs keep their present owner.
					if(null != value)
                    {
                        value.UpdateReviewWindow(true);
                        try
						{
                            if(null != oldOwnerForm)
                            {
                                // The old window is flagged while its dialogs are being taken
                                // away, and the change is logged.
                                oldOwnerForm.IsChangingOwner = true;
                                LanveNorUtility.Log("+++ ReviewWindow(" + oldOwnerForm.reviewWindowNo + ") set IsChangingOwner", false);
							}

							// The new window is held TopMost while the dialogs are hidden and
							// re-parented, and it is released afterwards.
							value.TopMost = true;
							// Each visible dialog is hidden first and its visibility is
							// remembered, so it can be re-shown after the owner changes.
							bool guideVisible = m_Guide.Visible;
							if (guideVisible)
								m_Guide.Visible = false;
							bool pal1Visible = m_Palette1.Visible;
							if (pal1Visible == true)
								m_Palette1.Visible = false;
							bool pal2Visible = m_Palette2.Visible;
							if (pal2Visible == true)
								m_Palette2.Visible = false;
							// Dialogs are moved in a fixed order: Palette1, Palette2, then the
							// guide.
							changePaletteOwner(value, m_Palette1, pal1Visible);
							changePaletteOwner(value, m_Palette2, pal1Visible);
							changePaletteOwner(value, m_Guide, guideVisible);
							if (guideVisible == true)
								m_Guide.Visible = true; 
							if (pal1Visible == true)
								m_Palette1.Visible = true; 
							if (pal2Visible == true)
								m_Palette2.Visible = true; 
							value.TopMost = false;


                            if (null != oldOwnerForm)
                            {
                                oldOwnerForm.IsChangingOwner = false;
                                LanveNorUtility.Log("--- ReviewWindow(" + oldOwnerForm.reviewWindowNo + ") reset IsChangingOwner", false);
                            }
						}
						catch( Exception ex )
                        {
                            // Any exception is swallowed here after IsChangingOwner is cleared on
                            // m_Owner and the change is logged.
                            if (null != m_Owner)
                            {
                                m_Owner.IsChangingOwner = false;
                                LanveNorUtility.Log("--- ReviewWindow(" + m_Owner.reviewWindowNo + ") reset IsChangingOwner", false);
                            }
						}
					}
				}
			}
		}

		/// <summary>
		/// 調整パレットを画面端に移動する
		/// 
		/// ＜使い方の注意＞
		/// コントロールボタンの位置を合わせたい順番で呼んでください
		/// └ toggleAdjustPalette1Dock(isDock, isRight, isUpper);
		/// └ toggleAdjustPalette2Dock(isDock, isRight, isUpper);
		/// 
		/// </summary>
		public static void toggleAdjustPalette1Dock(bool isDock, bool isRight, bool isUpper, bool bMouseDockingRemove = false)
		{
			// A dialog without an owner adopts Owner. If there is no Owner either, the call
			// returns without changing anything, including the preferences.
			if (null == m_Palette1.Owner)
			{
				if (Owner != null)
				{
					m_Palette1.Owner = Owner;
				}
				else
				{
					return;
				}
			}

			// A palette with no panels is neither docked nor undocked, and the preferences stay
			// unchanged.
			if (0 == m_Palette1.PanelNum)
				return;

			if (true == isDock)
			{ // 格納する
				int iWidth = m_Palette1.Width;
				
				// When docked, the palette is exactly as wide as its inner scroll panel, and its
				// minimum width is raised to match so it cannot be narrowed.
				m_Palette1.MinimumSize = new Size(m_Palette1.pnlPaletteBaseScroll.Width, m_Palette1.MinimumSize.Height);
				m_Palette1.Width = m_Palette1.pnlPaletteBaseScroll.Width;

				// Making the form non-top-level with no border lets it be hosted as a child inside
				// the owner's dock panel.
				m_Palette1.TopLevel = false;
				m_Palette1.FormBorderStyle = FormBorderStyle.None;
				m_Palette1.SectionBarTab = true;
				m_Palette1.Location = new Point(0, 0);
                if (isRight)
                {
                    ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.AddPalett1(m_Palette1);
                }
                else
                {
                    ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.AddPalett1(m_Palette1);
                }

                // The dock panel takes the palette's width as both its width and its minimum
                // width. Its minimum height is taken from its own maximum height.
                if (isRight)
				{
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.Width = m_Palette1.Width;
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.MinimumSize = new Size(m_Palette1.Width, ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.MaximumSize.Height);
                    
                }
				else
				{
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.Width = m_Palette1.Width;
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.MinimumSize = new Size(m_Palette1.Width, ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.MaximumSize.Height);
                }
                m_Palette1.IsDocking = isDock;
				m_Palette1.IsDockRight = isRight;

				// Only the side is saved here. The docked flag is saved at the end of the method
				// for both branches.
				RevWindowPreference.bDockingAdjustPalette1Pos = m_Palette1.IsDockRight;

				m_Palette1.Show();
				m_Palette1.BringToFront();
			}
			else
				{ // 格納を解除する
				// The palette is removed from both panels because either one may hold it.
				m_Palette1.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_Palette1.SectionBarTab = false;
                ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.RemovePalett1(m_Palette1);
                ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.RemovePalett1(m_Palette1);

				// When undocked by mouse, the floating palette is centred horizontally on the
				// cursor and placed FLOATING_PANEL_LOCATION_DIFF_Y above it, and never above the
				// top of the desktop.
				if (bMouseDockingRemove)
				{
					int iX = Cursor.Position.X;
					int iY = Cursor.Position.Y;
					iX -= m_Palette1.Width / 2;
					iY -= FLOATING_PANEL_LOCATION_DIFF_Y;
					if (0 > iY)
					{
						m_Palette1.SetDesktopLocation(iX, 0);
					}
					else
					{
						m_Palette1.SetDesktopLocation(iX, iY);
					}
                }
				m_Palette1.TopLevel = true;

				m_Palette1.Show();
                // This reset runs while IsDocking is still true, because the reset collapses the
                // emptied dock panel only for a palette marked as docked.
                resetpictBoxAdjustPalette1();

                m_Palette1.IsDocking = false;
				//AddOwnedFormを削除して再度AddChildFormをやっても，解除する際はRemoveChildFormではなくRemoveOwnedFormを使わないと親子関係が解除できない．
				Owner.RemoveOwnedForm(m_Palette1);
				Owner.AddOwnedForm(m_Palette1);
				m_Palette1.TopMost = false;
			}

			// Saves true after docking and false after undocking.
			RevWindowPreference.bDockingAdjustPalette1 = m_Palette1.IsDocking;
			
		}

		/// <summary>
		/// 調整パレットを画面端に移動する
		/// 
		/// ＜使い方の注意＞
		/// コントロールボタンの位置を合わせたい順番で呼んでください
		/// └ toggleAdjustPalette1Dock(isDock, isRight, isUpper);
		/// └ toggleAdjustPalette2Dock(isDock, isRight, isUpper);
		/// 
		/// </summary>
		public static void toggleAdjustPalette2Dock(bool isDock, bool isRight, bool isUpper, bool bMouseDockingRemove = false)
		{
			// Same procedure as toggleAdjustPalette1Dock, applied to Palette2.
			if (null == m_Palette2.Owner)
			{
				if (Owner != null)
				{
					m_Palette2.Owner = Owner;
				}
				else
				{
					return;
				}
			}

			if (0 == m_Palette2.PanelNum)
				return;

			if (true == isDock)
			{ // 格納する
				m_Palette2.MinimumSize = new Size(m_Palette2.pnlPaletteBaseScroll.Width, m_Palette2.MinimumSize.Height);
				m_Palette2.Width = m_Palette2.pnlPaletteBaseScroll.Width;

				m_Palette2.TopLevel = false;
				m_Palette2.FormBorderStyle = FormBorderStyle.None;
				m_Palette2.SectionBarTab = true;
				m_Palette2.Location = new Point(0, 0);
                if (isRight)
                {
                    ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.AddPalett2(m_Palette2);
                }
                else
                {
                    ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.AddPalett2(m_Palette2);
                }

                if (isRight)
				{
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.Width = m_Palette2.Width;
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.MinimumSize = new Size(m_Palette2.Width, ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.MaximumSize.Height);
				}
				else
				{
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.Width = m_Palette2.Width;
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.MinimumSize = new Size(m_Palette2.Width, ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.MaximumSize.Height);
				}
				m_Palette2.IsDocking = isDock;
				m_Palette2.IsDockRight = isRight;

				RevWindowPreference.bDockingAdjustPalette2Pos = m_Palette2.IsDockRight;

				m_Palette2.Show();
				m_Palette2.BringToFront();
            }
            else
                { // 格納を解除する
				m_Palette2.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_Palette2.SectionBarTab = false;
                ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.RemovePalett2(m_Palette2);
                ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.RemovePalett2(m_Palette2);

				if (bMouseDockingRemove)
				{
					int iX = Cursor.Position.X;
					int iY = Cursor.Position.Y;
					iX -= m_Palette2.Width / 2;
					iY -= FLOATING_PANEL_LOCATION_DIFF_Y;
					if (0 > iY)
					{
						m_Palette2.SetDesktopLocation(iX, 0);
					}
					else
					{
						m_Palette2.SetDesktopLocation(iX, iY);
					}
                }
				m_Palette2.TopLevel = true;

				m_Palette2.Show();
                // As for Palette1, the reset runs before IsDocking is cleared so the emptied panel
                // can collapse.
                resetpictBoxAdjustPalette2();
                m_Palette2.IsDocking = false;
				//AddOwnedFormを削除して再度AddChildFormをやっても，解除する際はRemoveChildFormではなくRemoveOwnedFormを使わないと親子関係が解除できない．
				Owner.RemoveOwnedForm(m_Palette2);
				Owner.AddOwnedForm(m_Palette2);
				m_Palette2.TopMost = false;
			}

			RevWindowPreference.bDockingAdjustPalette2 = m_Palette2.IsDocking;
			
		}

		public static void resizeDockWindow()
		{
			if (m_Guide != null && m_Palette1 != null && m_Palette2 != null)
			{
			}
		}

		/// <summary>
		/// ガイドダイアログを画面端に移動する
		/// </summary>
		public static void toggleGuideDock(bool isDock, bool isRight, bool isUpper, bool bMouseDockingRemove = false)
		{
			// Unlike the palettes, the guide has no panel-count check and is always docked or
			// undocked.
			if (null == m_Guide.Owner)
			{
				if (Owner != null)
				{
					m_Guide.Owner = Owner;
				}
				else
				{
					return;
				}
			}

			if (true == isDock)
            { // 格納する
				m_Guide.MinimumSize = new Size(m_Guide.pnlPaletteBaseScroll.Width, m_Guide.MinimumSize.Height);
				m_Guide.Width = m_Guide.pnlPaletteBaseScroll.Width;

				m_Guide.TopLevel = false;
				m_Guide.FormBorderStyle = FormBorderStyle.None;
				m_Guide.SectionBarTab = true;
				m_Guide.Location = new Point(0, 0);
                if (isRight)
                {
                    ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.AddGuide(m_Guide);
                }
                else
                {
                    ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.AddGuide(m_Guide);
                }

                // Here the dock panel's minimum width is set to its own maximum width rather than
                // to the guide's width.
                if (isRight)
                {
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.Width = m_Guide.Width;
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.MinimumSize = new Size(((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.MaximumSize.Width, ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.MaximumSize.Height);
				}
				else
				{
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.Width = m_Guide.Width;
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.MinimumSize = new Size(((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.MaximumSize.Width, ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.MaximumSize.Height);
				}
				m_Guide.IsDocking = isDock;
				m_Guide.IsDockRight = isRight;

				RevWindowPreference.bDockingGuidePos = m_Guide.IsDockRight;

				m_Guide.Show();
				m_Guide.BringToFront();
			}
			else
				{ // 格納を解除する
                m_Guide.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				m_Guide.SectionBarTab = false;
                ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.RemoveGuide(m_Guide);
                ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.RemoveGuide(m_Guide);
				if (bMouseDockingRemove)
				{
					int iX = Cursor.Position.X;
					int iY = Cursor.Position.Y;
					iX -= m_Guide.Width / 2;
					iY -= FLOATING_PANEL_LOCATION_DIFF_Y;
					if (0 > iY)
					{
						m_Guide.SetDesktopLocation(iX, 0);
					}
					else
					{
						m_Guide.SetDesktopLocation(iX, iY);
					}
				}
				m_Guide.TopLevel = true;

				m_Guide.Show();
				resetpictBoxGuide();

				//AddOwnedFormを削除して再度AddChildFormをやっても，解除する際はRemoveChildFormではなくRemoveOwnedFormを使わないと親子関係が解除できない．
				m_Guide.IsDocking = false;
				Owner.RemoveOwnedForm(m_Guide);
				Owner.AddOwnedForm(m_Guide);
				m_Guide.TopMost = false;
			}

			// The guide's navigation rectangle is redrawn after either branch.
			RevWindowPreference.bDockingGuide = m_Guide.IsDocking;

			//ガイドライン再度表示
			m_Guide.updateNaviRectReshow();
		}

		/// <summary>
		/// ガイドダイアログのピクチャーボックス座標位置を再設定する
		/// </summary>
		public static void resetpictBoxGuide()
		{
			// Restores the floating width, which is the form's maximum width, and removes the
			// guide from both dock panels. Unlike the palette resets, it never collapses a panel.
			m_Guide.MinimumSize = new Size(m_Guide.MaximumSize.Width, m_Guide.MinimumSize.Height);
			m_Guide.Width = m_Guide.MaximumSize.Width;
			m_Guide.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_Guide.SectionBarTab = false;
            ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.RemoveGuide(m_Guide);
            ((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.RemoveGuide(m_Guide);
		}
        /// <summary>
        /// 調整パレット１のピクチャーボックス座標位置を再設定する
        /// </summary>
        public static void resetpictBoxAdjustPalette1()
        {
            // Restores the floating width, which is the form's maximum width, before the panels
            // are checked.
            m_Palette1.MinimumSize = new Size(m_Palette1.MaximumSize.Width, m_Palette1.MinimumSize.Height);
            m_Palette1.Width = m_Palette1.MaximumSize.Width;
            m_Palette1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // The right panel is collapsed to zero width and its splitter is hidden only in this
            // case: no visible guide is docked right, Palette1 is docked right, and Palette2 is
            // not docked right while visible with panels. For example, if Palette2 floats, the
            // panel collapses; if Palette2 is docked right, visible and has two panels, it stays.
            if (!m_Guide.IsDocking || !m_Guide.IsDockRight || !m_Guide.Visible)
            {
                if (m_Palette1.IsDocking && m_Palette1.IsDockRight)
                {
                    if (!m_Palette2.IsDocking || !m_Palette2.IsDockRight || !m_Palette2.Visible || m_Palette2.PanelNum == 0)
                    {
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.MinimumSize = new Size(0, 0);
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.Width = 0;
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).splitRight.Hide();
                    }
                }
            }
            // Mirror check for the left panel. A guide docked on the right does not block the left
            // panel from collapsing.
            if (!m_Guide.IsDocking || m_Guide.IsDockRight || !m_Guide.Visible)
            {
                if (m_Palette1.IsDocking && !m_Palette1.IsDockRight)
                {
                    if (!m_Palette2.IsDocking || m_Palette2.IsDockRight || !m_Palette2.Visible || m_Palette2.PanelNum == 0)
                    {
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.MinimumSize = new Size(0, 0);
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.Width = 0;
                        ((LanveNor.ReviewWindow)m_Palette1.Owner).splitLeft.Hide();
                    }
                }
            }
            // Taken out of both panels last, after the collapse checks have read its docking
            // flags.
            m_Palette1.SectionBarTab = false;
            ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.RemovePalett1(m_Palette1);
            ((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.RemovePalett1(m_Palette1);
            m_Palette1.ResetPanelToolTip();
        }
        /// <summary>
        /// 調整パレット２のピクチャーボックス座標位置を再設定する
        /// </summary>
        public static void resetpictBoxAdjustPalette2()
        {
            m_Palette2.MinimumSize = new Size(m_Palette2.MaximumSize.Width, m_Palette2.MinimumSize.Height);
            m_Palette2.Width = m_Palette2.MaximumSize.Width;
            m_Palette2.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // Same collapse rules as for Palette1, with the roles swapped. Palette1 blocks a
            // collapse whenever it is docked on that side and visible, whatever its panel count.
            if (!m_Guide.IsDocking || !m_Guide.IsDockRight || !m_Guide.Visible)
            {
                if (!m_Palette1.IsDocking || !m_Palette1.IsDockRight || !m_Palette1.Visible)
                {
                    if (m_Palette2.IsDocking && m_Palette2.IsDockRight)
                    {
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.MinimumSize = new Size(0, 0);
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.Width = 0;
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).splitRight.Hide();
                    }
                }
            }
            if (!m_Guide.IsDocking || m_Guide.IsDockRight || !m_Guide.Visible)
            {
                if (!m_Palette1.IsDocking || m_Palette1.IsDockRight || !m_Palette1.Visible)
                {
                    if (m_Palette2.IsDocking && !m_Palette2.IsDockRight)
                    {
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.MinimumSize = new Size(0, 0);
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.Width = 0;
                        ((LanveNor.ReviewWindow)m_Palette2.Owner).splitLeft.Hide();
                    }
                }
            }
            m_Palette2.SectionBarTab = false;
            ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.RemovePalett2(m_Palette2);
            ((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.RemovePalett2(m_Palette2);
            m_Palette2.ResetPanelToolTip();
        }

        private static void changePaletteOwner(LanveNor.ReviewWindow newOwnerForm, System.Windows.Forms.Form dialog, bool bNowVisible)
		{	// フォームのOwnerを変更する
			// 浮遊ウィンドウの場合は、フォームのOwnerをセットするだけ。
			// ドッキング格納ウィンドウの場合は、外して付け直す処理が必要。
			if (false == dialog.TopLevel)	// ドッキング状態は TopLevel が false
			{
				bool isRight = false;
				bool isVisible = false;

				// A docked Palette1 remembers its side and is hidden. Its docked layout is undone
				// in the old owner while that owner's layout is suspended. It then becomes
				// top-level so it can take the new owner, and it is docked again on the same side
				// only if it is to be visible.
				if (dialog is PaletteDialog1)
				{	// 調整パレット１
					isRight = m_Palette1.IsDockRight;
					isVisible = m_Palette1.Visible;

					m_Palette1.Visible = false;

					if (null != m_Palette1.Owner)
                    {
						m_Palette1.Owner.SuspendLayout();
						resetpictBoxAdjustPalette1();
						m_Palette1.Owner.ResumeLayout();
					}
					m_Palette1.TopLevel = true;


					m_Palette1.Owner = newOwnerForm;

					if (true == bNowVisible)
					{
						toggleAdjustPalette1Dock(true, isRight, true);
					}
                    else
                    {
                        // When it is not to be shown, the palette is returned to non-top-level and
                        // kept hidden under the new owner.
                        m_Palette1.TopLevel = false;
                        m_Palette1.Visible = false;
                    }
				}
                else
                {
					if (dialog is PaletteDialog2)
					{	// 調整パレット２
						// For FOVb files, Palette2 is re-docked like Palette1.
						if (newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
							newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
							newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
							newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
						)
						{
							isRight = m_Palette2.IsDockRight;

							m_Palette2.Visible = false;

							if (m_Palette2.Owner != null)
                            {
								m_Palette2.Owner.SuspendLayout();
								resetpictBoxAdjustPalette2();
								m_Palette2.Owner.ResumeLayout();
							}
							m_Palette2.TopLevel = true;

							m_Palette2.Owner = newOwnerForm;

							if (true == bNowVisible)
							{
								toggleAdjustPalette2Dock(true, isRight, true);
							}
							else
							{
								m_Palette2.TopLevel = false;
								m_Palette2.Visible = false;
							}
						}
						else
						{
							// For other file types, Palette2 moves to the new owner but stays
							// hidden and non-top-level.
							isRight = m_Palette2.IsDockRight;

							m_Palette2.Visible = false;

							if (m_Palette2.Owner != null)
							{
								m_Palette2.Owner.SuspendLayout();
								resetpictBoxAdjustPalette2();
								m_Palette2.Owner.ResumeLayout();
							}
							m_Palette2.TopLevel = true;
							m_Palette2.Owner = newOwnerForm;
							m_Palette2.TopLevel = false;
							m_Palette2.Visible = false;
						}
					}
                    else
                    {
						if (dialog is GuideDialog)
						{	// ガイドダイアログ
							isRight = m_Guide.IsDockRight;

							m_Guide.Visible = false;

							if (null != m_Guide.Owner)
                            {
								m_Guide.Owner.SuspendLayout();
								resetpictBoxGuide();
								m_Guide.Owner.ResumeLayout();
							}
							m_Guide.TopLevel = true;
							m_Guide.Owner = newOwnerForm;

							if (true == bNowVisible)
							{
								toggleGuideDock(true, isRight, true);
							}
                            else
                            {
                                m_Guide.TopLevel = false;
                                m_Guide.Visible = false;
                            }
						}
					}
				}
			}
			else
			{	// 別ウィンドウで開いている浮遊中のダイアログの親フォームを変更
				// A floating dialog only needs its owner swapped. Palette2's visibility still
				// depends on the new window's file type.
				dialog.Owner = newOwnerForm;
				if (dialog is PaletteDialog2)
                {	// 調整パレット２
					if (newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
						newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
						newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
						newOwnerForm.Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
					)
					{
						m_Palette2.Visible = bNowVisible;
					}
					else
					{
						m_Palette2.Visible = false;
					}
				}
			}
		}
		public static void ejectPaletteGuide(LanveNor.ReviewWindow revForm)
        {
			// Only Palette1 is null-checked, so this is a no-op after destroyPaletteDialog.
			if (m_Palette1 == null)
			{
				return;
			}
			// Docked dialogs owned by revForm are removed from that window's panels first. Their
			// owners are cleared only in the later pass, because the removal finds the panels
			// through each dialog's Owner.
			if (revForm == m_Palette1.Owner)
			{
				if (m_Palette1.TopLevel == false)
				{
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseRight.RemovePalett1(m_Palette1);
					((LanveNor.ReviewWindow)m_Palette1.Owner).pnlDockBaseLeft.RemovePalett1(m_Palette1);
				}
			}
			if (revForm == m_Palette2.Owner)
			{
				if (m_Palette2.TopLevel == false)
				{
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseRight.RemovePalett2(m_Palette2);
					((LanveNor.ReviewWindow)m_Palette2.Owner).pnlDockBaseLeft.RemovePalett2(m_Palette2);
				}
			}
			if (revForm == m_Guide.Owner)
			{
				if (m_Guide.TopLevel == false)
				{
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseRight.RemoveGuide(m_Guide);
					((LanveNor.ReviewWindow)m_Guide.Owner).pnlDockBaseLeft.RemoveGuide(m_Guide);
				}
			}
			// Clearing the owners leaves the dialogs free to be adopted by another window.
			if (revForm == m_Palette1.Owner)
			{
				m_Palette1.Owner = null;
			}
			if (revForm == m_Palette2.Owner)
			{
				m_Palette2.Owner = null;
			}
			if (revForm == m_Guide.Owner)
			{
				m_Guide.Owner = null;
			}
		}

		/// <summary>
		/// 右ドックパネルをガイド用に閉じてよいかを判定する
		/// </summary>
		public static bool canRightPanelCloseforGuide()
		{   
			// Returns true when no palette keeps the right panel in use. For example, with
			// Palette1 docked left and Palette2 floating (IsDocking false, IsDockRight still
			// true), the earlier checks fail and the check on Palette1 not docked right with
			// Palette2 not docking returns true. With Palette1 docked right, visible and with
			// panels, no check matches and the result is false.
			if (!m_Palette1.IsDocking && !m_Palette2.IsDocking)
				return true;
			
			if ( m_Palette1.IsDocking && !m_Palette1.IsDockRight &&
                 m_Palette2.IsDocking && !m_Palette2.IsDockRight)
				return true;

            // Tests only the side flags, so palettes whose side flags point left count as leaving
            // the right panel free, whether or not they are docked.
            if (!m_Palette1.IsDockRight && !m_Palette2.IsDockRight)
				return true;
				
			if (!m_Palette1.IsDockRight && m_Palette2.IsDocking && 
                 m_Palette2.IsDockRight && !m_Palette2.Visible)
				return true;
				
			if (!m_Palette1.IsDockRight && !m_Palette2.IsDocking)
				return true;

            if (m_Palette1.IsDocking && m_Palette1.IsDockRight &&
                !m_Palette1.Visible && !m_Palette2.IsDockRight)
				return true;	
				
            if (!m_Palette1.IsDocking && !m_Palette2.IsDockRight)
				return true;					

			// A right panel holding only hidden palettes may close.
			if (m_Palette1.IsDocking && m_Palette1.IsDockRight &&
				!m_Palette1.Visible &&
				m_Palette2.IsDocking && m_Palette2.IsDockRight &&
				!m_Palette2.Visible
			)
            {
				return true;
            }

			// A right panel holding only visible palettes that have no panels may also close.
			if (m_Palette1.IsDocking && m_Palette1.IsDockRight &&
				m_Palette1.Visible && m_Palette1.PanelNum == 0 &&
                m_Palette2.IsDocking && m_Palette2.IsDockRight &&
				m_Palette2.Visible && m_Palette2.PanelNum == 0
			)
            {
				return true;
            }
			
			//以下ならば該当せず
			return false;
		}

		/// <summary>
		/// 左ドックパネルをガイド用に閉じてよいかを判定する
		/// </summary>
		public static bool canLeftPanelCloseforGuide()
		{   
			// Mirror of canRightPanelCloseforGuide with the sides swapped: true when no palette
			// keeps the left panel in use.
			if (!m_Palette1.IsDocking && !m_Palette2.IsDocking)
				return true;
			
			if ( m_Palette1.IsDocking && m_Palette1.IsDockRight &&
                 m_Palette2.IsDocking && m_Palette2.IsDockRight)
				return true;

            if (m_Palette1.IsDockRight && m_Palette2.IsDockRight)
				return true;
				
			if (m_Palette1.IsDockRight && m_Palette2.IsDocking && 
                 !m_Palette2.IsDockRight && !m_Palette2.Visible)
				return true;
				
			if (m_Palette1.IsDockRight && !m_Palette2.IsDocking)
				return true;
				
            if (m_Palette1.IsDocking && !m_Palette1.IsDockRight &&
                !m_Palette1.Visible && m_Palette2.IsDockRight)
				return true;	
				
            if (!m_Palette1.IsDocking && m_Palette2.IsDockRight)
				return true;					

			if (m_Palette1.IsDocking && !m_Palette1.IsDockRight &&
				!m_Palette1.Visible && m_Palette2.IsDocking &&
				!m_Palette2.IsDockRight && !m_Palette2.Visible
			)
			{
				return true;
			}

			if (m_Palette1.IsDocking && !m_Palette1.IsDockRight &&
				m_Palette1.Visible && m_Palette1.PanelNum == 0 &&
                m_Palette2.IsDocking && !m_Palette2.IsDockRight &&
				m_Palette2.Visible && m_Palette2.PanelNum == 0
			)
			{
				return true;
			}
			
			//以下ならば該当せず
			return false;

		}

        public static void addPickerButton(LanveNor.Ui.Control.CtmButtonRepair btnPicker)
        {
            // Each registration adds a Click subscription, and destroyPaletteDialog removes it.
            btnPicker.Click += PickerBtn_Click;
            listPicker.Add(btnPicker);
        }

        private static void PickerBtn_Click(object sender, EventArgs e)
        {
            // The clicked button's current bSwitchStatus decides the owner's self-adjust mode: on
            // sets its picker mode, off sets none. Every other registered button is switched off
            // and repainted. This requires Owner to be set.
            foreach (var btn in listPicker)
            {
                if (btn.Equals(sender))
                {
                    if(((Control.CtmButtonRepair)sender).bSwitchStatus)
                    {
                        Owner.eSelfAdjMode = btn.ePicerMode;
                        Owner.changedPickerMode();
                    }
                    else
                    {
                        Owner.eSelfAdjMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
                        Owner.changedPickerMode();
                    }
                }
                else
                {
                    btn.bSwitchStatus = false;
                    btn.Invalidate();
                }
            }
        }

        public static void releasePicerMode()
        {
            // Switches off and repaints every active picker. The owner's self-adjust mode is not
            // changed.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i].bSwitchStatus)
                {
                    listPicker[i].bSwitchStatus = false;
                    listPicker[i].Refresh();
                }
            }
        }
        public static void banPicerMode()
        {
            // Switches every picker off, sets IsIsSpecialUiEnableEx, and disables each one.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i].bSwitchStatus)
                {
                    listPicker[i].bSwitchStatus = false;
                }
                listPicker[i].IsIsSpecialUiEnableEx = true;
                listPicker[i].Enabled = false;
                listPicker[i].Refresh();
            }
        }
        public static void releaseLockPicerMode()
        {
            // Undoes banPicerMode. It re-enables only buttons whose IsIsSpecialUiEnable is true,
            // and clears IsIsSpecialUiEnableEx on all of them.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i].bSwitchStatus)
                {
                    listPicker[i].bSwitchStatus = false;
                }
                if (listPicker[i].IsIsSpecialUiEnable)
                {
                    listPicker[i].Enabled = true;
                }
                listPicker[i].IsIsSpecialUiEnableEx = false;
                listPicker[i].Refresh();
            }
        }

        public static void setPicker(E_SELF_ADJ ePickerMode)
        {
            // Switches on every button with the given mode and switches off the rest. The owner's
            // mode is not changed here.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i].ePicerMode == ePickerMode)
                {
                    listPicker[i].bSwitchStatus = true;
                }
                else
                {
                    listPicker[i].bSwitchStatus = false;
                }
                listPicker[i].Refresh();
            }
        }

        public static void unsetPicker(E_SELF_ADJ ePickerMode)
        {
            // Switches off the buttons with the given mode. The owner's mode is reset to none only
            // if it was that same mode.
            for (int i = 0; i < listPicker.Count; i++)
            {
                if (listPicker[i].ePicerMode == ePickerMode)
                {
                    listPicker[i].bSwitchStatus = false;
                    listPicker[i].Refresh();
                }
            }
            if (Owner.eSelfAdjMode == ePickerMode)
            {
                Owner.eSelfAdjMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
                Owner.changedPickerMode();
            }
        }

    }
}
