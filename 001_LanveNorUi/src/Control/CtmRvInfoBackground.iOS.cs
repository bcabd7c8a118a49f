/*
 * Content view whose constructor runs an empty Initialize and whose IconSize method accepts a size
 * without using it.
 */
using CoreGraphics;
using LanveNor.Ui.Common;
using UIKit;

namespace LanveNor.Ui.Control
{
	public class CtmRvInfoBackground : ContentView
	{
		#region Constructors

		public CtmRvInfoBackground() : base()
		{
			Initialize();
		}

		#endregion

		#region Private Methods

		void Initialize()
		{
			
		}

		public void IconSize(ECharIconSize displaySize)
		{
            
		}

		#endregion
	}
}
