/*
 * Adjust-mode palette view for iOS that sits on top of AdjustModeCtrlBase and turns raw UI event
 * payloads into calls on the base class. Its handlers receive the chosen value itself as sender. A
 * filter index is unboxed and shifted up by one into SetImageAdjustState. A name list index goes
 * to LstNameIndex, and a section string goes to SectionChanged. UpdateView runs in the other
 * direction, shifting an EmFilterMode down by one into ImageAdjustState, so the two offsets must
 * stay paired. Save clicks open a yes/no info dialog through the base helper.
 */
using Foundation;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using UIKit;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms.ReviewWindow;
using LanveNor.Ui.CommonAlert;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using System;
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.CompilerServices;
using CoreText;

namespace LanveNor.Ui.Control
{
    /// @class    AdjustModeCtrl
    /// 
    /// @brief    AdjustModeCtrl for 調整モード.
    public partial class AdjustModeCtrl : AdjustModeCtrlBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AdjustModeCtrl() : base()
        {
            // Builds the XAML-declared elements, so it has to run before anything touches them.
            InitializeComponent();
        }

        public void OnHandlerChanged(object sender, EventArgs evt)
        {
        }

        public LanveNor.Ui.AdustPalette.EPaletteProcessMode ProcessModeRv
        {
            set
            {
            }
        }

        #region Override
        /// <summary>
        /// XIB出し入れ
        /// </summary>
        public override void AwakeFromNib()
        {
            // Keeps the base class's nib handling in the chain; dropping this call would skip it.
            base.AwakeFromNib();
        }

        /// <summary>
        /// XIB出し入れ
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// DLL能力データの設定
        /// </summary>
        public void CapabilityData(ClassDllCapabilityData value)
        {
            // The base qualifier is needed because this method's own name hides the inherited
            // CapabilityData member, so an unqualified name would resolve to the method.
            base.CapabilityData = value;
        }
        #region UIEvent

        /// <summary>
        /// モード切替処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleFilterModeChanged(object sender, EventArgs e)
        {
            // The event passes the zero-based index as a boxed int in sender. Any other type
            // throws InvalidCastException, and null throws NullReferenceException.
            int index = (int)sender;

            // Index 0 becomes state 1 here, and UpdateView subtracts the same one, so the two
            // offsets must change together.
            SetImageAdjustState(index+1);
        }

        /// <summary>
        /// 保存ボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleBtnSaveClicked(object sender, EventArgs e)
        {
            // 登録確認
            MakeDialogGuideDetailArguments("", CommonAlert.DIALOG_ID.BUTTON_YES_AND_NO, CommonAlert.DIALOG_KINDS.INFO);
        }

        /// <summary>
        /// 名称リスト変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleLstNameChanged(object sender, EventArgs e)
        {
            // Same boxed-int contract as the filter handler: sender must be an int index.
            base.LstNameIndex = (int)sender;
        }

        /// <summary>
        /// セクション変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleSectionChanged(object sender, EventArgs e)
        {
            // A null sender is forwarded as an empty string, while a non-string sender throws
            // InvalidCastException.
            string selectItem = "";

            if (sender != null)
            {
                selectItem = (string)sender;
            }

            base.SectionChanged(selectItem);   // 変更
        }

        /// <summary>
        /// カスタム名称変更イベントハンドラ
        /// </summary>
        /// <param name="e"></param>
        protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
            base.HandleCustomNameEdited(e);
        }
        #endregion

        public void UpdateView(EmFilterMode mode, E_SPPA_SELECT_GROUP eSection, string name)
        {
            // Mode 1 maps to the ImageAdjustState with value 0. The enum cast checks nothing, so a
            // mode of 0 yields -1.
            ImageAdjustState state = (ImageAdjustState)((int)mode - 1);

            UpdateView(state, eSection, name);
        }

        /// <summary>
        /// 再生ツールの活性／非活性を設定する
        /// </summary>
        /// <param name="bBtnEnable"></param>
        /// <param name="duplicateImage"></param>
        public void UpdateRvToolEnable(bool bBtnEnable, DuplicateImage duplicateImage)
        {
            
        }

        /// <summary>
        /// 名称リスト更新
        /// </summary>
        public void UpdateNameList()
        {
            // Without the base qualifier, the call would resolve to this method and recurse until
            // the stack overflows.
            base.UpdateNameList();
        }

        public bool LoupeLockActive
        {
            set
            {
                
            }
        }
    }
}
