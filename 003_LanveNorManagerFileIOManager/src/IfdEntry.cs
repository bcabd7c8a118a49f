using System;
using System.Collections.Generic;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// IFDエントリ（タグ1つ分）
    /// tagIdの上位16ビットはタグ種別(EmTagKind)、下位16ビットがファイル上のタグ番号。
    /// Valueには型ごとに次の値が入る。BYTE/SBYTE/UNDEFINED:byte、SHORT:ushort、SSHORT:short、
    /// LONG:uint、SLONG:int、RATIONAL:uint（分子、分母の順に2つずつ）、SRATIONAL:int（同）、
    /// FLOAT:float、DFLOAT:double、ASCII/UNICODE:string。
    /// </summary>
    [Serializable]
    public class IfdEntry
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IfdEntry()
        {
        }

        /// <summary>
        /// コピーコンストラクタ（値リストも複製する）
        /// </summary>
        public IfdEntry(IfdEntry src)
        {
            tagId = src.tagId;
            fieldType = src.fieldType;
            count = src.count;
            valueOffset = src.valueOffset;
            valueSize = src.valueSize;
            Value.AddRange(src.Value);
        }

        /// <summary>
        /// タグID（種別込み）
        /// </summary>
        public uint tagId;

        /// <summary>
        /// フィールドタイプ
        /// </summary>
        public EmFieldType fieldType;

        /// <summary>
        /// 値の個数
        /// </summary>
        public int count;

        /// <summary>
        /// 値の位置（ファイル先頭から、書き出し時はTIFFヘッダから）
        /// </summary>
        public uint valueOffset;

        /// <summary>
        /// エントリの4バイトに収まらず別領域に置く値のバイト数（収まる場合は0）
        /// </summary>
        public int valueSize;

        /// <summary>
        /// 値
        /// </summary>
        public List<object> Value = new List<object>();
    }
}
