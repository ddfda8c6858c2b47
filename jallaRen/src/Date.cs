using System;

namespace jallaRen
{
    /// <summary>
    /// A calendar day: the date part of a DateTime, without the time of day.
    /// </summary>
    public class Date
    {
        public DateTime mDay { get; private set; }

        public Date(DateTime dt)
        {
            mDay = dt.Date;
        }
    }
}
