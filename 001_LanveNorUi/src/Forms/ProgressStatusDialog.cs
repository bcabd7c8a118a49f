/*
 * Shows a small progress dialog: a base form holding a progress bar with keyboard tabbing turned
 * off, and a derived dialog that adds a hidden cancel button, can center itself over an owner
 * window, and converts a count into a bar percentage. The base constructor always runs first and
 * creates pgbProgressBar. Each derived constructor then runs its own InitializeComponent, which
 * only moves and resizes that inherited bar and adds the button. Disposal releases the button's
 * images before the button itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanveNor.Common;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// ProgressダイアログのBaseクラス
	/// </summary>
	public class ProgressStatusDialogBase : CtmDialog
	{
		/// <summary>
		/// プログレスバー
		/// </summary>
		public ProgressBar pgbProgressBar;

		/// <summary>
		/// ループを持たない簡易プログレスフォームベースのコンストラクタ
		/// </summary>
		public ProgressStatusDialogBase()
		{
			InitializeComponent();
			this.initialzeMinMaxControl();

			// Every child control gets TabIndex 0 and TabStop false, so Tab never moves focus
			// between them; at this point only the progress bar exists.
			foreach ( System.Windows.Forms.Control cmn in this.Controls ) {
				cmn.TabIndex = 0;
				cmn.TabStop = false;
			}

			this.bEscKeyClose = false;
		}

		/// <summary>
		/// プレビューウィンドウが親に設定されている場合、表示リロードせずにFolder情報だけ更新
		/// </summary>
		public void folderRedisplayProvisional( Form owner )
		{
			((LanveNor.MainWindow)owner).folderRedisplayProvisional();
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// コンポーネント デザイナで使用するデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.pgbProgressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// pgbProgressBar
			// 
			this.pgbProgressBar.Location = new System.Drawing.Point( 23, 43 );
			this.pgbProgressBar.Name = "pgbProgressBar";
			this.pgbProgressBar.Size = new System.Drawing.Size( 152, 11 );
			this.pgbProgressBar.TabIndex = 0;
			// 
			// ProgressStatusDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 44 ) ) ) ), ( (int)( ( (byte)( 44 ) ) ) ), ( (int)( ( (byte)( 44 ) ) ) ) );
			this.ClientSize = new System.Drawing.Size( 290, 71 );
			this.Controls.Add( this.pgbProgressBar );
			this.Name = "ProgressStatusDialog";
			this.Text = "E_STR_PROGDLG_TITLE";
			this.ResumeLayout( false );
		}
		#endregion
	}

	/// <summary>
	/// 一般的なProgressDialogクラス
	/// </summary>
	public class ProgressStatusDialogNormal : ProgressStatusDialogBase
	{
		/// <summary>
		/// コンポーネント デザイナで使用するデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// キャンセルボタン
		/// </summary>
		private CtmCmnButton btnCancel;

		/// <summary>
		/// ループを持たないProgressステータスダイアログのコンストラクタ
		/// </summary>
		public ProgressStatusDialogNormal()
		{
			// The base constructor has already created pgbProgressBar, so this InitializeComponent
			// can set its location and size without creating it.
			InitializeComponent();
			initialzeMinMaxControl();

			//フォームの中心にプログレスバーとボタンをセットする
			pgbProgressBar.Location = new Point( ( this.ClientSize.Width / 2 ) - ( this.pgbProgressBar.Width / 2 ), pgbProgressBar.Location.Y );
			// Worked example with the designer sizes: client width 302 and bar width 156 put the
			// bar at x = 151 - 78 = 73, and button width 100 puts the button at x = 151 - 50 =
			// 101.
			btnCancel.Location = new Point( ( this.ClientSize.Width / 2 ) - ( btnCancel.Width / 2 ), btnCancel.Location.Y );

			//全コントロールのTabIndexを0、TabStopをfalse
			foreach ( System.Windows.Forms.Control cmn in this.Controls ) {
				cmn.TabIndex = 0;
				cmn.TabStop = false;
			}
		}

		/// <summary>
		/// ループを持たないProgressステータスダイアログのコンストラクタ
		/// </summary>
		/// <param name="ownerWindow"></param>
		public ProgressStatusDialogNormal( Form ownerWindow ) : base()
		{
			// Unlike the parameterless overload, this one skips initialzeMinMaxControl and the
			// horizontal centering, and places the whole dialog relative to ownerWindow instead.
			InitializeComponent();
			this.pgbProgressBar.Value = 0;

			setDialogPositionManual( ownerWindow, this );

			//全コントロールのTabIndexを0、TabStopをfalse
			foreach ( System.Windows.Forms.Control cmn in this.Controls ) {
				cmn.TabIndex = 0;
				cmn.TabStop = false;
			}
		}

		/// <summary>
		/// ProgressDialogの表示位置をセットする関数
		/// </summary>
		public void setDialogPositionManual( Form ownerWindow, Form thisWindow )
		{
			thisWindow.StartPosition = FormStartPosition.Manual;
			// The dialog's Owner becomes ownerWindow's own Owner, not ownerWindow itself.
			this.Owner = ownerWindow.Owner;

			// Centers on the owner, e.g. owner Left 100 and Width 800 with dialog Width 302 gives
			// Left = 100 + 498 / 2 = 349 (integer division).
			thisWindow.Left = ownerWindow.Left + ( ownerWindow.Width - thisWindow.Width ) / 2;
			thisWindow.Top = ownerWindow.Top + ( ownerWindow.Height - thisWindow.Height ) / 2;

			thisWindow.Activate();
		}

		/// <summary>
		/// デストラクタ
		/// </summary>
		~ProgressStatusDialogNormal()
		{
		}

		/// <summary>
		/// プログレスバーの表示を指定パーセントで表示する
		/// </summary>
		/// <param name="iPercentageDen">分母値（単位は%）</param>
		/// <param name="iPercentageNum">現在値になる100以下パーセント値</param>
		public void setPercentageProgressBar( int iPercentageDen, int iPercentageNum )
		{
			// The bar value works out to 100 * (iPercentageNum + 1) / iPercentageDen, so a
			// zero-based index reaches 100 on the last item; e.g. den 200, num 49 gives 50 / 2 =
			// 25, and the cast truncates fractions.
			double iIkePercenDen = (double)iPercentageDen;
			double iPercentage = (double)( iPercentageNum + 1 );
			//分母はPercentageだから
			double iIkePercentageDen = iIkePercenDen * ( 0.01 );

			//％に変換
			double iPercent = iPercentage / iIkePercentageDen;

			//プログレスバーの値をパーセント基に設定する
			this.pgbProgressBar.Value = (int)( iPercent );
			// Refresh repaints at once, so the new value shows even while the caller keeps the UI
			// thread busy.
			this.Refresh();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			// The button's images are disposed whenever the button exists, regardless of the
			// disposing flag, and always before the button itself.
			if ( btnCancel != null ) {
				if ( btnCancel.clickImage != null )
					btnCancel.clickImage.Dispose();
				if ( btnCancel.stayImage != null )
					btnCancel.stayImage.Dispose();
				if ( btnCancel.nonactive != null )
					btnCancel.nonactive.Dispose();
				if ( btnCancel.onrolloverImage != null )
					btnCancel.onrolloverImage.Dispose();
				if ( btnCancel.onStayImage != null )
					btnCancel.onStayImage.Dispose();
				if ( btnCancel.rolloverImage != null )
					btnCancel.rolloverImage.Dispose();

				btnCancel.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ProgressStatusDialogNormal ) );
			this.btnCancel = new LanveNor.Ui.Control.CtmCmnButton();
			this.SuspendLayout();
			// 
			// pgbProgressBar
			// 
			this.pgbProgressBar.Location = new System.Drawing.Point( 74, 21 );
			this.pgbProgressBar.Margin = new System.Windows.Forms.Padding( 4, 3, 4, 3 );
			this.pgbProgressBar.Size = new System.Drawing.Size( 156, 12 );
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.bSeton = false;
			this.btnCancel.clickImage = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.clickImage" ) ) );
			this.btnCancel.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.btnCancel.FlatAppearance.BorderSize = 0;
			this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ForeColor = System.Drawing.Color.White;
			this.btnCancel.Location = new System.Drawing.Point( 101, 48 );
			this.btnCancel.Margin = new System.Windows.Forms.Padding( 4, 3, 4, 3 );
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.nonactive = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.nonactive" ) ) );
			this.btnCancel.onrolloverImage = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.onrolloverImage" ) ) );
			this.btnCancel.onStayImage = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.onStayImage" ) ) );
			this.btnCancel.rolloverImage = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.rolloverImage" ) ) );
			this.btnCancel.Size = new System.Drawing.Size( 100, 24 );
			this.btnCancel.stayImage = ( (System.Drawing.Image)( resources.GetObject( "btnCancel.stayImage" ) ) );
			this.btnCancel.Tab = false;
			this.btnCancel.TabIndex = 0;
			this.btnCancel.TabStop = false;
			this.btnCancel.Text = "E_STR_PROGDLG_CANCEL";
			this.btnCancel.ticked = false;
			this.btnCancel.ToneDown = false;
			this.btnCancel.Universal = true;
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Visible = false;
			// 
			// ProgressStatusDialogNormal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size( 302, 80 );
			this.Controls.Add( this.btnCancel );
			this.Font = new System.Drawing.Font( "Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.Margin = new System.Windows.Forms.Padding( 4, 3, 4, 3 );
			this.Name = "ProgressStatusDialogNormal";
			this.Controls.SetChildIndex( this.pgbProgressBar, 0 );
			this.Controls.SetChildIndex( this.btnCancel, 0 );
			this.ResumeLayout( false );
		}
		#endregion

	}
}
