/*
 * Extension methods that find the first or last day of a date's month, or of a given weekday
 * within it. Only days are added, so the time of day is kept.
 */
using System;

namespace FixDSN_Maladie_doublee.Utilities
{
  public static class DateTimeExtensions
  {
    /// <summary>
    /// For example, 17 March adds -16 days and gives 1 March.
    /// </summary>
    public static DateTime First(this DateTime current) => current.AddDays(1 - current.Day);

    public static DateTime First(this DateTime current, DayOfWeek dayOfWeek)
    {
      var firstDayOfMonth = current.First();
      // For example, if the 1st is a Wednesday and Monday is asked for, Next moves to Monday the
      // 6th.
      if (firstDayOfMonth.DayOfWeek != dayOfWeek)
        firstDayOfMonth = firstDayOfMonth.Next(dayOfWeek);
      return firstDayOfMonth;
    }

    public static DateTime Last(this DateTime current)
    {
      int daysInThisMonth = DateTime.DaysInMonth(current.Year, current.Month);
      return current.First().AddDays(daysInThisMonth - 1);
    }

    public static DateTime Last(this DateTime current, DayOfWeek dayOfWeek)
    {
      var lastDayOfMonth = current.Last();
      // For example, if the last day is a Saturday (6) and Friday (5) is wanted, (6-5+7)%7 gives
      // 1, so it steps one day back.
      lastDayOfMonth = lastDayOfMonth.AddDays((((int)lastDayOfMonth.DayOfWeek - (int)dayOfWeek + 7) % 7) * -1);

      return lastDayOfMonth;
    }

    public static DateTime Next(this DateTime current, DayOfWeek dayOfWeek)
    {
      int offsetDays = dayOfWeek - current.DayOfWeek;
      // Asking for the same weekday gives 7, so Next always moves forward by one to seven days.
      if (offsetDays <= 0)
        offsetDays += 7;
      return current.AddDays(offsetDays);
    }
  }
}
