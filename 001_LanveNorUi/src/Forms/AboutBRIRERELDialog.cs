using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Provides information about the version of the application.
	/// </summary>
	public class AboutBRIRERELDialog : CtmDialog
	{
		/// <summary>
		/// Print T on the application's version screen.
		/// </summary>
		private const String sVersionT = "Version ";

		/// <summary>
		/// Print T on the application's version screen.
		/// </summary>
		private const String sRevisionT = " Revision ";

		/// <summary>
		/// Stores the app version
		/// </summary>
		private String slabelVersionText;

		/// <summary>
		/// Stores the app version array
		/// </summary>
		private String[] sArrayVersion;

		/// <summary>
		/// Variable to store the Revision.
		/// </summary>
		private String sArrayRevsion;

		/// <summary>
		/// Fixed string for exchange information file name.
		/// </summary>
		private const String sUpdateInfoText = @"UpdateInfoText.txt";

		/// <summary>
		/// Encoding name used to read the update information file.
		/// </summary>
		private const String sStreamReaderEncodingCode = "utf-16";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonOK;
		private LanveNor.Ui.Control.CtmCmnButton ctmCmnButtonLicenseAgreement;
		private System.Windows.Forms.PictureBox PictureBoxAboutBRIREREL;
		private System.Windows.Forms.Label labelVersion;
		private LanveNor.Ui.Control.CtmCmnButton ctmDetailUpdateInfo;
		private System.Windows.Forms.TextBox txtUpdateInfo;
		private System.Windows.Forms.Label line1;
		private System.Windows.Forms.Label line3;
		private LanveNor.Ui.Control.CtmCmnButton ctmLensUpdate;
		private System.Windows.Forms.TextBox txtLensUpdate;
		private System.Windows.Forms.Label line2;
		private System.Windows.Forms.Label line4;

		/// <summary>
		/// CTOR
		/// </summary>
		public AboutBRIRERELDialog()
		{
			InitializeComponent( );
			initialzeMinMaxControl( );

			this.EnterKeyDown += new EnterKeyEventHandler( this.ctmCmnButtonOK_Click );

			//  set property "Tab" into false for all controls.
			foreach ( System.Windows.Forms.Control c in this.Controls )
			{
				c.TabIndex = 0;
				c.TabStop = false;
			}

			//  get current culture
			String sCultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

			//  when the text too long, make the font smaller
			if ( this.ctmDetailUpdateInfo.Text.Length > 37 )
			{
				Font f = this.ctmDetailUpdateInfo.Font;

				this.ctmDetailUpdateInfo.Font
					=	new Font( f.Name, f.Size - 1, f.Style, GraphicsUnit.Point, 0 );

			}
		}
		/// <summary>
		/// Destructor
		/// </summary>
		~AboutBRIRERELDialog()
		{
		}

		#region Event handling

		/// <summary>
		/// Event handler for Load Event
		/// Here on open form, assign a version and default image to the page
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void AboutBRIRERELDialog_Load( object sender, EventArgs e )
		{
			PictureBoxAboutBRIREREL.Image
				= LanveNor.Properties.Resources.BRIREREL_Splash_Screen;

			labelVersion.Parent = PictureBoxAboutBRIREREL;
			labelVersion.Location
				= new Point(	labelVersion.Left - PictureBoxAboutBRIREREL.Left,
							labelVersion.Top - PictureBoxAboutBRIREREL.Top );

			//  Get the current Assembly
			Assembly asm = Assembly.GetExecutingAssembly( );
			try
			{
				//  Gets the custom attributes of the AssemblyFileVersion attribute.
				Attribute[] att = Attribute.GetCustomAttributes( asm );
				foreach ( Attribute a in att )
				{
					//  select "AssemblyFileVersion"
					if ( a is AssemblyFileVersionAttribute )
					{
						//  Splits the version value with "." as the delimiter and stores them in a string array.
						sArrayVersion = ( ( AssemblyFileVersionAttribute )a ).Version.Split( new Char[] { '.' } );
						break;
					}
				}
				sArrayRevsion = Const.PLATFORM_NAME_WIN64;

				//The minor and build versions are displayed in hexadecimal.
				int nVersionMinor=0;
				if(sArrayVersion.Length>=2 && !int.TryParse(sArrayVersion[1], out nVersionMinor))
					nVersionMinor=0;

				int nVersionBuild = 0;
				if(sArrayVersion.Length>=3 && !int.TryParse(sArrayVersion[2], out nVersionBuild))
					nVersionBuild=0;

				labelVersion.Text	= sVersionT + sArrayVersion[0] + "." + nVersionMinor.ToString("X1") +"." + nVersionBuild.ToString("X1") + " " + sArrayRevsion;
				slabelVersionText = labelVersion.Text;
			}
			catch
			{
				FileVersionInfo version = FileVersionInfo.GetVersionInfo( asm.Location );
				sArrayVersion = version.FileVersion.Split( new Char[] { '.' } );

				int nVersionMinor=0;
				if(sArrayVersion.Length>=2 && !int.TryParse(sArrayVersion[1], out nVersionMinor))
					nVersionMinor=0;

				int nVersionBuild=0;
				if(sArrayVersion.Length>=3 && !int.TryParse(sArrayVersion[2], out nVersionBuild))
					nVersionBuild=0;

				sArrayRevsion = "(Windows 64bit)";
				labelVersion.Text = sVersionT + sArrayVersion[0] + "." + nVersionMinor.ToString("X1") + "." + nVersionBuild.ToString("X1") + " " + sArrayRevsion;
				slabelVersionText = labelVersion.Text;
			}

			Setup4UpdateInfo( );

		}

		/// <summary>
		/// Event handler for Click Event
		/// Here on click, close the form
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void ctmCmnButtonOK_Click( Object sender, EventArgs e )
		{
			Close( );
		}

		/// <summary>
		/// Event handler for Click Event
		/// Here on click, open the License agreement screen
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void ctmCmnButtonLicenseAgreement_Click( Object sender, EventArgs e )
		{
			using ( LicenseAgreementDialog ld = new LicenseAgreementDialog( ) )
			{
				ld.ShowDialog( this );
			}
			this.ActiveControl = null;
		}

		/// <summary>
		/// Event handler for KeyDown Event
		/// If Altkey with "V" has been pressed then it will shows the
		/// test version along with version number.
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void DisplayRevision( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.V && e.Alt )
			{
				//  build value

				int nVersionBuild = 0;
				if(sArrayVersion.Length>=4 && !int.TryParse(sArrayVersion[3], out nVersionBuild))
					nVersionBuild=0;

				int nVersionMinor=0;
				if(sArrayVersion.Length>=2 && !int.TryParse(sArrayVersion[1], out nVersionMinor))
					nVersionMinor=0;

				int nVersionRevision=0;
				if(sArrayVersion.Length>=3 && !int.TryParse(sArrayVersion[2], out nVersionRevision))
					nVersionRevision=0;

				int positionIndex = 1;
				positionIndex = 1;
				labelVersion.Text = "BRIREREL_" + sArrayVersion[0] + nVersionMinor.ToString("X1") + nVersionRevision.ToString("X1") + nVersionBuild.ToString("x4") + positionIndex.ToString();
			}
		}

		/// <summary>
		/// セットアップ更新情報の準備処理
		/// </summary>
		private void Setup4UpdateInfo( )
		{
			if ( MainWindow.GetInstance( null ).m_update == DownloadManager.UPDATE_APP.UPD_NO_UPDATE )
			{
				//＜String:701＞現在SPPは最新のバージョンを使用しています。
				StringTxtData stData
					= Utility.GetStringTxt4Control( "E_STR_THUMBMENU_HELP_BRIREREL_CURRENT" );
				//＜String:705＞
				//	更新情報チェックを別に行う場合は左側のボタンから、
				//	更新ページに移動する場合は右側のボタンを押して下さい。
				StringTxtData stData2
					= Utility.GetStringTxt4Control( "E_STR_ABOUTDLG_UPDATE" );

				this.txtUpdateInfo.Text = stData.Text + "\r\n\r\n" + stData2.Text;
			}
			else
			{
				//  更新メッセージが表示されたことを設定ファイルに書く
				PreferenceManager.setSPhotoproXMLFileValue( "Preference/WhatsNew", "1", true );

				//  更新メッセージが表示されたことを設定ファイルのHP用バージョンのところに書く
				if ( MainWindow.GetInstance( null ).HPVersion != null && !MainWindow.GetInstance( null ).HPVersion.Equals( "" ) )
				{
					PreferenceManager.setSPhotoproXMLFileValue( "Preference/hpVersion", MainWindow.GetInstance( null ).HPVersion, true );
				}

				//  表示用文字列の生成

				//  ファイル名の取得
				StringBuilder strBldr = new StringBuilder( );

				//  Get the current Assembly
				Assembly asm = Assembly.GetExecutingAssembly( );

				strBldr.Append( Path.GetDirectoryName( asm.Location ) );
				strBldr.Append( "\\" );
				strBldr.Append( PreferenceManager.getSPhotoproXMLFileStringValue( "Preference/UpdateString" ) );

				//  ファイルから更新情報を一行ずつ読み込む
				this.txtUpdateInfo.Text = "";
				try
				{
					using ( StreamReader sr = new StreamReader( strBldr.ToString( ), Encoding.GetEncoding( sStreamReaderEncodingCode ) ) )
					{
						StringBuilder sbWork = new StringBuilder( );
						while ( !sr.EndOfStream )
						{
							sbWork.Append( sr.ReadLine( ) + "\r\n" );
						}

						if ( MainWindow.GetInstance( null ).m_update == DownloadManager.UPDATE_APP.DISCONNECTED )
						{
							//  追記:こだわりガイドWEBサイト
							StringTxtData stTmp = Utility.GetStringTxt4Control( "E_STR_ABOUTDLG_UPDATE_WEB_SITE" );
							sbWork.Append( " \r\n" );
							sbWork.Append( stTmp.Text + "\r\n" );
						}
						else
						{
							//  追記:空行
							sbWork.Append(" \r\n" );
							sbWork.Append(" \r\n" );
						}

						this.txtUpdateInfo.Text = sbWork.ToString( ).TrimEnd( new char[] { '\r', '\n' } );
					}
				}
				catch ( Exception )
				{
					StringTxtData stTmp = Utility.GetStringTxt4Control( "E_STR_LICENCEDLG_CANNOT_READ" );
					this.txtUpdateInfo.Text = stTmp.Text;
				}

				//  更新内容に合わせて、テキストボックスのサイズを調整する
				int allHeight = 0;
				Font mFont = new Font( this.txtUpdateInfo.Font.FontFamily, this.txtUpdateInfo.Font.Size );
				for ( int i = 0; ; ++i )
				{
					int nCharCount = this.txtUpdateInfo.GetFirstCharIndexFromLine( i );
					if ( -1 == nCharCount )
					{
						break;
					}
					String strCheck = this.txtUpdateInfo.Text[nCharCount].ToString( );
					if ( strCheck == "\r" || strCheck == "\n" || strCheck == "\r\n" )
					{
						allHeight += TextRenderer.MeasureText( "A", mFont ).Height;
					}
					else
					{
						allHeight += TextRenderer.MeasureText( strCheck, mFont ).Height;
					}
				}
				this.Height += (allHeight - this.txtUpdateInfo.Height);
				allHeight += this.txtUpdateInfo.Margin.Vertical + this.txtUpdateInfo.Margin.Bottom;
				int stepHeight = allHeight - this.txtUpdateInfo.Height;
				this.txtUpdateInfo.Height = allHeight;
				int y = this.Height - 10;
				ctmDetailUpdateInfo.Location = new Point( ctmDetailUpdateInfo.Location.X, ctmDetailUpdateInfo.Location.Y + stepHeight );
				line1.Location = new Point( line1.Location.X, line1.Location.Y + stepHeight );
				line3.Location = new Point( line3.Location.X, line3.Location.Y + stepHeight );
				txtLensUpdate.Location = new Point( txtLensUpdate.Location.X, txtLensUpdate.Location.Y + stepHeight );
				ctmLensUpdate.Location = new Point( ctmLensUpdate.Location.X, ctmLensUpdate.Location.Y + stepHeight );
				line2.Location = new Point( line2.Location.X, line2.Location.Y + stepHeight );
				line4.Location = new Point( line4.Location.X, line4.Location.Y + stepHeight );
				ctmCmnButtonLicenseAgreement.Location = new Point( ctmCmnButtonLicenseAgreement.Location.X, ctmCmnButtonLicenseAgreement.Location.Y + stepHeight );
				ctmCmnButtonOK.Location = new Point( ctmCmnButtonOK.Location.X, ctmCmnButtonOK.Location.Y + stepHeight );
			}

			//  更新ボタン有効化
			this.ctmDetailUpdateInfo.Click += new System.EventHandler( this.ctmDetailUpdateInfo_Click );

			//  レンズキット更新状況セットアップ
			String strCameraVer	= MainWindow.GetInstance( null ).localLensVer;
			String strCameraDispVer = null;
			if ( strCameraVer != null && 2 <= strCameraVer.Length )
			{
				String strRevision	= strCameraVer.Substring( strCameraVer.Length - 1, 1 );
				String strMain		= strCameraVer.Substring( 0, strCameraVer.Length - 1 );
				strCameraDispVer = strMain + "." + strRevision;
			}

			if ( MainWindow.GetInstance( null ).m_lens == DownloadManager.UPDATE_APP.LENS )
			{
				//  現在のレンズバージョン
				StringTxtData stLensVerData
					= Utility.GetStringTxt4Control( "E_STR_THUMBMENU_HELP_LDVERSION" );
				StringTxtData stLensUpdateData
					= Utility.GetStringTxt4Control( "E_STR_THUMBMENU_HELP_LDUPDATE_LATEST" );
				this.txtLensUpdate.Text = stLensVerData.Text + " " + strCameraDispVer + "\r\n\r\n" + stLensUpdateData.Text;

				//  更新ボタン有効化
				this.ctmLensUpdate.Click += new System.EventHandler( this.ctmLensUpdate_Click );
			}
			else
			{
				//  現在のレンズバージョン
				StringTxtData stLensVerData
					= Utility.GetStringTxt4Control( "E_STR_THUMBMENU_HELP_LDVERSION" );
				this.txtLensUpdate.Text = stLensVerData.Text + " " + strCameraDispVer;

				//  無効
				ctmLensUpdate.Enabled = false;
			}

			//  ネットワークが現在接続されているかどうかを調べる
			if ( !NetworkInterface.GetIsNetworkAvailable( ) )
			{
				ctmDetailUpdateInfo.Enabled = false;
				ctmLensUpdate.Enabled = false;
			}

			MainWindow.GetInstance( null ).updateAppStatus( );
		}
		#endregion Event handling

		/// <summary>
		/// 詳細画面表示
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void ctmDetailUpdateInfo_Click( System.Object sender, System.EventArgs e )
		{
			if ( MainWindow.GetInstance( null ).m_update == DownloadManager.UPDATE_APP.UPD_NO_UPDATE )
			{
				MainWindow wMain = MainWindow.GetInstance( null );
				wMain.ShowSWDownloadDialog( );
			}
			else
			{
				MainWindow wMain = MainWindow.GetInstance( null );
				wMain.ShowSWDitalDialog( );
			}

			Close( );
		}

		/// <summary>
		/// レンズキットの更新ページを開く
		/// </summary>
		/// <param name="sender">Object that has been sent to the event</param>
		/// <param name="e">Event arguments</param>
		private void ctmLensUpdate_Click( System.Object sender, System.EventArgs e )
		{
			MainWindow wMain = MainWindow.GetInstance( null );
			wMain.showLensUpdate( );

			Close( );
		}
		
		#region GENERATED CODE: DO NOT EDIT

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose( );
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AboutBRIRERELDialog ) );
			this.ctmCmnButtonOK = new LanveNor.Ui.Control.CtmCmnButton( );
			this.ctmCmnButtonLicenseAgreement = new LanveNor.Ui.Control.CtmCmnButton( );
			this.PictureBoxAboutBRIREREL = new System.Windows.Forms.PictureBox( );
			this.labelVersion = new System.Windows.Forms.Label( );
			this.line1 = new System.Windows.Forms.Label( );
			this.line3 = new System.Windows.Forms.Label( );
			this.ctmDetailUpdateInfo = new LanveNor.Ui.Control.CtmCmnButton( );
			this.txtUpdateInfo = new System.Windows.Forms.TextBox( );
			this.line2 = new System.Windows.Forms.Label( );
			this.line4 = new System.Windows.Forms.Label( );
			this.ctmLensUpdate = new LanveNor.Ui.Control.CtmCmnButton( );
			this.txtLensUpdate = new System.Windows.Forms.TextBox( );
			( ( System.ComponentModel.ISupportInitialize ) ( this.PictureBoxAboutBRIREREL ) ).BeginInit( );
			this.SuspendLayout( );
			// 
			// ctmCmnButtonOK
			// 
			this.ctmCmnButtonOK.BackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonOK.bFocusedMouseOperation = false;
			this.ctmCmnButtonOK.bSeton = false;
			this.ctmCmnButtonOK.clickImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.clickImage" ) ) );
			this.ctmCmnButtonOK.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.ctmCmnButtonOK.FlatAppearance.BorderSize = 0;
			this.ctmCmnButtonOK.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ctmCmnButtonOK.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.ctmCmnButtonOK.ForeColor = System.Drawing.Color.White;
			this.ctmCmnButtonOK.Location = new System.Drawing.Point( 530, 491 );
			this.ctmCmnButtonOK.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 16 );
			this.ctmCmnButtonOK.Name = "ctmCmnButtonOK";
			this.ctmCmnButtonOK.nonactive = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.nonactive" ) ) );
			this.ctmCmnButtonOK.onrolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.onrolloverImage" ) ) );
			this.ctmCmnButtonOK.onStayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.onStayImage" ) ) );
			this.ctmCmnButtonOK.rolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.rolloverImage" ) ) );
			this.ctmCmnButtonOK.Size = new System.Drawing.Size( 87, 22 );
			this.ctmCmnButtonOK.stayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonOK.stayImage" ) ) );
			this.ctmCmnButtonOK.Tab = false;
			this.ctmCmnButtonOK.TabIndex = 1;
			this.ctmCmnButtonOK.Text = "E_STR_MSGDLG_OK";
			this.ctmCmnButtonOK.ticked = false;
			this.ctmCmnButtonOK.ToneDown = false;
			this.ctmCmnButtonOK.Universal = true;
			this.ctmCmnButtonOK.UseVisualStyleBackColor = false;
			this.ctmCmnButtonOK.Click += new System.EventHandler( this.ctmCmnButtonOK_Click );
			// 
			// ctmCmnButtonLicenseAgreement
			// 
			this.ctmCmnButtonLicenseAgreement.BackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonLicenseAgreement.bFocusedMouseOperation = false;
			this.ctmCmnButtonLicenseAgreement.bSeton = false;
			this.ctmCmnButtonLicenseAgreement.clickImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.clickImage" ) ) );
			this.ctmCmnButtonLicenseAgreement.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.ctmCmnButtonLicenseAgreement.FlatAppearance.BorderSize = 0;
			this.ctmCmnButtonLicenseAgreement.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonLicenseAgreement.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonLicenseAgreement.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.ctmCmnButtonLicenseAgreement.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ctmCmnButtonLicenseAgreement.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.ctmCmnButtonLicenseAgreement.ForeColor = System.Drawing.Color.White;
			this.ctmCmnButtonLicenseAgreement.Location = new System.Drawing.Point( 334, 491 );
			this.ctmCmnButtonLicenseAgreement.Margin = new System.Windows.Forms.Padding( 0, 0, 0, 16 );
			this.ctmCmnButtonLicenseAgreement.Name = "ctmCmnButtonLicenseAgreement";
			this.ctmCmnButtonLicenseAgreement.nonactive = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.nonactive" ) ) );
			this.ctmCmnButtonLicenseAgreement.onrolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.onrolloverImage" ) ) );
			this.ctmCmnButtonLicenseAgreement.onStayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.onStayImage" ) ) );
			this.ctmCmnButtonLicenseAgreement.rolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.rolloverImage" ) ) );
			this.ctmCmnButtonLicenseAgreement.Size = new System.Drawing.Size( 180, 22 );
			this.ctmCmnButtonLicenseAgreement.stayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmCmnButtonLicenseAgreement.stayImage" ) ) );
			this.ctmCmnButtonLicenseAgreement.Tab = false;
			this.ctmCmnButtonLicenseAgreement.TabIndex = 0;
			this.ctmCmnButtonLicenseAgreement.Text = "E_STR_ABOUTDLG_LICENCE";
			this.ctmCmnButtonLicenseAgreement.ticked = false;
			this.ctmCmnButtonLicenseAgreement.ToneDown = false;
			this.ctmCmnButtonLicenseAgreement.Universal = true;
			this.ctmCmnButtonLicenseAgreement.UseVisualStyleBackColor = false;
			this.ctmCmnButtonLicenseAgreement.Click += new System.EventHandler( this.ctmCmnButtonLicenseAgreement_Click );
			// 
			// PictureBoxAboutBRIREREL
			// 
			this.PictureBoxAboutBRIREREL.Location = new System.Drawing.Point( 0, 0 );
			this.PictureBoxAboutBRIREREL.Name = "PictureBoxAboutBRIREREL";
			this.PictureBoxAboutBRIREREL.Size = new System.Drawing.Size( 637, 258 );
			this.PictureBoxAboutBRIREREL.TabIndex = 2;
			this.PictureBoxAboutBRIREREL.TabStop = false;
			// 
			// labelVersion
			// 
			this.labelVersion.AutoSize = true;
			this.labelVersion.BackColor = System.Drawing.Color.Transparent;
			this.labelVersion.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.labelVersion.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.labelVersion.Location = new System.Drawing.Point( 358, 156 );
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size( 0, 12 );
			this.labelVersion.TabIndex = 3;
			// 
			// ctmDetailUpdateInfo
			// 
			this.ctmDetailUpdateInfo.BackColor = System.Drawing.Color.Transparent;
			this.ctmDetailUpdateInfo.bFocusedMouseOperation = false;
			this.ctmDetailUpdateInfo.bSeton = false;
			this.ctmDetailUpdateInfo.clickImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.clickImage" ) ) );
			this.ctmDetailUpdateInfo.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.ctmDetailUpdateInfo.FlatAppearance.BorderSize = 0;
			this.ctmDetailUpdateInfo.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.ctmDetailUpdateInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.ctmDetailUpdateInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.ctmDetailUpdateInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ctmDetailUpdateInfo.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.ctmDetailUpdateInfo.ForeColor = System.Drawing.Color.White;
			this.ctmDetailUpdateInfo.Location = new System.Drawing.Point( 438, 324 );
			this.ctmDetailUpdateInfo.Name = "ctmDetailUpdateInfo";
			this.ctmDetailUpdateInfo.nonactive = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.nonactive2" ) ) );
			this.ctmDetailUpdateInfo.onrolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.onrolloverImage" ) ) );
			this.ctmDetailUpdateInfo.onStayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.onStayImage" ) ) );
			this.ctmDetailUpdateInfo.rolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.rolloverImage" ) ) );
			this.ctmDetailUpdateInfo.Size = new System.Drawing.Size( 180, 22 );
			this.ctmDetailUpdateInfo.stayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.stayImage" ) ) );
			this.ctmDetailUpdateInfo.Tab = false;
			this.ctmDetailUpdateInfo.TabIndex = 5;
			this.ctmDetailUpdateInfo.Text = "E_STR_ABOUTDLG_DETAIL";
			this.ctmDetailUpdateInfo.ticked = false;
			this.ctmDetailUpdateInfo.ToneDown = false;
			this.ctmDetailUpdateInfo.Universal = true;
			this.ctmDetailUpdateInfo.UseVisualStyleBackColor = false;
			// 
			// txtUpdateInfo
			// 
			this.txtUpdateInfo.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ) );
			this.txtUpdateInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtUpdateInfo.Font = new System.Drawing.Font( "Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.txtUpdateInfo.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.txtUpdateInfo.Location = new System.Drawing.Point( 23, 266 );
			this.txtUpdateInfo.Multiline = true;
			this.txtUpdateInfo.Name = "txtUpdateInfo";
			this.txtUpdateInfo.ReadOnly = true;
			this.txtUpdateInfo.Size = new System.Drawing.Size( 594, 57 );
			this.txtUpdateInfo.TabIndex = 6;
			// 
			// line1
			// 
			this.line1.AutoSize = false;
			this.line1.BackColor = System.Drawing.Color.Black;
			this.line1.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.line1.Location = new System.Drawing.Point( 0, 362 );
			this.line1.Name = "labelVersion";
			this.line1.Size = new System.Drawing.Size( 637, 1 );
			// 
			// line3
			// 
			this.line3.AutoSize = false;
			this.line3.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 55 ) ) ) ), ( ( int ) ( ( ( byte ) ( 55 ) ) ) ), ( ( int ) ( ( ( byte ) ( 55 ) ) ) ) );
			this.line3.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.line3.Location = new System.Drawing.Point( 0, 363 );
			this.line3.Name = "labelVersion";
			this.line3.Size = new System.Drawing.Size( 637, 1 );
			// 
			// txtLensUpdate
			// 
			this.txtLensUpdate.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ) );
			this.txtLensUpdate.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtLensUpdate.Font = new System.Drawing.Font( "Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.txtLensUpdate.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.txtLensUpdate.Location = new System.Drawing.Point( 23, 378 );
			this.txtLensUpdate.Multiline = true;
			this.txtLensUpdate.Name = "txtLensUpdate";
			this.txtLensUpdate.ReadOnly = true;
			this.txtLensUpdate.Size = new System.Drawing.Size( 594, 57 );
			this.txtLensUpdate.TabIndex = 6;
			// 
			// line2
			// 
			this.line2.AutoSize = false;
			this.line2.BackColor = System.Drawing.Color.Black;
			this.line2.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.line2.Location = new System.Drawing.Point( 0, 474 );
			this.line2.Name = "labelVersion";
			this.line2.Size = new System.Drawing.Size( 637, 1 );
			// 
			// line4
			// 
			this.line4.AutoSize = false;
			this.line4.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 55 ) ) ) ), ( ( int ) ( ( ( byte ) ( 55 ) ) ) ), ( ( int ) ( ( ( byte ) ( 55 ) ) ) ) );
			this.line4.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.line4.Location = new System.Drawing.Point( 0, 475 );
			this.line4.Name = "labelVersion";
			this.line4.Size = new System.Drawing.Size( 637, 1 );
			// 
			// ctmLensUpdate
			// 
			this.ctmLensUpdate.BackColor = System.Drawing.Color.Transparent;
			this.ctmLensUpdate.bFocusedMouseOperation = false;
			this.ctmLensUpdate.bSeton = false;
			this.ctmLensUpdate.clickImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.clickImage" ) ) );
			this.ctmLensUpdate.ePicerMode = LanveNor.Common.E_SELF_ADJ.E_SELF_ADJ_NONE;
			this.ctmLensUpdate.FlatAppearance.BorderSize = 0;
			this.ctmLensUpdate.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
			this.ctmLensUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.ctmLensUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.ctmLensUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ctmLensUpdate.Font = new System.Drawing.Font( "Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
			this.ctmLensUpdate.ForeColor = System.Drawing.Color.White;
			this.ctmLensUpdate.Location = new System.Drawing.Point( 438, 436 );
			this.ctmLensUpdate.Name = "ctmLensUpdate";
			this.ctmLensUpdate.nonactive = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.nonactive2" ) ) );
			this.ctmLensUpdate.onrolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.onrolloverImage" ) ) );
			this.ctmLensUpdate.onStayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.onStayImage" ) ) );
			this.ctmLensUpdate.rolloverImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.rolloverImage" ) ) );
			this.ctmLensUpdate.Size = new System.Drawing.Size( 180, 22 );
			this.ctmLensUpdate.stayImage = ( ( System.Drawing.Image ) ( resources.GetObject( "ctmDetailUpdateInfo.stayImage" ) ) );
			this.ctmLensUpdate.Tab = false;
			this.ctmLensUpdate.TabIndex = 10;
			this.ctmLensUpdate.Text = "E_STR_THUMBMENU_HELP_ABOUT_LDUPDATE";
			this.ctmLensUpdate.ticked = false;
			this.ctmLensUpdate.ToneDown = false;
			this.ctmLensUpdate.Universal = true;
			this.ctmLensUpdate.UseVisualStyleBackColor = false;
			// 
			// AboutBRIRERELDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.FromArgb( ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ), ( ( int ) ( ( ( byte ) ( 44 ) ) ) ) );
			this.ClientSize = new System.Drawing.Size( 638, 523 );
			this.Controls.Add( this.line1 );
			this.Controls.Add( this.txtUpdateInfo );
			this.Controls.Add( this.ctmDetailUpdateInfo );
			this.Controls.Add( this.line2 );
			this.Controls.Add( this.line3 );
			this.Controls.Add( this.line4 );
			this.Controls.Add( this.txtLensUpdate );
			this.Controls.Add( this.ctmLensUpdate );
			this.Controls.Add( this.labelVersion );
			this.Controls.Add( this.PictureBoxAboutBRIREREL );
			this.Controls.Add( this.ctmCmnButtonLicenseAgreement );
			this.Controls.Add( this.ctmCmnButtonOK );
			this.KeyPreview = true;
			this.Name = "AboutBRIRERELDialog";
			this.Text = "E_STR_ABOUTDLG_TITLE";
			this.Load += new System.EventHandler( this.AboutBRIRERELDialog_Load );
			this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.DisplayRevision );
			( ( System.ComponentModel.ISupportInitialize ) ( this.PictureBoxAboutBRIREREL ) ).EndInit( );
			this.ResumeLayout( false );
			this.PerformLayout( );

		}
		#endregion GENERATED CODE: DO NOT EDIT
	}
}
