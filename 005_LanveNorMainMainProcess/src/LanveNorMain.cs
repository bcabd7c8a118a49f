using System;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// Result codes of the main process and the marks it reads from an X3F header.
    /// </summary>
    public static class LanveNorMain
    {
        /// <summary>
        /// 処理失敗
        /// </summary>
        public const int PS_NG = -1;

        /// <summary>
        /// 終了コード
        /// </summary>
        public enum ExitCode : short
        {
            EC_SUCCESS = 0,
        }

        /// <summary>
        /// X3Fヘッダのマークビット: TM_B is set on an image taken or saved in monochrome.
        /// </summary>
        public enum EmX3FTagMarking : uint
        {
            TM_B = 0x0002,
        }
    }
}
