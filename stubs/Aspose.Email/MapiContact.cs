// Stand-in for Aspose.Email, written from the program's calls.
// The vCard is read here by hand (2.1/3.0/4.0), since no served package reads vCards on net48.
using System.IO;

namespace Aspose.Email.Mapi
{
    /// <summary>A contact read from a vCard. Every string is null when absent; sub-objects are never null.</summary>
    public class MapiContact
    {
        public MapiContactName NameInfo { get; } = new MapiContactName();
        public MapiContactProfessional ProfessionalInfo { get; } = new MapiContactProfessional();
        public MapiContactPersonal PersonalInfo { get; } = new MapiContactPersonal();
        public MapiContactAddresses PhysicalAddresses { get; } = new MapiContactAddresses();
        public MapiContactElectronicAddresses ElectronicAddresses { get; } = new MapiContactElectronicAddresses();
        public MapiContactTelephones Telephones { get; } = new MapiContactTelephones();
        public string Body { get; set; }

        /// <summary>Reads the first vCard of the file, mapping only the standard properties.</summary>
        public static MapiContact FromVCard(string path)
        {
            var c = new MapiContact();
            var tel = c.Telephones;
            var mail = c.ElectronicAddresses;
            int emails = 0;
            foreach (var raw in ContentLine.Unfold(File.ReadAllText(path)))
            {
                var line = ContentLine.Parse(raw);
                if (line == null) continue;
                if (line.Name == "END" && line.Value.Trim().ToUpperInvariant() == "VCARD") break;
                var types = line.Types();
                string[] parts;
                switch (line.Name)
                {
                    case "FN": c.NameInfo.DisplayName = line.Text; break;
                    case "N":
                        parts = line.Parts();
                        c.NameInfo.Surname = Part(parts, 0);
                        c.NameInfo.GivenName = Part(parts, 1);
                        c.NameInfo.MiddleName = Part(parts, 2);
                        break;
                    case "NICKNAME": c.NameInfo.Nickname = line.Text; break;
                    case "ORG":
                        parts = line.Parts();
                        c.ProfessionalInfo.CompanyName = Part(parts, 0);
                        c.ProfessionalInfo.DepartmentName = Part(parts, 1);
                        break;
                    case "TITLE": c.ProfessionalInfo.Title = line.Text; break;
                    case "ROLE": c.ProfessionalInfo.Profession = line.Text; break;
                    case "URL": c.PersonalInfo.BusinessHomePage = line.Text; break;
                    case "NOTE": c.Body = line.Text; break;
                    case "EMAIL":
                        var email = emails == 0 ? mail.Email1 : emails == 1 ? mail.Email2 : emails == 2 ? mail.Email3 : null;
                        if (email != null) email.EmailAddress = line.Text;
                        emails++;
                        break;
                    case "ADR":
                        parts = line.Parts();
                        var adr = types.Contains("HOME") ? c.PhysicalAddresses.HomeAddress
                                : types.Contains("WORK") ? c.PhysicalAddresses.WorkAddress
                                : c.PhysicalAddresses.OtherAddress;
                        adr.Street = Part(parts, 2);
                        adr.City = Part(parts, 3);
                        adr.StateOrProvince = Part(parts, 4);
                        adr.PostalCode = Part(parts, 5);
                        adr.Country = Part(parts, 6);
                        var label = line.Param("LABEL");
                        if (label != null) adr.Address = ContentLine.Unescape(label);
                        break;
                    case "TEL":
                        string v = line.Text;
                        if (v.StartsWith("tel:")) v = v.Substring(4);   // vCard 4.0 VALUE=uri
                        if (types.Contains("FAX") && types.Contains("HOME")) mail.HomeFax.FaxNumber ??= v;
                        else if (types.Contains("FAX")) mail.BusinessFax.FaxNumber ??= v;
                        else if (types.Contains("CELL")) tel.MobileTelephoneNumber ??= v;
                        else if (types.Contains("PAGER")) tel.PagerTelephoneNumber ??= v;
                        else if (types.Contains("CAR")) tel.CarTelephoneNumber ??= v;
                        else if (types.Contains("ISDN")) tel.IsdnNumber ??= v;
                        else if (types.Contains("HOME"))
                        {
                            if (tel.HomeTelephoneNumber == null) tel.HomeTelephoneNumber = v;
                            else tel.Home2TelephoneNumber ??= v;
                        }
                        else if (types.Contains("WORK"))
                        {
                            if (tel.BusinessTelephoneNumber == null) tel.BusinessTelephoneNumber = v;
                            else tel.Business2TelephoneNumber ??= v;
                        }
                        else if (types.Contains("PREF")) tel.PrimaryTelephoneNumber ??= v;
                        else tel.OtherTelephoneNumber ??= v;
                        break;
                }
            }
            foreach (var email in new[] { mail.Email1, mail.Email2, mail.Email3 })
                if (email.EmailAddress != null) email.DisplayName = c.NameInfo.DisplayName;
            return c;
        }

        private static string Part(string[] parts, int index) =>
            index < parts.Length && parts[index].Length > 0 ? parts[index] : null;
    }

    public class MapiContactName
    {
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string Nickname { get; set; }
    }

    public class MapiContactProfessional
    {
        public string CompanyName { get; set; }
        public string DepartmentName { get; set; }
        public string ManagerName { get; set; }
        public string OfficeLocation { get; set; }
        public string Profession { get; set; }
        public string Title { get; set; }
        public string Assistant { get; set; }
    }

    public class MapiContactPersonal
    {
        public string BusinessHomePage { get; set; }
        public string SpouseName { get; set; }
    }

    public class MapiContactAddresses
    {
        public MapiContactAddress HomeAddress { get; } = new MapiContactAddress();
        public MapiContactAddress WorkAddress { get; } = new MapiContactAddress();
        public MapiContactAddress OtherAddress { get; } = new MapiContactAddress();
    }

    public class MapiContactAddress
    {
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string StateOrProvince { get; set; }
        public string Street { get; set; }
    }

    public class MapiContactElectronicAddresses
    {
        public MapiContactEmail Email1 { get; } = new MapiContactEmail();
        public MapiContactEmail Email2 { get; } = new MapiContactEmail();
        public MapiContactEmail Email3 { get; } = new MapiContactEmail();
        public MapiContactFax HomeFax { get; } = new MapiContactFax();
        public MapiContactFax BusinessFax { get; } = new MapiContactFax();
    }

    public class MapiContactEmail
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }

    public class MapiContactFax
    {
        public string FaxNumber { get; set; }
    }

    public class MapiContactTelephones
    {
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IsdnNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TelexNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }
}
