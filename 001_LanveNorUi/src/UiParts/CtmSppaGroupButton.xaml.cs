/*
 * Runs a four-option selector: SelectedIndex is a two-way bindable int, and Enabled turns the
 * matrix and its four radio buttons on or off together. When disabled, the buttons' text goes gray
 * and all checks clear; when enabled, the button for SelectedIndex is checked again.
 * SelectionChanged raises ValueChanged, except while Enabled is rewriting check states, which
 * m_bUpdatingState marks.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.UiParts;

public partial class CtmSppaGroupButton : ContentView
{
    public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
        "SelectedIndex", typeof(int), typeof(CtmSppaGroupButton), default(int), BindingMode.TwoWay
    );
    public int SelectedIndex
    {
        get { return (int)GetValue(SelectedIndexProperty); }
        set { SetValue(SelectedIndexProperty, value); }
    }
    bool m_bEnabled;
    Color? m_bkTextColor;
    /// <summary>
    /// Set for the duration of Enabled's check-state changes, so SelectionChanged does not report
    /// changes the code makes itself.
    /// </summary>
    bool m_bUpdatingState;
    internal event EventHandler? ValueChanged;
    public CtmSppaGroupButton()
    {
        InitializeComponent();
        Initialize();
    }
    void Initialize()
    {
        m_bkTextColor = Colors.White;

        MAUIUtility.SetupResourceTxt(matrix);

        m_bUpdatingState = false;
    }
    public bool Enabled
    {
        get
        {
            return m_bEnabled;
        }
        set
        {
            m_bUpdatingState = true;
            m_bEnabled = value;
            matrix.IsEnabled = matrix0.IsEnabled = matrix1.IsEnabled = matrix2.IsEnabled = matrix3.IsEnabled = m_bEnabled;
            // Initialize sets m_bkTextColor to White, so this capture runs only if it is null; it
            // keeps the enabled text color to restore later.
            if (m_bkTextColor == null && !value)
            {
                m_bkTextColor = matrix0.TextColor;
            }
            matrix0.TextColor = matrix1.TextColor = matrix2.TextColor = matrix3.TextColor = m_bEnabled ? m_bkTextColor! : Colors.Gray;

            if (m_bEnabled)
            {
                // An index outside 0 to 3 leaves every button unchecked.
                switch (SelectedIndex)
                {
                    case 0: matrix0.IsChecked = true; break;
                    case 1: matrix1.IsChecked = true; break;
                    case 2: matrix2.IsChecked = true; break;
                    case 3: matrix3.IsChecked = true; break;
                }
            }
            else
            {
                matrix0.IsChecked = matrix1.IsChecked = matrix2.IsChecked = matrix3.IsChecked = false;
            }
            m_bUpdatingState = false;
        }
    }
    /// <summary>
    /// インデックスを指定してセル選択
    /// </summary>
    public void SelectCell(int idx)
    {
        SelectedIndex = idx;
        // The property is set first, so the matrix cell is chosen from the stored value.
        LayoutExtention.SelectCell(matrix, SelectedIndex);
    }
    /// <summary>
    /// セル選択変更イベントハンドラ
    /// </summary>
    public void SelectionChanged(object? sender, EventArgs evt)
    {
        CtmOvalRadioButton? b = sender as CtmOvalRadioButton;
        if (b != null)
        {
            // Only a button that became checked goes on; senders that are not CtmOvalRadioButton
            // skip this test.
            if (b.IsChecked == false)
            {
                return;
            }
        }

        if (!m_bUpdatingState)
        {
            // Listeners receive null event args.
            if (ValueChanged != null) ValueChanged(this, null!);
        }
    }
}
