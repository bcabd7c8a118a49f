/*
 * Builds the monochrome batch settings screen. When the nib loads, each placeholder view is
 * replaced by a mono adjustment panel controller placed at its frame, and the placeholder is then
 * disposed. The nine controllers are stored in the inherited m_panels array, set to batch display
 * and hooked to the shared parameter-changed handler. The mode panel also reports name edits and
 * list changes. SetUpdateAdjust turns each panel's Checked state into mono parameter IDs for the
 * caller. Dispose unhooks and disposes the panels, then releases the view, the outlets and the
 * base class.
 */
using System;
using System.Collections.Generic;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Register exposes the class to the Objective-C runtime under this name, so the nib can
	/// instantiate it.
	/// </summary>
	[Register ("SettingMonoController")]
	public class SettingMonoController : BatchSettingViewBaseController
	{
		
		/// <summary>
		/// Panel controllers built in AwakeFromNib from the placeholder outlets. Each is null until
		/// then and is set back to null by Dispose.
		/// </summary>
		BatchAdjustModePanel panel1ModeController;
		MonoTotalAdjustPanel panel2TotalAdjustController;
		MonoColorMixerPanel panel3ColorMixerController;
		MonoFilmGrainPanel panel4FilmGrainController;
		NoiseReductPanel panel5NoiseReductController;
		AspectRatioPanel panelAspectController;
		MonoVignettingEffectPanel panel6VignettingEffectController;
		MonoToningPanel panel7MonoToningController;
		ResidualNoisePanel panel8ResidualNoiseController;
		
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
		private AppKit.NSMatrix matrixIf { get; set; }
		
		/// <summary>
		/// Placeholder view only. AwakeFromNib copies its frame to a panel controller's view and
		/// then disposes and nulls it.
		/// </summary>
		[Outlet]
		private AppKit.NSView panel1 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel2 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel3 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel4 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel5 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel6 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel7 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel8 { get; set; }
		
		[Outlet]
		private AppKit.NSView panel9 { get; set; }
		
		[Outlet]
		private AppKit.NSView panelAspect { get; set; }
		
		/// <summary>
		/// Host view passed to InitializeSppaSelector in AwakeFromNib, paired with
		/// releaseSppaSelector in Dispose.
		/// </summary>
		[Outlet]
		private AppKit.NSView sppaSelector { get; set; }
		
		[Outlet]
		private AppKit.NSTextField sppaTitle { get; set; }
		
		/// <summary>
		/// Disposes and nulls each outlet that is still set. Placeholders already nulled in
		/// AwakeFromNib are skipped by the null checks.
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
		public SettingMonoController (IntPtr handle) : base (handle)
		{
			// All three constructors end in the same Initialize call, whose body is empty.
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public SettingMonoController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public SettingMonoController () : base ("SettingMono", NSBundle.MainBundle)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize ()
		{
		}

		#endregion

		//strongly typed view accessor
		public new SettingMono View {
			get {
				// The cast throws InvalidCastException if the loaded root view is some other type
				// than SettingMono.
				return (SettingMono)base.View;
			}
		}
		
		/// <summary>
		/// Runs after the outlets are connected, so the placeholder frames are valid. Each block
		/// creates a controller, copies the frame, configures it, adds its view to this.View and
		/// disposes the placeholder.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// Initialize Buttons
			InitilaizeButtons (btnOk, btnCancel, btnColor, btnMono);

			// The mode panel is set to mono processing and subscribes the name-edit and
			// list-changed handlers. Dispose removes the same pair.
			if (this.panel1 != null)
			{
				this.panel1ModeController = new BatchAdjustModePanel ();
				this.panel1ModeController.ProcessMode = EPaletteProcessMode.E_PROCESS_MODE_MONO;
				this.panel1ModeController.View.Frame = this.panel1.Frame;
				this.View.AddSubview (this.panel1ModeController.View);
				this.panel1ModeController.PlusEqualEventHandlers (
					new CustomNameEditEventHandler (HandleCustomNameEdited),
					new EventHandler (HandleAdjustLstChanged)
				);
				this.panel1.Dispose ();  this.panel1 = null;
			}

			if (panel2 != null)
			{
				panel2TotalAdjustController = new MonoTotalAdjustPanel();
				panel2TotalAdjustController.View.Frame = panel2.Frame;
				// The mono total adjustment panel starts enabled.
				panel2TotalAdjustController.setEnableTotalAdjust(true);
				this.View.AddSubview(panel2TotalAdjustController.View);
				panel2.Dispose(); panel2 = null;
			}
			if (panel3 != null)
			{
				panel3ColorMixerController = new MonoColorMixerPanel();
				panel3ColorMixerController.View.Frame = panel3.Frame;
				this.View.AddSubview(panel3ColorMixerController.View);
				panel3.Dispose(); panel3 = null;
			}
			if (panel4 != null)
			{
				panel4FilmGrainController = new MonoFilmGrainPanel();
				panel4FilmGrainController.View.Frame = panel4.Frame;
				this.View.AddSubview(panel4FilmGrainController.View);
				panel4.Dispose(); panel4 = null;
			}
			if (panel5 != null)
			{
				panel5NoiseReductController = new NoiseReductPanel();
				// The shared noise reduction class is switched to its mono variant.
				panel5NoiseReductController.NoiseReductType = NoiseReductCtrlController.TYPES.MONO;
				panel5NoiseReductController.View.Frame = panel5.Frame;
				this.View.AddSubview(panel5NoiseReductController.View);
				panel5.Dispose(); panel5 = null;
			}
			if (panel6 != null)
			{
				panel6VignettingEffectController = new MonoVignettingEffectPanel();
				panel6VignettingEffectController.View.Frame = panel6.Frame;
				this.View.AddSubview(panel6VignettingEffectController.View);
				panel6.Dispose(); panel6 = null;
			}
			if (panelAspect != null)
			{
				panelAspectController = new AspectRatioPanel();
				panelAspectController.View.Frame = panelAspect.Frame;
				this.View.AddSubview(panelAspectController.View);
				panelAspect.Dispose(); panelAspect = null;
			}
			if (panel7 != null)
			{
				panel7MonoToningController = new MonoToningPanel();
				panel7MonoToningController.View.Frame = panel7.Frame;
				this.View.AddSubview(panel7MonoToningController.View);
				panel7.Dispose(); panel7 = null;
			}
			if (panel8 != null)
			{
				panel8ResidualNoiseController = new ResidualNoisePanel();
				// The shared residual noise class is switched to its mono variant.
				panel8ResidualNoiseController.ResidualNoiseType = ResidualNoiseCtrlController.TYPES.MONO;
				panel8ResidualNoiseController.View.Frame = panel8.Frame;
				this.View.AddSubview(panel8ResidualNoiseController.View);
				panel8.Dispose(); panel8 = null;
			}

			// Initialize SPPA Selector
			InitializeSppaSelector (sppaSelector);

			// Nine entries in the order their views were added. The loop below dereferences each
			// one, so every matching placeholder outlet must be connected, or a
			// NullReferenceException is thrown.
			this.m_panels = new CtmPalettePanelController[] {
				panel1ModeController,
				panel2TotalAdjustController,
				panel3ColorMixerController,
				panel4FilmGrainController,
				panel5NoiseReductController,
				panel6VignettingEffectController,
				panelAspectController,
				panel7MonoToningController,
				panel8ResidualNoiseController
			};

			foreach (var panel in this.m_panels) {
				// Each panel shows its batch form and reports parameter changes to
				// HandleAdjustPaletteParamChanged.
				panel.BatchDisplay = true;
				panel.PlusEqualAdjustParamChanged (HandleAdjustPaletteParamChanged);
			}
			// Set after the loop, so the mode panel starts on the untitled custom name constant.
			this.panel1ModeController.SelectName = kCustomNameNoTitle;

			// Initialize radio buttons
			this.m_matrixIf = matrixIf;

			// Called after all panel views are added, so they are included in the subviews passed
			// in.
			NSUtility.SetupResourceTxt (this.View.Subviews);

			// Marks the aspect combo as part of the batch setting dialog. This assumes panelAspect
			// was connected.
			panelAspectController.AspectSetDialogType = CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE.BatchSetting;
		}

		/// <summary>
		/// Removes the view from its superview before disposing the controller that owns it.
		/// </summary>
		private void removeAndDispose(NSViewController controller)
		{
			controller.View.RemoveFromSuperview();
			controller.Dispose();
		}
		/// <summary>
		/// Teardown order: unhook the mode panel, detach and dispose the panels, release the
		/// selector, then dispose this.View and the outlets, and finally run the base Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.panel1ModeController != null) {
				// The fresh delegates wrap the same methods on the same instance as in
				// AwakeFromNib, so they compare equal to the subscribed ones.
				this.panel1ModeController.MinusEqualEventHandlers (
					new CustomNameEditEventHandler (HandleCustomNameEdited),
					new EventHandler (HandleAdjustLstChanged)
				);
				// Nulling after disposal lets a repeated Dispose skip this block.
				this.removeAndDispose(this.panel1ModeController);	this.panel1ModeController = null;
			}
			
			if (panel2TotalAdjustController != null) {
				this.removeAndDispose(this.panel2TotalAdjustController);	this.panel2TotalAdjustController = null;
			}
			
			if (panel3ColorMixerController != null) {
				this.removeAndDispose(this.panel3ColorMixerController);	this.panel3ColorMixerController = null;
			}
			
			if (panel4FilmGrainController != null) {
				this.removeAndDispose(this.panel4FilmGrainController);	this.panel4FilmGrainController = null;
			}
			
			if (panel4FilmGrainController != null) {
				this.removeAndDispose(this.panel4FilmGrainController);	this.panel4FilmGrainController = null;
			}
			
			if (panel5NoiseReductController != null) {
				this.removeAndDispose(this.panel5NoiseReductController);	this.panel5NoiseReductController = null;
			}
			
			if (panel6VignettingEffectController != null) {
				this.removeAndDispose(this.panel6VignettingEffectController);	this.panel6VignettingEffectController = null;
			}
			
			if (panel7MonoToningController != null) {
				this.removeAndDispose(this.panel7MonoToningController);	this.panel7MonoToningController = null;
			}
			
			if (panel8ResidualNoiseController != null) {
				this.removeAndDispose(this.panel8ResidualNoiseController);	this.panel8ResidualNoiseController = null;
			}
			
			this.releaseSppaSelector ();

			this.View.Dispose ();
			this.ReleaseDesignerOutlets ();
			base.Dispose (disposing);
		}

		#region Override Methods
		/// <summary>
		/// Clears the caller's list in place and appends mono parameter IDs for each checked panel,
		/// in the order tested below. For example, with only the film grain panel checked, the list
		/// ends as [E_PC_PARAM_MONO_FILM_GRAIN, E_PC_PARAM_MONO_FILMGRAIN_STRENGTH,
		/// E_PC_PARAM_MONO_FILMGRAIN_COARSENESS]. With nothing checked, it stays empty.
		/// </summary>
		public override void SetUpdateAdjust (ref List<EAdjustmentParameters> updataAdjust)
		{
			updataAdjust.Clear ();

			// Panel fields are read without null checks, so every panel must exist from
			// AwakeFromNib and Dispose must not have run.
			if (panel8ResidualNoiseController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_NR_RESIDUAL_TYPE_EFFECT_MONO);
			}
			
			if(panel2TotalAdjustController.Checked)
			{
				// A single check on the mono total adjustment panel adds seven parameters.
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_TW_COMPENSATION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_S_COMPENSATION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_HUE);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_SHARPNESS);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_CONTRAST);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_SHADOW);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_PLATINUM_EFFECT);
			}
			
			if(panel3ColorMixerController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_COLOR_MIXER);
			}
			if(panel4FilmGrainController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_FILM_GRAIN);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_FILMGRAIN_STRENGTH);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_FILMGRAIN_COARSENESS);
			}
			if(panel5NoiseReductController.Checked)
			{
				// Only luminance strength and luminance type are sent here; there is no colour
				// noise entry.
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_LUMINANCE_NOISE_REDUCTION);
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_LUMINANCE_NOISE_REDUCTION_TYPE);
			}
			// 縦横比変換
			if(panelAspectController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_ASPECT_RATIO);
			}

			// ビネット効果チェック
			if(panel6VignettingEffectController.Checked)
			{
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_VIGNETTING_EFFECT_TYPE);

				// ビネット効果チェック(色)
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_VIGNETTING_EFFECT_COLOR);

				// ビネット効果チェック(明るさ)
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_VIGNETTING_EFFECT_STRENGTH);
			}
			
			if(panel7MonoToningController.Checked)
			{
				// Toning contributes only its strength parameter.
				updataAdjust.Add(EAdjustmentParameters.E_PC_PARAM_MONO_TONING_STRENGTH);
			}
			}
		#endregion
	}
}
