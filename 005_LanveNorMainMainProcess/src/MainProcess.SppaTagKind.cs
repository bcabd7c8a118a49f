/*
 * Maps each SPPA selection group to the tag kind under which that group's adjustment values are
 * stored. getTagKindDNG picks the kind for a DNG image by asking the MainProcess singleton which
 * group was used last for that image in the given process mode.
 */
using System;
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// getFileInfo の結果
    /// </summary>
    public enum EmFileState : int
    {
        EM_FILESTATE_OK = 0,
        EM_FILESTATE_ERROR = -1,
        /// <summary>対応していないファイル (読込で NOT_SUPPORT)</summary>
        EM_FILESTATE_NOT_SUPPORTED = -2,
    }

    public partial class MainProcess
    {
        /// <summary>
        /// SPPA のグループ → そのグループの調整値のタグ種別 (タグ ID の上位)
        /// </summary>
        public readonly Dictionary<E_SPPA_SELECT_GROUP, EmTagKind> SPPA_GROUP_TAG_KIND_MAP = new Dictionary<E_SPPA_SELECT_GROUP, EmTagKind>
        {
            { E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1, EmTagKind.TAG_KIND_BRIREREL1 },
            { E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2, EmTagKind.TAG_KIND_BRIREREL2 },
            { E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3, EmTagKind.TAG_KIND_BRIREREL3 },
        };
    }

    public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// DNG の調整値のタグ種別: 処理モードで最後に使った SPPA グループのもの
        /// </summary>
        public static uint getTagKindDNG(ImageFileInfo imageFileInfo, EProcessMode eMode)
        {
            // The map is an instance field, so the kind is read through the shared MainProcess
            // instance rather than a static table.
            MainProcess mainProcess = MainProcess.getInstance();
            // The indexer throws KeyNotFoundException for any group other than the three mapped
            // ones; the cast hands back the EmTagKind's numeric value.
            return (uint)mainProcess.SPPA_GROUP_TAG_KIND_MAP[mainProcess.getSppaLastSection(imageFileInfo, eMode)];
        }
    }
}
