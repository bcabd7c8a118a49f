/*
 * A ContentView with an empty constructor and a set-only SelectedRow property. The property's
 * setter keeps nothing, so a selected row can be neither stored nor read back.
 */
using LanveNor.Manager.MainProcessManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using System.Collections.Generic;
using static LanveNor.Ui.Dictionary.DefinitionString;
using RectangleF = LanveNor.Ui.Control.RectangleF;
using LanveNor.Maui.Ui;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// ツリービュークラス
    /// </summary>
    public class CtmTreeView : ContentView
    {
        #region フィールド

        #endregion

        #region パブリックプロパティ

        /// <summary>
        /// SelectedRow プロパティ
        /// </summary>
        public int SelectedRow
        {
            // Any int, including negative values, is accepted and discarded.
            set
            {
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmTreeView()
        {
        }

        #endregion
    }
}
