/*
 * Implements a five-position horizontal selector whose current column, 0 to 4, is held in the
 * SelectedColumn bindable property. The constructor lays a tap box over each of the five cells,
 * and releasing a box checks its cell, while the left and right arrow keys step the value down or
 * up. Checked cells flow through SelectionChanged into SelectionValueChanged, which raises
 * MatrixSelectionChanged unless the Value setter cleared the shared bSendValue flag, so code can
 * change the selection without notifying listeners. Title and Enabled share m_titleColor so the
 * title shows its configured colour while enabled and gray while disabled.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using UIKit;
using LanveNor.Manager;
using LanveNor.Common;
using LanveNor.Ui.Utilities;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;

namespace LanveNor.Ui.Control;

public partial class CtmHorizon5RadioButton : ContentView
{
    #region Bindable Porpities

    public static readonly BindableProperty RadioGrougNameProperty =
        BindableProperty.Create
        (
            "RadioGrougName",
            typeof(string),
            typeof(CtmHorizon5RadioButton),
            null,
            defaultBindingMode: BindingMode.TwoWay
        );

    /// <summary>
    /// Stores the selected column index that Value reads and writes; being two-way by default, a
    /// bound source follows every change.
    /// </summary>
    public static readonly BindableProperty SelectedColumnProperty =
        BindableProperty.Create
        (
            "SelectedColumn",
            typeof(int),
            typeof(CtmHorizon5RadioButton),
            null,
            defaultBindingMode: BindingMode.TwoWay
        );

    public string RadioGrougName
    {
        set { SetValue(RadioGrougNameProperty, value); }
        get { return (string)GetValue(RadioGrougNameProperty); }
    }

    public int SelectedColumn
    {
        set { SetValue(SelectedColumnProperty, value); }
        get { return (int)GetValue(SelectedColumnProperty); }
    }

    #endregion

    /// <summary>
    /// 選択状態が変更されると発生するイベント
    /// </summary>
    internal event EventHandler MatrixSelectionChanged;

    /// <summary>
    /// RadioButtonがDoubleTapされた結果、起こるSelectionChangedイベントかどうかを判別します
    /// true:通常通り、SelectionChangedイベントを呼び出します。
    /// false:MatrixSelectionChangedイベントを呼び出しません。
    /// </summary>
    bool bSendValue = true;

    public CtmHorizon5RadioButton()
    {
        InitializeComponent();

        //キー押下でのイベントを登録
        handlerBox.KeyPressed += KeyDown;

        // Create layout bounds for the HandlerBoxes
        var bounds = AbsoluteLayout.GetLayoutBounds(matrix);
        // The first box starts at the matrix origin and takes matrix0's requested size, and each
        // later box starts where the previous one ended, e.g. with the matrix at X=10 and 40-wide
        // cells the boxes start at 10, 50, 90, 130 and 170, so the boxes match the cells only as
        // far as the cells' requested sizes match their real ones.
        bounds = new Rect(bounds.X, bounds.Y, matrix0.WidthRequest, matrix0.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox0, bounds);

        bounds = new Rect(bounds.X + bounds.Width, bounds.Y, matrix1.WidthRequest, matrix1.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox1, bounds);

        bounds = new Rect(bounds.X + bounds.Width, bounds.Y, matrix2.WidthRequest, matrix2.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox2, bounds);

        bounds = new Rect(bounds.X + bounds.Width, bounds.Y, matrix3.WidthRequest, matrix3.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox3, bounds);

        bounds = new Rect(bounds.X + bounds.Width, bounds.Y, matrix4.WidthRequest, matrix4.HeightRequest);
        AbsLayout.SetLayoutBounds(handlerBox4, bounds);

        // Add PointerReleased event handler for each HandlerBox
        handlerBox0.PointerReleased += HandlerBox0_PointerReleased;
        handlerBox1.PointerReleased += HandlerBox1_PointerReleased;
        handlerBox2.PointerReleased += HandlerBox2_PointerReleased;
        handlerBox3.PointerReleased += HandlerBox3_PointerReleased;
        handlerBox4.PointerReleased += HandlerBox4_PointerReleased;

        // Add KeyPressed event handler for each HandlerBox
        handlerBox0.KeyPressed += KeyDown;
        handlerBox1.KeyPressed += KeyDown;
        handlerBox2.KeyPressed += KeyDown;
        handlerBox3.KeyPressed += KeyDown;
        handlerBox4.KeyPressed += KeyDown;
    }

    /// <summary>
    /// A release checks the matching cell; while the matrix is disabled it does nothing.
    /// </summary>
    private void HandlerBox0_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix0.IsChecked = true;
    }

    private void HandlerBox1_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix1.IsChecked = true;
    }

    private void HandlerBox2_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix2.IsChecked = true;
    }

    private void HandlerBox3_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix3.IsChecked = true;
    }

    private void HandlerBox4_PointerReleased(object sender, EventArgs e)
    {
        if (matrix.IsEnabled) matrix4.IsChecked = true;
    }

    /// <summary>
    /// 左右キー押下時の処理
    /// </summary>
    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
        //修飾キーの押下が無い状態でのみ
        if (NSUtility.IsNonKeyModifier(evt.ModifierFlags) == false)
        {
            // With a modifier key held the method leaves ret untouched, so the key is not reported
            // as handled.
            return;
        }

        switch (evt.KeyCode)
        {
            case (int)UIKit.UIKeyboardHidUsage.KeyboardRightArrow://右矢印キー
                {
                    //+ボタン相当のイベントを発生させる
                    HandleButtonActivatedPlus(null, null);

                    // ret = true reports the key as consumed; keys other than the two arrows leave
                    // ret unchanged.
                    ret = true;
                }
                break;
            case (int)UIKit.UIKeyboardHidUsage.KeyboardLeftArrow://左矢印キー
                {
                    //-ボタン相当のイベントを発生させる
                    HandleButtonActivatedMinus(null, null);

                    ret = true;
                }
                break;
        }
    }

    /// <summary>
    /// 押された矢印キーへと対応するようにしたMatrixAreaにフォーカスを当てる
    /// </summary>
    public void ActiveMatrixChanged()
    {
        // LastTouchedView becomes null when handlerBox has no platform handler yet, because both
        // the ?. and the as yield null.
        var appDelegate = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate);
        appDelegate.LastTouchedView=handlerBox.Handler?.PlatformView as UIView;
    }

    protected void Dispose(bool disposing)
    {
        if (m_titleColor != null)
        {
            m_titleColor = null;
        }
        // Only the handler on handlerBox is detached here; the cleared title colour means a later
        // Enabled change no longer restores a title colour.
        handlerBox.KeyPressed -= KeyDown;
    }

    Color m_titleColor;
    /// <summary>
    /// タイトル文字列ボックスにテキストを表示
    /// </summary>
    public string Title
    {
        set
        {
            // If the lookup returns null, text, font and colour all keep their previous values.
            LanveNor.Manager.PreferenceManager.StringTxtData strTxt = LanveNor.Ui.Utilities.Utility.GetStringTxt4Control(value);
            if (strTxt != null)
            {
                this.textFieldTitle.Text = strTxt.Text;
                this.textFieldTitle.FontFamily = strTxt.StringFont.Family;
                this.textFieldTitle.FontSize = strTxt.StringFont.Size;
                m_titleColor = strTxt.StringColor;
                if (m_titleColor != null)
                {
                    // The configured colour is applied only while enabled; it is kept in
                    // m_titleColor so Enabled can restore it later.
                    if (this.matrix.IsEnabled) this.textFieldTitle.TextColor = m_titleColor;
                }
                if (!this.matrix.IsEnabled) this.textFieldTitle.TextColor = Colors.Gray;
            }
        }
    }

    public int Value
    {
        set
        {
            // Assigning the current value is a no-op, so bSendValue is not cleared and no
            // selection is changed.
            if (SelectedColumn != value)
            {
                SelectedColumn = value;

                //イベントを発生させないようにしつつ選択状態を変更
                bSendValue = false;

                // The flag is cleared before SelectCell so a selection change this causes does not
                // reach MatrixSelectionChanged; SelectionValueChanged sets it back to true.
                this.matrix.SelectCell(value);
            }
        }
        get
        {
            return SelectedColumn;
        }
    }

    EAdjustmentParameters m_id;
    public EAdjustmentParameters Id
    {
        set
        {
            m_id = value;
        }
        get
        {
            return m_id;
        }
    }

    /// <summary>
    /// イネーブルステート
    /// </summary>
    public bool Enabled
    {
        set
        {
            // Only a real change updates the cells, background and title colour.
            if (this.matrix.IsEnabled != value)
            {
                this.matrix.IsEnabled = value;
                // Every child must be a CtmHorizon5RadioButtonCell, otherwise the cast throws
                // InvalidCastException.
                foreach (var viewElement in this.matrix.Children)
                {
                    ((CtmHorizon5RadioButtonCell)viewElement).Enabled = value;
                }
                if (value)
                {
                    this.imgBk.Source = "nr_selecter_pal.png";
                }
                else
                {
                    this.imgBk.Source = "nr_selecter_nonactive.png";
                }
                // Enabled restores the stored title colour, disabled forces gray, so the title
                // tracks the state whichever setter ran last.
                if (m_titleColor != null && this.matrix.IsEnabled)
                {
                    this.textFieldTitle.TextColor = m_titleColor;
                }
                if (!this.matrix.IsEnabled)
                {
                    this.textFieldTitle.TextColor = Colors.Gray;
                }
            }
        }
        get
        {
            return this.matrix.IsEnabled;
        }
    }

    /// <summary>
    /// 文字の表示有無
    /// </summary>
    public bool HiddenLabels
    {
        set
        {
            // Set-only: true hides both images and false shows them.
            this.imgLess.IsVisible = !value;
            this.imgMore.IsVisible = !value;
        }
    }


    /// <summary>
    /// 項目の選択状態に変更があったときに呼び出し
    /// </summary>
    void SelectionChanged(object sender, EventArgs evt)
    {
        // Events from senders that are not RadioButton are ignored.
        RadioButton button = (sender as RadioButton);

        if (button == null)
        {
            return;
        }

        // Unchecked events, such as from the cell losing its selection, are ignored so one change
        // is reported once, by the newly checked cell.
        if (button.IsChecked == false)
        {
            return;
        }

        SelectionValueChanged();
        ActiveMatrixChanged();
    }

    private void SelectionValueChanged()
    {
        // A false flag swallows exactly one notification, the one after a Value assignment.
        if (bSendValue == true)
        {
            if (MatrixSelectionChanged != null)
            {
                MatrixSelectionChanged(this, null);
            }
        }

        // Reset unconditionally so only the one pending notification is suppressed.
        bSendValue = true;
    }

    /// <summary>
    /// 右側のボタンが押されたときの処理。
    /// (テンキーを押されたときの処理もChaceし、セレクタの値を変更します。)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void HandleButtonActivatedPlus(object sender, EventArgs e)
    {
        // Upper bound of the five columns: at 4 the key or button does nothing, at 2 the value
        // becomes 3.
        if (Value >= 4)
        {
            return;
        }

        Value = Value + 1;

        // Raises MatrixSelectionChanged only if bSendValue is true at this point, and leaves the
        // flag set to true either way.
        SelectionValueChanged();
    }

    /// <summary>
    /// 左側のボタンが押されたときの処理。
    /// (テンキーを押されたときの処理もChaceし、セレクタの値を変更します。)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void HandleButtonActivatedMinus(object sender, EventArgs e)
    {
        // Lower bound: at 0 nothing changes, at 3 the value becomes 2.
        if (Value <= 0)
        {
            return;
        }

        Value = Value - 1;

        SelectionValueChanged();
    }
}
