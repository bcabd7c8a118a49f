/*
 * Keeps a one-of-five column selection for a row of tappable boxes. The state lives in three
 * places: five boolean flags, the integer idSelectioned, and each box's opacity. Taps, left/right
 * arrow keys and the plus and minus handlers all go through SelectionChanged, which sets one flag
 * and clears the rest. SelectionValueChanged then turns the flags into idSelectioned and lights
 * only that box, and MatrixSelectionChanged tells the parent. The SelectedColumn and Value setters
 * light a box and store idSelectioned without clearing the others. Selection changes are dropped
 * while the view is disabled, but KeyDown and ActiveMatrixChanged still raise
 * MatrixSelectionChanged then.
 */
using LanveNor.Common;


namespace LanveNor.Ui.Control
    {
        public partial class CtmHorizon5RadioButton : ContentView 
        {
            /// <summary>
            /// Raised with this control as sender, except from SelectionChanged, which passes
            /// handlerBox0. KeyDown and the plus and minus handlers raise it again after
            /// SelectionChanged has already raised it.
            /// </summary>
            internal event EventHandler MatrixSelectionChanged;

            #region properties
            public string RadioGrougName  {set  { RadioButtonGrp.GroupName = value; } }

            /// <summary>
            /// Marks the given column's flag, makes its box fully opaque, then records the value in
            /// idSelectioned. The other flags and opacities are left as they are, and values
            /// outside 0..4 only change idSelectioned.
            /// </summary>
            public int SelectedColumn { set 
                { 
                    switch (value)
                    {
                        case 0: 
                            {
                                box0State = true;
                                handlerBox0.Opacity = 1.0;
                                break;
                            }
                        case 1: 
                            {
                                box1State = true;
                                handlerBox1.Opacity = 1.0;
                                break;
                            }
                        case 2:
                            {
                                box2State = true;
                                handlerBox2.Opacity = 1.0;
                                break;
                            }
                        case 3:
                            {
                                box3State = true;
                                handlerBox3.Opacity = 1.0;
                                break;
                            }
                        case 4:
                            {
                                box4State = true;
                                handlerBox4.Opacity = 1.0;
                                break;
                            }
                    }
                    idSelectioned = value;
                } 
            }

            public string Title
            {
                set
                {
                    textFieldTitle.Text = value;
                }
            }

            /// <summary>
            /// Like SelectedColumn, it records idSelectioned, which the plus/minus handlers
            /// read; values outside 0..4 skip the switch yet are still stored.
            /// </summary>
            public int Value
            {
                set
                {
                    switch (value)
                    {
                        case 0: 
                            {
                                box0State = true;
                                handlerBox0.Opacity = 1.0;
                                break;
                            }
                        case 1: 
                            {
                                box1State = true;
                                handlerBox1.Opacity = 1.0;
                                break;
                            }
                        case 2:
                            {
                                box2State = true;
                                handlerBox2.Opacity = 1.0;
                                break;
                            }
                        case 3:
                            {
                                box3State = true;
                                handlerBox3.Opacity = 1.0;
                                break;
                            }
                        case 4:
                            {
                                box4State = true;
                                handlerBox4.Opacity = 1.0;
                                break;
                            }
                    }
                    idSelectioned = value; 
                }
            }

            /// <summary>
            /// Stores the parameter before InitializeButtonImages runs, so that method sees the new
            /// id.
            /// </summary>
            public EAdjustmentParameters Id
            {
                set
                {
                    idParameter = value;
                    InitializeButtonImages();
                }
            }

            /// <summary>
            /// Sets IsEnabled, which SelectionChanged and the plus and minus handlers check before
            /// changing the selection.
            /// </summary>
            public bool Enabled { set { IsEnabled = value; } }

            /// <summary>
            /// A true value hides the labels.
            /// </summary>
            public bool HiddenLabels
            {
                set
                {
                    box0Label.IsVisible = !value;
                    box1Label.IsVisible = !value;
                    box2Label.IsVisible = !value;
                    box3Label.IsVisible = !value;
                    box4Label.IsVisible = !value;
                }
            }
            #endregion properties

            #region Methods
            /// <summary>
            /// All flags start false and idSelectioned at 0, so until a setter or tap runs, no flag
            /// matches the stored column. SelectionValueChanged would then fall through to column
            /// 4.
            /// </summary>
            public CtmHorizon5RadioButton () 
            {
                InitializeComponent ();
                box0State = false;
                box1State = false;
                box2State = false;
                box3State = false;
                box4State = false;
                idSelectioned = 0;
                idParameter = EAdjustmentParameters.EAJP__NONE;
                }

            /// <summary>
            /// Each box passes itself rather than the sender, because SelectionChanged picks the
            /// column by comparing its sender with the five box references.
            /// </summary>
            void HandlerBox0_PointerReleased(object sender, EventArgs e)
                {
                SelectionChanged(handlerBox0, EventArgs.Empty);
                }

            void HandlerBox1_PointerReleased(object sender, EventArgs e)
                {
                SelectionChanged(handlerBox1, EventArgs.Empty);
                }

            void HandlerBox2_PointerReleased(object sender, EventArgs e)
                {
                SelectionChanged(handlerBox2, EventArgs.Empty);
                }

            void HandlerBox3_PointerReleased(object sender, EventArgs e)
                {
                SelectionChanged(handlerBox3, EventArgs.Empty);
                }

            void HandlerBox4_PointerReleased(object sender, EventArgs e)
                {
                SelectionChanged(handlerBox4, EventArgs.Empty);
                }

            public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
                {
                Int32 selectedColumn = 0;
                Boolean keyEvent = true;

                // Left and right pick a neighbour of the first set flag, kept within 0..4. From
                // column 2, left gives 1 and right gives 3; from 0, left stays 0; from 4, right
                // stays 4. With no flag set, left gives 3 and right gives 4.
                switch (evt.KeyCode)
                    {
                    case EKeyCode.EKC_ARROW_LEFT:
                        {
                            selectedColumn = box0State ? 0 : 
                                             box1State ? 0 : 
                                             box2State ? 1 : 
                                             box3State ? 2 : 3;
                            break;
                        }
                    case EKeyCode.EKC_ARROW_RIGHT:
                        {
                            selectedColumn = box0State ? 1 : 
                                             box1State ? 2 : 
                                             box2State ? 3 : 
                                             box3State ? 4 : 4;
                            break;
                        }
                        // Other keys, including up, down and reset, skip the column step below.
                        default:
                        {
                            keyEvent = false;
                            break;
                        }
                    }

                if (keyEvent)
                    {
                    switch (selectedColumn)
                        {
                        case 0: { SelectionChanged(handlerBox0, EventArgs.Empty); break; }
                        case 1: { SelectionChanged(handlerBox1, EventArgs.Empty); break; }
                        case 2: { SelectionChanged(handlerBox2, EventArgs.Empty); break; }
                        case 3: { SelectionChanged(handlerBox3, EventArgs.Empty); break; }
                        case 4: { SelectionChanged(handlerBox4, EventArgs.Empty); break; }
                        }
                    // Raised even when SelectionChanged ignored the step because the view is
                    // disabled, and after SelectionChanged already raised it once.
                    MatrixSelectionChanged(this, EventArgs.Empty);
                    }

                // Up and down only announce a change, for a parent that moves between rows; reset
                // returns to the middle column 2 through Value, after clearing the other
                // flags.
                if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)
                    MatrixSelectionChanged(this, EventArgs.Empty);
                else if(evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)
                    MatrixSelectionChanged(this, EventArgs.Empty);
                else if(evt.KeyCode == EKeyCode.EKC_RESET)
                    {
                    // box2State is left alone because Value = 2 sets it next.
                    // SelectionValueChanged then recomputes idSelectioned as 2 and hides the other
                    // four boxes, which Value does not touch.
                    box0State = false; box1State = false; box3State = false; box4State = false;
                    Value = 2;
                    SelectionValueChanged();
                    }
                }

            /// <summary>
            /// Announces the current selection to the parent without changing it.
            /// </summary>
            public void ActiveMatrixChanged()
                {
                MatrixSelectionChanged(this, EventArgs.Empty);
                }

            /// <summary>
            /// Only when disposing is true, disconnects the platform handlers of the named child
            /// views; null handlers are skipped.
            /// </summary>
            protected void Dispose(Boolean disposing)
                {
                if (disposing)
                    {
                    matrix.Handler?.DisconnectHandler();
                    imgBk.Handler?.DisconnectHandler();
                    imgLess.Handler?.DisconnectHandler();
                    imgMore.Handler?.DisconnectHandler();
                    handlerBox.Handler?.DisconnectHandler();
                    handlerBox0.Handler?.DisconnectHandler();
                    handlerBox1.Handler?.DisconnectHandler();
                    handlerBox2.Handler?.DisconnectHandler();
                    handlerBox3.Handler?.DisconnectHandler();
                    handlerBox4.Handler?.DisconnectHandler();
                    }
                }

            /// <summary>
            /// Does nothing while disabled. A sender other than the five boxes leaves the flags
            /// unchanged but still recomputes and announces. SelectionValueChanged runs first so
            /// the boxes and idSelectioned are already updated when MatrixSelectionChanged fires.
            /// </summary>
            void SelectionChanged(object sender, EventArgs evt)
                {
                if (IsEnabled)
                    {
                        if (sender == handlerBox0)
                            { box0State = true; box1State = false; box2State = false; box3State = false; box4State = false; }
                        else if (sender == handlerBox1)
                            { box0State = false; box1State = true; box2State = false; box3State = false; box4State = false; }
                        else if (sender == handlerBox2)
                            { box0State = false; box1State = false; box2State = true; box3State = false; box4State = false; }
                        else if (sender == handlerBox3)
                            { box0State = false; box1State = false; box2State = false; box3State = true; box4State = false; }
                        else if (sender == handlerBox4)
                            { box0State = false; box1State = false; box2State = false; box3State = false; box4State = true; }

                        SelectionValueChanged();
                        MatrixSelectionChanged(handlerBox0, EventArgs.Empty);
                    }
                }

            /// <summary>
            /// Resolves the flags in order 0 to 4, taking the first true one and falling back to 4
            /// when none is set. Only that box then gets opacity 1.0 and the rest 0.0; for example,
            /// box1State and box3State both true gives column 1 and hides box 3.
            /// </summary>
            void SelectionValueChanged()
                {
                idSelectioned = box0State ? 0 :
                                box1State ? 1 :
                                box2State ? 2 :
                                box3State ? 3 :
                                4;

                handlerBox0.Opacity = idSelectioned.Equals(0) ? 1.0 : 0.0;
                handlerBox1.Opacity = idSelectioned.Equals(1) ? 1.0 : 0.0;
                handlerBox2.Opacity = idSelectioned.Equals(2) ? 1.0 : 0.0;
                handlerBox3.Opacity = idSelectioned.Equals(3) ? 1.0 : 0.0;
                handlerBox4.Opacity = idSelectioned.Equals(4) ? 1.0 : 0.0;
                }

            /// <summary>
            /// Steps to the next (plus) or previous (minus) column, none past either end, and raises
            /// the change twice, once inside SelectionChanged and once here.
            /// </summary>
            public void HandleButtonActivatedPlus(object sender, EventArgs e)
                {
                if (IsEnabled)
                    {
                        // Starts from idSelectioned, so a column stored through SelectedColumn or
                        // Value is the starting point even if other flags are still set; for
                        // example, Value = 1 followed by plus selects 2.
                        switch (idSelectioned + 1)
                        {
                            case 0: { SelectionChanged(handlerBox0, EventArgs.Empty); break; }
                            case 1: { SelectionChanged(handlerBox1, EventArgs.Empty); break; }
                            case 2: { SelectionChanged(handlerBox2, EventArgs.Empty); break; }
                            case 3: { SelectionChanged(handlerBox3, EventArgs.Empty); break; }
                            case 4: { SelectionChanged(handlerBox4, EventArgs.Empty); break; }
                        }
                        MatrixSelectionChanged(this, EventArgs.Empty);
                    }
                }

            public void HandleButtonActivatedMinus(object sender, EventArgs e)
                {
                if (IsEnabled)
                    {
                        // From column 3 this selects 2 through SelectionChanged, which also clears
                        // the other flags.
                        switch (idSelectioned - 1)
                        {
                            case 0: { SelectionChanged(handlerBox0, EventArgs.Empty); break; }
                            case 1: { SelectionChanged(handlerBox1, EventArgs.Empty); break; }
                            case 2: { SelectionChanged(handlerBox2, EventArgs.Empty); break; }
                            case 3: { SelectionChanged(handlerBox3, EventArgs.Empty); break; }
                            case 4: { SelectionChanged(handlerBox4, EventArgs.Empty); break; }
                        }
                        MatrixSelectionChanged(this, EventArgs.Empty);
                    }
                }
            #endregion methods
        }
    }
