using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Threading;

using LanveNor.Common;

namespace LanveNor.Manager.FileIOManager
{
	public class FileIOX3fImage
	{
		/// <summary>
		/// Reads X3F Image
		/// </summary>
		/// <param name="fileInfo">Image file information</param>
		/// <param name="image">Reading Image</param>
		/// <param name="uiReadFormat">format to read, if 0 read all format of data </param>
		/// <returns>Processing result</returns>
		public EmReturn readX3fImage(ImageFileInfo fileInfo, ref Image image, UInt32 uiReadFormat = 0)
		{
            EmReturn result = EmReturn.OK;
			FileIOReadWrite fileRead = new FileIOReadWrite();

            //  read open
            result = fileRead.openRead(fileInfo.FileName);

            if (result != EmReturn.OK)
            {
                return result;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;
			UInt32 offset = 0;
			UInt32 length = 0;
			DirectorySectionEntry imageEntry = null;


            //  directorysection make
			DirectorySection directory = new DirectorySection();
			FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
            result = fileDirectorySection.readDirectorySection(fileRead, directory);
            if (result != EmReturn.OK)
            {
                return result;
            }

            //  get color format
            EmColor color = EmColor.NON;
            if (color == EmColor.NON)
            {
                color = getColor(fileRead, fileInfo.FileHeader.version);
            }

            bool bKey = false;
            bool bSd14image4 = false;

            bool bSd14 = false;
           

            if( fileInfo.Directory.countIma2() == 4 ){
                bSd14image4 = true;
            }


            string cammodel = "";
            fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref cammodel );

            if ( -1 != cammodel.IndexOf("SD14" ) ){
                bSd14 = true;
            }

            if (uiReadFormat == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
            {
                if (bSd14)
                {
                    if (bSd14image4)
                    {
                        imageEntry = this.getImageEntry(directory, 4);
                    }
                    else
                    {
                        imageEntry = this.getImageEntry(directory, 3);
                    }
                }
                else
                {
                    imageEntry = this.getImageEntry(directory, 1);
                }
            }
            else
            {
                switch (color)
                {
                    case EmColor.COLOR:
                        {
                            if (directory.findImage3())
                            {
                                if (bSd14image4 & bSd14)
                                {
                                    imageEntry = this.getImageEntry(directory, 4);
                                }
                                else
                                {
                                    imageEntry = this.getImageEntry(directory, 3);
                                }

                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    case EmColor.MONOCHROME:
                        {
                            if (directory.findImage4())
                            {
                                imageEntry = this.getImageEntry(directory, 4);
                            }
                            else if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    default:
                        imageEntry = this.getImageEntry(directory, 1);
                        break;
                }
            }
			UInt32 imageType = 0;
			result = fileRead.readValue(imageEntry.Offset + 12, ref imageType);

            if (uiReadFormat != 0)
            {
                imageType = uiReadFormat;
            }

            if ( bKey ){
                if (imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG || imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
                {
                    cammodel = "";
                    fileInfo.getTagValue(EmTagID.TAG_PROP_CAMMODEL, ref cammodel);
                    if (-1 == cammodel.IndexOf("SD14") && 
                        -1 == cammodel.IndexOf("SD10") && 
                        -1 == cammodel.IndexOf("SD9"))
                    {
                        imageEntry = null;
                        imageEntry = this.getImageEntry(directory, 1);
                    }
                }
            }

			offset = imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
			length = imageEntry.Length;
			byte[] buf = new byte[length];
            if (buf == null)
            {
                LanveNorUtility.Log("new byte[" + length.ToString() + "] failed. throw OutOfMemoryException", false);
                LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
            }

            // read image
            result = fileRead.readBytes(offset, ref buf);
            if (result != EmReturn.OK)
            {
                buf = null;
                return result;
            }

            imageType = 0;
            result = fileRead.readValue(imageEntry.Offset + 12, ref imageType);

			Int32 width = 0;
			result = fileRead.readValue(imageEntry.Offset + 16, ref width);

			Int32 height = 0;
			result = fileRead.readValue(imageEntry.Offset + 20, ref height);

			fileRead.close();

            if (uiReadFormat != 0)
            {
                if (uiReadFormat != imageType)
                {
                    result = EmReturn.NOT_IMAGE;
                    buf = null;
                    return result;
                }
            }


			MemoryStream memStream = null;
			Byte[] jpg = null;

			// Converts to bitmap or changes the stream according to the image format
			try
			{
				switch (imageType)
				{
					// Bitmap processing
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
					{
						memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
						break;
					}
					// Jpgs
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
					{
						if( buf[0] != 0xFF || buf[1] != 0xD8 )
						{
							jpg = new Byte[buf.Length + 2];
							Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
							jpg[0] = (Byte)0xFF;
							jpg[1] = (Byte)0xD8;
							memStream = new MemoryStream(jpg);
						}
						else
						{
							memStream = new MemoryStream(buf);
						}
						break;
					}
				}

                if (memStream == null)
                {
                    LanveNorUtility.Log("memStream is null. throw OutOfMemoryException", false);
                    LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
                }

		        using (Image srcImage = Image.FromStream(memStream))
		        {
		            image = new Bitmap(srcImage);
		        }
			}
			catch (Exception e)
			{
                LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                LanveNorException.throwDortanexException(e, fileInfo.FileName);
			}
			finally
			{
				if( memStream != null )
				{
					memStream.Close();
					memStream = null;
				}
				buf = null;
				jpg = null;
			}


            return result;
		}

#if __MACOS__
		/// <summary>
		/// Reads X3F Image
		/// </summary>
		/// <param name="fileInfo">Image file information</param>
		/// <param name="image">Reading Image</param>
		/// <param name="uiReadFormat">format to read, if 0 read all format of data</param>
		/// <returns>Processing result</returns>
		public EmReturn readX3fImageForMac(ImageFileInfo fileInfo, ref AppKit.NSImage image, UInt32 uiReadFormat = 0)
		{
            EmReturn result = EmReturn.OK;
			FileIOReadWrite fileRead = new FileIOReadWrite();
         
            //  read open
            result = fileRead.openRead(fileInfo.FileName);

            if (result != EmReturn.OK)
            {
                return result;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;
			UInt32 offset = 0;
			UInt32 length = 0;
            DirectorySectionEntry imageEntry = null;


            //  directorysection make
			DirectorySection directory = new DirectorySection();
			FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
            result = fileDirectorySection.readDirectorySection(fileRead, directory);
            if (result != EmReturn.OK)
            {
                return result;
            }

            //  get color format
            EmColor color = EmColor.NON;
            if (color == EmColor.NON)
            {
                color = getColor(fileRead, fileInfo.FileHeader.version);
            }

            bool bKey = false;
            bool bSd14image4 = false;

            bool bSd14 = false;
           

            if( fileInfo.Directory.countIma2() == 4 ){
                bSd14image4 = true;
            }


            string cammodel = "";
            fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref cammodel );

            if ( -1 != cammodel.IndexOf("SD14" ) ){
                bSd14 = true;
            }

            if (uiReadFormat == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
            {
                if (bSd14)
                {
                    if (bSd14image4)
                    {
                        imageEntry = this.getImageEntry(directory, 4);
                    }
                    else
                    {
                        imageEntry = this.getImageEntry(directory, 3);
                    }
                }
                else
                {
                    imageEntry = this.getImageEntry(directory, 1);
                }
            }
            else
            {
                switch (color)
                {
                    case EmColor.COLOR:
                        {
                            if (directory.findImage3())
                            {
                                if (bSd14image4 & bSd14)
                                {
                                    imageEntry = this.getImageEntry(directory, 4);
                                }
                                else
                                {
                                    imageEntry = this.getImageEntry(directory, 3);
                                }

                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    case EmColor.MONOCHROME:
                        {
                            if (directory.findImage4())
                            {
                                imageEntry = this.getImageEntry(directory, 4);
                            }
                            else if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    default:
                        imageEntry = this.getImageEntry(directory, 1);
                        break;
                }
            }

			UInt32 imageType = 0;
			result = fileRead.readValue(imageEntry.Offset + 12, ref imageType);

            if (uiReadFormat != 0)
            {
                imageType = uiReadFormat;
            }

            if ( bKey ){
                if (imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG || imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
                {
                    cammodel = "";
                    fileInfo.getTagValue(EmTagID.TAG_PROP_CAMMODEL, ref cammodel);
                    if (-1 == cammodel.IndexOf("SD14") && 
                        -1 == cammodel.IndexOf("SD10")  && 
                        -1 == cammodel.IndexOf("SD9"))
                    {
                        imageEntry = null;
                        imageEntry = this.getImageEntry(directory, 1);
                    }
                }
            }


			offset = imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
			length = imageEntry.Length;
			byte[] buf = new byte[length];
            if (buf == null)
            {
                LanveNorUtility.Log("new byte[" + length.ToString() + "] failed. throw OutOfMemoryException", false);
                LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
             }

            // read image
            result = fileRead.readBytes(offset, ref buf);
            if (result != EmReturn.OK)
            {
                buf = null;
                return result;
            }

            imageType = 0;
            result = fileRead.readValue(imageEntry.Offset + 12, ref imageType);

			Int32 width = 0;
			result = fileRead.readValue(imageEntry.Offset + 16, ref width);

			Int32 height = 0;
			result = fileRead.readValue(imageEntry.Offset + 20, ref height);

			fileRead.close();

            if (uiReadFormat != 0)
            {
                if (uiReadFormat != imageType)
                {
                    result = EmReturn.NOT_IMAGE;
                    buf = null;
                    return result;
                }
            }


			MemoryStream memStream = null;
			Byte[] jpg = null;

			// Converts to bitmap or changes the stream according to the image format
			try
			{
				switch (imageType)
				{
					// Bitmap processing
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
					{
						memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
						break;
					}
					// Jpgs
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
					{
						if( buf[0] != 0xFF || buf[1] != 0xD8 )
						{
							jpg = new Byte[buf.Length + 2];
							Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
							jpg[0] = (Byte)0xFF;
							jpg[1] = (Byte)0xD8;
							memStream = new MemoryStream(jpg);
						}
						else
						{
							memStream = new MemoryStream(buf);
						}
						break;
					}
				}
			
                if (memStream == null)
                {
                    LanveNorUtility.Log("memStream is null. throw OutOfMemoryException", false);
                    LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
                }

				image = new AppKit.NSImage(Foundation.NSData.FromArray(memStream.ToArray()), true);
			}
			catch (Exception e)
			{
                LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                LanveNorException.throwDortanexException(e, fileInfo.FileName);
			}
			finally
			{
				if( memStream != null )
				{
					memStream.Close();
					memStream = null;
				}
				buf = null;
				jpg = null;
			}


            return result;
		} 
#endif
                            
		/// <summary>
		/// Reads X3F Image from x3i
		/// </summary>
		/// <param name="fileInfo">Image file information</param>
		/// <param name="image">Reading Image</param>
		/// <param name="uiReadFormat">format to read , if 0 read all format</param>
		/// <returns>Processing result</returns>
        public EmReturn readX3fImageFromX3i(ImageFileInfo fileInfo, ref Image image, UInt32 uiReadFormat = 0)
		{
            EmReturn result = EmReturn.OK;
			FileIOReadWrite fileRead = new FileIOReadWrite();

            //  read open
            result = fileRead.openRead(fileInfo.FileName);

            if (result != EmReturn.OK)
            {
                return result;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;
			UInt32 offset = 0;
			UInt32 length = 0;
			DirectorySectionEntry imageEntry = null;


            //  directorysection make
			DirectorySection directory = new DirectorySection();
			FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
            result = fileDirectorySection.readDirectorySection(fileRead, directory,fileInfo.HeadOffset,fileInfo.fileSize);
            if (result != EmReturn.OK)
            {
                return result;
            }

            //  get color format
            EmColor color = EmColor.NON;
            if (color == EmColor.NON)
            {
                color = getColor(fileRead, fileInfo.FileHeader.version, fileInfo.HeadOffset);
            }

            bool bKey = false;

            if (uiReadFormat == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
            {
                string cammodel = "";
                fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref cammodel );
                if ( -1 != cammodel.IndexOf("SD14" ) ){
                    imageEntry = this.getImageEntry(directory, 3);
                }else{
                    imageEntry = this.getImageEntry(directory, 1);
                }
            }
            else
            {
                switch (color)
                {
                    case EmColor.COLOR:
                        {
                            if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    case EmColor.MONOCHROME:
                        {
                            if (directory.findImage4())
                            {
                                imageEntry = this.getImageEntry(directory, 4);
                            }
                            else if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    default:
                        imageEntry = this.getImageEntry(directory, 1);
                        break;
                }
            }

			UInt32 imageType = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 12, ref imageType);

            if (uiReadFormat != 0)
            {
                imageType = uiReadFormat;
            }

            if ( bKey ){
                if (imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG ||
                    imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
                {
                    string cammodel = "";
                    fileInfo.getTagValue(EmTagID.TAG_PROP_CAMMODEL, ref cammodel);
                    if (-1 == cammodel.IndexOf("SD14") && 
                        -1 == cammodel.IndexOf("SD10") &&
                        -1 == cammodel.IndexOf("SD9"))
                    {
                        imageEntry = null;
                        imageEntry = this.getImageEntry(directory, 1);
                    }
                }
            }

			offset = fileInfo.HeadOffset + imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
			length = imageEntry.Length;
			byte[] buf = new byte[length];
            if (buf == null)
            {
                LanveNorUtility.Log("new byte[" + length.ToString() + "] failed. throw OutOfMemoryException", false);
                LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
            }

            // read image
            result = fileRead.readBytes(offset, ref buf);
            if (result != EmReturn.OK)
            {
                buf = null;
                return result;
            }

            imageType = 0;
            result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 12, ref imageType);

			Int32 width = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 16, ref width);

			Int32 height = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 20, ref height);

			fileRead.close();

            if (uiReadFormat != 0)
            {
                if (uiReadFormat != imageType)
                {
                    result = EmReturn.NOT_IMAGE;
                    buf = null;
                    return result;
                }
            }
			

			MemoryStream memStream = null;
			Byte[] jpg = null;

			// Converts to bitmap or changes the stream according to the image format
			try
			{
				switch (imageType)
				{
					// Bitmap processing
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
					{
						memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
						break;
					}
					// Jpgs
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
					{
						if( buf[0] != 0xFF || buf[1] != 0xD8 )
						{
							jpg = new Byte[buf.Length + 2];
							Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
							jpg[0] = (Byte)0xFF;
							jpg[1] = (Byte)0xD8;
							memStream = new MemoryStream(jpg);
						}
						else
						{
							memStream = new MemoryStream(buf);
						}
						break;
					}
				}

                if (memStream == null)
                {
                    LanveNorUtility.Log("memStream is null. throw OutOfMemoryException", false);
                    LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
                }

				using (Image srcImage = Image.FromStream(memStream))
				{
					image = new Bitmap(srcImage);
				}
			}
			catch (Exception e)
			{
                LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                LanveNorException.throwDortanexException(e, fileInfo.FileName);
			}
			finally
			{
				if( memStream != null )
				{
					memStream.Close();
					memStream = null;
				}
				buf = null;
				jpg = null;
			}


            return result;
		}

#if __MACOS__
		/// <summary>
		/// Reads X3F Image from x3i
		/// </summary>
		/// <param name="fileInfo">Image file information</param>
		/// <param name="image">Reading Image</param>
		/// <param name="uiReadFormat">format to read , if 0 read all format</param>
		/// <returns>Processing result</returns>
        public EmReturn readX3fImageFromX3iForMac(ImageFileInfo fileInfo, ref AppKit.NSImage image, UInt32 uiReadFormat = 0)
		{
            EmReturn result = EmReturn.OK;
			FileIOReadWrite fileRead = new FileIOReadWrite();

            //  read open
            result = fileRead.openRead(fileInfo.FileName);

            if (result != EmReturn.OK)
            {
                return result;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;
			UInt32 offset = 0;
			UInt32 length = 0;
			DirectorySectionEntry imageEntry = null;


            //  directorysection make
			DirectorySection directory = new DirectorySection();
			FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
            result = fileDirectorySection.readDirectorySection(fileRead, directory, fileInfo.HeadOffset, fileInfo.fileSize);
            if (result != EmReturn.OK)
            {
                return result;
            }

            //  get color format
            EmColor color = EmColor.NON;
            if (color == EmColor.NON)
            {
                color = getColor(fileRead, fileInfo.FileHeader.version, fileInfo.HeadOffset);
            }

            bool bKey = false;

            if (uiReadFormat == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
            {
                string cammodel = "";
                fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref cammodel );
                if ( -1 != cammodel.IndexOf("SD14" ) ){
                    imageEntry = this.getImageEntry(directory, 3);
                }else{
                    imageEntry = this.getImageEntry(directory, 1);
                }
            }
            else
            {
                switch (color)
                {
                    case EmColor.COLOR:
                        {
                            if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    case EmColor.MONOCHROME:
                        {
                            if (directory.findImage4())
                            {
                                imageEntry = this.getImageEntry(directory, 4);
                            }
                            else if (directory.findImage3())
                            {
                                imageEntry = this.getImageEntry(directory, 3);
                                bKey = true;
                            }
                            else
                            {
                                imageEntry = this.getImageEntry(directory, 1);
                            }
                        }
                        break;
                    default:
                        imageEntry = this.getImageEntry(directory, 1);
                        break;
                }
            }

			UInt32 imageType = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 12, ref imageType);

            if (uiReadFormat != 0)
            {
                imageType = uiReadFormat;
            }

            if ( bKey ){
            if (imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG ||
                    imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
            {
                    string cammodel = "";
                    fileInfo.getTagValue(EmTagID.TAG_PROP_CAMMODEL, ref cammodel);
                    if (-1 == cammodel.IndexOf("SD14") &&
                        -1 == cammodel.IndexOf("SD10") &&
                        -1 == cammodel.IndexOf("SD9"))
                    {
                        imageEntry = null;
                        imageEntry = this.getImageEntry(directory, 1);
                    }
                }
            }

			offset = fileInfo.HeadOffset + imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
			length = imageEntry.Length;
			byte[] buf = new byte[length];
            if (buf == null)
            {
                LanveNorUtility.Log("new byte[" + length.ToString() + "] failed. throw OutOfMemoryException", false);
                LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
            }

            // read image
            result = fileRead.readBytes(offset, ref buf);
            if (result != EmReturn.OK)
            {
                buf = null;
                return result;
            }

            imageType = 0;
            result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 12, ref imageType);

			Int32 width = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 16, ref width);

			Int32 height = 0;
			result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 20, ref height);

			fileRead.close();
			
            if (uiReadFormat != 0)
            {
                if (uiReadFormat != imageType)
                {
                    result = EmReturn.NOT_IMAGE;
                    buf = null;
                    return result;
                }
            }


			MemoryStream memStream = null;
			Byte[] jpg = null;

			// Converts to bitmap or changes the stream according to the image format
			try
			{
				switch (imageType)
				{
					// Bitmap processing
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
					{
						memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
						break;
					}
					// Jpgs
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
					case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
					{
						if( buf[0] != 0xFF || buf[1] != 0xD8 )
						{
							jpg = new Byte[buf.Length + 2];
							Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
							jpg[0] = (Byte)0xFF;
							jpg[1] = (Byte)0xD8;
							memStream = new MemoryStream(jpg);
						}
						else
						{
							memStream = new MemoryStream(buf);
						}
						break;
					}
				}

                if (memStream == null)
                {
                    LanveNorUtility.Log("memStream is null. throw OutOfMemoryException", false);
                    LanveNorException.throwDortanexException(new System.OutOfMemoryException(), fileInfo.FileName);
                }

				image = new AppKit.NSImage(Foundation.NSData.FromArray(memStream.ToArray()), true);
			}
			catch (Exception e)
			{
                LanveNorUtility.Log("--Exception occurred msg:" + e.Message, false);
                LanveNorException.throwDortanexException(e, fileInfo.FileName);
			}
			finally
			{
				if( memStream != null )
				{
					memStream.Close();
					memStream = null;
				}
				buf = null;
				jpg = null;
			}


            return result;
		}
#endif

		private byte[] makeImageBitMap3( byte[] buf, Int32 width, Int32 height )
		{
			// The stored rows are 24 bit and padded to 4 bytes, so the data must hold every row
			long rowBytes = (((long)width * 3) + 3) / 4 * 4;
			if (width < 0 || height < 0 || rowBytes * height > buf.Length)
			{
				throw new InvalidDataException("Bitmap size " + width.ToString() + "x" + height.ToString() + " does not match image data length " + buf.Length.ToString());
			}

			int nWidthBytes = (width * 24)/ 8;
			if (nWidthBytes % 4 != 0)
			{
				nWidthBytes = ((nWidthBytes / 4 ) + 1) * 4;
			}

			Byte[] fileHeader = new Byte[14];

			//BITMAPINFOHEADER
			Byte[] infoHeader = new Byte[40];

			// get the size of the new bitmap file
			Int32 fileSize = fileHeader.Length + infoHeader.Length + nWidthBytes * height;

			Byte[] dst = new Byte[fileSize];

			// file header
			fileHeader[0] = 0x42;
			fileHeader[1] = 0x4d;
			fileHeader[10] = 0x36;

			// file size
			Buffer.BlockCopy(BitConverter.GetBytes(fileSize), 0, fileHeader, 2, 4);

			Byte[]  byteX = BitConverter.GetBytes(width);

			Byte[] byteY = BitConverter.GetBytes(height);


			// info header size
			infoHeader[0] = 40;

            //  image width and height
            Buffer.BlockCopy(byteX, 0, infoHeader, 4, 4);
            Buffer.BlockCopy(byteY, 0, infoHeader, 8, 4);

            // planes
            infoHeader[12] = 0x1;

			//bit count
			infoHeader[14] = 24;

			Buffer.BlockCopy(fileHeader, 0, dst, 0, fileHeader.Length);
			Buffer.BlockCopy(infoHeader, 0, dst, fileHeader.Length, infoHeader.Length);

			Byte[]body = new Byte[nWidthBytes * height];

			for (int y = 0; y < height; y++ )
			{
				Int32 srcOfs = y * nWidthBytes;

				Int32 dstOfs = body.Length - (nWidthBytes * y) - nWidthBytes;

				for (int x = 0; x < (nWidthBytes / 3); x++)
				{
					body[dstOfs + (x*3) ] = buf[srcOfs + (x*3) + 2];
					body[dstOfs + (x*3) + 1] = buf[srcOfs + (x*3) + 1];
					body[dstOfs + (x*3) + 2] = buf[srcOfs + (x*3) ];
				}
			}

			Buffer.BlockCopy(body, 0, dst, fileHeader.Length + infoHeader.Length, body.Length);
			return dst;
		}
                            
		/// <summary>
		/// Reads Thumbnail
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="color">color mode</param>
		/// <param name="image">Reading Image</param>
		/// <param name="fileInfo">Image file information</param>
		/// <returns>Processing result</returns>
        public EmReturn readX3fThumbnail(FileIOReadWrite fileRead, EmColor color, ref Image image, ImageFileInfo fileInfo)
		{
            EmReturn result = EmReturn.OK;
			Byte[] buf = null;
			Byte[] jpg = null;
			MemoryStream memStream = null;
			Image img = null;
			bool bMakeData = false;

			for (UInt32 i = 0; i < 3; i++)
			{
				try
				{
					// Gets file format version
					UInt32 fileVersion = 0;
					result = fileRead.readValue(4, ref fileVersion);
					if (result != EmReturn.OK)
					{
						return result;
					}

					// Creation section
					DirectorySection directory = new DirectorySection();
					FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
					result = fileDirectorySection.readDirectorySection(fileRead, directory);
					if (result != EmReturn.OK)
					{
						return result;
					}

					bool bSD14 = false;
                    bool bSD14image4 = false;


                   if( fileInfo.Directory.countIma2() == 4 ){
                        bSD14image4 = true;
                    }


                    string cammodel = "";
                    fileInfo.getTagValue( EmTagID.TAG_PROP_CAMMODEL, ref cammodel );

                    if ( -1 != cammodel.IndexOf("SD14" ) ){
                        bSD14 = true;
                    }
                    
                    UInt32 offset = 0;
					UInt32 length = 0;
					DirectorySectionEntry imageEntry = null;

					// Gets color mode
					EmColor colorMode = color;
					if (colorMode == EmColor.NON)
					{
						colorMode = getColor(fileRead, fileVersion);
					}

					// Gets the data according to the mode
					switch (colorMode)
					{
						// Color
						case EmColor.COLOR:
						{
							if (directory.findImage3())
							{
                                if (bSD14image4 & bSD14)
                                {
                                    imageEntry = this.getImageEntry(directory, 4);
                                }
                                else
                                {
                                    imageEntry = this.getImageEntry(directory, 3);
                                }
							}
							else
							{
								imageEntry = this.getImageEntry(directory, 1);
                                bMakeData = true;
							}
							break;
						}
						// Monochrome
						case EmColor.MONOCHROME:
						{
							if ( directory.findImage4())
							{
								imageEntry = this.getImageEntry(directory, 4);
							}
							else if ( directory.findImage3())
							{
								imageEntry = this.getImageEntry(directory, 3);
							}
							else
							{
								imageEntry = this.getImageEntry(directory, 1);
                                bMakeData = true;
							}
							break;
						}
						default:
						{
							imageEntry = this.getImageEntry(directory, 1);
                            bMakeData = true;
							break;
						}
					}

					// Get image type
					UInt32 imageType = 0;
					Int32 width = 0;
					Int32 height = 0;
					result = fileRead.readValue(imageEntry.Offset + 12, ref imageType);
					if (result != EmReturn.OK)
					{
						return result;
					}
            
                    if (!bMakeData || imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
                    {
                        offset = imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
                        length = imageEntry.Length;
                        buf = new Byte[length];
                        if (buf == null)
                        {
                            LanveNorUtility.Log("Could not alloc buf(size:" + length.ToString() + ")", false);
                            return EmReturn.NG;
                        }

                        // reads image
                        result = fileRead.readBytes(offset, ref buf);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        result = fileRead.readValue(imageEntry.Offset + 16, ref width);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        result = fileRead.readValue(imageEntry.Offset + 20, ref height);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        fileRead.close();
                    }


					// Converts to bitmap or changes the stream according to the image format
					switch (imageType)
					{
						// Bitmap processing
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
						{
							memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
							break;
						}
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
						{
                            // get Exif data
                            if (bMakeData == true && imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
                            {
                                UInt32 exifOffset = 0;
                                UInt32 exifLength = 0;
                                result = fileInfo.getTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMAT, ref exifOffset);
                                result = fileInfo.getTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, ref exifLength);
                                Byte[] jpgBuf = new Byte[(Int32)exifLength];
                                result = fileRead.readBytes(imageEntry.Offset + exifOffset + 28 + 12, ref jpgBuf);
                                fileRead.close();

						        if( result != EmReturn.OK )
						        {
							        return result;
						        }

						        memStream = new MemoryStream(jpgBuf);
						        img = Image.FromStream(memStream);

						        jpgBuf = null;
                                Common.LanveNorUtility.garbageCollect();//2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加

                                image = new Bitmap(img);
						        break;
                            }

							if( buf[0] != 0xFF || buf[1] != 0xD8 )
							{
								jpg = new Byte[buf.Length + 2];
                                if (jpg == null)
                                {
                                    LanveNorUtility.Log("Could not alloc buffer for Image", false);
                                    buf = null;
                                    return EmReturn.NG;
                                }
								Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
								jpg[0] = (Byte)0xFF;
								jpg[1] = (Byte)0xD8;
								memStream = new MemoryStream(jpg);
							}
							else
							{
								memStream = new MemoryStream(buf);
							}
							buf = null;
							jpg = null;
							break;
						}
					}

                    if (bMakeData && image != null)
                    {
                        return result;
                    }

                    if (fileVersion == 0x00020002 && width > 221)
                    {
                        Bitmap bitmap =
                            new Bitmap(memStream, false);

                        MemoryStream outStream = new MemoryStream();
                        bitmap.Save(outStream, ImageFormat.Bmp);

                        Image tempImage = Image.FromStream(outStream);
                        memStream.Close();
                        memStream = new MemoryStream();
                        tempImage.Save(memStream, ImageFormat.Jpeg);

                        outStream.Close();
                        outStream.Dispose();
                        tempImage.Dispose();
                        bitmap.Dispose();
                    }

                    // Calculate image size
                    Int32 nWidth = 0;
                    Int32 nHeight = 0;
                    FileIOUtility.calculationThumbnailImageRatio( 160, width, height, ref nWidth, ref nHeight, true );

                    //2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加
                    LanveNorUtility.garbageCollect();

                    //  write image
                    img = Image.FromStream(memStream);
                    if (img == null)
                    {
                        if (memStream != null)
                        {
                            memStream.Close();
                            memStream = null;
                        }
                        buf = null;
                        jpg = null;
                        return EmReturn.NG;
                    }

                    //  nWidth nHeight = 160など指定したサイズのサムネイルデータがここで作 成されます。
                    image = new Bitmap(img, nWidth, nHeight);
					if( image == null )
					{
						continue;
					}

					break;
				}
				catch (Exception e)
				{
                    LanveNorUtility.Log("--Exception occurred " + (i + 1).ToString() +"times attempt. sleep 2sec and retry. msg:" + e.Message, false);
                    LanveNorUtility.garbageCollect();

                    System.Threading.Thread.Sleep(500);
                    continue;
                }
				finally
				{
                    if (img != null)
                    {
                        img.Dispose();
                    }

                    if (memStream != null)
					{
						memStream.Close();
						memStream = null;
					}
					buf = null;
					jpg = null;
				}
            }

            LanveNorUtility.garbageCollect();//2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加

			return result;
		}
                            
		/// <summary>
		/// Reads Thumbnail
        /// Frame : extracts thumbnail information from the X3F Directory that describes  the locations of the file segments.
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="color">color mode</param>
		/// <param name="image">Reading Image</param>
		/// <param name="fileInfo">Image file information</param>
		/// <returns>Processing result</returns>
        public EmReturn readX3fFrameThumbnail(FileIOReadWrite fileRead, EmColor color, ref Image image, ImageFileInfo fileInfo)
		{
            EmReturn result = EmReturn.OK;
			Byte[] buf = null;
			Byte[] jpg = null;
			MemoryStream memStream = null;
			Image img = null;
			bool bMakeData = false;

			for (UInt32 i = 0; i < 3; i++)
			{
				try
				{
					// Gets file format version
					UInt32 fileVersion = 0;
					result = fileRead.readValue(4 + fileInfo.HeadOffset, ref fileVersion);
					if (result != EmReturn.OK)
					{
						return result;
					}

					// Creation section
					DirectorySection directory = new DirectorySection();
					FileIODirectorySection fileDirectorySection = new FileIODirectorySection();
					result = fileDirectorySection.readDirectorySection(fileRead, directory,fileInfo.HeadOffset,fileInfo.fileSize);
					if (result != EmReturn.OK)
					{
						return result;
					}

					UInt32 offset = 0;
					UInt32 length = 0;
					DirectorySectionEntry imageEntry = null;

					// Gets color mode
					EmColor colorMode = color;
					if (colorMode == EmColor.NON)
					{
						colorMode = getColor(fileRead, fileVersion, fileInfo.HeadOffset);
					}

					// Gets the data according to the mode
					switch (colorMode)
					{
						// Color
						case EmColor.COLOR:
						{
							if (directory.findImage3())

							{
								imageEntry = this.getImageEntry(directory, 3);
							}
							else
							{
								imageEntry = this.getImageEntry(directory, 1);
                                bMakeData = true;
							}
							break;
						}
						// Monochrome
						case EmColor.MONOCHROME:
						{
							if ( directory.findImage4())
							{
								imageEntry = this.getImageEntry(directory, 4);
							}
							else if ( directory.findImage3())
							{
								imageEntry = this.getImageEntry(directory, 3);
							}
							else
							{
								imageEntry = this.getImageEntry(directory, 1);
                                bMakeData = true;
							}
							break;
						}
						default:
						{
							imageEntry = this.getImageEntry(directory, 1);
                            bMakeData = true;
							break;
						}
					}

					// Get image type
					UInt32 imageType = 0;
					Int32 width = 0;
					Int32 height = 0;
					result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 12, ref imageType);
					if (result != EmReturn.OK)
					{
						return result;
					}
            
                    if (!bMakeData || imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP)
                    {
                        offset = fileInfo.HeadOffset + imageEntry.Offset + 28; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
                        length = imageEntry.Length;
                        buf = new Byte[length];
                        if (buf == null)
                        {
                            LanveNorUtility.Log("Could not alloc buf(size:" + length.ToString() + ")", false);
                            return EmReturn.NG;
                        }

                        // Read image
                        result = fileRead.readBytes(offset, ref buf);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 16, ref width);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        result = fileRead.readValue(fileInfo.HeadOffset + imageEntry.Offset + 20, ref height);
                        if (result != EmReturn.OK)
                        {
                            return result;
                        }

                        fileRead.close();
                    }


					// Converts to bitmap or changes the stream according to the image format
					switch (imageType)
					{
						// Bitmap processing
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_BITMAP:
						{
							memStream = new MemoryStream(this.makeImageBitMap3(buf, width, height));
							break;
						}
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG:
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THREE_JPEG:
						case (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_THUMB_THREE_JPEG:
						{
                            // get Exif data
                            if (bMakeData == true && imageType == (UInt32)Constant.EM_IMAGE_TYPE.IMAGE_TYPE_JPEG)
                            {
                                UInt32 exifOffset = 0;
                                UInt32 exifLength = 0;
                                result = fileInfo.getTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMAT, ref exifOffset);
                                result = fileInfo.getTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, ref exifLength);
                                Byte[] jpgBuf = new Byte[(Int32)exifLength];
                                result = fileRead.readBytes(fileInfo.HeadOffset + imageEntry.Offset + exifOffset + 28 + 12, ref jpgBuf);
                                fileRead.close();

						        if( result != EmReturn.OK )
						        {
							        return result;
						        }

						        memStream = new MemoryStream(jpgBuf);
						        img = Image.FromStream(memStream);
						        jpgBuf = null;
                                Common.LanveNorUtility.garbageCollect();//2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加
                                image = new Bitmap(img);
						        break;
                            }

							if( buf[0] != 0xFF || buf[1] != 0xD8 )
							{
								jpg = new Byte[buf.Length + 2];
                                if (jpg == null)
                                {
                                    LanveNorUtility.Log("Could not alloc buffer for Image", false);
                                    buf = null;
                                    return EmReturn.NG;
                                }
								Buffer.BlockCopy(buf, 0, jpg, 2, buf.Length);
								jpg[0] = (Byte)0xFF;
								jpg[1] = (Byte)0xD8;
								memStream = new MemoryStream(jpg);
							}
							else
							{
								memStream = new MemoryStream(buf);
							}
							buf = null;
							jpg = null;
							break;
						}
					}

                    if (bMakeData && image != null)
                    {
                        return result;
                    }

                    if (fileVersion == 0x00020002 && width > 221)
                    {
                        Bitmap bitmap =
                            new Bitmap(memStream, false);

                        MemoryStream outStream = new MemoryStream();
                        bitmap.Save(outStream, ImageFormat.Bmp);

                        Image tempImage = Image.FromStream(outStream);
                        memStream.Close();
                        memStream = new MemoryStream();
                        tempImage.Save(memStream, ImageFormat.Jpeg);

                        outStream.Close();
                        outStream.Dispose();
                        tempImage.Dispose();
                         bitmap.Dispose();
                    }

                    // Calculate image size
                    Int32 nWidth = 0;
                    Int32 nHeight = 0;
                    FileIOUtility.calculationThumbnailImageRatio( 160, width, height, ref nWidth, ref nHeight, true );

                    //2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加
                    LanveNorUtility.garbageCollect();

                    //  write image
                    img = Image.FromStream(memStream);
                    if (img == null)
                    {
                        if (memStream != null)
                        {
                            memStream.Close();
                            memStream = null;
                        }
                        buf = null;
                        jpg = null;
                        return EmReturn.NG;
                    }
                    //  nWidth nHeight = 160など指定したサイズのサムネイルデータがここで作 成されます。
                    image = new Bitmap(img, nWidth, nHeight);
					if( image == null )
					{
						continue;
					}

					break;
				}
				catch (Exception e)
				{
                    LanveNorUtility.Log("--Exception occurred " + (i + 1).ToString() +"times attempt. sleep 2sec and retry. msg:" + e.Message, false);
                    LanveNorUtility.garbageCollect();

                    System.Threading.Thread.Sleep(500);
                    continue;
                }
				finally
				{
                    if (img != null)
                    {
                        img.Dispose();
                    }
                    if (memStream != null)
					{
						memStream.Close();
						memStream = null;
					}
					buf = null;
					jpg = null;
				}
			}

            LanveNorUtility.garbageCollect();//2011/06/13 ガーベージコレクション実施によるメモリ解放処置追加

			return result;
		}
		/// <summary>
		/// Thumbnail callback
		/// </summary>
		/// <returns>true:Cancel</returns>
		/// <returns>false:Non-Cancel</returns>
		public bool thumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// Extract from the Image
		/// </summary>
		/// <param name="fileInfo">Image file information</param>
		/// <param name="outputFilePath">The output file path</param>
		/// <returns>Processing result</returns>
		public EmReturn extractMainImage(ImageFileInfo fileInfo, string outputFilePath)
		{
            EmReturn result = EmReturn.OK;
            FileIOReadWrite fileRead = new FileIOReadWrite();

            //  read open
            result = fileRead.openRead(fileInfo.FileName);

            if (result != EmReturn.OK)
            {
                return result;
            }

            fileRead.byteOrder = fileInfo.x3fByteOrder;
			UInt32 offset = 0;
			UInt32 length = 0;
			DirectorySectionEntry imageEntry = null;

			// You can not use function to find the main image that was generated by SD14.
			// Main image generator leave a section of IMA2 bitmaps that there as it was, we will temporarily adopt the technique extraction.
			int findMainImage = fileInfo.Directory.findFirstIMA2();
			if (findMainImage == -1)
			{
				// No main image
				return EmReturn.OK;
			}
			imageEntry = this.getImageEntry(fileInfo.Directory, findMainImage);
			offset = imageEntry.Offset + 28 + fileInfo.HeadOffset; // Image data start position is 28 (image data header:os + type + columns + rows + channels = 4 * 7 = 28)
			if (28 < imageEntry.Length)
			{
				length = imageEntry.Length - 28;
			}
			else
			{
				length = imageEntry.Length;
			}
			byte[] buf = new byte[length];

            // read image
            result = fileRead.readBytes(offset, ref buf);
            if (result != EmReturn.OK)
            {
                return result;
            }

			fileRead.close();

			FileIOReadWrite fileWrite = new FileIOReadWrite();

			Common.LanveNorUtility.Log("before openWrite", false);

            result = fileWrite.openWrite(outputFilePath);

			// Writes the image
            result = fileWrite.writeBytes(buf);
			fileWrite.close();

			Common.LanveNorUtility.Log("after close", false);

            return result;
		}

		/// <summary>
		/// Gets image1 information (1446, 907)
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="directory">Directory Section</param>
		/// <param name="startOffset">Image starting position</param>
		/// <param name="length">Image size</param>
		/// <returns>Processing result</returns>
		private EmReturn getImage1OffsetLength(FileIOReadWrite fileRead, DirectorySection directory, ref UInt32 startOffset, ref UInt32 length)
		{
            EmReturn result = EmReturn.OK;
			UInt32 ima2Addr = 0;
			foreach ( DirectorySectionEntry entry in directory.entry )
			{
				if ( entry.Type == "IMA2" || entry.Type == "IMAG" )
				{
					ima2Addr = entry.Offset + 32;
					break;
				}
			}

			// Gets Offset value
			UInt16 imaOffset = 0;
			
			result = fileRead.readValue(ima2Addr, ref imaOffset);
			
			if (result != EmReturn.OK)
			{
				return result;
			}
			
			startOffset = ima2Addr + imaOffset;
			
			UInt32 camfAddr = 0;
			foreach ( DirectorySectionEntry entry in directory.entry )
			{
				if ( entry.Type == "CAMF" )
				{
					camfAddr = entry.Offset;
					break;
				}
			}
			UInt32 endaddr = camfAddr - 1;
			
			length = endaddr - startOffset;

            return result;
		}

		/// <summary>
		/// Gets image3 information (1446 907)
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="directory">Directory Section</param>
		/// <param name="startOffset">Image starting position</param>
		/// <param name="length">Image size</param>
		/// <returns>Processing result</returns>
		private EmReturn getImage3OffsetLength(FileIOReadWrite fileRead, DirectorySection directory, ref UInt32 startOffset, ref UInt32 length)
		{
			UInt32 count = 0;
			foreach ( DirectorySectionEntry entry in directory.entry )
			{
				if ( entry.Type == "IMA2" || entry.Type == "IMAG" )
				{
					if ( count == 2 )
					{
						startOffset = entry.Offset + 28;
						length = entry.Length - 28;
						break;
					}
					count++;
				}
			}
			return EmReturn.OK;
		}

		/// <summary>
		/// Gets image4 information (2893, 1814)
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="directory">Directory Section</param>
		/// <param name="startOffset">Image starting position</param>
		/// <param name="length">Image size</param>
		/// <returns>Processing result</returns>
		private EmReturn getImage4OffsetLength(FileIOReadWrite fileRead, DirectorySection directory, ref UInt32 startOffset, ref UInt32 length)
		{
			UInt32 count = 0;
			foreach ( DirectorySectionEntry entry in directory.entry )
			{
                if (entry.Type == "IMA2")
				{
					if ( count == 3 )
					{
						startOffset = entry.Offset + 28;
						length = entry.Length;
						break;
					}
					count++;
				}
			}
			return EmReturn.OK;
		}

		/// <summary>
		/// Gets the image entry
		/// </summary>
		/// <param name="directory">Directory Section</param>
		/// <param name="seqNo">Sequence number</param>
		/// <returns>Image entry</returns>
		private DirectorySectionEntry getImageEntry(DirectorySection directory, int seqNo)
		{
			UInt32 count = 0;
			foreach (DirectorySectionEntry entry in directory.entry)
			{
                if (entry.Type == "IMA2" || entry.Type == "IMAG")
				{
					if (count == seqNo - 1)
					{
						return entry;
					}
					count++;
				}
			}
			return null;
		}


		/// <summary>
        /// Gets the color (is the monochrome?)
		/// </summary>
		/// <param name="fileRead">File I/O</param>
		/// <param name="version">File format version</param>
		/// <returns>Color</returns>
		private EmColor getColor(FileIOReadWrite fileRead, UInt32 version)
		{
            // move to read data position
            if (Constant.DIRECTORY_V4 <= version)
            {
                fileRead.seek((long)EmOffset.V4_MARK_BITS);
            }
            else
            {
                fileRead.seek((long)EmOffset.MARK_BITS);
            }
            
            UInt32 capabilities = 0;
            fileRead.readValue(ref capabilities);

            UInt32 mono = 0x02;
            if ((capabilities & mono) != 0)
            {
                return EmColor.MONOCHROME;
            }
            return EmColor.COLOR;
		}

		/// <summary>
        /// Gets the color (is the monochrome?) of X3F data starting at headOffset
		/// </summary>
		private EmColor getColor(FileIOReadWrite fileRead, UInt32 version, UInt32 headOffset)
		{
            UInt32 capabilities = 0;
            if (Constant.DIRECTORY_V4 <= version)
            {
                fileRead.readValue(headOffset + (uint)EmOffset.V4_MARK_BITS, ref capabilities);
            }
            else
            {
                fileRead.readValue(headOffset + (uint)EmOffset.MARK_BITS, ref capabilities);
            }

            UInt32 mono = 0x02;
            if ((capabilities & mono) != 0)
            {
                return EmColor.MONOCHROME;
            }
            return EmColor.COLOR;
		}

	}
}
