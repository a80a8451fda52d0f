/*
 * Holds a named schedule's required time for each weekday from Monday to Saturday. It answers the
 * requirement for a given day, or for today by the local clock.
 */
using System;
using System.Windows;

namespace Prirarix.Classes
{
    public class Schedule
    {
        /// <summary>
        /// The only constructor assigns every field, so these initial values never survive
        /// construction.
        /// </summary>
        public int idSchedule = 1;
        public string name = "";

        public int monday = 490;
        public int tuesday = 490;
        public int wednesday = 490;
        public int thursday = 490;
        public int friday = 360;
        public int saturday = 0;

        public Schedule(int id, string name, int m, int t, int w, int th, int f, int s)
        {
            this.idSchedule = id;
            this.name = name;
            this.monday = m;
            this.tuesday = t;
            this.wednesday = w;
            this.thursday = th;
            this.friday = f;
            this.saturday = s;
        }
        
        /// <summary>
        /// Sunday has no field of its own and falls to the default branch: it is no working day, so
        /// it requires no time.
        /// </summary>
        public int GetRequiredTime (DayOfWeek day)
        {
            // Example: a schedule built with f = 360 returns 360 when asked for DayOfWeek.Friday.
            switch (day)
            {
                case DayOfWeek.Monday:
                    return this.monday;

                case DayOfWeek.Tuesday:
                    return this.tuesday;

                case DayOfWeek.Wednesday:
                    return this.wednesday;

                case DayOfWeek.Thursday:
                    return this.thursday;

                case DayOfWeek.Friday:
                    return this.friday;

                case DayOfWeek.Saturday:
                    return this.saturday;

                default:
                    return 0;
            }
        }
        public int GetRequiredTimeToday()
        {
            // DateTime.Now uses the machine's local time zone, so the day changes at local
            // midnight.
            return this.GetRequiredTime(DateTime.Now.DayOfWeek);
        }
    }
}
