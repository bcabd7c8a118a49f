using System;
using System.IO;
using System.Drawing.Imaging;
using System.Linq;



using LanveNor.Manager.FileIOManager;
using LanveNor.Common;


#if __MACOS__
//for mac osx
using AppKit;
using CoreGraphics;
using Foundation;
#endif

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
	/// x3i拡張子専用のFileI/Oクラス
	/// </summary>
	public class FileIOX3iImage : FileIOX3fImage
	{
		/// <summary>
		/// x3iImageの動画取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="image">取得した動画</param>
		/// <param name="uiReadFormat">（option）IMA2セクションで定義されたタイプの動画を取得する。
		///								 uiReadFormatが指定されていない場合は、最大解像度の動画を取得する。（通常のThumbnailでは0指定してください）</param>
		/// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
		public EmReturn readX3iImage(
			ImageFileInfo fileInfo,
			ref System.Drawing.Image image,
			uint uiReadFormat = 0)
		{
			EmReturn			ret			= EmReturn.OK;

			FileIOReadWrite		fileInput	= new FileIOReadWrite();

			//ストリームオープン
			ret = fileInput.openRead( fileInfo.FileName );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}

			fileInput.byteOrder = fileInfo.x3fByteOrder;

			uint uiStartOffset = 0;
			uint length = 0;

			DirectorySectionEntry entry = null;

			DirectorySection directory = new DirectorySection();

			FileIODirectorySection fileDir = new FileIODirectorySection();
			
			ret = fileDir.readX3IDirectorySection( fileInput, directory );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			
			EmColor color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileInput, fileInfo.FileHeader.version );
			}

			bool need_thumbnail = false;

			if( uiReadFormat == 18
			)
			{
				string strCamModel = "";
				fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
				if( -1 != strCamModel.IndexOf( "SD14" ) 
				)
				{
					entry = getImageEntry( directory, 3 );
				}
				else
				{
					entry = getImageEntry( directory, 1 );
				}
			}
			else
			{
				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
			}

			uint		offset	= 0;
			uint		format	= 0;
			byte[]		buf		= null;
			int			width	= 0;
			int			height	= 0;
			MemoryStream ms		= null;
			byte[]		buf2	= null;

			offset = 0;
			if( entry == null
			)
			{
				directory = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].Directory;

				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
				offset = entry.Offset + fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].HeadOffset;
			}
			else
			{
				offset = entry.Offset;
			}

			format = 0;
			ret = fileInput.readValue( offset + 12, ref format );

			if( uiReadFormat != 0 )
			{
				format = uiReadFormat;
			}

			if( need_thumbnail )
			{
				if( format == 18
				|| format == 3
				)
				{
					string strCamModel = "";
					fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
					
					if( -1 == strCamModel.IndexOf( "SD14" )
					 && -1 == strCamModel.IndexOf( "SD10" )
					 && -1 == strCamModel.IndexOf( "SD9" )
					)
					{
						offset -= entry.Offset;
						entry = null;
						entry = getImageEntry( directory, 1 );
						offset += entry.Offset;
					}
				}
			}

			uiStartOffset = offset + 28;
			length = entry.Length;

			buf = new byte[length];

			if( buf == null
			)
			{
				LanveNorUtility.Log( "new byte["+length+"] failed. throw OutOfMemoryException", false );
				LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
			}

			ret = fileInput.readBytes( uiStartOffset, ref buf );
			if( ret != EmReturn.OK
			)
			{
				buf = null;
				return ret;
			}

			format = 0;
			ret = fileInput.readValue( offset + 12, ref format );
			ret = fileInput.readValue( offset + 16, ref width );
			ret = fileInput.readValue( offset + 20, ref height );

			//ファイルストリームの開放
			fileInput.close();

			if( uiReadFormat != 0
			 && uiReadFormat != format
			)
			{
				ret = EmReturn.NOT_IMAGE;
				buf = null;
				return ret;
			}
			
			try
			{
				switch( format )
				{
					case 3:
						ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
						break;
					case	18
					:
					case	25
					:
					case	26
						:
						if( buf[0] != 0xFF
						 || buf[1] != 0xd8
						)
						{
							buf2 = new byte[buf.Length+2];
							System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

							buf2[0] = 0xFF;
							buf2[1] = 0xd8;
							ms = new System.IO.MemoryStream(buf2);
						}
						else
						{
							ms = new System.IO.MemoryStream(buf);
						}
						break;
					default:
						break;
				}

				if( ms == null
				)
				{
					LanveNorUtility.Log( "memStream is null. throw OutOfMemoryException", false );			
					LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
				}
				
				using( System.Drawing.Image srcImage = System.Drawing.Image.FromStream(ms) )
				{
					image = new System.Drawing.Bitmap( srcImage );
				}
			}
			catch( Exception e )
			{
				LanveNorUtility.Log( "--Exception occurred msg:" + e.Message, false );
				LanveNorException.throwDortanexException( e, fileInfo.FileName );
			}
			finally
			{
				if( ms != null
				)
				{
					ms.Close();
					ms = null;
				}

				buf		= null;
				buf2	= null;
			}

			return ret;
		}
#if __MACOS__
		/// <summary>
		/// x3iImageの動画取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="image">取得した動画</param>
		/// <param name="uiReadFormat">（option）IMA2セクションで定義されたタイプの動画を取得する。
		///								 uiReadFormatが指定されていない場合は、最大解像度の動画を取得する。（通常のThumbnailでは0指定してください）</param>
		/// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
		public EmReturn readX3iImageForMac(
			ImageFileInfo fileInfo,
			ref NSImage image,
			uint uiReadFormat = 0)
		{
			EmReturn			ret			= EmReturn.OK;

			FileIOReadWrite		fileInput	= new FileIOReadWrite();

			//ストリームオープン
			ret = fileInput.openRead( fileInfo.FileName );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}

			fileInput.byteOrder = fileInfo.x3fByteOrder;

			uint uiStartOffset = 0;
			uint length = 0;

			DirectorySectionEntry entry = null;

			DirectorySection directory = new DirectorySection();

			FileIODirectorySection fileDir = new FileIODirectorySection();
			
			ret = fileDir.readX3IDirectorySection( fileInput, directory );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			
			EmColor color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileInput, fileInfo.FileHeader.version );
			}

			bool need_thumbnail = false;

			if( uiReadFormat == 18
			)
			{
				string strCamModel = "";
				fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
				if( -1 != strCamModel.IndexOf( "SD14" ) 
				)
				{
					entry = getImageEntry( directory, 3 );
				}
				else
				{
					entry = getImageEntry( directory, 1 );
				}
			}
			else
			{
				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
			}

			uint		offset	= 0;
			uint		format	= 0;
			byte[]		buf		= null;
			int			width	= 0;
			int			height	= 0;
			MemoryStream ms		= null;
			byte[]		buf2	= null;

			offset = 0;
			if( entry == null
			)
			{
				directory = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].Directory;

				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
				offset = entry.Offset + fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].HeadOffset;
			}
			else
			{
				offset = entry.Offset;
			}

			format = 0;
			ret = fileInput.readValue( offset + 12, ref format );

			if( uiReadFormat != 0 )
			{
				format = uiReadFormat;
			}

			if( need_thumbnail )
			{
				if( format == 18
				|| format == 3
				)
				{
					string strCamModel = "";
					fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
					
					if( -1 == strCamModel.IndexOf( "SD14" )
					 && -1 == strCamModel.IndexOf( "SD10" )
					 && -1 == strCamModel.IndexOf( "SD9" )
					)
					{
						offset -= entry.Offset;
						entry = null;
						entry = getImageEntry( directory, 1 );
						offset += entry.Offset;
					}
				}
			}

			uiStartOffset = offset + 28;
			length = entry.Length;

			buf = new byte[length];

			if( buf == null
			)
			{
				LanveNorUtility.Log( "new byte["+length+"] failed. throw OutOfMemoryException", false );
				LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
			}

			ret = fileInput.readBytes( uiStartOffset, ref buf );
			if( ret != EmReturn.OK
			)
			{
				buf = null;
				return ret;
			}

			format = 0;
			ret = fileInput.readValue( offset + 12, ref format );
			ret = fileInput.readValue( offset + 16, ref width );
			ret = fileInput.readValue( offset + 20, ref height );

			//ファイルストリームの開放
			fileInput.close();

			if( uiReadFormat != 0
			 && uiReadFormat != format
			)
			{
				ret = EmReturn.NOT_IMAGE;
				buf = null;
				return ret;
			}
			
			try
			{
				switch( format )
				{
					case 3:
						ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
						break;
					case	18
					:
					case	25
					:
					case	26
						:
						if( buf[0] != 0xFF
						 || buf[1] != 0xd8
						)
						{
							buf2 = new byte[buf.Length+2];
							System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

							buf2[0] = 0xFF;
							buf2[1] = 0xd8;
							ms = new System.IO.MemoryStream(buf2);
						}
						else
						{
							ms = new System.IO.MemoryStream(buf);
						}
						break;
					default:
						break;
				}

				if( ms == null
				)
				{
					LanveNorUtility.Log( "memStream is null. throw OutOfMemoryException", false );			
					LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
				}
				
				image = new NSImage( NSData.FromArray( ms.ToArray() ), true );
			}
			catch( Exception e )
			{
				LanveNorUtility.Log( "--Exception occurred msg:" + e.Message, false );
				LanveNorException.throwDortanexException( e, fileInfo.FileName );
			}
			finally
			{
				if( ms != null
				)
				{
					ms.Close();
					ms = null;
				}

				buf		= null;
				buf2	= null;
			}

			return ret;
		}
#endif

		/// <summary>
		/// x3iImageの動画取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="image">取得した動画</param>
		/// <param name="targetIndex">取得対象となるFileInfoのindex</param>
		/// <param name="uiReadFormat">（option）IMA2セクションで定義されたタイプの動画を取得する。
		///								 uiReadFormatが指定されていない場合は、最大解像度の動画を取得する。（通常のThumbnailでは0指定してください）</param>
		/// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
		public EmReturn readX3iImage(
			ImageFileInfo fileInfo,
			ref System.Drawing.Image image,
			int targetIndex,
			uint uiReadFormat = 0)
		{
			EmReturn			ret			= EmReturn.OK;

			FileIOReadWrite		fileInput	= new FileIOReadWrite();

			//ストリームオープン
			ret = fileInput.openRead( fileInfo.FileName );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}

			fileInput.byteOrder = fileInfo.x3fByteOrder;
			
			uint uiStartOffset = 0;
			uint length = 0;
			ImageFileInfo info = fileInfo.x3fDataList[targetIndex];
 			DirectorySectionEntry entry = null;

			DirectorySection directory = new DirectorySection();

			FileIODirectorySection fileDir = new FileIODirectorySection();
			
			ret = fileDir.readDirectorySection( fileInput, directory, info.HeadOffset, info.fileSize );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			
			EmColor color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileInput, fileInfo.FileHeader.version );
			}

			bool need_thumbnail = false;

			if( uiReadFormat == 18
			)
			{
				string strCamModel = "";
				fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
				if( -1 != strCamModel.IndexOf( "SD14" ) 
				)
				{
					entry = getImageEntry( directory, 3 );
				}
				else
				{
					entry = getImageEntry( directory, 1 );
				}
			}
			else
			{
				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
			}

			uint		format	= 0;
			byte[]		buf		= null;
			int			width	= 0;
			int			height	= 0;
			MemoryStream ms		= null;
			byte[]		buf2	= null;

			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );

			if( uiReadFormat != 0 )
			{
				format = uiReadFormat;
			}

			if( need_thumbnail )
			{
				if( format == 18
				|| format == 3
				)
				{
					string strCamModel = "";
					fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
					
					if( -1 == strCamModel.IndexOf( "SD14" )
					 && -1 == strCamModel.IndexOf( "SD10" )
					 && -1 == strCamModel.IndexOf( "SD9" )
					)
					{
						entry = null;
						entry = getImageEntry( directory, 1 );
					}
				}
			}


			uiStartOffset = info.HeadOffset + entry.Offset + 28;
			length = entry.Length;

			buf = new byte[length];

			if( buf == null
			)
			{
				LanveNorUtility.Log( "new byte["+length+"] failed. throw OutOfMemoryException", false );
				LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
			}

			ret = fileInput.readBytes( uiStartOffset, ref buf );
			if( ret != EmReturn.OK
			)
			{
				buf = null;
				fileInput.close();
				return ret;
			}

			format = 0;
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 16, ref width );
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 20, ref height );

			if( uiReadFormat != 0
			 && uiReadFormat != format
			)
			{
				ret = EmReturn.NOT_IMAGE;
				buf = null;
				fileInput.close();
				return ret;
			}
			try
			{
				switch( format )
				{
					case 3:
						ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
						break;
					case	18
					:
					case	25
					:
					case	26
						:
						if( buf[0] != 0xFF
						 || buf[1] != 0xd8
						)
						{
							buf2 = new byte[buf.Length+2];
							System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

							buf2[0] = 0xFF;
							buf2[1] = 0xd8;
							ms = new System.IO.MemoryStream(buf2);
						}
						else
						{
							ms = new System.IO.MemoryStream(buf);
						}
						break;
					default:
						break;
				}

				if( ms == null
				)
				{
					LanveNorUtility.Log( "memStream is null. throw OutOfMemoryException", false );			
					LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
				}
				
				using( System.Drawing.Image srcImage = System.Drawing.Image.FromStream(ms) )
				{
					image = new System.Drawing.Bitmap( srcImage );
				}
			}
			catch( Exception e )
			{
				LanveNorUtility.Log( "--Exception occurred msg:" + e.Message, false );
				LanveNorException.throwDortanexException( e, fileInfo.FileName );
			}
			finally
			{
				if( ms != null
				)
				{
					ms.Close();
					ms = null;
				}

				buf		= null;
				buf2	= null;
			}
			
			fileInput.close();
			return ret;
		}

#if __MACOS__
		/// <summary>
		/// x3iImageの動画取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="image">取得した動画</param>
		/// <param name="targetIndex">取得対象となるFileInfoのindex</param>
		/// <param name="uiReadFormat">（option）IMA2セクションで定義されたタイプの動画を取得する。
		///								 uiReadFormatが指定されていない場合は、最大解像度の動画を取得する。（通常のThumbnailでは0指定してください）</param>
		/// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
		public EmReturn readX3iImageForMac(
			ImageFileInfo fileInfo,
			ref NSImage image,
			int targetIndex,
			uint uiReadFormat = 0)
		{
			EmReturn			ret			= EmReturn.OK;

			FileIOReadWrite		fileInput	= new FileIOReadWrite();

			//ストリームオープン
			ret = fileInput.openRead( fileInfo.FileName );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}

			fileInput.byteOrder = fileInfo.x3fByteOrder;
			
			uint uiStartOffset = 0;
			uint length = 0;
			ImageFileInfo info = fileInfo.x3fDataList[targetIndex];
 			DirectorySectionEntry entry = null;

			DirectorySection directory = new DirectorySection();

			FileIODirectorySection fileDir = new FileIODirectorySection();
			
			ret = fileDir.readDirectorySection( fileInput, directory, info.HeadOffset, info.fileSize );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			
			EmColor color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileInput, fileInfo.FileHeader.version );
			}

			bool need_thumbnail = false;

			if( uiReadFormat == 18
			)
			{
				string strCamModel = "";
				fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
				if( -1 != strCamModel.IndexOf( "SD14" ) 
				)
				{
					entry = getImageEntry( directory, 3 );
				}
				else
				{
					entry = getImageEntry( directory, 1 );
				}
			}
			else
			{
				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
			}

			uint		format	= 0;
			byte[]		buf		= null;
			int			width	= 0;
			int			height	= 0;
			MemoryStream ms		= null;
			byte[]		buf2	= null;

			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );

			if( uiReadFormat != 0 )
			{
				format = uiReadFormat;
			}

			if( need_thumbnail )
			{
				if( format == 18
				|| format == 3
				)
				{
					string strCamModel = "";
					fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
					
					if( -1 == strCamModel.IndexOf( "SD14" )
					 && -1 == strCamModel.IndexOf( "SD10" )
					 && -1 == strCamModel.IndexOf( "SD9" )
					)
					{
						entry = null;
						entry = getImageEntry( directory, 1 );
					}
				}
			}


			uiStartOffset = info.HeadOffset + entry.Offset + 28;
			length = entry.Length;

			buf = new byte[length];

			if( buf == null
			)
			{
				LanveNorUtility.Log( "new byte["+length+"] failed. throw OutOfMemoryException", false );
				LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
			}

			ret = fileInput.readBytes( uiStartOffset, ref buf );
			if( ret != EmReturn.OK
			)
			{
				buf = null;
				fileInput.close();
				return ret;
			}

			format = 0;
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 16, ref width );
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 20, ref height );

			if( uiReadFormat != 0
			 && uiReadFormat != format
			)
			{
				ret = EmReturn.NOT_IMAGE;
				buf = null;
				fileInput.close();
				return ret;
			}
			try
			{
				switch( format )
				{
					case 3:
						ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
						break;
					case	18
					:
					case	25
					:
					case	26
						:
						if( buf[0] != 0xFF
						 || buf[1] != 0xd8
						)
						{
							buf2 = new byte[buf.Length+2];
							System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

							buf2[0] = 0xFF;
							buf2[1] = 0xd8;
							ms = new System.IO.MemoryStream(buf2);
						}
						else
						{
							ms = new System.IO.MemoryStream(buf);
						}
						break;
					default:
						break;
				}

				if( ms == null
				)
				{
					LanveNorUtility.Log( "memStream is null. throw OutOfMemoryException", false );			
					LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
				}
				
				image = new NSImage( NSData.FromArray( ms.ToArray() ), true );
			}
			catch( Exception e )
			{
				LanveNorUtility.Log( "--Exception occurred msg:" + e.Message, false );
				LanveNorException.throwDortanexException( e, fileInfo.FileName );
			}
			finally
			{
				if( ms != null
				)
				{
					ms.Close();
					ms = null;
				}

				buf		= null;
				buf2	= null;
			}
			
			fileInput.close();
			return ret;
		}
#endif

#if __MACOS__
		/// <summary>
		/// x3iImageの動画取得
		/// </summary>
		/// <param name="fileInfo">fileInfo</param>
		/// <param name="image">取得した動画</param>
		/// <param name="index">取得対象となるFileInfoのindex</param>
		/// <param name="width">取得する解像度(width)</param>
		/// <param name="height">取得する解像度(height)</param>
		/// <param name="uiReadFormat">（option）IMA2セクションで定義されたタイプの動画を取得する。
		///								 uiReadFormatが指定されていない場合は、最大解像度の動画を取得する。（通常のThumbnailでは0指定してください）</param>
		/// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
		public EmReturn readX3iImage(
			ImageFileInfo fileInfo,
			ref NSImage image,
			int width,
			int height,
			int index,
			uint uiReadFormat = 0)
		{
			EmReturn			ret			= EmReturn.OK;

			FileIOReadWrite		fileInput	= new FileIOReadWrite();

			//ストリームオープン
			ret = fileInput.openRead( fileInfo.FileName );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			fileInput.byteOrder = fileInfo.x3fByteOrder;

			uint uiStartOffset = 0;
			uint length = 0;
			ImageFileInfo info = fileInfo.x3fDataList[index];
 			DirectorySectionEntry entry = null;

			DirectorySection directory = new DirectorySection();

			FileIODirectorySection fileDir = new FileIODirectorySection();
			
			ret = fileDir.readDirectorySection( fileInput, directory, info.HeadOffset, info.fileSize );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}
			
			EmColor color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileInput, fileInfo.FileHeader.version );
			}

			bool need_thumbnail = false;

			if( uiReadFormat == 18
			)
			{
				string strCamModel = "";
				fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
				if( -1 != strCamModel.IndexOf( "SD14" ) 
				)
				{
					entry = getImageEntry( directory, 3 );
				}
				else
				{
					entry = getImageEntry( directory, 1 );
				}
			}
			else
			{
				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
							need_thumbnail = true;
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}
			}

			uint		format	= 0;
			byte[]		buf		= null;
			MemoryStream ms		= null;
			byte[]		buf2	= null;

			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );

			if( uiReadFormat != 0 )
			{
				format = uiReadFormat;
			}

			if( need_thumbnail )
			{
				if( format == 18
				|| format == 3
				)
				{
					string strCamModel = "";
					fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref strCamModel );
					
					if( -1 == strCamModel.IndexOf( "SD14" )
					 && -1 == strCamModel.IndexOf( "SD10" )
					 && -1 == strCamModel.IndexOf( "SD9" )
					)
					{
						entry = null;
						entry = getImageEntry( directory, 1 );
					}
				}
			}


			uiStartOffset = info.HeadOffset + entry.Offset + 28;
			length = entry.Length;

			buf = new byte[length];

			if( buf == null
			)
			{
				LanveNorUtility.Log( "new byte["+length+"] failed. throw OutOfMemoryException", false );
				LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
			}

			ret = fileInput.readBytes( uiStartOffset, ref buf );
			if( ret != EmReturn.OK
			)
			{
				buf = null;
				return ret;
			}

			format = 0;
			ret = fileInput.readValue( info.HeadOffset + entry.Offset + 12, ref format );

			//ファイルストリームの開放
			fileInput.close();

			if( uiReadFormat != 0
			 && uiReadFormat != format
			)
			{
				ret = EmReturn.NOT_IMAGE;
				buf = null;
				return ret;
			}
			try
			{
				switch( format )
				{
					case 3:
						ms = new MemoryStream(makeImageBitMap3(buf, width, height));
						break;
					case	18
					:
					case	25
					:
					case	26
						:
						if( buf[0] != 0xFF
						 || buf[1] != 0xd8
						)
						{
							buf2 = new byte[buf.Length+2];
							System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

							buf2[0] = 0xFF;
							buf2[1] = 0xd8;
							ms = new MemoryStream(buf2);
						}
						else
						{
							ms = new MemoryStream(buf);
						}
						break;
					default:
						break;
				}

				if( ms == null
				)
				{
					LanveNorUtility.Log( "memStream is null. throw OutOfMemoryException", false );			
					LanveNorException.throwDortanexException( new OutOfMemoryException(), fileInfo.FileName );
				}
				
				image = NSImage.FromStream(ms);
			}
			catch( Exception e )
			{
				LanveNorUtility.Log( "--Exception occurred msg:" + e.Message, false );
				LanveNorException.throwDortanexException( e, fileInfo.FileName );
			}
			finally
			{
				if( ms != null
				)
				{
					ms.Close();
					ms = null;
				}

				buf		= null;
				buf2	= null;
			}
			
			return ret;
		}
#endif
		
		private byte[] makeImageBitMap3( 			byte[]	buf,
													int		width,
													int		height
									)
		{
			if( width < 0
			 || height < 0
			 || int.MaxValue / 24 < width
			)
			{
				throw new ArgumentOutOfRangeException( "width/height", "invalid image size(" + width + "x" + height + ")" );
			}

			long stride = ( (long)width * 3 + 3 ) / 4 * 4;
			long needed = ( 0 < height ) ? (long)( height - 1 ) * stride + ( stride / 3 ) * 3 : 0;
			if( buf == null
			 || buf.Length < needed
			 || int.MaxValue < stride * height + 54
			)
			{
				throw new ArgumentException( "image data is shorter than image size(" + width + "x" + height + ")" );
			}

			int calcBmpWidth = width * 24 / 8;
			if( 0 != (calcBmpWidth % 4) )
			{//1行の埋め込みで4byte単位補正必要
				calcBmpWidth = (calcBmpWidth / 4 + 1 ) * 4;
			}

			byte[] 	fileHeader = new byte[14];
			byte[]	infoHeader = new byte[40];
			byte[]	imageBuf;

			int size = fileHeader.Length + infoHeader.Length + calcBmpWidth * height;
			imageBuf = new byte[size];

			fileHeader[0] = (byte)'B';
			fileHeader[1] = (byte)'M';
			fileHeader[10] = (byte)54;

			Buffer.BlockCopy( System.BitConverter.GetBytes(size), 0, fileHeader, 2, 4 );

			byte[] bWidth = System.BitConverter.GetBytes(width);
			byte[] bHeight = System.BitConverter.GetBytes(height);

			infoHeader[0] = 40;


			Buffer.BlockCopy( bWidth, 0, infoHeader, 4, 4 );
			Buffer.BlockCopy( bHeight, 0, infoHeader, 8, 4 );

			infoHeader[12] = 1;
			infoHeader[14] = 24;

			Buffer.BlockCopy(fileHeader, 0, imageBuf, 0, fileHeader.Length);
			Buffer.BlockCopy(infoHeader, 0, imageBuf, fileHeader.Length, infoHeader.Length);

			//書き出しバッファクリア
			byte[]	tmpImage = new byte[calcBmpWidth*height];
			for( int y = 0; y < height; y++)
			{
				//コピー元
				int dp = y * calcBmpWidth;

				//コピー先
				int sp = (calcBmpWidth * height) - (calcBmpWidth * y) - calcBmpWidth;

				for( int x = 0; x < (calcBmpWidth/3); x++)
				{
					tmpImage[sp+x*3] = buf[dp+x*3+2];
					tmpImage[sp+x*3+1] = buf[dp+x*3+1];
					tmpImage[sp+x*3+2] = buf[dp+x*3];
				}
			}

			Buffer.BlockCopy( tmpImage, 0, imageBuf, fileHeader.Length + infoHeader.Length, tmpImage.Length );

			return ( imageBuf );
		}


		/// <summary>
        /// X3iファイルのサムネイルデータ取得
        /// </summary>
        /// <param name="fileRead">ファイルI/Oクラス</param>
        /// <param name="color">カラーモード</param>
        /// <param name="image">x3iファイルから取得したサムネイルデータ</param>
        /// <param name="fileInfo">X3fファイル情報クラス</param>
        /// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
        public EmReturn readX3iThumbnail(
                                 FileIOReadWrite fileRead
                                , EmColor color
                                , ref System.Drawing.Image image
                               , ImageFileInfo fileInfo
                        )
        {
            EmReturn    ret         = EmReturn.OK;
            byte[]      buf         = null;
            byte[]      buf2        = null;

            MemoryStream            ms = null;
            System.Drawing.Image    tmpimg = null;

			bool need_thumbnail = false;


			for( int retryNum = 0; retryNum < 3; retryNum++)
			{
				try
				{
					uint version = 0;
					ret = fileRead.readValue( 4L, ref version );
					if ( ret != EmReturn.OK
					)
					{
						return ret;
					}

					DirectorySection directory = new DirectorySection();

					FileIODirectorySection fileDir = new FileIODirectorySection();
        
					ret = fileDir.readX3IDirectorySection( fileRead, directory );
					if ( ret != EmReturn.OK
					)
					{
						return ret;
					}

					uint			startOffset = 0;
					uint			length      = 0;


					DirectorySectionEntry entry = null;
					EmColor	CrisColor = color;

					if( CrisColor == EmColor.NON )
					{
						CrisColor = getColor( fileRead, version );
					}

					//X3iフォーマットは、Directoryがimageと共に格納されているため、
					switch( CrisColor )
					{
						case EmColor.COLOR:
							if( directory.findImage3X3i() )
							{
								entry = getImageEntry( directory, 1 );
							}
							else
							{
								entry = getImageEntry( directory, 1 );
								need_thumbnail = false;
							}
							break;
						case EmColor.MONOCHROME:
							if( directory.findImage4X3i() )
							{
								entry = getImageEntry( directory, 2 );
							}
							else if( directory.findImage4X3i() )
							{
								entry = getImageEntry( directory, 1 );
							}
							else
							{
								entry = getImageEntry( directory, 1 );
								need_thumbnail = false;
							}
							break;
						default:
							entry = getImageEntry( directory, 1 );
							need_thumbnail = false;
							break;
					}

					uint offset = 0;
					if( entry == null
					)
					{//x3iファイルに、Dirが無い場合に、最初に取得したx3fのデータを使用する。
						directory = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].Directory;

						switch( CrisColor )
						{
							case EmColor.COLOR:
								if( directory.findImage3() )
								{
									entry = getImageEntry( directory, 3 );
								}
								else
								{
									entry = getImageEntry( directory, 1 );
									need_thumbnail = true;
								}
								break;
							case EmColor.MONOCHROME:
								if( directory.findImage4() )
								{
									entry = getImageEntry( directory, 4 );
								}
								else if( directory.findImage3() )
								{
									entry = getImageEntry( directory, 3 );
								}
								else
								{
									entry = getImageEntry( directory, 1 );
									need_thumbnail = true;
								}
								break;
							default:
								entry = getImageEntry( directory, 1 );
								need_thumbnail = true;
								break;
						}

						offset = entry.Offset + fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].HeadOffset;
					}
					else
					{
						offset = entry.Offset;
					}

					uint	format	= 0;
					int		width	= 0;
					int		height	= 0;
					ret = fileRead.readValue( offset + 12, ref format );
					if( ret != EmReturn.OK
					)
					{
						return ret;
					}
					if( need_thumbnail == false || format != 18 )
					{				
						//IMA2 data先頭
						startOffset = offset + 28;
						length      = entry.Length;

						buf = new byte[length];
						if ( buf == null
						)
						{
							LanveNorUtility.Log( "Could not alloc buf(size:" + length + ")", false );
							return EmReturn.NG;
						}
            			
						ret = fileRead.readBytes( (long)startOffset, ref buf );
						if ( ret != EmReturn.OK
						)
						{
							return ret;
						}

						ret = fileRead.readValue( offset + 16, ref width );
						if( ret != EmReturn.OK
						)
						{
							return ret;
						}

						ret = fileRead.readValue( offset + 20, ref height );
						if( ret != EmReturn.OK
						)
						{
							return ret;
						}

						fileRead.close();
					}

					switch( format )
					{
						case 3:
							ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
							break;
						case	18
						:
						case	25
						:
						case	26
							:
							if( need_thumbnail == true
							 && format == 18
							)
							{
								uint jpegOffset = 0;
								uint jpegLength = 0;
								ret = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMAT, ref jpegOffset );
								ret = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, ref jpegLength );

								byte[]	jpegBuf = new byte[jpegLength];
								ret = fileRead.readBytes( offset + jpegOffset + 28 + 12, ref jpegBuf );

								fileRead.close();
								if( ret != EmReturn.OK
								)
								{
									return ret;
								}
								ms = new System.IO.MemoryStream(jpegBuf);
								tmpimg = System.Drawing.Image.FromStream(ms);
								jpegBuf = null;
								LanveNorUtility.garbageCollect();
								image = new System.Drawing.Bitmap( tmpimg );
								break;
							}
							else
							{
								if( buf[0] != 0xFF
								 || buf[1] != 0xd8
								)
								{
									buf2 = new byte[buf.Length+2];
									if ( buf2 == null
									)
									{
										LanveNorUtility.Log( "Could not alloc buffer for Image", false );
										buf = null;
										return EmReturn.NG;
									}
									System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

									buf2[0] = 0xFF;
									buf2[1] = 0xd8;
									ms = new System.IO.MemoryStream(buf2);
								}
								else
								{
									ms = new System.IO.MemoryStream(buf);
								}
							}
							buf     = null;
							buf2    = null;
							break;
						default:
							break;
						}

					if( need_thumbnail == true
					 && image != null
					)
					{
						return ret;
					}


					if( 131074 == version
					 && 221< width
					)
					{
						tmpimg = System.Drawing.Image.FromStream( ms );

						System.Drawing.Bitmap bmp = new System.Drawing.Bitmap( ms, useIcm: false );

						MemoryStream tmp = new MemoryStream();
						bmp.Save( tmp, System.Drawing.Imaging.ImageFormat.Bmp );
						
						System.Drawing.Image aaa = System.Drawing.Image.FromStream( tmp );

						ms.Close();
						ms = new System.IO.MemoryStream();
						aaa.Save( ms, System.Drawing.Imaging.ImageFormat.Jpeg );
						ms.Position = 0;

						tmp.Close();
						tmp.Dispose();
						aaa.Dispose();
						bmp.Dispose();
					}

					int newWidth = 0;
					int newHeight = 0;
					FileIOUtility.calculationThumbnailImageRatio( 160d, width, height, ref newWidth, ref newHeight, true );

					LanveNorUtility.garbageCollect();

					tmpimg = System.Drawing.Image.FromStream(ms);

					if( null == tmpimg
					)
					{
						if( ms != null
						 )
						{
							ms.Close();
							ms = null;
						}
						buf     = null;
						buf2    = null;

						return EmReturn.NG;
					}


					image = new System.Drawing.Bitmap( tmpimg, newWidth, newHeight );

					if( image != null
					)
					{
						break;
					}

				}
				catch ( Exception e )
				{
					LanveNorUtility.Log( "--Exception occurred " +(retryNum+1)+ "times attempt. sleep 2sec and retry. msg:" + e.Message, false );
					LanveNorUtility.garbageCollect();
					System.Threading.Thread.Sleep( 500 );
				}
				finally
				{
					if( tmpimg != null
					 )
					{
						tmpimg.Dispose();
					}

					if( ms != null
					)
					{
						ms.Close();
						ms = null;
					}
					buf     = null;
					buf2    = null;
				}
			}

			LanveNorUtility.garbageCollect();

            return ret;
        }

		/// <summary>
        /// X3iファイルのサムネイルデータ取得
        /// </summary>
        /// <param name="fileRead">ファイルI/Oクラス</param>
        /// <param name="color">カラーモード</param>
        /// <param name="image">x3iファイルから取得したサムネイルデータ</param>
        /// <param name="fileInfo">X3fファイル情報クラス</param>
		/// <param name="targetIndex">取得対象となるFileInfoのindex</param>
        /// <returns>EmReturn.X3x_INVALID_DIRECTORY : Directoryが存在しない場合</returns>
        public EmReturn readX3iThumbnail(
                                 FileIOReadWrite fileRead
                                , EmColor color
                                , ref System.Drawing.Image image
								, ImageFileInfo fileInfo
								, int targetIndex
                        )
        {
            EmReturn    ret         = EmReturn.OK;
            byte[]      buf         = null;
            byte[]      buf2        = null;

            MemoryStream ms = null;
            System.Drawing.Image tmpimg = null;

			bool need_thumbnail = false;


			for( int retryNum = 0; retryNum < 3; retryNum++)
			{
				try
				{
					uint version = 0;
					ret = fileRead.readValue( 4L, ref version );
					if ( ret != EmReturn.OK
					)
					{
						return ret;
					}

					DirectorySection directory = new DirectorySection();

					FileIODirectorySection fileDir = new FileIODirectorySection();
        
					ret = fileDir.readX3IDirectorySection( fileRead, directory );
					if ( ret != EmReturn.OK
					)
					{
						return ret;
					}

					uint			startOffset = 0;
					uint			length      = 0;
					uint			offset      = 0;

					DirectorySectionEntry entry = null;
					EmColor	CrisColor = color;
					if( CrisColor == EmColor.NON )
					{
						CrisColor = getColor( fileRead, version );
					}

					directory = fileInfo.x3fDataList[targetIndex].Directory;
					//X3iフォーマットは、Directoryがimageと共に格納されているため、
					switch( CrisColor )
					{
						case EmColor.COLOR:
							if( directory.findImage3() )
							{//1枚目が大きいことがあるので、3枚目を
								entry = getImageEntry( directory, 3 );
							}
							else
							{
								entry = getImageEntry( directory, 1 );
								need_thumbnail = true;
							}
							break;
						case EmColor.MONOCHROME:
							if( directory.findImage4() )
							{
								entry = getImageEntry( directory, 4 );
							}
							else if( directory.findImage3() )
							{
								entry = getImageEntry( directory, 3 );
							}
							else
							{
								entry = getImageEntry( directory, 1 );
								need_thumbnail = true;
							}
							break;
						default:
							entry = getImageEntry( directory, 1 );
							need_thumbnail = true;
							break;
					}

					offset = entry.Offset + fileInfo.x3fDataList[targetIndex].HeadOffset;

					uint	format	= 0;
					int		width	= 0;
					int		height	= 0;
					ret = fileRead.readValue( offset + 12, ref format );
					if( ret != EmReturn.OK
					)
					{
						return ret;
					}

					if( need_thumbnail == false || format != 18 )
					{				
						//IMA2 data先頭
						startOffset = offset + 28;
						length      = entry.Length;

						buf = new byte[length];
						if ( buf == null
						)
						{
							LanveNorUtility.Log( "Could not alloc buf(size:" + length + ")", false );
							return EmReturn.NG;
						}
            			
						ret = fileRead.readBytes( (long)startOffset, ref buf );
						if ( ret != EmReturn.OK
						)
						{
							return ret;
						}

						ret = fileRead.readValue( offset + 16, ref width );
						if( ret != EmReturn.OK
						)
						{
							return ret;
						}

						ret = fileRead.readValue( offset + 20, ref height );
						if( ret != EmReturn.OK
						)
						{
							return ret;
						}
			
						fileRead.close();
					}
        
					switch( format )
					{
						case 3:
							ms = new System.IO.MemoryStream(makeImageBitMap3(buf, width, height));
							break;
						case	18
						:
						case	25
						:
						case	26
							:
							if( need_thumbnail == true
							 && format == 18
							)
							{
								uint jpegOffset = 0;
								uint jpegLength = 0;
								ret = fileInfo.x3fDataList[targetIndex].getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMAT, ref jpegOffset );
								ret = fileInfo.x3fDataList[targetIndex].getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, ref jpegLength );

								byte[]	jpegBuf = new byte[jpegLength];
								ret = fileRead.readBytes( offset + jpegOffset + 28 + 12, ref jpegBuf );

								fileRead.close();
								if( ret != EmReturn.OK
								)
								{
									return ret;
								}
								ms = new System.IO.MemoryStream(jpegBuf);
								tmpimg = System.Drawing.Image.FromStream(ms);
								jpegBuf = null;
								LanveNorUtility.garbageCollect();
								image = new System.Drawing.Bitmap( tmpimg );
								break;
							}
							else
							{
								if( buf[0] != 0xFF
								 || buf[1] != 0xd8
								)
								{
									buf2 = new byte[buf.Length+2];
									if ( buf2 == null
									)
									{
										LanveNorUtility.Log( "Could not alloc buffer for Image", false );
										buf = null;
										return EmReturn.NG;
									}
									System.Buffer.BlockCopy(buf,0,buf2,2,buf.Length);

									buf2[0] = 0xFF;
									buf2[1] = 0xd8;
									ms = new System.IO.MemoryStream(buf2);
								}
								else
								{
									ms = new System.IO.MemoryStream(buf);
								}
								buf     = null;
								buf2    = null;
							}
							break;
						default:
							break;
						}

					if( need_thumbnail == true
					 && image != null
					)
					{
						return ret;
					}

					if( 131074 == version
					 && 221< width
					)
					{
						System.Drawing.Bitmap bmp = new System.Drawing.Bitmap( ms, useIcm: false );

						MemoryStream tmp = new MemoryStream();
						bmp.Save( tmp, System.Drawing.Imaging.ImageFormat.Bmp );
						
						System.Drawing.Image aaa = System.Drawing.Image.FromStream( tmp );

						ms.Close();
						ms = new System.IO.MemoryStream();
						aaa.Save( ms, System.Drawing.Imaging.ImageFormat.Jpeg );
						ms.Position = 0;

						tmp.Close();
						tmp.Dispose();
						aaa.Dispose();
						bmp.Dispose();
					}

					int newWidth = 0;
					int newHeight = 0;
					FileIOUtility.calculationThumbnailImageRatio( 160d, width, height, ref newWidth, ref newHeight, true );

					LanveNorUtility.garbageCollect();

					tmpimg = System.Drawing.Image.FromStream(ms);

					if( null == tmpimg
					)
					{
						if( ms != null
						 )
						{
							ms.Close();
							ms = null;
						}
						buf     = null;
						buf2    = null;

						return EmReturn.NG;
					}

					image = new System.Drawing.Bitmap( tmpimg, newWidth, newHeight );

					if( image != null
					)
					{
						break;
					}

				}
				catch ( Exception e )
				{
					LanveNorUtility.Log( "--Exception occurred " +(retryNum+1)+ "times attempt. sleep 2sec and retry. msg:" + e.Message, false );
					LanveNorUtility.garbageCollect();
					System.Threading.Thread.Sleep( 500 );
				}
				finally
				{
					if( tmpimg != null
					 )
					{
						tmpimg.Dispose();
					}
					if( ms != null
					)
					{
						ms.Close();
						ms = null;
					}
					buf     = null;
					buf2    = null;
				}
			}

			LanveNorUtility.garbageCollect();

            return ret;
        }


		/// <summay>
		/// ThumbnailImageのPreview
		/// </summay>
		public bool thumbnailCallback(
		)
		{
			return false;
		}

        /// <summary>
        /// X3iファイルのメインイメージデータを指定フォルダに出力する
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="outputFilePath">出力フォルダ</param>
        /// <returns>EmReturn.PARAM_ERROR : outputFilePathパラメータ異常、
        ///                       EmReturn.FILE_APPEN_ERROR : ファイルオープン失敗、
        ///                       EmReturn.FILE_WRITE_ERROR : ファイル書き込み失敗、
        ///                       EmReturn.FILE_READ_SEEK_ERROR : ファイル書き込み位置の移動失敗
        ///                       一時ファイル(例：c:\windows\temp\xxxx.x3i)から抽出したファイルを指定フォルダ
        /// </returns>
        public EmReturn extractMainImage(
                                    ImageFileInfo fileInfo
                                    ,string outputFilePath
                        )
        {
            EmReturn ret = EmReturn.OK;

            FileIOReadWrite fileIO = new FileIOReadWrite();

            ret = fileIO.openRead( fileInfo.FileName );
            if ( ret != EmReturn.OK
            )
            {
                return ret;
            }
			
			fileIO.byteOrder = fileInfo.x3fByteOrder;
			
			uint startOffset = 0;
            uint length      = 0;
			
            DirectorySectionEntry entry = null;
		
			int no = fileInfo.Directory.findFirstIMA2();

			if( no == -1 )
			{
				return EmReturn.OK; 
			}
			EmColor	color = EmColor.NON;
			if( color == EmColor.NON )
			{
				color = getColor( fileIO, fileInfo.FileHeader.version );
			}

			entry = getImageEntry( fileInfo.Directory, no );
			uint offset = 0;
			if( entry == null
			)
			{
				DirectorySection directory = new DirectorySection();
				directory = fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].Directory;

				switch( color )
				{
					case EmColor.COLOR:
						if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					case EmColor.MONOCHROME:
						if( directory.findImage4() )
						{
							entry = getImageEntry( directory, 4 );
						}
						else if( directory.findImage3() )
						{
							entry = getImageEntry( directory, 3 );
						}
						else
						{
							entry = getImageEntry( directory, 1 );
						}
						break;
					default:
						entry = getImageEntry( directory, 1 );
						break;
				}

				offset = entry.Offset + fileInfo.x3fDataList[fileInfo.x3fDataList.Count() / 2].HeadOffset;
			}
			else
			{
				offset = entry.Offset;
			}

            startOffset = offset + 28;
            if ( 28 < entry.Length
            )
            {
                length  = entry.Length - 28;
            }
            else
            {
                length  = entry.Length;
            }
               
            byte[]      mainImagebuf = null;
            mainImagebuf = new byte[length];

            ret = fileIO.readBytes( (long)startOffset, ref mainImagebuf );
            if ( ret != EmReturn.OK
            )
            {
                return ret;
            }

			fileIO.close();

			//ファイル生成
			FileIOReadWrite	fileOut = new FileIOReadWrite();

			LanveNorUtility.Log( "before openWrite", false ); 
			ret = fileOut.openWrite( outputFilePath );
			ret = fileOut.writeBytes( mainImagebuf );
			fileOut.close();
			LanveNorUtility.Log( "after close", false ); 

            return ret;
        }

		/// <summary>
		/// IMA2セクションのOffset,Lengthを取得(1行目がサイズの可能性があるため、データ部分のみ抽出)
		/// </summary>
		/// <param name="fileRead">FileI/Oクラス</param>
		/// <param name="directory">ディレクトリセクションクラス</param>
		/// <param name="startOffset">戻り値:IMA2データ部分の開始オフセット</param>
		/// <param name="length">戻り値:IMA2データ部分の長さ</param>
		/// <returns></returns>
		private EmReturn getImage1OffsetLength(
										FileIOReadWrite 	fileRead,
										DirectorySection 	directory,
										ref uint			startOffset,
										ref uint			length		
										)
		{
			EmReturn ret = EmReturn.OK;

			uint	imageHeadOffset = 0;
			foreach( DirectorySectionEntry entry in directory.entry )
			{
				if( entry.Type == "IMA2" || entry.Type == "IMAG" )
				{
					imageHeadOffset = entry.Offset + 32;
					break;
				}
			}
			//offset
			ushort imaOffset = 0;
			ret = fileRead.readValue( (long)imageHeadOffset, ref imaOffset );
			if( ret != EmReturn.OK
			)
			{
				return ret;
			}

			startOffset = imageHeadOffset + (uint)imaOffset;

			//length
			uint	camfOffset = 0;
			foreach( DirectorySectionEntry entry in directory.entry )
			{
				if( entry.Type == "CAMF" )
				{
					camfOffset = entry.Offset;
					break;
				}
			}

			uint endOffset = camfOffset - 1;
			length = endOffset - startOffset;
			return ret;
		}
		
		private EmReturn getImage3OffsetLength(
										FileIOReadWrite 	fileRead,
										DirectorySection 	directory,
										ref uint			startOffset,
										ref uint			length		
										)
		{
			int imageNo = 0;
			foreach( DirectorySectionEntry entry in directory.entry )
			{
				if( entry.Type == "IMA2" || entry.Type == "IMAG" )
				{
					if( 2 == imageNo )
					{
						startOffset	= entry.Offset + 28;
						length		= entry.Length - 28;
						break;
					}
					imageNo++;
				}
			}
			return EmReturn.OK;
		}

		private EmReturn getImage4OffsetLength(
										FileIOReadWrite 	fileRead,
										DirectorySection 	directory,
										ref uint			startOffset,
										ref uint			length		
										)
		{
			int imageNo = 0;
			foreach( DirectorySectionEntry entry in directory.entry )
			{
				if( entry.Type == "IMA2" )
				{
					if( 3 == imageNo )
					{
						startOffset	= entry.Offset + 28;
						length		= entry.Length;
						break;
					}
					imageNo++;
				}
			}
			return EmReturn.OK;
		}

		/// <summary>
		/// DirectorySectionEntryから、指定NoのIMA2セクションのデータを取得
		/// </summary>
		/// <param name="directory">ディレクトリセクションクラス</param>
		/// <param name="seqNo">指定順（1～）</param>
		/// <returns></returns>
		private DirectorySectionEntry getImageEntry(
										DirectorySection 	directory,
										int					seqNo		
										)
		{
			int imageNo = 0;
			foreach( DirectorySectionEntry entry in directory.entry )
			{
				if( entry.Type == "IMA2" || entry.Type == "IMAG" )
				{
					if( (seqNo-1) == imageNo )
					{
						return entry;
					}
					imageNo++;
				}
			}
			return null;
		}

		private EmColor getColor( 
							FileIOReadWrite fileRead,
							uint 			version
		)
		{
			fileRead.seek((long)EmOffset.V4_MARK_BITS);
			uint colorMode = 0;
			fileRead.readValue( ref colorMode );
			uint mask = 0x0002;
			if( ( colorMode & mask ) != 0 )
			{
				return EmColor.MONOCHROME;
			}
			else
			{
				return EmColor.COLOR;
			}
							
		}

	}
}
