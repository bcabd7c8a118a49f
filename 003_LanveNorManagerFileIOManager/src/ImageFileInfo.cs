using LanveNor.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Diagnostics;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3F形式のファイルのヘッダー情報を保持しているクラスです。
    /// </summary>
    [Serializable]
    public class Header
    {
        /// <summary>
        /// コンストラクタ。フィールドを初期化します。
        /// </summary>
        public Header()
        {
            clear();
        }

        #region  Method

        /// <summary>
        /// フィールドを初期化するメソッドです。
        /// </summary>
        public void clear()
        {
            m_fileType = EmFileType.NON;
            m_version = 0;
        }

        #endregion

        #region Field

        private EmFileType m_fileType;

        /// <summary>
        /// ファイルタイプ。
        /// </summary>
        public EmFileType fileType
        {
            get { return m_fileType; }
            set { m_fileType = value; }
        }

        private uint m_version;

        /// <summary>
        /// バージョン
        /// </summary>
        public uint version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        private uint m_endiannessType = 1;

        /// <summary>
        /// フィールドの値
        /// </summary>
        public uint endiannessType
        {
            get
            {
                return m_endiannessType;
            }
            set
            {
                m_endiannessType = value;
            }
        }

        /// <summary>
        /// フィールドの値（列挙型かしバージョン)
        /// </summary>
        public EmByteOrder endiannessTypeEm
        {
            get
            {
                return (EmByteOrder)m_endiannessType;
            }
            set
            {
                m_endiannessType = (uint)value;
            }
        }

        private uint m_processMajorVersion;

        /// <summary>
        /// イメージが処理された最終の主要バージョン。
        /// このフィールドが無い場合（バージョン1.1以前の場合）、線形になっているかどうかのフラグ
        /// </summary>
        public uint processMajorVersion
        {
            get { return m_processMajorVersion; }
            set { m_processMajorVersion = value; }
        }

        private uint m_processMinorVersion;
        /// <summary>
        /// イメージが処理された最終のマイナーバージョン。
        /// </summary>
        public uint processMinorVersion
        {
            get { return m_processMinorVersion; }
            set { m_processMinorVersion = value; }
        }

        private uint m_processRevision;

        /// <summary>
        /// そのバージョンのなかでのリビジョン番号。
        /// </summary>
        public uint processRevision
        {
            get { return m_processRevision; }
            set { m_processRevision = value; }
        }

        private uint m_processBuildVersion;

        /// <summary>
        /// 同一のリビジョンのなかでのビルドバージョン。
        /// </summary>
        public uint processBuildVersion
        {
            get { return m_processBuildVersion; }
            set { m_processBuildVersion = value; }
        }

        private byte[] m_uniqueIdentifier = new byte[16];

        /// <summary>
        /// 全てのファイルに固有の16ビットの数字。
        /// </summary>
        public byte[] uniqueIdentifier
        {
            get { return m_uniqueIdentifier; }
            set { m_uniqueIdentifier = value; }
        }

        private uint m_markBits;

        /// <summary>
        /// Markbit情報
        /// </summary>
        public uint markBits
        {
            get { return m_markBits; }
            set { m_markBits = value; }
        }

        private uint m_imageRows;

        /// <summary>
        /// 画像データは複数行で構成される。この多重性は画像の行数を示す。
        /// </summary>
        public uint imageRows
        {
            get { return m_imageRows; }
            set { m_imageRows = value; }
        }

        private uint m_imageColumns;

        /// <summary>
        /// 行はともにいくつかの列から構成されている。
        /// この多重度はフルーフ内の画像の各行の列数を示す。
        /// 画素の総数は行数に列数を掛けた物。
        /// </summary>
        public uint imageColumns
        {
            get { return m_imageColumns; }
            set { m_imageColumns = value; }
        }

        private uint m_imageRotation;

        /// <summary>
        /// カメラの向き(0、90、180、270)
        /// </summary>
        public uint imageRotation
        {
            get { return m_imageRotation; }
            set { m_imageRotation = value; }
        }


        private byte[] m_frameNum = new byte[1];

        /// <summary>
        /// フレーム数
        /// </summary>
        public byte[] frameNum
        {
            get { return m_frameNum; }
            set { m_frameNum = value; }
        }

        /// <summary>
        /// フレーム基本フラグ
        /// </summary>
        private byte[] m_sortTable = new byte[15];

        /// <summary>
        /// フレーム基本フラグ取得、設定
        /// </summary>
        public byte[] sortTable
        {
            get { return m_sortTable; }
            set { m_sortTable = value; }
        }
        #endregion
    }
    /// <summary>
    /// X3F形式のファイルのヘッダー拡張情報を保持しているクラスです。
    /// </summary>
    [Serializable]
    public class HeaderExtended
    {
        /// <summary>
        /// IFDのリストを取得する。
        /// </summary>
        public List<IfdEntry> listIfd
        {
            get
            {
                return m_IFD;
            }
        }
        private List<IfdEntry> m_IFD = new List<IfdEntry>();
    }

    /// <summary>
    /// ファイル内の各セクションをテーブルを保持しているクラスです。
    /// </summary>
    [Serializable]
    public class ImageFileInfo : IComparable
    {

        /// <summary>
        /// フィールド初期化メソッドです。
        /// </summary>
        public void Clear()
        {
            m_fileName = null;
            m_byteOrderOffset = 0;
            m_fileHeader = new Header();
            m_fileHeaderExtended = new HeaderExtended();
            m_ifd = new Ifd();
            m_directorySection = new DirectorySection();
            m_propertySection = new PropertySection();
            IsDortanexImage = false;
            m_x3fDataList = new List<ImageFileInfo>();
            m_targetFrameNumList = new List<int>();
            m_headOffset = 0;
            m_sortNum = 0;
            m_orgIndex = 0;
            m_compose = false;
            m_dataformat = 0;
        }
        #region  Method

        /// <summary>
        /// [タグ]指定のタグが存在したら<see cref="IfdEntry"/>を返します。
        /// </summary>
        /// <param name="tagId">指定するタグ</param>
        /// <returns>あればIfd情報</returns>
        public IfdEntry fineIfdEntry(EmTagID tagId)
        {
            return this.IfdInfo.findIfdEntry(tagId);
        }

        /// <summary>
        /// [タグ]指定のタグが存在したら<see cref="IfdEntry"/>を返します。
        /// </summary>
        /// <param name="tagId">指定するタグ</param>
        /// <returns>あればIfd情報</returns>
        public IfdEntry fineIfdEntry(uint tagId)
        {
            return this.IfdInfo.findIfdEntry(tagId);
        }

        /// <summary>
        /// タグのタイプ取得メソッド。
        /// </summary>
        /// <param name="tagId">タグID</param>
        /// <returns>処理結果</returns>
        public EmFieldType getTagType(EmTagID tagId)
        {
            IfdEntry ifdInfo = this.IfdInfo.findIfdEntry(tagId);
            if (ifdInfo != null)
            {
                return ifdInfo.fieldType;
            }
            return EmFieldType.NON;
        }

        /// <summary>
        /// タグのタイプ取得メソッド。
        /// </summary>
        /// <param name="tagId">タグID</param>
        /// <returns>処理結果</returns>
        public EmFieldType getTagType(uint tagId)
        {
            IfdEntry ifdInfo = this.IfdInfo.findIfdEntry(tagId);
            if (ifdInfo != null)
            {
                return ifdInfo.fieldType;
            }
            return EmFieldType.NON;
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(byte)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref byte value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(string)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref string value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(ushort)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref ushort value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を配列(ushortの配列)で取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref ushort[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(long)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref long[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(uint)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref uint value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(long)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref uint[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }
        /// <summary>
        /// タグに格納されているリーダー情報を変数(sbyte)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref sbyte value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(byte)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref byte[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(short)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref short value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(short)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref short[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(int)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref int value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(int)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref int[] value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(float)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref float value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// タグに格納されているリーダー情報を変数(double)に取得します。
        /// </summary>
        /// <param name="tagId">取得対象のIFDで指定しているタグ</param>
        /// <param name="value">変数</param>
        public EmReturn getTagValue(EmTagID tagId, ref double value)
        {
            return this.IfdInfo.getTagValue(tagId, ref value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(byte)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, byte value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(string)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, string value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(ushort)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, ushort value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(uint)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, uint value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(uint)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, uint[] value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(sbyte)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, sbyte value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(byte)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, byte[] value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(short)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, short value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(int)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, int value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(int)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, int[] value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(float)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, float value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(double)に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, double value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// 指定したタグのタグ情報を指定した値(ushort[])に上書き保存します。
        /// </summary>
        /// <param name="tagId">情報だしたいタグ名</param>
        /// <param name="value">上書き保存する値</param>
        public EmReturn setTagValue(EmTagID tagId, ushort[] value)
        {
            return this.IfdInfo.setTagValue(tagId, value);
        }

        /// <summary>
        /// IFDエントリーテーブルをリストに挿入します。
        /// </summary>
        /// <param name="entry">挿入するIFDエントリーテーブル</param>
        public void addIfdEntry(IfdEntry entry)
        {
            this.IfdInfo.addEntry(entry);
        }

        public void addX3fFileInfo(ImageFileInfo fileInfo)
        {
            m_x3fDataList.Add(fileInfo);
        }

        /// <summary>
        /// IFDテーブル内に特定のエントリーが存在するかどうかを判定します。
        /// </summary>
        /// <param name="tagId">確認したいタグID</param>
        /// <returns>処理結果</returns>
        private bool existIfdEntry(EmTagID tagId)
        {
            return this.IfdInfo.findIfdEntry(tagId) != null;
        }
        /// <summary>
        /// 指定した<see cref="ImageFileInfo"/>をすべてを引数にコピーします。
        /// </summary>
        /// <param name="srcImageFileInfo">ファイル情報構造体の情報が保存されたフィールド</param>
        public void copyFileInfo(ImageFileInfo srcImageFileInfo)
        {
            m_fileName = srcImageFileInfo.FileName;
            m_byteOrderOffset = srcImageFileInfo.byteOrderOffset;

            m_fileHeader = srcImageFileInfo.FileHeader;
            m_fileHeaderExtended = srcImageFileInfo.FileHeaderExtended;
            m_ifd = srcImageFileInfo.m_ifd;
            m_directorySection = srcImageFileInfo.m_directorySection;
            m_propertySection = srcImageFileInfo.m_propertySection;

            m_fileSize = srcImageFileInfo.m_fileSize;
            m_x3fDataList = srcImageFileInfo.m_x3fDataList;
            m_targetFrameNumList = srcImageFileInfo.m_targetFrameNumList;

            m_headOffset = srcImageFileInfo.m_headOffset;
            m_sortNum = srcImageFileInfo.m_sortNum;
            m_orgIndex = srcImageFileInfo.m_orgIndex;
            m_compose = srcImageFileInfo.m_compose;
            m_dataformat = srcImageFileInfo.m_dataformat;
        }

        /// <summary>
        /// 画像サイズ制限値のチェックを行います。
        /// </summary>
        /// <returns>処理結果 trueの場合はチェックOK。falseの場合はチェックNG。</returns>
        public bool getImageLimitStatus()
        {
            Size imageSize = Size.Empty;
            if (this.FileType == EmFileType.FOVb || this.FileType == EmFileType.FOVi)
            {
                // FOVb/FOViの場合は、重複せずに直接ImageFileInfoに格納してある値を取得
                imageSize = new Size((int)this.FileHeader.imageRows, (int)this.FileHeader.imageColumns);
            }
            else if (this.FileType == EmFileType.JPEG)
            {
                // JPEGの場合
                FileIOJpgInfo fileIoJpg = new FileIOJpgInfo();
                imageSize = fileIoJpg.getJpegImageSize(FileName);
            }
            else if (this.FileType == EmFileType.TIFF)
            {
                // TIFFの場合
                ushort tagImageWidth = 0;
                ushort tagImageHeight = 0;
                this.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref tagImageWidth);
                this.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref tagImageHeight);
                imageSize.Width = tagImageWidth;
                imageSize.Height = tagImageHeight;
            }


            // 画像サイズから必要なメモリ量を計算し、上限値と比較する
            int imageMemValue = imageSize.Width * imageSize.Height * 3;
            if (imageMemValue >= 188743680)
            {
                Debug.WriteLine(string.Format("2Giga undo upper limit."));
                return false;
            }

            return true;
        }

        #region インターフェース実装

        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }
            ImageFileInfo fileInfo = obj as ImageFileInfo;
            if (fileInfo != null)
            {
                return this.SortNum.CompareTo(fileInfo.SortNum);
            }
            else
            {
                throw new ArgumentException("Object is not a ImageFileInfo");
            }
        }
        #endregion

        /// <summary>
        /// 指定したタグの値をフィールドタイプに応じてfloatに変換して取得します。
        /// </summary>
        /// <param name="clsImageFileInfo">取得対象のファイル情報</param>
        /// <param name="uiId">取得対象のタグ</param>
        /// <param name="fRet">取得した値</param>
        /// <returns>処理結果</returns>
        public EmReturn getTagValueCustomFloat(ImageFileInfo clsImageFileInfo, EmTagID uiId, ref float fRet)
        {
            string strValue = null;
            byte byteValue = 0;
            double dValue = 0;
            float fValue = 0;
            int[] srationalValue = new int[2];
            int[] rationalValue = new int[2];
            short sValue = 0;
            ushort usValue = 0;
            EmReturn emRet = EmReturn.OK;

            IfdEntry ifdEntry = clsImageFileInfo.fineIfdEntry(uiId);
            if (ifdEntry == null)
            {
                return EmReturn.NG;
            }

            switch (ifdEntry.fieldType)
            {
                case EmFieldType.ASCII:
                case EmFieldType.UNICODE:
                    clsImageFileInfo.getTagValue(uiId, ref strValue);
                    try
                    {
                        if (!LanveNorUtility.floatParse(strValue, out fRet))
                        {
                            fRet = stringParseFloat(strValue);
                        }
                    }
                    catch (Exception)
                    {
                        fRet = stringParseFloat(strValue);
                    }
                    break;
                case EmFieldType.BYTE:
                    clsImageFileInfo.getTagValue(uiId, ref byteValue);
                    fRet = byteValue;
                    break;
                case EmFieldType.DFLOAT:
                    clsImageFileInfo.getTagValue(uiId, ref dValue);
                    fRet = (float)dValue;
                    break;
                case EmFieldType.FLOAT:
                    clsImageFileInfo.getTagValue(uiId, ref fValue);
                    fRet = fValue;
                    break;
                case EmFieldType.RATIONAL:
                    clsImageFileInfo.getTagValue(uiId, ref rationalValue);
                    fRet = 0;
                    if (rationalValue[1] != 0)
                    {
                        fRet = (float)rationalValue[0] / (float)rationalValue[1];
                    }
                    break;
                case EmFieldType.SBYTE:
                    clsImageFileInfo.getTagValue(uiId, ref byteValue);
                    fRet = byteValue;
                    break;
                case EmFieldType.SHORT:
                    clsImageFileInfo.getTagValue(uiId, ref usValue);
                    fRet = usValue;
                    break;
                case EmFieldType.SRATIONAL:
                    clsImageFileInfo.getTagValue(uiId, ref srationalValue);
                    fRet = 0;
                    if (srationalValue[1] != 0)
                    {
                        fRet = (float)srationalValue[0] / (float)srationalValue[1];
                    }
                    break;
                case EmFieldType.SSHORT:
                    clsImageFileInfo.getTagValue(uiId, ref sValue);
                    fRet = sValue;
                    break;
                case EmFieldType.NON:
                case EmFieldType.LONG:
                case EmFieldType.UNDEFINED:
                case EmFieldType.SLONG:
                    return EmReturn.NG;
            }
            return emRet;
        }

        /// <summary>
        /// 「名前:±数値」形式の文字列からfloat値を取得します。
        /// </summary>
        /// <param name="sValue">変換対象の文字列</param>
        /// <returns>変換結果</returns>
        private float stringParseFloat(string sValue)
        {
            float fValue = 0;
            int separatorIndex = sValue.IndexOf(':');
            sValue = sValue.Remove(0, separatorIndex + 1);
            if (sValue.StartsWith("+"))
            {
                sValue = sValue.Remove(0, 1);
                LanveNorUtility.floatParse(sValue, out fValue);
            }
            else if (sValue.StartsWith("-"))
            {
                sValue = sValue.Remove(0, 1);
                LanveNorUtility.floatParse(sValue, out fValue);
                fValue *= -1;
            }
            else
            {
                LanveNorUtility.floatParse(sValue, out fValue);
            }
            return fValue;
        }
        #endregion

        #region Property

        #region ImageFileInfoメンバ

        private string m_fileName;

        /// <summary>
        /// FullPathのファイル名。
        /// </summary>
        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        /// <summary>
        /// FullPathのファイル名(重複画像の場合はサイド1のデータ格納)。
        /// </summary>
        public string FileNameBase { get; set; }

        /// <summary>
        /// 重複画像 or 非重複画像の格納
        /// </summary>
        public bool DuplicateImage { get; set; }

        private uint m_fileSize;

        /// <summary>
        /// ファイルサイズ。
        /// </summary>
        public uint fileSize
        {
            get { return m_fileSize; }
            set { m_fileSize = value; }
        }

        private uint m_byteOrderOffset;

        /// <summary>
        /// ファイル先頭からバイト・オーダー（struct{char Byte_Order[2];}）までの、
        /// バイト単位のオフセット。
        /// </summary>
        public uint byteOrderOffset
        {
            get { return m_byteOrderOffset; }
            set { m_byteOrderOffset = value; }
        }

        private Header m_fileHeader = new Header();

        /// <summary>
        /// ヘッダー情報。
        /// </summary>
        public Header FileHeader
        {
            get { return m_fileHeader; }
        }

        private HeaderExtended m_fileHeaderExtended = new HeaderExtended();

        /// <summary>
        /// ヘッダー拡張情報。
        /// </summary>
        public HeaderExtended FileHeaderExtended
        {
            get { return m_fileHeaderExtended; }
        }

        /// <summary>
        /// ファイルタイプ。
        /// </summary>
        public EmFileType FileType
        {
            get { return FileHeader.fileType; }
            set { FileHeader.fileType = value; }
        }

        /// <summary>
        /// ファイルバージョン。
        /// </summary>
        public uint version
        {
            get { return FileHeader.version; }
            set { FileHeader.version = value; }
        }

        private Ifd m_ifd = new Ifd();

        /// <summary>
        /// IFD情報。
        /// </summary>
        public Ifd IfdInfo
        {
            get { return m_ifd; }
        }

        private DirectorySection m_directorySection = new DirectorySection();

        /// <summary>
        /// ファイル内のサブセクションのレイアウトと内容を決めているテーブル情報。
        /// </summary>
        public DirectorySection Directory
        {
            get { return m_directorySection; }
        }

        private PropertySection m_propertySection = new PropertySection();

        /// <summary>
        /// ファイル内のカメラで撮影した画像の入っているセクション情報。
        /// </summary>
        public PropertySection Property
        {
            get { return m_propertySection; }
        }

        private EmByteOrder m_x3fByteOrder = EmByteOrder.LITTLE_ENDIAN;

        /// <summary>
        /// X3Fファイルのバイオーダー。
        /// </summary>
        public EmByteOrder x3fByteOrder
        {
            get
            {
                return m_x3fByteOrder;
            }
            set
            {
                m_x3fByteOrder = value;
            }
        }

        private EmByteOrder m_exifByteOrder = EmByteOrder.LITTLE_ENDIAN;

        /// <summary>
        /// JPEGファイルのEXIFブロック内バイオーダー。
        /// </summary>
        public EmByteOrder exifByteOrder
        {
            get
            {
                return m_exifByteOrder;
            }
            set
            {
                m_exifByteOrder = value;
            }
        }

        /// <summary>
        /// 自社製カメラの画像かどうか。
        /// </summary>
        public bool IsDortanexImage { get; set; }

        /// <summary>
        /// IsDortanexImageがTrueの場合の メーカーに依存した内部バージョン
        /// 0 または 1
        /// </summary>
        public ushort usMakerNoteVer { get; set; }

        /// <summary>
        /// プロパティリスト
        /// </summary>
        private List<ImageFileInfo> m_x3fDataList = new List<ImageFileInfo>();
        /// <summary>
        /// プロパティリスト取得、設定
        /// </summary>
        public List<ImageFileInfo> x3fDataList
        {
            get { return m_x3fDataList; }
            set { m_x3fDataList = value; }
        }

        private List<int> m_targetFrameNumList = new List<int>();
        /// <summary>
        /// 対象画像WB生成用Frame番号取得、設定
        /// </summary>
        public List<int> TargetFrameNumList
        {
            get { return m_targetFrameNumList; }
            set { m_targetFrameNumList = value; }
        }

        /// <summary>
        /// ヘッダーオフセット
        /// </summary>
        private UInt32 m_headOffset = 0;
        /// <summary>
        /// ヘッダーオフセット取得、設定
        /// </summary>
        public UInt32 HeadOffset
        {
            get { return m_headOffset; }
            set { m_headOffset = value; }
        }

        /// <summary>
        /// ImageFileInfo　並べ替え用情報
        /// </summary>
        private int m_sortNum = 0;
        /// <summary>
        /// ImageFileInfo　並べ替え用情報 取得、設定
        /// </summary>
        public int SortNum
        {
            get { return m_sortNum; }
            set { m_sortNum = value; }
        }

        private int m_orgIndex = 0;
        /// <summary>
        /// ImageFileInfo　元Index情報 取得、設定
        /// </summary>
        public int OrgIndex
        {
            get { return m_orgIndex; }
            set { m_orgIndex = value; }
        }
        /// <summary>
        /// 全てのフレームを結合した状態かどうか
        /// </summary>
        private bool m_compose = false;
        /// <summary>
        /// 合成画像のファイル情報を示す構造体か
        /// </summary>
        public bool Compose
        {
            get { return m_compose; }
            set { m_compose = value; }
        }

        private uint m_dataformat = 0;

        public uint DataFormat
        {
            get { return m_dataformat; }
            set { m_dataformat = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// JPEG/TIFF として保存した画像か（サムネイル更新前に false にする）
        /// </summary>
        public bool SaveJpgTiff { get; set; }
    }
}
