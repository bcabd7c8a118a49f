using System;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.PreferenceManager;
using LanveNor.CommonControl;
using LanveNor.Ui.Utilities;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

#if IOS || MACCATALYST
using CoreGraphics;
using UIKit;
#endif

namespace LanveNor.Ui.Control
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChromaticAberrateCtrl : ContentView
	{
		private LanveNor.Common.EColorAberrationSwitch m_eColorAberrationSwitch;
		private Action changeColorAberrationSwitch;
		private bool isSupportColorAberrationSwitchModeBoth;
		private Action<LanveNor.Common.EColorAberrationSwitch, bool> setColorAberrationSwitchMode;
		private bool bHandlerChanged;

		private ClassDllCapabilityData capabilityData;
		private ClassDllCapabilityData tmpCapaData;
		private ClassAdjustmentParameters adjustParam;
		private ClassAdjustmentParameters tmpAdjParam;

		/// <summary>
		/// 調整値変更イベント
		/// </summary>
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
		private void setColorAberrationSwitchModeSupportBoth(LanveNor.Common.EColorAberrationSwitch aberrationSwitch, bool flg)
		{
			m_eColorAberrationSwitch = flg ?
					(m_eColorAberrationSwitch | aberrationSwitch) :
					(m_eColorAberrationSwitch & ~aberrationSwitch);
		}

		private void setColorAberrationSwitchModeSupportSwitch(LanveNor.Common.EColorAberrationSwitch aberrationSwitch, bool flg)
		{
			m_eColorAberrationSwitch = flg ? aberrationSwitch : LanveNor.Common.EColorAberrationSwitch.OFF;
		}

		private bool getStateColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch aberrationSwitch)
		{
			return (m_eColorAberrationSwitch & aberrationSwitch) > 0;
		}

		/// <summary>
		/// コンストラクト
		/// </summary>
		public ChromaticAberrateCtrl()
		{
			InitializeComponent();
			Initialize();
		}

		/// <summary>
		/// ビュー初期化
		/// </summary>
		private void Initialize()
		{
			m_eColorAberrationSwitch = LanveNor.Common.EColorAberrationSwitch.OFF;
			BatchDisplay = false;
		}

		private void updateAdjSliderAberrationBalance()
		{
			bool ColorAdjustementEnable = true;
			if ((capabilityData.srColorAberrationControlMax.slNum == 0) &&
				(capabilityData.srColorAberrationControlMin.slNum == 0) &&
				(capabilityData.srColorAberrationControlStep.slNum == 0))
			{
				ColorAdjustementEnable = false;
			}
			//SliderBalanceを操作出来る条件追加
			sliderBalance.Enabled = ColorAdjustementEnable && adjustParam.bCACorrectionEffect && adjustParam.bColorAberrationAllowedOFF
				&& chkProfile.State;

		}

		/// <summary>
		/// HandlerChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="evt"></param>
		/// // 2019.11.12 Start メニューパレット表示対応：Viewの表示タイミング
		public void OnHandlerChanged(object sender, EventArgs evt)
		{
			AwakeFromNib();
			bHandlerChanged = true;

			// 描画前にイベント順序で来た際の対策
			if(tmpCapaData != null)
			{
				CapabilityData(tmpCapaData);
			}
			if(tmpAdjParam != null)
			{
				AdjustParams(tmpAdjParam);
			}
		}
		// 2019.11.12 End

		/// <summary>
		/// AwakeFromNib
		/// </summary>
		public void AwakeFromNib()
		{
			sliderProfile.SliderValueChanged += HandleSliderValueChanged;
			sliderProfile.Title = "";
			sliderRed.Title = "E_STR_ADJ_CA_RED_CHANNEL_TITLE";
			sliderRed.SliderValueChanged += HandleSliderValueChanged;
			sliderBlue.Title = "E_STR_ADJ_CA_BLUE_CHANNEL_TITLE";
			sliderBlue.SliderValueChanged += HandleSliderValueChanged;
			sliderBalance.Title = "E_STR_ADJ_CA_BALANCE";
			sliderBalance.SliderValueChanged += HandleSliderValueChanged;

			chkProfile.Activated += HandleStateChanged;
			chkManual.Activated += HandleStateChanged;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(bool disposing)
		{
			if (sliderProfile != null)
			{
				sliderProfile.SliderValueChanged -= HandleSliderValueChanged;
				sliderProfile = null;
			}

			if (sliderRed != null)
			{
				sliderRed.SliderValueChanged -= HandleSliderValueChanged;
				sliderRed = null;
			}

			if (sliderBlue != null)
			{
				sliderBlue.SliderValueChanged -= HandleSliderValueChanged;
				sliderBlue = null;
			}

			if (sliderBalance != null)
			{
				sliderBalance.SliderValueChanged -= HandleSliderValueChanged;
				sliderBalance = null;
			}
		}

		/// <summary>
		/// BatchDisplay
		/// </summary>
		public bool BatchDisplay { private get; set; }

		/// <summary>
		/// CapabilityData
		/// </summary>
		public void CapabilityData(LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData value)
		{
			// 2019.11.12 Start メニューパレット表示対応：Viewの表示タイミング
			if(bHandlerChanged == false)
			{
				tmpCapaData = new ClassDllCapabilityData();
				value.Copy(ref tmpCapaData);
				return;
			}
			// 2019.11.12 End
			//色収差補正データを追加
			if (value.ulProcessVersion >= 0x0006000000000000UL)
			{
				StringTxtData strdata = Utility.GetStringTxt4Control(LanveNor.Common.StringTextEnums.E_STR_TOOLTIP_ADJ_CA.ToString());
				chkProfile.ToolTip = strdata.Text;
				sliderProfile.ToolTip = strdata.Text;
				sliderBalance.ToolTip = strdata.Text;
				chkManual.ToolTip = strdata.Text;
				sliderRed.ToolTip = strdata.Text;
				sliderBlue.ToolTip = strdata.Text;
			}
			else
			{
				StringTxtData strdata = Utility.GetStringTxt4Control(LanveNor.Common.StringTextEnums.E_STR_ADJ_CHROMATIC_ABERRATION.ToString());
				chkProfile.ToolTip = strdata.Text;
				sliderProfile.ToolTip = string.Empty;
				sliderBalance.ToolTip = string.Empty;
				chkManual.ToolTip = string.Empty;
				sliderRed.ToolTip = string.Empty;
				sliderBlue.ToolTip = string.Empty;
			}

			if ((value.srColorAberrationProfileMax.slNum != 0) ||
				(value.srColorAberrationProfileMin.slNum != 0) ||
				(value.srColorAberrationProfileStep.slNum != 0))
			{
				sliderProfile.MaxValue = (int)value.srColorAberrationProfileMax.slNum;
				sliderProfile.MinValue = (int)value.srColorAberrationProfileMin.slNum;
				sliderProfile.TickMarksCount = (int)((value.srColorAberrationProfileMax.slNum - value.srColorAberrationProfileMin.slNum) / value.srColorAberrationProfileStep.slNum) + 1;
			}

			sliderProfile.Enabled = IsValidSliderSettings(sliderProfile);

			if ((value.srColorAberrationRedMax.slNum != 0) ||
				(value.srColorAberrationRedMin.slNum != 0) ||
				(value.srColorAberrationRedStep.slNum != 0))
			{
				sliderRed.MaxValue = (int)value.srColorAberrationRedMax.slNum;
				sliderRed.MinValue = (int)value.srColorAberrationRedMin.slNum;
				sliderRed.TickMarksCount = (int)((value.srColorAberrationRedMax.slNum - value.srColorAberrationRedMin.slNum) / value.srColorAberrationRedStep.slNum) + 1;
			}

			sliderRed.Enabled = IsValidSliderSettings(sliderRed);

			if ((value.srColorAberrationBlueMax.slNum != 0) ||
				(value.srColorAberrationBlueMin.slNum != 0) ||
				(value.srColorAberrationBlueStep.slNum != 0))
			{
				sliderBlue.MaxValue = (int)value.srColorAberrationBlueMax.slNum;
				sliderBlue.MinValue = (int)value.srColorAberrationBlueMin.slNum;
				sliderBlue.TickMarksCount = (int)((value.srColorAberrationBlueMax.slNum - value.srColorAberrationBlueMin.slNum) / value.srColorAberrationBlueStep.slNum) + 1;
			}

			sliderBlue.Enabled = IsValidSliderSettings(sliderBlue);

			if ((value.srColorAberrationControlMax.slNum != 0) ||
				(value.srColorAberrationControlMin.slNum != 0) ||
				(value.srColorAberrationControlStep.slNum != 0))
			{
				sliderBalance.SetValues((int)value.srColorAberrationControlMax.slNum,
										(int)value.srColorAberrationControlMin.slNum,
										(int)value.srColorAberrationControlStep.slNum);
			}

			sliderBalance.Enabled = IsValidSliderSettings(sliderBalance);

			if (LanveNor.Common.LanveNorUtility.IsSuportAberrationSwitch(value.usColorAberrationSwitch, LanveNor.Common.EColorAberrationSwitch.PROFILE_MANUAL))
			{
				setColorAberrationSwitchMode = setColorAberrationSwitchModeSupportBoth;
				changeColorAberrationSwitch = updataSliderEnableSupportBoth;
				isSupportColorAberrationSwitchModeBoth = true;
			}
			else
			{
				setColorAberrationSwitchMode = setColorAberrationSwitchModeSupportSwitch;
				changeColorAberrationSwitch = updataSliderEnable;
				isSupportColorAberrationSwitchModeBoth = false;
			}

			// 2019.11.12 描画前のためデータを保持し直すように変更
			capabilityData = value;
		}

		/// <summary>
		/// AdjustParams
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool AdjustParams(ClassAdjustmentParameters value)
		{
			// 2019.11.12 Start メニューパレット表示対応：Viewの表示タイミング
			if(bHandlerChanged == false)
			{
				tmpAdjParam = new ClassAdjustmentParameters();
				value.copy(ref tmpAdjParam);
				return true;
			}
			// 2019.11.12 End

			bool isChanged = false;
			// 2019.11.12 調整値内容で後処理を作り直している箇所があるため保持しておくように変更
			adjustParam = value;

			if (isSupportColorAberrationSwitchModeBoth)
			{
				m_eColorAberrationSwitch = value.eColorAberrationSwitch;
				changeColorAberrationSwitch();
			}
			else
			{
				if (SetAdjustmentParameters.IsFieldPresentsOrg(value, AdjustParamID.CHROMATIC_ABERRATION_SWITCH))
				{
					chkProfile.Enabled = (value.pLensProfileData != IntPtr.Zero);
					if (BatchDisplay)
					{
						chkProfile.Enabled = true;
					}
					chkManual.Enabled = true;

					m_eColorAberrationSwitch = value.eColorAberrationSwitch;
					chkProfile.State = (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.PROFILE) && chkProfile.Enabled;
					chkManual.State = (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.MANUAL);
					isChanged = true;
				}
				else
				{
					chkProfile.Enabled = false;
					chkManual.Enabled = false;
				}

				if (chkProfile.Enabled && chkProfile.State)
				{
					sliderProfile.Enabled = true;
				}
				else
				{
					sliderProfile.Enabled = false;
				}
			}


			if (SetAdjustmentParameters.IsFieldPresentsOrg(value, AdjustParamID.CHROMATIC_ABERRATION_PROFILE))
			{
				bool isEnabled = sliderProfile.Enabled;
				sliderProfile.Enabled = true;

				sliderProfile.Den = value.srColorAberrationProfile.slDen;
				sliderProfile.IntValue = (int)value.srColorAberrationProfile.slNum;
				sliderProfile.Id = AdjustParamID.CHROMATIC_ABERRATION_PROFILE;

				sliderProfile.Enabled = isEnabled;
				isChanged = true;
			}

			if (SetAdjustmentParameters.IsFieldPresentsOrg(value, AdjustParamID.CHROMATIC_ABERRATION_RED))
			{
				sliderRed.Den = value.srColorAberrationRed.slDen;
				sliderRed.IntValue = (int)value.srColorAberrationRed.slNum;
				sliderRed.Id = AdjustParamID.CHROMATIC_ABERRATION_RED;
				isChanged = true;
			}

			if (SetAdjustmentParameters.IsFieldPresentsOrg(value, AdjustParamID.CHROMATIC_ABERRATION_BLUE))
			{
				sliderBlue.Den = value.srColorAberrationBlue.slDen;
				sliderBlue.IntValue = (int)value.srColorAberrationBlue.slNum;
				sliderBlue.Id = AdjustParamID.CHROMATIC_ABERRATION_BLUE;
				isChanged = true;
			}

			if (SetAdjustmentParameters.IsFieldPresentsOrg(value, AdjustParamID.CHROMATIC_ABERRATION_CONTROL))
			{
				sliderBalance.Den = value.srColorAberrationControl.slDen;
				sliderBalance.IntValue = (int)value.srColorAberrationControl.slNum;
				sliderBalance.Id = AdjustParamID.CHROMATIC_ABERRATION_CONTROL;
				isChanged = true;
			}
			// 2019.11.12 チラつき抑制のため上記分岐から外に移動
			updataSliderEnable();

			return isChanged;
		}

		/// <summary>
		/// updataSliderEnable
		/// </summary>
		private void updataSliderEnable()
		{
			if (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.OFF)
			{
				sliderProfile.Enabled = false;
				sliderRed.Enabled = false;
				sliderBlue.Enabled = false;
			}
			else if (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.PROFILE)
			{
				if (chkProfile.Enabled && chkProfile.State)
				{
					sliderProfile.Enabled = true;
				}
				else
				{
					sliderProfile.Enabled = false;
				}
				sliderRed.Enabled = false;
				sliderBlue.Enabled = false;
				chkManual.State = LanveNor.Common.LanveNorUtility.IsSuportAberrationSwitch(capabilityData.usColorAberrationSwitch, LanveNor.Common.EColorAberrationSwitch.PROFILE_MANUAL) ? chkManual.State : false;
			}
			else if (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.MANUAL)
			{
				sliderProfile.Enabled = false;
				sliderRed.Enabled = true;
				sliderBlue.Enabled = true;

				chkProfile.State = LanveNor.Common.LanveNorUtility.IsSuportAberrationSwitch(capabilityData.usColorAberrationSwitch, LanveNor.Common.EColorAberrationSwitch.PROFILE_MANUAL) ? chkProfile.State : false;
			}
			else if (m_eColorAberrationSwitch == LanveNor.Common.EColorAberrationSwitch.PROFILE_MANUAL)
			{
				updataSliderEnableSupportBoth();
			}
			updateAdjSliderAberrationBalance();
		}

		/// <summary>
		/// updataSliderEnableSupportBoth
		/// </summary>
		private void updataSliderEnableSupportBoth()
		{
			if (!adjustParam.bCACorrectionEffect)
			{
				chkProfile.Enabled = false;
				setColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.PROFILE, false);
			}
			else
			{
				if (adjustParam.bColorAberrationAllowedOFF)
				{
					chkProfile.Enabled = true;
				}
				else
				{
					chkProfile.Enabled = false;
					setColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.PROFILE, true);
				}
			}

			bool profileState = getStateColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.PROFILE);
			chkProfile.State = profileState;

			//チェックボックスオリジナルのユーザー切り替え機能を削除して、明示的に補正をオンにできるように修正
			chkManual.Enabled = true;
			bool manualState = getStateColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.MANUAL);
			chkManual.State = manualState;

			sliderProfile.Enabled = profileState && IsValidSliderSettings(sliderProfile) && adjustParam.bColorAberrationAllowedOFF && adjustParam.bCACorrectionEffect;
			sliderBalance.Enabled = profileState && IsValidSliderSettings(sliderBalance) && adjustParam.bColorAberrationAllowedOFF && adjustParam.bCACorrectionEffect;
			sliderBlue.Enabled = manualState && IsValidSliderSettings(sliderBlue);
			sliderRed.Enabled = manualState && IsValidSliderSettings(sliderRed);
			updateAdjSliderAberrationBalance();
			
		}

		/// <summary>
		/// チェックボタンのステート変更イベント
		/// </summary>
		/// <param name="sender">The button.</param>
		/// <param name="e">Event args.</param>
		private void HandleStateChanged(object sender, EventArgs e)
		{
			CtmCheckButton button = sender as CtmCheckButton;

			if (button == chkProfile)
			{
				setColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.PROFILE, button.State);
			}
			else
			{
				setColorAberrationSwitchMode(LanveNor.Common.EColorAberrationSwitch.MANUAL, button.State);
			}
			changeColorAberrationSwitch();

			if (AdjustParamChanged != null)
			{
				AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
				adjustChangeParam.usValue = (ushort)m_eColorAberrationSwitch;
				AdjustParamChanged(AdjustParamID.CHROMATIC_ABERRATION_SWITCH, adjustChangeParam);
			}
		}

		/// <summary>
		/// スライダバーの値変更イベント
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void HandleSliderValueChanged(object sender, EventArgs e)
		{
			if (AdjustParamChanged != null)
			{
				CtmMultiSlider ctmSlider = sender as CtmMultiSlider;

				AdjustChangeParam adjustChangeParam = new AdjustChangeParam();
				adjustChangeParam.iValue = ctmSlider.IntValue;
				AdjustParamChanged(ctmSlider.Id, adjustChangeParam);
			}
		}

		/// <summary>
		/// 設定値内容チェック
		/// </summary>
		/// <param name="ctmMultiSliderCtr">ctmMultiSliderCtr value to be validated.</param>
		/// <returns>success:true, failed:false.</returns>
		private bool IsValidSliderSettings(CtmMultiSlider ctmMultiSliderCtr)
		{
			return ctmMultiSliderCtr.MaxValue != 0 || ctmMultiSliderCtr.MinValue != 0 || ctmMultiSliderCtr.TickMarksCount != 0;
		}
	}
}
