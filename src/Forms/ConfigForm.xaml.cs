/*
 * Loads and saves the mail settings kept in config.cfg, as Key=Value lines, into the static
 * Clases.Config fields and this window's controls. LoadConfig fills Clases.Config from the file
 * and then fills the controls from Clases.Config. The save handler validates the controls, writes
 * them back to Clases.Config and rewrites the whole file. Closing only hides the window, so the
 * one instance created by MainWindow keeps its state and can be shown again.
 */
using ElreRel.Clases;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.IO;

namespace ElreRel.Forms
{
    public partial class Config : Window
    {
        public MainWindow mainWindow;

        public Config(MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            InitializeComponent();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps this instance alive for MainWindow to show again, since a
            // closed WPF window cannot be reopened.
            e.Cancel = true;
            this.Hide();
        }

        public void LoadConfig()
        {
            string path = Assembly.GetExecutingAssembly().Location;

            // The file sits in the executable's folder: for C:\app\ElreRel.exe the path becomes
            // C:\app\config.cfg.
            path = path.Substring(0, path.LastIndexOf("\\")) + "\\config.cfg";

            // With no file, the controls still show whatever Clases.Config already holds.
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);

                foreach (string l in lines)
                {
                    string[] line = l.Split('=');

                    // Keys are matched exactly, case included. Unknown keys are ignored, and a key
                    // repeated later in the file overwrites the earlier value.
                    switch(line[0])
                    {
                        case "Manager_Email":
                            Clases.Config.managerEmail = line[1];
                            break;

                        case "Email_Send_Hour":
                            try
                            {
                                // A non-numeric hour is swallowed, which leaves the previous value
                                // in Clases.Config.
                                Clases.Config.emailSendHour = Int32.Parse(line[1]);
                            }
                            catch (Exception) { };
                            break;

                        case "Manager_Email_Send_Hour":
                            try
                            {
                                Clases.Config.emailSendHour_manager = Int32.Parse(line[1]);
                            }
                            catch (Exception) { };
                            break;

                        case "Data_Day":
                            // The number is the enum's integer value, the same index the day combo
                            // uses below.
                            Clases.Config.sendWorkday = (Clases.Config.SendWorkday)Int32.Parse(line[1]);
                            break;

                        // A password keeps all the text after the first '=', which it may hold.
                        case "FTP_Password":
                            Clases.Config.ftpPassword = l.Substring(l.IndexOf('=') + 1);
                            break;

                        case "SMTP_Password":
                            Clases.Config.smtpPassword = l.Substring(l.IndexOf('=') + 1);
                            break;
                    }
                }
            }

            this.emailTxtbox.Text = Clases.Config.managerEmail;
            this.hourTxtBox.Text = Clases.Config.emailSendHour.ToString();
            this.hourTxtBox_Manager.Text = Clases.Config.emailSendHour_manager.ToString();
            // The combo's item order must match the SendWorkday values, because the index and the
            // enum are converted directly both ways.
            this.dayCombo.SelectedIndex = (int)Clases.Config.sendWorkday;
        }

        /// <summary>
        /// The hours are checked first, so a non-numeric hour is reported and leaves both
        /// Clases.Config and config.cfg unchanged. The passwords have no control and are written
        /// back as they were loaded.
        /// </summary>
        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            List<string> options = new List<string>();

            options.Add("Manager_Email=" + this.emailTxtbox.Text);
            options.Add("Email_Send_Hour=" + this.hourTxtBox.Text);
            options.Add("Manager_Email_Send_Hour=" + this.hourTxtBox_Manager.Text);

            string path = Assembly.GetExecutingAssembly().Location;

            path = path.Substring(0, path.LastIndexOf("\\")) + "\\config.cfg";

            if (!Int32.TryParse(this.hourTxtBox.Text, out int hour) || !Int32.TryParse(this.hourTxtBox_Manager.Text, out int managerHour))
            {
                MessageBox.Show("La hora de envío debe ser un número");
                return;
            }

            Clases.Config.sendWorkday = (Clases.Config.SendWorkday)this.dayCombo.SelectedIndex;

            Clases.Config.emailSendHour = hour;
            Clases.Config.managerEmail = this.emailTxtbox.Text;
            Clases.Config.emailSendHour_manager = managerHour;

            options.Add("Data_Day=" + this.dayCombo.SelectedIndex);
            options.Add("FTP_Password=" + Clases.Config.ftpPassword);
            options.Add("SMTP_Password=" + Clases.Config.smtpPassword);

            // Only these six keys are written, and WriteAllLines replaces the file, so any other
            // line in config.cfg is lost on save.
            File.WriteAllLines(path, options);

            this.Hide();
        }

        private void HourTxtBox_Manager_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
