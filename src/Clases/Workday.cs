/*
 * One user's day of tracked times, kept as a flat row. Display Order 0 to 17 fixes each property's
 * column position, and Utils.GetProperty uses that Order to find a property by index. The _string
 * properties have no Display attribute, so that lookup never returns them.
 */
using System.ComponentModel.DataAnnotations;

namespace ElreRel.Clases
{
    public class Workday
    {
        /// <summary>
        /// This is a field, not a property, so Type.GetProperties and the lookup by index skip it.
        /// </summary>
        public User relatedUser;

        /// <summary>
        /// Orders must stay unique; with a duplicate Order the lookup would return only one of the
        /// two properties.
        /// </summary>
        [Display(Order = 0)]
        public string username { get; set; }
        [Display(Order = 1)]
        public string idWorkday { get; set; }
        [Display(Order = 2)]
        public int id_everhour { get; set; }
        [Display(Order = 3)]
        public int id_desktime { get; set; }
        [Display(Order = 4)]
        public int desktime_offline { get; set; }
        [Display(Order = 5)]
        public int atWorkTime { get; set; }
        [Display(Order = 6)]
        public int desktime_time { get; set; }
        [Display(Order = 7)]
        public int desktime_realtime { get; set; }
        [Display(Order = 8)]
        public int everhour_time { get; set; }
        [Display(Order = 9)]
        public string discord { get; set; }
        [Display(Order = 10)]
        public string datetime { get; set; }
        [Display(Order = 11)]
        public string start_time { get; set; }
        [Display(Order = 12)]
        public string end_time { get; set; }
        [Display(Order = 13)]
        public int lunch_time { get; set; }
        [Display(Order = 14)]
        public int pincho_time { get; set; }
        [Display(Order = 15)]
        public bool emailSent { get; set; }
        [Display(Order = 16)]
        public int percent { get; set; }
        [Display(Order = 17)]
        public int difference { get; set; }

        public string desktime_time_string { get; set; }
        public string desktime_realtime_string { get; set; }
        public string everhour_time_string { get; set; }
        public string pincho_time_string { get; set; }
        public string lunch_time_string { get; set; }
        public string difference_string { get; set; }

        /// <summary>
        /// Every property starts at its default: null strings, zero numbers and emailSent false.
        /// </summary>
        public Workday() { }


    }
}
