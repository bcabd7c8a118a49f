/*
 * Keeps track of which review window is the active one and moves the shared adjust palettes and
 * guide palette over to it. The LastActive setter detaches the palettes from the window that was
 * active: it saves that window's frame, its guide state and its palette state. It then attaches
 * the palettes to the new window and loads that window's parameters into them. WindowDidBecomeKey
 * drives this when a window gains focus. UpdateIndex repositions or closes the window after the
 * image list changes, and timer-debounced display changes turn into edit-image requests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using Foundation;
using UIKit;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Switching windows is done in two phases: the old window is torn down first, then the new
		/// one is wired up. Assigning the current value again returns early, so nothing is saved or
		/// re-subscribed twice.
		/// </summary>
		public ReviewWindow LastActive
		{
			get
			{
				return m_lastActive;
			}
			set
			{
				if (m_lastActive == value)
				{
					return;
				}
				if (m_lastActive != null)
				{
					// The old frame goes into prevActiveFrame only when the window is neither
					// miniaturized, zoomed nor full screen. That way the stored frame is always a
					// normal window size. A negative style mask counts as not full screen.
					Boolean bMiniaturized = false;
					Boolean bZoomed = false;
					MacOSUtilsMgr.IsWindowMiniaturized(m_lastActive._uiw, ref bMiniaturized);
					MacOSUtilsMgr.IsWindowZoomed(m_lastActive._uiw, ref bZoomed);
					long windowStyleMask = MacOSUtilsMgr.GetWindowStyleMask(m_lastActive._uiw);
					Boolean bFullScreen = (windowStyleMask >= 0 && (windowStyleMask & 16384L) > 0);

					if ((bMiniaturized == false) && (bZoomed == false) && (bFullScreen == false))
					{
						prevActiveFrame = MacOSUtilsMgr.GetWindowFrame(m_lastActive._uiw);
					}
					// The old window's palette handlers are removed before this window's are
					// added. Without this, palette events would reach both windows. Removing a
					// freshly built EventHandler works because delegates compare equal by target
					// and method.
					m_AdjustPalette1Controller.MinusEqualAdjustParamChanged(m_lastActive.AdjustPaletteParamChanged);
					m_AdjustPalette2Controller.MinusEqualAdjustParamChanged(m_lastActive.AdjustPaletteParamChanged);
					m_AdjustPalette1Controller.CloseBoxClicked -= new EventHandler(m_lastActive.HandlePaletteCloseBoxClicked);
					m_AdjustPalette2Controller.CloseBoxClicked -= new EventHandler(m_lastActive.HandlePaletteCloseBoxClicked);
					m_Guide.CloseBoxClicked -= new EventHandler(m_lastActive.HandlePaletteCloseBoxClicked);
					m_AdjustPalette1Controller.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					m_AdjustPalette2Controller.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					m_Guide.PaletteDrop -= m_lastActive.HandlePaletteDrop;
					// Passing false detaches the old window's histogram warning handler from the
					// guide; the matching call with true comes at the end of the attach phase.
					m_Guide.SetHandleHistgramView(new EventHandler(m_lastActive.HandleChangeHistWarningImage), false);
					
					// The old window's guide parameters are reset and its palette layout is saved
					// before its palettes are undocked. This keeps the saved state from reflecting
					// the undocked layout.
					m_lastActive.resetGuideParam();
					m_lastActive.PalettesSave();
					m_lastActive.updateDockingPalette(false, false);
					// When no window takes over, the guide's original image and loupe flags are
					// cleared and pushed to the histogram and navigator, so they stop showing the
					// closed window's image.
					if (value == null)
					{
						m_lastActive.m_GuideCtlParam.orgImage = null;
						m_lastActive.m_GuideCtlParam.bLoupeMode = false;
						m_lastActive.m_GuideCtlParam.bLoupeLockMode = false;
						m_Guide.setGuideHistUpdate(m_lastActive.m_GuideCtlParam);
						m_Guide.setGuideNaviUpdate(m_lastActive.m_GuideCtlParam);
					}
				}

				m_lastActive = value;

				m_MP.reviewWindowInfoManagement.lastActiveWindowNo = this.ManageNumber;

				if (m_lastActive != null)
				{
					// Each panel of the five known types is tagged with this window's
					// ManageNumber. Panels of any other type are left as they are.
					foreach (CtmPalettePanel item in m_AdjustPalette1Controller.PanelControllers)
					{
						ColorModePanel item_LocageColorModePanel = item as ColorModePanel;
						if (item_LocageColorModePanel != null)
						{
							item_LocageColorModePanel.usWindowID = this.ManageNumber;
						}
						TotalAdjustPanel item_LocageTotalAdjustPanel = item as TotalAdjustPanel;
						if (item_LocageTotalAdjustPanel != null)
						{
							item_LocageTotalAdjustPanel.usWindowID = this.ManageNumber;
						}
						WhiteBalancePanel item_LocageWhiteBalancePanel = item as WhiteBalancePanel;
						if (item_LocageWhiteBalancePanel != null)
						{
							item_LocageWhiteBalancePanel.usWindowID = this.ManageNumber;
						}
						ColorAdjustPanel item_LocageColorAdjustPanel = item as ColorAdjustPanel;
						if (item_LocageColorAdjustPanel != null)
						{
							item_LocageColorAdjustPanel.usWindowID = this.ManageNumber;
						}
						ToneCurvePanel item_LocageToneCurvePanel = item as ToneCurvePanel;
						if (item_LocageToneCurvePanel != null)
						{
							item_LocageToneCurvePanel.usWindowID = this.ManageNumber;
						}
					}

					// Filter mode and adjust parameters are loaded into the palette before this
					// window's change handlers are attached.
					this.setFilterModeToPanel();

					this.ApplyAdjustParametersToAdjPalette();
					m_AdjustPalette1Controller.PlusEqualAdjustParamChanged(AdjustPaletteParamChanged);
					m_AdjustPalette2Controller.PlusEqualAdjustParamChanged(AdjustPaletteParamChanged);
					m_AdjustPalette1Controller.CloseBoxClicked += new EventHandler(HandlePaletteCloseBoxClicked);
					m_AdjustPalette2Controller.CloseBoxClicked += new EventHandler(HandlePaletteCloseBoxClicked);
					m_Guide.CloseBoxClicked += new EventHandler(HandlePaletteCloseBoxClicked);
					m_AdjustPalette1Controller.PaletteDrop += HandlePaletteDrop;
					m_AdjustPalette2Controller.PaletteDrop += HandlePaletteDrop;
					m_Guide.PaletteDrop += HandlePaletteDrop;

					setGuideParam();

					// The docking update's second argument is true only when the file type differs
					// from LastFileType, which is then updated. For example, two windows in a row
					// showing the same type pass false.
					this.PalettesRestore();
					if (m_item.imageFileInfoItem.imageFileInfo.FileType != LastFileType)
					{
						this.updateDockingPalette(true, true);
						LastFileType = m_item.imageFileInfoItem.imageFileInfo.FileType;
					}
					else
					{
						this.updateDockingPalette(true, false);
					}
					// Called with null event args to redo the picture frame layout for the newly
					// active window.
					this.HandlePictureFrameChanged(this, null);
					
					this.UpdatedPickerMode(false);
					((UIApplication.SharedApplication.Delegate)as AppDelegate).UpdatePhotoInfoPanel(true);
					m_Guide.GuideParam = m_GuideCtlParam;
					m_Guide.SetHandleHistgramView(new EventHandler(HandleChangeHistWarningImage), true);
				}

				// The histogram image is pushed only when this window really became active. When
				// value is another window or null, it is skipped.
				if (this == m_lastActive)
				{
					m_AdjustPalette1Controller.UpdateHistgramImage(m_pToneCurveHistogramData);
				}
			}
		}
		public bool LastActiveChangeingWhenWindowLoading { get; set; }
		public bool DisplayLoupeWarning { private get; set; }
		/// <summary>
		/// The flag and timer are cleared before the modal dialog runs, so a later
		/// WindowDidBecomeKey cannot schedule a second warning while this one is open.
		/// </summary>
		public void displayLoupeWarning(NSObject sender)
		{
			DisplayLoupeWarning = false;
			m_DisplayLoupeWarningTimer.Dispose();
			m_DisplayLoupeWarningTimer = null;
			MessageBoxDialogOK msgbox = new MessageBoxDialogOK("E_STR_MSGDLG_WARNING", "E_STR_MSGDLG_ERR_LOUPE_LOCK");
			msgbox.RunModal();
			msgbox.Dispose();
		}

		/// <summary>
		/// Sets a flag that WindowDidBecomeKey reads to refresh the tool controller's active
		/// matrix.
		/// </summary>
		public void CreateFromNewDocument()
		{
			bCreateFromNewDocument = true;
		}

		/// <summary>
		/// The AppDelegate can refuse the activation, in which case nothing changes. Otherwise this
		/// window becomes LastActive and its visible, undocked palettes are made floating. A
		/// pending loupe warning is shown through a one-shot timer firing after 0.2 seconds.
		/// Docking is updated last.
		/// </summary>
		public void WindowDidBecomeKey()
		{
			if (!(UIApplication.SharedApplication.Delegate as AppDelegate).OnActivateWindow(this))
			{
				return;
			}
			this.LastActive = this;
			for (int i = 0; i < m_OrderedPalettes.Count; i++)
			{
				// The guide palette uses m_bShowHideGuide, and every other palette uses
				// m_bShowHideAdjust. Only visible, undocked palettes that are not already floating
				// are changed.
				if ((m_OrderedPalettes[i].Window == m_Guide.Window ? m_bShowHideGuide : m_bShowHideAdjust) == true && m_OrderedPalettes[i].IsDocking == false && m_OrderedPalettes[i].FloatingPanel == false)
				{
					m_OrderedPalettes[i].FloatingPanel = true;
				}
			}
			if (DisplayLoupeWarning && m_DisplayLoupeWarningTimer == null)
			{
				m_DisplayLoupeWarningTimer = NSTimer.CreateScheduledTimer(0.2f, a =>
				{
					displayLoupeWarning(null);
				});
			}
			long windowStyleMask = MacOSUtilsMgr.GetWindowStyleMask(_uiw);
			Boolean bFullScreen = (windowStyleMask >= 0 && (windowStyleMask & 16384L) > 0);

			if (bFullScreen)
			{
				OnSizeChanged(null, null); //全画面モードから戻った時、ここでサイズを更新しておかないと、画像が小さくなった状態が再描画されない場合がある
			}
			this.updateDockingPalette(true, true);
			if (bCreateFromNewDocument)
			{
				this.rvToolController.ActiveMatrixChanged4RvToolCtrl();
			}
		}
		/// <summary>
		/// Static counterpart of the loop in WindowDidBecomeKey: it clears floating on the same set
		/// of palettes when the main window becomes key.
		/// </summary>
		public static void WillBecameKeyMainWindow()
		{
			for (int i = 0; i < m_OrderedPalettes.Count; i++)
			{
				if ((m_OrderedPalettes[i].Window == m_Guide.Window ? m_bShowHideGuide : m_bShowHideAdjust) == true && m_OrderedPalettes[i].IsDocking == false && m_OrderedPalettes[i].FloatingPanel == true)
				{
					m_OrderedPalettes[i].FloatingPanel = false;
				}
			}
		}
		/// <summary>
		/// The item must not be null, because the new subscription goes through it. The old item is
		/// unsubscribed first so its value changes stop reaching this window.
		/// </summary>
		public void updateCtmListViewItem(CtmListViewItem item)
		{
			if (m_item != null)
				m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(item_valueChanged);
			m_item = item;
			m_item.valueChanged += new CtmListViewItem.ValueChangedHandler(item_valueChanged);
		}
		/// <summary>
		/// Works on the window's deletion state. A deleted window is closed. A window marked
		/// NeedDelete moves to a neighbouring image or closes. A normal window gets its stepper
		/// position and count refreshed from safeItems.
		/// </summary>
		public void UpdateIndex(List<CtmListViewItem> safeItems)
		{
			CtmListViewItem update_item = m_item;
			// Duplicate images are not tied to the list, so the index is left untouched.
			if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage)
			{
				return;
			}
			CtmTextStepper ctmIdx = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
			if (m_eDeleted == DeleteState.Deleted)
			{
				UIWindow _nswin = Window?.Handler?.PlatformView as UIWindow;
				if (_nswin != null)
				{
					MacOSUtilsMgr.OrderOutWindow(_nswin);
				}
				if (_nswin != null)
				{
					MacOSUtilsMgr.PerformCloseWindow(_nswin);
				}
				return;
			}
			else if (m_eDeleted == DeleteState.NeedDelete)
			{
				int nNewFileIndex = -1;
				if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage)
				{
					return;
				}
				// The stepper is 1-based, so subtracting 1 gives the zero-based list position of
				// the deleted image.
				int fileIndex = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX).IntValue - 1;

				// The window closes if the list is empty or belongs to another directory than this
				// window's file. Only the first item's directory is compared.
				if (safeItems == null || safeItems.Count <= 0 || System.IO.Path.GetDirectoryName(m_item.FileName) != System.IO.Path.GetDirectoryName(safeItems[0].FileName))
				{
					m_eDeleted = DeleteState.Deleted;

					UIWindow _nswin = Window?.Handler?.PlatformView as UIWindow;
					if (_nswin != null)
					{
						MacOSUtilsMgr.OrderOutWindow(_nswin);
					}
					if (_nswin != null)
					{
						MacOSUtilsMgr.PerformCloseWindow(_nswin);
					}
				}
				else if ((int)ctmIdx.MaxValue == 1) // Image File が最後の一枚
				{
					m_eDeleted = DeleteState.Deleted;

					UIWindow _nswin = Window?.Handler?.PlatformView as UIWindow;
					if (_nswin != null)
					{
						MacOSUtilsMgr.OrderOutWindow(_nswin);
					}
					if (_nswin != null)
					{
						MacOSUtilsMgr.PerformCloseWindow(_nswin);
					}
				}
				else
				{
					// A replacement is searched forward from the deleted position for the first
					// item that is not CR2AND. If the position is past the end, the search runs
					// backward from the last item. For example, stepper 5 with 4 items left gives
					// fileIndex 4, so the search starts at index 3.
					if (fileIndex < safeItems.Count)
					{
						for (int i = fileIndex; i < safeItems.Count; i++)
						{
							if (safeItems[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.CR2AND)
							{
								nNewFileIndex = i;
								update_item = safeItems[nNewFileIndex];
								break;
							}
						}
					}
					else if (0 < safeItems.Count)
					{
						for (int i = safeItems.Count - 1; i >= 0; i--)
						{
							if (safeItems[i].imageFileInfoItem.imageFileInfo.FileType != EmFileType.CR2AND)
							{
								nNewFileIndex = i;
								update_item = safeItems[nNewFileIndex];
								break;
							}
						}

					}
					// When no non-CR2AND item exists, the window is closed.
					if (nNewFileIndex < 0)
					{
						UIWindow _nswin = Window?.Handler?.PlatformView as UIWindow;
						if (_nswin != null)
						{
							MacOSUtilsMgr.OrderOutWindow(_nswin);
						}
						if (_nswin != null)
						{
							MacOSUtilsMgr.PerformCloseWindow(_nswin);
							return;
						}
					}
					else
					{
						AppDelegate app = (UIApplication.SharedApplication.Delegate as AppDelegate);
						// An unreadable file gets one retry after a 1-second sleep, which blocks
						// the calling thread. If it is still unreadable, nothing is opened and the
						// method returns.
						if (BusinessLogic.canReadFile(update_item))
						{
							app.OpenDocumentItem(update_item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
							return; //以下処理不要
						}
						else
						{
							LanveNorUtility.Log("***** reload by UpdateIndex() still failed. So wait 1sec and retry", false);
							Thread.Sleep(1000);
							if (BusinessLogic.canReadFile(update_item))
							{
								app.OpenDocumentItem(update_item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
								return; //以下処理不要
							}
						}
					}
				}
				return;
			}
			else
			{
				// Normal path: the stepper is hidden for duplicates and shown otherwise.
				if (m_item.imageFileInfoItem.imageFileInfo.DuplicateImage)
				{
					ctmIdx.Hiddlen = true;
					return;
				}
				ctmIdx.Hiddlen = false;
				bool isListed = false;
				// An item counts as listed when its file name matches exactly. If it is not
				// listed, the window keeps a clone of its item and the stepper reads 1 of 1.
				foreach (CtmListViewItem item in safeItems)
				{
					if (item.FileName == m_item.FileName)
					{
						isListed = true;
					}
				}
				if (!isListed)
				{
					m_item = (CtmListViewItem)m_item.Clone();
					ctmIdx.IntValue = 1;
					ctmIdx.MaxValue = 1;
					return; //以下処理不要
				}
			}
			// Only reached for a listed item in the normal state. Only the first item's directory
			// is checked; if it differs, the loop stops at once and the stepper falls back to 1 of
			// 1.
			int index = 0;
			bool isSameDirectory = false;
			bool find = false;
			for (; index < safeItems.Count; index++)
			{
				if (index == 0)
				{
					String parentPath = NSUtility.StringByDeletingLastPathComponent(m_item.FileName);
					String safeItemsParentPath = NSUtility.StringByDeletingLastPathComponent(safeItems[index].FileName);
					if (parentPath != safeItemsParentPath)
					{
						break;
					}
					isSameDirectory = true;
				}
				if (safeItems[index].FileName == m_item.FileName)
				{
					find = true;
					this.updateCtmListViewItem(safeItems[index]);
					break;
				}
			}
			// For example, the item third in a same-directory list of 10 gives IntValue 3 and
			// MaxValue 10. If the file was not found in a same-directory list, IntValue is 1 while
			// MaxValue is the list count.
			ctmIdx.IntValue = find ? (index + 1) : 1;
			ctmIdx.MaxValue = isSameDirectory && safeItems.Count > 0 ? safeItems.Count : 1;

			// The panels are retagged with this window's number, and their remembered previous
			// values are cleared for the new image position.
			foreach (CtmPalettePanel item in m_AdjustPalette1Controller.PanelControllers)
			{
				ColorModePanel item_LocageColorModePanel = item as ColorModePanel;
				if (item_LocageColorModePanel != null)
				{
					item_LocageColorModePanel.usWindowID = this.ManageNumber;
					item_LocageColorModePanel.clearSliderValue();
				}
				TotalAdjustPanel item_LocageTotalAdjustPanel = item as TotalAdjustPanel;
				if (item_LocageTotalAdjustPanel != null)
				{
					item_LocageTotalAdjustPanel.usWindowID = this.ManageNumber;
					item_LocageTotalAdjustPanel.clearPrevValue();
				}
				WhiteBalancePanel item_LocageWhiteBalancePanel = item as WhiteBalancePanel;
				if (item_LocageWhiteBalancePanel != null)
				{
					item_LocageWhiteBalancePanel.usWindowID = this.ManageNumber;
					item_LocageWhiteBalancePanel.clearPrevValue();
				}
				ColorAdjustPanel item_LocageColorAdjustPanel = item as ColorAdjustPanel;
				if (item_LocageColorAdjustPanel != null)
				{
					item_LocageColorAdjustPanel.usWindowID = this.ManageNumber;
					item_LocageColorAdjustPanel.clearPrevColor();
				}
				ToneCurvePanel item_LocageToneCurvePanel = item as ToneCurvePanel;
				if (item_LocageToneCurvePanel != null)
				{
					item_LocageToneCurvePanel.usWindowID = this.ManageNumber;
					item_LocageToneCurvePanel.clearPrevStatus();
				}
			}
		}

		/// <summary>
		/// Becomes true once LoadShowHidePalettes has applied the saved preferences.
		/// </summary>
		public bool bLoadedPreference
		{
			get
			{
				return m_bLoadedPreference;
			}
		}

		public void LoadShowHidePalettes()
		{
			// Review Window 開上時に設定を反映
			if (RevWindowPreference.bOpenAdjustPalette1)
			{
				// Undock -> ShowHide の場合、Docking Set を Show 前に呼び出す必要がある。
				//   Set を先に行わないと、Set 内でも Show(Auto docking も無効)されてしまう。
				if (RevWindowPreference.bDockingAdjustPalette1 == false)
				{
					PaletteRestore(m_AdjustPalette1Controller, RevWindowPreference.bDockingAdjustPalette1, RevWindowPreference.bDockingAdjustPalette1Pos);
				}
				if (RevWindowPreference.bDockingAdjustPalette2 == false)
				{
					PaletteRestore(m_AdjustPalette2Controller, RevWindowPreference.bDockingAdjustPalette2, RevWindowPreference.bDockingAdjustPalette2Pos);
				}
				// Shows the adjust palettes by simulating a click on the toolbar button, after any
				// undocked position has been restored.
				frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_ADJPAL).PerformClick(this);
			}
			if (RevWindowPreference.bOpenDispGuidePalette)
			{
				// Undock -> ShowHide の場合、Docking Set を Show 前に呼び出す必要がある。
				//   Set を先に行わないと、Set 内でも Show(Auto docking も無効)されてしまう。
				if (RevWindowPreference.bDockingGuide == false)
				{
					PaletteRestore(m_Guide, RevWindowPreference.bDockingGuide, RevWindowPreference.bDockingGuidePos);
				}
				frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_GUIDE).PerformClick(this);
			}
			// Set even when neither palette was opened, which marks that the preferences have been
			// processed.
			m_bLoadedPreference = true;
		}

		// Close 時(show=false)、 Image Load EndCallback 受領時(show=true) の処理
		public void ForceShowHidePalettes(bool bShow)
		{
			// Only palettes whose show flag is on are touched. Docked palettes are skipped, and on
			// show only palettes that are currently hidden are ordered front.
			if (m_bShowHideAdjust)
			{
				if (bShow == true)
				{
					if (m_AdjustPalette1Controller.IsDocking == false && m_AdjustPalette1Controller.IsVisible == false)
					{
						m_AdjustPalette1Controller.Window_OrderFront(this);
					}
					if (m_AdjustPalette2Controller.IsDocking == false && m_AdjustPalette2Controller.IsVisible == false)
					{
						m_AdjustPalette2Controller.Window_OrderFront(this);
					}
				}
				else
				{
					if (m_AdjustPalette1Controller.IsDocking == false)
					{
						m_AdjustPalette1Controller.Window_OrderOut(this);
					}
					if (m_AdjustPalette2Controller.IsDocking == false)
					{
						m_AdjustPalette2Controller.Window_OrderOut(this);
					}
				}
			}
			if (m_bShowHideGuide)
			{
				if (bShow == true)
				{
					if (m_Guide.IsDocking == false && m_Guide.IsVisible == false)
					{
						m_Guide.Window_OrderFront(this);
					}
				}
				else
				{
					if (m_Guide.IsDocking == false)
					{
						m_Guide.Window_OrderOut(this);
					}
				}
			}
		}

		/// <summary>
		/// Acts as a debounce. Every display rect change restarts a 0.1-second timer, so a burst of
		/// changes produces one request. Changes are ignored while ImageZoom is null or an edit-end
		/// callback is running.
		/// </summary>
		private void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e)
		{
			if (ImageZoom == null)
			{
				return;
			}
			if (isRinningImageEditEndCallback)
			{
				return;
			}
			if (m_TimerMoveRequest != null)
			{
				m_TimerMoveRequest.Invalidate();
				m_TimerMoveRequest.Dispose();
				m_TimerMoveRequest = null;
			}
			// The timer repeats, but each tick invalidates it, so it fires only once.
			m_TimerMoveRequest = NSTimer.CreateRepeatingScheduledTimer(0.1, a =>
			{
				timerMoveRequest_Tick(m_nsobj);
			});
		}

		/// <summary>
		/// In picker mode, the click point is converted to picture coordinates. OriginXY_bak is
		/// used when OriginXY is negative. The point is then divided by the magnification,
		/// un-rotated, and shifted by half the size difference used for centering. Otherwise the
		/// viewbox move is requested unless the loupe is locked.
		/// </summary>
		private void timerMoveRequest_Tick(NSObject sender)
		{
			if (isPik == true)
			{
				Point point = pictureBox.ConvertPointFromView(OriginXY);
				if (OriginXY.X < 0 || OriginXY.Y < 0)
				{
					point = pictureBox.ConvertPointFromView(OriginXY_bak);
				}

				point.X /= pictureBox.Magnification;
				point.Y /= pictureBox.Magnification;
				// Rotate == 1 なので、point の X,Y を入れ替える
				Point temp = changeBasePoint2BeforeRotate(point, 1);

				Size injsonsize = m_ImageBaseSizeOffRotateOnAspect;
				Size _imageBaseSizeOffRotateOffAspect = m_ImageBaseSizeOffRotateOffAspect;
				// A nonzero binning size replaces the full base size. For example, a width of 6000
				// against an aspect width of 5000 gives moveX = 500.
				if (m_ImageBaseSizeBinning != Size.Zero)
				{
					_imageBaseSizeOffRotateOffAspect = m_ImageBaseSizeBinning;
				}

				int moveX = (int)(_imageBaseSizeOffRotateOffAspect.Width - injsonsize.Width) / 2; //左右のセンタリング
				int moveY = (int)(_imageBaseSizeOffRotateOffAspect.Height - injsonsize.Height) / 2; //上下のセンタリング

				Point request = new Point(temp.X + moveX, temp.Y + moveY);

				// The coordinates are cast to ushort, so the request carries 16-bit values.
				getEditImageRequestWithPicker(pictureBox.ePickerMode, (ushort)request.X, (ushort)request.Y);
				isPik = false;
			}
			else
			{
				if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.ELS_LOCKED)
				{
					getEditImageRequest(E_RPEventID.RPEVENTID_MOVE_VIEWBOX);
				}
			}
			if (m_TimerMoveRequest != null)
			{
				m_TimerMoveRequest.Invalidate();
				m_TimerMoveRequest.Dispose();
				m_TimerMoveRequest = null;
			}
		}
	}
}
