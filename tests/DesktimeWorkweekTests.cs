/*
 * Checks that DesktimeWorkweek.GetWeek makes one request per day for five days from the Monday it
 * is given, sends the user's API key, and fills each DesktimeWorkday from the JSON answer.
 * DeskTime requests go to an HttpListener on loopback, which records each request's key and date
 * and answers with numbers built from the requested day, so each day's values can be checked
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ElreRel.Clases;
using ElreRel.Clases.Desktime;
using Xunit;

namespace ElreRel.Tests
{
    public class DesktimeWorkweekTests
    {
        /// <summary>
        /// Hands the program's requests for the DeskTime API to the listener on this machine.
        /// </summary>
        private class LocalDesktime : IWebRequestCreate
        {
            /// <summary>
            /// Set by the test once a free port is found; read by Create for every request.
            /// </summary>
            public int port;

            public WebRequest Create(Uri uri)
            {
                // Only the scheme, host and port change; the path and query, with apiKey and date,
                // reach the listener as sent.
                return WebRequest.CreateHttp("http://127.0.0.1:" + port + uri.PathAndQuery);
            }
        }

        private static readonly LocalDesktime desktime = new LocalDesktime();

        static DesktimeWorkweekTests()
        {
            // RegisterPrefix applies to the whole process, so every WebRequest.Create for a
            // DeskTime address in these tests goes through LocalDesktime.
            WebRequest.RegisterPrefix("https://desktime.com/", desktime);
        }

        /// <summary>
        /// The day's answer: the numbers grow with the day of the month, so each day has its own.
        /// </summary>
        private static string Answer(DateTime date)
        {
            int d = date.Day;
            // The minute digit is the day modulo 10, so the seventh gives 09:07:00 and the
            // eleventh 09:01:00.
            string arrived = date.ToString("yyyy-MM-dd") + " 09:0" + (d % 10) + ":00";
            string left = date.ToString("yyyy-MM-dd") + " 17:0" + (d % 10) + ":00";
            return "{\"desktimeTime\": " + (20000 + d) + ", \"atWorkTime\": " + (30000 + d) +
                ", \"arrived\": \"" + arrived + "\", \"left\": \"" + left + "\", \"apps\": {" +
                "\"1\": {\"code.exe\": {\"name\": \"Code\", \"duration\": 9000}}," +
                "\"0\": {\"Comida (offline time)\": {\"name\": \"Comida (offline time)\", \"duration\": " + (1800 + d) + "}," +
                "\"Pincho (offline time)\": {\"name\": \"Pincho (offline time)\", \"duration\": " + (600 + d) + "}}}}";
        }

        [Fact]
        public async Task GetWeekFetchesFiveDaysAndSubtractsTheirOfflineTime()
        {
            // Port 0 lets the system pick a free port, and the probe is stopped to release it
            // before HttpListener binds it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            desktime.port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + desktime.port + "/");
            listener.Start();
            List<string> keys = new List<string>();
            List<string> dates = new List<string>();
            Task server = Task.Run(() =>
            {
                // Exactly five requests are answered, one per weekday.
                for (int i = 0; i < 5; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    keys.Add(context.Request.QueryString["apiKey"]);
                    dates.Add(context.Request.QueryString["date"]);
                    byte[] body = Encoding.UTF8.GetBytes(Answer(DateTime.Parse(dates[i])));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            DesktimeWorkweek week = new DesktimeWorkweek();
            week.user = new User { desktime_APIKey = "clave-123" };
            DateTime monday = new DateTime(2026, 12, 7);
            try
            {
                await week.GetWeek(monday);
                await server;
            }
            finally
            {
                listener.Stop();
            }

            Assert.Equal(new[] { "2026-12-07", "2026-12-08", "2026-12-09", "2026-12-10", "2026-12-11" }, dates);
            Assert.All(keys, key => Assert.Equal("clave-123", key));
            for (int i = 0; i < 5; i++)
            {
                DesktimeWorkday day = week.workdays[i];
                int d = 7 + i;
                Assert.Equal(20000 + d, day.desktimeTime);
                Assert.Equal(30000 + d, day.atWorkTime);
                Assert.Equal("2026-12-" + d.ToString("00") + " 09:0" + (d % 10) + ":00", day.startTime);
                Assert.Equal("2026-12-" + d.ToString("00") + " 17:0" + (d % 10) + ":00", day.endTime);
                // Only apps under key 0 count as offline times, and their names are lowercased;
                // Code under key 1 is left out.
                Assert.Equal(new[] { "comida (offline time)", "pincho (offline time)" }, day.offlineTimes.ConvertAll(o => o.name));
                // For day 7: (1800 + 7) + (600 + 7) = 2414.
                Assert.Equal(2400 + 2 * d, day.totalOffline);
                // Real time is atWorkTime minus offline time: 30007 - 2414 = 27593 for day 7.
                Assert.Equal(30000 + d - (2400 + 2 * d), day.realDesktimeTime);
            }
        }
    }
}
