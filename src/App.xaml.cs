using System.Windows;

namespace ElreRel
{
    public partial class App : Application
    {
        /// <summary>
        /// MainWindow is created without StartupUri, which would show it after its constructor has
        /// hidden it; the program starts in the tray.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            new MainWindow();
        }
    }
}
