/*
 * Turns a list of names into drop-down items valued by their position, 0 for the first name; an
 * empty list yields no items.
 */
namespace LanveNor.Ui.Control
{
    public class NameListDataSource : DropDownDataSource
    {
        public NameListDataSource(System.Collections.Generic.List<string> nameList)
        {
            for (int i = 0; i < nameList.Count; i++)
            {
                DropDownListItem item = new(i, nameList[i]);
                m_list.Add(item);
            }
        }
    }
}
