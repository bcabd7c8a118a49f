/*
 * Checks for app and lens updates, picks the folder to open at launch, converts saved list filters
 * and sort modes to and from the flags used at run time, and copies window and list state into
 * MainWindowPreference. The update methods share m_update (app result), m_lens (lens result) and
 * m_updateAndLens (merged state). The merged state is always pushed to frmToolStripTop, so its
 * update button follows these three fields. The Export methods route Edit menu actions to the tree
 * or the list, using the first responder where the action depends on focus. The workspace handlers
 * add and remove mounted volumes in the folder tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using AppKit;
using System.Drawing;
using System.IO;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Manager.DownloadManager;
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using DP_DEVICE_INFO = System.UIntPtr;
using DP_MODE_CODE = System.UIntPtr;
using DP_REMAIN_RAW = System.UIntPtr;

namespace LanveNor.Ui.Forms {
	public partial class MainWindowController : NSWindowController, LanveNor.Ui.Control.IToolbarItemValidation {
        #region private定義.
        /// <summary>
        /// Bit flags for the file types shown in the list; a type filter is the OR of the types it
        /// lets through. E_BASE and E_END mark the ends of the range and do not stand for a type.
        /// </summary>
        public enum DISPLAY_EXT {
	        E_BASE 		= 0x00000,
	        X3F			= 0x00001,
	        JPG 		= 0x00002,
	        TIF			= 0x00004,
	        AVI			= 0x00008,
	        X3I			= 0x00010,
            DNG         = 0x00020,
	        E_END		= 0x00040
        };

        /// <summary>
        /// State filter flags come in positive and negative pairs (MARK/NO_MARK, MONO/NO_MONO,
        /// LOCK/NO_LOCK). The named combinations below are ORs of those bits, and ALL sets all six,
        /// so no state is excluded.
        /// </summary>
        public enum DISPLAY_PROP {
	        E_BASE 		= 0x00100,
	        MARK 		= 0x00100,
	        NO_MARK		= 0x00200,
	        MONO 		= 0x00400,
	        NO_MONO		= 0x00800,
	        LOCK		= 0x01000,
	        NO_LOCK		= 0x02000,
	        E_END		= 0x02500,

	        MARK_NO_MARK = MARK | NO_MARK,
	        MONO_NO_MONO = MONO | NO_MONO,
	        LOCK_NO_LOCK = LOCK | NO_LOCK,
	        MARK_MONO	 = MARK | MONO,
	        MARK_LOCK	 = MARK | LOCK,
	        MONO_LOCK	 = MONO | LOCK,
	        NO_MARK_MONO = NO_MARK | MONO,
	        NO_MARK_LOCK = NO_MARK | LOCK,
	        NO_MONO_LOCK = NO_MONO | LOCK,

	        ALL			 = MARK | NO_MARK | MONO | NO_MONO | LOCK | NO_LOCK,
            MARK_MONO_LOCK=MARK | MONO | LOCK
        };

        #endregion

        #region アプリ画面情報更新

        /// <summary>
        /// Launch-time update check. The app check always runs; the lens check runs only when no
        /// modal app update dialog was shown and the app check reached the network. A failed
        /// connection on either check shows an error box, clears the scenario mode and queues the
        /// main window to close. The closing block merges both results into m_updateAndLens for the
        /// toolbar.
        /// </summary>
        public void appAndLensUpdate_1st() {
            AppDelegate appDelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
            
            // Set to true by showAppUpdateDialog; when true, the lens check below is skipped.
            bool isRunModal = false;
       
            //アプリ更新情報取得
            DownloadManager downloadManager = new DownloadManager();
            // Fills HPVersion and downAppVersion through ref and returns the app update state.
            m_update =  downloadManager.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVersion);
            if (DownloadManager.UPDATE_APP.ERROR_NOT_CONNECT_INTERNET == m_update) {
                // Turning the result into CANT_CONNECT skips the lens check and makes the merge
                // block at the end reset all three states to NONE.
                m_update = DownloadManager.UPDATE_APP.CANT_CONNECT;
                MessageBoxDialogOK messageBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR",  "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                messageBox.RunModal();
                messageBox.Dispose();
                appDelegate.ScenarioMode = SCENARIO_MODE.SCENARIO_NONE;
                // Close is queued with BeginInvokeOnMainThread, so it runs after this method has
                // returned rather than in the middle of it.
                AppKit.NSApplication.SharedApplication.BeginInvokeOnMainThread(() => {
                    appDelegate._mainWindowController.Close();
                });

            } else if (DownloadManager.UPDATE_APP.APP_OR_LENS == m_update) {
                m_updateAndLens = m_update;

                // The toolbar gets the pending state before the dialog runs, so the update button
                // already shows it while the dialog is open.
                frmToolStripTop.UpdateMode = m_updateAndLens;
                frmToolStripTop.updateBtn();
                
                isRunModal = showAppUpdateDialog();
            }
            
       
            //レンズ更新情報取得
            if (!isRunModal && m_update != DownloadManager.UPDATE_APP.CANT_CONNECT) {
                // Fills localLensVersion and downLensVersion through ref and returns the lens
                // update state.
                m_lens = downloadManager.startFileDownloadUpdInfoLTxtForCheck(ref localLensVersion, ref downLensVersion);
                if (DownloadManager.UPDATE_APP.ERROR_NOT_CONNECT_INTERNET == m_lens) {
                    m_lens = DownloadManager.UPDATE_APP.CANT_CONNECT;
                    MessageBoxDialogOK messageBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR",  "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                    messageBox.RunModal();
                    messageBox.Dispose();
                    appDelegate.ScenarioMode = SCENARIO_MODE.SCENARIO_NONE;
                    AppKit.NSApplication.SharedApplication.BeginInvokeOnMainThread(() => {
                        appDelegate._mainWindowController.Close();
                    });
                } else if (DownloadManager.UPDATE_APP.LENS == m_lens) {
                    m_updateAndLens = m_lens;

                    frmToolStripTop.UpdateMode = m_updateAndLens;
                    frmToolStripTop.updateBtn();

                    showLensUpdateDialog(downloadManager);
                    //レンズ更新情報がないのにLENS状態になった場合NONEにする
                    string tempLensVersion = downloadManager.localUpdInfoLTxtRev();
                    if (tempLensVersion!=null && tempLensVersion.Equals(downLensVersion)) {
                        localLensVersion = tempLensVersion;
                        m_lens = DownloadManager.UPDATE_APP.NONE;
                    }
                }
            }

            downloadManager = null;


            // Merge order: any CANT_CONNECT resets all three states to NONE; otherwise APP_OR_LENS
            // from the app check wins, then LENS from the lens check, then NONE from the app
            // check. Any other m_update value leaves m_updateAndLens as it was. Example: m_update
            // NONE with m_lens LENS gives LENS; m_update APP_OR_LENS with m_lens LENS gives
            // APP_OR_LENS.
            if (DownloadManager.UPDATE_APP.CANT_CONNECT == m_update ||
                DownloadManager.UPDATE_APP.CANT_CONNECT == m_lens) {
                m_update = DownloadManager.UPDATE_APP.NONE;
                m_lens = DownloadManager.UPDATE_APP.NONE;
                m_updateAndLens = DownloadManager.UPDATE_APP.NONE;
            }else if (DownloadManager.UPDATE_APP.APP_OR_LENS == m_update) {
                m_updateAndLens = m_update;
            } else if (DownloadManager.UPDATE_APP.LENS == m_lens) {
                m_updateAndLens = m_lens;
            } else if (DownloadManager.UPDATE_APP.NONE == m_update) {
                m_updateAndLens = m_update;
            }
            frmToolStripTop.UpdateMode = m_updateAndLens;
            frmToolStripTop.updateBtn();
        }

        #endregion


        #region 起動後のシナリオからのコール
        /// <summary>
        /// Called once the app has started; passing true lets the folder of a double-clicked file
        /// take precedence over the saved last folder.
        /// </summary>
        public void InitAfterAppExec() {
            LanveNorUtility.InitLog("start InitAfterAppExec");
            setTreeViewSelectedDirectory(/*bAppExec*/true);
        }
        /// <summary>
        /// Selects the file that launched the app by double-click and opens the review window for
        /// it when SCPLinkage is 0; returns true once the file is selected. If the file is not yet
        /// in the list while the main progress bar is showing, it starts a 0.5 second repeating
        /// timer and returns false. Otherwise it refreshes the list once and tries again.
        /// </summary>
        public bool InitDoubleClickFileOpenReviewWindow()
        {
            // A pending retry timer is stopped and released first, so calls made from the timer
            // path do not stack a second timer.
            if (m_delayStartTimer != null) {
                m_delayStartTimer.Invalidate();
                m_delayStartTimer.Dispose();
                m_delayStartTimer = null;
            }

            AppDelegate del0 = (AppDelegate)NSApplication.SharedApplication.Delegate;
            string execFileName = del0.DoubleClickExecFileName;

            bool bDoubleClickExecFileSelected = false;
            if (! String.IsNullOrEmpty(del0.DoubleClickExecFileName)) {
                bDoubleClickExecFileSelected = ctmListView.SelectFileName(execFileName);
            }
            if (bDoubleClickExecFileSelected) {
                //スライドショーリンクが有効の場合は、ReviewWindow は、カレントスライドショー画像表示とする
                if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/SCPLinkage") == 0) {
                    CallAppDelegate("OpenDocument:");
                }
                // The file stays selected and true is returned whatever the SCPLinkage setting is.
                return true;
            }

            LanveNorUtility.Log("selFileName is not included in ctmListViewItem: So call UpdateDisplayItem()");
            if (LanveNorUtility.isMainProgressBarShowing == true) {
                // The timer is kept in m_delayStartTimer, so the start of this method can
                // invalidate it on the next attempt.
                m_delayStartTimer = NSTimer.CreateRepeatingScheduledTimer(0.5, (timer) => {
                    timerDelayStart_Tick(this);
                });
                return false ;
            } else {
                // After one refresh without bRefresh, a second miss is only logged and false is
                // returned; no timer is started on this path.
                UpdateDisplayItems(/*bRefresh*/false);
                bDoubleClickExecFileSelected = ctmListView.SelectFileName(execFileName);
                if (bDoubleClickExecFileSelected) {
                    //スライドショーリンクが有効の場合は、ReviewWindow は、カレントスライドショー画像表示とする
                    if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/SCPLinkage") == 0) {
                        CallAppDelegate("OpenDocument:");
                    }

                } else {
                    LanveNorUtility.Log("selFileName is not included in ctmListViewItem: after UpdateListViewItems() Why????????");
                }
                return bDoubleClickExecFileSelected;
            }
        }
        #endregion


        #region Start
        /// <summary>
        /// Picks the tree row to select. At launch with a double-clicked file, its directory is
        /// used; otherwise the saved last directory, shortened one path component at a time until
        /// it exists. If the tree has no row for that path, the user's Pictures folder is tried. If
        /// that fails too, nothing is selected and only the toolbar enabled state is refreshed.
        /// </summary>
        private void setTreeViewSelectedDirectory(bool bAppExec = false) {
            string selDir = null;
            AppDelegate del0 = (AppDelegate)NSApplication.SharedApplication.Delegate;
            if (bAppExec == true && ! String.IsNullOrEmpty(del0.DoubleClickExecFileName)) {
                selDir = Path.GetDirectoryName(del0.DoubleClickExecFileName);
            } else {
                selDir = MainWindowPreference.sLastDir;
                // Example: a saved "/Volumes/Card/DCIM/100" whose card is gone becomes
                // "/Volumes/Card/DCIM", then "/Volumes/Card", then "/Volumes", which exists. The
                // loop also stops at a single character or when the only slash is at index 0, so
                // "/abc" stays "/abc".
                while (!Directory.Exists(selDir)) {
                    if (selDir.Length <= 1){
                        break;
                    }
                    int iPos = selDir.LastIndexOf("/");
                    if (iPos <= 0){
                        break;
                    }
                    selDir = selDir.Substring(0, iPos);
                }
            }
            OutlineViewDataSource ds = frmTreeView.DataSource as OutlineViewDataSource;
            // A negative row means the path has no row in the tree.
            int iRow = ds.RowIndexFromPath(frmTreeView, selDir);
            if (iRow >= 0) {
                // Passing false replaces the current selection instead of extending it.
                frmTreeView.SelectRow(iRow, false);
            } else {
                selDir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                iRow = ds.RowIndexFromPath(frmTreeView, selDir);
                if (iRow >= 0) {
                    frmTreeView.SelectRow(iRow, false);
                } else {
                    frmToolStripTop.UpdateEnabled(this);
                }
            }
        }
        #endregion

        /// <summary>
        /// Maps the saved format filter to type flags. The start value holds every type including
        /// AVI, so E_ALL and any value not listed show all types. E_PICTURE_ONLY is that same set
        /// without AVI. DNG and AVI have no single-type case here.
        /// </summary>
        private DISPLAY_EXT FormatFilter2DisplayExt(EListViewFormatFilter filter){
	        DISPLAY_EXT eExt = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG;
	        switch (filter) {
	        case EListViewFormatFilter.E_X3F:
		        eExt = DISPLAY_EXT.X3F;
		        break;
	        case EListViewFormatFilter.E_X3I:
		        eExt = DISPLAY_EXT.X3I;
		        break;
	        case EListViewFormatFilter.E_JPG:
		        eExt = DISPLAY_EXT.JPG;
		        break;
	        case EListViewFormatFilter.E_TIFF:
		        eExt = DISPLAY_EXT.TIF;
		        break;
	        case EListViewFormatFilter.E_PICTURE_ONLY:
		        eExt = DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG;
                break;
        	case EListViewFormatFilter.E_ALL:
		        break;
	        }
	        return eExt;
        }

        /// <summary>
        /// Reverse of FormatFilter2DisplayExt. Only exact flag sets match a case, and anything else
        /// falls back to E_ALL. Example: X3F|JPG|TIF|X3I|DNG gives E_PICTURE_ONLY; X3F|JPG or DNG
        /// alone gives E_ALL.
        /// </summary>
        private EListViewFormatFilter DisplayExt2FormatFilter(DISPLAY_EXT ext){
	        EListViewFormatFilter eFilter = EListViewFormatFilter.E_ALL;
	        switch (ext) {
	        case DISPLAY_EXT.X3F:
                eFilter = EListViewFormatFilter.E_X3F; 
		        break;
	        case DISPLAY_EXT.X3I:
                eFilter = EListViewFormatFilter.E_X3I; 
		        break;
	        case DISPLAY_EXT.JPG:
                eFilter = EListViewFormatFilter.E_JPG; 
		        break;
	        case DISPLAY_EXT.TIF:
                eFilter = EListViewFormatFilter.E_TIFF; 
		        break;
	        case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG:
                eFilter = EListViewFormatFilter.E_PICTURE_ONLY; 
		        break;
	        case DISPLAY_EXT.X3F | DISPLAY_EXT.JPG | DISPLAY_EXT.TIF | DISPLAY_EXT.AVI | DISPLAY_EXT.X3I | DISPLAY_EXT.DNG:	// all
		        break;
	        }
	        return eFilter;
        }

	    /// <summary>
	    /// Each state filter maps to a single state bit. E_ALL_MARK and any value not listed give
	    /// ALL, so combined members such as MARK_MONO never come out of this method.
	    /// </summary>
	    private DISPLAY_PROP StateFilter2DisplayProp(EListViewStateFilter filter){
		    DISPLAY_PROP eProp = DISPLAY_PROP.ALL;
		    switch (filter) {
		    case EListViewStateFilter.E_ONLY_MARK:
                eProp = DISPLAY_PROP.MARK; 
			    break;
		    case EListViewStateFilter.E_ONLY_NONMARK:
                eProp = DISPLAY_PROP.NO_MARK; 
			    break;
		    case EListViewStateFilter.E_ONLY_MONO: 
                eProp = DISPLAY_PROP.MONO; 
			    break;
		    case EListViewStateFilter.E_ONLY_NONMONO:
                eProp = DISPLAY_PROP.NO_MONO; 
			    break;
		    case EListViewStateFilter.E_ONLY_LOCK:
                eProp = DISPLAY_PROP.LOCK; 
			    break;
		    case EListViewStateFilter.E_ONLY_NONLOCK:
                eProp = DISPLAY_PROP.NO_LOCK; 
			    break;
		    case EListViewStateFilter.E_ALL_MARK:	// all
                eProp = DISPLAY_PROP.ALL; 
			    break;
		    }
		    return eProp;
	    }

	    /// <summary>
	    /// Reverse of StateFilter2DisplayProp. Combined values such as MARK_MONO or NO_MONO_LOCK
	    /// match no case and are saved as E_ALL_MARK.
	    /// </summary>
	    private EListViewStateFilter DisplayProp2StateFilter(DISPLAY_PROP prop) {
		    EListViewStateFilter eFilter = EListViewStateFilter.E_ALL_MARK;
		    switch (prop) {
		    case DISPLAY_PROP.MARK: 
                eFilter = EListViewStateFilter.E_ONLY_MARK; 
			    break;
		    case DISPLAY_PROP.NO_MARK:
                eFilter = EListViewStateFilter.E_ONLY_NONMARK; 
			    break;
            case DISPLAY_PROP.MONO:
                eFilter = EListViewStateFilter.E_ONLY_MONO; 
			    break;
		    case DISPLAY_PROP.NO_MONO:
                eFilter = EListViewStateFilter.E_ONLY_NONMONO; 
			    break;
		    case DISPLAY_PROP.LOCK: 
                eFilter = EListViewStateFilter.E_ONLY_LOCK; 
			    break;
		    case DISPLAY_PROP.NO_LOCK:
                eFilter = EListViewStateFilter.E_ONLY_NONLOCK; 
			    break;
		    case DISPLAY_PROP.ALL:	// all
                eFilter = EListViewStateFilter.E_ALL_MARK; 
			    break;
		    }
		    return eFilter;
	    }

	    /// <summary>
	    /// Maps a saved sort mode to the list's sort column; E_CATEGORY sorts by extension, and a
	    /// mode not listed sorts by name.
	    /// </summary>
	    private SortColumn SortMode2DisplayOrder(EListViewSortMode mode) { 
		    SortColumn enOrder = SortColumn.Name;
		    switch (mode) {
		    case EListViewSortMode.E_CATEGORY:
                enOrder = SortColumn.Extension; 
			    break;
		    case EListViewSortMode.E_SIZE:
                enOrder = SortColumn.Size; 
			    break;
		    case EListViewSortMode.E_DATE:
                enOrder = SortColumn.Date; 
			    break;
		    case EListViewSortMode.E_NAME:
                enOrder = SortColumn.Name; break;
            }
		    return enOrder;
	    }

	    /// <summary>
	    /// Reverse mapping. Name and Kind both become E_NAME, so a sort by Kind is saved and
	    /// restored as a sort by name.
	    /// </summary>
	    private EListViewSortMode DisplayOrder2SortMode(SortColumn col) {
		    EListViewSortMode eMode = EListViewSortMode.E_NAME;
		    switch (col) {
		    case SortColumn.Extension: 
			    eMode = EListViewSortMode.E_CATEGORY; break;
		    case SortColumn.Size: 
			    eMode = EListViewSortMode.E_SIZE; 
			    break;
		    case SortColumn.Date: 
			    eMode = EListViewSortMode.E_DATE; 
			    break;
		    case SortColumn.Name:
            case SortColumn.Kind:
			    break;
		    }
		    return eMode;
	    }

        /// <summary>
        /// On-demand form of the launch check. Both checks always run, no update dialog is shown,
        /// and a failed connection only shows the error box, so a lost connection can show it
        /// twice. The merge rules match appAndLensUpdate_1st, and the app delegate is then asked to
        /// refresh the review window status.
        /// </summary>
        public void preUpdateStatus() {
            //アプリ更新情報取得
            DownloadManager downloadManager = new DownloadManager();
            m_update = downloadManager.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVersion);
            if (DownloadManager.UPDATE_APP.ERROR_NOT_CONNECT_INTERNET == m_update) {
                m_update = DownloadManager.UPDATE_APP.CANT_CONNECT;
                MessageBoxDialogOK messageBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                messageBox.RunModal();
                messageBox.Dispose();
            }


            //レンズ更新情報取得
            m_lens = downloadManager.startFileDownloadUpdInfoLTxtForCheck(ref localLensVersion, ref downLensVersion);
            if (DownloadManager.UPDATE_APP.ERROR_NOT_CONNECT_INTERNET == m_lens) {
                m_lens = DownloadManager.UPDATE_APP.CANT_CONNECT;
                MessageBoxDialogOK messageBox = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_MSGDLG_LDUD_NONCONNECT", null, false);
                messageBox.RunModal();
                messageBox.Dispose();
            }
            downloadManager = null;

            if (DownloadManager.UPDATE_APP.CANT_CONNECT == m_update ||
                DownloadManager.UPDATE_APP.CANT_CONNECT == m_lens) {
                m_update = DownloadManager.UPDATE_APP.NONE;
                m_lens = DownloadManager.UPDATE_APP.NONE;
                m_updateAndLens = DownloadManager.UPDATE_APP.NONE;
            } else if (DownloadManager.UPDATE_APP.APP_OR_LENS == m_update) {
                m_updateAndLens = m_update;
            } else if (DownloadManager.UPDATE_APP.LENS == m_lens) {
                m_updateAndLens = m_lens;
            } else if (DownloadManager.UPDATE_APP.NONE == m_update) {
                m_updateAndLens = m_update;
            }

            frmToolStripTop.UpdateMode = m_updateAndLens;
            frmToolStripTop.updateBtn();

            AppDelegate appDelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
            appDelegate.UpdateReviewWindowStatus();
        }
        /// <summary>
        /// Clears the app update state, but only when the merged state is APP or APP_AND_LENS;
        /// m_lens and localLensVersion are not touched.
        /// </summary>
        public void updateAppStatus() {

            if (DownloadManager.UPDATE_APP.APP == m_updateAndLens || DownloadManager.UPDATE_APP.APP_AND_LENS == m_updateAndLens) {

                m_updateAndLens = DownloadManager.UPDATE_APP.NONE;
                m_update = DownloadManager.UPDATE_APP.NONE;

                frmToolStripTop.UpdateMode = m_updateAndLens;
                frmToolStripTop.updateBtn();

                AppDelegate appDelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
                appDelegate.UpdateReviewWindowStatus();
            }
        }
        
        /// <summary>
        /// Clears the lens update state. Unless the merged state is APP_OR_LENS, it falls back to
        /// the app-only result held in m_update. Example: m_update APP_AND_LENS gives
        /// m_updateAndLens APP_AND_LENS, and m_update NONE gives NONE. m_lens is always set to
        /// NONE.
        /// </summary>
        public void updateLensStatus() {
            if (m_updateAndLens != DownloadManager.UPDATE_APP.APP_OR_LENS) {
                if (DownloadManager.UPDATE_APP.APP_AND_LENS == m_update || DownloadManager.UPDATE_APP.APP == m_update) {
                    m_updateAndLens = m_update;
                } else { 
                    m_updateAndLens = DownloadManager.UPDATE_APP.NONE;
                }
             }
            m_lens = DownloadManager.UPDATE_APP.NONE;

            // The local lens revision is read again so localLensVersion matches the installed
            // data; a null result keeps the old value.
            string temp = new DownloadManager().localUpdInfoLTxtRev();
            if (temp != null) {
                localLensVersion = temp;
            }

            frmToolStripTop.UpdateMode = m_updateAndLens;
            frmToolStripTop.updateBtn();

            AppDelegate appDelegate = (AppDelegate)NSApplication.SharedApplication.Delegate;
            appDelegate.UpdateReviewWindowStatus();
        }

        public void UpdateToolStripEnabled() {
            frmToolStripTop.UpdateEnabled(this);
        }


        /// <summary>
        /// Copies window geometry, the selected folder, tree width, thumbnail settings, filters and
        /// sort order into MainWindowPreference fields. Of these steps, only writeXmlArrayFolderDir
        /// writes anything out from here.
        /// </summary>
        public void closePreference() {
            CoreGraphics.CGRect rect = Window.Frame;

            // Geometry is copied only while the window is neither minimized nor zoomed, so a
            // zoomed frame never replaces the last normal one. The four fields receive the frame's
            // X, Y, width and height in that order.
            if ((Window.IsMiniaturized == false) && (Window.IsZoomed == false)) {
                MainWindowPreference.iWindowLeft = (int)rect.X;
                MainWindowPreference.iWindowTop = (int)rect.Y;
                MainWindowPreference.iWindowRight = (int)rect.Width;
                MainWindowPreference.iWindowBottom = (int)rect.Height;
            }
            if (Window.IsZoomed) {
                MainWindowPreference.bMaxSize = true;

            } else {
                MainWindowPreference.bMaxSize = false;
            }

            // If the item at the selected row is null, sLastDir keeps its previous value.
            NSObject item =  frmTreeView.ItemAtRow(frmTreeView.SelectedRow);
            if(item != null) {
                MainWindowPreference.sLastDir = ((FileSystemItem)item).fullPath;
            }
            MainWindowPreference.iFolderWidth = (int)splitter.Subviews[0].Frame.Size.Width;

            CtmSlider slider = frmToolStripBottom.Slider();
            // Turns the slider position into a step from 0 to 19 using integer division. Example:
            // min 0, max 190 and value 95 give a step size of 190/19 = 10, so 95/10 = 9.
            MainWindowPreference.iThumbSize = (int)(slider.IntValue - slider.MinValue) / ((int)(slider.MaxValue - slider.MinValue) / 19);
            MainWindowPreference.bThumbWithInfo = frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_LIST).State == NSCellStateValue.On;

            MainWindowPreference.eFormatFilter = DisplayExt2FormatFilter(m_displayExt);
            MainWindowPreference.eStateFilter = DisplayProp2StateFilter(m_displayProp);
            MainWindowPreference.eSortMode = DisplayOrder2SortMode(m_displayOrder);
            // Descending order is stored as bSortInvert true; any other order is stored as false.
            MainWindowPreference.bSortInvert = (m_orderReverse == SortOrder.Descending)?true:false;

            MainWindowPreference.writeXmlArrayFolderDir();

            // The first button found on wins, checked as thumbnail, then horizontal, then
            // vertical. If none is on, eDispThumbStatus keeps its previous value.
            if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_DISP_THUMB).State == NSCellStateValue.On){
                MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_THUMB;
            } else if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_H).State == NSCellStateValue.On){
                MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL;
            } else if (frmToolStripBottom.Button(CtmToolStrip.ECommands.BUTTONID_THUMB_V).State == NSCellStateValue.On){
                MainWindowPreference.eDispThumbStatus = E_DISP_THUMB_STATUS.E_DISP_VERTICAL;
            }
            //System OSのバージョンを確認
            MainWindowPreference.sOSVersion = (new NSProcessInfo()).OperatingSystemVersionString;

        }

        /// <summary>
        /// Returns a new list of every list item for which IsX3FExistAndCapability holds with the
        /// given capability flag.
        /// </summary>
        public List<CtmListViewItem> GetCtmListViewAllX3xList(bool bSensorDllCapability) {
            return (from CtmListViewItem ex in this.ctmListView.Items where (BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)) select ex).ToList<CtmListViewItem>();
        }

        /// <summary>
        /// Same test as GetCtmListViewAllX3xList, applied to the selected items only.
        /// </summary>
        public List<CtmListViewItem> GetCtmListViewSelectedX3xList(bool bSensorDllCapability) {
            return (from CtmListViewItem ex in this.ctmListView.SelectedItems where (BusinessLogicMenu.IsX3FExistAndCapability(ex, bSensorDllCapability)) select ex).ToList<CtmListViewItem>();
        }


        #region CtmTreeView & CtmListView Menu Action

        [Export("copy:")]
        public void copy(NSObject sender) {
            // The first responder is compared by reference with the tree and the list; any other
            // responder is only logged.
            NSResponder r = Window.FirstResponder;
            if (r == (NSResponder)frmTreeView) {
                ActionCopyTreeView();
            } else if (r == (NSResponder)ctmListView) {
                ActionCopyListView();
            } else {
                LanveNorUtility.Log("MainWindow's copy ignored! responder=" + r);
            }
        }

        [Export("cut:")]
        public void cut(NSObject sender) {
            NSResponder r = Window.FirstResponder;
            if (r == (NSResponder)frmTreeView) {
                ActionCutTreeView();
            } else if ( r == (NSResponder)ctmListView) { 
                ActionCutListView();
            } else {
                LanveNorUtility.Log("MainWindow's cut ignored! responder=" + r);
            }
        }

        [Export("paste:")]
        public void paste(NSObject sender) {
            // Unlike copy and cut, paste compares Objective-C class handles rather than instances,
            // and checks the list before the tree. Any other responder is ignored without logging.
            if (ctmListView.ClassHandle == Window.FirstResponder.ClassHandle) {
                ActionPasteListView();
            } else if (frmTreeView.ClassHandle == Window.FirstResponder.ClassHandle) {
                ActionPasteTreeView();
            }
        }

        [Export("copyList:")]
        public void copyList(NSObject sender) {
            // The List and Tree variants act on one fixed view, whatever the first responder is.
            ActionCopyListView();
        }

        [Export("cutList:")]
        public void cutList(NSObject sender) {
            ActionCutListView();
        }

        [Export("pasteList:")]
        public void pasteList(NSObject sender) {
            ActionPasteListView();
        }

        [Export("newFolder:")]
        public void newFolder(NSObject sender) {
            ActionNewFolderTreeView();
        }

        [Export("copyTree:")]
        public void copyTree(NSObject sender) {
            ActionCopyTreeView();
        }

        [Export("cutTree:")]
        public void cutTree(NSObject sender) {
            ActionCutTreeView();
        }

        [Export("pasteTree:")]
        public void pasteTree(NSObject sender) {
            ActionPasteTreeView();
        }

        [Export("deleteFolder:")]
        public void deleteFolder(NSObject sender) {
            ActionDeleteFolderTreeView();
        }

        [Export("pictBoxSameSize:")]
        public void pictBoxSameSize(NSObject sender) {
            // Each zoom selector passes a fixed index to ZoomPictBox, from 0 for pictBoxSameSize
            // to 3 for pictBoxZoom0125; fit-in goes through ActionFitIn instead.
            ZoomPictBox(0);
        }

        [Export("pictBoxZoom0500:")]
        public void pictBoxZoom0500(NSObject sender) {
            ZoomPictBox(1);
        }

        [Export("pictBoxZoom0250:")]
        public void pictBoxZoom0250(NSObject sender) {
            ZoomPictBox(2);
        }

        [Export("pictBoxZoom0125:")]
        public void pictBoxZoom0125(NSObject sender) {
            ZoomPictBox(3);
        }

        [Export("pictBoxFitIn:")]
        public void pictBoxFitIn(NSObject sender) {
            ActionFitIn();
        }
        #endregion
        #region NSWorkspace

        private void OnDidMount(Foundation.NSNotification notification) {
            // The mounted volume's path is read from the NSDevicePath key of the notification's
            // user info.
            string path = (string)(NSString)notification.UserInfo.ValueForKey((NSString)"NSDevicePath");
            LanveNorUtility.Log("[OnDidMount] start : [" + path + "]");
            // The volume is added, and the tree reloaded, while holding SyncObjectTree0, so this
            // change does not interleave with other code that takes the same lock.
            lock (SyncObjectTree0) {
                if (path != null && !string.IsNullOrEmpty(path)) {
                    OutlineViewDataSource outlineViewDataSource = (OutlineViewDataSource)frmTreeView.DataSource;
                    outlineViewDataSource.AddVolume(path);
                    frmTreeView.ReloadData();
                    frmTreeView.DisplayIfNeeded();
                }
            }
            LanveNorUtility.Log("[OnDidMount] end");
        }

        private void OnDidUnmount(Foundation.NSNotification notification) {
            string path = (string)(NSString)notification.UserInfo.ValueForKey((NSString)"NSDevicePath");
            LanveNorUtility.Log("[OnDidUnmount] start :[" + path + "]");
            // Mirrors OnDidMount: a non-empty device path is removed from the tree's data source,
            // and the tree is reloaded and redrawn.
            if (path != null && !string.IsNullOrEmpty(path)) {
                OutlineViewDataSource outlineViewDataSource = (OutlineViewDataSource)frmTreeView.DataSource;
                outlineViewDataSource.RemoveVolume(path);
                frmTreeView.ReloadData();
                frmTreeView.DisplayIfNeeded();
            }
            LanveNorUtility.Log("[OnDidUnmount] end");
        }

        #endregion

        #region Key Event

        // DORTANEX-MAC-25 Key Handles of Delete at the same time 
        private void HandleKeyDelete(object sender, EventArgs e) {
            // The key is ignored unless FuncMenuEnable.IsMainEditDelete allows a delete for the
            // list view in the current LoupeLockActive state.
            if (!FuncMenuEnable.IsMainEditDelete(ctmListView, LoupeLockActive)) {
                return;
            }
            delete(this);
        }

        #endregion
    }
}
