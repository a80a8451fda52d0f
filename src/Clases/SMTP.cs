using System;
using System.Net.Mail;
using System.Net;
using System.Windows;

namespace ElreRel.Clases
{
    public static class SMTP
    {
        public static void SendEmail(string to, string message) {
            try
            {
                var mail = new MailMessage();
                SmtpClient SmtpServer = new SmtpClient("smtp.mailrelay.example");

                mail.From = new MailAddress(us);
                mail.IsBodyHtml = true;

                // Recipients are split on ';'. A trailing or doubled semicolon leaves an empty
                // entry, which MailAddressCollection.Add rejects with an exception.
                string[] arr = to.Split(";".ToCharArray());
                foreach (string sa in arr)
                    mail.To.Add(sa);

                mail.Subject = "Prirarix";
                mail.Body = message;

                SmtpServer.Port = 26;
                SmtpServer.Credentials = new NetworkCredential(us, pass);
                SmtpServer.EnableSsl = true;

                SmtpServer.Send(mail);
            }
            catch (Exception ex)
            {
                // Any failure, including a bad address, ends here. It is shown in a message box
                // and never rethrown to the caller.
                MessageBox.Show(ex.ToString());
            }
        }

        static private string us = "reports@mailrelay.example";
        static private string pass = "<SMTP_PASSWORD>";
    }
}
