/*
 * Runs two background loops for the desktop app. The first wakes once per clock hour and loads the
 * workdays for the configured date. At Config.emailSendHour it sends each user an HTML summary,
 * and at Config.emailSendHour_manager it sends a combined table to the manager addresses. The
 * second loop polls a version file every five minutes and shows an update notice when that file
 * differs from Config.version. The constructor starts both loops, then synchronously fills
 * randomData and the five image-name lists that the user email later picks from at random. A user
 * workday is flagged emailSent and written back through mainWindow.mysql only after SMTP reports
 * success, so later passes skip it.
 */
using Newtonsoft.Json;
using Syroot.Windows.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace ElreRel.Clases
{
    public class EmailAutomator
    {
        /// <summary>
        /// Owning window; supplies queriesForm (workday query, user list, duration formatting),
        /// mysql, updateIcon and the tray icon tbi used throughout this class.
        /// </summary>
        public MainWindow mainWindow;

        //EMail
        private string lastDateSent = "000000";

        /// <summary>
        /// Bare file names returned by ListFiles for one image folder; SendUserEmail prefixes the
        /// folder URL and picks one at random, so a list must be non-empty whenever its section is
        /// rendered, because Random.Next(0, 0) returns 0 and indexing an empty list throws.
        /// </summary>
        public List<string> firedImages = new List<string>();
        public List<string> reviseImages = new List<string>();
        public List<string> normalImages = new List<string>();
        public List<string> pinchoImages = new List<string>();
        public List<string> comidaImages = new List<string>();
        /// <summary>
        /// Hour of day last processed by Automate; -1 can never equal DateTime.Hour (0 to 23), so
        /// the first loop pass always runs.
        /// </summary>
        private int lastHourSent = -1;
        /// <summary>
        /// Greeting templates for user emails; every %name% occurrence is replaced with the user's
        /// first name, so a template with three tokens repeats the name three times.
        /// </summary>
        public List<string> randomIntroductionPhrases = new List<string>
        {
            "Alabado sea %name%",
            "¡Cuanto tiempo, %name%!",
            "Es la hora, %name%, no te resistas",
            "Que pasa %name%, como andamos hoy",
            "%name% es el number 1 y lo sabes",
            "Hoy %name% invita a unas cerves",
            "%name% está despedid@... ¡que no!",
            "%name%, %name%... ¡%name%!",
            "A por todas, %name%",
            "Vaya vaya %name%, con que estas tenemos",
            "¡Pero si es %name%!, ¿me firmas un autografo?",
            "¿A quién no le gustaria ser como %name%?",
            "Tengo una camiseta con tu cara, %name%",
            "A %name% le gusta %name%, ¿y a quien no?",
            "¡Hola %name%!, ¿que te cuentas hoy?",
            "Saludos %name%, todos te echabamos de menos",
            "%name% sabe lo que se hace, a veces",
            "%name%, eres pero que muy %name% eh",
            "Todos deberiamos ser mas como %name%",
            "¡Buenos dias, %name%!",
            "Vamos %name%, ¡que no se diga!",
            "Leyenda = %name%",
            "Y el Oscar es para.... trrrrr... ¡%name%!",
            "Hey %name%, ¡detras de ti!",
            "¡Afeitese las patillas %name%!",
            "Hola super %name%, mega %name%, hiper %name%, ¡pero como molas, %name%!",
            "Dicen que si dices \"%name%\" 5 veces, se aparece frente a ti",
            "Los dinosaurios no se extinguieron, huyeron de %name%",
            "Pero como la lias %name%",
            "Solo %name% podría enfrentarse a Chuck Norris",
            "¡5 millones de años de evolución para acabar como %name% valieron la pena!",
            "Eres genial, %name%, ¡eres la #@$!&# de grande!",
            "Demuestrales a todos que se equivocan, %name%",
            "Si la genialidad se pudiera medir, se mediria en \"%name%nianos\", ¡en millones!",
            "Imagina ser %name%",
            "¿A que no sabes quien es %name%?",
            "Brace yourselves, %name% is coming...",
            "Todos quieren a %name%",
            "Se lo que hiciste %name%, ¡mira!",
            "¿Cuantos latigazos aguantarás, %name%?",
            "¿Te gusta ponerme a prueba, eh %name%?",
            "Nadie se lee estos correos, ¿y tu %name%?",
            "Si %name% fuera productivo este correo seria innecesario...",
            "¡Enhorabuena %name%, has ganado premio en metalico! Pasa a recoger tu finiquito.",
            "¿Nos ponemos a trabajar ya %name%?",
            "Si %name% fuera un café, seria desfaeinado con mucha leche...¡espabila!",
            "A mi no me mires, ha sido %name%",
            "Asi que quieres vacaciones, eh %name%...",
            "%name%, ¡espero que lleves paracaidas!",
            "Abrochate bien el cinturón %name%, ¡ahí vamos!",
            "Bienvenid@ a %name%land, nos encanta la %name%-Cola y los %name%-despidos",
            "¿Terminaste tus deberes %name%?",
            "Me da que no lo cuentas %name%...",
            "Solo %name% seria capaz de esto",
            "A todos nos llega la hora %name%, ahora sométete",
            "%name%, aun tienes las marcas de los latigazos y... ¿vuelves a por mas?",
            "Te pensabas que te ibas a librar hoy, eh %name%",
        };

        /// <summary>
        /// Headline picked at random for the manager email; no placeholder substitution is done on
        /// these.
        /// </summary>
        public List<string> randomIntroductionManagerPhrases = new List<string>
        {
            "Hora de sacar el látigo",
            "La lista negra de hoy ha llegado",
            "¿Quien será el elegido para disciplinar hoy?",
            "Lista de empleados del mes...",
            "¿A quien le damos vacaciones permanentes hoy?",
            "Aqui va la lista de hoy, ten el palo cerca",
            "¡La hora de la verdad!",
            "Hora de equilibrar la balanza...",
            "Veamos cuanto rojo hay hoy...",
            "En mis tiempos esto no pasaba",
            "¡Yo tambien me liaria a palos!"
        };

        /// <summary>
        /// Closing headline used only when none of the fired, pincho, comida or revise flags is set
        /// in SendUserEmail.
        /// </summary>
        public List<string> finalRandomPhrases = new List<string>
        {
            "¡Hasta la próxima, máquina!",
            "¡Sigue asi, crack!",
            "¡Pero que orgullosos estamos de ti!",
            "¡A por ellos!",
            "Continua asi, ¡dale duro!",
            "Nos vemos, ¡eres la caña!",
            "¡La cabeza bien alta!",
            "¡Cada día eres mejor!",
            "¡A por todas!",
            "¡No cambies nunca!",
            "¡A seguir bien!",
        };

        /// <summary>
        /// Pieces of the text file loaded by ReadTextFile; one is shown as a random fact in each
        /// user email, and that section is skipped while the list is empty.
        /// </summary>
        public List<string> randomData = new List<string>();

        public EmailAutomator(MainWindow mainWindow)
        {
            // Assigned before the tasks start, since both loops dereference mainWindow.
            this.mainWindow = mainWindow;
            // Automate and CheckUpdates are started but not awaited, so the constructor continues
            // at once; each loop begins with a five-second delay while the calls below run
            // synchronously.
            Task automateTask = Automate();

            Task checkUpdatesTask = CheckUpdates();

            // A WebException here is swallowed and leaves randomData empty, which only hides the
            // fact section.
            ReadTextFile("http://files.example/funfacts.txt");

            // ListFiles rethrows any failure, so an unreachable or unlisted folder makes this
            // constructor throw.
            firedImages = ListFiles("http://files.example/img/fired/");
            reviseImages = ListFiles("http://files.example/img/revise/");
            normalImages = ListFiles("http://files.example/img/normal/");
            pinchoImages = ListFiles("http://files.example/img/pincho/");
            comidaImages = ListFiles("http://files.example/img/comida/");
        }

        public async Task Automate()
        {
            await Task.Delay(5000); //Give time for the app to load.

            Utils.WriteLine($"Tarea automatizada de envio de emails iniciada");
            // Polls once a second forever; the body runs only when the current hour differs from
            // lastHourSent, which gives one pass per clock hour.
            while (true)
            {
                int hour = DateTime.Now.Hour;
                
                // Example: with lastHourSent 9, every poll during hour 9 is skipped; the first
                // poll after the hour changes to 10 runs the body, and if
                // Config.emailSendHour_manager is 10 the manager mail goes out in that pass.
                if (lastHourSent != hour)
                {
                    Utils.WriteLine($"Comprobación de envio de correos");

                    lastDateSent = DateTime.Now.ToString("ddMMyyyy");

                    //Empezamos a contar el HTML del email al Manager
                    string ManagerHTML = FormManagerEmail();

                    // The manager header is built on every pass, but rows are added and the mail
                    // sent only in the manager hour, so other passes discard it.
                    Utils.WriteLine($"Recuperando workdays...");
                    // A null result is replaced by an empty list, so the loop does nothing and the
                    // closing tags below are still appended.
                    foreach (Workday w in GetWorkdays() ?? new List<Workday>())
                    {
                        //Si coincide la hora de envio correo al usuario, se le envia el suyo
                        if (hour == Config.emailSendHour && !string.IsNullOrEmpty(w.relatedUser.email))
                        {
                            // SendUserEmail itself skips workdays already flagged emailSent, so a
                            // workday is not resent once a send has succeeded.
                            SendUserEmail(w);
                        }

                        //Si coincide la hora de envio correo al Manager, se envia un email con los datos de todos y se actualiza la mysql
                        if (hour == Config.emailSendHour_manager)
                        {
                            // Rows are appended in the order GetWorkdays returns the workdays.
                            Utils.WriteLine($"Obteniendo los datos de {w.username}");
                            //Añadimos el Row del Manager por cada usuario procesado
                            ManagerHTML += GetUserRow(w);
                        }
                    }

                    // Closes the inner data table left open by FormManagerEmail, then its
                    // enclosing cell, row and outer table.
                    ManagerHTML += "</table>";
                    ManagerHTML += "</td></tr></table>";

                    Utils.WriteLine($"Workdays leidos, enviado correo al manager");

                    if (hour == Config.emailSendHour_manager)
                    {
                        // Config.managerEmail may hold several addresses separated by ';' with
                        // empty entries dropped, so 'a;;b;' yields two recipients; if splitting
                        // leaves nothing, the setting is passed unchanged to SendEmail.
                        string[] emailList = Config.managerEmail.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        if(emailList.Length > 0)
                        {
                            foreach(string email in emailList)
                            {
                                Utils.WriteLine($"Enviando correo de Manager a {email}");
                                // Every recipient gets the same HTML; the result of SendEmail is
                                // not checked here, so a failed manager send is not retried within
                                // this hour.
                                SMTP.SendEmail(email, ManagerHTML);
                            }
                        }
                        else
                            SMTP.SendEmail(Config.managerEmail, ManagerHTML);
                    }

                    // Reads the clock again rather than reusing hour, so if this pass ran past an
                    // hour boundary, the new hour is also treated as handled.
                    lastHourSent = DateTime.Now.Hour;
                }

                await Task.Delay(1000); //Retry every second
            }
        }

        /// <summary>
        /// Loads the workdays of every user in queriesForm.allUsers for one date, today or
        /// yesterday per Config.sendWorkday; may return null, which the caller in Automate
        /// coalesces.
        /// </summary>
        public List<Workday> GetWorkdays()
        {
            Utils.WriteLine($"Recuperando los workdays");

            //Receive a Date[] with the date to report (today or yesterday).
            DateTime[] dates = new DateTime[1];
            // If sendWorkday matches neither value, dates[0] keeps default(DateTime) and is
            // queried as such.
            if (Config.sendWorkday == Config.SendWorkday.today) dates[0] = DateTime.Today;
            if (Config.sendWorkday == Config.SendWorkday.yesterday) dates[0] = DateTime.Today.AddDays(-1);

            //Retrieve a list of all the workdays of that date.
            List<Workday> workdays = mainWindow.queriesForm.GetWorkdays(mainWindow.queriesForm.allUsers, dates);

            //Si el dia es festivo, el sistema no arrancará. Ponemos un aviso de que se ha parado el programa o ha pasado algo.
            if (workdays == null || (workdays != null && workdays.Count == 0))
            {
                // Only logs; the null or empty result is still returned unchanged.
                Utils.WriteLine($"[E] Workdays nulos o vacios, algo ha ocurrido o el dia anterior fué festivo.");
            }

            return workdays;
        }

        /// <summary>
        /// Returns the opening of the manager email: a random headline, an intro line and the data
        /// table with its header row. The table is left unclosed so Automate can append one
        /// GetUserRow per workday before closing both tables.
        /// </summary>
        public string FormManagerEmail()
        {
            // A new Random per call; it only picks a headline index in [0, Count).
            Random rnd = new Random();

            string ManagerHTML = $"<table style=\"width:100%\">" +
                $"<tr height=80><td align=center valign=middle><h1>{randomIntroductionManagerPhrases[rnd.Next(0, randomIntroductionManagerPhrases.Count)]}</h1></td></tr>" +
                $"<tr height=20><td></td></tr>" +
                $"<tr><td align=center>Este es el resumen de la ultima jornada de los empleados<br></td></tr>";

            ManagerHTML += "<tr><td align=center><table border=1 cellpadding=6 style=\"border-collapse: collapse;\">";

            // Header columns here must stay in the same order as the cells GetUserRow emits.
            ManagerHTML += "<tr height=40 align=center style=\"background-color: #4CAF50;color: white;\">";
            ManagerHTML += "<td width=100><b>Nombre</b></b></td>";
            ManagerHTML += "<td width=100><b>Fecha</b></b></td>";
            ManagerHTML += "<td width=100><b>Hora de entrada</b></td>";
            ManagerHTML += "<td width=100><b>Hora de salida</b></td>";
            ManagerHTML += "<td width=100><b>Jornada real</b></td>";
            ManagerHTML += "<td width=100><b>Diferencia real / teorica</b></td>";
            ManagerHTML += "<td width=100><b>Jornada Everhour</b></td>";
            ManagerHTML += "<td width=100><b>Tiempo en ordenador</b></td>";
            ManagerHTML += "<td width=100><b>Comida</b></td>";
            ManagerHTML += "<td width=100><b>Pincho</b></td>";
            ManagerHTML += "</tr>";

            return ManagerHTML;
        }

        /// <summary>
        /// Builds one manager-table row for a workday; the cell order matches the FormManagerEmail
        /// header.
        /// </summary>
        public string GetUserRow(Workday w)
        {
            string ManagerHTML = "";
            ManagerHTML += "<tr align=center>";
            ManagerHTML += "<td>" + w.relatedUser.name + "</td>";
            ManagerHTML += "<td>" + w.datetime + "</td>";
            ManagerHTML += "<td>" + w.start_time + "</td>";
            ManagerHTML += "<td>" + w.end_time + "</td>";

            // Fallback whose weekday is used for the required-time checks below if w.datetime
            // cannot be parsed.
            DateTime date = DateTime.Now.AddDays(-1);
            try
            {
                // w.datetime is split on '/' and read as day/month/year; a parse error, a missing
                // part or a null schedule jumps to the catch, which leaves out both the real-time
                // and the difference cells.
                string[] d = w.datetime.Split('/');
                date = new DateTime(int.Parse(d[2]), int.Parse(d[1]), int.Parse(d[0]));
                // Example: required time 480 gives 480*60 = 28800; with desktime_realtime 28400,
                // realTimeDiff is 400 and 400/60 = 6 > 5, so the cell is red. With integer
                // division, a shortfall of 359 (359/60 = 5) stays plain, and an overrun gives a
                // negative value that is never red.
                int realTimeDiff = (w.relatedUser.schedule.GetRequiredTime(date.DayOfWeek) * 60) - w.desktime_realtime;
                if (realTimeDiff / 60 > 5)
                    ManagerHTML += "<td bgcolor=\"f37272\"><b>" + ToHoursAndMinutes(w.desktime_realtime) + "</b></td>";
                else
                    ManagerHTML += "<td><b>" + ToHoursAndMinutes(w.desktime_realtime) + "</b></td>";

                // The sign is the reverse of realTimeDiff: positive when more than the required
                // time was logged.
                int realDifference = w.desktime_realtime - (w.relatedUser.schedule.GetRequiredTime(date.DayOfWeek) * 60);
                ManagerHTML += "<td>" + ToHoursAndMinutes(realDifference) + "</td>";
            }
            catch (Exception e)
            {
                // The exception is only written to the console; the row continues with the
                // fallback date.
                Console.Write(e);
            }

            // Example: everhour_time 30000 and desktime_realtime 28800 give 1200, and 1200/60 = 20
            // > 15, so the cell is orange. The manager row uses 15 here, while the user email uses
            // 10.
            int timeDiff = w.everhour_time - w.desktime_realtime;
            if (Math.Abs(timeDiff) / 60 > 15)
                ManagerHTML += "<td bgcolor=\"f7c886\">" + ToHoursAndMinutes(w.everhour_time) + "</td>";
            else
                ManagerHTML += "<td>" + ToHoursAndMinutes(w.everhour_time) + "</td>";

            ManagerHTML += "<td>" + ToHoursAndMinutes(w.desktime_time) + "</td>";

            // Red when desktime_realtime reaches 21600 and lunch_time is zero or negative; !(x >
            // 0) covers both cases.
            if (w.desktime_realtime >= 21600 && !(w.lunch_time > 0))
                ManagerHTML += "<td bgcolor=\"f37272\">" + ToHoursAndMinutes(w.lunch_time) + "</td>";
            else
                ManagerHTML += "<td>" + ToHoursAndMinutes(w.lunch_time) + "</td>";

            // schedule?. makes the right side an int?, so with a null schedule the lifted
            // comparison is false and the cell stays plain. Otherwise the cell is yellow when more
            // than the required time was logged with no positive pincho_time.
            if (w.desktime_realtime > w.relatedUser.schedule?.GetRequiredTime(date.DayOfWeek) * 60 && !(w.pincho_time > 0))
                ManagerHTML += "<td bgcolor=\"f3f593\">" + ToHoursAndMinutes(w.pincho_time) + "</td>";
            else
                ManagerHTML += "<td>" + ToHoursAndMinutes(w.pincho_time) + "</td>";
            ManagerHTML += "</tr>";

            return ManagerHTML;
        }

        /// <summary>
        /// Builds one user's summary email (data row, then conditional sections, then an optional
        /// random fact), sends it, and records the send; a workday already flagged emailSent is
        /// only logged.
        /// </summary>
        public void SendUserEmail(Workday w)
        {
            if (!w.emailSent)
            {
                Random rnd = new Random();

                string introduction = randomIntroductionPhrases[rnd.Next(0, randomIntroductionPhrases.Count)];
                // Only the text before the first space is used, so a two-word name gives its first
                // word, and a name without spaces is used whole.
                var name = w.relatedUser.name;
                if (name.Contains(" ")) name = name.Split(' ')[0];
                introduction = introduction.Replace("%name%", name);

                string emailHTML = $"<table style=\"width:100%\">" +
                    $"<tr height=80><td align=center valign=middle><h1>{introduction}</h1></td></tr>" +
                    $"<tr height=20><td></td></tr>" +
                    $"<tr><td align=center>De paso aqui te dejamos tu resumen de tu última jornada. ¿Has sido buen@?<br></td></tr>";

                // Same columns as the manager table except the name column.
                string table = $"<tr><td align=center><table border=1 cellpadding=6 style=\"border-collapse: collapse;\">";

                table += "<tr height=40 align=center style=\"background-color: #4CAF50;color: white;\">";
                table += "<td width=100><b>Fecha</b></b></td>";
                table += "<td width=100><b>Hora de entrada</b></td>";
                table += "<td width=100><b>Hora de salida</b></td>";
                table += "<td width=100><b>Jornada real</b></td>";
                table += "<td width=100><b>Diferencia real / teorica</b></td>";
                table += "<td width=100><b>Jornada Everhour</b></td>";
                table += "<td width=100><b>Tiempo en ordenador</b></td>";
                table += "<td width=100><b>Comida</b></td>";
                table += "<td width=100><b>Pincho</b></td>";
                table += "</tr>";

                table += "<tr align=center>";
                table += "<td>" + w.datetime + "</td>";
                table += "<td>" + w.start_time + "</td>";
                table += "<td>" + w.end_time + "</td>";

                // Same parsing and fallback as in GetUserRow; date also supplies the weekday for
                // the sections below and the yyyy-MM-dd part of their links.
                DateTime date = DateTime.Now.AddDays(-1);
                try
                {
                    string[] d = w.datetime.Split('/');
                    date = new DateTime(int.Parse(d[2]), int.Parse(d[1]), int.Parse(d[0]));
                    int realTimeDiff = (w.relatedUser.schedule.GetRequiredTime(date.DayOfWeek) * 60) - w.desktime_realtime;
                    if (realTimeDiff / 60 > 5)
                        table += "<td bgcolor=\"f37272\"><b>" + ToHoursAndMinutes(w.desktime_realtime) + "</b></td>";
                    else
                        table += "<td><b>" + ToHoursAndMinutes(w.desktime_realtime) + "</b></td>";

                    int realDifference = w.desktime_realtime - (w.relatedUser.schedule.GetRequiredTime(date.DayOfWeek) * 60);
                    table += "<td>" + ToHoursAndMinutes(realDifference) + "</td>";
                }
                catch (Exception e)
                {
                    Console.Write(e);
                }

                int timeDiff = w.everhour_time - w.desktime_realtime;
                // The threshold is 10 here against 15 in the manager row, so a difference of 11 to
                // 15 after the /60 colours only the user's cell.
                if (Math.Abs(timeDiff) / 60 > 10)
                    table += "<td bgcolor=\"f7c886\">" + ToHoursAndMinutes(w.everhour_time) + "</td>";
                else
                    table += "<td>" + ToHoursAndMinutes(w.everhour_time) + "</td>";

                table += "<td>" + ToHoursAndMinutes(w.desktime_time) + "</td>";

                // Unlike the manager row, this cell is never red on a Friday; the comida section
                // further down has no weekday check.
                if (w.desktime_realtime >= 21600 && w.lunch_time <= 0 && date.DayOfWeek != DayOfWeek.Friday)
                    table += "<td bgcolor=\"f37272\">" + ToHoursAndMinutes(w.lunch_time) + "</td>";
                else
                    table += "<td>" + ToHoursAndMinutes(w.lunch_time) + "</td>";

                if (w.desktime_realtime > w.relatedUser.schedule?.GetRequiredTime(date.DayOfWeek) * 60 && !(w.pincho_time > 0))
                    table += "<td bgcolor=\"f3f593\">" + ToHoursAndMinutes(w.pincho_time) + "</td>";
                else
                    table += "<td>" + ToHoursAndMinutes(w.pincho_time) + "</td>";

                table += "</tr>";
                table += "</table>";

                // Lifted comparison, so fired is false with a null schedule. Example: with
                // required time 480, giving 28800, desktime_realtime 28799 is fired and 28800 is
                // not.
                bool fired = w.desktime_realtime < w.relatedUser.schedule?.GetRequiredTime(date.DayOfWeek) * 60;
                if (fired)
                {
                    table += "<tr align=center>";
                    table += "<td><h2>Estás despedido</h2></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/fired/" + firedImages[new Random().Next(0, firedImages.Count)];
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    // Reached only when fired is true, which implies a non-null schedule, so the
                    // direct call here cannot hit a null schedule.
                    table += "<td>¡O quizás aun no! No llegaste a completar tu jornada de " + ToHoursAndMinutes(w.relatedUser.schedule.GetRequiredTime(date.DayOfWeek) * 60) + ".</td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b>Arregla tus tiempos, o haz que parezca un accidente...</b></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b><a href =\"https://desktime.com/app/my/" + date.ToString("yyyy-MM-dd") + "/day\">Tu Desktime</a></b></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b><a href =\"https://app.everhour.com/#/time\">Tu ficha de Everhour</a></b></td>";
                    table += "</tr><br>";
                }

                // Same condition as the yellow pincho cell: over the required time with no
                // positive pincho_time. Because fired needs less than the required time and this
                // needs more, both flags are never true together.
                bool pinchoTime = w.desktime_realtime > w.relatedUser.schedule?.GetRequiredTime(date.DayOfWeek) * 60 && !(w.pincho_time > 0);
                if (pinchoTime)
                {
                    table += "<tr align=center>";
                    table += "<td><h2>Como yo me entere...</h2></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/pincho/" + pinchoImages[new Random().Next(0, pinchoImages.Count)];
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td>Hiciste mucha jornada... ¿y no pinchaste?</td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b>¡Asegúrate de que metiste el pincho si fuiste!</b></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b><a href =\"https://desktime.com/app/my/" + date.ToString("yyyy-MM-dd") + "/day\">¡Mételo aquí!</a></b></td>";
                    table += "</tr><br>";
                }

                // Same condition as the manager row's red lunch cell, without the Friday exception
                // used in this email's lunch cell, so on a Friday this section can appear next to
                // a plain cell.
                bool comida = w.desktime_realtime >= 21600 && !(w.lunch_time > 0);
                if (comida)
                {
                    table += "<tr align=center>";
                    table += "<td><h2>¡Te estás quedando en los huesos!</h2></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/comida/" + comidaImages[new Random().Next(0, comidaImages.Count)];
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td>¿Pero tu comes o haces la fotosíntesis?</td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b>Da igual, ¡mete la comida si comiste!</b></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b><a href =\"https://desktime.com/app/my/" + date.ToString("yyyy-MM-dd") + "/day\">¡Métela aquí!</a></b></td>";
                    table += "</tr><br>";
                }

                // Divides before taking the absolute value; integer division truncates toward
                // zero, so this equals Math.Abs(timeDiff)/60 and matches the orange cell's
                // threshold of 10.
                bool revise = Math.Abs(timeDiff / 60) > 10;
                // The section is rendered only for users with a non-empty everhour_APIKey.
                if (revise && !string.IsNullOrEmpty(w.relatedUser.everhour_APIKey))
                {
                    table += "<tr align=center>";
                    table += "<td><h2>¡Pero espera!</h2></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/revise/" + reviseImages[new Random().Next(0, reviseImages.Count)];
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td>Parece que voy a tener que sacar el remo, eh</td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    table += "<td><b>Tu tiempo de Everhour no coincide con tu jornada real, ¡asi que revisa tus tiempos y ajústalos!</b></td>";
                    table += "</tr>";
                }

                //Random good
                if (!revise && !pinchoTime && !fired && !comida)
                {
                    // Shown only when none of the four flags is set; revise counts here even when
                    // its section was not rendered for lack of an API key, so such a user sees
                    // neither.
                    table += "<tr align=center height=30>";
                    table += "<td></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string text = finalRandomPhrases[rnd.Next(0, finalRandomPhrases.Count)];
                    table += "<td><h2>" + text + "</h2></td>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/normal/" + normalImages[new Random().Next(0, normalImages.Count)];
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    table += "<tr align=center><td>¡Pórtate bien!</td></tr>";
                    table += "</tr>";
                }

                //Random Facts
                if (randomData.Count > 0)
                {
                    // Skipped entirely when ReadTextFile loaded nothing.
                    table += "<tr align=center>";
                    table += "<td><h2>¡Dato loco!</h2></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    string image = "http://files.example/img/datoloco.png";
                    table += "<td><img width=90 src=\"" + image + "\" /></td>";
                    table += "</tr>";

                    // A chosen line may be empty or end with '\r', because ReadTextFile splits on
                    // '\n' only and keeps every piece.
                    string data = randomData[rnd.Next(0, randomData.Count)];

                    table += "<tr align=center>";
                    table += "<td><b>¿Sabias que?</b></td>";
                    table += "</tr>";

                    table += "<tr align=center>";
                    // The line is inserted into the HTML as is, with no escaping.
                    table += "<td>" + data + "</td>";
                    table += "</tr>";
                }

                // The closing tags close the outer cell, row and table opened in emailHTML; the
                // inner data table was already closed after the data row.
                emailHTML += table;
                emailHTML += "</td></tr></table>";

                //Enviamos el correo a cada usuario si coincide la hora
                Utils.WriteLine($"Enviando correo a " + w.relatedUser.email);
                // SendEmail's boolean result becomes emailSent, so a failed send leaves the flag
                // false and skips the database update.
                w.emailSent = SMTP.SendEmail(w.relatedUser.email, emailHTML);

                //Marcamos la jornada como informada en la BBDD
                if (w.emailSent)
                    mainWindow.mysql.UpdateWorkday(w);
            }
            else
            {
                Utils.WriteLine($"El usuario ya fue informado de esta jornada");
            }
        }

        /// <summary>
        /// Downloads url with credentials from Config.ftpPassword, decodes it as UTF-8 and appends
        /// each piece to randomData; existing entries are kept, so a second call duplicates every
        /// line.
        /// </summary>
        public void ReadTextFile(string url)
        {
            WebClient client = new WebClient();
            client.Credentials = new NetworkCredential("ftpuser@files.example", Config.ftpPassword);

            Utils.WriteLine($"Recuperando y leyendo desde " + url);
            try
            {
                // Only WebException is caught; the finally block disposes the client either way.
                byte[] bytes = client.DownloadData(url);

                string data = Encoding.UTF8.GetString(bytes);

                // A trailing newline in the file yields one empty entry at the end.
                string[] split = data.Split('\n');
                foreach (string s in split)
                {
                    randomData.Add(s);
                }
            }
            catch (WebException)
            {
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// Lists an FTP directory and returns the entry names that contain .png or .jpg, without
        /// the folder prefix.
        /// </summary>
        private List<string> ListFiles(string url)
        {
            url = url.Replace("http", "ftp");

            Utils.WriteLine($"Listando ficheros desde " + url);

            try
            {
                FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(url);
                // ListDirectory returns bare names, one per CRLF-terminated line, which is why the
                // split below uses \r\n and drops empty entries.
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                ftpRequest.Credentials = new NetworkCredential("ftpuser@files.example", Config.ftpPassword);
                FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream);
                string directoryRaw = streamReader.ReadToEnd();
                streamReader.Close();
                response.Close();

                List<string> directories = directoryRaw.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string> images = new List<string>();
                foreach (var directory in directories)
                {
                    // Uses Contains rather than EndsWith, so a name like x.png.bak also passes;
                    // matching is case-sensitive, so .PNG does not.
                    if (directory.Contains(".png") || directory.Contains(".jpg"))
                        images.Add(directory);
                }
                return images;
            }
            catch (Exception)
            {
                // Rethrows the original exception unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// Delegates to queriesForm, so the emails format durations the same way the window does.
        /// </summary>
        public string ToHoursAndMinutes(int time)
        {
            return mainWindow.queriesForm.ToHoursAndMinutes(time);
        }

        /// <summary>
        /// Replaces any old installer in the Downloads known folder, downloads the new one there,
        /// launches it and ends this process; Kill runs after Exit and ends the process in any
        /// case.
        /// </summary>
        public void UpdateApp()
        {
            // Resolved through KnownFolder, so a relocated Downloads folder is used rather than a
            // fixed path.
            string downloadFolderPath = new KnownFolder(KnownFolderType.Downloads).Path;

            //Eliminamos el fichero MSI Previo si existe
            if (File.Exists(downloadFolderPath + "/ElreRel_Update.msi"))
                File.Delete(downloadFolderPath + "/ElreRel_Update.msi");

            using (WebClient client = new WebClient())
            {
                client.DownloadFile("https://files.example/ElreRel_Update.msi", downloadFolderPath + "/ElreRel_Update.msi");
            }

            // The installer is started before shutting down, since nothing after Kill runs.
            Process.Start(downloadFolderPath + "/ElreRel_Update.msi");
            System.Windows.Forms.Application.Exit();
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Every five minutes, downloads the published version text next to the executable and
        /// shows or hides mainWindow.updateIcon depending on whether it equals Config.version; any
        /// exception is logged as a warning and the loop keeps going.
        /// </summary>
        public async Task CheckUpdates()
        {
            await Task.Delay(5000); //Give time for the app to load.

            Utils.WriteLine($"Tarea de comprobar Updates iniciada", Utils.LogType.log);
            while (true)
            {
                try
                {
                    // Directory part of the executable path, up to but not including the last
                    // backslash.
                    string exePath = System.Windows.Forms.Application.ExecutablePath.Substring(0, System.Windows.Forms.Application.ExecutablePath.LastIndexOf("\\"));
                    // A leftover installer from UpdateApp in this folder is deleted on every poll.
                    string downloadFolderPath = new KnownFolder(KnownFolderType.Downloads).Path;

                    //Eliminamos el fichero MSI Previo si existe
                    if (File.Exists(downloadFolderPath + "/ElreRel_Update.msi"))
                        File.Delete(downloadFolderPath + "/ElreRel_Update.msi");

                    using (WebClient client = new WebClient())
                    {
                        client.DownloadFile("http://files.example/version_manager.txt", exePath + "/version_manager.txt");
                    }

                    // Reached only when DownloadFile did not throw, since a failed download goes
                    // to the catch.
                    if (File.Exists(exePath + "/version_manager.txt"))
                    {
                        string versionDetected = File.ReadAllText(exePath + "/version_manager.txt");
                        // Exact, case-sensitive comparison of the whole file text, so extra
                        // whitespace or a trailing newline also counts as a different version.
                        if (versionDetected != Config.version)
                        {
                            Utils.WriteLine($"Se ha detectado una nueva version disponible", Utils.LogType.log);
                            // The balloon repeats on every five-minute poll for as long as the
                            // versions differ.
                            ShowUpdateBalloon();
                            mainWindow.updateIcon.Visibility = Visibility.Visible;
                        }
                        else
                            mainWindow.updateIcon.Visibility = Visibility.Hidden;
                    }
                    else
                        Utils.WriteLine($"No se ha podido comprobar si existen actualizaciones", Utils.LogType.warning);
                }
                catch (Exception ex)
                {
                    Utils.WriteLine($"No se ha podido comprobar si existen actualizaciones " + ex?.ToString(), Utils.LogType.warning);
                }

                await Task.Delay(300000); //Retry every 5 minutes
            }
        }

        /// <summary>
        /// Shows two balloon tips from the tray icon: first with the standard info icon, then one
        /// with the tray icon's own Icon, where false selects the small icon size.
        /// </summary>
        private void ShowUpdateBalloon()
        {
            string title = "ElreRel";
            string message = "Existe una nueva actualización";

            mainWindow.tbi.ShowBalloonTip(title, message, Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Info);

            mainWindow.tbi.ShowBalloonTip(title, message, this.mainWindow.tbi.Icon, false); //Custom message.
        }
    }
}
