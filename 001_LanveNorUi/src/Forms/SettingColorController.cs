/*
 * Builds the colour-mode batch settings screen. When the nib loads, each placeholder view from the
 * designer is replaced by an adjustment panel controller placed at the same frame, and the
 * placeholder is then disposed. The panels are stored in the inherited m_panels array, switched to
 * batch display and wired to the shared parameter-changed handler. The mode panel also reports
 * name edits and list changes. SetUpdateAdjust later reads each panel's Checked state to tell the
 * caller which adjustment parameters to apply. Dispose unhooks the mode panel and removes and
 * disposes each panel controller, then disposes the view and the remaining outlets before calling
 * the base class.
 */
using System;
using System.Collections.Generic;
using AppKit;
using Foundation;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Register exposes the class to the Objective-C runtime under this name, so the nib can
	/// instantiate it.
	/// </summary>
	[Register ("SettingColorController")]
	public class SettingColorController : BatchSettingViewBaseController
	{
		/// <summary>
		/// Panel controllers created in AwakeFromNib, one per placeholder outlet. Each stays null
		/// until then and is nulled again by Dispose.
		/// </summary>
		BatchAdjustModePanel panel1BatchModeController;
		TotalAdjustPanel panel2TotalAdjustController;
		HighlightCorrectPanel panel3HighlightCorrectController;
		WhiteBalancePanel panel4WhiteBalanceController;
		ColorModePanel panel5ColorModeController;
		ColorAdjustPanel panel6ColorAdjustController;
		NoiseReductPanel panel7NoiseReductController;
		/// <summary>
		/// The aspect panel sits between noise reduction and chromatic aberration, both in the
		/// subview order and in the m_panels array.
		/// </summary>
		AspectRatioPanel panelAspectController;
		ChromaticAberratePanel panel8ChromaticAberrateController;
		FringeCorrectPanel panel9FringeCorrectController;
		ResidualNoisePanel panel10ResidualNoiseController;
		GhostPanel panel11GhostController;
		
		[Outlet]
		private LanveNor.Ui.Control.CtmButton btnCancel { get; set; }

		[Outlet]
		private LanveNor.Ui.Control.CtmButton btnColor { get; set; }

		[Outlet]
		private LanveNor.Ui.Control.CtmButton btnMono { get; set; }

		[Outlet]
		private LanveNor.Ui.Control.CtmButton btnOk { get; set; }

		/// <summary>
		/// Radio-button matrix, handed to the base class as m_matrixIf near the end of
		/// AwakeFromNib.
		/// </summary>
		[Outlet]
		private NSMatrix matrixIf { get; set; }

		/// <summary>
		/// Placeholder view only. AwakeFromNib copies its frame to a panel controller's view and
		/// then disposes and nulls it; the other numbered panel outlets and panelAspect work the
		/// same way.
		/// </summary>
		[Outlet]
		private NSView panel1 { get; set; }

		[Outlet]
		private NSView panel10 { get; set; }

		[Outlet]
		private NSView panel11 { get; set; }

		[Outlet]
		private NSView panel2 { get; set; }

		[Outlet]
		private NSView panel3 { get; set; }

		[Outlet]
		private NSView panel4 { get; set; }

		[Outlet]
		private NSView panel5 { get; set; }

		[Outlet]
		private NSView panel6 { get; set; }

		[Outlet]
		private NSView panel7 { get; set; }

		[Outlet]
		private NSView panel8 { get; set; }

		[Outlet]
		private NSView panel9 { get; set; }

		[Outlet]
		private NSView panelAspect { get; set; }

		/// <summary>
		/// Host view passed to InitializeSppaSelector in AwakeFromNib, paired with the
		/// releaseSppaSelector call in Dispose.
		/// </summary>
		[Outlet]
		private NSView sppaSelector { get; set; }

		[Outlet]
		private AppKit.NSTextField sppaTitle { get; set; }

		/// <summary>
		/// Disposes and nulls each outlet that is still set. The panel placeholders were already
		/// nulled in AwakeFromNib, so the null checks skip them and none is disposed twice.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}
			
			if (btnColor != null) {
				btnColor.Dispose ();
				btnColor = null;
			}
			
			if (btnMono != null) {
				btnMono.Dispose ();
				btnMono = null;
			}
			
			if (btnOk != null) {
				btnOk.Dispose ();
				btnOk = null;
			}
			
			if (matrixIf != null) {
				matrixIf.Dispose ();
				matrixIf = null;
			}
			
			if (panel1 != null) {
				panel1.Dispose ();
				panel1 = null;
			}
			
			if (panel10 != null) {
				panel10.Dispose ();
				panel10 = null;
			}
			
			if (panel11 != null) {
				panel11.Dispose ();
				panel11 = null;
			}
			
			if (panel2 != null) {
				panel2.Dispose ();
				panel2 = null;
			}
			
			if (panel3 != null) {
				panel3.Dispose ();
				panel3 = null;
			}
			
			if (panel4 != null) {
				panel4.Dispose ();
				panel4 = null;
			}
			
			if (panel5 != null) {
				panel5.Dispose ();
				panel5 = null;
			}
			
			if (panel6 != null) {
				panel6.Dispose ();
				panel6 = null;
			}
			
			if (panel7 != null) {
				panel7.Dispose ();
				panel7 = null;
			}
			
			if (panel8 != null) {
				panel8.Dispose ();
				panel8 = null;
			}
			
			if (panel9 != null) {
				panel9.Dispose ();
				panel9 = null;
			}
			
			if (panelAspect != null) {
				panelAspect.Dispose ();
				panelAspect = null;
			}
			
			if (sppaSelector != null) {
				sppaSelector.Dispose ();
				sppaSelector = null;
			}
			
			if (sppaTitle != null) {
				sppaTitle.Dispose ();
				sppaTitle = null;
			}
		}

		#region Constructors

		// Called when created from unmanaged code
		public SettingColorController (IntPtr handle) : base (handle)
		{
			// All three constructors end in the same Initialize call, whose body is empty.
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public SettingColorController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public SettingColorController () : base ("SettingColor", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed view accessor
		public new SettingColor View {
			get {
				// The cast throws InvalidCastException if the loaded root view is some other type
				// than SettingColor.
				return (SettingColor)base.View;
			}
		}
		
		/// <summary>
		/// Runs after the nib outlets are connected, so the placeholder frames are valid here. Each
		/// panel block follows one pattern: create the controller, copy the placeholder frame,
		/// configure it, add its view to this.View, then dispose the placeholder.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// Initialize Buttons
			InitilaizeButtons (btnOk, btnCancel, btnColor, btnMono);

			// The mode panel is set to colour processing and subscribes this controller's
			// name-edit and list-changed handlers. Dispose removes the same pair before disposing
			// the panel.
			if (this.panel1 != null)
			{
				this.panel1BatchModeController = new BatchAdjustModePanel ();
				this.panel1BatchModeController.ProcessMode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;
				this.panel1BatchModeController.View.Frame = this.panel1.Frame;
				this.View.AddSubview (this.panel1BatchModeController.View);
				this.panel1BatchModeController.PlusEqualEventHandlers (
					new CustomNameEditEventHandler (HandleCustomNameEdited),
					new EventHandler (HandleAdjustLstChanged)
				);
				this.panel1.Dispose ();  this.panel1 = null;
			}

			if (panel2 != null)
			{
				panel2TotalAdjustController = new TotalAdjustPanel();
				panel2TotalAdjustController.View.Frame = panel2.Frame;
				// The total adjustment panel starts enabled.
				panel2TotalAdjustController.setEnableTotalAdjust(true);
				this.View.AddSubview(panel2TotalAdjustController.View);
				panel2.Dispose(); panel2 = null;
			}

			if (panel3 != null)
			{
				panel3HighlightCorrectController = new HighlightCorrectPanel();
				panel3HighlightCorrectController.View.Frame = panel3.Frame;
				this.View.AddSubview(panel3HighlightCorrectController.View);
				panel3.Dispose(); panel3 = null;
			}

			if (panel4 != null)
			{
				panel4WhiteBalanceController = new WhiteBalancePanel();
				panel4WhiteBalanceController.View.Frame = panel4.Frame;
				this.View.AddSubview(panel4WhiteBalanceController.View);
				panel4.Dispose(); panel4 = null;
			}

			if (panel5 != null)
			{
				panel5ColorModeController = new ColorModePanel();
				panel5ColorModeController.View.Frame = panel5.Frame;
				this.View.AddSubview(panel5ColorModeController.View);
				panel5.Dispose(); panel5 = null;
			}

			if (panel6 != null)
			{
				panel6ColorAdjustController = new ColorAdjustPanel();
				panel6ColorAdjustController.View.Frame = panel6.Frame;
				this.View.AddSubview(panel6ColorAdjustController.View);
				panel6.Dispose(); panel6 = null;
			}

			if (panel7 != null)
			{
				panel7NoiseReductController = new NoiseReductPanel();
				panel7NoiseReductController.View.Frame = panel7.Frame;
				this.View.AddSubview(panel7NoiseReductController.View);
				panel7.Dispose(); panel7 = null;
			}


			if (panelAspect != null)
			{
				panelAspectController = new AspectRatioPanel();
				panelAspectController.View.Frame = panelAspect.Frame;
				this.View.AddSubview(panelAspectController.View);
				panelAspect.Dispose(); panelAspect = null;
			}

			if (panel8 != null)
			{
				panel8ChromaticAberrateController = new ChromaticAberratePanel();
				panel8ChromaticAberrateController.View.Frame = panel8.Frame;
				this.View.AddSubview(panel8ChromaticAberrateController.View);
				panel8.Dispose(); panel8 = null;
			}

			if (panel9 != null)
			{
				panel9FringeCorrectController = new FringeCorrectPanel();
				panel9FringeCorrectController.View.Frame = panel9.Frame;

				this.View.AddSubview(panel9FringeCorrectController.View);
				panel9.Dispose(); panel9 = null;
			}

			if (panel10 != null)
			{
				panel10ResidualNoiseController = new ResidualNoisePanel();
				// The shared residual noise class is told to use its colour variant.
				panel10ResidualNoiseController.ResidualNoiseType = ResidualNoiseCtrlController.TYPES.COLOR;
				panel10ResidualNoiseController.View.Frame = panel10.Frame;
				this.View.AddSubview(panel10ResidualNoiseController.View);
				panel10.Dispose(); panel10 = null;
			}

			if (panel11 != null)
			{
				panel11GhostController = new GhostPanel();
				// The ghost panel likewise uses its colour variant and is enabled before its view
				// is added.
				panel11GhostController.GhostType = GhostCtrlController.TYPES.COLOR;
				panel11GhostController.View.Frame = panel11.Frame;
				
				panel11GhostController.setEnableGhost(true);
				
				this.View.AddSubview(panel11GhostController.View);
				panel11.Dispose(); panel11 = null;
			}

			// Initialize SPPA Selector
			InitializeSppaSelector (sppaSelector);

			// The array order matches the order in which the views were added above. The loop
			// below dereferences every entry, so all twelve placeholder outlets must be connected
			// in the nib, or a NullReferenceException is thrown.
			this.m_panels = new CtmPalettePanelController[] {
				panel1BatchModeController,
				panel2TotalAdjustController,
				panel3HighlightCorrectController,
				panel4WhiteBalanceController,
				panel5ColorModeController,
				panel6ColorAdjustController,
				panel7NoiseReductController,
				panelAspectController,
				panel8ChromaticAberrateController,
				panel9FringeCorrectController,
				panel10ResidualNoiseController,
				panel11GhostController
			};

			foreach (var panel in this.m_panels) {
				// Each panel shows its batch form and reports parameter changes to the shared
				// HandleAdjustPaletteParamChanged handler.
				panel.BatchDisplay = true;
				panel.PlusEqualAdjustParamChanged (HandleAdjustPaletteParamChanged);
			}
			// Set after the loop, so the mode panel starts on the untitled custom name constant.
			this.panel1BatchModeController.SelectName = kCustomNameNoTitle;

			// Initialize radio buttons
			this.m_matrixIf = matrixIf;

			// Called only after all panel views have been added, so those views are among the
			// subviews it receives.
			NSUtility.SetupResourceTxt (this.View.Subviews);

			// Marks the aspect combo as belonging to the batch setting dialog. Like the loop
			// above, this assumes panelAspect was connected.
			panelAspectController.AspectSetDialogType = CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE.BatchSetting;
		}

		/// <summary>
		/// Detaches the view from its superview first, so this.View no longer holds a child whose
		/// controller is being disposed.
		/// </summary>
		private void removeAndDispose(NSViewController controller)
		{
			controller.View.RemoveFromSuperview();
			controller.Dispose();
		}

		/// <summary>
		/// Teardown order matters. The mode panel's handlers are removed first, then each panel
		/// controller is detached and disposed, then the selector, this.View and the designer
		/// outlets are released, and finally the base class runs.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.panel1BatchModeController != null) {
				// Built from the same two methods on the same instance as in AwakeFromNib. C#
				// delegates built this way compare equal, which lets fresh instances match the
				// ones subscribed earlier.
				this.panel1BatchModeController.MinusEqualEventHandlers (
					new CustomNameEditEventHandler (HandleCustomNameEdited),
					new EventHandler (HandleAdjustLstChanged)
				);
				// Nulling the field after disposal makes a repeated Dispose skip this block.
				this.removeAndDispose(this.panel1BatchModeController);	this.panel1BatchModeController = null;
			}
			
			if (panel2TotalAdjustController != null) {
				this.removeAndDispose(this.panel2TotalAdjustController);	this.panel2TotalAdjustController = null;
			}
			
			if (panel3HighlightCorrectController != null) {
				this.removeAndDispose(this.panel3HighlightCorrectController);	this.panel3HighlightCorrectController = null;
			}
			
			if (panel4WhiteBalanceController != null) {
				this.removeAndDispose(this.panel4WhiteBalanceController);	this.panel4WhiteBalanceController = null;
			}
			
			if (panel4WhiteBalanceController != null) {
				this.removeAndDispose(this.panel4WhiteBalanceController);	this.panel4WhiteBalanceController = null;
			}
			
			if (panel5ColorModeController != null) {
				this.removeAndDispose(this.panel5ColorModeController);	this.panel5ColorModeController = null;
			}
			
			if (panel6ColorAdjustController != null) {
				this.removeAndDispose(this.panel6ColorAdjustController);	this.panel6ColorAdjustController = null;
			}
			
			if (panel7NoiseReductController != null) {
				this.removeAndDispose(this.panel7NoiseReductController);	this.panel7NoiseReductController = null;
			}
			
			if (panelAspectController != null) {
				this.removeAndDispose(this.panelAspectController);	this.panelAspectController = null;
			}
			
			if (panel8ChromaticAberrateController != null) {
				this.removeAndDispose(this.panel8ChromaticAberrateController);	this.panel8ChromaticAberrateController = null;
			}
			
			if (panel9FringeCorrectController != null) {
				this.removeAndDispose(this.panel9FringeCorrectController);	this.panel9FringeCorrectController = null;
			}
			
			if (panel10ResidualNoiseController != null) {
				this.removeAndDispose(this.panel10ResidualNoiseController);	this.panel10ResidualNoiseController = null;
			}
			
			if (panel11GhostController != null) {
				this.removeAndDispose(this.panel11GhostController);	this.panel11GhostController = null;
			}
			
			this.releaseSppaSelector ();

			this.View.Dispose ();
			this.ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}

		#region Override Methods

		/// <summary>
		/// Rebuilds the caller's list in place: it is cleared, then each checked panel appends its
		/// parameter IDs in the order tested below. For example, with only the white balance panel
		/// checked and m_AdjustParam.eWhiteBalancePreset equal to E_WHITE_BALANCE_CUSTOM_FILE, the
		/// list ends as [E_PC_PARAM_WHITE_BALANCE_PRESET, E_PC_PARAM_WB_ADJUST]. With no panel
		/// checked, it stays empty.
		/// </summary>
		public override void SetUpdateAdjust (ref List<EAdjustmentParameters> updataAdjust)
		{
			updataAdjust.Clear ();

			// Panel fields are read without null checks. This requires AwakeFromNib to have
			// created every panel and Dispose not to have run yet.
			if (panel10ResidualNoiseController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_NR_RESIDUAL_TYPE_EFFECT);
			}
			
			// ゴーストチェック
			// 更新条件項目の更新可否を呼び出す。
			if(panel11GhostController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_COR_GHOST_EFFECT);
			}
			if(panel2TotalAdjustController.Checked)
			{
				// A single check on the total adjustment panel adds eight parameters at once.
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_TW_COMPENSATION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_S_COMPENSATION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_HUE);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_SATURATION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_CONTRAST);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_COLORTONER);

				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_GAIN);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_VIGNETTING_CORRECTION);
			}
			
			if(panel3HighlightCorrectController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_HIGHLIGHT_CORRECTION);
			}
			
			if(panel4WhiteBalanceController.Checked)
			{
				// ホワイトバランスチェック
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_WHITE_BALANCE_PRESET);
				// ホワイトバランスアジャストチェック
				if(m_AdjustParam.eWhiteBalancePreset == EWhiteBalancePreset.E_WHITE_BALANCE_CUSTOM_FILE)
				{
					// The adjust entry is added only when the inherited m_AdjustParam uses the
					// custom-file preset. Any other preset sends the preset entry alone.
					updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_WB_ADJUST);
				}
			}
			
			if(panel5ColorModeController.Checked)
			{
				// ピクチャーコントロールチェック
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_PICTURE_CONTROL);
			}

			// カラー調整チェック
			if(panel6ColorAdjustController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_PALETTE);
			}

			// ノイズリダクションチェック
			if(panel7NoiseReductController.Checked)
			{
				// Noise reduction sends luminance strength, luminance type and colour noise
				// together.
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_NOISE_REDUCTION_LUMINANCE);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_NOISE_REDUCTION_LUMINANCE_TYPE);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_NOISE_REDUCTION_COLOR);
			}
			
			// 縦横比変換
			if(panelAspectController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_ASPECT_RATIO);
			}
			
			if(panel8ChromaticAberrateController.Checked)
			{
				// 色収差補正チェック
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_CHROMATIC_ABERRATION);
			}
			
			if(panel9FringeCorrectController.Checked)
			{
				// 回折補正チェック
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_RESPONSE_CORRECTION);
			}
		}
		#endregion
		}
}
