/*
 * Handles the main window's menu commands for list filtering, sorting, refresh, the Edit menu and
 * the File menu. Most click handlers pass a fixed enum value or number to shared MainWindow
 * helpers such as changeSelect, changeSort, rateFileFunc and labelFileFunc. Before the Edit and
 * File menus drop down, their opening handlers work out each item's Enabled state, and for Edit
 * its Checked state, from ctmListView and the Review Loupe lock flag, using FuncMenuEnable and
 * BusinessLogicMenu. The New Review (Color) and New Review (Mono) handlers first clear or set bit
 * 2 of one file's tag mark value, write it back through FileIOUtility and m_mainProcess, and then
 * open the review window. Failures in the review and frame check handlers are rethrown as
 * LanveNorException, with a file name attached where one is available.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        // [V6.8.7 改修] 転送画像モノクロ固定オン機能に対する拡張望ましい挙動改修 Start
        private void mOnlyMono_Click(object sender, EventArgs e)
        {
            // All four filter handlers send their value to changeSelect; they differ only in the
            // EListViewStateFilter value, and this one asks for items carrying the monochrome
            // state.
            changeSelect(EListViewStateFilter.E_ONLY_MONO);
            return;
        }

        /// <summary>
		/// メニューフィルター[Only NonMonochrome]ボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mOnlyNonMono_Click(object sender, EventArgs e)
		{
			// Uses the same changeSelect path as the monochrome filter but passes the opposite
			// value, keeping items without the monochrome state.
			changeSelect(EListViewStateFilter.E_ONLY_NONMONO);
			return;
		}

		/// <summary>
		/// メニューフィルター[Only Lock]ボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mOnlyLock_Click(object sender, EventArgs e)
		{
			// Passes the lock-only value to changeSelect, the same route the other filter items
			// take.
			changeSelect(EListViewStateFilter.E_ONLY_LOCK);
			return;
		}

		/// <summary>
		/// メニューフィルター[Only NonLock]ボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mOnlyNonLock_Click(object sender, EventArgs e)
		{
			// Passes the non-lock value to changeSelect, the opposite of the lock-only filter.
			changeSelect(EListViewStateFilter.E_ONLY_NONLOCK);
			return;
		}

		/// <summary>
		/// メニューFilterクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mFilter_Click(object sender, EventArgs e)
		{
			// Takes no filter value itself; the filter is chosen inside the dialog that
			// showFilterDialog opens.
			showFilterDialog();
			return;
		}

		/// <summary>
		/// Sort of Nameボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortOfName_Click(object sender, EventArgs e)
		{
			// Each sort menu item calls changeSort with its own EListViewSortMode. Sort direction
			// is not set here; changeSortInvert controls it separately.
			changeSort(EListViewSortMode.E_NAME);
			return;
		}

		/// <summary>
		/// Sort of Rateーボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortOfRate_Click(object sender, EventArgs e)
		{
			// Same path as the name sort, using the rate key.
			changeSort(EListViewSortMode.E_RATE);
			return;
		}

		/// <summary>
		/// Sort of Labelボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortOfLabel_Click(object sender, EventArgs e)
		{
			// Same path as the name sort, using the label key.
			changeSort(EListViewSortMode.E_LABEL);
			return;
		}

		/// <summary>
		/// Sort of Categoryボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortOfCategory_Click(object sender, EventArgs e)
		{
			// Same path as the name sort, using the category key.
			changeSort(EListViewSortMode.E_CATEGORY);
			return;
		}

		/// <summary>
		/// Sort of Sizeボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortofSize_Click(object sender, EventArgs e)
		{
			// Same path as the name sort, using the size key.
			changeSort(EListViewSortMode.E_SIZE);
			return;
		}

		/// <summary>
		/// Sort of Dateボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSortOfDate_Click(object sender, EventArgs e)
		{
			// Same path as the name sort, using the date key.
			changeSort(EListViewSortMode.E_DATE);
			return;
		}

		/// <summary>
		/// Sort invertボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void toolStripmChangeSortMode_Click(object sender, EventArgs e)
		{
			// Passes the menu item's Checked value as it stands when the click is handled as the
			// invert flag, so the direction follows the item's check state and is not toggled by
			// this code.
			changeSortInvert(this.toolStripmChangeSortMode.Checked);
			return;
		}

		/// <summary>
		/// 表示更新ボタンイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRefresh_Click(object sender, EventArgs e)
		{
			// Refresh has no arguments; updateLatestInformation decides what is reloaded.
			updateLatestInformation();
            return;
        }

        /// <summary>
        /// [Edit]メニューをドロップダウンメニュー表示する前に開くイベント。
        /// </summary>
        /// <param name="sender">イベント送信元オブジェクト。</param>
        /// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mEdit_DropDownOpening(object sender, EventArgs e)
        {
            // ドロップダウンメニューのGrayアウト設定

            // Mark display
            // Review Loupe Lock状態を取得する
            int iCountReviewMode = 0;
            // The lock flag returned here goes to every FuncMenuEnable and IsMainEditRate/Label
            // check below, so all Edit items are judged against one snapshot of the Review Loupe
            // lock state taken when the menu opens.
            bool bLockMode = GetReviewLoupeLock(ref iCountReviewMode);
            // The three select-by-state items (mark, monochrome, lock display) each make their own
            // check against the list view and lock flag, so any one of them can be greyed out
            // alone.
            mMarkDisplay.Enabled = FuncMenuEnable.IsMainEditSelMark(ctmListView, bLockMode);
            // Monochrome display
            mMonoDisplay.Enabled = FuncMenuEnable.IsMainEditSelMono(ctmListView, bLockMode);
            // Lock display
            mLockDisplay.Enabled = FuncMenuEnable.IsMainEditSelLock(ctmListView, bLockMode);
            // Reverse selection
            mRvsSelect.Enabled = FuncMenuEnable.IsMainEditSelInvert(ctmListView, bLockMode);
            // Unselect
            mUnSelect.Enabled = FuncMenuEnable.IsMainEditSelFree(ctmListView, bLockMode);
            // Rotation
            mRotateExec_R.Enabled = FuncMenuEnable.IsMainEditRotateR(ctmListView, bLockMode);
            // Right and left rotation are checked separately, so one can be enabled while the
            // other is not.
            mRotateExec_L.Enabled = FuncMenuEnable.IsMainEditRotateL(ctmListView, bLockMode);
            // Mark
            mMark.Enabled = FuncMenuEnable.IsMainEditMark(ctmListView, bLockMode);
            // Monochrome
            mMono.Enabled = FuncMenuEnable.IsMainEditMono(ctmListView, bLockMode);
            // Lock
            mLock.Enabled = FuncMenuEnable.IsMainEditLock(ctmListView, bLockMode);

            // Rate(1つでもenableステータスだったら[Rate]もenable)
			mRateOne.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateOne);
			// Each rate level uses the same check and passes its own enumEditMenuState value, so
			// levels are enabled one by one rather than as a group.
			mRateTwo.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateTwo);
			mRateThree.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateThree);
			mRateFour.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateFour);
			mRateFive.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateFive);
			mRateNone.Enabled = FuncMenuEnable.IsMainEditRate(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.RateNone);
            // The parent Rate item is enabled when at least one of its six children is enabled.
            // For example, if only Rate None passed its check, Rate still opens; if all six
            // failed, Rate is greyed out.
            mRate.Enabled = (mRateOne.Enabled || mRateTwo.Enabled || mRateThree.Enabled || mRateFour.Enabled || mRateFive.Enabled || mRateNone.Enabled);

            // Label(1つでもenableステータスだったら[Label]もenable)
			mLabelRed.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelRed);
			// Each label colour is checked on its own with its enumEditMenuState value, the same
			// way as the rate levels.
			mLabelYellow.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelYellow);
			mLabelGreen.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelGreen);
			mLabelBlue.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelBlue);
			mLabelPurple.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelPurple);
			mLabelNone.Enabled = FuncMenuEnable.IsMainEditLabel(ctmListView, bLockMode, BusinessLogicMenu.enumEditMenuState.LabelNone);
            // The parent Label item is enabled when any of its six colour or None children is
            // enabled, and disabled only when all six are off.
            mLabel.Enabled = (mLabelRed.Enabled || mLabelYellow.Enabled || mLabelGreen.Enabled || mLabelBlue.Enabled || mLabelPurple.Enabled || mLabelNone.Enabled);

            // While m_bComboActive is true, select-all and the clipboard-style items (delete,
            // copy, paste, cut) are turned off without asking FuncMenuEnable. Otherwise each gets
            // its own check, and Paste also passes CtmIsSFFFileCopy as a delegate to its check.
            if (m_bComboActive)
            {
                // コンボボックス操作中は無効
                mAllSelect.Enabled = !m_bComboActive;
                // Inside this branch m_bComboActive is true, so each of these assignments sets
                // Enabled to false.
                mDelete.Enabled = !m_bComboActive;
                mCopy.Enabled = !m_bComboActive;
                mPast.Enabled = !m_bComboActive;
                mCut.Enabled = !m_bComboActive;
            }
            else
            {
                // すべての選択
                mAllSelect.Enabled = FuncMenuEnable.IsMainEditSelAll(ctmListView, bLockMode);
                // Delete
                mDelete.Enabled = FuncMenuEnable.IsMainEditDelete(ctmListView, bLockMode);
                // Copy
                mCopy.Enabled = FuncMenuEnable.IsMainEditCopy(ctmListView, bLockMode);
                // Paste
                mPast.Enabled = FuncMenuEnable.IsMainEditPaste_SEPAREATE(ctmListView, bLockMode, new FuncMenuEnable.DelegateCkFunc1(CtmIsSFFFileCopy));
                // Cut
                mCut.Enabled = FuncMenuEnable.IsMainEditCut(ctmListView, bLockMode);
            }
            // Batch processing
            mBatchToolStripMenuItem.Enabled = FuncMenuEnable.IsMainEditBatch(ctmListView, bLockMode);
            

            // チェックマークの設定
            BusinessLogicMenu.MenuState menuStateCheck = BusinessLogicMenu.MenuState.EnableON;
			// Lock
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.Lock, mLock.Enabled);
			// Check marks are set after the Enabled values above, because GetEditMenuStatus
			// receives each item's freshly computed Enabled value. An item is checked only when
			// the returned status is EnableOFF.
			mLock.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			// Mark
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.Mark, mMark.Enabled);
			// Mark uses the same rule: checked only for an EnableOFF status, based on
			// mMark.Enabled as set above.
			mMark.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			// Mono
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.Mono, mMono.Enabled);
			// Monochrome follows the same EnableOFF rule, using mMono.Enabled.
			mMono.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			// Rate 
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateOne, mRateOne.Enabled);
			// Each rate level gets its own status call, so the check mark can appear on any level
			// whose status is EnableOFF, None included.
			mRateOne.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateTwo, mRateTwo.Enabled);
			// Rate two: checked for EnableOFF, with mRateTwo.Enabled passed in.
			mRateTwo.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateThree, mRateThree.Enabled);
			// Rate three: same rule, using mRateThree.Enabled.
			mRateThree.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateFour, mRateFour.Enabled);
			// Rate four: same rule, using mRateFour.Enabled.
			mRateFour.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateFive, mRateFive.Enabled);
			// Rate five: same rule, using mRateFive.Enabled.
			mRateFive.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.RateNone, mRateNone.Enabled);
			// Rate None is handled like the numbered levels.
			mRateNone.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			// Label
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelRed, mLabelRed.Enabled);
			// Label colours follow the rate pattern: one status call per colour, each checked only
			// for EnableOFF.
			mLabelRed.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelYellow, mLabelYellow.Enabled);
			// Yellow: same rule, using mLabelYellow.Enabled.
			mLabelYellow.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelGreen, mLabelGreen.Enabled);
			// Green: same rule, using mLabelGreen.Enabled.
			mLabelGreen.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelBlue, mLabelBlue.Enabled);
			// Blue: same rule, using mLabelBlue.Enabled.
			mLabelBlue.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelPurple, mLabelPurple.Enabled);
			// Purple: same rule, using mLabelPurple.Enabled.
			mLabelPurple.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);
			menuStateCheck = BusinessLogicMenu.GetEditMenuStatus(ctmListView, BusinessLogicMenu.enumEditMenuState.LabelNone, mLabelNone.Enabled);
            // Label None is handled like the colours.
            mLabelNone.Checked = (menuStateCheck == BusinessLogicMenu.MenuState.EnableOFF);           
        }

        /// <summary>
        /// [すべての選択]メニューをクリックしたイベント。
        /// </summary>
        /// <param name="sender">イベント送信元オブジェクト。</param>
        /// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mAllSelect_Click(object sender, EventArgs e)
        {
            // この順番で行わないと、選択が解除される
            ctmListView.Focus();
			// Only clears the focused item when one exists; doing this before SelectAll is part of
			// the order the comment above asks for.
			if (null != ctmListView.Items.FocusedItem)
            {
                ctmListView.Items.FocusedItem = null;
			}
			// SelectAll runs after focus and after the focused item is cleared; SelectAll itself
			// decides which items get selected.
			ctmListView.SelectAll();
			// Unlike the other selection handlers in this file, select-all calls MainWindowUpdate
			// afterwards to refresh the main window from the new selection.
			MainWindowUpdate();
        }

        /// <summary>
		/// マーク表示の画像すべて選択クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mMarkDisplay_Click(object sender, EventArgs e)
        {
			// この順番で行わないと、選択が解除される
			ctmListView.Focus();
            // Selecting by mark state is left to the list view; the handler only makes sure the
            // list has focus first.
            ctmListView.SelectAllMarkImage();
        }

        /// <summary>
		/// モノクロ表示の画像すべて選択クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mMonoDisplay_Click(object sender, EventArgs e)
        {
			// この順番で行わないと、選択が解除される
			ctmListView.Focus();
            // Same pattern as the mark display item, selecting by monochrome state.
            ctmListView.SelectAllMarkMonochrome();
        }

        /// <summary>
		/// ロック表示の画像すべて選択クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLockDisplay_Click(object sender, EventArgs e)
        {
			// この順番で行わないと、選択が解除される
			ctmListView.Focus();
            // Same pattern as the mark display item, selecting by lock state.
            ctmListView.SelectAllMarkLock();
        }

        /// <summary>
		/// 選択解除クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mUnSelect_Click(object sender, EventArgs e)
        {
			// この順番で行わないと、選択が解除される
			ctmListView.Focus();
            // Clearing the selection also happens after Focus, following the order given in the
            // comment above.
            ctmListView.ClearSelection();
        }

        /// <summary>
		/// 選択反転クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRvsSelect_Click(object sender, EventArgs e)
        {
			// この順番で行わないと、選択が解除される
			ctmListView.Focus();
            // Inverting is done inside the list view after it takes focus; no window update
            // follows here.
            ctmListView.InvertSelection();
        }

        /// <summary>
		/// 右回転クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRotateExec_R_Click(object sender, EventArgs e)
        {
			// Both rotation handlers pass true to their rotate helper; the direction is set by
			// which helper is called.
			rightRotateFileFunc(true);
        }

        /// <summary>
		/// 左回転クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRotateExec_L_Click(object sender, EventArgs e)
        {
			// Mirrors right rotation, calling the left helper with the same true argument.
			leftRotateFileFunc(true);
        }

        /// <summary>
		/// Markクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mMark_Click(object sender, EventArgs e)
        {
			// Takes no argument; markFileFunc decides how the mark is applied to the current
			// items.
			markFileFunc();
        }

        /// <summary>
		/// Monochromeクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mMono_Click(object sender, EventArgs e)
        {
			// Takes no argument; monoFileFunc decides how the monochrome state is applied.
			monoFileFunc();
        }

        /// <summary>
		/// Lockクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLock_Click(object sender, EventArgs e)
        {
			// Takes no argument; lockFileFunc decides how the lock state is applied.
			lockFileFunc();
        }

        /// <summary>
		/// Rate 1 クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateOne_Click(object sender, EventArgs e)
        {
			// Rate menu items map to 1 through 5 in order, with 0 used for None.
			rateFileFunc(1);
        }

        /// <summary>
		/// Rate 2 クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateTwo_Click(object sender, EventArgs e)
        {
			// Rate two passes 2 to the shared rate helper.
			rateFileFunc(2);
        }

        /// <summary>
		/// Rate 3 クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateThree_Click(object sender, EventArgs e)
        {
			// Rate three passes 3.
			rateFileFunc(3);
        }

        /// <summary>
		/// Rate 4 クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateFour_Click(object sender, EventArgs e)
        {
			// Rate four passes 4.
			rateFileFunc(4);
        }

        /// <summary>
		/// Rate 5 クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateFive_Click(object sender, EventArgs e)
        {
			// Rate five passes 5.
			rateFileFunc(5);
        }

        /// <summary>
		/// Rate None クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mRateNone_Click(object sender, EventArgs e)
        {
			// Rate None passes 0 rather than a separate call, so rateFileFunc must treat 0 as no
			// rating.
			rateFileFunc(0);
        }

        /// <summary>
		/// 赤のラベルクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelRed_Click(object sender, EventArgs e)
        {
			// Label numbers follow the menu order: red 1, yellow 2, green 3, blue 4, purple 5, and
			// None 0.
			labelFileFunc(1);
        }

        /// <summary>
		/// 黄のラベルクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelYellow_Click(object sender, EventArgs e)
        {
			// Yellow passes 2 to the shared label helper.
			labelFileFunc(2);
        }

        /// <summary>
		/// 緑のラベルクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelGreen_Click(object sender, EventArgs e)
        {
			// Green passes 3.
			labelFileFunc(3);
        }

        /// <summary>
		/// 青のラベルクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelBlue_Click(object sender, EventArgs e)
        {
			// Blue passes 4.
			labelFileFunc(4);
        }

        /// <summary>
		/// 紫のラベルクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelPurple_Click(object sender, EventArgs e)
        {
			// Purple passes 5.
			labelFileFunc(5);
        }

        /// <summary>
		/// Label  None クリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mLabelNone_Click(object sender, EventArgs e)
        {
			// Label None passes 0 to the same helper as the colours.
			labelFileFunc(0);
        }

        /// <summary>
		/// Deleteクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mDelete_Click(object sender, EventArgs e)
        {
			// Deletion is left entirely to deleteFileFunc; whether it is allowed was already
			// decided when the Edit menu opened.
			deleteFileFunc();
        }

        /// <summary>
		/// Copyクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mCopy_Click(object sender, EventArgs e)
        {
            // Copy is left to copyFileFunc.
            copyFileFunc();
        }

        /// <summary>
		/// Pasteクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mPast_Click(object sender, EventArgs e)
        {
			// Paste is left to pastFileFunc; its Enabled state came from the separate paste check
			// that uses CtmIsSFFFileCopy.
			pastFileFunc();
        }

        /// <summary>
		/// Cutクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mCut_Click(object sender, EventArgs e)
        {
			// Cut is left to cutFileFunc.
			cutFileFunc();
        }

        /// <summary>
        /// 「File」ドロップダウンメニューが開く直前のイベント。
        /// </summary>
        /// <param name="sender">イベント送信元オブジェクト。</param>
        /// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mFile_DropDownOpening(object sender, EventArgs e)
        {
            // ドロップダウンメニューのGrayアウト設定

            // Review Loupe Lock状態を取得する
            int iReviewColorCount = 0;
            // This GetReviewLoupeLock call fills three counters by reference. The colour count
            // goes to both the New Review and New FrameCheck checks, while the mono and all counts
            // go only to New Review.
            int iReviewMonoCount = 0;
			int iAllCount = 0;
			// As in the Edit menu, the one lock flag returned here is shared by every File item
			// check below.
			bool bLockMode = GetReviewLoupeLock(ref iReviewColorCount, ref iReviewMonoCount, ref iAllCount);
			// NEW Review(Color)
            mNewReviewColor.Enabled = FuncMenuEnable.IsMainFileOpenColor(ctmListView, bLockMode);
            // NEW Review(Mono)
			mNewReviewMono.Enabled = FuncMenuEnable.IsMainFileOpenMono(ctmListView, bLockMode);
            // NEW Review
            mNewReview.Enabled = FuncMenuEnable.IsMainFileOpenNew_SEPARATE(ctmListView, bLockMode, iReviewColorCount, iReviewMonoCount, iAllCount);
            // NEW FrameCheck
            mNewFrameCheck.Enabled = FuncMenuEnable.IsMainFileOpenFrameCheck(ctmListView, bLockMode, iReviewColorCount);

			// Rename
            mAllRename.Enabled = FuncMenuEnable.IsMainFileRename(ctmListView, bLockMode);
			// raw conversion
			mSaveData.Enabled = FuncMenuEnable.IsMainFileSave(ctmListView, bLockMode);
			// extraction of Jpeg
			mJpeg.Enabled = FuncMenuEnable.IsMainFileExtractJpeg(ctmListView, bLockMode);
			// Photo Info(&Copyright)
			mInfo.Enabled = FuncMenuEnable.IsMainFilePhotoInfo(ctmListView, bLockMode);

			// Printレイアウトモード：ノーマルプリント,インデックスプリント,1/Nプリント
			// Printer Setting
			mPrinterSetting.Enabled = FuncMenuEnable.IsMainFilePrinterSetting(ctmListView, bLockMode);
			// Print
			mPrint.Enabled = FuncMenuEnable.IsMainFilePrint(ctmListView, bLockMode);

			// Trace operation
			mSlide.Enabled = FuncMenuEnable.IsMainFileSlideShow(ctmListView, bLockMode);

			// Preference
			mPreference.Enabled = FuncMenuEnable.IsMainFilePreferenseSetting(ctmListView, bLockMode);
			// Exit
			mExit.Enabled = FuncMenuEnable.IsMainFileTerminate(ctmListView, bLockMode);
        }

        /// <summary>
		/// [NEW Review(Color)]メニューがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mNewReviewColor_Click(object sender, EventArgs e)
        {
            // Everything up to opening the review window is inside the try, so a failure while
            // writing the mark is reported through the same LanveNorException path as a failure in
            // the review window.
            try
            {
                // Starts at 0 and is replaced by the value getFileTagMarkValue reads, so the bit
                // change below applies to the file's current marks.
                uint marksWrt = 0;
                // The no-selection branch runs only when there is neither a focused item nor a
                // selection. With a focused item and an empty selection, the else branch loops
                // over no items, and no mark is changed.
                if (null == ctmListView.Items.FocusedItem && ctmListView.SelectedItems.Count == 0)
                {
                    // 何も選択されていない場合、一番最初の対象ファイルを対象とする
                    foreach (CtmListViewItem tgtFocusItem in ctmListView.Items)
                    {
                        // Picks the first item in list order whose FileType is DNG or FOVb; the
                        // break below ends the loop at that item.
                        if (tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                        {
                            // カラー表示優先に合わせて、除外条件は、必ず[tgtFocusItem.Mono]を設定する
                            if (FileIOUtility.getFileTagMarkValue(tgtFocusItem.imageFileInfoItem.imageFileInfo, ref marksWrt))
                            {
                                // Clears bit value 2 and keeps the other mark bits. For example, 7
                                // (binary 111) becomes 5 (101); a value that is already 5 stays 5.
                                marksWrt &= ~2u;
                                // Sets the list item's Mono flag to false, matching the cleared
                                // bit.
                                tgtFocusItem.Mono = false;
                                // When the returned tag ID is EmTagID.NON, no Ifd is built and
                                // m_mainProcess does not update the header.
                                EmTagID tag_id = FileIOUtility.setFileTagMarkValue(tgtFocusItem.imageFileInfoItem.imageFileInfo, marksWrt);
                                if (tag_id != EmTagID.NON)
                                {
                                    // setIfdTagHead builds an Ifd from the tag ID and the new mark
                                    // value, and m_mainProcess then applies it to the file's image
                                    // header information.
                                    Ifd ifd = setIfdTagHead((uint)tag_id, marksWrt);
                                    // 修正後のデータを元に、画像情報を更新して、ヘッダの情報を更新する
                                    m_mainProcess.setImageHeaderInfo(tgtFocusItem.imageFileInfoItem.imageFileInfo, ifd);
                                }
                            }
                            // The break sits outside the mark read, so the scan stops at the first
                            // DNG or FOVb item even if its marks could not be read, and at most
                            // one file changes.
                            break;
                        }
                    }
                }
                else
                {
                    // DNGファイルで、かつ、モノクロマークが入っていないファイルを対象とする
                    CtmListViewItem enableItem = null;
                    // Selected items are checked in collection order, and the first one that
                    // passes either capability check becomes the target.
                    foreach (CtmListViewItem tgtFocusItem in ctmListView.SelectedItems)
                    {
                        // The item qualifies through IsX3FExistAndCapability or
                        // IsDNGProcess6ExistAndCapability; the extra arguments are passed as true
                        // in both calls.
                        if (BusinessLogicMenu.IsX3FExistAndCapability(tgtFocusItem, true) ||
                            BusinessLogicMenu.IsDNGProcess6ExistAndCapability(tgtFocusItem, true, true))
                        {
                            enableItem = tgtFocusItem;
                            break;
                        }
                    }

                    // enableItem stays null when no selected item qualifies. Then nothing is
                    // written, but the review window still opens below.
                    if (enableItem != null && FileIOUtility.getFileTagMarkValue(enableItem.imageFileInfoItem.imageFileInfo, ref marksWrt))
                    {
                        // Same bit clear as in the no-selection branch; for example, 6 (110)
                        // becomes 4 (100).
                        marksWrt &= ~2u;
                        enableItem.Mono = false;
                        EmTagID tag_id = FileIOUtility.setFileTagMarkValue(enableItem.imageFileInfoItem.imageFileInfo, marksWrt);
                        if (tag_id != EmTagID.NON)
                        {
                            // Built only when setFileTagMarkValue returned a real tag ID, just as
                            // in the no-selection branch.
                            Ifd ifd = setIfdTagHead((uint)tag_id, marksWrt);
                            // 修正後のデータを元に、画像情報を更新して、ヘッダの情報を更新する
                            m_mainProcess.setImageHeaderInfo(enableItem.imageFileInfoItem.imageFileInfo, ifd);
                        }
                    }
                }
                // Runs after any mark change, and also when no item qualified. It passes false,
                // where New Review passes true.
                runReviewWindow(false,null);  // Review起動
            }
            catch (LanveNorException spe)
            {
                // ファイル名を設定して再スローする
                spe.strFileName = ctmListView.Items.FocusedItem.FileName;
                // The focused item's file name is attached and the window reference cleared before
                // the same exception is thrown again.
                spe.oWindow = null;
                throw spe;
            }
            catch (Exception newEx)
            {
                // 発生した例外をLanveNorExceptionでラップしてスローする
                //（stackTraceはスローされた場所になる）
                // ファイル名設定、Windowオブジェクト設定
                LanveNorException.throwDortanexException(newEx, ctmListView.Items.FocusedItem.FileName, null);
            }
        }

        /// <summary>
		/// [NEW Review(Mono)]メニューがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mNewReviewMono_Click(object sender, EventArgs e)
        {
            // Same structure as the colour handler, except that bit 2 is set instead of cleared
            // and an extra dispose step can run before the review opens.
            try
            {
                uint marksWrt = 0;
                // Same branch rule as the colour handler: this branch runs only when there is
                // neither focus nor a selection.
                if (null == ctmListView.Items.FocusedItem && ctmListView.SelectedItems.Count == 0)
                {
                    // 何も選択されていない場合、一番最初の対象ファイルを対象とする
                    foreach (CtmListViewItem tgtFocusItem in ctmListView.Items)
                    {
                        // Same DNG or FOVb file-type test as the colour handler; the first match
                        // in list order is the target.
                        if (tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                        {
                            // モノクロ表示優先に合わせて、除外条件は、必ず[!tgtFocusItem.Mono]を設定する
                            if (FileIOUtility.getFileTagMarkValue(tgtFocusItem.imageFileInfoItem.imageFileInfo, ref marksWrt))
                            {
                                // Sets bit value 2 and keeps the other mark bits. For example, 5
                                // (101) becomes 7 (111); a value that already has the bit stays
                                // the same.
                                marksWrt |= 2u;
                                // Sets the list item's Mono flag to true, matching the set bit.
                                tgtFocusItem.Mono = true;
                                EmTagID tag_id = FileIOUtility.setFileTagMarkValue(tgtFocusItem.imageFileInfoItem.imageFileInfo, marksWrt);
                                if (tag_id != EmTagID.NON)
                                {
                                    // Same header update as the colour path, using the mark value
                                    // with bit 2 set.
                                    Ifd ifd = setIfdTagHead((uint)tag_id, marksWrt);
                                    // 修正後のデータを元に、画像情報を更新して、ヘッダの情報を更新する
                                    m_mainProcess.setImageHeaderInfo(tgtFocusItem.imageFileInfoItem.imageFileInfo, ifd);
                                }
                            }
                            // Same break placement as the colour handler: one file at most,
                            // whether or not the read succeeded.
                            break;
                        }
                    }
                }
                else
                {
                    // DNGファイルで、かつ、モノクロマークが入っていないファイルを対象とする
                    CtmListViewItem enableItem = null;
                    // Same scan as the colour handler, except that the X3F test is
                    // IsX3fMonocromeAndCapability, so X3F items must also pass the monochrome
                    // check.
                    foreach (CtmListViewItem tgtFocusItem in ctmListView.SelectedItems)
                    {
                        // モノクロトーンが「なし」の場合は、モノクロマークをつけられない
                        if (BusinessLogicMenu.IsX3fMonocromeAndCapability(tgtFocusItem, true) ||
                            BusinessLogicMenu.IsDNGProcess6ExistAndCapability(tgtFocusItem, true, true))
                        {
                            enableItem = tgtFocusItem;
                            break;
                        }
                    }

                    // If no selected item qualifies, nothing is written, but the dispose step and
                    // the review launch below still run.
                    if (enableItem != null && FileIOUtility.getFileTagMarkValue(enableItem.imageFileInfoItem.imageFileInfo, ref marksWrt))
                    {
                        // Same bit set as the no-selection branch, for example 4 (100) becomes 6
                        // (110).
                        marksWrt |= 2u;
                        enableItem.Mono = true;
                        EmTagID tag_id = FileIOUtility.setFileTagMarkValue(enableItem.imageFileInfoItem.imageFileInfo, marksWrt);
                        if (tag_id != EmTagID.NON)
                        {
                            Ifd ifd = setIfdTagHead((uint)tag_id, marksWrt);
                            // 修正後のデータを元に、画像情報を更新して、ヘッダの情報を更新する
                            m_mainProcess.setImageHeaderInfo(enableItem.imageFileInfoItem.imageFileInfo, ifd);
                        }
                    }
                }
                // The dispose step is considered only when an item has focus; with no focus the
                // handler goes straight to the review launch.
                if (null != ctmListView.Items.FocusedItem)
                {
                    // Only a focused FOVb item triggers runReviewWindowDisposed(2) before the
                    // review opens; the colour handler has no such step.
                    if (ctmListView.Items.FocusedItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        // X3F(2.3)の場合は、Dispose(2)に加え、
                        // Review起動
                        runReviewWindowDisposed(2);
                    }
                }
                // Opens the review with false, the same as the colour handler, after the mark
                // write and the optional dispose.
                runReviewWindow(false,null);  // Review起動
            }
            catch (LanveNorException spe)
            {
                // ファイル名を設定して再スローする
                spe.strFileName = ctmListView.Items.FocusedItem.FileName;
                // Same rethrow as the colour handler: the focused file name is attached and the
                // window reference cleared.
                spe.oWindow = null;
                throw spe;
            }
            catch (Exception newEx)
            {
                // 発生した例外をLanveNorExceptionでラップしてスローする
                //（stackTraceはスローされた場所になる）
                // ファイル名設定、Windowオブジェクト設定
                LanveNorException.throwDortanexException(newEx, ctmListView.Items.FocusedItem.FileName, null);
            }
        }

        /// <summary>
		/// [NEW Review]メニューがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mNewReview_Click(object sender, EventArgs e)
        {
            try
            {
			    // Opens the review with true and does not read or change any file marks first.
			    runReviewWindow(true,null);  // Review起動
            }
            catch (LanveNorException spe)
            {
                // A LanveNorException passes through unchanged; any other exception is wrapped
                // with a null file name, because this handler works with no specific item.
                throw spe;
            }
            catch (Exception newEx)
            {
                // 発生した例外をLanveNorExceptionでラップしてスローする
                //（stackTraceはスローされた場所になる）
                // ファイル名設定、Windowオブジェクト設定
                LanveNorException.throwDortanexException(newEx, null, null);
            }
		}

        /// <summary>
		/// [NEW FrameCheck]メニューがクリックされた時に発生するイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mNewFrameCheck_Click(object sender, EventArgs e)
        {
            // The target search and the window creation share one try, so failures in either are
            // reported the same way.
            try
            {
                // 何も選択されていない場合は、一番最初のX3Fファイルを対象とする
                CtmListViewItem Xitem = null;
                // With nothing selected, the first X3F 2.3 file in the list becomes the target,
                // even when an item has the focus. If the list has none, Xitem stays null and is
                // passed on as null.
                if (ctmListView.SelectedItems.Count == 0)
                {
                    // 何も選択されていない場合、一番最初のX3Fファイルを対象とする
                    foreach (CtmListViewItem tgtFocusItem in ctmListView.Items)
                    {
                        // Only FOVb items count as targets when nothing is selected.
                        if (tgtFocusItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                        {
                            Xitem = tgtFocusItem;
                            // Stops at the first match, so only one item is ever passed to the
                            // frame check window.
                            break;
                        }
                    }
                }
                else
                {
                    // When there is a selection, only its first item is used, whatever its file
                    // type.
                    Xitem = ctmListView.SelectedItems[0];
                }

                // When a preview window exists, a message is shown first. The dispose call below
                // runs whether or not one existed.
                if (existPreviewWindow())
                {
                    showClosingReviewWindowMsgDialog();
                }
                // runReviewWindowDisposed is called with 1 here; New Review (Mono) uses 2.
                runReviewWindowDisposed(1);

                // The first argument is true, and Xitem may be null when the list had no FOVb item
                // and nothing was selected.
                X3IEditWindow x3iEditWindow = new X3IEditWindow(true, Xitem);
                // The new window is stored in slot 0 of the frame check window array, so each run
                // replaces the reference held there.
                m_mainProcess.frameCheckWindowInfoManagement.frameCheckWindowInfoItemArray[0].FrameCheckWindowForm = x3iEditWindow;
                // Show is non-modal, so this handler returns while the frame check window stays
                // open.
                x3iEditWindow.Show();
            }
            catch (LanveNorException spe)
            {
                // Rethrown unchanged; other exceptions are wrapped with no file name, as in New
                // Review.
                throw spe;
            }
            catch (Exception newEx)
            {
                // 発生した例外をLanveNorExceptionでラップしてスローする
                //（stackTraceはスローされた場所になる）
                // ファイル名設定、Windowオブジェクト設定
                LanveNorException.throwDortanexException(newEx, null, null);
            }
		}

        /// <summary>
		/// フォルダ内画像ファイルのリネームイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mAllRename_Click(object sender, EventArgs e)
        {
            // Renaming is refused while a preview window exists: only an OK message is shown, and
            // the rename dialog does not open.
            if (this.existPreviewWindow())
            {
                // The dialog gets a message key instead of display text, plus a null second
                // argument, and is shown modal over the main window.
                MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_RENAMEDLG_OPENING_REVIEW", null);
                dialog.ShowDialog(this);
            }
            else
            {
			    // Reached only when no preview window exists.
			    showAllRenameDialog();
            }
		}

        /// <summary>
		/// Saveイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSaveData_Click(object sender, EventArgs e)
        {
            // rawコンバートの保存先ファイルと比較しないため、Review開いていること自体はエラーにしない
            if (!showCloseReviewWindowMsgDialog())
            {
                // If showCloseReviewWindowMsgDialog returns false, the handler stops and the save
                // dialog does not open.
                return;
            }
            // Opens the save dialog only after the review-window check above allows it.
            showSaveImageDialog();
		}

        /// <summary>
		/// Extract JPEG Dataクリックイベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mJpeg_Click(object sender, EventArgs e)
        {
			// Unlike rename and save, JPEG extraction opens its dialog without checking for an
			// open review window here.
			showExtractionOfJpegDataDialog();
        }
        
        /// <summary>
		/// 撮影情報（＆Copyright 情報）ボタンイベント
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mInfo_Click(object sender, EventArgs e)
        {
            // The photo dialog is shown before it is filled, so setItemToPhotoDialogFromMain runs
            // against the dialog that showPhotoDialog has just opened.
            showPhotoDialog(this);
			// Fills the photo dialog with information taken from the main window.
			setItemToPhotoDialogFromMain();
        }

        /// <summary>
		/// プリンタ設定ボタンイベント
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
        private void mPrinterSetting_Click(object sender, EventArgs e)
        {
            // Printer setup has no checks in this handler; whether it is allowed was decided when
            // the File menu opened.
            showPrinterSettig();
        }

        /// <summary>
		/// 印刷実行。
		/// </summary>
		public void mPrint_Click(object sender, EventArgs e)
        {
            // This handler is public and forwards to btnPrt_Click with this window as sender and
            // null event data, so printing from the menu follows the same path as the print
            // button.
            btnPrt_Click(this, null);
        }

        /// <summary>
		/// スライドショー画面表示イベント。
		/// </summary>
		/// <param name="sender">イベント送信元オブジェクト。</param>
		/// <param name="e">イベントデータを格納している System.EventArgs。</param>
		private void mSlide_Click(object sender, EventArgs e)
        {
            // The slideshow opens with no arguments; showSlideshowDialog decides which images it
            // shows.
            showSlideshowDialog();
        }
    }
}
