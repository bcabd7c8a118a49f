/*
 * Monochrome batch settings view with fourteen checkable palette panels, each titled in
 * AwakeFromNib. The ON button checks every panel. SetUpdateAdjust adds parameters from panel1 to
 * panel12 and panelToneCurve: one entry per panel when btnON is checked, otherwise only the
 * non-null results. Dispose detaches and disposes every panel, then closes the view and calls the
 * base disposal.
 */
using Common_MAUI;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Forms
{
	public partial class SettingMono : BatchSettingViewBase
	{
		public SettingMono()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Checks all fourteen panels, including panelAspect and panelToneCurve.
		/// </summary>
		private void allCheckOn()
		{
			panel1.IsChecked = true;
			panel8.IsChecked = true;
			panel2.IsChecked = true;
			panel3.IsChecked = true;
			panel4.IsChecked = true;
			panel5.IsChecked = true;
			panel6.IsChecked = true;
			panel7.IsChecked = true;

			panelAspect.IsChecked = true;
			panel9.IsChecked = true;
			panel10.IsChecked = true;
			panel11.IsChecked = true;
			panel12.IsChecked = true;
			panelToneCurve.IsChecked = true;
		}

		/// <summary>
		/// Handler for the ON button: checks every panel through allCheckOn.
		/// </summary>
		protected void HandleCloseActivatedON(object sender, EventArgs e)
		{
			allCheckOn();
		}

		/// <summary>
		/// Handler for the OFF button: logs, then hands over to dlgUpdateClosing.
		/// </summary>
		protected void HandleCloseActivatedOFF(object sender, EventArgs e)
		{
			Common.Common.WriteLineDebug("HandleCloseActivatedOFF");
			dlgUpdateClosing();
		}

		private void OnHandlerChanged(object sender, EventArgs evt)
		{
			// ViewBaseのArrangeOverrideからパネルサイズなどを反映するため通知
			this.HandlerChanged2();
		}

		/// <summary>
		/// Here panel2 is noise reduction, panel6 is Monochrome and panel12 carries the "Aspect
		/// Conversion" caption, while panelAspect gets no caption, so the numbers do not match
		/// SettingColor's panels.
		/// </summary>
		public override void AwakeFromNib()
		{
			btnColor.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnMono.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnOk.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnCancel.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnON.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnOFF.BorderColor = GlobalConstantsApp.ButtonShadowColor;

			// モノクロ用
			panel1.Panel.Title = "Profile Setting";
			panel2.Panel.Title = "Monochrome Noise Reduction";
			panel3.Panel.Title = "Custom Image";
			panel4.Panel.Title = "Tone Curve";
			panel5.Panel.Title = "Highlight & Shadow";
			panel6.Panel.Title = "Monochrome";
			panel7.Panel.Title = "Geometry";
			panel8.Panel.Title = "Color Space";
			panel9.Panel.Title = "Lens Setting";
			panel10.Panel.Title = "Expert";
			panel11.Panel.Title = "Common Setting";
			panel12.Panel.Title = "Aspect Conversion";
			panelToneCurve.Panel.Title = "Literal";
		}

		/// <summary>
		/// A null panel is skipped, and a panel whose parent is not a CtmAbsoluteLayout is neither
		/// removed nor disposed. Otherwise it is removed first, then DisposeSelf and Dispose run.
		/// </summary>
		private void removeAndDispose(CtmPalettePanel controller)
		{
			if ((controller == null))
			{
				return;
			}

			if (controller.Parent  is CtmAbsoluteLayout)
			{
				(controller.Parent as AbsoluteLayout).Children.Remove(controller);
				controller.DisposeSelf();
				controller.Dispose();
			}
		}

		/// <summary>
		/// All fourteen panels are released before Close and base.Dispose run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			removeAndDispose(panel1);
			removeAndDispose(panel8);
			removeAndDispose(panel2);
			removeAndDispose(panel3);
			removeAndDispose(panel4);
			removeAndDispose(panel5);
			removeAndDispose(panel10);
			removeAndDispose(panel6);
			removeAndDispose(panel7);
			removeAndDispose(panel9);
			removeAndDispose(panelAspect);
			removeAndDispose(panel11);
			removeAndDispose(panel12);
			removeAndDispose(panelToneCurve);

			this.Close();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only appends to the caller's list, so entries already present are kept in front of the
		/// new ones.
		/// </summary>
		public override void SetUpdateAdjust(ref List<EAdjustmentParameters> updataAdjust)
		{
			// Trueならパネル内のすべてのチェックボリュムをチェック
			bool isAllCheck = ((bool)(btnON.IsChecked));

			// In the all-on case every result is added even if null, which always gives 13 entries
			// in the order panel1, panel8, panel2, panel3, panel9, panel5, panel10, panel4,
			// panel11, panel12, panel6, panel7, panelToneCurve.
			if (isAllCheck == true)
			{
				updataAdjust.Add(panel1.BatchUpdateParameters());
				updataAdjust.Add(panel8.BatchUpdateParameters());
				updataAdjust.Add(panel2.BatchUpdateParameters());
				updataAdjust.Add(panel3.BatchUpdateParameters());
				updataAdjust.Add(panel9.BatchUpdateParameters());
				updataAdjust.Add(panel5.BatchUpdateParameters());
				updataAdjust.Add(panel10.BatchUpdateParameters());
				updataAdjust.Add(panel4.BatchUpdateParameters());
				updataAdjust.Add(panel11.BatchUpdateParameters());
				updataAdjust.Add(panel12.BatchUpdateParameters());
				updataAdjust.Add(panel6.BatchUpdateParameters()); //Monochrome
				updataAdjust.Add(panel7.BatchUpdateParameters());
				updataAdjust.Add(panelToneCurve.BatchUpdateParameters());
			}
			else
			{
				// Otherwise the same order is kept and null results are dropped. Example: if
				// panel6 and panel9 return null, 11 entries are added.
				var updataAdjust2 = panel1.BatchUpdateParameters();
				if (updataAdjust2 != null)
				{
					updataAdjust.Add(updataAdjust2);
				}
				var updataAdjust3 = panel8.BatchUpdateParameters();
				if (updataAdjust3 != null)
				{
					updataAdjust.Add(updataAdjust3);
				}
				var updataAdjust4 = panel2.BatchUpdateParameters();
				if (updataAdjust4 != null)
				{
					updataAdjust.Add(updataAdjust4);
				}
				var updataAdjust5 = panel3.BatchUpdateParameters();
				if (updataAdjust5 != null)
				{
					updataAdjust.Add(updataAdjust5);
				}
				var updataAdjust6 = panel9.BatchUpdateParameters();
				if (updataAdjust6 != null)
				{
					updataAdjust.Add(updataAdjust6);
				}
				var updataAdjust7 = panel5.BatchUpdateParameters();
				if (updataAdjust7 != null)
				{
					updataAdjust.Add(updataAdjust7);
				}
				var updataAdjust8 = panel10.BatchUpdateParameters();
				if (updataAdjust8 != null)
				{
					updataAdjust.Add(updataAdjust8);
				}
				var updataAdjust9 = panel4.BatchUpdateParameters();
				if (updataAdjust9 != null)
				{
					updataAdjust.Add(updataAdjust9);
				}
				var updataAdjust10 = panel11.BatchUpdateParameters();
				if (updataAdjust10 != null)
				{
					updataAdjust.Add(updataAdjust10);
				}
				var updataAdjust11 = panel12.BatchUpdateParameters();
				if (updataAdjust11 != null)
				{
					updataAdjust.Add(updataAdjust11);
				}
				var updataAdjust12 = panel6.BatchUpdateParameters();
				if (updataAdjust12 != null)
				{
					updataAdjust.Add(updataAdjust12);
				}
				var updataAdjust13 = panel7.BatchUpdateParameters();
				if (updataAdjust13 != null)
				{
					updataAdjust.Add(updataAdjust13);
				}
				var updataAdjust14 = panelToneCurve.BatchUpdateParameters();
				if (updataAdjust14 != null)
				{
					updataAdjust.Add(updataAdjust14);
				}
			}
		}
	}
}
