/*
 * Wraps a ReviewWindow so that its owner can reach it through Controller and release it through
 * Dispose.
 */
using System;
using LanveNor.Ui.Forms;

namespace LanveNor.Ui
{
    /// <summary>
    /// プレビュー画面情報
    /// </summary>
    class ReviewWndInfo : IDisposable
    {
        /// <summary>
        /// レビュー用のウィンドウ
        /// </summary>
        ReviewWindow m_reviewWController;

        public ReviewWndInfo(ReviewWindow ctrller)
        {
            m_reviewWController = ctrller;
        }

        public ReviewWindow Controller { get { return m_reviewWController; } }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call dereferences the cleared field and throws
            // NullReferenceException.
            m_reviewWController.Dispose(true);
            m_reviewWController = null;
        }
    }
}
