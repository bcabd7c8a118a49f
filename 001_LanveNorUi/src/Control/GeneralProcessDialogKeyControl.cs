/*
 * Key-forwarding variant of GeneralPurposeControl that reports each dialog key to subscribers of
 * CtmProcessDialogKey.
 */
using System.Windows.Forms;

namespace LanveNor.Ui.Control {
  /// <summary>
  /// パレット描画用のUserControl
  /// </summary>
  public class GeneralProcessDialogKeyControl : GeneralPurposeControl {

    private System.ComponentModel.IContainer components;

    public GeneralProcessDialogKeyControl() {
      InitializeComponent();
    }

    protected override void OnPaint(PaintEventArgs pe) {
      base.OnPaint(pe);
    }

    /// <summary>
    /// キーボードからのメッセージを横取り
    /// 
    /// </summary>
    public event ProcessDialogKeyHandler CtmProcessDialogKey;
    public delegate void ProcessDialogKeyHandler(Keys keyData);
    /// <summary>
    /// Raises the event for every dialog key and returns false without calling the base, so the key
    /// is neither consumed here nor passed up to the parent's dialog-key handling, such as Tab
    /// focus moves.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData) {
      if (CtmProcessDialogKey != null) { CtmProcessDialogKey(keyData); }
      return false;
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      components = new System.ComponentModel.Container();
    }

  }
}
