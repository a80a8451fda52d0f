namespace ElreRel.Clases
{
    public static class Config
    {
        public enum SendWorkday
        {
            yesterday = 0,
            today = 1
        }


        public static int emailSendHour = 9;
        public static int emailSendHour_manager = 11;
        public static SendWorkday sendWorkday = SendWorkday.yesterday;

        /// <summary>
        /// Several recipients are held in one string, separated by semicolons.
        /// </summary>
        public static string managerEmail = "manager1@company.example;manager2@company.example";

        /// <summary>
        /// The file server's FTP password and the SMTP relay's password. config.cfg sets them, so
        /// the program itself holds only these placeholders.
        /// </summary>
        public static string ftpPassword = "<FTP_PASSWORD>";
        public static string smtpPassword = "<SMTP_PASSWORD>";

        public static bool showRandomPhrases = true;
        public static string version = "1001";
    }
}
