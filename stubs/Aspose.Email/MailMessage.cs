// Stand-in for Aspose.Email, written from the program's calls.
// The work is handed to MimeKit (MimeMessage, TextPart, MultipartAlternative).
using System;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>An e-mail message; wraps a MimeKit MimeMessage.</summary>
    public class MailMessage
    {
        internal MimeMessage Mime { get; }

        public MailMessage() : this(new MimeMessage()) { }

        internal MailMessage(MimeMessage mime) { Mime = mime; }

        /// <summary>Parses an .eml file.</summary>
        public static MailMessage Load(string path) => new MailMessage(MimeMessage.Load(path));

        /// <summary>Writes the MIME message as .eml.</summary>
        public void Save(string path, SaveOptions options) => Mime.WriteTo(path);

        /// <summary>The Date header as local time (DateTime.Now when the message has none).</summary>
        public DateTime Date => Mime.Headers.Contains(HeaderId.Date) ? Mime.Date.LocalDateTime : DateTime.Now;

        /// <summary>Adds the view as an alternative body part.</summary>
        public void AddAlternateView(AlternateView view)
        {
            if (Mime.Body == null)
                Mime.Body = view.Part;
            else if (Mime.Body is MultipartAlternative alternative)
                alternative.Add(view.Part);
            else
                Mime.Body = new MultipartAlternative { Mime.Body, view.Part };
        }
    }

    /// <summary>How a message is saved; only .eml is supported.</summary>
    public class SaveOptions
    {
        private SaveOptions() { }

        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }

    /// <summary>An alternative body, e.g. a text/calendar invitation.</summary>
    public class AlternateView
    {
        internal TextPart Part { get; }

        /// <param name="mediaType">e.g. "text/calendar; method=REQUEST"</param>
        public AlternateView(string content, string mediaType)
        {
            var type = ContentType.Parse(mediaType);
            Part = new TextPart(type.MediaSubtype);
            foreach (var parameter in type.Parameters)
                Part.ContentType.Parameters[parameter.Name] = parameter.Value;
            Part.SetText("utf-8", content);
            Part.ContentTransferEncoding = Part.GetBestEncoding(EncodingConstraint.SevenBit);
        }
    }

    /// <summary>The page a ListMessagesByPage call asks for.</summary>
    public class PageInfo
    {
        public int PageOffset { get; set; }
        public int ItemsPerPage { get; set; }
    }
}
