// Stand-in for XamForms.Controls.Calendar: the argument of Calendar.DateClicked.
using System;

namespace XamForms.Controls
{
    public class DateTimeEventArgs : EventArgs
    {
        public DateTime DateTime { get; set; }
    }
}
