/*
 * Runs a batch adjustment over a list of images on a background task while the dialog shows
 * progress for each image. request_Image skips missing files, shows the current thumbnail and
 * calls updateAdjust, which builds that image's parameters from the caller's template plus camera
 * values and stores them through MainProcess. nextImageUpdate then advances m_ImageIndex and calls
 * request_Image again, so images are handled by nested calls until the list ends and Finish and
 * dialogOk run. Cancel only sets m_CancelValue for the worker to observe. m_ImageIndex,
 * m_CancelValue and m_bCancelDone are shared by the worker, the callbacks and the main thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Threading.Tasks;
using System.Runtime.InteropServices;

using AppKit;
using Foundation;

using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;

using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
	[Register ("ProgressStatusDialogBatchController")]
	public class ProgressStatusDialogBatchController : ProgressStatusDialogBaseController
	{
		#region Member variable
		/// <summary>
		/// Images are processed in list order; m_ImageIndex is advanced only by request_Image,
		/// nextImageUpdate and ImageEditEndCallBack.
		/// </summary>
		private List<CtmListViewItem> m_ItemList;		
		private int m_ImageIndex = 0;

		private EmColor m_eColor;
		private ClassAdjustmentParameters m_AdjustParam = null;
		/// <summary>
		/// The caller's settings act as a template that is not assigned to in this class; each
		/// image starts by copying it into m_AdjustParam, so per-image camera values do not carry
		/// over to the next image.
		/// </summary>
		private ClassAdjustmentParameters m_AdjustParamBackup = null;
		/// <summary>
		/// This is the caller's own list, not a copy, and updateAdjust may append to it.
		/// </summary>
		private List<EAdjustmentParameters> m_updateParamIds;
		private E_SPPA_SELECT_GROUP m_eSection;

		public event EventHandler Finish;
		#endregion

		#region Outlets
		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		NSImageView imgExtension { get; set; }

		[Outlet]
		NSImageView imgThumb { get; set; }

		[Outlet]
		NSTextField lblFileName { get; set; }

		[Outlet]
		NSTextField lblPage { get; set; }

		[Outlet]
		NSProgressIndicator prog { get; set; }

		void ReleaseDesignerOutlets ()
		{
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (imgExtension != null) {
				imgExtension.Dispose ();
				imgExtension = null;
			}

			if (imgThumb != null) {
				imgThumb.Dispose ();
				imgThumb = null;
			}

			if (lblFileName != null) {
				lblFileName.Dispose ();
				lblFileName = null;
			}

			if (lblPage != null) {
				lblPage.Dispose ();
				lblPage = null;
			}

			if (prog != null) {
				prog.Dispose ();
				prog = null;
			}
		}
		#endregion

		#region Constructors

		// Called when created from unmanaged code
		public ProgressStatusDialogBatchController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ProgressStatusDialogBatchController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		// Call to load from the XIB/NIB file
		public ProgressStatusDialogBatchController () : base ("ProgressStatusDialogBatch")
		{
			Initialize ();
		}

		// Initialization
		void Initialize ()
		{
		}

		// New Constructor
		public ProgressStatusDialogBatchController (List<CtmListViewItem> itemList, EmColor eColor, ClassAdjustmentParameters adjustParam, List<EAdjustmentParameters> updateParamIds, E_SPPA_SELECT_GROUP eSection) : base ("ProgressStatusDialogBatch") {

			Initialize ();

			m_ItemList = itemList;
			m_eColor = eColor;

			m_AdjustParam = new ClassAdjustmentParameters ();
			m_AdjustParamBackup = adjustParam;
			m_updateParamIds = updateParamIds;
			m_eSection = eSection;
		}
		#endregion
		
		#region Strongly typed window accessor
		public new ProgressStatusDialogBatch Window {
			get {
				return (ProgressStatusDialogBatch)base.Window;
			}
		}
		#endregion

		#region Override Method
		// Action on Start View
		public override void AwakeFromNib() {
			
			base.AwakeFromNib ();

			//ProgressBar initialize
			InitializeProgressBar(this.prog);
			InitializePageItems (this.lblPage, imgThumb, imgExtension, lblFileName);

			//Button setup click,stay,rollover
			SetupTextButton (this.btnCancel, CtmDialogController.RETURN_CODE.CANCEL, false);

			// If the worker faults, the exception is logged and the base dialogCancel is called
			// directly, because this class's override only sets the cancel value.
			Task.Factory.StartNew(() =>
				{
					funcAdjustUpdateThread ();
				}).ContinueWith((task) =>
					{
						if (task.IsFaulted) {
							LanveNorUtility.Log (task.Exception.ToString ());
							InvokeOnMainThread (() => {
								base.dialogCancel (this, null);
							});
						}
					});
		}

		#endregion

		#region OK/Cancel button Action
		/// <summary>
		/// Does not close the dialog. It stores the cancel ID, which ProgressBarCallBack hands back
		/// to its caller and turns into m_bCancelDone; the worker then ends through
		/// base.dialogCancel.
		/// </summary>
		public override void dialogCancel(object sender, EventArgs e) {
			m_CancelValue = m_MainProcess.iApp2DllCancelID;
		}

		#endregion

		#region EditImage(Thread)

		/// <summary>
		/// EditImage
		/// </summary>
		/// <desc>
		/// High-res image interpolate(Always)-> 
		/// Adjustment change(only when changed) -> 
		/// Edit Image(only when edited) ->
		/// Save Image as JPEG
		/// </desc>
		private void funcAdjustUpdateThread() {

			// Get instance MainProcess
			m_MainProcess = MainProcess.getInstance ();
			// Reset so ProgressBarCallBack reports the normal ID until the user cancels.
			m_CancelValue = m_MainProcess.iApp2DllNormalID;
			m_ImageIndex = 0;

			// Start-up of image update
			request_Image ();
		}		

		/// <summary>
		/// Progress of Batch
		/// Interpolate calculation
		/// </summary>
		/// <param name="iPercentage">I percentage.</param>
		public int ProgressBarCallBack(int iPercentage) {
			int InReturn = m_MainProcess.iApp2DllNormalID;
			try{
				// A pending cancel is recorded in m_bCancelDone so that nextImageUpdate and
				// ImageEditEndCallBack take their cancel paths.
				if (m_MainProcess.iApp2DllCancelID == m_CancelValue) {
					InReturn = m_CancelValue;
					m_bCancelDone = true;
				}
					
				else {
					// Maps the callee's 0 to 100 onto the 40 to 80 band of this image's bar, using
					// integer division: 99% gives 99*40/100 = 39, so the bar shows 79.
					int iValue = (iPercentage * 40 / 100);
					updateProgressValue(40 + iValue);
				}
			}
			catch { 
				m_CancelValue = -2;
			}

			// The caller receives the normal ID to continue, the cancel ID after a cancel, or -2
			// if updating the bar threw.
			return m_CancelValue;
		}

		/// <summary>
		/// Request_s the image.
		/// </summary>
		private void request_Image ()
		{
			// The image does not exist
			if (!File.Exists (m_ItemList [m_ImageIndex].FileName)) {
				// Up the amount of more than m_ItemList.Count do not output
				m_ImageIndex++;
				// A missing file is skipped by advancing the index and recursing, and when no
				// items remain the batch ends here with dialogOk. The list must be non-empty,
				// because the element at index 0 is read before any count check.
				if (m_ImageIndex < m_ItemList.Count) {
					request_Image ();
				} else {
					InvokeOnMainThread (() => {
						// FINISH
						dialogOk(this, null);
					});
				}
				return;
			}

			// The thumbnail and an empty bar are shown before the parameters are built. Each image
			// then moves the bar through 0, 20, 80 and 100.
			InvokeOnMainThread (() => {
				// Display thumbnail
				DisplayThumbnail (m_ItemList [m_ImageIndex], m_ImageIndex, m_ItemList.Count);

				// ProgressBar Update
				updateProgressValue (0);
			});

			// Edit image
			updateAdjust (m_ImageIndex);

		}
	
		/// <summary>
		/// Update of adjustment value
		/// </summary>
		/// <param name="nIdx">N index.</param>
		private void updateAdjust (int nIdx)
		{
			CtmListViewItem itemListViewItem = m_ItemList [nIdx];
			ImageFileInfo imageFileInfo = itemListViewItem.imageFileInfoItem.imageFileInfo;

			// The adjust value will not be changed
			m_AdjustParamBackup.copy (ref m_AdjustParam);

			//Monochrome mode?
			if (m_eColor == EmColor.EM_COLOR_MONOCLOME) {
				m_AdjustParam.eProcessMode = EProcessMode.EM_PROCESSMODE_MONOCHROME;
			} else {
				m_AdjustParam.eProcessMode	= EProcessMode.EM_PROCESSMODE_DEFAULT;
			}

			// Camera values read from the file fill the settings the template leaves open: a SCENE
			// white balance, colour mode 0, and an unset or custom-crop aspect ratio each take the
			// camera's value.
			ClassAdjustmentParameters paramBackup = new ClassAdjustmentParameters();
			SetAdjustmentParametersUI.getCameraAdjustInfo(imageFileInfo, ref paramBackup);
			if (m_AdjustParam.eWhiteBalancePreset == EWhiteBalancePreset.EM_WHITEBALANCEPRESET_SCENE)
			{
				m_AdjustParam.eWhiteBalancePreset = paramBackup.eWhiteBalancePreset;
				// The id is appended to the caller's list, so it stays for later images and is
				// appended again for every image whose camera white balance is custom.
				if (m_AdjustParam.eWhiteBalancePreset == EWhiteBalancePreset.EM_WHITEBALANCEPRESET_CUSTOM)
				{
					m_updateParamIds.Add(EAdjustmentParameters.EM_ADJUSTPRM_CUSTWHITEBALANCETEMP);		// CUSTWB is update if SCENE is custom.
				}
			}

			if (m_AdjustParam.eColorMode == 0)
			{
				m_AdjustParam.eColorMode = paramBackup.eColorMode;
			}

			if ((m_AdjustParam.eAspectRatio == E_ASPECT_RATIO_SETTING.NOT_SET_ASPECT_RATIO) ||
				(m_AdjustParam.eAspectRatio == E_ASPECT_RATIO_SETTING.CUSTOM_CROP))
			{
				m_AdjustParam.eAspectRatio = paramBackup.eAspectRatio;
			}
			m_MainProcess.setSppaLastSection(imageFileInfo, m_eSection, m_AdjustParam.eProcessMode);

			AdjustmentParametersIF AdjustmentParametersIF = new AdjustmentParametersIF (imageFileInfo);

			if (0x00040000u <= imageFileInfo.version || EmFileType.EM_FILETYPE_JPEG == imageFileInfo.FileType)
			{
				AdjustmentParametersIF.eColorSec	= this.m_eSection;
				AdjustmentParametersIF.eMonoSec		= this.m_eSection;
			}
			
			// eProcessMode is copied back after the batch parameters are built, so the stored
			// parameters keep the monochrome or default mode chosen above.
			ClassAdjustmentParameters postAdjustBatch = m_MainProcess.createAdjustParamBatch (m_AdjustParam, m_updateParamIds, AdjustmentParametersIF);
			postAdjustBatch.eProcessMode = m_AdjustParam.eProcessMode;

			//Temporarily store in 3FR file adjustment parameter information.
			m_MainProcess.setX3FAdjustmentParametersBatch (imageFileInfo, postAdjustBatch, m_updateParamIds);

			InvokeOnMainThread (() => {
				// ProgressBar Update
				updateProgressValue (20);
			});

			// nextImageUpdate advances the index and recurses, so the lines after it run only
			// after every later image has been handled.
			AdjustmentParametersIF.Dispose();
			nextImageUpdate();
			// A negative cancel value, such as -2 from ProgressBarCallBack, returns before this
			// item's thumbnail is disposed.
			if (m_CancelValue < 0)
				return;

			if (itemListViewItem.ThumbnailImage != null)
			itemListViewItem.ThumbnailImage.Dispose();
		}
		#endregion
	
		#region ImageEditEndCallBack

		/// <summary>
		/// Notice of the end of image processing
		/// </summary>
		/// <param name="cpInputImage">Full-size image</param>
		/// <param name="cpLensInfo">Lens adjusting value</param>
		/// <param name="bmOutputImage">Converted data</param>
		/// <param name="rcInputImagePixel">Area to be converted in cpInputImage</param>
		/// <param name="cpCamFile">Filename at the time of conversion</param>
		/// <param name="returnStatus">Return value</param>
		public void ImageEditEndCallBack(System.IntPtr cpInputImage, System.IntPtr cpLensInfo, System.Drawing.Bitmap bmOutputImage, 
			LanveNor.Manager.ImageProcessingManager.stRECT rcInputImagePixel, System.IntPtr cpCamFile, int returnStatus, 
			FuncImagePram param) {
			// Status 0 and status 12 both take the success path. Any other status becomes an error
			// message shown with the file name, followed by a cancel.
			switch (returnStatus) {
			case 0:
			case 12:
				//Conversion processing normally
				try{

					InvokeOnMainThread (() => {
						// ProgressBar Update
						updateProgressValue(80);
					});

					// The native inputs are released here: the input image through
					// returnInitialSurface, and the lens info and file name buffers with
					// FreeHGlobal, which requires that they came from AllocHGlobal.
					if (IntPtr.Zero != cpInputImage) {
						m_MainProcess.returnInitialSurface ();
					}


					if(IntPtr.Zero != cpLensInfo)
					{
						Marshal.FreeHGlobal(cpLensInfo);
						cpLensInfo = IntPtr.Zero;
					}
					
					
					if (IntPtr.Zero != cpCamFile) {
						Marshal.FreeHGlobal(cpCamFile);
						cpCamFile = IntPtr.Zero;
					}

					// File information
					ImageFileInfo imageInfo = m_ItemList [m_ImageIndex].imageFileInfoItem.imageFileInfo;
					// Cancel of conversion processing already?
					if (m_bCancelDone) {
						// On a cancel the edit is finalised and the output bitmap is discarded
						// before the base dialogCancel is called.
						m_MainProcess.finalizeEditImage(imageInfo, true, E_FREE_DLL.EM_FREE_NULL, 0);
						if (bmOutputImage != null) {
							bmOutputImage.Dispose ();
						}

						InvokeOnMainThread(() => {
							// result==false 
							base.dialogCancel(this, null);
						});
					} else {
						// Return value to determine whether it's saved
						int saveResult = 0;
						// Converted data
						if (bmOutputImage != null) {
							// Image rotation
							uint uiImageOrientation = 0;
							// The bitmap is turned by 360 minus the orientation tag: a tag of 90
							// applies Rotate270 and 270 applies Rotate90. A tag of 0, any other
							// value, or a failed tag read leaves the bitmap unchanged.
							if (imageInfo.getTagValue (EmTagID.EM_TAGID_ORIENTATION, ref uiImageOrientation) == EmReturn.RETURN_OK) {
								switch (uiImageOrientation) {
								case 0:
									break;

								case 90:
									bmOutputImage.RotateFlip (RotateFlipType.Rotate270FlipNone);
									break;

								case 180:
									bmOutputImage.RotateFlip (RotateFlipType.Rotate180FlipNone);
									break;

								//Only when 270
								case 270:
									bmOutputImage.RotateFlip (RotateFlipType.Rotate90FlipNone);
									break;
								default:
									break;
								}
							}

							// Save file thumbnail version
							saveResult = m_MainProcess.setThumbnailImage(imageInfo, m_eColor, bmOutputImage);
							// Only the save result from the image processed last is still held
							// when the list runs out, and it alone decides how the batch ends.
							bmOutputImage.Dispose ();
						}
						
						m_MainProcess.finalizeEditImage(imageInfo, true, E_FREE_DLL.EM_FREE_NULL, 0);

						InvokeOnMainThread (() => {
							// ProgressBar Update
							updateProgressValue (100);
						});
						
						// More
						m_ImageIndex++;
						if (m_ImageIndex < m_ItemList.Count) {
							request_Image ();
						} else {
							InvokeOnMainThread (() => {
								//FINISH
								if(saveResult == 0)
								{
									if(Finish != null)
									{
										Finish(this, null);
									}
									//FINISH:true
									base.dialogOk(this, null);
								}
								else
								{
									// A non-zero save result ends the modal session with code 2
									// and closes the window without raising Finish or going
									// through dialogOk.
									NSApplication.SharedApplication.StopModalWithCode(2);
									base.Close();
								}
							});
						}
					}
				}
				catch(LanveNorException eSPException)
				{
					// A LanveNorException gets this window and the current file name attached
					// before it is rethrown. Any other exception is passed to
					// throwDortanexException with the same details.
					eSPException.oWindow = this;
					eSPException.strFileName = m_ItemList [m_ImageIndex].imageFileInfoItem.imageFileInfo.FileName;
					throw eSPException;
				}
				catch(Exception eException)
				{
					LanveNorException.throwDortanexException(eException, m_ItemList[m_ImageIndex].imageFileInfoItem.imageFileInfo.FileName, this);
				}
				break;
				
			// Show warning message
			default:
				E_ErrMsgID errID = Utility.chgErrMsgId(returnStatus);

				InvokeOnMainThread(()=> {
					ErrDialog.showErrDialog(errID, "[" + m_ItemList [m_ImageIndex].imageFileInfoItem.imageFileInfo.FileName + "]", this, null);
					base.dialogCancel(this, null);
				});
				break;
			}
		}

		/// <summary>
		/// This path has no save result, so reaching the end of the list always raises Finish and
		/// then calls dialogOk.
		/// </summary>
		private void nextImageUpdate()
		{

			try {
				InvokeOnMainThread (() => {
					//ProgressBar Update
					updateProgressValue (80);
				});
				// Progress display update
				// Cancel of conversion processing already?
				if (m_bCancelDone) {
					// Finish of batch
					InvokeOnMainThread (() => {
						// result==false 
						base.dialogCancel (this, null);
					});
				} else {
					InvokeOnMainThread (() => { 
						//ProgressBar
						updateProgressValue (100);
					});

					// More
					m_ImageIndex++;
					if (m_ImageIndex < m_ItemList.Count) {
						request_Image ();
					} else {
						InvokeOnMainThread (() => {
							if (Finish != null) {
								Finish (this, null);
							}

							// FINISH: true
							base.dialogOk (this, null);
						});
					}
				}
			}
			catch(LanveNorException eSPException)
			{
				eSPException.oWindow = this;
				eSPException.strFileName = m_ItemList [m_ImageIndex].imageFileInfoItem.imageFileInfo.FileName;
				throw eSPException;
			}
			catch(Exception eException)
			{
				LanveNorException.throwDortanexException(eException, m_ItemList[m_ImageIndex].imageFileInfoItem.imageFileInfo.FileName, this);
			}
				
		}
		#endregion
		
		#region Private Function

		/// <summary>
		/// Checks whether the update target item
		/// </summary>
		/// <returns><c>true</c>, if aspect ratio not ADVANCED was ised, <c>false</c> otherwise.</returns>
		/// <param name="dataFormat">Data format.</param>
		/// <param name="aspectRatio">Aspect ratio.</param>
		private bool isAspectUpdateItem(uint dataFormat, E_ASPECT_RATIO_SETTING aspectRatio)
		{
			// The result starts as true, so an aspect ratio outside both groups counts as an
			// update item. The first group is excluded only for dataFormat 41 or 42, and the
			// second only when dataFormat lies outside 39 to 42. For example, ORIGINAL_6x4 gives
			// true with 40 and false with 43, and ORIGINAL_3x2 gives true with 40 and false with
			// 41.
			bool isUpdateItemAspectRatio = true;
			switch (aspectRatio){
			case E_ASPECT_RATIO_SETTING.ORIGINAL_16x9:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_17x9:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_3x2:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_4x3:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_5x4:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_1x1_2:
				{
					//For heights direction priority

					if (41 <= dataFormat && dataFormat <= 42)
						isUpdateItemAspectRatio = false;
					break;
				}
				
			case E_ASPECT_RATIO_SETTING.ORIGINAL_24x6:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_6x4:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_6x5:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_6x6:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_7x6:
			case E_ASPECT_RATIO_SETTING.ORIGINAL_9x6:
				{
					//For width direction priority
					if (39 > dataFormat || dataFormat > 42)
						isUpdateItemAspectRatio = false;
					break;
				}
			}
			return isUpdateItemAspectRatio;
		}
		#endregion		

		// Free memorys
		protected override void Dispose(bool disposing)
		{
			// release this window
			this.Window.Dispose();
			
			// The images in these views are disposed before ReleaseDesignerOutlets sets the views
			// to null, because after that they could no longer be reached here.
			if (imgExtension != null)
			{
				if (imgExtension.Image != null)
				{
					imgExtension.Image.Dispose();
					imgExtension.Image = null;
				}
			}
			
			if (imgThumb != null)
			{
				if (imgThumb.Image != null)
				{
					imgThumb.Image.Dispose();
					imgThumb.Image = null;
				}
			}
			
			this.ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}
	}
}
