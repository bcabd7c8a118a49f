/*
 * Renders each item of a print list in turn and collects the resulting bitmaps in PrintImages,
 * while a modal dialog shows page and percent progress. AwakeFromNib either starts at once on a
 * background task or waits for MainProcess to raise FuncPrintImage_Load. request_Image then skips
 * missing files and hands the current item to getEditImage, which builds adjustment parameters and
 * calls MainProcess.getEditImage with ProgressBarCallBack and ImageEditEndCallBack. The end
 * callback stores the bitmap, advances m_imageIndex and requests the next item, or ends the dialog
 * through dialogOk or dialogCancel. m_imageIndex, m_lstOriginImage and the four native pointer
 * properties are shared across these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.InteropServices;
using AppKit;
using CoreGraphics;
using Foundation;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.MarshalStructure;


namespace LanveNor.Ui.Forms
{
	[Register("ProgressStatusDialogPrintController")]
	public class ProgressStatusDialogPrintController : ProgressStatusDialogBaseController
	{
		#region Data Members
		/// <summary>
		/// Selects which section setBrirerelSection uses when adjustment parameters are read; used
		/// only outside one-tap optimize mode.
		/// </summary>
		private E_SPPA_SELECT_GROUP m_sppaSelect = E_SPPA_SELECT_GROUP.SPPA_BOTH;
		/// <summary>
		/// Stays zero until the first AVI result that comes with a parameter object is cached. From
		/// then on, later requests reuse this input, the native lens and camera buffers are no
		/// longer freed, and edit-image finalization is skipped.
		/// </summary>
		private IntPtr m_inputimage = IntPtr.Zero;
		private IntPtr m_lensinfo = IntPtr.Zero;
		private IntPtr m_caminfo = IntPtr.Zero;
		private IntPtr m_uniqueID = IntPtr.Zero;
		public IntPtr inputimage
		{
			get{ return m_inputimage; }
			set{ m_inputimage = value; }
		}
		public IntPtr lensinfo
		{
			get{ return m_lensinfo; }
			set{ m_lensinfo = value; }
		}
		public IntPtr caminfo
		{
			get{ return m_caminfo; }
			set{ m_caminfo = value; }
		}
		public IntPtr uniqueID
		{
			get{ return m_uniqueID; }
			set{ m_uniqueID = value; }
		}
		/// <summary>
		/// Items to render, in output order; m_imageIndex and PrintImages both follow this order.
		/// </summary>
		private List<CtmListViewItem> m_itemList;
		/// <summary>
		/// Zero-based position of the item being rendered; it also serves as the count of items
		/// already finished or skipped.
		/// </summary>
		private int m_imageIndex;
		private List<CGSize> m_outputImageSize;
		private EmFilterMode m_filterMode;
		private string m_strCustomNameColor;
		private string m_strCustomNameBw;
		private List<Image> m_lstOriginImage;
		/// <summary>
		/// Held while getEditImage builds and submits one request, so two requests cannot be
		/// assembled at the same time.
		/// </summary>
		private object m_syncObject = new object();
		/// <summary>
		/// True only when the full constructor received no adjustment parameters; passed on to
		/// checkAspectRatio.
		/// </summary>
		private bool m_bIsMainWindow;
		private ClassAdjustmentParameters m_clAdjustParam;
		private const int PRINT_US_WINDOWID = 0;
		/// <summary>
		/// PRINT here forces developing designation 1 for X3F and AVI items.
		/// </summary>
		private PrintDefine.PREVIEW_TYPE m_previewType;
		#endregion

		#region Outlets
		[Outlet]
		private NSTextField lblPage { get; set; }

		[Outlet]
		private NSProgressIndicator prog { get; set; }

		/// <summary>
		/// Disposes the nib outlets and nulls them, so a second call does nothing.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (prog != null)
			{
				prog.Dispose();
				prog = null;
			}
			if (lblPage != null)
			{
				lblPage.Dispose();
				lblPage = null;
			}
		}
		#endregion

		#region Ctor
		public ProgressStatusDialogPrintController(IntPtr handle)
			: base(handle)
		{
			Initialize();

		}

		[Export("initWithCoder:")]
		public ProgressStatusDialogPrintController(NSCoder coder)
			: base(coder)
		{
			Initialize();
		}

		/// <summary>
		/// Initialize runs first, so the lists it creates are replaced by the caller's values here;
		/// targetItems and outputImageSize must have matching indices.
		/// </summary>
		public ProgressStatusDialogPrintController(List<CtmListViewItem> targetItems, List<CGSize> outputImageSize, EmFilterMode filterMode, string cstmNameColor, string cstmNameBw, E_SPPA_SELECT_GROUP sppaSelect, ClassAdjustmentParameters clAdjustParam, PrintDefine.PREVIEW_TYPE previewType)
			: base("ProgressStatusDialogPrint")
		{
			Initialize();
			m_itemList = targetItems;
			m_outputImageSize = outputImageSize;
			m_filterMode = filterMode;
			m_strCustomNameColor = cstmNameColor;
			m_strCustomNameBw = cstmNameBw;
			m_sppaSelect = sppaSelect;
			m_clAdjustParam = clAdjustParam;
			m_previewType = previewType;
			// A null parameter set means the request came from the main window, and getEditImage
			// then reads binning and GPU choices from preferences.
			if (m_clAdjustParam == null)
			{
				m_bIsMainWindow = true;
			}
		}

		/// <summary>
		/// Resets the index and creates empty lists so the nib constructors never see null lists.
		/// </summary>
		private void Initialize()
		{
			m_imageIndex = 0;
			m_outputImageSize = new List<CGSize>();
			m_lstOriginImage = new List<Image>();

		}
		#endregion
		#region [Synonym]
		/// <summary>
		/// for Synonym
		/// </summary>
		public new ProgressStatusDialogPrint Window
		{
			get { return (ProgressStatusDialogPrint)base.Window; }
		}

		/// <summary>
		/// for Synonym
		/// 
		/// </summary>
		public List<Image> PrintImages
		{
			// Holds one entry per item: a bitmap, or null for a file that was missing. It is set
			// to null after dialogCancel.
			get { return m_lstOriginImage; }
		}

		#endregion
		#region Override Method
		/// <summary>
		/// The progress bar is set up before any rendering starts, because the callbacks update it.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			InitializeProgressBar(prog);

			// If MainProcess does not report a normal transition for the print event, work starts
			// now. Otherwise the controller subscribes and waits for FuncPrintImage_Load.
			if(MainProcess.getInstance().getRequestProcessExecute(E_RPEventID.RPEVENTID_PRINT, null) != EReturnStatus.NORMALTRANSITION)
			{
				//_ processing
				Task.Factory.StartNew(() =>
					{
						funcPrintImageStart();
						return;
					}).ContinueWith(t =>
					{
						// A fault on the background task is logged and the dialog is cancelled on
						// the main thread, which also disposes any bitmaps already collected.
						if (t.IsFaulted)
						{
							LanveNorUtility.Log(t.Exception.ToString());
							InvokeOnMainThread(() => dialogCancel(this, null));
						}
					});
			} 
			else 
			{
				// HandlePrintImageStart unsubscribes itself, so the load event starts printing at
				// most once.
				MainProcess.getInstance().FuncPrintImage_Load += HandlePrintImageStart;
			}
		}

		#region Dispose Implementation
		/// <summary>
		/// The window is disposed before the outlets are released and before the base class
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Window.Dispose();
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}
		#endregion
		

		#endregion

		#region Handle
		/// <summary>
		/// Handles the print image start.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void HandlePrintImageStart(object sender, EventArgs e)
		{
			// Unsubscribing first keeps a second raise of the event from starting a second print
			// run.
			MainProcess.getInstance().FuncPrintImage_Load -= HandlePrintImageStart;

			//_ processing
			Task.Factory.StartNew(() =>
				{
				funcPrintImageStart();
					return;
				}).ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						LanveNorUtility.Log(t.Exception.ToString());
						InvokeOnMainThread(() => dialogCancel(this, null));
					}
				});
		}
		#endregion

		/// <summary>
		/// Sets the cancel value back to the normal ID and clears earlier results, so a run always
		/// starts from the first item.
		/// </summary>
		private void funcPrintImageStart()
		{
			m_MainProcess = MainProcess.getInstance();

			//キャンセルボタンを開放する
			m_CancelValue = m_MainProcess.iApp2DllNormalID;

			m_lstOriginImage.Clear();

			request_Image(true);
		}

		#region ProgressBar Event Handle

		/// <summary>
		/// ProgressBarCallBack Event Method
		/// </summary>
		/// <param name="iPercentage">i percentage.</param>

		public int ProgressBarCallBack(int iPercentage)
		{
			// The value returned tells the DLL whether to continue. A cancel-done report resets it
			// to the normal ID, any other value is shown as a percentage, and if the update
			// throws, -2 is returned instead.
			try
			{
				if (m_MainProcess.iDll2AppCancelDoneID == iPercentage)
				{
					m_CancelValue = m_MainProcess.iApp2DllNormalID;
				}
				else
				{
					updateProgressValue(iPercentage);
				}
			}
			catch
			{
				m_CancelValue = -2;
			}
			return m_CancelValue;
		}

		#endregion

		#region ImageEditEnd Event Handle

		/// <summary>
		/// Image edit end event method.
		/// </summary>
		/// <param name="cpInputImage">CP input image.</param>
		/// <param name="cpLensInfo">CP lens info.</param>
		/// <param name="bmOutputImage">Bm output image.</param>
		/// <param name="rcInputImagePixel">RC input image pixel.</param>
		/// <param name="cpCamFile">CP cam file.</param>
		/// <param name="returnStatus">Return status.</param>
		public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, Bitmap bmOutputImage, LanveNor.Manager.ImageProcessingManager.stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param)
		{
			// Duplicate images are reported under their base file name in error dialogs.
			string currentFileName = m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo.FileName;
			if (m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo.DuplicateImage)
			{
				currentFileName = m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo.FileNameBase;
			}

			// A normal status and the low-resolution status continue below. Any other status is
			// turned into an error message ID, shown with the file name, and cancels the dialog
			// without advancing the index.
			switch (returnStatus)
			{
				case (int)RETURNSTATUS.NORMALTRANSITION:
					{
					}
					break;
				// The low-resolution status stores no bitmap, but it still goes through the
				// bookkeeping below and then ends in dialogCancel, because only a normal status
				// requests the next item.
				case (int)E_ErrMsgID.MSG_USE_LOW_RESOLUTION:
					{
					}
					break;
				default://ERROR
					{
						E_ErrMsgID errID = Utility.chgErrMsgId(returnStatus);
						InvokeOnMainThread(() =>
							{
							   ErrDialog.showErrDialog(errID, "[" + currentFileName + "]", this, null);
								dialogCancel(this, null);
								return;
							});
						return;
					}
			}

			try
			{
				// An empty or null bitmap produces a develop-fail dialog but is still added to the
				// list, and processing goes on.
				if (returnStatus == (int)RETURNSTATUS.NORMALTRANSITION)
				{
					//nullだった場合はエラー
					if (bmOutputImage == null
						|| bmOutputImage.Width == 0
						|| bmOutputImage.Height == 0)
					{
						InvokeOnMainThread(() =>
							{
							ErrDialog.showErrDialog(E_ErrMsgID.MSG_DEVELOP_FAIL, "[" + currentFileName + "]", this, null);
								return;
							});

						//ここでは、戻り値は設定しない。Endで作成した最終画像をしょりしたいので。
					   
					}



                    // After a cancel the list is null, so late results are dropped here rather
                    // than added.
                    if (m_lstOriginImage != null)
                    {
                        m_lstOriginImage.Add(bmOutputImage);
                    }
				}

				// Only the first AVI result that comes with a parameter object is cached. Its
				// input image, lens profile, camera data and unique ID are passed to every later
				// getEditImage call.
				if(inputimage == IntPtr.Zero && param != null && param.fileInfo.FileType == EmFileType.AVI)
				{
					inputimage = cpInputImage;
					lensinfo = param.clsAdjustmentParameters.pLensProfileData;
					caminfo = cpCamFile;
					uniqueID = param.clsAdjustmentParameters.pImageUniqueID;
				}
				

				ReviewWindowInfoItem[] reviewwindowInfolist = m_MainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;

				// With no review window open and nothing cached, the edit-image buffer for this
				// item is released. The JPEG path passes a null parameter object and skips this.
				if(param != null && reviewwindowInfolist[0].ReviewWindowForm == null && reviewwindowInfolist[1].ReviewWindowForm == null && reviewwindowInfolist[2].ReviewWindowForm == null && inputimage == IntPtr.Zero)
				{
					m_MainProcess.finalizeEditImage(m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo, true, (int)param.clsAdjustmentParameters.usWindowID,E_FREE_DLL.CONTROL_FREE_BUFFER);

				}
			   
				// Progress counts finished items. For example, after the 2nd of 4 items it shows
				// 100 * 2 / 4 = 50.
				m_imageIndex++;
				updateProgressValue(100 * m_imageIndex / m_itemList.Count);

				InvokeOnMainThread(() =>
					{
					lblPage.StringValue = string.Format("{0} of {1}", m_imageIndex, m_itemList.Count);
						return;
					});

				//create_preview　cp* free
				if (inputimage == IntPtr.Zero)
				{
					if (IntPtr.Zero != cpLensInfo)
					{
						Marshal.FreeHGlobal((cpLensInfo));
						cpLensInfo = IntPtr.Zero;
					}

					if (IntPtr.Zero != cpCamFile)
					{
						Marshal.FreeHGlobal(cpCamFile);
						cpCamFile = IntPtr.Zero;
					}
				}

                
				// Only a normal status continues the loop. The next request runs on this same
				// callback thread, and the last item closes the dialog with OK.
				if (returnStatus == (int)RETURNSTATUS.NORMALTRANSITION)
				{
					if (m_imageIndex < m_itemList.Count)
					{
						//次のイメージを取得します
						request_Image(true);
					}

					else
					{
						InvokeOnMainThread(() =>
							{
								dialogOk(this, null);
								return;
							});
					}
				}
				else
				{
					InvokeOnMainThread(() =>
						{
							dialogCancel(this, null);
							return;
						});
				}

				LanveNorUtility.Log("End");
			}
			catch (LanveNorException e)
			{
				// The window and the current file name are attached before the exception is
				// rethrown. By this point m_imageIndex may already have been advanced.
				e.oWindow = this;
				e.strFileName = m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo.FileName;
				throw e;
			}
			catch (Exception e)
			{
				// Any other exception is passed to throwDortanexException with the file name and
				// this window.
				LanveNorException.throwDortanexException(e, m_itemList[m_imageIndex].imageFileInfoItem.imageFileInfo.FileName, this);
			}
		}

		#endregion

		#region Event

		/// <summary>
		/// Raised by both dialogOk and dialogCancel, so subscribers cannot tell from it alone
		/// whether printing succeeded.
		/// </summary>
		internal event EventHandler Finish;

		/// <summary>
		/// ダイアログのOKボタンが押されたイベントメソッド
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public override void dialogOk(object sender, EventArgs e)
		{
			if (Finish != null)
			{
				Finish(sender, null);
			}

			base.dialogOk(sender, e);
		}

		/// <summary>
		/// ダイアログのCancelボタンが押されたイベントメソッド
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		public override void dialogCancel(object sender, EventArgs e)
		{
			// Disposes every collected bitmap and drops the list, so PrintImages returns null
			// after a cancel.
			if (m_lstOriginImage != null)
			{
				foreach (var bmp in m_lstOriginImage)
				{
					if (bmp != null)
					{
						bmp.Dispose();
					}
				}
				m_lstOriginImage.Clear();
			}
			m_lstOriginImage=null;

			if (Finish != null)
			{
				Finish(sender, null);
			}

			 // Ends the modal session with code 2 before the window closes.
			 NSApplication.SharedApplication.StopModalWithCode(2);

			Close();
		}
		#endregion

		/// <summary>
		/// Only the first call and calls from the end callback update the page label. The recursive
		/// call for a skipped file keeps the default false.
		/// </summary>
		private void request_Image(bool bUpdateLabel = false)
		{
			// A missing file adds a null placeholder, so PrintImages keeps one entry per item.
			// Each run of missing files adds one level of recursion.
			if (!File.Exists(m_itemList[m_imageIndex].FileName))
			{
				if (m_lstOriginImage != null)
				{
					m_lstOriginImage.Add(null);
				}

				m_imageIndex++;
				if (m_imageIndex < m_itemList.Count)
				{
					//次のイメージを取得します
					request_Image();
				}
				else
				{
					InvokeOnMainThread(() =>
					{
						dialogOk(this, null);
						return;
					});
				}
				
				return;
			}
			// InvokeOnMainThread waits for the block, so the label and the zeroed bar are set
			// before the request below starts reporting progress.
			InvokeOnMainThread(() =>
				{
					if (bUpdateLabel)
					{
						lblPage.StringValue = string.Format("{0} of {1}", m_imageIndex + 1, m_itemList.Count);
					}

					updateProgressValue(0);
					return;
				});

			// The request uses the index as it is now; ImageEditEndCallBack advances it when the
			// result arrives.
			getEditImage(m_imageIndex);
		}

		/// <summary>
		/// Builds a fresh ClassAdjustmentParameters for one item and submits it. JPEG items skip
		/// the DLL and go straight to the end callback with their preview image.
		/// </summary>
		private void getEditImage(int index)
		{
			lock (m_syncObject)
			{
			ClassAdjustmentParameters AdjustParam = new ClassAdjustmentParameters();

			IntPtr cpInputImage = inputimage;
			IntPtr cpLensInfo = lensinfo;
			LanveNor.Manager.ImageProcessingManager.stRECT rcInputImagePixel;
			rcInputImagePixel.left = 0;
			rcInputImagePixel.top = 0;
			rcInputImagePixel.right = 0;
			rcInputImagePixel.bottom = 0;
			IntPtr cpCamFile = caminfo;
			ImageFileInfo fileInfo = m_itemList[index].imageFileInfoItem.imageFileInfo;
			ClassDllCapabilityData CapalityData = m_MainProcess.getCapabilityDataClass(fileInfo);
			string cstm = string.Empty;

			// In custom filter mode, the monochrome custom name is used when the file's monochrome
			// tag can be read; otherwise the color name is used.
			if (m_filterMode == EmFilterMode.CUSTOM)
			{
				uint nTagValue = 0;
				if (FileIOUtility.getFileTag_BwValue(fileInfo, ref nTagValue))
				{
					cstm = m_strCustomNameBw;
				}
				else
				{
					cstm = m_strCustomNameColor;
				}
			}

			// Only X3F and AVI items follow the item's Mono flag; every other type is processed in
			// color.
			switch (m_itemList[index].imageFileInfoItem.imageFileInfo.FileType)
			{
				case EmFileType.X3F:
					AdjustParam.eProcessMode = (m_itemList[index].Mono == true) ? EProcessMode.Mono : EProcessMode.Color;
					break;
				case EmFileType.AVI:
					AdjustParam.eProcessMode = (m_itemList[index].Mono == true) ? EProcessMode.Mono : EProcessMode.Color;
					break;
				default:
					AdjustParam.eProcessMode = EProcessMode.Color;
					break;
			}

			//ここで本当に値を取る
			EmFilterMode _filterMode = m_filterMode;
			if (m_clAdjustParam != null)
			{
				AdjustParam.usWindowID = m_clAdjustParam.usWindowID;
			}
			ReviewWindowInfoItem[] reviewwindowInfolist = m_MainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;

			// Same release rule as in ImageEditEndCallBack: no review window is open and no input
			// is cached.
			if (reviewwindowInfolist[0].ReviewWindowForm == null && reviewwindowInfolist[1].ReviewWindowForm == null && reviewwindowInfolist[2].ReviewWindowForm == null && inputimage == IntPtr.Zero)
			{
				m_MainProcess.finalizeEditImage(fileInfo, true, (int)AdjustParam.usWindowID, E_FREE_DLL.CONTROL_FREE_BUFFER);
			}

			if (fileInfo.FileType == EmFileType.JPEG)
			{
				Image aviThumb = null;
				m_MainProcess.getPreviewImage(fileInfo, ref aviThumb);

				Task.Factory.StartNew(() =>
					{
                       // Runs on a new task, so the callback's index and list updates happen off
                       // the calling thread, as they do for DLL results.
                       ImageEditEndCallBack(cpInputImage, cpLensInfo, (Bitmap)aviThumb, rcInputImagePixel, cpCamFile, (int)RETURNSTATUS.NORMALTRANSITION, null);
						return;
					}).ContinueWith(t =>
					{
						if (t.IsFaulted)
						{
							LanveNorUtility.Log(t.Exception.ToString());
							InvokeOnMainThread(() => dialogCancel(this, null));
						}
					});
			}
			else
			{
				//if no default value,comes to here
				if (rcInputImagePixel.right == 0)
				{
					// The pixel rectangle was just zeroed, so the real image size is always read
					// here.
					Size imageSize = FileIOUtility.GetImageSize(fileInfo);
					rcInputImagePixel.right = imageSize.Width;
					rcInputImagePixel.bottom = imageSize.Height;
				}

				float fOutputImageMagnifyRatio = 0.0f;

				// The longer side sets the scale. For example, a 6000x4000 image with a target
				// width of 1500 gives a ratio of 0.25, which yields 1500x1000. A zero target keeps
				// the ratio at 1.
				if (rcInputImagePixel.bottom > rcInputImagePixel.right)
				{
					if ((float)m_outputImageSize[index].Height != 0)
					{
						fOutputImageMagnifyRatio = (float)m_outputImageSize[index].Height / (float)rcInputImagePixel.bottom;
					}
					else
					{
						fOutputImageMagnifyRatio = 1.0f;
					}

				}
				else
				{
					if ((float)m_outputImageSize[index].Width != 0)
					{
						fOutputImageMagnifyRatio = (float)m_outputImageSize[index].Width / (float)rcInputImagePixel.right;
					}
					else
					{
						fOutputImageMagnifyRatio = 1.0f;
					}
				}
				//拡大はしない
				if (fOutputImageMagnifyRatio > 1.0f)
				{
					// Images are never enlarged; a target larger than the source keeps the source
					// size.
					fOutputImageMagnifyRatio = 1.0f;
				}

				// Both results are cast to ushort, so they only hold values up to 65535.
				AdjustParam.usHeight = (ushort)Math.Round((double)(rcInputImagePixel.bottom * fOutputImageMagnifyRatio));
				AdjustParam.usWidth = (ushort)Math.Round((double)((ushort)rcInputImagePixel.right * fOutputImageMagnifyRatio));


				// Cached pointers take priority. The supplied parameters fill in only the pointers
				// that are still zero.
				AdjustParam.pCamfileData = cpCamFile;
				AdjustParam.pLensProfileData = cpLensInfo;

				if (m_clAdjustParam != null)
				{
					if (cpCamFile == IntPtr.Zero)
					{
						AdjustParam.pCamfileData = m_clAdjustParam.pCamfileData;
					}
					if (cpLensInfo == IntPtr.Zero)
					{
						AdjustParam.pLensProfileData = m_clAdjustParam.pLensProfileData;
					}
				}


				// From the main window, binning is On only when the Binning preference exists and
				// is 0. GPU processing is used when the GPU preference is missing or 0, together
				// with the stored GPU card structure.
				if(m_clAdjustParam == null)
				{
					if (PreferenceManager.getSPhotoproXMLFileStringValue(@"Preference/Binning") == null)
					{
						AdjustParam.eBinningSetting = EBinningSettingParameters.Off;
					}
					else
					{
						if (PreferenceManager.getSPhotoproXMLFileIntValue(@"Preference/Binning") != 0)
						{
							AdjustParam.eBinningSetting = EBinningSettingParameters.Off;
						}
						else
						{
							AdjustParam.eBinningSetting = EBinningSettingParameters.On;
						}
					}
					if (PreferenceManager.getSPhotoproXMLFileStringValue(@"Preference/GPU") == null
					|| PreferenceManager.getSPhotoproXMLFileIntValue(@"Preference/GPU") == 0)
					{
						AdjustParam.bGPUProcessing = true;
						AdjustParam.stSavedGPUCard = m_MainProcess.getGPUCardStructre();
					}
					else
					{
						AdjustParam.bGPUProcessing = false;
						AdjustParam.stSavedGPUCard = IntPtr.Zero;
					}
				}
				else
				{
					//この時だけはプリプロセスの引数を引き継ぐ
					AdjustParam.eBinningSetting = m_clAdjustParam.eBinningSetting;
					AdjustParam.bGPUProcessing = m_clAdjustParam.bGPUProcessing;
					AdjustParam.stSavedGPUCard = m_clAdjustParam.stSavedGPUCard;
				}

				// create_preview()
				//---------------------------------------------------------
				// 調整パラメータ要求
				//---------------------------------------------------------
				AdjustmentParametersIF adjParam = new AdjustmentParametersIF(fileInfo);

				// The one-tap optimize mode uses a separate path with its own getEditImage
				// overload and a dummy parameter object.
				if (_filterMode != EmFilterMode.ONETAP_OPTIMIZE)
				{
					//get adjustment parameters from preferences
					adjParam.setBrirerelSection(m_sppaSelect);
					// Fills AdjustParam from preferences for this filter mode and custom name.
					m_MainProcess.getAdjustmentParametersFirstGeneration(_filterMode, 0, cstm, adjParam, ref AdjustParam);

					// print 50%画像を選択した場合は50%用フィールドプレザンスのバックアップを使用する
					InvokeOnMainThread(() =>
						{
							// InvokeOnMainThread waits for completion, so the field-presence
							// updates finish before checkAspectRatio reads AdjustParam. The saved
							// original flags are then restored over them.
							if (m_clAdjustParam != null)
							{
								if (AdjustParam.eProcessMode == EProcessMode.Color)
								{
									BusinessLogic.UpdateFiledPresentsColor(m_clAdjustParam, true, ref AdjustParam);
								}
								else
								{
									BusinessLogic.UpdateFiledPresentsMono(m_clAdjustParam, true, ref AdjustParam);
								}
								AdjustParam.ulFieldPresents0 = m_clAdjustParam.ulFieldPresents0Org;
								AdjustParam.ulFieldPresents1 = m_clAdjustParam.ulFieldPresents1Org;
								AdjustParam.ulFieldPresents2 = m_clAdjustParam.ulFieldPresents2Org;
								AdjustParam.ulFieldPresents3 = m_clAdjustParam.ulFieldPresents3Org;
							}
							return;
						});

					BusinessLogic.checkAspectRatio(m_itemList[index], CapalityData, fileInfo, AdjustParam, _filterMode, m_bIsMainWindow, fOutputImageMagnifyRatio);

					if ((m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.X3F) ||
						(m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI))
					{
						//回転反映のDLLからの返却後、App処理を加えるもの、UIコマンドの削除、ボタンの状態により処理をスキップ（解像度がOne除く：理由：フェイストラッキング後3度目の現像により確定領域描画を行う）。
						if ((m_previewType == PrintDefine.PREVIEW_TYPE.PRINT) ||
						   (!CapalityData.IsSpecialUiFullRes()) ||
						   (m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI))
						{
							// Designation 1 applies to print previews, to cameras without the
							// special full-resolution UI, and to every AVI item. AVI items also
							// use window ID 1 and the cached unique ID when one exists.
							AdjustParam.uiDevelopingDesignation = 1;

							//Print:Movie save
							if (m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
							{
								AdjustParam.usWindowID = 1;
								if (uniqueID != IntPtr.Zero)
								{
									AdjustParam.pImageUniqueID = uniqueID;
								}

							}

						}
						else
						{
							// Otherwise the designation from the supplied parameters is kept, or
							// the rotation-excluded flag is set to OFF when none were supplied.
							if (m_clAdjustParam != null)
							{
								AdjustParam.uiDevelopingDesignation = m_clAdjustParam.uiDevelopingDesignation;
							}
							else
							{
								AdjustParam.uiDevelopingDesignation = (int)ROTATION_FUNCTION_EXCLUDED_FLAG.OFF;
							}
						}
					}
					else
					{
						AdjustParam.uiDevelopingDesignation = 0;
					}

					// Setting -1 on all four sides marks the loupe lock rectangle as unused.
					AdjustParam.rcLoupeLockImagePixel.top = -1;
					AdjustParam.rcLoupeLockImagePixel.left = -1;
					AdjustParam.rcLoupeLockImagePixel.right = -1;
					AdjustParam.rcLoupeLockImagePixel.bottom = -1;

					// With cached input and supplied parameters, the caller's own object gets the
					// computed size and is sent, so the fresh AdjustParam is not used for this
					// request.
					if (inputimage != IntPtr.Zero && m_clAdjustParam != null)
					{
						m_clAdjustParam.usWidth = AdjustParam.usWidth;
						m_clAdjustParam.usHeight = AdjustParam.usHeight;
						m_MainProcess.getEditImage(E_RPEventID.RPEVENTID_PRINT, m_clAdjustParam, fileInfo, ProgressBarCallBack, ImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
					}
					else
					{
						// isEditPrint is set only when cached input exists but no parameters were
						// supplied.
						if (inputimage != IntPtr.Zero)
						{
							m_MainProcess.isEditPrint = true;
						}

						m_MainProcess.getEditImage(E_RPEventID.RPEVENTID_PRINT, AdjustParam, fileInfo, ProgressBarCallBack, ImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
					}

				}
				else
				{
					//重複禁止
					ClassAdjustmentParameters dummyAdjustParam = new ClassAdjustmentParameters();

					m_MainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.ONETAP_OPTIMIZE, 0, cstm, adjParam, ref AdjustParam);

					// In one-tap mode, aspect ratio and trimming come from the supplied
					// parameters, and the other values come from the optimize defaults.
					if (m_clAdjustParam != null)
					{
						AdjustParam.eAspectRatio = m_clAdjustParam.eAspectRatio;

						AdjustParam.usTrimmingBottom = m_clAdjustParam.usTrimmingBottom;
						AdjustParam.usTrimmingTop = m_clAdjustParam.usTrimmingTop;
						AdjustParam.usTrimmingRight = m_clAdjustParam.usTrimmingRight;
						AdjustParam.usTrimmingLeft = m_clAdjustParam.usTrimmingLeft;
					}

					BusinessLogic.checkAspectRatio(m_itemList[index], CapalityData, fileInfo, AdjustParam, _filterMode, m_bIsMainWindow, fOutputImageMagnifyRatio);

					if ((m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.X3F) ||
						(m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI))
					{
						//回転反映のDLLからの返却後、App処理を加えるもの、UIコマンドの削除、ボタンの状態により処理をスキップ（解像度がOne除く：理由：フェイストラッキング後3度目の現像により確定領域描画を行う）。
						if ((m_previewType == PrintDefine.PREVIEW_TYPE.PRINT) ||
						   (!CapalityData.IsSpecialUiFullRes()) ||
						   (m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI))
						{
							AdjustParam.uiDevelopingDesignation = 1;

							//Print:Movie save
							if (m_itemList[index].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
							{
								AdjustParam.usWindowID = 1;
								if (uniqueID != IntPtr.Zero)
								{
									AdjustParam.pImageUniqueID = uniqueID;
								}
							}
						}
						else
						{
							// Here the rotation-excluded flag is always OFF; the designation from
							// the supplied parameters is not consulted.
							AdjustParam.uiDevelopingDesignation = (int)ROTATION_FUNCTION_EXCLUDED_FLAG.OFF;
						}
					}
					else
					{
						AdjustParam.uiDevelopingDesignation = 0;
					}

					AdjustParam.rcLoupeLockImagePixel.top = -1;
					AdjustParam.rcLoupeLockImagePixel.left = -1;
					AdjustParam.rcLoupeLockImagePixel.right = -1;
					AdjustParam.rcLoupeLockImagePixel.bottom = -1;

					if (inputimage != IntPtr.Zero && m_clAdjustParam != null)
					{
						m_clAdjustParam.usWidth = AdjustParam.usWidth;
						m_clAdjustParam.usHeight = AdjustParam.usHeight;
						m_MainProcess.getEditImage(E_RPEventID.RPEVENTID_PRINT, m_clAdjustParam, fileInfo, ProgressBarCallBack, ImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);

					}
					else
					{
						// This overload also takes the filter mode and the dummy parameter object
						// by reference.
						m_MainProcess.getEditImage(E_RPEventID.RPEVENTID_PRINT, AdjustParam, fileInfo, ProgressBarCallBack, ImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, _filterMode, ref dummyAdjustParam, this);

					} 
					  

				}

				// Reached only on the non-JPEG path, after the request has been submitted.
				adjParam.Dispose();
			}
			}
		}
	  
	}
}
