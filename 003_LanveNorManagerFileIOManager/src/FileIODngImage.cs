using System.IO;
using System;
using System.Drawing;
using System.Linq;
using LanveNor.Common;

#if __MACOS__
using AppKit;
using Foundation;
using ImageProcessingManager;
#endif


namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// The class for FileIO of DNG image.
    /// </summary>
    public class FileIODngImage
    {
        /// <summary>
        /// The width limit of DNG image on horizontal
        /// </summary>
        private const int H_LIMIT_WIDTH = 6192;
        /// <summary>
        /// The height limit of DNG image on horizontal
        /// </summary>
        private const int H_LIMIT_HEIGHT = 4128;
        /// <summary>
        /// The width limit of DNG image on vertical
        /// </summary>
        private const int V_LIMIT_WIDTH = 6192;
        /// <summary>
        /// The height limit of DNG image on vertical
        /// </summary>
        private const int V_LIMIT_HEIGHT = 4128;

        /// <summary>
        /// Check that the strip data lies within the file
        /// </summary>
        /// <param name="stream">stream of the image file</param>
        /// <param name="offset">offset of the strip data</param>
        /// <param name="count">byte count of the strip data</param>
        private static void checkStripRange(FileStream stream, uint offset, uint count)
        {
            if ((long)offset + count > stream.Length)
            {
                throw new InvalidDataException("Strip data exceeds the file length.");
            }
        }

        /// <summary>
        /// Read Main Image
        /// </summary>
        /// <param name="fileInfo">information on target file</param>
        /// <param name="image">information of the image</param>
        /// <returns>success/failed</returns>
        public EmReturn readDngImage(ImageFileInfo fileInfo, ref Image image)
        {
            string fileName = null;
            try
            {
                LanveNorUtility.garbageCollect();

                // Open main image
                using (FileStream hImageFileStream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    //BITMAPINFOHEADER
                    byte[] bitmapinfoheader = new byte[54];

                    // bfType ( 2 bytes ) -> BM
                    bitmapinfoheader[0] = 0x42;
                    bitmapinfoheader[1] = 0x4d;

                    // bfSize ( 4 bytes )
                    ushort bitsPerSample = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_BITSPERSAMPLE, ref bitsPerSample);

                    ushort imageWidth = 0;
                    ushort imageHeight = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEWIDTH, ref imageWidth);
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEHEIGHT, ref imageHeight);

                    ushort samplesPerPixel = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_SAMPLESPERPIXEL, ref samplesPerPixel);

                    int sizeBMP = imageWidth * imageHeight * samplesPerPixel;

                    uint stripbyteCounts = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPBYTECOUNTS, ref stripbyteCounts);

                    BitConverter.GetBytes(sizeBMP).CopyTo(bitmapinfoheader, 2);

                    // bfOffbits ( 4 bytes )
                    BitConverter.GetBytes(54).CopyTo(bitmapinfoheader, 10);

                    // biSize ( 4 bytes )
                    BitConverter.GetBytes(40).CopyTo(bitmapinfoheader, 14);

                    // biWidth ( 4 bytes )
                    BitConverter.GetBytes((int)imageWidth).CopyTo(bitmapinfoheader, 18);

                    // biHeight ( 4 bytes )
                    BitConverter.GetBytes(imageHeight * (-1)).CopyTo(bitmapinfoheader, 22);

                    // biPlanes ( 2 bytes )
                    BitConverter.GetBytes((ushort)1).CopyTo(bitmapinfoheader, 26);

                    // biBitCount ( 2 bytes )
                    BitConverter.GetBytes((ushort)(samplesPerPixel * 8)).CopyTo(bitmapinfoheader, 28);

                    uint stripbyteOffsets = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPOFFSETS, ref stripbyteOffsets);

                    checkStripRange(hImageFileStream, stripbyteOffsets, stripbyteCounts);

                    // Move file stream.
                    hImageFileStream.Seek(stripbyteOffsets, SeekOrigin.Begin);

                    byte[] bmpData = null;
                    if (IntPtr.Size != 4) // not 32bit
                    {
                        if (bitsPerSample != 8)
                        {
                            bmpData = new byte[stripbyteCounts + 54];
                            bitmapinfoheader.CopyTo(bmpData, 0);

                            hImageFileStream.Read(bmpData, 54, (int)stripbyteCounts);
                        }
                        else
                        {
                            bmpData = new byte[stripbyteCounts];
                            hImageFileStream.Read(bmpData, 0, (int)stripbyteCounts);
                        }

                        MemoryStream ms = new MemoryStream(bmpData);
                        image = Image.FromStream(ms);
                        bmpData = null;
                    }

                    hImageFileStream.Close();

                }

            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName);
            }

            LanveNorUtility.garbageCollect();

            try
            {
                if (IntPtr.Size == 4) // 32 bit
                {
                    fileName = Path.GetTempFileName();
                    extractMainImage(fileInfo, fileName);
                    if (fileName != null)
                    {
                        image = Bitmap.FromFile(fileName);
                    }
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName);
            }
            
            return EmReturn.OK;
        }

#if __MACOS__
        /// <summary>
        /// Read Image for Mac
        /// </summary>
        /// <param name="fileInfo">information on target file</param>
        /// <param name="image">information of the image</param>
        /// <returns>success/failed</returns>
        public EmReturn readDngImageForMac(ImageFileInfo fileInfo, ref NSImage image)
        {
            try
            {
                LanveNorUtility.garbageCollect();

                // Open main image
                using (FileStream hImageFileStream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    //BITMAPINFOHEADER
                    byte[] bitmapinfoheader = new byte[54];

                    // bfType ( 2 bytes ) -> BM
                    bitmapinfoheader[0] = 0x42;
                    bitmapinfoheader[1] = 0x4d;

                    // bfSize ( 4 bytes )
                    ushort bitsPerSample = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_BITSPERSAMPLE, ref bitsPerSample);

                    ushort imageWidth = 0;
                    ushort imageHeight = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEWIDTH, ref imageWidth);
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEHEIGHT, ref imageHeight);

                    ushort samplesPerPixel = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_SAMPLESPERPIXEL, ref samplesPerPixel);

                    int sizeBMP = imageWidth * imageHeight * samplesPerPixel;

                    uint stripbyteCounts = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPBYTECOUNTS, ref stripbyteCounts);

                    BitConverter.GetBytes(sizeBMP).CopyTo(bitmapinfoheader, 2);

                    // bfOffbits ( 4 bytes )
                    BitConverter.GetBytes(54).CopyTo(bitmapinfoheader, 10);

                    // biSize ( 4 bytes )
                    BitConverter.GetBytes(40).CopyTo(bitmapinfoheader, 14);

                    // biWidth ( 4 bytes )
                    BitConverter.GetBytes((int)imageWidth).CopyTo(bitmapinfoheader, 18);

                    // biHeight ( 4 bytes )
                    BitConverter.GetBytes(imageHeight * (-1)).CopyTo(bitmapinfoheader, 22);

                    // biPlanes ( 2 bytes )
                    BitConverter.GetBytes((ushort)1).CopyTo(bitmapinfoheader, 26);

                    // biBitCount ( 2 bytes )
                    BitConverter.GetBytes((ushort)(samplesPerPixel * 8)).CopyTo(bitmapinfoheader, 28);

                    uint stripbyteOffsets = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPOFFSETS, ref stripbyteOffsets);

                    checkStripRange(hImageFileStream, stripbyteOffsets, stripbyteCounts);

                    // Move file stream.
                    hImageFileStream.Seek(stripbyteOffsets, SeekOrigin.Begin);

                    byte[] bmpData = null;
                    if (bitsPerSample != 8)
                    {
                        bmpData = new byte[stripbyteCounts + 54];
                        bitmapinfoheader.CopyTo(bmpData, 0);

                        hImageFileStream.Read(bmpData, 54, (int)stripbyteCounts);
                    }
                    else
                    {
                        bmpData = new byte[stripbyteCounts];
                        hImageFileStream.Read(bmpData, 0, (int)stripbyteCounts);
                    }
                    
                    image = new NSImage(NSData.FromArray(bmpData.ToArray()));
                    
                    bmpData = null;

                }

            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName);
            }

            LanveNorUtility.garbageCollect();

            return EmReturn.OK;
        }
#endif

        /// <summary>
        /// Read Thumbnail of Main Image
        /// </summary>
        /// <param name="fileInfo">information on target file</param>
        /// <param name="image">information of the image</param>
        /// <returns>success/failed</returns>
        public EmReturn readDngThumbnail(ImageFileInfo fileInfo, ref Image image)
        {
            try
            {
                LanveNorUtility.garbageCollect();

                // Open main image
                using (FileStream hImageFileStream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    //BITMAPINFOHEADER
                    byte[] bitmapinfoheader = new byte[54];

                    // bfType ( 2 bytes ) -> BM
                    bitmapinfoheader[0] = 0x42;
                    bitmapinfoheader[1] = 0x4d;

                    // bfSize ( 4 bytes )
                    ushort bitsPerSample = 0;
                    fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bitsPerSample);

                    ushort imageWidth = 0;
                    ushort imageHeight = 0;
                    fileInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref imageWidth);
                    fileInfo.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref imageHeight);

                    ushort samplesPerPixel = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SAMPLESPERPIXEL, ref samplesPerPixel);

                    int sizeBMP = imageWidth * imageHeight * samplesPerPixel;

                    uint stripbyteCounts = 0;
                    fileInfo.getTagValue(EmTagID.TAG_STRIPBYTECOUNTS, ref stripbyteCounts);

                    BitConverter.GetBytes(sizeBMP).CopyTo(bitmapinfoheader, 2);

                    // bfOffbits ( 4 bytes )
                    BitConverter.GetBytes(54).CopyTo(bitmapinfoheader, 10);

                    // biSize ( 4 bytes )
                    BitConverter.GetBytes(40).CopyTo(bitmapinfoheader, 14);

                    // biWidth ( 4 bytes )
                    BitConverter.GetBytes((int)imageWidth).CopyTo(bitmapinfoheader, 18);

                    // biHeight ( 4 bytes )
                    BitConverter.GetBytes(imageHeight * (-1)).CopyTo(bitmapinfoheader, 22);

                    // biPlanes ( 2 bytes )
                    BitConverter.GetBytes((ushort)1).CopyTo(bitmapinfoheader, 26);

                    // biBitCount ( 2 bytes )
                    BitConverter.GetBytes((ushort)(samplesPerPixel * 8)).CopyTo(bitmapinfoheader, 28);

                    uint stripbyteOffsets = 0;
                    fileInfo.getTagValue(EmTagID.TAG_STRIPOFFSETS, ref stripbyteOffsets);

                    checkStripRange(hImageFileStream, stripbyteOffsets, stripbyteCounts);

                    // Move file stream.
                    hImageFileStream.Seek(stripbyteOffsets, SeekOrigin.Begin);

                    byte[] bmpData = null;
                    if (bitsPerSample == 8)
                    {
                        // A BMP's rows are padded to 4 bytes; the strip's rows are not.
                        int lineSize = imageWidth * samplesPerPixel;
                        int stride = (lineSize + 3) / 4 * 4;
                        bmpData = new byte[stride * imageHeight + 54];
                        bitmapinfoheader.CopyTo(bmpData, 0);

                        for (int y = 0; y < imageHeight; y++)
                        {
                            int line = 54 + y * stride;
                            hImageFileStream.Read(bmpData, line, lineSize);
                            // RGB -> BGR, the order of a BMP's pixels
                            for (int i = line; i + 2 < line + lineSize; i += 3)
                            {
                                byte wbyte = bmpData[i];
                                bmpData[i] = bmpData[i + 2];
                                bmpData[i + 2] = wbyte;
                            }
                        }
                    }
                    else
                    {
                        bmpData = new byte[stripbyteCounts];
                        hImageFileStream.Read(bmpData, 0, (int)stripbyteCounts);
                    }

                    ImageConverter converter = new ImageConverter();
                    image = (Image)converter.ConvertFrom(bmpData);

                    bmpData = null;
                }

            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName);
            }

            LanveNorUtility.garbageCollect();

            return EmReturn.OK;
        }


        /// <summary>
        /// (Unused) The callback function which perform thumbnail processing
        /// </summary>
        /// <returns>abort</returns>
        public bool thumbnailCallback()
        {
            //処理中断時はtrueを返す

            return false;
        }

        /// <summary>
        /// Extract behind Main Image
        /// </summary>
        /// <param name="fileInfo">information on target file</param>
        /// <param name="outputFilePath">path of the output file</param>
        /// <returns>success/failed</returns>
        public EmReturn extractMainImage(ImageFileInfo fileInfo, string outputFilePath)
        {
            try
            {
                LanveNorUtility.garbageCollect();

                // Open main image
                using (FileStream hImageFileStream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    //BITMAPINFOHEADER
                    byte[] bitmapinfoheader = new byte[54];

                    // bfType ( 2 bytes ) -> BM
                    bitmapinfoheader[0] = 0x42;
                    bitmapinfoheader[1] = 0x4d;

                    // bfSize ( 4 bytes )
                    ushort bitsPerSample = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_BITSPERSAMPLE, ref bitsPerSample);

                    ushort imageWidth = 0;
                    ushort imageHeight = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEWIDTH, ref imageWidth);
                    fileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEHEIGHT, ref imageHeight);

                    ushort samplesPerPixel = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_SAMPLESPERPIXEL, ref samplesPerPixel);

                    int sizeBMP = imageWidth * imageHeight * samplesPerPixel;

                    uint stripbyteCounts = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPBYTECOUNTS, ref stripbyteCounts);

                    BitConverter.GetBytes(sizeBMP).CopyTo(bitmapinfoheader, 2);

                    // bfOffbits ( 4 bytes )
                    BitConverter.GetBytes(54).CopyTo(bitmapinfoheader, 10);

                    // biSize ( 4 bytes )
                    BitConverter.GetBytes(40).CopyTo(bitmapinfoheader, 14);

                    // biWidth ( 4 bytes )
                    BitConverter.GetBytes((int)imageWidth).CopyTo(bitmapinfoheader, 18);

                    // biHeight ( 4 bytes )
                    BitConverter.GetBytes(imageHeight * (-1)).CopyTo(bitmapinfoheader, 22);

                    // biPlanes ( 2 bytes )
                    BitConverter.GetBytes((ushort)1).CopyTo(bitmapinfoheader, 26);

                    // biBitCount ( 2 bytes )
                    BitConverter.GetBytes((ushort)(samplesPerPixel * 8)).CopyTo(bitmapinfoheader, 28);

                    uint stripbyteOffsets = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SUB_STRIPOFFSETS, ref stripbyteOffsets);

                    checkStripRange(hImageFileStream, stripbyteOffsets, stripbyteCounts);

                    // Move file stream.
                    hImageFileStream.Seek(stripbyteOffsets, SeekOrigin.Begin);

                    byte[] bmpData = null;
                    if (IntPtr.Size == 4) // 32 bit
                    {
                        string writePath = outputFilePath;
                        uint limitrealData = stripbyteCounts;
                            const int limit = 84000;
                        uint dataCount = 0;
                        byte[] overData = new byte[limit];

                        // Create file.
                        FileStream fileStreamDataInput = null;
                        using (fileStreamDataInput = new FileStream(writePath, FileMode.Create, FileAccess.ReadWrite))
                        {
                            if (bitsPerSample != 8)
                            {
                                fileStreamDataInput.Write(bitmapinfoheader, 0, 54);
                            }

                            for (dataCount = 0; (dataCount + limit) < limitrealData; dataCount += limit)
                            {
                                hImageFileStream.Read(overData, 0, limit);
                                fileStreamDataInput.Write(overData, 0, limit);

                                overData = Enumerable.Repeat((byte)0, overData.Length).ToArray();
                            }

                            // Get remaining real data.
                            uint realSplitDataSize = limitrealData - dataCount;

                            overData = null;
                            overData = new byte[realSplitDataSize];
                            hImageFileStream.Read(overData, 0, (int)realSplitDataSize);
                            fileStreamDataInput.Write(overData, 0, (int)realSplitDataSize);

                            overData = Enumerable.Repeat((byte)0, overData.Length).ToArray();
                            overData = null;
                            fileStreamDataInput.Close();
                        }

                        // Nil a file stream for the output of limined data 
                        fileStreamDataInput = null;
                    }
                    else // 64 bit
                    {
                        if (bitsPerSample != 8)
                        {
                            bmpData = new byte[stripbyteCounts + 54];
                            bitmapinfoheader.CopyTo(bmpData, 0);

                            hImageFileStream.Read(bmpData, 54, (int)stripbyteCounts);
                        }
                        else
                        {
                            bmpData = new byte[stripbyteCounts];
                            hImageFileStream.Read(bmpData, 0, (int)stripbyteCounts);
                        }

                        ImageConverter converter = new ImageConverter();

                        ((Image)converter.ConvertFrom(bmpData)).Save(outputFilePath);
                        bmpData = null;
                    }

                    hImageFileStream.Close();
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName);
            }

            LanveNorUtility.garbageCollect();

            return EmReturn.OK;
        }
    }
}
