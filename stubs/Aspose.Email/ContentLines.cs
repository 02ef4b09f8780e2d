// Stand-in for Aspose.Email, written from the program's calls.
// vCard and iCalendar are read here by hand, since no served package reads them on net48.
using System;
using System.Collections.Generic;
using System.Text;

namespace Aspose.Email
{
    /// <summary>One "name;params:value" line of a vCard or iCalendar file.</summary>
    internal sealed class ContentLine
    {
        public string Name;                                   // upper case, group prefix stripped
        public List<(string Key, string Value)> Params = new List<(string, string)>();
        public string Value;                                  // raw (still escaped)

        /// <summary>Splits text into lines, joining continuation lines (starting with space or tab).</summary>
        public static List<string> Unfold(string text)
        {
            var lines = new List<string>();
            foreach (var line in text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if ((line.StartsWith(" ") || line.StartsWith("\t")) && lines.Count > 0)
                    lines[lines.Count - 1] += line.Substring(1);
                else if (line.Length > 0)
                    lines.Add(line);
            }
            return lines;
        }

        public static ContentLine Parse(string line)
        {
            int colon = -1;
            bool quoted = false;
            for (int i = 0; i < line.Length && colon < 0; i++)
            {
                if (line[i] == '"') quoted = !quoted;
                else if (line[i] == ':' && !quoted) colon = i;
            }
            if (colon < 0)
                return null;

            var head = SplitUnquoted(line.Substring(0, colon), ';');
            var result = new ContentLine { Value = line.Substring(colon + 1) };
            result.Name = head[0].Substring(head[0].LastIndexOf('.') + 1).Trim().ToUpperInvariant();
            for (int i = 1; i < head.Count; i++)
            {
                int eq = head[i].IndexOf('=');
                if (eq < 0)                                  // vCard 2.1 bare parameter, e.g. ;HOME;FAX
                    result.Params.Add(("TYPE", head[i].Trim()));
                else
                    result.Params.Add((head[i].Substring(0, eq).Trim().ToUpperInvariant(), head[i].Substring(eq + 1).Trim().Trim('"')));
            }
            return result;
        }

        public string Param(string key) => Params.Find(p => p.Key == key).Value;

        /// <summary>The TYPE values in upper case, however given (TYPE=a,b / TYPE=a;TYPE=b / ;A;B), plus PREF.</summary>
        public HashSet<string> Types()
        {
            var types = new HashSet<string>();
            foreach (var (key, value) in Params)
            {
                if (key == "PREF")
                    types.Add("PREF");
                else if (key == "TYPE")
                    foreach (var t in value.Split(','))
                        types.Add(t.Trim().Trim('"').ToUpperInvariant());
            }
            return types;
        }

        public string Text => Unescape(Value);

        /// <summary>The value split on unescaped ';', each part unescaped.</summary>
        public string[] Parts()
        {
            var parts = new List<string>();
            int start = 0;
            for (int i = 0; i < Value.Length; i++)
            {
                if (Value[i] == '\\') i++;
                else if (Value[i] == ';')
                {
                    parts.Add(Unescape(Value.Substring(start, i - start)));
                    start = i + 1;
                }
            }
            parts.Add(Unescape(Value.Substring(start)));
            return parts.ToArray();
        }

        public static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' || c == 'N' ? Environment.NewLine : c.ToString());
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        private static List<string> SplitUnquoted(string s, char separator)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in s)
            {
                if (c == '"') quoted = !quoted;
                if (c == separator && !quoted) { parts.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts;
        }
    }
}
