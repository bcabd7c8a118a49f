namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// all Frame Check Window for handling under Class
    /// </summary>
    public class FrameCheckWindowInfoManagement
    {
        /// <summary>
        /// One Frame Check window can be open at a time; callers address it as item 0.
        /// </summary>
        const int FRAMECHECKWINDOWLIMIT = 3;
        FrameCheckWindowInfoItem[] m_frameCheckWindowInfoItemArray = new FrameCheckWindowInfoItem[FRAMECHECKWINDOWLIMIT];

        public FrameCheckWindowInfoManagement()
        {
            for (int ii = 0; ii < FRAMECHECKWINDOWLIMIT; ii++)
            {
                m_frameCheckWindowInfoItemArray[ii] = new FrameCheckWindowInfoItem();
            }
        }

        /// <summary>
        /// Array of type FrameCheckWindowInfoItem
        /// </summary>
        public FrameCheckWindowInfoItem[] frameCheckWindowInfoItemArray
        {
            set { m_frameCheckWindowInfoItemArray = value; }
            get { return m_frameCheckWindowInfoItemArray; }
        }
    }
}
