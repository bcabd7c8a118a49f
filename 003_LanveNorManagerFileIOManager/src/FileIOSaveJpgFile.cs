using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;


namespace LanveNor.Manager.FileIOManager {
    public class FileIOSaveJpgFile {
        public EmReturn
                        saveJpgFile(
                        UnManagedDll hdlDortanexHuffmanDll,
                        ImageFileInfo fileInfo,
                        string outFileName,
                        Image image,
                        Ifd param
                        ) {
            FileIOReadWrite fileWrite = new FileIOReadWrite();
            LanveNorUtility.InitLog("before openWrite", true);
            fileWrite.openWrite(outFileName);
            fileWrite.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            EmReturn retStatus = saveJpgContent(hdlDortanexHuffmanDll ,fileWrite, fileInfo, image, param,outFileName);
            fileWrite.close();
            LanveNorUtility.InitLog("after close", true);
            return retStatus;
        }

        private void resizeImage(Image image, int width, int height, ref Image newImage) {
            if (image.Width > width || image.Height > height) {
                if (image.Width > image.Height) {
                    int newWidth = width;
                    int newHeight = (int)(image.Height * ((double)newWidth / (double)image.Width));
                    newImage = new Bitmap(image, newWidth, newHeight);
                }
                else {
                    int newHeight = height;
                    int newWidth = (int)(image.Width * ((double)newHeight / (double)image.Height));
                    newImage = new Bitmap(image, newWidth, newHeight);
                }
            }
            else {
                int newHeight = image.Height;
                int newWidth = image.Width;
                newImage = new Bitmap(image, newWidth, newHeight);
            }
        }

        private void chgSizeImage(Image image, int width, int height, ref Image newImage) {
            Bitmap srcImage = new Bitmap(image);
            Bitmap dstImage = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(dstImage);
            MemoryStream dstStream = new MemoryStream();

            foreach (InterpolationMode mode in Enum.GetValues(typeof(InterpolationMode))) {
                if (mode == InterpolationMode.Invalid || mode.ToString() != "HighQualityBicubic") {
                    continue;
                }
                g.InterpolationMode = mode;
                g.DrawImage(srcImage, 0, 0, width, height);
                dstImage.Save(dstStream, ImageFormat.Bmp);
                break;
            }
            srcImage.Dispose();
            srcImage = null;
            dstImage.Dispose();
            dstImage = null;
            g.Dispose();
            g = null;
            byte[] imgByte = dstStream.ToArray();
            dstStream.Close();
            dstStream = null;
            ImageConverter ic = new ImageConverter();
            newImage =(Image)ic.ConvertFrom(imgByte);
            imgByte = null;
        }

        private unsafe EmReturn
                        saveJpgContent(
                        UnManagedDll hdlDortanexHuffmanDll,
                        FileIOReadWrite fileWrite,
                        ImageFileInfo InfileInfo,
                        Image image,
                        Ifd param,
                        string outFileName
                        ) {

            LanveNorUtility.InitLog("start saveJpgContent",true);
            ImageFileInfo fileInfo;
            EmReturn retStatus = EmReturn.OK;
            if (InfileInfo.FileType == EmFileType.FOVi) {
                fileInfo = InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2];
                fileInfo.FileType = EmFileType.FOVi;
                
            }
            else {
                fileInfo = InfileInfo;
            }
            int qualityNo = -1;
            int scalingRate = 0;
            string photoProVersion = "DORTANEX Photo Pro 6.0.0.0001";
            
            //　保存先領域サイズ情報の取得
            param.getTagValue(EmTagID.TAG_PRM_SCALING_RATE, ref scalingRate);
            LanveNorUtility.InitLog("scalingRate:" + scalingRate.ToString(), true);
            // JPEG圧縮率
            param.getTagValue(EmTagID.TAG_PRM_QUALITYNO, ref qualityNo);
            LanveNorUtility.InitLog("qualityNo:" + qualityNo.ToString(), true);
            param.getTagValue(EmTagID.TAG_PRM_PHOTOPROVERSIONE, ref photoProVersion);
            LanveNorUtility.InitLog("photoProVersion:" + photoProVersion.ToString(), true);

            uint offHeaderEnd = 8;          // TIFFヘッダ終了オフセットサイズ
            // 属性情報オフセットサイズ情報の初期化
            uint app1Length = 0;            // APP1の長さ
            uint off0thtDataEnd = 0;        // 0thIFDの終了位置（データエリアの終了位置）
            uint offExifStart = 0;          // ExifIFDの開始位置
            uint offMakerStart = 0;         // MakerNoteIFDの開始位置
            uint offMakerEnd = 0;           // MakerNoteIFDの終了位置
            uint off1thStart = 0;           // 1thIFDの開始位置
            uint off1thtDataEnd = 0;        // 1thIFDの終了位置（データエリアの終了位置）
            uint offThumbnailwStart = 0;    // サムネイル画像の開始位置
            uint offThumbnailDataEnd = 0;   // サムネイル画像の終了位置
            uint thumbnailLen = 0;          // サムネイル画像の長さ

            // 属性情報IFD情報の初期化
            Ifd ifd0th = new Ifd();
            Ifd ifd1th = new Ifd();
            Ifd ifdExif = new Ifd();
            Ifd ifdMaker = new Ifd();

            // 撮影日時を取得
            // Set Attribute date
            DateTime dateNow = DateTime.Now;
            string strTime = dateNow.ToString("yyyy:MM:dd HH:mm:ss");
            string colorSpace = "sRGB";
            param.getTagValue(EmTagID.TAG_MAKERCOLORSPACE, ref colorSpace);
            LanveNorUtility.InitLog("colorSpace:" + colorSpace, true);
            //　回転情報(TAGPARAM.PRM_base.rotate)を取得
            ushort tmpOrientation = 1;
            param.getTagValue(EmTagID.TAG_ORIENTATION, ref tmpOrientation);

            //　著作権を付加するかどうか
            ushort isSaveCopyrightChange = 0;
            param.getTagValue(EmTagID.TAG_PRM_SAVE_COPYRIGHT, ref isSaveCopyrightChange);

            makeIfd0th(
                     fileInfo,
                     strTime,
                     tmpOrientation,
                     isSaveCopyrightChange,
                     ifd0th
                     );
            LanveNorUtility.InitLog("makeIfd0th complete", true);
            makeIfd1th(fileInfo, ifd1th);
            LanveNorUtility.InitLog("makeIfd1th complete", true);

            FileIOComMakeMaker fileIOMaker = new FileIOComMakeMaker();
            // Exif作成
            fileIOMaker.makeIfdExif(
                                fileInfo,
                                strTime,
                                colorSpace,
                                (uint)image.Width,
                                (uint)image.Height,
                                ifdExif,
                                param
                                );
            LanveNorUtility.InitLog("makeIfdExif complete", true);
            if (fileInfo.FileType == EmFileType.FOVb || fileInfo.FileType == EmFileType.FOVi) {
                fileIOMaker.makeIfdNote(
                                        fileInfo,
                                        photoProVersion,
                                        colorSpace,
                                        ifdMaker,
                                        param,
                                        InfileInfo
                                        );
                LanveNorUtility.InitLog("makeIfdNote complete", true);
            }
            off0thtDataEnd = (uint)(offHeaderEnd + ifd0th.Count * 12 + 2 + 4);

            chgValueOffset(ifd0th, ref off0thtDataEnd);
            LanveNorUtility.InitLog("chgValueOffset complete", true);

            offExifStart = off0thtDataEnd;
            uint offExitDataEnd = off0thtDataEnd + (uint)(ifdExif.Count * 12 + 2 + 4);

            chgValueOffset(ifdExif, ref offExitDataEnd);
            LanveNorUtility.InitLog("chgValueOffset complete", true);

            offMakerStart = offExitDataEnd;
            offMakerEnd = offExitDataEnd + (uint)(ifdMaker.Count * 12 + 2) + 10;

            chgValueOffset(ifdMaker, ref offMakerEnd);
            LanveNorUtility.InitLog("chgValueOffset complete", true);

            off1thStart = offMakerEnd;
            LanveNorUtility.InitLog("*** Save JPEG **** off1thStart:" + off1thStart, true);

            off1thtDataEnd = offMakerEnd + (uint)(ifd1th.Count * 12 + 2 + 4 - 4 + 4);
            LanveNorUtility.InitLog("*** Save JPEG **** before chgValueOffset off1thtDataEnd:" + off1thtDataEnd, true);

            chgValueOffset(ifd1th, ref off1thtDataEnd);
            LanveNorUtility.InitLog("*** Save JPEG **** after chgValueOffset off1thtDataEnd:" + off1thtDataEnd, true);

            LanveNorUtility.InitLog("chgValueOffset complete", true);

            Image newImage=null;
            // サムネール作成
            if (image.Width > image.Height) {
                resizeImage(
                        image,
                        160,
                        120,
                        ref newImage
                        );
            }
            else if (image.Width == image.Height) {
                resizeImage(
                        image,
                        160,
                        160,
                        ref newImage
                        );
            }
            else {
                resizeImage(
                        image,
                        120,
                        160,
                        ref newImage
                        );
            }
            LanveNorUtility.InitLog("resize Thumbnail complete", true);
            byte[] thumbnailBuf = null;
            String tmpThumbnailPath = null;
            String tmpJpegPath = null;
            String strDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName ) + Const.TMP_DIRECTORY;
            tmpThumbnailPath = strDirPath + Const.TMP_THUMB_NAME;
            tmpJpegPath = strDirPath + Const.TMP_JPEG_NAME;

            newImage.Save(tmpThumbnailPath + ".bin");
            newImage.Dispose();
            newImage = null;
            newImage = Image.FromFile(tmpThumbnailPath + ".bin");
            BitmapData workBd =null;
            Bitmap workBitmap =null;
           
            IntPtr hTmpJpegPath = Marshal.StringToHGlobalUni(tmpJpegPath);
            IntPtr hTmpThumbnailPath = Marshal.StringToHGlobalUni(tmpThumbnailPath);
            BitmapData bd = null;
            try {
                bd = ((Bitmap)newImage).LockBits(
                                new Rectangle(0, 0, newImage.Width, newImage.Height),
                                ImageLockMode.ReadOnly,
                                PixelFormat.Format24bppRgb
                                );
                workBitmap = new Bitmap(newImage.Width, newImage.Height, PixelFormat.Format24bppRgb);
                workBd = workBitmap.LockBits(
                                    new Rectangle(0, 0, workBitmap.Width, workBitmap.Height),
                                    ImageLockMode.ReadWrite,
                                    workBitmap.PixelFormat
                                    );
                int pos = 0;
                int rowOffset = 0;
                Byte tmpByte = 0;
                for (int y = 0; y < bd.Height; y++) {
                    rowOffset = y * bd.Stride;
                    for (int x = 0; x < (bd.Width) * 3; x += 3) {
                        pos = rowOffset+x;

                        tmpByte = ((byte*)bd.Scan0)[pos];
                        
                        ((byte*)workBd.Scan0)[pos]=((byte*)bd.Scan0)[pos+2];
                        ((byte*)workBd.Scan0)[pos+1] = ((byte*)bd.Scan0)[pos+1];
                        ((byte*)workBd.Scan0)[pos+2] = tmpByte;

                    }
                }
                LanveNorUtility.InitLog("start thumbnail encode with HuffmanDLL", true);
                retStatus = (EmReturn)DynamicProgramLoadEncodeJpeg.dllExecuteWriteThumnail(
                                                                  hdlDortanexHuffmanDll, 
                                                                  hTmpJpegPath,
                                                                  9,
                                                                  workBd.Scan0,
                                                                  workBd.Width,
                                                                  workBd.Height,
                                                                  workBd.Stride,
                                                                  hTmpThumbnailPath);
                LanveNorUtility.InitLog("complete thumbnail encode HuffmanDLL", true); 
                ((Bitmap)newImage).UnlockBits(bd);
                workBitmap.UnlockBits(workBd);
                bd = null;
                workBd = null;
            }
            catch (Exception se) {
                LanveNorUtility.InitLog("---Exception occurred in HuffmanDLL msg:"+se.Message, true);
                if (File.Exists(tmpThumbnailPath)) {
                    File.Delete(tmpThumbnailPath);
                }
                if (File.Exists(tmpJpegPath)) {
                    File.Delete(tmpJpegPath);
                }
                ((Bitmap)newImage).UnlockBits(bd);
                bd = null;
                newImage.Dispose(); 
                Marshal.FreeHGlobal(hTmpJpegPath);
                Marshal.FreeHGlobal(hTmpThumbnailPath);
                throw se;
            }
            Marshal.FreeHGlobal(hTmpThumbnailPath);
            newImage.Dispose(); 
            newImage = null;
            workBitmap.Dispose();
            workBitmap = null;
            if (retStatus != EmReturn.OK) {
                if (File.Exists(tmpThumbnailPath)) {
                    File.Delete(tmpThumbnailPath);
                }
                if (File.Exists(tmpThumbnailPath + ".bin")) {
                    File.Delete(tmpThumbnailPath + ".bin");
                }
                if (File.Exists(tmpJpegPath)) {
                    File.Delete(tmpJpegPath);
                }
                Marshal.FreeHGlobal(hTmpJpegPath);
                if (InfileInfo.FileType == EmFileType.FOVi) {
                    InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2].FileType = EmFileType.FOVb;
                }
                return retStatus;
            }
            LanveNorUtility.InitLog("open thumbnail jpeg", true);

            using (FileStream fsr = new FileStream(tmpThumbnailPath, FileMode.Open, FileAccess.Read)) {
                thumbnailBuf = new byte[fsr.Length];
                fsr.Read(thumbnailBuf, 0, (int)fsr.Length);
            }

            LanveNorUtility.InitLog("read thumbnail complete", true);
            if (File.Exists(tmpThumbnailPath)) {
                File.Delete(tmpThumbnailPath);
            }
            if (File.Exists(tmpThumbnailPath + ".bin")) {
                File.Delete(tmpThumbnailPath + ".bin");
            }
            // Write JPEG
            try {
                bd = ((Bitmap)image).LockBits(
                                new Rectangle(0,0,image.Width,image.Height),
                                ImageLockMode.ReadOnly,
                                PixelFormat.Format24bppRgb
                                );
                byte[] tmpTarget = new byte[image.Height * bd.Stride];
                int pos = 0;
                int rowOffset = 0;
                Byte tmpByte =0;
                Stopwatch sw = new Stopwatch();
                sw.Start();
                for (int y = 0; y < bd.Height; y++) {
                    rowOffset = y * bd.Stride;
                    for (int x = 0; x < (bd.Width)*3; x += 3) {
                    
                        pos = rowOffset+x;
                    
                        tmpByte = ((byte*)bd.Scan0)[pos];
                        tmpTarget[pos] = ((byte*)bd.Scan0)[pos + 2];
                        tmpTarget[pos + 1] = ((byte*)bd.Scan0)[pos + 1];
                        tmpTarget[pos + 2] = tmpByte;
                    }
                }
                sw.Stop();
                LanveNorUtility.InitLog("BGR->RGB:" + sw.Elapsed.ToString(), true);
                IntPtr pImg = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(byte)) * tmpTarget.Length);
                Marshal.Copy(tmpTarget, 0, pImg, tmpTarget.Length);

                retStatus = (EmReturn)DynamicProgramLoadEncodeJpeg.dllExecuteWriteJPEGImage(
                                                             hdlDortanexHuffmanDll,
                                                             hTmpJpegPath,
                                                             qualityNo,
                                                             pImg,
                                                             bd.Width,
                                                             bd.Height,
                                                             bd.Stride
                                                            );
                ((Bitmap)image).UnlockBits(bd);
                bd = null;
                tmpTarget = null;
                Marshal.FreeCoTaskMem(pImg);
            }
            catch (Exception e) { 
                ((Bitmap)image).UnlockBits(bd);
                bd = null;
                image.Dispose();
                Marshal.FreeHGlobal(hTmpJpegPath);
                if (File.Exists(tmpJpegPath)) {
                    File.Delete(tmpJpegPath);
                }
                
                throw e;
                
            }
            Marshal.FreeHGlobal(hTmpJpegPath);
            if (retStatus != EmReturn.OK) {
                image.Dispose();
                if (File.Exists(tmpJpegPath)) {
                    File.Delete(tmpJpegPath);
                }
                if (InfileInfo.FileType == EmFileType.FOVi) {
                    InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2].FileType = EmFileType.FOVb;
                }
                return retStatus;
            }
            uint tmpWidth = (uint)image.Width;
            uint tmpHeight = (uint)image.Height;
            image.Dispose();
            image = null;
            thumbnailLen = 0;
            thumbnailLen = (uint)(thumbnailBuf.Length + 2);
            LanveNorUtility.InitLog("*** Save JPEG *** thumbnailLen:" + thumbnailLen.ToString(), true);
            LanveNorUtility.InitLog("*** Save JPEG *** thumbnailBuf.Length:" + thumbnailBuf.Length, true);
            offThumbnailwStart = off1thtDataEnd;
            offThumbnailDataEnd = off1thtDataEnd + thumbnailLen;
            LanveNorUtility.InitLog("*** Save JPEG *** offThumbnailwStart:" + offThumbnailwStart, true);
            LanveNorUtility.InitLog("*** Save JPEG *** offThumbnailDataEnd:" + offThumbnailDataEnd, true);
            
            app1Length = offThumbnailDataEnd + 6;
            // ifd0thのExifオフセットを修正
            ifd0th.setTagValue(
                           EmTagID.TAG_EXIF_IFD_POINTER,
                           offExifStart
                           );
            LanveNorUtility.InitLog("*** Save JPEG *** offExifStart:" + offExifStart, true);
            // ifd1thのオフセットを修正
            ifd1th.setTagValue(
                           EmTagID.TAG_JPEGINTERCHANGEFORMAT,
                           offThumbnailwStart
                           );
            LanveNorUtility.InitLog("*** Save JPEG *** offThumbnailwStart:" + offThumbnailwStart, true);
            ifd1th.setTagValue(
                           EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH,
                           thumbnailLen
                           );
            LanveNorUtility.InitLog("*** Save JPEG *** thumbnailLen:" + thumbnailLen, true);
            // IfdExif
            ifdExif.setTagValue(EmTagID.TAG_PIXELXDIMENSION, tmpWidth);
            ifdExif.setTagValue(EmTagID.TAG_PIXELYDIMENSION, tmpHeight);
            ifdExif.setTagOffet(
                        EmTagID.TAG_MAKERNOTE,
                        offMakerStart
                        );
            IfdEntry entryMakerNote = ifdExif.findIfdEntry(EmTagID.TAG_MAKERNOTE);
            entryMakerNote.valueSize = (int)(offMakerEnd - offMakerStart);
            entryMakerNote.count = (int)(offMakerEnd - offMakerStart);
            // 0.ヘッダ出力
            retStatus = writeHeader(fileWrite, app1Length, offHeaderEnd);
            // 1.IFD 0th出力・・・Tag数[2byte] + Tag数 * 12 + 次IFDオフセット[4byte]
            retStatus = writeIfd(fileWrite, ifd0th);
            // 次IFD(1th)のオフセット
            retStatus = fileWrite.writeValue(off1thStart);
            // 1.IFD 0th データ部出力
            retStatus = writeIfdData(fileWrite, ifd0th);
            // 2.IFD Exif出力・・・Tag数[2byte] + Tag数 * 12 + 次IFDオフセット[4byte]
            retStatus = writeIfd(fileWrite, ifdExif);
            uint nextIFDOffset = 0;
            retStatus = fileWrite.writeValue(nextIFDOffset);
            // 2.IFD Exif データ部出力
            retStatus = writeIfdData(fileWrite, ifdExif);
            // 3.IFD makerNote出力・・・header[10byte] + Tag数[2byte] + Tag数 * 12
            byte[] dortanex = { 0x53, 0x49, 0x47, 0x4D, 0x41, 0x00, 0x00, 0x00, 0x00, 0x03 };
            retStatus = fileWrite.writeBytes(dortanex);
            retStatus = writeIfd(fileWrite, ifdMaker);
            // 3.IFD makerNote データ部出力
            retStatus = writeIfdData(fileWrite, ifdMaker);
            // 5.IFD 1th出力・・・Tag数[2byte] + Tag数 * 12 + 次IFDオフセット[4byte]
            retStatus = writeIfd(fileWrite, ifd1th);
            retStatus = fileWrite.writeValue(nextIFDOffset);
            // 5.IFD 1th データ部出力
            retStatus = writeIfdData(fileWrite, ifd1th);
            // ThumbnailのJpegデータ　出力
            retStatus = fileWrite.writeBytes(thumbnailBuf);
            thumbnailBuf = null;
            // 6.Jpeg画像データ出力
            UInt16 iccProfileSize = 0;
            byte[] profile = null;
            switch (colorSpace) {
                case "sRGB":
                    iccProfileSize =(UInt16)(Const.ICCProfile_sRGB.Length + 16) ;
                    profile = Const.ICCProfile_sRGB;
                    break;
                case "AdobeRGB(1998)":
                    iccProfileSize = (UInt16)(Const.ICCProfile_AdobeRGB.Length + 16);
                    profile = Const.ICCProfile_AdobeRGB;
                    break;
                case "AppleRGB" :
                    iccProfileSize = (UInt16)(Const.ICCProfile_AppleRGB.Length + 16);
                    profile = Const.ICCProfile_AppleRGB;
                    break;
                case "Colormatch RGB":
                    iccProfileSize = (UInt16)(Const.ICCProfile_ColorMatchRGB.Length + 16);
                    profile = Const.ICCProfile_ColorMatchRGB;
                    break;
                case "ROMM RGB":
                    iccProfileSize = (UInt16)(Const.ICCProfile_ROMMRGB.Length + 16);
                    profile = Const.ICCProfile_ROMMRGB;
                    break;
                default :
                    iccProfileSize = (UInt16)(Const.ICCProfile_sRGB.Length + 16);
                    profile = Const.ICCProfile_sRGB;
                    break;

            }
            byte[] iccHeader = { 
                                 0xFF,0xE2, 0x0,0x0 ,   0x49, 0x43, 0x43, 0x5F, 0x50, 0x52, 0x4F, 0x46, 0x49, 0x4C, 0x45, 0x0, 0x01 ,0x01,
                                 
                               };
            byte[] tmpIccProfileSize = BitConverter.GetBytes(
                                        iccProfileSize
                                        );
            byte[]tmpGetBytes= { 
                                       tmpIccProfileSize[1],tmpIccProfileSize[0]
                                   };
                                   tmpGetBytes.CopyTo(iccHeader,2);
             
            LanveNorUtility.InitLog("ICC_Profile write pos:" + fileWrite.getPresentPosition(), true);
            retStatus = fileWrite.writeBytes(iccHeader);
            retStatus = fileWrite.writeBytes(profile);
            iccHeader = null;
            profile=null;

            byte[] readBuf=new byte[84000];
            using (FileStream fsr = new FileStream(tmpJpegPath, FileMode.Open, FileAccess.Read)) {
                int rSize = (int)fsr.Length;
               
                try {
                    byte[] wirteBuf;
                    fsr.Seek(2, SeekOrigin.Begin);    // Pointer move from SOI till DQT
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    int i = 0;
                    while (0 < rSize) {
                        if (84000 < rSize) {
                            fsr.Read(readBuf, 0, readBuf.Length);
                            retStatus = fileWrite.writeBytes(readBuf);
                            rSize -= 84000;
                        }
                        if (84000 >= rSize) {
                            wirteBuf= new byte[rSize - 2];
                            fsr.Read(wirteBuf, 0, wirteBuf.Length);
                            retStatus = fileWrite.writeBytes(wirteBuf);
                            rSize -= rSize;
                            wirteBuf = null;
                        }
                        i++;
                    }
                    sw.Stop();
                    LanveNorUtility.InitLog("+*+*+*+* CamF sw_READ_RAW_SIZE(" + 84000 + ").ElapsedMilliseconds" + sw.ElapsedMilliseconds, true);
                }
                finally {
                    readBuf = null;
                }
            }
            readBuf = null;
            if (InfileInfo.FileType == EmFileType.FOVi) {
                InfileInfo.x3fDataList[InfileInfo.x3fDataList.Count / 2].FileType = EmFileType.FOVb;
            }
            LanveNorUtility.InitLog("complete saveJpgContent", true);
            return retStatus;
        }


        // JFIFのヘッダの全形を削除
        private Byte[] removeJFIF(MemoryStream ms) {
            Byte[] originalArray = ms.ToArray();
            Byte[] transformedArray = new Byte[originalArray.Length - 18];

            Buffer.BlockCopy(originalArray, 0, transformedArray, 0, 2);
            Buffer.BlockCopy(originalArray, 20, transformedArray, 2, originalArray.Length - 20);

            return transformedArray;
        }


        // IfdのTABLEを作成
        private void makeIfd0th(
                            ImageFileInfo fileInfo,
                            String strTime,
                            ushort usExifRotate,
                            ushort usCopyrightSave,
                            Ifd ifd
                            ) {

            // IFDの作成
            // 1. Makeの追加
            IfdEntry entry = null;
            if (fileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.TAG_PROP_CAMMANUF)) {
                entry = new IfdEntry(fileInfo.IfdInfo.list[(uint)EmTagID.TAG_PROP_CAMMANUF]);
                entry.tagId = (uint)EmTagID.TAG_MAKE;
                ifd.addEntry(entry);
            }
            else if (fileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.TAG_MAKE)) {
                entry = new IfdEntry(fileInfo.IfdInfo.list[(uint)EmTagID.TAG_MAKE]);
                entry.tagId = (uint)EmTagID.TAG_MAKE;
                ifd.addEntry(entry);
            }
            LanveNorUtility.InitLog("TAG_MAKE complete", true);
            // 2. Modelの追加
            if (fileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.TAG_PROP_CAMMODEL)) {
                entry = new IfdEntry(fileInfo.IfdInfo.list[(uint)EmTagID.TAG_PROP_CAMMODEL]);
                entry.tagId = (uint)EmTagID.TAG_MODEL;
                ifd.addEntry(entry);
            }
            else if (fileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.TAG_MODEL)) {
                entry = new IfdEntry(fileInfo.IfdInfo.list[(uint)EmTagID.TAG_MODEL]);
                entry.tagId = (uint)EmTagID.TAG_MODEL;
                ifd.addEntry(entry);
            }

            LanveNorUtility.InitLog("TAG_MODEL complete", true);
            // 3. Orientation タグ値(0thIFD)
            entry = new IfdEntry();
            ushort tmpUshort = usExifRotate;
            
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.fieldType=EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_ORIENTATION;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_ORIENTATION complete", true);
            // 4. XResolution (180/1)
            entry = new IfdEntry();
            uint tmpUint = 180;
            entry.Value.Add(tmpUint);
            tmpUint = 1;
            entry.Value.Add(tmpUint);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_XRESOLUTION;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_XRESOLUTION complete", true);
            // 5. YResolution (180/1)
            entry = new IfdEntry();
            tmpUint = 180;
            entry.Value.Add(tmpUint);
            tmpUint = 1;
            entry.Value.Add(tmpUint);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_YRESOLUTION;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_YRESOLUTION complete", true);
            // 6. ResolutionUnit（エクセルファイルの通りに設定） (2bytes)
            entry = new IfdEntry();
            tmpUshort = 2;
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_RESOLUTIONUNIT;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_RESOLUTION complete", true);
            // 7. アプリケーション名の書き込み
            entry = new IfdEntry();
#if __MACOS__
            string shortVersionString = (string)(Foundation.NSString)Foundation.NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString");
#else
            string shortVersionString = System.Windows.Forms.Application.ProductVersion;
#endif
            LanveNorUtility.InitLog("version:" + shortVersionString,true);
            var versionList = shortVersionString.Split(new string[] { "." }, StringSplitOptions.None);
            string strSoftware ;
            if (3 > versionList.Length || 
               String.IsNullOrEmpty(versionList[0]) || 
               String.IsNullOrEmpty(versionList[1]) || 
               String.IsNullOrEmpty(versionList[2])) {
                strSoftware = "DORTANEX Photo Pro 6.2.0";
            }
            else {
                strSoftware = "DORTANEX Photo Pro " + versionList[0] + "." + versionList[1] + "." + versionList[2];
            }

            entry.Value.Add(strSoftware);
            entry.count = strSoftware.Length + 1;
            if ( entry.count > 4) {
                entry.valueSize = entry.count;
            }
            else {
                entry.valueSize = 0; 
            }
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (uint)EmTagID.TAG_SOFTWARE;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_SOFTWARE complete", true);
            // 8. 日付タグの追加
            entry = new IfdEntry();
            entry.Value.Add(strTime);
            entry.count = strTime.Length + 1;
            if (entry.count > 4) {
                entry.valueSize = entry.count;
            }
            else {
                entry.valueSize = 0;
            }
            entry.fieldType = EmFieldType.ASCII;
            entry.tagId = (uint)EmTagID.TAG_DATETIME;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_DATETIME complete", true);
            // 9. TAG_YCBCRPOSITIONING (CoSiting)
            entry = new IfdEntry();
            tmpUshort = 2;
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_YCBCRPOSITIONING;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_YCBCRPOSITIONING complete", true);
            // 10. COPYRIGHTの追加
            entry = new IfdEntry();
            if (FileIOUtility.IsCopyrightSave(fileInfo, usCopyrightSave, ref entry)) {
                ifd.addEntry(entry);
            }
            // 11. Artistの追加
            entry = new IfdEntry();
            if (FileIOUtility.IsArtistSave(fileInfo, usCopyrightSave, ref entry)) {
                ifd.addEntry(entry);
            }
            // 12. EXIF_IFD_POINTOR のタグを追加
            entry = new IfdEntry();
            tmpUint = 0;
            entry.Value.Add(tmpUint);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_EXIF_IFD_POINTER;
            ifd.addEntry(entry);
            LanveNorUtility.InitLog("TAG_EXIF_IFD_POINTER complete", true);
        }

        // IfdのTABLEを作成
        private void makeIfd1th(ImageFileInfo fileInfo, Ifd ifd) {
            // IFDの作成
            IfdEntry entry = null;
            // 13. COMPRESSIONのタグを追加
            entry = new IfdEntry();
            ushort tmpUshort = 6;
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_COMPRESSION;
            ifd.addEntry(entry);
            // 14. XResolution (180/1)
            entry = new IfdEntry();
            uint tmpUint = 180;
            entry.Value.Add(tmpUint);
            tmpUint = 1;
            entry.Value.Add(tmpUint);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_XRESOLUTION;
            ifd.addEntry(entry);
            // 14. YResolution (180/1)
            entry = new IfdEntry();
            tmpUint = 180;
            entry.Value.Add(tmpUint);
            tmpUint = 1;
            entry.Value.Add(tmpUint);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_YRESOLUTION;
            ifd.addEntry(entry);
            // 15. ResolutionUnit（MakerNoteの保存単位は(1)ではなく、(2)） (2bytes)
            entry = new IfdEntry();
            tmpUshort = 2;
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_RESOLUTIONUNIT;
            ifd.addEntry(entry);
            // 16. JPEGInterchangeFormat (0)
            entry = new IfdEntry();
            uint tmpUint0 = 0;
            entry.Value.Add(tmpUint0);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMAT;
            ifd.addEntry(entry);
            // 17. JPEGInterchangeFormatLength (0)
            entry = new IfdEntry();
            tmpUint0 = 0;
            entry.Value.Add(tmpUint0);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH;
            ifd.addEntry(entry);
            // 18. YCbCrPositioning (CoSiting)
            entry = new IfdEntry();
            tmpUshort = 2;
            entry.Value.Add(tmpUshort);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_YCBCRPOSITIONING;
            ifd.addEntry(entry);
        }

        // Tag0x0004XXXXの追加
        private void makeIfdInt(ImageFileInfo fileInfo, Ifd ifd) {
            foreach (KeyValuePair<uint, IfdEntry> pair in fileInfo.IfdInfo.list) {
                IfdEntry entry = pair.Value;
                if ((entry.tagId & (uint)EmTagKind.TAG_KIND_MASK) == (uint)EmTagKind.TAG_KIND_INTE) {
                    IfdEntry entry1 = new IfdEntry();
                    entry1.tagId = entry.tagId;
                    entry1.fieldType = entry.fieldType;
                    entry1.count = entry.count;
                    foreach (var item in entry.Value) {
                        entry1.Value.Add(item);
                    }
                    entry1.valueOffset = entry.valueOffset;
                    entry1.valueSize = entry.valueSize;
                    ifd.addEntry(entry1);
                }
            }
        }


        // valueOffsetを更新する(各IFDの最終位置を基に計算)
        public void chgValueOffset(Ifd ifd, ref uint offsetEnd) {

            foreach (KeyValuePair<uint, IfdEntry> pair in ifd.list) {
                IfdEntry entry = pair.Value;
                // データタグのみ(MakerNoteタグを除外)
                // entry.valueSizeはentry.fieldTypeを考慮したサイズがあらかじめ入っている
                if ((entry.valueSize != 0) && (entry.tagId != (uint)EmTagID.TAG_MAKERNOTE)) {
                    entry.valueOffset = offsetEnd;
                    offsetEnd += (uint)entry.valueSize;
                    if (entry.fieldType == EmFieldType.ASCII) {
                        offsetEnd += 1;
                    }
                }
            }
        }

        // ヘッダ部を出力
        private EmReturn writeHeader(FileIOReadWrite fileWrite, uint app1Length, uint ifdOffset) {
            ushort App1Length = (ushort)app1Length;

            byte[] SOIMarker = { 0xff, 0xd8 };          // SOI(Start of Image data marker)
            byte[] app1Marker = { 0xff, 0xe1 };         // APP1マーカー
            byte[] exifHeader = { 0x45, 0x78, 0x69, 0x66, 0x00, 0x00 };
            byte[] byteOrderLittle = { 0x49, 0x49 };
            byte[] tiffMagicNO = { 0x2a, 0x00 };

            fileWrite.writeBytes(SOIMarker);
            fileWrite.writeBytes(app1Marker);
            byte[] tmpApp1Length = BitConverter.GetBytes(
                                                        App1Length
                                                        );
            byte[] tmpApp1Tmp = { tmpApp1Length[1], tmpApp1Length[0]};
            fileWrite.writeBytes(tmpApp1Tmp);
            fileWrite.writeBytes(exifHeader);
            fileWrite.writeBytes(byteOrderLittle);
            fileWrite.writeBytes(tiffMagicNO);

            return fileWrite.writeValue(ifdOffset);
        }

        // Ifd出力
        public EmReturn writeIfd(FileIOReadWrite fileWrite, Ifd ifd) {
            EmReturn status = EmReturn.OK;

            // Tag数書き出し
            ushort numSize = (ushort)ifd.Count;
            status = fileWrite.writeValue(numSize);

            // Tag情報(12byte)書き込み
            foreach (KeyValuePair<uint, IfdEntry> pair in ifd.list) {
                IfdEntry entry = pair.Value;
                ushort tagId = (ushort)entry.tagId;
                status = fileWrite.writeValue(tagId);

                ushort type = (ushort)(int)entry.fieldType;
                status = fileWrite.writeValue(type);

                uint count = (uint)entry.count;
                status = fileWrite.writeValue(count);
                switch (entry.fieldType) {
                    case EmFieldType.ASCII:
                    case EmFieldType.UNICODE:
                        status = writeIfdACSII(fileWrite, entry);
                        break;
                    case EmFieldType.BYTE:
                    case EmFieldType.SBYTE:
                        status = writeIfdBYTE(fileWrite, entry);
                        break;
                    case EmFieldType.DFLOAT:
                        status = writeIfdDFLOAT(fileWrite, entry);
                        break;
                    case EmFieldType.FLOAT:
                        status = writeIfdFLOAT(fileWrite, entry);
                        break;
                    case EmFieldType.LONG:
                        status = writeIfdLONG(fileWrite, entry);
                        break;
                    case EmFieldType.RATIONAL:
                        status = writeIfdLONG(fileWrite, entry);
                        break;
                    case EmFieldType.SHORT:
                        status = writeIfdSHORT(fileWrite, entry);
                        break;
                    case EmFieldType.SLONG:
                        status = writeIfdSLONG(fileWrite, entry);
                        break;
                    case EmFieldType.SRATIONAL:
                        status = writeIfdSRATIONALG(fileWrite, entry);
                        break;
                    case EmFieldType.SSHORT:
                        status = writeIfdSSHORT(fileWrite, entry);
                        break;
                    case EmFieldType.UNDEFINED:
                        status = writeIfdUNDEFINED(fileWrite, entry);
                        break;
                    default:
                        return EmReturn.NG;
                }
            }

            return status;
        }

        // ascii形式のIFD要素を書く
        private EmReturn writeIfdACSII(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                String tmpString = (string)entry.Value[0];
                byte[] tmpWriteBuf = System.Text.Encoding.ASCII.GetBytes(tmpString);   // 4Byteになる文字列
                byte[] writeBuf = new byte[4];
                for (int i = 0; i < tmpWriteBuf.Length; i++) {
                    writeBuf[i] = tmpWriteBuf[i];
                }
                return fileWrite.writeBytes(writeBuf);
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // byte形式のIFD要素を書く
        private EmReturn writeIfdBYTE(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                byte[] array = new byte[entry.Value.Count];
                for (int i = 0; i < array.Length; i++) {
                    array[i] = (Byte)entry.Value[i];
                }
                byte[] buff = new byte[4];
                for (int i = 0; i < array.Length; i++) {
                    buff[i] = array[i];
                }
                return fileWrite.writeBytes(buff);
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // cdouble形式のIFD要素を書く
        private EmReturn writeIfdDFLOAT(FileIOReadWrite fileWrite, IfdEntry entry) {
            uint offsetAddress = entry.valueOffset;
            return fileWrite.writeValue(offsetAddress);
        }

        // float形式のIFD要素を書く
        private EmReturn writeIfdFLOAT(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                byte[] buff = BitConverter.GetBytes((float)entry.Value[0]);
                return fileWrite.writeBytes(buff);
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // long形式のIFD要素を書く
        private EmReturn writeIfdLONG(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                byte[] buff = BitConverter.GetBytes((uint)entry.Value[0]);
                fileWrite.swap(buff);
                return (fileWrite.writeBytes(buff));
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // rational形式のIFD要素を書く
        private EmReturn writeIfdRATIONAL(FileIOReadWrite fileWrite, IfdEntry entry) {
            uint offsetAddress = entry.valueOffset;
            return fileWrite.writeValue(offsetAddress);
        }

        // short形式のIFD要素を書く
        private EmReturn writeIfdSHORT(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn retValue = EmReturn.OK;
            if (entry.valueSize == 0) {
                if (entry.count == 1) {
                    ushort tmpUshort = (ushort)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpUshort);

                    tmpUshort = 0;
                    retValue = fileWrite.writeValue(tmpUshort);
                }
                else {
                    ushort tmpUshort = (ushort)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpUshort);

                    tmpUshort = (ushort)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpUshort);
                }
            }
            else {
                uint offsetAddress = entry.valueOffset;
                retValue = fileWrite.writeValue(offsetAddress);
            }

            return retValue;
        }

        // slong形式のIFD要素を書く
        private EmReturn writeIfdSLONG(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                int tmpInt = (int)entry.Value[0];
                return fileWrite.writeValue(tmpInt);
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // srational形式のIFD要素を書く
        private EmReturn writeIfdSRATIONALG(FileIOReadWrite fileWrite, IfdEntry entry) {
            uint offsetAddress = entry.valueOffset;
            return fileWrite.writeValue(offsetAddress);
        }

        // sshort形式のIFD要素を書く
        private EmReturn writeIfdSSHORT(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn retValue = EmReturn.OK;
            if (entry.valueSize == 0) {
                if (entry.count == 1) {
                    short tmpShort = (short)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpShort);

                    tmpShort = 0;
                    retValue = fileWrite.writeValue(tmpShort);
                }
                else {
                    short tmpShort = (short)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpShort);

                    tmpShort = (short)entry.Value[0];
                    retValue = fileWrite.writeValue(tmpShort);
                }
            }
            else {
                uint offsetAddress = entry.valueOffset;
                retValue = fileWrite.writeValue(offsetAddress);
            }

            return retValue;
        }

        // undefined形式のIFD要素を書く
        private EmReturn writeIfdUNDEFINED(FileIOReadWrite fileWrite, IfdEntry entry) {
            if (entry.valueSize == 0) {
                byte[] array = new byte[entry.Value.Count];
                for (int i = 0; i < array.Length; i++) {
                    array[i] = (Byte)entry.Value[i];
                }
                byte[] buff = new byte[4];
                for (int i = 0; i < array.Length; i++) {
                    buff[i] = array[i];
                }
                return fileWrite.writeBytes(buff);
            }
            else {
                uint offsetAddress = entry.valueOffset;
                return fileWrite.writeValue(offsetAddress);
            }
        }

        // IFDのデータ部(valueSize != 0を書く)
        public EmReturn writeIfdData(FileIOReadWrite fileWrite, Ifd ifd) {
            EmReturn status = EmReturn.OK;

            foreach (KeyValuePair<uint, IfdEntry> pair in ifd.list) {
                IfdEntry entry = pair.Value;
                // データタグのみ(MakerNoteタグを除外)
                // entry.valueSizeはentry.fieldTypeを考慮したサイズ
                if ((entry.valueSize != 0) && (entry.tagId != (uint)EmTagID.TAG_MAKERNOTE)) {
                    switch (entry.fieldType) {
                        case EmFieldType.ASCII:
                            status = writeIfdDataACSII(fileWrite, entry);
                            break;
                        case EmFieldType.BYTE:
                        case EmFieldType.SBYTE:
                            status = writeIfdDataBYTE(fileWrite, entry);
                            break;
                        case EmFieldType.DFLOAT:
                            status = writeIfdDataDFLOAT(fileWrite, entry);
                            break;
                        case EmFieldType.FLOAT:
                            status = writeIfdDataFLOAT(fileWrite, entry);
                            break;
                        case EmFieldType.LONG:
                            status = writeIfdDataLONG(fileWrite, entry);
                            break;
                        case EmFieldType.RATIONAL:
                            status = writeIfdDataRATIONAL(fileWrite, entry);
                            break;
                        case EmFieldType.SHORT:
                            status = writeIfdDataSHORT(fileWrite, entry);
                            break;
                        case EmFieldType.SLONG:
                            status = writeIfdDataSLONG(fileWrite, entry);
                            break;
                        case EmFieldType.SRATIONAL:
                            status = writeIfdDataSRATIONALG(fileWrite, entry);
                            break;
                        case EmFieldType.SSHORT:
                            status = writeIfdDataSSHORT(fileWrite, entry);
                            break;
                        case EmFieldType.UNDEFINED:
                            status = writeIfdDataUNDEFINED(fileWrite, entry);
                            break;
                        default:
                            return EmReturn.NG;
                    }
                }
            }

            return status;
        }

        // ascii形式のデータ部を書く
        private EmReturn writeIfdDataACSII(FileIOReadWrite fileWrite, IfdEntry entry) {
            String tmpString = (string)entry.Value[0];
            byte[] tmpWriteBuf = System.Text.Encoding.ASCII.GetBytes(tmpString);   // 4Byteではない文字列

            byte[] writeBuf = new byte[entry.count];
            for (int i = 0; i < writeBuf.Length; i++) {
                writeBuf[i] = 0;
            }

            for (int i = 0; i < tmpWriteBuf.Length; i++) {
                writeBuf[i] = tmpWriteBuf[i];
            }

            if (entry.valueSize == 0) {
                return fileWrite.writeBytes(writeBuf);
            }
            else {
                fileWrite.writeBytes(writeBuf);
                byte[] endCode = Enumerable.Repeat<byte>(0x00, 1).ToArray();   // 終止文字
                return fileWrite.writeBytes(endCode);
            }
        }

        // byte形式のデータ部を書く
        private EmReturn writeIfdDataBYTE(FileIOReadWrite fileWrite, IfdEntry entry) {
            byte[] array = new byte[entry.Value.Count];
            int i = 0;

            foreach (var item in entry.Value) {
                array[i] = (Byte)entry.Value[i];
                i++;
            }

            byte[] writeBuf = new byte[entry.count];
            for (int j = 0; j < writeBuf.Length; j++) {
                writeBuf[j] = 0x00;
            }

            for (int j = 0; j < array.Length; j++) {
                writeBuf[j] = array[j];
            }

            return fileWrite.writeBytes(writeBuf);
        }

        // cdouble形式のデータ部を書く
        private EmReturn writeIfdDataDFLOAT(FileIOReadWrite fileWrite, IfdEntry entry) {
            byte[] buff = BitConverter.GetBytes((double)entry.Value[0]);
            fileWrite.swap(buff);
            return fileWrite.writeBytes(buff);
        }

        // float形式のデータ部を書く
        private EmReturn writeIfdDataFLOAT(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {
                byte[] buff = BitConverter.GetBytes((float)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // long形式のデータ部を書く
        private EmReturn writeIfdDataLONG(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {

                byte[] buff = BitConverter.GetBytes((uint)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // rational形式のデータ部を書く
        private EmReturn writeIfdDataRATIONAL(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {

                byte[] buff = BitConverter.GetBytes((uint)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // short形式のデータ部を書く
        private EmReturn writeIfdDataSHORT(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {

                byte[] buff = BitConverter.GetBytes((ushort)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }


        // slong形式のデータ部を書く
        private EmReturn writeIfdDataSLONG(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {
                byte[] buff = BitConverter.GetBytes((int)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // srational形式のデータ部を書く
        private EmReturn writeIfdDataSRATIONALG(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {
                byte[] buff = BitConverter.GetBytes((int)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // sshort形式のデータ部を書く
        private EmReturn writeIfdDataSSHORT(FileIOReadWrite fileWrite, IfdEntry entry) {
            EmReturn status = EmReturn.OK;

            foreach (var item in entry.Value) {

                byte[] buff = BitConverter.GetBytes((short)item);
                fileWrite.swap(buff);
                status = fileWrite.writeBytes(buff);
            }
            return status;
        }

        // undefined形式のデータ部を書く
        private EmReturn writeIfdDataUNDEFINED(FileIOReadWrite fileWrite, IfdEntry entry) {
            byte[] array = new byte[entry.Value.Count];

            for (int i = 0; i < array.Length; i++) {
                array[i] = (Byte)entry.Value[i];
            }

            return fileWrite.writeBytes(array);
        }
    }
}
