/*
 * Adds a ToDate extension that wraps a DateTime in a Date.
 */
using System;

namespace jallaRen
{
    public static class DateTimeExtensions
    {
        public static Date ToDate(this DateTime dt)
        {
            return new Date(dt);
        }
    }
}
