/*
 * A CtmPalettePanel subclass that receives capability data, adjustment parameters, a process mode
 * and view-update requests through its public members. Only a few members act. The constructor
 * runs the base constructor and then the private Initialize. LoupeLockActive, AwakeFromNib and
 * Dispose pass straight on to the CtmPalettePanel versions. The other setters and methods have
 * empty bodies, so calling them changes no state; these include UpdateView, UpdateRvToolEnable,
 * UpdateNameList, ChangeSmallViewSize and ResetViewSize. The RectangleF and SizeF aliases bind
 * those names to the LanveNor.Ui.Control types, because Microsoft.Maui.Graphics, also imported,
 * declares its own SizeF.
 */
using Microsoft.Maui.Storage;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using System.Linq;
using RectangleF = LanveNor.Ui.Control.RectangleF;
using SizeF = LanveNor.Ui.Control.SizeF;
using static LanveNor.Ui.Control.CtmSelfAdjustModePicker;
using static LanveNor.Ui.Forms.ReviewWindow;
using LanveNor.Maui.Ui;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// カメラモードパレットパネル
    /// </summary>
    public class AdjustModePanel : CtmPalettePanel
    {
        #region フィールド

        #endregion

        #region パブリックプロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // This override is set-only, so reading CapabilityData through this type does not
            // compile. Its empty body replaces the base setter without calling it, so the value is
            // neither kept nor passed on.
            set
            {

            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // As with CapabilityData, the assigned parameters are dropped and the CtmPalettePanel
            // setter is not reached.
            set
            {
            }
        }

        /// <summary>
        /// ProcessMode プロパティ
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            // Assigning ProcessMode does not touch the inherited eProcessMode. That property can
            // only be written by subclasses and starts at EPaletteProcessMode.None.
            set
            {

            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// UiCommon初期化前の情報アクセス用初期化関数
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2214:Call virtual methods from Constructors", Justification = "Xamarinデザイナの前提条件であるためVirtualメソッドのまま使用する。")]
        public AdjustModePanel() : base()
        {
            // This runs after the CtmPalettePanel constructor has already called its own private
            // Initialize. Both methods are private, so each runs once per construction, base
            // first.
            Initialize();
        }

        /// <summary>
        /// Nib読込後初期化処理
        /// </summary>
        public override void AwakeFromNib()
        {
            // The only step here is the base call, and the CtmPalettePanel version has an empty
            // body.
            base.AwakeFromNib();
        }

        /// <summary>
        /// 別スレッドからHPパレットへの変更依頼
        /// </summary>
        /// <param name="mode">選択されたフィルタモード</param>
        /// <param name="eSection">WBかどうか</param>
        /// <param name="name">ツールバー選択セクション</param>
        public void UpdateView(EmFilterMode mode, E_SPPA_SELECT_GROUP eSection, string name)
        {
        }

        /// <summary>
        /// 別スレッドからHPパレットへの変更依頼
        /// </summary>
        /// <param name="bBtnEnable">ボタン活性非活性フラグ</param>
        /// <param name="duplicateImage">比較画像</param>
        public void UpdateRvToolEnable(bool bBtnEnable, DuplicateImage duplicateImage)
        {
        }

        /// <summary>
        /// リスト ファイル名更新依頼
        /// </summary>
        public void UpdateNameList()
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// LoupeLock Status 取得、設定プロパティ
        /// </summary>
        public override bool LoupeLockActive
        {
            set
            {
                // The value goes on to the CtmPalettePanel setter, whose body is empty, so no
                // field or control changes.
                base.LoupeLockActive = value;

            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// カメラモードパネルサイズ切替
        /// </summary>
        /// <param name="heightValue">設定するサイズ</param>
        public void ChangeSmallViewSize(float heightValue)
        {
        }

        /// <summary>
        /// カメラモードパネルサイズ復元
        /// </summary>
        public void ResetViewSize()
        {
        }
        #endregion

        #region プロテクトメソッド

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing">マネージリソース解放フラグ</param>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is handed to the base Dispose, which has an empty body.
            base.Dispose(disposing);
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
