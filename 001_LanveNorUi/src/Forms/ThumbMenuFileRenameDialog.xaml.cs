using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using FileIOManager_MAUI;
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Ui.Control;
using System.Runtime.CompilerServices;
using LanveNor.Ui.Common;
using Folder = FileIOManager_MAUI.Folder;

namespace LanveNor.Ui.Forms
{
    public partial class ThumbMenuFileRenameDialog : CtmPage4Modal, IWindowClosingDelegate
    {
        // メンバ
        private double OLD_NAME_COLUMN_WIDTH_DEF = -1;
        private FileNameTableDataSource? TableData = null;
        private static ClassMouseEvent mf_objMouseEvent = new ClassMouseEvent();
        private bool m_bReDrawFlag = false;
        private List<string> m_sImageFileList { get; set; }
        #region Initialize
        public ThumbMenuFileRenameDialog(List<string> sImageFileList) : base(EWindowType.ThumbMenuFileRenameDialog)
        {
            InitializeComponent();

            #if __ANDROID__
            TextRenameName.FontSize = 22;
            TextRenameNumber.FontSize = 22;
            #endif

            //一時ファイルとして持っているパスのリストをセットする
            m_sImageFileList = sImageFileList;
            mf_objMouseEvent.HandlerDidMouseDown = Header_MouseDown;
            mf_objMouseEvent.HandlerDidMouseUp = Header_MouseUp;
            mf_objMouseEvent.HandlerDidMouseDragged = Header_MouseDrag;
            Header.MouseDragEventClient += new MouseDragEventHandler(mf_objMouseEvent.WindowTitlebar_MouseDrag);
        }

        /// <summary>
        /// ダイアログ内UI項目の初期化を行います
        /// </summary>
        private void OnHandlerChangedDialog(object sender, EventArgs evt)
        {
            //リネーム後の名前の車部テキストフィールドにイベントハンドラをセットする
            TextRenameName.TextChanged += HandlerEventDidChangeName;
            //番号テキストフィールドにイベントハンドラをセットする
            TextRenameNumber.TextChanged += HandlerEventDidChangeNumber;
            //OKボタンにイベントをセットします
            BtnDialogOK.Clicked += dialogOk;
            //不ボタンにイベントをセットします
            BtnDialogCancel.Clicked += dialogCancel;
            //リネーム対象の解凍ファイルのリストをリネームテーブルの初期化に渡す
            EditThumbMenuInitialize(m_sImageFileList);
        }
        public void AwakeFromNib()
        {
            this.HandlerChanged += OnHandlerChangedDialog;         
        }


        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                mf_objMouseEvent.Reset();
            }
        }

        /// <summary>
        /// ウィンドウタイトルがドラッグされた際の動作を行います
        /// </summary>
        private void Header_MouseDrag(object sender, Control.MouseEventArgs e)
        {
            ClassPointEx delta = new ClassPointEx(0, 0);
            delta.x = BuildDeviceMamager_MAUI.BuildDeviceManager.Instance.BuildInUse == EUseDevice.Label ? 0 : e.evt.ClickPointEvent.x - e.lastClickPoint.x;
            delta.y = e.evt.ClickPointEvent.y - e.lastClickPoint.y;

            var new_origin = new ClassPointEx(0, 0);
            new_origin.x = (int)this.Position.X + delta.x;
            new_origin.y = (int)this.Position.Y + delta.y;
            this.Position = new Microsoft.Maui.Graphics.Point(new_origin.x, new_origin.y); 
        }
        /// <summary>
        /// ウィンドウタイトルがクリックされた際の動作を行います
        /// </summary>
        private void Header_MouseDown(object sender, Control.MouseEventArgs e)
        {
            return;
        }
        /// <summary>
        /// ウィンドウタイトルがダウンイベントを解除された時の動作ですが、未実装です
        /// </summary>
        private void Header_MouseUp(object sender, Control.MouseEventArgs e)
        {
        }
        /// <summary>
        /// キャンセルボタンが押下された時にモーダルダイアログを破棄します
        /// </summary>
        public void dialogCancel(object sender, EventArgs e)
        {
            Dismiss();
        }
        /// <summary>
        /// OKボタンが押下された時のイベントお処理を呼び出します
        /// </summary>
        public void dialogOk(object sender, EventArgs e)
        {
            //リネーム
            //リネーム前後のファイルリストを見ながら処理する
            EditThumbMenuFileRename();
            Dismiss();
        }
        #endregion
        #region Handler
        /// <summary>
        /// リネーム後の名前の編集エリアでテキストが変更されたタイミングでリネームテーブルの再描画を行います
        /// </summary>

        private void HandlerEventDidChangeName(object? sender, Microsoft.Maui.Controls.TextChangedEventArgs evt)
        {
            if (TableData == null)
            {
                return;
            }
            int numbers = 0;
            if (int.TryParse(TextRenameNumber.Text, out int n))
            {
                numbers = n;
            }
            List<string> sNewNameList = getListOrRenameFile(TextRenameName.Text, numbers, m_sImageFileList);
            if (m_bReDrawFlag)
            {
                //「元に戻す」を押した場合、生成した名前のリストの最後2文字に重複がないか確認し、重複があれば空の文字列に置き換える
                int length = sNewNameList.Count;
                for (int i = 0; i < length - 1; i++)
                {
                    if (string.Compare(sNewNameList[i].Substring(sNewNameList[i].Length - 2), sNewNameList[i + 1].Substring(sNewNameList[i + 1].Length - 2), true) == 0)
                    {
                        sNewNameList[i + 1] = Path.GetFileNameWithoutExtension(sNewNameList[i + 1]);
                        sNewNameList[i + 1] = sNewNameList[i + 1].Substring(0, sNewNameList[i + 1].Length - 2);
                    }
                }
            }
            TableData.UpdateNewNameList(sNewNameList);
            TableViewNameList.ItemsSource = TableData.Names;
        }
        /// <summary>
        /// 番号変更テキストボックスがフォーカスアウトされた時にリネームテーブルを更新する
        /// </summary>
        private void HandlerEventDidChangeNumber(object sender, Microsoft.Maui.Controls.TextChangedEventArgs evt)
        {
            if (TableData == null)
            {
                return;
            }
            int numbers = 0;
            if (int.TryParse(TextRenameNumber.Text, out int n))
            {
                numbers = n;
            }
            List<string> sNewNameList = getListOrRenameFile(TextRenameName.Text, numbers, m_sImageFileList);
            TableData.UpdateNewNameList(sNewNameList);
            TableViewNameList.ItemsSource = TableData.Names;
        }
        #endregion
        #region セットアップ
        /// <summary>
        /// リネーム対象の選択コンボボックスの初期化を行います
        /// </summary>
        private void InitializeSelectUnit(IEnumerable<string> sImageFileList)
        {
            List<string> sContentArray = new List<string>();
            int count = 0;
            foreach (string sFilepath in sImageFileList)
            {
                string sString = sFilepath;
                sString = sString.Substring(sString.LastIndexOf(Folder.Seperator.ToString()) + 1).ToString();
                sContentArray.Add(sString);
                count = count + 1;
            }

        }
        /// <summary>
        /// リネーム対象の選択コンボボックスに項目を追加する
        /// </summary>
        private void InitializeInputItem()
        {
        }
        /// <summary>
        /// 新名称欄のラジオボタン初期設定とイベントをセットする
        /// </summary>
        private void InitializeListViewProperty()
        {
        }
        /// <summary>
        /// ダイアログ内UI項目の初期化を行います
        /// </summary>
        private void EditThumbMenuInitialize(IEnumerable<string> sImageFileList)
        {
            //選択可能なファイルの項目をセットする
            InitializeSelectUnit(sImageFileList);
            // テキストボックスに入力する項目を初期化する
            InitializeInputItem();
            // ファイルリストを初期化
            InitializeListViewProperty();
            TextRenameName.Text = "";

            int count = sImageFileList.Count();
            TextRenameNumber.Text = ZERO + count.ToString();

            //リネームテーブルの設定
            List<string> sNewNameList = getListOrRenameFile(TextRenameName.Text, count, m_sImageFileList);
            List<string> sOldNameList = new List<string>();
            foreach (string path_name in sImageFileList)
            {
                sOldNameList.Add( Path.GetFileNameWithoutExtension( path_name ) );
            }
            //ファイルリストを作る
            TableData = new FileNameTableDataSource(sOldNameList, sNewNameList);
            var table = (VisualElement)Header.Parent;
            var total = table.X +  Header.Width;
            OLD_NAME_COLUMN_WIDTH_DEF = HeaderOld.Width;
            LblSep.WidthRequest = 0;
            TableData.UpdateColumnWidth(OLD_NAME_COLUMN_WIDTH_DEF, total/2);
            TableViewNameList.ItemsSource = TableData.Names;

            ImageButton btnOk = BtnDialogOK as ImageButton;
            if (btnOk != null && (btnOk.Source as FileImageSource) != null)
            {
                btnOk.HeightRequest = 40;
                btnOk.WidthRequest = 120;
            }

            ImageButton btnCancel = BtnDialogCancel as ImageButton;
            if (btnCancel != null && (btnCancel.Source as FileImageSource) != null)
            {
                btnCancel.HeightRequest = 40;
                btnCancel.WidthRequest = 120;
            }
            m_bReDrawFlag = false;
        }
        // ファイル名を編集する
        // ファイル名編集時に編集オプションを参照して新しいファイルパスを作って表示します
        private void EditThumbMenuFileRename()
        {
            // ファイル名を編集する
            int numbers = 0;
            if (int.TryParse(TextRenameNumber.Text, out int n))
            {
                numbers = n;
            }
            List<string> sNewFileNames = getListOrRenameFile(TextRenameName.Text, numbers, m_sImageFileList);
            m_sImageFileList = getListOrRenameFile(TextRenameName.Text, numbers);
            if (m_sImageFileList.CCount() > 0)
            {
                m_sImageFileList.CLock(s =>
                {
                    int nIndex = 0;
                    var obj = new object();
                    if (m_sImageFileList.CCount() == sNewFileNames.Count<string>())
                    {
                        foreach (var sNewFilePath in sNewFileNames)
                        {
                            string sOldFilePath = s[nIndex];
                            File oldFile = new File(sOldFilePath);
                            File newFile = new File(oldFile.FolderPath.ConcatPath(sNewFilePath+ oldFile.Extension));

                            // An existing target is replaced only when the user agrees to overwrite it.
                            if (oldFile.Exists && (!newFile.Exists || MainPage.DispMessage("Alert_RENAME_PATH_OVERWRITE", "Alert_RENAME_PATH_OVERWRITE_TITLE", true, this)))
                            {
                                Common.OnRenamed(oldFile.FullName, newFile.FullName, obj);
                                oldFile.MoveTo(newFile, true);
                            }
                            nIndex++;
                        }
                    }
                });
            }
            else
            {
                return;
            }
        }
        private void TextRenameNumber_TextChanged(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
        {
        }
        #endregion
     #region 新名称一覧テーブルデータソース
        public class RenameItem : INotifyPropertyChanged
        {
            private string _oldName;
            private string _newName;
            private double _oldNameColumnWidth;
            private double _newNameColumnWidth;

            public string OldName { 
                get { return _oldName; } 
                set
                {
                    _oldName = value;
                    OnPropertyChanged();
                }
            }
            public string NewName { 
                get { return _newName; } 
                set 
                {
                    _newName = value;
                    OnPropertyChanged();
                }
            }
            public double OldNameColumnWidth { 
                get { return _oldNameColumnWidth; } 
                set
                {
                    _oldNameColumnWidth = value;
                    OnPropertyChanged();
                }
            }
            public double NewNameColumnWidth { 
                get { return _newNameColumnWidth; } 
                set
                {
                    _newNameColumnWidth = value;
                    OnPropertyChanged();
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            private void OnPropertyChanged([CallerMemberName] string propertyName = null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private class FileNameTableDataSource
        {
            public ObservableCollection<RenameItem> Names { get; private set; }

            public FileNameTableDataSource(List<string> oldNameList, List<string> newNameList)
            {
                Names = new ObservableCollection<RenameItem>(
                    oldNameList.Select((s, i) => new RenameItem
                    {
                        OldName = s,
                        NewName = i < newNameList.Count ? newNameList[i] : string.Empty
                    })
                );
            }

            public void UpdateNewNameList(List<string> newNameList)
            {
                for (int i = 0; i < Names.Count; i++)
                {
                    Names[i].NewName = i < newNameList.Count ? Path.GetFileNameWithoutExtension(newNameList[i]) : string.Empty;
                }
            }
            public void UpdateColumnWidth(double oldNameColumnWidth, double newNameColumnWidth)
            {
                foreach (var item in Names)
                {
                    item.OldNameColumnWidth = oldNameColumnWidth;
                    item.NewNameColumnWidth = newNameColumnWidth;
                }
            }
        }
        #endregion
    }
}
