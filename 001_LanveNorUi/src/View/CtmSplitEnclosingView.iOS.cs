using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
#if !MACCATALYST
using LanveNor.Ui.View;
#endif
using LanveNor.Ui.Control;
using Microsoft.Maui.Layouts;

namespace LanveNor.Ui.View;

public class CtmSplitEnclosingView : AbsoluteLayout {
	private bool m_isDockRight;

	public CtmSplitEnclosingView() 
	{
		Initialize();
	}
	
		// Make sure you call this
	private void Initialize()
	{
		AbsoluteLayout.SetLayoutBounds(this, new Rect(1.5*Ui.UTConstant.iRegHeight, 0,  1.5 *Ui.UTConstant.iRegWidth, 1.5 *Ui.UTConstant.iRegHeight));
    }
	
	public bool IsDockRight { set => m_isDockRight =value; }
	public Rect rFrame { set => AbsoluteLayout.SetLayoutBounds(this, value);}
}
