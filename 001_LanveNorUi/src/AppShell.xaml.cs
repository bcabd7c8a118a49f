/*
 * Shell whose content is defined by its XAML, loaded in the constructor.
 */
namespace LanveNor.Ui
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
