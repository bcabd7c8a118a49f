using System.IO;
using System.Reflection;
using System.Linq;
using LanveNor.Manager.ImageProcessingManager;


using System;
using System.Runtime.InteropServices;
using System.Drawing;

/*****************************************************************************/
// File : FileIOManager.cs
// Created : 2013/09/05
// Summary : I/Oマネージャクラス
// Version : 1.0
/*****************************************************************************/
namespace LanveNor.Manager.FileIOManager
{
	/**
	 *	I/Oマネージャクラス
	 */
	public class FileIOManager
	{
		#region 外部定義
        
		#endregion

		#region 定数定義

        public const String sDllFileNameHuffman = "HuffmanDll.dylib";
        public const String sDllFileNameHuffmanNotException = "HuffmanDll.dll Not Found";

		#endregion

		#region 内部定義
        static UnManagedDll hdlDortanexHuffmanDll = null;
        public const int THUM_DATA_FORMAT_COLOR = 0x0019;		// カラーモード
		public const int THUM_DATA_FORMAT_MONO = 0x001a;		// モノクロモード
		public const int THUM_DATA_FORMAT_IN_CAMERA = 0x0012;   // カメラ内現像
		public const int THUM_DATA_FORMAT_UNCOMP_BMP = 0x0003;	// カメラ内現像データのサイズ情報が入っているサムネイルデータフォーマット

		#endregion

		#region メンバー変数定義
		private Object criticalSec = new Object();
		private static readonly Object thumbLockSec = new Object();
		#endregion

		#region コンストラクタ
		/** 
		 *  <summary>
		 * 	コンストラクタ
		 *  </summary>
		 *
		 *	@param なし
		 */
		public FileIOManager()
		{

            //Huffmandllの読み込み
            if (hdlDortanexHuffmanDll == null)
            {
                // The native library is loaded from the folder of the entry assembly, not from the
                // current working directory.
                string strCurDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                // The handle is static and loaded only once, by the first instance made with this
                // constructor. Later instances reuse it, and the raw-read and JPEG-save paths pass
                // it on.
                hdlDortanexHuffmanDll = new UnManagedDll(strCurDir + "/" + sDllFileNameHuffman);
                if (hdlDortanexHuffmanDll.ipModuleHandle.Equals(IntPtr.Zero))
                {
                    // A load failure clears the static handle and throws, so later
                    // constructions try the load again.
                    hdlDortanexHuffmanDll = null;
                    throw new NotSupportedException("Huffman");
                }
            }
            
		}

        /** 
		 *  <summary>
		 * 	コンストラクタ
		 *  </summary>
		 *
         *	@param isDummy 特に意味のないフラグ
		 */ 
        public FileIOManager(bool isDummy)
        {
            
        }


		/** 
		 *  <summary>
		 * 	デストラクタ
		 *  </summary>
		 *
		 *	@param なし
		 */
		~FileIOManager()
		{
		}

		#endregion

		#region メンバー関数
		/** 
		 *  <summary>
		 * 	画像情報を読み込む処理を行う
		 *  </summary>
		 *
		 *	@param fileName		ファイルパス
		 *	@param fileInfo		画像情報
		 */

#if __MACOS__
        [DllImport(@"/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/Versions/A/Resources/BridgeSupport/CoreGraphics.dylib",
        EntryPoint = "CGColorSpaceCreateWithICCProfile")]
        public extern static nint CGColorSpaceCreateWithICCProfile(nint data);
#endif

		/// <summary>
		/// The file is opened, checked by extension and signature, and parsed by the reader for its
		/// format. The maker and maker-note info are added after the file is closed.
		/// </summary>
		public EmReturn readFileInfo(string fileName, ImageFileInfo fileInfo)
		{
			EmReturn ret = EmReturn.OK;
			FileIOReadWrite fileRead = new FileIOReadWrite();
			ret = fileRead.openRead(fileName);
			if(ret != EmReturn.OK)
				return ret;

			// 值ファイル名保存
			fileInfo.FileName = fileName;

			// 値ファイルサイズ保存
			fileInfo.fileSize = fileRead.getFileSize();

			// 値ファイルタイプ判定
			EmFileType FileType = EmFileType.NON;
			ret = getFileType(fileRead, fileName, ref FileType);
			if(ret != EmReturn.OK)
			{
				fileRead.close();
				return ret;
			}

            // The detected type is stored before the switch, so fileInfo already holds it when the
            // format reader runs.
            fileInfo.FileHeader.fileType = FileType;

			switch(fileInfo.FileHeader.fileType)
			{
				case EmFileType.FOVb:
                    FileIOX3ffileInfo x3fFileInfo = new FileIOX3ffileInfo();
                    ret = x3fFileInfo.readX3fInfo(fileRead, fileInfo);

					break;
				case EmFileType.FOVi:
                    FileIOX3ifileInfo x3iFileInfo = new FileIOX3ifileInfo();
                    ret = x3iFileInfo.readX3iInfo(fileRead, fileInfo);
					
					break;
				case EmFileType.JPEG:
                    FileIOJpgInfo jpgFileInfo = new FileIOJpgInfo();
                    ret = jpgFileInfo.readJpgInfo(fileRead, fileInfo);

					break;
				case EmFileType.TIFF:
                    FileIOTIfInfo tifFileInfo = new FileIOTIfInfo();
                    ret = tifFileInfo.readTifInfo(fileRead,fileInfo);
					
					break;
				case EmFileType.DNG:
                    FileIODngInfo dngFileInfo = new FileIODngInfo();
                    ret = dngFileInfo.readDngInfo(fileRead, fileInfo);

					break;

				default:
					// デフォルトまわってきたらエラー　本処理程では既にバリデートする
					ret = EmReturn.UNDEINED_TAG;
					break;
			}

            // The reader is closed before setImageSpecificInfo, which reopens the file by name.
            fileRead.close();

            //画像の独自情報をここで取得
            setImageSpecificInfo(ref fileInfo);

			return ret;

		}





		/** 
		 *  <summary>
		 * 	サムネイルを読み込む処理を行う
		 *  </summary>
		 *
		 *	@param fileName		ファイルパス
		 *	@param image		サムネイル画像
		 *  @param fileInfo     画像情報
		 */
		public EmReturn readThumbnail(string fileName, ref Image image, ImageFileInfo fileInfo)
		{
            return readThumbnail(fileName, EmColor.NON/*COLOR_TYPE_DEFAULT*/, ref image, fileInfo);
		}

        /** 
		 *  <summary>
		 * 	サムネイルを読み込む処理を行う(カラーモード指定が出来る)
		 *  </summary>
		 *
		 *	@param fileName		ファイルパス
		 *  @param color        カラーモードの指定（EmColor.COLOR_TYPE_GET_DATA_VERSION付近を見ること）
		 *	@param image		サムネイル画像
		 *  @param fileInfo     画像情報
		 */
        public EmReturn readThumbnail(string fileName, EmColor color, ref Image image, ImageFileInfo fileInfo)
		{
			EmReturn ret = EmReturn.OK;
            EmFileType FileType = EmFileType.NON;
            
			FileIOReadWrite fileRead = new FileIOReadWrite();
			ret = fileRead.openRead(fileName);
			if(ret != EmReturn.OK)
            {
				return ret;
            }
            
			ret = getFileType(fileRead, fileName, ref FileType);
			if(ret != EmReturn.OK)
            {
				fileRead.close();
				return ret;
            }
            
			// getFileType read the first 4 bytes, so the reader is rewound to the start before the
			// per-format reader uses it.
			fileRead.seek(0);

			int lockCnt;

			// The flag that a case takes is given back in the finally below, also when its reader throws.
			try
			{
			switch(FileType)
			{
				case EmFileType.FOVb:
					// Spin-wait on a static flag: up to 1000 polls of 10 ms, about 10 seconds in
					// all. When the wait runs out the flag is taken anyway, so two readers can
					// share one format after a long hold.
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockX3FThumb)
							{
								FileIOManagerInfo.bLockX3FThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					// The check and the set are done together under a static lock, so only one
					// thread sees false and enters; the criticalSec object is not used here.
					FileIOManagerInfo.bLockX3FThumb = true;

                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
                    ret = x3fFileImage.readX3fThumbnail(fileRead, color, ref image, fileInfo);
                    break;
				case EmFileType.FOVi:
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockX3IThumb)
							{
								FileIOManagerInfo.bLockX3IThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					FileIOManagerInfo.bLockX3IThumb = true;
					// An X3I file whose info holds no X3F frames is read through the X3F
					// frame-thumbnail reader instead of the X3I reader.
					if (fileInfo.x3fDataList.Count() == 0)
                    {
						// X3F Data nothing
                        FileIOX3fImage x3fData = new FileIOX3fImage();
                        ret = x3fData.readX3fFrameThumbnail(fileRead, color, ref image, fileInfo);
                    }
					else
					{
                        FileIOX3iImage x3iFileImage = new FileIOX3iImage();
                        ret = x3iFileImage.readX3iThumbnail(fileRead, color, ref image, fileInfo);
					}
					
					break;
				case EmFileType.JPEG:
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockJpgThumb)
							{
								FileIOManagerInfo.bLockJpgThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					FileIOManagerInfo.bLockJpgThumb = true;

                    FileIOJpgImage jpgFileImage = new FileIOJpgImage();
                    ret = jpgFileImage.readJpgThumbnail(fileName, ref image);
					break;
				case EmFileType.TIFF:
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockTifThumb)
							{
								FileIOManagerInfo.bLockTifThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					FileIOManagerInfo.bLockTifThumb = true;

                    FileIOTifImage tifFileImage = new FileIOTifImage();
					ret = tifFileImage.readTifThumbnail(fileName, ref image);
					
					break;
				case EmFileType.DNG:
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockDngThumb)
							{
								FileIOManagerInfo.bLockDngThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					FileIOManagerInfo.bLockDngThumb = true;

                    FileIODngImage dngFileImage = new FileIODngImage();
					ret = dngFileImage.readDngThumbnail(fileInfo, ref image);
					
					break;
				case EmFileType.AVI:
					for(lockCnt = 0 ; lockCnt < 1000 ; lockCnt++)
					{
						lock(thumbLockSec)
						{
							if(!FileIOManagerInfo.bLockAviThumb)
							{
								FileIOManagerInfo.bLockAviThumb = true;
								break;
							}
						}
						System.Threading.Thread.Sleep(10);
					}
					FileIOManagerInfo.bLockAviThumb = true;

                    FileIOAviImage aviFileImage = new FileIOAviImage();
                    ret = aviFileImage.readAviThumbnail(fileRead, ref image);

					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}

			fileRead.close();
			}
			// ロック解放
			finally
			{
				// Each flag set in the switch above is cleared by its own case here. A format
				// added there needs a matching case here, or its flag stays true and later calls
				// wait out the full timeout.
				switch(FileType)
				{
					case EmFileType.FOVb:
						FileIOManagerInfo.bLockX3FThumb = false;
						break;
					case EmFileType.FOVi:
						FileIOManagerInfo.bLockX3IThumb = false;
						break;
					case EmFileType.JPEG:
						FileIOManagerInfo.bLockJpgThumb = false;
						break;
					case EmFileType.TIFF:
						FileIOManagerInfo.bLockTifThumb = false;
						break;
					case EmFileType.AVI:
						FileIOManagerInfo.bLockAviThumb = false;
						break;
					case EmFileType.DNG:
						FileIOManagerInfo.bLockDngThumb = false;
						break;
				}
			}

			return ret;

		}






		/** 
		 *  <summary>
		 * 	サムネイルを読み込む処理を行う X3I版
		 *  </summary>
		 *
		 *	@param fileName		ファイルパス
		 *	@param image		サムネイル画像
		 *  @param fileInfo     画像情報
		 *  @param targetIndex  取得するX3Iのインデックス
		 */
        public EmReturn readThumbnail(string fileName, EmColor color, ref System.Drawing.Image image, ImageFileInfo fileInfo, int targetIndex)
		{
			EmReturn ret = EmReturn.OK;
			
			FileIOReadWrite fileRead = new FileIOReadWrite();
			ret = fileRead.openRead(fileName);
			if(ret != EmReturn.OK)
				return ret;

            FileIOX3iImage x3iFileImage = new FileIOX3iImage();
            ret = x3iFileImage.readX3iThumbnail(fileRead, color, ref image, fileInfo, targetIndex);

			fileRead.close();

			return ret;

		}






		/** 
		 *  <summary>
		 * 	イメージ解凍処理を行う
		 *  </summary>
		 *
		 *	@param fileInfo     画像情報
		 *	@param image		画像
		 */
		public EmReturn readMainImage(ImageFileInfo fileInfo, ref Image image)
		{
			EmReturn ret = EmReturn.OK;

			EmFileType FileType = fileInfo.FileType;

			switch(FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
					ret = x3fFileImage.readX3fImage(fileInfo, ref image, 0);
					break;
				case EmFileType.FOVi:
                    FileIOX3iImage x3iFileImage = new FileIOX3iImage();
					ret = x3iFileImage.readX3iImage(fileInfo, ref image, 0);
					// If reading with only index 0 fails, the four-argument overload is tried with
					// index 0 and format 0, and that result replaces the first.
					if(ret != EmReturn.OK)
					{
						ret = x3iFileImage.readX3iImage(fileInfo, ref image, 0, 0);
					}
					break;
				case EmFileType.JPEG:
                    FileIOJpgImage jpgFileImage = new FileIOJpgImage();
					ret = jpgFileImage.readJpgImage(fileInfo, ref image);
					break;
				case EmFileType.TIFF:
                    FileIOTifImage tifFileImage = new FileIOTifImage();
					ret = tifFileImage.readTifImage(fileInfo, ref image);
					
					break;
				case EmFileType.DNG:
                    FileIODngImage dngFileImage = new FileIODngImage();
					ret = dngFileImage.readDngImage(fileInfo, ref image);
					
					break;
				case EmFileType.AVI:
                    FileIOAviImage aviFileImage = new FileIOAviImage();
                    ret = aviFileImage.readAviImage(fileInfo, ref image);

					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}


			return ret;
		}

#if __MACOS__
        public EmReturn readMainImageForMac(ImageFileInfo fileInfo, ref AppKit.NSImage image)
        {
            EmReturn ret = EmReturn.OK;

            EmFileType FileType = fileInfo.FileType;

            switch (FileType)
            {
                case EmFileType.FOVb:
                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
                    ret = x3fFileImage.readX3fImageForMac(fileInfo, ref image, 0);
                    break;
                case EmFileType.FOVi:
                    FileIOX3iImage x3iFileImage = new FileIOX3iImage();
                    ret = x3iFileImage.readX3iImageForMac(fileInfo, ref image, 0);
                    if (ret != EmReturn.OK)
                    {
                        ret = x3iFileImage.readX3iImageForMac(fileInfo, ref image, 0, 0);
                    }
                    break;
                case EmFileType.JPEG:
                    FileIOJpgImage jpgFileImage = new FileIOJpgImage();
                    ret = jpgFileImage.readJpgImageForMac(fileInfo, ref image);
                    break;
                case EmFileType.TIFF:
                    FileIOTifImage tifFileImage = new FileIOTifImage();
                    ret = tifFileImage.readTifImageForMac(fileInfo, ref image);

                    break;
                case EmFileType.DNG:
                    FileIODngImage dngFileImage = new FileIODngImage();
                    ret = dngFileImage.readDngImageForMac(fileInfo, ref image);

                    break;
                case EmFileType.AVI:
                    FileIOAviImage aviFileImage = new FileIOAviImage();
                    ret = aviFileImage.readAviImageForMac(fileInfo, ref image);

                    break;
                default:
                    ret = EmReturn.NOT_IMAGE;
                    break;
            }


            return ret;
        }
#endif


		/** 
		 *  <summary>
		 * 	イメージ解凍処理を行う X3I一括用
		 *  </summary>
		 *
		 *	@param fileInfo     画像情報
		 *	@param image		画像
		 *  @param targetIndex  X3Iのインデックス
		 */
        public EmReturn readMainImage(ImageFileInfo fileInfo, ref Image image, int targetIndex)
		{
			EmReturn ret = EmReturn.OK;

			switch(fileInfo.FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
                    ret = x3fFileImage.readX3fImage(fileInfo, ref image, 0);
					
					break;
				case EmFileType.FOVi:
                    FileIOX3iImage x3iFileImage = new FileIOX3iImage();
					ret = x3iFileImage.readX3iImage(fileInfo, ref image, targetIndex, 0);
					
					break;
				case EmFileType.JPEG:
                    FileIOJpgImage jpgFileImage = new FileIOJpgImage();
					ret = jpgFileImage.readJpgImage(fileInfo, ref image);
					break;
				case EmFileType.TIFF:
                    FileIOTifImage tifFileImage = new FileIOTifImage();
					ret = tifFileImage.readTifImage(fileInfo, ref image);
					
					break;
				case EmFileType.DNG:
                    FileIODngImage dngFileImage = new FileIODngImage();
					ret = dngFileImage.readDngImage(fileInfo, ref image);
					
					break;
				case EmFileType.AVI:
                    FileIOAviImage aviFileImage = new FileIOAviImage();
                    ret = aviFileImage.readAviImage(fileInfo, ref image);

					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}


			return ret;
		}



		/** 
		 *  <summary>
		 * 	RawImageのDataFormat(RGB, 2の補数表現 or 符号,絶対値表現)を認識する
		 *  </summary>
		 *
		 *	@param fileInfo     画像情報
		 */
		public EmReturn readRawImageDataFormat(ImageFileInfo fileInfo)
		{
			EmReturn ret = EmReturn.OK;

			switch(fileInfo.FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3fRawImage x3fRawImage = new FileIOX3fRawImage();
                    ret = x3fRawImage.readX3fRawImageDataformat(fileInfo);
					break;
				case EmFileType.FOVi:
                    FileIOX3fRawImage x3fRawImage2 = new FileIOX3fRawImage();
                    // For X3I the data format comes from the first embedded X3F frame, so
                    // an empty x3fDataList returns NG. It is then copied up to the
                    // container.
                    if (fileInfo.x3fDataList.Count() == 0)
                    {
                        return EmReturn.NG;
                    }
                    ret = x3fRawImage2.readX3fRawImageDataformat(fileInfo.x3fDataList[0]);
					if(ret != EmReturn.OK)
					{
						return ret;
					}
					fileInfo.DataFormat = fileInfo.x3fDataList[0].DataFormat;
					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}


			return ret;
		}

#if __MACOS__
        //for Mac Dortanex
        public float getShutterSpeed(nint camFile)
        {
            FileIOX3iRawImage x3iFileIo = new FileIOX3iRawImage();
            return x3iFileIo.getShutterSpeed(camFile);
        }
#endif


		/** 
		 *  <summary>
		 * 	RawImage読み込み処理を行う ※読み込んだ結果のデータはImageFileInfo内情報から取得
		 *  </summary>
		 *
		 *	@param fileInfo     画像情報
		 *	@param lensFilePath レンズファイルパス
		 *	@param rawImageInfo 現像パラメータ
		 *	@param iUnCompSize  展開後のサイズ
		 */
        public EmReturn readRawImage(ImageFileInfo fileInfo, string lensFilePath, RawImageInfo rawImageInfo, nint surfHuffman, ref Int32 iUnCompSize)
		{
			EmReturn ret = EmReturn.OK;

			EmFileType FileType = fileInfo.FileType;

			switch(FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3fRawImage x3fRawImage = new FileIOX3fRawImage();
                    // A positive HeadOffset selects the overload that takes the offset; zero or
                    // negative uses the one without it.
                    if (fileInfo.HeadOffset > 0)
                    {
                        ret = x3fRawImage.readX3fRawImage(hdlDortanexHuffmanDll, fileInfo, lensFilePath, rawImageInfo, surfHuffman, ref iUnCompSize, fileInfo.HeadOffset);
                    }
                    else
                    {
                        ret = x3fRawImage.readX3fRawImage(hdlDortanexHuffmanDll, fileInfo, lensFilePath, rawImageInfo, surfHuffman, ref iUnCompSize);
                    }
					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}
		
			return ret;
		}

		/** 
		 *  <summary>
		 * 	カメラ内JPEG画像読み込み処理を行う
		 *  </summary>
		 *
		 *	@param fileInfo     画像情報
		 *	@param image		画像
		 */
        public EmReturn readInCameraJPEGImage(ImageFileInfo fileInfo, ref Image image)
		{
			EmReturn ret = EmReturn.OK;

			EmFileType FileType = fileInfo.FileType;

			switch(FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
					// The extension test is case-sensitive and accepts only ".x3i" or ".X3I". A
					// mixed-case name such as ".X3i" takes the plain X3F path.
					if(System.IO.Path.GetExtension(fileInfo.FileName).Equals(".x3i") || System.IO.Path.GetExtension(fileInfo.FileName).Equals(".X3I"))
					{
						ret = x3fFileImage.readX3fImageFromX3i(fileInfo, ref image, THUM_DATA_FORMAT_IN_CAMERA);
					}
					else
					{
                        ret = x3fFileImage.readX3fImage(fileInfo, ref image, THUM_DATA_FORMAT_IN_CAMERA);
					}
					break;
				case EmFileType.FOVi:
                    FileIOX3iImage x3iFileImage = new FileIOX3iImage();
                    // The in-camera image for X3I is taken from the middle frame: Count/2, so 5
                    // frames give index 2 and 4 give index 2.
                    ret = x3iFileImage.readX3iImage(fileInfo, ref image, (fileInfo.x3fDataList.Count() / 2), THUM_DATA_FORMAT_IN_CAMERA);

					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}

			return ret;
		}

#if __MACOS__
        public EmReturn readInCameraJPEGImageForMac(ImageFileInfo fileInfo, ref AppKit.NSImage image)
        {
            EmReturn ret = EmReturn.OK;

            EmFileType FileType = fileInfo.FileType;

            switch (FileType)
            {
                case EmFileType.FOVb:
                    FileIOX3fImage x3fFileImage = new FileIOX3fImage();
                    if (System.IO.Path.GetExtension(fileInfo.FileName).Equals(".x3i") || System.IO.Path.GetExtension(fileInfo.FileName).Equals(".X3I"))
                    {
                        ret = x3fFileImage.readX3fImageFromX3iForMac(fileInfo, ref image, THUM_DATA_FORMAT_IN_CAMERA);
                    }
                    else
                    {
                        ret = x3fFileImage.readX3fImageForMac(fileInfo, ref image, THUM_DATA_FORMAT_IN_CAMERA);
                    }
                    break;
                case EmFileType.FOVi:
                    FileIOX3iImage x3iFileImage = new FileIOX3iImage();
                    ret = x3iFileImage.readX3iImageForMac(fileInfo, ref image, (fileInfo.x3fDataList.Count() / 2), THUM_DATA_FORMAT_IN_CAMERA);

                    break;
                default:
                    ret = EmReturn.NOT_IMAGE;
                    break;
            }

            return ret;
        }
#endif


		/** 
		 *  <summary>
		 * 	画像情報を書き込む処理を行う
		 *  </summary>
		 *
		 *	@param fileInfo		画像情報
		 *	@param tagInfo		タグ情報
		 */
		public EmReturn writeFileInfo(ImageFileInfo fileInfo, Ifd tagInfo)
		{
			EmReturn ret = EmReturn.OK;

			switch(fileInfo.FileType)
			{
				case EmFileType.FOVb:
                    FileIOX3ffileInfo x3fFileInfo = new FileIOX3ffileInfo();
                    ret = x3fFileInfo.writeX3fInfo(fileInfo, tagInfo);

					break;
				case EmFileType.FOVi:
                    FileIOX3ifileInfo x3iFileInfo = new FileIOX3ifileInfo();
                    ret = x3iFileInfo.writeX3iInfo(fileInfo, tagInfo);
					
					break;
				case EmFileType.JPEG:
                    FileIOJpgInfo jpgFileInfo = new FileIOJpgInfo();
                    ret = jpgFileInfo.writeJpgInfo(fileInfo, tagInfo);

					break;
				case EmFileType.TIFF:
                    FileIOTIfInfo tifFileInfo = new FileIOTIfInfo();
                    ret = tifFileInfo.writeTifInfo(fileInfo, tagInfo);

					break;
				case EmFileType.DNG:
                    FileIODngInfo dngFileInfo = new FileIODngInfo();
                    ret = dngFileInfo.writeDngInfo(fileInfo, tagInfo);

					break;

				default:
					// デフォルトまわってきたらエラー　本処理程では既にバリデートする
					ret = EmReturn.NOT_IMAGE;
					break;
			}


			return ret;
		}



		/** 
		 *  <summary>
		 * 	書き出し
		 *  </summary>
		 *
		 *	@param fileInfo		入力画像情報
		 *	@param outFileName  出力ファイル名(拡張子は出力形式を指定）
		 *	@param image		ビットマップ画像
		 *	@param param		ExifTag情報
		 */
		public EmReturn writeFile(ImageFileInfo fileInfo, string outFileName, Image image, Ifd param)
		{
			// The output format comes from the extension of outFileName alone; only JPEG, TIFF
			// and DNG (the same TIFF structure, told apart by its extension as the reader does)
			// are written, and anything else returns NOT_IMAGE.
			EmFileType OutFileType = getOutFileType(outFileName);
			EmReturn ret = EmReturn.OK;

			switch(OutFileType)
			{
				case EmFileType.JPEG:
                    FileIOSaveJpgFile jpgFileSave = new FileIOSaveJpgFile();
					// The JPEG writer is passed the shared native handle, so this path depends on
					// the loading constructor having run first.
					ret = jpgFileSave.saveJpgFile(hdlDortanexHuffmanDll, fileInfo, outFileName, image, param);

					break;
				case EmFileType.DNG:
				case EmFileType.TIFF:
                    FileIOSaveDngFile tifFileSave = new FileIOSaveDngFile();
                    ret = tifFileSave.saveDngFile(fileInfo, outFileName, image, param);

					break;
				default:
					ret = EmReturn.NOT_IMAGE;
					break;
			}

			return ret;
		}

        public EmReturn writeFile_Tiff16(ImageFileInfo fileInfo, string outFileName, Byte[] imageByte, Ifd param, ref Image img)
        {
            EmFileType OutFileType = getOutFileType(outFileName);
            EmReturn ret = EmReturn.OK;

            switch (OutFileType)
            {
                case EmFileType.TIFF:
                    FileIOSaveDngFile tifFileSave = new FileIOSaveDngFile();
                    ret = tifFileSave.saveTifFile_16Bit(fileInfo, outFileName, imageByte, param, ref img);

                    break;
                default:
                    ret = EmReturn.NOT_IMAGE;
                    break;
            }

            return ret;
        }


		/** 
		 *  <summary>
		 * 	サムネイル書き出し
		 *  </summary>
		 *
		 *	@param fileInfo		入力画像情報
		 *	@param image		ビットマップ画像
		 */
        public EmReturn writeThumbnail(ImageFileInfo fileInfo, EmColor color, Image image)
		{
			// Thumbnails are written only into X3F or X3I files; every other type returns
			// NOT_IMAGE.
			if(fileInfo.FileType != EmFileType.FOVb && fileInfo.FileType != EmFileType.FOVi)
				return EmReturn.NOT_IMAGE;

			EmReturn ret = EmReturn.OK;

			if(fileInfo.FileType == EmFileType.FOVb)
			{
                FileIOSaveX3fFile x3fFileSave = new FileIOSaveX3fFile();
                ret = x3fFileSave.writeX3fThumbnail(fileInfo, color, image);
			}
			else
			{
                FileIOSaveX3iFile x3iFileSave = new FileIOSaveX3iFile();
                ret = x3iFileSave.writeX3fThumbnail(fileInfo, color, image);
			}

			return ret;
		}





		/** 
		 *  <summary>
		 * 	本データ切り出し
		 *  </summary>
		 *
		 *	@param fileInfo			入力画像情報
		 *	@param outputFilePath	切り出し後ファイル名
		 */
		public EmReturn extractMainImage(ImageFileInfo fileInfo, string outputFilePath)
		{
			// For types other than X3F, X3I and DNG nothing is extracted, and OK is still
			// returned.
			EmReturn ret = EmReturn.OK;

			if(fileInfo.FileType == EmFileType.FOVb)
			{
                FileIOX3fImage x3fImage = new FileIOX3fImage();
                ret = x3fImage.extractMainImage(fileInfo, outputFilePath);
			}
			else if(fileInfo.FileType == EmFileType.FOVi)
			{
                FileIOX3iImage x3iImage = new FileIOX3iImage();
                ret = x3iImage.extractMainImage(fileInfo, outputFilePath);
			}
			else if(fileInfo.FileType == EmFileType.DNG)
			{
                FileIODngImage dngImage = new FileIODngImage();
                ret = dngImage.extractMainImage(fileInfo, outputFilePath);
			}

			return ret;
		}

		/// <summary>
		/// The extension picks the one format to test, and the first 4 bytes must match that
		/// format's signature. For example, "a.x3f" must start with "FOVb"; a file named ".jpg"
		/// that holds TIFF bytes is rejected as NOT_IMAGE.
		/// </summary>
		private EmReturn getFileType(FileIOReadWrite fileRead, string fileName, ref EmFileType fileType)
		{
			EmFileType outFileType = getOutFileType(fileName);
			if(outFileType == EmFileType.NON)
			{
				return EmReturn.NOT_IMAGE;
			}

            byte[] fileHead = new byte[4];
			EmReturn ret = fileRead.readBytes(0, ref fileHead);
			if(ret != EmReturn.OK)
			{
				return ret;
			}
			switch(outFileType)
			{
				case EmFileType.FOVb:
					if(fileHead[0] == 'F' && fileHead[1] == 'O' && fileHead[2] == 'V' && fileHead[3] == 'b')
					{
						fileType = EmFileType.FOVb;
					}
					break;
				case EmFileType.FOVi:
					if(fileHead[0] == 'F' && fileHead[1] == 'O' && fileHead[2] == 'V' && fileHead[3] == 'i')
					{
						fileType = EmFileType.FOVi;
					}
					break;
				case EmFileType.JPEG:
					// A JPEG is recognised by its first two bytes, FF D8; the other two bytes of
					// the header are not tested.
					if(fileHead[0] == 0xff && fileHead[1] == 0xd8)
					{
						fileType = EmFileType.JPEG;
					}
					break;
				case EmFileType.TIFF:
					if((fileHead[0] == 'I' && fileHead[1] == 'I') || (fileHead[0] == 'M' && fileHead[1] == 'M'))
					{
						fileType = EmFileType.TIFF;
					}
					break;
				case EmFileType.DNG:
                    // DNG is TIFF-based, so only the byte-order mark "II" or "MM" is tested, and
                    // the extension alone separates DNG from TIFF.
                    if ((fileHead[0] == 'I' && fileHead[1] == 'I') || (fileHead[0] == 'M' && fileHead[1] == 'M'))
					{
						fileType = EmFileType.DNG;
					}
					break;
				case EmFileType.AVI:
					if(fileHead[0] == 'R' && fileHead[1] == 'I' && fileHead[2] == 'F' && fileHead[3] == 'F')
					{
						fileType = EmFileType.AVI;
					}
					break;
				default:
					fileType = EmFileType.NON;
					break;

			}

			// fileType arrives from the caller as NON, so a signature mismatch leaves it NON and
			// this returns NOT_IMAGE.
			if(fileType == EmFileType.NON)
			{
				return EmReturn.NOT_IMAGE;
			}

			return EmReturn.OK;
		}

		/// <summary>
		/// Extensions match without regard to case, so ".JPG", ".Jpeg" and ".jpe" all give JPEG. A
		/// name with no extension, or one not listed, gives NON.
		/// </summary>
		public EmFileType getOutFileType(string fileName)
		{
			string fileExt = System.IO.Path.GetExtension(fileName);

			if(fileExt == "")
			{
				return EmFileType.NON;
			}

			if(string.Compare(fileExt, ".jpg", true) == 0 ||
				string.Compare(fileExt, ".jpeg", true) == 0 ||
				string.Compare(fileExt, ".jpe", true) == 0)
			{
				return EmFileType.JPEG;
			}
			else if(string.Compare(fileExt, ".tif", true) == 0 ||
				string.Compare(fileExt, ".tiff", true) == 0)
			{
				return EmFileType.TIFF;
			}
			else if(string.Compare(fileExt, ".x3i", true) == 0)
			{
				return EmFileType.FOVi;
			}
			else if(string.Compare(fileExt, ".x3f", true) == 0)
			{
				return EmFileType.FOVb;
			}
			else if(string.Compare(fileExt, ".avi", true) == 0)
			{
				return EmFileType.AVI;
			}
			else if(string.Compare(fileExt, ".dng", true) == 0)
			{
				return EmFileType.DNG;
			}
			return EmFileType.NON;

		}





		/** 
		 *  <summary>
		 * 	カメラ独自情報の設定処理
		 *  </summary>
		 *
		 *  @param fileinfo	画像情報
		 */
		private void setImageSpecificInfo(ref ImageFileInfo fileinfo)
		{
			//Sigmaで撮影されているかの判定処理
			fileinfo.IsDortanexImage = FileIOUtility.checkMaker(fileinfo);

			//メイカノートのバージョン番号を格納する
			UInt16 usMakerNoteVer = 0x300;
			// The version starts at 0x300 and is stored only when the maker-note read returns OK,
			// so files without a maker-note tag keep whatever usMakerNoteVer the ImageFileInfo
			// already held.
			if (readMakerNote(fileinfo, ref usMakerNoteVer) == EmReturn.OK)
				fileinfo.usMakerNoteVer = usMakerNoteVer;
		}


		/** 
		 *  <summary>
		 * 	メイカノートのバージョン番号の読み込み処理
		 *  </summary>
		 *
		 *  @param	fileInfo		画像情報
		 *	@param	usMakerNoteVer	メイカノートのバージョン番号
		 */
		private EmReturn readMakerNote(ImageFileInfo fileInfo, ref UInt16 usMakerNoteVer)
		{
			FileIOReadWrite fileRead = new FileIOReadWrite();
			EmReturn ret = EmReturn.NG;

			if (!System.IO.File.Exists(fileInfo.FileName))
			{
				return ret;
			}

			// The open result is not checked; the File.Exists test above is the only guard before
			// the tag lookup and the read.
			fileRead.openRead(fileInfo.FileName);

			IfdEntry page = fileInfo.IfdInfo.findIfdEntry(EmTagID.TAG_MAKERNOTE);

			if (page == null)
			{
				fileRead.close();
				return ret;
			}

			// The version is read 8 bytes past the start of the maker-note value, and readValue
			// takes the value's width from the UInt16 it fills.
			ret = fileRead.readValue(page.valueOffset + 8, ref usMakerNoteVer);

			fileRead.close();

			return ret;
		}

	}
}
	#endregion
