/*
 * Holds AppointmentShallow summaries as an ordinary list, plus two UTC bounds that callers set and
 * read; adding items checks nothing against these bounds.
 */
using System;
using System.Collections.Generic;
using Domino;
using log4net;

namespace SyviVan
{
    public class AppointmentShallows : List<AppointmentShallow>
    {
        protected static readonly ILog log = LogManager.GetLogger("AppointmentShallows");
        /// <summary>
        /// Both bounds stay DateTime.MinValue until assigned, because the constructor sets neither.
        /// </summary>
        private DateTime utcRecurStartTime;
        private DateTime utcRecurEndTime;
        public AppointmentShallows() { }
        public DateTime UtcRecurStartTime
        {
            get { return utcRecurStartTime; }
            set { utcRecurStartTime = value; }
        }
        public DateTime UtcRecurEndTime
        {
            get { return utcRecurEndTime; }
            set { utcRecurEndTime = value; }
        }

    }
}
