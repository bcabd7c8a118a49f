using System;
using System.Drawing;
using System.IO;
using LanveNor.Common;

#if __MACOS__
using AppKit;
using Foundation;
#endif

namespace LanveNor.Manager.FileIOManager
{

	///
	/// ファイル入出力制御処理クラス（Jpg）（画像）
	/// 
	public class FileIOJpgImage
	{
		/// 
		/// 画像ファイルからデータを入力する（Jpg）。
		/// 
		/// ファイル情報
		/// 画像データ
		/// 戻り値
		public EmReturn readJpgImage(ImageFileInfo fileInfo, ref Image image)
		{
			// Garbage collection runs before the read, in the catch path and after the read, so
			// memory is reclaimed on both success and failure.
			try
			{
				// ガベージコレクション処理
				LanveNorUtility.garbageCollect();

				// 画像ファイルからデータを読み込む
				using (FileStream fs = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
				{
					// The file stream is disposed when the using block ends. GDI+ may need the
					// stream for the life of the Image, so the data is copied into a memory
					// stream that stays open with the image.
					MemoryStream ms = new MemoryStream();
					fs.CopyTo(ms);
					ms.Position = 0;
					image = Image.FromStream(ms);
				}

			}
			catch (Exception e)
			{
				LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
				// ガベージコレクション処理
				LanveNorUtility.garbageCollect();
				// The failure is rethrown as the application exception after logging, so the
				// return below only runs on success.
				LanveNorException.throwDortanexException(e, fileInfo.FileName, 
				                                           null);
			}

			// ガベージコレクション処理
			LanveNorUtility.garbageCollect();

			return EmReturn.OK;
		}


#if __MACOS__
		// MonoMac add. mark it for Mac OS
		public EmReturn readJpgImageForMac(ImageFileInfo fileInfo, ref NSImage image)
		{
			try
			{
				// ガベージコレクション処理
				LanveNorUtility.garbageCollect();

				// 画像ファイルからデータを読み込む
				using (FileStream fs = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
				{
					// This is the Mac path. It builds an NSImage from the same file, with the same
					// garbage collection and error handling as readJpgImage.
					image = NSImage.FromStream(fs);
				}

			}
			catch (Exception e)
			{
				LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
				// ガベージコレクション処理
				LanveNorUtility.garbageCollect();
				LanveNorException.throwDortanexException(e, fileInfo.FileName, 
				                                           null);
			}
			
			// ガベージコレクション処理
			LanveNorUtility.garbageCollect();
			
			return EmReturn.OK;
		}
#endif

		/// 
		/// ファイルからサムネイル用JPG画像を読み込む。
		/// 
		/// ファイル名
		/// 画像データ
		/// 戻り値
		public EmReturn readJpgThumbnail(string fileName, ref Image image)
		{
			// A size of zero means no embedded thumbnail was found, and the method falls through
			// to scaling the full image.
			uint offsetAdr = 0, size = 0;
			byte[] dataByte = null;
			
			try
			{
				// JPEGサムネイルが存在するかどうか調べる。

				// サムネイルのアドレスを取得
				FileIOUtility.getThumbnailImageAdr(fileName, ref offsetAdr, ref size, EmFileType.JPEG);

				if (0 < size)
				{
					// 配列を初期化
					dataByte = new byte[size];

					// 読み込み処理
					FileIOReadWrite fileRead = new FileIOReadWrite();
					fileRead.openRead(fileName);
					// The thumbnail bytes are read from offsetAdr within the whole file. The array
					// length comes from the size reported for the thumbnail.
					fileRead.readBytes(offsetAdr, ref dataByte);
					fileRead.close();

					// 先頭ヘッダがJPEGであるならビットマップに変換。
					if (dataByte[0] == 0xFF && dataByte[1] == 0xD8)
					{
						ImageConverter ic = new ImageConverter();
						image = (Image)ic.ConvertFrom(dataByte);
						return EmReturn.OK;
					}

					// If the block does not start with the JPEG start-of-image marker FF D8, it is
					// read again 4 bytes further on, for thumbnails stored behind a 4-byte prefix.
					fileRead.openRead(fileName);
					fileRead.readBytes(offsetAdr + 4, ref dataByte);
					fileRead.close();
					// ～[4バイト]～FF D8 で始まる場合、JPEGと判断
					if (dataByte[0] == 0xFF && dataByte[1] == 0xD8)
					{
						ImageConverter ic = new ImageConverter();
						image = (Image)ic.ConvertFrom(dataByte);
						return EmReturn.OK;
					}
				}
			}
			catch (Exception e)
			{
				// Errors while reading the embedded thumbnail are only logged. Control then
				// continues to the full-image fallback rather than failing.
				LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
			}
			finally
			{
				// 配列の初期化
				dataByte = null;
			}

			int newWidth = 0;
			int newHeight = 0;
			int imgWidth = 0;
			int imgHeight = 0;
			FileIOUtility.getThumbnailImageRatioInformation(fileName, EmFileType.JPEG,
			                                                ref imgWidth, ref imgHeight);
			// When the thumbnail ratio information gives no dimensions, the full image is decoded
			// just to get its width and height.
			if (imgWidth == 0 || imgHeight == 0)
			{
				Image imgsize = null;
				try
				{
					imgsize = Image.FromFile(fileName);
					imgWidth = imgsize.Width;
					imgHeight = imgsize.Height;
					imgsize.Dispose();
					imgsize = null;
				}
				catch (Exception ex)
				{
					LanveNorUtility.Log("--Exception occurred msg:" + ex.Message, false);
					LanveNorException.throwDortanexException(ex, fileName);
				}
				finally
				{
					if (imgsize != null)
					{
						imgsize.Dispose();
						imgsize = null;
					}
				}
			}
			// The target size is fitted to 160 pixels. For example, a 4000x3000 image would
			// presumably give about 160x120, depending on calculationThumbnailImageRatio.
			FileIOUtility.calculationThumbnailImageRatio(160d,
			                                             imgWidth, imgHeight, ref newWidth, 
			                                             ref newHeight, false);
			
			// ガベージコレクション処理
			LanveNorUtility.garbageCollect();
			
			// Up to 3 attempts are made, with a 2 second pause after each failure. If all attempts
			// fail, the method returns NG.
			bool loaded = false;
			for (int i = 0; i < 3; i++)
			{
				Image tmpImage = null;
				try
				{
					// 画像ファイルからサムネイルのJPG画像を読み込む
					using (FileStream fs = File.OpenRead(fileName))
					{
						tmpImage = Image.FromStream(fs);
						// FromStreamでの失敗のチェックを行う
						if (tmpImage == null)
						{
							LanveNorUtility.Log("Could not create Image.FromStream(" +
							                         "fileName:" + fileName + ")", false);
							fs.Close();
							return EmReturn.NG;
						}
						// A new Bitmap is scaled to the computed size, so tmpImage can be disposed
						// in finally while image stays valid.
						image = new Bitmap(tmpImage, newWidth, newHeight);
						loaded = true;
						fs.Close();
					}
					break;
				}
				catch (Exception e)
				{
					LanveNorUtility.Log("--Exception occurred " + (i + 1) + "times " +
					                         "attempt. sleep 2sec and retry. msg:" + 
					                         e.Message, false);
					// ガベージコレクション処理
					LanveNorUtility.garbageCollect();
					System.Threading.Thread.Sleep(2000);
				}
				finally
				{
					if (tmpImage != null)
					{
						tmpImage.Dispose();
						tmpImage = null;
					}
				}
			}

			// ガベージコレクション処理
			LanveNorUtility.garbageCollect();
			return loaded ? EmReturn.OK : EmReturn.NG;
		}

		///<summary>
		///GET Image.GetThumbnailImageCallback
		///</summary>
		///<returns>result</returns>
		public bool thumbnailCallback()
		{
			//図の中止のコールバック関数であるが、常に、falseを返却
			return false;
		}
	}
}
