/*
 * Turns a date into a short relative label, falling back to month and day once a day has passed.
 */
using System;

namespace QuariTro.XPlatform
{
    public static class Functions
    {
        public static string ConvertDateTimeToTimeAgo(DateTime yourDate)
        {
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - yourDate.Ticks);
            // Math.Abs gives a future date the same label as a past date the same distance away.
            double delta = Math.Abs(ts.TotalSeconds);

            if (delta < 60)
            {
                return "à l'instant";
            }   
            if (delta < 120)
            {
                return "1 min";
            } 
            if (delta < 2700)
            {
                // Below 45 minutes the minutes component is shown, so 1800 seconds gives "30
                // mins".
                return (Math.Abs(ts.Minutes)).ToString() + " mins";
            }   
            if (delta < 5400)
            {
                return "1 hr";
            }   
            if (delta < 86400)
            {
                return (Math.Abs(ts.Hours).ToString() + " hrs");
            } 
            else
            {
                // From 86400 seconds on, the label is the abbreviated month and two-digit day in
                // the current culture.
                return yourDate.ToString("MMM dd");
            }
        }
    }
}
