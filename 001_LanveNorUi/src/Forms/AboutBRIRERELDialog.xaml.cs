using Foundation;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.UiViews;
using System;
using UIKit;
using static LanveNor.Manager.DownloadManager.DownloadManager;

///
/// SPPA版ライセンス情報付きのAboutダイアログ
///

namespace LanveNor.Ui.Forms;

public partial class AboutBRIRERELDialog : CtmPage4Modal, IWindowDelegate
{
    // 更新ボタン押下時の処理
    public string strHPVersion;
    public string strLensVersion;
    public UPDATE_APP mode;
    public UPDATE_APP mode_Lens;

    public AboutBRIRERELDialog()
    {
        DialogSetNormalMode(_equalStyle: false,
            _style: Ui.AbsLayout.CtmAbsLayout.DialogCloseButtonStyle.CLOSE_X_ONLY,
            _iUseBackgroundImage: ConstantsDef.ImageFileId.CMN_Background_04_png);

        //     --- 画面のレイアウト基本設定 ---
        // ダイアログのレイアウトを設定する
        InitializeComponent();

        // OKボタン
        btnOK.setCaption(UiMessageDef.BUTTON_CAPTION_CLOSE);
        btnOK.setBackgroundColor();

        // ライセンス見るボタン
        btnAboutLicense.setCaption(UiMessageDef.BUTTON_CAPTION_LICENSE);
        btnAboutLicense.setBackgroundColor();

        Labell1.setCaption(UiMessageDef.ABOUT_BRIREREL_WORD_1);
        Labell2.setCaption(UiMessageDef.ABOUT_BRIREREL_WORD_2);
        Labell3.setCaption(UiMessageDef.ABOUT_BRIREREL_WORD_3);
        Labell4.setCaption(ConstantsDef.STRING_EMPTY);
        LabelDetail.setCaption(UiMessageDef.ABOUT_BRIREREL_CAPTION_1 + ":");
        setUpdateBtn();
    }

    public AboutBRIRERELDialog(DownloadManager.UPDATE_APP _mode, string _HPVersion, UPDATE_APP _lensMode, string _LensVersion)
    {
        InitializeComponent();
        //     --- 画面のレイアウト基本設定 ---
        // ダイアログのレイアウトを設定する
        Initialize();

        setAssemlyVersion();


    }


    #region ---- overrider methods ----
    private void Initialize()
    {
        DialogSetNormalMode(_equalStyle: true,
            _style: Ui.AbsLayout.CtmAbsLayout.DialogCloseButtonStyle.NONE);

        var iBase64List1 = new int[,] {
            { UiMessageDef.ABOUT_BRIREREL_WORD_1_01, UiMessageDef.ABOUT_BRIREREL_WORD_1_02 },
        };
        var iBase64List2 = new int[,] {
            { UiMessageDef.ABOUT_BRIREREL_WORD_2_01, UiMessageDef.ABOUT_BRIREREL_WORD_2_02 },
        };
        var iBase64List3 = new int[,] {
            { UiMessageDef.ABOUT_BRIREREL_WORD_3_01, UiMessageDef.ABOUT_BRIREREL_WORD_3_02 },
        };
        var iBase64List4 = new int[,] {
            { UiMessageDef.ABOUT_BRIREREL_WORD_4_03, UiMessageDef.ABOUT_BRIREREL_WORD_4_04 }
        };

        Labell1.setCaption(UiUtility.getArrayString(iBase64List1));
        Labell2.setCaption(UiUtility.getArrayString(iBase64List2));
        Labell3.setCaption(UiUtility.getArrayString(iBase64List3));
        Labell4.setCaption(UiUtility.getArrayString(iBase64List4));
        var mode = DesignConfig.APP_MODE;
        var ext = DesignConfig.APP_EXT;
        LabelDetail.setCaption(UiMessageDef.ABOUT_BRIREREL_CAPTION_1 + mode + UiMessageDef.ABOUT_BRIREREL_CAPTION_2 + ext + ":");
        setAssemlyVersion();
        setUpdateBtn();
        // Captionの設定が先だとラベルが一行表示しか出来ないため
        setBackgroundColor(ConstantsDef.StateColorKind.Window);

        btnOK.setCaption(UiMessageDef.BUTTON_CAPTION_CLOSE);
        btnOK.setBackgroundColor();

        btnAboutLicense.setCaption(UiMessageDef.BUTTON_CAPTION_LICENSE_SHOW);
        btnAboutLicense.setBackgroundColor();
    }
    public void KeyDown(object sender, KeyEventArgs theEvent, ref bool ret)
    {
        ret = false;
    }

    #region ---- overrider methods ----

    public void OnHandlerChangedSelf(object sender, EventArgs evt)
    {
    }

    public void OnSizeChanged(object sender, EventArgs evt)
    {
    }

    /// <summary>
    /// [abstract]xibから呼ばれる
    /// </summary>
    public void AwakeFromNib()
    {
    }

    protected void Dispose(bool disposing)
    {
    }

    #endregion

    public void dialogOk(object sender, EventArgs e)
    {
    }
    public void dialogCancel(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Updateボタン
    /// </summary>
    public void dialogUpdate(object sender, EventArgs e)
    {
    }

    public void dialogLensUpdate(object sender, EventArgs e)
    {
    }

    public void setUpdateBtn()
    {
        btnUpdate.setBackgroundColor();
        btnUpdate.setCaption(UiMessageDef.BTN_SET_UPDATE);

        btnLensUpdate.setBackgroundColor();
        btnLensUpdate.setCaption(UiMessageDef.BTN_SET_LENS_UPDATE);

#if PRODUCT_NAME_SPPA
        if (DiDownMgr.isUpdate())
        {
            btnUpdate.setBorderColor(ConstantsDef.DefaultMauiColor.Yellow);
        }
        else
        {
            btnUpdate.setBorderColor(ConstantsDef.DefaultMauiColor.GhostWhite);
        }
        if (DiDownMgr.isUpdateLens())
        {
            btnLensUpdate.setBorderColor(ConstantsDef.DefaultMauiColor.Yellow);
        }
        else
        {
            btnLensUpdate.setBorderColor(ConstantsDef.DefaultMauiColor.GhostWhite);
        }
#endif
    }


    private void setupBackgroundImage(string backgroundImage)
    {
    }


    // updateボタンをクリックしたときのイベント
    public void showUpdate(object sender, EventArgs e)
    {
    }


    // バージョンを表示する
    private void setAssemlyVersion()
    {
        LabelVersion.setCaption(ConstantsDef.STRING_ABOUT_VERSION_KEY + DiDownMgr.productCoreRevision);
        LabelLens.setCaption(ConstantsDef.STRING_ABOUT_LENS_VERSION_KEY + DiDownMgr.lensRevision);
    }


    private void DisplayRevision(object sender, EventArgs e)
    {
        LabelVersion.setCaption(UiMessageDef.ABOUT_BRIREREL_CAPTION_3 + LinkageConfigData.LCD_PRODUCT_CORE_VERSION);
        LabelLens.setCaption(UiMessageDef.ABOUT_BRIREREL_CAPTION_4 + LinkageConfigData.LCD_LENS_VERSION);
    }
    #endregion

    #region INSPsdk_Mac.Classes.iWindowDelegate のメンバ
    public new void DidBecomeKey(NSNotification notification) { }
    public new void DidResignKey(NSNotification notification) { }
    public new void DidResize(NSNotification notification) { }
    public new void WillStartLiveResize(NSNotification notification) { }
    public new void DidEndLiveResize(NSNotification notification) { }
    public new void WindowWillClose(NSObject sender) { SetModalResult(Ui.CtmPageResult.OK); }
    #endregion
}
