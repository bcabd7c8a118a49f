using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ParameterManager;
using System.IO;

namespace LanveNor.Main.MainProcess
{
	/// <summary>
	/// クラス「メインプロセス」
	/// </summary>
	/// <goal>
	/// <para>Version Info.:1.2.1.0</para>
	/// <para>Goal:・layoutされていない共通部分のメソッド等</para>
	/// </goal>
	/// <remarks>
	/// <para>Version Info.:1.2.1.0</para>
	/// </remarks>
	public partial class MainProcess
	{
        /// <summary>
		/// 機能 作動中のイメージエディット
		/// </summary>
		/// <param name="eRpEventId">eRpEventId</param>
		/// <param name="clsAdjustmentParameters">ClassAdjustmentParameters</param>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="progressBarCallBack">progressBarCallBack</param>
		/// <param name="imageEditEndCallBack">imageEditEndCallBack</param>
		/// <param name="cpInputImage">cpInputImage</param>
		/// <param name="cpLensInfo">cpLensInfo</param>
		/// <param name="rcInputImagePixel">rcInputImagePixel</param>
		/// <param name="oRevForm">oRevForm</param>
		/// <param name="image">イメージ</param>	
		/// <param name="fileInfoX3F">fileInfoX3F</param>
		/// <returns>
		/// 戻り値=0:OK
		/// 戻り値=0以外:NG
		/// </returns>
		public int getEditImageMainX3I(E_RPEventID eRpEventId, ClassAdjustmentParameters clsAdjustmentParameters,
                                                            ImageFileInfo fileInfo, funcProgressBarPtr progressBarCallBack,
                                                            funcImageEditEndPtr imageEditEndCallBack,
                                                            IntPtr cpInputImage, IntPtr cpLensInfo,
                                                            stRECT rcInputImagePixel,
                                                            object oRevForm, ref Image image, ImageFileInfo fileInfoX3F)
        {
            int nReturn = 0;
            string sErCD = ERROR_CODE_C_14;
            ClassAdjustmentParameters clsAutoAdjustmentParameters = null;

            try
            {
                // 2012.12.11 Menu-Copy MY2 Start
                if ((null != clsAdjustmentParameters)
                        && (null != fileInfo) && (null != progressBarCallBack) && (null != imageEditEndCallBack))
                {
                    FuncImagePram ImgEditPram = new FuncImagePram();
                    ImgEditPram.fileInfo = fileInfo;
                    //「イメージ編集実行スレッド」に渡すパラメータをセットする
                    ImgEditPram.progressBarCallBack = progressBarCallBack;
                    ImgEditPram.imageEditEndCallBack = imageEditEndCallBack;
                    ImgEditPram.clsAdjustmentParameters = clsAdjustmentParameters;
                    ImgEditPram.cpInputImage = cpInputImage;
                    ImgEditPram.cpLensInfo = cpLensInfo;
                    ImgEditPram.rcInputImagePixel = rcInputImagePixel;
                    ImgEditPram.clsAutoAdjustmentParameters = clsAutoAdjustmentParameters;
                    ImgEditPram.filterMode = EmFilterMode.NON_MODE;//この機能はキャンセルされることがないので、どのモードで渡してもOK 2012.12.11 Menu-Copy MY2
                    ImgEditPram.RevForm = oRevForm;

                    // Unlike the picker and retry paths, this edit runs synchronously on the
                    // calling thread and writes its result into image.
                    nReturn = funcImageX3IEdit(ImgEditPram, ref image, fileInfoX3F);

                }
                else
                {
                    nReturn = -1;
                }
                // 2012.12.11 Menu-Copy MY2 End
            }
            catch (LanveNorException e)
            {
            	LanveNorUtility.Log("Exception occurred msg:" + e.Message);
				throw;
			}
            catch (Exception e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);

                nReturn = -1;
                // Other exceptions are logged and rethrown as the product's exception type with
                // sErCD. The finally block still logs the error code because nReturn is already
                // -1.
                LanveNorException.throwDortanexException(e, ref sErCD);
			}
			finally
			{
                // Any non-OK result, including rejected arguments, writes the error code to the
                // log.
                if(nReturn != ((int)LanveNorMain.ExitCode.EC_SUCCESS))
				{
					logOut(sErCD);
				}
			}
			return nReturn;
		}

		/// <summary>
		/// 機能 キャンセルリトライ時の作動中のイメージエディット
		/// </summary>
		/// <param name="clsAdjustmentParameters">ClassAdjustmentParameters</param>
		/// <param name="m_OrderParam">m_OrderParam</param>
		/// <returns>
		/// 戻り値=0:OK
		/// 戻り値=0以外:NG
		/// </returns>
        private int getEditImageMainRetry(ClassAdjustmentParameters clsAdjustmentParameters,
                                        FuncImagePram m_OrderParam)
		{
			LanveNorUtility.Log("+Loupe+CancelRetryRequest");
			int nReturn = 0;
			string sErCD = ERROR_CODE_C_14;

			try
			{
				// 2012.12.11 Menu-Copy MY2 Start
				if (null != m_OrderParam) 
				{
					FuncImagePram ImgEditPram = new FuncImagePram();
					ImgEditPram.fileInfo = m_OrderParam.fileInfo;
					//「イメージ編集実行スレッド」に渡すパラメータをセットする
					ImgEditPram.progressBarCallBack = m_OrderParam.progressBarCallBack;
					ImgEditPram.imageEditEndCallBack = m_OrderParam.imageEditEndCallBack;
					ImgEditPram.clsAdjustmentParameters = clsAdjustmentParameters.clone();
					ImgEditPram.cpInputImage = m_OrderParam.cpInputImage;
					ImgEditPram.cpLensInfo = m_OrderParam.cpLensInfo;
					ImgEditPram.rcInputImagePixel = m_OrderParam.rcInputImagePixel;
					ImgEditPram.clsAutoAdjustmentParameters = m_OrderParam.clsAutoAdjustmentParameters;
					ImgEditPram.filterMode = m_OrderParam.filterMode;
					ImgEditPram.RevForm = m_OrderParam.RevForm;
					
					LanveNorUtility.Log("***RunFuncImageThread***");
					// The task is started and not awaited. A return of 0 means only that the edit
					// was queued, and the result arrives through imageEditEndCallBack.
					var funcImageTask = new Task<int>(o => funcImage((FuncImagePram)o), ImgEditPram);
					LanveNorUtility.Log("funcImageTask.Start()");
					funcImageTask.Start();
				}
				else
				{
					nReturn = -1;
				}
				// 2012.12.11 Menu-Copy MY2 End
			}
			catch (LanveNorException e)
			{
				LanveNorUtility.Log("Exception occurred msg:" + e.Message);
			    throw;
			}
			catch (Exception e)
			{
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);

                nReturn = -1;
				LanveNorException.throwDortanexException(e, ref sErCD);
			}
			finally
			{
                if(nReturn != ((int)LanveNorMain.ExitCode.EC_SUCCESS))
				{
					logOut(sErCD);
				}
			}
			return nReturn;
		}


		/// <summary>
		/// 機能 作動中のカラー選択イメージエディット
		/// </summary>
		/// <param name="clsAdjustmentParameters">ClassAdjustmentParameters</param>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="progressBarCallBack">progressBarCallBack</param>
		/// <param name="imageEditEndCallBack">imageEditEndCallBack</param>
		/// <param name="cpInputImage">cpInputImage</param>
		/// <param name="cpLensInfo">cpLensInfo</param>
		/// <param name="rcInputImagePixel">rcInputImagePixel</param>
		/// <param name="filterMode">filterMode</param>
		/// <param name="clsAutoAdjustmentParameters">clsAutoAdjustmentParameters</param>
		/// <param name="eType">eType</param>
		/// <param name="usPositionX">usPositionX</param>
		/// <param name="usPositionY">usPositionY</param>
		/// <returns>
		/// 戻り値=int:INT値。0以外はエラー
		/// </returns>
        private int getEditImageWithPicker(ClassAdjustmentParameters clsAdjustmentParameters,
                                     ImageFileInfo fileInfo, funcProgressBarPtr progressBarCallBack,
                                     funcImageEditEndPtr imageEditEndCallBack,
                                     IntPtr cpInputImage, IntPtr cpLensInfo,
                                     stRECT rcInputImagePixel,
                                     EmFilterMode filterMode, ref ClassAdjustmentParameters clsAutoAdjustmentParameters,
                                     E_SELF_ADJ eType, ushort usPositionX, ushort usPositionY)
        {
            int nReturn = 0;
            string sErCD = ERROR_CODE_C_14;

            try
            {
                // 2012.12.11 Menu-Copy MY2 Start
                if ((null != clsAdjustmentParameters) && (null != fileInfo) && (null != progressBarCallBack) && (null != imageEditEndCallBack))
                {
                    // Orientation is written into the caller's parameters before they are passed
                    // on, so the picker samples the image as it is rotated on screen.
                    updateRotateInfotoAdjustParam(fileInfo, ref clsAdjustmentParameters);

                    FuncImagePram ImgEditPram = new FuncImagePram();
                    ImgEditPram.fileInfo = fileInfo;
                    //「イメージ編集実行スレッド」に渡すパラメータをセットする
                    ImgEditPram.progressBarCallBack = progressBarCallBack;
                    ImgEditPram.imageEditEndCallBack = imageEditEndCallBack;
                    ImgEditPram.clsAdjustmentParameters = clsAdjustmentParameters;
                    ImgEditPram.cpInputImage = cpInputImage;
                    ImgEditPram.cpLensInfo = cpLensInfo;
                    ImgEditPram.rcInputImagePixel = rcInputImagePixel;
                    ImgEditPram.clsAutoAdjustmentParameters = clsAutoAdjustmentParameters;
                    ImgEditPram.filterMode = filterMode;
                    ImgEditPram.pickerMode = eType;
                    ImgEditPram.pickerPositionX = usPositionX;
                    ImgEditPram.pickerPositionY = usPositionY;

                    // When the request check does not answer OK, the method returns 0 without
                    // starting a task, so the caller cannot tell this case from a started edit.
                    if (getRequestProcessExecute(E_RPEventID.E_RP_EVENT_PICKER, ImgEditPram) != EReturnStatus.E_RTS_NORMAL) return nReturn;
                
                    LanveNorUtility.Log("***RunFuncImageThread***");
                    // Runs on the thread pool. Completion and progress are reported only through
                    // the two callbacks.
                    var funcImageTask = new Task<int>(o => funcImage((FuncImagePram)o), ImgEditPram);
                    LanveNorUtility.Log("funcImageTask.Start()");
                    funcImageTask.Start();
                }
                else
                {
                    nReturn = -1;
                }
                // 2012.12.11 Menu-Copy MY2 End
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                throw;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);

                nReturn = -1;
                LanveNorException.throwDortanexException(e, ref sErCD);
            }
            finally
            {
                if(nReturn != ((int)LanveNorMain.ExitCode.EC_SUCCESS))
                {
                    logOut(sErCD);
                }
            }
            return nReturn;
        }

		/// <summary>
		/// 機能 編集対象イメージのイメージデータ形式を取得(X3F)
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <returns>
		/// 戻り値=EmReturn
		/// </returns>
		public EmReturn getInputImageDataformat(ImageFileInfo fileInfo)
		{
			return m_fileIoManager.readRawImageDataFormat(fileInfo);
		}

#if __MACOS__
		/// <summary>
		/// 機能 Shutter Speed of EXIF
		/// </summary>
		/// <param name="camFile">Camera information</param>
		/// <returns>
		/// return the value of shutter speed.
		/// </returns>
        public float getShutterSpeed(IntPtr camFile)
        {
            return (m_fileIoManager.getShutterSpeed(camFile));
        }
#endif
		
		/// <summary>
		/// 機能 作製対象比較イメージのイメージを取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="iLastActiveWindowNo">iLastActiveWindowNo</param>
		/// <param name="cpInputImage">cpInputImage</param>
		/// <param name="cpLensInfo">cpLensInfo</param>
		/// <param name="rcInputImagePixel">rcInputImagePixel</param>
		/// <param name="cpCamFile">cpCamFile</param>
		/// <param name="uiImageDatType">uiImageDatType</param>
		/// <returns>
		/// 戻り値=0:OK
		/// 戻り値=0以外:NG
		/// </returns>
        public int getInputImage(ImageFileInfo fileInfo,int iLastActiveWindowNo, ref IntPtr cpInputImage,
                                                                    ref IntPtr cpLensInfo,
                                                                    ref stRECT rcInputImagePixel,
                                                                    ref IntPtr cpCamFile,
                                                                    ref uint uiImageDatType)
        {
            LanveNorUtility.Log("Start");//@@@@log@@@@

            string sErCD = null;
            if (null == fileInfo)
            {
                return ((int)LanveNorMain.PS_NG);
            }
            RawImageInfo rawImageInfo = null;

            //元画像の移動後の位置　各タグの割り算と上手くいかないので、囲みの大きさに合わせて強制的に変える
            rcInputImagePixel.left = 0;
            rcInputImagePixel.top = 0;
            Size ImageSize = FileIOUtility.GetImageSize(fileInfo);

            if (0 >= rcInputImagePixel.right)
            {
                rcInputImagePixel.right = ImageSize.Width;
            }
            if (0 >= rcInputImagePixel.bottom)
            {
                rcInputImagePixel.bottom = ImageSize.Height;
            }

            Int32 iTargetWindowID = 0;//dump出力するウインドウのID
            Int32 iTargetWindowID2 = 0;//dump出力するウインドウのID２
            String targetFilePath = "";//dump出力する場所
            String targetFilePath2 = "";//dump出力する場所２
            Int32 iTargetImageSize = 0;//dump出力する画像サイズ
            Int32 iTargetImageSize2 = 0;//dump出力する画像サイズ２
            string getInputImagePath = "";//取得用FilePath

            //最後に作動していたウインドウの番号を取得  Dump化している場合書き出す
            switch (iLastActiveWindowNo)
            {
                case 1:
                    iTargetWindowID = 2;
                    iTargetWindowID2 = 3;
                    targetFilePath = m_tmpPath + TEMP_INPUT_IMAGE2;
                    targetFilePath2 = m_tmpPath + TEMP_INPUT_IMAGE3;
                    iTargetImageSize = m_iInputImageSize2;
                    iTargetImageSize2 = m_iInputImageSize3;
                    getInputImagePath = m_tmpPath + TEMP_INPUT_IMAGE1;
                    break;
                case 2:
                    iTargetWindowID = 1;
                    iTargetWindowID2 = 3;
                    targetFilePath = m_tmpPath + TEMP_INPUT_IMAGE1;
                    targetFilePath2 = m_tmpPath + TEMP_INPUT_IMAGE3;
                    iTargetImageSize = m_iInputImageSize1;
                    iTargetImageSize2 = m_iInputImageSize3;
                    getInputImagePath = m_tmpPath + TEMP_INPUT_IMAGE2;
                    break;
                case 3:
                    iTargetWindowID = 1;
                    iTargetWindowID2 = 2;
                    targetFilePath = m_tmpPath + TEMP_INPUT_IMAGE1;
                    targetFilePath2 = m_tmpPath + TEMP_INPUT_IMAGE2;
                    iTargetImageSize = m_iInputImageSize1;
                    iTargetImageSize2 = m_iInputImageSize2;
                    getInputImagePath = m_tmpPath + TEMP_INPUT_IMAGE3;
                    break;
                default:
                    //ここに来ることはない//
                    iLastActiveWindowNo = 1;
                    iTargetWindowID = 2;
                    iTargetWindowID2 = 3;
                    targetFilePath = m_tmpPath + TEMP_INPUT_IMAGE2;
                    targetFilePath2 = m_tmpPath + TEMP_INPUT_IMAGE3;
                    iTargetImageSize = m_iInputImageSize2;
                    iTargetImageSize2 = m_iInputImageSize3;
                    getInputImagePath = m_tmpPath + TEMP_INPUT_IMAGE1;
                    break;
            }

            //書き出し処理
            if (m_reviewWindowInfoManagement.reviewWindowInfoItemArray[iTargetWindowID - 1].cpInputImage != IntPtr.Zero)
            {
                try
                {
                    dumpInputImage(targetFilePath, iTargetImageSize, iTargetWindowID);
                }
                catch (LanveNorException e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    throw;
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    LanveNorException.throwDortanexException(e, ref sErCD);
                }
                finally
                {
                    if (null != sErCD)
                    {
                        logOut(sErCD);
                    }
                }
            }
            if (m_reviewWindowInfoManagement.reviewWindowInfoItemArray[iTargetWindowID2 - 1].cpInputImage != IntPtr.Zero)
            {
                try
                {
                    dumpInputImage(targetFilePath2, iTargetImageSize2, iTargetWindowID2);
                }
                catch (LanveNorException e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    throw;
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    LanveNorException.throwDortanexException(e, ref sErCD);
                }
                finally
                {
                    if (null != sErCD)
                    {
                        logOut(sErCD);
                    }
                }
            }

            //取得処理
            if (File.Exists(getInputImagePath))
            {
                try
                {
                    getInputImageFromDumpFile(getInputImagePath);
                    cpInputImage = m_InputSurface;
                }
                catch (LanveNorException e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    throw;
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    LanveNorException.throwDortanexException(e, ref sErCD);
                }
                finally
                {
                    if (null != sErCD)
                    {
                        logOut(sErCD);
                    }
                }
                return ((int)LanveNorMain.ExitCode.EC_SUCCESS);
            }

            
            IntPtr pHandle;
            IntPtr pSurfaceIndex;
            pHandle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
            pSurfaceIndex = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
            // pSurfaceIndex is an in/out cell. It carries the surface hint into getSurface and holds a
            // 32-bit value back out, and that value is read after the call. pHandle receives the
            // surface pointer.
            uint uEHintSurface = (uint)EPxlSurface.eSrfHint_NoMemPool;
            Marshal.StructureToPtr(uEHintSurface, pSurfaceIndex, false);

            // m_InputSurface is allocated once and reused by every later call. Return code 10
            // means no surface could be obtained, and the two cells are freed on that path.
            if (m_InputSurface == IntPtr.Zero)
            {
                try
                {
                    if (((int)LanveNorMain.ExitCode.EC_SUCCESS) == m_clsImageProcessingManager.getSurface((Int32)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface3, pHandle, pSurfaceIndex))
                    {
                        m_InputSurface = (IntPtr)Marshal.PtrToStructure(pHandle, typeof(IntPtr));
                    }
                    else
                    {
                        Marshal.FreeHGlobal(pSurfaceIndex);
                        Marshal.FreeHGlobal(pHandle);
                        m_InputSurface = IntPtr.Zero;
                        return (10);
                    }
                }
                catch (LanveNorException e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    Marshal.FreeHGlobal(pSurfaceIndex);
                	Marshal.FreeHGlobal(pHandle);
                	m_InputSurface = IntPtr.Zero;
                    throw;
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    Marshal.FreeHGlobal(pSurfaceIndex);
                    Marshal.FreeHGlobal(pHandle);
					m_InputSurface = IntPtr.Zero;
                    LanveNorException.throwDortanexException(e, ref sErCD);
                }
                finally
                {
                    if (null != sErCD)
                    {
                        logOut(sErCD);
                    }
                }
            }
			if ((EmFileType.FOVb == fileInfo.FileType))
			{
				rawImageInfo = new RawImageInfo();
				string sLensDatabasePath = getLensDBPath();
				
				uint uSurfaceIndex = (uint)Marshal.PtrToStructure(pSurfaceIndex, typeof(UInt32));

				rawImageInfo.rawImage = m_InputSurface;

				// A second, normal-hint surface serves as the scratch pixel buffer for
				// readRawImage. It is handed back with returnSurface once the RAW data is in
				// m_InputSurface.
				IntPtr pHandle2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(IntPtr)));
				IntPtr pSurfaceIndex2 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));
				uint eHintSurface2 = (uint)EPxlSurface.eSrfHint_Normal;
				Marshal.StructureToPtr(eHintSurface2, pSurfaceIndex2, false);

                try
                {
                    if (((int)LanveNorMain.ExitCode.EC_SUCCESS) !=  m_clsImageProcessingManager.getSurface((Int32)m_clsImageProcessingManager.stNumberOfSurface.sizeSurface6, pHandle2, pSurfaceIndex2))
                    {
                        Marshal.FreeHGlobal(pHandle2);
                        Marshal.FreeHGlobal(pSurfaceIndex2);
                        return (10);
                    }
                }
                catch (LanveNorException e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                	Marshal.FreeHGlobal(pHandle2);
                	Marshal.FreeHGlobal(pSurfaceIndex2);
                	Marshal.FreeHGlobal(pSurfaceIndex);
                	Marshal.FreeHGlobal(pHandle);
                    throw;
                }
                catch (Exception e)
                {
                    LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                    Marshal.FreeHGlobal(pHandle2);
                    Marshal.FreeHGlobal(pSurfaceIndex2);
                	Marshal.FreeHGlobal(pSurfaceIndex);
                    Marshal.FreeHGlobal(pHandle);
                    LanveNorException.throwDortanexException(e, ref sErCD);
                }
                finally
                {
                    if (null != sErCD)
                    {
                        logOut(sErCD);
                    }
                }

				// The hint passed to returnSurface is read back from the second call's
				// pSurfaceIndex2 cell.
				eHintSurface2 = (uint)Marshal.PtrToStructure(pSurfaceIndex2, typeof(UInt32));
				IntPtr pObjectPixelBuffer = (IntPtr)Marshal.PtrToStructure(pHandle2, typeof(IntPtr));
				Marshal.FreeHGlobal(pHandle2);
				Marshal.FreeHGlobal(pSurfaceIndex2);

				LanveNorUtility.garbageCollect();
				
				Int32 iUnCompSize = 0;
				// iUnCompSize is the byte count that readRawImage leaves in the surface. It is
				// stored per window because dumpInputImage writes exactly that many bytes when
				// this window is later swapped out.
				m_fileIoManager.readRawImage(fileInfo, sLensDatabasePath, rawImageInfo, pObjectPixelBuffer, ref iUnCompSize);
				switch (iLastActiveWindowNo)
				{
				case 1:
					m_iInputImageSize1 = iUnCompSize;
					break;
				case 2:
					m_iInputImageSize2 = iUnCompSize;
					break;
				case 3:
					m_iInputImageSize3 = iUnCompSize;
					break;
				}

                m_clsImageProcessingManager.returnSurface(pObjectPixelBuffer, eHintSurface2);
                        
				cpInputImage = rawImageInfo.rawImage;
				cpLensInfo = convertByteToIntPtr(rawImageInfo.lensInfo);
				cpCamFile = convertByteToIntPtr(rawImageInfo.camFile);
				uiImageDatType = rawImageInfo.typeImageData;
                
				rcInputImagePixel.right = (int)fileInfo.FileHeader.imageRows;
				rcInputImagePixel.bottom = (int)fileInfo.FileHeader.imageColumns;
			}
			else
			//BMP/JPEG/TIFF
			{
				Image image =  null;//ファイル読み込み
				try
				{
					try
					{
						// When getPreviewImage returns a non-OK code, the code only collects
						// garbage and goes on. Only an exception from that call stops the load.
						if((int)LanveNorMain.ExitCode.EC_SUCCESS != m_mainProcess.getPreviewImage(fileInfo, ref image))
						{	
							LanveNorUtility.garbageCollect();
						}
					}
					catch (LanveNorException e)
					{
						LanveNorUtility.Log("--Exception occurred msg:" + e.Message);
						LanveNorException.throwDortanexException(e);
					}

					rcInputImagePixel.right = image.Width;
					rcInputImagePixel.bottom = image.Height;

					LanveNorUtility.garbageCollect();
					Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
					// Locking as Format24bppRgb gives 3 bytes per pixel whatever the file's own
					// format. Stride is rounded up to a multiple of 4, for example 300 bytes for a
					// 100-pixel-wide row or 304 for a 101-pixel-wide row.
					BitmapData bmp =  ((Bitmap)image).LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);

					// Stride can be negative for bottom-up bitmaps, so Abs keeps the size
					// positive. A 100 x 50 image with stride 300 gives 15000 bytes, which becomes
					// 15054 with the header.
					int imageSize = System.Math.Abs(bmp.Stride * bmp.Height);

					cpInputImage = m_InputSurface;

					// ビットマップファイルヘッダ(14バイト)＋ビットマップ情報ヘッダ(40バイト)
					byte[] cHeaderData = new byte[54];
					// ファイルタイプ ビットマップを示す”BM”
					cHeaderData[0] = (byte)'B';
					cHeaderData[1] = (byte)'M';
					// ファイルサイズ
					BitConverter.GetBytes(imageSize + 54).CopyTo(cHeaderData, 2);
					// データ配置位置
					BitConverter.GetBytes(54).CopyTo(cHeaderData, 10);
					// ヘッダ情報サイズ
					BitConverter.GetBytes(40).CopyTo(cHeaderData, 14);

					// 画像サイズ
					byte[] bWidth = BitConverter.GetBytes(rcInputImagePixel.right);
					byte[] bHeight = BitConverter.GetBytes(rcInputImagePixel.bottom);
					bWidth.CopyTo(cHeaderData, 18);
					bHeight.CopyTo(cHeaderData, 22);
					bWidth = null;
					// プレーン数
					BitConverter.GetBytes((Int16)1).CopyTo(cHeaderData, 26);
					// ビットマップあたりのビット数
					BitConverter.GetBytes((Int16)(bmp.Stride/bmp.Width*8)).CopyTo(cHeaderData, 28);
					//イメージデータ整合性維持の為Handleクラスで持っているデータをバイト配列に書き込む
					Marshal.Copy(cHeaderData, 0, cpInputImage, cHeaderData.Length);
					cHeaderData = null;
					//Ver2.0.0 拡張子tifだと画像が反転しているので、水平反転しなおす。
					//Ver2.0.0 互換性のための処理
					byte[] cPixel = new byte[bmp.Stride];
					if (null == cPixel)
					{
						LanveNorUtility.Log("new byte["+bmp.Stride+"] failed. throw OutOfMemoryException");
						LanveNorException.throwDortanexException(new OutOfMemoryException(), fileInfo.FileName);
					}
					// Rows are copied last-to-first, so the top row of the locked bitmap ends up
					// at the end of the surface. This gives the bottom-up row order that a BMP
					// with positive height expects. Each row is placed at 54 + row * Stride.
					for (int heightcnt = 0; heightcnt < bmp.Height; heightcnt++)
					{
						Marshal.Copy(bmp.Scan0 + bmp.Stride * (bmp.Height - (heightcnt + 1)), cPixel, 0, bmp.Stride);//bitmaplockで逆になっていた
						Marshal.Copy(cPixel, 0, cpInputImage + 54 + heightcnt * bmp.Stride, bmp.Stride);
					}
					cPixel = null;
					((Bitmap)image).UnlockBits(bmp);
					bmp = null;
					// The stored size includes the 54-byte header, matching what dumpInputImage
					// must write to restore the same bytes.
					switch (iLastActiveWindowNo)
					{
					case 1:
						m_iInputImageSize1 = imageSize + 54;
						break;
					case 2:
						m_iInputImageSize2 = imageSize + 54;
						break;
					case 3:
						m_iInputImageSize3 = imageSize + 54;
						break;
					}
				}
				catch (LanveNorException e)
				{
					LanveNorUtility.Log("Exception occurred msg:" + e.Message);
					throw;
				}
				catch (Exception e)
				{
					LanveNorUtility.Log("Exception occurred msg:" + e.Message);
					LanveNorException.throwDortanexException(e, ref sErCD);
				}
				finally
				{
					// The decoded image is always disposed here, after UnlockBits on the success
					// path, so the surface is the only copy kept.
					if (null != image)
					{
						image.Dispose();
						image = null;
					}
					if (null != sErCD)
					{
						logOut(sErCD);
					}
					LanveNorUtility.garbageCollect();
				}

			}
			Marshal.FreeHGlobal(pSurfaceIndex);
			Marshal.FreeHGlobal(pHandle);
			LanveNorUtility.Log("End");//@@@@log@@@@
			return ((int)LanveNorMain.ExitCode.EC_SUCCESS);
		}

        /// <summary>
        /// Turns the file's orientation into eRotate and marks the Rotate field present. It returns
        /// 0 when applied. It returns -1 for other file types, for TIFF whose orientation tag reads
        /// 0, or for RAW/JPEG without a preview-orientation tag.
        /// </summary>
        private int updateRotateInfotoAdjustParam( ImageFileInfo imageFileInfo, ref  ClassAdjustmentParameters clsAdjustmentParameters )
        {
            UInt32 iOrientation = 0;
            ushort iPreviewOrientation = 0;

            iPreviewOrientation = 0;
            imageFileInfo.getTagValue( EmTagID.TAG_ORIENTATION, ref iPreviewOrientation );

            if ((EmFileType.FOVb == imageFileInfo.FileType) || (EmFileType.JPEG == imageFileInfo.FileType)
                || ((EmFileType.TIFF == imageFileInfo.FileType) && (0 != iPreviewOrientation)))
            {

                if (EmFileType.FOVb == imageFileInfo.FileType || EmFileType.JPEG == imageFileInfo.FileType)
                {
                    // RAW and JPEG use the preview-orientation tag, which holds degrees. Any value
                    // other than 0, 90, 180 or 270 falls back to no rotation.
                    if (EmReturn.OK == imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref iOrientation))
                    {

                        // TAGID_ORIENTATION(0x0112(16進), 10進で274) & TAGID_ORIENTATION_PREVIEW(0x01000002(16進), 10進で16777218)
                        // Preview Image Orientation [deg]
                        switch (iOrientation)
                        {
                            case 0:
                                clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_0;
                                break;
                            case 90:
                                clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CW;
                                break;
                            case 180:
                                clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_180;
                                break;
                            case 270:
                                clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CCW;
                                break;
                            default:
                                clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_0;
                                break;
                        }
                        SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eRotate);
                    }
                    else
                    {
		                return -1;
	                }
                }
                else
                {
                    // TIFF uses the standard orientation codes 1 to 8. An unlisted code leaves
                    // eRotate as it was, but the Rotate field is still flagged as present below.
                    switch ((int)iPreviewOrientation)
                    {
                        // なし
                        case 1:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_0;
                            break;
                        // 反時計回り90
                        case 6:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CW;
                            break;
                        // 反時計回り180
                        case 3:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_180;
                            break;
                        // 反時計回り270
                        case 8:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CCW;
                            break;
                        // 水平
                        case 2:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_0_MIRROR;
                            break;
                        // 垂直
                        case 7:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CW_MIRROR;
                            break;
                        // 斜め
                        case 4:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_180_MIRROR;
                            break;
                        // 転置
                        case 5:
                            clsAdjustmentParameters.eRotate = ERotate.E_ROTATE_90CCW_MIRROR;
                            break;
                    }
                    SetAdjustmentParameters.SetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eRotate);
                }

                return 0;
            }

            return -1;
        }

        private void dumpInputImage(String outPath, Int32 iImageSize, int iTargetWindowID)
        {
            byte[] byInput = null;
            try
            {
                LanveNorUtility.garbageCollect();
                using (FileStream fs = new FileStream(outPath, FileMode.Create, FileAccess.Write))
                {
                    byInput = new byte[INPUT_BITMAP_ARRAY_SIZE];
                    int imageSize = iImageSize;
                    int writeCount = 0;
                    // Copies in chunks of INPUT_BITMAP_ARRAY_SIZE bytes. For example, with a chunk
                    // size of 1000 and iImageSize 2500, the passes copy 1000 bytes, then 1000,
                    // then the last 500 from offset 2000. The second test in each pass catches the
                    // tail as soon as it fits.
                    while (imageSize > 0)
                    {
                        if (imageSize > INPUT_BITMAP_ARRAY_SIZE)
                        {
                            Marshal.Copy(m_reviewWindowInfoManagement.reviewWindowInfoItemArray[iTargetWindowID - 1].cpInputImage + (writeCount * (INPUT_BITMAP_ARRAY_SIZE)), byInput, 0, INPUT_BITMAP_ARRAY_SIZE);
                            fs.Write(byInput, 0, INPUT_BITMAP_ARRAY_SIZE);
                            imageSize -= INPUT_BITMAP_ARRAY_SIZE;
                        }
                        if (imageSize <= INPUT_BITMAP_ARRAY_SIZE)
                        {
                            // The offset is the number of bytes already written, iImageSize -
                            // imageSize, so it stays right even in a pass that took both branches.
                            Marshal.Copy(m_reviewWindowInfoManagement.reviewWindowInfoItemArray[iTargetWindowID - 1].cpInputImage + (iImageSize - imageSize), byInput, 0, imageSize);
                            fs.Write(byInput, 0, imageSize);
                            imageSize -= imageSize;
                        }
                        writeCount++;
                    }
                }
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                throw;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                LanveNorException x = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_17, E_ErrMsgID.E_ERRMSG_C_17.ToString(), e);
                logOut(ERROR_CODE_C_17);
                throw x;
            }
            finally
            {
                byInput = null;
                // Clearing the pointer here, in finally, marks the window as swapped out even if
                // the write threw. Its image can then come back only from the file.
                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[iTargetWindowID - 1].cpInputImage = IntPtr.Zero;
                LanveNorUtility.garbageCollect();
            }

        }
        private void getInputImageFromDumpFile(String currentPath)
        {
            LanveNorUtility.garbageCollect();
            string sErCD = ERROR_CODE_C_14;
            byte[] byInput = null;
            try
            {
                using (FileStream fs = new FileStream(currentPath, FileMode.Open, FileAccess.Read))
                {
                    byInput = new byte[INPUT_BITMAP_ARRAY_SIZE];
                    int imageSize = (int)fs.Length;
                    fs.Position = 0;
                    int writeCount = 0;
                    // Reads the dump back into m_InputSurface with the same chunking used when it
                    // was written. The surface must already be large enough for the whole file.
                    while (imageSize > 0)
                    {
                        if (imageSize > INPUT_BITMAP_ARRAY_SIZE)
                        {
                            fs.Read(byInput, 0, INPUT_BITMAP_ARRAY_SIZE);
                            Marshal.Copy(byInput, 0, (this.m_InputSurface + (writeCount * (INPUT_BITMAP_ARRAY_SIZE))), INPUT_BITMAP_ARRAY_SIZE);
                            imageSize -= INPUT_BITMAP_ARRAY_SIZE;
                        }
                        if (imageSize <= INPUT_BITMAP_ARRAY_SIZE)
                        {
                            fs.Read(byInput, 0, imageSize);
                            // The tail offset is fs.Length minus the bytes still to read, so the
                            // tail lands straight after the full chunks. With a 2500-byte file and
                            // 1000-byte chunks, the last 500 bytes go to offset 2000.
                            Marshal.Copy(byInput, 0, (this.m_InputSurface + (int)(fs.Length - imageSize)), imageSize);
                            imageSize -= imageSize;
                        }
                        writeCount++;
                    }
                }
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                throw;
            }
            catch (Exception e)
            {
                LanveNorUtility.Log("Exception occurred msg:" + e.Message);
                LanveNorException.throwDortanexException(e, ref sErCD);
            }
            finally
            {
                if (null != sErCD)
                {
                    logOut(sErCD);
                }
                byInput = null;
                LanveNorUtility.garbageCollect();
            }
        }
	}
}
