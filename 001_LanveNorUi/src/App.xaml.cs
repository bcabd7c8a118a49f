/*
 * Loads the app's XAML, adds a window handler mapping, then sets an AppShell as the main page; the
 * window overrides defer to the base.
 */
using Microsoft.Maui.Handlers;

namespace LanveNor.Ui
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            HandlerMapping();

            MainPage = new AppShell();
        }

        protected override Window CreateWindow(IActivationState? activationState) {
            return base.CreateWindow(activationState);
        }
        public override void OpenWindow(Window window) {
            base.OpenWindow(window);
        }
        private void HandlerMapping() {
            // Appending keeps the default window mapping and runs this action after it for the
            // IWindow key.
            WindowHandler.Mapper.AppendToMapping("IWindow", (handler, view) =>
            {
                var mauiWindow = handler.VirtualView;
                var nativeWindow = handler.PlatformView;
            });
        }
    }
    
}
