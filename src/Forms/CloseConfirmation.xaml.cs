/*
 * Asks whether to quit: Yes shuts the whole application down, while No or closing the window only
 * hides it.
 */
using System.ComponentModel;
using System.Windows;

namespace ElreRel.Forms
{
    public partial class CloseConfirmation : Window
    {
        public CloseConfirmation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cancelling the close keeps this window object alive, so it can be shown again later.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }

        private void YesBtn_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void NoBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }
    }
}
