using System;
using System.Collections.Generic;
using System.Text;
using LanveNor.Common;
using System.Diagnostics;
using LanveNor.Manager.ImageProcessingManager;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3Fファイル保存処理クラス
    /// </summary>
    public class FileIOSaveX3fFile
    {
        /// <summary>
        /// サムネイルのディレクトリセクションの準備をする
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="color"></param>
        /// <param name="image"></param>
        public EmReturn writeX3fThumbnail(ImageFileInfo fileInfo, EmColor color, Image image)
        {
            EmReturn ret = EmReturn.OK;

            //ファイルアクセス中の他プロセスによる排他対策
            int count;
            // Each attempt reopens both files from scratch, so a failure caused by another process
            // holding the file can clear before the next try. A failed attempt waits 2000 ms,
            // including after the third, so giving up costs about six seconds of sleeping.
            for (count = 0; count < 3; count++ )
            {
                ret = writeX3fThumbnailMain(fileInfo, color, image);

                if(ret == EmReturn.OK)
                {
                    break;
                }
                System.Threading.Thread.Sleep(2000);
            }
            // count reaches 3 only when no attempt broke out with OK. Persistent failure is then
            // reported by throwing an IOException rather than by returning NG, so callers must
            // catch it.
            if(count == 3)
            {
                throw new System.IO.IOException();
            }


            return ret;
        }
        
        /// <summary>
        /// Performs one attempt. It returns OK only when every step, the directory write and the
        /// rename of the temporary file all succeeded; any other outcome returns a non-OK code, and
        /// the finally block deletes the temporary file.
        /// </summary>
        public EmReturn writeX3fThumbnailMain(ImageFileInfo fileInfo, EmColor color, Image image)
        {
            EmReturn ret = EmReturn.OK;
            // Filled by readDirectorySection and then edited in place by every later step; its
            // entries' Offset and Length values at the end are exactly what outDirectory writes.
            DirectorySection directory = new DirectorySection();
            FileIOReadWrite fileRead;
            FileIOReadWrite fileWrite;
            string tmpFileName;

            // The output goes to a sibling file, so the original is not written to until
            // changeTempToBase runs.
            tmpFileName = fileInfo.FileName + ".tmp";

            fileRead = new FileIOReadWrite();
            fileWrite = new FileIOReadWrite();
            try
            {
                // Both files use the byte order recorded for the source, so numeric fields that
                // are copied or rewritten keep the same encoding.
                fileRead.byteOrder = fileInfo.x3fByteOrder;
                fileRead.openRead(fileInfo.FileName);
           
                fileWrite.byteOrder = fileInfo.x3fByteOrder;

                LanveNorUtility.Log("before openWrite", false); // use Log 2014.01.05

                // If openRead or openWrite throws, the catch below turns it into NG and the
                // finally block still closes both objects.
                fileWrite.openWrite(tmpFileName);

                //ディレクトリセクションを読み込む
                FileIODirectorySection fileIODirectorySection = new FileIODirectorySection();
                ret = fileIODirectorySection.readDirectorySection(fileRead, directory);
                //IMA2を探す
                DirectorySectionEntry entryColor = getColorEntry(directory);
                // Fewer than three image entries. A new preview section is appended where the old
                // directory began; only the bytes before that point are copied, so the old
                // directory is not carried over and is replaced by the one outDirectory writes.
                if(entryColor == null)
                {
                    //IMA2が存在しない

                    //ディレクトリの位置を移動
                    uint fileSize = fileRead.getFileSize();
                    uint directoryOffset = 0;
                    // The last 4 bytes of an X3F file hold the directory's offset. outDirectory
                    // writes this same trailing value at the end of the new file, so a later save
                    // finds the new directory.
                    ret = fileRead.readValue(fileSize - 4, ref directoryOffset);
                    if(ret != EmReturn.OK)
                    {
                        goto EXIT_FUNC;
                    }
                    //IMA2を追加
                    DirectorySectionEntry entry = new DirectorySectionEntry();
                    // The new section can take the old directory offset because copyHeaderBlock
                    // below copies exactly that many bytes on its plain copy path, leaving the
                    // write position there.
                    entry.Offset = directoryOffset;
                    // 28 is the section header alone: 16 header bytes plus width, height and data
                    // length. outThumbnail_firstV4 replaces it with the real length once the JPEG
                    // is written.
                    entry.Length = 28;
                    entry.Type = "IMA2";//IMA2の場合長方形
                    directory.entry.Add(entry);
                    // EntriesNumber is bumped beside every Add or Insert because outDirectory
                    // writes it separately from the entry list.
                    directory.EntriesNumber += 1;
                    // Add placed the new entry at the end of the list, so its index is the new
                    // count minus one.
                    int entryIdx = (int)directory.EntriesNumber - 1;

                    //大きい方に合わせる
                    int width = 1440;
                    int height = 960;

                    int maxThumbSize = 0;
                    if (width > height)
                    {
                        maxThumbSize = width;
                    }
                    else
                    {
                        maxThumbSize = height;
                    }

                    // makeThumbnail fills these with the scaled preview size, and they become the
                    // width and height fields of the section header.
                    int imageWidth = 0;
                    int imageHeight = 0;

                    //JPEGを作成
                    byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, maxThumbSize, ref imageWidth, ref imageHeight);
                    
                    //ファイルの先頭を移動
                    ret = copyHeaderBlock(fileInfo, fileRead, fileWrite, entry.Offset, color);
                    if(ret != EmReturn.OK)
                    {
                        goto EXIT_FUNC;
                    }

                    // Writes a complete section header instead of copying one, since there is no
                    // existing preview section to borrow it from.
                    ret = outThumbnail_firstV4(directory, entryIdx, fileRead, fileWrite, thumbnailBuf,
                                        imageWidth, imageHeight, color);
                    if(ret != EmReturn.OK)
                    {
                        goto EXIT_FUNC;
                    }
                }
                else
                {
                    //IMA2が存在する

                    //ヘッダ出力
                    //ファイルの先頭を移動
                    ret = fileRead.seek((long)entryColor.Offset + 12);
                    if(ret != EmReturn.OK)
                    {
                        goto EXIT_FUNC;
                    }
                    // The data-format word sits 12 bytes into the section. Its value selects one
                    // of the three rewrite strategies below.
                    int thumbnailFormat = 0;
                    fileRead.readValue(ref thumbnailFormat);
                    // Format 3: copyDataBlock copies the header and the sections before the chosen
                    // entry, then that entry and the two after it are copied byte for byte, each
                    // moved to the current output position. No new preview is made on this path.
                    if(thumbnailFormat == 3)
                    {
                        //ヘッダー
                        ret = copyHeaderBlock(fileInfo, fileRead, fileWrite, directory.entry[0].Offset, color);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //ヘッダー以陰出力処理
                        int entryIdx = 0;
                        // entryIdx comes back as the index copyDataBlock stopped at, and the three
                        // explicit copies below continue from it. An index past the end of the
                        // list throws, and the catch turns that into NG.
                        ret = copyDataBlock(directory, fileRead, fileWrite, color, fileInfo, ref entryIdx, false);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        // Rejects an entry whose span runs past the end of the source before a
                        // buffer of its Length is allocated.
                        if(!isEntryInFile(fileRead, directory.entry[entryIdx]))
                        {
                            ret = EmReturn.NG;
                            goto EXIT_FUNC;
                        }
                        byte[] buf = new byte[directory.entry[entryIdx].Length];

                        ret = fileRead.readBytes(directory.entry[entryIdx].Offset, ref buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //ファイルポインタの現在位置を取得
                        long presentPosition = fileWrite.getPresentPosition();
                        ret = fileWrite.writeBytes(buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        buf = null;

                        //現在の書き込みファイルのポインタと差し替える
                        directory.entry[entryIdx].Offset = (uint)presentPosition;

                        // A length not divisible by 4 is only reported to the debugger; the copy
                        // still proceeds without padding.
                        if(directory.entry[entryIdx].Length % 4 != 0)
                        {
                            System.Diagnostics.Debug.WriteLine("Directory length not divide by 4");
                        }

                        // The same read, write and re-point sequence repeats for the next two
                        // entries.
                        entryIdx += 1;

                        if(!isEntryInFile(fileRead, directory.entry[entryIdx]))
                        {
                            ret = EmReturn.NG;
                            goto EXIT_FUNC;
                        }
                        buf = new byte[directory.entry[entryIdx].Length];

                        ret = fileRead.readBytes(directory.entry[entryIdx].Offset, ref buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //ファイルポインタの現在位置を取得
                        presentPosition = fileWrite.getPresentPosition();
                        ret = fileWrite.writeBytes(buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        buf = null;

                        //現在の書き込みファイルのポインタと差し替える
                        directory.entry[entryIdx].Offset = (uint)presentPosition;

                        if(directory.entry[entryIdx].Length % 4 != 0)
                        {
                            System.Diagnostics.Debug.WriteLine("Directory length not divide by 4");
                         }

                        entryIdx += 1;

                        if(!isEntryInFile(fileRead, directory.entry[entryIdx]))
                        {
                            ret = EmReturn.NG;
                            goto EXIT_FUNC;
                        }
                        buf = new byte[directory.entry[entryIdx].Length];

                        ret = fileRead.readBytes(directory.entry[entryIdx].Offset, ref buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //ファイルポインタの現在位置を取得
                        presentPosition = fileWrite.getPresentPosition();
                        ret = fileWrite.writeBytes(buf);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        buf = null;

                        //現在の書き込みファイルのポインタと差し替える
                        directory.entry[entryIdx].Offset = (uint)presentPosition;
                        if(directory.entry[entryIdx].Length % 4 != 0)
                        {
                            System.Diagnostics.Debug.WriteLine("Directory length not divide by 4");
                        }
                    }
                    else if(thumbnailFormat == 0x1A && color == EmColor.COLOR)
                    {
                        // A color file whose third image section has format 0x1A. Everything
                        // before that section is copied verbatim, so the write position equals
                        // entryColor.Offset and the new preview can take that offset.
                        ret = copyHeaderBlock(fileInfo, fileRead, fileWrite, entryColor.Offset, color);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //サムネイルを下に追加する
                        DirectorySectionEntry entry = new DirectorySectionEntry();
                        entry.Offset = entryColor.Offset;
                        entry.Length = 28;
                        entry.Type = "IMA2";//IMA2の場合長方形
                        // The new entry is inserted before the current last entry, which therefore
                        // moves to entryIdx + 1.
                        int entryIdx = (int)directory.EntriesNumber - 1;
                        directory.entry.Insert(entryIdx, entry);
                        directory.EntriesNumber += 1;

                        //大きい方に合わせる
                        int width = 1440;
                        int height = 960;

                        int maxThumbSize = 0;
                        if(width > height)
                        {
                            maxThumbSize = width;
                        }
                        else
                        {
                            maxThumbSize = height;
                        }
                        int imageWidth = 0;
                        int imageHeight = 0;

                        //JPEGを作成
                        byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, maxThumbSize, ref imageWidth, ref imageHeight);
                        //サムネイル出力処理
                        ret = outThumbnail_firstV4(directory, entryIdx, fileRead, fileWrite, thumbnailBuf,
                                    imageWidth, imageHeight, color);


                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        // The section at entryColor is then copied after the preview, and its new
                        // offset is stored on the entry that follows the inserted one.
                        DirectorySectionEntry newEntryColor = new DirectorySectionEntry();

                        ret = copySection(fileRead, fileWrite, entryColor, newEntryColor, false);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        // Only Offset changes here; that entry keeps the Length and Type it was
                        // read with.
                        directory.entry[entryIdx+1].Offset = newEntryColor.Offset;
                    }
                    else
                    {
                        //ファイルの先頭を移動
                        ret = fileRead.seek((long)entryColor.Offset + 16);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        int width = 0;
                        ret = fileRead.readValue(ref width);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }
                        int height = 0;
                        ret = fileRead.readValue(ref height);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }


                        //大きい方に合わせる
                        width = 1440;
                        height = 960;

                        int maxThumbSize = 0;
                        if(width > height)
                        {
                            maxThumbSize = width;
                        }
                        else
                        {
                            maxThumbSize = height;
                        }

                        int imageWidth = 0;
                        int imageHeight = 0;

                        //JPEGを作成
                        byte[] thumbnailBuf = makeThumbnail(fileInfo, image, image.Width, image.Height, maxThumbSize, ref imageWidth, ref imageHeight);
                        //ファイルの版情報更新前に取得しておく
                        uint oldVersion = fileInfo.FileHeader.version;
                        
                        //ヘッダ出力

                        //ファイルの先頭を移動
                        if (fileInfo.version == 0x00040002)
                        {
                            // ver エントリーが先頭のものから
                            ret = copyHeaderBlock(fileInfo, fileRead, fileWrite, directory.entry[1].Offset, color);
                        }
                        else
                        {   // IMA2 エントリーが先頭のもの
                            // For version 0x00040002 the header copy stops at entry[1]'s offset
                            // instead of entry[0]'s. copyDataBlock reorders its copies for the
                            // same version.
                            ret = copyHeaderBlock(fileInfo, fileRead, fileWrite, directory.entry[0].Offset, color);
                        }

                        if (ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }


                        // copyHeaderBlock may have raised FileHeader.version to 0x00030001 through
                        // upExtendedHeader, which is why the old value was captured before the
                        // call.
                        uint changedVersion = fileInfo.FileHeader.version;
                        LanveNorUtility.Log("version changed from:" + oldVersion + " to:" + changedVersion, false);

                        bool isUpdated = false;

                        //3.0未満 -> 3.1
                        if (oldVersion < 0x00030000 && changedVersion == 0x00030001)
                        {
                            // A file below 3.0 that was promoted to 3.1 was written with the
                            // extended header, so every directory offset is moved 160 bytes later
                            // to describe positions in the new file. The source file itself is
                            // unchanged.
                            isUpdated = true;
                            LanveNorUtility.Log("Format changed. So shift offset 160bytes", false);
                            for (int i = 0; i < directory.entry.Count; i++)
                            {
                                LanveNorUtility.Log("++++----**** before directory.entry[i].Offset:" + directory.entry[i].Offset, false);
                                directory.entry[i].Offset += 0xa0;
                                LanveNorUtility.Log("++++----**** after directory.entry[i].Offset:" + directory.entry[i].Offset, false);
                            }
                        }

                        string sensroId = null;
                        fileInfo.getTagValue(EmTagID.TAG_PROP_SENSORID, ref sensroId);




                        //ヘッダー以陰出力処理
                        uint entryColorOffset = entryColor.Offset;
                        //版の更新でずらしたIMA2のオフセットを読み込み側では元に戻す
                        if(isUpdated)
                        {

                            LanveNorUtility.Log("Format is updateed. So offset for DataFormat of fileRead - 160bytes", false);
                            // Directory offsets now describe the new layout, but the peek below
                            // reads the unchanged source, so the 160 bytes are taken off again.
                            entryColorOffset -= 0xa0;
                        }

                        
                        // The read position is saved and restored around the peek so that later
                        // copies continue from where they were.
                        long fileRead_presentPosition = fileRead.getPresentPosition();

                        fileRead.seek((long)entryColorOffset+12);

                        byte[] buf_temp = new byte[4];
                        fileRead.readBytes(ref buf_temp);

                        fileRead.seek(fileRead_presentPosition);

                        // BitConverter decodes in the machine's byte order, not through
                        // fileRead.byteOrder.
                        int ima2DataType = System.BitConverter.ToInt32(buf_temp, 0);

                        // The count is passed to outThumbnai, which takes a separate path when it
                        // is 3.
                        int iIMA2Count = directory.countIma2();

                      // A monochrome file with three image entries whose third holds format 0x19
                      // or 0x12 gets a fourth entry appended just past that section. It is given
                      // the color entry's type and a 28-byte length.
                      if (color == EmColor.MONOCHROME && iIMA2Count == 3)
                        {
                            if (ima2DataType == 0x19 || ima2DataType == 0x12)
                            {
                                // モノクロの時，モノクロの画像がない場合にはモノクロの画像をdestに付け加える
                                DirectorySectionEntry entry = new DirectorySectionEntry();
                                entry.Offset = entryColor.Offset + entryColor.Length;
                                entry.Length = 28;
                                entry.Type = entryColor.Type;//IMA2の場合長方形
                                directory.entry.Add(entry);
                                directory.EntriesNumber += 1;

                            }


  
                        }

                        int entryIdx = 0;
                        // copyDataBlock copies the sections before the preview slot and returns
                        // that slot's index in entryIdx. isUpdated makes it read the shifted
                        // offsets back at their source positions.
                        ret = copyDataBlock(directory, fileRead, fileWrite, color, fileInfo, ref entryIdx, isUpdated);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        //サムネイル出力処理
                        ret = outThumbnai(directory, entryIdx, fileRead, fileWrite, thumbnailBuf, imageWidth ,imageHeight, color, iIMA2Count, isUpdated);
                        if(ret != EmReturn.OK)
                        {
                            goto EXIT_FUNC;
                        }

                        if (color == EmColor.COLOR )
                        {
                            // For color output the fourth image entry, if there is one, is either
                            // copied from the source or written as an empty 28-byte section.
                            ret = outMonoThumbnai(directory, fileRead, fileWrite);
                            if(ret != EmReturn.OK)
                            {
                                goto EXIT_FUNC;
                            }
                        }
                        
                    }
                }



                // ret is OK here only if no step jumped to EXIT_FUNC with a failure.
                if(ret == EmReturn.OK)
                {
                    // The directory goes last because it records the final offsets and lengths of
                    // every section written above.
                    ret = outDirectory(directory, fileWrite);

                    if(ret == EmReturn.OK)
                    {
                        // Both files are closed before the rename so the temporary file can be
                        // moved over the original; the finally block closes them again.
                        fileRead.close();
                        fileWrite.close();

                        LanveNorUtility.Log("after close", false); // use Log 2014.01.05


                        // 一時ファイルからファイル名を変更
                        if (!LanveNorUtility.changeTempToBase(tmpFileName, fileInfo.FileName))
                        {   // 一時ファイルからファイル名の変更に失敗
                            // A failed rename yields NG, which makes writeX3fThumbnail retry.
                            ret = EmReturn.NG;
                        }

                     }
                }

            // Every early failure jumps here, skipping the directory write and the rename, so the
            // temporary file is discarded below.
            EXIT_FUNC:;
            }
            catch(Exception ex)
            {
                LanveNorUtility.Log("--Exception--:" + ex.Message, false); // use Log 2014.01.05
                // Any exception, including an out-of-range directory index, becomes NG so the
                // caller's retry loop still runs.
                ret = EmReturn.NG;
            }
            finally
            {
                fileRead.close();
                fileWrite.close();
                // Removes the temporary file left by a failed attempt so the next retry starts
                // from nothing.
                if( File.Exists(tmpFileName) == true )
                {
                    File.Delete(tmpFileName);
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks that an entry's byte range lies inside the source file. Comparing Length with
        /// size minus Offset avoids uint wrap-around in Offset + Length. For example, size 1000,
        /// offset 900 and length 200 give 200 &lt;= 100, which is false; offset 1200 fails the
        /// first test before the subtraction could wrap.
        /// </summary>
        private static bool isEntryInFile(FileIOReadWrite fileRead, DirectorySectionEntry entry)
        {
            uint fileSize = fileRead.getFileSize();
            return entry.Offset <= fileSize && entry.Length <= fileSize - entry.Offset;
        }

        /// <summary>
        /// Returns the third IMA2 or IMAG entry, counting in directory order, or null when fewer
        /// than three exist. Entries of other types are skipped and not counted.
        /// </summary>
        private DirectorySectionEntry getColorEntry(DirectorySection directory)
        {
            int iEntryCount;

            iEntryCount = 0;
            for (int i = 0; i < directory.entry.Count; i++)
            {
                if((directory.entry[i].Type == "IMA2") || directory.entry[i].Type == "IMAG")
                {
                    iEntryCount++;
                    if(iEntryCount == 3)
                    {
                        return directory.entry[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// サムネイルを作成する
        /// </summary>
        private byte[] makeThumbnail(ImageFileInfo fileInfo, Image image, int imageWidth, int imageHeight,  int maxSize, ref int resizeWidth, ref int resizeHeight)
        {
            LanveNorUtility.Log("base thumbnailSize with AspectRatio width:" + imageWidth + " height:" + imageHeight, false);

            // Fills resizeWidth and resizeHeight, the size the image is scaled to, from maxSize
            // and the source dimensions.
            FileIOUtility.calculationThumbnailImageRatio(maxSize, imageWidth, imageHeight, ref resizeWidth, ref resizeHeight, true);
            
            // Offsets inside both IFDs count from a base 8 bytes before the returned array's data,
            // so the first JPEG starts at offset 8.
            uint offset0thElm1  = 0x08;
            uint off0thIfd = 0;
            uint off0thDataEnd = 0;
            uint off1thtDataEnd = 0;

            uint offThumbnail = 0;
            uint offThumbnailwStart = 0;

            Ifd ifd0th = new Ifd();
            Ifd ifd1th = new Ifd();

            //0thIFD
            makeIfd0th(fileInfo, ifd0th, (ushort)resizeWidth, (ushort)resizeHeight);

            //1thIFD
            ushort usWidth = 160;
            // The second IFD describes a 160-wide box. Landscape keeps width 160 and scales the
            // height; portrait sets height 160 and scales the width, truncating. 1440x960 gives
            // 160x106, 960x1440 gives 106x160, and a square gives 160x160.
            ushort usHeight = 120;
            if(resizeWidth < resizeHeight)
            {
                usHeight = usWidth;
                usWidth = (ushort)((float)usHeight * (float)resizeWidth / (float)resizeHeight);
            }
            else
            {
                usHeight = (ushort)((float)usWidth * (float)resizeHeight / (float)resizeWidth);
            }

            makeIfd1th(fileInfo, ifd1th, usWidth, usHeight);


            //JPEGの作成
            Bitmap scaledPhoto = new Bitmap(image, resizeWidth, resizeHeight);
            MemoryStream stream = new MemoryStream();
            scaledPhoto.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] jpegBuf0 = stream.ToArray();
            stream.Dispose();
            stream.Close();
            stream = null;


            // The 0th IFD follows the first JPEG: a 50,000-byte JPEG puts it at 50,008. An IFD
            // takes 2 bytes of count, 12 bytes per entry and a 4-byte next-IFD pointer.
            off0thIfd = offset0thElm1 + (uint)jpegBuf0.Length;
            off0thDataEnd = (uint)(off0thIfd + ifd0th.Count * 12 + 2 + 4);//offset0thElmo
            // Places each out-of-line value, the 8-byte rationals, right after the 0th IFD and
            // moves off0thDataEnd past them.
            chgValueOffset(ifd0th, ref off0thDataEnd);

            LanveNorUtility.Log("chgValueOffset complete off0thDataEnd:" + off0thDataEnd, false);

            // The 1th IFD starts where the 0th IFD's value data ends; this offset also becomes the
            // 0th IFD's next-IFD pointer.
            offThumbnail = off0thDataEnd;
            off1thtDataEnd = off0thDataEnd + (uint)(ifd1th.Count * 12 + 2 + 4);

            LanveNorUtility.Log("*** Save JPEG **** before chgValueOffset off1thtDataEnd:" + off1thtDataEnd, false);

            // After this call, off1thtDataEnd is where the second JPEG begins.
            chgValueOffset(ifd1th, ref off1thtDataEnd);

            LanveNorUtility.Log("*** Save JPEG **** after chgValueOffset off1thtDataEnd:" + off1thtDataEnd, false);
            MemoryStream stream1 = new MemoryStream();
            scaledPhoto.Save(stream1, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] jpegBuf1 = stream1.ToArray();
            stream1.Close();
            stream1.Dispose();
            stream1 = null;


            //長さを四捨五入
            uint jpegLength = 0;
            // Rounds the length up to a multiple of 4: 10,001 bytes become 10,004, and 10,000
            // stays 10,000. The JPEG length tag records the rounded value.
            if((jpegBuf1.Length % 4) > 0)
            {
                jpegLength = (uint)(jpegBuf1.Length / 4) * 4 + 4;
            }
            else
            {
                jpegLength = (uint)jpegBuf1.Length;
            }
            byte[] addBuf = new byte[jpegLength - jpegBuf1.Length];

            offThumbnailwStart = off1thtDataEnd;
            // The JPEG interchange tags point at the second JPEG. The strip tags below point at
            // the first JPEG, at offset 8, with its unpadded length.
            ifd0th.setTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMAT, offThumbnailwStart);

            LanveNorUtility.Log("*** Save JPEG *** offThumbnailwStart:" + offThumbnailwStart, false);

            ifd0th.setTagValue(EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, jpegLength);//JPEGサイズ

            LanveNorUtility.Log("*** Save JPEG *** thumbnailLen:" + jpegLength, false);

            ifd0th.setTagValue(EmTagID.TAG_STRIPOFFSETS, offset0thElm1);
            ifd0th.setTagValue(EmTagID.TAG_STRIPBYTECOUNTS, (uint)jpegBuf0.Length);



            // The array is sized for the 8-byte lead, the first JPEG, the padded second JPEG and
            // both IFD spans. The offsets count from 8 bytes before the array, whose data starts
            // with the first JPEG, so each part goes at its offset minus offset0thElm1 and the
            // last 8 bytes stay zero.
            byte[] byteArray = new byte[offset0thElm1 + jpegBuf0.Length + jpegLength + (off1thtDataEnd - offThumbnail) + (off0thDataEnd - off0thIfd)];
            int arrayIdx = 0;

            // The first JPEG fills the array from index 0, which is offset 8 in IFD terms.
            jpegBuf0.CopyTo(byteArray, arrayIdx);
            arrayIdx += jpegBuf0.Length;
            jpegBuf0 = null;

            byte[] ifdBuf0 = new byte[ifd0th.Count * 12 + 2 + 4];
            chgIFDtoArray(ifd0th, ref ifdBuf0);
            // The last 4 bytes of the 0th IFD are its next-IFD pointer, set to the 1th IFD's
            // offset; BitConverter writes it in machine byte order.
            BitConverter.GetBytes(offThumbnail).CopyTo(ifdBuf0, ifdBuf0.Length-4);
            ifdBuf0.CopyTo(byteArray, arrayIdx);
            // The index jumps over the 0th IFD's value data area, which is filled after both IFDs
            // are in place.
            arrayIdx = (int)(offThumbnail - offset0thElm1);
            ifdBuf0 = null;


            byte[] ifdBuf1 = new byte[ifd1th.Count * 12 + 2 + 4];
            chgIFDtoArray(ifd1th, ref ifdBuf1);
            // A zero next-IFD pointer marks the 1th IFD as the last one.
            BitConverter.GetBytes((uint)0).CopyTo(ifdBuf1, ifdBuf1.Length-4);
            ifdBuf1.CopyTo(byteArray, arrayIdx);
            arrayIdx = (int)(off1thtDataEnd - offset0thElm1);
            ifdBuf1 = null;

            // Rational data is written only after both IFDs are in place, into the gaps the index
            // jumps left; the 8-byte base is passed with the array.
            FileIOUtility.writeRationalValues(ifd0th, byteArray, offset0thElm1);
            FileIOUtility.writeRationalValues(ifd1th, byteArray, offset0thElm1);

            // The second JPEG ends the data, and the rounding bytes after it up to jpegLength stay
            // zero.
            jpegBuf1.CopyTo(byteArray, arrayIdx);
            arrayIdx += jpegBuf1.Length;
            
            scaledPhoto.Dispose();

            return byteArray;
        }




        /// <summary>
        /// ベリファイ用コールバック
        /// </summary>
        public Boolean thumbnailCallback()
        {
            // Always returns false.
            return false;
        }


        /// <summary>
        /// X3Fファイルヘッダブロックコピー処理
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="fileRead">入力ファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <param name="offsetIMA2">IMA2ディレクトリセクションオフセット</param>
        /// <param name="color">カラー</param>
        private EmReturn copyHeaderBlock(ImageFileInfo fileInfo, FileIOReadWrite fileRead, FileIOReadWrite fileWrite, uint offsetIMA2, EmColor color)
        {
            EmReturn ret = EmReturn.OK;

            string sensroId = null;
            fileInfo.getTagValue(EmTagID.TAG_PROP_SENSORID, ref sensroId);
            

            // X3fVersion < 3.0 && modelがF20 && monochrome
            if( fileInfo.version <= 0x00030000 && sensroId == "F20" && color == EmColor.MONOCHROME )
            {   // バージョンを書き換えて，拡張ヘッダの書き込みを追加する
                // The F20 monochrome path for versions up to 3.0 does not copy up to offsetIMA2.
                // It writes a 40-byte header with a new version plus the extended header, so the
                // write position afterwards depends on the source version. upHeader's result is
                // replaced by upExtendedHeader's.
                ret = upHeader(fileRead, fileWrite);
                
                ret = upExtendedHeader(fileRead, fileWrite, fileInfo);
            }
            else
            {
                // Otherwise the first offsetIMA2 bytes are copied unchanged. This leaves the write
                // position at offsetIMA2, so the sections written next line up with their source
                // offsets.
                ret = fileRead.seek(0);

                FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)( offsetIMA2 ));
            }

            return ret;
        }

        /// <summary>
        /// Copies the 40-byte file header with bytes 4 to 7 replaced; read as a little-endian uint
        /// they give 0x00030001, the version upExtendedHeader records. The read position ends at
        /// 40, where upExtendedHeader continues.
        /// </summary>
        private EmReturn upHeader(FileIOReadWrite fileRead, FileIOReadWrite fileWrite)
        {
            Byte[] buf = new Byte[40];


            fileRead.seek(0);

            fileRead.readBytes(ref buf);


            buf[4] = (byte)0x01;
            buf[5] = (byte)0x00;
            buf[6] = (byte)0x03;
            buf[7] = (byte)0x00;// version : "FOVb" -> "3.1"
            
            return    fileWrite.writeBytes(buf);
        }

        // バージョンが "3.0" 以前なら，拡張ヘッダの書き込み
        private EmReturn upExtendedHeader(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, ImageFileInfo fileInfo)
        {
            // Continues reading from byte 40 and writes the blocks in the 3.1 layout. Each listed
            // version writes 384 bytes here: 2.1 and 2.2 read 192 bytes and add zero blocks,
            // including a ColorMode block not taken from the source; 2.3 reads 224; 3.0 reads 384
            // and copies them unchanged. ret is always OK.
            EmReturn ret = EmReturn.OK;
            Byte[] buf1 = new Byte[32];// version

            Byte[] buf2 = new Byte[32];
            for (int i = 0; i < 32; i++)
            {
                buf1[i] = 0;
                buf2[i] = 0;
            }

            // TotalWhiteBalanceData
            Byte[] twb_g = new Byte[32]; for(int i=0; i<32; i++) twb_g[i] = 0;
            Byte[] twb_ci = new Byte[128]; for(int i=0; i<128; i++) twb_ci[i] = 0;

            // TotalWhiteBalanceData V2.2
            Byte[] twb_g22 = new Byte[64]; for(int i=0; i<64; i++) twb_g22[i] = 0;
            Byte[] twb_ci22 = new Byte[256]; for(int i=0; i<256; i++) twb_ci22[i] = 0;



            // Any other version writes nothing here but is still promoted below if it is under
            // 3.1.
            switch( (int)fileInfo.FileHeader.version )
            {
            case 0x00020001 :// "2.1"
            case 0x00020002 :// "2.2"

                fileRead.readBytes(ref buf1 );// version
                fileWrite.writeBytes( buf1 );

                // ColorMode ("0.0" -> "2.1"の時，-> 2.2  =>  fileIOReadCommon で判定)
                fileWrite.writeBytes( buf2 );

                // Extended
                fileRead.readBytes(ref twb_g );   
                fileWrite.writeBytes( twb_g );

                // Each copied white-balance block is followed by a zero block of the same size,
                // doubling its space in the output.
                for(int i=0; i<32; i++)  twb_g[i] = 0;
                fileWrite.writeBytes( twb_g );

                fileRead.readBytes(ref twb_ci );   
                fileWrite.writeBytes( twb_ci );

                for(int i=0; i<128; i++)  twb_ci[i] = 0;
                fileWrite.writeBytes( twb_ci );

                break;

            case 0x00020003 : // "2.3"

                fileRead.readBytes(ref buf1 );// version
                fileWrite.writeBytes( buf1 );

                // ColorMode
                fileRead.readBytes(ref buf2 );   
                fileWrite.writeBytes( buf2 );

                // Extended
                fileRead.readBytes(ref twb_g );   
                fileWrite.writeBytes( twb_g );

                for(int i=0; i<32; i++)  twb_g[i] = 0;
                fileWrite.writeBytes( twb_g );

                fileRead.readBytes(ref twb_ci );   
                fileWrite.writeBytes( twb_ci );

                for(int i=0; i<128; i++)  twb_ci[i] = 0;
                fileWrite.writeBytes( twb_ci );

                break;

            case 0x00030000  :// "3.0"

                // version
                fileRead.readBytes(ref buf1 );
                fileWrite.writeBytes( buf1 );

                // ColorMode
                fileRead.readBytes(ref buf2 );   
                fileWrite.writeBytes( buf2 );

                // TotalWhiteBalanceData V2.2
                fileRead.readBytes(ref twb_g22 );   //   "3.0" -> 2.2
                fileWrite.writeBytes( twb_g22 );

                fileRead.readBytes(ref twb_ci22 );   
                fileWrite.writeBytes( twb_ci22 );

                break;
            }


            // Only the in-memory header version changes here. writeX3fThumbnailMain compares it
            // with its saved copy to detect the promotion and shift offsets.
            if( fileInfo.FileHeader.version < 0x00030001)
            {   // バージョンの書き換え "'FOVb' -> '2.1' -> '3.1'" など
                LanveNorUtility.Log("-*/*-*/*- convert from:" + fileInfo.FileHeader.version + " to:0x00030000", false); // use Log 2014.01.05

                fileInfo.FileHeader.version = (uint)0x00030001;
            }

            return ret;
        }

        /// <summary>
        /// サムネイル出力処理
        /// </summary>
        /// <param name="directory">ディレクトリセクション情報</param>
        /// <param name="fileRead">入力ファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <param name="color">カラー</param>
        private EmReturn copyDataBlock(DirectorySection directory, FileIOReadWrite fileRead, FileIOReadWrite fileWrite, EmColor color, ImageFileInfo fileInfo, ref int entryIdx, bool isUpdated)
        {
            EmReturn ret = EmReturn.OK;

            // iEntryIndex is both the preview slot and the number of leading entries to copy, so
            // finding no match leaves it at 0 and copies nothing.
            int iEntryIndex = 0;

            int iEntryCount = 0;

            for (int i = 0; i < directory.entry.Count; i++)
            {
                if((directory.entry[i].Type == "IMA2") || directory.entry[i].Type == "IMAG")
                {
                    iEntryCount++;

                    // Color: the third image entry is the preview slot.
                    if(color == EmColor.COLOR)
                    {
                        if( iEntryCount == 3)
                        {
                            iEntryIndex = i;
                            entryIdx = i;
                            break;
                        }
                    }
                    else
                    {
                        // For version 4.0 and later, or FOVi files, the slot depends on the third
                        // entry's format word. 0x1A makes that entry the slot, 0x19 makes the
                        // entry after it the slot, and any other value falls through to the fourth
                        // image entry.
                        if(fileInfo.version >= 0x00040000 || fileInfo.FileType == EmFileType.FOVi)
                        { //DP2MERRILL, SD15, SD14以降
                            if(iEntryCount == 3)
                            {
                                uint entryOffset = directory.entry[i].Offset;

                                long fileReadPresentPosition = fileRead.getPresentPosition();

                                // The format word is peeked at offset + 12 and the read position
                                // restored, so the copy loop below is not disturbed.
                                fileRead.seek((long)entryOffset+12);
                                byte[] buf_temp = new byte[4];
                                fileRead.readBytes(ref buf_temp);
                                fileRead.seek(fileReadPresentPosition);

                                int ima2DataType = System.BitConverter.ToInt32(buf_temp, 0);

                                if(ima2DataType == 0x1A)
                                {
                                    iEntryIndex = i;
                                    entryIdx = i;
                                    break;
                                }
                                else if(ima2DataType == 0x19)
                                {
                                    //19
                                    iEntryIndex = i + 1;
                                    entryIdx = i + 1;
                                    break;

                                }
                            }
                            else if(iEntryCount == 4)
                            {
                                iEntryIndex = i;
                                entryIdx = i;
                                break;
                            }
                        }
                        else
                        {
                            //DP2以前
                            if(iEntryCount == 4)
                            {
                                // Older files always use the fourth image entry.
                                iEntryIndex = i;
                                entryIdx = i;
                                break;
                            }
                        }
                    }
                }
            }

            // Leading entries are copied in directory order, each landing at the current output
            // position. Offset is updated in place so outDirectory writes the new position.
            if(fileInfo.version != 0x00040002)
            {
                for (int i = 0; i < iEntryIndex; i++)
                {
                    DirectorySectionEntry entryOld = directory.entry[i];

                    DirectorySectionEntry entryNew = new DirectorySectionEntry();

                    // ret keeps only the result of the last copy.
                    ret = copySection(fileRead, fileWrite, entryOld, entryNew, isUpdated);

                    entryOld.Offset = entryNew.Offset;
                }
            }
            else
            {
                // For version 0x00040002 the first three copies take entries 1, 2 and then 0,
                // pairing with the header copy that stopped at entry 1's offset; later indexes map
                // to themselves.
                for (int i = 0; i < iEntryIndex; i++)
                {
                    int len = 0;

                    DirectorySectionEntry entryOld;

                    if(i == 0)
                    {
                        entryOld = directory.entry[1];
                        // len adds extra bytes beyond the entry's Length to the copy; it stays 0
                        // for every index.
                        len = 0;

                    }
                    else if(i == 1)
                    {
                        entryOld = directory.entry[2];

                    }
                    else if(i == 2)
                    {
                        entryOld = directory.entry[0];

                    }
                    else
                    {
                        entryOld = directory.entry[i];
                    }

                    DirectorySectionEntry entryNew = new DirectorySectionEntry();

                    ret = copySectionV42(fileRead, fileWrite, entryOld, entryNew, len);

                    entryOld.Offset = entryNew.Offset;
                }

            }

            return ret;
        }


        /// <summary>
        /// X3fディレクトリセクションコピー処理
        /// </summary>
        /// <param name="fileRead">入力ファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <param name="entryOld">元エントリ</param>
        /// <param name="entryNew">付け加えるエントリ</param>
        private EmReturn copySection(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, DirectorySectionEntry entryOld, DirectorySectionEntry entryNew, bool isUpdated)
        {
            // ret never changes, so the result is always the enum value for 0.
            int ret = 0;
            // The new entry's offset is wherever the output currently stands; the caller copies it
            // back onto the directory entry.
            entryNew.Offset = (uint)fileWrite.getPresentPosition();
            entryNew.Length = entryOld.Length;
            entryNew.Type = entryOld.Type;

            //コピー
            if(isUpdated)
            {
                // When offsets were shifted 160 bytes for a promoted header, the source still has
                // the old layout, so the read subtracts the shift again.
                fileRead.seek(entryOld.Offset - 160);
                FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)entryNew.Length);
                return (EmReturn)ret;
            }

            fileRead.seek(entryOld.Offset);
            FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)entryNew.Length);

            return (EmReturn)ret;
        }



        /// <summary>
        /// Works like copySection without the shift but copies Length + len bytes; the recorded
        /// Length does not include len.
        /// </summary>
        private EmReturn copySectionV42(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, DirectorySectionEntry entryOld, DirectorySectionEntry entryNew, int len)
        {
            int ret = 0;
            entryNew.Offset = (uint)fileWrite.getPresentPosition();
            entryNew.Length = entryOld.Length;
            entryNew.Type = entryOld.Type;

           //コピー
            fileRead.seek(entryOld.Offset);

            // エントリーのサイズ分+lenバイト読む
            FileIOUtility.smallByteCopyFromFileToFile(fileRead, fileWrite, (int)entryNew.Length + len );


            return (EmReturn)ret;
        }

        /// <summary>
        /// サムネイル出力処理
        /// </summary>
        /// <param name="directory">ディレクトリセクション情報</param>
        /// <param name="entryIdx">エントリー番号</param>
        /// <param name="fileRead">入力ファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        /// <param name="thumbnailBuf">サムネイルバッファ</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="color">カラー</param>
        /// <param name="iIMA2Count">IMA2セクションの個数</param>

        private EmReturn outThumbnai(DirectorySection directory, int entryIdx, FileIOReadWrite fileRead, FileIOReadWrite fileWrite, byte[] thumbnailBuf, int width, int height, EmColor color, int iIMA2Count, bool isUpdated)
        {
            EmReturn ret = EmReturn.OK;

            // Color: the target entry's 16-byte header is copied from the source, and the preview
            // is appended at the current output position.
            if (color == EmColor.COLOR)
            {
                fileRead.seek(directory.entry[entryIdx].Offset);

                byte[] header = new byte[16];
                fileRead.readBytes(ref header);
                fileWrite.writeBytes(header);

                //サムネイル情報が18だった場合は．．．
                byte[] buf = new byte[4];
                // The last 4 header bytes just written are the format word. It is read back from
                // the output, and a 0x12 value is rewritten as 0x19 before the write continues.
                long presentPosition = fileWrite.getPresentPosition();
                fileWrite.seek(presentPosition - 4);
                fileWrite.readBytes(ref buf);
                fileWrite.seek(presentPosition);

                if (BitConverter.ToInt32(buf, 0) == 0x12)
                {
                    fileWrite.seek(presentPosition - 4);
                    buf = BitConverter.GetBytes((int)0x19);
                    fileWrite.writeBytes(buf);
                }

                // Width, height and JPEG length follow the 16 header bytes, making up the 28-byte
                // header counted in Length.
                fileWrite.writeValue(width);
                fileWrite.writeValue(height);
                fileWrite.writeValue(thumbnailBuf.Length);
                fileWrite.writeBytes(thumbnailBuf);
                int presentPositionX = (int)fileWrite.getPresentPosition();
                // Pads the file position to a multiple of 4: at 10,003 amari is 1; at 10,004 the
                // computed 4 means no padding.
                int amari = 4 - presentPositionX % 4;

                if (amari == 4)
                {
                    amari = 0;
                }
                byte[] buf4 = { 0x00 };
                for (int i = 0; i < amari; i++)
                {
                    fileWrite.writeBytes(buf4);
                }

                // Length covers header, JPEG and padding: a 10,001-byte JPEG with 3 pad bytes
                // gives 10,032.
                directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + amari + 28);
                
            }
            else
            {
                // Monochrome: the 16-byte header is taken from the target or a neighbouring entry,
                // then the preview is written at the target entry's Offset in the output.
                byte[] buf = new byte[16];

                //サムネイルだけ特別なので．．．
                if (iIMA2Count == 3)
                {
                    // With three image entries, the previous entry's format decides: 0x19 or 0x12
                    // borrows its header with the format set to 0x1A, and 0x1A takes the target's
                    // own header. Otherwise the target's header is used only when its own format
                    // is 0x19, 0x1A or 0x12, and in any other case the header stays zero.
                    uint readEntryOffset = directory.entry[entryIdx - 1].Offset;
                    uint writeentryOffset = directory.entry[entryIdx].Offset;

                    // Both offsets are read from the unchanged source, so a 160-byte shift is
                    // taken back off.
                    if (isUpdated)
                    {
                        readEntryOffset -= 160;
                        writeentryOffset -= 160;
                    }
                    fileRead.seek(readEntryOffset + 12);

                    byte[] buf_temp = new byte[4];
                    fileRead.readBytes(ref buf_temp);


                    int ima2DataType2 = System.BitConverter.ToInt32(buf_temp, 0);

                    if(ima2DataType2 == 0x19 || ima2DataType2 == 0x12)
                    {
                        fileRead.seek(readEntryOffset);
                        fileRead.readBytes(ref buf);

                        byte[] buftemp2 = BitConverter.GetBytes((int)0x1A);

                        buftemp2.CopyTo( buf, 12);




                    }
                    else if(ima2DataType2 == 0x1A)//普通は1A
                    {
                        fileRead.seek(writeentryOffset);
                        fileRead.readBytes(ref buf);
                    }
                    else
                    {
                        fileRead.seek(writeentryOffset+12);
                        fileRead.readBytes(ref buf_temp);

                        ima2DataType2 = System.BitConverter.ToInt32(buf_temp, 0);

                        if(ima2DataType2 == 0x19 || ima2DataType2 == 0x1A || ima2DataType2 == 0x12)
                        {
                            fileRead.seek(writeentryOffset);
                            fileRead.readBytes(ref buf);
                        }


                    }
                }
                else
                {

                    // Otherwise the previous entry's header is read back from the output, where
                    // copyDataBlock already wrote it, and a 0x12 format becomes 0x1A.
                    fileWrite.seek(directory.entry[entryIdx - 1].Offset);
                    fileWrite.readBytes(ref buf);

                    //サムネイル情報が18だった場合は．．．
                    if(BitConverter.ToInt32(buf, 12) == 0x12)
                    {
                        byte[] buftemp2 = BitConverter.GetBytes((int)0x1A);

                        buftemp2.CopyTo( buf, 12);
                    }

                }
                

                // The write position moves to the target's recorded Offset instead of staying at
                // the end of the copied data.
                fileWrite.seek(directory.entry[entryIdx].Offset);
                fileWrite.writeBytes(buf);
                fileWrite.writeValue(width);
                fileWrite.writeValue(height);
                fileWrite.writeValue(thumbnailBuf.Length);
                fileWrite.writeBytes(thumbnailBuf);
                int presentPositionX = (int)fileWrite.getPresentPosition();
                int amari = 4 - presentPositionX % 4;

                if(amari == 4)
                {
                    amari = 0;
                }
                byte[] buf4 = { 0x00 };
                for (int i = 0; i < amari; i++)
                {
                    fileWrite.writeBytes(buf4);
                }

                // Same length rule as the color branch: JPEG, padding and 28 header bytes.
                directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + amari + 28);
            }

            return ret;
        }

        /// <summary>
        /// Builds a preview section from scratch at the current output position. Callers set the
        /// entry's Offset to that position beforehand, and only Length is set here.
        /// </summary>
        private EmReturn outThumbnail_firstV4(DirectorySection directory, int entryIdx, FileIOReadWrite fileRead, FileIOReadWrite fileWrite, byte[] thumbnailBuf,
                                int width, int height, EmColor color)
        {
            EmReturn ret = EmReturn.OK;

            fileRead.seek(directory.entry[entryIdx].Offset);

            byte[] wordbuf = new byte[4];
            // The ASCII tag, two fixed words and the format word form the 16 header bytes that
            // outThumbnai would otherwise copy from an existing section.
            string word = "SECi";
            
            wordbuf = System.Text.Encoding.ASCII.GetBytes(word);

            fileWrite.writeBytes(wordbuf);

            uint uiWord = 0x00200000;
            fileWrite.writeValue(uiWord); // 0x00,0x00,0x20,0x00
        
            uiWord = 0x00000002;
            fileWrite.writeValue(uiWord);   // 0x00,0x00,0x00,0x02
            uiWord = 0x00000019;

            // Monochrome previews get format 0x1A, color ones 0x19.
            if (color == EmColor.MONOCHROME )
            {   // モノクロの場合,altフォーマットの場合を除く
                uiWord = 0x0000001A;
            }
            fileWrite.writeValue(uiWord);   // 0x19:CameraJPEG, 0x1A: Alt JPEG format 

            fileWrite.writeValue(width);// 0x00 width
            fileWrite.writeValue(height);// 0x00 height

            fileWrite.writeValue(thumbnailBuf.Length);
            fileWrite.writeBytes(thumbnailBuf);

            int presentPositionX = (int)fileWrite.getPresentPosition();
            // Same 4-byte padding rule as outThumbnai, so the next section or the directory starts
            // aligned.
            int amari = 4 - presentPositionX % 4;

            if(amari == 4)
            {
                amari = 0;
            }

            byte[] alignbuf = { 0x00 };
            for (int i = 0; i < amari; i++)
            {
                fileWrite.writeBytes(alignbuf);
            }

            // As elsewhere, Length counts the JPEG, the padding and the 28-byte header.
            directory.entry[entryIdx].Length = (uint)(thumbnailBuf.Length + amari + 28);

            return ret;
        }


        /// <summary>
        /// モノクロ用サムネイル出力処理
        /// </summary>
        /// <param name="directory">ディレクトリセクション情報</param>
        /// <param name="fileRead">入力ファイル</param>
        /// <param name="fileWrite">出力ファイル</param>
        private EmReturn outMonoThumbnai(DirectorySection directory, FileIOReadWrite fileRead, FileIOReadWrite fileWrite)
        {
            EmReturn ret = EmReturn.OK;

            // Looks for the fourth image entry. An index of 0 means none was found, since the
            // fourth can never sit at index 0.
            int iEntryIndex = 0;
            int iEntryCount = 0;

            for (int i = 0; i < directory.entry.Count; i++)
            {
                if( (directory.entry[i].Type == "IMA2") || (directory.entry[i].Type == "IMAG") )
                {
                    iEntryCount++;
                    if(iEntryCount == 4)
                    {
                        iEntryIndex = i;
                        break;
                    }
                }
            }

            if(iEntryIndex == 0)
            {
                //モノクロ用サムネイルがない場合は何もせず終了
                return ret;
            }
            // A zero Length means the slot exists only in the directory. An empty section is
            // written at the current output position: the previous entry's 16-byte header read
            // back from the output, then zero width, height and data length, 28 bytes in all.
            if(directory.entry[iEntryIndex].Length == 0)
            {
                directory.entry[iEntryIndex].Offset = (uint)fileWrite.getPresentPosition();
                directory.entry[iEntryIndex].Length = 28;
                directory.entry[iEntryIndex].Type = directory.entry[iEntryIndex-1].Type;

                // The position is saved because reading the previous header moves the output
                // file's pointer.
                long currentOffset = fileWrite.getPresentPosition();

                fileWrite.seek(directory.entry[iEntryIndex - 1].Offset);
                byte[] buf = new byte[16];
                fileWrite.readBytes(ref buf);
                uint value = (uint)0;
                fileWrite.seek(currentOffset);
                fileWrite.writeBytes(buf);
                fileWrite.writeValue(value);
                fileWrite.writeValue(value);
                fileWrite.writeValue(value);


            }
            else
            {
                //モノクロ用サムネイルを作ったことがある場合

                if(!isEntryInFile(fileRead, directory.entry[iEntryIndex]))
                {
                    // An existing monochrome section that runs past the source's end fails the
                    // save.
                    return EmReturn.NG;
                }
                // Otherwise the whole section is copied from its source offset to the end of the
                // output. Its offset needs no 160-byte correction, because the promotion happens
                // only for monochrome saves and this runs only for color.
                fileRead.seek(directory.entry[iEntryIndex].Offset);
                byte[] buf = new byte[(int)directory.entry[iEntryIndex].Length];
                fileRead.readBytes(ref buf);
                directory.entry[iEntryIndex].Offset = (uint)fileWrite.getPresentPosition();
                fileWrite.writeBytes(buf);

            }
            return ret;
        }

        /// <summary>
        /// X3Fディレクトリセクション出力処理
        /// </summary>
        /// <param name="directory">ディレクトリセクション情報</param>
        /// <param name="fileWrite">出力ファイル</param>
        private EmReturn outDirectory(DirectorySection directory, FileIOReadWrite fileWrite)
        {
            // Writes the section id, version and entry count, then 12 bytes per entry: offset,
            // length and type.
            byte[] buf = System.Text.Encoding.ASCII.GetBytes(directory.SectionId);
            fileWrite.writeBytes(buf);
            uint value = directory.SectionVersion;
            fileWrite.writeValue(value);
            value = directory.EntriesNumber;
            fileWrite.writeValue(value);

            foreach (DirectorySectionEntry entry in directory.entry)
            {
                uint offset = entry.Offset;
                fileWrite.writeValue(offset);
                uint length = entry.Length;
                fileWrite.writeValue(length);
                byte[] type = System.Text.Encoding.ASCII.GetBytes(entry.Type);
                fileWrite.writeBytes(type);
            }

            // Finds the directory's start by stepping back over the 12-byte header and 12 bytes
            // per entry, which holds when the id and each type are 4 ASCII bytes. With 10 entries
            // at position 50,132 it is 50,132 - 132 = 50,000, the value the next save reads from
            // the last 4 bytes.
            uint offsetDirectorySection = (uint)(fileWrite.getPresentPosition() - ((directory.entry.Count + 1) * 4 * 3));
            return fileWrite.writeValue(offsetDirectorySection);
        }

        /// <summary>
        /// サムネイル用0th IFD定義付加処理
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="ifd">IFDの値を設定するオブジェクト</param>
        private void makeIfd0th(ImageFileInfo fileInfo, Ifd ifd, ushort usImageWidth, ushort usImageHeight)
        {
            // Adds the tags of the preview's 0th IFD. makeThumbnail later overwrites strip offset,
            // strip byte count and the JPEG interchange offset and length with setTagValue, once
            // the layout is known.
            IfdEntry entry = null;
            ushort usValue = 0;
            uint uiValue = 0;

            // 画像の横ピクセル数
            entry = new IfdEntry();
            usValue = usImageWidth;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_IMAGEWIDTH;
            ifd.addEntry(entry);

            // 画像の縦ピクセル数
            entry = new IfdEntry();
            usValue = usImageHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_IMAGEHEIGHT;
            ifd.addEntry(entry);


            // 画像の向き
            entry = new IfdEntry();
            usValue = 1;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_ORIENTATION;
            ifd.addEntry(entry);

            LanveNorUtility.Log("TAG_ORIENTATION complete", false); // use Log 2014.01.05


            // 横解像度
            entry = new IfdEntry();
            // A rational entry holds numerator then denominator, here 180/1, and valueSize 8 makes
            // chgValueOffset reserve 8 out-of-line bytes for it.
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_XRESOLUTION;
            ifd.addEntry(entry);

            LanveNorUtility.Log("TAG_XRESOLUTION complete", false); // use Log 2014.01.05


            // 縦解像度
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_YRESOLUTION;
            ifd.addEntry(entry);

            LanveNorUtility.Log("TAG_YRESOLUTION complete", false); // use Log 2014.01.05


            // 解像度単位
            entry = new IfdEntry();
            usValue = 2;
            entry.Value.Add(usValue);
            entry.count = 1;
            // valueSize 0 keeps the value inline in the 12-byte entry.
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_RESOLUTIONUNIT;
            ifd.addEntry(entry);

            LanveNorUtility.Log("TAG_RESOLUTION complete", false); // use Log 2014.01.05

            // 保存画像データ位置
            entry = new IfdEntry();
            uiValue = 8;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_STRIPOFFSETS;
            ifd.addEntry(entry);

            // 保存画像データ行数
            entry = new IfdEntry();
            usValue = usImageHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_ROWSPERSTRIP;
            ifd.addEntry(entry);

            // 保存画像データサイズ
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_STRIPBYTECOUNTS;
            ifd.addEntry(entry);

            // 圧縮
            entry = new IfdEntry();
            usValue = 6;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_COMPRESSION;
            ifd.addEntry(entry);

            // JPEG SOIマーカ位置
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMAT;
            ifd.addEntry(entry);

            // JPEG SOIマーカ以降データサイズ
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH;
            ifd.addEntry(entry);

        }

        /// <summary>
        /// サムネイル用1th IFD定義付加処理
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="ifd">IFDの値を設定するオブジェクト</param>
        private void makeIfd1th(ImageFileInfo fileInfo, Ifd ifd, ushort usWidth, ushort usHeight)
        {
            // Adds the tags of the 1th IFD using the 160-box size from makeThumbnail. Its strip
            // offset and byte count stay at 8 and 0, since makeThumbnail only rewrites tags of the
            // 0th IFD.
            IfdEntry entry = null;
            ushort usValue = 0;
            uint uiValue = 0;

            // 画像の横ピクセル数
            entry = new IfdEntry();
            usValue = usWidth;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_IMAGEWIDTH;
            ifd.addEntry(entry);

            // 画像の縦ピクセル数
            entry = new IfdEntry();
            usValue = usHeight;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_IMAGELENGTH;
            ifd.addEntry(entry);

            // 圧縮
            entry = new IfdEntry();
            usValue = 6;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_COMPRESSION;
            ifd.addEntry(entry);

            // 保存画像データ位置
            entry = new IfdEntry();
            uiValue = 8;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_1TH_STRIPOFFSETS;
            ifd.addEntry(entry);

            // コンポーネント数
            entry = new IfdEntry();
            usValue = 3;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_SAMPLESPERPIXEL;
            ifd.addEntry(entry);

            // 保存画像データサイズ
            entry = new IfdEntry();
            uiValue = 0;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.LONG;
            entry.tagId = (uint)EmTagID.TAG_1TH_STRIPBYTECOUNTS;
            ifd.addEntry(entry);

            // 横解像度
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_XRESOLUTION;
            ifd.addEntry(entry);

            // 縦解像度
            entry = new IfdEntry();
            uiValue = 180;
            entry.Value.Add(uiValue);
            uiValue = 1;
            entry.Value.Add(uiValue);
            entry.count = 1;
            entry.valueSize = 8;
            entry.fieldType = EmFieldType.RATIONAL;
            entry.tagId = (uint)EmTagID.TAG_1TH_YRESOLUTION;
            ifd.addEntry(entry);

            // 画像データの並び
            entry = new IfdEntry();
            usValue = 1;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_PLANARCONFIGURATION;
            ifd.addEntry(entry);

            // 解像度単位
            entry = new IfdEntry();
            usValue = 2;
            entry.Value.Add(usValue);
            entry.count = 1;
            entry.valueSize = 0;
            entry.fieldType = EmFieldType.SHORT;
            entry.tagId = (uint)EmTagID.TAG_1TH_RESOLUTIONUNIT;
            ifd.addEntry(entry);
        }

        /// <summary>
        /// IFDの値格納場所オフセット付加処理
        /// </summary>
        /// <param name="ifd">IFDの値を設定するオブジェクト</param>
        /// <param name="offsetEnd">IFDの値を格納するオフセット</param>
        public  void chgValueOffset(Ifd ifd, ref uint offsetEnd)
        {
            // Assigns consecutive out-of-line offsets, in the order of ifd.list, to entries with a
            // nonzero valueSize, skipping MAKERNOTE. Two rationals starting at 200 get 200 and 208
            // and leave offsetEnd at 216; an ASCII value takes one extra byte for its terminator.
            foreach (KeyValuePair<uint, IfdEntry> kvp in ifd.list)
            {
                IfdEntry entry = kvp.Value;

                if((entry.valueSize != 0) && (entry.tagId != (uint)EmTagID.TAG_MAKERNOTE))
                {
                    entry.valueOffset = offsetEnd;
                    offsetEnd += (uint)entry.valueSize;

                    if(entry.fieldType == EmFieldType.ASCII)
                    {
                        //  \0 のため
                        offsetEnd += 1;
                    }
                }
            }
        }


        /// <summary>
        /// IFD→byte配列変換
        /// </summary>
        /// <param name="ifd">byte配列に変換するIFD</param>
        /// <param name="byteArray">出力するbyte配列</param>
        public void chgIFDtoArray(Ifd ifd, ref byte[] byteArray)
        {
             byte[]        bIFDcount = new byte[2];
            Byte[] bTagID    = new Byte[2];
            Byte[] bFieldTyp = new Byte[2];
            Byte[] bCount    = new Byte[4];
            Byte[] bOffset   = new Byte[4];

            int entryNum = 0;
            int num = 0;
            ushort temp;

            ushort usCount = (ushort)ifd.Count;
            Byte[] bufTemp = new Byte[2];
            bIFDcount = BitConverter.GetBytes(usCount);

            // Each entry occupies 12 bytes starting at index 2: tag, type, count, then 4 bytes of
            // value or offset, in ifd.list order.
            foreach (KeyValuePair<uint, IfdEntry> kvp in ifd.list)
            {
                IfdEntry entry = kvp.Value;

                bTagID = BitConverter.GetBytes((ushort)(entry.tagId));
                bFieldTyp = BitConverter.GetBytes((ushort)(int)entry.fieldType);
                bCount = BitConverter.GetBytes((uint)entry.count);

                // SHORT and LONG values are written inline as 4 bytes, RATIONAL writes its
                // valueOffset, and other types write 0. With several values, only the bytes from
                // the last one remain.
                foreach (object value in entry.Value)
                {
                    switch(entry.fieldType)
                    {
                    case EmFieldType.SHORT:
                        // A SHORT is widened to int, so on a little-endian machine its two bytes
                        // come first, followed by two zero bytes.
                        temp = (ushort)(value);
                        num = temp;
                        break;

                    case EmFieldType.LONG:
                        num =(int)(uint)value;
                        break;

                    case EmFieldType.RATIONAL:
                        num = (int)entry.valueOffset;
                        break;

                    default:
                        num = 0;
                        break;
                    }
                    bOffset = BitConverter.GetBytes(num);
                }

                bTagID.CopyTo(byteArray, (entryNum * 12) + 2);
                bFieldTyp.CopyTo(byteArray, (entryNum * 12) + 2 + 2);
                bCount.CopyTo(byteArray, (entryNum * 12) + 2 + 4);
                bOffset.CopyTo(byteArray, (entryNum * 12) + 2 + 8);

                entryNum++;
            }
        }


    }
}
