using System;
using System.Threading.Tasks;
using static ElreRel.Clases.Utils;

namespace ElreRel.Clases.Desktime
{
    //el workweek tiene 5 dias
    public class DesktimeWorkweek
    {
        public User user;

        /// <summary>
        /// Slots start null. GetWeek gives each slot a new DesktimeWorkday before fetching it.
        /// </summary>
        public DesktimeWorkday[] workdays = new DesktimeWorkday[5];

        public async Task GetWeek(DateTime firstDayOfWeek)
        {
            // Five consecutive days from firstDayOfWeek, fetched one after another, not in
            // parallel.
            for (int i = 0; i < 5; i++)
            {
                DateTime day = firstDayOfWeek.AddDays(i);
                workdays[i] = new DesktimeWorkday();
                await Desktime_API.GetUserTimes(user, day, workdays[i]);
            }
        }
    }
}
