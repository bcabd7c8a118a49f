/*
 * Modal dialog that edits three slide-show settings: a transition, a duration from 1 to 10, and a
 * loop flag, all stored in preferences. When the layout gets its native view, the handler places
 * two dropdowns, fills their data sources, restores the saved values and wires OK and Cancel. That
 * wiring must happen before either button handler runs, because dialogOk reads m_dataSource. OK
 * copies the selections into the public properties, saves them and sets retCode 0. Cancel sets
 * retCode 1 and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Control;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SlideShowSettingDialog : LanveNor.Ui.Control.CtmPage4Modal
	{
		// Transition
		private LanveNor.Ui.Control.TransitionDataSource m_dataSource;
		private CtmDropDownlist comboTransition = new CtmDropDownlist();
		private string m_transitionStyle;
		/// <summary>
		/// Holds the raw preference string after loading, but after OK it holds the
		/// ObjectValueForStyle result, while the preference keeps only the selected index.
		/// </summary>
		public string TransitionStyle { get => m_transitionStyle; private set => m_transitionStyle = value; }

		// Duration
		private CtmDropDownlist comboDuration = new CtmDropDownlist();
		private int m_duration;
		/// <summary>
		/// Stored duration n maps to dropdown index n-1.
		/// </summary>
		public int Duration { get => m_duration; private set => m_duration = value; }

		// Loop
		private bool m_loop;
		public bool Loop { get => m_loop; private set => m_loop = value; }

		// preference setting id.
		private static readonly string kSettingType = "SlideShow/Type";
		private static readonly string kSettingDuration = "SlideShow/Duration";
		private static readonly string kSettingLoop = "SlideShow/Loop";

		const int TITLE_BAR_OFFSET = 0;

		public SlideShowSettingDialog()
		{
			InitializeComponent();
			// The single-element array applies SetupResourceTxt to absLayout only.
			foreach (Microsoft.Maui.Controls.Layout layout in new Microsoft.Maui.Controls.Layout[] { absLayout })
			{
				MAUIUtility.SetupResourceTxt(layout);
			}

			AppDelegate app = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
			app.SetupButtonImage(btnOK, "universal_btn_stay108.png", "universal_btn_rollover108.png",
			                     "universal_btn_click108.png", "");
			app.SetupButtonImage(btnCancel, "universal_btn_stay108.png", "universal_btn_rollover108.png",
								 "universal_btn_click108.png", "");
		}

		private void absLayout_HandlerChanged(object sender, EventArgs e)
		{
			System.Console.WriteLine("SlideShowSettingDialog.absLayout_HandlerChanged");
			// PlatformView exists only while a handler is attached, so the method returns early if
			// there is none.
			UIKit.UIView uiview = ((VisualElement)absLayout).Handler?.PlatformView
						   as UIKit.UIView;
			if (uiview == null)
			{
				return;
			}

			CtmDropDownlist[] combos =
				new CtmDropDownlist[] { comboTransition, comboDuration };
			List<CGRect> frameList = new List<CGRect>();
			frameList.Add(new CGRect(x: 96, y: 30, width: 150, height: 22));
			frameList.Add(new CGRect(x: 96, y: 64, width: 150, height: 22));
			for (int i=0; i<combos.Length; i++)
			{
				combos[i].Frame = frameList[i];
				combos[i].UpdateSize();
				// The handler can fire more than once; the frame is reset every time, but each
				// dropdown is added to the view only once.
				if (combos[i].Superview != uiview)
				{
					uiview.AddSubview(combos[i]);
				}
			}
                
			NSUtility.SetupResourceTxt(combos);

			// DataSource
			m_dataSource = new TransitionDataSource();
			comboTransition.DataSource = m_dataSource;
			// The transition dropdown is enabled only when at least one transition exists.
			if (m_dataSource.Count > 0)
			{
				comboTransition.Enabled = true;
			}

			// Store DropDownList items into data source.
			var listDuration = new List<int>(Enumerable.Range(1, 10));
			var strlistDuration =
					        listDuration
					        .Select(item => item.ToString())
					        .ToList();
			NameListDataSource dataSourceDuration =
				new NameListDataSource(strlistDuration);

			comboDuration.DataSource = dataSourceDuration;
			comboDuration.Enabled = true;

			// This must follow the data-source setup, because SelectItem picks an index within
			// those lists.
			openPreference();

			// Bind OK/Cancel Button Action.
			btnOK.Activated -= dialogOk;
			btnOK.Activated += dialogOk;
			btnCancel.Activated -= dialogCancel;
			btnCancel.Activated += dialogCancel;
		}

		public void dialogOk(object sender, EventArgs e)
		{
			System.Console.WriteLine("SlideShowSettingDialog.dialogOk");
			// Set Transition.
			m_transitionStyle = m_dataSource.ObjectValueForStyle(comboTransition.SelectedIndex);
			// Set duration.
			int wkDuration = Int32.Parse(comboDuration.DataSource.StringValueAt(comboDuration.SelectedIndex));
			this.Duration = wkDuration;
			// Set loop
			m_loop = chkLoop.Checked;

			// Save Preferences.
			closePreference();
			retCode = 0;
			CloseWindow();
		}

		public void dialogCancel(object sender, EventArgs e)
		{
			System.Console.WriteLine("SlideShowSettingDialog.dialogCancel");
			retCode = 1;
			CloseWindow();
		}

		private void openPreference()
		{
			// Get Preferences.
			m_transitionStyle = PreferenceManager.getSPhotoproXMLFileStringValue(kSettingType);
			m_duration = PreferenceManager.getSPhotoproXMLFileIntValue(kSettingDuration);
			string l = PreferenceManager.getSPhotoproXMLFileStringValue(kSettingLoop);
			// Any value other than "1", including a missing one, turns looping off.
			m_loop = (l == "1") ? true : false;

			int comboTransitionIndex = 0;
			// The stored type is read as an index; non-numeric text selects index 0.
			bool isParse = Int32.TryParse(m_transitionStyle, out comboTransitionIndex);
			comboTransition.SelectItem(isParse ? comboTransitionIndex : 0);

			// For example, a stored 5 selects index 4, which shows "5".
			comboDuration.SelectItem(m_duration - 1);

			chkLoop.State = m_loop;
		}

        private void closePreference()
        {
			// This saves the transition index, not the style value.
			PreferenceManager.setSPhotoproXMLFileValue(kSettingType, comboTransition.SelectedIndex.ToString(), true);
			PreferenceManager.setSPhotoproXMLFileValue(kSettingDuration, m_duration.ToString(), true);
			PreferenceManager.setSPhotoproXMLFileValue(kSettingLoop, m_loop ? "1" : "0", true);
        }

	}
}
