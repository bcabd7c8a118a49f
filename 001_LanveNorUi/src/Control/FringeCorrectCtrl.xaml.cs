/*
 * Drives a fringe-correction panel with a green and a magenta branch. Each branch has an on/off
 * check button, a hue control and two sliders (range and amount), and the panel also has a dropper
 * button and a reset button. Data that arrives before the platform handler exists is stored in
 * tmpCapaData and tmpAdjParam and replayed from OnHandlerChanged, after AwakeFromNib has wired the
 * controls. CapabilityData sets control ranges, AdjustParams loads values and enablement, and user
 * edits flow through the Handle methods. Those methods fold edits into the shared
 * m_eDefringeSwitch flags and raise AdjustParamChanged with the parameter id.
 */
using Microsoft.Maui.Controls.Xaml;
using System;

using UIKit;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
	[XamlFilePath("UiParts/FringeCorrectCtrl.xaml")]
    public partial class FringeCorrectCtrl : ContentView
	{
		/// <summary>
		/// Raised with a null sender and null args from KeyDown, for the right arrow (plus) and the
		/// left arrow (minus).
		/// </summary>
		public event EventHandler HandleButtonActivatedPlus ;
		public event EventHandler HandleButtonActivatedMinus ;
		/// <summary>
		/// Carries each change as a parameter id plus an AdjustChangeParam, filling usValue for
		/// switch changes, sValue for hue changes and iValue for slider changes.
		/// </summary>
		internal event AdjustParamChangedEventHandler AdjustParamChanged ;

		/// <summary>
		/// Id reported with switch changes; it becomes eDefringeSwitch only once AdjustParams finds
		/// that field present, and until then it holds default(EAdjustmentParameters).
		/// </summary>
		EAdjustmentParameters	m_chkId ;
		/// <summary>
		/// Bit flags for which branches are on; the handlers OR and XOR EGreenDefringeOn and
		/// EMagentaDefringeOn into it, and updataCheckState maps it back onto the two check
		/// buttons.
		/// </summary>
		EFringeCorrectionSwitch	m_eDefringeSwitch;
		/// <summary>
		/// False until OnHandlerChanged runs; while false, CapabilityData and AdjustParams only
		/// store their input for a later replay.
		/// </summary>
		bool	bHandlerChanged = false;
		/// <summary>
		/// Set from capability data; together with m_bLoupeLockActive it decides whether the
		/// dropper is enabled.
		/// </summary>
		bool	m_bPickerValid = false;
		bool	m_bLoupeLockActive = false;
		/// <summary>
		/// Stored inputs replayed by OnHandlerChanged; each buffering call replaces the object, so
		/// only the latest call of each kind is replayed.
		/// </summary>
		LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData tmpCapaData = null;
		LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters tmpAdjParam = null;
		public FringeCorrectCtrl() 
		{
			InitializeComponent () ;
			Initialize();
		}
		
		private void Initialize()
        {
			// Both branches start off, so the check buttons show unchecked until AdjustParams
			// supplies a switch value.
			this.m_eDefringeSwitch = EFringeCorrectionSwitch.EDefringeControlOff ;
			
			HandlerBox.KeyPressed += KeyDown;
        }

        public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
        {
			// Keys pass on only when NSUtility.IsNonKeyModifier accepts the event's modifier
			// flags; any other key code falls to the default case and does nothing.
			if(!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
			{
				return;
			}
			switch((UIKeyboardHidUsage)evt.KeyCode)
			{
			case UIKeyboardHidUsage.KeyboardRightArrow:
	            if(HandleButtonActivatedPlus != null)
					this.HandleButtonActivatedPlus(null, null);
	            break;
			case UIKeyboardHidUsage.KeyboardLeftArrow:
				if(HandleButtonActivatedMinus != null)
					this.HandleButtonActivatedMinus(null, null);
				break;
			default:
				break;
			}
        }

        /// <summary>
        /// Order matters: AwakeFromNib wires the controls and the flag is set before the replay,
        /// otherwise the replayed calls would just be buffered again. Parameters are replayed
        /// before capability data, so values are assigned before the ranges are set.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt){
            this.AwakeFromNib();
			this.bHandlerChanged = true;
			if(tmpAdjParam != null)
				this.AdjustParams(tmpAdjParam);
			if(tmpCapaData != null)
				this.CapabilityData(tmpCapaData);
        }
		
		/////////////////////////////////////////////////////////////////
		// 画面作成直後の Create On Demand 処理
		/////////////////////////////////////////////////////////////////
		public void AwakeFromNib()
		{
			// Both check buttons share HandleStateChanged, which tells them apart by comparing the
			// sender with chkGreen; the hue controls and the sliders likewise share one handler
			// per kind.
			this.chkGreen.Activated += HandleStateChanged;
			this.chkMagenta.Activated += HandleStateChanged;

			this.hueGreen.ValueChanged += HandleHueValueChanged;
			this.hueGreen.BackgroundImage = "hue_green.png";	
			this.hueMagenta.ValueChanged += HandleHueValueChanged;
			this.hueMagenta.BackgroundImage = "hue_magenta.png";	

			this.sliderGHueRange.Title = "E_STR_ADJ_FC_GRN_WIDTH";
			this.sliderGHueRange.SliderValueChanged += HandleSliderValueChanged;
			this.sliderGDosage.Title = "E_STR_ADJ_FC_GRN_AMOUNT";
			this.sliderGDosage.SliderValueChanged += HandleSliderValueChanged;
			this.sliderMHueRange.Title = "E_STR_ADJ_FC_MGN_WIDTH";
			this.sliderMHueRange.SliderValueChanged += HandleSliderValueChanged;
			this.sliderMDosage.Title = "E_STR_ADJ_FC_MGN_AMOUNT";
			this.sliderMDosage.SliderValueChanged += HandleSliderValueChanged;

			AppDelegate appDlg = UIApplication.SharedApplication.Delegate as AppDelegate ;
            // The dropper gets images for both its off and its on state, since clicks and
            // UpdatedPickerMode flip its State.
            appDlg.SetupButtonImage(this.btnDropper, "frg_offstay.png", "frg_offrollover.png", "frg_onstay.png", "graybal_off_unactive.png");
            appDlg.SetupButtonImageOn(this.btnDropper, "frg_onstay.png", "frg_onrollover.png", "frg_offstay.png");

			appDlg.SetupButtonImage(this.btnReset, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");
			this.btnDropper.Activated += HandlePickerActivated;
			this.btnReset.Activated += HandleResetActivated;

			// Reads AbsLayout.Handler.PlatformView, so it relies on the handler already being
			// attached, as it is when OnHandlerChanged calls this method.
			NSUtility.SetupResourceTxt((this.AbsLayout.Handler.PlatformView as UIView).Subviews);
        }

		/////////////////////////////////////////////////////////////////
		//	画面リソースの Delete On Demand 処理
		/////////////////////////////////////////////////////////////////
		protected void Dispose(bool disposing)  
		{
			// Detaches the handlers added in AwakeFromNib and clears the hue and slider fields;
			// the null checks skip fields that were already cleared.
			if(hueGreen != null)
			{
				hueGreen.ValueChanged -= HandleHueValueChanged;
				hueGreen = null;
			}
			if(hueMagenta != null)
			{
				hueMagenta.ValueChanged -= HandleHueValueChanged;
				hueMagenta = null;
			}

			if(sliderGHueRange != null)
			{
				sliderGHueRange.SliderValueChanged -= HandleSliderValueChanged;
				sliderGHueRange = null;
			}
			if(sliderGDosage != null)
			{
				sliderGDosage.SliderValueChanged -= HandleSliderValueChanged;
				sliderGDosage = null;
			}
			if(sliderMHueRange != null)
			{
				sliderMHueRange.SliderValueChanged -= HandleSliderValueChanged;
				sliderMHueRange = null;
			}
			if(sliderMDosage != null)
			{
				sliderMDosage.SliderValueChanged -= HandleSliderValueChanged;
				sliderMDosage = null;
			}

			this.chkGreen.Activated -= HandleStateChanged;
			this.chkMagenta.Activated -= HandleStateChanged;
			this.btnDropper.Activated -= HandlePickerActivated;
			this.btnReset.Activated -= HandleResetActivated;
		}

		public void HidePickerBtn()
		{
			this.btnDropper.IsVisible = false;
		}

		/// <summary>
		/// The dropper's visibility doubles as the batch flag: setting true hides it, and
		/// HandleResetActivated reads it to force the plain reset. HidePickerBtn therefore also
		/// makes BatchDisplay read true.
		/// </summary>
		public bool BatchDisplay
		{
			private get { return !this.btnDropper.IsVisible; }
			set { this.btnDropper.IsVisible = !value; }
		}

		public bool LoupeLockActive
		{
			private get {return m_bLoupeLockActive; }
			set {
				// Only a real change re-evaluates the dropper's enabled state.
				if(m_bLoupeLockActive != value)
				{
					m_bLoupeLockActive = value;
					updatePickerBtn();
				}
			}
		}

		protected void updatePickerBtn()
		{
			// Example: the capability allows the picker (m_bPickerValid true) but the loupe lock
			// is on, so the dropper is disabled; clearing the lock enables it again.
			this.btnDropper.Enabled = m_bPickerValid && !LoupeLockActive;
		}

		/////////////////////////////////////////////////////////////////
		//	データ受信時の処理
		/////////////////////////////////////////////////////////////////
		// 機種情報データ
		public void CapabilityData(LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData value)
		{
			// Stored for OnHandlerChanged, which calls this method again once the controls exist.
			if(bHandlerChanged == false)
			{
				this.tmpCapaData = new LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData();
				value.Copy(ref this.tmpCapaData);
                return;
			}

			// A range is applied only when at least one of max, min or step is non-zero; when all
			// three are zero the control keeps its current range. The tick count is the number of
			// steps plus one: max 30, min -30 and step 5 give 60/5+1 = 13 ticks, and integer
			// division drops any remainder.
			if(value.ssDefringeGreenHueMax != 0 || value.ssDefringeGreenHueMin != 0 || value.ssDefringeGreenHueStep != 0)
			{
				this.hueGreen.MaxValue = value.ssDefringeGreenHueMax ;
				this.hueGreen.MinValue = value.ssDefringeGreenHueMin ;
		        this.hueGreen.TickMarksCount = ((value.ssDefringeGreenHueMax - value.ssDefringeGreenHueMin) / value.ssDefringeGreenHueStep) + 1;
			}
			if(value.ssDefringeMagentaHueMax != 0 || value.ssDefringeMagentaHueMin != 0 || value.ssDefringeMagentaHueStep != 0)
			{
				this.hueMagenta.MaxValue = value.ssDefringeMagentaHueMax ;
				this.hueMagenta.MinValue = value.ssDefringeMagentaHueMin ;
        	    this.hueMagenta.TickMarksCount = ((value.ssDefringeMagentaHueMax - value.ssDefringeMagentaHueMin) / value.ssDefringeMagentaHueStep) + 1;
			}

			// Slider ranges use only the numerator slNum of each rational; the sliders get their
			// denominators from the adjustment parameters in AdjustParams.
			if(value.srDefringeGreenRangeMax.slNum != 0 || value.srDefringeGreenRangeMin.slNum != 0 || value.srDefringeGreenRangeStep.slNum != 0)
			{
		        this.sliderGHueRange.MaxValue = value.srDefringeGreenRangeMax.slNum ;
        		this.sliderGHueRange.MinValue = value.srDefringeGreenRangeMin.slNum ;
		        this.sliderGHueRange.TickMarksCount = ((value.srDefringeGreenRangeMax.slNum - value.srDefringeGreenRangeMin.slNum)/value.srDefringeGreenRangeStep.slNum) + 1;
			}
			if(value.srDefringeGreenFuzzinessMax.slNum != 0 || value.srDefringeGreenFuzzinessMin.slNum != 0 || value.srDefringeGreenFuzzinessStep.slNum != 0)
			{
				this.sliderGDosage.MaxValue = value.srDefringeGreenFuzzinessMax.slNum ;
        		this.sliderGDosage.MinValue = value.srDefringeGreenFuzzinessMin.slNum ;
		        this.sliderGDosage.TickMarksCount = ((value.srDefringeGreenFuzzinessMax.slNum - value.srDefringeGreenFuzzinessMin.slNum)/value.srDefringeGreenFuzzinessStep.slNum) + 1;
			}
			
			if(value.srDefringeMagentaRangeMax.slNum != 0 || value.srDefringeMagentaRangeMin.slNum != 0 || value.srDefringeMagentaRangeStep.slNum != 0)
			{
        		this.sliderMHueRange.MaxValue = value.srDefringeMagentaRangeMax.slNum ;
        		this.sliderMHueRange.MinValue = value.srDefringeMagentaRangeMin.slNum ;
        		this.sliderMHueRange.TickMarksCount = ((value.srDefringeMagentaRangeMax.slNum - value.srDefringeMagentaRangeMin.slNum)/value.srDefringeMagentaRangeStep.slNum) + 1;
			}

			if(value.srDefringeMagentaFuzzinessMax.slNum != 0 || value.srDefringeMagentaFuzzinessMin.slNum != 0 || value.srDefringeMagentaFuzzinessStep.slNum != 0)
			{
				this.sliderMDosage.MaxValue = value.srDefringeMagentaFuzzinessMax.slNum ;
        		this.sliderMDosage.MinValue = value.srDefringeMagentaFuzzinessMin.slNum ;
        		this.sliderMDosage.TickMarksCount = ((value.srDefringeMagentaFuzzinessMax.slNum - value.srDefringeMagentaFuzzinessMin.slNum)/value.srDefringeMagentaFuzzinessStep.slNum) + 1;
			}

			// The dropper's availability comes from the model capability, but updatePickerBtn
			// still applies the loupe lock.
			this.m_bPickerValid = value.IsSpecialUiDefringe();
			this.updatePickerBtn();
		}
		// 調整パラメータ保持データ
		public bool AdjustParams(LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters value)
		{
			// Returns true while buffering, before any field has been checked.
			if(bHandlerChanged == false)
			{
				this.tmpAdjParam = new LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters();
				value.copy(ref this.tmpAdjParam);
                return true;
			}

			// nRet ends true if at least one fringe field is present in value.
			bool nRet = false ;
			// When the switch field is absent, both check buttons are disabled, and
			// m_eDefringeSwitch and m_chkId keep their previous values, which updataCheckState
			// still shows.
			if (LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.eDefringeSwitch))
			{
            	chkGreen.Enabled = true ;
            	chkMagenta.Enabled = true ;

				this.m_eDefringeSwitch = value.eDefringeSwitch;
				this.m_chkId = EAdjustmentParameters.eDefringeSwitch;
				nRet = true ;
			}
			else
			{
	            chkGreen.Enabled = false ;
	            chkMagenta.Enabled = false ;
			}

			// The assignment inside the condition sets the control's Enabled to the presence
			// result and then tests it. An absent field therefore disables the hue control and
			// leaves its value and Id as they were.
			if (hueGreen.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.ssDefringeGreenHue))
			{
				this.hueGreen.IntValue = value.ssDefringeGreenHue ;
                this.hueGreen.Id = EAdjustmentParameters.ssDefringeGreenHue;
				nRet = true ;
			}
			if (hueMagenta.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.ssDefringeMagentaHue))
			{
				this.hueMagenta.IntValue = value.ssDefringeMagentaHue ;
                this.hueMagenta.Id = EAdjustmentParameters.ssDefringeMagentaHue;
				nRet = true ;
			}

			if (sliderGHueRange.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.srDefringeGreenRange))
			{
        		// Den is set before IntValue, so the slider already has the incoming denominator
        		// when the numerator arrives.
        		this.sliderGHueRange.Den = value.srDefringeGreenRange.slDen ;
       	    	this.sliderGHueRange.IntValue = value.srDefringeGreenRange.slNum ;
				this.sliderGHueRange.Id = EAdjustmentParameters.srDefringeGreenRange ;
				nRet = true ;
			}

			if (sliderGDosage.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.srDefringeGreenFuzziness))
			{
        		this.sliderGDosage.Den = value.srDefringeGreenFuzziness.slDen ;
       	    	this.sliderGDosage.IntValue = value.srDefringeGreenFuzziness.slNum ;
				this.sliderGDosage.Id = EAdjustmentParameters.srDefringeGreenFuzziness ;
				nRet = true ;
			}

			if (sliderMHueRange.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.srDefringeMagentaRange))
			{
        		this.sliderMHueRange.Den = value.srDefringeMagentaRange.slDen ;
       	    	this.sliderMHueRange.IntValue = value.srDefringeMagentaRange.slNum ;
				this.sliderMHueRange.Id = EAdjustmentParameters.srDefringeMagentaRange ;
				nRet = true ;
			}

			if (sliderMDosage.Enabled = LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.srDefringeMagentaFuzziness))
			{
        		this.sliderMDosage.Den = value.srDefringeMagentaFuzziness.slDen ;
       	    	this.sliderMDosage.IntValue = value.srDefringeMagentaFuzziness.slNum ;
				this.sliderMDosage.Id = EAdjustmentParameters.srDefringeMagentaFuzziness ;
				nRet = true ;
			}
				
			// Runs even when the switch field was absent, so the buttons show whatever
			// m_eDefringeSwitch already held.
			this.updataCheckState();
			return nRet ;
		}
		
		//	END Adjust Palette Communications

		public void UpdatedPickerMode(E_SELF_ADJ newMode)
		{
			// The dropper shows as on only while the current picker mode is the fringe-correction
			// one.
			this.btnDropper.State = (newMode == E_SELF_ADJ.ESelfFringeCorrect);
		}
		
		/// <summary>
		/// The default case covers EDefringeControlOff and any value not listed, showing both
		/// buttons unchecked.
		/// </summary>
		private void updataCheckState()
		{
			switch(this.m_eDefringeSwitch)
			{
				case EFringeCorrectionSwitch.EGreenDefringeOn:
					this.chkGreen.State = true;
					this.chkMagenta.State = false;
					break;
				case EFringeCorrectionSwitch.EMagentaDefringeOn:
					this.chkGreen.State = false;
					this.chkMagenta.State = true;
					break;
				case EFringeCorrectionSwitch.EAllDefringeOn:
					this.chkGreen.State = true;
					this.chkMagenta.State = true;
					break;
				default:
					this.chkGreen.State = false;
					this.chkMagenta.State = false;
					break;
			}
		}

		/// <summary>
		/// Updates the bit for the button named by sender, treating any sender other than chkGreen
		/// as magenta, then reports the whole flag value. Example: with only green on, checking
		/// magenta ORs its bit in so both bits are set; unchecking green then XORs the green bit
		/// out and leaves magenta. The hue, slider and reset handlers also call this method
		/// directly with e null.
		/// </summary>
		private void HandleStateChanged(object sender, EventArgs e)
		{
			CtmCheckButton btn = sender as CtmCheckButton ;
			if(btn== this.chkGreen)
			{
				if(btn.State)
				{
					this.m_eDefringeSwitch |= EFringeCorrectionSwitch.EGreenDefringeOn;
				}
				else
				{
					this.m_eDefringeSwitch ^= EFringeCorrectionSwitch.EGreenDefringeOn;
				}
			}
			else
			{
				if(btn.State)
				{
					this.m_eDefringeSwitch |= EFringeCorrectionSwitch.EMagentaDefringeOn;
				}
				else
				{
					this.m_eDefringeSwitch ^= EFringeCorrectionSwitch.EMagentaDefringeOn;
				}
			} 
			
			if(this.AdjustParamChanged != null)
			{
				var pChangeData = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				pChangeData.usValue = (ushort)this.m_eDefringeSwitch;
	            this.AdjustParamChanged(this.m_chkId, pChangeData);
			}
		}

		/// <summary>
		/// Returns the check button whose branch was off and is now forced on by an edit to one of
		/// its controls. It returns null if the branch was already on or the sender belongs to
		/// neither branch. It sets the bit itself but leaves the button's State unchanged, so
		/// callers refresh it with updataCheckState.
		/// </summary>
		private CtmCheckButton comfirmCheckState(object sender)
		{
			CtmCheckButton btnCheck = null;
			CtmHueDeFringe	hue = sender as CtmHueDeFringe;
			CtmMultiSlider	slider = sender as CtmMultiSlider;
			// グリーン
			if(hue == this.hueGreen || slider == this.sliderGHueRange || slider == this.sliderGDosage)
			{
				if(((int)this.m_eDefringeSwitch & (int)EFringeCorrectionSwitch.EGreenDefringeOn) != (int)EFringeCorrectionSwitch.EGreenDefringeOn)
				{
					btnCheck = this.chkGreen ;
					this.m_eDefringeSwitch |= EFringeCorrectionSwitch.EGreenDefringeOn;
				}
			}
			//マゼンタ
			if(hue == this.hueMagenta || slider == this.sliderMHueRange || slider == this.sliderMDosage)
			{
				if(((int)this.m_eDefringeSwitch & (int)EFringeCorrectionSwitch.EMagentaDefringeOn) != (int)EFringeCorrectionSwitch.EMagentaDefringeOn)
				{
					btnCheck = this.chkMagenta ;
					this.m_eDefringeSwitch |= EFringeCorrectionSwitch.EMagentaDefringeOn;
				}
			}

			return btnCheck;		
		}

		private void HandleHueValueChanged(object sender, EventArgs e)
		{          
			// チェック状態を確認する
			CtmCheckButton btnCheck = comfirmCheckState(sender) ;
			// 通知
			if(this.AdjustParamChanged != null)
			{
				// The hue value is reported before any switch change, so listeners see the new hue
				// first and then the branch turning on.
				CtmHueDeFringe	hue = sender as CtmHueDeFringe;
				var pChangeData = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				pChangeData.sValue = (short)hue.IntValue;
	            this.AdjustParamChanged(hue.Id, pChangeData);
			}

			// チェック状態を確認して通知する
			if(btnCheck != null)
			{
				// updataCheckState runs first so the button's State is already true;
				// HandleStateChanged then ORs a bit that is already set and reports the switch
				// under m_chkId.
				updataCheckState();
				HandleStateChanged(btnCheck, null);	
			}
		}

		private void HandleSliderValueChanged(object sender, EventArgs e)
		{          
			// チェック状態を確認する
			CtmCheckButton btnCheck = comfirmCheckState(sender) ;
			CtmMultiSlider	slider = sender as CtmMultiSlider;
			// Range sliders also feed their value into the matching hue control's HueRange; amount
			// sliders only report.
			if(slider.Id == EAdjustmentParameters.srDefringeGreenRange)
			{
				this.hueGreen.HueRange = slider.IntValue; 
			}
			if(slider.Id == EAdjustmentParameters.srDefringeMagentaRange)
			{
				this.hueMagenta.HueRange = slider.IntValue; 
			}		
			// 通知
			if(this.AdjustParamChanged != null)
			{
				var pChangeData = new LanveNor.Ui.AdustPalette.AdjustChangeParam();
				pChangeData.iValue = slider.IntValue;
	            this.AdjustParamChanged(slider.Id, pChangeData);
			}
			
			// チェック状態を確認して通知する
			if(btnCheck != null)
			{
				updataCheckState();
				HandleStateChanged(btnCheck, null);	
			}
		}

		private void HandlePickerActivated(object sender, EventArgs e)
		{          
			// Forwards the dropper's new State to the active review window as the fringe-correct
			// picker request; this needs the app delegate and an active review window to exist.
			AppDelegate appDlg =	UIApplication.SharedApplication.Delegate as AppDelegate ;
			LanveNor.Ui.Forms.ReviewWindow reviewWinCtrl = appDlg.GetActiveReveiwWindow();
			CtmButton	pushButton = sender as CtmButton;
            reviewWinCtrl.HandlePickerClicked(E_SELF_ADJ.ESelfFringeCorrect, pushButton.State);
		}
		
		// [Reset] ボタン
		private void HandleResetActivated(object sender, EventArgs e)
		{
			// By default the sliders reset to the midpoint of their range. For example, max 10
			// and min 0 give 5. Half the span is offset by min.
			int slValue1 = sliderGHueRange.MinValue + (sliderGHueRange.MaxValue - sliderGHueRange.MinValue)/2;
			int slValue2 = sliderGDosage.MinValue + (sliderGDosage.MaxValue - sliderGDosage.MinValue)/2;
			int slValue3 = sliderMHueRange.MinValue + (sliderMHueRange.MaxValue - sliderMHueRange.MinValue)/2;
			int slValue4 = sliderMDosage.MinValue + (sliderMDosage.MaxValue - sliderMDosage.MinValue)/2;
			// Apart from the slider midpoints computed above, hue defaults are fixed at 33 and
			// both check defaults are off, unless camera reset mode replaces them.
			int ssValue1 = 33;
			int ssValue2 = 33;
			bool bCheck1 = false;
			bool bCheck2 = false;
			
			// Only E_PALETTE_RESET_CAMERA changes the defaults; E_PALETTE_RESET_0_RESET and any
			// other mode keep the midpoints, 33 and unchecked.
			EPaletteReset eMode = CommonPreference.eResetMode;
			// バッチ調整の場合はセクションの設定値に依らず常に機種デフォルト値
			if (BatchDisplay)
			{
				eMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
			}
			
			switch (eMode) 
			{
				case EPaletteReset.E_PALETTE_RESET_CAMERA:
					LanveNor.Ui.Forms.ReviewWindow reviewWindow = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
					// bCheck1 and bCheck2 are read back from the buttons after updataCheckState.
					// The checkbox steps at the end therefore fire only if a slider or hue step
					// below changes a button in the meantime.
					m_eDefringeSwitch = reviewWindow.AdjustParamCaptReset.eDefringeSwitch;
					updataCheckState();
					bCheck1 = chkGreen.State;
					bCheck2 = chkMagenta.State ;
					ssValue1 = reviewWindow.AdjustParamCaptReset.ssDefringeGreenHue;
					ssValue2 = reviewWindow.AdjustParamCaptReset.ssDefringeMagentaHue;
					
					// Info-ROM もしくは Capture デフォルト値
					sliderGHueRange.Den = reviewWindow.AdjustParamCaptReset.srDefringeGreenRange.slDen;
					slValue1 = reviewWindow.AdjustParamCaptReset.srDefringeGreenRange.slNum;
					sliderGDosage.Den = reviewWindow.AdjustParamCaptReset.srDefringeGreenFuzziness.slDen;
					slValue2 = reviewWindow.AdjustParamCaptReset.srDefringeGreenFuzziness.slNum;
					sliderMHueRange.Den = reviewWindow.AdjustParamCaptReset.srDefringeMagentaRange.slDen;
					slValue3 = reviewWindow.AdjustParamCaptReset.srDefringeMagentaRange.slNum;
					sliderMDosage.Den = reviewWindow.AdjustParamCaptReset.srDefringeMagentaFuzziness.slDen;
					slValue4 = reviewWindow.AdjustParamCaptReset.srDefringeMagentaFuzziness.slNum;
					break;
				
				case EPaletteReset.E_PALETTE_RESET_0_RESET:
					break;
			}
		
			// Each control is set and reported only if it is enabled and its value differs, so
			// unchanged or unavailable parameters raise no event. Each report goes through the
			// normal handler, which can also force that branch on.
			if (sliderGHueRange.Enabled && (slValue1 != sliderGHueRange.IntValue))
			{
            	sliderGHueRange.IntValue = slValue1;
				HandleSliderValueChanged(sliderGHueRange, null);
			}
			if (sliderGDosage.Enabled && (slValue2 != sliderGDosage.IntValue))
			{
				sliderGDosage.IntValue = slValue2;
				HandleSliderValueChanged(sliderGDosage, null);
			}
			if (sliderMHueRange.Enabled && (slValue3 != sliderMHueRange.IntValue))
			{
            	sliderMHueRange.IntValue = slValue3;
				HandleSliderValueChanged(sliderMHueRange, null);
			}
			if (sliderMDosage.Enabled && (slValue4 != sliderMDosage.IntValue))
			{
				sliderMDosage.IntValue = slValue4;
				HandleSliderValueChanged(sliderMDosage, null);
			}
			if (hueGreen.Enabled && (ssValue1 != hueGreen.IntValue))
			{
				hueGreen.IntValue = ssValue1;
				HandleHueValueChanged(hueGreen, null);
			}
			if (hueMagenta.Enabled && (ssValue2 != hueMagenta.IntValue))
			{
				hueMagenta.IntValue = ssValue2;
				HandleHueValueChanged(hueMagenta, null);
			}
            // Check buttons come last so the final switch matches the reset target. Example: in
            // the default mode with green off, resetting a green slider first turns green on
            // through comfirmCheckState. Here bCheck1 is false, so the button is unchecked again
            // and HandleStateChanged clears the bit and reports the switch.
            if (bCheck1 != chkGreen.State)
			{
            	chkGreen.State = bCheck1;
				HandleStateChanged(chkGreen, null);
			}
				
			if (bCheck2 != chkMagenta.State)
			{
				chkMagenta.State = bCheck2;
				HandleStateChanged(chkMagenta, null);
			}
		}		
	}
}
