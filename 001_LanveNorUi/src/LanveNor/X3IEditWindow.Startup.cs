using System.Drawing.Imaging;
using System.Reflection;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Collections.Generic;
using LanveNor.Properties;

using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.UiParts;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;

namespace LanveNor {
	public partial class X3IEditWindow : Form {
		private ulong ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF23M7;

		/// <summary>
		/// Builds first-generation adjustment parameters for imageFileInfo, sets its orientation
		/// from the head-rotation tag of imageFileInfoX3F, then starts a new-preview edit whose
		/// result arrives through imageEditEndCallBack. Nothing happens when imageFileInfo is null.
		/// imageFileInfoX3F is read for the head-rotation tag in every case, so it must be non-null
		/// even when isExp is false.
		/// </summary>
		private void getEditImage(ImageFileInfo imageFileInfo, ref Image image, ImageFileInfo imageFileInfoX3F, bool isExp) {
			if (imageFileInfo != null) {
				ClassDllCapabilityData classDllCapabilityData = m_mainProcess.getCapabilityDataClass(imageFileInfo);

				// The delegates go into fields before the edit starts, so the lambda below and the
				// end-of-edit notification reach this window's handlers.
				m_funcProgressBarCallBack = progressBarCallBack;
				m_funcImageEditEndCallBack = imageEditEndCallBack;
				ClassAdjustmentParameters adjustmentParameters = new ClassAdjustmentParameters();
				adjustmentParameters.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
				// Both pointers stay IntPtr.Zero and are passed that way to getEditImageMainX3I.
				IntPtr cpLensInfo = IntPtr.Zero;
				IntPtr cpCamFile = IntPtr.Zero;
				// The rectangle starts empty. The test right == 0 below is the signal that its
				// size still has to come from the file.
				stRECT rcInputImagePixel = new stRECT();
				rcInputImagePixel.left = 0;
				rcInputImagePixel.top = 0;
				rcInputImagePixel.right = 0;
				rcInputImagePixel.bottom = 0;
				AdjustmentParametersIF adjustmentParametersIF = new AdjustmentParametersIF(imageFileInfo);
				adjustmentParametersIF.setBrirerelSection(E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG);
				// Fills adjustmentParameters with AUTO_MODE defaults for the stage group just
				// selected on adjustmentParametersIF. The string argument is a fixed title.
				m_mainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.AUTO_MODE, 0, "無題", adjustmentParametersIF, ref adjustmentParameters);
				// Nothing between the zeroing above and this test changes rcInputImagePixel, so
				// the size is always read from the file. Afterwards right and bottom hold the
				// width and height in pixels.
				if (rcInputImagePixel.right == 0) {
					Size imgSize = FileIOUtility.GetImageSize(imageFileInfo);
					rcInputImagePixel.right = imgSize.Width;
					rcInputImagePixel.bottom = imgSize.Height;
				}



				float fDisplayRatio;
				UInt32 headRotation = 0;
				UInt16 ushortValue = 0;
				{
					// With the ratio fixed at 1.0, the output size is just the pixel size,
					// rounded.
					fDisplayRatio = 1.0F;

					// ushortValue receives the current orientation here, but every case below
					// overwrites it.
					imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref ushortValue);
					imageFileInfoX3F.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref headRotation);
					// Each group of head-rotation values maps to one orientation tag value, one
					// rotation and one output size. The 90 and 270 groups put the smaller
					// dimension in the width; the 180 group and the default put the larger one
					// there. Example: a 6000 x 4000 image with head rotation 90 gets orientation
					// 6, E_ROTATE_90CW, width 4000 and height 6000. With head rotation 0 it gets
					// orientation 1, width 6000 and height 4000. The UInt16 casts assume each
					// dimension fits in 0..65535.
					switch (headRotation) {
						case 90:
						case 7:
						case 6:
							imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, 6);
							ushortValue = 6;
							adjustmentParameters.eRotate = ERotate.E_ROTATE_90CW;
							if (rcInputImagePixel.right> rcInputImagePixel.bottom) {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.bottom) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.right * fDisplayRatio), 0);
							} else {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.right) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.bottom * fDisplayRatio), 0);
							}
							break;
						case 180:
						case 4:
						case 3:
							imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, 3);
							adjustmentParameters.eRotate = ERotate.E_ROTATE_180;
							ushortValue = 3;
							if (rcInputImagePixel.right> rcInputImagePixel.bottom) {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.right) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.bottom * fDisplayRatio), 0);
							} else {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.bottom) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.right * fDisplayRatio), 0);
							}
							break;
						case 270:
						case 8:
						case 5:
							imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, 8);
							adjustmentParameters.eRotate = ERotate.E_ROTATE_90CCW;
							ushortValue = 8;
							if (rcInputImagePixel.right > rcInputImagePixel.bottom) {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.bottom) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.right * fDisplayRatio), 0);
							} else {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.right) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.bottom * fDisplayRatio), 0);
							}
							break;
						// Any value not listed above is treated as no rotation. This includes a
						// tag that was never found, which leaves headRotation at 0.
						default:
							imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, 1);
							ushortValue = 1;
							adjustmentParameters.eRotate = ERotate.E_ROTATE_0;
							if (rcInputImagePixel.right > rcInputImagePixel.bottom) {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.right) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.bottom * fDisplayRatio), 0);
							} else {
								adjustmentParameters.usWidth = (UInt16)Math.Round(((UInt16)(rcInputImagePixel.bottom) * fDisplayRatio), 0);
								adjustmentParameters.usHeight = (UInt16)Math.Round((rcInputImagePixel.right * fDisplayRatio), 0);
							}
							break;
					}
				}
				// The chosen orientation is written both to imageFileInfo's tag and, through this
				// header entry, to the main process's header information, so the two agree before
				// the edit starts.
				Ifd rpImageFileInfo = BusinessLogic.SetIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, ushortValue);
				m_mainProcess.setImageHeaderInfo(imageFileInfo, rpImageFileInfo);

				// Sets the bit with value 4 in the field-presence mask and keeps whatever other
				// bits getAdjustmentParametersFirstGeneration set.
				adjustmentParameters.ulFieldPresents0 |= 4u;

				// The parameter interface is disposed in finally, after the edit call returns or
				// throws.
				try {
					// isExp decides whether the X3F file info is handed to the edit; when it is
					// false, null is passed instead.
					if (isExp) {
						// The lambda ignores the second callback argument and always passes
						// IntPtr.Zero to progressBarCallBack.
						m_mainProcess.getEditImageMainX3I(E_RPEventID.E_RP_EVENT_NEW_PREVIEW, adjustmentParameters, imageFileInfo, iPercentage => m_funcProgressBarCallBack(iPercentage, IntPtr.Zero), m_funcImageEditEndCallBack, cpLensInfo, cpCamFile, rcInputImagePixel, this, ref image, imageFileInfoX3F);
					} else {
						m_mainProcess.getEditImageMainX3I(E_RPEventID.E_RP_EVENT_NEW_PREVIEW, adjustmentParameters, imageFileInfo, iPercentage => m_funcProgressBarCallBack(iPercentage, IntPtr.Zero), m_funcImageEditEndCallBack, cpLensInfo, cpCamFile, rcInputImagePixel, this, ref image, null);
					}
				} finally {
					adjustmentParametersIF.Dispose();
				}



			}
		}

		/// <summary>
		/// Ignores both the percentage and the data pointer, and returns the main process's
		/// iApp2DllNormalID on every call.
		/// </summary>
		private int progressBarCallBack(int iPercentage, IntPtr objData) {
			return m_mainProcess.iApp2DllNormalID;
		}

		/// <summary>
		/// Runs when an edit finishes. Only the OK and UNSUPPORT statuses are handled; any other
		/// status returns without touching the display or calling finalizeEditImage.
		/// </summary>
		private void imageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, Bitmap bmOutputImage, stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param) {
			switch (returnStatus) {
				case (int)E_ERROR_CODE.OK:
				case (int)E_ERROR_CODE.UNSUPPORT:
					// Reading SelectedItems[0] needs at least one selected list item. This line
					// sits outside the try, so an exception here is not wrapped.
					CtmListViewItem item = ctmListView.SelectedItems[0];

					IfdEntry rpIfdEntry = new IfdEntry();
					try {
						if (IntPtr.Zero != cpLensInfo) {
							cpLensInfo = IntPtr.Zero;
						}
						if (IntPtr.Zero != cpCamFile) {
							cpCamFile = IntPtr.Zero;
						}

						// Finalizes the edit for imageFileInfoTmp, using the window ID carried in
						// the callback's parameters. This happens before the output bitmap is kept
						// or the error display is set.
						m_mainProcess.finalizeEditImage(imageFileInfoTmp, false, (int)param.clsAdjustmentParameters.usWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);

						// A non-null bitmap becomes the new quick-check base image. This path does
						// not repaint the picture box.
						if (bmOutputImage != null) {
							m_ImageBaseQuickCheck = bmOutputImage;
						}
						else {
							// A null output puts the picture box into error-image mode, clears it
							// and disposes the held base image. The fit-in and zoom controls are
							// disabled because there is nothing to scale. Painting is then resumed
							// and forced, and a garbage collection is requested.
							pictBox.m_DisplayMessageMode = CtmPictureBox.DisplayMessageMode.MessageErrorImage;
							pictBox.ClearImage();
							if (m_ImageBaseQuickCheck != null) {
								m_ImageBaseQuickCheck.Dispose();
							}
							m_ImageBaseQuickCheck = null;
							m_MultiCtrlRight.btnFitin.Enabled = false;
							m_MultiCtrlRight.ctmCmbZoom.Enabled = false;
							pictBox.ResumePaint();
							pictBox.customPaint();
							LanveNorUtility.garbageCollect();
						}

					}
					catch (LanveNorException ex) {
						// Errors that are already LanveNorException are rethrown. Any other
						// exception is wrapped by throwDortanexException.
						throw ex;
					}
					catch (System.Exception ex) {
						LanveNorException.throwDortanexException(ex, null);
					}
					break;
			}

		}

        /// <summary>
        /// Static, so every instance shares it. GetInstance overwrites it on each call, and
        /// Application_Idle reads it to find the file to open.
        /// </summary>
        public static ApplicationRunInfo runInfo { get; set; }

		public CtmListView getCtmListView{
			get{
				return ctmListView;
			}
		}

		public CtmListView ctmListViewTemp { get; set; }

		public CtmListViewItem m_item { get; set; }
		public bool m_bComboActive { get; set; }

		/// <summary>
		/// Ten zoom factors in ascending order, from 0.06 to 16.0.
		/// </summary>
		private float[] m_fDisplayMagnificationStepMw = { 0.06f, 0.125f, 0.25f, 0.5f, 1.0f, 2.0f, 3.0f, 4.0f, 8.0f, 16.0f };


		private Point DraggingOldPos = Point.Empty;
		private MouseState m_mouseSts = MouseState.Stay;
		private Point DraggingPos = Point.Empty;

		private bool initialDisp = true;
		private bool isCursorShowSts = true;
		private float m_fDispRatio = 1.0F;
		private System.Windows.Forms.Timer m_Watcher = new System.Windows.Forms.Timer();

		private EReviewMode m_mode = EReviewMode.Fitin;

		/// <summary>
		/// When createdNew is false, the constructor only logs and leaves m_path, m_item and the
		/// whole UI uninitialised. The wait cursor is shown while initWindow runs; if initWindow
		/// throws, the cursor is not reset here.
		/// </summary>
		public X3IEditWindow(bool createdNew, CtmListViewItem item) {
			LanveNorUtility.InitLog("X3IEditWindow Constructor");
			if (createdNew) {
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				this.m_path = item.imageFileInfoItem.imageFileInfo.FileName;
				m_item = item;
				initWindow();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				LanveNorUtility.InitLog("complete initWindow()");
			}
		}

		private bool m_bCopyFileFunc = true;
		private List<String> m_CopyFileList = new List<String>();
		private StringCollection m_CopyFilesForExplorer = new StringCollection();// For FileOperation by Explorer 

		/// <summary>
		/// The main process must exist before initMainWindow uses it. initMainWindow calls
		/// InitializeComponent, so every later step that touches designer controls has to come
		/// after it.
		/// </summary>
		private void initWindow() {
			LanveNorUtility.InitLog("X3IEditWindow initWindow");

			initMainProcess();
			LanveNorUtility.InitLog("complete initMainProcess()");
			try {
				initMainWindow();
				LanveNorUtility.InitLog("complete initMainWindow()");
			}
			catch (System.IO.FileNotFoundException) {
				LanveNorUtility.InitLog("Exception occurred initMainWindow()");
				string errMsg = LanveNorUtility.getErrorMsgWithEnvironmentLang();
				MessageBoxDialogGeneralPurpose dlg = new MessageBoxDialogGeneralPurpose(errMsg);
				DialogResult result = dlg.ShowDialog();
				dlg.Dispose();
				Environment.Exit(0);

				return;
			}

			// handleGetThumnail is assigned through the type name, so it is static and applies to
			// every user of CtmListViewRenderers, not only this window.
			CtmListViewRenderers.handleGetThumnail = getThumbnailInformation;

			initToolStrip();
			setMainWindowPreferenceParam();
			initListView();

			scanFolder();

			UpdateToolStripButton();
			initializeContextMenuStripEventHandlerListView();
			InitPictBoxEvent();

			// Each direct child control of the form gets TabIndex 0 and is removed from tab
			// navigation. Controls nested deeper keep their tab settings.
			foreach (Control ctrl in this.Controls) {
				ctrl.TabIndex = 0;
				ctrl.TabStop = false;
			}

			m_bComboActive = false;

			// Slot 0 of the frame-check window array holds one window at a time. Any form already
			// there is closed, and this window takes the slot afterwards. The cast throws if the
			// slot holds a form of another type.
			X3IEditWindow x3IEditWindow = (X3IEditWindow)m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm;
			if (x3IEditWindow != null) {
				x3IEditWindow.Close();
			}

			m_mainProcess.preliminaryStop(true, true, false);
			m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = this;
			// Lets the main window refresh its toolbar state once this window has been registered.
			m_MainWindow.UpdateToolStripButton();
		}



		private void initMainWindow() {
			LanveNorUtility.InitLog("start initMainWindow()");

			InitializeComponent();
			Icon = global::LanveNor.Properties.Resources.BRIREREL5_icon;

			ImageFileInfo imageFileItem = null;
			// The re-read must return OK. Otherwise a LanveNorException is thrown carrying this
			// window and the bracketed file name, such as "[a.jpg]".
			if (m_mainProcess.reReadFileInfoIfSkip(m_item.imageFileInfoItem.imageFileInfo, ref imageFileItem, false) != EmReturn.OK) {
				LanveNorException ex = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_05);
				ex.oWindow = this;
				ex.strFileName = "[" + m_item.FileName + "]";
				throw ex;
			}

			// The item's file info is replaced only when the re-read produced an object; a null
			// result keeps the old one.
			if (imageFileItem is not null) {
				m_item.imageFileInfoItem.imageFileInfo = imageFileItem;
			}


			ctmListViewTemp = new CtmListView();



			// The title bar shows the file name without its folder.
			this.Text = Path.GetFileName(m_item.imageFileInfoItem.imageFileInfo.FileName);


			FormClosing += new FormClosingEventHandler(X3IEditWindow_FormClosing);
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// This call repeats UserPaint and adds AllPaintingInWmPaint and DoubleBuffer. SetStyle
			// with true only turns the listed flags on, so the flags set earlier stay set.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.BackColor = Color.Transparent;

		}



		/// <summary>
		/// Gets the shared MainProcess instance. Any exception, not only a missing file, writes a
		/// mini dump, logs the message, shows the localised error dialog and ends the process with
		/// exit code 0.
		/// </summary>
		private void initMainProcess() {
			try {
				LanveNorUtility.InitLog("try MainProcess.getInstance() ");
				m_mainProcess = MainProcess.getInstance();
			}
			catch (System.Exception ex) {
				MiniDump.WriteEx();
				LanveNorUtility.InitLog("Exception occurred in MainProcess.getInstance(). Message:" + ex.Message);
				string errMsg = LanveNorUtility.getErrorMsgWithEnvironmentLang();
				MessageBoxDialogGeneralPurpose dlg = new MessageBoxDialogGeneralPurpose(errMsg);
				DialogResult result = dlg.ShowDialog();
				dlg.Dispose();
				Environment.Exit(0);

				return;
			}

			this.DoubleBuffered = true;
		}

		/// <summary>
		/// Builds the toolbar controls at the size given by CommonPreference.eCharIconSize, copies
		/// their buttons into this form's fields and attaches click handlers. The fields must be
		/// assigned first, because the handlers are attached through them.
		/// </summary>
		private void initToolStrip() {
			LanveNorUtility.InitLog("start initToolStrip()");
			CtmEwToolBtnsS btnBaseS = null;
			CtmEwToolOpenRvBtnsS btnOpenRvS = null;
			CtmEwToolThumbS ctmPhpToolThumbS = null;

			StringTxtData stringtemp;
			stringtemp = Utility.getStringTxt(StringTextEnums.E_STRTXT_IDPBTN.ToString());

			lblThumbBottom2 = new Label();
			lblThumbBottom2.BackColor = Color.Transparent;
			lblThumbBottom2.TextAlign = ContentAlignment.MiddleRight;
			lblThumbBottom2.Dock = DockStyle.Right;
			lblThumbBottom2.Width = 220;

			lblThumbUpper.eCharIconSize = CommonPreference.eCharIconSize;
			int labelSizeF = 0;
			// Normal and any unlisted size share the same settings: strip height 52, small
			// controls, a 940 x 600 minimum and 7-point labels. Mid uses height 60 and 8-point
			// labels. Large uses height 66, 9-point labels and a wider 1036 x 600 minimum.
			switch (CommonPreference.eCharIconSize) {
				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
					this.frmToolStripBottom.Height = this.frmToolStripUpper.Height = 52;

					btnBaseS = new CtmEwToolBtnsS();
					btnOpenRvS = new CtmEwToolOpenRvBtnsS();
					ctmPhpToolThumbS = new CtmEwToolThumbS();
					ctmPhpToolThumbS.Location = new System.Drawing.Point(0, 8);
					this.MinimumSize = new System.Drawing.Size(940, 600);

					lblThumbUpper.Height = 20;
					lblThumbUpper.Font = new Font(this.lblThumbUpper.Font.Name, 7);
					lblThumbBottom2.Font = new Font(this.lblThumbBottom2.Font.Name, 7);
					labelSizeF = 7;
					break;
				case ECharIconSize.E_CHARICON_SIZE_MID:
					this.frmToolStripBottom.Height = this.frmToolStripUpper.Height = 60;

					// The M and L control types can be assigned to the S-typed variables, so the
					// rest of the method works only through the members of the S types.
					btnBaseS = new CtmEwToolBtnsM();
					btnOpenRvS = new CtmEwToolOpenRvBtnsM();
					ctmPhpToolThumbS = new CtmEwToolThumbM();
					ctmPhpToolThumbS.Location = new System.Drawing.Point(0, 8);
					this.MinimumSize = new System.Drawing.Size(940, 600);

					lblThumbUpper.Height = 26;
					lblThumbUpper.Font = new Font(this.lblThumbUpper.Font.Name, 8f);
					lblThumbBottom2.Font = new Font(this.lblThumbBottom2.Font.Name, 8f);
					labelSizeF = 8;
					break;
				case ECharIconSize.E_CHARICON_SIZE_LARGE:
					this.frmToolStripBottom.Height = this.frmToolStripUpper.Height = 66;

					btnBaseS = new CtmEwToolBtnsL();
					btnOpenRvS = new CtmEwToolOpenRvBtnsL();
					ctmPhpToolThumbS = new CtmEwToolThumbL();
					ctmPhpToolThumbS.Location = new System.Drawing.Point(0, 8);
					this.MinimumSize = new System.Drawing.Size(1036, 600);

					lblThumbUpper.Height = 30;
					lblThumbUpper.Font = new Font(this.lblThumbUpper.Font.Name, 9f);
					lblThumbBottom2.Font = new Font(this.lblThumbBottom2.Font.Name, 9f);
					labelSizeF = 9;
					break;
				default:
					this.frmToolStripBottom.Height = this.frmToolStripUpper.Height = 52;

					btnBaseS = new CtmEwToolBtnsS();
					btnOpenRvS = new CtmEwToolOpenRvBtnsS();
					ctmPhpToolThumbS = new CtmEwToolThumbS();
					ctmPhpToolThumbS.Location = new System.Drawing.Point(0, 8);
					this.MinimumSize = new System.Drawing.Size(940, 600);

					lblThumbUpper.Height = 20;
					lblThumbUpper.Font = new Font(this.lblThumbUpper.Font.Name, 7);
					lblThumbBottom2.Font = new Font(this.lblThumbBottom2.Font.Name, 7);
					labelSizeF = 7;
					break;
			}

			// m_MultiCtrlRight and ctmPhpToolThumbS are the same object. Adding it to
			// frmToolStripBottom later moves it there, because a WinForms control has only one
			// parent.
			m_MultiCtrlRight = ctmPhpToolThumbS;
			this.m_MultiCtrlRight.Parent = frmToolStripUpper;

			this.frmToolStripUpper.Controls.Add(btnBaseS);
			this.frmToolStripUpper.Controls.Add(btnOpenRvS);

			btnBaseS.Dock = DockStyle.Left;
			btnOpenRvS.Dock = DockStyle.Right;

			//base button
			this.btnImgSave = btnBaseS.btnImgSave;
			this.btnInfo = btnBaseS.btnInfo;
			this.btnPrt = btnBaseS.btnPrt;
			this.btnRotate_L = btnBaseS.btnRotate_L;
			this.btnX3F = btnBaseS.btnX3F;
			this.btnX3I = btnBaseS.btnX3I;
			this.btnRotate_R = btnBaseS.btnRotate_R;
			this.btnAllCheck = btnBaseS.btnAllChek;

			//open and rv button
			this.btnReview = btnOpenRvS.btnReview;
			// The brightness button comes from the thumbnail control, not from the base buttons.
			this.btnBrightness = ctmPhpToolThumbS.btnBrightness;

			//base button
			this.btnImgSave.Click += new EventHandler(btnImgSave_Click);
			this.btnInfo.Click += new EventHandler(btnInfo_Click);
			this.btnPrt.Click += new EventHandler(btnPrt_Click);
			this.btnRotate_L.Click += new EventHandler(btnRotate_L_Click);
			this.btnRotate_R.Click += new EventHandler(btnRotate_R_Click);
			this.btnX3I.Click += new EventHandler(this.btnX3I_Click);
			this.btnX3F.Click += new EventHandler(this.btnX3F_Click);
			this.btnAllCheck.Click += AllCheck_Click;

			//open and rv button
			this.btnReview.Click += new EventHandler(this.btnReview_Click);

			this.frmToolStripBottom.Controls.Add(ctmPhpToolThumbS);

			this.toolStripMultiSlider = ctmPhpToolThumbS.toolStripMultiSlider;
			this.btnBtmList = ctmPhpToolThumbS.btnBtmList;
			this.btnBtmList.Click += new EventHandler(this.btnBtmList_Click);
			this.btnBrightness.Click += new EventHandler(this.btnBrightness_Click);


			this.m_MultiCtrlRight.btnFitin.Click += new EventHandler(this.btnFitin_Click);
			this.m_MultiCtrlRight.btnSame.Click += new EventHandler(this.btnFull_Click);
			this.cmbBtmZoom = ctmPhpToolThumbS.ctmCmbZoom;
			this.cmbBtmZoom.SelectedIndexChanged += new EventHandler(this.cmbBtmZoom_SelectedIndexChanged);

			lblThumbUpper.AutoSize = false;
			lblThumbUpper.AutoEllipsis = true;
			lblThumbUpper.Text = "";

			//余白をなくす
			ToolStripProfessionalRenderer myrender = new CtmToolStripProfessionalRenderer();
			// ToolStripManager.Renderer is process-wide. This square-edged renderer therefore
			// applies to every tool strip that uses the manager's render mode, not only to this
			// form's strips.
			myrender.RoundedEdges = false;
			ToolStripManager.Renderer = myrender;


			// The slider runs from 5 to imThumbLarge_ClickValue in steps of 1 and starts at 10.
			// ValueChanged is attached after the start value is set, so setting it here does not
			// call ctmSlider_ValueChanged.
			m_ThumbSlider = ctmPhpToolThumbS.toolStripMultiSlider;
			m_ThumbSlider.SliderMax = imThumbLarge_ClickValue;
			m_ThumbSlider.SliderMin = 5;
			m_ThumbSlider.SliderStep = 1;
			m_ThumbSlider.SliderValue = 10;
			m_ThumbSlider.ctmSlider.ValueChanged += new EventHandler(ctmSlider_ValueChanged);

			StringTextEnums stringTextEnum = StringTextEnums.E_STRTXT_TOOL_THUMB_FOLDER;
			string zoomText = StringTextUtility.GetStringText(stringTextEnum.ToString());

		}

		private void initTreeView() {
		}

		/// <summary>
		/// The handler unsubscribes itself first, so each subscription runs it once; re-subscribing
		/// is how the method retries on a later idle pass. runFileConvertor runs only on the first
		/// pass, while the palette dialog is created on every pass.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e) {
			Application.Idle -= new EventHandler(Application_Idle);

			if (m_iExternalRetryCount == 0) {
				runFileConvertor();
			}


			PaletteParam.createPaletteDialog();
			if (runInfo != null) {
				LanveNorUtility.Log("runInfo.strPathFile:" + runInfo.strPathFile);
				// If the list already holds the requested file, selecting it opens the review
				// window through the main window, and no retry follows.
				if (ctmListView.SelectFileName(runInfo.strPathFile)) {
					MainWindow.GetInstance(null).runReviewWindow(false, null);
				}
				else {
					LanveNorUtility.Log("CtmListView does not have:" + runInfo.strPathFile + " So try updateListView()");
					// Each retry re-arms the idle handler, increments m_iExternalRetryCount and
					// returns. Example: the passes with counts 0, 1 and 2 retry, and the pass with
					// count 3 logs a timeout and carries on, so there are at most four passes.
					if (m_iExternalRetryCount < 3) {
						EmReturn result = EmReturn.OK;
						FileIOReadWrite fileIOReadWrite = new FileIOReadWrite();
						result = fileIOReadWrite.openRead(runInfo.strPathFile);
						if (result == EmReturn.OK) {
							// If the file opens and is already listed, the method only waits for
							// another pass. If it opens but is not listed, the path is added to
							// the list first.
							foreach (CtmListViewItem listViewItem in ctmListView.Items) {
								if (listViewItem.FileName.Equals(runInfo.strPathFile)) {
									Application.Idle += new EventHandler(Application_Idle);

									m_iExternalRetryCount++;
									return;
								}
							}
							ctmListView.SuspendLayout();
							ctmListView.Items.Add(runInfo.strPathFile);
							Application.Idle += new EventHandler(Application_Idle);

							m_iExternalRetryCount++;
							return;
						}
						else {
							// A failed open still counts as a retry.
							Application.Idle += new EventHandler(Application_Idle);

							m_iExternalRetryCount++;
							return;
						}
					}
					else {
						LanveNorUtility.Log("retry timeout");
					}
				}
			}

			// Reached only on a pass that does not retry. The client channel is therefore created
			// once the file is found, when retries run out, or when there is no runInfo.
			BusinessLogic.createFileConvClientChannel();

		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			// base.OnLoad raises the Load event, so Load handlers have already run when the
			// position is set.
			setMainWindowViewPosition();
		}

		private void setMainWindowPreferenceParam() {
			LanveNorUtility.InitLog("start setMainWindowPreferenceParam()");
			// メインウィンドウのメニュー[表示]の項目を設定
			setMainWindowMenuViewMenu();
		}

		// ファイル一覧
		private void initListView() {
			LanveNorUtility.InitLog("start initListView()");
			Assembly asm = Assembly.GetAssembly(typeof(CtmListView));
			ctmListView.AllowDrop = true;
			ctmListView.AllowDrag = true;
			ctmListView.MultiSelect = true;
			ctmListView.AllowCheckBoxClick = true;

			ctmListView.HScrollBar.Visible = true;
			ctmListView.VScrollBar.Visible = false;
			ctmListView.ItemClick += new ItemClickEventHandler(ctmListView_ItemClick);
			ctmListView.SelectedItems.CtmListView.SelectionChanged += new EventHandler(CtmListView_SelectionChanged);
			ctmListView.SelectedItems.CtmListView.ItemCheckBoxClick += new ItemCheckBoxClickEventHandler(CtmListView_ItemCheckBoxClick);
			// The square thumbnail size and the default renderer are applied only when thumbnails
			// are shown without info. The renderer is created from CtmListView's assembly by type
			// name, where '+' marks the nested type DefaultRenderer. When info is shown, the list
			// keeps its current renderer.
			if (!XEWindowPreference.bThumbWithInfo) {
				ctmListView.ThumbnailSize = new Size(m_ThumbSize, m_ThumbSize);
				CtmListView.CtmListViewRenderer ctmListViewRenderer = ((CtmListView.CtmListViewRenderer)asm.CreateInstance("LanveNor.Ui.View.CtmListViewRenderers+DefaultRenderer"));
				ctmListView.SetRenderer(ctmListViewRenderer);
				((Control)ctmListView).Focus();
			}

			// The horizontal layout is set before updateListView fills the list.
			setDispThumbStatus(E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);
			updateListView();
		}
		protected override void OnInvalidated(InvalidateEventArgs e) {
			base.OnInvalidated(e);
		}

		/// <summary>
		/// Stores info in the shared runInfo on every call, even when the window already exists. It
		/// then returns the single MainWindow, creating it with true on first use. If construction
		/// throws FileNotFoundException, an error dialog is shown and the process exits.
		/// </summary>
		public static MainWindow GetInstance(ApplicationRunInfo info) {
			runInfo = info;
			if (m_MainWindow == null) {
				try {
					return (m_MainWindow = new MainWindow(true));
				}
				catch (System.IO.FileNotFoundException) {
					string errMsg = LanveNorUtility.getErrorMsgWithEnvironmentLang();
					MessageBoxDialogGeneralPurpose dlg = new MessageBoxDialogGeneralPurpose(errMsg);
					DialogResult result = dlg.ShowDialog();
					dlg.Dispose();
					Environment.Exit(0);

					return null;
				}
			}
			return m_MainWindow;
		}

		/// <summary>
		/// Uses the same lazy creation as GetInstance, but constructs with false and leaves runInfo
		/// untouched.
		/// </summary>
		public static MainWindow GetInstanceForDoubleBoot() {
			if (m_MainWindow == null) {
				try {
					LanveNorUtility.InitLog("return MainWindow instance with created new instance");

					return (m_MainWindow = new MainWindow(false));
				}
				catch (System.IO.FileNotFoundException) {
					LanveNorUtility.InitLog("Cannot create MainWindow instance! Show error dialog.");

					string errMsg = LanveNorUtility.getErrorMsgWithEnvironmentLang();
					MessageBoxDialogGeneralPurpose dlg = new MessageBoxDialogGeneralPurpose(errMsg);
					DialogResult result = dlg.ShowDialog();
					dlg.Dispose();
					Environment.Exit(0);

					return null;
				}
			}

			LanveNorUtility.InitLog("return MainWindow instance");
			return m_MainWindow;
		}

		public override void Refresh() {
			base.Refresh();
		}

		/// <summary>
		/// Refreshes the upper label and the toolbar state from the current selection.
		/// </summary>
		public void MainWindowUpdate() {
			string csLangInfo = "Preference/CharIconSize";
			string strCharIconSize = PreferenceManager.getSPhotoproXMLFileStringValue(csLangInfo);

			try {
				if (0 < ctmListView.SelectedItems.Count) {
					ThumbUpperTextUpdate();

					float fileSize = 0;
					foreach (CtmListViewItem item in ctmListView.SelectedItems) {
						System.IO.FileInfo fileInfo = new System.IO.FileInfo(item.imageFileInfoItem.imageFileInfo.FileName);
						if (fileInfo.Exists) {
							fileSize += fileInfo.Length;
						}
					}
					// The summed size of the selected files is converted from bytes to megabytes:
					// 3,145,728 bytes gives 3.0. Files that no longer exist add nothing.
					fileSize = fileSize / 1024 / 1024;
				}
				else if (ctmListView.SelectedItems.Count == 0) {
					// With nothing selected, the label is cleared and any focused item is dropped.
					lblThumbUpper.Text = "";
					if (ctmListView.Items.FocusedItem != null) {
						ctmListView.Items.FocusedItem = null;
					}
				} else {
					float fileSize = 0;
					foreach (CtmListViewItem item in ctmListView.SelectedItems) {
						System.IO.FileInfo fileInfo = new System.IO.FileInfo(item.imageFileInfoItem.imageFileInfo.FileName);
						if (fileInfo.Exists) {
							fileSize += fileInfo.Length;
						}
					}
					fileSize = fileSize / 1024 / 1024;
				}
				UpdateToolStripButton();
			}
			catch (LanveNorException ex) {
				updateListView();
				throw ex;
			}
			catch (System.Exception ex) {
				LanveNorException.throwDortanexException(ex, null, null);
				updateListView();
			}
		}

		public void ThumbUpperTextUpdate() {
			// The label shows item details only when exactly one item is selected; no selection or
			// several selected items clear it.
			if (ctmListView.SelectedItems.Count == 1) {
				lblThumbUpper.Text = FuncPhotoInfo.GetItemStringXE(ctmListView.SelectedItems[0], false);
			} else {
				lblThumbUpper.Text = "";
			}
		}

	}
}
