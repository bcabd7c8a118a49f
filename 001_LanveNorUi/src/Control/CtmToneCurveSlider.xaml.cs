/*
 * Runs a five-handle slider whose handles split a horizontal bar into colored bands, each handle
 * holding a value between a lower and an upper limit. Button events (press, drag, release, enter,
 * exit, arrow keys) are mapped to a handle index by FindSliderIndexBySender. The proposed value is
 * clamped by ToSliderValueInRange against the neighbouring handles, then MoveSlider writes it and
 * raises the changing events. Invalidating the bar makes Draw move the buttons to their values and
 * repaint the bands. Pressing a handle snapshots every value, so dragging an end handle can
 * rescale the three inner ones from that snapshot. AwakeFromNib, reached through OnHandlerChanged,
 * must run before drawing, because it fills _btnSliders and reads the bar size.
 */
using Microsoft.Maui.Controls.Shapes;

namespace LanveNor.Ui.Control {
    public partial class CtmToneCurveSlider : ContentView, IDrawable {
        /// <summary>
        /// Every event passes this control as sender plus the handle index; the commit flag is true
        /// for arrow-key steps and mouse release, and false while dragging.
        /// </summary>
        public delegate void SlidersEnteredHandler(object sender, int index);
        public delegate void SlidersExitedHandler(object sender, int index);
        public delegate void SliderValuesChangingHandler(object sender, int index);
        public delegate void SliderValuesChangeCommitHandler(object sender, int index, bool isCommit);
        internal event SlidersEnteredHandler? HandleSlidersEntered;
        internal event SlidersExitedHandler? HandleSlidersExited;
        internal event SliderValuesChangingHandler? HandleSliderValueChanging;
        internal event SliderValuesChangeCommitHandler? HandleSliderValueChangeCommit;

        /// <summary>
        /// True as soon as any one of the five handles is enabled.
        /// </summary>
        public bool Enabled 
        { get => btnSlider0.Enabled || btnSlider1.Enabled || btnSlider2.Enabled || btnSlider3.Enabled || btnSlider4.Enabled; }

        /// <summary>
        /// Index 0 is the leftmost handle, NUMBER_OF_SLIDERS - 1 the rightmost, and 1 to 3 are the
        /// inner ones; Enabled, AwakeFromNib, ChangeSliderValues and the spacing code name these
        /// five positions explicitly.
        /// </summary>
        public const int NUMBER_OF_SLIDERS = 5;
        public const ushort DEF_SLIDERS_LOWER_LIMIT = 0;
        public const ushort DEF_SLIDERS_UPPER_LIMIT = 255;
        /// <summary>
        /// Starting minimum gap that each end handle keeps from the opposite end handle.
        /// </summary>
        public const ushort DEF_RANGE_SLIDERS_MIN = 15;
        public const ushort DEF_RANGE_SLIDERS_MAX = 255;
        /// <summary>
        /// Default values sit 64 apart across the 0..255 range.
        /// </summary>
        public const ushort DEF_SLIDER_0_VALUE = 0;
        public const ushort DEF_SLIDER_1_VALUE = 64;
        public const ushort DEF_SLIDER_2_VALUE = 128;
        public const ushort DEF_SLIDER_3_VALUE = 192;
        public const ushort DEF_SLIDER_4_VALUE = 255;
        /// <summary>
        /// Scales the inner-handle spacing; with ends at 0 and 255 and a span of 255,
        /// SlidersMinSpacing yields 16.
        /// </summary>
        private const int SLIDERS_MIN_SPACING_FACTOR = 16;
        /// <summary>
        /// Bar geometry set in AwakeFromNib; while _barWidth is 0, ToSliderValueDelta returns 0, so
        /// drags change nothing.
        /// </summary>
        private float _barLeft = 0.0f;
        private float _barWidth = 0.0f;
        private float _barHeight = 0.0f;
        private float _sliderWidth = 0.0f;
        private Rect _tmpRectForBPath = new Rect();
        /// <summary>
        /// Handles in left-to-right order, filled in AwakeFromNib; Dispose sets the entries to
        /// null, so no indexing method may run after it.
        /// </summary>
        private CtmToneCurveSliderButton[] _btnSliders = new CtmToneCurveSliderButton[NUMBER_OF_SLIDERS];
        /// <summary>
        /// Color i fills the band that ends at handle i; color 0 is painted over the whole bar
        /// first, so it shows left of the first handle and right of the last.
        /// </summary>
        private Color[] _colors = new Color[NUMBER_OF_SLIDERS];
        /// <summary>
        /// Handle under the last mouse press, or -1 before any press; MoveSlider refuses to move an
        /// end handle unless it is this one.
        /// </summary>
        private int _sliderIndexInMDown = -1;
        /// <summary>
        /// Every handle's value at mouse press; drags and end-handle rescaling are measured from
        /// these values, not from the current ones.
        /// </summary>
        private ushort[] _sliderValuesInMDown = new ushort[NUMBER_OF_SLIDERS];
        private CtmToneCurveSliderButton btnSlider0 = new CtmToneCurveSliderButton();
        private CtmToneCurveSliderButton btnSlider1 = new CtmToneCurveSliderButton();
        private CtmToneCurveSliderButton btnSlider2 = new CtmToneCurveSliderButton();
        private CtmToneCurveSliderButton btnSlider3 = new CtmToneCurveSliderButton();
        private CtmToneCurveSliderButton btnSlider4 = new CtmToneCurveSliderButton();
        /// <summary>
        /// The handle last released with the mouse; KeyDown sends arrow keys to it and ignores them
        /// while it is null.
        /// </summary>
        private object? m_sender;
        // スライダーリミット limmit_upperがそのスライダーの取り得る最大値、_limmit_lowerは取り得る最低値
        private ushort _slidersLowerLimit = DEF_SLIDERS_LOWER_LIMIT;
        private ushort _slidersUpperLimit = DEF_SLIDERS_UPPER_LIMIT;
        /// <summary>
        /// Span between the lower and upper limits; it is the denominator of every pixel/value
        /// conversion and of SlidersMinSpacing.
        /// </summary>
        private ushort _rangeSlidersMax = DEF_SLIDERS_UPPER_LIMIT;
        // 1st.Sliderの最小レンジ (the smallest range)
        private ushort _slider1stRangeMin = DEF_RANGE_SLIDERS_MIN;
        // 5th.Sliderの最小レンジ (the smallest range)
        private ushort _slider5thRangeMin = DEF_RANGE_SLIDERS_MIN;

        // スライダーの設定可能上限を設定する
        public void SetSlidersLimit(ushort lowerLimmit, ushort upperLimmit) {
            
            // A span too narrow for either end handle's minimum range is ignored and the old
            // limits stay; with both minimums at 15, (0, 10) is rejected and (0, 100) sets a span
            // of 100, and current handle values are not touched.
            if(upperLimmit < lowerLimmit + _slider1stRangeMin) {
                return;
            }
            if(upperLimmit < lowerLimmit + _slider5thRangeMin) {
                return;
            }
            _slidersLowerLimit = lowerLimmit;
            _slidersUpperLimit = upperLimmit;
            _rangeSlidersMax = (ushort)(upperLimmit - lowerLimmit);
        }

        // スライダーの初期設定時の1st.Sliderの最小レンジ（the small range）
        // 1st.5th.間のレンジよりも狭く設定されていなければ違法
        // 4よりも狭く設定されていれば違法
        // 0は不可
        public ushort Slider1stRangeMin {
            get { return _slider1stRangeMin; }
            set {
                // Values below 4, or not smaller than the current span, are ignored; with the
                // default span of 255 only 4..254 are accepted.
                if(value < 4) { return; }
                if(_rangeSlidersMax <= value) { return; }
                _slider1stRangeMin = value;
            }
        }

        // スライダーの初期設定時の5th.Sliderの最小レンジ（the small range）
        // 1st.5th.間のレンジよりも狭く設定されていなければ違法
        // 4よりも狭く設定されていれば違法
        // 0は不可
        public ushort Slider5thRangeMin {
            get { return _slider5thRangeMin; }
            set {
                if(value < 4) { return; }
                if(_rangeSlidersMax <= value) { return; }
                _slider5thRangeMin = value;
            }
        }

        public CtmToneCurveSlider() {
            InitializeComponent();
            Initialize();
            // Arrow keys from HandlerBox reach KeyDown, which nudges the last released handle.
            HandlerBox.KeyPressed += KeyDown;
        }

        private void Initialize() {
            _tmpRectForBPath = new Microsoft.Maui.Graphics.Rect();
            _colors[0] = Color.FromRgb(44, 44, 44);
            _colors[1] = Colors.Black;
            _colors[2] = Color.FromRgb(63, 63, 63);
            _colors[3] = Color.FromRgb(127, 127, 127);
            _colors[4] = Color.FromRgb(190, 190, 190);

            _sliderIndexInMDown = -1;
            for(int i = 0; i < _sliderValuesInMDown.Length; ++i) {
                _sliderValuesInMDown[i] = 0;
            }
            // Makes this control's Draw the painter for the color bar.
            viewColorBar.Drawable = this;

            m_sender = null;
        }

        /// <summary>
        /// Entry point for building the handles once the platform handler exists, since
        /// AwakeFromNib needs AbsLayout's native view.
        /// </summary>
        public void OnHandlerChanged(object? sender, EventArgs evt) {
            AwakeFromNib();
        }
        
        public void AwakeFromNib() {
            // Width and height come from the requested size, while the left edge comes from the
            // laid-out frame.
            _barLeft = (float)viewColorBar.Frame.Left;
            _barWidth = (float)viewColorBar.WidthRequest;
            _barHeight = (float)viewColorBar.HeightRequest;

            // These x positions are only initial; the first Draw replaces them with positions
            // computed from the values, while width 11 becomes _sliderWidth.
            btnSlider0.Frame = new CoreGraphics.CGRect(0, 9, 11, 16);
            _btnSliders[0] = btnSlider0;
            btnSlider1.Frame = new CoreGraphics.CGRect(20, 9, 11, 16);
            _btnSliders[1] = btnSlider1;
            btnSlider2.Frame = new CoreGraphics.CGRect(40, 9, 11, 16);
            _btnSliders[2] = btnSlider2;
            btnSlider3.Frame = new CoreGraphics.CGRect(60, 9, 11, 16);
            _btnSliders[3] = btnSlider3;
            btnSlider4.Frame = new CoreGraphics.CGRect(80, 9, 11, 16);
            _btnSliders[4] = btnSlider4;
            // Each call resets the handles to the evenly spaced defaults.
            _btnSliders[0].SliderValue = DEF_SLIDER_0_VALUE;
            _btnSliders[1].SliderValue = DEF_SLIDER_1_VALUE;
            _btnSliders[2].SliderValue = DEF_SLIDER_2_VALUE;
            _btnSliders[3].SliderValue = DEF_SLIDER_3_VALUE;
            _btnSliders[4].SliderValue = DEF_SLIDER_4_VALUE;

            // Subscribes each button's events and adds the button as a native subview of
            // AbsLayout; if that layout has no handler yet, the add is skipped.
            for(int i = 0; i < _btnSliders.Length; ++i) {
                if(!(_btnSliders[i] is null)) {
                    _btnSliders[i].HandleKeyLeftRight += new CtmToneCurveSliderButton.KeyLeftRightHandler(HandleKeyLeftRightForButton);
                    _btnSliders[i].HandleMouseDown += new CtmToneCurveSliderButton.MouseDownHandler(HandleMouseDownForButton);
                    _btnSliders[i].HandleMouseUp += new CtmToneCurveSliderButton.MouseUpHandler(HandleMouseUpForButton);
                    _btnSliders[i].HandleMouseDragged += new CtmToneCurveSliderButton.MouseDraggedHandler(HandleMouseDraggedForButton);
                    _btnSliders[i].HandleMouseEntered += new CtmToneCurveSliderButton.MouseEnteredHandler(HandleMouseEnteredForButton);
                    _btnSliders[i].HandleMouseExited += new CtmToneCurveSliderButton.MouseExitedHandler(HandleMouseExitedForButton);
                    (AbsLayout.Handler?.PlatformView as UIKit.UIView)?.AddSubview(_btnSliders[i]);
                }
            }

            _sliderWidth = (float)(float)btnSlider0.Frame.Width;

            // スライダー 0 4 が非表示の場合はこちらをTrueにすると表示されなくなってしまう
            btnSlider0.Hidden = true; // true
            btnSlider4.Hidden = true; // true 

            // Triggers Draw, which places the buttons at their default values.
            viewColorBar.Invalidate();
        }

        /// <summary>
        /// Removing a freshly built delegate works because delegate equality compares target and
        /// method, so the handlers added in AwakeFromNib are detached.
        /// </summary>
        protected void Dispose(bool disposing) {
            for(int i = 0; i < _colors.Length; ++i) {
                if(!(_colors[i] is null)) {
                    _colors[i] = null;
                }
            }
            for(int i = 0; i < _btnSliders.Length; ++i) {
                if(!(_btnSliders[i] is null)) {
                    _btnSliders[i].HandleKeyLeftRight -= new CtmToneCurveSliderButton.KeyLeftRightHandler(HandleKeyLeftRightForButton);
                    _btnSliders[i].HandleMouseDown -= new CtmToneCurveSliderButton.MouseDownHandler(HandleMouseDownForButton);
                    _btnSliders[i].HandleMouseUp -= new CtmToneCurveSliderButton.MouseUpHandler(HandleMouseUpForButton);
                    _btnSliders[i].HandleMouseDragged -= new CtmToneCurveSliderButton.MouseDraggedHandler(HandleMouseDraggedForButton);
                    _btnSliders[i].HandleMouseEntered -= new CtmToneCurveSliderButton.MouseEnteredHandler(HandleMouseEnteredForButton);
                    _btnSliders[i].HandleMouseExited -= new CtmToneCurveSliderButton.MouseExitedHandler(HandleMouseExitedForButton);
                    _btnSliders[i] = null;
                }
            }
            // Undoes the constructor's subscription.
            HandlerBox.KeyPressed -= KeyDown;
        }

        /// <summary>
        /// No bounds check: an index outside 0..4 throws IndexOutOfRangeException.
        /// </summary>
        public CtmToneCurveSliderButton GetSlider(int index) {
            return _btnSliders[index];
        }

        public ushort GetSliderValue(int index) {
            return _btnSliders[index].SliderValue;
        }

        /// <summary>
        /// Minimum gap between inner handles, proportional to the end-to-end width and truncated.
        /// With a span of 255, ends 0 and 128 give 16*128/255 = 8.03, so 8; ends 10 apart give
        /// 0.63, raised to 1.
        /// </summary>
        private ushort SlidersMinSpacing(ushort sv0, ushort sv4) {
            double tmp = (double)(SLIDERS_MIN_SPACING_FACTOR * (sv4 - sv0)) / (double)_rangeSlidersMax;
            if(tmp < 1) {
                return 1;
            }
            else {
                return (ushort)tmp;
            }
        }

        // スライドさせるスライダーの移動下限を取得する
        private ushort SlidersLowerLimit(int index, ushort minSpacing) {
            // The first handle may go down to the global lower limit, and the last must stay
            // _slider5thRangeMin above the first; an inner handle must stay minSpacing above its
            // left neighbour, so with handle 1 at 64 and spacing 16, handle 2 stops at 80.
            if(index == 0) {
                return (ushort)(_slidersLowerLimit);
            }
            else if(NUMBER_OF_SLIDERS - 1 == index) {
                return (ushort)(_btnSliders[0].SliderValue + _slider5thRangeMin);
            }
            else {
                return (ushort)(_btnSliders[index - 1].SliderValue + minSpacing);
            }
        }

        private ushort SlidersUpperLimit(int index, ushort minSpacing) {
            // Mirror of the lower bound: the first handle stays _slider1stRangeMin below the last,
            // the last may reach the global upper limit, and an inner handle stays minSpacing
            // below its right neighbour (handle 3 at 192 and spacing 16 cap handle 2 at 176).
            if(index == 0) {
                return (ushort)(_btnSliders[NUMBER_OF_SLIDERS - 1].SliderValue - _slider1stRangeMin);
            }
            else if(NUMBER_OF_SLIDERS - 1 == index) {
                return (ushort)(_slidersUpperLimit);
            }
            else {
                return (ushort)(_btnSliders[index + 1].SliderValue - minSpacing);
            }
        }

        private bool IsSliderValues(ushort sv0, ushort sv1, ushort sv2, ushort sv3, ushort sv4) {
            // Requires strictly ascending values, with only the end values checked against the
            // limits; (0,64,128,192,255) passes, while any equal neighbours fail, and minimum
            // spacings are not checked.
            if(sv0 < _slidersLowerLimit) {
                return false;
            }
            if(_slidersUpperLimit < sv4) {
                return false;
            }
            // 以下、それぞれの大小関係
            if(sv0 >= sv1) {
                return false;
            }
            if(sv1 >= sv2) {
                return false;
            }
            if(sv2 >= sv3) {
                return false;
            }
            if(sv3 >= sv4) {
                return false;
            }
            return true;
        }

        // set sliders value
        public bool ChangeSliderValues(ushort sv0, ushort sv1, ushort sv2, ushort sv3, ushort sv4) {
            // Returns false for an invalid or unchanged set, and true after writing all five
            // values and repainting; no slider event is raised and the press snapshot is left as
            // it was.
            if(!IsSliderValues(sv0, sv1, sv2, sv3, sv4)) {
                return false;
            }
            if( _btnSliders[0].SliderValue == sv0 &&
                _btnSliders[1].SliderValue == sv1 && 
                _btnSliders[2].SliderValue == sv2 && 
                _btnSliders[3].SliderValue == sv3 && 
                _btnSliders[4].SliderValue == sv4
            ) {
                return false;
            }
            _btnSliders[0].SliderValue = sv0;
            _btnSliders[1].SliderValue = sv1;
            _btnSliders[2].SliderValue = sv2;
            _btnSliders[3].SliderValue = sv3;
            _btnSliders[4].SliderValue = sv4;
            viewColorBar.Invalidate();
            return true;
        }

        private float ToSliderLeft(int sliderValue) {
            // Maps a value to a pixel x; with lower limit 0, span 255 and bar width 510, value 128
            // maps to 256.
            return (float)(float)((sliderValue - _slidersLowerLimit) * _barWidth / _rangeSlidersMax);
        }

        private void SetSliderLeftsAndDrawColorBar(Microsoft.Maui.Graphics.ICanvas canvas) {
            // Every left edge is computed before the loop, so the bands and the buttons use the
            // same positions; at the defaults with width 255, black covers 0..64, then each
            // darker-to-lighter gray fills the next 64.
            float[] sliderLefts = {
                ToSliderLeft(_btnSliders[0].SliderValue),
                ToSliderLeft(_btnSliders[1].SliderValue),
                ToSliderLeft(_btnSliders[2].SliderValue),
                ToSliderLeft(_btnSliders[3].SliderValue),
                ToSliderLeft(_btnSliders[4].SliderValue)
            };
            for(int i = 0; i < NUMBER_OF_SLIDERS; ++i) {
                CoreGraphics.CGRect frame = _btnSliders[i].Frame;
                frame.X = sliderLefts[i];
                _btnSliders[i].Frame = frame;
                if(0 == i) {
                    DrawRectInColorBar(canvas, _colors[i], 0f, _barWidth);
                }
                else {
                    DrawRectInColorBar(canvas, _colors[i], sliderLefts[i - 1], sliderLefts[i] - sliderLefts[i - 1]);
                }
            }
        }

        private void DrawRectInColorBar(Microsoft.Maui.Graphics.ICanvas canvas, Color color, float x, float width) {
            canvas.FillColor = color;
            canvas.FillRectangle(x, 0, width, _barHeight);
        }

        private int FindSliderIndexBySender(object sender) {
            // Matches by reference; returns -1 for an unknown sender, which every caller treats as
            // "ignore".
            for(int i = 0; i < _btnSliders.Length; ++i) {
                if(sender == _btnSliders[i]) {
                    return i;
                }
            }
            return -1;
        }

        private void HandleKeyLeftRightForButton(object sender, bool isRight) {
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            // Steps exactly one unit, clamped; if the clamp leaves the value unchanged, nothing is
            // redrawn or raised, otherwise each step is committed with true.
            ushort newSv = ToSliderValueInRange(index, _btnSliders[index].SliderValue + (isRight ? 1 : -1));
            if(newSv == _btnSliders[index].SliderValue) {
                return;
            }
            MoveSlider(index, newSv);
            viewColorBar.Invalidate();
            HandleSliderValueChangeCommit?.Invoke(this, index, true); // to refresh image display
        }

        private long ToSliderValueDelta(nfloat xDelta) {
            // Converts pixels to value units, truncating toward zero; with span 255 and width 510,
            // 7 px gives 3 and 1 px gives 0, which the drag handler ignores.
            if(0 == _barWidth) {
                return 0;
            }
            return (long)(_rangeSlidersMax * xDelta / _barWidth);
        }

        private ushort ToSliderValueInRange(int index, long newTmpSv) {
            // The candidate is a long, so negative or oversized values are clamped before the cast
            // to ushort. With handle 0 at 0, handle 2 at 128 and spacing 16, handle 1 may be
            // 16..112, and a candidate of 5 becomes 16.
            ushort sliderMinSpacing = SlidersMinSpacing(_btnSliders[0].SliderValue, _btnSliders[NUMBER_OF_SLIDERS - 1].SliderValue);
            ushort lowerLimit = SlidersLowerLimit(index, sliderMinSpacing);
            ushort upperLimit = SlidersUpperLimit(index, sliderMinSpacing);
            ushort newSv;
            if(newTmpSv < lowerLimit) {
                newSv = lowerLimit;
            }
            else if(upperLimit < newTmpSv) {
                newSv = upperLimit;
            }
            else {
                newSv = (ushort)newTmpSv;
            }
            return newSv;
        }

        private void HandleMouseDraggedForButton(object sender, ushort sliderValueInMDown, nfloat xDeltaFromMDown) {
            // The pixel delta is measured from the press position and added to the value at press,
            // so truncation does not build up across drag events.
            long xDeltaForValue = ToSliderValueDelta(xDeltaFromMDown);
            if(xDeltaForValue == 0) {
                return;
            }
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            ushort newSv = ToSliderValueInRange(index, sliderValueInMDown + xDeltaForValue);
            if(newSv == _btnSliders[index].SliderValue) {
                return;
            }
            MoveSlider(index, newSv);
            viewColorBar.Invalidate();
            // Raises entered and then an uncommitted change for every effective drag step.
            HandleSlidersEntered?.Invoke(this, index); // to change pointer to column
            HandleSliderValueChangeCommit?.Invoke(this, index, false); // to refresh image display
        }

        private void MoveSlider(int index, ushort newSv) {
            // An end handle moves only if it is the pressed one, and the inner handles are
            // rescaled from the snapshot before the end value is written; an inner handle just
            // takes the new value, and then the changing notifications follow.
            if(index == 0) {
                if(index != _sliderIndexInMDown) {
                    return;
                }
                SetSliderValuesByChangeWidth(true, newSv);
                _btnSliders[index].SliderValue = newSv;
            }
            else if(NUMBER_OF_SLIDERS - 1 == index) {
                if(index != _sliderIndexInMDown) {
                    return;
                }
                SetSliderValuesByChangeWidth(false, newSv);
                _btnSliders[index].SliderValue = newSv;
            }
            else {
                _btnSliders[index].SliderValue = newSv;
            }
            NotifySliderValueChanging(index);
        }

        private void SetSliderValuesByChangeWidth(bool isLeft, ushort newSv) {
            // nothing chang
            if( (isLeft && newSv == _sliderValuesInMDown[0]) || 
                (!isLeft && newSv == _sliderValuesInMDown[NUMBER_OF_SLIDERS - 1])
            ) {
                _btnSliders[1].SliderValue = _sliderValuesInMDown[1];
                _btnSliders[2].SliderValue = _sliderValuesInMDown[2];
                _btnSliders[3].SliderValue = _sliderValuesInMDown[3];
            }
            else {
                // Each inner gap is scaled by new width / width at press. With snapshot
                // 0,64,128,192,255 and the left end dragged to 55, the width is 200, each 64 gap
                // becomes 50, and the handles become 105,155,205. Dragging the right end to 200
                // gives 50,100,150.
                ushort widthAtMDown = (ushort)(_sliderValuesInMDown[NUMBER_OF_SLIDERS - 1] - _sliderValuesInMDown[0]);
                ushort subWidth1AtMDown = (ushort)(_sliderValuesInMDown[1] - _sliderValuesInMDown[0]);
                ushort subWidth2AtMDown = (ushort)(_sliderValuesInMDown[2] - _sliderValuesInMDown[1]);
                ushort subWidth3AtMDown = (ushort)(_sliderValuesInMDown[3] - _sliderValuesInMDown[2]);
                ushort width = 
                    (isLeft ? 
                    (ushort)(_sliderValuesInMDown[NUMBER_OF_SLIDERS - 1] - newSv) : 
                    (ushort)(newSv - _sliderValuesInMDown[0]));
                ushort subWidth1 = 0;
                ushort subWidth2 = 0;
                ushort subWidth3 = 0;
                // A zero width at press would divide by zero, so the gaps then stay 0.
                if(widthAtMDown != 0) {
                    subWidth1 = (ushort)((double)subWidth1AtMDown * width / widthAtMDown);
                    subWidth2 = (ushort)((double)subWidth2AtMDown * width / widthAtMDown);
                    subWidth3 = (ushort)((double)subWidth3AtMDown * width / widthAtMDown);
                }
                _btnSliders[1].SliderValue = (ushort)((isLeft ? newSv : _sliderValuesInMDown[0]) + subWidth1);
                _btnSliders[2].SliderValue = (ushort)(_btnSliders[1].SliderValue + subWidth2);
                _btnSliders[3].SliderValue = (ushort)(_btnSliders[2].SliderValue + subWidth3);
            }
        }

        private void HandleMouseDownForButton(object sender) {
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            // Records which handle is pressed and snapshots all values, for the drags and
            // end-handle rescaling that follow.
            _sliderIndexInMDown = index;
            for(int i = 0; i < NUMBER_OF_SLIDERS; ++i) {
                _sliderValuesInMDown[i] = _btnSliders[i].SliderValue;
            }
        }

        private void HandleMouseUpForButton(object sender) {
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            // Commits only if this is the handle that was pressed.
            if(_sliderIndexInMDown == index) {
                HandleSliderValueChangeCommit?.Invoke(this, index, true);
            }
            // When the app delegate is AppDelegate, this control's view becomes its last touched
            // view, and the released handle becomes the target of later arrow keys.
            if(UIKit.UIApplication.SharedApplication.Delegate is AppDelegate ad) {
                ad.LastTouchedView = HandlerBox.Handler?.PlatformView as UIKit.UIView;
                m_sender = sender;
            }
        }

        private void NotifySliderValueChanging(int index) {
            // Skips the work when nobody listens.
            if(HandleSliderValueChanging is null) {
                return;
            }
            if(index == 0) {
                // Moving the first handle also moves the inner ones, so indices 3,2,1,0 are raised
                // in that order; moving the last raises 1 to 4, and an inner handle raises only
                // itself.
                for(int i = 3; 0 <= i; --i) {
                    HandleSliderValueChanging(this, i);
                }
            }
            else if(NUMBER_OF_SLIDERS - 1 == index) {
                for(int i = 1; i < NUMBER_OF_SLIDERS; ++i) {
                    HandleSliderValueChanging(this, i);
                }
            }
            else {
                HandleSliderValueChanging(this, index);
            }
        }

        // slider entered
        private void HandleMouseEnteredForButton(object sender) {
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            // Forwards the enter notification as a handle index.
            HandleSlidersEntered?.Invoke(this, index);
        }

        // slider exited
        private void HandleMouseExitedForButton(object sender) {
            int index = FindSliderIndexBySender(sender);
            if(index < 0) {
                return;
            }
            // Forwards the exit notification as a handle index.
            HandleSlidersExited?.Invoke(this, index);
        }

        public void UpdateDisplay() {
        }
        // ＯＧＣ付きバッチ処理の1回目のみ0.6の開始値にするかどうか。値判定を行う。
        public bool isChekAllSliderFirstOnBatch() {

            //4番目のスライダーの値が64未満
            if (_btnSliders[NUMBER_OF_SLIDERS - 2].SliderValue < DEF_SLIDER_1_VALUE)
            {
                return true;
            }

            return false;

        }

        public void Draw(Microsoft.Maui.Graphics.ICanvas canvas, Microsoft.Maui.Graphics.RectF dirtyRect) {
            // Painting also repositions the buttons, so any value change needs
            // viewColorBar.Invalidate to become visible.
            SetSliderLeftsAndDrawColorBar(canvas);
        }

        public event KeyEventHandler KeyPressed {
            // Adding an outside handler detaches KeyDown, which stops the arrow keys from nudging
            // handles; removing it attaches KeyDown again.
            add {
                HandlerBox.KeyPressed -= KeyDown;
                HandlerBox.KeyPressed += value;
            }
            remove {
                HandlerBox.KeyPressed -= value;
                HandlerBox.KeyPressed += KeyDown;
            }
        }

        private void KeyDown(object? sender, KeyEventArgs evt, ref bool ret) {
            // Keys do nothing until some handle has been released with the mouse.
            if(m_sender == null) {
                return;
            }
            // Acts only when NSUtility.IsNonKeyModifier accepts the modifier flags.
            if(!NSUtility.IsNonKeyModifier(evt.ModifierFlags)) {
                return;
            }
            // Left and right arrows step the last released handle by -1 or +1; other keys fall
            // through, and ret is left unchanged.
            switch((UIKit.UIKeyboardHidUsage)evt.KeyCode) {
                case UIKit.UIKeyboardHidUsage.KeyboardLeftArrow:
                    HandleKeyLeftRightForButton(m_sender, false);
                    break;
                case UIKit.UIKeyboardHidUsage.KeyboardRightArrow:
                    HandleKeyLeftRightForButton(m_sender, true);
                    break;
            }
        }
    }   
}
