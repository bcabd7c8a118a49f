using System;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.CommonControl;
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
	public partial class AspectRatioCtrl : ContentView
	{
		public CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE AspectSetDialogType { set { aspectDropDownList.AspectSetDialogType = value; } }

		private CtmCmbAspectSetting aspectDropDownList = new CtmCmbAspectSetting();

		public AspectRatioCtrl()
		{

			InitializeComponent();
			
		}


		/// <summary>
		/// HandlerChanged
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnHandlerChanged(object sender, EventArgs e)
		{
#if IOS || MACCATALYST
			AwakeFromNib();
#endif
		}

		/// <summary>
		/// AwakeFromNib
		/// </summary>
		public void AwakeFromNib()
		{
#if IOS || MACCATALYST
            if (aspectDropDownList != null)
			{
				//指定したConfigと対象のCombBoxのIdを設定
				aspectDropDownList.Id = AdjustParamID.ASPECT_RATIO;
				//CombBoxに利用するグループを設定
				aspectDropDownList.usTrimmingMode = TrimmingMode.ASPECT_LIST;
				//CombBoxの表示位置を設定
				aspectDropDownList.Frame = new CoreGraphics.CGRect(10, 6, 216, 26);

				aspectDropDownList.UpdateSize();

				(this.AbsLayout.Handler.PlatformView as UIKit.UIView).Add(aspectDropDownList);
			}
#endif
		}
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// CapabilityData
		/// </summary>
		public ClassDllCapabilityData CapabilityData
		{
			set
			{
				try
				{

					aspectDropDownList.usTrimmingMode = value.usTrimmingMode;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// AdjustParams
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public bool AdjustParams(ClassAdjustmentParameters value)
		{

			aspectDropDownList.Enabled = true;
			//初期化中はフック機構で値を送らない
			aspectDropDownList.bInitialized = false;
			aspectDropDownList.SelectItem(value.eAspectRatio);
			aspectDropDownList.bInitialized = true;

			return aspectDropDownList.Enabled;
		}
		public void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
		{
			aspectDropDownList.AdjustParamChanged += func;
		}

		public void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
		{
			aspectDropDownList.AdjustParamChanged -= func;
		}
	}
}
