/*
 * Holds the two strings of a photo-info table row: the second-column text and an optional icon
 * file name, which PhotoInfoCell draws after the text when it is non-null.
 */
namespace LanveNor.Ui
{
    public class MyCellData
    {
        private string _textData;
        private string _iconData;

        public string TextData
        {
            get { return _textData; }
            set { _textData = value; }
        }

        public string IconData
        {
            get { return _iconData; }
            set { _iconData = value; }
        }

        public MyCellData(string text, string icon)
        {
            _textData = text;
            _iconData = icon;
        }
    }
}
