/*
 * A CtmPalettePanel subclass whose members accept capability data, adjustment parameters, a
 * CtmCmbAspectSetting dialog type and [+]/[-] handlers without acting on them. The constructor
 * chains to the base constructor and then runs an empty private Initialize. AwakeFromNib, Dispose
 * and both handler methods override the base versions with empty bodies and do not call them.
 */
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using RectangleF = LanveNor.Ui.Control.RectangleF;
using SizeF = LanveNor.Ui.Control.SizeF;
using static LanveNor.Ui.Forms.ReviewWindow;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// アスペクト比パネルクラス
    /// </summary>
    public class AspectRatioPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The override discards the value and skips the base setter. Because there is no
            // getter, the value cannot be read back.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The parameters are handled the same way as CapabilityData: they are neither stored
            // nor forwarded.
            set
            {
            }
        }

        /// <summary>
        /// AspectSetDialogType プロパティ
        /// </summary>
        public CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE AspectSetDialogType
        {
            // The chosen ASPECT_SET_DIALOG_TYPE is not stored. Any enum value, including one
            // outside the declared members, is accepted and dropped.
            set
            {
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2214:Call virtual methods from Constructors", Justification = "Xamarinデザイナの前提条件であるためVirtualメソッドのまま使用する。")]
        public AspectRatioPanel() : base()
        {
            // Base construction, including CtmPalettePanel's own Initialize, is complete before
            // this call.
            Initialize();
        }

        /// <summary>
        /// Nib読込後初期化処理
        /// </summary>
        public override void AwakeFromNib()
        {
        }

        /// <summary>
        /// パレット[+]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[+]ツールタップ時イベント関数</param>
        public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }

        /// <summary>
        /// パレット[-]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[-]ツールタップ時イベント関数</param>
        public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }
        #endregion

        #region プロテクトメソッド

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing">マネージリソース解放フラグ</param>
        protected override void Dispose(bool disposing)
        {
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }

        #endregion
    }
}
