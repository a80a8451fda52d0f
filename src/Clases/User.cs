/*
 * Holds one person's record: name, email, two numeric IDs, two API key strings, a version, and a
 * schedule with its number.
 */
namespace ElreRel.Clases
{
    using Prirarix.Classes;
    public class User
    {
        public string name;
        public int id_everhour, id_desktime;
        public string email;
        public string desktime_APIKey, everhour_APIKey;
        public int version;
        public int schedule_number;
        public Schedule schedule;

        /// <summary>
        /// Returns only the name, so a null name gives null.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
