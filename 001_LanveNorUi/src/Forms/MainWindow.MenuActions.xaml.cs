/*
 * Drives the main window's thumbnail list from menu and list-view events. It updates the info
 * labels, photo info panel, displayed image and toolbar when the selection changes, and redraws
 * after a review window rotates an item. It also runs the slide show, selection filters, rename,
 * delete, sort, refresh and thumbnail size and layout commands. Most file-changing actions follow
 * one order: set the app delegate's PauseFileWatch, take SemaphoreTree0, do the work, release the
 * semaphore, then clear PauseFileWatch. In compare mode the main and sub picture boxes each carry
 * an isSelectedPictureBox flag. Several methods flip both flags around initImage so that initImage
 * sees the other box as selected, then flip them back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using ObjCRuntime;
using Foundation;
using UIKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Ui.PlatformSpecific;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using SkiaSharp.Views.iOS;
using SkiaSharp;
using Color = Microsoft.Maui.Graphics.Color;



using LanveNor.Ui.RecordData;
using LanveNor.Ui.Rendering;
using LanveNor.Ui.Util;

namespace LanveNor.Ui.Forms
{
	public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Refresh order: thumbnail labels, photo info panel, image, toolbar enabled state, then
		/// getPreInputImages(true). When subPictureBoxUpdateDirection is set, the image refresh
		/// runs with the two boxes' selected flags swapped.
		/// </summary>
		public void HandleListViewSelectionChanged (object? sender, EventArgs e)
		{
			// Callers interleave with the tree semaphore; this handler waits at most one second
			// for it before going on, and every exit path below releases it if it was taken.
			bool semaphoreAcquired = SemaphoreTree0.Wait (1000);	
			// A loupe lock leaves the whole display unchanged for this selection change.
			if (LoupeLockActive == true)
			{
				if (semaphoreAcquired) SemaphoreTree0.Release ();
				return;
			}

			if (ctmListView.subPictureBoxUpdateDirection == true)
			{	
				// With nothing selected the handler returns before any flag is flipped, so the
				// later restoring flip is never left unpaired.
				if (ctmListView.SelectedItems.Count == 0)
				{
					if (semaphoreAcquired) SemaphoreTree0.Release ();
					return;
				}	

				// Swap both flags so initImage treats the other picture box as the selected one.
				pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
				pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;								
			}
			
			UpdateMainItemInfo();

			((AppDelegate)UIApplication.SharedApplication.Delegate).UpdatePhotoInfoPanel(false);
            
			initImage ();	
			LanveNorUtility.Log ("end initImage");
			
			// The flag is read again here rather than cached, so the restoring flip depends on
			// subPictureBoxUpdateDirection still being true after initImage.
			if (ctmListView.subPictureBoxUpdateDirection == true)
			{
				pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
				pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;	
			}

			frmToolStripTop.UpdateEnabled (this);
			LanveNorUtility.Log ("end frmToolStripTop.UpdateEnabled");
						
			getPreInputImages (true);
			LanveNorUtility.Log ("end getPreInputImages");
									
			if (semaphoreAcquired) SemaphoreTree0.Release ();
			
		}

		/// <summary>
		/// With exactly one selected item, the upper label shows that item's info string and the
		/// lower label uses the single-image text key. With zero or several selected, the upper
		/// label is emptied and the multi-image key is used. Both cases pass the same size key.
		/// </summary>
		public void UpdateMainItemInfo ()
		{
			CtmListView.CtmListViewSelectedItemCollection ctmListViewSelectedItems = ctmListView.SelectedItems;
			if (ctmListViewSelectedItems.Count == 1)
			{
				lblThumbUpper.Text = FuncPhotoInfo.GetItemString (ctmListViewSelectedItems [0], false);	
				lblThumbBottom.Text = BusinessLogic.GetSelectedCountAndTotalSizeString (ctmListViewSelectedItems, "E_STR_THUMB_SEL_IMAGE_SINGLE", "E_STR_THUMB_SEL_IMAGE_SIZE");					
			}
			else
			{
				lblThumbUpper.Text = "";
				lblThumbBottom.Text = BusinessLogic.GetSelectedCountAndTotalSizeString (ctmListViewSelectedItems, "E_STR_THUMB_SEL_IMAGE_MULTI", "E_STR_THUMB_SEL_IMAGE_SIZE");
			}					
		}

		/// <summary>
		/// Redraws after item was rotated elsewhere. It does nothing for MainWin_Chg or before the
		/// first display. In single mode it redraws at once. In compare mode it makes item selected
		/// for a moment, redraws whichever box shows it and restores the selection. In sync compare
		/// mode it also awaits the matching rotation with the partner box's item selected.
		/// </summary>
		public async void UpdateReviewWindowRotate (CtmListViewItem item, Forms.ReviewWindow.enumRotateActionType eRotateActionType)
		{			
			if (eRotateActionType == ReviewWindow.enumRotateActionType.MainWin_Chg)
			{	
				return;
			}
			//アプリ起動してから何も表示していない場合
			if (m_eDispStatus == EDispSet.EF_1)
			{
				return;
			}
			
			// Reset before any of the redraw paths below, so each of them starts from the reset
			// size.
			item.ResetImageSize ();
			
  			//単体表示モード時はすぐに表示を更新できる
  			if (!ctmListView.isImageCompareMode)
  			{
  				initImage ();
  				return;
  			}
  			
	  		// Both are read before the selection changes below, so the original main item can be
	  		// restored afterwards.
	  		CtmListViewItem bfItem = GetCtmListViewMainItem ();	//回転させる前の内容を取り出す
	  		CtmListViewItem subItem = GetCtmListViewSubItem ();	//サブ画像をひっくり返す前の内容をとりだす
	  		bool exchangeFlag = false;
	  		
	  		//選択されていない画像は仮に選択状態に更新する
	  		if (item.Selected == false)
	  		{
	  			// exchangeFlag records a temporary selection swap. For example, if A is the
	  			// selected main item and unselected B was rotated, B becomes selected and A
	  			// deselected until the restore block after the redraw.
	  			exchangeFlag = true;
	  			// Every temporary selection change in this method goes through SelectedNonRefresh
	  			// rather than Selected.
	  			item.SelectedNonRefresh = true;
	  			
	  			if (bfItem != null)
	  			{
	  				bfItem.SelectedNonRefresh = false;
	  			}
	  		}
	  		
	  		// Only the box that displays item is redrawn. If item is in neither box, nothing is
	  		// redrawn here.
	  		if (pictureBoxMw.listViewItem == item)
	  		{

	  			if (pictureBoxMw.isSelectedPictureBox == true)
	  			{
	  				initImage ();	
	  			}
	  			else
	  			{
		  			// This box is not the selected one, so both flags are flipped for the duration
		  			// of initImage and then flipped back.
		  			pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
					pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;	
	  							
					initImage ();	
	
					pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
					pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;															  		
	  			}
	  		}
	  		else if (pictureBoxSubMw.listViewItem == item)
	  		{
	  			if (pictureBoxSubMw.isSelectedPictureBox == true)
	  			{
	  				initImage ();	
	  			}
	  			else
	  			{
		  			pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
					pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;	
	  							
					initImage ();	
	
					pictureBoxMw.isSelectedPictureBox = !pictureBoxMw.isSelectedPictureBox;
					pictureBoxSubMw.isSelectedPictureBox = !pictureBoxSubMw.isSelectedPictureBox;															  		
	  			}	
	  		}
	  		
			if (exchangeFlag == true)
			{
				item.SelectedNonRefresh = false;
				if (bfItem != null)
				{
					bfItem.SelectedNonRefresh = true;
				}
				// Cleared so the sync block below can reuse the flag for its own restore.
				exchangeFlag = false;
			}	
						
			//	並べて比較かつ同調表示、かつ回転されるのがMainかSub
			if ((m_imageCompareSyncMode == true)
			&& ((item == pictureBoxMw.listViewItem)
				|| (item == pictureBoxSubMw.listViewItem)))
			{
				// The rotated item is deselected for the partner rotation, and exchangeFlag
				// remembers to reselect it at the end.
				if (item.Selected == true)
				{
					exchangeFlag = true;
					item.SelectedNonRefresh = false;	
				}

				// Item is in the sub box here, so the main box's item becomes the only selected
				// one while the matching rotate call is awaited.
				if ((pictureBoxMw.listViewItem != null) && (item != pictureBoxMw.listViewItem))
				{
					if (pictureBoxMw.isSelectedPictureBox == false)
					{
						// HandleListViewSelectionChanged swaps the picture box flags while this is
						// true, so the partner box redraws as if it were selected.
						ctmListView.subPictureBoxUpdateDirection = true;
					}
					
					pictureBoxMw.listViewItem.SelectedNonRefresh = true;
					item.SelectedNonRefresh = false;
																	
					switch (eRotateActionType)
					{
						case ReviewWindow.enumRotateActionType.RevWin_Right:	
							await rightRotateFileFunc ();
							break;
							
						case ReviewWindow.enumRotateActionType.RevWin_Left:	
							await leftRotateFileFunc ();
							break;
															
						// Other action types rotate nothing in the partner box.
						default:
							break;
					}
	
					// Clears the direction and deselects the partner only when this method set the
					// direction above.
					if (ctmListView.subPictureBoxUpdateDirection == true)
					{
						ctmListView.subPictureBoxUpdateDirection = false;
						pictureBoxMw.listViewItem.SelectedNonRefresh = false;	
					}
				}
				else if ((pictureBoxSubMw.listViewItem != null) && (item != pictureBoxSubMw.listViewItem))
				{	
					if (pictureBoxSubMw.isSelectedPictureBox == false)
					{
						ctmListView.subPictureBoxUpdateDirection = true;
					}

					pictureBoxSubMw.listViewItem.SelectedNonRefresh = true;
	
					switch (eRotateActionType)
					{
						case ReviewWindow.enumRotateActionType.RevWin_Right:		
							await rightRotateFileFunc ();							
							break;
							
						case ReviewWindow.enumRotateActionType.RevWin_Left:	
							await leftRotateFileFunc ();							
							break;
															
						default:
							break;
					}
				
					if (ctmListView.subPictureBoxUpdateDirection == true)
					{
						ctmListView.subPictureBoxUpdateDirection = false;
						pictureBoxSubMw.listViewItem.SelectedNonRefresh = false;
					}
  				}	
  				
  				if (exchangeFlag == true)
				{
					item.SelectedNonRefresh = true;
				}
			}	
		}

		/// <summary>
		/// Does nothing before the first display. Otherwise it repositions the splitter, and
		/// resizes the scroll view frame only for the selected box when that box has no image.
		/// </summary>
		public void HandleListViewOnResize (object? sender, EventArgs e)
		{			
			if (m_eDispStatus == EDispSet.EF_1)
			{
				return;
			}
				
			setSplitterPositionOfQuickCheck ();
			
			if (pictureBoxMw.isSelectedPictureBox == true)
			{
				if (pictureBoxMw.Image == null)
				{
					pictureBoxMw.updatedScrollViewNoImageFrameSize ();
				}
			}
			else
			{
				if (pictureBoxSubMw.Image == null)
				{
					pictureBoxSubMw.updatedScrollViewNoImageFrameSize ();	
				}
			}
		}

		/// <summary>
		/// Shows the settings dialog; only retCode 0 starts a show. A running controller is
		/// cancelled, and the method waits for both fields to become null before it builds the item
		/// list. It then creates or reuses the controller and window, opens the window and starts
		/// the show.
		/// </summary>
		public async void SlideShow (NSObject sender)
		{	
			SlideShowSettingDialog dlg	= new SlideShowSettingDialog ();
			CtmModalWnd wndDlg = new CtmModalWnd (dlg);
			wndDlg.ParentWnd = Window;			
			await wndDlg.RunModal ();

			await Task.Delay(400);			
			
			if (dlg.retCode == 0)
			{
				if (m_slideShowController != null)
				{
					// Polls every 10 ms on a pool thread until the field is null.
					// HandleRequestedQuit is the code here that clears it. If the field is never
					// cleared, this await does not complete.
					await Task.Run (() => {
						m_slideShowController.WorkerCancel (null, null);
						while (m_slideShowController != null)
						{
							Thread.Sleep (10);
						}
						
					});
				}
					
				if (m_slideShowWindow != null)
				{
					await Task.Run (() => {
						while (m_slideShowWindow != null)
						{
							Thread.Sleep (10);
						}
					});
				}
					
				// Fills SafeItems, which the filter below matches by file name.
				ctmListView.CreateSafeItems ();
				
				List<CtmListViewItem> items = new List<CtmListViewItem> ();
				// PDFs are always included, movies always skipped, and other files kept only if a
				// SafeItems entry has the same FileName. For example, a.jpg, b.mov and c.pdf with
				// SafeItems {a.jpg} give [a.jpg, c.pdf].
				foreach (CtmListViewItem item in ctmListView.Items)
                {
	                if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.PDF)
	                {
						items.Add (item);
						continue;
	                }
	                
                    if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.MOVIE)
                    {
	                    continue;
                    }
                    
					foreach (CtmListViewItem safeItem in ctmListView.SafeItems) 
					{
						if (item.FileName == safeItem.FileName) 
						{
							items.Add (item);
							break;
						}
					}
				}                            	
						
				// With nothing to show, the method ends before any window is created.
				if (items.Count <= 0)
				{					
					return;
				}	
				
				if (m_slideShowController == null) 
				{
					m_slideShowController = new FullScreenViewController ();	
				}
				
				if (m_slideShowWindow == null) 
				{
					m_slideShowWindow = new FullScreenWindow ();
					// The controller reaches the window through this delegate. It is wired only
					// when a new window is created alongside the controller.
					m_slideShowController.ShowFullScreenWindowIfNeeded = new FullScreenViewController.ShowFullScreenWindowDelegate (m_slideShowWindow.ShowFullScreenWindowIfNeeded);
					m_slideShowWindow.viewController = m_slideShowController;
					// Wraps the slide show page in a new MAUI Window and forwards that window's
					// HandlerChanged to the page.
					new Window (m_slideShowWindow).HandlerChanged += m_slideShowWindow.WindowHandlerChanged;
				}
			
				m_slideShowController.items = items;
				m_slideShowController.Loop = dlg.Loop;
				m_slideShowController.DisplaySec = dlg.Duration;
				
				// The options dictionary is created once and then kept in the field.
				if (m_slideShowOptions == null) 
				{
					m_slideShowOptions = new NSMutableDictionary();
					m_slideShowOptions.SetValueForKey(new NSNumber(1), new NSString("NSFullScreenModeSetting"));
				}


				var vc = new UIViewController ();
				vc.View.BackgroundColor = UIColor.Red;
				var btn = new UIButton(new CoreGraphics.CGRect(100.0f, 100.0f, 200.0f, 20.0f));
				btn.BackgroundColor = UIColor.Blue;
				btn.TouchUpInside += (b, e) => {
					vc.DismissViewController(false, () =>{
														
						vc.Dispose ();
						vc = null;
					});
				};
				vc.Add(btn);
				
				// The window is opened before the transition style is set, the quit handler is
				// subscribed, the view becomes first responder and the show starts.
				Application.Current.OpenWindow (m_slideShowWindow.Window);
				m_slideShowController.TransitionStyle = dlg.TransitionStyle;
				m_slideShowController.View.RequestedQuit += HandleRequestedQuit;
				m_slideShowController.View.BecomeFirstResponder ();				
				m_slideShowController.StartSlideShow ();
			}
		}

		/// <summary>
		/// Tears down in order: unsubscribe, hide, dismiss, order out the native window if it
		/// resolves, close, then poll Closing every 10 ms. Only then are the fields nulled, which
		/// lets SlideShow's wait loops finish. The controller is disposed and a garbage collection
		/// follows.
		/// </summary>
		public async void HandleRequestedQuit (object? sender, EventArgs e)
		{			
			// Unsubscribed first so a repeated quit request cannot rerun teardown on fields that
			// are about to be nulled.
			m_slideShowController.View.RequestedQuit -= HandleRequestedQuit;
			m_slideShowController.View.Hidden = true;
			m_slideShowController.DismissViewController (false, null);	

			UIWindow? uiWindow = m_slideShowWindow.Window?.Handler?.PlatformView as UIWindow;

			if (uiWindow != null) {
				MacOSUtilsMgr.OrderOutWindow (uiWindow);
				
				await Task.Delay (10);	
			}
			
			Application.Current.CloseWindow (m_slideShowWindow.Window);
			
			while (m_slideShowWindow.Closing == false)
			{
				await Task.Delay (10);
			}
			
			m_slideShowWindow = null;	
			m_slideShowController.Dispose ();
			m_slideShowController = null;
			
			LanveNorUtility.garbageCollect ();
		}

		/// <summary>
		/// Only items not yet selected are assigned; items already selected are left untouched.
		/// </summary>
		public void SelectAllItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.Selected == false)
                {
                    item.Selected = true;
                }
            }
		}

		/// <summary>
		/// Replaces the selection with the marked items: marked items become selected and all
		/// others are deselected. SelectBWItems and SelectLockItems do the same with Mono and Lock.
		/// </summary>
		public void SelectMarkItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.Mark == true)
                {
                    if (item.Selected == false)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
		}

		public void SelectBWItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.Mono == true)
                {
                    if (item.Selected == false)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
		}

		public void SelectLockItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.Lock == true)
                {
                    if (item.Selected == false)
                    {
                        item.Selected = true;
                    }
                }
                else
                {
                    item.Selected = false;
                }
            }
		}

		/// <summary>
		/// Clears the selection by deselecting each currently selected item.
		/// </summary>
		public void SelectFreeItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (item.Selected == true)
                {
                    item.Selected = false;
                }
            }	
		}

		/// <summary>
		/// Assigns every item, so an all-selected list becomes empty and the reverse.
		/// </summary>
		public void SelectInvertItems (NSObject sender)
		{
			foreach (CtmListViewItem item in ctmListView.Items)
            {
                item.Selected = !item.Selected;
            }
		}

		private void LockFiles (NSObject sender)
		{
			lockFileFunc ();	
		}

		/// <summary>
		/// Returns when nothing is selected. When deleteFileFunc returns true in compare mode, it
		/// records the names of items still marked as main in resetMainPath and as sub in
		/// resetSubPath. An item with both flags goes only to resetMainPath because of the else-if.
		/// </summary>
		public async void Delete (NSObject sender)
		{
			if (ctmListView.SelectedItems == null || ctmListView.SelectedItems.Count <= 0)
			{
				return;
			}		

			if (await deleteFileFunc () && ctmListView.isImageCompareMode)
			{
				for (int i = 0; i < ctmListView.Items.Count; i++)
				{											
					if (ctmListView.Items [i].Selected == true)
					{
						resetMainPath.Add (ctmListView.Items [i].FileName);
					}
					else if (ctmListView.Items [i].SelectedSub == true)
					{
						resetSubPath.Add (ctmListView.Items [i].FileName);	
					}
				}
			}
		}

		/// <summary>
		/// Renames only the first selected item, so it reads SelectedItems[0] and needs at least
		/// one selection. If any selected item is open in a review window, an error box is shown
		/// instead. A dialog result of 0 rebuilds the list and filter.
		/// </summary>
		public async void RenameFile (NSObject sender)
		{			
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			await SemaphoreTree0.WaitAsync ();

			if (ctmListView.SelectedItems != null)
			{
				int fileNum = ctmListView.SelectedItems.Count;
			}

			bool findFlag = false;
			foreach (var item in ctmListView.SelectedItems) 
			{
				if (appDelegate.IsOpenInReviewWindow(item))
				{
					findFlag = true;
					break;	
				}
			}

			// The error path releases the semaphore and clears the pause flag in the same order as
			// the normal exit.
			if (findFlag)
			{
				MessageBoxDialogOK msgBox = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", StringTextEnums.E_STR_ERRMSG_OTHER_OPEN_FILE_OPERATION_IS_LIMITED.ToString (), null, false);
				msgBox.RunModal ();
				msgBox.Dispose ();
				
				SemaphoreTree0.Release ();
				appDelegate.PauseFileWatch = false;
				return;
			}
			
			string fname = ctmListView.SelectedItems [0].FileName;
						
			ThumbContextRenameDialog imgController = new ThumbContextRenameDialog (fname);
			CtmModalWnd wndDlg = new CtmModalWnd (imgController);
			wndDlg.ParentWnd = Window;			
			await wndDlg.RunModal ();	
			
			if (imgController.retCode == 0)
			{	
				UpdateDisplayItems (false);
				UpdateDisplayFilter ();
			}

			imgController = null;
			SemaphoreTree0.Release ();
			
			appDelegate.PauseFileWatch = false;
		}

		/// <summary>
		/// Batch rename. With a selection, only the selected files are listed and checked against
		/// review windows. With none, every item is used and checked. The metadata file is removed
		/// from the list in both cases before the dialog opens.
		/// </summary>
		public async void ChangeFileNames (NSObject sender)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			await SemaphoreTree0.WaitAsync ();

			if (ctmListView.SelectedItems != null)
			{
				int fileNum = ctmListView.SelectedItems.Count;
			}
			
			bool findFlag = false;
			List<string> sFileList;
			
			if (0 < ctmListView.SelectedItems.Count)
			{			
				foreach (var item in ctmListView.SelectedItems) 
				{
					if (appDelegate.IsOpenInReviewWindow(item))
					{
						findFlag = true;
						break;	
					}
				}
				
				sFileList = new List<string> ();
				foreach (var item in ctmListView.SelectedItems) 
				{					
					sFileList.Add (item.FileName);
				}
				
			}
			else
			{
				// There is no break here, so every item is checked; findFlag ends the same either
				// way.
				foreach (var item in ctmListView.Items) 
				{					
					if (appDelegate.IsOpenInReviewWindow(item))
					{
						findFlag = true;
					}	
				}
				sFileList = ctmListView.Items.Select (emp => emp.FileName).ToList ();				
			}
			
			//BRIREREL_metadataを除外
			sFileList.RemoveAll (s => s.Contains ("BRIREREL_metadata.xmp"));
			
			if (findFlag)
			{
				MessageBoxDialogOK msgBox = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", StringTextEnums.E_STR_ERRMSG_OTHER_OPEN_FILE_OPERATION_IS_LIMITED.ToString (), null, false);
				msgBox.RunModal ();
				msgBox.Dispose ();
				sFileList.Clear ();
				
				SemaphoreTree0.Release ();
				appDelegate.PauseFileWatch = false;
				return;
			}
			
			ThumbMenuFileRenameDialog imgController = new ThumbMenuFileRenameDialog (sFileList);
			if (imgController != null)
			{
				CtmModalWnd wndDlg = new CtmModalWnd (imgController);
				wndDlg.ParentWnd = Window;			
				await wndDlg.RunModal ();
	
				// Only a dialog result of 0 rebuilds the list and filter; the semaphore and pause
				// flag are released either way.
				if (imgController.retCode == 0)
				{
					UpdateDisplayItems (false);	
					UpdateDisplayFilter ();
				}
				imgController = null;
			}
			
			sFileList.Clear ();
			sFileList = null;
			SemaphoreTree0.Release ();
			appDelegate.PauseFileWatch = false;
		}	

		
		[Action ("whiteBalance:")]
		private void WhiteBalance (NSObject sender)
		{
			Console.WriteLine ("TODO MainWindowController.whiteBalance() in");
		}

		
		[Action ("colorMode:")]
		private void ColorMode (NSObject sender)
		{
			Console.WriteLine ("TODO MainWindowController.colorMode() in");
		}

		
		[Action ("noiseReduction:")]
		private void noiseReduction (NSObject sender)
		{
			Console.WriteLine ("TODO MainWindowController.noiseReduction() in");
		}

		/// <summary>
		/// Builds capability data with fixed white balance temperature values and derives default
		/// adjustment parameters from it. It opens the batch dialog with all items and the selected
		/// items from the same helper family. On a result of 0 it awaits the file update and
		/// rebuilds the list.
		/// </summary>
		public async void BatchSetting()
		{
			List<ClassDllCapabilityData> list = MainProcess.getInstance().clsDllCapabilityDataList;			
			ClassDllCapabilityData dllCapabilityData = new ClassDllCapabilityData ();
			if (dllCapabilityData == null)
			{
				return;
			}
			// Each value goes into slNum with slDen 1: step 10, max 12000, min 2000.
			// InitAdjustParam receives these below.
			dllCapabilityData.srWhiteBalanceTemperatureStep.slNum = 10;
			dllCapabilityData.srWhiteBalanceTemperatureStep.slDen = 1;
			dllCapabilityData.srWhiteBalanceTemperatureMax.slNum = 12000;
			dllCapabilityData.srWhiteBalanceTemperatureMax.slDen = 1;
			dllCapabilityData.srWhiteBalanceTemperatureMin.slNum = 2000;
			dllCapabilityData.srWhiteBalanceTemperatureMin.slDen = 1;
			
			//選択されているアイテムで毎回作る。DP2QとSFD対応後は選択状態以前に1個しか見ていないので必要ないが、暫定対処
			List<CtmListViewItem> ctmListViewItemList = GetCtmListViewAllX3xList(true, true);
			List<CtmListViewItem> ctmListViewItemSelectedList = GetCtmListViewSelectedX3xList(true);
			
			BatchSettingDialog batchController = new BatchSettingDialog (ctmListViewItemList, ctmListViewItemSelectedList);

			//ウインドウ開く前に設定しないと下のBeforeOpenedの中でエラーが出てしまうので、待つ
			await Task.Delay(100);

			ClassAdjustmentParameters adjustParams = new ClassAdjustmentParameters ();			
			BusinessLogic.InitAdjustParam(dllCapabilityData, adjustParams);
						
			// Capability data and parameters are assigned before RunModal, so the BeforeOpened
			// handler wired below can use them.
			batchController.CapabilityData = dllCapabilityData;
			batchController.AdjustParams = adjustParams;

			CtmModalWnd wndDlg = new CtmModalWnd (batchController);
			wndDlg.ParentWnd = Window;
			wndDlg.BeforeOpened += batchController.BatchSettingDialog_Opened;
			await wndDlg.RunModal ();
			
			if (batchController.retCode == 0)
			{					
				await batchController.FileUpdate (Window);				
				UpdateDisplayItems (false);
			}
		}

		
		/// <summary>
		/// Rate0 to rate5 each pass their own number, 0 to 5, to RateLabelFileFunc; Color0 to
		/// Color5 do the same with ColorLabelFileFunc.
		/// </summary>
		private void Rate0 (NSObject sender)
		{
			RateLabelFileFunc (0);
		}

		
		private void Rate1 (NSObject sender)
		{
			RateLabelFileFunc (1);			
		}

		
		private void Rate2 (NSObject sender)
		{
			RateLabelFileFunc (2);						
		}

		
		private void Rate3 (NSObject sender)
		{
			RateLabelFileFunc (3);					
		}

		
		private void rate4 (NSObject sender)
		{
			RateLabelFileFunc (4);					
		}

		
		[Action ("rate5:")]
		private void rate5 (NSObject sender)
		{
			RateLabelFileFunc (5);					
		}

		
		private void Color0 (NSObject sender)
		{
			ColorLabelFileFunc (0);					
		}

		
		private void Color1 (NSObject sender)
		{
			ColorLabelFileFunc (1);			
		}

		
		private void Color2 (NSObject sender)
		{
			ColorLabelFileFunc (2);			
		}

		
		private void Color3 (NSObject sender)
		{
			ColorLabelFileFunc (3);			
		}

		
		private void Color4 (NSObject sender)
		{
			ColorLabelFileFunc (4);			
		}

		
		private void Color5 (NSObject sender)
		{
			ColorLabelFileFunc (5);			
		}

		[Action ("color:")]
		private void Color_ (NSObject sender)
		{
			//note: action method not implemented		
		}
		
		[Action ("rate:")]
		private void Rate (NSObject sender)
		{
			//note: action method not implemented			
		}

		/// <summary>
		/// Tag 10 selects the thumbnail layout, 11 and 13 horizontal, and 12 and 14 vertical. Any
		/// other tag is ignored.
		/// </summary>
		public void DisplayThumbnailMode (int tag)
		{			
			switch (tag)
			{
				case 10: 
					HandleToggleDispThumb (E_DISP_THUMB_STATUS.E_DISP_THUMB);
					break;
					
				case 11:
				case 13:	
					HandleToggleDispThumb (E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL);				
					break;
					
				case 12:	
				case 14:	
					HandleToggleDispThumb (E_DISP_THUMB_STATUS.E_DISP_VERTICAL);
					break;
					
				default:
					break;
			}
		}
		
		/// <summary>
		/// Tags 1 to 4 map to the slider's minimum, a quarter of the range, half of the range and
		/// the maximum. With min 50 and max 250, tag 2 gives 50 + 200/4 = 100 and tag 3 gives 150.
		/// Any other tag keeps the minimum.
		/// </summary>
		public void ThumbnailSize (int tag)
		{
			CtmSlider2 slider = frmToolStripBottom.Slider ();
			float sliderValue = (float)slider.MinValue;
			
			switch (tag)
			{
				case 1:		// 小
					sliderValue = (float)slider.MinValue;					
				break;		
				case 2:		// 中
					sliderValue = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 4f);
					break;		
				case 3:		// 大
					sliderValue = (float)(slider.MinValue + (slider.MaxValue - slider.MinValue) / 2f);
					break;		
				case 4:		// 特大
					sliderValue = (float)slider.MaxValue;
					break;
			}
			
			// The slider and the thumbnail size are set to the same value, so the two stay in
			// step.
			slider.Value = sliderValue;
			UpdateThumbnailSize (sliderValue);
		}

		/// <summary>
		/// Acts only when the list button is off: it turns the button on and runs the toggle
		/// handler. When the button is already on, nothing happens.
		/// </summary>
		public void DisplayMode (NSObject sender)
		{
			CtmButton button = frmToolStripBottom.Button (CtmToolStrip.ECommands.BUTTONID_LIST);
			if (button.State == false)
			{
				button.State = true;
				HandleToggleRenderer (button, null);	
			}
		}
		
		public void DisplayExtension (NSObject sender)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			SemaphoreTree0.Wait ();
			
			SemaphoreTree0.Release ();
			appDelegate.PauseFileWatch = false;
		}

		public void DisplayProperties (NSObject sender)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			SemaphoreTree0.Wait ();

			SemaphoreTree0.Release ();
			appDelegate.PauseFileWatch = false;
		}

		/// <summary>
		/// Rebuilds only when the sort column changes. Choosing the current column again does not
		/// reverse the order; ToggleSortOrder does that.
		/// </summary>
		public void DisplayOrderBy (SortColumn tag)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			SemaphoreTree0.Wait ();

			if (m_displayOrder != tag)
			{
				m_displayOrder = tag;
				UpdateDisplayItems (false);
			}

			SemaphoreTree0.Release ();
			appDelegate.PauseFileWatch = false;
		}

		/// <summary>
		/// Flips between ascending and descending and rebuilds. Unlike DisplayOrderBy, it does not
		/// take SemaphoreTree0.
		/// </summary>
		public void ToggleSortOrder (NSObject sender)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;
			
			m_orderReverse = m_orderReverse == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
			UpdateDisplayItems (false);
			
			appDelegate.PauseFileWatch = false;
		}

		/// <summary>
		/// Any exception from the rebuild is shown in an error box. The finally block releases the
		/// semaphore whether or not it fails, then file watching resumes.
		/// </summary>
		public async void Refresh (NSObject sender)
		{
			AppDelegate appDelegate = ((AppDelegate)UIApplication.SharedApplication.Delegate);
			appDelegate.PauseFileWatch = true;

			await SemaphoreTree0.WaitAsync();
			
			try
			{
				UpdateDisplayItems (false);
			}
			catch (Exception ex)
			{
				MessageBoxDialogOK msgBox = new MessageBoxDialogOK ("E_STR_MSGDLG_ERROR", ex.Message, null, true);
				msgBox.RunModal ();
				msgBox.Dispose ();
			}
			finally
			{				
				SemaphoreTree0.Release ();
			}
			
			appDelegate.PauseFileWatch = false;
		}

		public CtmListView refCtmListView
		{
			get
			{
				return ctmListView;
			}
		}

		public CtmListView.CtmListViewItemCollection Items
		{
			get
			{
				return ctmListView.Items;	
			}
		}
		
		public List<CtmListViewItem> SafeItems 
		{ 
			get 
			{ 
				return ctmListView.SafeItems; 
			}
		}
		
		public CtmListView.CtmListViewSelectedItemCollection SelectedItems
		{
			get 
			{
				return ctmListView.SelectedItems; 
			}
		}
		
		/// <summary>
		/// Returns null for an empty list. With review windows open, it picks the first selected
		/// non-movie item, else the first selected item. With no selection, it picks the first
		/// non-movie item, else item 0. Without review windows, it picks the item at the first
		/// selection's Index, or item 0. For [mov, jpg] with no selection, that is jpg with review
		/// windows open and mov without.
		/// </summary>
		public CtmListViewItem GetCtmListViewOpenItem ()
		{
			if (ctmListView.Items.Count <= 0)
			{
				return null;
			}
			
			if (((AppDelegate)UIApplication.SharedApplication.Delegate).ReviewWindowCount > 0)
			{
				if (ctmListView.SelectedItems.Count > 0)
				{
					for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
					{
						if (ctmListView.SelectedItems [i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.MOVIE)
						{
							return ctmListView.SelectedItems [i];	
						}
					}
					return ctmListView.SelectedItems [0];	
				}
				else
				{
					for (int i = 0; i < ctmListView.Items.Count; i++)
					{
						if (ctmListView.Items [i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.MOVIE)
						{
							return ctmListView.Items [i];	
						}
					}
					return ctmListView.Items [0];	
				}
			}
			else
			{
				int index = 0;
				if (ctmListView.SelectedItems.Count > 0)
				{
					index = ctmListView.SelectedItems [0].Index;	
				}				
				return ctmListView.Items [index];
			}
		}
		
		/// <summary>
		/// Returns the first item in list order with Selected set, or null. GetCtmListViewSubItem
		/// does the same with SelectedSub.
		/// </summary>
		public CtmListViewItem GetCtmListViewMainItem ()
		{
			if (ctmListView.Items.Count <= 0)
			{
				return null;	
			}
			
			for (int i = 0; i < ctmListView.Items.Count; i++)
			{								
				if (ctmListView.Items [i].Selected == true)
				{
					return ctmListView.Items [i];		
				}			
			}	
			
			return null;
		}
		
		public CtmListViewItem GetCtmListViewSubItem ()
		{
			if (ctmListView.Items.Count <= 0)
			{
				return null;	
			}
			for (int i = 0; i < ctmListView.Items.Count; i++)
			{
				if (ctmListView.Items [i].SelectedSub == true)
				{
					return ctmListView.Items [i];	
				}	
			}
						
			return null;
		}
		
		/// <summary>
		/// Returns the item after the first selected one, or after item 0 when nothing is selected.
		/// For example, a first selection at Index 3 yields Items[4].
		/// </summary>
		public CtmListViewItem GetCtmListViewNextOpenItem ()
		{
			if (ctmListView.Items.Count <= 0)
			{
				return null;
			}
			
			IUIApplicationDelegate appDelegate = UIApplication.SharedApplication.Delegate;
			
			int index = 0;
			if (ctmListView.SelectedItems.Count > 0)
			{
				index = ctmListView.SelectedItems [0].Index;	
			}
			
			if (ctmListView.Items [index+1] != null)
			{
				return ctmListView.Items [index+1];	
			}
			
			return null;
		}
		
		/// <summary>
		/// Builds an Objective-C selector from the name and performs it on the app delegate with
		/// m_nsobj as the argument and zero delay. If the delegate does not respond to it, nothing
		/// happens.
		/// </summary>
		private void CallAppDelegate (string selector)
		{
			AppDelegate del = (AppDelegate)UIApplication.SharedApplication.Delegate;
            Selector s = new Selector(selector);
            
			if (del.RespondsToSelector(s)) 
			{				
				del.PerformSelector(s, m_nsobj, 0);
			}
		}		
	}
}
