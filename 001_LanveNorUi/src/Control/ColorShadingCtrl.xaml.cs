using LanveNor.Common;

namespace LanveNor.Ui.Control;
using LanveNor.PaletteDialog.Logic;
using System;
using Microsoft.Maui.Controls;
#if !__MACCATALYST__
#endif
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;

/// <summary>
/// カラーシェーディング 調整用パネルを実装するクラス
/// </summary>
public partial class ColorShadingCtrl : ContentView
{
    /// <summary>   
    /// 標準のパネルか練習用か
    /// </summary>
    private bool m_bBatchDisplay;

    /// <summary>
    /// ローパス、ハイパスどちらかのパネルとして表示するかのタイプ
    /// </summary>
    private TYPES m_type;

    /// <summary>
    /// 補正要素の列挙型
    /// </summary>
    private EAdjustmentParameters m_chkId;

    /// <summary>
    /// 調整ダイアログを使用可能かのフラグ
    /// </summary>
    protected bool isEnable;

    /// <summary>
    /// 補正パラメータ変更イベント
    /// </summary>
    internal event AdjustParamChangedEventHandler AdjustParamChanged;

    /// <summary>
    /// 補正パラメータ変更イベント
    /// </summary>
    internal event AdjustParamChangedEventHandler adjustParamChanged;

    /// <summary>
    /// 補正パラメータ用ロジック
    /// </summary>
    ColorShadingPanelLogic logic = new ColorShadingPanelLogic();

    /// <summary>
    /// カラーシェーディングのタイプを表現した数値
    /// </summary>
    public enum TYPES : uint
    {
        /// <summary>
        /// カラーに設定。
        /// </summary>
        COLOR,

        /// <summary>
        /// モノクロに設定。
        /// </summary>
        MONO
    };

    /// <summary>
    /// Initializes a new instance of the <see cref="ColorShadingCtrl" /> class.
    /// コンストラクタ
    /// </summary>
    public ColorShadingCtrl()
    {
        this.InitializeComponent();

    }

    /// <summary>
    /// OnHandlerChanged
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="evt">e</param>
    public void OnHandlerChanged(object sender, EventArgs evt) => AwakeFromNib();

    #region プロパティ

    /// <summary>
    /// Bayer/RAWモード
    /// </summary>
    public EPaletteProcessMode eProcessMode { set { this.logic.ProcessModeLogic = value; } }

    #endregion

    #region パブリックメソッド

    /// <summary>
    /// Awakes from nib.
    /// </summary>
    public void AwakeFromNib()
    {
        this.sliderRed.Title = "E_STR_ADJ_COLOR_SHADING_RED";
        this.sliderRed.SliderValueChanged += this.HandleSliderValueChanged;
        this.sliderRed.ButtonType = CtmMultiSlider.TYPES.PLUSMINUS;

        this.sliderBlue.Title = "E_STR_ADJ_COLOR_SHADING_BLUE";
        this.sliderBlue.SliderValueChanged += this.HandleSliderValueChanged;
        this.sliderBlue.ButtonType = CtmMultiSlider.TYPES.PLUSMINUS;

        this.chkOn.Activated += this.logic.ColorShading_CheckedChanged;

        // Imageクラスからのイベント登録
        this.logic.setCapablityRedSlider += this.sliderRed.SetValues;
        this.logic.setEnableRedSlider += this.setEnableRedSlider;
        this.logic.setAdjustparamRedSlider += this.setAdjustparamRedSlider;
        this.logic.setAdjustparamIdRedSlider += this.setAdjustparamIdRedSlider;

        this.logic.setCapablityBlueSlider += this.sliderBlue.SetValues;
        this.logic.setEnableBlueSlider += this.setEnableBlueSlider;
        this.logic.setAdjustparamBlueSlider += this.setAdjustparamBlueSlider;
        this.logic.setAdjustparamIdBlueSlider += this.setAdjustparamIdBlueSlider;

        this.logic.setCheckColorShadingCheckBox += this.setCheckColorShadingCheckBox;
        this.logic.setEnableColorShadingCheckBox += this.setEnableColorShadingCheckBox;

        // チェックボタンの切り替えで使用可能／不可能を切り替える
        this.logic.setEnablePanel += this.setEnablePanel;

        this.logic.paletteViewChange += this.PaletteViewChange;

        this.logic.invalidate += this.invalidate;

        this.logic.getCheckColorShadingCheckBox += this.getCheckColorShadingCheckBox;

        this.logic.sendAdjustParamChangeMessage += this.sendAdjustParamChangeMessage;

        //ツールチップ設定
        var stringTxt = Utility.GetStringTxt4Control(StringTextEnums.E_STR_ADJ_COLOR_SHADING.ToString());
        this.chkOn.ToolTip = stringTxt.Text;
        this.sliderRed.ToolTip = stringTxt.Text;
        this.sliderBlue.ToolTip = stringTxt.Text;

    }

    /// <summary>
    /// Dispose the object.
    /// </summary>
    /// <param name="disposing">If true release managed resources</param>
    protected void Dispose(bool disposing)
    {
        // Imageクラスからのイベント登録解除
        this.chkOn.Activated -= this.logic.ColorShading_CheckedChanged;
        this.logic.setCapablityRedSlider -= this.sliderRed.SetValues;
        this.logic.setEnableRedSlider -= this.setEnableRedSlider;
        this.logic.setAdjustparamRedSlider -= this.setAdjustparamRedSlider;
        this.logic.setAdjustparamIdRedSlider -= this.setAdjustparamIdRedSlider;

        this.logic.setCapablityBlueSlider -= this.sliderBlue.SetValues;
        this.logic.setEnableBlueSlider -= this.setEnableBlueSlider;
        this.logic.setAdjustparamBlueSlider -= this.setAdjustparamBlueSlider;
        this.logic.setAdjustparamIdBlueSlider -= this.setAdjustparamIdBlueSlider;

        this.logic.setCheckColorShadingCheckBox -= this.setCheckColorShadingCheckBox;
        this.logic.setEnableColorShadingCheckBox -= this.setEnableColorShadingCheckBox;
        // チェックボタンの切り替えで使用可能／不可能を切り替える
        this.logic.setEnablePanel -= this.setEnablePanel;

        this.logic.paletteViewChange -= this.PaletteViewChange;
        this.logic.invalidate -= this.invalidate;
        this.logic.getCheckColorShadingCheckBox -= this.getCheckColorShadingCheckBox;

        this.logic.sendAdjustParamChangeMessage -= this.sendAdjustParamChangeMessage;

        if (this.sliderRed != null)
        {
            this.sliderRed.SliderValueChanged -= this.HandleSliderValueChanged;
            this.sliderRed = null;
        }

        if (this.sliderBlue != null)
        {
            this.sliderBlue.SliderValueChanged -= this.HandleSliderValueChanged;
            this.sliderBlue = null;
        }
    }

    /// <summary>
    /// Capability Dataプロパティを読み書きする。
    /// </summary>
    /// <param name="value">Capability Dataプロパティ値</param>
    public void CapabilityData(ClassDllCapabilityData value)
    {
        try
        {
            this.logic.CapabilityData = value;
        }
        catch (Exception ex)
        {
            LanveNorUtility.Log(ex.ToString(), false);
        }
    }

    /// <summary>
    /// Adjust Paramsプロパティを読み書きする。
    /// </summary>
    /// <param name="value">Adjust Paramsプロパティ値</param>
    /// <returns>使用可能か</returns>
    public bool AdjustParams(ClassAdjustmentParameters value)
    {
        try
        {
            this.logic.AdjustParam = value;
        }
        catch (Exception ex)
        {
            LanveNorUtility.Log(ex.ToString(), false);
        }
        return this.chkOn.Enabled || this.sliderRed.Enabled || this.sliderBlue.Enabled;
    }

    #endregion
    #region プライベートメソッド

    /// <summary>
    /// ＲＢＧプレーンモードのコールバック関数
    /// </summary>
    /// <param name="enable">使用可能か</param>
    private void setEnableRedSlider(bool enable)
    {
        this.sliderRed.Enabled = enable;
    }

    /// <summary>
    /// ＲＢＧプレーンのPaletteの画面表示する値をセットする処理のコールバック関数
    /// </summary>
    /// <param name="adjust">補正値</param>
    private void setAdjustparamRedSlider(ClassAdjustmentParameters.SRATIONAL adjust)
    {
        this.sliderRed.Den = adjust.slDen;
        this.sliderRed.IntValue = adjust.slNum;
    }

    /// <summary>
    /// ＲＢＧプレーンのPaletteの画面表示する値変化するパラメータをセットする処理のコールバック関数
    /// </summary>
    /// <param name="id">調整パラメータ番号</param>
    private void setAdjustparamIdRedSlider(EAdjustmentParameters id)
    {
        this.sliderRed.Id = id;
    }

    /// <summary>
    /// ＲＢＧプレーンモードのコールバック関数
    /// </summary>
    /// <param name="enable">使用可能か</param>
    private void setEnableBlueSlider(bool enable)
    {
        this.sliderBlue.Enabled = enable;
    }

    /// <summary>
    /// ＲＢＧプレーンのPaletteの画面表示する値をセットする処理のコールバック関数
    /// </summary>
    /// <param name="adjust">補正値</param>
    private void setAdjustparamBlueSlider(ClassAdjustmentParameters.SRATIONAL adjust)
    {
        this.sliderBlue.Den = adjust.slDen;
        this.sliderBlue.IntValue = adjust.slNum;
    }

    /// <summary>
    /// ＲＢＧプレーンのPaletteの画面表示する値変化するパラメータをセットする処理のコールバック関数
    /// </summary>
    /// <param name="id">調整パラメータ番号</param>
    private void setAdjustparamIdBlueSlider(EAdjustmentParameters id)
    {
        this.sliderBlue.Id = id;
    }

    /// <summary>
    /// カラーシェーディング有効無効チェックボックスを設定する処理のコールバック関数
    /// </summary>
    /// <param name="value">カラーシェーディング有効無効フラグ</param>
    private void setCheckColorShadingCheckBox(bool value)
    {
        this.chkOn.State = value;
    }

    /// <summary>
    /// カラーシェーディング有効無効チェックボックスの使用可能フラグ設定処理のコールバック関数
    /// </summary>
    /// <param name="enable">使用可能フラグ</param>
    private void setEnableColorShadingCheckBox(bool enable)
    {
        this.chkOn.Enabled = enable;
    }

    /// <summary>
    /// チェックボタンの切り替えで使用可能／不可能を切り替えるコールバック関数
    /// </summary>
    /// <param name="enable">使用可能か</param>
    private void setEnablePanel(bool enable)
    {
        base.IsEnabled = enable;
    }

    /// <summary>
    /// PaletteViewのコールバック関数
    /// </summary>
    private void PaletteViewChange()
    {
    }

    /// <summary>
    /// 矩形領域を無効にした後に再描画を行うコールバック関数
    /// </summary>
    private void invalidate()
    {
    }

    /// <summary>
    /// ＢＬＧのカラーシェーディング有効無効チェックボックスの戻り値を受け取るコールバック関数
    /// </summary>
    /// <returns>ＢＬＧのカラーシェーディング有効無効チェックボックスの戻り値</returns>
    private bool getCheckColorShadingCheckBox()
    {
        return this.chkOn.State;
    }

    /// <summary>
    ///  補正パラメータを送るコールバック関数
    /// </summary>
    /// <param name="id">調整パラメータ番号</param>
    /// <param name="param">送る値</param>
    private void sendAdjustParamChangeMessage(EAdjustmentParameters id, AdjustChangeParam param)
    {
        this.adjustParamChanged?.Invoke(id, param);
    }

    /// <summary>
    /// CtmMultiSlider HandleValueChange
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="e">e</param>
    private void HandleSliderValueChanged(object sender, EventArgs e)
    {
        if (this.adjustParamChanged != null)
        {
            var slider = sender as CtmMultiSlider;

            var paramitems = new AdjustChangeParam();
            paramitems.iValue = slider.IntValue;

            this.adjustParamChanged(slider.Id, paramitems);
        }
    }

    #endregion
}
