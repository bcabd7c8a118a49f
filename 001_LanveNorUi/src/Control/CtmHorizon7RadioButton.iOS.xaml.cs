/*
 * Keeps one column choice among seven boxes through their checked state and reports it to a parent
 * through MatrixSelectionChanged. Pointer releases, the SelectedColumn and Value setters, the
 * arrow keys and plus/minus all act by setting some box's IsChecked. The CheckedChanged handler
 * wired in the constructor then recomputes idSelectioned from the boxes and raises the event. Plus
 * and minus step from idSelectioned, so that field only follows the boxes while the control is
 * enabled. KeyDown and the plus/minus handlers add their own notices on top of the one from
 * CheckedChanged.
 */
using LanveNor.Common;


namespace LanveNor.Ui.Control
    {
    public partial class CtmHorizon7RadioButton : ContentView
        {
        /// <summary>
        /// Raised without a null check from key, plus/minus and checked-changed paths; a subscriber
        /// must be attached first.
        /// </summary>
        internal event EventHandler MatrixSelectionChanged;

        #region properties
        /// <summary>
        /// Writes straight through to RadioButtonGrp; with no getter, the name cannot be read back
        /// here.
        /// </summary>
        public string RadioGrougName { set { RadioButtonGrp.GroupName = value; } }

        /// <summary>
        /// Checking one RadioButton in the group unchecks the others, and that raises
        /// CheckedChanged, which updates idSelectioned.
        /// </summary>
        public int SelectedColumn
            {
            set
                {
                // Values outside 0..6 match no case and leave every box as it is.
                switch (value)
                    {
                    case 0: handlerBox0.IsChecked = true; break;
                    case 1: handlerBox1.IsChecked = true; break;
                    case 2: handlerBox2.IsChecked = true; break;
                    case 3: handlerBox3.IsChecked = true; break;
                    case 4: handlerBox4.IsChecked = true; break;
                    case 5: handlerBox5.IsChecked = true; break;
                    case 6: handlerBox6.IsChecked = true; break;
                    }
                }
            }

        public string Title
            {
            set
                {
                textFieldTitle.Text = value;
                }
            }

        public int Value
            {
            set
                {
                // Same mapping as SelectedColumn: Value = 3 checks handlerBox3, and an
                // out-of-range value changes nothing. KeyDown's reset path uses this setter too.
                switch (value)
                    {
                    case 0: handlerBox0.IsChecked = true; break;
                    case 1: handlerBox1.IsChecked = true; break;
                    case 2: handlerBox2.IsChecked = true; break;
                    case 3: handlerBox3.IsChecked = true; break;
                    case 4: handlerBox4.IsChecked = true; break;
                    case 5: handlerBox5.IsChecked = true; break;
                    case 6: handlerBox6.IsChecked = true; break;
                    }
                }
            }

        /// <summary>
        /// Stores the text in the MAUI tooltip attached property.
        /// </summary>
        public string ToolTip { set { this.SetValue(ToolTipProperties.TextProperty,value); } }

        /// <summary>
        /// Stores the parameter first and rebuilds the button images second, on every assignment.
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
        /// While disabled, SelectionChanged and plus/minus do nothing, but keys and setters still
        /// check boxes. idSelectioned then stays stale until the next CheckedChanged that runs
        /// while enabled.
        /// </summary>
        public bool Enabled { set { IsEnabled = value; } }

        public bool HiddenLabels
            {
            set
                {
                // A false value shows all seven labels again; no label is handled on its own.
                this.box0Label.IsVisible = !value;
                this.box1Label.IsVisible = !value;
                this.box2Label.IsVisible = !value;
                this.box3Label.IsVisible = !value;
                this.box4Label.IsVisible = !value;
                this.box5Label.IsVisible = !value;
                this.box6Label.IsVisible = !value;
                }
            }
        #endregion properties

        #region methods
        /// <summary>
        /// Every cell reports through SelectionChanged, so one click raises CheckedChanged on both
        /// the cell that is unchecked and the one that is checked.
        /// </summary>
        public CtmHorizon7RadioButton()
            {
            InitializeComponent();
            // The parameter reads as none until Id is assigned.
            idParameter = EAdjustmentParameters.EAJP__NONE;

            // Subscriptions can only be made after InitializeComponent has created the boxes, so
            // any check state set during that call does not pass through SelectionChanged.
            handlerBox0.CheckedChanged += SelectionChanged;
            handlerBox1.CheckedChanged += SelectionChanged;
            handlerBox2.CheckedChanged += SelectionChanged;
            handlerBox3.CheckedChanged += SelectionChanged;
            handlerBox4.CheckedChanged += SelectionChanged;
            handlerBox5.CheckedChanged += SelectionChanged;
            handlerBox6.CheckedChanged += SelectionChanged;
            }

        /// <summary>
        /// Only checks the box; idSelectioned and the notice then come from the CheckedChanged
        /// subscription.
        /// </summary>
        void HandlerBox0_PointerReleased(object sender, EventArgs e)
            {
            handlerBox0.IsChecked = true;
            }

        void HandlerBox1_PointerReleased(object sender, EventArgs e)
            {
            handlerBox1.IsChecked = true;
            }

        void HandlerBox2_PointerReleased(object sender, EventArgs e)
            {
            handlerBox2.IsChecked = true;
            }

        void HandlerBox3_PointerReleased(object sender, EventArgs e)
            {
            handlerBox3.IsChecked = true;
            }

        void HandlerBox4_PointerReleased(object sender, EventArgs e)
            {
            handlerBox4.IsChecked = true;
            }

        void HandlerBox5_PointerReleased(object sender, EventArgs e)
            {
            handlerBox5.IsChecked = true;
            }

        void HandlerBox6_PointerReleased(object sender, EventArgs e)
            {
            handlerBox6.IsChecked = true;
            }

        /// <summary>
        /// Left and right move one column within 0..6 and stop at the ends; with none checked left
        /// gives 5 and right gives 6.
        /// </summary>
        public void KeyDown(object sender, KeyEventArgs evt, ref Boolean ret)
            {
            Int32 selectedColumn = 0;
            Boolean keyEvent = true;
            // Marks whether this key should raise one extra notice at the end, apart from any
            // raised through CheckedChanged.
            Boolean change = false;

            switch (evt.KeyCode)
                {
                case EKeyCode.EKC_ARROW_LEFT:
                    {
                    // The first checked box in order decides the target. For example, with box 4
                    // checked, left gives 3.
                    if (handlerBox0.IsChecked) selectedColumn = 0;
                    else if (handlerBox1.IsChecked) selectedColumn = 0;
                    else if (handlerBox2.IsChecked) selectedColumn = 1;
                    else if (handlerBox3.IsChecked) selectedColumn = 2;
                    else if (handlerBox4.IsChecked) selectedColumn = 3;
                    else if (handlerBox5.IsChecked) selectedColumn = 4;
                    else selectedColumn = 5;

                    break;
                    }
                case EKeyCode.EKC_ARROW_RIGHT:
                    {
                    // With box 5 checked, right gives 6; with box 6 checked, the chain reaches the
                    // else and the target stays 6.
                    if (handlerBox0.IsChecked) selectedColumn = 1;
                    else if (handlerBox1.IsChecked) selectedColumn = 2;
                    else if (handlerBox2.IsChecked) selectedColumn = 3;
                    else if (handlerBox3.IsChecked) selectedColumn = 4;
                    else if (handlerBox4.IsChecked) selectedColumn = 5;
                    else if (handlerBox5.IsChecked) selectedColumn = 6;
                    else selectedColumn = 6;
                    
                    break;
                    }
                default:
                    {
                    // Any other key, including up, down and reset, skips the column move below.
                    keyEvent = false;
                    break;
                    }
                }

            if (keyEvent)
                {
                // Checking the target raises CheckedChanged, which updates idSelectioned and
                // notifies. At an end the target is the box already checked, so the column does
                // not move.
                switch (selectedColumn)
                    {
                    case 0: { handlerBox0.IsChecked = true; break; }
                    case 1: { handlerBox1.IsChecked = true; break; }
                    case 2: { handlerBox2.IsChecked = true; break; }
                    case 3: { handlerBox3.IsChecked = true; break; }
                    case 4: { handlerBox4.IsChecked = true; break; }
                    case 5: { handlerBox5.IsChecked = true; break; }
                    case 6: { handlerBox6.IsChecked = true; break; }
                    }
                }

            // Up and down always announce; reset goes to the middle column 3; left or right
            // announce once more only when the caller passed ret as true.
            if (evt.KeyCode == EKeyCode.EKC_ARROW_DOWN)
                change = true;
            else if (evt.KeyCode == EKeyCode.EKC_ARROW_UP)
                change = true;
            else if (evt.KeyCode == EKeyCode.EKC_RESET)
                Value = 3;
            else if (keyEvent && ret)
                change = true;

            if (change)
                {
                change = false;
                // Sent with this control as sender, unlike the handlerBox0 sender used by
                // SelectionChanged.
                MatrixSelectionChanged(this, EventArgs.Empty);
            }
            }

        /// <summary>
        /// Raises the notice without touching any box, so the parent can re-read the current state.
        /// </summary>
        public void ActiveMatrixChanged()
            {
            MatrixSelectionChanged(this, EventArgs.Empty);
            }

        protected void Dispose(Boolean disposing)
            {
            // Called with false, nothing is disconnected.
            if (disposing)
                {
                // Each null-conditional call disconnects only the parts that currently have a
                // handler.
                matrix.Handler?.DisconnectHandler();
                imgBk.Handler?.DisconnectHandler();
                handlerBox.Handler?.DisconnectHandler();
                handlerBox0.Handler?.DisconnectHandler();
                handlerBox1.Handler?.DisconnectHandler();
                handlerBox2.Handler?.DisconnectHandler();
                handlerBox3.Handler?.DisconnectHandler();
                handlerBox4.Handler?.DisconnectHandler();
                handlerBox5.Handler?.DisconnectHandler();
                handlerBox6.Handler?.DisconnectHandler();
                }
            }

        /// <summary>
        /// Runs for both the uncheck and the check of a switch, so subscribers can be told twice
        /// for one change; the sender is always handlerBox0.
        /// </summary>
        void SelectionChanged(object sender, CheckedChangedEventArgs evt)
            {
            // When disabled, neither idSelectioned nor the notice changes for this check or
            // uncheck.
            if (IsEnabled)
                {
                SelectionValueChanged();
                MatrixSelectionChanged(handlerBox0, EventArgs.Empty);
                }
            }

        /// <summary>
        /// First checked box wins; with none checked the result is 6.
        /// </summary>
        void SelectionValueChanged()
            {
            // If boxes 2 and 5 were both checked, the result would be 2.
            idSelectioned = handlerBox0.IsChecked ? 0 :
                            handlerBox1.IsChecked ? 1 :
                            handlerBox2.IsChecked ? 2 :
                            handlerBox3.IsChecked ? 3 :
                            handlerBox4.IsChecked ? 4 :
                            handlerBox5.IsChecked ? 5 :
                            6;
            }

        /// <summary>
        /// Steps to the next (plus) or previous (minus) column, none past either end; checking it
        /// raises CheckedChanged, and the event below is raised as well.
        /// </summary>
        public void HandleButtonActivatedPlus(object sender, EventArgs e)
            {
            if (IsEnabled)
                {
                // From column 3, plus gives 4 and checks handlerBox4. From column 6 the sum is 7,
                // which matches no case, so only the notice below is raised.
                switch (idSelectioned + 1)
                    {
                    case 0: { handlerBox0.IsChecked = true; break; }
                    case 1: { handlerBox1.IsChecked = true; break; }
                    case 2: { handlerBox2.IsChecked = true; break; }
                    case 3: { handlerBox3.IsChecked = true; break; }
                    case 4: { handlerBox4.IsChecked = true; break; }
                    case 5: { handlerBox5.IsChecked = true; break; }
                    case 6: { handlerBox6.IsChecked = true; break; }
                    }
                // Raised even when no box moved, so a listener still hears about a press at the
                // end of the range.
                MatrixSelectionChanged(this, EventArgs.Empty);
                }
            }

        public void HandleButtonActivatedMinus(object sender, EventArgs e)
            {
            if (IsEnabled)
                {
                // From column 0 the difference is -1, which matches no case. From column 4 it is
                // 3, which checks handlerBox3.
                switch (idSelectioned - 1)
                    {
                    case 0: { handlerBox0.IsChecked = true; break; }
                    case 1: { handlerBox1.IsChecked = true; break; }
                    case 2: { handlerBox2.IsChecked = true; break; }
                    case 3: { handlerBox3.IsChecked = true; break; }
                    case 4: { handlerBox4.IsChecked = true; break; }
                    case 5: { handlerBox5.IsChecked = true; break; }
                    case 6: { handlerBox6.IsChecked = true; break; }
                    }

                // Like the plus path, this notice follows whatever CheckedChanged has already
                // raised for the same press.
                MatrixSelectionChanged(this, EventArgs.Empty);
                }
            }
        #endregion methods
        }
    }
