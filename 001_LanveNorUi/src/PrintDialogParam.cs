/*
 * Keeps a snapshot of the print dialog settings and tells whether another snapshot differs from
 * it. The constructor copies the info and header/footer objects through their copying
 * constructors, so reassigning properties on the objects passed in does not change the snapshot.
 * IsSameParam checks paper size, turnover and trimming directly. It then hands the repeat count,
 * information block and header/footer to private helpers that treat some different-looking
 * settings as equal, and finally compares the page number. Dispose clears both nested objects and
 * their flags.
 */
using Common_MAUI;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Forms.PrintDefine;
using SkiaSharp;
using UIKit;

namespace LanveNor.Ui
{
    /// <summary>
    /// 印刷画面情報の保持・比較クラス
    /// </summary>
    public class PrintDialogParam : IDisposable
    {
        /// <summary>
        /// 用紙サイズ ID
        /// </summary>
        public int PrintSizeInfoIndex { get; set; }

        /// <summary>
        /// 自動返し
        /// </summary>
        public bool bAutoReturn { get; set; }

        /// <summary>
        /// トリミング
        /// </summary>
        public bool bAutoClop { get; set; }

        /// <summary>
        /// 同一画像を無限送り印刷
        /// </summary>
        public bool bSameImagePrint { get; set; }
        
        /// <summary>
        /// 同一画像を無限送り印刷ページ数
        /// </summary>
        public int SameImagePrintCnt { get; set; }

        /// <summary>
        /// 情報印刷
        /// </summary>
        public bool bInfoPrint { get; set; }

        /// <summary>
        /// 印刷ダイアログ情報
        /// </summary>
        public PrintDialogInfo? PrintDialogInfo {get; set; }

        /// <summary>
        /// ヘッダーフッター印刷
        /// </summary>
        public bool bHeaderFooterPrint { get; set; }

        /// <summary>
        /// 印刷ダイアログ情報
        /// </summary>
        public PrintDialogHeadFoot? PrintDialogHeadFoot {get; set; }

        /// <summary>
        /// 印刷ページ
        /// </summary>
        public int CurrentPageNo { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_printSizeInfoIndex">用紙サイズ ID</param>
        /// <param name="_bAutoReturn">自動返し</param>
        /// <param name="_bAutoClop">トリミング印刷</param>
        /// <param name="_bSameImagePrint">同一画像を無限送り印刷</param>
        /// <param name="_sameImagePrintCnt">同一画像をを無限送り印刷ページ数</param>
        /// <param name="_bInfoPrint">情報印刷</param>
        /// <param name="_printDialogInfo">印刷ダイアログ情報</param>
        /// <param name="_bHeaderFooterPrint">ヘッダーフッター印刷</param>
        /// <param name="_printDialogHeadFoot">印刷ダイアログ情報</param>
        /// <param name="_CurrentPageNo">印刷ページ</param>
        public PrintDialogParam(int _printSizeInfoIndex, bool _bAutoReturn, bool _bAutoClop, bool _bSameImagePrint, int _sameImagePrintCnt, bool _bInfoPrint, PrintDialogInfo _printDialogInfo, bool _bHeaderFooterPrint, PrintDialogHeadFoot _printDialogHeadFoot, int _CurrentPageNo)
        {
            // && binds tighter than ||, so this reads as (info on without an info object) or
            // (header/footer on without one). Returning here leaves every property at its default:
            // zeros, false and null nested objects. As a result, bInfoPrint or bHeaderFooterPrint
            // is true after construction only when the matching object is non-null, which the
            // comparison helpers rely on.
            if(_bInfoPrint == true && _printDialogInfo == null || _bHeaderFooterPrint == true && _printDialogHeadFoot == null)
            {
                return;
            }

            PrintSizeInfoIndex = _printSizeInfoIndex;
            bAutoReturn = _bAutoReturn;
            bAutoClop = _bAutoClop;
            bSameImagePrint = _bSameImagePrint;
            SameImagePrintCnt = _sameImagePrintCnt;
            bInfoPrint = _bInfoPrint;
            // The info object is copied even when information printing is off, so a snapshot can
            // hold settings that are not in use.
            if (_printDialogInfo != null)
            {
                PrintDialogInfo = new PrintDialogInfo(_printDialogInfo);
            }
            bHeaderFooterPrint = _bHeaderFooterPrint;
            if (_printDialogHeadFoot != null)
            {
                PrintDialogHeadFoot = new PrintDialogHeadFoot(_printDialogHeadFoot);
            }
            // Page number is part of the snapshot, so moving to another page alone makes
            // IsSameParam return false.
            CurrentPageNo = _CurrentPageNo;
        }

        /// <summary>
        /// リソース破棄メソッド
        /// </summary>
        public void Dispose()
        {
            // Flags are cleared together with their objects, so the non-null rule set up by the
            // constructor still holds. A second Dispose call finds null objects and skips the
            // nested Dispose calls.
            bInfoPrint = false;
            if (PrintDialogInfo != null)
            {
                PrintDialogInfo.Dispose();
                PrintDialogInfo = null;
            }

            bHeaderFooterPrint = false;
            if(PrintDialogHeadFoot != null)
            {
                PrintDialogHeadFoot.Dispose();
                PrintDialogHeadFoot = null;
            }
        }

        /// <summary>
        /// 印刷画面情報が同一不同一判定
        /// </summary>
        /// <param name="_newPrintDialogParam">印刷画面情報保存先</param>
        /// <returns>同一(true), 不同一(false)</returns>
        public bool IsSameParam(PrintDialogParam _newPrintDialogParam)
        {
            //用紙サイズ ID
            if (PrintSizeInfoIndex != _newPrintDialogParam.PrintSizeInfoIndex)
            {
                // Each check stops at the first difference. The argument is read directly and must
                // not be null.
                return false;
            }

            //自動返し
            if (bAutoReturn != _newPrintDialogParam.bAutoReturn)
            {
                return false;
            }

            //トリミング印刷
            if (bAutoClop != _newPrintDialogParam.bAutoClop)
            {
                return false;
            }

            //同一画像を無限送り印刷
            if (IsSamePrintCount(_newPrintDialogParam) != true)
            {
                // Unlike the direct checks, the helpers accept some differing values as equal,
                // such as an info object with both sections off versus no object.
                return false;
            }

            //情報印刷
            if (IsSameInfoPrint(_newPrintDialogParam) != true)
            {
                return false;
            }

            //ヘッダーフッター印刷
            if (IsSameHeaderFooterPrint(_newPrintDialogParam) != true)
            {
                return false;
            }

            //印刷ページ
            if (CurrentPageNo != _newPrintDialogParam.CurrentPageNo)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 同一画像を無限送り印刷の印刷画面情報が同一不同一判定
        /// </summary>
        /// <param name="_newPrintDialogParam">印刷画面情報保存先</param>
        /// <returns>同一(true), 不同一(false)</returns>
        private bool IsSamePrintCount(PrintDialogParam _newPrintDialogParam)
        {
            //同一画像を無限送り印刷
            //同一画像を無限送り印刷ページ数が同値
            if (bSameImagePrint == _newPrintDialogParam.bSameImagePrint && SameImagePrintCnt == _newPrintDialogParam.SameImagePrintCnt)
            {
                // Example: (true, 3) against (true, 3) is equal here; (true, 3) against (true, 4)
                // falls through to false.
                return true;
            }
            
            //同一画像を無限送り印刷は値が異なるが、
            //同一画像を無限送り印刷ページ数が同値で、
            //且つ同一画像を無限送り印刷ページ数が「１」（一つは強制的に「１」を表示）
            if (bSameImagePrint != _newPrintDialogParam.bSameImagePrint && SameImagePrintCnt == _newPrintDialogParam.SameImagePrintCnt && SameImagePrintCnt == 1)
            {
                // Example: (false, 1) against (true, 1) is equal; (false, 2) against (true, 2) is
                // not, because the count is 2.
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// 情報印刷の印刷画面情報が同一不同一判定
        /// </summary>
        /// <param name="_newPrintDialogParam">印刷画面情報保存先</param>
        /// <returns>同一(true), 不同一(false)</returns>
        private bool IsSameInfoPrint(PrintDialogParam _newPrintDialogParam)
        {
            // newInfo may be null. Each branch below either checks it for null or is guarded by
            // bInfoPrint being true on both sides.
            PrintDialogInfo newInfo = _newPrintDialogParam.PrintDialogInfo;

            //情報印刷は双方情報無し
            if (this.PrintDialogInfo == null && newInfo == null)
            {
                return true;
            }

            //情報印刷は変更前情報無し、
            //且つ変更後は情報印刷は双方情報有類まで
            if (this.PrintDialogInfo == null && _newPrintDialogParam.PrintDialogInfo != null && newInfo.bBaseInfo == false && newInfo.bPhotoInfo == false)
            {
                // An info object with both sections off counts as no information, matching a
                // missing object on the old side.
                return true;
            }

            //情報印刷は変更後情報無し、
            //且つ変更前は情報印刷は双方情報有類まで
            if (this.PrintDialogInfo != null && this.PrintDialogInfo.bBaseInfo == false && this.PrintDialogInfo.bPhotoInfo == false && newInfo == null)
            {
                return true;
            }

            //双方情報印刷は「無し」、且つ、双方情報印刷オプションを区分無し
            if (bInfoPrint && bInfoPrint == _newPrintDialogParam.bInfoPrint && this.PrintDialogInfo.bBaseInfo == false && newInfo.bBaseInfo == false && this.PrintDialogInfo.bPhotoInfo == false && newInfo.bPhotoInfo == false)
            {
                // bInfoPrint true on both sides guarantees, under the constructor rule, that both
                // objects are non-null, so the short-circuit covers the dereferences here. With
                // both sections off, font and placement are ignored.
                return true;
            }

            //双方情報印刷は「有る」、且つ、双方情報印刷の区分は「片面」
            if (bInfoPrint && bInfoPrint == _newPrintDialogParam.bInfoPrint && this.PrintDialogInfo.bBaseInfo == true && newInfo.bBaseInfo == true && this.PrintDialogInfo.bPhotoInfo == false && newInfo.bPhotoInfo == false && this.PrintDialogInfo.CharFont.PointSize == newInfo.CharFont.PointSize && this.PrintDialogInfo.CharFont.FamilyName == newInfo.CharFont.FamilyName)
            {
                // Base section only: font size and family must match, placement is not compared,
                // and colour and style never are.
                return true;
            }

            //双方情報印刷は「有る」、且つ、双方情報印刷の区分は「両面」
            if (bInfoPrint && bInfoPrint == _newPrintDialogParam.bInfoPrint && this.PrintDialogInfo.bBaseInfo == true && newInfo.bBaseInfo == true && this.PrintDialogInfo.bPhotoInfo == true && newInfo.bPhotoInfo == true && this.PrintDialogInfo.PrintPositionInfo == newInfo.PrintPositionInfo && this.PrintDialogInfo.CharFont.PointSize == newInfo.CharFont.PointSize && this.PrintDialogInfo.CharFont.FamilyName == newInfo.CharFont.FamilyName)
            {
                // Both sections: placement must match as well as the font size and family.
                return true;
            }

            // Any other combination is a difference. This includes the photo section alone, and
            // identical settings with information printing off on both sides, since the branches
            // above need bInfoPrint true.
            return false;
        }

        /// <summary>
        /// ヘッダーフッター印刷の印刷画面情報が同一不同一判定
        /// </summary>
        /// <param name="_newPrintDialogParam">印刷画面情報保存先</param>
        /// <returns>同一(true), 不同一(false)</returns>
        private bool IsSameHeaderFooterPrint(PrintDialogParam _newPrintDialogParam)
        {
            // As with the info block, an object whose message is null or empty counts as no
            // header/footer. The final branch relies on bHeaderFooterPrint being true on both
            // sides to guarantee non-null objects.
            PrintDialogHeadFoot newHeaderFoot = _newPrintDialogParam.PrintDialogHeadFoot;

            //双方共、情報無し
            if (this.PrintDialogHeadFoot == null && newHeaderFoot == null)
            {
                return true;
            }

            //変更前情報無し、
            //且つ変更後情報のメッセージ有無が無し
            if(this.PrintDialogHeadFoot == null && newHeaderFoot != null && string.IsNullOrEmpty(newHeaderFoot.Message))
            {
                return true;
            }

            //変更前情報有り、
            //且つ変更前情報のメッセージ有無が無し
            if(this.PrintDialogHeadFoot != null && string.IsNullOrEmpty(this.PrintDialogHeadFoot.Message) && newHeaderFoot == null)
            {
                return true;
            }

            //双方ヘッダーフッター印刷は「有る」、且つ、メッセージ・位置・フォントが同一
            if (bHeaderFooterPrint && bHeaderFooterPrint == _newPrintDialogParam.bHeaderFooterPrint && this.PrintDialogHeadFoot.Message == newHeaderFoot.Message && this.PrintDialogHeadFoot.PrintPositionHeadFoot == newHeaderFoot.PrintPositionHeadFoot && this.PrintDialogHeadFoot.CharFont.PointSize == newHeaderFoot.CharFont.PointSize && this.PrintDialogHeadFoot.CharFont.FamilyName == newHeaderFoot.CharFont.FamilyName)
            {
                // Compares message, placement, and font size and family; colour and style
                // attributes are left out.
                return true;
            }

            // Example: both sides off with the same non-empty message reach here and compare as
            // different.
            return false;
        }


    }
}
