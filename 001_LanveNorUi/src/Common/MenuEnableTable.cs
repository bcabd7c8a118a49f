/*
 * Builds two position-ordered tables for the main menu and the XE menu. Each entry pairs a
 * menu-type flag with an optional enable-check delegate from FuncMenuEnable. A caller constructs
 * MenuEnableTable, calls Initalze once to fill both lists in a fixed order, then reads
 * tableMainList and tableXEList by index, so an entry's position is its identity.
 * MenuEnableItemMain and MenuEnableItemXE get their values only through their constructors,
 * because both properties have private setters. Dispose empties the main list and sets it to null.
 * FuncPotoInfoItemPrint is a separate holder of eight string properties.
 */
using System;
using System.Collections.Generic;

namespace LanveNor.Ui.Common
{
    //--------------------------------------------------------------------
    /// <summary>
    /// メインメニュー項目 この項目を拡張するときはクラスを変更すること
    /// </summary>
    public class MenuEnableItemMain
    {
        /// <summary>
        /// The constructor stores both arguments as given, with no check, so a null delegate is
        /// accepted. The table uses null for slots that have no enable check, so anyone reading
        /// DelegateMainMenuCheck must test it for null before invoking it, or the call throws
        /// NullReferenceException.
        /// </summary>
        public MenuEnableItemMain(MenuEnableTable.enumMenuType menuType, FuncMenuEnable.DelegateMainMenuCheck delegateMainMenuCheck)
        {
            // The property setters are private, so this constructor is the only place an item's
            // values are fixed. To change a slot, replace the item in the list rather than trying
            // to modify it.
            MenuType = menuType;
            // The delegate itself is stored, not a result, so the check runs each time a caller
            // invokes it rather than once when the table is built.
            DelegateMainMenuCheck = delegateMainMenuCheck;
        }

        /** メニュー項目タイプ */
        public MenuEnableTable.enumMenuType MenuType { get; private set; }

        /** チェック */
        public FuncMenuEnable.DelegateMainMenuCheck DelegateMainMenuCheck { get; private set; }
    }

    //--------------------------------------------------------------------
    /// <summary>
    /// XEメニュー項目 この項目を拡張するときはクラスを変更すること
    /// </summary>
    public class MenuEnableItemXE
    {
        /// <summary>
        /// Mirrors MenuEnableItemMain but holds a DelegateXEMenuCheck, a different delegate type,
        /// so XE items and main items cannot share one list.
        /// </summary>
        public MenuEnableItemXE(MenuEnableTable.enumMenuType menuType, FuncMenuEnable.DelegateXEMenuCheck delegateXEMenuCheck)
        {
            // XE checkインスタンス
            MenuType = menuType;
            // As in the main item, null is stored as is. XE slots 0, 2 and 14 to 17 are built with
            // a null check and must be skipped or null-tested by callers.
            DelegateXEMenuCheck = delegateXEMenuCheck;
        }

        /** メニュー項目タイプ */
        public MenuEnableTable.enumMenuType MenuType { get; private set; }

        /** チェック */
        public FuncMenuEnable.DelegateXEMenuCheck DelegateXEMenuCheck { get; private set; }
    }

    //--------------------------------------------------------------------
    /// <summary>
    /// メニューAVAIL設定テーブル
    /// </summary>
    /// <remarks>
    /// テーブル上部のMenuEnableItemMainのitemsNという順で表記した数字と
    /// tableMainList.Addで追加される順位は一致するように調整した。
    /// </remarks>
    public class MenuEnableTable : IDisposable
    {
        #region 列挙体

        /** メニュータイプ */
        public enum enumMenuType
        {
            /// <summary>
            /// The values are explicit and not contiguous (1, 3 and 4, with no member equal to 2).
            /// Casting an integer to enumMenuType or comparing members numerically depends on these
            /// exact numbers.
            /// </summary>
            MAIN_ONLY = 1, // メインのみ
            /// <summary>
            /// In this file XE_ONLY is the type of every item in tableXEList and of no item in
            /// tableMainList.
            /// </summary>
            XE_ONLY = 3,   // XEのみ
            /// <summary>
            /// BOTH is set only on main slots 6 and 52 to 55. Every other main slot is MAIN_ONLY.
            /// </summary>
            BOTH = 4       // 両方OK
        }

        #endregion

        #region メンバー変数

        /** メインメニュー項目 */
        public List<MenuEnableItemMain> tableMainList = new List<MenuEnableItemMain>();

        /** XEメニュー項目 */
        public List<MenuEnableItemXE> tableXEList = new List<MenuEnableItemXE>();

        #endregion

        #region 公開関数

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MenuEnableTable()
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initalze()
        {
            // メインメニュー
            initalzeMainList();

            // XEメニュー
            initalzeXEList();
        }

        /// <summary>
        /// 解放
        /// </summary>
        public void Dispose()
        {
            // The null test lets Dispose run more than once: the first call clears and nulls
            // tableMainList, and later calls skip the block.
            if (tableMainList != null) {
                // Clearing drops the list's references to its items and their delegates before the
                // field is set to null. The table must not be initialized again after Dispose,
                // because initalzeMainList calls Add on this field.
                tableMainList.Clear();
                tableMainList = null;
            }
        }
        #endregion //公開関数

        #region 内部関数

        /// <summary>
        /// メインメニュー初期化
        /// </summary>
        private void initalzeMainList()
        {
            //
            // メインメニュー 
            // この項目を拡張するときは、他のグループ項目に影響を与えないよう変更を行っていく
            // 
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileOpenColor))); // 0 開く（カラー）...
            // Each Add appends, so a slot's index equals the number of Adds before it;
            // IsMainFileOpenMono lands at index 1 because exactly one entry precedes it. Add never
            // clears, so a second call to Initalze would append another 65 entries at indices 65
            // to 129 instead of replacing the first set.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileOpenMono))); // 1 開く（モノクロ）...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileOpenColorMono))); // 2 開く（両方）...
            // Slots 3 and 4 carry no check but still take positions, which keeps IsMainFileRename
            // at index 5. Removing them would shift every later index down by two.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 3
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 4
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileRename))); // 5 ファイル名の変更...
            // Slot 6 is typed BOTH while its neighbours are MAIN_ONLY; it is the only BOTH entry
            // outside the help group at 52 to 55.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.BOTH, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileSave))); // 6 上書き保存...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileExtractJpeg))); // 7 埋め込まれた画像の保存...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFilePhotoInfo))); // 8 写真情報...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFilePrinterSetting))); // 9 プリンタの設定...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFilePrint))); // 10 印刷...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileSlideShow))); // 11 スライドショー
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFilePreferenseSetting))); // 12 環境設定...
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFileTerminate))); // 13 終了
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelAll))); // 14 セット全体を選択
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelMark))); // 15 印付済の写真を選択
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelMono))); // 16 モノクロ写真を選択
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelLock))); // 17 ロック写真を選択
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelFree))); // 18 写真の選択をはずす
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditSelInvert))); // 19 写真の選択を反転

            // Indices 20 and 21 follow directly from 19; the blank lines between groups add no
            // slots, only Add calls do.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditRotateR))); // 20 右に90度回転.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditRotateL))); // 21 左に90度回転

            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditMark))); // 22 印の付け外し
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditMono))); // 23 モノクロをつける／はずす
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditLock))); // 24 ロックする／しない
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditDelete))); //25 ファイルの削除
            // Slots 26 to 28 hold no check and keep IsMainEditBatch at index 29.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 26
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 27
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 28
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditBatch))); // 29 バッチ変換
            // Slots 30 to 43 are fourteen entries with no check, so the next group starts at index
            // 44.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 30
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 31
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 32
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 33
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 34
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 35
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 36
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 37
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 38
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 39
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 40
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 41
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 42
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 43

            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewDisplayThumbnailMode))); // 44 サムネイル表示モード
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewThumbnailSize))); // 45 サムネイルサイズ
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewThumbnailMode))); // 46 文字情報表示
            // Slot 47 uses IsMainFilePreferenseSetting, the same method as slot 12, so both slots
            // always get the same answer and a change to that method affects both.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainFilePreferenseSetting))); // 47 パスの指定
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewDisplayOrder))); // 48 表示順
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewSortOrder))); // 49 表示順ソート
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainViewRefresh))); // 50 ファイルリストの再取得

            // Slots 51 to 55 form one group. Only slot 51 is MAIN_ONLY; the remaining four are
            // BOTH.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainHelpLanveNor))); // 51 DORTANEX Photo Proについて
            // Together with slot 6, these four BOTH entries are the only main slots not restricted
            // to MAIN_ONLY.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.BOTH, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainHelpUpdateLenzsData))); // 52 レンズデータの更新
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.BOTH, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainHelpUpdateBRIREREL))); // 53 DORTANEX Photo Proアップデート
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.BOTH, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainHelpAboutBRIREREL))); // 54 このバージョン情報
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.BOTH, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainHelpDortanexWWNet))); // 55 DORTANEX GLOBAL NETWORK

            // Slots 56 to 58 come after the help group, so their indices continue from 55 rather
            // than sitting next to the other edit checks at 14 to 29.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainContextRename))); // 56 名称を変更する
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditCopy))); // 57 コピー
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, new FuncMenuEnable.DelegateMainMenuCheck(FuncMenuEnable.IsMainEditCut))); // 58 切り取り

            // Slots 59 to 64 are six trailing entries with no check. After Initalze the main
            // list's last index is 64 and its Count is 65.
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 59
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 60
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 61
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 62
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 63
            tableMainList.Add(new MenuEnableItemMain(MenuEnableTable.enumMenuType.MAIN_ONLY, null)); // 64
        }
        /// <summary>
        /// XEメニュー初期化
        /// </summary>
        private void initalzeXEList()
        {
            //
            // XEメニュー
            // この項目を拡張するときは、他のグループ項目に影響を与えないよう変更を行っていく
            // 
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 0
            // XE indices are counted separately from main indices and start again at 0. The null
            // entry at slot 0 puts IsX3IFileSave at index 1.
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3IFileSave))); // 1 上書き保存...
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 2
            // Slots 3 to 6 reuse methods that the main table also uses (IsMainFilePhotoInfo,
            // IsMainFilePrinterSetting, IsMainFilePrint, IsMainFileTerminate), here wrapped in
            // DelegateXEMenuCheck. XE slot 3 and main slot 8, for example, invoke the same method.
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainFilePhotoInfo))); // 3 写真情報
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainFilePrinterSetting))); // 4 プリンタの設定...
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainFilePrint))); // 5 印刷
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainFileTerminate))); // 6 終了
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3IFileFlagOn))); // 7 ファイルフラグオン
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3IEditRotateR))); // 8 右に 90 度回転
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3IEditRotateL))); // 9 左に 90 度回転
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3ICopy))); // 10 コピー
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsX3IBrightness))); // 11 明るさ
            // Slots 12 and 13 likewise reuse the checks of main slots 45 and 46, so a change to
            // those methods affects both menus.
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainViewThumbnailSize))); // 12 サムネール サイズを変更
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, new FuncMenuEnable.DelegateXEMenuCheck(FuncMenuEnable.IsMainViewThumbnailMode))); // 13 文字情報の表示・非表示
            // Slots 14 to 17 carry no check. After Initalze the XE list's last index is 17 and its
            // Count is 18.
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 14
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 15
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 16
            tableXEList.Add(new MenuEnableItemXE(MenuEnableTable.enumMenuType.XE_ONLY, null)); // 17
        }

        #endregion
    }

    //--------------------------------------------------------------------
    public class FuncPotoInfoItemPrint
    {
        /// <summary>
        /// All eight properties are plain get/set strings with no validation or formatting. Each
        /// starts as null until a caller sets it, and nothing in this file reads or writes them.
        /// </summary>
        public string fileName { get; set; }
        public string dateTime { get; set; }
        public string cameraName { get; set; }
        public string shutterSpeed { get; set; }
        public string fsTop { get; set; }
        public string isoSensitivity { get; set; }
        public string exposureRevision { get; set; }
        public string focalLength { get; set; }
    }
}
