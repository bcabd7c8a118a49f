/*
 * Modal page whose only setup is building its XAML content; its layout handler hook does no work.
 */
using System;
using Common_MAUI;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Essentials;
using Microsoft.Maui.Graphics;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
	public partial class FirstOpenDialog : CtmPage4Modal
	{
		public FirstOpenDialog()
		{
			InitializeComponent();
		}

		private void absLayout_HandlerChanged(object sender, EventArgs e)
		{
			// ウインドウ作成時のイベント
		}
	}
}
