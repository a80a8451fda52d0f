/*
 * One offline-time entry from a Desktime day: lower-cased name and duration.
 */
namespace ElreRel.Clases
{
    public class DesktimeOfflineTime
    {
        public string name;
        public int duration;
    }
}
