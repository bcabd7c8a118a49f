/*
 * Plain data holders for an SPPA section: the header's identifier, version, type, and the group
 * names for colour and monochrome, plus a group's IFD entry count. Neither class has any logic.
 */
namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// SPPAセクションのヘッダ（"SECs"、バージョン、タイプ、カラー/モノクロで使うAPD名）
    /// </summary>
    public class SPPASection
    {
        public string SectionId { get; set; }

        public uint SectionVersion { get; set; }

        public uint Type { get; set; }

        public string PrimaryAPD_COLOR { get; set; }

        public string PrimaryAPD_MONO { get; set; }
    }

    /// <summary>
    /// SPPAセクションのパラメータグループ（APD）
    /// </summary>
    public class SPPASectionEntry
    {
        /// <summary>
        /// IFDエントリ数
        /// </summary>
        public uint Count { get; set; }
    }
}
