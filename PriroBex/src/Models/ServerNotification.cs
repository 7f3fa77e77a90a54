/*
 * Holds one server notification and turns its raw fields into text for display: a short preview, a
 * full body, day and month labels, and a Vietnamese relative-time label. Content counts as HTML
 * when it contains a closing-tag marker. HTML bodies are wrapped in a page template and previewed
 * by their name, while plain text is cut to a word preview. Each date property parses the time
 * field with one fixed invariant-culture pattern, and the relative label compares that moment with
 * the current clock.
 */
using System;
using System.Linq;

namespace PriroBex.Models
{
    public class ServerNotification
    {
        /// <summary>
        /// Full HTML page with a styled card. In Content, the notification body replaces the
        /// CONTENT_BODY marker inside the card.
        /// </summary>
        public static readonly string HTML_TEMPLATE = "<html><head><meta http-equiv='X-UA-Compatible' content='IE=10'><meta http-equiv='Content-Type' content='text/html;charset=UTF-8'><link rel=\"stylesheet\" href=\"https://maxcdn.bootstrapcdn.com/bootstrap/4.0.0/css/bootstrap.min.css\" integrity=\"sha384-Gn5384xqQ1aoWXA+058RXPxPg6fy4IWvTNh0E263XmFcJlSAwiGgFAW/dAiS6JXm\" crossorigin=\"anonymous\"><style>" + "\t.card{" + "\t\tbox-shadow: 0 2px 2px rgba(0,0,0,.05);" + "\t\tmargin: 0 auto;" + "\t\tmargin-bottom: 2.143rem;" + "\t\tborder: none;" + "\t\tpadding: 60px 80px;" + "\t\tmax-width: 8.27in;" + "\t}   img{       max-width: 90% !important;   }</style></head><body style='background: #f1f4f5;color:#777;font-family: \"Open Sans\", Arial, sans-serif;'><div class='container-fluid' style='padding: 30px;min-height: 100%;'>   <div class='card'>CONTENT_BODY   </div></div><script src='https://code.jquery.com/jquery-3.2.1.slim.min.js' integrity='sha384-KJ3o2DKtIkvYIK3UENzmM7KCkRr/rE9/Qpg6aAZGJwFDMVNA/GpGFF93hXpG5KkN' crossorigin='anonymous'></script><script src='https://cdnjs.cloudflare.com/ajax/libs/popper.js/1.12.9/umd/popper.min.js' integrity='sha384-ApNbgh9B+Y1QKtv3Rn7W3mgPxhU9K/ScQsAP7hUibX39j7fakFPskvXusvfa0b4Q' crossorigin='anonymous'></script><script src = 'https://maxcdn.bootstrapcdn.com/bootstrap/4.0.0/js/bootstrap.min.js' integrity='sha384-JZR6Spejh4U02d8jOt6vLEHfe/JQGiRRSQQxSfFWpi1MquVdAyjUar5+76PVCmYl' crossorigin='anonymous'></script></body></html>";

        /// <summary>
        /// Expected layout of the time field: year first, 24-hour clock, seconds included. Any
        /// other layout fails to parse.
        /// </summary>
        private static readonly string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public string id
        {
            get; set;
        }

        public string name
        {
            get; set;
        }

        public string content
        {
            get; set;
        }

        public string place
        {
            get; set;
        }

        public string time
        {
            get; set;
        }

        public bool IsHtml()
        {
            // Any content containing "</" is treated as HTML, including plain text that happens to
            // contain those two characters.
            return !string.IsNullOrEmpty(content) && content.Contains("</");
        }

        public string Description
        {
            get
            {
                if (string.IsNullOrEmpty(content))
                {
                    return "";
                }
                if (IsHtml())
                {
                    return name + "...";
                }
                // Words are split on single spaces only. With more than 15 pieces, the first 14
                // are kept, each followed by a space, then "...". For example, 20 words become 14
                // words plus "...", while exactly 15 words stay whole.
                var array = content.Split(' ');
                string results = content;
                if (array.Count() > 15)
                {
                    results = "";
                    for (int i = 0; i < 14; i++)
                    {
                        results += array[i] + " ";
                    }
                    results += "...";
                }
                return results;
            }
        }

        public string Content
        {
            get
            {
                if (IsHtml())
                {
                    // Only HTML is wrapped; plain text is returned unchanged.
                    return HTML_TEMPLATE.Replace("CONTENT_BODY", content);
                }
                return content;
            }
        }

        public string DateText
        {
            get
            {
                DateTime val = DateTime.Now;
                // When parsing fails, TryParseExact sets val to DateTime.MinValue, so the day
                // reads "01" rather than today's day.
                DateTime.TryParseExact(time, TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out val);
                return val.ToString("dd");
            }
        }

        public string MonthText
        {
            get
            {
                DateTime val = DateTime.Now;
                // Same parse as DateText, so a failed parse yields "01-0001".
                DateTime.TryParseExact(time, TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out val);
                return val.ToString("MM-yyyy");
            }
        }

        public string TimeText
        {
            get
            {
                DateTime val = DateTime.Now;
                // A failed or null time leaves val at DateTime.MinValue, which GetTimeStamp turns
                // into an empty string.
                DateTime.TryParseExact(time, TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out val);
                return GetTimeStamp(val);
            }
        }

        /// <summary>
        /// Picks a label from the seconds since time: under 60 means just now, under 120 about one
        /// minute, under 2700 (45 minutes) whole minutes, under 5400 about one hour, under a day
        /// whole hours, under two days yesterday, under 30 days whole days, under 360 days months,
        /// and beyond that years. For example, 3 hours ago gives 10800 seconds, so the hours branch
        /// returns 3 with the hours suffix.
        /// </summary>
        private string GetTimeStamp(DateTime time)
        {
            DateTime baseDateTime = DateTime.MinValue;
            // Times in the future get no label.
            if (time.CompareTo(DateTime.Now) > 0)
            {
                return "";
            }
            // MinValue marks an unparsed time, so it gets no label either.
            if (baseDateTime.CompareTo(time) == 0)
            {
                return "";
            }
            TimeSpan ts = DateTime.Now - time;
            double secDiff = ts.TotalSeconds;
            if (secDiff < 0.0)
            {
                return "not yet";
            }
            if (secDiff < 60.0)
            {
                return "Vừa xong";
            }
            if (secDiff < 120.0)
            {
                return "Khoảng 1 phút trước";
            }
            if (secDiff < 2700.0)
            {
                ts = DateTime.Now - time;
                return Convert.ToInt32(Math.Floor(ts.TotalMinutes)) + " phút trước";
            }
            if (secDiff < 5400.0)
            {
                return "Khoảng 1 giờ trước";
            }
            if (secDiff < 86400.0)
            {
                ts = DateTime.Now - time;
                return Convert.ToInt32(Math.Floor(ts.TotalHours)) + " giờ trước";
            }
            if (secDiff < 172800.0)
            {
                return "Hôm qua";
            }
            if (secDiff < 2592000.0)
            {
                ts = DateTime.Now - time;
                return Convert.ToInt32(Math.Floor(ts.TotalDays)) + " ngày trước";
            }
            if (secDiff < 31104000.0)
            {
                ts = DateTime.Now - time;
                // Months are counted in 30-day blocks. 45 days gives 1.5, floored to 1, which
                // falls to the about-one-month text; 75 days gives 2.
                int month = Convert.ToInt32(Math.Floor(ts.TotalDays / 30.0));
                if (month > 1)
                {
                    return month + " tháng trước";
                }
                return "Khoảng 1 tháng trước";
            }
            else
            {
                ts = DateTime.Now - time;
                // Years are counted in 365-day blocks, so 400 days floors to 1 and shows the
                // about-one-year text, while 800 days shows 2.
                int year = Convert.ToInt32(Math.Floor(ts.TotalDays / 365.0));
                if (year > 1)
                {
                    return year + " năm trước";
                }
                return "Khoảng 1 năm trước";
            }
        }
    }
}
