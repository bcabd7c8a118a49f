/*
 * Runs one bulk operation on image items of a CtmListView on a background thread while this small
 * dialog shows a progress bar and a Cancel button. The constructors store the function mode, the
 * list view and an optional single path. The Load handler then starts an STA worker running
 * funcLoadThread, which puts the MainProcess instance into m_mainProcess and dispatches on
 * m_iFunctionMode to a mark, mono, lock, delete, rate, label or rotate routine. Each routine walks
 * its items, reports progress through Invoke, checks m_bCancelValue before touching an item, and
 * changes file tags or attributes through FileIOUtility, BusinessLogic or MainProcess, or deletes
 * files through the Windows shell. List item flags, the window handle and dialog placement are
 * reached through delegate-typed helpers called with Invoke, so they run on the UI thread; when
 * the routine returns the worker sets DialogResult and closes the dialog through execClose, and
 * when it throws the worker shows ErrDialog instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using System.Threading;
using LanveNor;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Every routine here runs on the worker thread started in the Load handler, so list item
    /// setters, the window handle and dialog positioning are reached through Invoke with the
    /// delegate types declared below. funcLoadThread runs exactly one routine, chosen by
    /// m_iFunctionMode. The dialog closes itself when that routine returns; when the routine
    /// throws, an error dialog is shown instead.
    /// </summary>
    public class ProgressStatusDialogSelectedItems : ProgressStatusDialogNormal
    {
        // progress status dialog selected items delegate
        private delegate void setMarkDelegate(CtmListViewItem ctmListViewItem, bool bSet);
        /// <summary>
        /// These delegate types let worker-thread code call methods of this form through
        /// Control.Invoke. Invoke runs the target on the thread that owns the window handle and
        /// waits for it to return, so each call completes before the worker moves on to its next
        /// step.
        /// </summary>
        private delegate void setPercentageProgressBarDelegate(int iPercentageDen, int iPercentageNum);
        private delegate void execCloseDelegate();
        private delegate void showErrDialogDelegate(E_ErrMsgID eErrMsgId, string strSubMes, object form);
        private delegate void setDialogPositionManualDelegate(Form ownerWindow, Form thisWindow);
        private delegate void ReloadReviewDelegate(CtmListViewItem ItemActivation, BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode);
        private delegate void folderRedisplayProvisionalDelegate(Form ownerWindow);
        /// <summary>
        /// Returns IntPtr so deleteFileFunc can read this window's handle on the UI thread and hand
        /// it to the shell as the owner for SHFileOperation.
        /// </summary>
        private delegate IntPtr getThisHandleDelegate();
        private delegate void thumbnailCacheRebuildDelegate();
        /// <summary>
        /// setRateDelegate and setLabelDelegate share one signature, and rateFileFunc and
        /// labelFileFunc both bind them to setMarkColorRatng. That method picks RatingNo or
        /// LabeleColorNo from m_iFunctionMode, not from which delegate type was used.
        /// </summary>
        private delegate void setRateDelegate(CtmListViewItem ctmListViewItem, int rateno);
        private delegate void setLabelDelegate(CtmListViewItem ctmListViewItem, int lableno);

        // progress status dialog selected items member
        private LanveNor.Main.MainProcess.MainProcess m_mainProcess;
        /// <summary>
        /// Holds the EFunctionMode value cast to int, so the numbers in the trailing comment must
        /// stay in step with that enum. funcLoadThread, setMark and setMarkColorRatng all switch on
        /// this value. A value that none of them lists runs no routine, and the dialog closes with
        /// DialogResult.No.
        /// </summary>
        private int m_iFunctionMode;            // running function number 1:mark 2:mono 3:lock 4:delete 5:right rotate 6:left rotate 7:right rotate all 8:left rotate all 9-13:rate 1-5 14:rate 0 15-19:label 1-5 20:label 0 21:right rotate sync 22:left rotate sync
        private CtmListView m_ctmListView;
        /// <summary>
        /// True while a routine is working through its items, and btnCancel_Click reads it to
        /// choose between requesting a stop and closing at once. The rotate routines clear it just
        /// before showing SaveImageDialogReview, and the next loop pass sets it again.
        /// </summary>
        private bool m_bExecStatus;
        /// <summary>
        /// Set only by btnCancel_Click on the UI thread. Each routine checks it right after
        /// reporting progress for an item, so a stop takes effect before that item is touched and
        /// never in the middle of one.
        /// </summary>
        private bool m_bCancelValue;            // cancel:true no cancel:false
        /// <summary>
        /// When this is non-null, deleteFileFunc works on this one path instead of the selection.
        /// It is also the file name reported for failures in Load and for exceptions that are not
        /// LanveNorException.
        /// </summary>
        private string m_strFileName;           // error file name
        /// <summary>
        /// The worker created in the Load handler. The finalizer aborts it if the form is collected
        /// while this reference is still held.
        /// </summary>
        private System.Threading.Thread m_thread;
        private System.ComponentModel.IContainer components;
        private CtmCmnButton btnCancel;

        // mark status function
        public void markFileFunc()
        {
            // These locals live outside the loop so the catch blocks can still name the last file
            // reached. tagMarkValue is filled by reference from getFileTagMarkValue.
            ImageFileInfo imageFileInfo = null;
            uint tagMarkValue = 0;
            string tmpName = string.Empty;

            try
            {
                // all select
                bool bAllSelect = BusinessLogic.IsItemSelectAllMark(m_ctmListView);

                // bAllSelect is computed once above, so the set of eligible items is fixed for the
                // whole run, while the loop bound is read from SelectedItems.Count on each pass.
                // When bAllSelect is true only items whose Mark is set are processed; when it is
                // false only items whose Mark is clear are processed. Either way each processed
                // file's mark bit is flipped.
                for (int i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // get current item
                    CtmListViewItem ctmListViewItem = m_ctmListView.SelectedItems[i];

                    // Set on every pass before the cancel check, so a Cancel click while items
                    // remain raises the stop flag instead of closing the window.
                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        // Breaking here leaves item i and the rest untouched. Control still
                        // reaches thumbnailCacheRebuild after the loop, and funcLoadThread then
                        // closes the dialog normally with DialogResult.No.
                        break;
                    }

                    // not lock item
                    if (false == ctmListViewItem.Lock)
                    {
                        // get image file info
                        imageFileInfo = (ImageFileInfo)ctmListViewItem.imageFileInfoItem.imageFileInfo;

                        // Items without image info are passed over silently. tmpName is set only
                        // after this check, so an error report names the last item that had info.
                        if (imageFileInfo != null)
                        {
                            tmpName = imageFileInfo.FileName;

                            // Items whose FileType is NON get no tag change here. In
                            // deleteFileFunc such an item is resolved to its folder path instead.
                            if (imageFileInfo.FileType != EmFileType.NON)
                            {
                                // all select on mark flag
                                if ((bAllSelect && ctmListViewItem.Mark) || (!bAllSelect && !ctmListViewItem.Mark))
                                {

                                    // The tag mark value carries several flag bits. Bit 0 (value
                                    // 1) is the mark bit toggled here, and monoFileFunc toggles
                                    // bit 1 (value 2) of the same value, so the other bits are
                                    // written back as read.
                                    if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                                    {
                                        // unset mark
                                        if (0 != (tagMarkValue & 1u))
                                        {
                                            // Clearing keeps the other flags: a value of 3 (mark
                                            // and mono) becomes 2. The list item's Mark is then
                                            // cleared through setMark on the UI thread, because
                                            // the mode is 1.
                                            tagMarkValue &= ~1u;

                                            this.Invoke(new setMarkDelegate(this.setMark), ctmListViewItem, false);
                                        }
                                        // set mark
                                        else
                                        {
                                            // Setting also keeps the other flags: 2 becomes 3, and
                                            // the list item's Mark is set through setMark.
                                            tagMarkValue |= 1u;

                                            this.Invoke(new setMarkDelegate(this.setMark), ctmListViewItem, true);
                                        }
                                    }

                                    // The new value goes back through setFileTagMarkValue, which
                                    // returns a tag id. The tag id and the value are then packed
                                    // into a one-entry IFD for MainProcess.
                                    EmTagID getTagId = FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                                    // NON is treated as "no tag to forward", and in that
                                    // case setImageHeaderInfo is not called.
                                    if (EmTagID.NON != getTagId)
                                    {
                                        // tagMarkValue is a uint, so this call binds to the
                                        // setIfdTagHead overload that builds a LONG entry.
                                        Ifd ifd = this.setIfdTagHead((UInt32)getTagId, tagMarkValue);
                                        // m_mainProcess is set by funcLoadThread before any
                                        // routine runs. If this routine were called by any other
                                        // path before that, the field would still be null.
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                            }

                        }
                    }
                }

                // The cache is rebuilt once after the loop rather than once per item, and this
                // also happens after a cancel. The list's thumbnail cache then reflects whatever
                // items were changed before the break.
                Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
            }
            catch (LanveNorException ex)
            {
                // tmpName holds the last file reached, and is empty if the failure came before the
                // first file. This exception is tagged with that name and this window and
                // rethrown. Any other exception is converted by throwDortanexException. Both kinds
                // end up in funcLoadThread's catch blocks.
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
        }

        // mono status function
        private void monoFileFunc()
        {
            // Same structure as markFileFunc, but working on bit 1 (value 2) of the tag mark value
            // and on the item's Mono flag.
            ImageFileInfo imageFileInfo = null;
            uint tagMarkValue = 0;

            int i = 0;
            string tmpName = string.Empty;

            try
            {
                // all select
                bool bAllSelect = BusinessLogic.IsItemSelectAllMono(m_ctmListView);

                // The gate is stricter here: BusinessLogicMenu.CanMonochrome must accept the item
                // and the item must be unlocked before its file type is even looked at.
                for (i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // get current item
                    CtmListViewItem ctmListViewItem = m_ctmListView.SelectedItems[i];

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);   // 進捗状況更新

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        // As in markFileFunc, a cancel leaves the current item untouched and the
                        // thumbnail cache is still rebuilt after the loop.
                        break;
                    }

                    //  mono check
                    if ((BusinessLogicMenu.CanMonochrome(ctmListViewItem)) && (ctmListViewItem.Lock == false))
                    {
                        // get image file info
                        imageFileInfo = (ImageFileInfo)ctmListViewItem.imageFileInfoItem.imageFileInfo;

                        if (imageFileInfo != null)
                        {
                            tmpName = imageFileInfo.FileName;
                            // Only FOVb and TIFF files are toggled here; any other type leaves
                            // both the file and the list item unchanged.
                            if ((imageFileInfo.FileType == EmFileType.FOVb) ||
                                (imageFileInfo.FileType == EmFileType.TIFF) ||
                                (imageFileInfo.FileType == EmFileType.TIFF) ||
                                (imageFileInfo.FileType == EmFileType.TIFF) )
                            {
                                // get file mark
                                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref tagMarkValue))
                                {
                                    // all select on monochrome flag
                                    if (bAllSelect && !ctmListViewItem.Mono)
                                    {
                                        // With bAllSelect true, items that are not Mono are
                                        // skipped; with it false, items that are already Mono are
                                        // skipped. Both checks sit inside the successful read, so
                                        // when getFileTagMarkValue returns false neither skip is
                                        // applied.
                                        continue;
                                    }
                                    else if(!bAllSelect && ctmListViewItem.Mono)
                                    {
                                        continue;
                                    }


                                    // unset mono
                                    if (0 != (tagMarkValue & 2u))
                                    {
                                        // Example: a value of 3 (mark and mono) becomes 1 here,
                                        // keeping the mark bit. The item's Mono flag is cleared
                                        // via setMark, because the mode is 2.
                                        tagMarkValue &= ~2u;

                                        this.Invoke(new setMarkDelegate(this.setMark), ctmListViewItem, false);

                                    }
                                    // set mono
                                    else
                                    {
                                        // Example: 1 becomes 3, and the item's Mono flag is set
                                        // via setMark.
                                        tagMarkValue |= 2u;

                                        this.Invoke(new setMarkDelegate(this.setMark), ctmListViewItem, true);
                                    }
                                }

                                // As in markFileFunc, a NON tag id means no IFD is sent on to
                                // MainProcess.
                                EmTagID getTagId = FileIOUtility.setFileTagMarkValue(imageFileInfo, tagMarkValue);
                                if (EmTagID.NON != getTagId)
                                {
                                    Ifd ifd = this.setIfdTagHead((UInt32) getTagId, tagMarkValue);
                                    this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                }
                            }
                        }
                    }
                }

                Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
        }

        // thumbnail cache rebuild function
        private void thumbnailCacheRebuild()
        {
            // Runs on the UI thread through thumbnailCacheRebuildDelegate. The tag routines call
            // it once after their loop, and the rotate routines also call it after turning a
            // cached thumbnail in memory.
            m_ctmListView.thumbnailCacheRebuild();
        }

        // this handle taking function
        private System.IntPtr getThisHandle()
        {
            // Reading Handle directly from the worker would be a cross-thread control access.
            // deleteFileFunc therefore calls this through Invoke and casts the object that Invoke
            // returns back to IntPtr.
            return this.Handle;
        }

        // set mark flag
        private void setMark(CtmListViewItem ctmListViewItem, bool bSet)
        {
            // Maps the boolean from a routine to the flag that matches the current mode: 1 sets
            // Mark, 2 sets Mono, 3 sets Lock, and 5 and 6 set Rotate. Every other mode, including
            // 4 for delete, changes nothing. Example: in mode 3, lockFileFunc passes true after
            // adding ReadOnly, so the item's Lock becomes true.
            switch (this.m_iFunctionMode)
            {
                case 1:     // mark
                    ctmListViewItem.Mark = bSet;
                    break;
                case 2:     // mono
                    ctmListViewItem.Mono = bSet;
                    break;
                case 3:     // lock
                    ctmListViewItem.Lock = bSet;
                    break;
                case 5:     // right rotate
                case 6:     // left rotate
                    // The rotate routines pass true here once an item's rotation has been done
                    // through tags.
                    ctmListViewItem.Rotate = bSet;
                    break;
                    
                case 4:     // delete
                    break;
                default: // nothing of action
                    break;
            }
        }

        //１～５の☆（星）とラベルの関数
        /// <summary>
        /// ５～１の☆（星）とラベルのマークをセットしている
        /// </summary>
        /// <param name="ctmListViewItem"></param>
        /// <param name="iValue"></param>
        private void setMarkColorRatng(CtmListViewItem ctmListViewItem, int iValue)
        {
            // The property is chosen from the mode, not from the delegate used. Modes 9 to 14
            // write iValue into RatingNo, and modes 15 to 20 write it into LabeleColorNo. Example:
            // mode 12 makes funcLoadThread call rateFileFunc(4), which lands here and sets
            // RatingNo to 4; mode 20 leads to labelFileFunc(0) and LabeleColorNo 0.
            switch (this.m_iFunctionMode)
            {
                case 9:     // rateno 1 
                case 10:     // rateno 2
                case 11:     // rateno 3
                case 12:     // rateno 4
                case 13:     // rateno 5
                case 14:     // rateno 0
                    ctmListViewItem.RatingNo = iValue;    //☆（星）マークをセットしている
                    break;

                case 15:    // label
                case 16:     // label
                case 17:     // label
                case 18:     // label
                case 19:     // label
                case 20:     // label
                    ctmListViewItem.LabeleColorNo = iValue;//ラベルの色マークをセットしている
                    break;

                default: // nothing of action
                    break;
            }
        }

        // progress status dialog selected items constructor
        public ProgressStatusDialogSelectedItems()
        {
            // Sets up controls only: m_iFunctionMode stays 0 and m_ctmListView stays null. If this
            // instance were loaded, funcLoadThread would match no case and close with
            // DialogResult.No.
            InitializeComponent();
            this.initialzeMinMaxControl();
            // disable tab key operation on all controls
            foreach (System.Windows.Forms.Control loop_value in this.Controls)
            {
                // Only the direct children in this.Controls are changed; controls nested inside
                // them keep their own tab settings.
                loop_value.TabIndex = 0;
                loop_value.TabStop = false;
            }
        }

        public ProgressStatusDialogSelectedItems(EFunctionMode eFunctionMode, CtmListView ctmListView)
        {
            InitializeComponent();
            this.initialzeMinMaxControl();
            // The enum is stored as its int value, and the switch statements elsewhere compare it
            // against bare numbers.
            this.m_iFunctionMode = (int)eFunctionMode;
            this.m_ctmListView = ctmListView;
            this.m_bCancelValue = false;
            // Null selects the selection-based path in deleteFileFunc. Error reports from Load,
            // and from funcLoadThread for exceptions that are not LanveNorException, then carry a
            // null file name.
            this.m_strFileName = null;
            // disable tab key operation on all controls
            foreach (System.Windows.Forms.Control loop_value in this.Controls)
            {
                loop_value.TabIndex = 0;
                loop_value.TabStop = false;
            }
        }

        public ProgressStatusDialogSelectedItems(EFunctionMode eFunctionMode, CtmListView ctmListView, string strFileName)
        {
            InitializeComponent();
            this.m_iFunctionMode = (int)eFunctionMode;
            this.m_ctmListView = ctmListView;
            this.m_bCancelValue = false;
            // With a path here, deleteFileFunc ignores the selection, makes a single pass over
            // this path, and treats the file's ReadOnly attribute as its lock.
            this.m_strFileName = strFileName;
            // disable tab key operation on all controls
            foreach (System.Windows.Forms.Control loop_value in this.Controls)
            {
                loop_value.TabIndex = 0;
                loop_value.TabStop = false;
            }
        }

        // progress dialog selected items cancel processing
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While a routine is between items, m_bExecStatus is true, so the click only raises
            // the flag and the worker stops at its next check. Otherwise the click closes the form
            // directly: before the worker has entered a loop, or while a rotate routine has
            // cleared the flag for SaveImageDialogReview.
            if (m_bExecStatus)
            {
                this.m_bCancelValue = true;
            }
            else
            {
                this.Close();
            }
        }

        // progress status dialog selected items loading complete processing
        private void ProgressStatusDialogSelectedItems_Load(object sender, EventArgs e)
        {
            try
            {
                // thread start
                ThreadStart ts = new ThreadStart(this.funcLoadThread);
                // The routine runs on its own thread so this dialog keeps painting and the Cancel
                // button stays clickable while files are processed.
                m_thread = new Thread(ts);
                // A background thread does not keep the process alive if the application exits
                // while a routine is still running.
                m_thread.IsBackground = true;
                // STA is set before Start because the worker creates and shows
                // SaveImageDialogReview forms, and Windows Forms windows need a single-threaded
                // apartment. The apartment state cannot be changed once the thread has started.
                m_thread.SetApartmentState(ApartmentState.STA);
                m_thread.Start();
            }
            catch (LanveNorException ex)
            {
                // Only exceptions raised while creating or starting the thread reach these catch
                // blocks. Failures inside the routines are handled by funcLoadThread on the
                // worker.
                ex.strFileName = m_strFileName;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, m_strFileName, this);
            }
        }

        // progress status dialog selected function processing
        private void funcLoadThread()
        {
            try
            {
                // Stays false for every mode except the six rotate routines, whose return value
                // decides the DialogResult set below.
                bool bRotated = false;

                // main process instance
                this.m_mainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();

   
                // Example: mode 7 runs rightRotateAllFileFunc over every item in the list, not
                // just the selection. Modes 21 and 22 touch exactly two items: the first selected
                // one and the one at OtherFocusIndex.
                switch (m_iFunctionMode)
                {
                    case 1:             // mark
                        this.markFileFunc();
                        break;
                    case 2:             // mono
                        this.monoFileFunc();
                        break;
                    case 3:             // lock
                        this.lockFileFunc();
                        break;
                    case 4:             // delete
                        this.deleteFileFunc();
                        break;
                    case 5:             // right rotate
                        bRotated = this.rightRotateFileFunc();
                        break;
                    case 6:             // left rotate
                        bRotated = this.leftRotateFileFunc();
                        break;
                    case 7:             // right rotate all
                        bRotated = this.rightRotateAllFileFunc();
                        break;
                    case 8:             // left rotate all
                        bRotated = this.leftRotateAllFileFunc();
                        break;
                    case 21:            // right rotate sync
                        bRotated = this.rightRotateSyncFileFunc();
                        break;
                    case 22:            // left rotate sync
                        bRotated = this.leftRotateSyncFileFunc();
                        break;


                    case 9:             // rateno1
                        // Modes 9 to 13 pass ratings 1 to 5 and mode 14 passes 0; the label cases
                        // below repeat the same pattern for modes 15 to 20.
                        this.rateFileFunc(1);
                        break;
                    case 10:            // rateno2
                        this.rateFileFunc(2);
                        break;
                    case 11:            // rateno3
                        this.rateFileFunc(3);
                        break;
                    case 12:            // rateno4
                        this.rateFileFunc(4);
                        break;
                    case 13:            // rateno5
                        this.rateFileFunc(5);
                        break;
                    case 14:             // rateno0
                        this.rateFileFunc(0);
                        break;

                    case 15:             // label
                        this.labelFileFunc(1);
                        break;

                    case 16:             // label
                        this.labelFileFunc(2);
                        break;

                    case 17:             // label
                        this.labelFileFunc(3);
                        break;

                    case 18:             // label
                        this.labelFileFunc(4);
                        break;

                    case 19:             // label
                        this.labelFileFunc(5);
                        break;

                    case 20:             // label
                        this.labelFileFunc(0);
                        break;

                    // An unlisted mode does nothing, and the dialog still closes below with
                    // DialogResult.No.
                    default:
                        break;
                }

                // DialogResult is set before execClose is invoked, so the dialog closes with it.
                // DialogResult is Yes only when a rotate function sent at least one file through
                // SaveImageDialogReview, whatever that dialog returned. Rotations done purely
                // through tags, and all other modes, end with No.
                if(bRotated)
                {
                    this.DialogResult = DialogResult.Yes;
                }
                else
                { 
                    this.DialogResult = DialogResult.No;
                }
                // Close must run on the thread that owns the form, so it goes through Invoke, and
                // the worker waits here until Close returns.
                this.Invoke(new execCloseDelegate(execClose));
            }
            catch (LanveNorException ex)
            {
                // On failure the result is No, whatever a rotate routine had already done before
                // it threw.
                this.DialogResult = DialogResult.No;
                // The error dialog is shown on the UI thread through Invoke. It receives the
                // message id, the file name and the window that the routine attached to the
                // exception, along with the exception itself.
                this.Invoke(new ErrDialog.showErrDialoDelegate(ErrDialog.showErrDialog), ex.eErrMsgId, ex.strFileName, this, ex);
            }
            catch (Exception ex)
            {
                this.DialogResult = DialogResult.No;
                // For exceptions that are not LanveNorException, the file reported is
                // m_strFileName. That field is null unless the single-file constructor was used.
                this.Invoke(new ErrDialog.showErrDialoDelegate(ErrDialog.showErrDialog), LanveNorException.getErrMsgId(ex), this.m_strFileName, this, ex);
            }
        }

        // ProgressStatusDialogSelectedItems destructor

        ~ProgressStatusDialogSelectedItems()
        {
            // Runs only if the garbage collector finalizes the form. The worker is aborted if its
            // reference is still held, and then the reference is cleared.
            if (m_thread != null)
            { 
                m_thread.Abort();
                m_thread = null;
            }
        }

        // ProgressStatusDialogSelectedItems disposition
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose; on the finalizer path, disposing
            // is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ProgressStatusDialogSelectedItems component setting
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatusDialogSelectedItems));
            this.btnCancel = new LanveNor.Ui.Control.CtmCmnButton();
            this.SuspendLayout();
            // 
            // pgbProgressBar
            // 
            this.pgbProgressBar.Location = new System.Drawing.Point(74, 21);
            this.pgbProgressBar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pgbProgressBar.Size = new System.Drawing.Size(156, 12);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.bSeton = false;
            this.btnCancel.clickImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.clickImage")));
            this.btnCancel.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(101, 48);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.nonactive = ((System.Drawing.Image)(resources.GetObject("btnCancel.nonactive")));
            this.btnCancel.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onrolloverImage")));
            this.btnCancel.onStayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.onStayImage")));
            this.btnCancel.rolloverImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.rolloverImage")));
            this.btnCancel.Size = new System.Drawing.Size(100, 24);
            this.btnCancel.stayImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.stayImage")));
            this.btnCancel.Tab = false;
            this.btnCancel.TabIndex = 0;
            this.btnCancel.TabStop = false;
            this.btnCancel.Text = "E_STR_PROGDLG_CANCEL";
            this.btnCancel.ticked = false;
            this.btnCancel.ToneDown = false;
            this.btnCancel.Universal = true;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ProgressStatusDialogSelectedItems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(302, 80);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "ProgressStatusDialogSelectedItems";
            this.Load += new System.EventHandler(this.ProgressStatusDialogSelectedItems_Load);
            this.Controls.SetChildIndex(this.pgbProgressBar, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);

        }

        // execute close processing of progress status dialog selected items
        private void execClose()
        {
            // Called only through execCloseDelegate from funcLoadThread, so Close runs on the UI
            // thread.
            this.Close();
        }

        // delete file function
        public void deleteFileFunc()
        {

            // Log("Start", false) here and the bare Log() at the end bracket the routine. The
            // closing call is not reached when an exception leaves through the catch blocks.
            LanveNorUtility.Log("Start", false);

            // file info
            string getTmpName = null;

            try
            {
                CtmListViewItem ctmListViewItem;
                bool lockInf = false;

                // The pass count is 1 when a single path was given to the constructor, and the
                // selection size otherwise. Example: three selected items with m_strFileName null
                // give three passes; a set path gives one pass whatever is selected.
                int iSelectedItemLen = 1;

                if (m_strFileName != null )
                {
                    iSelectedItemLen = 1;
                }
                else
                { 
                    iSelectedItemLen = m_ctmListView.SelectedItems.Count;
                }

                // DisableWatcher is called before any deletion, and EnableWatcher is called after
                // the loop, including after a cancel break.
                LanveNorUtility.DisableWatcher();

                for (int i = 0; i < iSelectedItemLen; i++)
                {

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), iSelectedItemLen, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    if (m_strFileName != null)
                    {
                        // For a single path, the lock state comes from the file's ReadOnly
                        // attribute instead of a list item, which is the same bit that
                        // lockFileFunc toggles.
                        System.IO.FileAttributes fileAttributes = File.GetAttributes(m_strFileName);

                        lockInf = ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                        getTmpName = this.m_strFileName;
                    }
                    else
                    {
                        // get current item
                        ctmListViewItem = m_ctmListView.SelectedItems[i];

                        lockInf = ctmListViewItem.Lock;
                        getTmpName = ctmListViewItem.FileName;
                        // A NON item is deleted through its folder: the directory part of its
                        // image file name goes to the shell instead of the item's own FileName.
                        if (ctmListViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                        {
                            getTmpName = Path.GetDirectoryName(ctmListViewItem.imageFileInfoItem.imageFileInfo.FileName);
                        }
                    }

                    // A path equal to MainProcess.funcImageFileName while lockTaken is true is
                    // skipped, so the file MainProcess currently holds is not sent to the Recycle
                    // Bin. The comparison is an exact, case-sensitive string match.
                    if (this.m_mainProcess.lockTaken && this.m_mainProcess.funcImageFileName == getTmpName)
                    {
                        continue;
                    }
                    // not lock item
                    if (false == lockInf)
                    {
                        // delete to recycle bin without confirmation
                        ShellAPI.SHFILEOPSTRUCT lpFileOp;
                        lpFileOp = new ShellAPI.SHFILEOPSTRUCT();
                        // The window handle has to be read on the UI thread, so it is fetched
                        // through Invoke on each pass and handed to the shell as the owner window.
                        lpFileOp.hwnd = (IntPtr)this.Invoke(new getThisHandleDelegate(this.getThisHandle));
                        lpFileOp.wFunc = ShellAPI.FOFunc.FO_DELETE;
                        // pFrom is a list of null-terminated paths ended by one extra null, so one
                        // path followed by two nulls forms a one-element list.
                        lpFileOp.pFrom = getTmpName + "\0\0";
                        lpFileOp.pTo = null;
                        // FOF_ALLOWUNDO sends the path to the Recycle Bin instead of removing it
                        // permanently, and FOF_NOCONFIRMATION suppresses the shell's confirmation
                        // prompt.
                        lpFileOp.fFlags = ShellAPI.FOFlags.FOF_ALLOWUNDO | ShellAPI.FOFlags.FOF_NOCONFIRMATION;
                        lpFileOp.fAnyOperationsAborted = false;
                        lpFileOp.hNameMappings = IntPtr.Zero;
                        lpFileOp.lpszProgressTitle = "Hello";

                        // SHFileOperation blocks the worker until the shell has finished with this
                        // one path, and the loop then moves on to the next path whatever it
                        // returned.
                        int retValue = ShellAPI.SHFileOperation(ref lpFileOp );
                    }
                }

                LanveNorUtility.EnableWatcher();
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = getTmpName;
                throw ex;
            }
            catch (Exception ex)
            {
                // Here the converted exception gets null instead of this window, and the
                // LanveNorException branch above leaves oWindow as it was.
                LanveNorException.throwDortanexException(ex, getTmpName, null);
            }

            LanveNorUtility.Log();
        }

        // lock function
        public void lockFileFunc()
        {
            // file info

            FileAttributes fileAttributes;


            // i lives outside the loop so the catch blocks can name the selected item that was
            // being processed.
            int i = 0;

            try
            {

                // all select
                bool bAllSelect = BusinessLogic.IsItemSelectAllLock(m_ctmListView);


                // bAllSelect splits the run. When it is true only items whose Lock is set are
                // processed; when it is false only items whose Lock is clear are processed. Each
                // processed file's ReadOnly bit is flipped, and the item's Lock follows the new
                // state.
                for ( i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // get current item
                    CtmListViewItem ctmListViewItem = m_ctmListView.SelectedItems[i];

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);   // 進捗状況更新

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    // skip unlocked items when all selected items are locked
                    if (true == bAllSelect && false == ctmListViewItem.Lock)
                    {
                        continue;
                    }

                    // skip locked items when not all selected items are locked
                    if (false == bAllSelect && true == ctmListViewItem.Lock)
                    {
                        continue;
                    }

                    // The attributes are read fresh from disk for each file, so the flip follows
                    // the file's current ReadOnly bit rather than the item's Lock flag.
                    fileAttributes = File.GetAttributes(ctmListViewItem.imageFileInfoItem.imageFileInfo.FileName);

                    if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        // Example: ReadOnly | Archive becomes Archive. The other attribute bits
                        // are written back unchanged, and the item's Lock is cleared through
                        // setMark in mode 3.
                        fileAttributes &= (~FileAttributes.ReadOnly);
                        this.Invoke(new setMarkDelegate(setMark), ctmListViewItem, false);
                    }
                    else
                    {
                        // Example: Archive becomes ReadOnly | Archive, and the item's Lock is set
                        // through setMark.
                        fileAttributes |= FileAttributes.ReadOnly;
                        this.Invoke(new setMarkDelegate(this.setMark), ctmListViewItem, true);
                    }

                    // The attributes go back to the item's file, the one they were read from.
                    File.SetAttributes(ctmListViewItem.imageFileInfoItem.imageFileInfo.FileName , (FileAttributes)fileAttributes);
                }

                // One cache rebuild after the loop covers every file whose lock changed, including
                // when the loop ended early on cancel.
                Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = m_ctmListView.SelectedItems[i].FileName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, m_ctmListView.SelectedItems[i].FileName, this);
            }
        }



        //１～５の☆（星）とラベルの関数
        /// <summary>
        /// ☆（星）を５～１までつける
        /// </summary>
        /// <param name="rateno"></param>
        public void rateFileFunc(int rateno)
        {
            ImageFileInfo imageFileInfo = null;
            string tmpName = string.Empty;

            try
            {
                // all select
                bool bAllSelect = BusinessLogic.IsItemSelectAllRate(m_ctmListView, rateno);

                // Each unlocked item that has image info and a file type other than NON is handed
                // to BusinessLogic.ToggleRate with the same rateno.
                for (int i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // get current item
                    CtmListViewItem ctmListViewItem = m_ctmListView.SelectedItems[i];

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    // not lock item
                    if (false == ctmListViewItem.Lock)
                    {
                        // get image file info
                        imageFileInfo = (ImageFileInfo)ctmListViewItem.imageFileInfoItem.imageFileInfo;

                        if (imageFileInfo != null)
                        {
                            tmpName = imageFileInfo.FileName;

                            // After ToggleRate has handled the file, the list item's RatingNo is
                            // set to rateno itself through setMarkColorRatng on the UI thread.
                            // Example: mode 9 sets RatingNo to 1 on every item that passed the
                            // checks above.
                            if (imageFileInfo.FileType != EmFileType.NON)
                            {
                                // toggle rate of file
                                BusinessLogic.ToggleRate(imageFileInfo, rateno);

                                // set rate mark
                                this.Invoke(new setRateDelegate(this.setMarkColorRatng), ctmListViewItem, rateno);
                            }

                        }
                    }
                }

                Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
        }
        
        //１～５の☆（星）とラベルの関数
        /// <summary>
        /// Lableをつける
        /// </summary>
        /// <param name="labelno"></param>
        public void labelFileFunc(int labelno)
        {
            ImageFileInfo imageFileInfo = null;
            string tmpName = string.Empty;

            try
            {
                // all select
                bool bAllSelect = BusinessLogic.IsItemSelectAllLabel(m_ctmListView, labelno);

                // Works like rateFileFunc: unlocked items with image info and a type other than
                // NON are passed to BusinessLogic.ToggleColor with labelno, and each such item's
                // LabeleColorNo is then set to labelno through setMarkColorRatng.
                for (int i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // get current item
                    CtmListViewItem ctmListViewItem = m_ctmListView.SelectedItems[i];

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    // not lock item
                    if (false == ctmListViewItem.Lock)
                    {
                        // get image file info
                        imageFileInfo = (ImageFileInfo)ctmListViewItem.imageFileInfoItem.imageFileInfo;

                        if (imageFileInfo != null)
                        {
                            tmpName = imageFileInfo.FileName;

                            if (imageFileInfo.FileType != EmFileType.NON)
                            {
                                // toggle label color of file
                                BusinessLogic.ToggleColor(imageFileInfo, labelno);

                                //ラベルをセット
                                this.Invoke(new setLabelDelegate(this.setMarkColorRatng), ctmListViewItem, labelno);
                            }

                        }
                    }
                }

                // Rebuilt once here, after the loop, as in the other tag routines.
                Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
        }

        // set rate number
        private void setRate(CtmListViewItem ctmListViewItem, int rateno)
        {
            // Plain setter with the same signature as setRateDelegate. Like the other item
            // setters, it is meant to run on the UI thread.
            ctmListViewItem.RatingNo = rateno;
        }

        /// <summary>
        /// ラベルに合った色をセットする
        /// </summary>
        /// <param name="ctmListViewItem"></param>
        /// <param name="labelno"></param>
        private void setLabel(CtmListViewItem ctmListViewItem, int labelno)
        {
            // Assigns labelno directly, without the mode check that setMarkColorRatng applies.
            ctmListViewItem.LabeleColorNo = labelno;

        }

        //１～５の☆（星）とラベルの関数
        /// <summary>
        /// 引数で渡されたUInt32値をEXIF情報のタグ付きで  ifd に格納し
        /// return で返す関数
        /// </summary>
        /// <param name="tagHead"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Ifd setIfdTagHead(UInt32 tagHead, UInt32 value)
        {
            // Builds a fresh IFD holding one LONG entry with count 1 for tagHead, and the routines
            // pass it to MainProcess.setImageHeaderInfo. Which overload runs depends on the
            // value's static type: uint arguments such as tagMarkValue and the FOVb rotation angle
            // land here, while the ushort orientation lands in the SHORT overload.
            Ifd ifd = new Ifd();

            LanveNor.Manager.FileIOManager.IfdEntry ifdEntry;
            ifdEntry = new LanveNor.Manager.FileIOManager.IfdEntry();
            ifdEntry.count = 1;
            // LONG is the TIFF field type for a 32-bit unsigned value, which matches the UInt32
            // parameter.
            ifdEntry.fieldType = LanveNor.Manager.FileIOManager.EmFieldType.LONG;
            ifdEntry.tagId = tagHead;
            ifdEntry.Value.Add(value);

            ifd.addEntry(ifdEntry);

            return ifd;
        }

        /// <summary>
        /// 引数で渡されたUInt16値をEXIF情報のタグ付きで  ifd に格納し
        /// return で返す関数
        /// </summary>
        /// <param name="tagHead"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public Ifd setIfdTagHead(UInt32 tagHead, UInt16 value)
        {
            // Same shape as the LONG overload, but the entry is SHORT, the TIFF 16-bit unsigned
            // type, which is used for the orientation value.
            Ifd ifd = new Ifd();

            LanveNor.Manager.FileIOManager.IfdEntry ifdEntry;
            ifdEntry = new LanveNor.Manager.FileIOManager.IfdEntry();
            ifdEntry.count = 1;
            ifdEntry.fieldType = LanveNor.Manager.FileIOManager.EmFieldType.SHORT;
            ifdEntry.tagId = tagHead;
            ifdEntry.Value.Add(value);

            ifd.addEntry(ifdEntry);

            return ifd;
        }


        /// <summary>
        /// 90度左回転ファイルを作る関数
        /// </summary>
        public bool leftRotateFileFunc()
        {
            // file info
            ImageFileInfo imageFileInfo = null;
            // orientationValue holds the FOVb rotation angle in degrees (uint, so it takes the
            // LONG overload). rotateValue holds the EXIF orientation (ushort, so it takes the
            // SHORT overload).
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            // bRotated becomes true once any item goes through SaveImageDialogReview. res keeps
            // the result of the last such dialog for the finally block and stays Cancel if none is
            // shown.
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Walks the current selection; each item is either rotated by tag, sent to the
                // review dialog, or skipped.
                for (int i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    // Reset for each item. Both the tag path and the dialog path set it, and it
                    // decides whether the preview is reloaded for this item.
                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }
                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo;

                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        // Locked items, items with FileType NON and 16-bit TIFF files are left
                        // alone, with no thumbnail refresh and no preview reload.
                        if ((imageFileInfo.FileType != EmFileType.NON) && 
                            (false == m_ctmListView.SelectedItems[i].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo)) 
                           )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            // rotateValue was cleared just before this call, so if getTagValue
                            // does not write it, the test below sees 0 rather than the previous
                            // file's orientation.
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);

                            // RAW (X3F) always takes the tag path. The other listed
                            // types take it only when a nonzero orientation was read. Every other
                            // case, including a listed type with orientation 0, goes to the review
                            // dialog in the else branch instead of changing a tag.
                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                                )
                            {

                                // RAW (X3F) files record the turn as a ROTATION_ANGLE
                                // in degrees. All other types that reach this branch record it in
                                // the SHORT274 orientation tag instead.
                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                        // rotation angle in degrees, left cycle ⇒ 0 → 270 → 180 → 90 → 0
                                        if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                        {
                                            // Only 0, 90, 180 and 270 move; any other stored
                                            // angle, such as 45, is written back unchanged.
                                            // Example: 90 becomes 0, and 0 becomes 270 instead of
                                            // being decremented, which would wrap the uint.
                                            if ((orientationValue == 90) ||
                                                (orientationValue == 180) ||
                                                (orientationValue == 270))
                                            {
                                                orientationValue -= 90;
                                            }
                                            else if (orientationValue == 0)
                                            {
                                                orientationValue = 270;
                                            }

                                            // The tag is changed on imageFileInfo first, and only
                                            // if that returns OK is the same angle sent to
                                            // MainProcess as a one-entry LONG IFD.
                                            if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                            {
                                                Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                                this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                            }

                                        }
                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // left cycle permutation ⇒ 1 (0 degree) 8 (270 degrees) / 8 (270 degree) 3 (180 degree) / 3 (180    degree) 6 (90 degree) / 6 (90 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        // Each case moves one step around a four-cycle. The plain
                                        // orientations cycle HORMAL, ANTI_CLOCK_WISE, DUPE,
                                        // CLOCK_WISE, and the mirrored ones cycle separately
                                        // through MIRROR, MIRROR_270, MIRROR_180, MIRROR_90. Four
                                        // left turns bring a value back to where it started, and
                                        // rightRotateFileFunc's table is the exact inverse of this
                                        // one.
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        // A value outside the eight named constants falls through
                                        // unchanged and is still written back below.
                                        default:
                                            break;
                                    }

                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        // rotateValue is a ushort, so this call takes the SHORT
                                        // overload.
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                // The cached thumbnail is turned in place with Rotate270FlipNone,
                                // which is 270 degrees clockwise and so matches a 90 degree left
                                // turn. Items without a cached thumbnail skip this step.
                                if (m_ctmListView.SelectedItems[i].imageFileInfoItem.imageThumb != null)
                                {
                                    m_ctmListView.SelectedItems[i].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }

                                // In mode 6, setMark turns this call into Rotate = true on the
                                // selected item.
                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.SelectedItems[i], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                // A TIFF without IsDortanexImage is skipped with continue, which
                                // also skips the thumbnail refresh and the preview reload that
                                // follow this if/else.
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (true != imageFileInfo.IsDortanexImage))
                                {
                                    continue;   // non-dortanex select file
                                }

                                // Because the flag is cleared before the review dialog appears, a
                                // Cancel click during that time closes the progress dialog instead
                                // of requesting a stop.
                                this.m_bExecStatus = false;

                                // The review dialog gets the item's image info, the rotation to
                                // apply and the list item itself. The rotation is
                                // Rotate270FlipNone here and Rotate90FlipNone in the right-turn
                                // routines.
                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate270FlipNone, this.m_ctmListView.SelectedItems[i]);

                                rewaitConfirmationRotateInfo= true;

                                // Positioning runs on the UI thread through Invoke, passing this
                                // dialog and the review dialog to setDialogPositionManual.
                                this.Invoke( new setDialogPositionManualDelegate( setDialogPositionManual ), this ,saveImageDialogReview);

                                // ShowDialog is called on the worker thread, which is why the
                                // worker is STA. The loop waits here until the user closes the
                                // review dialog, and the dialog is disposed right after.
                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;
                            }

                            // サムネール画像のリセット
                            m_ctmListView.SelectedItems[i].RefreshThumbnailImage();

                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                // Both branches above set the flag, so the main window's review
                                // view is reloaded on the UI thread, with
                                // PRE_REVIEW_MAIN_ROTATE_SAME, for each item that reaches this
                                // point.
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), this.m_ctmListView.SelectedItems[i], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // Update the preview display.
                if(DialogResult.OK == res )
                {
                    // This runs in finally, so it also runs while an exception is leaving. Only
                    // the last review dialog's result counts, so an OK on one item followed by a
                    // Cancel on a later one skips the folder redisplay.
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            // Reached only when no exception escaped; true means at least one item went to the
            // review dialog.
            return bRotated;
        }

        /// <summary>
        /// 90度全体左回転ファイルを作る関数
        /// </summary>
        public bool leftRotateAllFileFunc()
        {
            // file info
            ImageFileInfo imageFileInfo = null;
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Same steps as leftRotateFileFunc, but over every item in the list view rather
                // than the selection, with Items.Count as the progress denominator. Example: a
                // list of 40 items with 2 selected still means 40 passes.
                for (int i = 0; i < m_ctmListView.Items.Count; i++)
                {
                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.Items.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    // Items[i] is used for every access in this pass, including the thumbnail, the
                    // mark, the review dialog and the reload.
                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.Items[i].imageFileInfoItem.imageFileInfo;

                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        // Same exclusions as the selection version: NON types, locked items and
                        // 16-bit TIFF files are passed over.
                        if ((imageFileInfo.FileType != EmFileType.NON) &&
                            (false == m_ctmListView.Items[i].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo)) 
                            )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);

                            // Example: a JPEG with orientation 6 is turned by rewriting the tag,
                            // while a JPEG whose orientation reads as 0 is handed to
                            // SaveImageDialogReview. An FOVb file takes the tag branch regardless
                            // of rotateValue.
                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                                )
                            {

                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                    // rotation angle in degrees, left cycle ⇒ 0 → 270 → 180 → 90 → 0
                                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                    {
                                        // Example: 270 becomes 180 and 180 becomes 90.
                                        if ((orientationValue == 90) ||
                                            (orientationValue == 180) ||
                                            (orientationValue == 270))
                                        {
                                            orientationValue -= 90;
                                        }
                                        else if (orientationValue == 0)
                                        {
                                            orientationValue = 270;
                                        }

                                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                        {
                                            Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                            this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                        }

                                    }


                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // left cycle permutation ⇒ 1 (0 degree) 8 (270 degrees) / 8 (270 degree) 3 (180 degree) / 3 (180    degree) 6 (90 degree) / 6 (90 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        default:
                                            break;
                                    }
                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                if ( m_ctmListView.Items[i].imageFileInfoItem.imageThumb != null ) 
                                {
                                    // Turned in memory with the same 270 degree clockwise step, so
                                    // the cached thumbnail agrees with the tag change.
                                    m_ctmListView.Items[i].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }


                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.Items[i], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                // Same rule as the selection version: a TIFF not flagged
                                // IsDortanexImage is neither rotated by tag nor reviewed.
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (imageFileInfo.IsDortanexImage != true))
                                {
                                    continue;   // Non-dortanex image file is not subject to
                                }

                                m_bExecStatus = false;

                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.Items[i].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate270FlipNone, this.m_ctmListView.Items[i]);

                                rewaitConfirmationRotateInfo = true;

                                Invoke(new setDialogPositionManualDelegate(this.setDialogPositionManual), this, saveImageDialogReview);

                                // Each review dialog blocks the loop, so with many qualifying
                                // items one dialog appears per file and res is overwritten each
                                // time.
                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;
                            }

                            // サムネール画像のリセット
                            m_ctmListView.Items[i].RefreshThumbnailImage();


                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), m_ctmListView.Items[i], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // プレビュー表示更新
                if(DialogResult.OK == res )
                {
                    // As in leftRotateFileFunc, the folder redisplay depends only on the last
                    // review result.
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            return bRotated;
        }
        /// <summary>
        /// 90度左回転左右のファイルを作る関数
        /// </summary>
        public bool leftRotateSyncFileFunc()
        {
            // file info
            ImageFileInfo imageFileInfo = null;
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Exactly two passes: pass 0 works on the first selected item and pass 1 on the
                // item at OtherFocusIndex, and both are then reached through Items by index.
                for (int i = 0; i < 2; i++) 
                {                    
                    int iFocusIndex = 0;
                    if (i == 0)
                    {
                        // Needs at least one selected item. With none, SelectedItems[0] throws,
                        // and the generic catch converts the exception for funcLoadThread.
                        iFocusIndex = m_ctmListView.SelectedItems[0].Index;
                    }
                    else if (i == 1)
                    {
                        // OtherFocusIndex must be a valid index into Items. If it equals the first
                        // item's index, that item is turned twice.
                        iFocusIndex = m_ctmListView.OtherFocusIndex;
                    }

                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), 2, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }
                    
                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageFileInfo;

                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        if ((imageFileInfo.FileType != EmFileType.NON) &&
                            (false == m_ctmListView.Items[iFocusIndex].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo))
                           )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);
                            
                            // Same split between tag and dialog as in the other left routines:
                            // FOVb uses the angle tag, and the listed types use the orientation
                            // tag only when it reads as nonzero.
                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                              )
                            {

                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                    // rotation angle in degrees, left cycle ⇒ 0 → 270 → 180 → 90 → 0
                                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                    {
                                        // Same left step on the angle as elsewhere: 90 goes to 0
                                        // and 0 goes to 270.
                                        if ((orientationValue == 90) ||
                                            (orientationValue == 180) ||
                                            (orientationValue == 270))
                                        {
                                            orientationValue -= 90;
                                        }
                                        else if (orientationValue == 0)
                                        {
                                            orientationValue = 270;
                                        }

                                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                        {
                                            Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                            this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                        }

                                    }
                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // left cycle permutation ⇒ 1 (0 degree) 8 (270 degrees) / 8 (270 degree) 3 (180 degree) / 3 (180    degree) 6 (90 degree) / 6 (90 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        default:
                                            break;
                                    }

                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                if (m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageThumb != null)
                                {
                                    m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }


                                // The item at iFocusIndex is marked, not necessarily a selected
                                // one, so the second file of the pair gets the same treatment as
                                // the first.
                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.Items[iFocusIndex], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (imageFileInfo.IsDortanexImage != true))
                                {
                                    continue;   // Non-dortanex image file is not subject to
                                }

                                m_bExecStatus = false;

                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate270FlipNone, this.m_ctmListView.Items[iFocusIndex]);

                                rewaitConfirmationRotateInfo = true;

                                Invoke(new setDialogPositionManualDelegate(this.setDialogPositionManual), this, saveImageDialogReview);

                                // Up to two review dialogs can appear, one for each item of the
                                // pair, and res holds the second result if both are shown.
                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;

                            }
                            // サムネール画像のリセット
                            m_ctmListView.Items[iFocusIndex].RefreshThumbnailImage();


                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), m_ctmListView.Items[iFocusIndex], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // Update the preview display.
                if(DialogResult.OK == res )
                {
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            // True if either of the two items went through the review dialog.
            return bRotated;
        }


        /// <summary>
        /// 90度右回転ファイルを作る関数
        /// </summary>
        public bool rightRotateFileFunc()
        {

            // file info
            ImageFileInfo imageFileInfo = null;
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Mirror image of leftRotateFileFunc: the angle and orientation tables turn the
                // other way, and the thumbnail and review dialog use Rotate90FlipNone.
                for (int i = 0; i < m_ctmListView.SelectedItems.Count; i++)
                {
                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.SelectedItems.Count, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo;

                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        if ((imageFileInfo.FileType != EmFileType.NON) &&
                            (false == m_ctmListView.SelectedItems[i].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo))
                           )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);

                            // Example: a TIFF with orientation 3 is rewritten by tag to the next
                            // value in the right-turn cycle. A TIFF whose orientation reads as 0
                            // goes to the review branch, where it is skipped unless it is
                            // IsDortanexImage.
                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                                )
                            {
                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                        // rotation angle in degrees, right cycle ⇒ 0 → 90 → 180 → 270 → 0
                                        if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                        {
                                            // Only 0, 90, 180 and 270 move. Example: 0 becomes 90,
                                            // 180 becomes 270, and 270 wraps to 0 through the else
                                            // branch instead of reaching 360.
                                            if ((orientationValue == 90) ||
                                                (orientationValue == 180) ||
                                                (orientationValue == 0))
                                            {
                                                orientationValue += 90;
                                            }
                                            else if (orientationValue == 270)
                                            {
                                                orientationValue = 0;
                                            }

                                            if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                            {
                                                Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                                this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                            }
                                        }

                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // right cycle permutation ⇒ 1 (0 degree) 6 (90 degrees) / 6 (90 degree) 3 (180 degrees) / 3 (180 degree) 8 (270 degree) / 8 (270 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        // This table undoes one step of the left-turn table:
                                        // HORMAL goes to CLOCK_WISE here, and CLOCK_WISE goes back
                                        // to HORMAL there. The mirrored values cycle MIRROR,
                                        // MIRROR_90, MIRROR_180, MIRROR_270.
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        // Unknown orientation values are written back unchanged.
                                        default:
                                            break;
                                    }

                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                if (m_ctmListView.SelectedItems[i].imageFileInfoItem.imageThumb != null)
                                {
                                    // Rotate90FlipNone is 90 degrees clockwise, the in-memory
                                    // counterpart of the right turn written to the tag.
                                    m_ctmListView.SelectedItems[i].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }


                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.SelectedItems[i], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (true != imageFileInfo.IsDortanexImage))
                                {
                                    continue;   // non-dortanex select file
                                }

                                // As on the left side, a Cancel click while the review dialog is
                                // up closes this dialog instead of raising the stop flag.
                                this.m_bExecStatus = false;

                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate90FlipNone, this.m_ctmListView.SelectedItems[i]);

                                rewaitConfirmationRotateInfo = true;

                                Invoke(new setDialogPositionManualDelegate(this.setDialogPositionManual), this, saveImageDialogReview);

                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;
                            }

                            // サムネール画像のリセット
                            m_ctmListView.SelectedItems[i].RefreshThumbnailImage();

                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), this.m_ctmListView.SelectedItems[i], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // Update the preview display.
                if (DialogResult.OK == res)
                {
                    // The redisplay depends on the last review dialog returning OK. A run that
                    // used only tags leaves res at Cancel and skips it.
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            return bRotated;
        }

        /// <summary>
        /// 90度全体右回転ファイルを作る関数
        /// </summary>
        public bool rightRotateAllFileFunc()
        {

            // file info
            ImageFileInfo imageFileInfo = null;
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Covers every list item, as leftRotateAllFileFunc does, but with the right-turn
                // tables; progress counts against Items.Count.
                for (int i = 0; i < m_ctmListView.Items.Count; i++)
                {
                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), m_ctmListView.Items.Count, i);
                    
                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.Items[i].imageFileInfoItem.imageFileInfo;
                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        if ((imageFileInfo.FileType != EmFileType.NON) &&
                            (false == m_ctmListView.Items[i].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo)) 
                            )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);

                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                                 )
                            {
                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                    // rotation angle in degrees, right cycle ⇒ 0 → 90 → 180 → 270 → 0
                                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                    {
                                        if ((orientationValue == 90) ||
                                            (orientationValue == 180) ||
                                            (orientationValue == 0))
                                        {
                                            // Example: 90 becomes 180.
                                            orientationValue += 90;
                                        }
                                        else if (orientationValue == 270)
                                        {
                                            orientationValue = 0;
                                        }

                                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                        {
                                            Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                            this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                        }
                                    }
                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // right cycle permutation ⇒ 1 (0 degree) 6 (90 degrees) / 6 (90 degree) 3 (180 degrees) / 3 (180 degree) 8 (270 degree) / 8 (270 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                            rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        default:
                                            break;
                                    }

                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                if (m_ctmListView.Items[i].imageFileInfoItem.imageThumb != null)
                                {
                                    // The thumbnail is turned 90 degrees clockwise to match the
                                    // tag change.
                                    m_ctmListView.Items[i].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }



                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.Items[i], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (imageFileInfo.IsDortanexImage != true))
                                {
                                    continue;   // Non-dortanex image file is not subject to
                                }

                                this.m_bExecStatus = false;

                                // The review dialog gets Rotate90FlipNone for the item at i in the
                                // full list.
                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.Items[i].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate90FlipNone, this.m_ctmListView.Items[i]);

                                rewaitConfirmationRotateInfo = true;

                                Invoke(new setDialogPositionManualDelegate(this.setDialogPositionManual), this, saveImageDialogReview);

                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;
                            }

                            // サムネール画像のリセット
                            m_ctmListView.Items[i].RefreshThumbnailImage();


                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), m_ctmListView.Items[i], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // Update the preview display.
                if(DialogResult.OK == res )
                {
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            // True if any list item, selected or not, went through the review dialog.
            return bRotated;
        }


        /// <summary>
        /// 90度左右回転ファイルを作る関数
        /// </summary>
        public bool rightRotateSyncFileFunc()
        {

            // file info
            ImageFileInfo imageFileInfo = null;
            uint orientationValue = 0;
            ushort rotateValue = 0;
            string tmpName = string.Empty;
            bool bRotated = false;
            DialogResult res = DialogResult.Cancel;

            try
            {
                // Same two-item scheme as leftRotateSyncFileFunc, with the right-turn tables;
                // progress is reported as 0 of 2 and then 1 of 2.
                for (int i = 0; i < 2;i++ )
                {
                    int iFocusIndex = 0;
                    if (i == 0)
                    {
                        // Index of the first selected item; an empty selection makes this throw
                        // into the generic catch.
                        iFocusIndex = m_ctmListView.SelectedItems[0].Index;
                    }
                    else if (i == 1)
                    {
                        // The second file of the pair, taken from the list view's OtherFocusIndex.
                        iFocusIndex = m_ctmListView.OtherFocusIndex;
                    }


                    bool rewaitConfirmationRotateInfo = false;

                    this.m_bExecStatus = true;

                    // set display number
                    this.Invoke(new setPercentageProgressBarDelegate(this.setPercentageProgressBar), 2, i);

                    // check on canceled
                    if (this.m_bCancelValue)
                    {
                        break;
                    }

                    imageFileInfo = (ImageFileInfo)this.m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageFileInfo;
                    if (imageFileInfo != null)
                    {
                        tmpName = imageFileInfo.FileName;

                        if ((imageFileInfo.FileType != EmFileType.NON) &&
                            (false == m_ctmListView.Items[iFocusIndex].Lock) &&
                            (false == BusinessLogic.IsTiff16bit(imageFileInfo))
                           )
                        {

                            // read orientation from image header info
                            rotateValue = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref rotateValue);

                            if ((EmFileType.FOVb == imageFileInfo.FileType) ||
                                (((EmFileType.JPEG == imageFileInfo.FileType) ||
                                  (EmFileType.NON == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType) ||
                                  (EmFileType.TIFF == imageFileInfo.FileType)) &&
                                 (rotateValue != 0))
                                )
                            {

                                if (EmFileType.FOVb == imageFileInfo.FileType)
                                {
                                    // rotation angle in degrees, right cycle ⇒ 0 → 90 → 180 → 270 → 0
                                    if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref orientationValue) == EmReturn.OK)
                                    {
                                        if ((orientationValue == 90) ||
                                            (orientationValue == 180) ||
                                            (orientationValue == 0))
                                        {
                                            // Example: 180 becomes 270.
                                            orientationValue += 90;
                                        }
                                        else if (orientationValue == 270)
                                        {
                                            orientationValue = 0;
                                        }

                                        if (imageFileInfo.setTagValue(EmTagID.TAG_HEAD_ROTATION, orientationValue) == EmReturn.OK)
                                        {
                                            Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_HEAD_ROTATION, orientationValue);
                                            this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                        }
                                    }
                                }
                                else
                                {
                                    ////Orientation value	Image conversion method
                                    ////    1	                                 0 degree *The method of not converting
                                    ////    6	                                          90 degrees of amplitude
                                    ////    3	                                         180 degrees of amplitude
                                    ////    8	                                         270 degrees of amplitude
                                    ////    2	                              Horizontal inversion 0 degree
                                    ////    7	                              Horizontal inversion 90 degrees amplitude
                                    ////    4	                              Horizontal inversion 180 degrees amplitude
                                    ////    5	                              Horizontal inversion 270 degrees amplitude
                                    // right cycle permutation ⇒ 1 (0 degree) 6 (90 degrees) / 6 (90 degree) 3 (180 degrees) / 3 (180 degree) 8 (270 degree) / 8 (270 degree ) 1 (0 degree)
                                    switch (rotateValue)
                                    {
                                        case CNT_EXIF_SHORT_ROTATE.HORMAL:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.HORMAL;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.DUPE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.ANTI_CLOCK_WISE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.CLOCK_WISE:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.DUPE;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_90;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_270:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_180:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_270;
                                            break;
                                        case CNT_EXIF_SHORT_ROTATE.MIRROR_90:
                                                rotateValue = CNT_EXIF_SHORT_ROTATE.MIRROR_180;
                                            break;
                                        default:
                                            break;
                                    }

                                    // write Orientation to image header information
                                    if (imageFileInfo.setTagValue(EmTagID.TAG_ORIENTATION, rotateValue) == EmReturn.OK)
                                    {
                                        Ifd ifd = this.setIfdTagHead((UInt32)EmTagID.TAG_ORIENTATION, rotateValue);
                                        this.m_mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                                    }
                                }
                                if (m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageThumb != null)
                                {
                                    m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageThumb.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                    Invoke(new thumbnailCacheRebuildDelegate(thumbnailCacheRebuild));
                                }
                                this.Invoke(new setMarkDelegate(this.setMark), m_ctmListView.Items[iFocusIndex], true);

                                rewaitConfirmationRotateInfo = true;
                            }
                            else
                            {
                                if ((imageFileInfo.FileType == EmFileType.TIFF) && (imageFileInfo.IsDortanexImage != true))
                                {
                                    continue;   // Non-dortanex image file is not subject to
                                }

                                this.m_bExecStatus = false;

                                SaveImageDialogReview saveImageDialogReview = new SaveImageDialogReview(
                                    this.m_ctmListView.Items[iFocusIndex].imageFileInfoItem.imageFileInfo, RotateFlipType.Rotate90FlipNone, this.m_ctmListView.Items[iFocusIndex]);

                                rewaitConfirmationRotateInfo = true;

                                Invoke(new setDialogPositionManualDelegate(this.setDialogPositionManual), this, saveImageDialogReview);

                                res = saveImageDialogReview.ShowDialog();
                                saveImageDialogReview.Dispose();

                                bRotated = true;
                            }

                            // サムネール画像のリセット
                            m_ctmListView.Items[iFocusIndex].RefreshThumbnailImage();


                            // リプレースに合わせて出現するプレビュー画面更新命令
                            if (rewaitConfirmationRotateInfo == true)
                            {
                                MainWindow mainWindow = MainWindow.GetInstance(null);

                                Invoke(new ReloadReviewDelegate(mainWindow.ReloadReviewWindowSameFile), m_ctmListView.Items[iFocusIndex], BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME);
                            }

                        }
                    }
                }
            }
            catch (LanveNorException ex)
            {
                ex.strFileName = tmpName;
                ex.oWindow = this;
                throw ex;
            }
            catch (Exception ex)
            {
                LanveNorException.throwDortanexException(ex, tmpName, this);
            }
            finally
            {
                // Update the preview display.
                if (DialogResult.OK == res)
                {
                    // Runs even when an exception is being rethrown, so an OK from a review dialog
                    // shown earlier in the run still triggers the redisplay.
                    Invoke(new folderRedisplayProvisionalDelegate(this.folderRedisplayProvisional), this.Owner);
                }
            }

            // True if either item of the pair went through the review dialog; funcLoadThread turns
            // that into DialogResult.Yes.
            return bRotated;
        }
    }
}
