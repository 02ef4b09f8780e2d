// Stand-in for Aspose.Email, written from the program's calls.
// The iCalendar file is read here by hand, since no served package reads iCalendar on net48;
// the invitation it makes is handed to MimeKit as a text/calendar part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Email.Calendar
{
    /// <summary>The first VEVENT of an .ics file.</summary>
    public class Appointment
    {
        private readonly List<string> eventLines = new List<string>();     // unfolded, BEGIN/END:VEVENT excluded
        private readonly List<string> timeZoneLines = new List<string>();  // VTIMEZONE blocks, BEGIN/END included

        /// <summary>Reads the first VEVENT; throws if the file has none.</summary>
        public static Appointment Load(string path)
        {
            var a = new Appointment();
            List<string> target = null;       // where the lines of the open component go
            int depth = 0;                    // components nested inside it (e.g. VALARM)
            bool found = false;
            foreach (var raw in ContentLine.Unfold(File.ReadAllText(path)))
            {
                var line = ContentLine.Parse(raw);
                if (line == null) continue;
                string component = line.Value.Trim().ToUpperInvariant();
                if (target == null)
                {
                    if (line.Name == "BEGIN" && component == "VEVENT" && !found) { target = a.eventLines; found = true; }
                    else if (line.Name == "BEGIN" && component == "VTIMEZONE") { target = a.timeZoneLines; target.Add(raw); }
                    continue;
                }
                if (line.Name == "BEGIN") depth++;
                if (line.Name == "END" && depth-- == 0)
                {
                    if (target == a.timeZoneLines) target.Add(raw);
                    target = null;
                    depth = 0;
                    continue;
                }
                target.Add(raw);
            }
            if (!found)
                throw new FormatException("No VEVENT in " + path);
            return a;
        }

        /// <summary>A text/calendar (method=REQUEST) view holding this event as an invitation.</summary>
        public AlternateView RequestApointment()
        {
            var sb = new StringBuilder();
            sb.Append("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Aspose.Email stand-in//EN\r\nMETHOD:REQUEST\r\n");
            foreach (var line in timeZoneLines)
                sb.Append(Fold(line)).Append("\r\n");
            sb.Append("BEGIN:VEVENT\r\n");
            foreach (var line in eventLines)
                sb.Append(Fold(line)).Append("\r\n");
            sb.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return new AlternateView(sb.ToString(), "text/calendar; method=REQUEST");
        }

        /// <summary>Folds a line into pieces of at most 75 UTF-8 octets, continuations starting with a space.</summary>
        private static string Fold(string line)
        {
            var sb = new StringBuilder();
            int octets = 0;
            for (int i = 0; i < line.Length; i++)
            {
                int width = char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1;
                int size = Encoding.UTF8.GetByteCount(line.ToCharArray(i, width));
                if (octets + size > 75)
                {
                    sb.Append("\r\n ");
                    octets = 1;
                }
                sb.Append(line, i, width);
                octets += size;
                i += width - 1;
            }
            return sb.ToString();
        }
    }
}
