/*
 * Groups an optional time window, a set of weekdays and a set of device numbers into one rule.
 */
using System;

namespace DataLoader
{
    public sealed class TimeRule
    {
        public DateTime? From{ get; set; }
        public DateTime? To { get; set; }
        public DayOfWeek[] Days { get; set; }
        public int[] Devices { get; set; }
    }
}
