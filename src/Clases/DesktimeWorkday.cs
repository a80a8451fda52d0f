/*
 * Day totals, arrival and leaving times, and offline entries collected while reading one Desktime
 * day.
 */
using System.Collections.Generic;

namespace ElreRel.Clases
{
    public class DesktimeWorkday
    {
        public int totalOffline, pinchoTime, lunchTime, desktimeTime, atWorkTime;

        public string startTime, endTime;


        public int realDesktimeTime;
        public List<DesktimeOfflineTime> offlineTimes = new List<DesktimeOfflineTime>();
    }
}
