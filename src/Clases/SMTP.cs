using System;
using System.Net.Mail;
using System.Net;
using System.Windows;

namespace ElreRel.Clases
{
    public static class SMTP
    {
        public static bool SendEmail(string to, string message) {
            try
            {
                var mail = new MailMessage();
                SmtpClient SmtpServer = new SmtpClient("smtp.mailrelay.example");

                mail.From = new MailAddress(us);
                mail.IsBodyHtml = true;

                // Recipients are split on ';'. The empty entries that a trailing or doubled
                // semicolon leaves are dropped, as MailAddressCollection.Add rejects them.
                string[] arr = to.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string sa in arr)
                    mail.To.Add(sa);

                mail.Subject = "Prirarix";
                mail.Body = message;

                SmtpServer.Port = 26;
                SmtpServer.Credentials = new NetworkCredential(us, Config.smtpPassword);
                SmtpServer.EnableSsl = true;

                SmtpServer.Send(mail);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a bad address, ends here. It is shown in a message box
                // and never rethrown; the caller sees false.
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        static private string us = "reports@mailrelay.example";
    }
}
