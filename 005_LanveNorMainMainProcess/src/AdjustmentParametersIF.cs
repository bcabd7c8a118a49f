using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// アダプトメントパラメータインターフェース
    /// (the image file whose stored adjustment values are read, and the setting groups of the
    /// file that the colour and the monochrome values are read from)
    /// </summary>
    public class AdjustmentParametersIF : IDisposable
    {
        ImageFileInfo m_cFileInfo;                  // イメージファイル情報
        E_SPPA_SELECT_GROUP m_eColorSec;            // カラー調整値の読み出しグループ
        E_SPPA_SELECT_GROUP m_eMonoSec;             // モノクロ調整値の読み出しグループ

        public AdjustmentParametersIF(ImageFileInfo fileInfo)
        {
            m_cFileInfo = fileInfo;
            m_eColorSec = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
            m_eMonoSec = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
        }

        /// <summary>
        /// イメージファイル情報
        /// </summary>
        public ImageFileInfo cFileInfo
        {
            set { m_cFileInfo = value; }
            get { return m_cFileInfo; }
        }

        /// <summary>
        /// カラー調整値の読み出しグループ
        /// </summary>
        public E_SPPA_SELECT_GROUP eColorSec
        {
            set { m_eColorSec = value; }
            get { return m_eColorSec; }
        }

        /// <summary>
        /// モノクロ調整値の読み出しグループ
        /// </summary>
        public E_SPPA_SELECT_GROUP eMonoSec
        {
            set { m_eMonoSec = value; }
            get { return m_eMonoSec; }
        }

        /// <summary>
        /// Reads both the colour and the monochrome values from the group eSection.
        /// </summary>
        public void setBrirerelSection(E_SPPA_SELECT_GROUP eSection)
        {
            m_eColorSec = eSection;
            m_eMonoSec = eSection;
        }

        /// <summary>
        /// Drops the reference to the image file information.
        /// </summary>
        public void Dispose()
        {
            m_cFileInfo = null;
        }
    }
}
