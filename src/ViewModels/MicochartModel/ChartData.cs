using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BriteNo.Models;

namespace BriteNo.ViewModels.MicochartModel
{
    /// <summary>Builds the career page's graphs from the balance per day.</summary>
    public static class ChartData
    {
        /// <summary>
        /// The days a report's graph shows: for the day ("D") and last-7-days ("L") reports the days strictly between
        /// startDay and endDay; for the month report ("M") the days from the 1st of the month of the day before endDay
        /// to that day.
        /// </summary>
        public static List<DateTime> GraphDays(string reportType, DateTime startDay, DateTime endDay)
        {
            DateTime last = endDay.Date.AddDays(-1);
            DateTime first = reportType == "M" ? new DateTime(last.Year, last.Month, 1) : startDay.Date.AddDays(1);
            var days = new List<DateTime>();
            for (DateTime day = first; day <= last; day = day.AddDays(1))
                days.Add(day);
            return days;
        }

        /// <summary>One graph with a bar per day of the report (GraphDays): the day of the month and that day's balance (0 without games).</summary>
        public static List<GraphChart> GetGraphData(List<CareerGraphData> graphData, string reportType, DateTime startDay, DateTime endDay)
        {
            try
            {
                var chart = new GraphChart();
                foreach (DateTime day in GraphDays(reportType, startDay, endDay))
                {
                    double balance = (graphData ?? new List<CareerGraphData>()).Where(x => x.GameDate.Date == day).Sum(x => x.Balance);
                    chart.Entries.Add(new KeyValuePair<string, double>(day.Day.ToString(CultureInfo.InvariantCulture), balance));
                }
                return new List<GraphChart> { chart };
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error ChartData-GetGraphData " + ex.Message);
                return null;
            }
        }
    }
}
