/*
 * Defines a cross-platform view that re-exposes pointer, mouse and key input as .NET events. Each
 * Send method raises one event with m_obj as sender, which is this box unless ParentObj replaces
 * it, so handlers can receive an owning object instead. Tooltip and UniqueId are bindable
 * properties stored through GetValue and SetValue.
 */
using LanveNor.Common;
using System;
using System.ComponentModel;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Control
{
    public class MyBox : View, IMyBox
    {
        public static readonly BindableProperty TooltipProperty = BindableProperty.Create("Tooltip", typeof(string), typeof(MyBox));
        private object m_obj;
        public event EventHandler PointerEntered;
        public event MouseEventHandler PointerMoved;
        public event EventHandler PointerExited;
        public event EventHandler PointerPressed;
        public event EventHandler PointerReleased;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseDrag;
        public event KeyEventHandler KeyPressed;
        public event KeyEventHandler KeyReleased;

        /// <summary>
        /// Hidden from editor completion but still public; raises PointerEntered with empty args.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SendPointerEntered()
        {
            PointerEntered?.Invoke(m_obj, new EventArgs());
        }
        public void SendPointerMoved(Double x, Double y)
        {
            PointerMoved?.Invoke(m_obj, new MouseEventArgs(x, y));    
        }
        public void SendPointerExited()
        {
            PointerExited?.Invoke(m_obj, new EventArgs());
        }
        public void SendPointerPressed()
        {
            PointerPressed?.Invoke(m_obj, new EventArgs());
        }
        public void SendPointerReleased()
        {
            PointerReleased?.Invoke(m_obj, new EventArgs());
        }
        public void SendMouseDown(Double x, Double y)
        {
            MouseDown?.Invoke(m_obj, new MouseEventArgs(x, y));
        }
        /// <summary>
        /// Unlike SendMouseDown, mouse up and drag also pass the flags value into MouseEventArgs.
        /// </summary>
        public void SendMouseUp(Double x, Double y, long flags)
        {
            MouseUp?.Invoke(m_obj, new MouseEventArgs(x, y, flags));
        }
        public void SendMouseDrag(Double x, Double y, long flags)
        {
            MouseDrag?.Invoke(m_obj, new MouseEventArgs(x, y, flags));
        }
        /// <summary>
        /// isHandle starts false and is passed by ref; with several subscribers each sees the value
        /// left by the one before, and the last value is returned. No subscribers gives false.
        /// </summary>
        public bool SendKeyPressed(long code, long flags)
        {
            bool isHandle = false;
            KeyPressed?.Invoke(m_obj, new KeyEventArgs(code, flags), ref isHandle);
            return isHandle;
        }
        public bool SendKeyReleased(long code, long flags)
        {
            bool isHandle = false;
            KeyReleased?.Invoke(m_obj, new KeyEventArgs(code, flags), ref isHandle);
            return isHandle;
        }
        public int CanBecomeFirstResponder { get; set; }
        public int IsFirstResponder { get; set; }
        public string Tooltip
        {
            get => (string)GetValue(TooltipProperty);
            set => SetValue(TooltipProperty, value);
        }

        public MyBox()
        {
            CanBecomeFirstResponder = -1;
            IsFirstResponder = -1;
            m_obj = this;
        }
        public static readonly BindableProperty UniqueIdProperty =
			BindableProperty.Create("UniqueId", typeof(string), typeof(MyBox));

		public string UniqueId
		{
			get => (string)GetValue(UniqueIdProperty);
			set => SetValue(UniqueIdProperty, value);
		}
        /// <summary>
        /// Setting this changes the sender of every event raised afterwards.
        /// </summary>
        public object ParentObj
        {
            get => m_obj;
            set => m_obj = value;
        }
    }
}
