/*
 * Read-only helpers and group-based adjustment-parameter rebuilding for image files. The two
 * attribute methods test or clear the ReadOnly bit of a file and return false when the file does
 * not exist. UpdateFiledPresentsWithGroupID builds fresh adjustment parameters from the file's
 * info with both colour and mono sections forced to one group. It then merges them into the
 * caller's parameters through the colour or mono update, chosen by the target's process mode.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace LanveNor.Ui.Common
{
    public partial class BusinessLogic
    {
        //Readonlyかどうかチェックする
        /// <summary>
        /// Check whether the specified file is ReadOnly or not
        /// </summary>
        public static bool isReadOnlyFile(string sFileName)
        {
            // The Exists check keeps GetAttributes from throwing on a missing path; a directory
            // path also yields false here.
            if (System.IO.File.Exists(sFileName))
            {
                System.IO.FileAttributes attributes = System.IO.File.GetAttributes(sFileName);

                if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    return true;
                }
            }

            return false;
        }
        //Readonly属性をクリアする
        /// <summary>
        /// Reset the ReadOnly attribute of specified file 
        /// Return true if the reset has performed; otherwise false
        /// </summary>
        public static bool resetReadOnly(string sFileName)
        {
            if (System.IO.File.Exists(sFileName))
            {
                System.IO.FileAttributes attributes = System.IO.File.GetAttributes(sFileName);

                if ((attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                {
                    // Subtraction only clears the bit because the check above proves ReadOnly is
                    // set, e.g. ReadOnly|Archive (1+32=33) minus 1 gives 32; on an unset bit it
                    // would corrupt other flags.
                    attributes = (System.IO.FileAttributes)(attributes - System.IO.FileAttributes.ReadOnly);
                    System.IO.File.SetAttributes(sFileName, attributes);

                    return true;
                }
            }

            return false;
        }

        public static bool UpdateFiledPresentsWithGroupID(
            E_SPPA_SELECT_GROUP groupID,
            ImageFileInfo fileInfo,
            ref ClassAdjustmentParameters targetAdjustParam)
        {
            bool bres = false;

            //取得したファイルIFから調整パラ作成
            AdjustmentParametersIF paramIF = new AdjustmentParametersIF(fileInfo);

            //セッションモードによって、グループ書き換え
            paramIF.eColorSec = groupID;
            // Both sections get the same group, so whichever branch runs below sees the requested
            // group.
            paramIF.eMonoSec = groupID;

            ClassAdjustmentParameters editAdjustParam = new ClassAdjustmentParameters();
            // Only the process mode comes from the target; every other field is generated from the
            // file info.
            editAdjustParam.eProcessMode = targetAdjustParam.eProcessMode;

            //調整パラメータ作成
            MainProcess.getInstance().getAdjustmentParametersFirstGeneration(
                EmFilterMode.X3F_MODE,
                0,
                null,
                paramIF,
                ref editAdjustParam);

            //プロセスモードでif分け
            if (targetAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                bres = UpdateFiledPresentsColor(editAdjustParam, true, ref targetAdjustParam, true);
            }
            else
            {
                // Any mode other than colour, not just mono, takes this path.
                bres = UpdateFiledPresentsMono(editAdjustParam, true, ref targetAdjustParam, true);
            }

            return bres;
        }
    }
}
