/*
 * Acts as a radio-style button. A click checks this control, unchecks and repaints every sibling
 * CtmSppaGroupButton in the same parent with a different Name, and raises evtHandlerChangeValue
 * with the item number and state. Painting draws an optional background image, then the selection
 * image when checked, then text placed to the right of that image. The text has an optional black
 * shadow and is wrapped character by character when too wide. When running in the application's
 * own process, a Text of the form "E_STR_..." is replaced by the string table's text, font and
 * color. WndProc drops every message that LanveNorUtility.isUiPartsUnavailableWMMsg flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using LanveNor.Manager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
	/// <summary>
	/// CtmSppaGroupButton の概略の説明です。
	/// </summary>
	public class CtmSppaGroupButton : UserControl
	{

		#region プロパティ定義
		[Category("Behavior")]
		[Description("Gets or sets Text")]
		[Browsable(true)]
		public bool Shadow{
			// When true, writeString draws a black copy one pixel up and to the left of the
			// colored text.
			get { return m_Shadow;}
			set{ m_Shadow=value;}
		}
		/// <summary>
		/// The setter only stores the value; OnMouseClick invalidates after changing it, and other
		/// callers must repaint themselves.
		/// </summary>
		public bool Checked{
			get{ return m_Checked;}
			set{ m_Checked=value;}
		}
		public ushort usItemNo{
			get{ return m_iItemNo;}
			set{ m_iItemNo=value;}
		}
		public Image SelectImage{
			get{ return m_SelectImg;}
			set{ m_SelectImg=value;}
		}
	
	
		public HorizontalAlignment  TextAlign{
			get{ return m_TextAlignment;}
			set{ m_TextAlignment=value;}
		}

		#endregion プロパティ定義


		#region WndProc ドメイン復帰チェック
		protected override void WndProc(ref Message m)
		{
			// Returning here with Result 0 means base.WndProc never sees the message at all.
			if(LanveNorUtility.isUiPartsUnavailableWMMsg(m.Msg)){
				m.Result=(IntPtr)0;	// m.Result による処理を無視してしまう。
				return;
			}
			base.WndProc (ref m);
		}
		#endregion WndProc ドメイン復帰チェック

		#region Text : [オーバーライド] 文字列取得/設定
		/// <summary>
		/// テキストの更新ハンドラ
		/// </summary>
		[Category("Behavior")]
		[Description("Gets or sets Text")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text{
			get {
				return base.Text;
			}
			set{
				base.Text = value;

				// The Process object is disposed right after the name check; in any other process
				// the raw value stays as Text.
				Process prcMyProcess=Process.GetCurrentProcess();

				if(prcMyProcess!=null)
				{
					if(prcMyProcess.ProcessName.StartsWith(LanveNorUtility.ExeProcessname.sExeProcessName))
					{
						// setStringTxt assigns Text again, which re-enters this setter; the
						// recursion ends only if the resolved text does not itself start with
						// "E_STR_".
						setStringTxt(value);		// 文言表への追従
					}
				}
				if(prcMyProcess!=null)
					prcMyProcess.Dispose();
			}
		}
		#endregion Text : [オーバーライド] 文字列取得/設定

		public delegate void CtmRadioButtonEventHandler(object sender, CtmRadioButtonEventArgs e);
		public event CtmRadioButtonEventHandler evtHandlerChangeValue;

		/// <summary>
		/// Its size sets the initial control Size and the horizontal offset of the text.
		/// </summary>
		private Image m_SelectImg = LanveNor.Properties.Resources.Select_Pos;
		private bool m_Shadow=true;



		public int iUserMarginY {
			get { return m_iUserMarginY; }
			set { m_iUserMarginY = value; }
		}

		public int iUserMarginX {
			get { return m_iUserMarginX; }
			set { m_iUserMarginX = value; }
		}

		public Image CkbBackGroundImage {
			get { return m_CkbBackGroundImage; }
			set { m_CkbBackGroundImage = value; }
		}

		private bool		m_Checked;
		private ushort		m_iItemNo;
		private HorizontalAlignment m_TextAlignment;
		/// <summary>
		/// This is the gap in pixels between the selection image and the text, used both for the
		/// AutoSize width and for the drawing x position.
		/// </summary>
		private const int	m_iMargin = 7;


		protected Image m_CkbBackGroundImage;
		private int m_iUserMarginY;
		private int m_iUserMarginX;

		private System.ComponentModel.IContainer components;



	
		public CtmSppaGroupButton()
		{
			InitializeComponent();
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(
				ControlStyles.UserPaint 
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.DoubleBuffer
				,true);
			BackColor=Color.Transparent;
			Size = m_SelectImg.Size;
			Font = new Font("Verdana",7);
			ForeColor=Color.FromArgb(255,255,255);

			this.BackgroundImageLayout = ImageLayout.None;
			this.AutoSize=true;

		}
		protected override void OnMouseClick(MouseEventArgs e) {

			// Grouping is by parent: only controls in the same Parent.Controls collection are
			// unchecked, and a sibling with this control's exact Name is skipped.
			this.Checked = true;

			// 他のCtmSppaGroupButton内の
			// Checked = falseにして、全て再描画を要求
			foreach(System.Windows.Forms.Control c in this.Parent.Controls)
			{
				if (c is CtmSppaGroupButton
					&& c.Name.CompareTo(this.Name) != 0)
				{
					((CtmSppaGroupButton)c).Checked = false;
					c.Invalidate();
				}
			}

			if(evtHandlerChangeValue !=null){
				CtmRadioButtonEventArgs args = new CtmRadioButtonEventArgs();

				args.usItemNo	=usItemNo;
				// Checked was set to true at the start of this method, so handlers always receive
				// bChecked = true.
				args.bChecked	=Checked;

				// コールバックの呼び出し
				evtHandlerChangeValue(this, args);

			}
			base.OnMouseClick(e);
			this.Invalidate();

		}
		protected override void OnPaint(PaintEventArgs pe)
		{

			// The background is drawn at the user margins, and the selection image below is placed
			// 2 px inside it.
			if(m_CkbBackGroundImage!=null)
			{
				pe.Graphics.DrawImage(
					m_CkbBackGroundImage
					, this.m_iUserMarginX
					,this.m_iUserMarginY
					,m_CkbBackGroundImage.Size.Width
					,m_CkbBackGroundImage.Size.Height);
			}


			if(m_SelectImg!=null && Checked	){
			
				if(m_CkbBackGroundImage!=null)
				{
					pe.Graphics.DrawImage(
						m_SelectImg
						,this.m_iUserMarginX+2
						,this.m_iUserMarginY +2
						,m_SelectImg.Size.Width
						,m_SelectImg.Size.Height);
				}else{
					pe.Graphics.DrawImage(
						m_SelectImg
						,0
						,0
						,m_SelectImg.Size.Width
						,m_SelectImg.Size.Height);
				}
			}

			// The text area is the control width minus the selection image width and 2 px. With no
			// text but a background image, the control resizes to that image plus 1 px of width
			// and 3 px of height.
			if(""!=Text){
				this.innerStringDraw(Text,pe.Graphics,new Size(Width-m_SelectImg.Size.Width-2, this.Size.Height));
			}else if(m_CkbBackGroundImage!=null){
				this.Size= new Size(
					m_CkbBackGroundImage.Size.Width+1
					, m_CkbBackGroundImage.Size.Height+3);
			}

		}
		private void innerStringDraw(string str,Graphics g,Size dummyCtrlSize){
			
			g.InterpolationMode =InterpolationMode.HighQualityBilinear;

			// The measured layout width is capped at 1000 px. With AutoSize, a 40.3 px string and
			// a 12 px selection image give a width of 41 + 12 + 7 = 60.
			SizeF strSize  = g.MeasureString(this.Text,this.Font,1000);
			if(AutoSize){
				Size = new Size((int)(strSize.Width+1)+m_SelectImg.Size.Width+m_iMargin,(int)(strSize.Height+1));
			}
			
			float y=0.0f;			// Ｙ座標
			// 幅が文字列の横幅より小さい場合は折り返し
			if(strSize.Width > dummyCtrlSize.Width){
				string restStr ="";
				// 描画済みのサイズを管理
				int drawSize
					=0;
				// 1文字ずつチェック
				for(int i=0;i<Text.Length;i++){
					restStr+=Text[i];
					SizeF restSize =g.MeasureString(restStr,Font);//残りの文字数
					
					//3で割って幅を求めないと、次の文字列が全部入らない場合でも１文字分追加しておかしくなる
					if(i+1<Text.Length)
					{

					if(restSize.Width+ (int)g.MeasureString(Text[i+1].ToString(),Font).Width >= dummyCtrlSize.Width){
						this.writeString(g,restStr,g.MeasureString(restStr,Font),dummyCtrlSize,y);
						drawSize +=restStr.Length;
						restStr = "";
						y +=restSize.Height;
						// 次に描画する位置が、長方形の中に収まっているかチェック
						if(y > dummyCtrlSize.Height){
							break;
						}
					}
					}
				}
				// drawSize counts the characters already drawn, so any remaining tail is drawn at
				// the current y.
				if(drawSize != Text.Length){
					this.writeString(g,restStr,g.MeasureString(restStr,Font),dummyCtrlSize,y);
				}
			}
			else{
				this.writeString(g,this.Text,strSize,dummyCtrlSize,y);
			}



		}
		private void writeString(Graphics g,string str,SizeF strSize,Size ctrlSize,float y){
			
			
			float x=0.0f;	// 表示位置X

			// 表示する文字色
			Color col = this.ForeColor;	
			if(!Enabled){
				// Disabled時は灰色
				col = Color.FromArgb(this.ForeColor.A,127,127,127);
			}
			SolidBrush brs = new SolidBrush(col);

			switch(this.TextAlign){
				case HorizontalAlignment.Left	:
					// Left
					x = 0;
					break;
				case HorizontalAlignment.Center	:
					//What justified as Center.
					x = ctrlSize.Width/2f - strSize.Width/2;
					break;
				case HorizontalAlignment.Right	:
					// Right
					x = ctrlSize.Width-strSize.Width;
					break;
				default:
					// Only values outside the three enum members reach this branch, and then no
					// text is drawn.
					return;
			}

			// 影をつけたい場合はtrue
			if (this.m_Shadow) {
				g.DrawString(str,this.Font,Brushes.Black,x+m_SelectImg.Size.Width+m_iMargin,y);
			}	
			g.DrawString(str,this.Font,brs,x+1+m_SelectImg.Size.Width+m_iMargin,y+1);

		}

		#region 文言取得
		/// <summary>
		/// StringTxtから文字列を設定する。
		/// </summary>
		private void setStringTxt(string member){

			// Only keys starting with "E_STR_" are looked up and other text stays as given; a
			// failed lookup clears the text.
			if(member.StartsWith("E_STR_"))
			{
				LanveNor.Manager.PreferenceManager.StringTxtData data = Utility.GetStringTxt4Control(member);

				if(null!=data){
					
					if(data.Text!=null){
						Text = data.Text;
					}
					if(data.StringFont!=null){
						this.Font = data.StringFont;
					}
					if(data.StringColor!=null){
						this.ForeColor = data.StringColor;
					}
				}
				else{
					Text = "";
				}
			}
		}
		#endregion 文言取得

		/// <summary>
		/// ラジオボタン処理用のコールバックで使用する引数
		/// </summary>
		public class CtmRadioButtonEventArgs: EventArgs
		{
			/// <summary>
			/// This carries the clicked button's usItemNo so handlers can tell which button in the
			/// group was chosen.
			/// </summary>
			public ushort usItemNo;
			public bool bChecked;		// ボタンの状態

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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
