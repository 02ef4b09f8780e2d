// A stand-in for the EWS Managed API and an Exchange server, keeping mailboxes in a
// folder on disk. It checks no password (a sign-in service is not rebuilt).
// Items are files holding their MIME content; see ExchangeService.cs for the store layout.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum MapiPropertyType { Integer, SystemTime }

    public class PropertyDefinition
    {
        internal PropertyDefinition(string name) => Name = name;

        internal string Name { get; }
    }

    public static class ItemSchema
    {
        public static readonly PropertyDefinition MimeContent = new PropertyDefinition("MimeContent");
    }

    public class PropertySet
    {
        // Bind always reads the whole item, so the requested properties are not kept.
        public PropertySet(params PropertyDefinition[] properties)
        {
        }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type) => Tag = tag;

        internal int Tag { get; }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; set; }
        public byte[] Content { get; set; }
    }

    public class ItemId
    {
        internal ItemId(string filePath) => FilePath = filePath;

        internal string FilePath { get; }

        public override string ToString() => FilePath;
    }

    public class Item
    {
        internal Item(ExchangeService service) => Service = service;

        internal ExchangeService Service { get; }
        public ItemId Id { get; internal set; }
        public string Subject { get; set; }
        public MimeContent MimeContent { get; set; }

        internal static Item Load(ExchangeService service, string path) => new Item(service) { Id = new ItemId(path), Subject = ReadSubject(path) };

        internal static TItem BindItem<TItem>(ItemId id, TItem item)
            where TItem : Item
        {
            item.Id = id;
            item.Subject = ReadSubject(id.FilePath);
            item.MimeContent = new MimeContent("UTF-8", File.ReadAllBytes(id.FilePath));
            return item;
        }

        internal string SaveNew(FolderId parentFolderId, string extension, byte[] content)
        {
            string path = Path.Combine(parentFolderId.Resolve(Service), Guid.NewGuid().ToString() + extension);
            File.WriteAllBytes(path, content);
            Id = new ItemId(path);
            return path;
        }

        // The first "Subject:" header of an .eml, "SUMMARY" of an .ics or "FN" of a .vcf,
        // with folded continuation lines joined; null when there is none.
        internal static string ReadSubject(string path)
        {
            string extension = Path.GetExtension(path).ToLowerInvariant();
            bool mail = extension != ".vcf" && extension != ".ics";
            string key = extension == ".vcf" ? "FN" : extension == ".ics" ? "SUMMARY" : "Subject";
            string value = null;
            foreach (string line in File.ReadLines(path))
            {
                if (value != null)
                {
                    if (line.StartsWith(" ") || line.StartsWith("\t"))
                    {
                        value += mail ? line : line.Substring(1);
                        continue;
                    }
                    break;
                }
                if (mail && line.Length == 0)
                {
                    break;
                }
                if (line.Length > key.Length && line.StartsWith(key, StringComparison.OrdinalIgnoreCase)
                    && (line[key.Length] == ':' || line[key.Length] == ';'))
                {
                    value = line.Substring(line.IndexOf(':') + 1);
                }
            }
            return value?.Trim();
        }
    }

    public class EmailMessage : Item
    {
        private const int DeliveryTimeTag = 0x0E06;
        private readonly Dictionary<int, object> extendedProperties = new Dictionary<int, object>();

        public EmailMessage(ExchangeService service) : base(service) { }

        public static EmailMessage Bind(ExchangeService service, ItemId id, PropertySet propertySet) => BindItem(id, new EmailMessage(service));

        public void SetExtendedProperty(ExtendedPropertyDefinition def, object value)
        {
            extendedProperties[def.Tag] = value;
        }

        /// <summary>
        /// Writes MimeContent.Content as a new .eml file and applies only the delivery-time
        /// extended property, as the file's last-write time. Other extended properties set on the
        /// message are kept in memory and lost. The EWS Managed API instead creates the message on
        /// the server with all its set properties.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            string path = SaveNew(parentFolderId, ".eml", MimeContent.Content);
            if (extendedProperties.TryGetValue(DeliveryTimeTag, out object value) && value is DateTime time)
            {
                if (time.Kind == DateTimeKind.Utc)
                {
                    File.SetLastWriteTimeUtc(path, time);
                }
                else
                {
                    File.SetLastWriteTime(path, time);
                }
            }
        }
    }

    public class Appointment : Item
    {
        /// <summary>
        /// Private here, so an appointment can only come from Bind; the EWS Managed API has a
        /// public constructor that takes the service.
        /// </summary>
        private Appointment(ExchangeService service) : base(service) { }

        public static Appointment Bind(ExchangeService service, ItemId id, PropertySet propertySet) => BindItem(id, new Appointment(service));
    }

    public class Task : Item
    {
        /// <summary>
        /// Private, like Appointment's here; in the EWS Managed API a task can be created with new
        /// Task(service).
        /// </summary>
        private Task(ExchangeService service) : base(service) { }

        public static Task Bind(ExchangeService service, ItemId id, PropertySet propertySet) => BindItem(id, new Task(service));
    }
}
