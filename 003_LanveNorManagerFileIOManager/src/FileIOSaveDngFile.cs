using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

#if __MACOS__
using Foundation;
#endif

using LanveNor.Common;

namespace LanveNor.Manager.FileIOManager {
    ///<summary>
    ///TIFFファイル（と同じ構造のDNGファイル）を保存する
    ///</summary>
    public class FileIOSaveDngFile {
        const int SIZE_BITMAPHEADER = 54; // BMPヘッダーサイズ
        const int SIZE_TIFFHEADER = 8; // TIFFヘッダーサイズ
        const int OFFSET_WIDTH = 18; // BMPヘッダー内の幅の位置
        const int OFFSET_HEIGHT = 22; // BMPヘッダー内の高さの位置
        const int OFFSET_BITCOUNT = 28; // BMPヘッダー内のビット数の位置

        /// <summary>
        /// 8bitイメージをサムネイル付きで保存する
        /// </summary>
        /// <param name="InfileInfo">入力ファイル情報</param>
        /// <param name="outFileName">保存ファイル名</param>
        /// <param name="image">保存イメージ</param>
        /// <param name="param">プロパティ設定</param>
        /// <returns></returns>
        public unsafe EmReturn saveDngFile( ImageFileInfo InfileInfo, string outFileName, Image image, Ifd param )
        {
            LanveNorUtility.InitLog("saveTifFile start", true);

            EmReturn retVal = EmReturn.OK;
            ImageFileInfo inFileInfo;
            if (InfileInfo.FileType == EmFileType.FOVi) {
                inFileInfo = InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2];
                inFileInfo.FileType = EmFileType.FOVi;
            } else {
                inFileInfo = InfileInfo;
            }

            int iRate = 0; // 縮小を指示する値
            UInt16 usTiffBit = 8;
            string photoProVersion = "DORTANEX Photo Pro 6.0.0.0001";
            param.getTagValue( EmTagID.TAG_PRM_SCALING_RATE, ref iRate );
            LanveNorUtility.InitLog("TAG_PRM_SCALING_RATE:" + iRate.ToString(), true);
            param.getTagValue( EmTagID.TAG_PRM_TIFF_BIT, ref usTiffBit );
            LanveNorUtility.InitLog("TAG_PRM_TIFF_BIT:" + usTiffBit.ToString(), true);
            param.getTagValue( EmTagID.TAG_PRM_PHOTOPROVERSIONE, ref photoProVersion );
            LanveNorUtility.InitLog("TAG_PRM_PHOTOPROVERSIONE:" + photoProVersion, true);
            string colorSpace = "sRGB";
            param.getTagValue( EmTagID.TAG_MAKERCOLORSPACE, ref colorSpace );
            LanveNorUtility.InitLog("TAG_MAKERCOLORSPACE:" + colorSpace, true);
            UInt16 usExifRotate = 1;
            param.getTagValue( EmTagID.TAG_ORIENTATION, ref usExifRotate );

            Ifd ifd0th = new Ifd();
            Ifd ifdExif = new Ifd();
            Ifd ifdNote = new Ifd();
            Ifd ifd1th = new Ifd();
            UInt32 offIfd0th = 0;
            UInt32 offIfd0thData = 0;
            UInt32 offExif = 0;
            UInt32 offExifData = 0;
            UInt32 offNote = 0;
            UInt32 offNoteEnd = 0;
            UInt32 offIfd1th = 0;
            UInt32 offIfd1thData = 0;
            string strTime = DateTime.Now.ToString( "yyyy:MM:dd HH:mm:ss" );
            FileIOSaveJpgFile jpg = new FileIOSaveJpgFile();

            // 行末の詰め物を含まない画像容量
            UInt32 byteCounts = (UInt32)(image.Width * 24 / 8);
            byteCounts *= (UInt32)image.Height;

            UInt16 usCopyrightSave = 0;
            param.getTagValue( EmTagID.TAG_PRM_SAVE_COPYRIGHT, ref usCopyrightSave );
            makeIfd0th( inFileInfo, strTime, (UInt16)image.Width, (UInt16)image.Height, usTiffBit, byteCounts, colorSpace, usExifRotate, usCopyrightSave, ifd0th );
            LanveNorUtility.InitLog("complete makeIfd0th:", true);

            // DNG: 0th IFDに2つのサブIFD（DNGの読み込み(FileIODngInfo/FileIODngImage)が取る形:
            // 現像画像(0th IFDのストリップ)とそのJPEGプレビュー）を持たせる
            bool bDng = string.Compare( Path.GetExtension( outFileName ), ".dng", true ) == 0;
            Ifd ifdSubRaw = new Ifd();
            Ifd ifdSubPreview = new Ifd();
            byte[] previewBuf = null;
            if (bDng) {
                IfdEntry subIfds = new IfdEntry();
                subIfds.Value.Add( 0u );
                subIfds.Value.Add( 0u );
                subIfds.count = 2;
                subIfds.valueSize = 8;
                subIfds.fieldType = EmFieldType.LONG;
                subIfds.tagId = (UInt32)EmTagID.TAG_SUBIFD1;
                ifd0th.addEntry( subIfds );
                using (MemoryStream ms = new MemoryStream()) {
                    image.Save( ms, ImageFormat.Jpeg );
                    previewBuf = ms.ToArray();
                }
            }
            FileIOComMakeMaker maker = new FileIOComMakeMaker();
            maker.makeIfdExif( inFileInfo, strTime, colorSpace, (UInt16)image.Width, (UInt16)image.Height, ifdExif, param );
            LanveNorUtility.InitLog("complete makeIfdExif:", true);
            if (inFileInfo.FileType == EmFileType.FOVb || inFileInfo.FileType == EmFileType.FOVi) {
                maker.makeIfdNote( inFileInfo, photoProVersion, colorSpace, ifdNote, param, InfileInfo );
                LanveNorUtility.InitLog("complete makeIfdNote:", true);
            }
            makeIfd1th( inFileInfo, usExifRotate, ifd1th );
            LanveNorUtility.InitLog("complete makeIfdNote:", true);

            // 各IFDの書き込み位置を計算する
            offIfd0th = SIZE_TIFFHEADER;
            offIfd0thData = offIfd0th + (UInt32)(ifd0th.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifd0th, ref offIfd0thData );

            UInt16 usIccSize = 0;
            byte[] iccByte = null;
            switch (colorSpace) {
                case "sRGB":
                    usIccSize = (UInt16)Const.ICCProfile_sRGB.Length;
                    iccByte = Const.ICCProfile_sRGB;
                    break;
                case "AdobeRGB(1998)":
                    usIccSize = (UInt16)Const.ICCProfile_AdobeRGB.Length;
                    iccByte = Const.ICCProfile_AdobeRGB;
                    break;
                case "AppleRGB":
                    usIccSize = (UInt16)Const.ICCProfile_AppleRGB.Length;
                    iccByte = Const.ICCProfile_AppleRGB;
                    break;
                case "Colormatch RGB":
                    usIccSize = (UInt16)Const.ICCProfile_ColorMatchRGB.Length;
                    iccByte = Const.ICCProfile_ColorMatchRGB;
                    break;
                case "ROMM RGB":
                    usIccSize = (UInt16)Const.ICCProfile_ROMMRGB.Length;
                    iccByte = Const.ICCProfile_ROMMRGB;
                    break;
                default:
                    usIccSize = (UInt16)Const.ICCProfile_sRGB.Length;
                    iccByte = Const.ICCProfile_sRGB;
                    break;
            }

            offExif = offIfd0thData + usIccSize;
            offExifData = offIfd0thData + usIccSize + (UInt32)(ifdExif.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifdExif, ref offExifData );
            offNote = offExifData;
            offNoteEnd = offExifData + (UInt32)(ifdNote.Count * 12 + 2) + 10;
            jpg.chgValueOffset( ifdNote, ref offNoteEnd );
            ifd0th.setTagValue( EmTagID.TAG_EXIF_IFD_POINTER, offExif );
            LanveNorUtility.InitLog("complete ifd0th.setTagValue:", true);
            ifdExif.setTagOffet( EmTagID.TAG_MAKERNOTE, offNote );
            LanveNorUtility.InitLog("ifdExif.setTagOffet", true);
            IfdEntry noteEntry = ifdExif.findIfdEntry( EmTagID.TAG_MAKERNOTE );
            noteEntry.valueSize = (int)(offNoteEnd - offNote);
            noteEntry.count = (int)(offNoteEnd - offNote);
            LanveNorUtility.InitLog("offNoteEnd:" + offNoteEnd.ToString(), true);
            offIfd1th = offNoteEnd;
            offIfd1thData = offNoteEnd + (UInt32)(ifd1th.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifd1th, ref offIfd1thData );

            FileIOReadWrite fileWrite = new FileIOReadWrite();
            LanveNorUtility.InitLog("before openWrite", true);
            retVal = fileWrite.openWrite( outFileName );
            fileWrite.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            retVal = writeHeader( fileWrite, offIfd0th );
            LanveNorUtility.InitLog("compete writeHeader", true);

            // サムネイル作成
            Image thumbImage = null;
            if (image.Width > image.Height) {
                FileIOUtility.resizeImage( image, 160, 120, ref thumbImage );
            } else {
                FileIOUtility.resizeImage( image, 120, 160, ref thumbImage );
            }
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_IMAGEWIDTH, (UInt16)thumbImage.Width );
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_IMAGELENGTH, (UInt16)thumbImage.Height );
            retVal = ifd1th.setTagValue( EmTagID.TAG_ROWSPERSTRIP, (UInt16)thumbImage.Height );

            string tmpDir = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ) + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName ) + Const.TMP_DIRECTORY;
            string thumbPath = tmpDir + Const.TMP_THUMB_NAME;
            thumbImage.Save( thumbPath + ".bin" );
            thumbImage.Dispose();
            thumbImage = null;
            thumbImage = Image.FromFile( thumbPath + ".bin" );

            BitmapData thumbData = ((Bitmap)thumbImage).LockBits( new Rectangle( 0, 0, thumbImage.Width, thumbImage.Height ), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb );
            byte[] thumbBuf = new byte[thumbImage.Height * thumbImage.Width * 3];
            byte* pThumb = (byte*)thumbData.Scan0;
            int iDstLine = 0;
            int iSrcLine = 0;
            int iDst = 0;
            int iSrc = 0;
            // BGR -> RGB
            for (int i = 0; i < thumbData.Height; i++) {
                iDstLine = i * thumbData.Width * 3;
                iSrcLine = i * thumbData.Stride;
                for (int j = 0; j < thumbData.Width; j++) {
                    iDst = iDstLine + j * 3;
                    iSrc = iSrcLine + j * 3;
                    thumbBuf[iDst] = pThumb[iSrc + 2];
                    thumbBuf[iDst + 1] = pThumb[iSrc + 1];
                    thumbBuf[iDst + 2] = pThumb[iSrc];
                }
            }
            ((Bitmap)thumbImage).UnlockBits( thumbData );
            thumbData = null;
            thumbImage.Dispose();
            thumbImage = null;
            if (File.Exists( thumbPath + ".bin" )) {
                File.Delete( thumbPath + ".bin" );
            }

            UInt32 offMainImage = offIfd1thData + (UInt32)thumbBuf.Length;
            retVal = ifd0th.setTagValue( EmTagID.TAG_STRIPOFFSETS, offMainImage );

            // DNGのサブIFDはメインイメージの後ろ、プレビューのJPEGはその後ろ
            if (bDng) {
                EmTagID[] imageTags = { EmTagID.TAG_IMAGEWIDTH, EmTagID.TAG_IMAGEHEIGHT, EmTagID.TAG_BITSPERSAMPLE, EmTagID.TAG_COMPRESSION,
                                        EmTagID.TAG_PHOTOMETRICINTERPRETATION, EmTagID.TAG_STRIPOFFSETS, EmTagID.TAG_SAMPLESPERPIXEL,
                                        EmTagID.TAG_ROWSPERSTRIP, EmTagID.TAG_STRIPBYTECOUNTS };
                foreach (EmTagID tag in imageTags) {
                    ifdSubRaw.addEntry( new IfdEntry( ifd0th.findIfdEntry( tag ) ) );
                    ifdSubPreview.addEntry( new IfdEntry( ifd0th.findIfdEntry( tag ) ) );
                }
                UInt32 offSubRaw = offMainImage + (UInt32)(image.Width * 3 * image.Height);
                UInt32 offSubPreview = offSubRaw + (UInt32)(ifdSubRaw.Count * 12 + 2 + 4);
                jpg.chgValueOffset( ifdSubRaw, ref offSubPreview );
                UInt32 offPreviewData = offSubPreview + (UInt32)(ifdSubPreview.Count * 12 + 2 + 4);
                jpg.chgValueOffset( ifdSubPreview, ref offPreviewData );
                ifdSubPreview.setTagValue( EmTagID.TAG_COMPRESSION, (UInt16)7 );
                ifdSubPreview.setTagValue( EmTagID.TAG_PHOTOMETRICINTERPRETATION, (UInt16)6 );
                ifdSubPreview.setTagValue( EmTagID.TAG_STRIPOFFSETS, offPreviewData );
                ifdSubPreview.setTagValue( EmTagID.TAG_STRIPBYTECOUNTS, (UInt32)previewBuf.Length );
                ifd0th.setTagValue( EmTagID.TAG_SUBIFD1, new UInt32[] { offSubRaw, offSubPreview } );
            }

            // 0th IFD
            LanveNorUtility.InitLog("0thIFD write pos:" + fileWrite.getPresentPosition().ToString(), true);
            retVal = jpg.writeIfd( fileWrite, ifd0th );
            LanveNorUtility.InitLog("compete jpg.writeIfd 0th", true);
            retVal = fileWrite.writeValue( offIfd1th );
            LanveNorUtility.InitLog("compete fileWrite.writeValue", true);
            retVal = jpg.writeIfdData( fileWrite, ifd0th );
            LanveNorUtility.InitLog("compete jpg.writeIfdData 0th", true);

            // ICCプロファイル
            LanveNorUtility.InitLog("ICC_Profile write pos:" + fileWrite.getPresentPosition().ToString(), true);
            retVal = fileWrite.writeBytes( iccByte );
            iccByte = null;

            // Exif IFD
            LanveNorUtility.InitLog("ExifIFD write pos:" + fileWrite.getPresentPosition().ToString(), true);
            retVal = jpg.writeIfd( fileWrite, ifdExif );
            LanveNorUtility.InitLog("compete jpg.writeIfd EXIF", true);
            UInt32 nextIfdOffset = 0;
            retVal = fileWrite.writeValue( nextIfdOffset );
            LanveNorUtility.InitLog("compete fileWrite.writeValue", true);
            retVal = jpg.writeIfdData( fileWrite, ifdExif );
            LanveNorUtility.InitLog("compete jpg.writeIfdData EXIF", true);

            // MakerNote
            LanveNorUtility.InitLog("Note write pos:" + fileWrite.getPresentPosition().ToString(), true);
            byte[] noteHeader = { 0x53, 0x49, 0x47, 0x4D, 0x41, 0x00, 0x00, 0x00, 0x00, 0x03 };
            retVal = fileWrite.writeBytes( noteHeader );
            LanveNorUtility.InitLog("compete fileWrite.writeBytes", true);
            retVal = jpg.writeIfd( fileWrite, ifdNote );
            LanveNorUtility.InitLog("compete jpg.writeIfd Note", true);
            retVal = jpg.writeIfdData( fileWrite, ifdNote );
            LanveNorUtility.InitLog("compete jpg.writeIfdData Note", true);

            // 1th IFD
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_STRIPOFFSETS, offIfd1thData );
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_STRIPBYTECOUNTS, (UInt32)thumbBuf.Length );
            retVal = ifd1th.setTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMAT, offIfd1thData );
            retVal = ifd1th.setTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, (UInt32)thumbBuf.Length );
            LanveNorUtility.InitLog("try to write 1stIFD pos:" + fileWrite.getPresentPosition().ToString(), true);
            retVal = jpg.writeIfd( fileWrite, ifd1th );
            LanveNorUtility.InitLog("compete jpg.writeIfd 1th", true);
            retVal = fileWrite.writeValue( nextIfdOffset );
            retVal = jpg.writeIfdData( fileWrite, ifd1th );
            LanveNorUtility.InitLog("compete jpg.writeIfdData 1th", true);
            LanveNorUtility.InitLog("complete to write 1stIFD pos:" + fileWrite.getPresentPosition().ToString(), true);
            retVal = fileWrite.writeBytes( thumbBuf );
            thumbBuf = null;
            LanveNorUtility.InitLog("compete fileWrite.writeBytes thumbBuf", true);

            // メインイメージ
            LanveNorUtility.InitLog("mainImage write pos:" + fileWrite.getPresentPosition().ToString(), true);
            BitmapData mainData = ((Bitmap)image).LockBits( new Rectangle( 0, 0, image.Width, image.Height ), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb );
            byte* pMain = (byte*)mainData.Scan0;
            int lineSize = mainData.Width * 3;
            byte[] lineBuf = new byte[lineSize];
            for (int i = 0; i < mainData.Height; i++) {
                int iLine = i * mainData.Stride;
                for (int j = 0; j < lineSize; j += 3) {
                    lineBuf[j + 2] = pMain[iLine + j];
                    lineBuf[j + 1] = pMain[iLine + j + 1];
                    lineBuf[j] = pMain[iLine + j + 2];
                    pMain[iLine + j] = lineBuf[j];
                    pMain[iLine + j + 1] = lineBuf[j + 1];
                    pMain[iLine + j + 2] = lineBuf[j + 2];
                }
                retVal = fileWrite.writeBytes( lineBuf );
            }
            lineBuf = null;
            ((Bitmap)image).UnlockBits( mainData );
            mainData = null;
            LanveNorUtility.InitLog("compete fileWrite.writeBytes mainBuf", true);

            if (bDng) {
                retVal = jpg.writeIfd( fileWrite, ifdSubRaw );
                retVal = fileWrite.writeValue( nextIfdOffset );
                retVal = jpg.writeIfdData( fileWrite, ifdSubRaw );
                retVal = jpg.writeIfd( fileWrite, ifdSubPreview );
                retVal = fileWrite.writeValue( nextIfdOffset );
                retVal = jpg.writeIfdData( fileWrite, ifdSubPreview );
                retVal = fileWrite.writeBytes( previewBuf );
            }

            image.Dispose();
            image = null;
            fileWrite.close();
            fileWrite = null;
            LanveNorUtility.garbageCollect();
            LanveNorUtility.InitLog("after close", true);

            if (InfileInfo.FileType == EmFileType.FOVi) {
                InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2].FileType = EmFileType.FOVb;
            }
            return retVal;
        }

        /// <summary>
        /// 16bitのBMPデータをサムネイル付きで保存する
        /// </summary>
        /// <param name="InfileInfo">入力ファイル情報</param>
        /// <param name="outFileName">保存ファイル名</param>
        /// <param name="imageByte">BMPデータ</param>
        /// <param name="param">プロパティ設定</param>
        /// <param name="img">作成したサムネイル</param>
        /// <returns></returns>
        public EmReturn saveTifFile_16Bit( ImageFileInfo InfileInfo, string outFileName, byte[] imageByte, Ifd param, ref Image img )
        {
            LanveNorUtility.InitLog("start saveTifFile_16Bit", true);

            EmReturn retVal = EmReturn.OK;
            ImageFileInfo inFileInfo;
            if (InfileInfo.FileType == EmFileType.FOVi) {
                inFileInfo = InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2];
                inFileInfo.FileType = EmFileType.FOVi;
            } else {
                inFileInfo = InfileInfo;
            }

            int iRate = 0; // 縮小を指示する値
            UInt16 usTiffBit = 8;
            string photoProVersion = "DORTANEX Photo Pro 6.0.0.0001";
            param.getTagValue( EmTagID.TAG_PRM_SCALING_RATE, ref iRate );
            param.getTagValue( EmTagID.TAG_PRM_TIFF_BIT, ref usTiffBit );
            param.getTagValue( EmTagID.TAG_PRM_PHOTOPROVERSIONE, ref photoProVersion );
            string colorSpace = "sRGB";
            param.getTagValue( EmTagID.TAG_MAKERCOLORSPACE, ref colorSpace );
            UInt16 usExifRotate = 1;

            Ifd ifd0th = new Ifd();
            Ifd ifdExif = new Ifd();
            Ifd ifdNote = new Ifd();
            Ifd ifd1th = new Ifd();
            UInt32 offIfd0th = 0;
            UInt32 offIfd0thData = 0;
            UInt32 offExif = 0;
            UInt32 offExifData = 0;
            UInt32 offNote = 0;
            UInt32 offNoteEnd = 0;
            UInt32 offIfd1th = 0;
            UInt32 offIfd1thData = 0;
            string strTime = DateTime.Now.ToString( "yyyy:MM:dd HH:mm:ss" );
            FileIOSaveJpgFile jpg = new FileIOSaveJpgFile();

            UInt16 imageWidth = (UInt16)BitConverter.ToInt32( imageByte, OFFSET_WIDTH );
            int iHeight = BitConverter.ToInt32( imageByte, OFFSET_HEIGHT );
            UInt16 imageHeight = 0;
            if (iHeight < 0) {
                imageHeight = (UInt16)(iHeight * -1);
            } else {
                imageHeight = (UInt16)iHeight;
            }
            int lineSize = imageWidth * 48 / 8;
            int strideSize = imageWidth * 48 / 8;
            if (strideSize % 4 != 0) {
                strideSize = (strideSize / 4 + 1) * 4;
            }
            int iHeader = 14 + BitConverter.ToInt32( imageByte, 14 ); // 画素データの開始位置

            chgPixelSize_Tiff16Bit( imageByte, usTiffBit );
            // A buffer shorter than its declared size (chgPixelSize_Tiff16Bit logs it) is padded
            // with black, so the thumbnail and the rows written below stay inside it.
            if (imageByte.Length < iHeader + strideSize * imageHeight) {
                Array.Resize( ref imageByte, iHeader + strideSize * imageHeight );
            }

            // サムネイルサイズ
            int thumbWidth = 0;
            int thumbHeight = 0;
            if (imageWidth > imageHeight) {
                thumbWidth = 160;
                thumbHeight = (int)(imageHeight * ((double)thumbWidth / (double)imageWidth));
            } else if (imageWidth == imageHeight) {
                thumbHeight = 120;
                thumbWidth = (int)(imageWidth * ((double)thumbHeight / (double)imageHeight));
            } else {
                thumbHeight = 160;
                thumbWidth = (int)(imageWidth * ((double)thumbHeight / (double)imageHeight));
            }

            UInt16 usCopyrightSave = 0;
            param.getTagValue( EmTagID.TAG_PRM_SAVE_COPYRIGHT, ref usCopyrightSave );
            makeIfd0th( inFileInfo, strTime, imageWidth, imageHeight, usTiffBit, (UInt32)(lineSize * imageHeight), colorSpace, usExifRotate, usCopyrightSave, ifd0th );
            FileIOComMakeMaker maker = new FileIOComMakeMaker();
            maker.makeIfdExif( inFileInfo, strTime, colorSpace, imageWidth, imageHeight, ifdExif, param );
            if (inFileInfo.FileType == EmFileType.FOVb || inFileInfo.FileType == EmFileType.FOVi) {
                maker.makeIfdNote( inFileInfo, photoProVersion, colorSpace, ifdNote, param, InfileInfo );
            }
            makeIfd1th( inFileInfo, usExifRotate, ifd1th );

            // 各IFDの書き込み位置を計算する
            offIfd0th = SIZE_TIFFHEADER;
            offIfd0thData = offIfd0th + (UInt32)(ifd0th.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifd0th, ref offIfd0thData );
            offExif = offIfd0thData;
            offExifData = offIfd0thData + (UInt32)(ifdExif.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifdExif, ref offExifData );
            offNote = offExifData;
            offNoteEnd = offExifData + (UInt32)(ifdNote.Count * 12 + 2) + 10;
            jpg.chgValueOffset( ifdNote, ref offNoteEnd );
            ifd0th.setTagValue( EmTagID.TAG_EXIF_IFD_POINTER, offExif );
            ifdExif.setTagOffet( EmTagID.TAG_MAKERNOTE, offNote );
            IfdEntry noteEntry = ifdExif.findIfdEntry( EmTagID.TAG_MAKERNOTE );
            noteEntry.valueSize = (int)(offNoteEnd - offNote);
            noteEntry.count = (int)(offNoteEnd - offNote);
            offIfd1th = offNoteEnd;
            offIfd1thData = offNoteEnd + (UInt32)(ifd1th.Count * 12 + 2 + 4);
            jpg.chgValueOffset( ifd1th, ref offIfd1thData );

            // サムネイル作成
            img = new Bitmap( thumbWidth, thumbHeight, PixelFormat.Format24bppRgb );
            BitmapData thumbData = ((Bitmap)img).LockBits( new Rectangle( 0, 0, img.Width, img.Height ), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb );
            byte[] bmpBuf = new byte[thumbData.Stride * thumbData.Height];
            createThumbBuf( imageWidth, imageHeight, thumbWidth, thumbHeight, imageByte, ref bmpBuf, iHeader );
            Marshal.Copy( bmpBuf, 0, thumbData.Scan0, bmpBuf.Length );
            ((Bitmap)img).UnlockBits( thumbData );

            byte[] thumbBuf = new byte[thumbData.Height * thumbData.Width * 3];
            int iDstLine = 0;
            int iSrcLine = 0;
            int iDst = 0;
            int iSrc = 0;
            // BGR -> RGB
            for (int i = 0; i < thumbData.Height; i++) {
                iDstLine = i * thumbData.Width * 3;
                iSrcLine = i * thumbData.Stride;
                for (int j = 0; j < thumbData.Width; j++) {
                    iDst = j * 3 + iDstLine;
                    iSrc = j * 3 + iSrcLine;
                    thumbBuf[iDst] = bmpBuf[iSrc + 2];
                    thumbBuf[iDst + 1] = bmpBuf[iSrc + 1];
                    thumbBuf[iDst + 2] = bmpBuf[iSrc];
                }
            }
            bmpBuf = null;

            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_IMAGEWIDTH, (UInt16)thumbWidth );
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_IMAGELENGTH, (UInt16)thumbHeight );
            retVal = ifd1th.setTagValue( EmTagID.TAG_ROWSPERSTRIP, (UInt16)thumbHeight );
            UInt32 offMainImage = offIfd1thData + (UInt32)thumbBuf.Length;
            retVal = ifd0th.setTagValue( EmTagID.TAG_STRIPOFFSETS, offMainImage );

            FileIOReadWrite fileWrite = new FileIOReadWrite();
            LanveNorUtility.InitLog("before openWrite", true);
            retVal = fileWrite.openWrite( outFileName );
            fileWrite.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            retVal = writeHeader( fileWrite, offIfd0th );

            // 0th IFD
            retVal = jpg.writeIfd( fileWrite, ifd0th );
            retVal = fileWrite.writeValue( offIfd1th );
            retVal = jpg.writeIfdData( fileWrite, ifd0th );

            // Exif IFD
            retVal = jpg.writeIfd( fileWrite, ifdExif );
            UInt32 nextIfdOffset = 0;
            retVal = fileWrite.writeValue( nextIfdOffset );
            retVal = jpg.writeIfdData( fileWrite, ifdExif );

            // MakerNote
            byte[] noteHeader = { 0x53, 0x49, 0x47, 0x4D, 0x41, 0x00, 0x00, 0x00, 0x00, 0x03 };
            retVal = fileWrite.writeBytes( noteHeader );
            retVal = jpg.writeIfd( fileWrite, ifdNote );
            retVal = jpg.writeIfdData( fileWrite, ifdNote );

            // 1th IFD
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_STRIPOFFSETS, offIfd1thData );
            retVal = ifd1th.setTagValue( EmTagID.TAG_1TH_STRIPBYTECOUNTS, (UInt32)thumbBuf.Length );
            retVal = jpg.writeIfd( fileWrite, ifd1th );
            retVal = fileWrite.writeValue( nextIfdOffset );
            retVal = jpg.writeIfdData( fileWrite, ifd1th );
            retVal = fileWrite.writeBytes( thumbBuf );
            thumbBuf = null;

            // メインイメージ（行末の詰め物を除いて書き込む）
            byte[] lineBuf = new byte[lineSize];
            for (int i = 0; i < imageHeight; i++) {
                Buffer.BlockCopy( imageByte, iHeader + i * strideSize, lineBuf, 0, lineSize );
                retVal = fileWrite.writeBytes( lineBuf );
            }
            lineBuf = null;

            fileWrite.close();
            fileWrite = null;
            imageByte = null;
            LanveNorUtility.garbageCollect();
            LanveNorUtility.InitLog("after close", true);

            if (InfileInfo.FileType == EmFileType.FOVi) {
                InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2].FileType = EmFileType.FOVb;
            }
            return retVal;
        }

        /// <summary>
        /// 16bitのBMPデータからサムネイル用の24bitデータを作成する
        /// </summary>
        /// <param name="imageWidth">画像横</param>
        /// <param name="imageHeight">画像縦</param>
        /// <param name="thumbWidth">サムネイル横</param>
        /// <param name="thumbHeight">サムネイル縦</param>
        /// <param name="aftBuf">画素データ</param>
        /// <param name="thumbBuf">サムネイルデータ</param>
        /// <param name="iHeader">画素データの開始位置</param>
        private unsafe void createThumbBuf( int imageWidth, int imageHeight, int thumbWidth, int thumbHeight, byte[] aftBuf, ref byte[] thumbBuf, int iHeader )
        {
            int r = 0;
            int g = 0;
            int b = 0;
            int sumR = 0;
            int sumG = 0;
            int sumB = 0;
            int lineOffset = 0;
            int pixelOffset = 0;

            int srcStride = imageWidth * 48 / 8;
            if (srcStride % 4 != 0) {
                srcStride = (srcStride / 4 + 1) * 4;
            }
            int stepY = imageHeight / thumbHeight;
            int stepX = imageWidth / thumbWidth;

            LanveNorUtility.garbageCollect();
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // 間引きながら平均値で縮小する（上位バイトのみ使用）
            Bitmap reduced = new Bitmap( imageWidth / stepX, imageHeight / stepY, PixelFormat.Format24bppRgb );
            BitmapData reducedData = reduced.LockBits( new Rectangle( 0, 0, reduced.Width, reduced.Height ), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb );
            byte* pReduced = (byte*)reducedData.Scan0;
            for (int y = 0; y < reducedData.Height; y++) {
                for (int x = 0; x < reducedData.Width; x++) {
                    for (int sy = 0; sy < stepY; sy++) {
                        lineOffset = (y * stepY + sy) * srcStride;
                        for (int sx = 0; sx < stepX; sx++) {
                            pixelOffset = (x * stepX + sx) * 6;
                            sumR += aftBuf[iHeader + pixelOffset + lineOffset + 1];
                            sumG += aftBuf[iHeader + pixelOffset + lineOffset + 3];
                            sumB += aftBuf[iHeader + pixelOffset + lineOffset + 5];
                        }
                    }
                    r = sumR / (stepY * stepX);
                    g = sumG / (stepY * stepX);
                    b = sumB / (stepY * stepX);
                    sumR = 0;
                    sumG = 0;
                    sumB = 0;
                    pReduced[x * 3 + y * reducedData.Stride] = (byte)b;
                    pReduced[x * 3 + 1 + y * reducedData.Stride] = (byte)g;
                    pReduced[x * 3 + 2 + y * reducedData.Stride] = (byte)r;
                }
            }
            reduced.UnlockBits( reducedData );

            string tmpDir = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ) + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName ) + Const.TMP_DIRECTORY;
            string thumbPath = tmpDir + Const.TMP_THUMB_NAME;
            Bitmap thumb = new Bitmap( reduced, thumbWidth, thumbHeight );
            thumb.Save( thumbPath + ".bin" );
            thumb.Dispose();
            thumb = null;
            thumb = (Bitmap)Image.FromFile( thumbPath + ".bin" );
            BitmapData thumbData = thumb.LockBits( new Rectangle( 0, 0, thumb.Width, thumb.Height ), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb );
            Marshal.Copy( thumbData.Scan0, thumbBuf, 0, thumbBuf.Length );
            thumb.UnlockBits( thumbData );

            reduced.Dispose();
            reduced = null;
            thumb.Dispose();
            thumb = null;
            reducedData = null;
            thumbData = null;
            if (File.Exists( thumbPath + ".bin" )) {
                File.Delete( thumbPath + ".bin" );
            }

            sw.Stop();
            LanveNorUtility.InitLog("16bit Tiff create thumbnail:" + sw.Elapsed.ToString() + " ms", true);
        }

        /// <summary>
        /// イメージのサイズを変更する
        /// </summary>
        /// <param name="image">元イメージ</param>
        /// <param name="width">変更後の横</param>
        /// <param name="height">変更後の縦</param>
        /// <param name="newImage">変更後のイメージ</param>
        private void chgSizeImage( Image image, int width, int height, ref Image newImage )
        {
            Bitmap src = new Bitmap( image );
            Bitmap dst = new Bitmap( width, height, PixelFormat.Format24bppRgb );
            Graphics g = Graphics.FromImage( dst );
            MemoryStream ms = new MemoryStream();

            foreach (InterpolationMode mode in Enum.GetValues( typeof( InterpolationMode ) )) {
                if (mode != InterpolationMode.Invalid && mode.ToString() == "HighQualityBicubic") {
                    g.InterpolationMode = mode;
                    g.DrawImage( src, 0, 0, width, height );
                    dst.Save( ms, ImageFormat.Bmp );
                    break;
                }
            }

            byte[] bmpBytes = ms.ToArray();
            ImageConverter ic = new ImageConverter();
            newImage = (Image)ic.ConvertFrom( bmpBytes );
            ms.Close();
            src.Dispose();
            dst.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// ビットマップをRGBデータに変更
        /// 変更したデータは、imageBuf引数に詰め込んでる
        /// </summary>
        /// <param name="image"></param>
        /// <param name="bitSize"></param>
        /// <param name="imageWidth"></param>
        /// <param name="imageHeight"></param>
        /// <param name="imageBuf"></param>
        private void chgPixelSize(Image image, UInt16 bitSize, ref UInt16 imageWidth, ref UInt16 imageHeight, ref byte[] imageBuf)
        {
            byte[] tmp = null;

            int width = 0;
            int height = 0;
            int iByteInx = 0;
            bool is24bitBmp = false;

            // BMPファイルヘッダ
            if (bitSize != 16) {
                ImageConverter ic = new ImageConverter();
                tmp = (byte[])ic.ConvertTo( image, typeof( byte[] ) );

                //BMPファイルが24bitと思われるものは、効率的な処理を行うため判断を行う
                width = BitConverter.ToInt32( tmp, OFFSET_WIDTH );
                if (width == image.Width) {
                    height = BitConverter.ToInt32( tmp, OFFSET_HEIGHT );
                    BitConverter.ToInt16( tmp, OFFSET_BITCOUNT ); //Not Used
                    iByteInx = SIZE_BITMAPHEADER;
                    is24bitBmp = true;
                } else {
                    tmp = null;
                    LanveNorUtility.garbageCollect();
                    width = image.Width;
                    height = image.Height;
                    int tmpHight = height;
                    if (height < 0)
                    {
                        tmpHight = height * -1;
                    }
                    BitmapData bitmapData = ((Bitmap)image).LockBits( new Rectangle( 0, 0, image.Width, image.Height ), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb );
                    tmp = new byte[bitmapData.Stride * tmpHight];
                    Marshal.Copy( bitmapData.Scan0, tmp, 0, tmp.Length );
                    ((Bitmap)image).UnlockBits( bitmapData );
                    iByteInx = 0;
                    is24bitBmp = false;
                }
            } else {
                width = image.Width;
                height = image.Height;
                int tmpHight = height;
                if (height < 0)
                {
                    tmpHight = height * -1;
                }
                BitmapData bitmapData = ((Bitmap)image).LockBits( new Rectangle( 0, 0, image.Width, image.Height ), ImageLockMode.ReadOnly, PixelFormat.Format48bppRgb );
                tmp = new byte[bitmapData.Stride * tmpHight];
                Marshal.Copy( bitmapData.Scan0, tmp, 0, tmp.Length );
                ((Bitmap)image).UnlockBits( bitmapData );
                iByteInx = 0;
                is24bitBmp = false;
            }

            imageWidth = (UInt16)width;
            imageHeight = (UInt16)height;
            if (bitSize == 8) {
                int width32 = width * 24 / 8;
                if (width32 % 4 != 0) {
                    width32 = (width32 / 4 + 1) * 4;
                }

                imageBuf = new byte[height * width * 3];
                if (is24bitBmp) {
                    for (int i = 0; i < height; i++) {
                        for (int j = 0; j < width; j++) {
                            imageBuf[(height - i - 1) * width * 3 + j * 3] = tmp[iByteInx + i * width32 + j * 3 + 2];
                            imageBuf[(height - i - 1) * width * 3 + j * 3 + 1] = tmp[iByteInx + i * width32 + j * 3 + 1];
                            imageBuf[(height - i - 1) * width * 3 + j * 3 + 2] = tmp[iByteInx + i * width32 + j * 3];
                        }
                    }
                } else {
                    for (int i = 0; i < height; i++) {
                        for (int j = 0; j < width; j++) {
                            imageBuf[iByteInx + i * width * 3 + j * 3] = tmp[iByteInx + i * width32 + j * 3 + 2];
                            imageBuf[iByteInx + i * width * 3 + j * 3 + 1] = tmp[iByteInx + i * width32 + j * 3 + 1];
                            imageBuf[iByteInx + i * width * 3 + j * 3 + 2] = tmp[iByteInx + i * width32 + j * 3];
                        }
                    }
                }
            } else {
                int width48 = width * 48 / 8;
                if (width48 % 4 != 0) {
                    width48 = (width48 / 4 + 1) * 4;
                }
                imageBuf = new byte[height * width * 6]; // UInt16 * 3ch

                bool isOutOfRangeData = false;
                for (int i = 0; i < height; i++) {
                    for (int j = 0; j < width; j++) {
                        if (i * width48 + j * 6 == tmp.Length) {
                            isOutOfRangeData = true;
                            break;
                        }
                        imageBuf[i * width * 6 + j * 6] =     tmp[i * width48 + j * 6 + 4];
                        imageBuf[i * width * 6 + j * 6 + 1] = tmp[i * width48 + j * 6 + 5];
                        imageBuf[i * width * 6 + j * 6 + 2] = tmp[i * width48 + j * 6 + 2];
                        imageBuf[i * width * 6 + j * 6 + 3] = tmp[i * width48 + j * 6 + 3];
                        imageBuf[i * width * 6 + j * 6 + 4] = tmp[i * width48 + j * 6];
                        imageBuf[i * width * 6 + j * 6 + 5] = tmp[i * width48 + j * 6 + 1];
                    }
                    if (isOutOfRangeData) break;
                }
            }
            tmp = null;
        }

        /// <summary>
        /// RGBデータをBitmapに変更
        /// 変更したデータは、image引数に詰め込んでる
        /// </summary>
        /// <param name="image"></param>
        /// <param name="usPixelByte"></param>
        /// <param name="uiImageSize"></param>
        private unsafe void chgPixelSize( Image image, UInt16 usPixelByte, ref UInt32 uiImageSize )
        {
            int height = image.Height;
            PixelFormat format = PixelFormat.Format24bppRgb ;
            if (usPixelByte == 16) {
                format = PixelFormat.Format48bppRgb ;
            }

            BitmapData bitmapData = ((Bitmap)image).LockBits( new Rectangle( 0, 0, image.Width, image.Height ), ImageLockMode.ReadWrite, format );
            uiImageSize = (UInt32)(bitmapData.Height * bitmapData.Stride);
            byte[] tmpByte = new byte[bitmapData.Stride];

            if (usPixelByte == 16) {
                for (int i = 0; i < height; i++) {
                    Marshal.Copy( bitmapData.Scan0 + i * bitmapData.Stride, tmpByte, 0, bitmapData.Stride );
                    int iTmp = i * bitmapData.Stride;
                    for (int j = 0; j < bitmapData.Stride; j += 6) {
                        ((byte*)bitmapData.Scan0)[iTmp + j + 0] = tmpByte[j + 4]; // B
                        ((byte*)bitmapData.Scan0)[iTmp + j + 1] = tmpByte[j + 5]; //
                        ((byte*)bitmapData.Scan0)[iTmp + j + 2] = tmpByte[j + 2]; // G
                        ((byte*)bitmapData.Scan0)[iTmp + j + 3] = tmpByte[j + 3]; //
                        ((byte*)bitmapData.Scan0)[iTmp + j + 4] = tmpByte[j + 0]; // R
                        ((byte*)bitmapData.Scan0)[iTmp + j + 5] = tmpByte[j + 1]; //
                    }
                }
            } else {
                for (int i = 0; i < height; i++) {
                    Marshal.Copy( bitmapData.Scan0 + i * bitmapData.Stride, tmpByte, 0, bitmapData.Stride );
                    int iTmp = i * bitmapData.Stride;
                    for (int j = 0; j < bitmapData.Stride; j += 3) {
                        ((byte*)bitmapData.Scan0)[iTmp + j + 0] = tmpByte[j + 2]; // R
                        ((byte*)bitmapData.Scan0)[iTmp + j + 1] = tmpByte[j + 1]; // G
                        ((byte*)bitmapData.Scan0)[iTmp + j + 2] = tmpByte[j + 0]; // B
                    }
                }
            }

            ((Bitmap)image).UnlockBits( bitmapData );
            bitmapData = null;
            tmpByte = null;

            LanveNorUtility.garbageCollect();
        }

        /// <summary>
        /// 16bitのBMPデータのRとBを入れ替える
        /// 変更したデータは、imageByte引数に詰め込む
        /// </summary>
        /// <param name="imageByte"></param>
        /// <param name="bitSize"></param>
        private void chgPixelSize_Tiff16Bit(byte[] imageByte, UInt16 bitSize )
        {
            LanveNorUtility.InitLog("start chgPixelSize_Tiff16Bit", true);
            int width = 0;
            int height = 0;
            int iByteInx = 0;

            width = BitConverter.ToInt32( imageByte, OFFSET_WIDTH );
            height = BitConverter.ToInt32( imageByte, OFFSET_HEIGHT );
            BitConverter.ToInt16( imageByte, OFFSET_BITCOUNT ); //Not Used
            iByteInx = 14 + BitConverter.ToInt32( imageByte, 14 ); // 画素データの開始位置

            int tmpHight = height;
            if (height < 0)
            {
                tmpHight = height * -1;
            }

            // 1行のバイト数は4の倍数
            int imageByte32 = width * 48 / 8;
            if (imageByte32 % 4 != 0) {
                imageByte32 = (imageByte32 / 4 + 1) * 4;
            }

            LanveNorUtility.InitLog("try to new byte[" + (imageByte32 * tmpHight).ToString() + "]", true);

            LanveNorUtility.InitLog("bitWidth:" + width.ToString() + " width16:" + imageByte32.ToString() + " imageByte.Length:" + imageByte.Length.ToString(), true);
            if (imageByte.Length < imageByte32 * tmpHight)
            {
                LanveNorUtility.InitLog("Caution! TIFF image size from SensorDLL(" + imageByte.Length.ToString()+
                    ") is smaller than width x height x BytePerSample(" + (imageByte32 * tmpHight).ToString()+ ")", true);
            }

            byte tmp16;
            byte tmp16_2;

            bool isOutOfRangeData = false;

            for (int i = 0; i < tmpHight; i++)
            {
                for (int j = 0; j < width; j++)
                {
                    if (iByteInx + i * imageByte32 + j * 6 == imageByte.Length)
                    {
                        isOutOfRangeData = true;
                        break;
                    }

                    // BGR -> RGB
                    tmp16 = imageByte[iByteInx + i * imageByte32 + j * 6];
                    tmp16_2 = imageByte[iByteInx + i * imageByte32 + j * 6 + 1];
                    imageByte[iByteInx + i * imageByte32 + j * 6] = imageByte[iByteInx + i * imageByte32 + j * 6 + 4];
                    imageByte[iByteInx + i * imageByte32 + j * 6 + 1] = imageByte[iByteInx + i * imageByte32 + j * 6 + 5];
                    imageByte[iByteInx + i * imageByte32 + j * 6 + 4] = tmp16;
                    imageByte[iByteInx + i * imageByte32 + j * 6 + 5] = tmp16_2;
                }
                if (isOutOfRangeData) break;
            }
            LanveNorUtility.InitLog("complete chgPixelSize_Tiff16Bit", true);
        }

        /// <summary>
        /// 画像の向きに合わせてデータを回転する
        /// </summary>
        private void nonRotateBuf(UInt16 usRotate, byte[] imageByte, UInt16 bitSize, ref UInt16 imageWidth, ref UInt16 imageHeight, ref byte[] imageBuf)
        {
            imageBuf = new byte[imageByte.Length];

            ERotate rotate = (ERotate)usRotate;
            int i, j, iDstX, iDstY;
            UInt16 BufW, BufH;
            int unit = (bitSize / 8) * 3;

            switch (rotate) {
                case ERotate.E_ROTATE_180:
                    for (i = imageWidth - 1; i >= 0; i--) {
                        for (j = 0; j < imageHeight; j++) {
                            iDstX = imageWidth - 1 - i;
                            iDstY = imageHeight - 1 - j;
                            Buffer.BlockCopy(imageByte, j * imageWidth * unit + i * unit, imageBuf, iDstY * imageWidth * unit + iDstX * unit, unit);
                        }
                    }
                    break;
                case ERotate.E_ROTATE_90CW:
                    BufW = imageHeight;
                    BufH = imageWidth;
                    for (i = 0; i < imageWidth; i++) {
                        for (j = 0; j < imageHeight; j++) {
                            iDstX = j;
                            iDstY = BufH - 1 - i;
                            Buffer.BlockCopy(imageByte, j * imageWidth * unit + i * unit, imageBuf, iDstY * BufW * unit + iDstX * unit, unit);
                        }
                    }
                    imageWidth = BufW;
                    imageHeight = BufH;
                    break;
                case ERotate.E_ROTATE_90CCW:
                    BufW = imageHeight;
                    BufH = imageWidth;
                    for (i = 0; i < imageWidth; i++) {
                        for (j = imageHeight - 1; j >= 0; j--) {
                            iDstX = BufW - 1 - j;
                            iDstY = i;
                            Buffer.BlockCopy(imageByte, j * imageWidth * unit + i * unit, imageBuf, iDstY * BufW * unit + iDstX * unit, unit);
                        }
                    }
                    imageWidth = BufW;
                    imageHeight = BufH;
                    break;
                case ERotate.E_ROTATE_0:
                default:
                    imageByte.CopyTo(imageBuf, 0);
                    break;
            }
        }

        /// <summary>
        /// IFD0thにTAGを設定する
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="strTime">現在時間文字列</param>
        /// <param name="imageWidth">画像横</param>
        /// <param name="imageHeight">画像縦</param>
        /// <param name="bitSperSample">1サンプルのビット</param>
        /// <param name="byteCounts">画像容量</param>
        /// <param name="colorSpace">色空間</param>
        /// <param name="usExifRotate">画像の向き</param>
        /// <param name="usCopyrightSave">著作権情報の保存</param>
        /// <param name="ifd">IFD設定クラス</param>
        private void makeIfd0th(ImageFileInfo fileInfo, string strTime, UInt16 imageWidth, UInt16 imageHeight, UInt16 bitSperSample, UInt32 byteCounts, string colorSpace, UInt16 usExifRotate, UInt16 usCopyrightSave, Ifd ifd)
        {
            IfdEntry entry = null;
            UInt16 usTemp = 0;
            UInt32 uiTemp = 0;
            string sTemp = null;

            // --- ImageWidth 0x0100
            entry = new IfdEntry();
            usTemp = imageWidth;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_IMAGEWIDTH;
            ifd.addEntry(entry);
            // --- ImageLength 0x0101
            entry = new IfdEntry();
            usTemp = imageHeight;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_IMAGEHEIGHT;
            ifd.addEntry(entry);
            // --- BitsPerSample 0x0102 (3 samples by pixel)
            entry = new IfdEntry();
            usTemp = bitSperSample;
            entry.Value.Add( usTemp );
            entry.Value.Add( usTemp );
            entry.Value.Add( usTemp );
            entry.count = 3;
            entry.valueSize = 6;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_BITSPERSAMPLE;
            ifd.addEntry(entry);
            // --- Compression 0x0103 非圧縮
            entry = new IfdEntry();
            usTemp = 1;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_COMPRESSION;
            ifd.addEntry(entry);
            // --- PhotoMetricInterpretation 0x0106 RGBフルカラー
            entry = new IfdEntry();
            usTemp = 2;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_PHOTOMETRICINTERPRETATION;
            ifd.addEntry(entry);
            // --- Make
            if (fileInfo.IfdInfo.list.ContainsKey((UInt32)EmTagID.TAG_PROP_CAMMANUF)) {
                entry = new IfdEntry( fileInfo.IfdInfo.list[(UInt32)EmTagID.TAG_PROP_CAMMANUF] );
                ifd.addEntry(entry);
            } else if (fileInfo.IfdInfo.list.ContainsKey((UInt32)EmTagID.TAG_MAKE)) {
                entry = new IfdEntry( fileInfo.IfdInfo.list[(UInt32)EmTagID.TAG_MAKE] );
                entry.tagId = (UInt32)EmTagID.TAG_MAKE;
                ifd.addEntry(entry);
            }
            // --- Model
            if (fileInfo.IfdInfo.list.ContainsKey((UInt32)EmTagID.TAG_PROP_CAMMODEL)) {
                entry = new IfdEntry( fileInfo.IfdInfo.list[(UInt32)EmTagID.TAG_PROP_CAMMODEL] );
                ifd.addEntry(entry);
            } else if (fileInfo.IfdInfo.list.ContainsKey((UInt32)EmTagID.TAG_MODEL)) {
                entry = new IfdEntry( fileInfo.IfdInfo.list[(UInt32)EmTagID.TAG_MODEL] );
                entry.tagId = (UInt32)EmTagID.TAG_MODEL;
                ifd.addEntry(entry);
            }
            // --- StripOffsets 0x0111
            entry = new IfdEntry();
            uiTemp = SIZE_TIFFHEADER;
            entry.Value.Add( uiTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (UInt32)EmTagID.TAG_STRIPOFFSETS;
            ifd.addEntry(entry);
            // --- Orientation 0x0112
            entry = new IfdEntry();
            usTemp = usExifRotate;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_ORIENTATION;
            ifd.addEntry(entry);
            // --- SamplesPerPixel 0x0115
            entry = new IfdEntry();
            usTemp = 3;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_SAMPLESPERPIXEL;
            ifd.addEntry(entry);
            // --- RowsPerStrip 0x0116
            entry = new IfdEntry();
            usTemp = imageHeight;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_ROWSPERSTRIP;
            ifd.addEntry(entry);
            // --- StripByteCounts 0x0117
            entry = new IfdEntry();
            uiTemp = byteCounts;
            entry.Value.Add( uiTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (UInt32)EmTagID.TAG_STRIPBYTECOUNTS;
            ifd.addEntry(entry);
            // --- XResolution 0x011a 180
            entry = new IfdEntry();
            uiTemp = 180;
            entry.Value.Add( uiTemp );
            uiTemp = 1;
            entry.Value.Add( uiTemp );
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (UInt32)EmTagID.TAG_XRESOLUTION;
            ifd.addEntry(entry);
            // --- YResolution 0x011b 180
            entry = new IfdEntry();
            uiTemp = 180;
            entry.Value.Add( uiTemp );
            uiTemp = 1;
            entry.Value.Add( uiTemp );
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (UInt32)EmTagID.TAG_YRESOLUTION;
            ifd.addEntry(entry);
            // --- PlanarConfiguration 0x011C 1
            entry = new IfdEntry();
            usTemp = 1;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_PLANARCONFIGURATION;
            ifd.addEntry(entry);
            // --- ResolutionUnit 0x0128 2
            entry = new IfdEntry();
            usTemp = 2;
            entry.Value.Add( usTemp );
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_RESOLUTIONUNIT;
            ifd.addEntry(entry);
            // --- Software 0x0131 アプリケーションのバージョンを設定する
            entry = new IfdEntry();
#if __MACOS__
            String[] strPhotoProVersion = ((NSString)NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString")).ToString().Split('.');
#else
            String[] strPhotoProVersion = System.Windows.Forms.Application.ProductVersion.Split('.');
#endif

            if (3 > strPhotoProVersion.Length || String.IsNullOrEmpty(strPhotoProVersion[0]) || String.IsNullOrEmpty(strPhotoProVersion[1]) || String.IsNullOrEmpty(strPhotoProVersion[2]))
            {
                sTemp = "DORTANEX Photo Pro 6.2.0";
            }
            else
            {
                sTemp = "DORTANEX Photo Pro " + strPhotoProVersion[0] + "." + strPhotoProVersion[1] + "." + strPhotoProVersion[2];
            }
            entry.Value.Add( sTemp );
            entry.count = sTemp.Length + 1;
            if (entry.count > 4) {
                entry.valueSize = entry.count;
            } else {
                entry.valueSize = 0;
            }
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (UInt32)EmTagID.TAG_SOFTWARE;
            ifd.addEntry(entry);
            // --- DateTime 0x0132
            entry = new IfdEntry();
            entry.Value.Add( strTime );
            entry.count = strTime.Length + 1;
            if (entry.count > 4) {
                entry.valueSize = entry.count;
            } else {
                entry.valueSize = 0;
            }
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (UInt32)EmTagID.TAG_DATETIME;
            ifd.addEntry(entry);
            // --- Copyright
            entry = new IfdEntry();
            if (FileIOUtility.IsCopyrightSave( fileInfo, usCopyrightSave, ref entry )) {
                ifd.addEntry(entry);
            }
            // --- Artist
            entry = new IfdEntry();
            if (FileIOUtility.IsArtistSave( fileInfo, usCopyrightSave, ref entry )) {
                ifd.addEntry(entry);
            }
            // --- Exif IFD Pointer 0x8769 (位置は後で設定する)
            entry = new IfdEntry();
            uiTemp = 0;
            entry.Value.Add( uiTemp );
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (UInt32)EmTagID.TAG_EXIF_IFD_POINTER;
            ifd.addEntry(entry);
            // --- ICC Profile 0x8773
            entry = new IfdEntry();

            byte[] iccByte = null;
            if (colorSpace == "sRGB") {
                LanveNorUtility.InitLog("set ICCProfile_sRGB", true);
                iccByte = Const.ICCProfile_sRGB;
            } else if (colorSpace == "AppleRGB") {
                LanveNorUtility.InitLog("set ICCProfile_AppleRGB", true);
                iccByte = Const.ICCProfile_AppleRGB;
            } else if (colorSpace == "AdobeRGB(1998)") {
                LanveNorUtility.InitLog("set ICCProfile_AdobeRGB", true);
                iccByte = Const.ICCProfile_AdobeRGB;
            } else if (colorSpace == "Colormatch RGB") {
                LanveNorUtility.InitLog("set ICCProfile_ColorMatchRGB", true);
                iccByte = Const.ICCProfile_ColorMatchRGB;
            } else if (colorSpace == "ROMM RGB") {
                LanveNorUtility.InitLog("set ICCProfile_ROMMRGB", true);
                iccByte = Const.ICCProfile_ROMMRGB;
            } else {
                LanveNorUtility.InitLog("colorSpace is undefined. set ICCProfile_sRGB. Received colorSpace:" + colorSpace, true);
                iccByte = Const.ICCProfile_sRGB;
            }

            for (int i = 0; i < iccByte.Length; i++) {
                entry.Value.Add( iccByte[i] );
            }
            entry.count = iccByte.Length;
            entry.valueSize = iccByte.Length;
            entry.fieldType = EmFieldType.UNDEFINED;
            entry.tagId = (UInt32)EmTagID.TAG_ICC_PROFILE;
            ifd.addEntry(entry);
            iccByte = null;
        }

        /// <summary>
        /// TIFFヘッダを書き込む
        /// </summary>
        /// <param name="fileWrite">ファイルリード/ライトクラス</param>
        /// <param name="ifdOffset">最初のIFD位置</param>
        private EmReturn writeHeader(FileIOReadWrite fileWrite, UInt32 ifdOffset)
        {
            byte[] byte2 = {0x49, 0x49 }; // little endian
            byte[] byte1 = { 0x2A, 0x00 }; // 0x002A

            // TIFFヘッダーの書き込み
            fileWrite.writeBytes(byte2);
            fileWrite.writeBytes(byte1);
            return fileWrite.writeValue(ifdOffset); // 最初のIFD位置
        }

        /// <summary>
        /// IFD1thにTAGを設定する
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="usExifRotate">画像の向き</param>
        /// <param name="ifd">IFD設定クラス</param>
        private void makeIfd1th(ImageFileInfo fileInfo, UInt16 usExifRotate, Ifd ifd) 
        {
            IfdEntry entry = null;
            UInt16 usTemp = 0;
            UInt32 uiTemp = 0;


            // --- ImageWidth 160
            entry = new IfdEntry();
            usTemp = 160;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_IMAGEWIDTH;
            ifd.addEntry(entry);
            // --- ImageLength 120
            entry = new IfdEntry();
            usTemp = 120;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_IMAGELENGTH;
            ifd.addEntry(entry);
            // --- BitsPerSample 8 bit per sample (3 samples by pixel)
            entry = new IfdEntry();
            usTemp = 0x0008;
            entry.Value.Add(usTemp);
            entry.Value.Add(usTemp);
            entry.Value.Add(usTemp);
            entry.count = 3;
            entry.valueSize = 6;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_BITSPERSAMPLE;
            ifd.addEntry(entry);
            // --- Compression 非圧縮
            entry = new IfdEntry();
            usTemp = 1;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_COMPRESSION;
            ifd.addEntry(entry);
            // --- PhotoMetricInterpretation RGBフルカラー
            entry = new IfdEntry();
            usTemp = 2;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_PHOTOMETRICINTERPRETATION;
            ifd.addEntry(entry);
            // --- StripOffsets
            entry = new IfdEntry();
            uiTemp = SIZE_TIFFHEADER;
            entry.Value.Add(uiTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_STRIPOFFSETS;
            ifd.addEntry(entry);
            // --- SamplesPerPixel 3
            entry = new IfdEntry();
            usTemp = 3;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_SAMPLESPERPIXEL;
            ifd.addEntry(entry);
            // --- RowsPerStrip
            entry = new IfdEntry();
            usTemp = 120;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_ROWSPERSTRIP;
            ifd.addEntry(entry);
            // --- StripByteCounts (後で設定する)
            entry = new IfdEntry();
            uiTemp = 0;
            entry.Value.Add(uiTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_STRIPBYTECOUNTS;
            ifd.addEntry(entry);
            // --- XResolution 180
            entry = new IfdEntry();
            uiTemp = 180;
            entry.Value.Add(uiTemp);
            uiTemp = 1;
            entry.Value.Add(uiTemp);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_XRESOLUTION;
            ifd.addEntry(entry);
            // --- YResolution 180
            entry = new IfdEntry();
            uiTemp = 180;
            entry.Value.Add(uiTemp);
            uiTemp = 1;
            entry.Value.Add(uiTemp);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_YRESOLUTION;
            ifd.addEntry(entry);
            // --- PlanarConfiguration 1
            entry = new IfdEntry();
            usTemp = 1;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_PLANARCONFIGURATION;
            ifd.addEntry(entry);
            // --- ResolutionUnit 2
            entry = new IfdEntry();
            usTemp = 2;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_1TH_RESOLUTIONUNIT;
            ifd.addEntry(entry);
            // --- Orientation
            entry = new IfdEntry();
            usTemp = usExifRotate;
            entry.Value.Add(usTemp);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (UInt32)EmTagID.TAG_ORIENTATION;
            ifd.addEntry(entry);
        }
    }
}
