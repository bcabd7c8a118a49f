/*
 * Color batch settings view made of thirteen checkable palette panels, each given its title in
 * AwakeFromNib. The ON button checks every panel. SetUpdateAdjust turns the panels into adjustment
 * parameters added to the caller's list: one entry per panel when btnON is checked, otherwise only
 * the non-null results. Dispose detaches and disposes each panel before closing the view and
 * calling the base disposal.
 */
using Common_MAUI;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui;
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Forms
{
	public partial class SettingColor : BatchSettingViewBase
	{
		public SettingColor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Marks every group, including panel4, the tone curve group.
		/// </summary>
		private void allCheckOn()
		{
			panel1.IsChecked = true;
			panel2.IsChecked = true;
			panel3.IsChecked = true;
			panel4.IsChecked = true;
			panel5.IsChecked = true;
			panel6.IsChecked = true;
			panel7.IsChecked = true;
			panel8.IsChecked = true;
			panel9.IsChecked = true;
			panel10.IsChecked = true;
			panel11.IsChecked = true;
			panelAspect.IsChecked = true;
			panelToneCurve.IsChecked = true;
		}

		/// <summary>
		/// Handler for the ON button: checks all thirteen panels through allCheckOn.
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
		/// Titles follow the field numbers only loosely (panel10 is Color, panelToneCurve is
		/// captioned "Literal"), so identify a panel by its field, not by its caption.
		/// </summary>
		public override void AwakeFromNib()
		{
			btnColor.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnMono.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnOk.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnCancel.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnON.BorderColor = GlobalConstantsApp.ButtonShadowColor;
			btnOFF.BorderColor = GlobalConstantsApp.ButtonShadowColor;

			panel1.Panel.Title = "Profile Setting";
			panel2.Panel.Title = "Color Noise Reduction";
			panel3.Panel.Title = "Custom Image";
			panel4.Panel.Title = "Tone Curve";
			panel5.Panel.Title = "Highlight & Shadow";
			panel6.Panel.Title = "Geometry";
			panel7.Panel.Title = "Lens Setting";
			panel8.Panel.Title = "Color Space";
			panel9.Panel.Title = "Expert";
			panel10.Panel.Title = "Color";
			panel11.Panel.Title = "Common Setting";
			panelAspect.Panel.Title = "Aspect Conversion";
			panelToneCurve.Panel.Title = "Literal";
		}

		/// <summary>
		/// A null panel is skipped, and a panel whose parent is not a CtmAbsoluteLayout is neither
		/// removed nor disposed. Otherwise it is removed from the parent first, then DisposeSelf
		/// and Dispose run in that order.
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
		/// All panels are released before Close and base.Dispose, so the base class disposes a
		/// layout that no longer holds them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			removeAndDispose(panel1);
			removeAndDispose(panel2);
			removeAndDispose(panel3);
			removeAndDispose(panel4);
			removeAndDispose(panel10);
			removeAndDispose(panel5);
			removeAndDispose(panel6);
			removeAndDispose(panel7);
			removeAndDispose(panel8);
			removeAndDispose(panel9);
			removeAndDispose(panelAspect);
			removeAndDispose(panel11);
			removeAndDispose(panelToneCurve);

			this.Close();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only appends to the caller's list and never clears it, so entries already present stay
		/// ahead of the new ones.
		/// </summary>
		public override void SetUpdateAdjust(ref List<EAdjustmentParameters> updataAdjust)
		{
			// Trueならパネル内のすべてのチェックボリュムをチェック
			bool isAllCheck = ((bool)(btnON.IsChecked));

			// In the all-on case each panel's result is added even if it is null, which always
			// gives 13 entries in the fixed order panel1, panel2, panel8, panel3, panel9, panel5,
			// panel4, panel10, panel6, panel7, panel11, panelAspect, panelToneCurve.
			if (isAllCheck == true)
			{
				updataAdjust.Add(panel1.BatchUpdateParameters());
				updataAdjust.Add(panel2.BatchUpdateParameters());
				updataAdjust.Add(panel8.BatchUpdateParameters());
				updataAdjust.Add(panel3.BatchUpdateParameters());
				updataAdjust.Add(panel9.BatchUpdateParameters());
				updataAdjust.Add(panel5.BatchUpdateParameters());
				updataAdjust.Add(panel4.BatchUpdateParameters()); //Tone Curve
				updataAdjust.Add(panel10.BatchUpdateParameters()); //Color

				updataAdjust.Add(panel6.BatchUpdateParameters());
				updataAdjust.Add(panel7.BatchUpdateParameters());
				updataAdjust.Add(panel11.BatchUpdateParameters());
				updataAdjust.Add(panelAspect.BatchUpdateParameters());

				updataAdjust.Add(panelToneCurve.BatchUpdateParameters());
			}
			else
			{
				// Otherwise the same order is kept and null results are dropped. Example: if only
				// panel2 and panelAspect return null, 11 entries are added.
				var updataAdjust2 = panel1.BatchUpdateParameters();
				if (updataAdjust2 != null)
				{
					updataAdjust.Add(updataAdjust2);
				}
				var updataAdjust3 = panel2.BatchUpdateParameters();
				if (updataAdjust3 != null)
				{
					updataAdjust.Add(updataAdjust3);
				}
				var updataAdjust4 = panel8.BatchUpdateParameters();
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
				var updataAdjust14 = panel4.BatchUpdateParameters();
				if (updataAdjust14 != null)
				{
					updataAdjust.Add(updataAdjust14);
				}
				var updataAdjust8 = panel10.BatchUpdateParameters();
				if (updataAdjust8 != null)
				{
					updataAdjust.Add(updataAdjust8);
				}
				var updataAdjust9 = panel6.BatchUpdateParameters();
				if (updataAdjust9 != null)
				{
					updataAdjust.Add(updataAdjust9);
				}
				var updataAdjust10 = panel7.BatchUpdateParameters();
				if (updataAdjust10 != null)
				{
					updataAdjust.Add(updataAdjust10);
				}
				var updataAdjust11 = panel11.BatchUpdateParameters();
				if (updataAdjust11 != null)
				{
					updataAdjust.Add(updataAdjust11);
				}
				var updataAdjust12 = panelAspect.BatchUpdateParameters();
				if (updataAdjust12 != null)
				{
					updataAdjust.Add(updataAdjust12);
				}
				var updataAdjust13 = panelToneCurve.BatchUpdateParameters();
				if (updataAdjust13 != null)
				{
					updataAdjust.Add(updataAdjust13);
				}
			}
		}
	}
}
