using System;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.ParameterManager
{
    /// <summary>
    /// 画像調整パラメータ管理クラス: turns the adjustment parameters of the UI into the
    /// parameter block of the processing library, and asks the library for automatic values.
    /// </summary>
    public class ClassParameterManager
    {
        private ClassImageProcessingManager m_clsImageProcessingManager = new ClassImageProcessingManager();

        /// <summary>
        /// 自動値・スポイト値を取得する: the processing library of the selected plug-in analyses
        /// cpInputImage and writes its values into clsAdjustmentParameters.
        /// </summary>
        /// <returns>the library's result, 0 on success</returns>
        public int getAutoAdjustmentParameters(ClassAdjustmentParameters clsAdjustmentParameters
            , ClassDllCapabilityData clsDllCapabilityData
            , IntPtr cpInputImage
            , E_SELF_ADJ eType
            , UInt16 usPositionX
            , UInt16 usPositionY
            , funcPtrPercentage funcProgressBarCallBack
            , UInt32 uiDevelopingDesignation)
        {
            return m_clsImageProcessingManager.getAutoAdjustmentParameters(clsDllCapabilityData.hdlDortanexDll, clsAdjustmentParameters
                , uiDevelopingDesignation, cpInputImage, eType, usPositionX, usPositionY, funcProgressBarCallBack);
        }

        /// <summary>
        /// 調整パラメータ一覧を作成する: fills the library's parameter block from the class.
        /// </summary>
        public void makeAdjustmentParametersList(ref StructAdjustmentParameters stAdjustmentParameters, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            SetAdjustmentParameters.AdjustmentParametersClassDataToStructData(ref stAdjustmentParameters, clsAdjustmentParameters);
        }
    }
}
