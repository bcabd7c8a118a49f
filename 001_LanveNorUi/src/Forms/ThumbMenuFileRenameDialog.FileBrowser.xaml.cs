/*
 * A modal batch-rename dialog that shows a two-column table of old and new file names and enables
 * its update button only while the name field is non-empty. The constructor pairs the image list
 * with m_sRenameList, which is still empty at that point, so every row starts with a blank new
 * name. After that it hooks the name and number text handlers. EditThumbMenuInitialize and
 * TextRenameNumber_TextChanged rebuild the new names with RenameCore and write them into the
 * existing RenameItem rows. Those rows raise PropertyChanged, so the bound list redraws without a
 * new ItemsSource. Column widths are split from the table width by GetListColumnWidth.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.Control;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Timers;
using static LanveNor.Common.Constants;
using static LanveNor.Ui.Forms.FileBrowserCtrl;

namespace LanveNor.Ui.Forms
{
    public partial class ThumbMenuFileRenameDialog : CtmPage4Modal, IWindowClosingDelegate
    {
        /// <summary>
        /// A set-only property; assigning it replaces the selected paths and regenerates the
        /// new-name column.
        /// </summary>
        List<string> m_sImageFileList
        {
            set
            {
                EditThumbMenuInitialize(value);
            }
        }

        public ThumbMenuFileRenameDialog(List<string> sImageFileList)
        {
            // List<文字列> を使ってデータを表示する.
            InitializeComponent();
            InitializeSelectUnit(sImageFileList);
            InitializeInputItem();

        }
        /// <summary>
        /// One table row. Each setter raises PropertyChanged with its own property name, which
        /// comes from CallerMemberName, so bound cells update when a row is edited in place.
        /// </summary>
        public class RenameItem : INotifyPropertyChanged
        {
            private string m_OldName;
            private string m_NewName;
            private double m_OldNameColumnWidth;
            private double m_NewNameColumnWidth;

            public string OldName
            {
                get => m_OldName;
                set
                {
                    m_OldName = value;
                    OnPropertyChanged();
                }
            }
            public string NewName
            {
                get => m_NewName;
                set
                {
                    m_NewName = value;
                    OnPropertyChanged();
                }
            }
            public double OldNameColumnWidth
            {
                get => m_OldNameColumnWidth;
                set
                {
                    m_OldNameColumnWidth = value;
                    OnPropertyChanged();
                }
            }
            public double NewNameColumnWidth
            {
                get => m_NewNameColumnWidth;
                set
                {
                    m_NewNameColumnWidth = value;
                    OnPropertyChanged();
                }
            }
            public event PropertyChangedEventHandler? PropertyChanged;


            void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private class FileNameTableDataSource
        {
            public ObservableCollection<RenameItem> Names { get; private set; }

            public FileNameTableDataSource(List<string> oldNameList, List<string> newNameList)
            {
                Names = new ObservableCollection<RenameItem>();

                // The two lists are walked in step, one element of each per pass.
                var oldEnum = oldNameList.GetEnumerator();
                var newEnum = newNameList.GetEnumerator();

                while (true)
                {
                    var oldHasNext = oldEnum.MoveNext();
                    var newHasNext = newEnum.MoveNext();

                    // The old-name list alone decides the row count. Old [a,b,c] with new [x]
                    // gives rows (a,x), (b,"") and (c,""), and extra new names are dropped.
                    if (oldHasNext == false)
                    {
                        break;
                    }

                    Names.Add(new RenameItem()
                    {
                        OldName = (string)oldEnum.Current,
                        NewName = newHasNext ? (string)newEnum.Current : "",
                        OldNameColumnWidth = ClassPublicPreferenceAccess.RENAME_OLD_NAME_MIN_WIDTH,
                        NewNameColumnWidth = ClassPublicPreferenceAccess.RENAME_NEW_NAME_MIN_WIDTH
                    });
                }
            }

            public void UpdateNewNameList(List<string> newNameList)
            {
                // Zip stops at the shorter sequence and is lazy; LastOrDefault only forces it to
                // run so the assignments happen. With 2 names and 3 rows, row 3 keeps its previous
                // NewName, and an empty list changes nothing.
                newNameList.Zip(Names, (n, r) => r.NewName = n).LastOrDefault();
            }

            public void UpdateColumnWidth(double oldNameColumnWidth, double newNameColumnWidth)
            {
                // Every row gets the same pair of widths, so both columns line up across the
                // table.
                foreach (var name in Names)
                {
                    name.OldNameColumnWidth = oldNameColumnWidth;
                    name.NewNameColumnWidth = newNameColumnWidth;
                    Debug.WriteLine($"NewNameWidth : {newNameColumnWidth}");

                }
            }
        }

        private void OnHandlerChangedDialog(object? sender, EventArgs evt)
        {
            Initialize();
        }

        public void AwakeFromNib()
        {

        }

        protected void Dispose(bool disposing)
        {

        }

        /// <summary>
        /// ダイアログドラッグ中の受信処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Header_MouseDrag(object? sender, MouseEventArgs e)
        {
            bool isLeftButton = e.Button == MouseEventArgs.ButtonType.Left;
            ProcessHeaderMove(isLeftButton, BeingMoved, e);
        }

        /// <summary>
        /// ダイアログドラッグ開始の受信処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Header_MouseDown(object? sender, MouseEventArgs e)
        {
            this.OnFirstPosition();
        }

        /// <summary>
        /// ダイアログドラッグ完了の受信処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Header_MouseUp(object? sender, MouseEventArgs e)
        {
            bool isLeftButton = e.Button == MouseEventArgs.ButtonType.Left;
            ProcessHeaderRelease(isLeftButton);
        }

        /// <summary>
        /// 初期処理対象のファイルリスト
        /// </summary>
        FileNameTableDataSource source = null;

        /// <summary>
        /// Initialised here so that it is already an empty list when the constructor calls
        /// InitializeSelectUnit.
        /// </summary>
        private List<string> m_sRenameList = new List<string>();

        public void dialogCancel(object sender, EventArgs e)
        {
            ProcessCancel();
        }

        public void dialogOk(object sender, EventArgs e)
        {
            ProcessOk();
        }

        /// <summary>
        /// ファイル名入力の変化検知イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlerEventDidChangeName(object? sender, TextChangedEventArgs evt)
        {
            // 入力変化無く、ボタン状態の変更は無し
            if (TextRenameName.Text == m_RenameNameText)
            {
                // When the text is unchanged, the button state is re-applied from the last stored
                // emptiness flag.
                BtnDialogOK.IsEnabled = !m_bNameEmpty;
                return;
            }
            // The remembered text lets the next event with the same text take the early path.
            m_RenameNameText = TextRenameName.Text;
            // ファイル名が未入力なら更新ボタンをグレーアウト
            m_bNameEmpty = TextRenameName.Text == "";

            BtnDialogOK.IsEnabled = !m_bNameEmpty;
        }

        /// <summary>
        /// 連番入力の変化検知イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlerEventDidChangeNumber(object? sender, TextChangedEventArgs evt)
        {
            // 入力変化無く、ボタン状態の変更は無し
            if (TextRenameNumber.Text == m_RenameNumberText)
            {
                // The number handler also judges only the name field, so an empty number never
                // disables the button.
                BtnDialogOK.IsEnabled = !m_bNameEmpty;
                return;
            }
            m_RenameNumberText = TextRenameNumber.Text;

            // ファイル名が未入力なら更新ボタンをグレーアウト
            m_bNameEmpty = TextRenameName.Text == "";

            BtnDialogOK.IsEnabled = !m_bNameEmpty;
        }

        /// <summary>
        /// 変更対象ファイル名の選択処理
        /// </summary>
        /// <param name="sImageFileList"></param>
        private void InitializeSelectUnit(IEnumerable<string> sImageFileList)
        {
            // The file list is copied into a new List before the rows are built from it.
            source = new FileNameTableDataSource(new List<string>(sImageFileList), m_sRenameList);
        }

        /// <summary>
        /// 表示・入力初期化（主に名前と連番入力のグレーアウト）
        /// </summary>
        private void InitializeInputItem()
        {
            // ファイル名が未入力なら更新ボタンをグレーアウト
            m_bNameEmpty = TextRenameName.Text == "";
            // The starting button state comes from whatever text the name field holds at
            // construction, before any handler is attached.
            BtnDialogOK.IsEnabled = !m_bNameEmpty;
            TextRenameName.TextChanged += HandlerEventDidChangeName;
            TextRenameNumber.TextChanged += HandlerEventDidChangeNumber; ;
        }

        /// <summary>
        /// リストビューの列幅は「変更前の名前」と「変更後の名前」が均等に画面の横幅いっぱいになる様に最小横幅から伸ばす
        /// </summary>
        private void InitializeListViewProperty()
        {
            // The content width is the table's width minus 32. GetListColumnWidth fills both
            // column widths through ref, starting from 0.
            int checkContentWidth = (int)TableViewNameList.Width - 32;
            int checkWidth1 = 0;
            int checkWidth2 = 0;
            ClassPublicPreferenceAccess.GetListColumnWidth(checkContentWidth, ref checkWidth1, ref checkWidth2);
            // リストビューの幅を動的に変更
            source.UpdateColumnWidth(checkWidth1, checkWidth2);
            // ItemsSource is assigned after the widths are set, so the rows appear with their
            // final sizes.
            TableViewNameList.ItemsSource = source.Names; ;
        }

        /// <summary>
        /// 一括処理対象ファイル名を表示し、
        /// main:1204で一括処理対象ファイル名リストを利用している為に、<br />
        /// m_sImageFileListに代入している（C#では代入不要だが、もしかしたら代入していないと挙動がおかしくなるかもしれない）
        /// </summary>
        private void EditThumbMenuInitialize(IEnumerable<string> sImageFileList)
        {
            // Clearing first makes each assignment replace the earlier selection instead of adding
            // to it.
            m_weakselectedFilePaths.storage.Clear();

            // 一括処理対象ファイル名を表示
            foreach (var fname in sImageFileList)
            {
                m_weakselectedFilePaths.add(fname);
            }

            EditThumbMenuFileRename();
        }

        /// <summary>
        /// 変更前と変更後のファイル名をファイル名変更エリアに表示
        /// 更新ボタンをグレーアウト
        /// </summary>
        private void EditThumbMenuFileRename()
        {
            System.Diagnostics.Debug.WriteLine("ThumbMenuFileRenameDialog EditThumbMenuFileRename");

            // リネーム (main:5284)
            m_sRenameList = RenameCore(); // 変更後のファイル名リスト作成
            // Only rows that already exist receive names; the row count stays as it was fixed in
            // the constructor.
            source.UpdateNewNameList(m_sRenameList);
            InitializeListViewProperty();
            // 更新ボタンをグレーアウト
            BtnDialogOK.IsEnabled = false;
        }

        /// <summary>
        /// 発動条件:入力文字変化 イベント
        /// 処理概要: ListView クリア処理、ファイルリネーム処理
        /// マスターデータ:81画面asset/main/ファイルリネームダイアログ
        /// </summary>
        /// <param name="sender">イベント発生部品情報</param>
        /// <param name="e">イベント情報</param>
        private void TextRenameNumber_TextChanged(object? sender, TextChangedEventArgs e)
        {
            // リストビュー クリア処理
            source.UpdateNewNameList(new List<string>());

            // m_sRenameList ファイル名変更し直し。
            m_sRenameList = RenameCore();
            // リストビュー更新処理 (リストビューのforループで1行目から描画、以降を再描画)
            source.UpdateNewNameList(m_sRenameList);

            // After renaming, the button again follows the emptiness flag stored by the text
            // handlers.
            BtnDialogOK.IsEnabled = !m_bNameEmpty;
        }
    }
}
