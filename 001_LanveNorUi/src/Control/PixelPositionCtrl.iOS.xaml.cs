/*
 * Shows the integer pixel position and 8-bit RGB values of a point on the picture box, with Y
 * flipped against the controller's HeightRequest. PictureBoxController must be set first.
 */
using System;
using Common.CommonUtility;
using SkiaSharp;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

using LanveNor.Ui;
using LanveNor.Ui.Common;
using Point = Microsoft.Maui.Graphics.Point;

namespace LanveNor.Ui.Control;   

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PixelPositionCtrl : ContentView
{
	private CtmPictureBox _pictBoxCtrl;
	
	public CtmPictureBox PictureBoxController { set => _pictBoxCtrl = value; }
	
    public PixelPositionCtrl(){
	    
	    InitializeComponent();
    }

    public void AwakeFromNib() {


    }

    protected void Dispose(bool disposing) {
    }

    private void setHighFrequencyInfo(Point pos, Color posColor) {
        try {
        	// Coordinates are floored, so 12.7 shows 12. Each 0–1 colour channel is scaled by 255
        	// and truncated, so 0.5 shows 127.
        	Point _pt = new Point(Math.Floor(pos.X), Math.Floor(pos.Y));
	        this.lblXValue.Text = $"{_pt.X}";
	        this.lblYValue.Text = $"{_pt.Y}";
	        this.lblRValue.Text = $"{(byte)(posColor.Red * 255)}";
	        this.lblGValue.Text = $"{(byte)(posColor.Green * 255)}";
	        this.lblBValue.Text = $"{(byte)(posColor.Blue * 255)}";
        }
        catch (Exception e) {
	        routine.traceLog(e);
        }
    }
    
    public void PositionAndColor(Point ptNoFlip, Color rgb) {
        // Example: HeightRequest 480 and Y 100.4 give 379.6, displayed as 379.
        Point ptRealPos = new Point(ptNoFlip.X, (_pictBoxCtrl.HeightRequest - ptNoFlip.Y));
        setHighFrequencyInfo(ptRealPos, rgb);
    }
}
