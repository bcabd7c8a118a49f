/*
 * Hosts a custom vertical scrollbar that scrolls a panel supplied from outside by moving that
 * panel's Location. On load, on visibility change and on resize, checkViewScroll sets the bar's
 * range to the panel height, falling back to 600 when no panel is set. On load and on resize,
 * setScrollPosition then pins the bar to the right edge at full height. The bar's ChangeValue
 * event moves the panel and repaints. ViewSize gives the drawing area without the bar, and
 * getPreviewImageSize fits an image into that area while keeping its aspect ratio.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
	/*************************************************/
	/* 
	/*	　パレット用ベースコントロール(スクロール付)
	/*
	/*************************************************/

	/// <summary>
	/// BasePaletteScroll の概略の説明です。
	/// </summary>
	public class CtmPaletteBaseScroll : UserControl
	{
		// 追加コントロールを貼るパネル
		private Panel m_pnlInnerControls;


		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The constructor subscribes to this bar's ChangeValue event, and that event is what moves
		/// the inner panel.
		/// </summary>
		public  CtmVScrollBar VScroll;
		private Size m_sizeViewArea		= Size.Empty;
		private Rectangle  m_rectImage=Rectangle.Empty;			// イメージサイズ
		private Size 	   m_ImageSize = Size.Empty;

		/// <summary>
		/// 表示領域(offsetを含む)
		/// </summary>
		public Rectangle ImageRectangle{
			get { return this.m_rectImage; }
			set { this.m_rectImage = value;}
		}
		// 表示領域(移動マージン部分 負の領域を補正)
		/// <summary>
		/// 表示領域(offsetマージン部分 負の領域を補正)
		/// </summary>
		public Rectangle ViewRectangle {
			get {
				Rectangle retRect = new Rectangle();

				// Only negative offsets are clamped to zero and the size is kept, so an image
				// rectangle of (-10, 5, 100, 80) yields (0, 5, 100, 80).
				retRect.X		= (this.m_rectImage.X<0)?0:this.m_rectImage.X;
				retRect.Y		= (this.m_rectImage.Y<0)?0:this.m_rectImage.Y;
				retRect.Width	= this.m_rectImage.Width;
				retRect.Height	= this.m_rectImage.Height;
				
				return retRect;
			}
			set{ }
		}

		/// <summary>
		/// スクロールバーを上下した時の移動量
		/// </summary>
		public int iSmallChangeSize{
			set{ this.VScroll.iSmallChange=value;}
		}
		public Size ImageSize {
			get { return m_ImageSize; }
		}

		/// <summary>
		/// This property is write-only, and scrolling moves nothing until a panel is assigned here;
		/// InnerHeight reads the same field.
		/// </summary>
		public Panel InnerControls{
			set{
				m_pnlInnerControls=value;
			}
		}

	
		public int InnerHeight{
			get{
				if(m_pnlInnerControls !=null ){
					return m_pnlInnerControls.Height;
				}
				else{
					// checkViewScroll uses this value as the scrollbar maximum, so the bar keeps a
					// range even without a panel.
					return 600;		// 追加パネルが設定されていなければ、取り敢えず600を返す
				}
			}
		}

	
		public CtmPaletteBaseScroll()
		{
			// Style settings
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			SetStyle(
				ControlStyles.UserPaint 
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.DoubleBuffer
				,true);

			BackColor = Color.Transparent;

			// VScroll is created inside InitializeComponent, so this call must come before the
			// event subscription below.
			InitializeComponent();

			VScroll.ChangeValue += new CtmVScrollBar.ChangeValueHandler(VScroll_ChangeValue);


		}

		/// <summary>
		/// ロード時に呼び出されます
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// The range is updated before the bar is positioned and sized, and both run before the
			// base Load handlers.
			checkViewScroll();
			setScrollPosition();
			base.OnLoad (e);
		}


		// Show/Hideされた場合の再チェック
		protected override void OnVisibleChanged(EventArgs e) {
			checkViewScroll();
			base.OnVisibleChanged (e);
		}

		// 垂直方向のスクロールバーの移動量から描画領域の座標を決めます
		private void VScroll_ChangeValue(CtmVScrollBar sender) {

			// 垂直スクロールバーの値が有効であれば、再配置
			if(	m_pnlInnerControls !=null 
				&& VScroll.iValue >=0){

				// Negating the value shifts the panel upward, so iValue 120 puts the panel top at
				// y = -120 and the content 120 px down shows at the top; negative values leave the
				// panel where it is.
				m_pnlInnerControls.Location = new Point(0, -VScroll.iValue);
			}

			// 再描画（スクロールバーのつまみを再表示する必要があるので
			this.Refresh();
		}

		/// <summary>
		/// Scales iW by iH to fit ViewSize: if the area is relatively wider, the heights are
		/// matched, otherwise the widths. For example, with the bar enabled at the default size,
		/// the view is 239 by 253, and a 478 by 200 image gives ratio 239/478 = 0.5 and a result of
		/// 239 by 100.
		/// </summary>
		public Size getPreviewImageSize(int iW, int iH){


			float fRatio=0.0f;


			
			if( (float)this.ViewSize.Width/(float)this.ViewSize.Height > (float)iW/(float)iH){
				// エリアが相対的に横長なら縦を合わせる
				fRatio = (float)this.ViewSize.Height/(float)iH ;
			}
			else{
				// エリアが相対的に縦長なら横を合わせる
				fRatio = (float)this.ViewSize.Width/(float)iW ;
			}

			return(new Size(
				(int)Math.Round(iW*fRatio)
				,(int)Math.Round(iH*fRatio)  ));					

		}

		// 表示エリアサイズ
		public Size ViewSize{
			get{

				// The field is recomputed on every read; checkViewScroll sets Enabled to true, so
				// after it runs the width excludes the bar's 14 px.
				if(VScroll.Enabled){
					m_sizeViewArea.Width = this.Width - VScroll.Width;
				}
				else{
					m_sizeViewArea.Width = this.Width;
				}
				m_sizeViewArea.Height = this.Height;
				return m_sizeViewArea;
			}

		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Do nothing
			base.OnPaint (e);
		}


		// スクロールバーの可視チェック
		public void checkViewScroll(){
				// The bar is enabled whether or not the panel is taller than the view.
				VScroll.Enabled = true;
				VScroll.iMaximum = this.InnerHeight ;

				// 表示している領域サイズに合わせてつまみを再描画
				VScroll.Invalidate();
		}


		/// <summary>
		/// スクロールバーの位置を操作する
		/// </summary>
		public void setScrollPosition(){

			// スクロールバーの表示位置
			if(VScroll.Visible){
				// The location only changes while the bar is visible, but the height and the page
				// step are always set; iLargeChange equal to Height makes one page step one view
				// height.
				VScroll.Location = new Point(this.Width-VScroll.Width, 0);
			}

			VScroll.Height = this.Height;
			VScroll.iLargeChange = this.Height;
			// スクロールバーの再表示を要求
			VScroll.Invalidate();

		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// The range and the bar geometry are recomputed from the new Width and Height after
			// the base resize handling.
			base.OnSizeChanged (e);
			this.checkViewScroll();
			setScrollPosition();
			Invalidate();
		}


		// スクロールバーの移動量を一つ上げる
		public void upScroll(){

			// Steps are delegated to the bar; its ChangeValue event, when raised, moves the panel.
			VScroll.upScroll();
		}


		// スクロールバーの移動量を一つ下げる
		public void downScroll(){

			VScroll.downScroll();
		}




		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.VScroll = new CtmVScrollBar();
			this.SuspendLayout();
			// 
			// VScroll
			// 
			this.VScroll.BackColor = System.Drawing.Color.Transparent;
			this.VScroll.iLargeChange = 0;
			this.VScroll.iLauretteSize = 239;
			this.VScroll.iMaximum = 100;
			this.VScroll.iMinimum = 0;
			this.VScroll.iSmallChange = 1;
			this.VScroll.iValue = 0;
			this.VScroll.Location = new System.Drawing.Point(170, 0);
			this.VScroll.Name = "VScroll";
			this.VScroll.Size = new System.Drawing.Size(14, 168);
			this.VScroll.TabIndex = 1;
			// 
			// CtmPaletteBaseScroll
			// 
			this.BackColor =  System.Drawing.Color.FromArgb(44,44,44);
			this.Controls.Add(this.VScroll);
			this.DoubleBuffered = true;
			this.MinimumSize = new System.Drawing.Size(253, 40);
			this.Name = "CtmPaletteBaseScroll";
			this.Size = new System.Drawing.Size(253, 253);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
