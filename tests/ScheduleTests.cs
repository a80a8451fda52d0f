/*
 * Checks that Schedule.GetRequiredTime returns each weekday's own required time and zero for
 * Sunday.
 */
using System;
using Prirarix.Classes;
using Xunit;

namespace ElreRel.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void EachWorkdayGivesItsOwnRequiredTimeAndSundayNone()
        {
            // The six times after the id and name go from Monday to Saturday, and each has a
            // different value so that a swapped day fails.
            Schedule schedule = new Schedule(1, "Jornada", 1, 2, 3, 4, 5, 6);

            Assert.Equal(1, schedule.GetRequiredTime(DayOfWeek.Monday));
            Assert.Equal(2, schedule.GetRequiredTime(DayOfWeek.Tuesday));
            Assert.Equal(3, schedule.GetRequiredTime(DayOfWeek.Wednesday));
            Assert.Equal(4, schedule.GetRequiredTime(DayOfWeek.Thursday));
            Assert.Equal(5, schedule.GetRequiredTime(DayOfWeek.Friday));
            Assert.Equal(6, schedule.GetRequiredTime(DayOfWeek.Saturday));
            Assert.Equal(0, schedule.GetRequiredTime(DayOfWeek.Sunday));
        }
    }
}
