/*
 * Exposes the Objective-C selectors reviewSaveDocument: and displayLoupeWarning: on an NSObject,
 * so actions sent to it are forwarded with their sender to the window given to the constructor.
 */
using Foundation;

namespace LanveNor.Ui.Forms
{
    public class ReviewWindowNSObject : NSObject
    {
        ReviewWindow m_review;

        public ReviewWindowNSObject(ReviewWindow parent)
            : base()
        {
            m_review = parent;
        }


        [Export("reviewSaveDocument:")]
        public void ReviewSaveDocument(NSObject sender)
        {
            m_review.SaveDocument(sender);
        }

        [Export("displayLoupeWarning:")]
        public void displayLoupeWarning(NSObject sender)
        {
            m_review.displayLoupeWarning(sender);
        }

    }
}
