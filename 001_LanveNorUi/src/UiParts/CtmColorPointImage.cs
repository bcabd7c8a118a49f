/*
 * Displays the marker for the color adjustment chart. SetPointImageType swaps between the normal
 * and out-of-range images and sizes the view to the chosen image. SetPointImageLocation then
 * centers the frame on a point and keeps that point in CurrentPoint. The constructor sets the two
 * image names through AwakeFromNib.
 */
using System;
using Microsoft.Maui.Controls;
using CoreGraphics;
using UIKit;
using Foundation;

namespace LanveNor.Ui.UiParts
{
	public partial class CtmColorPointImage : Microsoft.Maui.Controls.Image
	{
		// 定数
		public enum ImageType{
		    NORMAL,
		    POS_OUT
		}
		String _pointImageNormal;
		public String pointImageNormal{
			get { return _pointImageNormal;}
			set { _pointImageNormal = value; }
		}
		String _pointImageOut;
		public String pointImageOut{
			get { return _pointImageOut;}
			set { _pointImageOut = value; }
		}
		Microsoft.Maui.Graphics.Point _CurrentPoint;
		public Microsoft.Maui.Graphics.Point CurrentPoint{
			get { return _CurrentPoint;}
			set { _CurrentPoint = value; }
		}

		public CtmColorPointImage () : base()
		{
			// コードから初期化
			Initialize ();
		}

		private void Initialize(){
			AwakeFromNib ();
		}

		public void AwakeFromNib (){
			pointImageNormal = "col_adj_point.png";
			pointImageOut = "col_adj_point_out.png";
		}

		protected void Dispose(bool disposing){
		}

		/// <summary>
		/// Does nothing unless both image names are set. The requested size is taken from the
		/// chosen resource's pixel size through AppDelegate.
		/// </summary>
		public void SetPointImageType( ImageType imageType){
		    if (pointImageNormal == null || pointImageOut == null){
		        return;
		    }
			if (imageType == ImageType.POS_OUT) {
				this.Source = pointImageOut;
			} else {
				this.Source = pointImageNormal;
			}
			var returnSize = (UIKit.UIApplication.SharedApplication.Delegate as AppDelegate).GetResourceImageSize( this.Source );
			WidthRequest = returnSize.Width;
			HeightRequest = returnSize.Height;
		}
		public void SetPointImageLocation(double centerPosX , double centerPosY){

			// The frame origin is the center minus half the size, plus 0.5: an 11-wide marker
			// centered at 100 starts at 95. CurrentPoint keeps the center, which the key handler
			// reads back.
			double gap = 0.5;
			double startX = centerPosX - WidthRequest  / 2 + gap;
			double startY = centerPosY - HeightRequest / 2 + gap;

			Frame = new Microsoft.Maui.Graphics.Rect(startX,startY,WidthRequest,HeightRequest);
			_CurrentPoint = new Microsoft.Maui.Graphics.Point(centerPosX , centerPosY);
		}

	}
}
