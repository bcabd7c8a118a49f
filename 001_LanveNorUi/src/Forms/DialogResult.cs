/*
 * OK and Yes both equal 0; No, All and Cancel are 1 to 3.
 */
namespace LanveNor.Ui.Forms
{
	public enum DialogResult
	{
	  OK,
	  Yes = 0,
	  No,
	  All,
	  Cancel,
	}
}
