/*
 * Flag pairs set or clear mark, mono and lock; ALL combines all six.
 */
using System;

namespace LanveNor.Ui.Forms
{
	[Flags]
	public enum DISPLAY_PROP
	{
		MARK      =        0x01,
		NO_MARK   =        0x02,
		MONO      =        0x04,
		NO_MONO   =        0x08,
		LOCK      =        0x10,
		NO_LOCK   =        0x20,
		ALL       =        0x3F
	}
}
