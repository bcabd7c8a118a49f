/*
 * Carries out the main window's file, window and view commands. Paste takes the file list from the
 * clipboard, or the list already held, and writes each entry into the tree's selected folder,
 * asking before it overwrites an existing file. Whether that write is a copy or a move depends on
 * m_bCopyFileFunc, which cutFileFunc sets and the clipboard's drop effect can change. Review and
 * frame-check windows are closed by scanning their info arrays again and again while pumping
 * messages. Other commands open help, update and news targets with Process.Start, switch thumbnail
 * and sort state in MainWindowPreference, and set toolbar buttons from the selection and the
 * review lock state.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using System.Linq;
using Application = System.Windows.Forms.Application;
using FuncMenuEnable = LanveNor.Ui.Common.FuncMenuEnable;
using PreferenceManager = LanveNor.Manager.PreferenceManager.PreferenceManager;
using MainProcess = LanveNor.Main.MainProcess;
using DownloadManager = LanveNor.Manager.DownloadManager;
using FileIOManager = LanveNor.Manager.FileIOManager;
using Microsoft.VisualBasic.FileIO;


namespace LanveNor
{
    public partial class MainWindow : Form
    {
        /**
          * @class processing name	pastFileFunc()
          * @brief File-Paste From Menu process
          *	@param[in]  none								
          * @return 	none		void					
          * <Executing process>
          * ・Get the files and the drop effect from the Clipboard
          * ・Confirm the OverWrite of existing files
          * ・Copy or move the files into the selected folder
         */
        public void pastFileFunc()
        {
            // Destination folder for every pasted entry. Each destination is this path plus a
            // backslash plus the source's file name.
            string selectedCtmTreeNode = "";

            MessageBoxDialogWarningSingular messageBoxDialogWarningSingular = null;
            MessageBoxDialogWarningMultiple messageBoxDialogWarningMultiple = null;

            // Starts as Cancel, so an entry that is never answered Yes or OK is not written. The
            // pre-scan and the per-entry checks below set it to Yes for entries with no name
            // collision.
            DialogResult dialogResult = DialogResult.Cancel;

            string sourceFile = "";
            string destinationFile = "";
            string overWriteFile = "";

            // The first destination path in the list that already exists, found by the pre-scan.
            // In the multiple-file branch it is asked about at index 0, ahead of its own turn.
            string overWriteFilePre = "";
            // Answer remembered for the pre-scanned file, used when its turn comes. It stays Yes
            // unless the user declines that file while it is asked about ahead of time.
            DialogResult preDialogResult = DialogResult.Yes;

            // While true, each colliding entry gets a prompt. Once it is false, later colliding
            // entries reuse the last dialogResult, which is then Yes or OK.
            bool isContinue = true;
            string sectionPath = "Warning/FileOverWriteAlert";
            // Read once per paste. The multiple-file branch updates the local copy when the user
            // ticks the checkbox, so the setting takes effect within the same paste.
            string strFileOverWriteAlert = PreferenceManager.getSPhotoproXMLFileStringValue(sectionPath);

            // Created before the try so that the finally block can dispose it on every exit,
            // including the early returns.
            var progressDialog = new ProgressStatusDialogNormal();
            try
            {
                selectedCtmTreeNode = treeView.CtmGetSelectdDirectory();

                // --------------- Clipboard
                if (Clipboard.ContainsFileDropList())
                {
                    // Replaces the held list with the clipboard's files. Without a file drop list
                    // on the clipboard, the list keeps whatever it already held, and the loop
                    // below pastes that.
                    m_CopyFilesForExplorer.Clear();

                    m_CopyFilesForExplorer.AddRange((string[])Clipboard.GetData(DataFormats.FileDrop));

                    //move or copy
                    IDataObject dataObject = Clipboard.GetDataObject();
                    // The shell's "Preferred DropEffect" format holds the drop effect as a number.
                    // ReadByte takes its low byte, which covers the Copy, Move and Link flag
                    // values.
                    MemoryStream dropEffect = (MemoryStream)dataObject.GetData("Preferred DropEffect");
                    if (null != dropEffect)
                    {
                        DragDropEffects dropEffects = (DragDropEffects)dropEffect.ReadByte();
                        // Copy|Link (1|4 = 5) makes the paste a copy and Move (2) makes it a move.
                        // Any other value, or no such entry, leaves m_bCopyFileFunc as it was.
                        if (dropEffects == (DragDropEffects.Copy | DragDropEffects.Link))
                        {
                            m_bCopyFileFunc = true;
                        }
                        else if (dropEffects == DragDropEffects.Move)
                        {
                            m_bCopyFileFunc = false;
                        }
                    }
                    // Pre-scan stops at the first name that already exists in the destination.
                    // Example: for [a.jpg, b.jpg] with b.jpg already in the folder, index 0 sets
                    // dialogResult to Yes and index 1 breaks with overWriteFilePre = folder\b.jpg.
                    for (int i = 0; m_CopyFilesForExplorer.Count > i; i++)
                    {
                        overWriteFilePre = selectedCtmTreeNode + "\\" + Path.GetFileName(m_CopyFilesForExplorer[i]);
                        if (File.Exists(overWriteFilePre)) break;
                        overWriteFilePre = "";
                        dialogResult = DialogResult.Yes;
                    }
                }
                // The progress dialog is modeless and owned by this window, so the prompts below
                // can still be shown modally over it.
                progressDialog.setDialogPositionManual(this, progressDialog);
                
                progressDialog.Show(this);

                for (int i = 0; i < m_CopyFilesForExplorer.Count; i++)
                {
                    // Reports (total, index) before entry i is handled, so the last report for
                    // three entries is (3, 2).
                    Invoke(new setPercentageProgressBarDelegate(progressDialog.setPercentageProgressBar), new object[] { m_CopyFilesForExplorer.Count, i });

                    sourceFile = m_CopyFilesForExplorer[i];

                    // overWriteFile keeps the destination path only while that destination already
                    // exists. Otherwise it is cleared just below and the entry is pre-approved.
                    overWriteFile = destinationFile = selectedCtmTreeNode + "\\" + Path.GetFileName(m_CopyFilesForExplorer[i]);

                    if (!File.Exists(destinationFile))
                    {
                        overWriteFile = "";
                        dialogResult = DialogResult.Yes;
                    }

                    // One entry uses the simple prompt. Lists of two or more go through the
                    // pre-scan and repeat logic.
                    if (m_CopyFilesForExplorer.Count == 1)
                    {
                        // A stored alert setting of "0" means the user has turned off the
                        // overwrite warning. In that case an existing file is overwritten without
                        // asking.
                        if (overWriteFile != "" && strFileOverWriteAlert == "0") dialogResult = DialogResult.Yes;
                        if (overWriteFile != "" && strFileOverWriteAlert != "0")
                        {
                            // Shown only when the destination exists and the alert setting is not
                            // "0".
                            messageBoxDialogWarningSingular = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_OVERWRITE_MSG1", overWriteFile);
                            dialogResult = messageBoxDialogWarningSingular.ShowDialog(this);
                            // Ticking the checkbox stores "0" both for this alert and for the
                            // general warning setting, so later pastes skip the prompt.
                            if (messageBoxDialogWarningSingular.ctmCheckBoxNoDisplayWarning.Checked)
                            {
                                PreferenceManager.setSPhotoproXMLFileValue(
                                    "Warning/FileOverWriteAlert", "0", true);

                                string _sectionPath = "Preference/AllWarning";

                                PreferenceManager.setSPhotoproXMLFileValue(
                                _sectionPath, "0", true);
                            }

                            messageBoxDialogWarningSingular.Dispose();
                            if (dialogResult == DialogResult.Yes)
                            {

                            }
                            else if (dialogResult == DialogResult.No)
                            {
                                // No ends the paste without writing. It also skips the thumbnail
                                // cache rebuild, the folder redisplay and the watcher re-enable
                                // below; the finally block still disposes the progress dialog.
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (isContinue)
                        {
                            // The path to ask about this round, which is not always the current
                            // entry's own destination.
                            string tmp_overWriteFile = overWriteFile;

                            // At index 0 the pre-scanned collision is asked about, even if entry 0
                            // itself has no collision. Example: [a, b] with b existing asks about
                            // b while a is handled.
                            if (overWriteFilePre != "" && i == 0)
                            {
                                tmp_overWriteFile = overWriteFilePre;
                            }

                            // When the pre-scanned file's own turn comes, it is not asked about
                            // again. The earlier answer is reused through preDialogResult, and
                            // overWriteFilePre is cleared so no prompt follows.
                            if (overWriteFilePre == overWriteFile && i > 0)
                            {
                                // Example: the user declined b at index 0, so preDialogResult is
                                // No; at index 1 dialogResult becomes No and b is not written. Had
                                // the user answered Yes, b would be overwritten here.
                                if (overWriteFilePre != "") dialogResult = preDialogResult;
                                overWriteFilePre = "";
                                tmp_overWriteFile = overWriteFilePre;
                            }

                            // An empty path means there is nothing to ask about this round.
                            // dialogResult then stays as it was set above.
                            if (tmp_overWriteFile != "")
                            {
                                // A warning turned off during this paste, or before it, stops the
                                // prompts. Remaining collisions are then overwritten.
                                if (strFileOverWriteAlert == "0")
                                {
                                    dialogResult = DialogResult.Yes;
                                    isContinue = false;
                                }
                                else
                                {
                                    // Besides Yes and No, this dialog can return OK and Cancel,
                                    // which the branches below handle.
                                    messageBoxDialogWarningMultiple = new MessageBoxDialogWarningMultiple("E_STR_MSGDLG_OVERWRITE_MSG1", tmp_overWriteFile);
                                    dialogResult = messageBoxDialogWarningMultiple.ShowDialog(this);
                                    if (messageBoxDialogWarningMultiple.ctmCheckBoxNoDisplayWarning.Checked)
                                    {
                                        PreferenceManager.setSPhotoproXMLFileValue(
                                            "Warning/FileOverWriteAlert", "0", true);
                                        // Updating the local copy sends later collisions in this
                                        // paste down the no-prompt branch above, which also ends
                                        // the prompting.
                                        strFileOverWriteAlert = "0";

                                        string _sectionPath = "Preference/AllWarning";

                                        PreferenceManager.setSPhotoproXMLFileValue(
                                            _sectionPath, "0", true);
                                    }

                                    messageBoxDialogWarningMultiple.Dispose();
                                    if (dialogResult == DialogResult.Yes)
                                    {

                                    }
                                    else if (dialogResult == DialogResult.No)
                                    {
                                        // No, given for the pre-scanned file while the current
                                        // item is a different, non-conflicting one, still lets the
                                        // current item be copied. The pre-scanned file is not
                                        // asked about again (see above) and is skipped when its
                                        // turn comes.
                                        if(tmp_overWriteFile != overWriteFile) { preDialogResult = DialogResult.No; dialogResult = DialogResult.Yes; }
                                    }
                                    else if (dialogResult == DialogResult.OK)
                                    {
                                        // OK writes this entry and stops prompting. Later
                                        // colliding entries keep OK as their result and are
                                        // overwritten too.
                                        isContinue = false;
                                    }
                                    else if (dialogResult == DialogResult.Cancel)
                                    {
                                        // Cancel leaves the files that were already pasted in
                                        // place and returns. The watcher is turned back on; the
                                        // cache rebuild below is skipped on this path; the finally
                                        // block still disposes the progress dialog.
                                        LanveNorUtility.EnableWatcher();
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // -------------------  OverWrite
                    if (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK)
                    {
                        // The folder watcher is turned off during the writes, so the paste's own
                        // changes do not trigger events. It is turned back on at the end of the
                        // normal path or on Cancel.
                        LanveNorUtility.DisableWatcher();

                        // Only Yes or OK reaches this point. m_bCopyFileFunc then picks the
                        // branch: true copies the entry and leaves the source, false moves it.
                        if (m_bCopyFileFunc)
                        {
                            // ************ copy
                            if (destinationFile != sourceFile)
                            {
                                // Pasting into the folder an entry came from gives the same path,
                                // and the check above skips it. Otherwise, when
                                // BusinessLogic.resetReadOnly reports true for the destination,
                                // the existing file is deleted before the copy.
                                if (BusinessLogic.resetReadOnly(destinationFile))
                                {
                                    File.Delete(destinationFile);
                                }
                                if (File.Exists(sourceFile))
                                {
                                    // The overwrite flag lets the copy replace a destination that
                                    // still exists because it was not deleted above.
                                    File.Copy(sourceFile, destinationFile, true);
                                }
                                else if(Directory.Exists(sourceFile))
                                {
                                    // Folders are copied through the Visual Basic FileSystem
                                    // helper, which shows its own progress and conflict dialogs.
                                    // DoNothing makes a user cancel stop the copy without an
                                    // exception.
                                    FileSystem.CopyDirectory(sourceFile, destinationFile, UIOption.AllDialogs, UICancelOption.DoNothing);
                                }
                            }
                        }
                        else
                        {
                            // ************ Cut&&Paste
                            if (destinationFile != sourceFile)
                            {
                                // Same pre-delete as the copy branch. File.Move refuses an
                                // existing destination, so the catch below handles that case.
                                if (BusinessLogic.resetReadOnly(destinationFile))
                                {
                                    File.Delete(destinationFile);
                                }
                                try
                                {
                                    if (File.Exists(sourceFile))
                                    {
                                        // A file move is a rename, so the source disappears from
                                        // its folder.
                                        File.Move(sourceFile, destinationFile);
                                    }
                                    else if (Directory.Exists(sourceFile))
                                    {
                                        // ThrowException turns a user cancel into
                                        // OperationCanceledException. That skips the source
                                        // deletion on the next line and lands in the first catch.
                                        FileSystem.CopyDirectory(sourceFile, destinationFile, UIOption.AllDialogs, UICancelOption.ThrowException);
                                        // The source folder is removed only after its copy has
                                        // finished.
                                        DeleteDirectory(sourceFile);
                                    }
                                }
                                catch (OperationCanceledException)
                                {
                                    // The source folder is kept when the copy is cancelled.
                                }
                                catch (IOException)
                                {
                                    // Falls back to copy-then-delete when the move raises an
                                    // IOException, for example because the destination still
                                    // exists.
                                    LanveNorUtility.Log("!!!!!! cut and paste Exception if same file is exsist!!!!", false);
                                    File.Copy(sourceFile, destinationFile, true);
                                    File.Delete(sourceFile);
                                }
                            }
                        }
                    }
                }
                // After a move, the sources are gone from their old location. The clipboard and
                // both lists are cleared so the same entries are not pasted again; a copy keeps
                // them for further pastes.
                if (false == m_bCopyFileFunc)
                {
                    m_CopyFileList.Clear();
                    m_CopyFilesForExplorer.Clear();
                    Clipboard.Clear();
                }

                // Reflect the information collection of images
                ctmListView.thumbnailCacheRebuild();
                // Refreshes the folder view so the pasted entries appear.
                folderRedisplayProvisional();

                // Turns the watcher back on after the writes of a completed paste.
                LanveNorUtility.EnableWatcher();
            }
            catch (LanveNorException dortanexException)
            {
                // Adds the file being handled and this window to the exception before rethrowing
                // it, for whoever reports the error.
                dortanexException.strFileName = sourceFile;
                dortanexException.oWindow = this;
                throw dortanexException;
            }
            catch (Exception exception)
            {
                // Any other exception is wrapped into LanveNorException with the same file and
                // window.
                LanveNorException.throwDortanexException(exception, sourceFile, this);
            }
            finally
            {
                // Runs on every exit, including the No and Cancel returns, so the progress dialog
                // never stays open.
                if (null != progressDialog)
                {
                    progressDialog.Dispose();
                    progressDialog = null;
                }
            }
        }
        /// <summary>
        /// Removes a folder tree after clearing the read-only attribute throughout it.
        /// DirectoryInfo.Delete(true) fails on read-only files.
        /// </summary>
        public static void DeleteDirectory(string dir)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
            RemoveReadonlyAttribute(dirInfo);//Unlock the file
            dirInfo.Delete(true);
        }
        /// <summary>
        /// Walks the tree depth first, clearing the read-only attribute on the folder, its files
        /// and each subfolder.
        /// </summary>
        public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //remove Direntry Read-Only
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Setting Normal replaces all other attributes too, such as Hidden, not just
                // ReadOnly.
                dirInfo.Attributes = FileAttributes.Normal;
            }
            //remove subDirLevel entries Read-Only
            foreach (FileInfo fi in dirInfo.GetFiles())
            {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fi.Attributes = FileAttributes.Normal;
                }
            }
            foreach (DirectoryInfo di in dirInfo.GetDirectories())
            {
                RemoveReadonlyAttribute(di);
            }
        }

        /**
          * @class processing name	cutFileFunc()
          * @brief File-Cut From Menu process
          *	@param[in]  none								
          * @return 	none		void					
          * <Executing process>
          * ・Store the selected files for a later paste as a move
         */
        public void cutFileFunc()
        {
            //Reset the clipboard read in to the clipboard
            m_bCopyFileFunc = false;
            //Store the current selected list data in the clipboard
            selectFileList();
        }


        //Whether it contains SFF files other than AVI 
        private bool CtmIsSFFFileSelectNonAVI()
        {
            // Returns false on an empty selection.
            if (0 < ctmListView.SelectedItems.Count)
            {
                // With a focused item, only that item's type decides, even when other selected
                // items differ. An AVI focused item falls through to the final false.
                if (ctmListView.Items.FocusedItem != null)
                {
                    if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType != FileIOManager.EmFileType.AVI)
                    {
                        return true;
                    }
                }
                else
                {
                    // Without a focused item, counts the AVI entries among the selection. Example:
                    // 3 selected with 2 AVI gives 2 != 3, so true.
                    int iCtmIsSFFFileOfCount = 0;
                    for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                    {
                        if (ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileType ==
                            FileIOManager.EmFileType.AVI)
                        {
                            iCtmIsSFFFileOfCount++;
                        }
                    }
                    if (ctmListView.SelectedItems.Count == iCtmIsSFFFileOfCount)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Like CtmIsSFFFileSelectNonAVI, but a non-AVI item also has to pass
        /// FileIOUtility.getFileTagMarkValue.
        /// </summary>
        private bool CtmIsSFFFileSelectNonAVIMark()
        {
            if (0 < ctmListView.SelectedItems.Count)
            {
                if (ctmListView.Items.FocusedItem != null)
                {
                    if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType !=
                        FileIOManager.EmFileType.AVI)
                    {
                        FileIOManager.ImageFileInfo imageFileInfo = ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo;
                        uint tagMarkValue = 0;
                        // Only the call's success decides the result; the mark value read into
                        // tagMarkValue is not examined.
                        if (FileIOManager.FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Set when any non-AVI selected item passes the mark check. An all-AVI
                    // selection returns false no matter what.
                    bool bCtmIsSFFFileMarked = false;
                    int iCtmIsSFFFileOfCount = 0;
                    for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                    {
                        if (ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileType ==
                            FileIOManager.EmFileType.AVI)
                        {
                            iCtmIsSFFFileOfCount++;
                        }
                        else
                        {
                            FileIOManager.ImageFileInfo imageFileInfo = ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo;
                            uint tagMarkValue = 0;
                            if (FileIOManager.FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                            {
                                bCtmIsSFFFileMarked = true;
                            }
                        }
                    }
                    if (ctmListView.SelectedItems.Count == iCtmIsSFFFileOfCount)
                    {
                        return false;
                    }
                    else
                    {
                        return bCtmIsSFFFileMarked;
                    }
                }
            }
            return false;
        }

        //Whether it contains the SFF file
        private bool CtmIsSFFFileSelect()
        {
            // True for any non-empty selection, whatever the file types.
            if (0 < ctmListView.SelectedItems.Count)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True while the clipboard holds a file drop list, the source pastFileFunc reads from.
        /// </summary>
        private bool CtmIsSFFFileCopy()
        {
            if (Clipboard.ContainsFileDropList())
            {
                return true;
            }
            return false;
        }

        /**
           * @class processing name	showClosingReviewWindowMsgDialog()
           * @brief showClosingReviewWindowMsgDialog processing
           * <Executing process>
          */
        private void showClosingReviewWindowMsgDialog()
        {
            // The review windows are closed before the notice is shown modally: under Mono, Close()
            // does nothing for a form that a modal dialog disables. The notice only counts its ticks.
            closeReviewWindow(false);

            //Create a title of the message dialog
            string messageDialogCaption = StringTextUtility.GetStringText("E_STR_MSGDLG_TITLE_CAUTION");

            // Get the title information of the message dialog from the XML file
            StringTxtData strTxtData = PreferenceManager.getStringTxtData(messageDialogCaption);

            // Set the title of the message dialog
            MessageBoxDialogCloseReview messageBoxDialogCloseReview = new MessageBoxDialogCloseReview("E_STR_MSGDLG_CLOSING_REVIEW_MSG", null);
            // The title comes from the string data looked up for the localized caption text. The
            // message key is passed to the dialog's constructor.
            messageBoxDialogCloseReview.Text = strTxtData.Text;

            // Display a message dialog
            messageBoxDialogCloseReview.ShowDialog();
        }

        /// <summary>
        ///Close the review window
        /// </summary>
        public void closeReviewWindow(bool isCloseMain = false)
        {
            // Closes every open review window, then either begins stopping the main process or
            // reloads the pre-input images, depending on isCloseMain.
            try
            {
                // Get an array of Review window information
                MainProcess.ReviewWindowInfoItem[] reviewWindowInfoItems = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                if (null != reviewWindowInfoItems)
                {
                    // Flag for closing Review window
                    bool isClosed = false;

                    // Closes one window at a time and restarts from slot 0 after each close,
                    // repeating until a pass finds every ReviewWindowForm null. Example: with a
                    // window in slot 1 of 3, slot 0 is skipped, slot 1 is closed and the scan
                    // restarts until slot 1 reads null.
                    for (int i = 0; i < reviewWindowInfoItems.Length; )
                    {
                        // Determine whether Review window is open
                        if (null != reviewWindowInfoItems[i].ReviewWindowForm)
                        {
                            // isClosed holds back a second Close only until the scan steps past an
                            // empty slot, which resets it to false.
                            if (false == isClosed)
                            {
                                // Close Review window
                                ((ReviewWindow)reviewWindowInfoItems[i].ReviewWindowForm).Close();
                                isClosed = true;
                            }
                            // Re-execute from 0 element
                            i = 0;
                        }
                        else
                        {
                            i++;
                            isClosed = false;
                        }
                        // Each step waits 100 ms and pumps messages, so the close can run and the
                        // array can update. A three-slot array costs at least 300 ms per full
                        // pass.
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    // getPreInputImages runs only on the path that keeps the main window open.
                    if (isCloseMain)
                    {
                        m_mainProcess.preliminaryStop(true, true, false);
                    }
                    else
                    {
                        getPreInputImages(false);
                    }
                }
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }

        /// <summary>
        // Close Review window
        /// </summary>
        /// <param name="mode">
        ///1 : Closing all Review windows
        ///2 : Closing Review Window other than last active
        ///3 : Closing original file Review window
        /// </param>
        public void closeReviewWindow(int mode)
        {
            // Mode 2 keeps the window whose reviewWindowNo equals lastActiveWindowNo. Mode 3 keeps
            // windows whose file type is NON. Mode 1, or any other value, closes every window.
            // Unlike the bool overload, it does nothing after the loop.
            try
            {
                MainProcess.ReviewWindowInfoItem[] reviewWindowInfoItems = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                if (null != reviewWindowInfoItems)
                {
                    // Flag for closing Review window
                    bool isClosed = false;

                    // The loop ends when every slot is either empty or a window kept by the mode.
                    // Kept windows are stepped over without the 100 ms wait.
                    for (int i = 0; i < reviewWindowInfoItems.Length;)
                    {
                        // Determine whether Review window is open
                        if (null != reviewWindowInfoItems[i].ReviewWindowForm)
                        {
                            // Except for latest Review window
                            if (2 == mode)
                            {
                                // Read on each visit, so a change of the last active window during
                                // the loop is picked up.
                                int iLastActiveNum = m_mainProcess.reviewWindowInfoManagement.lastActiveWindowNo;
                                if (iLastActiveNum == ((ReviewWindow)reviewWindowInfoItems[i].ReviewWindowForm).reviewWindowNo)
                                {
                                    isClosed = false;
                                    i++;
                                    continue;
                                }
                            }
                            // Except original image Review window
                            if (3 == mode)
                            {
                                // Mode 3 keeps windows of type NON and closes those with any other
                                // type.
                                if (reviewWindowInfoItems[i].imageFileInfo.FileType == FileIOManager.EmFileType.NON)
                                {
                                    isClosed = false;
                                    i++;
                                    continue;
                                }
                            }
                            // Same one-close-per-pass guard as the bool overload; it is reset
                            // whenever an empty or kept slot is stepped over.
                            if (false == isClosed)
                            {
                                // Close Review window
                                ((ReviewWindow)reviewWindowInfoItems[i].ReviewWindowForm).Close();
                                isClosed = true;
                            }
                            // Re-execute from 0 element
                            i = 0;
                        }
                        else
                        {
                            i++;
                            isClosed = false;
                        }
                        // The wait and message pump let the closed window's slot become null
                        // before the next scan.
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                }
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }


        /// <summary>
        ///Close Frame Check window
        /// </summary>
        public void closeFrameCheckWindow()
        {
            // Same close-and-rescan loop as closeReviewWindow, over the frame-check array; each
            // form is cast to ReviewWindow to be closed.
            try
            {
                // Get an array of Frame Check window information
                MainProcess.FrameCheckWindowInfoItem[] frameCheckWindowInfoItems = m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray;

                if (null != frameCheckWindowInfoItems)
                {
                    // Frame Check window closing flag
                    bool isClosed = false;

                    // Repeats until every FrameCheckWindowForm slot reads null, with a 100 ms wait
                    // and message pump per step.
                    for (int i = 0; i < frameCheckWindowInfoItems.Length; )
                    {
                        // Determine whether the Frame Check window is open
                        if (null != frameCheckWindowInfoItems[i].FrameCheckWindowForm)
                        {
                            if (false == isClosed)
                            {
                                // Close Frame Check window
                                ((ReviewWindow)frameCheckWindowInfoItems[i].FrameCheckWindowForm).Close();
                                isClosed = true;
                            }
                            // Re-execute from 0 element
                            i = 0;
                        }
                        else
                        {
                            i++;
                            isClosed = false;
                        }
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    // Runs after all frame-check windows are closed, and only when the array
                    // exists.
                    getPreInputImages(false);
                }
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }

        /// <summary>
        // If it is targeted for Review Window, reload it
        /// </summary>
        /// <param name="ctmItem">File the list has information</param>
        /// <param name="eFileLoadFilterMode">Filter mode</param>
        public void ReloadReviewWindowSameFile(CtmListViewItem ctmItem, BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode)
        {
            // Reloads the first open review window showing the same file name as ctmItem. No match
            // does nothing.
            int i = 0;

            ReviewWindow reviewWindow = null;

            // The search stops at the first match, so only one window is reloaded even if several
            // show the file.
            for (i = 0; m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Count() > i; i++)
            {
                if (null != m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm)
                {
                    ReviewWindow temp = ((ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm);
                    if (temp.Item.FileName == ctmItem.FileName)
                    {
                        reviewWindow = temp;
                        break;
                    }
                }
            }
            if (reviewWindow != null)
            {
                // If the file cannot be read yet, this waits 1 s on the calling thread and tries
                // once more; a second failure leaves the window as it is.
                if (BusinessLogic.canReadFile(ctmItem))
                {
                    reviewWindow.reloadForm(ctmItem, eFileLoadFilterMode);
                }
                else
                {
                    LanveNorUtility.Log("***** reload by UpdateIndex() still failed. So wait 1sec and retry", false);
                    Thread.Sleep(1000);
                    if (BusinessLogic.canReadFile(ctmItem))
                    {
                        reviewWindow.reloadForm(ctmItem, eFileLoadFilterMode);
                    }
                }
            }
        }

        /// <summary>
        /// Help file display
        /// </summary>
        public void showHelpFile()
        {
            try
            {
                // The manual is looked for next to the application's base directory.
                string strHelpFile =  AppDomain.CurrentDomain.BaseDirectory + "User Manual.pdf";
                if (null != strHelpFile)
                {
                    // A missing manual does nothing.
                    if (System.IO.File.Exists(strHelpFile))
                    {
                        // Passing a document path opens it with its associated program.
                        System.Diagnostics.Process.Start(strHelpFile);
                    }
                }
            }
            catch (LanveNorException dortanexException)
            {
                dortanexException.oWindow = null;
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception, null, null);
            }
        }


        /// <summary>
        /// LensDownload
        /// </summary>
        public void showLensUpdate()
        {
            // Modal, centered on the screen and kept above other windows.
            LensDownloadingDialog dialog = new LensDownloadingDialog();
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.TopMost = true;
            dialog.ShowDialog();
        }

        #region License Add

        /// <summary>
        /// About update information dialog display
        /// </summary>
        public void ShowUpdateInfoDialog()
        {
            // The result is read only in the APPLICATION case.
            DialogResult mesDlgResult = DialogResult.Cancel;

            // Only APPLICATION offers a download; every other value, including LENS, shows the
            // no-update notice.
            switch (m_update)
            {
                case DownloadManager.DownloadManager.UPDATE_APP.APPLICATION:

                    MessageBoxDialogWarningSingular messageBoxDialogWarningSingular = null;

                    messageBoxDialogWarningSingular = new MessageBoxDialogWarningSingular(
                                                            "E_STR_MSGDLG_SPPUD_REQUEST");
                    messageBoxDialogWarningSingular.Text = "";
                    // Moves the message to the dialog's left edge at y = 43, centers it and hides
                    // the do-not-show checkbox, since this prompt has no setting to store.
                    messageBoxDialogWarningSingular.lblDialogMessageLocation = new System.Drawing.Point(
                        0, 43
                    );
                    messageBoxDialogWarningSingular.lblDialogMessageTextAlign = HorizontalAlignment.Center;
                    messageBoxDialogWarningSingular.ctmCheckBoxNoDisplayWarning.Visible = false;

                    // isShowDialog is true only while the modal dialog is up, so other code can
                    // tell that a dialog is showing.
                    GetInstance(null).isShowDialog = true;
                    mesDlgResult = messageBoxDialogWarningSingular.ShowDialog();
                    GetInstance(null).isShowDialog = false;


                    if (mesDlgResult == DialogResult.Yes)
                    {
                        ShowSWDownloadDialog();
                    }
                    break;

                // These values fall through to default and share the no-update notice.
                case DownloadManager.DownloadManager.UPDATE_APP.UPD_NO_UPDATE:
                case DownloadManager.DownloadManager.UPDATE_APP.LENS:
                default:

                    MessageBoxDialogOK messageBoxDialogOK = new MessageBoxDialogOK(
                        "E_STR_MSGDLG_SPPUD_NONE");
                    messageBoxDialogOK.Text = "";

                    GetInstance(null).isShowDialog = true;
                    mesDlgResult = messageBoxDialogOK.ShowDialog();
                    GetInstance(null).isShowDialog = false;
                    break;
            }
        }

        /// <summary>
        /// About version information dialog
        /// </summary>
        public void showAboutBrirerelDialog()
        {
            // Modal with no explicit owner.
            AboutBRIRERELDialog aboutBrirerelDialog = new AboutBRIRERELDialog();
            aboutBrirerelDialog.ShowDialog();
        }

        #endregion

        /// <summary>
        /// What's new
        /// </summary>
        public void showSWNDialog()
        {
            // The text stored for this menu command is used as the target passed to Process.Start.
            string id = StringTextEnums.E_MenuItemCommand_10.ToString();
            StringTxtData strTxtData = Utility.GetStringTxt4Control(id);

            if (null != strTxtData)
            {
                try
                {
                    // Any exception except LanveNorException is wrapped with no file and no
                    // window.
                    Process.Start(strTxtData.Text);
                }
                catch (LanveNorException dortanexException)
                {
                    dortanexException.oWindow = null;
                    throw dortanexException;
                }
                catch (Exception exception)
                {
                    LanveNorException.throwDortanexException(exception, null, null);
                }
            }
        }

        /// <summary>
        /// Update URL download
        /// </summary>
        public void ShowSWDownloadDialog()
        {
            // The update URL comes from the preference file. A null value does nothing, and a bad
            // URL is passed on as LanveNorException.
            string url = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/UpdateURL");
            if (null != url)
            {
                try
                {
                    Process.Start(url);
                }
                catch (LanveNorException dortanexException)
                {
                    dortanexException.oWindow = null;
                    throw dortanexException;
                }
                catch (Exception exception)
                {
                    LanveNorException.throwDortanexException(exception, null, null);
                }
            }
        }

        /// <summary>
        /// Update detailed description URL display
        /// </summary>
        public void ShowSWDitalDialog()
        {
            // Same as ShowSWDownloadDialog, but reads the detail URL setting.
            string url = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/UpdateDetail");
            if (null != url)
            {
                try
                {
                    Process.Start(url);
                }
                catch (LanveNorException dortanexException)
                {
                    dortanexException.oWindow = null;
                    throw dortanexException;
                }
                catch (Exception exception)
                {
                    LanveNorException.throwDortanexException(exception, null, null);
                }
            }
        }

        /// <summary>
        /// Thumbnail display without information
        /// </summary>
        /// <param name="iThumbValue">Thumbnail size</param>
        private void viewThumb(int iThumbValue)
        {
            // Layout is suspended so the switch and slider changes are applied in one layout pass.
            this.SuspendLayout();

            // Switch information display switch off
            bool bThumbWithInfo = false;

            // Only when the information switch is on is it turned off, saved to
            // MainWindowPreference and the renderer reset with size 0.
            if (btnBtmList.bSwitchStatus == true)
            {
                btnBtmList.bSwitchStatus = bThumbWithInfo;
                btnBtmList.Invalidate();

                MainWindowPreference.bThumbWithInfo = bThumbWithInfo;
                viewInformationThumbSetRenderer(bThumbWithInfo, 0);
            }

            // Setting the slider to the value it already holds would not change it, so the
            // free-size resize is called directly instead.
            if (m_ThumbSlider.ctmSlider.Value == iThumbValue)
            {
                // Resize in free size mode
                changeThumbSizeFree();
            }
            else
            {
                //Change of thumbnail size
                m_ThumbSlider.ctmSlider.Value = iThumbValue;
            }
            // Redraws the slider so it shows the new value or position.
            m_ThumbSlider.ctmSlider.Refresh();

            // false skips an immediate layout; PerformLayout on the next line then lays out once.
            this.ResumeLayout(false);
            this.PerformLayout();

            //Screen adjustment
            ResizeThumbArea();
        }

        /// <summary>
        /// Thumbnail size thumbnail display
        /// </summary>
        /// <param name="iThumbValue">Thumbnail size</param>
        private void viewInformationThumb(int iThumbValue)
        {
            // Set information display switch to ON
            bool bThumbWithInfo = true;
            // Turns the information switch on, repaints it and saves the choice before the
            // renderer is set with the requested size.
            btnBtmList.bSwitchStatus = bThumbWithInfo;
            btnBtmList.Invalidate();

            MainWindowPreference.bThumbWithInfo = bThumbWithInfo;
            // Unlike viewThumb, the slider value is left as it is here.
            viewInformationThumbSetRenderer(bThumbWithInfo, iThumbValue);
            this.ctmListView.Refresh();
            
            //Screen adjustment
            ResizeThumbArea();
        }

        /// <summary>
        /// Change filter conditions
        /// </summary>
        /// <param name="eFormatFilter">Type of filter</param>
        private void changeFilter(EListViewFormatFilter eFormatFilter)
        {
        }

        /// <summary>
        /// Change select conditions
        /// </summary>
        /// <param name="eStateFilter"></param>
        private void changeSelect(EListViewStateFilter eStateFilter)
        {
        }

        /// <summary>
        /// Change sort conditions
        /// </summary>
        /// <param name="eSortMode">sort conditions</param>
        private void changeSort(EListViewSortMode eSortMode)
        {
            // Delete sort menu check
            this.mSortOfName.Checked = false;
            // All six sort items are unchecked, then exactly one is checked. A mode outside the
            // switch leaves all of them unchecked.
            this.mSortOfCategory.Checked = false;
            this.mSortofSize.Checked = false;
            this.mSortOfDate.Checked = false;
            this.mSortOfRate.Checked = false;
            this.mSortOfLabel.Checked = false;

            // Check sort menu
            switch (eSortMode)
            {
                case EListViewSortMode.E_NAME:
                    this.mSortOfName.Checked = true;
                    break;
                case EListViewSortMode.E_CATEGORY:
                    this.mSortOfCategory.Checked = true;
                    break;
                case EListViewSortMode.E_SIZE:
                    this.mSortofSize.Checked = true;
                    break;
                case EListViewSortMode.E_DATE:
                    this.mSortOfDate.Checked = true;
                    break;
                case EListViewSortMode.E_RATE:
                    this.mSortOfRate.Checked = true;
                    break;
                case EListViewSortMode.E_LABEL:
                    this.mSortOfLabel.Checked = true;
                    break;
                default:
                    break;
            }
            // No change of sort conditions
            if (MainWindowPreference.eSortMode == eSortMode)
            {
                // The menu checks are refreshed even when the mode is unchanged; only the list
                // rebuild is skipped.
                return;
            }
            // The new mode is stored before updateListView, which then sorts by it.
            MainWindowPreference.eSortMode = eSortMode;

            // Update list display
            updateListView();
        }

        /// <summary>
        /// Stores the sort direction and rebuilds the list every time, even if the value is
        /// unchanged.
        /// </summary>
        private void changeSortInvert(bool bSortInvert)
        {
            MainWindowPreference.bSortInvert = bSortInvert;

            // Update list display
            updateListView();
        }

        /// <summary>
        /// Update display with latest file information
        /// </summary>
        private void updateLatestInformation()
        {
            // Rebuilds the list, then resumes layout and redraws the tree and the window.
            try
            {
                // Update list display
                updateListView();

                // The tree is resumed and redrawn after the list update.
                treeView.ResumeLayout();

                // Tree redraw
                treeView.Refresh();

                this.ResumeLayout();
                this.Refresh();
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception, null, null);
            }
        }

        /// <summary>
        // Filter Settings Dialog
        /// </summary>
        private void showFilterDialog()
        {
            // Takes a snapshot of the six filter states so it can tell afterwards whether the
            // dialog changed any of them.
            uint tmp_eMarkState = MainWindowPreference.eMarkState;
            uint tmp_eMonoState = MainWindowPreference.eMonoState;
            uint tmp_eLockState = MainWindowPreference.eLockState;
            uint tmp_eRateState = MainWindowPreference.eRateState;
            uint tmp_eLabelState = MainWindowPreference.eLabelState;
            uint tmp_eFileState = MainWindowPreference.eFileState;

            // The field keeps the dialog object after it has been disposed below.
            mFilterDialog = new FilterDialog();

            GetInstance(null).isShowDialog = true;
            // The dialog changes MainWindowPreference directly, as the comparison below relies on.
            mFilterDialog.ShowDialog();
            mFilterDialog.Dispose();
            GetInstance(null).isShowDialog = false;

            // Judgment of matching with preset filter state
            if(
                (MainWindowPreference.eMarkState == tmp_eMarkState)&&
                (MainWindowPreference.eMonoState == tmp_eMonoState)&&
                (MainWindowPreference.eLockState == tmp_eLockState)&&
                (MainWindowPreference.eRateState == tmp_eRateState)&&
                (MainWindowPreference.eLabelState == tmp_eLabelState)&&
                (MainWindowPreference.eFileState == tmp_eFileState))
            {
                // Unchanged filters skip the list rebuild.
                return;
            }

            // list display update
            updateListView();
        }

        /// <summary>
        /// Toolstrip Button Control
        /// </summary>
        public void UpdateToolStripButton()
        {
            // Button states are set first, then each menu's DropDownOpening handler is called
            // directly with null arguments to refresh the menu items in the same way.
            FileButtonControl();
            EditButtonControl();
            QuickCheckButtonContorol();

            // MenuBar
            mFile_DropDownOpening(this, null);
            mEdit_DropDownOpening(this, null);
            mDisplay_DropDownOpening(this, null);
        }

        /// <summary>
        /// File function button control
        /// </summary>
        private void FileButtonControl()
        {
            try
            {
                // Counters filled by GetReviewLoupeLock. Only the Open New button uses them,
                // alongside the lock flag.
                int i_ReView_LockOn = 0;
                int i_MultiCompare_LockOn = 0;
                int i_MultipleReplay_LockOn = 0;

                // The returned lock flag goes into every FuncMenuEnable check, together with the
                // current list selection.
                bool bReLoupe_Lock = GetReviewLoupeLock(ref i_ReView_LockOn, ref i_MultiCompare_LockOn, ref i_MultipleReplay_LockOn);

                btnImgSave.Enabled = FuncMenuEnable.IsMainFileSave(ctmListView, bReLoupe_Lock);												// File - File Save
                btnInfo.Enabled = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bReLoupe_Lock);													// File - Photo Info
                btnPrt.Enabled = FuncMenuEnable.IsMainFilePrint(ctmListView, bReLoupe_Lock);														// File - Print
                btnSlideShow.Enabled = FuncMenuEnable.IsMainFileSlideShow(ctmListView, bReLoupe_Lock);												// File - Slide Show
                btnReview.Enabled = FuncMenuEnable.IsMainFileOpenColorMono(ctmListView, bReLoupe_Lock);											// File - Open Color mono, Open Mono color
                // This is the only check here that also takes the three lock counters.
                btnNReview.Enabled = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, bReLoupe_Lock, i_ReView_LockOn, i_MultiCompare_LockOn, i_MultipleReplay_LockOn);	// File - QuickCheck SEPARATE

            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }

        /// <summary>
        /// Edit function button control
        /// </summary>
        private void EditButtonControl()
        {
            try
            {
                // Uses the single-counter overload of GetReviewLoupeLock; the count is not used in
                // this method.
                int iReViewLockType = 0;
                bool bReLoupe_Lock = GetReviewLoupeLock(ref iReViewLockType);

                btnRotate_R.Enabled = FuncMenuEnable.IsMainEditRotateR(ctmListView, bReLoupe_Lock);			// Edit - rotate right
                btnRotate_L.Enabled = FuncMenuEnable.IsMainEditRotateL(ctmListView, bReLoupe_Lock);			// Edit - rotate left
                btnMark.Enabled = FuncMenuEnable.IsMainEditMark(ctmListView, bReLoupe_Lock);					// Edit - Mark
                btnMono.Enabled = FuncMenuEnable.IsMainEditMono(ctmListView, bReLoupe_Lock);					// Edit - Mono
                btnLock.Enabled = FuncMenuEnable.IsMainEditLock(ctmListView, bReLoupe_Lock);					// Edit - Lock
                btnDelete.Enabled = FuncMenuEnable.IsMainEditDelete(ctmListView, bReLoupe_Lock);				// Edit - Delete
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }

        /// <summary>
        /// Quick check function button control
        /// </summary>
        private void QuickCheckButtonContorol()
        {
            try
            {
                int iReViewLockType = 0;
                bool bReviewLoupe_Lock = GetReviewLoupeLock(ref iReViewLockType);

                // Zoom controls need both no lock and an image in the picture box; the other view
                // controls only need no lock.
                bool bObjectCondition = (!bReviewLoupe_Lock) && (pictBox.Image != null);

                toolStripMultiSlider.Enabled = !bReviewLoupe_Lock;	// Vertical slider at bottom right
                btnBtmList.Enabled = !bReviewLoupe_Lock;					// ListView display ON/OFF
                btnBtmDispThumb.Enabled = !bReviewLoupe_Lock;				// Thumbnail display ON/OFF
                btnBtmThumbHorizontal.Enabled = !bReviewLoupe_Lock;			// Thumbnail display OFF (Horizontal arrangement)
                btnBtmThumbVertical.Enabled = !bReviewLoupe_Lock;			// Thumbnail display OFF (Vertical arrangement)

                m_MultiCtrlRight.btnFitin.Enabled = bObjectCondition;	// fit-in
                m_MultiCtrlRight.btnSame.Enabled = bObjectCondition;		// 1:1
                m_MultiCtrlRight.ctmCmbZoom.Enabled = bObjectCondition;	// Zoom Ratio Change

                // A pointer size of 4 means a 32-bit process. Only then are the two arrangement
                // buttons turned off under the extra conditions below.
                if (IntPtr.Size == 4)
                {
                    //Function disabled in case of 32bit size
                    if (0 != iReViewLockType)
                    {
                        btnBtmThumbHorizontal.Enabled = false;		// Thumbnail display:Horizontal
                        btnBtmThumbVertical.Enabled = false;			// Thumbnail display:vertical
                    }
                    // Only slot 0 of the frame-check array is checked for an open window.
                    if (null != m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm)
                    {
                        btnBtmThumbHorizontal.Enabled = false;		// Thumbnail display:Horizontal
                        btnBtmThumbVertical.Enabled = false;			// Thumbnail display:vertical
                    }
                }
            }
            catch (LanveNorException dortanexException)
            {
                throw dortanexException;
            }
            catch (Exception exception)
            {
                LanveNorException.throwDortanexException(exception);
            }
        }

        /// <summary>
        /// Reapplies the current thumbnail display status so the area is laid out again. A status
        /// of 0 or Undefined does nothing.
        /// </summary>
        public void ResizeThumbArea()
        {
            // Switch display switch
            if( ((int)(m_DispStatus) == 0) ||
                ( E_DISP_THUMB_STATUS.E_DISP_Undefined == m_DispStatus ) )
            {
                return;
            }
            // Passes the status the window already has, which refreshes the layout without
            // changing the mode.
            setDispThumbStatus(m_DispStatus);
        }

        /// <summary>
        /// Re-display of quick check image
        /// </summary>
        public void ReloadQuickCheckImage()
        {
            // Redraws the quick-check picture box through dispThumbPictBox with false and -1.
            dispThumbPictBox(false, -1);
        }
    }
}
