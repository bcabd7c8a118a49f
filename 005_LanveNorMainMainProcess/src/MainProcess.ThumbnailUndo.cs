#region

using System;
using System.IO;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

#endregion

namespace LanveNor.Main.MainProcess
{
    public partial class MainProcess
    {
        /// <summary>
        /// Single instance, created the first time the type is used.
        /// </summary>
        static MainProcess m_mainProcess = new MainProcess();

        /// <summary>
        /// E_MAX comes after the last real entry, so its value, 2, is the number of orders.
        /// </summary>
        private enum E_RPOrderNo : byte
        {
            E_OLD = 0,
            E_NEW,
            E_MAX,
        }

        private struct stRpOrder
        {
            public E_RPEventID m_eRpOrder;
            public FuncImagePram m_OrderParam;
        }

        #region **Thumbnail Processing

        /// <summary>
        /// Get thumbnail image from the file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="color"></param>
        /// <param name="img"></param>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public int getThumbnailImage(string fileName, EmColor color, ref Image img, ImageFileInfo fileInfo)
        {
            // Returns 0 on success and -1 when the reader leaves img null.
            int iret = 0;
            EmReturn emRet = EmReturn.OK;

            try
            {
                // get thumbnail
                emRet = new FileIOManager().readThumbnail(fileName, color, ref img, fileInfo);

                // From the return value, a null image is the only failure. Reader exceptions
                // surface as LanveNorException, either rethrown as is or wrapped with the
                // file name.
                if (img == null)
                {
                    iret = -1;
                }
            }
            catch (LanveNorException)
            {
                // do not do resent log.
                throw;
            }
            catch (System.Exception ex)
            {
                // resent log
                LanveNorException.throwDortanexException(ex, fileName);
            }
            finally
            {
                // This also runs when an exception escapes, but iret is still 0 then. So only the
                // null-image case is logged.
                if (iret != 0)
                {
                    logOut(ERROR_CODE_C_14);
                }
            }

            return iret;
        }

        /// <summary>
        /// Same contract as the overload above. targetIndex is passed to the reader unchanged.
        /// </summary>
        public int getThumbnailImage(string fileName, EmColor color, 
                    ref Image img, ImageFileInfo fileInfo, int targetIndex)
        {
            int iret = 0;
            EmReturn emRet = EmReturn.OK;

            try
            {
                // get thumbnail
                emRet = new FileIOManager().readThumbnail(fileName, color, ref img, fileInfo, targetIndex);

                if (img == null)
                {
                    iret = -1;
                }
            }
            catch (LanveNorException)
            {
                // do not do resent log.
                throw;
            }
            catch (System.Exception ex)
            {
                // resent log
                LanveNorException.throwDortanexException(ex, fileName);
            }
            finally
            {
                if (iret != 0)
                {
                    logOut(ERROR_CODE_C_14);
                }
            }

            return iret;
        }

        /// <summary>
        /// Sets the thumbnail image to the file
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        public int setThumbnailImage(ImageFileInfo fileInfo, ref Image img)
        {
            // Always writes as EM_RGB8. img is passed by ref but is never reassigned here.
            return setThumbnailImage(fileInfo, EmColor.COLOR, img);
        }

        public int setThumbnailImage(ImageFileInfo fileInfo, EmColor color, Image img)
        {
            int iret = 0;
            EmReturn emRet = EmReturn.OK;

            try
            {
                string cameraModel = null;
                UInt64 processVersion = 0;
                UInt32 x3fVersion = 0;
                // The version check runs before any write. If it throws, the catch below turns the
                // failure into an IOException, the same as a failed write.
                checkX3FFileVersion(fileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                // Files whose process version is below this threshold are left untouched, and the
                // call reports success (0).
                if (processVersion < (UInt64)EProcessVersion.E_PROCESS_2000)
                {
                    LanveNorUtility.Log("★Need not thumbnail update.", false);
                    return 0;
                }


                // set thumbnail
                emRet = m_fileIoManager.writeThumbnail(fileInfo, color, img);

                if (img == null)
                {
                    iret = -1;
                }
            }
            catch (Exception excpt)
            {
                // Every failure, including LanveNorException, is logged by its message and
                // rethrown as a bare IOException. Callers get no inner exception.
                LanveNorUtility.Log("--Exception--:" + excpt.Message, false);
                throw new IOException();
            }
            finally
            {
                if (iret != 0)
                {
                    logOut(ERROR_CODE_C_14);
                }
            }

            return iret;
        }

        #endregion

        /// <summary>
        /// Returns -1 for any failure, including a reviewWindowNo outside 0..2. An empty undo
        /// history is not a failure: it returns 0 and restores nothing.
        /// </summary>
        public int undoAdjustment(int reviewWindowNo, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iret = 0;

            try
            {
                // Undo
                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.Undo(ref clsAdjustmentParameters);
      
                // join Last Active Window Number
                if (m_reviewWindowInfoManagement.lastActiveWindowNo != clsAdjustmentParameters.usWindowID)
                {
                    // A restored entry keeps the window ID stored with it. That ID is overwritten
                    // with the last active window number, cast to ushort.
                    clsAdjustmentParameters.usWindowID = (ushort)m_reviewWindowInfoManagement.lastActiveWindowNo;
                }

                // Replaces this window's old-parameter snapshot with a clone of the result.
                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters = clsAdjustmentParameters.clone();
            }
            catch (Exception)
            {
                iret = -1;
            }
            finally
            {
                if (iret != 0)
                {
                    logOut(ERROR_CODE_C_14);
                }
            }

            return iret;
        }

        /// <summary>
        /// Mirror of undoAdjustment, reading from the redo history instead.
        /// </summary>
        public int redoAdjustment(int reviewWindowNo, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iret = 0;

            try
            {
                // Redo
                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.Redo(ref clsAdjustmentParameters);

                // join Last Active Window Number
                if (m_reviewWindowInfoManagement.lastActiveWindowNo != clsAdjustmentParameters.usWindowID)
                {
                    clsAdjustmentParameters.usWindowID = (ushort)m_reviewWindowInfoManagement.lastActiveWindowNo;
                }

                m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters = clsAdjustmentParameters.clone();
            }
            catch (Exception)
            {
                iret = -1;
            }
            finally
            {
                if (iret != 0)
                {
                    logOut(ERROR_CODE_C_14);
                }
            }

            return iret;
        }

        /// <summary>
        /// There is no exception handling here, so an index outside 0..2 throws to the caller. The
        /// old-parameter snapshot is reset to a fresh default object.
        /// </summary>
        public void clearUndoRedoBuffer(int reviewWindowNo)
        {
            // clear buffer
            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].undoRedo.ClearHistoy();
            m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsOldAdjustmentParameters
                        = new ClassAdjustmentParameters();
        }

        /// <summary>
        /// The argument must be a FuncImagePram; any other type throws InvalidCastException at the
        /// cast. The three wrappers are identical.
        /// </summary>
        private int InvokeFuncImageD(object o)
        {
            return funcImage((FuncImagePram)o);
        }

        private int InvokeFuncImageF(object o)
        {
            return funcImage((FuncImagePram)o);
        }

        private int InvokeFuncImageG(object o)
        {
            return funcImage((FuncImagePram)o);
        }

        /// <summary>
        /// AdjustmentColorMode For Color/Monochrome
        /// </summary>
        public enum EmAdjustColorMode : int
        {
            COLOR = 0,
            MONO,
        }

        /// <summary>
        /// A CinemaDNG clip folder: its DNG files are the clip's frames, each named after the folder
        /// with an underscore and the frame number (CLIP_000001.DNG in folder CLIP). Other files (the
        /// sound) may stand beside them. The folder tree leaves such folders out.
        /// </summary>
        public bool isCinemaDNGFolder(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return false;
            }
            string clip = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            bool found = false;
            string[] files;
            try
            {
                files = Directory.GetFiles(path);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
            {
                // A folder that cannot be read is shown as a folder.
                return false;
            }
            foreach (string file in files)
            {
                if (!string.Equals(Path.GetExtension(file), ".dng", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string name = Path.GetFileNameWithoutExtension(file);
                if (name.Length <= clip.Length + 1 || !name.StartsWith(clip + "_", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                for (int i = clip.Length + 1; i < name.Length; i++)
                {
                    if (!char.IsDigit(name[i]))
                    {
                        return false;
                    }
                }
                found = true;
            }
            return found;
        }
    }
}
