/*
 * Holds one IFD's entries keyed by tag ID and gives typed access to their values. Reads go through
 * findTyped, which requires the tag to exist, its field type to be accepted for the requested C#
 * type, and at least one stored value. Writes go through setValues, which converts each value to
 * the storage type of the entry's field type and only ever changes entries that already exist, so
 * addEntry or copyEntry must come first. Integer narrowing is unchecked in both directions, so
 * e.g. 300 stored into a BYTE entry becomes 44.
 */
using System;
using System.Collections.Generic;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// IFD（タグIDをキーとしたIFDエントリの集まり）
    /// listはタグID順に並ぶので、書き出すIFDはファイル上でもタグ番号順になる。
    /// getTagValueは取り出す変数の型に合うフィールドタイプのときだけ値を返し、
    /// 合わなければTAG_TYPE_UNMATCH、タグがなければNOT_EXISTを返して変数を変えない。
    /// </summary>
    [Serializable]
    public class Ifd
    {
        #region Field
        /// <summary>
        /// The key is the entry's full tagId, so entries with the same tag number but different
        /// kinds are held side by side.
        /// </summary>
        private SortedDictionary<uint, IfdEntry> m_list = new SortedDictionary<uint, IfdEntry>();

        /// <summary>
        /// Accepted by the byte, sbyte and byte[] getters, so any of the three byte-sized types
        /// reads as either sign.
        /// </summary>
        private static readonly EmFieldType[] BYTES = { EmFieldType.BYTE, EmFieldType.SBYTE, EmFieldType.UNDEFINED };
        private static readonly EmFieldType[] STRINGS = { EmFieldType.ASCII, EmFieldType.UNICODE };
        private static readonly EmFieldType[] SHORTS = { EmFieldType.SHORT };
        private static readonly EmFieldType[] SSHORTS = { EmFieldType.SSHORT };
        /// <summary>
        /// The uint getter also takes SHORT and BYTE entries, so a SHORT 640 reads as uint 640.
        /// </summary>
        private static readonly EmFieldType[] ULONGS = { EmFieldType.LONG, EmFieldType.SHORT, EmFieldType.BYTE };
        private static readonly EmFieldType[] SLONGS = { EmFieldType.SLONG, EmFieldType.SSHORT };
        /// <summary>
        /// Accepting RATIONAL here returns numerators and denominators interleaved, e.g. 72/1 and
        /// 300/1 give {72, 1, 300, 1}.
        /// </summary>
        private static readonly EmFieldType[] ULONG_ARRAYS = { EmFieldType.LONG, EmFieldType.SHORT, EmFieldType.RATIONAL };
        /// <summary>
        /// The int[] getter also takes unsigned RATIONAL, whose parts above int.MaxValue come out
        /// negative through the unchecked cast.
        /// </summary>
        private static readonly EmFieldType[] SLONG_ARRAYS = { EmFieldType.SLONG, EmFieldType.SSHORT, EmFieldType.SRATIONAL, EmFieldType.RATIONAL };
        /// <summary>
        /// Used only by the long[] getter, which keeps the full width of LONG, SLONG and SHORT
        /// values.
        /// </summary>
        private static readonly EmFieldType[] OFFSETS = { EmFieldType.LONG, EmFieldType.SLONG, EmFieldType.SHORT };
        private static readonly EmFieldType[] FLOATS = { EmFieldType.FLOAT };
        private static readonly EmFieldType[] DOUBLES = { EmFieldType.DFLOAT };
        #endregion

        #region Property
        /// <summary>
        /// エントリ一覧
        /// </summary>
        public SortedDictionary<uint, IfdEntry> list
        {
            // Returns the live dictionary, so callers that add or remove through it change this
            // Ifd directly.
            get { return m_list; }
        }

        /// <summary>
        /// エントリ数
        /// </summary>
        public int Count
        {
            get { return m_list.Count; }
        }
        #endregion

        #region エントリ操作
        /// <summary>
        /// エントリを追加する。同じタグIDがあれば置き換える。
        /// </summary>
        public void addEntry(IfdEntry entry)
        {
            // The same IfdEntry object is stored, not a copy, and an existing entry with that
            // tagId is silently replaced.
            m_list[entry.tagId] = entry;
        }

        /// <summary>
        /// 全エントリを複製して追加する
        /// </summary>
        public void copyEntry(Ifd src)
        {
            foreach (IfdEntry entry in src.list.Values)
            {
                // Each entry goes through the copy constructor, which gives it its own Value list,
                // so later edits to src's entries do not reach this Ifd.
                addEntry(new IfdEntry(entry));
            }
        }

        /// <summary>
        /// 全エントリを削除する
        /// </summary>
        public void clear()
        {
            m_list.Clear();
        }

        public IfdEntry findIfdEntry(EmTagID tagId)
        {
            return findIfdEntry((uint)tagId);
        }

        public IfdEntry findIfdEntry(uint tagId)
        {
            IfdEntry entry = null;
            // TryGetValue leaves entry null when the tag is absent; every caller here tests for
            // null.
            m_list.TryGetValue(tagId, out entry);
            return entry;
        }

        /// <summary>
        /// 値の位置を設定する
        /// </summary>
        public EmReturn setTagOffet(EmTagID tagId, uint offset)
        {
            IfdEntry entry = findIfdEntry(tagId);
            if (entry == null)
            {
                return EmReturn.NOT_EXIST;
            }
            // Only the recorded position changes; the value list and count stay as they were.
            entry.valueOffset = offset;
            return EmReturn.OK;
        }
        #endregion

        #region 値の取得
        /// <summary>
        /// 受け付けるフィールドタイプのエントリを探す
        /// </summary>
        private EmReturn findTyped(EmTagID tagId, EmFieldType[] accepted, out IfdEntry entry)
        {
            entry = findIfdEntry(tagId);
            if (entry == null)
            {
                return EmReturn.NOT_EXIST;
            }
            // An entry with no values counts as a type mismatch, which is what lets every getter
            // read Value[0] without a range check; e.g. a LONG entry asked for as ushort also
            // gives TAG_TYPE_UNMATCH.
            if (Array.IndexOf(accepted, entry.fieldType) < 0 || entry.Value.Count == 0)
            {
                return EmReturn.TAG_TYPE_UNMATCH;
            }
            return EmReturn.OK;
        }

        private static long toLong(object value)
        {
            // Widens any boxed integer to long first, so a single unchecked cast can then narrow
            // it to the requested width.
            return Convert.ToInt64(value);
        }

        public EmReturn getTagValue(EmTagID tagId, ref byte value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, BYTES, out entry);
            if (ret == EmReturn.OK) value = unchecked((byte)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref sbyte value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, BYTES, out entry);
            // SBYTE values are stored as byte, so a stored 255 comes back as -1 through this
            // unchecked cast.
            if (ret == EmReturn.OK) value = unchecked((sbyte)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref string value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, STRINGS, out entry);
            if (ret == EmReturn.OK) value = (string)entry.Value[0];
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref ushort value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SHORTS, out entry);
            // Only SHORT is accepted, so an SSHORT entry cannot be read as ushort.
            if (ret == EmReturn.OK) value = unchecked((ushort)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref short value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SSHORTS, out entry);
            if (ret == EmReturn.OK) value = unchecked((short)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref uint value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, ULONGS, out entry);
            // Byte, short and long entries all read as uint without sign change.
            if (ret == EmReturn.OK) value = unchecked((uint)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref int value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SLONGS, out entry);
            // An SSHORT of -5 reads as -5, since the stored short widens with its sign.
            if (ret == EmReturn.OK) value = unchecked((int)toLong(entry.Value[0]));
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref float value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, FLOATS, out entry);
            // The stored object is unboxed directly, which works because toFieldValue always
            // stores FLOAT values as float.
            if (ret == EmReturn.OK) value = (float)entry.Value[0];
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref double value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, DOUBLES, out entry);
            if (ret == EmReturn.OK) value = (double)entry.Value[0];
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref byte[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, BYTES, out entry);
            // The result has one element per stored value, not per entry.count.
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => unchecked((byte)toLong(v))).ToArray();
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref ushort[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SHORTS, out entry);
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => unchecked((ushort)toLong(v))).ToArray();
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref short[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SSHORTS, out entry);
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => unchecked((short)toLong(v))).ToArray();
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref uint[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, ULONG_ARRAYS, out entry);
            // For a RATIONAL entry the array is twice entry.count long, as each rational holds two
            // values.
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => unchecked((uint)toLong(v))).ToArray();
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref int[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, SLONG_ARRAYS, out entry);
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => unchecked((int)toLong(v))).ToArray();
            return ret;
        }

        public EmReturn getTagValue(EmTagID tagId, ref long[] value)
        {
            IfdEntry entry;
            EmReturn ret = findTyped(tagId, OFFSETS, out entry);
            if (ret == EmReturn.OK) value = entry.Value.ConvertAll(v => toLong(v)).ToArray();
            return ret;
        }
        #endregion

        #region 値の設定
        /// <summary>
        /// 既存のエントリの値を、そのフィールドタイプの型に変換して置き換える。
        /// 配列は全要素を置き換え、個数を合わせる。変換できなければTAG_TYPE_UNMATCH。
        /// </summary>
        private EmReturn setValues(EmTagID tagId, Array values, bool isArray)
        {
            IfdEntry entry = findIfdEntry(tagId);
            if (entry == null)
            {
                return EmReturn.NOT_EXIST;
            }

            // All values are converted into a separate list first, so a failure part-way leaves
            // the entry exactly as it was.
            List<object> converted = new List<object>();
            try
            {
                foreach (object value in values)
                {
                    converted.Add(toFieldValue(entry.fieldType, value));
                }
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return EmReturn.TAG_TYPE_UNMATCH;
            }

            if (isArray)
            {
                entry.Value = converted;
                bool isRational = entry.fieldType == EmFieldType.RATIONAL || entry.fieldType == EmFieldType.SRATIONAL;
                // Rationals hold two values each, e.g. {72, 1, 300, 1} on a RATIONAL entry gives
                // count 2; an empty array leaves no values, and the getters then report
                // TAG_TYPE_UNMATCH.
                entry.count = isRational ? converted.Count / 2 : converted.Count;
            }
            else if (entry.Value.Count == 0)
            {
                entry.Value.Add(converted[0]);
            }
            else
            {
                entry.Value[0] = converted[0];
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// フィールドタイプごとの格納型に変換する（整数は符号を問わず下位ビットを残す）
        /// </summary>
        private static object toFieldValue(EmFieldType type, object value)
        {
            // Chooses the storage type from the entry's field type, not from the value's type;
            // e.g. -1 written to SBYTE is stored as byte 255.
            switch (type)
            {
                case EmFieldType.BYTE:
                case EmFieldType.SBYTE:
                case EmFieldType.UNDEFINED:
                    return unchecked((byte)toLong(value));
                case EmFieldType.SHORT:
                    return unchecked((ushort)toLong(value));
                case EmFieldType.SSHORT:
                    return unchecked((short)toLong(value));
                case EmFieldType.LONG:
                case EmFieldType.RATIONAL:
                    return unchecked((uint)toLong(value));
                case EmFieldType.SLONG:
                case EmFieldType.SRATIONAL:
                    return unchecked((int)toLong(value));
                case EmFieldType.FLOAT:
                    // Convert.ToSingle also parses numeric strings and converts integers, so the
                    // stored object is always a float.
                    return Convert.ToSingle(value);
                case EmFieldType.DFLOAT:
                    return Convert.ToDouble(value);
                case EmFieldType.ASCII:
                case EmFieldType.UNICODE:
                    return (string)value;
                default:
                    // Field types without a case raise InvalidCastException, which setValues
                    // reports as TAG_TYPE_UNMATCH.
                    throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Each single-value setter wraps its value in a one-element array and passes isArray
        /// false, so only Value[0] changes.
        /// </summary>
        public EmReturn setTagValue(EmTagID tagId, byte value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, sbyte value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, string value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, ushort value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, short value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, uint value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, int value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, float value) { return setValues(tagId, new object[] { value }, false); }
        public EmReturn setTagValue(EmTagID tagId, double value) { return setValues(tagId, new object[] { value }, false); }
        /// <summary>
        /// Array setters replace the whole value list and reset count from its length.
        /// </summary>
        public EmReturn setTagValue(EmTagID tagId, byte[] value) { return setValues(tagId, value, true); }
        public EmReturn setTagValue(EmTagID tagId, ushort[] value) { return setValues(tagId, value, true); }
        public EmReturn setTagValue(EmTagID tagId, uint[] value) { return setValues(tagId, value, true); }
        public EmReturn setTagValue(EmTagID tagId, int[] value) { return setValues(tagId, value, true); }
        #endregion
    }
}
