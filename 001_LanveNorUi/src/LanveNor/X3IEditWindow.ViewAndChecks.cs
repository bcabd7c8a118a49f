/*
 * Partial form code that restores the window's bounds from saved preferences, applies the saved
 * thumbnail size and info mode, and starts a converter process when none of that name is
 * responding. It also summarises the list view's check boxes as a bitmask, a changed flag and a
 * count. The check-state methods read the shared ctmListView, and getCheckedState also reads
 * m_item's x3fDataList, assuming list row i matches data entry i.
 */
using Microsoft.VisualBasic.ApplicationServices;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Compression;
using System.Timers;
using System.Windows.Forms;

namespace LanveNor
{
	public partial class X3IEditWindow : Form
	{
		private void setMainWindowViewPosition()
		{
			// Saved bounds are used only if Utility.ContainsScreen accepts the saved left/top with
			// half the minimum size. Otherwise the window goes to the working area's top-left
			// corner at its minimum size.
			if (Utility.ContainsScreen(XEWindowPreference.iWindowLeft, XEWindowPreference.iWindowTop, base.MinimumSize.Width / 2, base.MinimumSize.Width / 2, base.MinimumSize.Height / 2, base.MinimumSize.Height / 2))
			{
				base.Bounds = new Rectangle(XEWindowPreference.iWindowLeft, XEWindowPreference.iWindowTop, XEWindowPreference.iWindowRight, XEWindowPreference.iWindowBottom);
				return;
			}
			base.Bounds = new Rectangle(Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top, base.MinimumSize.Width, base.MinimumSize.Height);
		}

		private void setMainWindowMenuViewMenu()
		{
			int thumbSize = XEWindowPreference.iThumbSize;
			// Only a lower bound is enforced: a saved size below SliderMin is raised to it, and
			// larger values pass through unchanged.
			if (thumbSize < X3IEditWindow.m_ThumbSlider.SliderMin)
			{
				thumbSize = X3IEditWindow.m_ThumbSlider.SliderMin;
			}
			// When the slider already holds the target value, the slider is not reassigned;
			// changeThumbSizeFree is called directly instead so the resize still runs.
			if (X3IEditWindow.m_ThumbSlider.ctmSlider.Value == thumbSize)
			{
				this.changeThumbSizeFree();
			}
			else
			{
				X3IEditWindow.m_ThumbSlider.ctmSlider.Value = thumbSize;
			}
			if (XEWindowPreference.bThumbWithInfo)
			{
				this.viewInformationThumb(6);
			}
		}

		private void BatchToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.BatchSetting();
		}

		private static void getThumbnailInformation(CtmListViewItem item, List<string> informationList)
		{
			FuncPhotoInfo.GetPhotoInfoMainThumbnail(item, informationList);
		}

		public void setExternalAppRun(ApplicationRunInfo runInfo)
		{
			LanveNorUtility.Log("try treeView.setTreeViewTargetPath()", false);
			LanveNorUtility.InitLog("start setExternalAppRun", false);
		}

		private void runFileConvertor()
		{
			Process[] processesByName = Process.GetProcessesByName("FileConverter");
			bool isRunning = false;
			// A new FileConverter is started unless some running process of that name reports
			// responding. With none running, one is always started.
			foreach (Process process in processesByName)
			{
				if (process.Responding)
				{
					LanveNorUtility.Log("-*-*-*-*- p.Responding is true.", false);
					isRunning = true;
					break;
				}
				LanveNorUtility.Log("########## p.Responding is false.", false);
			}
			if (!isRunning)
			{
				ProcessStartInfo processStartInfo = new ProcessStartInfo();
				processStartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "FileConverter.exe";
				processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				LanveNorUtility.Log("System.Environment.UserDomainName: " + Environment.UserDomainName, false);
				LanveNorUtility.Log("System.Environment.UserName: " + Environment.UserName, false);
				Process.Start(processStartInfo);
			}
		}

		public uint getCheckedState()
		{
			// Each checked row sets the bit at its entry's OrgIndex, not at its row position. For
			// example, rows 0 and 2 checked with OrgIndex 3 and 0 give 0b1001 = 9. C# masks a uint
			// shift count to its low five bits, so OrgIndex 32 would set bit 0.
			uint checkedBits = 0U;
			uint bit = 1U;
			for (int i = 0; i < this.ctmListView.Items.Count; i++)
			{
				CtmListViewItem ctmListViewItem = this.ctmListView.Items[i];
				if (ctmListViewItem.Checked)
				{
					int orgIndex = this.m_item.imageFileInfoItem.imageFileInfo.x3fDataList[i].OrgIndex;
					checkedBits |= bit << orgIndex;
				}
			}
			return checkedBits;
		}

		public bool isChangeCheckState()
		{
			// Stops at the first row whose Checked differs from InitialChecked. An empty list
			// gives false.
			bool result = false;
			foreach (CtmListViewItem ctmListViewItem in this.ctmListView.Items)
			{
				if (ctmListViewItem.InitialChecked != ctmListViewItem.Checked)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public int getCheckedCount()
		{
			int count = 0;
			for (int i = 0; i < this.ctmListView.Items.Count; i++)
			{
				if (this.ctmListView.Items[i].Checked)
				{
					count++;
				}
			}
			return count;
		}

	}
}
