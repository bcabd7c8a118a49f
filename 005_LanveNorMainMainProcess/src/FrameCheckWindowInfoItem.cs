namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// each Frame Check Window's info item class
    /// </summary>
    public class FrameCheckWindowInfoItem
    {
        /// <summary>
        /// The open Frame Check window; null while it is closed.
        /// </summary>
        object m_FrameCheckWindowForm = null;

        public object FrameCheckWindowForm
        {
            set { m_FrameCheckWindowForm = value; }
            get { return m_FrameCheckWindowForm; }
        }
    }
}
