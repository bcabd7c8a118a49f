using LanveNor.Common;
using System;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3Iタグ変換クラスです。
    /// X3Fタグ変換クラスを継承しています。
    /// </summary>
    /// 
    internal class X3ITagIdTable : X3FTagIdTable
    {
        #region Field
        /// <summary>
        /// タグIDとタグ名が記録された配列です。  
        /// </summary>
        private object[,] idNameArray = {
           {1048585,"AEMODE"},
           {1048581,"AFMODE"},
           {1082013,"APERTURE"},
           {1048649,"AP_DESC"},
           {1048601,"BRACKET"},
           {1048652,"BURST"},
           {1048847,"CAMMANUF"},
           {1048848,"CAMMODEL"},
           {1048658,"CAMNAME"},
           {1048578,"CAMSERIAL"},
           {1048665,"CM_DESC"},
           {1048587,"COLORSPACE"},
           {1048666,"CONT_DESC"},
           {1048632,"DARKTEMP"},
           {1048579,"DRIVE"},
           {1085956,"EXPCOMP"},
           {1048653,"EXPNET"},
           {1048651,"EXPTIME"},
           {1048599,"FIRMVERS"},
           {1085961,"FLASH"},
           {1048646,"FLASHPOWER"},
           {1085962,"FLENGTH"},
           {1090565,"FLEQ35MM"},
           {1048582,"FOCUS"},
           {1048633,"FPGAVERS"},
           {1048659,"IMAGEBOARDID"},
           {1048661,"IMAGERTEMP"},
           {1083431,"ISO"},
           {1048648,"LENSARANGE"},
           {1048586,"LENSFRANGE"},
           {1048615,"LENSMODEL"},
           {1048584,"PMODE"},
           {1048580,"RESOLUTION"},
           {1048850,"ROTATION"},
           {1048668,"SATU_DESC"},
           {1048660,"SENSORID"},
           {1048667,"SHARP_DESC"},
           {1082010,"SHUTTER"},
           {1048650,"SH_DESC"},
           {1048617,"TELECONV"},
           {1085443,"TIME"},
           {1048664,"WB_DESC"},
           {1048662,"FLASHEXPCOMP"}
       };
        #endregion

        #region Method
        /// <summary>
        /// タグId検索メソッド。
        /// </summary>
        /// <param name="tagName">タグ名</param>
        /// <param name="tagId">タグID</param>
        /// <returns>処理結果</returns>
        public EmReturn getTagId(string tagName, ref uint tagId)
        {
            for (int uiCnt = 0; uiCnt < idNameArray.Length / 2; uiCnt++)
            {
                if (Convert.ToString(idNameArray[uiCnt, 1]) == tagName)
                {
                    tagId = Convert.ToUInt32(idNameArray[uiCnt, 0].ToString());
                    return EmReturn.OK;
                }
            }
            return EmReturn.NOT_EXIST;
        }

        /// <summary>
        /// タグ名検索メソッド。
        /// </summary>
        /// <param name="tagId">タグID</param>
        /// <param name="tagName">タグ名</param>
        /// <returns>処理結果</returns>
        public EmReturn tagTagName(uint tagId, ref string tagName)
        {
            for (int uiCnt = 0; uiCnt < idNameArray.Length / 2; uiCnt++)
            {
                if (Convert.ToUInt32(idNameArray[uiCnt, 0]) == tagId)
                {
                    tagName = Convert.ToString(idNameArray[uiCnt, 1]);
                    return EmReturn.OK;
                }
            }
            return EmReturn.NOT_EXIST;
        }
        #endregion
    }
}
