using Microsoft.Maui.Handlers;
using LanveNor.Ui.Common;
namespace LanveNor.Ui.Control;

public partial class CtmCmbDropDown : ContentView
{
    // ドロップダウンアイコンの調整用
    public double RightPos { set { this.Hlayout.Margin = new Thickness(this.Hlayout.Margin.Left, this.Hlayout.Margin.Top, value, this.Hlayout.Margin.Bottom); } }
    //--------------------------------------------------------------------------------------
    public event EventHandler CmbSelectMenuItem;
    //--------------------------------------------------------------------------------------
    public ECharIconSize displaySize
    {
        set { updateSize(); }
    }
    //--------------------------------------------------------------------------------------
    //値セット
    public string Text { set { TextField.Text = value; } }

    //--------------------------------------------------------------------------------------
    public CtmCmbDropDown()
    {
        // コンポーネント初期化
        InitializeComponent();
    }

    //--------------------------------------------------------------------------------------
    private void Initialize()
    {

    }
    //--------------------------------------------------------------------------------------
    private void ModifyEntry()
    {

        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping(nameof(Entry.ReturnCommand), (hander, view) =>
        {
            //ハンドラー設定
        });
    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// 全選択
    /// </summary>
    public void SelectAllTextField()
    {
    }
    private void OnSizeChanged(object sender, EventArgs e)
    {
        //大きさが変更された時

    }

    void OnHandlerChanged(object sender, EventArgs e)
    {

    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// JAVA+変数初期化
    /// </summary>
    public void AfterInitializeComponent()
    {
		//リマッピング  
		ModifyEntry();

    }

    /// <summary>
    /// JAVA+Text
    /// </summary>
    /// <param name="strItem"></param>
    public void SetTextField(String strItem)
    {
#if DEBUG_PUT_CONSOLE
        Debug.WriteLine("CtmCmbDropDown.SetTextField:" + strItem);
#endif
        TextField.Text = strItem;
    }
    //--------------------------------------------------------------------------------------
    public void SetInputEnterKey(bool bState)
    {

    }
    public void OnCompleted(object sender, EventArgs e)
    { //完了イベント 

        CmbSelectMenuItem?.Invoke(this, new EventArgs());


    }
    //--------------------------------------------------------------------------------------
    /// <summary>
    /// リセット
    /// </summary>
    public void ResetButton()
    {
#if DEBUG_PUT_CONSOLE
        Debug.WriteLine("CtmCmbDropDown.ResetButton");
#endif

    }

    /// <summary>
    /// サイズ更新
    /// </summary>
    public void updateSize()
    {
    }
}
