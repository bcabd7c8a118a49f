/*
 * Wraps one FileStream per instance for reading and writing binary files in a chosen byte order.
 * Open, seek, read and write report their result as an EmReturn, and read, write and seek give
 * FILE_ERROR when no file is open. Methods that take an offset seek first and then call the
 * overload without one. A run of reads without offsets, as in FileIOHeader and
 * FileIOPropertySection, therefore walks the file field by field from the last seek. Numeric
 * values pass through swap, so byteOrder must be set before they are read or written; raw byte
 * reads and writes are not swapped.
 */
using System;
using System.IO;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// ファイル読み書きクラス
    /// 数値はbyteOrderの並びでファイルに読み書きする。
    /// 位置を指定する読み書きはその位置へ移動してから行い、指定しないものは現在位置から行う。
    /// </summary>
    public class FileIOReadWrite
    {
        #region Field
        /// <summary>
        /// ファイルストリーム
        /// </summary>
        private FileStream m_stream = null;

        /// <summary>
        /// バイトオーダ
        /// </summary>
        private EmByteOrder m_byteOrder = EmByteOrder.LITTLE_ENDIAN;
        #endregion

        #region Property
        /// <summary>
        /// ファイル上の数値のバイトオーダ
        /// </summary>
        public EmByteOrder byteOrder
        {
            get { return m_byteOrder; }
            set { m_byteOrder = value; }
        }
        #endregion

        #region ファイル操作
        /// <summary>
        /// 読み込み用に開く
        /// </summary>
        public EmReturn openRead(string fileName)
        {
            return open(fileName, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// 書き込み用に開く（新規作成、既存は切り詰める）。書いた内容は読み返せる。
        /// </summary>
        public EmReturn openWrite(string fileName)
        {
            return open(fileName, FileMode.Create, FileAccess.ReadWrite);
        }

        /// <summary>
        /// 既存ファイルを更新用に開く
        /// </summary>
        public EmReturn openUpdate(string fileName)
        {
            return open(fileName, FileMode.Open, FileAccess.ReadWrite);
        }

        private EmReturn open(string fileName, FileMode mode, FileAccess access)
        {
            // Any stream already open on this instance is closed first, so reopening does not keep
            // the previous handle, and a failed open leaves no stream open.
            close();
            if (string.IsNullOrEmpty(fileName))
            {
                return EmReturn.FILE_ERROR;
            }
            // Only the Open mode checks that the file exists, so a missing file gives NOT_EXIST
            // rather than FILE_ERROR; Create makes the file.
            if (mode == FileMode.Open && !File.Exists(fileName))
            {
                return EmReturn.NOT_EXIST;
            }
            try
            {
                // FileShare.ReadWrite lets other handles read or write the same file while this
                // one is open.
                m_stream = new FileStream(fileName, mode, access, FileShare.ReadWrite);
            }
            catch (Exception)
            {
                // Any exception from opening, e.g. access denied, becomes FILE_ERROR with no
                // stream kept.
                m_stream = null;
                return EmReturn.FILE_ERROR;
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// 閉じる（開いていなければ何もしない）
        /// </summary>
        public void close()
        {
            if (m_stream != null)
            {
                m_stream.Close();
                m_stream = null;
            }
        }

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public uint getFileSize()
        {
            // Returns 0 when nothing is open, the same result as an empty file.
            if (m_stream == null)
            {
                return 0;
            }
            return (uint)m_stream.Length;
        }

        /// <summary>
        /// 現在位置
        /// </summary>
        public long getPresentPosition()
        {
            if (m_stream == null)
            {
                return 0;
            }
            return m_stream.Position;
        }

        /// <summary>
        /// 先頭からの位置へ移動
        /// </summary>
        public EmReturn seek(long offset)
        {
            // Negative offsets are refused; FileStream accepts a position past the end, and a read
            // from there then fails.
            if (m_stream == null || offset < 0)
            {
                return EmReturn.FILE_ERROR;
            }
            m_stream.Seek(offset, SeekOrigin.Begin);
            return EmReturn.OK;
        }

        /// <summary>
        /// ファイルのバイトオーダとこの環境のバイトオーダが違えば並びを反転する。
        /// BitConverterで作った値をファイルの並びに、ファイルから読んだ値をBitConverterの並びにする。
        /// </summary>
        public void swap(byte[] data)
        {
            // Bytes are reversed only when the file order and the machine order differ; e.g.
            // big-endian bytes 00 00 01 02 on a little-endian machine become 02 01 00 00, which
            // BitConverter reads as 258. A one-byte array is unchanged.
            if ((m_byteOrder == EmByteOrder.LITTLE_ENDIAN) != BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }
        }
        #endregion

        #region 読み込み
        /// <summary>
        /// 現在位置から配列の長さ分読み込む。足りなければFILE_ERROR。
        /// </summary>
        public EmReturn readBytes(ref byte[] data)
        {
            if (m_stream == null)
            {
                return EmReturn.FILE_ERROR;
            }
            int total = 0;
            // Stream.Read may return fewer bytes than asked for, so the loop repeats until the
            // array is full.
            while (total < data.Length)
            {
                int read = m_stream.Read(data, total, data.Length - total);
                // 0 means end of file; the array is then only partly filled and the position has
                // moved.
                if (read <= 0)
                {
                    return EmReturn.FILE_ERROR;
                }
                total += read;
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// 指定位置から配列の長さ分読み込む
        /// </summary>
        public EmReturn readBytes(long offset, ref byte[] data)
        {
            EmReturn ret = seek(offset);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            return readBytes(ref data);
        }

        private EmReturn readOrdered(int size, out byte[] data)
        {
            data = new byte[size];
            EmReturn ret = readBytes(ref data);
            if (ret == EmReturn.OK)
            {
                // Bytes are swapped only after a full read, so a failed read returns the bytes
                // unswapped.
                swap(data);
            }
            return ret;
        }

        public EmReturn readValue(ref byte value)
        {
            byte[] data;
            EmReturn ret = readOrdered(1, out data);
            // On failure value keeps what the caller passed in.
            if (ret == EmReturn.OK) value = data[0];
            return ret;
        }

        public EmReturn readValue(ref ushort value)
        {
            byte[] data;
            EmReturn ret = readOrdered(2, out data);
            if (ret == EmReturn.OK) value = BitConverter.ToUInt16(data, 0);
            return ret;
        }

        public EmReturn readValue(ref short value)
        {
            byte[] data;
            EmReturn ret = readOrdered(2, out data);
            if (ret == EmReturn.OK) value = BitConverter.ToInt16(data, 0);
            return ret;
        }

        public EmReturn readValue(ref uint value)
        {
            byte[] data;
            EmReturn ret = readOrdered(4, out data);
            if (ret == EmReturn.OK) value = BitConverter.ToUInt32(data, 0);
            return ret;
        }

        public EmReturn readValue(ref int value)
        {
            byte[] data;
            EmReturn ret = readOrdered(4, out data);
            if (ret == EmReturn.OK) value = BitConverter.ToInt32(data, 0);
            return ret;
        }

        public EmReturn readValue(ref float value)
        {
            byte[] data;
            EmReturn ret = readOrdered(4, out data);
            if (ret == EmReturn.OK) value = BitConverter.ToSingle(data, 0);
            return ret;
        }

        /// <summary>
        /// Offset forms exist only for ushort, uint and int; other types need a seek or an earlier
        /// read to position the stream.
        /// </summary>
        public EmReturn readValue(long offset, ref ushort value)
        {
            EmReturn ret = seek(offset);
            return ret != EmReturn.OK ? ret : readValue(ref value);
        }

        public EmReturn readValue(long offset, ref uint value)
        {
            EmReturn ret = seek(offset);
            return ret != EmReturn.OK ? ret : readValue(ref value);
        }

        public EmReturn readValue(long offset, ref int value)
        {
            EmReturn ret = seek(offset);
            return ret != EmReturn.OK ? ret : readValue(ref value);
        }

        #endregion

        #region 書き込み
        /// <summary>
        /// 現在位置に書き込む
        /// </summary>
        public EmReturn writeBytes(byte[] data)
        {
            // A stream opened with openRead cannot write, so this returns FILE_ERROR instead of
            // letting Write throw.
            if (m_stream == null || !m_stream.CanWrite)
            {
                return EmReturn.FILE_ERROR;
            }
            try
            {
                m_stream.Write(data, 0, data.Length);
            }
            catch (IOException)
            {
                // Only IOException, e.g. from a full disk, is turned into FILE_ERROR.
                return EmReturn.FILE_ERROR;
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// 指定位置に書き込む
        /// </summary>
        public EmReturn writeBytes(long offset, byte[] data)
        {
            EmReturn ret = seek(offset);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            return writeBytes(data);
        }

        private EmReturn writeOrdered(byte[] data)
        {
            // The array comes new from BitConverter.GetBytes, so swapping it in place changes
            // nothing else.
            swap(data);
            return writeBytes(data);
        }

        public EmReturn writeValue(ushort value)
        {
            return writeOrdered(BitConverter.GetBytes(value));
        }

        public EmReturn writeValue(short value)
        {
            return writeOrdered(BitConverter.GetBytes(value));
        }

        public EmReturn writeValue(uint value)
        {
            return writeOrdered(BitConverter.GetBytes(value));
        }

        public EmReturn writeValue(int value)
        {
            return writeOrdered(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// The only write that takes an offset; FileIOHeader.update uses it to overwrite a DWORD at
        /// a stored offset.
        /// </summary>
        public EmReturn writeValue(long offset, uint value)
        {
            EmReturn ret = seek(offset);
            return ret != EmReturn.OK ? ret : writeValue(value);
        }
        #endregion
    }
}
