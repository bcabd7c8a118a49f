/*
 * Delays and relocates tool tips: every popup of the base ToolTip is cancelled, and the text is
 * shown instead by one static ToolTip placed 20 pixels below the cursor for up to 10 seconds.
 * SetToolTip registers a control with its caption and passes the same caption and mouse handlers
 * down to all its descendants. Popup and MouseLeave map a descendant back to its nearest
 * registered ancestor. Leaving a control hides and disposes the shown tip once the cursor is
 * outside that control; otherwise a 100 ms timer keeps checking the cursor until it leaves or the
 * display time runs out.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace LanveNor.UiParts
{
    /// <summary>
    /// TooTipのDisplayを遅延させるクラス
    /// </summary>
    public class CtmToolTip : ToolTip
    {
        /// <summary>
        /// Captions keyed by each control passed to SetToolTip; descendants are not stored here, so
        /// they are looked up through FindParentControl.
        /// </summary>
        private Dictionary<Control, string> toolTipMessageMap = new Dictionary<Control, string>();
        /// <summary>
        /// Controls registered directly through SetToolTip; a control not in this list is first
        /// mapped to a registered ancestor.
        /// </summary>
        private List<Control> parentControlMap = new List<Control>();
        /// <summary>
        /// Static, so at most one custom tip is open across all instances; null means nothing is
        /// shown and a new popup is allowed.
        /// </summary>
        private static ToolTip showTp = null;
        private Control popupControl = new Control();
        private Timer hideTimer = new Timer();
        private DateTime? popupDateTime;
        private IContainer components = null;

        /// <summary>
        /// Applies a function to each direct child of a collection; callers recurse through it, so
        /// descendants are handled before the control itself.
        /// </summary>
        private Action<Control.ControlCollection, Action<Control>> eachControlAction = ((control, function) =>
        {
            foreach (Control element in control)
            {
                function.Invoke(element);
            }
        });

        private const int Y_LINE = 20;
        private const int VIWE_TIME = 10000;

        private const int HIDE_TIMER_INTERVAL = 100;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CtmToolTip()
        {
            InitializeComponent();
            // Popup fires after the cursor rests 1000 ms on a control, but the base tip is never
            // displayed because the Popup handler cancels it.
            this.InitialDelay = 1000;
            this.ReshowDelay = 1000;
            this.AutoPopDelay = VIWE_TIME;
            this.ShowAlways = true;
            this.OwnerDraw = true;
            this.Popup += new PopupEventHandler(this.CtmToolTip_Popup);
            this.Disposed += this.CtmToolTip_Disposed;
            this.hideTimer.Interval = HIDE_TIMER_INTERVAL;
            this.hideTimer.Tick += CtmHideTimer_Tick;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same control is registered twice.
        /// </summary>
        public new void SetToolTip(Control control, string caption)
        {
            this.eachControlAction.Invoke(control.Controls, (data) =>
            {
                this.SetChildToolTip(data, caption);
            });
            toolTipMessageMap.Add(control, caption);
            parentControlMap.Add(control);
            control.MouseLeave += this.Control_MouseLeave;
            control.MouseEnter += this.Control_MouseEnter;

            base.SetToolTip(control, caption);
        }
        /// <summary>
        /// Gives a descendant the same caption and handlers without adding it to either map, so
        /// Popup and MouseLeave on it resolve to the registered ancestor.
        /// </summary>
        private void SetChildToolTip(Control control, string caption)
        {
            this.eachControlAction.Invoke(control.Controls, (data) =>
            {
                this.SetChildToolTip(data, caption);
            });
            control.MouseLeave += this.Control_MouseLeave;
            control.MouseEnter += this.Control_MouseEnter;

            base.SetToolTip(control, caption);
        }

        private void ReleaseMouseEvent(Control control)
        {
            this.eachControlAction.Invoke(control.Controls, (data) =>
            {
                this.ReleaseMouseEvent(data);
            });
            control.MouseLeave -= this.Control_MouseLeave;
            control.MouseEnter -= this.Control_MouseEnter;
        }

        private void CtmToolTip_Popup(object sender, PopupEventArgs e)
        {
            // Always cancels the base tip; showTp displays the text instead.
            e.Cancel = true;
            var targetControll = e.AssociatedControl;

            Control baseControl = null;
            // A popup on a descendant is redirected to the nearest registered ancestor, whose
            // caption and bounds are used.
            if (!this.parentControlMap.Contains(targetControll))
            {
                baseControl = this.FindParentControl(targetControll);
            }
            targetControll = baseControl == null ? targetControll : baseControl;

            if (targetControll == null) { return; }

            var p = targetControll.PointToClient(Cursor.Position);
            // Shows only when the cursor is inside the resolved control and no tip is open;
            // popupDateTime and popupControl drive the timer-based hide.
            if (targetControll.ClientRectangle.Contains(targetControll.PointToClient(Cursor.Position)) && showTp == null)
            {
                showTp = new ToolTip();
                var message = this.toolTipMessageMap[targetControll];
                showTp.ShowAlways = true;
                showTp.Show(message, targetControll, p.X, p.Y + 20, VIWE_TIME);

                this.popupDateTime = DateTime.Now;
                this.popupControl = targetControll;
            }
        }
        private void Control_MouseLeave(object sender, EventArgs e)
        {
            this.ToolTipHide(sender as Control);
        }

        /// <summary>
        /// Entering any hooked control cancels pending cursor checks.
        /// </summary>
        private void Control_MouseEnter(object sender, EventArgs e)
        {
            this.hideTimer.Stop();
        }

        /// <summary>
        /// 表示を解除
        /// </summary>
        private void CtmToolTip_Disposed(object sender, EventArgs e)
        {
            // Recursively unhooks each registered control and all its descendants.
            foreach (var control in this.toolTipMessageMap.Keys)
            {
                this.ReleaseMouseEvent(control);
            }

            this.Popup -= new PopupEventHandler(this.CtmToolTip_Popup);
            this.hideTimer.Stop();
            this.hideTimer.Dispose();
            this.hideTimer.Tick -= CtmHideTimer_Tick;
            this.Disposed -= CtmToolTip_Disposed;
        }

        private Control FindParentControl(Control control)
        {
            Control chs;

            do
            {
                chs = control.Parent;
                if (chs != null && this.toolTipMessageMap.ContainsKey(chs))
                {
                    return chs;
                }
                control = chs;
            } while (chs != null);
            return chs;
        }

        private void ToolTipHide(Control control)
        {
            Control parent = null;

            // MouseLeave on a descendant can mean the cursor only moved within the ancestor, so
            // the timer is started to recheck the ancestor's bounds later.
            if (!this.parentControlMap.Contains(control))
            {
                parent = this.FindParentControl(control);

                // 自壊式Timerで保険
                this.hideTimer.Start();
            }
            control = parent == null ? control : parent;

            if (control == null) { return; }

            // With the cursor outside the resolved control, the shared tip is hidden and disposed
            // and all popup state is cleared.
            if (!control.ClientRectangle.Contains(control.PointToClient(Cursor.Position)))
            {
                // 非表示及びTooTipインスタンスを破棄
                if (showTp != null)
                {
                    showTp.Hide(control);
                    showTp.Active = false;
                    showTp.Dispose();
                }
                this.popupDateTime = null;
                this.popupControl = null;
                this.hideTimer.Stop();
                showTp = null;
            }
            else if (!this.DelayStopTimer())
            {
                this.hideTimer.Start();
            }
            this.Active = false;
            this.Active = true;
        }

        private void CtmHideTimer_Tick(object sender, EventArgs e)
        {
            if (showTp == null)
            {
                this.hideTimer.Stop();
                return;
            }
            // Rechecks the cursor against the control that owns the open tip.
            this.ToolTipHide(this.popupControl);
        }

        /// <summary>
        /// タイマー自壊処理。状態を鑑み、タイマー止める事も忘れずに
        /// </summary>
        private bool DelayStopTimer()
        {
            if (!this.popupDateTime.HasValue)
            {
                return false;
            }

            // Returns true once VIWE_TIME has elapsed since the popup and stops the timer; for
            // example, a tip shown at t ms gives true from t + 10000 onward.
            if (DateTime.Now.CompareTo(this.popupDateTime?.AddMilliseconds(VIWE_TIME)) >= 0)
            {
                this.hideTimer.Stop();
                return true;
            }

            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
