// A stand-in for the EWS Managed API and an Exchange server, keeping mailboxes in a
// folder on disk. It checks no password (a sign-in service is not rebuilt).
// A contact is stored as a vCard 3.0 ".vcf" file; see ExchangeService.cs for the store layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum PhysicalAddressKey { Home, Business, Other }

    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }

    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone,
        CompanyMainPhone, HomeFax, HomePhone, HomePhone2, Isdn, MobilePhone, OtherFax,
        OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public enum FileAsMapping { None, SurnameCommaGivenName }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
    }

    public class Contact : Item
    {
        private static readonly Dictionary<PhoneNumberKey, string> PhoneTypes = new Dictionary<PhoneNumberKey, string>
        {
            { PhoneNumberKey.HomePhone, "HOME" }, { PhoneNumberKey.HomePhone2, "HOME" },
            { PhoneNumberKey.BusinessPhone, "WORK" }, { PhoneNumberKey.BusinessPhone2, "WORK" },
            { PhoneNumberKey.MobilePhone, "CELL" }, { PhoneNumberKey.HomeFax, "HOME,FAX" },
            { PhoneNumberKey.BusinessFax, "WORK,FAX" }, { PhoneNumberKey.OtherFax, "FAX" },
            { PhoneNumberKey.Pager, "PAGER" }, { PhoneNumberKey.CarPhone, "CAR" }, { PhoneNumberKey.Isdn, "ISDN" }
        };

        public Contact(ExchangeService service) : base(service) { }

        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string Manager { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string JobTitle { get; set; }
        public string AssistantName { get; set; }
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public string Body { get; set; }
        public FileAsMapping FileAsMapping { get; set; }
        public Dictionary<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses { get; } = new Dictionary<PhysicalAddressKey, PhysicalAddressEntry>();
        public Dictionary<EmailAddressKey, EmailAddress> EmailAddresses { get; } = new Dictionary<EmailAddressKey, EmailAddress>();
        public Dictionary<PhoneNumberKey, string> PhoneNumbers { get; } = new Dictionary<PhoneNumberKey, string>();

        /// <summary>
        /// Ignores propertySet and reads only the file, filling Id, Subject (the card's FN) and
        /// MimeContent. Every contact property such as GivenName or PhoneNumbers stays empty,
        /// whereas the EWS Managed API loads the requested properties from the server.
        /// </summary>
        public static Contact Bind(ExchangeService service, ItemId id, PropertySet propertySet) => BindItem(id, new Contact(service));

        /// <summary>
        /// Writes the contact as a vCard 3.0 file with a new random name in the folder's directory,
        /// then sets Id and MimeContent from it; the EWS Managed API instead creates the contact on
        /// the server. Properties that get no vCard line here, such as FileAsMapping, are not
        /// stored.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            string fullName = string.Join(" ", new[] { GivenName, MiddleName, Surname }.Where(s => !string.IsNullOrEmpty(s)));
            StringBuilder card = new StringBuilder();
            card.Append("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            card.Append("FN:" + Escape(string.IsNullOrEmpty(DisplayName) ? fullName : DisplayName) + "\r\n");
            card.Append("N:" + Escape(Surname) + ";" + Escape(GivenName) + ";" + Escape(MiddleName) + ";;\r\n");
            AddLine(card, "NICKNAME", Escape(NickName));
            string org = Escape(CompanyName) + (string.IsNullOrEmpty(Department) ? "" : ";" + Escape(Department));
            AddLine(card, "ORG", org == "" ? null : org);
            AddLine(card, "TITLE", Escape(JobTitle));
            AddLine(card, "ROLE", Escape(Profession));
            foreach (KeyValuePair<EmailAddressKey, EmailAddress> email in EmailAddresses.OrderBy(p => p.Key))
            {
                AddLine(card, "EMAIL;TYPE=INTERNET", Escape(email.Value?.Address));
            }
            foreach (KeyValuePair<PhoneNumberKey, string> phone in PhoneNumbers.OrderBy(p => p.Key))
            {
                AddLine(card, "TEL;TYPE=" + PhoneType(phone.Key), Escape(phone.Value));
            }
            foreach (KeyValuePair<PhysicalAddressKey, PhysicalAddressEntry> address in PhysicalAddresses.OrderBy(p => p.Key))
            {
                PhysicalAddressEntry a = address.Value;
                string[] parts = a == null ? new string[0] : new[] { a.Street, a.City, a.State, a.PostalCode, a.CountryOrRegion };
                if (parts.Any(s => !string.IsNullOrEmpty(s)))
                {
                    string type = address.Key == PhysicalAddressKey.Home ? "HOME" : address.Key == PhysicalAddressKey.Business ? "WORK" : "OTHER";
                    AddLine(card, "ADR;TYPE=" + type, ";;" + string.Join(";", parts.Select(Escape)));
                }
            }
            AddLine(card, "URL", Escape(BusinessHomePage));
            AddLine(card, "NOTE", Escape(Body));
            AddLine(card, "X-MS-MANAGER", Escape(Manager));
            AddLine(card, "X-MS-ASSISTANT", Escape(AssistantName));
            AddLine(card, "X-MS-SPOUSE", Escape(SpouseName));
            AddLine(card, "X-MS-OFFICE-LOCATION", Escape(OfficeLocation));
            AddLine(card, "X-INITIALS", Escape(Initials));
            card.Append("END:VCARD\r\n");
            byte[] content = new UTF8Encoding(false).GetBytes(card.ToString());
            SaveNew(parentFolderId, ".vcf", content);
            MimeContent = new MimeContent("UTF-8", content);
        }

        private static void AddLine(StringBuilder card, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                card.Append(name + ":" + value + "\r\n");
            }
        }

        private static string Escape(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            return value.Replace("\\", "\\\\").Replace(",", "\\,").Replace(";", "\\;")
                .Replace("\r\n", "\\n").Replace("\r", "\\n").Replace("\n", "\\n");
        }

        private static string PhoneType(PhoneNumberKey key) => PhoneTypes.TryGetValue(key, out string type) ? type : "VOICE";
    }
}
