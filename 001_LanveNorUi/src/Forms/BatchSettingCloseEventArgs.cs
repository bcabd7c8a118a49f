/*
 * Holds one flag, fixed when the object is built, telling listeners whether OK was selected.
 */
namespace LanveNor.Ui.Forms
{
    public class BatchSettingCloseEventArgs
    {
        public bool bOkSelected { get; private set; }
        public BatchSettingCloseEventArgs(bool b)
        {
            bOkSelected = b;
        }
    }

}
