/*
 * User control with a see-through background that paints its BackgroundImage at its natural size
 * in the top-left corner and forwards Left and Right arrow keys to a parent of type
 * CtmHorizon5RadioButton or CtmHorizon7RadioButton. Those key presses reach the parent's
 * setCheckFromKey through this control's setCheckFromKey, with -1 for Left and +1 for Right.
 * DrawParentControl can render another control into a bitmap and copy the part lying under this
 * control onto its own surface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.UiParts;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// CtmGroupBox の概要の説明をします。
	/// </summary>
	public class CtmGroupBox : UserControl
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

        protected override void OnClick( EventArgs e )
        {
            base.OnClick(e);
        }

		/// <summary>
		/// SupportsTransparentBackColor has to be enabled before BackColor is set to Transparent,
		/// because WinForms rejects a transparent back colour on a control without that style.
		/// </summary>
		public CtmGroupBox()
		{
			InitializeComponent();

			// スタイルをサポート
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			// 背景色を指定
			this.BackColor = Color.Transparent;

		    // バックイメージサイズは、切り取る
			this.BackgroundImageLayout = ImageLayout.None;
		}

		// 親の絵を描く（背景を透過色にする）
		private void DrawParentControl(System.Windows.Forms.Control c, PaintEventArgs pevent)
		{
			// 親の絵を描く
			using ( Bitmap bitmap = new Bitmap( c.Width, c.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb ) )
			{
				// Renders control c's background and then its foreground into an off-screen 32-bit
				// ARGB bitmap the size of c, through a Graphics object that is disposed before the
				// bitmap is copied.
				using ( Graphics gr = Graphics.FromImage( bitmap ) )
				{
					using (PaintEventArgs pea = new PaintEventArgs( gr, c.ClientRectangle ) )
					{
						InvokePaintBackground( c, pea );
						InvokePaint( c, pea );
					}
				}

				// 座標補正
				int x = this.Left + (int)Math.Floor( ( this.Bounds.Width - this.ClientRectangle.Width ) / 2.0 );
				// x and y add half the border thickness to this control's position in its parent:
				// Left 10, Bounds width 104 and client width 100 give x = 10 + 2 = 12, so the
				// copied region lines up with the client area.
				int y = this.Top + (int)Math.Floor( ( this.Bounds.Height - this.ClientRectangle.Height ) / 2.0 );

				// 背景を描く
				pevent.Graphics.DrawImage( bitmap, this.ClientRectangle, new Rectangle( x, y, this.ClientRectangle.Width, this.ClientRectangle.Height ), GraphicsUnit.Pixel );
			}
		}

        protected override void OnMouseClick( MouseEventArgs e )
        {
            base.OnMouseClick(e);
        }

		/// <summary>
		/// Base painting is not called, so only the BackgroundImage is drawn, at its own pixel size
		/// from (0,0) with high-quality bicubic interpolation; nothing is drawn when it is null.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe )
		{
			if ( this.BackgroundImage != null )
			{
	  			pe.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				// バックイメージを描く
	  			pe.Graphics.DrawImage( this.BackgroundImage, 0, 0, this.BackgroundImage.Size.Width, this.BackgroundImage.Size.Height );
			}
		}

        /// <summary>
        /// Passes the step to the parent when it is one of the two radio-button types and does
        /// nothing for any other parent.
        /// </summary>
        public void setCheckFromKey( int iX )
        {
            if (Parent is CtmHorizon5RadioButton)
            { ( ( CtmHorizon5RadioButton )this.Parent ).setCheckFromKey(iX); }

            if (Parent is CtmHorizon7RadioButton)
            { ( ( CtmHorizon7RadioButton )this.Parent ).setCheckFromKey(iX); }
        }

        protected override bool ProcessDialogKey( Keys keyData )
        {
            // The key goes to the base handler here, yet true is returned, so the key counts as
            // handled on every path of this method.
            if ( ! ( Parent is CtmHorizon5RadioButton ) && ! ( Parent is CtmHorizon7RadioButton ) )
            {
                base.ProcessDialogKey( keyData );
                return true;
            }

            switch ( keyData )
            {
                // Left and Right are not passed to the base handler, so they step the parent's
                // checked button instead of moving focus.
                case Keys.Left:
                    {
                        this.setCheckFromKey( -1 );
                        break;
                    }
                case Keys.Right:
                    {
                        this.setCheckFromKey( 1 );
                        break;
                    }
                default:
                    {
                        base.ProcessDialogKey( keyData );
                        break;
                    }
            }
            return true;
        } // method  ProcessDialogKey()

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // CtmGroupBox
            // 
            this.DoubleBuffered = true;
            this.Name = "CtmGroupBox";
            this.ResumeLayout(false);

        }
		#endregion
	}
}
