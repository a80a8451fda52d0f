/*
 * A window for picking users and dates and loading those users' stored workday rows from the
 * database into Workday objects, with durations formatted and productivity and schedule
 * differences derived. The constructor loads every user and their schedule through
 * mainWindow.mysql into the list box, and the load button turns the selection into one query per
 * user and hands the resulting rows to mainWindow.gridForm. Closing only hides the window, so the
 * same instance and its loaded users stay in use.
 */
using ElreRel.Clases;
using Prirarix.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace ElreRel.Forms
{
    /// <summary>
    /// Lógica de interacción para Queries.xaml
    /// </summary>
    public partial class Queries : Window
    {
        /// <summary>
        /// Owner window, supplying the database connection and the grid window the results go to.
        /// </summary>
        private MainWindow mainWindow;

        private List<Workday> workdaysQuery = new List<Workday>();
        public List<User> allUsers = new List<User>();

        //  CONSTRUCTOR
        public Queries(MainWindow mainWindow)
        {
            InitializeComponent();
            this.mainWindow = mainWindow;

            LoadUsers();
        }

        public void LoadUsers()
        {
            allUsers.Clear();
            // Rows are string arrays read by position: 0 Desktime id, 1 Everhour id, 2 email, 3
            // name, 4 optional version, 5 schedule number, 6 and 7 the API keys.
            List<string[]> results = mainWindow.mysql.SendQuery("SELECT * FROM Users");

            if (results != null)
            {
                Utils.WriteLine("Usuarios recuperados de la BBDD");
                userLstBx.Items.Clear();
                foreach (string[] user in results)
                {
                    User newUser = new User();

                    newUser.id_everhour = int.Parse(user[1]);
                    newUser.id_desktime = int.Parse(user[0]);
                    newUser.desktime_APIKey = user[6];
                    newUser.everhour_APIKey = user[7];
                    newUser.email = user[2];
                    newUser.name = user[3];
                    if (!string.IsNullOrEmpty(user[4]))
                        newUser.version = int.Parse(user[4]);
                    newUser.schedule_number = int.Parse(user[5]);

                    // One extra query per user, of which only the first row is read.
                    List<string[]> shedule = mainWindow.mysql.SendQuery("SELECT * FROM Schedule WHERE idSchedule = " + newUser.schedule_number);

                    // When this query returns null the user keeps no schedule, and the schedule
                    // difference for their workdays is left unfilled later.
                    if (shedule != null)
                    {
                        newUser.schedule = new Schedule(int.Parse(shedule[0][0]), shedule[0][1], int.Parse(shedule[0][2]), int.Parse(shedule[0][3]), int.Parse(shedule[0][4]), int.Parse(shedule[0][5]), int.Parse(shedule[0][6]), int.Parse(shedule[0][7]));
                    }

                    allUsers.Add(newUser);

                    // The list box holds the User objects themselves, which is what lets the click
                    // handler cast SelectedItems back to User.
                    userLstBx.Items.Add(newUser);
                }
            }
        }

        #region Events
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the close and hiding instead keeps this window and its loaded users alive
            // for the next time it is shown.
            e.Cancel = true;
            this.Hide();
        }

        private void GetSelectedUserBtn_Click(object sender, RoutedEventArgs e)
        {
            // A new list, so the one the grid may still show stays whole.
            workdaysQuery = new List<Workday>();
            List<User> users = new List<User>();

            if (userLstBx.SelectedItems.Count > 0)
            {
                foreach (User user in userLstBx.SelectedItems)
                    users.Add(user);
            }
            else
            {
                MessageBox.Show("No se ha seleccionado a ningun usuario");
                return;
            }

            // Users are checked before dates; whichever is missing first shows its message and
            // stops the handler.
            if (calendar.SelectedDates.Count > 0)
            {
                workdaysQuery = GetWorkdays(users, calendar.SelectedDates.ToArray());
            }
            else
            {
                MessageBox.Show("No se ha seleccionado ninguna fecha");
                return;
            }

            if (workdaysQuery.Count > 0)
            {
                // The grid receives the list before it is shown.
                mainWindow.gridForm.SetData(workdaysQuery);
                mainWindow.gridForm.Show();
            }
            else
                MessageBox.Show("No hay datos para los valores seleccionados");
        }


        /// <summary>
        /// Builds and runs one query per user for all given dates and maps each returned row to a
        /// Workday, appending to a single list in user order. A parse failure in the guarded blocks
        /// leaves later fields of that row unset but still adds the row; only the final atWorkTime
        /// parse can throw out of the whole method.
        /// </summary>
        public List<Workday> GetWorkdays(List<User> users, DateTime[] dates)
        {
            List<Workday> workdays = new List<Workday>();


            foreach (User user in users)
            {
                // Gives a clause such as `id_desktime` = 7 AND (`datetime` = 'a' OR `datetime` =
                // 'b'), with dates written as ddMMyyyy text to match the stored column.
                string query = "SELECT * FROM Workday WHERE `id_desktime` = " + user.id_desktime + " AND (";

                int counter = 0;
                foreach (DateTime date in dates)
                {

                    string date_converted = date.ToString("ddMMyyyy");
                    query += "`datetime` = '" + date_converted + "'";

                    counter++;
                    // " OR " is added after every date but the last, so one date gives a single
                    // comparison inside the parentheses.
                    if (counter < dates.Length)
                        query += " OR ";

                    // Writes the query after each date is appended, so partial queries are printed
                    // too.
                    Console.WriteLine(query);
                }
                query += ")";

                List<string[]> workdaysString = mainWindow.mysql.SendQuery(query);


                if (workdaysString != null && workdaysString.Count > 0)
                {
                    foreach (string[] workday in workdaysString)
                    {
                        Workday newWorkday = new Workday();

                        // Column order: 3 offline, 4 Desktime time, 5 real time, 6 Everhour time,
                        // 7 date, 8 and 9 start and end, 10 lunch, 11 pincho, 13 percent; the
                        // first failed parse stops filling the fields after it.
                        try
                        {
                            newWorkday.relatedUser = user;
                            newWorkday.username = user.name;
                            newWorkday.idWorkday = workday[0];
                            newWorkday.id_everhour = int.Parse(workday[1]);
                            newWorkday.id_desktime = int.Parse(workday[2]);


                            newWorkday.desktime_offline = int.Parse(workday[3]);
                            
                            newWorkday.desktime_time = int.Parse(workday[4]);

                            newWorkday.desktime_time_string = ToHoursAndMinutes(newWorkday.desktime_time);


                            newWorkday.desktime_realtime = int.Parse(workday[5]);
						
                            newWorkday.desktime_realtime_string = ToHoursAndMinutes(newWorkday.desktime_realtime);

                            newWorkday.everhour_time = int.Parse(workday[6]);

                            newWorkday.everhour_time_string = ToHoursAndMinutes(newWorkday.everhour_time);
                            
                            newWorkday.start_time = workday[8];
                            newWorkday.end_time = workday[9];
                            
                            newWorkday.lunch_time = int.Parse(workday[10]);
                            
                            newWorkday.lunch_time_string = ToHoursAndMinutes(newWorkday.lunch_time);

                            newWorkday.pincho_time = int.Parse(workday[11]);
                            
                            newWorkday.pincho_time_string = ToHoursAndMinutes(newWorkday.pincho_time);

                            newWorkday.percent = int.Parse(workday[13]);

                        }
                        catch (Exception e)
                        {
                            Utils.WriteLine("Ha ocurrido un error: " + e);
                        }

                        try
                        {
                            // Only the exact text "True" counts as sent; any other text, or a
                            // missing column, gives false.
                            if (workday[12] == "True")
                                newWorkday.emailSent = true;
                            else
                                newWorkday.emailSent = false;
                        }
                        catch (Exception)
                        {
                            newWorkday.emailSent = false;
                        }


                        // PORCENTAJE DE PRODUCTIVIDAD
                        try
                        {
                            // This reduces to |real − Everhour| × 100 / Everhour; e.g. real 27000
                            // and Everhour 25200 give difference 1800, everhourTime 23400 and 100
                            // − 92.857 = 7.14, shown as "7.14%".
                            float difference = int.Parse(workday[5]) - int.Parse(workday[6]);
                            float everhourTime = int.Parse(workday[6]) - Math.Abs(difference);

                            float resultado = 100 - (everhourTime * 100 / int.Parse(workday[6]));
                            newWorkday.discord = Math.Round(resultado, 2) + "%";


                            // Rebuilds ddMMyyyy as dd/MM/yyyy character by character; it needs at
                            // least eight characters or it throws into the catch below.
                            newWorkday.datetime = workday[7][0].ToString() + workday[7][1].ToString() + "/" + workday[7][2].ToString() + workday[7][3].ToString() + "/" + workday[7][4].ToString() + workday[7][5].ToString() + workday[7][6].ToString() + workday[7][7].ToString();

                            // Keeps the text after the first space, the time part of the stored
                            // start and end values.
                            newWorkday.start_time = workday[8].Split(' ')[1];
                            newWorkday.end_time = workday[9].Split(' ')[1];

                        }
                        catch (Exception)
                        {
                            // Any failure in this block, including the discord or date step, marks
                            // both times as "null", and the date may stay unset.
                            newWorkday.start_time = "null";
                            newWorkday.end_time = "null";
                        }

                        // CALCULAR DIFERENCIA DE TIEMPO.
                        // A user without a schedule, or a date that did not parse, leaves the
                        // difference unfilled, and the row is still added.
                        try
                        {
                            // Required time for the row's weekday, times 60, minus real time;
                            // DateTime.Parse reads the dd/MM/yyyy text under the current culture.
                            // E.g. 28800 required against 27000 real gives 1800, shown as "-0h
                            // 30m" because a shortfall is positive.
                            newWorkday.difference = (newWorkday.relatedUser.schedule.GetRequiredTime(DateTime.Parse(newWorkday.datetime).DayOfWeek) * 60) - newWorkday.desktime_realtime;
                            if (newWorkday.difference > 0)
                                newWorkday.difference_string = "-";

                            newWorkday.difference_string += ToHoursAndMinutes(Math.Abs(newWorkday.difference));
                        }
                        catch (Exception e)
                        {
                            Utils.WriteLine("Ha ocurrido un error: " + e);
                        }

                        // Unlike the fields above this parse is unguarded, so a missing or
                        // non-numeric column 14 throws out of GetWorkdays.
                        newWorkday.atWorkTime = int.Parse(workday[14]);

                        workdays.Add(newWorkday);
                    }
                }
            }
            return workdays;
        }

        /// <summary>
        /// Under 60 seconds prints seconds; otherwise rounds to whole minutes, then splits into
        /// hours and minutes, e.g. 3599 gives 59.98, rounded to 60 minutes, shown as "1h 0m".
        /// </summary>
        public string ToHoursAndMinutes(int seconds)
        {
            bool minus = false;
            // The sign is noted, the value made positive, and "-" put back on the output, so -90
            // gives "-0h 2m" after 1.5 minutes rounds to even.
            if (seconds < 0)
                minus = true;

            if (seconds < 0)
                seconds = -seconds;

            if (seconds >= 60)
            {
                float minutes = (float)Math.Round((float)seconds / 60);
                float hours = (float)Math.Floor(minutes / 60);
                float minutes_remaining = minutes % 60;

                if (minus)
                    return "-" + hours + "h " + Math.Round(minutes_remaining) + "m";
                else
                    return hours + "h " + Math.Round(minutes_remaining) + "m";

            }
            else
            {
                if (minus)
                    return "-" + seconds + "s";
                else
                    return seconds + "s";
            }

        }

        private void ClearSelection_Click(object sender, RoutedEventArgs e)
        {
            userLstBx.SelectedItems.Clear();
            calendar.SelectedDates.Clear();
        }

        private void Calendar_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releases mouse capture still held by the calendar after a date click, so the next
            // click reaches other controls at once.
            if (System.Windows.Input.Mouse.Captured as System.Windows.Controls.Primitives.CalendarItem != null)
            {
                System.Windows.Input.Mouse.Capture(null);
            }
        }
        #endregion
    }
}
