/*
 * Implements a collapsible palette panel of fixed width 236 whose header is a title label and an
 * open button. Clicking the button flips the collapsed flag in PanelViewStatus and then
 * paletteViewChange sets which children are visible and sizes the panel. The panel is hidden when
 * it is disabled or when its mode does not fit the current adjust mode. Collapsed, it is the
 * header height of 25. Expanded, it is tall enough to enclose its lowest child. Each size change
 * redraws the tiled tab strip background. The callback properties hand one delegate to every
 * recognised adjustment control among the direct children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Properties;
using LanveNor;

namespace LanveNor.Ui.Forms
{
  public class CtmPalettePanel : UserControl
  {
    //プロパティ
    public CtmPaletteOpenButton BtnPaletteOpen;
    /// <summary>
    /// Kept after it has been handed to the child controls, so the getter returns the last delegate
    /// that was assigned.
    /// </summary>
    protected LanveNor.cbClassPaletteParamChange m_CbPaletteParam = null;
    protected cbClassPaletteParamChangeBatch m_CbPaletteParamBatch = null;
    public CtmShadowLabel LblPaletteTilete;
    //状態(通常と縮小時)
    bool m_Status = false;
    /// <summary>
    /// Image tiled across the top strip of the background.
    /// </summary>
    Image mTabImage = Resources.Panel_Tag;
    protected int m_HeightMaxSize = 100;
    protected const int m_HeightMinSize = 25;
    const int m_WidthSize = 236;
    /// <summary>
    /// The default Both keeps the panel shown whatever adjust mode is set.
    /// </summary>
    private EPaletteProcessMode m_eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_Both;      //画面モード
    EProcessMode m_eAdjustParamProcessMode;
    public Point m_MouseDownPoint = new Point(0, 0);      //マウスダウンポイント
    bool m_isFirst;
    bool m_setting;

    [System.ComponentModel.Category("Behavior"), System.ComponentModel.Description("Gets or sets ProcessMode"), System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public EPaletteProcessMode eProcessMode
    {
      get
      {
        return this.m_eProcessMode;
      }
      set
      {
        // Changing the mode does not re-lay out the panel; it takes effect on the next
        // paletteViewChange call.
        this.m_eProcessMode = value;
      }
    }

    public EProcessMode eAdjustParamProcessMode
    {
      get { return m_eAdjustParamProcessMode; }
      set { m_eAdjustParamProcessMode = value; }
    }

    public bool IsFirst
    {
      get { return m_isFirst; }
      set { m_isFirst = value; }
    }

    //コンストラクタ
    public CtmPalettePanel()
    {
      this.InitializeComponent();
      this.DoubleBuffered = true;
      this.Width = m_WidthSize;
      // Shifts the label by the panel's own location; a new control sits at (0, 0), so the
      // designer position (26, 4) stays unchanged here.
      LblPaletteTilete.Parent = this;
      LblPaletteTilete.Location -= (Size)this.Location;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);

      setBackGroundImage();
    }

    void setBackGroundImage()
    {
      createBackGroundImage();
    }

    protected void createBackGroundImage()
    {
      // A Bitmap cannot be created with a zero dimension, so a collapsed-to-nothing panel skips
      // drawing.
      if (this.Width == 0 || this.Height == 0)
      {
        return;
      }
      // In setting mode the panel carries no background image at all, which leaves its transparent
      // BackColor showing.
      if (m_setting)
      {
        this.BackgroundImageLayout = ImageLayout.None;
        if (this.BackgroundImage != null)
        {
          this.BackgroundImage.Dispose();
          this.BackgroundImage = null;
        }
        return;
      }
      // When disabled, or with no tab image, the previous background is left as it is.
      if (Enabled && mTabImage != null)
      {
        this.BackgroundImageLayout = ImageLayout.None;
        // The old bitmap is disposed before being replaced, so its GDI resources are released on
        // every resize.
        if (this.BackgroundImage != null)
        {
          this.BackgroundImage.Dispose();
          this.BackgroundImage = null;
        }
        // The bitmap covers only the tab strip, and with ImageLayout.None the BackColor shows
        // below it. For example, a width of 236 and a tile width of 50 draws at x = 0, 50, 100,
        // 150 and 200, and the last tile is clipped at the bitmap edge.
        Bitmap bmp = new Bitmap(this.Width, mTabImage.Height + 1);
        Graphics gr = Graphics.FromImage(bmp);
        for (int i = 0; i < bmp.Width; i += mTabImage.Width)
        {
          gr.DrawImage(mTabImage, i, 0, mTabImage.Width, mTabImage.Height);
        }
        gr.Dispose();
        this.BackgroundImage = bmp;
      }
    }

    /// <summary>
    /// Button click handler: it toggles between collapsed and expanded, then lays the panel out
    /// again.
    /// </summary>
    void paletteViewChange(Object sender, EventArgs e)
    {
      if (PanelViewStatus == true)
        PanelViewStatus = false;
      else
        PanelViewStatus = true;
      paletteViewChange();
    }

    /// <summary>
    /// Records the caller's adjust mode, cast from int, before laying out. Returns false when the
    /// panel ends up hidden.
    /// </summary>
    public bool paletteViewChange(int ProcessMode)
    {
      m_eAdjustParamProcessMode = (EProcessMode)ProcessMode;
      return paletteViewChange();
    }

    protected bool paletteViewChange()
    {
      int Height = 0;
      bool bVisible = true;
      foreach (System.Windows.Forms.Control localControl in this.Controls)
      {
        // Because && binds tighter than ||, the panel hides when it is disabled, or when its mode
        // differs from the adjust mode (compared by underlying numeric value) and is not Both.
        if (!this.Enabled || this.m_eAdjustParamProcessMode != (EProcessMode)eProcessMode && eProcessMode != EPaletteProcessMode.E_PROCESS_MODE_Both)
        {
          localControl.Visible = false;
        }
        else if (m_Status)
        {
          // Collapsed: only the two header controls, matched by Name, stay visible.
          if (string.Compare(localControl.Name, LblPaletteTilete.Name, false) != 0 && string.Compare(localControl.Name, BtnPaletteOpen.Name, false) != 0)
          {
            localControl.Visible = false;
          }
          else
          {
            localControl.Visible = true;
          }
        }
        else
        {
          // Tracks the lowest bottom edge of all children, header included, before the skip below.
          // For example, a child at Y = 100 with height 30 gives 130, and the panel becomes 134
          // high.
          if (Height < localControl.Location.Y + localControl.Size.Height)
            Height = localControl.Location.Y + localControl.Size.Height;
          // In setting mode the header controls are skipped, so they keep the hidden state set by
          // the setting property.
          if (!m_setting || !(localControl.Name == "LblPaletteTilete") && !(localControl.Name == "BtnPaletteOpen"))
            localControl.Visible = true;
          else
            continue;
        }
      }
      if (!this.Enabled || this.m_eAdjustParamProcessMode != (EProcessMode)eProcessMode && eProcessMode != EPaletteProcessMode.E_PROCESS_MODE_Both)
      {
        this.Size = new Size(0, 0);
        // Keeps keyboard tab navigation from landing on a hidden panel.
        TabStop = false;
        bVisible = false;
      }
      else
      {
        TabStop = true;
        if (m_Status)
        {//最小化
          this.Size = new Size(m_WidthSize, m_HeightMinSize);
        }
        else
        {//最大化
          this.Size = new Size(m_WidthSize, Height + 4);

        }
      }

      return bVisible;
    }

    protected override void OnScroll(ScrollEventArgs se)
    {
      this.Focus();
      base.OnScroll(se);
    }

    //ユーザーコントロール更新
    void CtmPalettePanel_EnabledChanged(object sender, EventArgs e)
    {

      // Enabling or disabling re-runs the layout, so a disabled panel shrinks to nothing.
      paletteViewChange();
    }

    //有効イベント
    public bool setting
    {
      set
      {
        m_setting = value;
        // Turning setting off does not re-show the header here; the next paletteViewChange does
        // that.
        if (value)
        {
          LblPaletteTilete.Visible = false;
          BtnPaletteOpen.Visible = false;
          this.BackColor = Color.Transparent;
        }
        setBackGroundImage();
      }
      get
      {
        return m_setting;
      }
    }


    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);
    }

    protected override void OnDragOver(DragEventArgs drgevent)
    {
      base.OnDragOver(drgevent);
    }

    //=====================================================
    // 機能  :   パレットを初期状態に変更する
    // 引数  :   
    // 備考  :   アルバム運用時にキャンセルされた場合に必要
    //=====================================================
    public bool paletteViewChangeInitial()
    {
      return paletteViewChange();
    }

    protected ReviewWindow reviewWindow
    {
      get { return PaletteParam.Owner; }
      set
      {
      }
    }

    /// <summary>
    /// Overridable ends of the panel's focus chain; the base panel starts at the open button and
    /// has no tail control.
    /// </summary>
    public virtual System.Windows.Forms.Control HeadControl { get { return BtnPaletteOpen; } }
    public virtual System.Windows.Forms.Control TailControl { get { return null; } }

    private void BtnPaletteOpen_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      Keys key = e.KeyCode;
      // Marking arrow keys as input keys delivers them to the button's key handling instead of
      // letting them move focus.
      if (key == Keys.Left || key == Keys.Right || key == Keys.Down || key == Keys.Up)
      {
        e.IsInputKey = true;
        return;
      }
    }

    /// <summary>
    /// Hooks for derived panels; the base panel ignores these values.
    /// </summary>
    public virtual ClassDllCapabilityData CapabilityData { set { } }
    public virtual ClassAdjustmentParameters AdjustParam { set { } }
    public virtual cbClassPaletteParamChange CbPaletteParam
    {
      get { return m_CbPaletteParam; }
      set
      {
        // Only direct children are scanned, and every control whose type matches receives the
        // delegate. Controls nested inside child containers are not reached.
        foreach (System.Windows.Forms.Control ctrl in this.Controls)
        {
          if (ctrl is CtmAdjustSlider)
            ((CtmAdjustSlider)ctrl).CbPaletteParam = value;
          if (ctrl is CtmPartialRangeSlider)
            ((CtmPartialRangeSlider)ctrl).CbPaletteParam = value;
          if (ctrl is CtmCmbBox)
            ((CtmCmbBox)ctrl).CbPaletteParam = value;
          if (ctrl is CtmComboBox)
            ((CtmComboBox)ctrl).CbPaletteParam = value;
          if (ctrl is CtmColorAdjust)
            ((CtmColorAdjust)ctrl).CbPaletteParam = value;
          if (ctrl is CtmHorizon5RadioButton)
            ((CtmHorizon5RadioButton)ctrl).CbPaletteParam = value;
          if (ctrl is CtmHorizon7RadioButton)
            ((CtmHorizon7RadioButton)ctrl).CbPaletteParam = value;
          if (ctrl is CtmColorChartRGBA)
            ((CtmColorChartRGBA)ctrl).CbPaletteParam = value;
          if (ctrl is CtmKelvinSlider)
            ((CtmKelvinSlider)ctrl).CbPaletteParam = value;
        }
        m_CbPaletteParam = value;
      }
    }

    public virtual cbClassPaletteParamChangeBatch CbPaletteParamBatch
    {
      get { return m_CbPaletteParamBatch; }
      set
      {
        // Same distribution as CbPaletteParam, for the batch callback.
        foreach (System.Windows.Forms.Control ctrl in this.Controls)
        {
          if (ctrl is CtmAdjustSlider)
            ((CtmAdjustSlider)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmPartialRangeSlider)
            ((CtmPartialRangeSlider)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmCmbBox)
            ((CtmCmbBox)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmComboBox)
            ((CtmComboBox)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmColorAdjust)
            ((CtmColorAdjust)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmHorizon5RadioButton)
            ((CtmHorizon5RadioButton)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmHorizon7RadioButton)
            ((CtmHorizon7RadioButton)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmColorChartRGBA)
            ((CtmColorChartRGBA)ctrl).CbPaletteParamBatch = value;
          if (ctrl is CtmKelvinSlider)
            ((CtmKelvinSlider)ctrl).CbPaletteParamBatch = value;
        }
        m_CbPaletteParamBatch = value;
      }
    }

    //閉じているか
    public bool PanelViewStatus
    {
      get { return m_Status; }
      set
      {
        // True means collapsed. The button's tick image is updated and repainted at once, but the
        // panel is not resized until paletteViewChange runs.
        m_Status = value;
        BtnPaletteOpen.bTicked = value;
        BtnPaletteOpen.Refresh();
      }
    }

    /// <summary>
    /// Collapsed header height, exposed for callers that stack panels.
    /// </summary>
    public int HeightMinSize { get { return m_HeightMinSize; } }

    #region Windows フォーム デザイナにより生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (CtmPalettePanel));
      this.LblPaletteTilete = new CtmShadowLabel();
      this.BtnPaletteOpen = new CtmPaletteOpenButton();

      this.SuspendLayout();
      // 
      // LblPaletteTilete
      // 
      this.LblPaletteTilete.BackColor = System.Drawing.Color.Transparent;
      this.LblPaletteTilete.fAlignment = 0F;
      this.LblPaletteTilete.Location = new System.Drawing.Point(26, 4);
      this.LblPaletteTilete.Name = "LblPaletteTilete";
      this.LblPaletteTilete.Shadow = true;
      this.LblPaletteTilete.Size = new System.Drawing.Size(208, 16);
      this.LblPaletteTilete.TabIndex = 0;
      this.LblPaletteTilete.TabStop = false;
      this.LblPaletteTilete.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.LblPaletteTilete.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.LblPaletteTilete.TextFont = new System.Drawing.Font("Verdana", 7F);
      // 
      // BtnPaletteOpen
      // 
      this.BtnPaletteOpen.BackColor = System.Drawing.Color.Transparent;
      this.BtnPaletteOpen.clickImage = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.clickImage")));
      this.BtnPaletteOpen.FlatAppearance.BorderSize = 0;
      this.BtnPaletteOpen.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
      this.BtnPaletteOpen.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.BtnPaletteOpen.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.BtnPaletteOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.BtnPaletteOpen.Image = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.Image")));
      this.BtnPaletteOpen.Location = new System.Drawing.Point(6, 7);
      this.BtnPaletteOpen.Name = "BtnPaletteOpen";
      this.BtnPaletteOpen.onrolloverImage = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.onrolloverImage")));
      this.BtnPaletteOpen.onStayImage = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.onStayImage")));
      this.BtnPaletteOpen.rolloverImage = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.rolloverImage")));
      this.BtnPaletteOpen.Size = new System.Drawing.Size(14, 13);
      this.BtnPaletteOpen.stayImage = ((System.Drawing.Image)(resources.GetObject("BtnPaletteOpen.stayImage")));
      this.BtnPaletteOpen.TabIndex = 0;
      this.BtnPaletteOpen.UseVisualStyleBackColor = false;
      this.BtnPaletteOpen.Click += new System.EventHandler(this.paletteViewChange);
      this.BtnPaletteOpen.PreviewKeyDown += new PreviewKeyDownEventHandler(BtnPaletteOpen_PreviewKeyDown);
      // 
      // CtmPalettePanel
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSize = true;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
      this.Controls.Add(this.LblPaletteTilete);
      this.Controls.Add(this.BtnPaletteOpen);
      this.DoubleBuffered = true;
      this.MaximumSize = new Size(m_WidthSize, 700);
      this.MinimumSize = new System.Drawing.Size(m_WidthSize, 0);
      this.Name = "CtmPalettePanel";
      this.Size = new System.Drawing.Size(m_WidthSize, 119);
      this.EnabledChanged += new System.EventHandler(this.CtmPalettePanel_EnabledChanged);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      // The components container is disposed only when the designer created one.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      this.reviewWindow = null;
      base.Dispose(disposing);
    }
    /// <summary>
    /// The shown InitializeComponent never assigns this, so it stays null unless set elsewhere.
    /// </summary>
    private IContainer components;
  }
}
