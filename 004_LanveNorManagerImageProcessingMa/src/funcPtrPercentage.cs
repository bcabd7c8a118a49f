using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 進捗状況反映 コールバック
    /// Handed to the processing library as a function pointer; it reports the progress in percent
    /// and the caller's data. The return value tells the library whether to go on.
    /// </summary>
    /// <param name="iPercentage">進捗率 (%)</param>
    /// <param name="objData">呼び出し側のデータ</param>
    /// <returns>処理結果</returns>
    public delegate int funcPtrPercentage(int iPercentage, IntPtr objData);
}
