using System;
using System.Collections.Generic;
using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;


namespace LanveNor.Ui.Forms
{
    [Register ("PrintDialogController")]
    partial class PrintDialogController
    {
        private static Object lockInputObj = new Object();
        
        [Outlet]
        LanveNor.Ui.Control.CtmButton BtnCancel { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmButton BtnHeadFootPrint { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmButton BtnInfoPrintDlg { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmButton BtnPrint { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmButton BtnPrintInfo { get; set; }

        [Outlet]
        AppKit.NSButton ChechBoxInfoPrint { get; set; }

        [Outlet]
        AppKit.NSButton CheckBoxAutoClop { get; set; }

        [Outlet]
        AppKit.NSButton CheckBoxAutoReturn { get; set; }

        [Outlet]
        AppKit.NSButton CheckBoxHeadFootPrint { get; set; }

        [Outlet]
        AppKit.NSButton CheckBoxSamePrint { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmDropDownlist DropDownListSamePrint { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmDropDownlist DropDownListSizeList { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmDropDownlist lstBw { get; set; }

        [Outlet]
        LanveNor.Ui.Control.CtmDropDownlist lstColor { get; set; }

        [Outlet]
        AppKit.NSMatrix matrixIf { get; set; }

        [Outlet]
        AppKit.NSMatrix matrixX3fAdj { get; set; }

        [Outlet]
        AppKit.NSView sppaSelector { get; set; }

        [Outlet]
        AppKit.NSTextField TextPapaerSizeInch { get; set; }

        [Outlet]
        AppKit.NSTextField TextPaperSize { get; set; }

        [Outlet]
        AppKit.NSTextField TextSourceSize { get; set; }

        [Outlet]
        AppKit.NSView TextStepperPage { get; set; }

        [Outlet]
        AppKit.NSTextField txtImageSizeUnder { get; set; }

        [Outlet]
        AppKit.NSView ViewPrintAllPage { get; set; }

        [Outlet]
        AppKit.NSView ViewPrintArea { get; set; }

        [Outlet]
        LanveNor.Ui.Forms.CtmNSViewPrintBase ViewPrintBase { get; set; }

        [Action ("SelectionChanged:")]
        void SelectionChanged (Foundation.NSObject sender)
        {
            NSString[] modes = new NSString[]{NSRunLoop.NSRunLoopModalPanelMode};
            this.PerformSelector(new ObjCRuntime.Selector("matrixSelectionChanged:"), sender, 0.05, modes);
            return;
        }

        [Action ("matrixSelectionChanged:")]
        void matrixSelectionChanged (Foundation.NSObject sender)
        {
            NSMatrix nsMatrixTemp = sender as NSMatrix;
            if (nsMatrixTemp == matrixX3fAdj)
            {
            	if (! initalizePrintDialogView(1,
	            	                               INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING, false))
	            {
	                previewErrorClose(this);
	            }
            }
            else
            {
                int row = (int)nsMatrixTemp.SelectedRow;
                m_targetItems.Clear();
                List<CtmListViewItem> items = null;
                switch ((X3FSetting)row)
                {
                    case X3FSetting.X3F:
                        items = m_allItems;
                        break;
                    case X3FSetting.Auto:
                        items = m_markedItems;
                        break;
                    case X3FSetting.Custom:
                        items = m_selectedItems;
                        break;
                    default:
                    	break;
                }
                foreach (CtmListViewItem item in items)
                {
                    m_targetItems.Add(item);
                }
                InitalizeSettingInfo(m_targetItems);
                if (! initalizePrintDialogView(1,
	            	                               INITALIZE_PREVIEW_TYPE.PTN4_X3FSETTING, false))
	            {
	                previewErrorClose(this);
	            }
            }
            updateX3fAdjEnabled();
            return;
        }

        void ReleaseDesignerOutlets ()
        {
            if (BtnCancel != null) {
                BtnCancel.Dispose ();
                BtnCancel = null;
            }

            if (BtnHeadFootPrint != null) {
                BtnHeadFootPrint.Dispose ();
                BtnHeadFootPrint = null;
            }

            if (BtnInfoPrintDlg != null) {
                BtnInfoPrintDlg.Dispose ();
                BtnInfoPrintDlg = null;
            }

            if (BtnPrint != null) {
                BtnPrint.Dispose ();
                BtnPrint = null;
            }

            if (BtnPrintInfo != null) {
                BtnPrintInfo.Dispose ();
                BtnPrintInfo = null;
            }

            if (ChechBoxInfoPrint != null) {
                ChechBoxInfoPrint.Dispose ();
                ChechBoxInfoPrint = null;
            }

            if (CheckBoxAutoClop != null) {
                CheckBoxAutoClop.Dispose ();
                CheckBoxAutoClop = null;
            }

            if (CheckBoxAutoReturn != null) {
                CheckBoxAutoReturn.Dispose ();
                CheckBoxAutoReturn = null;
            }

            if (CheckBoxHeadFootPrint != null) {
                CheckBoxHeadFootPrint.Dispose ();
                CheckBoxHeadFootPrint = null;
            }

            if (CheckBoxSamePrint != null) {
                CheckBoxSamePrint.Dispose ();
                CheckBoxSamePrint = null;
            }

            if (DropDownListSamePrint != null) {
                DropDownListSamePrint.Dispose ();
                DropDownListSamePrint = null;
            }

            if (DropDownListSizeList != null) {
                DropDownListSizeList.Dispose ();
                DropDownListSizeList = null;
            }

            if (lstBw != null) {
                lstBw.Dispose ();
                lstBw = null;
            }

            if (lstColor != null) {
                lstColor.Dispose ();
                lstColor = null;
            }

            if (matrixIf != null) {
                matrixIf.Dispose ();
                matrixIf = null;
            }

            if (matrixX3fAdj != null) {
                matrixX3fAdj.Dispose ();
                matrixX3fAdj = null;
            }
            if (sppaSelector != null) {
                sppaSelector.Dispose ();
                sppaSelector = null;
            }

            if (TextPapaerSizeInch != null) {
                TextPapaerSizeInch.Dispose ();
                TextPapaerSizeInch = null;
            }

            if (TextPaperSize != null) {
                TextPaperSize.Dispose ();
                TextPaperSize = null;
            }

            if (TextSourceSize != null) {
                TextSourceSize.Dispose ();
                TextSourceSize = null;
            }

            if (TextStepperPage != null) {
                TextStepperPage.Dispose ();
                TextStepperPage = null;
            }

            if (txtImageSizeUnder != null) {
                txtImageSizeUnder.Dispose ();
                txtImageSizeUnder = null;
            }

            if (ViewPrintAllPage != null) {
                ViewPrintAllPage.Dispose ();
                ViewPrintAllPage = null;
            }

            if (ViewPrintArea != null) {
                ViewPrintArea.Dispose ();
                ViewPrintArea = null;
            }

            if (ViewPrintBase != null) {
                ViewPrintBase.Dispose ();
                ViewPrintBase = null;
            }
        }
    }
}
