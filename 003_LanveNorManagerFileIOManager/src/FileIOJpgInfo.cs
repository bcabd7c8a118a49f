/*
 * Finds where the TIFF header sits inside a JPEG, then hands that offset to FileIOIFD to read the
 * IFD tags into the file info. writeJpgInfo patches the orientation and mark-bits values in place,
 * at the value offsets recorded for those entries. getJpegImageSize walks the JPEG marker segments
 * to the frame header and reads the pixel size from it. readJpgInfo needs an open reader.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using LanveNor.Common;

namespace LanveNor.Manager.FileIOManager
{
	///
	/// ファイル入出力制御処理クラス（JPEG）（情報）
	/// 
	public class FileIOJpgInfo
	{
		/// 
		/// 画像ファイルから情報を入力する（JPEG）。
		/// 
		/// 読み込みファイルストリーム
		/// ファイル情報
		/// 戻り値
		public EmReturn readJpgInfo(FileIOReadWrite fileRead, ImageFileInfo fileInfo)
		{
			EmReturn ret = EmReturn.OK;
			uint byteOrderOffset = 0;
		
			// バイトオーダー位置検索
			ret = serachByteOrderPositon(fileRead, fileInfo, ref byteOrderOffset);
			if(ret != EmReturn.OK)
			{
				return ret;
			}

			// 画像内IFDノードルート情報
			FileIOIFD fileIoIfd = new FileIOIFD();

			// IFD格納情報
			ret = fileIoIfd.readIdf(fileRead, fileInfo, byteOrderOffset);

			return ret;
		}

		/// 
		/// バイトオーダー位置を検索する。
		/// 
		/// 読み込みファイルストリーム
		/// ファイル情報
		/// バイトオーダー位置
		/// 戻り値
		private EmReturn serachByteOrderPositon(
			FileIOReadWrite fileRead, 
		    ImageFileInfo fileInfo, 
		    ref uint byteOrderOffset)
		{
			EmReturn ret = EmReturn.OK;
			// JPEG画像ファイル構造上TIFFヘッダの開始位置はWITHイメージソース
			// の識別情報で無条件に変更されるため、ここでは改めて開始位置を設定する。
			byteOrderOffset = 6;
		
			// TIFF_HEADERからデータを取得する
			byte[] readData = new byte[6];
			// Reads the identifier that follows the first APP segment's marker and length. If it
			// is neither Exif nor JFIF, the offset stays 6 and OK is returned.
			ret = fileRead.readBytes(byteOrderOffset, ref readData);
			if(ret != EmReturn.OK)
			{
				return ret;
			}
		
			// バイトオーダー位置を検索
			if(readData[0] == 'E' && readData[1] == 'x' &&
			   readData[2] == 'i' && readData[3] == 'f')
			{
				// 識別情報(Exif)の場合
				byteOrderOffset += 6;
			}
			else if(readData[0] == 'J' && readData[1] == 'F' && 
			        readData[2] == 'I' && readData[3] == 'F')
			{
				// 識別情報(JFIF)の場合
				uint nextOffset = 4;
		    	// A JFIF file keeps its APP0 segment first, so the Exif APP1 segment comes after
		    	// it; the 2 bytes at offset 4 are the APP0 length, which counts its own 2 bytes.
		    	ushort imageHeaderLength = 0;
		    	byte[] tmp = new byte[2];
		    	ret = fileRead.readBytes(nextOffset, ref tmp);
		    	if(ret != EmReturn.OK)
		    	{
		       		return ret;
		    	}
		    	// ビックエンディアンに変換する。
		    	byte temp = tmp[0];
		    	tmp[0] = tmp[1];
		    	tmp[1] = temp;
		    	imageHeaderLength = BitConverter.ToUInt16(tmp, 0);
		    	// Skips APP0, then the APP1 marker, its length and the 6-byte Exif identifier. For
		    	// example, an APP0 length of 16 gives 4 + 16 + 2 + 2 + 6 = 30.
		    	byteOrderOffset = 4u +
		    		imageHeaderLength + 
		    		2u +
		    		2u +
		    		6u;
			}

			return ret;
		}

		/// 
		/// 画像ファイルに情報を出力する（JPEG）。
		/// 
		/// ファイル情報
		/// タグ情報
		/// 戻り値
		public EmReturn writeJpgInfo(ImageFileInfo fileInfo, 
			                        Ifd tagInfo)
		{
			EmReturn ret = EmReturn.OK;

			FileIOReadWrite fileUpdate = new FileIOReadWrite();

			LanveNorUtility.Log("before openUpdate", false);
			ret = fileUpdate.openUpdate(fileInfo.FileName);
			if(ret != EmReturn.OK)
			{
				return ret;
			}

			// Sets the file's Exif byte order so that swap writes values in the order the file
			// uses.
			fileUpdate.byteOrder = fileInfo.exifByteOrder;

			// Every early return inside this block still passes through finally, so the update
			// handle is always closed.
			try {

			//-----------------------------------------
			// ExifIFD
			//-----------------------------------------
			// オリエンテーション
			if(tagInfo.list.ContainsKey(274u))
			{
				// 274 is the Exif orientation tag; only its first value is written, as a 2-byte
				// short.
				IfdEntry entry = tagInfo.list[274u];

				// 対象値
				ushort settingValue = (ushort)entry.Value[0];

				// 情報の更新
				ret = fileInfo.setTagValue(EmTagID.TAG_ORIENTATION, settingValue);
				if(ret != EmReturn.OK)
				{
					return ret;
				}

				entry = fileInfo.fineIfdEntry(EmTagID.TAG_ORIENTATION);

				// 更新データ
				byte[] wrtData = new byte[LanveNorConstants.EXIFSHORT_BYTE_SIZE];

				// 設定値をバイト配列に格納する。
				wrtData = BitConverter.GetBytes(settingValue);

				// ファイルのバイトオーダーによってデータのバイトオーダーを交換する。
				fileUpdate.swap(wrtData);

				// Overwrites the value in place at the offset stored in the file info's entry, so
				// the file's layout does not change.
				ret = fileUpdate.writeBytes(entry.valueOffset, wrtData);
				if(ret != EmReturn.OK)
				{
					return ret;
				}

			}

			//---------------------------------
			// MakerNote
			//---------------------------------
			// マークビット
			if(tagInfo.list.ContainsKey(524335u))
			{
				IfdEntry entry = tagInfo.list[524335u];

				// Mark bits are written as a 4-byte long at the matched entry's value offset.
				uint settingValue = (uint)entry.Value[0];
				fileInfo.setTagValue(EmTagID.TAG_MARKBITS, settingValue);

				entry = fileInfo.fineIfdEntry(EmTagID.TAG_MARKBITS);

				// 更新データ
				byte[] wrtData = new byte[LanveNorConstants.EXIFLONG_BYTE_SIZE];

				// 設定値をバイト配列に格納する。
				wrtData = BitConverter.GetBytes(settingValue);

				// ファイルのバイトオーダーによってデータのバイトオーダーを交換する。
				fileUpdate.swap(wrtData);

				ret = fileUpdate.writeBytes(entry.valueOffset, wrtData);
				if(ret != EmReturn.OK)
				{
					return ret;
				}
			}

			} finally {
				fileUpdate.close();
			}
			LanveNorUtility.Log("after close", false);

			return ret;
		}

		/// 
		/// Jpeg画像から画像サイズを入力する。
		/// 
		/// ファイル名
		/// 戻り値
		public Size getJpegImageSize(string file)
		{
			BinaryReader reader = null;
			byte mark;
			byte[] segmentSize;
			Size imageSize = Size.Empty;

			try
			{
				// The reader checks for the start-of-image marker FF D8 and then scans segments
				// until start-of-scan DA.
				reader = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read));

				if ((mark = reader.ReadByte()) != 0xFF) throw new Exception("ファイルが不正です");
				if ((mark = reader.ReadByte()) != 0xD8) throw new Exception("ファイルが不正です");

				// Runs of FF bytes are padding before a marker, so the inner loops stop on the
				// first byte after them, which is the marker code.
				while (mark != 0xDA)
				{
					while (mark != 0xFF) mark = reader.ReadByte();
					while (mark == 0xFF) mark = reader.ReadByte();

					// SOF0 to SOF3 frames carry the size: 2 length bytes and 1 precision byte come
					// first, then the height and the width, big-endian.
					if (mark >= 0xC0 && mark <= 0xC3)
					{
						segmentSize = reader.ReadBytes(3);
						if (segmentSize.Length < 3) throw new Exception("ファイルが不正です");

						segmentSize = reader.ReadBytes(4);
						if (segmentSize.Length < 4) throw new Exception("ファイルが不正です");

						// For example, the bytes 01 E0 02 80 give a height of 480 and a width of
						// 640.
						imageSize.Width = segmentSize[2] << 8 | segmentSize[3];
						imageSize.Height = segmentSize[0] << 8 | segmentSize[1];
						break;
					}
					else
					{
						segmentSize = reader.ReadBytes(2);
						if (segmentSize.Length < 2) throw new Exception("ファイルが不正です");

						// A segment's length includes its own 2 length bytes, so only length minus
						// 2 bytes are skipped.
						int skipSize = segmentSize[0] << 8 | segmentSize[1];
						if (skipSize >= 2)
						{
							segmentSize = reader.ReadBytes(skipSize - 2);
						}
					}
				}
			}
			catch(System.IO.FileNotFoundException e) 
			{
				Console.WriteLine(e.GetType().ToString());
			} 
			catch(System.IO.EndOfStreamException e) 
			{
				Console.WriteLine(e.GetType().ToString());
			}
			catch(Exception e)
			{
				Console.WriteLine(e.ToString());
			}
			finally
			{
				if (reader != null) reader.Close();
			}
			// If the file is missing, truncated or invalid, or no frame header comes before the
			// scan, Size.Empty is returned.
			return imageSize;
		}
	}
}
