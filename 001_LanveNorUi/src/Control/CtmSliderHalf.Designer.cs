using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LanveNor;

namespace LanveNor.Ui.Control;

partial class CtmSliderHalf
{
    /// <summary> 
    /// 設計工具所需的變數。
    /// </summary>
    private IContainer components = null;

    /// <summary> 
    /// 清除任何使用中的資源。
    /// </summary>
    /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        if (thumbimg != null)
        {
            thumbimg.Dispose();
        }
        if (backimg != null)
        {
            backimg.Dispose();
        }
        if (m_ZeroStartImg != null)
        {
            m_ZeroStartImg.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 元件設計工具產生的程式碼

    /// <summary> 
    /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
    /// 這個方法的內容。
    /// </summary>
    private void InitializeComponent()
    {
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.SuspendLayout();
        // 
        // CtmSliderHalf
        // 
        this.AutoSize = false;
        this.Size = new System.Drawing.Size(158, 22);
        this.TickStyle = System.Windows.Forms.TickStyle.None;
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion
}
