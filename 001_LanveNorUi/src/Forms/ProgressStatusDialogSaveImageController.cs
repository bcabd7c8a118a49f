/*
 * Runs a progress dialog that saves one or more images, on a background task so the dialog can
 * show progress and take Cancel. AwakeFromNib starts funcSaveImageLoadThread. CheckWarnings then
 * looks for locked or existing output files and asks the user on the main thread. The save walks
 * m_ItemList through m_ImageIndex: request_Image skips missing sources, getEditImage makes the
 * per-file overwrite choice, builds the adjustment parameters and calls m_MainProcess.getEditImage
 * with ProgressBarCallBack and ImageEditEndCallBack. The end callback saves the file and requests
 * the next item, or closes the dialog through dialogOk or dialogCancelOnMain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using AppKit;
using Foundation;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    [Register ("ProgressStatusDialogSaveImageController")]
    public class ProgressStatusDialogSaveImageController : ProgressStatusDialogBaseController
	{
		/// <summary>
		/// Null means a save from the main list, with each output named from its item's text;
		/// otherwise it is the one output name used for every item.
		/// </summary>
		private string m_FileName = null;
		private string m_Extension = null;
		/// <summary>
		/// Rebuilt for each image as a copy of m_IfdBase, then passed to the save-size,
		/// colour-space and saveImageFile calls.
		/// </summary>
		private Ifd m_Ifd = null;
		private	Ifd m_IfdBase = null;
		/// <summary>
		/// When set, and the item is not Lock, the adjustment parameters are written back to the
		/// source and its thumbnail is rebuilt before saving.
		/// </summary>
		private bool m_x3fchk = false;
		private List<CtmListViewItem> m_ItemList = new List<CtmListViewItem> ();
		/// <summary>
		/// Index of the item in progress. request_Image advances it past missing sources,
		/// getEditImage past skipped items, and ImageEditEndCallBack after a save.
		/// </summary>
		private int m_ImageIndex = 0;
		private string m_OutPath;
		private string m_stJPEGAlert;
		private const string kJPEGAlert = "Warning/JPEGAlert";
		/// <summary>
		/// Holds the item count; a value of 1 selects the single-file prompts in CheckWarnings.
		/// </summary>
		private int m_iWarningDialog = 0;
		/// <summary>
		/// The existing output path shown in the last overwrite prompt; getEditImage compares each
		/// new path with it so the same file is not asked about twice.
		/// </summary>
		private string m_sDuplicationSaveFile = "";
		private bool m_bExtractionOfSaveData = false;
		/// <summary>
		/// True after "All" or an overwrite preference of "0"; getEditImage then skips the per-file
		/// overwrite check for every remaining item.
		/// </summary>
		private bool m_bMessageBoxDialogWarningMultipleAllUpDate = false;
		/// <summary>
		/// The last prompt answer. In getEditImage a No skips the current item and is reset to
		/// Cancel, so the next item is not skipped too.
		/// </summary>
		private DialogResult m_dialogResult = DialogResult.Cancel;
		private bool m_bMessageBoxDialogWarningMultipleDisplay = true;
		private string m_stOverWrite;
		private const string kOverWrite = "Warning/FileOverWriteAlert";
		EmFilterMode		m_filterMode = EmFilterMode.Normal;
		ClassAdjustmentParameters m_clAdjustParam = null;
		private string m_sCustomColorName = "";
		private string m_sCustomBwName = "";
		private string m_sCustomName = "";
		private E_SPPA_SELECT_GROUP m_eSection;
		/// <summary>
		/// Becomes true once a saved file has version 262144 or higher or is a JPEG; dialogOk then
		/// stores m_eSection in the "SaveDlg/SppaSelectGroup" preference.
		/// </summary>
		private Boolean m_eSectionUsed = false;
		/// <summary>
		/// Outputs for which saveImageFile returned 0; when the last item is skipped, a non-empty
		/// list ends with dialogOk instead of a cancel.
		/// </summary>
		private List<string> m_savedFiles = new List<string>();
		/// <summary>
		/// True when review parameters were passed in; m_clAdjustParam is then kept across items
		/// instead of being rebuilt from preferences.
		/// </summary>
		private Boolean m_isReviewWindow = false;
		private ClassAdjustmentParameters m_targetParams = null;
		/// <summary>
		/// Raised on both the OK and the cancel-on-main paths, before the base class closes the
		/// dialog.
		/// </summary>
		public event EventHandler Finish;

		[Outlet]
		private CtmButton btnCancel { get; set; }

		[Outlet]
		private NSImageView imgExtension { get; set; }

		[Outlet]
		private NSImageView imgThumb { get; set; }

		[Outlet]
		private NSTextField lblFileName { get; set; }

		[Outlet]
		private NSTextField lblPage { get; set; }

		[Outlet]
		private NSProgressIndicator prog { get; set; }

		/// <summary>
		/// Disposes each outlet that is set and nulls it; Dispose calls this only after it has
		/// released the two image views' images, since that step reads the outlets.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (prog != null) {
				prog.Dispose ();
				prog = null;
			}

			if (lblPage != null) {
				lblPage.Dispose ();
				lblPage = null;
			}

			if (imgThumb != null) {
				imgThumb.Dispose ();
				imgThumb = null;
			}

			if (imgExtension != null) {
				imgExtension.Dispose ();
				imgExtension = null;
			}

			if (lblFileName != null) {
				lblFileName.Dispose ();
				lblFileName = null;
			}
		}

		#region Constructors

		// Called when created from unmanaged code
		public ProgressStatusDialogSaveImageController (IntPtr handle) : base(handle)
		{

			Initialize ();
			
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public ProgressStatusDialogSaveImageController (NSCoder coder) : base(coder)
		{
			Initialize ();
			
		}
		
		/// <summary>
		/// Initialize runs first because it resets m_ItemList and m_x3fchk; the assignments after
		/// it then replace those defaults. A non-null review parameter set is stored twice:
		/// m_targetParams keeps the caller's reference and m_clAdjustParam holds its clone()
		/// result, which later steps change.
		/// </summary>
		public ProgressStatusDialogSaveImageController(List<CtmListViewItem> itemList, string outPath , string filename , string extension ,Ifd ifd , EmFilterMode filterMode , bool x3fChecked , string customColorName , string customMonoName , E_SPPA_SELECT_GROUP eSection, ClassAdjustmentParameters clAdjustParamReview = null)
			: base ("ProgressStatusDialogSaveImage")
		{
			Initialize();
			m_ItemList = itemList;
			m_OutPath = outPath;
			m_FileName = filename;
			m_Extension = extension;
			this.m_filterMode = filterMode;
			m_x3fchk = x3fChecked;
			this.m_sCustomColorName = customColorName;
			this.m_sCustomBwName = customMonoName;
			m_eSection = eSection;
			m_targetParams = clAdjustParamReview;
			if (m_targetParams != null)
            {
				m_clAdjustParam = m_targetParams.clone();
				m_isReviewWindow = true;
            }
			m_IfdBase = ifd;
		}

		void Initialize ()
		{
			// Shared by every constructor, so a controller built from a handle or coder starts
			// with an empty list and cleared flags.
			m_ItemList = new List<CtmListViewItem> ();
			m_x3fchk = false;
			m_eSectionUsed = false;
			
		}

		#endregion

		//strongly typed window accessor
		public new ProgressStatusDialogSaveImage Window {
			get {
				// Casts the base window to the concrete dialog type; an unexpected window type
				// throws InvalidCastException.
				return (ProgressStatusDialogSaveImage)base.Window;
			}
		}
		
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			InitializeProgressBar (prog);
			InitializePageItems(lblPage, imgThumb, imgExtension, lblFileName);
			SetupTextButton (btnCancel, RETURN_CODE.CANCEL);

			// Both alert preferences are cached before the worker starts, because CheckWarnings
			// compares them with "0"; ticking "don't show" during this run writes the preference
			// but leaves these cached copies unchanged.
			m_stJPEGAlert = PreferenceManager.getSPhotoproXMLFileStringValue (kJPEGAlert);
			m_stOverWrite = PreferenceManager.getSPhotoproXMLFileStringValue (kOverWrite);

			// Saving runs off the main thread so the dialog can show progress and receive Cancel;
			// the continuation logs a failure of the worker and closes the dialog as cancelled.
			Task.Factory.StartNew(()=> funcSaveImageLoadThread())
				.ContinueWith((t) => {
					// Only a faulted task is handled here; a normal finish leaves closing the
					// dialog to the callback chain or to the check that ended it.
					if (t.IsFaulted) {
						LanveNorUtility.Log(t.Exception.ToString());
						dialogCancelOnMain();
					}
				});
		}

		protected override void Dispose (bool disposing)
		{
			// The thumbnail and extension images are released before ReleaseDesignerOutlets nulls
			// the outlets that reach them.
			Window.Dispose ();
			
			if (imgThumb != null && imgThumb.Image != null) {
				imgThumb.Image.Dispose();
				imgThumb.Image = null;
			}
			
			if (imgExtension != null && imgExtension.Image != null) {
				imgExtension.Image.Dispose();
				imgExtension.Image = null;
			}
			
			ReleaseDesignerOutlets ();
			
			base.Dispose (disposing);
		}
		
		public override void dialogOk(object sender, EventArgs e)
		{
			LanveNorUtility.LogDebug("DialogEnd Start");
			
			// The section preference is written only if at least one saved file set m_eSectionUsed
			// in ImageEditEndCallBack.
			if (m_eSectionUsed) {
				Int32 _iPreference = (int)m_eSection;
				PreferenceManager.setSPhotoproXMLFileValue ("SaveDlg/SppaSelectGroup", _iPreference.ToString(), true);
			}

			((NSApplication.SharedApplication.Delegate as AppDelegate)).UpdateDisplayItemsIfNeeded(m_OutPath);
			if(Finish != null) {
				Finish (this, null);
			}
			base.dialogOk(sender, e);
			LanveNorUtility.LogDebug("DialogEnd End");
		}
		public override void dialogCancel (object sender, EventArgs e)
		{
			// The Cancel button does not close the dialog. It only sets m_CancelValue to the
			// cancel ID, which ProgressBarCallBack returns to the processing side and turns into
			// m_bCancelDone; the dialog closes later through dialogCancelOnMain.
			m_CancelValue = m_MainProcess.iApp2DllCancelID;
		}

		/// <summary>
		/// Worker-side exit: it moves to the main thread, raises Finish and then closes through the
		/// base cancel handling.
		/// </summary>
		private void dialogCancelOnMain () {
			InvokeOnMainThread (() => {
				if (Finish != null) {
					Finish (this, null);
				}		
				base.dialogCancel(this, null);
			});
		}

		/// <summary>
		/// "DisplayThumbnail" is the method to display the thumbnail based on the index received as the parameter.
		/// </summary>
		/// <param name="nIdx">"nIdx" is the index of the item to display</param>
		protected void DisplayThumbnail(Int32 nIdx) {
			// Throws when nIdx is outside m_ItemList; the count is passed so the page display can
			// show the total.
			CtmListViewItem _itemListData = m_ItemList[nIdx];
			DisplayThumbnail(_itemListData, nIdx, m_ItemList.Count);
		}

		/// <summary>
		/// '''管理画面の保存ボタンを押した際の処理。
		/// </summary>
		/// <remarks></remarks>
		private	void	funcSaveImageLoadThread ()
	{
			// Resets m_CancelValue to the normal ID, so a cancel value left from earlier is not
			// reported by ProgressBarCallBack; a false result from CheckWarnings means the dialog
			// is already being cancelled.
			m_MainProcess = MainProcess.getInstance ();

			m_CancelValue = m_MainProcess.iApp2DllNormalID;
			if (!CheckWarnings()) return;

			// Both branches start at index 0 and request the first item with a thumbnail update.
			if (m_FileName == null) {
				imageSaveMainStart ();
			} else {
				imageSaveReviewStart ();
			}
		}

		private void imageSaveMainStart() {
			m_ImageIndex = 0;
			request_Image (true);
		}

		private void imageSaveReviewStart() {
			m_ImageIndex = 0;
			request_Image (true);
		}

		/// <summary>
		/// Returns false only after it has already queued dialogCancelOnMain; true lets saving
		/// start. A non-null m_OutPath takes the main-list branch, where duplicates come from
		/// CheckDuplicationSaveFile; otherwise the single m_FileName is checked.
		/// </summary>
		protected Boolean CheckWarnings() {
			if (m_OutPath != null) //メイン
			{
				this.m_iWarningDialog = m_ItemList.Count;

				// Null or an empty list means no output would overwrite an existing file.
				List<String> listFiles = BusinessLogic.CheckDuplicationSaveFile (m_ItemList, m_OutPath + "/", m_Extension, m_FileName);

				if (listFiles == null || listFiles.Count == 0)
				{
					this.m_bExtractionOfSaveData = true;
				}
				else
				{
					//add start reference
					if(checkLockdFileList(listFiles)) {
						dialogCancelOnMain();
						return false;
					}
					//add end reference
					//最初の重複ファイルの発見
					this.m_sDuplicationSaveFile = listFiles [0];
					// With one item, the JPEG prompt appears only when the output extension and
					// the source extension are both exactly ".jpg" (a case-sensitive match); the
					// overwrite prompt follows.
					if (m_iWarningDialog == 1) {
						if (this.m_stJPEGAlert == "0") {
							this.m_bExtractionOfSaveData = true;
						} else {
							String _ext = Path.GetExtension (m_ItemList [0].FileName);
							if ((".jpg" == m_Extension) && ((".jpg" == _ext))) {
								// InvokeOnMainThread waits for the block to finish, so
								// m_dialogResult already holds the answer when it is read on the
								// worker thread below.
								InvokeOnMainThread(() => {
								MessageBoxDialogWarningSingular notice = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING","E_STR_MSGDLG_OVERWRITE_JPEG");
								this.m_dialogResult = notice.RunModal();
								//Preference Update If necessary 
								if (notice.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
									PreferenceManager.setSPhotoproXMLFileValue (kJPEGAlert, "0", true);
									PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
								}
								notice.Dispose();
								});
								// Only No cancels; any other answer goes on to the overwrite
								// check.
								if (this.m_dialogResult == DialogResult.No) {
									dialogCancelOnMain();
									return false;
								}
							}
						}
						if (this.m_stOverWrite == "0") {
							this.m_bExtractionOfSaveData = true;
						} else {
							InvokeOnMainThread(() => {
							MessageBoxDialogWarningSingular confirm = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1" , m_sDuplicationSaveFile);
							this.m_dialogResult = confirm.RunModal();
							//Preference Update If necessary 
							if (confirm.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
								PreferenceManager.setSPhotoproXMLFileValue (kOverWrite, "0", true);
								PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
							}
							confirm.Dispose();
							});
							// Yes allows the save and No cancels; any other answer still returns
							// true.
							if (this.m_dialogResult == DialogResult.Yes) {
								this.m_bExtractionOfSaveData = true;
							} else if (this.m_dialogResult == DialogResult.No) {
								dialogCancelOnMain();
								return false;
							}

						}
					} else {
						// An overwrite alert preference of "0" also switches off every per-file
						// overwrite prompt for multiple items.
						if (this.m_stOverWrite == "0") {
							this.m_bExtractionOfSaveData = true;
							this.m_bMessageBoxDialogWarningMultipleDisplay = false;
							this.m_bMessageBoxDialogWarningMultipleAllUpDate = true;
							return true;
						}

						// Yes and No both continue, and the real per-file choice is made in
						// getEditImage. Example: for items A and B where A's output exists and the
						// answer is No, getEditImage(0) finds A's path equal to
						// m_sDuplicationSaveFile with a No result and skips A, then processes B.
						InvokeOnMainThread (() => {
						MessageBoxDialogWarningMultiple notice = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1",m_sDuplicationSaveFile);
						this.m_dialogResult = notice.RunModal();
						//Preference Update If necessary 
						if (notice.ctmCheckBoxNoDisplayWarning.State == NSCellStateValue.On) {
							PreferenceManager.setSPhotoproXMLFileValue (kOverWrite, "0", true);
							PreferenceManager.setSPhotoproXMLFileValue("Preference/AllWarning", "0", true);
						}
						notice.Dispose();
						});
						if (this.m_dialogResult == DialogResult.Yes) {
							this.m_bExtractionOfSaveData = true;
						} else if (this.m_dialogResult == DialogResult.No) {
							this.m_bExtractionOfSaveData = true;
						} else if (this.m_dialogResult == DialogResult.Yes) {
							this.m_bExtractionOfSaveData = true;
							this.m_bMessageBoxDialogWarningMultipleDisplay = false;
							this.m_bMessageBoxDialogWarningMultipleAllUpDate = false;
						} else if (this.m_dialogResult == DialogResult.All) {
							this.m_bExtractionOfSaveData = true;
							this.m_bMessageBoxDialogWarningMultipleDisplay = false;
							this.m_bMessageBoxDialogWarningMultipleAllUpDate = true;
						} else if (this.m_dialogResult == DialogResult.Cancel) {
							dialogCancelOnMain();
							return false;
						}
					}
				}
			} else //レビュー
			{
				// Review save: only m_FileName itself is checked for a lock and, if the preference
				// allows, for an overwrite prompt.
				List<String> _listFiles = new List<String> ();
				_listFiles.Add (m_FileName);
				//add start reference
				if(checkLockdFileList(_listFiles)) {
					dialogCancelOnMain();
					return false;
				}
				//add end reference
				if (this.m_stOverWrite == "0") {
					this.m_bExtractionOfSaveData = true;
					return true;
				}

				//最初の重複ファイルの発見
				if (File.Exists (m_FileName)) {
					m_sDuplicationSaveFile = m_FileName;
				}

				if (String.IsNullOrEmpty (m_sDuplicationSaveFile)) {
					this.m_bExtractionOfSaveData = true;
				} else {
					InvokeOnMainThread (() => {
						MessageBoxDialogWarningSingular notice = new MessageBoxDialogWarningSingular ("E_STR_MSGDLG_OVERWRITE_MSG1", m_sDuplicationSaveFile);
						this.m_dialogResult = notice.RunModal ();
						notice.Dispose ();
					});
					// Yes allows the save and No cancels; any other answer still returns true.
					if (this.m_dialogResult == DialogResult.Yes) {
						this.m_bExtractionOfSaveData = true;
					} else if (this.m_dialogResult == DialogResult.No) {
						dialogCancelOnMain ();
						return false;
					}
				}
			}
			return true;
		}
		//add start reference
		private bool checkLockdFileList(List<string> ckFileList) {
			// Only existing files are checked. The first locked one shows a read-only error and
			// returns true, so later files are not checked.
			Boolean _retVal = false;
			NSFileAttributes _attributes = null;
			foreach (String _ckFileName in ckFileList) {
				if(File.Exists(_ckFileName)){
					_retVal = NSUtility.IsFileDirLocked(_ckFileName, ref _attributes);
					if(_retVal){
						InvokeOnMainThread (() => {
							MessageBoxDialogOK objMessageBoxDialogOK = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_ERR_READONLY", _ckFileName);
							objMessageBoxDialogOK.RunModal ();
							objMessageBoxDialogOK.Dispose ();
						});
						return true;
					}
				}
			}
			return _retVal;
		}
		/// <summary>
		/// Same lock check as checkLockdFileList, but on names built by MakeSaveFileName from each
		/// item's ToString(); it returns true at the first locked file after showing the error.
		/// </summary>
		public Boolean checkItemLockedFiles(List<CtmListViewItem> saveItemList, String sOutPath, String sExtension) {
			String sSaveFileName = "";
			Boolean _retVal = false;
			foreach (CtmListViewItem itemList in saveItemList) {
				sSaveFileName = BusinessLogic.MakeSaveFileName(sOutPath, itemList.ToString(), sExtension);
				if (File.Exists(sSaveFileName)) {
					NSFileAttributes attributes = null;
					if (NSUtility.IsFileDirLocked(sSaveFileName, ref attributes)) {
						InvokeOnMainThread (() => {
							MessageBoxDialogOK objMessageBoxDialogOK = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_ERR_READONLY", sSaveFileName);
							objMessageBoxDialogOK.RunModal();
							objMessageBoxDialogOK.Dispose();
						});
						return true;
					}
				}
			}
			return _retVal;
		}
		//add end reference
		public int ProgressBarCallBack (int iPercentage) {
			try {
				if(this.m_MainProcess.iApp2DllCancelID == this.m_CancelValue) {
					m_bCancelDone = true;
				}
				else if((this.m_MainProcess.iDll2AppCancelDoneID == iPercentage) || ((0 <= iPercentage) && (100 >= iPercentage))) {
					//進捗表示を更新します。
					updateProgressValue (iPercentage);
				}
			}
			catch {
				this.m_CancelValue = -2;  //ERR_PROPERTY_GET_FAIL
			}

			return this.m_CancelValue;
		}
        /// <summary>
        /// Status 0 saves the image and moves to the next item. Status 12 finalizes and ends the
        /// dialog without saving or advancing. Any other status shows the mapped error and cancels.
        /// LanveNorException gets this window and the file name attached before being rethrown;
        /// other exceptions go through throwDortanexException.
        /// </summary>
        public void ImageEditEndCallBack (IntPtr cpInputImage , IntPtr cpLensInfo , System.Drawing.Bitmap bmOutputImage , stRECT rcInputImagePixel , IntPtr cpCamFile , int returnStatus , FuncImagePram param) {
            LanveNorUtility.LogDebug("Editend Start");

            switch (returnStatus) {
                case 0:
                case 12:
                    try {
                        // The lens info and camera file blocks are freed with FreeHGlobal only on
                        // statuses 0 and 12.
                        this.m_CancelValue = this.m_MainProcess.iApp2DllNormalID;
                        if (IntPtr.Zero != cpLensInfo) {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(cpLensInfo);
                            cpLensInfo = IntPtr.Zero;
                        }
                        if (IntPtr.Zero != cpCamFile) {
                            System.Runtime.InteropServices.Marshal.FreeHGlobal(cpCamFile);
                            cpCamFile = IntPtr.Zero;
                        }
                        //編集終了処理を行います。
                        ImageFileInfo imgFileInfo = m_ItemList[m_ImageIndex].imageFileInfoItem.imageFileInfo;
                        // A Lock item is treated as pre-scaled: it skips the parameter write-back
                        // and the thumbnail update, and saveImageFile's last argument becomes
                        // true.
                        bool isPreScaled = m_ItemList[m_ImageIndex].Lock;

                        if (returnStatus == 0)
                        {
                            //現像パラメーターを保存します。
                            if (m_x3fchk && !isPreScaled)
                            {
								m_MainProcess.setSppaLastSection(imgFileInfo, m_eSection, m_clAdjustParam.eProcessMode);
                                m_MainProcess.saveX3FAdjustmentParametersMain(imgFileInfo, m_clAdjustParam);

                                if (m_eSectionUsed == false)
                                {
                                    // Once true it stays true for the rest of the run.
                                    m_eSectionUsed = (262144 <= imgFileInfo.version) || (imgFileInfo.FileType == EmFileType.JPEG);
                                }

                                //サムネイル画像を更新します。
                                UInt32 _uiAdditionalValue = 0;
                                EmColor level = EmColor.Normal;
                                // If the tag value can be read, the bit with value 2 selects Mono
                                // and otherwise Normal; if it cannot be read, the level is I18.
                                if (FileIOUtility.getFileTagMarkValue(imgFileInfo, ref _uiAdditionalValue))
                                {
                                    if ((_uiAdditionalValue & 2u) != 0)
                                    {
                                        level = EmColor.Mono;
                                    }
                                    else
                                    {
                                        level = EmColor.Normal;
                                    }
                                }
                                else
                                {
                                    level = EmColor.I18;
                                }

								if (bmOutputImage != null) {
									// The bitmap is rotated by eRotate only for the stored
									// thumbnail; the second switch applies the reverse turn (90
									// then 270, 180 then 180, 270 then 90), so saveImageFile gets
									// the bitmap in its original orientation.
									switch (m_clAdjustParam.eRotate) {
									case ERotate.BACK_LEFT:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
										break;
									case ERotate.BACK_RIGHT:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
										break;
									case ERotate.WIDTH_TURN:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
										break;
									default:
										break;
									}
									m_MainProcess.setThumbnailImage(imgFileInfo, level, bmOutputImage);
									switch (m_clAdjustParam.eRotate) {
									case ERotate.BACK_LEFT:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
										break;
									case ERotate.BACK_RIGHT:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
										break;
									case ERotate.WIDTH_TURN:
										bmOutputImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
										break;
									default:
										break;
									}
								}
                            }

                            //画像ファイルを保存します。
                            String _sOutFile;
                            // Example: with m_OutPath "/out", item Text "IMG1.X3F" and m_Extension
                            // ".jpg", the main-list output is "/out/IMG1.jpg".
                            if (m_FileName == null) {
                                _sOutFile = Path.GetFileNameWithoutExtension(m_ItemList[m_ImageIndex].Text);
                            } else {
                                _sOutFile = m_FileName;
                            }
                            _sOutFile = m_OutPath + "/" + _sOutFile + m_Extension;

                            int _iSaveResult = m_MainProcess.saveImageFile (imgFileInfo , _sOutFile , bmOutputImage , m_Ifd , m_clAdjustParam , ! (m_x3fchk && !isPreScaled));
                            // A failed save is only logged; the item still counts as processed and
                            // the loop goes on.
                            if (_iSaveResult != 0) {
                                LanveNorUtility.Log("m_MainProcess.saveImageFile() return " + _iSaveResult);
                            } else {
                                m_savedFiles.Add(_sOutFile);
                            }

                            //bmOutputImage から派生したオブジェクトを先に　Dispose()　してメモリリークしないよう回避。
                            if (bmOutputImage != null) {
                                LanveNorUtility.Log("try bmOutputImage.Dispose ();");
                                // The bitmap is not used after this point, so it is disposed once
                                // the thumbnail and the save are done.
                                bmOutputImage.Dispose();
                            }
							if (m_x3fchk) {
								// This refresh runs before m_ImageIndex++, because
								// InvokeOnMainThread waits for the block, so it refreshes the item
								// that was just saved.
								this.InvokeOnMainThread(() => {
									m_ItemList[m_ImageIndex].RefreshThumbnailImage();
								});
							}
                            m_ImageIndex++;

							this.InvokeOnMainThread(() => {
	                            updateProgressValue(100);
							});

                            ReviewWindowInfoItem[] ar = m_MainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                            // Finalizes only when all three review window slots are empty; the
                            // array must have at least three entries.
                            if (ar[0].ReviewWindowForm == null && ar[1].ReviewWindowForm == null && ar[2].ReviewWindowForm == null)
                            {
                                m_MainProcess.finalizeEditImage(imgFileInfo, false, (int)param.clsAdjustmentParameters.usWindowID, 0);
                            }

                            // The next item is requested from inside this callback. After the last
                            // item, m_bCancelDone decides between dialogOk and the cancel path.
                            if (m_ImageIndex < m_ItemList.Count) {
                                request_Image (true);
                            } else {
                                if (!m_bCancelDone) {
                                    this.InvokeOnMainThread (() => {
                                        dialogOk(this, null);
                                    });
                                }

								if (m_bCancelDone) {
									dialogCancelOnMain();
								}
                            }
                        }
                        else
                        {
                            // Status 12 ends the run here without saving this item and without
                            // requesting the rest.
                            m_MainProcess.finalizeEditImage(imgFileInfo, false, E_FREE_DLL.NONE, 0);
                            if (!m_bCancelDone) {
                                this.InvokeOnMainThread (() => {
                                    dialogOk(this, null);
                                });
                            } else {
                                dialogCancelOnMain();
                            }
                        }
                        LanveNorUtility.Log("End");
                        LanveNorUtility.LogDebug("Editend End");
                    } catch (LanveNorException spe) {
                        spe.oWindow = this;
                        spe.strFileName = m_FileName;
                        throw spe;
                    } catch (Exception ex) {
                        LanveNorException.throwDortanexException(ex, m_FileName, this);
                    }
                    break;
                default:
                    {
                        // This error path closes through base.dialogCancel directly, so Finish is
                        // not raised here.
                        E_ErrMsgID errID = Utility.chgErrMsgId(returnStatus);
                        this.InvokeOnMainThread (() => {
						    ErrDialog.showErrDialog(errID, "[" + m_FileName + "]", this);
							base.dialogCancel(this, null);
						});
                    }
                    break;
            }

        }

		/// <summary>
		/// A missing source file is skipped by calling itself again. For example, with three items
		/// and item 1 missing, item 2 is requested. If no later source exists, the dialog ends with
		/// dialogOk. Index 0 is read without a count check, so the list must not be empty at the
		/// first call.
		/// </summary>
		private void request_Image(Boolean bUpdateThumbnail, Boolean bUpdateLabel = false) {
			//現在処理中のindexを主スレッドに送って、主スレッドで表示してもらう。
			if (File.Exists (m_ItemList [m_ImageIndex].FileName)) {
				// Copied so the main-thread block uses the index that was current at this call.
				Int32 nIdx = m_ImageIndex;

				this.InvokeOnMainThread(()=>{
	                if (bUpdateThumbnail) {
	                    DisplayThumbnail (nIdx);
	                }
	                if (bUpdateLabel) {
						lblPage.StringValue = String.Format("{0} of {1}", nIdx + 1, m_ItemList.Count);
					}
	                // Resets the bar to 0 before each item's processing starts.
	                updateProgressValue (0);
				});
				getEditImage(nIdx);
			} else {
				m_ImageIndex++;
				if (m_ImageIndex < m_ItemList.Count) {
					request_Image(bUpdateThumbnail, bUpdateLabel);
				} else {
					LanveNorUtility.LogDebug ("None Next");
					this.InvokeOnMainThread (() => {
						dialogOk(this, null);
					});
				}
			}

		}

		/// <summary>
		/// Makes the overwrite choice for one item. On a skip it moves to the next item; otherwise
		/// it builds m_Ifd and m_clAdjustParam and starts processing, whose result comes back
		/// through ImageEditEndCallBack.
		/// </summary>
		private void getEditImage(int index)
		{
			m_bExtractionOfSaveData = true;
			// The per-file check runs only until "All" or the overwrite preference has switched it
			// off.
			if (this.m_bMessageBoxDialogWarningMultipleAllUpDate == false) {
				this.m_bMessageBoxDialogWarningMultipleDisplay = true;

				//保存ファイル名の作成
				String _FileName = "";
				if (m_FileName == null) {
					_FileName = BusinessLogic.MakeSaveFileName(m_OutPath + "/", m_ItemList [index].Text, m_Extension);
				} else {
					_FileName = m_OutPath + "/" + m_FileName + m_Extension;
				}

				// A newly found existing path becomes the prompt target. The same path as before
				// reuses the earlier answer: a No on index 0 skips the item, and any other case
				// just suppresses the prompt.
				if (File.Exists (_FileName)) {
					if (this.m_sDuplicationSaveFile != _FileName) {
						this.m_sDuplicationSaveFile = _FileName;
					} else {
						if (index == 0 && m_dialogResult == DialogResult.No) {
							this.m_bExtractionOfSaveData = false;
						} else {
							this.m_bMessageBoxDialogWarningMultipleDisplay = false;
						}
					}

					// Index 0 is never prompted here, because CheckWarnings has already asked
					// about the first duplicate.
					if (index == 0) {
						this.m_bMessageBoxDialogWarningMultipleDisplay = false;
					}
				} else {
					this.m_bMessageBoxDialogWarningMultipleDisplay = false;
				}

				if (this.m_bMessageBoxDialogWarningMultipleDisplay) {
					//重複フィアルが存在するのでメッセージを表示する。
					InvokeOnMainThread (() => {
						MessageBoxDialogWarningMultiple notice = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", m_sDuplicationSaveFile);
						this.m_dialogResult = notice.RunModal ();
						notice.Dispose ();
					});
					if (this.m_dialogResult == DialogResult.Yes) {
						this.m_bExtractionOfSaveData = true;
					} else if (this.m_dialogResult == DialogResult.No) {
						this.m_bExtractionOfSaveData = false;
					} else if (this.m_dialogResult == DialogResult.All) {
						this.m_bExtractionOfSaveData = true;
						this.m_bMessageBoxDialogWarningMultipleDisplay = false;
						this.m_bMessageBoxDialogWarningMultipleAllUpDate = true;
					} else if (this.m_dialogResult == DialogResult.Cancel) {
						dialogCancelOnMain ();
						return;
					}
				}
			}
			// Skip path: the answer is reset to Cancel and the bar is set to 100. The next item is
			// requested with a page label update but no thumbnail. After the last item, any saved
			// file ends with OK and otherwise the dialog is cancelled.
			if (this.m_dialogResult == DialogResult.No) {
				this.m_dialogResult = DialogResult.Cancel;
				m_ImageIndex++;

				InvokeOnMainThread(() => {prog.DoubleValue = 100;});

				if (m_ImageIndex < m_ItemList.Count)
				{
					this.request_Image(false, true);
				}
				else
				{
					if(m_savedFiles.Count > 0)
					{
						InvokeOnMainThread (() => {
							dialogOk (this, null);
						});					
					}
					else {
						dialogCancelOnMain ();
					}
				}
			}else if (this.m_bExtractionOfSaveData) {
                ImageFileInfo imgFileInfo = m_ItemList[index].imageFileInfoItem.imageFileInfo;
                if (m_Ifd != null) {
                    m_Ifd.clear();
                    m_Ifd = null;
                }
                // Each image starts from a new copy of m_IfdBase, and the previous copy is cleared
                // first.
                m_Ifd = new Ifd();
                m_Ifd.copyEntry(m_IfdBase);

                //以下の項目[0-3]について、現在指定された値を使って、最適化を行います。しかし、レビューウィンドウが
                //表示され、その後、保存ダイアログが表示され保存処理した場合、コーナー、水平、垂直、歪曲補正パラメータ
                //は、レビューウィンドウで更新したを引き継いでもらいたいので、IsImageAdjustmentParametersNeedReSetup = False
                //とし、パラメータ初期設定処理を回避させる。
                //[0] eTrimming
                //[1] eAspectRatio
                //[2] sRotate
                //[3] dicHoseiGain

                if (!this.m_isReviewWindow) {
                    if (m_clAdjustParam != null) {
                        m_clAdjustParam.Dispose();
                        m_clAdjustParam = null;
                    }
                    m_clAdjustParam = new ClassAdjustmentParameters();
                    if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null) {
                        m_clAdjustParam.eBinningSetting = EBinningSettingParameters.AUTO;
                    } else {
                        if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") != 0) {
                            m_clAdjustParam.eBinningSetting = EBinningSettingParameters.AUTO;
                        } else {
                            m_clAdjustParam.eBinningSetting = EBinningSettingParameters.NO_CHANGE;
                        }
                    }
                    if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null ||
                        PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU") != 0) {
                        m_clAdjustParam.bGPUProcessing = true;
                        m_clAdjustParam.stSavedGPUCard = m_MainProcess.getGPUCardStructre();
                    } else {
                        m_clAdjustParam.bGPUProcessing = false;
                        m_clAdjustParam.stSavedGPUCard = IntPtr.Zero; //　GPUCARD_INFO_FAIL
                    }
                }
                // In Filled mode, a readable BW tag selects the custom mono name and otherwise the
                // colour name; other modes keep the previous m_sCustomName, which starts as "".
                if (EmFilterMode.Filled == m_filterMode) {
                    uint _uiValue = 0;
                    if (FileIOUtility.getFileTag_BwValue(imgFileInfo, ref _uiValue)) {
                        m_sCustomName = m_sCustomBwName;
                    } else {
                        m_sCustomName = m_sCustomColorName;
                    }
                }
                // Each item's Mono flag decides BW or COLOR, even when the review parameters are
                // reused.
                m_clAdjustParam.eProcessMode = m_ItemList[index].Mono ? EProcessMode.BW : EProcessMode.COLOR;

                // Zero pointers and an all-zero rectangle are passed as the image data and pixel
                // area for this request.
                IntPtr cpClosedImageData = IntPtr.Zero;
                IntPtr cpOpenedImageData = IntPtr.Zero;
                stRECT rcSaveImagePixel;
                rcSaveImagePixel.left = 0;
                rcSaveImagePixel.top = 0;
                rcSaveImagePixel.right = 0;
                rcSaveImagePixel.bottom = 0;

                AdjustmentParametersIF sppaif = new AdjustmentParametersIF(imgFileInfo);
                sppaif.setBrirerelSection(this.m_eSection);

                //スキャンの場合、Xトランスの場合は、基準画像から生成しない
                if (EmFilterMode.Scan != this.m_filterMode) {
                    m_MainProcess.getAdjustmentParametersFirstGeneration(m_filterMode, 0, m_sCustomName, sppaif, ref m_clAdjustParam);

                    //塗りつぶし画素情報は、スレッド処理で最後に作られるので、レビューウィンドウがあるときはその経過
                    if (m_filterMode == EmFilterMode.Filled && m_targetParams != null) {
						// The review window's field-present values are merged in on the main
						// thread; the working ulFieldPresents0..3 are then set back to their Org
						// values.
						this.InvokeOnMainThread (() => {
							if (m_targetParams != null) {
								if (m_clAdjustParam.eProcessMode == EProcessMode.COLOR) {
									BusinessLogic.UpdateFiledPresentsColor (m_targetParams, true, ref m_clAdjustParam);
								} else {
									BusinessLogic.UpdateFiledPresentsMono (m_targetParams, true, ref m_clAdjustParam);
								}
								m_clAdjustParam.ulFieldPresents0 = m_clAdjustParam.ulFieldPresents0Org;
								m_clAdjustParam.ulFieldPresents1 = m_clAdjustParam.ulFieldPresents1Org;
								m_clAdjustParam.ulFieldPresents2 = m_clAdjustParam.ulFieldPresents2Org;
								m_clAdjustParam.ulFieldPresents3 = m_clAdjustParam.ulFieldPresents3Org;
							}
						});
                    }

                    //出力画像サイズと解像度を算出
                    BusinessLogic.calculateImageSaveSize(m_Ifd, imgFileInfo, ref m_clAdjustParam);
                    //現像方式を設定
                    m_clAdjustParam.uiDevelopingDesignation = BusinessLogic.GetDevelopingDesignation(m_filterMode, m_Ifd);
                    //色空間を設定。Ifdの取得が遅い旨保存解像度変更のバグの原因だった。
                    m_clAdjustParam.eColorSpace = BusinessLogic.GetColorSpace(m_Ifd);
                    m_MainProcess.getEditImage(E_RPEventID.M_EVENT_SAVE_IMAGE, m_clAdjustParam, imgFileInfo, new funcProgressBarPtr(this.ProgressBarCallBack), new funcImageEditEndPtr(ImageEditEndCallBack), cpClosedImageData, cpOpenedImageData, rcSaveImagePixel, this);
                } else {
                    //レビューのレンジマップ値を取得
                    ClassAdjustmentParameters clAdjustParamRange = new ClassAdjustmentParameters();
                    if (!this.m_isReviewWindow || m_clAdjustParam == null) {
                        m_MainProcess.getAdjustmentParametersFirstGeneration(m_filterMode, 0, m_sCustomName, sppaif, ref m_clAdjustParam);
                    }
                    //出力画像サイズと解像度を算出
                    BusinessLogic.calculateImageSaveSize(m_Ifd, imgFileInfo, ref m_clAdjustParam);

                    //常に全体画像の出力になるよう設定
                    UInt16 sx = 0;
                    UInt16 sy = 0;
                    UInt16 ex = 0;
                    UInt16 ey = 0;
                    // The crop bounds come from the image rows and columns and eAspectRatio; any
                    // trimming already in the parameters is replaced.
                    LanveNorUtility.getCropPosFromAspectRate((int)imgFileInfo.FileHeader.imageRows, (int)imgFileInfo.FileHeader.imageColumns, m_clAdjustParam.eAspectRatio, ref sx, ref sy, ref ex, ref ey);
                    m_clAdjustParam.usTrimmingLeft = sx;
                    m_clAdjustParam.usTrimmingTop = sy;
                    m_clAdjustParam.usTrimmingRight = ex;
                    m_clAdjustParam.usTrimmingBottom = ey;
                    //現像方式を設定
                    m_clAdjustParam.uiDevelopingDesignation = BusinessLogic.GetDevelopingDesignation(m_filterMode, m_Ifd);
                    //色空間を設定。Ifdの取得が遅い旨保存解像度変更のバグの原因だった。
                    m_clAdjustParam.eColorSpace = BusinessLogic.GetColorSpace(m_Ifd);
                    m_MainProcess.getEditImage(E_RPEventID.M_EVENT_SAVE_IMAGE, m_clAdjustParam, imgFileInfo, new funcProgressBarPtr(this.ProgressBarCallBack), new funcImageEditEndPtr(ImageEditEndCallBack), cpClosedImageData, cpOpenedImageData, rcSaveImagePixel, m_filterMode, ref clAdjustParamRange, this);
                }
                // Disposed once the getEditImage call has returned.
                sppaif.Dispose();
            }
		}

    }
}
