/*
 * Adds write-only properties to a RadioButton subclass. Most setters keep no state and only write
 * a trace line through Logic.DevPrint. Title, StringColor and StringFont store their value in a
 * backing field and then call SetString, which also only logs. displaySize is stored without any
 * further call. Hidden and Enabled act directly on the base IsVisible and IsEnabled properties, so
 * whichever of them is set last decides visibility.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using Color = Microsoft.Maui.Graphics.Color;
using Rect = Microsoft.Maui.Graphics.Rect;
using Common;
using LanveNor.Common;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control;

#region サポートクラス
#endregion

#region CtmOvalRadioButton

/// <summary>
/// 表示する文字（アイコン）が楕円形のラジオボタンコントロールです.
/// <para>
/// ※ CCM２では、Checkedを変更するとCheckChangedイベントハンドラが発生しますがSKIAでは発生しませんので注意してください。
/// </para>
/// </summary>
public partial class CtmOvalRadioButton : RadioButton
{
    #region プロパティ

    #region AdjustButton

    /// <summary>
    /// 調整選択項目用画像を取得・設定します.
    /// </summary>
    public ImageSource BaseImageSource
    {
        set
        {
            // The assigned value is not kept anywhere; the setter only writes a trace line.
            Logic.DevPrint($"CtmOvalRadioButton.set_BaseImageSource");
        }
    }

    #endregion AdjustButton

    #region IconImageSource

    /// <summary>
    /// チェックマーク表示用画像です.
    /// </summary>
    public ImageSource IconImageSource
    {
        set
        {
            Logic.DevPrint($"CtmOvalRadioButton.set_IconImageSource");
        }
    }

    #endregion IconImageSource

    #region IconImageVisible

    /// <summary>
    /// チェックマークの表示状態を取得・設定します.
    /// </summary>
    public bool IconImageVisible
    {
        set
        {
            Logic.DevPrint($"CtmOvalRadioButton.set_IconImageVisible");
        }
    }

    #endregion IconImageVisible

    #region TextLayout

    /// <summary>
    /// テキストレイアウトを取得・設定します.
    /// </summary>
    public Rect TextLayout
    {
        set
        {
            Logic.DevPrint($"CtmOvalRadioButton.set_TextLayout");
        }
    }

    #endregion TextLayout
    #region Title

    /// <summary>
    /// 文字列を取得・設定します.
    /// </summary>
    public new String Title
    {
        set
        {
            // The field is written before SetString runs, so SetString always sees the new title;
            // StringColor and StringFont follow the same store-then-refresh order.
            _Title = value;
            SetString();
        }
    }

    #endregion Title

    #region StringColor

    /// <summary>
    /// 文字列カラーです.
    /// </summary>
    public Color StringColor
    {
        set
        {
            _StringColor = value;
            SetString();
        }
    }

    #endregion StringColor

    #region StringFont

    /// <summary>
    /// 文字フォントです.
    /// </summary>
    public Microsoft.Maui.Font StringFont
    {
        set
        {
            _StringFont = value;
            SetString();
        }
    }

    #endregion StringFont

    #region displaySize

    /// <summary>
    /// 表示対象のサイズです.
    /// </summary>
    public ECharIconSize displaySize
    {
        set
        {
            // Unlike the string setters, this only stores the size and does not call SetString.
            _displaySize = value;
        }
    }

    #endregion displaySize

    #region Hidden
    public bool Hidden
    {
        set
        {
            // The flag is inverted: Hidden = true sets IsVisible to false, and Hidden = false
            // makes the button visible again.
            this.IsVisible = !value;
        }
    }
    #endregion Hidden

    #region Enabled
    public new bool Enabled
    {
        set
        {
            // One flag drives both visibility and enablement, so Enabled = false hides the button
            // as well as disabling it, and Enabled = true undoes an earlier Hidden = true.
            this.IsVisible = value;
            this.IsEnabled = value;
        }
    }
    #endregion Enabled

    #endregion プロパティ

    #region メソッド

    #region CtmOvalRadioButton

    /// <summary>
    /// 初期化してインスタンスを返します.
    /// </summary>
    public CtmOvalRadioButton()
    {
    }

    #endregion CtmOvalRadioButton

    #region onChcekChanged

    /// <summary>
    /// チェック変化時に呼び出すハンドラです
    /// </summary>
    /// <param name="evt">イベントオブジェクトです.</param>
    private void OnChcekChanged(object? sender, EventArgs evt)
    {
    }

    #endregion onChcekChanged

    #region SetString

    /// <summary>
    /// 文字列を設定します.
    /// </summary>
    private void SetString()
    {
        // This is the common refresh step for the Title, StringColor and StringFont setters; it
        // writes a trace line and changes nothing else.
        Logic.DevPrint($"CtmOvalRadioButton.SetString()");
    }

    #endregion SetString

    #endregion メソッド

    static CtmOvalRadioButton() { }
}

#endregion CtmOvalRadioButton
