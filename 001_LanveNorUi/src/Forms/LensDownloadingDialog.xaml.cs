/*
 * Modal page with a cancel button and a timer field: AwakeFromNib styles the button and hooks the
 * layout, and Dispose releases the timer and the layout's children.
 */
using Common_MAUI;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using System;

namespace LanveNor.Ui.Forms
{
	public partial class LensDownloadingDialog : CtmPage4Modal
	{
		private System.Threading.Timer timer;

		public LensDownloadingDialog()
		{
			InitializeComponent();
		}

		//ウィンドウをロードしたタイミングで1回だけ実行される処理を記載
		public void AwakeFromNib()
		{
			this.AbsLayout.HandlerChanged += OnHandlerChangedLayout;

			btnCancel.BorderColor = GlobalConstantsApp.ButtonShadowColor;

			MacUtility.SetCornerRadiusUsedOsVersion(ref btnCancel);
		}

		/// <summary>
		/// The null checks let a repeated call skip what has already been released, and the timer
		/// field is cleared after it is disposed.
		/// </summary>
		protected void Dispose(Boolean disposing)
		{
			if ((timer != null))
			{
				timer.Dispose();
				timer = null;
			}

			if ((AbsLayout != null))
			{
				AbsLayout.Children.Clear();
				AbsLayout.Dispose();
			}
		}

		private void OnHandlerChangedLayout(object sender, EventArgs evt)
		{
		}

		public void timCloseTick(object sender)
		{
		}

		void execCloseTimer()
		{
			if ((timer != null))
			{
				timer = null;
			}
		}

		public void dialogCancel(object sender, EventArgs e)
		{
		}

		void ResetDialog()
		{
		}
	}
}
