using LanveNor.Common;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// Holds one process-wide cancel callback. It stays null until the UI sets it, and invoking it
    /// while it is null throws NullReferenceException.
    /// </summary>
    public static class CancelManager
    {
        /// <summary>
        /// int Function(E_AppCtrlID)
        /// </summary>
        /// <returns></returns>
        public delegate int funcCancelPtr(E_AppCtrlID iCtrlID);
        /// <summary>
        /// Sets the function of the process cancellation. (C#  For UI)
        /// </summary>
        /// <returns></returns>
        static funcCancelPtr m_funcCancelCallBack = null;
        /// <summary>
        /// Sets the function of the process cancellation. (C#  For UI)
        /// </summary>
        /// <returns></returns>
        public static funcCancelPtr funcCancelCallBack
        {
            set { m_funcCancelCallBack = value; }
            get { return m_funcCancelCallBack; }
        }

    }
}
