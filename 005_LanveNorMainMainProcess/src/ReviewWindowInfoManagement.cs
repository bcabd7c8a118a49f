/*
 * Holds one ReviewWindowInfoItem per review window in a fixed array of three, plus the number of
 * the last active window. MainProcess reads both when undoing or redoing, to pick the window's
 * history and to set the window ID.
 */
using System;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// all Review Window for handling under Class
    /// </summary>
    public class ReviewWindowInfoManagement
    {
        const int REVIEWWINDOWLIMIT = 3;
        /// <summary>
        /// Indexes 0 to 2 are valid. The constructor fills every slot, so entries are not null
        /// unless the array is replaced through the setter.
        /// </summary>
        ReviewWindowInfoItem[] m_reviewWindowInfoItemArray = new ReviewWindowInfoItem[REVIEWWINDOWLIMIT];
        int m_lastActiveWindowNo;                     

        public ReviewWindowInfoManagement()
        {
            for (int ii = 0; ii < REVIEWWINDOWLIMIT; ii++)
            {
                m_reviewWindowInfoItemArray[ii] = new ReviewWindowInfoItem();
                m_reviewWindowInfoItemArray[ii].clsAdjustmentParameters = new ClassAdjustmentParameters();

            }
        }

        //---------------------------------------------------
        // Get the value in each category.
        //---------------------------------------------------

        /// <summary>
        /// Array of type ReviewWindowInfoItem
        /// </summary>
        public ReviewWindowInfoItem[] reviewWindowInfoItemArray
        {
            set { m_reviewWindowInfoItemArray = value; }
            get { return m_reviewWindowInfoItemArray; }
        }

        /// <summary>
        /// The last active window number
        /// </summary>
        public int lastActiveWindowNo
        {
            set { m_lastActiveWindowNo = value; }
            get { return m_lastActiveWindowNo; }
        }

        public int reviewwindowlimit
        {
            get{ return REVIEWWINDOWLIMIT;}
        }


    }
}
