using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Reflection;
using LanveNor.Common;

namespace LanveNor.Manager.FileIOManager
{
    public class FileIOTifImage
    {
        #region 定数

        private const int H_LIMIT_WIDTH = 5424;
        private const int H_LIMIT_HEIGHT = 3616;
        private const int V_LIMIT_WIDTH = 3616;
        private const int V_LIMIT_HEIGHT = 5424;
        #endregion

        /// <summary>
        /// ＴＩＦＦ画像データの現像用データを取得
        /// </summary>
        /// <param name="fileInfo">Tiff画像情報</param>
        /// <param name="image">画像データ</param>
        /// <returns>処理結果</returns>
        public EmReturn readTifImage(ImageFileInfo fileInfo, ref Image image)
        {
            string nsImage = null;
            try
            {
                LanveNorUtility.garbageCollect();

                using (FileStream stream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    byte[] BITMAPFILEHEADER = new byte[54];
                    BITMAPFILEHEADER[0] = 0x42;	//このままコピーできるように
                    BITMAPFILEHEADER[1] = 0x4d;

                    ushort bitsPerSample = (ushort)0;
                    fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bitsPerSample);

                    ushort w = 0;
                    ushort h = 0;
                    fileInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref w);
                    fileInfo.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref h);
                    ushort samplesPerPixel = 0;
                    fileInfo.getTagValue(EmTagID.TAG_SAMPLESPERPIXEL, ref samplesPerPixel);
                    int work = w * h * samplesPerPixel;
                    uint bytesCount = 0;
                    fileInfo.getTagValue(EmTagID.TAG_STRIPBYTECOUNTS, ref bytesCount);
                    if (work != bytesCount && bitsPerSample != 16)   // LZWの時 bytesCountが非圧縮時のサイズにならない
                    {
                        // TiffファイルをFromStreamで直接取得できる場合は、直接取得
                        using (Image srcImage = Image.FromStream(stream))
                        {
                            image = new Bitmap(srcImage);
                        }
                        return EmReturn.OK;
                    }

                    System.BitConverter.GetBytes(work).CopyTo(BITMAPFILEHEADER, 2);
                    System.BitConverter.GetBytes(54).CopyTo(BITMAPFILEHEADER, 10);
                    System.BitConverter.GetBytes(40).CopyTo(BITMAPFILEHEADER, 14);
                    System.BitConverter.GetBytes((int)w).CopyTo(BITMAPFILEHEADER, 18);
                    // BMPの定義は画像が上下逆だがTiffは正位置なのでここで反転しておく
                    System.BitConverter.GetBytes(h * -1).CopyTo(BITMAPFILEHEADER, 22);
                    System.BitConverter.GetBytes((ushort)1).CopyTo(BITMAPFILEHEADER, 26);
                    System.BitConverter.GetBytes((ushort)(samplesPerPixel * 8)).CopyTo(BITMAPFILEHEADER, 28);
                    uint imageOffset = 0;
                    fileInfo.getTagValue(EmTagID.TAG_STRIPOFFSETS, ref imageOffset);
                    stream.Seek(imageOffset, SeekOrigin.Begin);
                    byte[] ret = null;
                    if (IntPtr.Size != 4)
                    {
                        // 画像サイズとデータサイズ単位がbyte -> 24ビット単位に 
                        if (bitsPerSample != 16)
                        {
                            ret = new byte[bytesCount + 54];
                            BITMAPFILEHEADER.CopyTo(ret, 0);
                            stream.Read(ret, 54, (int)bytesCount);
                        }
                        else
                        {
                            ret = new byte[bytesCount];
                            stream.Read(ret, 0, (int)bytesCount);
                        }

                        // 16bit対応機種はサムネイルが16ビットで生成されて織るので8ビットに変更
                        byte wbyte = 0;
                        int idx2 = 0;
                        int rowoffset = 0;
                        int stride = (w * samplesPerPixel + 3) & ~3;
                        ImageConverter converter = new ImageConverter();
                        if (bitsPerSample != 16)
                        {
                            byte[] bmp = new byte[54 + stride * h];
                            BITMAPFILEHEADER.CopyTo(bmp, 0);
                            for (int i = 0; i < h; i++)
                            {
                                rowoffset = i * w;
                                for (int j = 0; j < w; j++)
                                {
                                    // オフセット
                                    idx2 = rowoffset + j;
                                    // RGB -> BGR
                                    bmp[54 + i * stride + j * samplesPerPixel] = ret[54 + idx2 * samplesPerPixel + 2];
                                    bmp[54 + i * stride + j * samplesPerPixel + 1] = ret[54 + idx2 * samplesPerPixel + 1];
                                    bmp[54 + i * stride + j * samplesPerPixel + 2] = ret[54 + idx2 * samplesPerPixel];
                                }
                            }
                            MemoryStream ms = new MemoryStream(bmp);
                            // 変更前１０.４は新規画像を作成するようにしておく
                            image = Image.FromStream(ms);
                        }
                        else
                        {
                            byte[] work2 = new byte[54 + stride * h];
                            BITMAPFILEHEADER.CopyTo(work2, 0);
                            bool breakFlag = false;
                            for (int i = 0; i < h; i++)
                            {
                                rowoffset = i * w;
                                for (int j = 0; j < w; j++)
                                {
                                    // オフセット
                                    idx2 = rowoffset + j;
                                    if (54 + i * w + j * 6 == ret.Length)
                                    {
                                        breakFlag = true;
                                        break;
                                    }
                                    // RGB -> BGR
                                    wbyte = ret[idx2 * 6 + 1];
                                    work2[54 + i * stride + j * 3] = ret[idx2 * 6 + 5];
                                    work2[54 + i * stride + j * 3 + 1] = ret[idx2 * 6 + 3];
                                    work2[54 + i * stride + j * 3 + 2] = wbyte;
                                }
                                if (breakFlag == true)
                                {
                                    break;
                                }
                            }
                            ret = null;
                            LanveNorUtility.garbageCollect();
                            MemoryStream ms = new MemoryStream(work2);
                            // 変更前１０.４は新規画像を作成するようにしておく
                            image = Image.FromStream(ms);
                            work2 = null;
                        }
                    }
                    ret = null;
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName, null);
            }
            LanveNorUtility.garbageCollect();


            try
            {
                // スタックオーバーフローを起こしたので使用しない
                if (IntPtr.Size == 4)
                {
                    if (nsImage != null)
                    {
                        // macでの取得方法
                        using (FileStream stream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                        {
                            image = Image.FromStream(stream);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName, null);
            }
            return EmReturn.OK;

        }

#if __MACOS__
        /// <summary>
        /// ＴＩＦＦ画像データの現像用データを取得(Mac)
        /// </summary>
        /// <param name="fileInfo">Tiff画像情報</param>
        /// <param name="image">画像データ</param>
        /// <returns>処理結果</returns>
        public EmReturn readTifImageForMac(ImageFileInfo fileInfo, ref AppKit.NSImage image)
        {
            try
            {
                LanveNorUtility.garbageCollect();

                // macでの取得方法
                using (FileStream stream = new FileStream(fileInfo.FileName, FileMode.Open, FileAccess.Read))
                {
                    image = AppKit.NSImage.FromStream(stream);
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorUtility.garbageCollect();
                LanveNorException.throwDortanexException(ex, fileInfo.FileName, null);
            }
            LanveNorUtility.garbageCollect();

            return EmReturn.OK;
        }
#endif

        /// <summary>
        /// ＴＩＦＦ画像データを取得する
        /// </summary>
        /// <param name="fileName">ファイル名。フルパスであること。</param>
        /// <param name="image">画像。ここに取得物件を格納する。</param>
        /// <returns>処理結果</returns>
        [System.Diagnostics.DebuggerHidden]
        public unsafe EmReturn readTifThumbnail(string fileName, ref Image image)
        {
            EmReturn ret = EmReturn.OK;
            uint imageOffset = 0;
            uint imageLength = 0;
            byte[] thumbnailImage = null;

            ImageFileInfo fileInfo = new ImageFileInfo();
            // ヘッダ読み込む
            ret = FileIOUtility.readFileInfoStatic(fileName, fileInfo, EmFileType.TIFF);
            if (EmReturn.OK != ret)
            {
                return ret;
            }

            // DNGはサムネイルの情報が外部にあるのでサムネイルの情報を再取得する
            // （回転情報はそのままで）
            try
            {
                FileIOUtility.getThumbnailImageAdr(fileName, ref imageOffset, ref imageLength, EmFileType.TIFF);

                LanveNorUtility.Log("TIFF thumb startOffset:" + imageOffset.ToString() + " length:" + imageLength.ToString());

                IfdEntry thumb = new IfdEntry();
                thumb = fileInfo.fineIfdEntry(EmTagID.TAG_1TH_STRIPOFFSETS);
                if (null == thumb || 1 < thumb.count)
                {
                    imageLength = 0;
                }

                if (0 < imageLength)
                {
                    thumbnailImage = new byte[imageLength];
                    FileIOReadWrite io = new FileIOReadWrite();
                    ret = io.openRead(fileName);
                    ret = io.readBytes(imageOffset, ref thumbnailImage);
                    io.close();
                    if (EmReturn.OK == ret)
                    {
                        byte[] BITMAPFILEHEADER = new byte[54 + thumbnailImage.Length];
                        BITMAPFILEHEADER[0] = 0x42;	//このままコピーできるように
                        BITMAPFILEHEADER[1] = 0x4d;

                        ushort work = 0;
                        fileInfo.getTagValue(EmTagID.TAG_1TH_IMAGEWIDTH, ref work);
                        int width = work;

                        System.BitConverter.GetBytes((int)work).CopyTo(BITMAPFILEHEADER, 18);
                        fileInfo.getTagValue(EmTagID.TAG_1TH_IMAGELENGTH, ref work);
                        int height = work;
                        System.BitConverter.GetBytes(height).CopyTo(BITMAPFILEHEADER, 22);

                        work = 160 * 120 * 3 + 54;	//データサイズ + ファイルヘッダ
                        System.BitConverter.GetBytes((int)work).CopyTo(BITMAPFILEHEADER, 2);

                        System.BitConverter.GetBytes(40).CopyTo(BITMAPFILEHEADER, 14);
                        System.BitConverter.GetBytes((ushort)1).CopyTo(BITMAPFILEHEADER, 26);
                        System.BitConverter.GetBytes((ushort)24).CopyTo(BITMAPFILEHEADER, 28);

                        System.BitConverter.GetBytes((ushort)54).CopyTo(BITMAPFILEHEADER, 10);

                        int lineNo = Math.Abs(height);
                        if (0 >= width || 0 >= lineNo || (long)width * 3 > thumbnailImage.Length / lineNo)
                        {
                            throw new InvalidDataException("Thumbnail size does not match thumbnail data length");
                        }
                        int widthByteCount = thumbnailImage.Length / lineNo;

                        GCHandle gch = default(GCHandle);

                        gch = GCHandle.Alloc(thumbnailImage, GCHandleType.Pinned);
                        IntPtr pPos = gch.AddrOfPinnedObject();

                        byte* ptr = (byte*)pPos.ToPointer();
                            for (int j = 0; j < lineNo; j++)
                            {
                                int rowoffset = widthByteCount * j;
                                for (int i = rowoffset + width * 3 - 3; i >= rowoffset; i -= 3)
                                {
                                    byte temp = ptr[i + 2];
                                    ptr[i + 2] = ptr[i];
                                    ptr[i] = temp;
                                }
                            }
                        if (gch.IsAllocated)
                        {
                            gch.Free();
                        }

                        thumbnailImage.CopyTo(BITMAPFILEHEADER, 54);

                        image = new Bitmap(width, height, PixelFormat.Format24bppRgb);

                        BitmapData imageData = (image as Bitmap).LockBits(
                                                    new Rectangle(0, 0, width, height),
                                                    ImageLockMode.ReadWrite,
                                                    PixelFormat.Format24bppRgb
                        );
                        
                        for (int i = 0; i < height; i++)
                        {
                            Marshal.Copy(BITMAPFILEHEADER, width * i * 3 + 54, imageData.Scan0 + (imageData.Stride * i), width * 3);
                        }
                        (image as Bitmap).UnlockBits(imageData);

                        thumbnailImage = null;
                        BITMAPFILEHEADER = null;
                        fileInfo = null;

                        LanveNorUtility.garbageCollect();
                        return EmReturn.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                LanveNorUtility.garbageCollect();
                LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                LanveNorException.throwDortanexException(ex, fileName);
            }

            int width1 = 0;
            int height1 = 0;            
            int isSizeChange = 0;
            int widthThumbnail = 0;
            int heightThumbnail = 0;
            FileIOUtility.getThumbnailImageRatioInformation(fileName, EmFileType.TIFF,
                ref widthThumbnail, ref heightThumbnail);
            if (widthThumbnail == 0 || heightThumbnail == 0)
            {
                Image workImage = null;
                try
                {
                    workImage = Image.FromFile(fileName);
                    widthThumbnail = workImage.Width;
                    heightThumbnail = workImage.Height;
                    workImage.Dispose();
                    workImage = null;
                }
                catch (Exception ex)
                {
                    LanveNorUtility.Log("--Exception occurred msg:" + ex.Message);
                }
                finally
                {
                    if (null != workImage)
                    {
                        workImage.Dispose();
                        workImage = null;
                    }
                }
            }
            else
            {
                // a7rm3ファームバグ対応（52MP以上はサムネイル生成できないが、ヘッダ情報はそのまま残っているため、
                //            イメージが欠けているのをサムネイルを作成できない場合に縦横調整する
                ushort bpsTiff = 8;
                fileInfo.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref bpsTiff);
                ushort brirerel = (ushort)(bpsTiff / 8 * 3);

                if (widthThumbnail * heightThumbnail * brirerel >= 180000000) //なるべくサムネイルが作られるようになるように。(52MP相当の場合は180MB)
                {
                    //x,yは回転していない時の値設定している前提
                    //縦は調整で鈍る画質なのでなるべく回転させない
                    if (widthThumbnail >= heightThumbnail)
                    {
                        isSizeChange = 1;
                    }
                    else
                    {
                        isSizeChange = 2;
                    }
                }
            }

            FileIOUtility.calculationThumbnailImageRatio(160, widthThumbnail, heightThumbnail,
                ref width1, ref height1, false);
            Image tempImageForThumb = null;
            LanveNorUtility.garbageCollect();

            int cnt = 0;
            for (cnt = 0; cnt < 3; cnt++)
            {
                try
                {
                    if (0 == isSizeChange) // サイズ変更・回転なし
                    {
                        FileIOTifImage io = new FileIOTifImage();
                        io.readTifImage(fileInfo, ref tempImageForThumb);
                        if (null == tempImageForThumb)
                        {
                            LanveNorUtility.Log("Could not create tempImageForThumb");
                            return EmReturn.NG;
                        }
                        image = new Bitmap(tempImageForThumb, width1, height1);
                        break;
                    }
                    else
                    {
                        if (2 == isSizeChange) // サイズ変更・回転あり（１バイト）  ※基本、垂直に構えている時
                        {
                            string pathDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                            image = Image.FromFile(pathDir + "/../Resources/Thumb_Tiff_V.png");
                        }
                        else    // 常時（=1、１バイト）  ※基本、水平に構えている時
                        {
                            string pathDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                            image = Image.FromFile(pathDir + "/../Resources/Thumb_Tiff_H.png");
                        }
                        break;
                    }
                }
                catch (Exception ex)
                {
                    LanveNorUtility.Log("--Exception occurred " + (cnt + 1).ToString() + "times attempt. sleep 2sec and retry. msg:" + ex.Message);
                    LanveNorUtility.garbageCollect();
                    Thread.Sleep(500);
                }
                finally
                {
                    if (null != tempImageForThumb)
                    {
                        tempImageForThumb.Dispose();
                        tempImageForThumb = null;
                    }
                }
            }

            LanveNorUtility.garbageCollect();
            if (3 <= cnt)
            {
                return EmReturn.NG;
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// サムネイルのリサイズを行うかを判定するコールバック(常にFalse)
        /// </summary>
        /// <returns>常に、falseを返却する</returns>
        public bool thumbnailCallback()
        {
            return false;
        }
    }

}
