/*
 * A menu item whose Text setter also resolves values beginning with "E_STR_" through
 * Utility.GetStringTxt4Control, applying the looked-up text, font, colour and shortcut. When the
 * lookup returns null, the item gets empty text. Other strings are shown as given.
 */
using LanveNor.Manager;
using LanveNor.Ui.Utilities;
using System;
using System.Windows.Forms;

namespace LanveNor.Ui.Control
{
    public class CtmToolStripMenuItem : ToolStripMenuItem
    {
        private System.ComponentModel.IContainer components;
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                // The raw value is stored first, so a key whose entry has no Text stays visible as
                // the key itself.
                setStringTxt(value);
            }
        }
        public CtmToolStripMenuItem()
        {
            InitializeComponent();
        }
        private void setStringTxt(string member)
        {
            if (member.StartsWith("E_STR_"))
            {
                LanveNor.Manager.PreferenceManager.StringTxtData getTxt = Utility.GetStringTxt4Control(member);

                if (getTxt != null)
                {
                    if (getTxt.Text != null)
                    {
                        base.Text = getTxt.Text;
                    }
                    if (getTxt.StringFont != null)
                    {
                        this.Font = getTxt.StringFont;
                    }
                    // The colour is applied even when the text and font entries are null.
                    this.ForeColor = getTxt.StringColor;
                    if (!string.IsNullOrEmpty(getTxt.ShortcutKey1))
                    {
                        int keys = 0;
                        // A value that does not parse leaves 0, which casts to Keys.None and
                        // clears any shortcut.
                        int.TryParse(getTxt.ShortcutKey1, out keys);
                        this.ShortcutKeys = (Keys)keys;
                    }
                }
                else
                {
                    base.Text = "";
                }
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
