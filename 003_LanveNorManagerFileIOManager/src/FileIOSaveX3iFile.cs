/*
 * Replaces or adds the thumbnail section of an image file whose directory lists sections by
 * offset, length and four-character type. writeX3fThumbnail retries writeX3fThumbnailMain, which
 * reads the source through one FileIOReadWrite and writes a ".tmp" copy through a second one that
 * uses the same byte order. The main method loads the directory, picks the first IMA2 or IMAG
 * entry and builds a thumbnail buffer with makeThumbnail: two JPEG encodings behind two IFDs. It
 * then writes the header, the copied sections and the new thumbnail section in file order,
 * patching each directory entry's Offset and Length as it goes. outDirectory writes the patched
 * directory last, and only then is the temp file swapped over the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNor.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Threading;

namespace LanveNor.Manager.FileIOManager
{

    /// <summary>
    /// Declares no fields of its own. Every method works through the streams, directory and file
    /// info passed to it, so calls share state only through those objects.
    /// </summary>
    public class FileIOSaveX3iFile : FileIOSaveX3fFile
    {

        //---------------------------------------------------------------------------//
        /// <summary>サムネイルイメージ格納処理
        ///         ※ PRE_IMA2フィールドに、サムネイルイメージを格納する
        ///         ※ サムネイルは、RawEditor等が作成するサムネイル画像
        /// <summary>
        /// <param name="fileInfo">イメージファイル情報</param>
        /// <param name="color">イメージデータの情報（MONOCHROME/COLOR）</param>
        /// <param name="image">サムネール画像</param>
        /// <returns></returns>
        //---------------------------------------------------------------------------//
        public EmReturn writeX3fThumbnail(ImageFileInfo fileInfo, EmColor color, Image image)
        {
            EmReturn rc = EmReturn.OK;

            //------------------- リトライ機能追加による変更 START --------------
            int NUM = 3;
            int IVL = 2000;
            // Makes up to NUM (3) attempts. Each failed attempt, the last one included, is
            // followed by a 2000 ms sleep, so three failures spend about 6 s sleeping before the
            // IOException. writeX3fThumbnailMain turns its own exceptions into NG and deletes its
            // temp file in finally, so each retry starts again with a fresh temp file.
            for (int i = 0; i < NUM; i++)
            {
                rc = writeX3fThumbnailMain(fileInfo, color, image);
                if (rc == EmReturn.OK)
                {
                    break;
                }
                Thread.Sleep(IVL);
            }
            if (rc != EmReturn.OK)
            {
                // Failure reaches the caller only as an IOException with no message. The EmReturn
                // code is dropped, so a caller sees either OK or an exception.
                throw new IOException();
            }
            //------------------- リトライ機能追加による変更 END   --------------

            return rc;
        }

        //---------------------------------------------------------------------------//
        /// <summary>サムネイルイメージ格納処理メイン部　リトライ機能追加のため分割
        ///         ※ PRE_IMA2フィールドに、サムネイルイメージを格納する
        ///         ※ サムネイルは、RawEditor等が作成するサムネイル画像
        /// <summary>
        /// <param name="fileInfo">イメージファイル情報</param>
        /// <param name="color">イメージデータの情報（MONOCHROME/COLOR）</param>
        /// <param name="image">サムネール画像</param>
        /// <returns></returns>
        //---------------------------------------------------------------------------//
        public EmReturn writeX3fThumbnailMain(ImageFileInfo fileInfo, EmColor color, Image image)
        {
            EmReturn rc = EmReturn.OK;
            // The output is built next to the source under the source name plus ".tmp", for
            // example photo.dat becomes photo.dat.tmp. The finally block deletes it if it is still
            // there.
            string tmpFilename = fileInfo.FileName + ".tmp";
            FileIOReadWrite fileReadCls = new FileIOReadWrite();
            FileIOReadWrite fileWriteCls = new FileIOReadWrite();

            try
            {
                // Both streams take the byte order recorded for the source, so readValue and
                // writeValue on either side use the same order.
                fileReadCls.byteOrder = fileInfo.x3fByteOrder;
                fileReadCls.openRead(fileInfo.FileName);

                fileWriteCls.byteOrder = fileInfo.x3fByteOrder;
                LanveNorUtility.Log("before openWrite", false);
                fileWriteCls.openWrite(tmpFilename);

                //---------------------------------------------//
                // DIRECTORY読込み
                //---------------------------------------------//
                DirectorySection directory = new DirectorySection();
                FileIODirectorySection dirSecClass = new FileIODirectorySection();
                // Fills directory with the source's entries. Every later step edits these entry
                // objects in place, and outDirectory writes them back at the end.
                rc = dirSecClass.readX3IDirectorySection(fileReadCls, directory);

                // Gets the first IMA2 or IMAG entry, or null when the directory has neither. The
                // result selects one of three paths below: append a new section, insert a section
                // before a color section of type 26, or rebuild the sections around the chosen
                // slot.
                DirectorySectionEntry colorDirEntry = getColorEntry(directory);

                //colorDirEntryがNullの場合：IMA2エントリーとIMAGエントリーが存在しない場合には、新規にサムネイルを作る
                if (colorDirEntry == null)
                {
                    //file total size
                    uint fileTotalSize = fileReadCls.getFileSize();
                    uint ptrCur = 0;
                    // The file's last four bytes hold the directory's start position, because
                    // outDirectory writes it as its final value. The new IMA2 section is therefore
                    // placed where the old directory began, and everything before that point is
                    // copied unchanged.
                    rc = fileReadCls.readValue((long)(fileTotalSize - sizeof(uint)), ref ptrCur);
                    if (rc != EmReturn.OK)
                    {
                        return rc;
                    }

                    DirectorySectionEntry newEntry = new DirectorySectionEntry();
                    newEntry.Offset = ptrCur;
                    newEntry.Length = 28;
                    newEntry.Type = "IMA2";

                    directory.entry.Add(newEntry);
                    // EntriesNumber is kept in step with entry.Count by hand. outDirectory writes
                    // EntriesNumber as the count but then writes every element of entry, so each
                    // Add or Insert needs a matching increment.
                    directory.EntriesNumber = directory.EntriesNumber + 1;

                    // entryIdx is the index of the appended entry, which is the last one.
                    // outThumbnail_firstV4 stores the finished section length there.
                    int entryIdx = (int)(directory.EntriesNumber - 1);
                    int RESIZE_WIDTH = 1440;
                    int RESIZE_HEIGHT = 960;

                    // max is the larger of the two constants, 1440. It is the size limit
                    // makeThumbnail passes to calculationThumbnailImageRatio.
                    int max = 0;
                    if (RESIZE_WIDTH > RESIZE_HEIGHT)
                        max = RESIZE_WIDTH;
                    else
                        max = RESIZE_HEIGHT;

                    // makeThumbnail returns the scaled size through resizeWidth and resizeHeight.
                    // The thumbnail section header records those values, not the source image
                    // size.
                    int resizeWidth = 0;
                    int resizeHeight = 0;
                    //サムネイルを作成する
                    byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, max, out resizeWidth, out resizeHeight);

                    //ヘッダ部分コピー、出力する
                    rc = copyHeaderBlock(fileInfo, fileReadCls, fileWriteCls, newEntry.Offset, color);
                    // Outside the upconvert case, copyHeaderBlock has just copied bytes 0 up to
                    // newEntry.Offset (the old directory start). The write position therefore
                    // already equals the Offset recorded for the new section.
                    if (rc != EmReturn.OK)
                    {
                        return rc;
                    }

                    //サムネイルのファイルへの出力
                    rc = outThumbnail_firstV4(directory, entryIdx, fileReadCls, fileWriteCls, thumbnailBuf, resizeWidth, resizeHeight, color);
                    if (rc != EmReturn.OK)
                    {
                        return rc;
                    }
                }
                else
                {
                    //オフセット位置へ移動
                    rc = fileReadCls.seek(colorDirEntry.Offset + 12);
                    if (rc != EmReturn.OK)
                    {
                        return rc;
                    }

                    //カラーは26、モノクロームは25で判断する。
                    int imgType = 0;
                    // Reads the image type stored 12 bytes into the first image section, just past
                    // its 4-byte id and two 4-byte words.
                    fileReadCls.readValue(ref imgType);

                    // Only a color save onto a type-26 first section takes this path. The new
                    // thumbnail section is written at that section's old offset, and the type-26
                    // section is copied after it.
                    if (imgType == 26 && color == EmColor.COLOR)
                    {
                        //ヘッダ部分コピー、出力する
                        rc = copyHeaderBlock(fileInfo, fileReadCls, fileWriteCls, colorDirEntry.Offset, color);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        //サムネイルを作成する
                        DirectorySectionEntry newEntry = new DirectorySectionEntry();
                        newEntry.Offset = colorDirEntry.Offset;
                        newEntry.Length = 28;
                        newEntry.Type = "IMA2";

                        // The new entry is inserted at index EntriesNumber - 1, which pushes the
                        // entry that held that index up by one. Example: with entries [A, B, IMA2]
                        // the new entry goes to index 2 and IMA2 moves to 3, the index that is
                        // updated after the copy below.
                        int entryIdx = (int)(directory.EntriesNumber - 1);

                        directory.entry.Insert(entryIdx, newEntry);
                        directory.EntriesNumber = directory.EntriesNumber + 1;

                        int RESIZE_WIDTH = 1440;
                        int RESIZE_HEIGHT = 960;

                        int max = 0;
                        if (RESIZE_WIDTH > RESIZE_HEIGHT)
                            max = RESIZE_WIDTH;
                        else
                            max = RESIZE_HEIGHT;

                        int resizeWidth = 0;
                        int resizeHeight = 0;
                        byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, max, out resizeWidth, out resizeHeight);

                        //サムネイルのファイルへの出力
                        rc = outThumbnail_firstV4(directory, entryIdx, fileReadCls, fileWriteCls, thumbnailBuf, resizeWidth, resizeHeight, color);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        DirectorySectionEntry newcoatEntry = new DirectorySectionEntry();
                        // copySection copies colorDirEntry's Length bytes from its source offset
                        // to the current output position, just after the new thumbnail's padding.
                        // It records that position in newcoatEntry.Offset.
                        rc = copySection(fileReadCls, fileWriteCls, colorDirEntry, ref newcoatEntry, false);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }
                        directory.entry[entryIdx + 1].Offset = newcoatEntry.Offset;
                    }
                    else
                    {
                        //ヘッダインフォ部サイズ、ヘッダ変更情報部サイズ取得
                        //オフセット位置へ移動
                        rc = fileReadCls.seek(colorDirEntry.Offset + 16);//Offset + directoryIdSize(4) + VersionSize(4) + ImageTypeSize(4)
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        // The two sizes sit at offsets 16 and 20 of the section. A failed read of
                        // either one ends the save with that read's code.
                        int iHeaderInfoSize = 0;
                        rc = fileReadCls.readValue(ref iHeaderInfoSize);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        int iHeaderRewriteSize = 0;
                        rc = fileReadCls.readValue(ref iHeaderRewriteSize);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        //---------------------------------------------//
                        // サムネイル作成
                        //---------------------------------------------//
                        int RESIZE_WIDTH = 1440;
                        int RESIZE_HEIGHT = 960;
                        int max = 0;
                        if (RESIZE_WIDTH > RESIZE_HEIGHT)
                            max = RESIZE_WIDTH;
                        else
                            max = RESIZE_HEIGHT;
                        int resizeWidth = 0;
                        int resizeHeight = 0;
                        byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, max,
                                                             out resizeWidth, out resizeHeight);

                        //---------------------------------------------//
                        //print versin diff
                        //---------------------------------------------//
                        uint versionBefore = fileInfo.FileHeader.version;

                        //------------------- IMA2ブロック更新対応 START --------------
                        rc = copyHeaderBlock(fileInfo, fileReadCls, fileWriteCls,
                            directory.entry[0].Offset, color);
                        //------------------- IMA2ブロック更新対応 END   --------------
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }
                        // copyHeaderBlock can raise FileHeader.version when it up-converts through
                        // upExtendedHeader, so the value is logged before and after the call.
                        uint versionAfter = fileInfo.FileHeader.version;
                        LanveNorUtility.Log("version changed from:" + versionBefore + " to:" + versionAfter, false);

                        bool isChgEntry = false;
                        uint offsetIMA2 = colorDirEntry.Offset;
                        // The read position is saved and restored around the type probe, so
                        // fileReadCls stays where copyHeaderBlock finished.
                        long currentPosition = fileReadCls.getPresentPosition();

                        fileReadCls.seek(offsetIMA2 + 12);
                        //カラーは26、モノクロームは25で判断する。
                        Byte[] buf = new byte[4];
                        fileReadCls.readBytes(ref buf);
                        fileReadCls.seek(currentPosition);

                        int iImgType = System.BitConverter.ToInt32(buf, 0);

                        // iIMA2Count, together with color, decides two things: whether a
                        // placeholder image entry is appended for a mono save, and where
                        // outThumbnai takes its 16-byte section header from.
                        int iIMA2Count = directory.countIma2();

                        if (color == EmColor.MONOCHROME && iIMA2Count == 1)
                        {
                            if (iImgType == 25 || iImgType == 18)
                            {
                                // Applies to a mono save with iIMA2Count of 1 over a section of
                                // type 25 or 18. A placeholder entry of Length 28 and the same
                                // Type is appended; its Offset is recomputed after the preceding
                                // sections have been copied.
                                DirectorySectionEntry monoThumbEntry = new DirectorySectionEntry();
                                monoThumbEntry.Offset = colorDirEntry.Offset + colorDirEntry.Length;
                                monoThumbEntry.Length = 28;
                                monoThumbEntry.Type = colorDirEntry.Type;
                                directory.entry.Add(monoThumbEntry);
                                directory.EntriesNumber = directory.EntriesNumber + 1;
                            }

                        }

                        //directoryエントリーのサムネイルイメージ以外のコピー、更新
                        int entryIdx = (int)(directory.EntriesNumber - 1);
                        // copyDataBlock copies every entry before the thumbnail slot to the
                        // output, updates their Offsets, and sets entryIdx to the slot. If no
                        // image entry qualifies, entryIdx keeps EntriesNumber - 1.
                        rc = copyDataBlock(directory, fileReadCls, fileWriteCls, color, fileInfo, ref entryIdx, isChgEntry);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        // The last entry is placed directly after the entry before it, using
                        // Offsets that now hold output positions. Example: a previous entry at
                        // 4096 with Length 1200 puts the last entry at 5296. In the mono
                        // placeholder case this is where outThumbnai seeks before writing.
                        directory.entry[(int)directory.EntriesNumber - 1].Offset =
                                    directory.entry[(int)directory.EntriesNumber - 2].Offset + directory.entry[(int)directory.EntriesNumber - 2].Length;

                        //サムネイルのファイルへの出力
                        rc = outThumbnai(directory, entryIdx, fileReadCls, fileWriteCls, thumbnailBuf,
                            resizeWidth, resizeHeight, color, iIMA2Count, isChgEntry, offsetIMA2);
                        if (rc != EmReturn.OK)
                        {
                            return rc;
                        }

                        // For a color save, outThumbnai has filled the first image slot.
                        // outMonoThumbnai then writes the second image entry, if there is one, at
                        // the current end of the output.
                        if (color == EmColor.COLOR)
                        {
                            //モノクロサムネイルのファイルへの出力
                            rc = outMonoThumbnai(directory, fileReadCls, fileWriteCls);
                            if (rc != EmReturn.OK)
                            {
                                return rc;
                            }
                        }

                    }
                }


                //directoryの出力
                if (rc == EmReturn.OK)
                {
                    // The directory goes at the end of the output. Its final value points back to
                    // its own start, which is what the append path reads on a later save.
                    rc = outDirectory(directory, fileWriteCls);
                    if (rc == EmReturn.OK)
                    {
                        // Both streams are closed before changeTempToBase, so neither handle is
                        // open on the two files while the temp file replaces the source.
                        fileReadCls.close();
                        fileWriteCls.close();

                        LanveNorUtility.Log("after close", false);

                        // changeTempToBase reports failure as false. That becomes NG, which makes
                        // writeX3fThumbnail retry.
                        if (!(LanveNorUtility.changeTempToBase(tmpFilename, fileInfo.FileName)))
                        {
                            rc = EmReturn.NG;
                        }
                    }

                }

            }
            catch (Exception e)
            {
                // An exception from any step becomes NG here, so writeX3fThumbnail retries it
                // instead of receiving the exception.
                LanveNorUtility.Log("--Exception--:" + e.Message, false);
                rc = EmReturn.NG;
            }
            finally
            {
                // finally runs on every path, including each early return above. Deleting a
                // leftover .tmp keeps a failed attempt from leaving a partial file behind for the
                // next retry.
                fileReadCls.close();
                fileWriteCls.close();

                //------------------- 一時ファイル削除追加による変更 START --------------
                if (File.Exists(tmpFilename))
                {
                    File.Delete(tmpFilename);
                }
                //------------------- 一時ファイル削除追加による変更 END   --------------
            }


            return rc;
        }

        //--------------------------------------------------_//
        /// <summary>サムネールを処理対象エレメントを取得
        ///   条件１：IMA2 or IMAG
        ///   条件２：１番目
        /// <summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        //--------------------------------------------------//
        private DirectorySectionEntry getColorEntry(DirectorySection directory)
        {
            // The loop returns at the first IMA2 or IMAG match, so defaultCnt reaches 1 at most. A
            // null result means the directory has no image entry of either type.
            int defaultCnt = 0;
            for (int i = 0; i < directory.entry.Count; i++)
            {
                if (directory.entry[i].Type == "IMA2" || directory.entry[i].Type == "IMAG")
                {
                    defaultCnt++;
                    if (defaultCnt == 1)
                    {
                        return directory.entry[i];
                    }
                }
            }
            return null;
        }


        //---------------------------------------------------------------------------//
        /// <summary>サムネイルデータの作成
        /// <summary>
        /// <param name="fileInfo">イメージ情報</param>
        /// <param name="image">サムネールイメージ</param>
        /// <param name="resizeWidth">リサイズ後のイメージの幅</param>
        /// <param name="resizeHeight">リサイズ後のイメージの高さ</param>
        /// <returns>リサイズ後のイメージデータ</returns>
        //---------------------------------------------------------------------------//
        private byte[] makeThumbnail(ImageFileInfo fileInfo, Image image, int imageWidth, int imageHeight,
             int maxSize, out int resizeWidth, out int resizeHeight)
        {


            // All offsets here are measured from an origin headerlen (8) bytes before the returned
            // buffer, so buffer index = offset - 8. A STRIP_OFFSETS value of 8 therefore points at
            // buffer index 0, where the main JPEG goes.
            uint locationOffset0th;
            uint locationOffset1st;
            uint locationOffset1thData;
            uint headerlen;
            uint off0thDataEnd;
            uint offset1th;

            LanveNorUtility.Log("base thumbnailSize with AspectRatio width:" + imageWidth + " height:" + imageHeight, false);

            resizeWidth = 0;
            resizeHeight = 0;
            // Fills resizeWidth and resizeHeight from maxSize and the source dimensions. The same
            // values size the Bitmap, fill the 0th IFD and go back to the caller through the out
            // parameters.
            FileIOUtility.calculationThumbnailImageRatio(
                 maxSize,
                 imageWidth,
                 imageHeight,
                 ref resizeWidth,
                 ref resizeHeight,
                 true);

            headerlen = 8;
            locationOffset0th = 0;
            locationOffset1st = 0;
            locationOffset1thData = 0;
            off0thDataEnd = 0;
            offset1th = 0;

            Ifd ifd;

            MemoryStream ms;
            //-----------------//
            // 0th
            //-----------------//
            ifd = new Ifd();
            makeIfd0th(fileInfo, ifd, (ushort)resizeWidth, (ushort)resizeHeight);

            //------1th------//
            Ifd ifd1th;
            ifd1th = new Ifd();

            ushort ARRANGE_W = 160;
            ushort ARRANGE_H = 120;

            ushort image2thWidth = ARRANGE_W;
            ushort image2thHieght = ARRANGE_H;

            // The second IFD gets a size inside 160 × 120 that keeps the aspect ratio, with the
            // fraction truncated. Landscape 1440 × 960 gives 160 × 106 (160*960/1440 = 106.67).
            // Portrait 960 × 1440 gives 106 × 160. A square image gives 160 × 160.
            if (resizeWidth < resizeHeight)
            {
                image2thHieght = image2thWidth;
                image2thWidth = (ushort)((float)image2thHieght * (float)(resizeWidth) / (float)(resizeHeight));
            }
            else
            {
                image2thHieght = (ushort)((float)image2thWidth * (float)(resizeHeight) / (float)(resizeWidth));
            }

            makeIfd1th(fileInfo, ifd1th, image2thWidth, image2thHieght);

            // b is the scaled image that both JPEG encodings below come from. It is disposed just
            // before the method returns.
            Bitmap b = new Bitmap(image, resizeWidth, resizeHeight); //サムネールイメージを出力サイズのrectに転送する

            // image to byte[]
            ms = new MemoryStream();
            b.Save(ms, ImageFormat.Jpeg);
            byte[] smallImageBuf = ms.ToArray();
            ms.Dispose();
            ms.Close();
            ms = null;
            // locationOffset0th is where the 0th IFD starts, right after the main JPEG. With a
            // 50000-byte JPEG it is 8 + 50000 = 50008.
            locationOffset0th = (uint)(headerlen + smallImageBuf.Length);

            // An IFD block is a 2-byte count, 12 bytes per entry and a 4-byte next pointer. If
            // ifd.Count is 12, the number of entries makeIfd0th adds, the block is 150 bytes, so
            // off0thDataEnd starts at 50158.
            off0thDataEnd = (uint)(locationOffset0th + (ifd.Count * 12) + 2 + 4);

            // Gives every entry with a nonzero valueSize an offset starting at off0thDataEnd, then
            // advances off0thDataEnd past those values. For the 0th IFD only the two RATIONAL
            // resolutions qualify, so it grows by 16.
            chgValueOffset(ifd, ref off0thDataEnd);
            LanveNorUtility.Log("chgValueOffset complete off0thDataEnd:" + off0thDataEnd.ToString() , false);

            // The 1th IFD starts right after the 0th IFD's out-of-line values, which is 50174 in
            // the running example.
            locationOffset1st = off0thDataEnd;

            // The 1th block holds ten entries, 10*12+2+4 = 126 bytes, so its values start at
            // 50300. chgValueOffset then moves past its two RATIONALs to 50316, where the second
            // JPEG begins.
            locationOffset1thData = (uint)(off0thDataEnd + ((ifd1th.Count) * 12) + 2 + 4);

            LanveNorUtility.Log("*** Save JPEG **** before chgValueOffset off1thtDataEnd:"
                + locationOffset1thData, false);
            chgValueOffset(ifd1th, ref locationOffset1thData);

            LanveNorUtility.Log("*** Save JPEG **** after chgValueOffset off1thtDataEnd:"
                    + locationOffset1thData, false);

            // image to byte[]
            ms = new MemoryStream();
            b.Save(ms, ImageFormat.Jpeg);
            byte[] image1thBuf = ms.ToArray();

            // image to byte[]
            ms.Close();
            ms.Dispose();
            ms = null;

            uint image1thLen = 0;
            // The second JPEG's length is rounded up to a multiple of 4. For example, 10001
            // becomes 10004 and 10000 stays 10000.
            if ((image1thBuf.Length % 4) > 0)
            {
                image1thLen = (uint)((image1thBuf.Length / 4) * 4 + 4);
            }
            else
            {
                image1thLen = (uint)image1thBuf.Length;
            }
            offset1th = locationOffset1thData;

            // Fills the placeholders makeIfd0th left at 0: the offset and padded length of the
            // second JPEG, then the strip offset and byte count of the main JPEG.
            ifd.setTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMAT, offset1th);
            LanveNorUtility.Log("*** Save JPEG *** offThumbnailwStart:" + offset1th, false);

            ifd.setTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, image1thLen);
            LanveNorUtility.Log("*** Save JPEG *** thumbnailLen:" + image1thLen, false);

            ifd.setTagValue(EmTagID.TAG_STRIPOFFSETS, headerlen);

            ifd.setTagValue(EmTagID.TAG_STRIPBYTECOUNTS, (uint)smallImageBuf.Length);
            // The buffer size adds the main JPEG, the 0th block with its values, the 1th block
            // with its values, the padded second JPEG, and headerlen. The headerlen term leaves 8
            // bytes after the padding, and those bytes and the padding stay zero.
            byte[] resizeData = new byte[headerlen + smallImageBuf.Length
                                    + image1thLen
                                    + (locationOffset1thData - locationOffset1st)
                                    + (off0thDataEnd - locationOffset0th)];

            //make output buffer
            int outindex = 0;

            // The main JPEG goes at buffer index 0, which matches STRIP_OFFSETS = 8 under the
            // 8-byte origin shift.
            smallImageBuf.CopyTo(resizeData, outindex);
            outindex += smallImageBuf.Length;
            smallImageBuf = null;

            //IFD Entry(0th)
            byte[] work0thIFDDataBuf = new byte[(ifd.Count * 12) + 2 + 4];
            chgIFDtoArray(ifd, ref work0thIFDDataBuf);
            // The last 4 bytes of each IFD block are its next-IFD pointer field: the 0th IFD
            // points to the 1th IFD, and the 1th IFD, the last, holds 0. The offsets count from
            // headerlen bytes before the buffer, so each part goes at its offset minus headerlen.
            BitConverter.GetBytes(locationOffset1st).CopyTo(work0thIFDDataBuf, work0thIFDDataBuf.Length - 4);
            work0thIFDDataBuf.CopyTo(resizeData, outindex);
            // Jumps over the 0th value area to the 1th IFD position, 50174 - 8 = 50166 in the
            // example. writeRationalValues fills the skipped gap afterwards.
            outindex = (int)(locationOffset1st - headerlen);
            work0thIFDDataBuf = null;

            //IFD Entry(1th)
            byte[] work1thIFDDataBuf = new byte[(ifd1th.Count * 12) + 2 + 4];
            chgIFDtoArray(ifd1th, ref work1thIFDDataBuf);
            BitConverter.GetBytes((uint)0).CopyTo(work1thIFDDataBuf, work1thIFDDataBuf.Length - 4);
            work1thIFDDataBuf.CopyTo(resizeData, outindex);
            // Moves past the 1th value area to where the second JPEG goes, 50316 - 8 = 50308 in
            // the example.
            outindex = (int)(offset1th - headerlen);
            work1thIFDDataBuf = null;

            // Both calls are given headerlen, the same origin shift used for the other parts, so
            // each RATIONAL value lands in the area its valueOffset names.
            FileIOUtility.writeRationalValues(ifd, resizeData, headerlen);
            FileIOUtility.writeRationalValues(ifd1th, resizeData, headerlen);

            image1thBuf.CopyTo(resizeData, outindex);
            outindex += image1thBuf.Length;

            b.Dispose();

            return resizeData;
        }

        //---------------------------------------------------------------------------//
        /// <summary>コールバッグ（いらない）
        /// <summary>
        //---------------------------------------------------------------------------//
        public bool thumbnailCallback()
        {
            return false;
        }

        /// <summary>
        ///  ファイルのヘッダ部をコピーし、出力する。
        /// </summary>
        /// <param name="fileInfo">read info.データ読み込み時のイメージファイル情報</param>
        /// <param name="fileRead">read write. 読込みファイル情報</param>
        /// <param name="fileWrite">write info.　出力ファイル情報</param>
        /// <param name="offsetIMA2"></param>
        /// <returns>処理結果</returns>
        ///<update>2011.07.26 IMA2ブロック更新対応</update>
        private EmReturn copyHeaderBlock(ImageFileInfo fileInfo, FileIOReadWrite fileRead,
            FileIOReadWrite fileWrite, uint offsetIMA2, EmColor color)
        {
            EmReturn rc = EmReturn.OK;
            string sensorId;

            sensorId = null;
            // The upconvert path is taken only when all three conditions hold: file version at or
            // below 0x00030000, sensor id "F20", and a monochrome save. That path rebuilds the
            // first 40 bytes and the extended header instead of copying them.
            fileInfo.getTagValue(EmTagID.TAG_PROP_SENSORID, ref sensorId);

            //upconvert の場合
            if ((fileInfo.version <= 0x00030000) && (sensorId == "F20") && (color == EmColor.MONOCHROME))
            {
                rc = upHeader(fileRead, fileWrite);
                rc = upExtendedHeader(fileRead, fileWrite, fileInfo);
            }
            else
            {
                // Otherwise bytes 0 up to offsetIMA2 are copied unchanged. The output position
                // then ends exactly at offsetIMA2, so the next section written starts where the
                // chosen section started in the source.
                rc = fileRead.seek(0);
                int iSizeOfaHeader = (int)offsetIMA2;
                FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, iSizeOfaHeader);
            }
            return rc;
        }

        /// <summary>
        /// ダウンコンバートされたヘッダ、拡張ヘッダ変更部を書込む
        /// </summary>
        /// <param name="fileRead">軸情報ストリーム</param>
        /// <param name="fileWrite">書込み情報ストリーム</param>
        /// <returns>処理結果</returns>
        private EmReturn upHeader(FileIOReadWrite fileRead, FileIOReadWrite fileWrite)
        {
            // Copies the first 40 bytes and replaces bytes 4 to 7 with a fixed four-byte value.
            // The read stream is left at byte 40, where upExtendedHeader continues.
            byte[] readBuf = new byte[40];

            fileRead.seek(0);
            fileRead.readBytes(ref readBuf);

            readBuf[4] = 0x01;
            readBuf[5] = 0x00;
            readBuf[6] = 0x03;
            readBuf[7] = 0x00;

            return fileWrite.writeBytes(readBuf);
        }

        private EmReturn upExtendedHeader(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, ImageFileInfo fileInfo)
        {
            EmReturn rc = EmReturn.OK;


            byte[] buf32 = new byte[32];
            byte[] rev32 = new byte[32];
            byte[] buf32_2 = new byte[32];
            byte[] buf128 = new byte[128];
            byte[] buf64 = new byte[64];
            byte[] buf256 = new byte[256];
            for (int i = 0; i < 32; i++)
            {
                buf32[i] = 0;
                rev32[i] = 0;
            }
            buf32_2 = new byte[32];
            buf128 = new byte[128];
            buf64 = new byte[64];
            buf256 = new byte[256];

            // Each case copies extended-header blocks in order and inserts zero blocks. Versions
            // 0x00020001 and 0x00020002 read 192 bytes and write 384 (32 read, 32 zero, 32 read,
            // 32 zero, 128 read, 128 zero). Version 0x00020003 reads 224 and writes 384. Version
            // 0x00030000 copies 384 unchanged. Any other version copies nothing.
            switch (fileInfo.FileHeader.version)
            {
                case 0x00020001:
                case 0x00020002:
                    fileRead.readBytes(ref buf32);
                    fileWrite.writeBytes(buf32);
                    fileWrite.writeBytes(rev32);
                    fileRead.readBytes(ref buf32_2);
                    fileWrite.writeBytes(buf32_2);
                    for (int i = 0; i < 32; i++)
                    {
                        buf32_2[i] = 0;
                    }
                    fileWrite.writeBytes(buf32_2);
                    fileRead.readBytes(ref buf128);
                    fileWrite.writeBytes(buf128);
                    for (int i = 0; i < 128; i++)
                    {
                        buf128[i] = 0;
                    }
                    fileWrite.writeBytes(buf128);
                    break;
                case 0x00020003:
                    fileRead.readBytes(ref buf32);
                    fileWrite.writeBytes(buf32);
                    fileRead.readBytes(ref rev32);
                    fileWrite.writeBytes(rev32);
                    fileRead.readBytes(ref buf32_2);
                    fileWrite.writeBytes(buf32_2);
                    for (int i = 0; i < 32; i++)
                    {
                        buf32_2[i] = 0;
                    }
                    fileWrite.writeBytes(buf32_2);
                    fileRead.readBytes(ref buf128);
                    fileWrite.writeBytes(buf128);
                    for (int i = 0; i < 128; i++)
                    {
                        buf128[i] = 0;
                    }
                    fileWrite.writeBytes(buf128);
                    break;
                case 0x00030000:
                    fileRead.readBytes(ref buf32);
                    fileWrite.writeBytes(buf32);
                    fileRead.readBytes(ref rev32);
                    fileWrite.writeBytes(rev32);
                    fileRead.readBytes(ref buf64);
                    fileWrite.writeBytes(buf64);
                    fileRead.readBytes(ref buf256);
                    fileWrite.writeBytes(buf256);
                    break;
            }

            //---------------------------------------//
            // pVerの変更
            //---------------------------------------//
            if (fileInfo.FileHeader.version < 0x00030001)
            {
                // Raising FileHeader.version to 0x00030001 changes the caller's fileInfo, where
                // the third path of writeX3fThumbnailMain reads and logs it.
                LanveNorUtility.Log("-*/*-*/*- convert from:" + fileInfo.FileHeader.version + " to:0x00030000", false);
                fileInfo.FileHeader.version = 0x00030001;
            }

            return rc;
        }

        /// <summary>
        /// データブロックをコピーし出力する
        ///   IMA2ブロックがなければ作成し出力する。
        /// </summary>
        /// <param name="directory">directory情報</param>
        /// <param name="fileRead">読込みファイル情報</param>
        /// <param name="fileWrite">出力ファイル情報</param>
        /// <param name="isUpdated">サムネイル更新/未更新区分用フラグ</param>
        /// <returns>処理結果</returns>
        private EmReturn copyDataBlock(DirectorySection directory, FileIOReadWrite fileRead, FileIOReadWrite fileWrite, EmColor color, ImageFileInfo fileInfo, ref int entryIdx, bool isUpdated)
        {
            EmReturn rc = EmReturn.OK;

            // copyNum is how many leading entries are copied, and entryIdx is the thumbnail slot.
            // If no image entry matches, copyNum stays 0, nothing is copied, and entryIdx keeps
            // the caller's value.
            int copyNum = 0;
            int defaultCnt = 0;
            for (int i = 0; i < directory.entry.Count; i++)
            {
                if (directory.entry[i].Type == "IMA2" || directory.entry[i].Type == "IMAG")
                {
                    defaultCnt++;

                    // For COLOR, the first image entry is the slot: every entry before it is
                    // copied, and entryIdx points at it. Later image entries are skipped by the
                    // continue.
                    if (color == EmColor.COLOR)
                    {
                        if (defaultCnt == 1)
                        {
                            copyNum = i;
                            entryIdx = i;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // For mono, the first image entry is checked by type. Type 26 makes it the
                    // slot. Type 25 copies it too and makes the next entry the slot. Any other
                    // type keeps scanning, and the second image entry becomes the slot. Example:
                    // [P, IMA2 type 25, IMA2] gives copyNum 2 and entryIdx 2.
                    if (defaultCnt == 1)
                    {

                        uint entryOffset = directory.entry[i].Offset;

                        // The read position is saved and restored around the type probe, so the
                        // copy loop's own seeks are not affected.
                        long currentPosition = fileRead.getPresentPosition();
                        fileRead.seek(entryOffset + 12);
                        //カラーは26、モノクロームは25で判断する。
                        Byte[] buf = new byte[4];
                        fileRead.readBytes(ref buf);
                        fileRead.seek(currentPosition);

                        int iImgType = System.BitConverter.ToInt32(buf, 0);
                        if (iImgType == 26)
                        {
                            copyNum = i;
                            entryIdx = i;
                            break;
                        }
                        else if (iImgType == 25)
                        {
                            copyNum = i + 1;
                            entryIdx = i + 1;

                            break;
                        }
                    }
                    else if (defaultCnt == 2)
                    {
                        copyNum = i;
                        entryIdx = i;
                        break;
                    }
                }

            }




            // Entries 0 to copyNum - 1 are copied in directory order. Each copy lands at the
            // current write position, and the entry's Offset is overwritten with that position, so
            // later arithmetic on Offset uses output positions. rc holds only the last copy's
            // result.
            for (int i = 0; i < copyNum; i++)
            {

                DirectorySectionEntry current10th = directory.entry[i];

                DirectorySectionEntry newEntry = new DirectorySectionEntry();
                rc = copySection(fileRead, fileWrite, current10th, ref newEntry, isUpdated);

                current10th.Offset = newEntry.Offset;
            }


            return rc;
        }

        /// <summary>
        /// 読込みファイルから指定位置にあるデータを指定された情報で出力する。
        /// </summary>
        /// <param name="fileRead">読込みファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <param name="entryOld">entry情報（元）</param>
        /// <param name="entryNew">出力ファイル直後の位置に再設定する</param>
        /// <param name="isUpdated">サムネイル更新/未更新区分用フラグ</param>
        /// <returns>処理結果</returns>
        private EmReturn copySection(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, DirectorySectionEntry entryOld, ref DirectorySectionEntry entryNew, bool isUpdated)
        {
            int returnValue = 0;


            //ここに来る時にはファイルは正規化されているので、この位置で問題ない。
            //位置がずれていた場合は、正規化で位置を確定させる必要がある。
            entryNew.Offset = (uint)fileWrite.getPresentPosition();
            // The new entry keeps the old Length and Type, so the directory still describes the
            // same bytes at their new position.
            entryNew.Length = entryOld.Length;
            entryNew.Type = entryOld.Type;

            if (isUpdated)
            {
                fileRead.seek(entryOld.Offset - 160);//headerlen部分コピー

                FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)(entryNew.Length));
            }
            else
            {

                fileRead.seek(entryOld.Offset);
                FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)entryNew.Length);
            }


            return (EmReturn)returnValue;
        }

        ///////////
        /// <summary>
        ///  サムネールを出力する
        /// </summary>
        /// <param name="directory">directory情報</param>
        /// <param name="entryIdx">サムネールが格納されているEntryの位置</param>
        /// <param name="fileRead">読込みファイル情報</param>
        /// <param name="fileWrite">出力ファイル情報</param>
        /// <param name="thumbnailBuf">サムネールデータ</param>
        /// <param name="width">イメージ幅</param>
        /// <param name="height">イメージ高さ</param>
        /// <param name="iIMA2Count">IMA2の数</param>
        /// <param name="isUpdated">サムネイル更新/未更新区分用フラグ</param>
        /// <param name="offset">サムネイルイメージ出力先オフセット</param>
        /// <returns>処理結果</returns>
        /// <update>2011.07.25 IMA2ブロック更新対応</update>
        private EmReturn outThumbnai(DirectorySection directory, int entryIdx, FileIOReadWrite fileRead,
            FileIOReadWrite fileWrite, byte[] thumbnailBuf, int width, int height, EmColor color, int iIMA2Count,
            bool isUpdated, uint offset)
        {
            EmReturn rc = EmReturn.OK;

            //--------カラー--------//
            if (color == EmColor.COLOR)
            {
                // offset is the source's first image section. Its 16-byte header, an id and three
                // words ending with the image type, is copied unchanged.
                fileRead.seek(offset);//IMA2タグ直後
                byte[] Ima2HeaderBuf = new byte[16];
                fileRead.readBytes(ref Ima2HeaderBuf);
                fileWrite.writeBytes(Ima2HeaderBuf);

                byte[] imgTypeBuf = new byte[4];
                long currentPosition = fileWrite.getPresentPosition();
                fileWrite.seek(currentPosition - 4);
                fileWrite.readBytes(ref imgTypeBuf);
                fileWrite.seek(currentPosition);

                // The type just written is read back from the output. A type of 18 is rewritten as
                // 25; any other type is kept.
                int imgType = BitConverter.ToInt32(imgTypeBuf, 0);
                if (imgType == 18)
                {
                    fileWrite.seek(currentPosition - 4);
                    imgTypeBuf = BitConverter.GetBytes(25);
                    fileWrite.writeBytes(imgTypeBuf);
                }

                // Width, height and data length come next, completing the 28-byte section header
                // before thumbnailBuf.
                fileWrite.writeValue(width);
                fileWrite.writeValue(height);
                fileWrite.writeValue(thumbnailBuf.Length);
                fileWrite.writeBytes(thumbnailBuf);
                // Pads with zeros to a 4-byte boundary, for example position 1030 gives 1030 % 4 =
                // 2 and 2 zero bytes. Length counts the data, the padding and the 28 header bytes.
                int nPad = (int)(fileWrite.getPresentPosition()) % 4;
                if (nPad != 0)
                {
                    nPad = 4 - nPad;
                }
                byte[] padding = new byte[1];
                padding[0] = 0x00;
                for (int ii = 0; ii < nPad; ii++)
                {
                    fileWrite.writeBytes(padding);
                }
                directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + nPad + 28);
            }
            //--------モノクローム--------//
            else
            {
                byte[] ima2HeaderBuf = new byte[16];
                // With one image entry, the header comes from the source section at offset. Types
                // 25 and 18 are copied with the type changed to 26, and 26 is copied unchanged.
                // For any other type, ima2HeaderBuf stays all zero.
                if (iIMA2Count == 1)
                {
                    fileRead.seek(offset + 12);
                    byte[] imgTypeBuf = new byte[4];
                    fileRead.readBytes(ref imgTypeBuf);
                    int imgType = BitConverter.ToInt32(imgTypeBuf, 0);

                    if (imgType == 25 || imgType == 18)
                    {
                        fileRead.seek(offset);//IMA2タグ直後
                        fileRead.readBytes(ref ima2HeaderBuf);
                        byte[] buf = BitConverter.GetBytes(26);
                        buf.CopyTo(ima2HeaderBuf, 12);
                    }
                    else if (imgType == 26)
                    {
                        fileRead.seek(offset);//IMA2タグ直後
                        fileRead.readBytes(ref ima2HeaderBuf);
                    }
                    else
                    {
                        fileRead.seek(offset + 12);
                        fileRead.readBytes(ref imgTypeBuf);
                        imgType = BitConverter.ToInt32(imgTypeBuf, 0);
                        if (imgType == 25 || imgType == 26 || imgType == 18)
                        {
                            fileRead.seek(offset);//IMA2タグ直後
                            fileRead.readBytes(ref ima2HeaderBuf);
                        }
                    }
                }
                else
                {
                    // With more than one image entry, the header is read back from the previous
                    // entry's section as already written to the output, and a type of 18 becomes
                    // 26.
                    fileWrite.seek(directory.entry[entryIdx - 1].Offset);
                    fileWrite.readBytes(ref ima2HeaderBuf);

                    if (BitConverter.ToInt32(ima2HeaderBuf, 12) == 18)
                    {
                        byte[] buf = BitConverter.GetBytes(26);
                        buf.CopyTo(ima2HeaderBuf, 12);
                    }
                }

                // Writes at the slot's Offset, which the caller set to just after the previous
                // section's end.
                fileWrite.seek(directory.entry[entryIdx].Offset);
                fileWrite.writeBytes(ima2HeaderBuf);

                fileWrite.writeValue(width);
                fileWrite.writeValue(height);
                fileWrite.writeValue(thumbnailBuf.Length);
                fileWrite.writeBytes(thumbnailBuf);
                int nPad = (int)(fileWrite.getPresentPosition()) % 4;
                if (nPad != 0)
                {
                    nPad = 4 - nPad;
                }
                byte[] padding = new byte[1];
                padding[0] = 0x00;
                for (int ii = 0; ii < nPad; ii++)
                {
                    fileWrite.writeBytes(padding);
                }
                directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + nPad + 28);
            }


            return rc;

        }

        /// <summary>
        /// First(CEi)Thumbnai用出力
        /// </summary>
        /// <param name="directory">directory情報</param>
        /// <param name="entryIdx">サムネールの直下にあるEntry最前部</param>
        /// <param name="fileRead">読込みファイル情報</param>
        /// <param name="fileWrite">出力ファイル情報</param>
        /// <param name="thumbnailBuf">サムネールデータ</param>
        /// <param name="width">イメージの幅</param>
        /// <param name="height">イメージの高さ</param>
        /// <returns>処理結果</returns>
        private EmReturn outThumbnail_firstV4(DirectorySection directory, int entryIdx, FileIOReadWrite fileRead,
             FileIOReadWrite fileWrite, byte[] thumbnailBuf, int width, int height, EmColor color)
        {
            EmReturn rc = EmReturn.OK;


            fileRead.seek(directory.entry[entryIdx].Offset);
            //---------カラー----------//

            //headerlen

            Byte[] IMA2Buf = new byte[4];
            // The section starts with the id "SECi", then headerlen, hType and imageType words.
            // Together with width, height and data length, that is the 28-byte header counted in
            // Length.
            string IMA2 = "SECi";
            IMA2Buf = System.Text.Encoding.ASCII.GetBytes(IMA2);
            fileWrite.writeBytes(IMA2Buf);

            uint headerlen = 0x00200000;
            fileWrite.writeValue(headerlen);

            uint hType = 2;//generatorID　= 2
            fileWrite.writeValue(hType);

            // Image type is 25 for any save except MONOCHROME, which writes 26.
            uint imageType = 25; //IMAGE_TYPE_THUMB_PLAIN = 25
            if (color == EmColor.MONOCHROME)
            {
                imageType = 26;
            }
            fileWrite.writeValue(imageType);

            fileWrite.writeValue(width);
            fileWrite.writeValue(height);
            fileWrite.writeValue(thumbnailBuf.Length);
            fileWrite.writeBytes(thumbnailBuf);
            // Uses the same 4-byte padding rule as outThumbnai, so the next section or the
            // directory starts aligned.
            int nPad = (int)(fileWrite.getPresentPosition()) % 4;
            if (nPad != 0)
            {
                nPad = 4 - nPad;
            }
            byte[] padding = new byte[1];
            padding[0] = 0x00;
            for (int ii = 0; ii < nPad; ii++)
            {
                fileWrite.writeBytes(padding);
            }
            // For example, 80000 bytes of data that end on a 4-byte boundary give Length 80028.
            directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + nPad + 28);


            return rc;

        }

        /// <summary>
        /// モノクローム用ヘッダの出力
        /// </summary>
        /// <param name="directory">フゥイル情報、サムネイルのデータの位置の無い値</param>
        /// <param name="fileRead">読込みファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <returns>処理結果</returns>
        private EmReturn outMonoThumbnai(DirectorySection directory, FileIOReadWrite fileRead, FileIOReadWrite fileWrite)
        {
            EmReturn rc = EmReturn.OK;
            //---------モノクローム----------//
            int idx = 0;
            int defaultCnt = 0;
            // Finds the second IMA2 or IMAG entry. Index 0 can only ever be a first match, so idx
            // left at 0 means there is no second entry and nothing is written.
            for (int i = 0; i < directory.entry.Count; i++)
            {
                if (directory.entry[i].Type == "IMA2" || directory.entry[i].Type == "IMAG")
                {
                    defaultCnt++;
                    if (defaultCnt == 2)
                    {
                        idx = i;
                        break;
                    }
                }
            }


            if (idx == 0)
            {
                return rc;
            }

            // A zero Length marks an empty entry. A 28-byte section is built at the current output
            // position from the previous entry's 16-byte header, read back from the output, plus
            // three zero words for width, height and data length.
            if (directory.entry[idx].Length == 0)
            {

                directory.entry[idx].Offset = (uint)fileWrite.getPresentPosition();
                directory.entry[idx].Length = 28;
                directory.entry[idx].Type = directory.entry[idx - 1].Type;


                long currentPosition = fileWrite.getPresentPosition();
                fileWrite.seek(directory.entry[idx - 1].Offset);

                //IMA2ブロック部をコピーしてくる
                byte[] data = new byte[16];//headerlen部分コピー
                fileWrite.readBytes(ref data);
                uint val = 0;//変更文字列部はすべて0で出力
                fileWrite.seek(currentPosition);
                fileWrite.writeBytes(data);
                fileWrite.writeValue(val);
                fileWrite.writeValue(val);
                fileWrite.writeValue(val);
            }
            else
            {
                // Otherwise the whole section is copied from its source offset, and the entry is
                // moved to the output position where it was written.
                fileRead.seek(directory.entry[idx].Offset);

                byte[] data = new byte[directory.entry[idx].Length];//headerlen部分コピー
                fileRead.readBytes(ref data);
                directory.entry[idx].Offset = (uint)fileWrite.getPresentPosition();
                fileWrite.writeBytes(data);

            }

            return rc;

        }

        /// <summary>
        ///  Directory部分を出力する
        /// </summary>
        /// <param name="directory">フゥイル情報</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <returns>処理結果</returns>
        private EmReturn outDirectory(DirectorySection directory, FileIOReadWrite fileWrite)
        {

            //section ID
            byte[] bufString = System.Text.Encoding.ASCII.GetBytes(directory.SectionId);
            // Layout: SectionId, SectionVersion and EntriesNumber, then Offset, Length and Type
            // for each entry, then the directory start position.
            fileWrite.writeBytes(bufString);

            //dVectio version
            uint ver = directory.SectionVersion;
            fileWrite.writeValue(ver);

            uint EntryNum = directory.EntriesNumber;
            fileWrite.writeValue(EntryNum);

            foreach (DirectorySectionEntry c in directory.entry)
            {
                uint val = c.Offset;
                fileWrite.writeValue(val);
                val = c.Length;
                fileWrite.writeValue(val);
                bufString = System.Text.Encoding.ASCII.GetBytes(c.Type);
                fileWrite.writeBytes(bufString);
            }

            // endPos subtracts 12 bytes per entry plus 12 for the header. That equals the
            // directory start when SectionId and each Type are four ASCII bytes. Example: 5
            // entries ending at 100072 give 100072 - 72 = 100000.
            uint endPos = (uint)((uint)fileWrite.getPresentPosition() - (directory.entry.Count + 1) * 4 * 3);

            return fileWrite.writeValue(endPos);
        }



        /////////// 

        /// <summary>IFD 0th　エントリーを作成する
        /// </summary>
        /// <param name="fileInfo">ファイル情報　さんてんの時は使わない</param>
        /// <param name="ifd">IFD0th</param>
        /// <param name="usImageWidth">Image Width</param>
        /// <param name="usImageHeight">Image Height</param>
        /////////////
        private void makeIfd0th(ImageFileInfo fileInfo, Ifd ifd,
                                     ushort usImageWidth,
                                     ushort usImageHeight)
        {
            // Adds 12 entries. Only the two RATIONAL resolutions set a nonzero valueSize, so
            // chgValueOffset gives only them out-of-line offsets. Each entry has count 1, while a
            // RATIONAL's Value list holds a numerator and a denominator.
            IfdEntry entry = null;
            ushort usValue = 0;
            uint uiValue = 0;

            // IMAGE_WIDTH
            entry = new IfdEntry();
            usValue = usImageWidth;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_IMAGEWIDTH;
            ifd.addEntry(entry);

            // IMAGE_HEIGHT
            entry = new IfdEntry();
            usValue = usImageHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_IMAGEHEIGHT;
            ifd.addEntry(entry);

            // IMAGE_ORIENTATION
            entry = new IfdEntry();
            usValue = 1;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_ORIENTATION;
            ifd.addEntry(entry);
            LanveNorUtility.Log("TAG_ORIENTATION complete", false);

            // X_RESOLUTION
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            // valueSize 8 covers the two uints of the RATIONAL: numerator 180, then denominator 1.
            entry.valueSize = sizeof(uint) * 2;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_XRESOLUTION;
            ifd.addEntry(entry);
            LanveNorUtility.Log("TAG_XRESOLUTION complete", false);

            // Y_RESOLUTION
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = sizeof(uint) * 2;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_YRESOLUTION;
            ifd.addEntry(entry);
            LanveNorUtility.Log("TAG_YRESOLUTION complete", false);

            // RESOLUTION_UNIT
            entry = new IfdEntry();
            usValue = 2;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_RESOLUTIONUNIT;
            ifd.addEntry(entry);
            LanveNorUtility.Log("TAG_RESOLUTION complete", false);

            // STRIP_OFFSETS
            entry = new IfdEntry();
            // 8 equals headerlen in makeThumbnail, which sets this tag again to that same value.
            uiValue = 8;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_STRIPOFFSETS;
            ifd.addEntry(entry);

            // ROWS_PER_STRIP
            entry = new IfdEntry();
            // ROWS_PER_STRIP equals the image height, so the whole main image is described as one
            // strip.
            usValue = usImageHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_ROWSPERSTRIP;
            ifd.addEntry(entry);

            // STRIP_BYTE_COUNTS
            entry = new IfdEntry();
            // Created as 0. makeThumbnail sets it later, along with the JPEG offset and length
            // fields.
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_STRIPBYTECOUNTS;
            ifd.addEntry(entry);

            // COMPRESSION
            entry = new IfdEntry();
            usValue = 6;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_COMPRESSION;
            ifd.addEntry(entry);

            // JPEG_INTERCHANGE_FORMAT
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMAT;
            ifd.addEntry(entry);
            // JPEG_INTERCHANGE_FORMAT_LENGTH
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH;
            ifd.addEntry(entry);
        }

        /// <summary>IFD 1th　エントリーを作成する
        /// </summary>
        /// <param name="fileInfo">ファイル情報　さんてんの時は使わない</param>
        /// <param name="ifd">IFD1th</param>
        /// <param name="usWidth">Image Width</param>
        /// <param name="usHeight">Image Height</param>
        /////////////
        private void makeIfd1th(ImageFileInfo fileInfo, Ifd ifd,
                                     ushort usWidth,
                                     ushort usHeight)
        {
            // Adds ten entries. The two resolutions are RATIONAL with valueSize 8, so the 1th
            // IFD's value area is 16 bytes. STRIP_BYTE_COUNTS stays 0, because makeThumbnail sets
            // only 0th tags.
            IfdEntry entry = null;
            ushort usValue = 0;
            uint uiValue = 0;
            // IMAGE_WIDTH 1TH
            entry = new IfdEntry();
            usValue = usWidth;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_IMAGEWIDTH;
            ifd.addEntry(entry);

            // IMAGE_HEIGHT 1TH
            entry = new IfdEntry();
            usValue = usHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_IMAGELENGTH;
            ifd.addEntry(entry);

            // COMPRESSION 1TH
            entry = new IfdEntry();
            usValue = 6;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_COMPRESSION;
            ifd.addEntry(entry);

            // STRIP_OFFSETS 1TH
            entry = new IfdEntry();
            uiValue = 8;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_1TH_STRIPOFFSETS;
            ifd.addEntry(entry);

            // SAMPLES_PER_PIXEL 1TH
            entry = new IfdEntry();
            usValue = 3;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_SAMPLESPERPIXEL;
            ifd.addEntry(entry);

            // STRIP_BYTE_COUNTS 1TH
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_1TH_STRIPBYTECOUNTS;
            ifd.addEntry(entry);

            // X_RESOLUTION 1TH
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = sizeof(uint) * 2;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_XRESOLUTION;
            ifd.addEntry(entry);

            // Y_RESOLUTION 1TH
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = sizeof(uint) * 2;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_YRESOLUTION;
            ifd.addEntry(entry);

            // PLANAR_CONFIGURATION 1TH
            entry = new IfdEntry();
            usValue = 1;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_PLANARCONFIGURATION;
            ifd.addEntry(entry);

            // RESOLUTION_UNIT 1TH
            entry = new IfdEntry();
            usValue = 2;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_RESOLUTIONUNIT;
            ifd.addEntry(entry);
        }


        /////////////////

        /// <summary>
        ///  レイアウトを確定させる
        /// </summary>
        /// <param name="ifd">flemidエントリー</param>
        /// <param name="offsetEnd">きんもつ部分のoffset値</param>
        ////////////
        public void chgValueOffset(Ifd ifd, ref uint offsetEnd)
        {
            // Offsets are handed out in ifd.list order. For example, offsetEnd 50158 with two
            // 8-byte RATIONALs gives them 50158 and 50166 and leaves offsetEnd at 50174. ASCII
            // values take one extra byte, and MAKERNOTE entries get no offset.
            foreach (KeyValuePair<uint, IfdEntry> c in ifd.list)
            {
                IfdEntry e = c.Value;
                if (e.valueSize != 0 && e.tagId != (uint)EmTagID.TAG_MAKERNOTE)
                {
                    e.valueOffset = offsetEnd;
                    offsetEnd += (uint)(e.valueSize);
                    if (e.fieldType == EmFieldType.ASCII)
                    {
                        offsetEnd++;
                    }
                }
            }
        }

        /////////

        /// <summary>エントリーをバッグへ移す
        /// </summary>
        /// <param name="ifd">IFDのエントリー</param>
        /// <param name="byteArray">convert先</param>
        //////////
        public void chgIFDtoArray(Ifd ifd, ref byte[] byteArray)
        {
            byte[] tag = new byte[2];
            byte[] type = new byte[2];
            byte[] count = new byte[4];
            byte[] value = new byte[4];
            int counter = 0;
            int uiValue = 0;

            // Each entry takes 12 bytes starting at index 2: tag (2), type (2), count (4) and
            // value (4). For example, the third entry fills indexes 26 to 37. BitConverter writes
            // these in the machine's byte order.
            foreach (KeyValuePair<uint, IfdEntry> c in ifd.list)
            {
                IfdEntry e = c.Value;
                tag = BitConverter.GetBytes((ushort)(e.tagId));
                type = BitConverter.GetBytes((ushort)((int)(e.fieldType)));
                count = BitConverter.GetBytes((uint)(e.count));
                // SHORT values are widened into the 4-byte value field and LONG values are copied.
                // RATIONAL stores valueOffset, and any other type stores 0.
                foreach (object d in e.Value)
                {
                    switch (e.fieldType)
                    {
                        case EmFieldType.SHORT:
                            uiValue = (ushort)(d);
                            break;
                        case EmFieldType.LONG:
                            uiValue = (int)((uint)d);
                            break;
                        case EmFieldType.RATIONAL:
                            uiValue = (int)e.valueOffset;
                            break;
                        default:
                            uiValue = 0;
                            break;
                    }

                    // After the inner loop, value holds only the last element converted. A
                    // RATIONAL entry's 4-byte field holds the offset of its 8-byte value.
                    value = BitConverter.GetBytes(uiValue);
                }

                //set entry
                tag.CopyTo(byteArray, (counter * 12) + 2);
                type.CopyTo(byteArray, (counter * 12) + 2 + 2);
                count.CopyTo(byteArray, (counter * 12) + 2 + 4);
                value.CopyTo(byteArray, (counter * 12) + 2 + 8);

                counter++;
            }
        }
    }

}
