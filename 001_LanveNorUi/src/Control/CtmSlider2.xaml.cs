/*
 * Implements a horizontal value slider for Mac Catalyst. A MAUI AbsoluteLayout holds a background
 * bar image and a handler box that takes clicks and keys, and a native CtmSliderButton thumb sits
 * on top as a UIKit subview. Value is clamped to MinValue..MaxValue, optionally snapped to the
 * tick spacing, and turned into the thumb's frame X as (value - MinValue) * _barWidth /
 * _rangeSlidersMax. Clicks and drags take the reverse path through ToSliderValueDelta.
 * OnHandlerChanged wires the thumb's key, drag and mouse-up events and sets _barWidth, and held
 * arrow keys repeat on a 0.1-second timer until the same key is released.
 */
using System;
using System.IO;
using System.Net.Mail;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;
using Common_MAUI;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.Control
{
    public partial class CtmSlider2 : Microsoft.Maui.Controls.ContentView
    {
        public static float kFrameMargin  = 6;
        private readonly float kThumbMargin = 3;
        private int mouseState;
        private int hoverState;
		private Microsoft.Maui.Graphics.Size thumbImageSize;
		public static readonly BindableProperty BackgroundImageProperty =
			BindableProperty.Create(nameof(BackgroundImage), typeof(ImageSource), typeof(CtmSlider2), default(ImageSource));

        public ImageSource BackgroundImage
        {
            get { return (ImageSource)GetValue(BackgroundImageProperty); }
            set { SetValue(BackgroundImageProperty, value); }
        }
        /// <summary>
        /// Raised after clicks, drags, mouse-up and key steps, with the slider as sender and null
        /// event args.
        /// </summary>
        public event EventHandler HandleSliderValueChange;
        public event EventHandler HandleMouseDown;
        public int Tag;
        /// <summary>
        /// Continuous is true during a key step or drag and false after mouse-up.
        /// </summary>
        public bool Continuous;
        /// <summary>
        /// Dragging is 0 for a key step from the thumb, 1 while dragging and 2 once the mouse is
        /// released.
        /// </summary>
        public int Dragging;
        /// <summary>
        /// Spacing between tick marks in value units; a value of exactly 1 turns snapping off in
        /// Value and in drag handling.
        /// </summary>
        private float _TickMarksValue = 1f;
        public float TickMarksValue { get { return _TickMarksValue; } }
        private int _TickMarksCount = 1;
        public int TickMarksCount 
        { 
            get { return _TickMarksCount; } 
            // Spacing is range / (count - 1): with -5..5 and a count of 3 it is 10 / 2 = 5, so
            // values snap to -5, 0 and 5. A count of 11 gives 1, which disables snapping, and
            // counts of 1 or less keep the previous spacing.
            set 
            { 
                _TickMarksCount = value;
                if (1 < _TickMarksCount)
                {
                    _TickMarksValue = (float)_rangeSlidersMax / (_TickMarksCount - 1);
                }
            } 
        }

        CtmSliderButton btnSlider = new CtmSliderButton();
  
        private float _barLeft;
        private float _barWidth;
        private float _barHeight;

        private float _MinValue = -5;
        public float MinValue
        {
            get { return _MinValue; }
            set 
            { 
                _MinValue = value;
                // Both bound setters recompute the whole-number range and the tick spacing, so the
                // bounds can be set in either order.
                _rangeSlidersMax = (ushort)(MaxValue - MinValue);
                if (1 < _TickMarksCount)
                {
                    _TickMarksValue = (float)_rangeSlidersMax / (_TickMarksCount - 1);
                }
            }
        }
        
        private float _MaxValue = 5;
        public float MaxValue
        {
            get { return _MaxValue; }
            set 
            { 
                _MaxValue = value;
                _rangeSlidersMax = (ushort)(MaxValue - MinValue);
                if (1 < _TickMarksCount)
                {
                    _TickMarksValue = (float)_rangeSlidersMax / (_TickMarksCount - 1);
                }
            }
        }

        /// <summary>
        /// Width of the value range truncated to a whole number; it divides when mapping a value to
        /// pixels and multiplies when mapping pixels to a value.
        /// </summary>
        private ushort _rangeSlidersMax;

        /// <summary>
        /// The value is stored on the thumb button, not in a field of this class.
        /// </summary>
        public float Value
        {
            get 
            { 
                return (float)btnSlider.SliderValue;
            }

            set
            {
                float newValue = value;
                if (newValue < MinValue)
                {
                    newValue = MinValue;
                }
                else if(MaxValue < newValue)
                {
                    newValue = MaxValue;
                }                    

				// Snapping rounds to the nearest multiple of the spacing counted from zero: with
				// spacing 5, 2 becomes round(0.4) * 5 = 0 and 3 becomes round(0.6) * 5 = 5.
				if (_TickMarksValue != 1)
				{
					//　ポイントの近くへマグネット機能
					newValue = (float)Math.Round(newValue / _TickMarksValue) * _TickMarksValue;
				}

				// Only a changed value moves the thumb; otherwise the setter does nothing beyond
				// the zero case below.
				if (btnSlider.SliderValue != newValue)
				{
					var frame = BaseImage.Frame;
					AbsLayout.GetLayoutBounds(BaseImage);
					btnSlider.SliderValue = newValue;
					SetSliderLeft();
					return;
				}

				// An unchanged zero still re-places the thumb when the bounds are not mirror
				// images, for example -5..10.
				if (btnSlider.SliderValue == newValue && newValue == 0 && MaxValue != -MinValue)
				{
					SetSliderLeft();
				}
			}
		}

        public void SetLimitValueMin(bool bEnable, float min)
        {
			btnSlider.SetLimitValueMin(bEnable, min);
		}
        public float LimitValueMin
        {
			get
            {
                return btnSlider.LimitValueMin;
			}
		}
        public bool IsValidLimitValueMin()
        {
			return btnSlider.IsValidLimitValueMin();
		}
        public bool Enabled
        {
			get
            {
                return btnSlider.Enabled;
			}
            set
            {
				btnSlider.Enabled = value;
			}
		}
		public string ToolTip
        {
            get { return handlerBox.Tooltip; }
            set
            {
                handlerBox.Tooltip = value;
                if (OperatingSystem.IsMacCatalystVersionAtLeast(15, 0, 0))
                {
                    btnSlider.ToolTip = value;  // MacOS15.0でボタンにツールチップを表示できるようになった。
                }
            }
        }
		/// <summary>
		/// Starts with the default -5..5 range (_rangeSlidersMax 10), routes the handler box's
		/// click and key events to this control and clears any key-repeat state.
		/// </summary>
		public CtmSlider2()
        {
            InitializeComponent();
            BackgroundImage = "adjslider_pal.png";
            _rangeSlidersMax = (ushort)(MaxValue - MinValue);
            
            handlerBox.MouseDown += OnTap;
            handlerBox.KeyPressed += PressesBegan;
            handlerBox.KeyReleased += PressesEnded;
            InvalidatePressTimer();
			m_keyEvt = null;
		}
		/// <summary>
		/// The bar image sits kThumbMargin above the bottom edge, the handler box covers the full
		/// height at the image's width, and the thumb's bottom is aligned with the view's bottom.
		/// The image width becomes _barWidth, the pixel length over which the whole value range is
		/// spread.
		/// </summary>
		public void OnSizeChanged(object sender, EventArgs evt)
        {
			var imageSize = ((AppDelegate)UIApplication.SharedApplication.Delegate).GetResourceImageSize(BackgroundImage);
   
			AbsLayout.SetLayoutBounds(BaseImage, new Microsoft.Maui.Graphics.Rect(0.5, this.Height - imageSize.Height - kThumbMargin, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
			handlerBox.WidthRequest = imageSize.Width;
			AbsLayout.SetLayoutBounds(handlerBox, new Microsoft.Maui.Graphics.Rect(0.5, 0, imageSize.Width, Height));

			this._barWidth = (float)imageSize.Width;

			var frame = btnSlider.Frame;
			frame.Y = (nfloat)this.Height - frame.Height;
			btnSlider.Frame = frame;
		}


		public void OnHandlerChanged(object sender, EventArgs evt)
        {
			var imageSize = ((AppDelegate)UIApplication.SharedApplication.Delegate).GetResourceImageSize(BackgroundImage);
			// Height is negative before the first layout pass, so HeightRequest is used until
			// then.
			var height = 0 <= this.Height ? this.Height : this.HeightRequest;
			AbsLayout.SetLayoutBounds(BaseImage, new Microsoft.Maui.Graphics.Rect(0.5, height - imageSize.Height - kThumbMargin, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

			this._barWidth = (float)imageSize.Width;
			// Initial 11x16 thumb at the origin; SetSliderLeft later sets its X and OnSizeChanged
			// its Y.
			btnSlider.Frame = new CGRect(0, 0, 11, 16);
			btnSlider.HandleKeyLeftRight += HandleKeyLeftRightForButton;                                            
        	btnSlider.HandleMouseUp += HandleMouseUpForButton;
            btnSlider.HandleMouseDragged += HandleMouseDraggedForButton;
			
            (AbsLayout.Handler.PlatformView as UIView).AddSubview(btnSlider);
            
            if (this.Value == float.MaxValue /* Control作成後の初回Value設定 */)
            {
                // 初回Value設定。値が保持されていないのでここで決めておく
                this.Value = (this.MaxValue + this.MinValue) / 2;
            }
            else
            {
                // A value already held is kept, and only the thumb position is recomputed for the
                // current bar width.
                SetSliderLeft();                
            }		
        }

		/// <summary>
		/// The click's X is treated as an offset from the bar's left edge. With range 10 and a
		/// 100-pixel bar, X = 37 gives 3.7, truncated to 3, plus MinValue -5, so -2 goes to the
		/// Value setter for clamping and snapping. The change event fires even if the value did not
		/// change.
		/// </summary>
		public void OnTap(object sender, MouseEventArgs evt)
        {
            if (Enabled)
            {
			    nfloat last = evt.Location.X;
		        float _newTmpSv = ToSliderValueDelta(last) + this.MinValue;
                this.Value = _newTmpSv;
				if (this.HandleSliderValueChange != null)
				{
					this.HandleSliderValueChange(this, null);
				}
            }
		}

		/// <summary>
		/// Arrow keys sent to the thumb step by one whole unit whatever the tick spacing. The
		/// current value is truncated to a long before stepping, and at a bound the clamped result
		/// equals the current value, so nothing happens.
		/// </summary>
		private void HandleKeyLeftRightForButton(object sender, bool isRight)
		{
            if(Enabled == false)
            {
                return;
            }
		
			Continuous = true;
			Dragging = 0;

			long newTmpSv = ToSliderValueInRange((long)btnSlider.SliderValue + (isRight ? 1 : -1));

			if (newTmpSv != btnSlider.SliderValue)
			{
				MoveSlider(newTmpSv);
				SetSliderLeft();

				if (this.HandleSliderValueChange != null)
				{
					this.HandleSliderValueChange(this, null);
				}
				if (this.HandleMouseDown != null)
				{
					this.HandleMouseDown(this, null);
				}
				else
				{
					// OwnMouseDown is empty, so without a HandleMouseDown subscriber nothing
					// further happens.
					OwnMouseDown();
				}
			}
		}
		/// <summary>
		/// Converts a pixel distance to value units, truncated toward zero: 25 pixels on a
		/// 100-pixel bar with range 10 gives 2.5, which becomes 2. It returns 0 while _barWidth is
		/// still unknown, which avoids dividing by zero.
		/// </summary>
		private long ToSliderValueDelta(nfloat xDelta)
        {
			if (0 == _barWidth)
            {
                return 0;
            } 

			return (long)((nfloat)_rangeSlidersMax * xDelta / _barWidth);
        }
        /// <summary>
        /// Clamps to the bounds truncated to whole numbers, so -5.5..5.5 clamps to -5..5.
        /// </summary>
        private long ToSliderValueInRange(long newTmpSv)
        {
	        long lMinValue = (long)MinValue;
	        long lMaxValue = (long)MaxValue;
	        if (newTmpSv < lMinValue)
	        {
		        return lMinValue;
	        }
	        else if (lMaxValue < newTmpSv)
	        {
		        return lMaxValue;
            }
	        else
	        {
		        return newTmpSv;
	        }
		}
		private float ToSliderLeft(int sliderValue)
        {
			return (float)((sliderValue - this.MinValue) * _barWidth / _rangeSlidersMax);
		}
        /// <summary>
        /// Positions the thumb's left edge: value 0 with MinValue -5, a 100-pixel bar and range 10
        /// gives X = 50.
        /// </summary>
        private void SetSliderLeft()
        {
            var newSliderLeft = (float)((btnSlider.SliderValue - this.MinValue) * _barWidth / _rangeSlidersMax);
            var frame = btnSlider.Frame;
            frame.X = newSliderLeft;
            btnSlider.Frame = frame;
        }

        /// <summary>
        /// The new value is the value at mouse-down plus the total pixel offset since mouse-down,
        /// not an increment on the last drag event, so truncation does not add up over many events.
        /// Moves under one value unit return early.
        /// </summary>
        private void HandleMouseDraggedForButton(object sender, double sliderValueInMDown, nfloat xDeltaFromMDown)
        {
            if(Enabled == false)
            {
                return;
            }

			Continuous = true;
			Dragging = 1;

			long xDelta = ToSliderValueDelta(xDeltaFromMDown);
			if (xDelta == 0)
            {
				return;
			}

			long newTmpSv = ToSliderValueInRange((long)sliderValueInMDown + xDelta);
			if (btnSlider.SliderValue != newTmpSv)
            {
				// With snapping on, the stored value is the snapped one, which can equal the
				// previous value.
				if (_TickMarksValue != 1)
				{
					//　ポイントの近くへマグネット機能
					btnSlider.SliderValue = (float)Math.Round(newTmpSv / _TickMarksValue) * _TickMarksValue;
					NotifySliderValueChanging();
				}
				else
				{
					MoveSlider(newTmpSv);
				}

                SetSliderLeft();

				if (this.HandleSliderValueChange != null)
				{
					this.HandleSliderValueChange(this, null);
				}
            }
		}
        private void MoveSlider(long newSv)
        {
            btnSlider.SliderValue = newSv;
            NotifySliderValueChanging();
        }
        private void NotifySliderValueChanging()
        {
			if (this.HandleSliderValueChange != null)
			{
				this.HandleSliderValueChange(this, null);
			}
		}

		/// <summary>
		/// Dragging is set to 2 before the final change event, so a subscriber can tell the release
		/// apart from moves in progress; Continuous is cleared only after that event.
		/// </summary>
		private void HandleMouseUpForButton(object sender)
        {
            if(Enabled == false)
            {
                return;
            }
			Dragging = 2;
            if (this.HandleSliderValueChange != null)
            {
                this.HandleSliderValueChange(this, null);
            }
			Continuous = false;
			//15以降の UITooltipを使った tooltipsが非表示→定期的に呼んでたので修正 なかなか解決しなくてv15でworkaround入れてたが修正
			var appDele = UIApplication.SharedApplication.Delegate as AppDelegate;
			if (appDele != null)
            {
				appDele.LastTouchedView = handlerBox.Handler?.PlatformView as UIView;
			}
		}

		public void OwnMouseDown()
        {
		}
        /// <summary>
        /// Subscribing takes the built-in PressesBegan off the handler box and attaches the
        /// caller's handler, and unsubscribing restores it, so no key stepping or repeat happens
        /// here while an outside handler is attached.
        /// </summary>
        public event KeyEventHandler KeyPressed
        {
            add
            {
                handlerBox.KeyPressed -= PressesBegan;
                handlerBox.KeyPressed += value;
            }
            remove
            {
				handlerBox.KeyPressed -= value;
				handlerBox.KeyPressed += PressesBegan;
			}
        }

        /// <summary>
        /// The same swap for key release; while an outside handler is attached, PressesEnded does
        /// not stop the repeat timer.
        /// </summary>
        public event KeyEventHandler KeyReleased
        {
			add
			{
                handlerBox.KeyReleased -= PressesEnded;
				handlerBox.KeyReleased += value;
			}
            remove
            {
				handlerBox.KeyReleased -= value;
				handlerBox.KeyReleased += PressesEnded;
			}
		}

        private void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
        {
            if (!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
            {
                return;
            }

	        UIKeyboardHidUsage kKY = (UIKeyboardHidUsage)evt.KeyCode;
            var keyValue = kKY - UIKeyboardHidUsage.KeyboardRightArrow;
	        if(3 < keyValue)
            {
                return;
            }

	        switch (keyValue)
	        {
            case 0:
            case 3:
                if (HandleSliderValueChange != null)
                {
                    Value += _TickMarksValue;
                    HandleSliderValueChange(this, null);
                }
                break;
            case 1:
            case 2:
                if (HandleSliderValueChange != null)
                {
                    Value -= _TickMarksValue;
                    HandleSliderValueChange(this, null);
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Keys are ignored unless NSUtility.IsNonKeyModifier accepts their modifier flags. The
        /// key's USB HID usage is taken as an offset from Right Arrow: 0 (Right) and 3 (Up) add one
        /// tick spacing and 1 (Left) and 2 (Down) subtract it. Higher usages return early and lower
        /// ones fall to default. The Value setter clamps and snaps the result, and nothing moves
        /// unless HandleSliderValueChange has a subscriber.
        /// </summary>
        public void KeyDown(KeyEventArgs evt)
        {
            if (!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
            {
                return;
            }

	        UIKeyboardHidUsage kKY = (UIKeyboardHidUsage)evt.KeyCode;
            var keyValue = kKY - UIKeyboardHidUsage.KeyboardRightArrow;
	        if(3 < keyValue)
            {
                return;
            }

	        switch (keyValue)
	        {
            case 0:
            case 3:
                if (HandleSliderValueChange != null)
                {
                    Value += _TickMarksValue;
                    HandleSliderValueChange(this, null);
                }
                break;
            case 1:
            case 2:
                if (HandleSliderValueChange != null)
                {
                    Value -= _TickMarksValue;
                    HandleSliderValueChange(this, null);
                }
                break;
            default:
                break;
            }
        }

        /// <summary>
        /// Repeat timer for a held arrow key; null when no key is repeating.
        /// </summary>
        NSTimer m_PressTimer = null;
        /// <summary>
        /// Stops and releases the repeat timer, and does nothing when no timer is running.
        /// </summary>
        public void InvalidatePressTimer()
        {
            if(null != m_PressTimer)
            {
                m_PressTimer.Invalidate();
                m_PressTimer.Dispose();
                m_PressTimer = null;
            }
        }

        /// <summary>
        /// The last pressed key event, compared with later releases to find the matching key.
        /// </summary>
        KeyEventArgs m_keyEvt = null;
		/// <summary>
		/// Any running repeat is cancelled first, so at most one timer exists. An arrow key steps
		/// once at once and again every 0.1 seconds with the first press's event, marks the key
		/// handled through ret and tells the AppDelegate that the slider is processing keys. Other
		/// keys go through KeyDown, which ignores them.
		/// </summary>
		private void PressesBegan(object sender, KeyEventArgs evt, ref bool ret)
        {
            InvalidatePressTimer();

            m_keyEvt = evt;
            UIKeyboardHidUsage kKY = (UIKeyboardHidUsage)evt.KeyCode;
            var keyValue = kKY - UIKeyboardHidUsage.KeyboardRightArrow;
            if (0 <= keyValue && keyValue <= 3)
            {
                SetReviewWindowKeyProcess(true);
                KeyDown(evt);
                m_PressTimer = NSTimer.CreateRepeatingScheduledTimer(0.1, (e) =>
                {
                    KeyDown(evt);
                });
                ret = true;
            }
            else
            {
                KeyDown(evt);
            }        
        }
		/// <summary>
		/// Only the release of the last pressed key stops the repeat and hands key processing back.
		/// </summary>
		private void PressesEnded(object sender, KeyEventArgs evt, ref bool ret)
        {
            if(m_keyEvt != null && m_keyEvt.KeyCode.Equals(evt.KeyCode))
            {
                //keyCodeが押されていないにもかかわらずm_PressTimerがヌルでないインスタンスがあったので、これで対処
                //キーが押されていないのにKeyDown()で値を移動させていた
                InvalidatePressTimer();
                SetReviewWindowKeyProcess(false);
                ret = true;
            }
        }
		private void SetReviewWindowKeyProcess(bool bProcess)
		{
			AppDelegate appDele = UIApplication.SharedApplication.Delegate as AppDelegate;
			appDele.SetReviewWindowKeyProcess(bProcess);
		}
    }

	/// <summary>
	/// Objective-C target object: the Action attribute exports HandleSliderChanged under the
	/// selector sliderChanged:, so a native control can call it through target-action. It forwards
	/// the call to the owning CtmToolStrip with null event args and does nothing when there is no
	/// owner. GetSelector builds a Selector from a name.
	/// </summary>
	public class CtmToolStripNSObject : NSObject
    {
        private CtmToolStrip ctmToolStrip;
        public CtmToolStripNSObject(CtmToolStrip parent)
        {
            ctmToolStrip = parent;
        }

        public Selector GetSelector(string name)
        {
            return new Selector(name);
        }

        [Action ("sliderChanged:")]
        public void HandleSliderChanged(NSObject sender)
        {
            if (null != ctmToolStrip)
            {
                ctmToolStrip.HandleSliderChanged(sender, null);
            }
        }
    }
}
