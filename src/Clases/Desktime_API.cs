/*
 * Fetches one user's Desktime data for one date over HTTP and fills a DesktimeWorkday that the
 * caller supplies. It reads the day totals and the arrival and leaving times, walks the apps data
 * to add up offline-time entries, then derives real time as time at work minus offline time.
 * Failures are logged and swallowed, so the caller gets back whatever fields were set before the
 * error and cannot tell from the returned Task that anything failed.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ElreRel.Clases
{
    class Desktime_API
    {
        public static async Task GetUserTimes(User user, DateTime date, DesktimeWorkday dayData)
        {

            // Only these three totals are reset; offlineTimes is not cleared, so reusing one
            // dayData appends new entries after the old ones.
            dayData.totalOffline = 0;
            dayData.pinchoTime = 0;
            dayData.lunchTime = 0;

            string html = string.Empty;


            try
            {
                // The API key and the date, formatted as yyyy-MM-dd, travel in the query string;
                // the request is a plain synchronous GET even though the method is async.
                string url = @"https://desktime.com/api/v2/json/employee/apps?apiKey=" + user.desktime_APIKey + "&date=" + date.ToString("yyyy-MM-dd");

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.ContentType = "application/json";

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            html = reader.ReadToEnd();
                        }
                    }
                }


                JObject json = JObject.Parse(html);

                // int.Parse throws if a field is missing or not whole, which lands in the outer
                // catch and skips everything after it.
                dayData.desktimeTime = int.Parse(json["desktimeTime"].ToString());
                dayData.atWorkTime = int.Parse(json["atWorkTime"].ToString());

                dayData.startTime = json["arrived"].ToString();
                dayData.endTime = json["left"].ToString();


                // Walks three levels below "apps" to reach individual app tokens.
                foreach (JToken jsonGroup in json["apps"])
                {
                    foreach (JToken jsonSection in jsonGroup)
                    {
                        // Each app has its own try, so a token missing name or duration is skipped
                        // without stopping the rest; entries already added from that token stay
                        // counted.
                        foreach (JToken jsonApp in jsonSection)
                        {
                            // ESTO ES PARA CONTABILIZAR EL TIEMPO OFFLINE
                            try
                            {
                                // Si se trata de tiempo offline
                                if (jsonApp.ToString().Contains("(offline time)"))
                                {
                                    // Recorremos cada parte del json de la app (Nombre, id, duración...)
                                    foreach (JToken values in jsonApp)
                                    {
                                        // Cread y llenar un vector con los datos offline del día
                                        DesktimeOfflineTime offlineTime = new DesktimeOfflineTime();

                                        // Each child of a matching app token is read as its own
                                        // entry with a name and a duration.
                                        offlineTime.name = values.Value<string>("name").ToLower();
                                        offlineTime.duration = int.Parse(values.Value<string>("duration"));

                                        dayData.offlineTimes.Add(offlineTime);
                                        dayData.totalOffline += offlineTime.duration;
                                    }
                                }
                            }
                            catch (Exception ex) { }
                        }
                    }
                }


                // Example: atWorkTime 28800 with offline entries summing to 1800 gives
                // realDesktimeTime 27000.
                dayData.realDesktimeTime = dayData.atWorkTime - dayData.totalOffline;

                // A half-second pause before returning, once per successful call.
                await Task.Delay(500);
            }
            catch (Exception ex)
            {
                // Only a fixed message is logged; the exception itself is not written.
                Utils.WriteLine("Exception producida Desktime");
            }
        }

    }
}
