/*
 * Runs the app from a tray icon: the main window is hidden at start-up, and the icon's
 * double-click or its menu bring it back or open the close confirmation. The constructor creates
 * each helper window once, hidden, along with the database wrapper and the email automator, and
 * keeps them all in fields. The handlers only show or hide these instances. Closing the main
 * window hides it and shows a balloon instead of ending the app.
 */
using ElreRel.Clases;
using ElreRel.Forms;
using Hardcodet.Wpf.TaskbarNotification;
using System;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace ElreRel
{
    public partial class MainWindow : Window
    {
        public TaskbarIcon tbi;
        CloseConfirmation closeForm;
        public Queries queriesForm;
        public EmailAutomator automator;
        public Forms.DataGrid gridForm;
        public Forms.Config configForm;
        public MySQL_Parser mysql;

        public MainWindow()
        {
            InitializeComponent();

            this.tbi = new TaskbarIcon();
            this.tbi.Icon = Properties.Resources.prirarix_icon;
            this.tbi.ToolTipText = "ElreRel";
            this.tbi.MenuActivation = PopupActivationMode.LeftOrRightClick;
            // Double-clicking the icon shows the window, and a click with either button opens the
            // context menu.
            tbi.TrayMouseDoubleClick += OnDoubleTrayClick;

            MenuItem openButton = new MenuItem();
            openButton.Header = "Abrir menu";
            openButton.Click += OnButtonClick;

            MenuItem closeButton = new MenuItem();
            closeButton.Header = "Cerrar";
            // Both items share OnButtonClick, which tells them apart by their Header text, so a
            // header renamed here must also be renamed in its switch.
            closeButton.Click += OnButtonClick;

            tbi.ContextMenu = new ContextMenu();
            tbi.ContextMenu.Items.Add(openButton);
            tbi.ContextMenu.Items.Add(closeButton);

            Application.Current.MainWindow.Hide();

            this.mysql = new MySQL_Parser(this);

            this.closeForm = new CloseConfirmation();
            this.closeForm.Hide();

            this.queriesForm = new Queries(this);
            this.queriesForm.Hide();

            this.gridForm = new Forms.DataGrid(this);
            this.gridForm.Hide();

            this.configForm = new Forms.Config(this);
            this.configForm.Hide();
            // LoadConfig runs before the EmailAutomator is constructed, so Clases.Config already
            // holds the file's values at that point.
            this.configForm.LoadConfig();

            this.automator = new EmailAutomator(this);

            this.versionLabel.Content = "Version " + Clases.Config.version;
        }

        public void OnButtonClick(object sender, EventArgs e)
        {
            if (sender != null)
            {
                MenuItem menu = sender as MenuItem;
                if (menu != null)
                {
                    // A menu item whose header matches no case does nothing.
                    switch (menu.Header as string)
                    {
                        case "Abrir menu":
                            Application.Current.MainWindow.Show();
                            break;

                        case "Cerrar":
                            this.closeForm.Show();                            
                            break;

                    }
                }
            }
        }

        private void ShowStandardBalloon()
        {
            string title = "ElreRel";
            string message = "ElreRel sigue ejecutandose en segundo plano";

            // Any balloon still showing is hidden before the new one is raised.
            this.tbi.HideBalloonTip();

            this.tbi.ShowBalloonTip(title, message, BalloonIcon.Info);

            this.tbi.ShowBalloonTip(title, message, tbi.Icon, false);
        }

        public void OnDoubleTrayClick(object sender, EventArgs e)
        {
            Application.Current.MainWindow.Show();
        }

        private void MakeQuery_Click(object sender, RoutedEventArgs e)
        {
            this.queriesForm.LoadUsers();
            this.queriesForm.Show();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the process alive in the tray. Only the Cerrar menu item leads to
            // the close confirmation.
            e.Cancel = true;
            Application.Current.MainWindow.Hide();
            this.ShowStandardBalloon();
        }

        private void ConfigBtn_Click(object sender, RoutedEventArgs e)
        {
            this.configForm.Show();
        }

        private void updateIcon_Click(object sender, RoutedEventArgs e)
        {
            this.automator.UpdateApp();
        }
    }
}
