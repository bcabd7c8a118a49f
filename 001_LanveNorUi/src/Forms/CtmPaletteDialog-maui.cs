/*
 * Declares a MAUI page type that also serves as a window delegate, along with the dialog, panel
 * and handler types built on it. CtmPaletteDialog derives from ContentPage, implements
 * IWindowDelegate and is tied to its XAML layout through the XamlFilePath attribute. GuideDialog,
 * PaletteDialog1 and PaletteDialog2 derive from it and override its virtual lifecycle, preference,
 * move, resize and close members. MonoToningPanel and MonoTotalAdjustPanel derive from
 * CtmPalettePanel, the type AddPanel accepts, and override its capability, parameter and handler
 * members. Most settable members are write-only, so callers push state in and can read back only
 * ProcessModeChanging, prefFrame and ShowWindowCalled.
 */
using System;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Handlers;

using Microsoft.Maui;

namespace LanveNor.Ui.Forms
{
    [XamlFilePath("PaletteDialog/CtmPaletteDialog.xaml")]
    public partial class CtmPaletteDialog : ContentPage, IWindowDelegate
    {
        /// <summary>
        /// Declared internal, so only code in the same assembly can subscribe. It reuses the
        /// AdjustParamChangedEventHandler delegate type from the control namespace.
        /// </summary>
        internal event global::LanveNor.Ui.Control.AdjustParamChangedEventHandler ProcessModeChanged;

        /// <summary>
        /// A plain EventHandler, so subscribers receive only the sender and an EventArgs with no
        /// payload of its own.
        /// </summary>
        internal event EventHandler CloseBoxClicked;

        /// <summary>
        /// Internal like the two events above, so drop notifications are visible only inside this
        /// assembly.
        /// </summary>
        internal event PaletteDropEventHandler PaletteDrop;

        /// <summary>
        /// processMode変更中かどうかのフラグ
        /// </summary>
        public bool ProcessModeChanging {
            // Anyone can read it, but the setter is protected, so only this class or a subclass
            // can change it. It starts false from the initializer.
            get;
            protected set;
        } = false;

        /// <summary>
        /// Starts at the fixed rectangle given in the initializer below. With a protected setter,
        /// outside code can only read it, while this class and its subclasses can replace it.
        /// </summary>
        public CoreGraphics.CGRect prefFrame {
            get;
            protected set;
        } = new CoreGraphics.CGRect(-3000, -3000, -1, -1);

        /// <summary>
        /// Parameterless, so each derived dialog's constructor, having no explicit base call, runs
        /// this one first.
        /// </summary>
        public CtmPaletteDialog()
        {
        }

        private  void HandlerBox_MouseDown(object sender, Control.MouseEventArgs e)
        {
        }

        private  void HandlerBox_MouseUp(object sender, Control.MouseEventArgs e)
        {
        }

        private  void Initialize()
        {
        }

        /// <summary>
        /// Has the (object, EventArgs) shape of EventHandler, so it can be attached to any
        /// EventHandler-typed event. Being non-virtual, it cannot be overridden by subclasses.
        /// </summary>
        protected  void OnHandlerChanged(object sender, EventArgs evt)
        {
        }

        /// <summary>
        /// Virtual and overridden by GuideDialog, PaletteDialog1 and PaletteDialog2, so a resize
        /// routed here runs the subclass version for those dialogs.
        /// </summary>
        protected virtual void OnSizeChanged(object sender, EventArgs evt)
        {
        }

        // モード独立編集の更新
        public static void UpdateCtmPaletteDialogWndLevel(bool bActivate)
        {
        }

        /// <summary>
        /// ドッキング中か
        /// </summary>
        public bool IsDocking {
            // Write-only because there is no getter, so a value set here cannot be read back
            // through this property.
            set
            {
            }
        }

        /// <summary>
        /// DisplayPanelが右側にドックされ拡張しているかどうか
        /// </summary>
        public bool IsDockRight {
            set
            {
            }
        }

        /// <summary>
        /// プロセスモードを変更可能か
        /// </summary>
        public bool CanProcessModeChange {
            // Write-only like the docking flags above, so callers cannot query the current setting
            // through this property.
            set
            {
            }
        }

        /// <summary>
        /// LoupeLockActive
        /// </summary>
        public bool LoupeLockActive {
            set
            {
            }
        }

        public bool FloatingPanel {
            set
            {
            }
        }

        /// <summary>
        /// Virtual and overridden by PaletteDialog1 and PaletteDialog2, so an assignment through a
        /// CtmPaletteDialog reference reaches their setter when the object is one of them.
        /// </summary>
        public virtual LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set
            {
            }
        }

        /// <summary>
        /// 画像加工エンジンへ渡すパラメータ
        /// </summary>
        public LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams {
            // Non-virtual, unlike CapabilityData, so no dialog subclass can replace how it is
            // received. The panel types override their own AdjustParams inherited from
            // CtmPalettePanel instead.
            set
            {
            }
        }

        /// <summary>
        /// パラメータ変更時に呼ばれるメソッドを追加します
        /// </summary>
        /// <param name="func">メソッドへのポインタ</param>
        public void PlusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }

        /// <summary>
        /// パラメータ変更時に呼ばれるメソッドを削除します
        /// </summary>
        /// <param name="func">メソッドへのポインタ</param>
        public void MinusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }

        /// <summary>
        /// Virtual, and each of the three derived dialogs overrides it.
        /// </summary>
        public virtual void AwakeFromNib()
        {
        }

        /// <summary>
        /// Protected and virtual, and among the derived dialogs only PaletteDialog2 overrides it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// PaletteDialogにアラインする panel を追加（CtmPaletteQuickView）
        /// </summary>
        /// <param name="view"></param>
        public void AddView(CtmPaletteCtrl view)
        {
        }

        /// <summary>
        /// PaletteDialogにアラインする panel を削除（CtmPaletteQuickView）
        /// </summary>
        /// <param name="view"></param>
        public void RemoveView(CtmPaletteCtrl view)
        {
        }
        
        #region Panel操作系
        /// <summary>
        /// Accepts any CtmPalettePanel, including the MonoToningPanel and MonoTotalAdjustPanel
        /// types declared below.
        /// </summary>
        public void AddPanel(CtmPalettePanel controller)
        {
        }

        /// <summary>
        /// Cメニューなどのパラメータから設定用関数
        /// 渡されたモードのパラメータを有効化する
        /// </summary>
        public void setPaletteState(LanveNor.Ui.AdustPalette.EPaletteProcessMode targetMode, uint state, int startDigit = 0)
        {
        }

        /// <summary>
        /// Protected virtual while closePreference is public virtual, so outside code can call the
        /// close path but only the class hierarchy can call the open path. All three derived
        /// dialogs override both.
        /// </summary>
        protected virtual void openPreference()
        {
        }

        public virtual void closePreference()
        {
        }
        #endregion

        #region IWindowDelegate
        /// <summary>
        /// ShowWindowがコールされたかどうか
        /// </summary>
        public bool ShowWindowCalled {
            // The setter is private, so derived dialogs cannot change this flag; only
            // CtmPaletteDialog itself can. It starts false.
            get;
            private set;
        } = false;

        /// <summary>
        /// Takes only a sender object, the same shape as ShowWindowEx, Window_OrderFront and
        /// Window_OrderOut below.
        /// </summary>
        public void ShowWindow(object sender)
        {
        }

        public void ShowWindowEx(object sender)
        {
        }

        public void Window_OrderFront(object sender)
        {
        }

        public void Window_OrderOut(object sender)
        {
        }


        /// <summary>
        /// ProcessModeチェンジハンドル
        /// </summary>
        /// AdjustmentParameterはすでに変更処理済みのため、ここではProcessModeが変わった照会を飛ばすだけにする。
        private void HandleProcessModeChanged(global::LanveNor.Common.EAdjustmentParameters id, global::LanveNor.Ui.AdustPalette.AdjustChangeParam param)
        {
        }

        /// <summary>
        /// Takes EProcessMode from the common namespace, a different enum from the
        /// EPaletteProcessMode that setPaletteState receives.
        /// </summary>
        public void UpdateProcessMode(global::LanveNor.Common.EProcessMode eMode)
        {
        }

        /// <summary>
        /// Receives a Foundation NSNotification, as do DidResize, DidBecomeKey and the live-resize
        /// callbacks. DidMoved takes mouse event arguments instead.
        /// </summary>
        public void DidResignKey(Foundation.NSNotification notification)
        {
        }

        public void DidResize(Foundation.NSNotification notification)
        {
        }

        /// <summary>
        /// Virtual and overridden by all three derived dialogs. Its (object, MouseEventArgs)
        /// signature lets it be attached directly to a mouse event.
        /// </summary>
        public virtual void DidMoved(object sender, Control.MouseEventArgs e)
        {
        }

        public void WillStartLiveResize(Foundation.NSNotification notification)
        {
        }

        public void DidEndLiveResize(Foundation.NSNotification notification)
        {
        }

        /// <summary>
        /// Virtual, and GuideDialog, PaletteDialog1 and PaletteDialog2 each override it to answer
        /// the close notification themselves.
        /// </summary>
        public virtual void WindowWillClose(Foundation.NSObject sender)
        {
        }

        /// <summary>
        /// ドッキング非最前面状態をキャンセルする
        /// </summary>
        public void ResetActiveNonDocing()
        {
        }

        /// <summary>
        /// Takes the ReviewWindow involved, unlike ResetActiveNonDocing, which takes no argument.
        /// </summary>
        public void ResetActiveDocing(LanveNor.Ui.Forms.ReviewWindow revWindow)
        {
        }

        public void DidBecomeKey(Foundation.NSNotification notification)
        {
        }

        /// <summary>
        /// 表示サイズ変更を forms-CtmPaletteDialog に通知
        /// </summary>
        public void NotifyChangeViewSize()
        {
        }
        #endregion
    } // class CtmPaletteDialog

    /// <summary>
    /// ガイド系用Paletteダイアログ
    /// </summary>
    public class GuideDialog : CtmPaletteDialog
    {
        /// <summary>
        /// C# runs the parameterless CtmPaletteDialog constructor before this body, because no base
        /// call is written.
        /// </summary>
        public GuideDialog()
        {
        }

        /// <summary>
        /// Write-only like the base class's settable members, so the assigned picture box cannot be
        /// read back here.
        /// </summary>
        public LanveNor.Ui.Control.CtmPictureBox PictureBoxController {
            set
            {
            }
        }

        public SkiaSharp.SKImage orgDlgImage {
            set
            {
            }
        }

        public bool bInitRcDisp {
            set
            {
            }
        }

        /// <summary>
        /// setGuideHistUpdate, setGuideNaviUpdate and setGuideInfoUpdate share one parameter type,
        /// GuideParamBase, which the GuideParam property also accepts.
        /// </summary>
        public void setGuideHistUpdate(Ui.Guide.GuideParamBase param)
        {
        }

        public void setGuideNaviUpdate(Ui.Guide.GuideParamBase param)
        {
        }

        public void setGuideInfoUpdate(Ui.Guide.GuideParamBase param)
        {
        }

        public Ui.Guide.GuideParamBase GuideParam {
            set {}
        }

        public override void AwakeFromNib()
        {
        }

        /// <summary>
        /// Not an override, since the base declares only AddPanel for a single panel. This method
        /// is reachable only through a GuideDialog reference.
        /// </summary>
        public void AddPanels()
        {
        }

        /// <summary>
        /// Overrides the protected virtual base method, so a call to openPreference made inside
        /// CtmPaletteDialog runs this version on a GuideDialog.
        /// </summary>
        protected override void openPreference()
        {
        }

        /// <summary>
        /// ドッキング保持のために、継承先で window の close をキャンセルする
        /// </summary>
        public override void closePreference()
        {
        }

        public override void WindowWillClose(Foundation.NSObject sender)
        {
        }

        /// <summary>
        /// Overrides the virtual base handler, so a move routed through a CtmPaletteDialog
        /// reference runs this version for a GuideDialog.
        /// </summary>
        public override void DidMoved(object sender, Control.MouseEventArgs e)
        {
        }

        protected override void OnSizeChanged(object sender, EventArgs evt)
        {
        }

        /// <summary>
        /// ヒストグラムHandleの追加（WxPaletteGuideBase共通の為ここに追加）
        /// </summary>
        /// <param name="handler">Handler</param>
        /// <param name="bPlusEqual">bool モード変更時の充当判断用</param>
        public void SetHandleHistgramView(EventHandler handler, bool bPlusEqual)
        {
        }

        /// <summary>
        /// 輝度差警告のアップデート
        /// </summary>
        /// <param name="bWarning">bool 輝度差が強いならtrue</param>
        public void updateWarningCheckBox(bool bWarning)
        {
        }
    } // GuideDialog

    /// <summary>
    /// Derives from CtmPalettePanel rather than from the dialog, so an instance can be passed to
    /// CtmPaletteDialog.AddPanel.
    /// </summary>
    public class MonoToningPanel : CtmPalettePanel
    {
        public MonoToningPanel()
        {
        }

        /// <summary>
        /// Private, so it is reachable only from this class. The same-named private methods in
        /// CtmPaletteDialog and MonoTotalAdjustPanel are separate members.
        /// </summary>
        private  void Initialize()
        {
        }

        public override void AwakeFromNib()
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Overrides BatchDisplay from CtmPalettePanel; CtmPaletteDialog declares no member with
        /// this name.
        /// </summary>
        public override bool BatchDisplay {
            set
            {
            }
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set
            {
            }
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams {
            set
            {
            }
        }

        /// <summary>
        /// パラメータ変更時に呼ばれるメソッドを追加します
        /// </summary>
        /// <param name="func">メソッドへのポインタ</param>
        public override void PlusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }

        /// <summary>
        /// パラメータ変更時に呼ばれるメソッドを削除します
        /// </summary>
        /// <param name="func">メソッドへのポインタ</param>
        public override void MinusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }
    }// MonoToningPanel

    /// <summary>
    /// Also derives from CtmPalettePanel, and overrides more of it than MonoToningPanel does,
    /// adding LoupeLockActive and UpdatedPickerMode.
    /// </summary>
    public class MonoTotalAdjustPanel : CtmPalettePanel
    {
        public MonoTotalAdjustPanel()
        {
        }

        private  void Initialize()
        {
        }


        public override void AwakeFromNib()
        {
        }

        protected override void Dispose(bool disposing)
        {
        }


        public override bool BatchDisplay {
            set
            {
            }
        }

        /// <summary>
        /// Overrides the panel base member. The dialog's LoupeLockActive is a separate, non-virtual
        /// property on CtmPaletteDialog.
        /// </summary>
        public override bool LoupeLockActive {
            set
            {
            }
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set
            {
            }
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParams {
            set
            {
            }
        }

        /// <summary>
        /// ピッカーの色空間が変わった時
        /// </summary>
        public override void UpdatedPickerMode(global::LanveNor.Common.E_SELF_ADJ  newMode)
        {
        }

        public override void PlusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }

        public override void MinusEqualAdjustParamChanged(Control.AdjustParamChangedEventHandler func)
        {
        }


        /// <summary>
        /// PaletteDialog1 declares a member with the same name and signature, but the two belong to
        /// unrelated types and neither overrides the other.
        /// </summary>
        public void setEnableTotalAdjust(bool enable)
        {
        }
    }// MonoTotalAdjustPanel

    /// <summary>
    /// Internal, so unlike GuideDialog and PaletteDialog2 it cannot be used from outside this
    /// assembly.
    /// </summary>
    internal class PaletteDialog1 : CtmPaletteDialog
    {
        public PaletteDialog1()
        {
        }

        public override void AwakeFromNib()
        {
        }

        /// <summary>
        /// Like GuideDialog.AddPanels, this is a separate method from the base AddPanel and is
        /// reached only through a PaletteDialog1 reference.
        /// </summary>
        public void AddPanels()
        {
        }

        protected override void openPreference()
        {
        }


        /// <summary>
        /// ドッキング保持のために、継承先で window の close をキャンセルする
        /// </summary>
        public override void closePreference()
        {
        }

        public override void WindowWillClose(Foundation.NSObject sender)
        {
        }

        public override void DidMoved(object sender, Control.MouseEventArgs e)
        {
        }

        protected override void OnSizeChanged(object sender, EventArgs evt)
        {
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set
            {
            }
        }
        
        /// <summary>
        /// Takes a color mode and a white-balance preset together in a single call.
        /// </summary>
        public void SetOriginalValues(global::LanveNor.Common.EColorMode mode, global::LanveNor.Common.EWhiteBalancePreset preset)
        {
        }
        
        /// <summary>
        /// オリジナルスライダー識言値の指定
        /// </summary>
        public void SetOriginalSliderValue(int slNum, int slDen)
        {
        }
        
        /// <summary>
        /// オリジナルのプリセット初期値
        /// </summary>
        public global::LanveNor.Common.EColorModeDuoTone SetOriginalPresetValue {
            set
            {
            }
        }

        /// <summary>
        /// ReviewWindowからの通知で変更
        /// </summary>
        public void UpdateRvToolsValue(global::LanveNor.Ui.AdustPalette.EPaletteProcessMode paletteMode, global::LanveNor.Common.EmFilterMode newMode, global::LanveNor.Common.E_SPPA_SELECT_GROUP eSection, string newName)
        {
        }

        public void setEnableTotalAdjust(bool enable)
        {
        }

        /// <summary>
        /// ヒストグラム画像の更新
        /// </summary>
        /// <param name="histData">ヒストグラムデータ</param>
        public void UpdateHistgramImage(byte[] histData)
        {
        }
    } // PaletteDialog1

    /// <summary>
    /// Public, unlike PaletteDialog1, and the only derived dialog that also overrides
    /// Dispose(bool).
    /// </summary>
    public class PaletteDialog2 : CtmPaletteDialog
    {
        public PaletteDialog2()
        {
        }

        public override void AwakeFromNib()
        {
        }

        public void AddPanels()
        {
        }

        /// <summary>
        /// Overrides the protected virtual base Dispose, so disposal through the base type runs
        /// this version for a PaletteDialog2.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        public void ConfirmShowHide(bool bRevShowHideAdjust)
        {
        }

        protected override void openPreference()
        {
        }

        /// <summary>
        /// ドッキング保持のために、継承先で window の close をキャンセルする
        /// </summary>
        public override void closePreference()
        {
        }

        public override void WindowWillClose(Foundation.NSObject sender)
        {
        }

        public override void DidMoved(object sender, Control.MouseEventArgs e)
        {
        }

        protected override void OnSizeChanged(object sender, EventArgs evt)
        {
        }

        public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData {
            set
            {
            }
        }

        /// <summary>
        /// setEnableHighlightCorrect and setEnableGhost each take a single enable flag and are
        /// declared only on this dialog.
        /// </summary>
        public void setEnableHighlightCorrect(bool enable)
        {
        }

        public void setEnableGhost(bool enable)
        {
        }
    }// PaletteDialog2

    /// <summary>
    /// Derives from the MAUI WindowHandler and declares only a static constructor.
    /// </summary>
    public class CtmWindowHandler : WindowHandler
    {
        /// <summary>
        /// The runtime runs a static constructor at most once, before the type is first used.
        /// </summary>
        static CtmWindowHandler()
        {
        }

    }
}
