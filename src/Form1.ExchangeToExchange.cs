using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using Folder = Microsoft.Exchange.WebServices.Data.Folder;
using Item = Microsoft.Exchange.WebServices.Data.Item;
using Task = Microsoft.Exchange.WebServices.Data.Task;
using MailMessage = Aspose.Email.MailMessage;
using MapiContact = Aspose.Email.Mapi.MapiContact;

namespace EWS2EWSMigrations
{
    public partial class Form1 : Form
    {
        #region Methods

        /// <summary>
        /// Recursively copies each folder in the list, and its subfolders, into the matching path
        /// under targetMailbox. Folder paths are built by joining display names onto parentPath.
        /// </summary>
        private void ProcessFolderTree(FindFoldersResults folders, string parentPath, string targetMailbox)
        {
            foreach (Folder folder in folders)
            {
                try
                {
                    string folderName = folder.DisplayName;
                    string folderPath = Path.Combine(parentPath, folderName);

                    // Child folders are walked and migrated before this folder's own destination
                    // is resolved and its items copied, so the tree is processed depth-first with
                    // children first.
                    if (folder.ChildFolderCount > 0)
                    {
                        // A view of int.MaxValue asks for every child folder in one call rather
                        // than paging.
                        FindFoldersResults childFolders = source_exchange_client.FindFolders(folder.Id, new
                            FolderView(int.MaxValue));
                        ProcessFolderTree(childFolders, folderPath, targetMailbox);
                    }

                    // The destination folder is resolved even for folders with no items or with
                    // migration switched off, so the folder structure is copied in full.
                    Folder destinationFolder = GetOrCreateDestinationFolder(folderPath, folder.FolderClass, targetMailbox);

                    // The controls must be touched on the UI thread. Off that thread the update is
                    // marshalled through Invoke, otherwise it runs directly. Both branches must
                    // stay identical.
                    if (startButton.InvokeRequired)
                    {
                        startButton.Invoke((MethodInvoker)delegate
                        {
                            folderListView.Refresh();
                            string folderStatus = $"\\{folder.FolderClass} " + folderPath + "...";
                            detailLabel.Text = folderStatus;
                            statusLabel.Text = @"";
                            statusLabel.Refresh();
                            detailLabel.Refresh();
                            AddItemView(folderStatus);
                        });
                    }
                    else
                    {
                        folderListView.Refresh();
                        string folderStatus = $"\\{folder.FolderClass} " + folderPath + "...";
                        detailLabel.Text = folderStatus;
                        statusLabel.Text = @"";
                        statusLabel.Refresh();
                        detailLabel.Refresh();
                        AddItemView(folderStatus);
                    }

                    bool migrate = false;

                    // An empty folder skips item retrieval and the progress reset, so no "Folder
                    // completed." line is written for it.
                    if (folder.TotalCount > 0)
                    {
                        List<Item> items = new List<Item>();
                        // Folder classes are compared lower-cased, so the match ignores the case
                        // returned by the server.
                        if (IncludeContactsCheck.Checked && folder.FolderClass.ToLower() == "ipf.contact")
                        {
                            items = GetExchangeItems(folder);
                            migrate = true;
                        }
                        else if (IncludeCalendarCheck.Checked && folder.FolderClass.ToLower() == "ipf.appointment")
                        {
                            items = GetExchangeItems(folder);
                            migrate = true;
                        }
                        else if (IncludeTasksCheck.Checked && folder.FolderClass.ToLower() == "ipf.task")
                        {
                            items = GetExchangeItems(folder);
                            migrate = true;
                        }
                        else if (IncludeNotesCheck.Checked && folder.FolderClass.ToLower() == "ipf.appointment")
                        {
                            items = GetExchangeItems(folder);
                            migrate = true;
                        }
                        else if (IncludeMailCheck.Checked)
                        {
                            items = GetExchangeItems(folder);
                            migrate = true;
                        }

                        // items starts as an empty list. It stays empty, with migrate false, when
                        // no checkbox branch matched, so null here can only come from
                        // GetExchangeItems.
                        if (items != null)
                        {
                            if (migrate)
                            {
                                string itemCount = items.Count.ToString();
                                int index = 0;

                                // progressBar is created on the UI thread, so Style and Maximum
                                // must be set there.
                                if (startButton.InvokeRequired)
                                {
                                    startButton.Invoke((MethodInvoker)delegate
                                    {
                                        progressBar.Style = ProgressBarStyle.Continuous;
                                        // Maximum is the number of fetched items, not the trial
                                        // limit, so in Trial mode the bar stops partway for
                                        // folders with more than 10 items.
                                        progressBar.Maximum = items.Count;
                                    });
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Continuous;
                                    progressBar.Maximum = items.Count;
                                }

                                foreach (Item item in items)
                                {
                                    try
                                    {
                                        string subject = item.Subject;
                                        PropertySet propertySet = null;

                                        // The per-item routing uses Contains, while the fetch
                                        // selection above uses exact equality. A folder whose
                                        // class only starts with one of these values is therefore
                                        // fetched through the mail checkbox but routed here by its
                                        // prefix.
                                        if (folder.FolderClass.ToLower().Contains("ipf.appointment"))
                                        {
                                            if (IncludeCalendarCheck.Checked)
                                            {
                                                propertySet = new PropertySet(ItemSchema.MimeContent);
                                                try
                                                {
                                                    // The status line shows this fixed label instead of
                                                    // the item's subject.
                                                    subject = "Calendar item";
                                                    // Only MimeContent is loaded. The item is
                                                    // round-tripped through an .ics file so the Aspose
                                                    // calendar loader can read it.
                                                    Appointment sourceAppointment = Appointment.Bind(source_exchange_client, item.Id, propertySet);
                                                    string path = GetExportFilePath(exportDirectory, "temp.ics");
                                                    // FileMode.Create truncates an existing file, so
                                                    // each item overwrites the previous item's temporary
                                                    // file.
                                                    using (FileStream fs = new FileStream(path, FileMode.Create,
                                                        FileAccess.Write))
                                                    {
                                                        fs.Write(sourceAppointment.MimeContent.Content, 0, sourceAppointment.MimeContent.Content.Length);
                                                    }

                                                    Aspose.Email.Calendar.Appointment appointment =
                                                        Aspose.Email.Calendar.Appointment.Load(path);
                                                    MailMessage message = new MailMessage();

                                                    // The appointment is uploaded as the alternate view
                                                    // of an otherwise empty mail message.
                                                    message.AddAlternateView(appointment.RequestApointment());

                                                    if (message != null)
                                                    {
                                                        UploadMailMessage(destinationFolder.Id, message);
                                                    }
                                                }
                                                catch (Exception x)
                                                {
                                                    AddItemView("Iteration, Copy Item, error: " + x.Message);
                                                }
                                            }
                                        }
                                        else if (folder.FolderClass.ToLower().Contains("ipf.contact"))
                                        {
                                            if (IncludeContactsCheck.Checked)
                                            {
                                                subject = "Contact item";
                                                propertySet = new PropertySet(ItemSchema.MimeContent);
                                                try
                                                {
                                                    Contact contactItem = Contact.Bind(source_exchange_client, item.Id, propertySet);
                                                    string full_path = GetExportFilePath(exportDirectory, "temp" + GetFormNumber() + ".vcf");
                                                    GetExportFilePath(exportDirectory, "temp" + GetFormNumber() + ".tmp");
                                                    using (FileStream fs = new FileStream(full_path, FileMode.Create, FileAccess.Write))
                                                    {
                                                        fs.Write(contactItem.MimeContent.Content, 0, contactItem.MimeContent.Content.Length);
                                                    }

                                                    // The vCard is parsed and its temporary file removed
                                                    // before the contact is copied. The copy therefore
                                                    // does not depend on the file.
                                                    if (File.Exists(full_path))
                                                    {
                                                        MapiContact migratedContact = MapiContact.FromVCard(full_path);
                                                        File.Delete(full_path);
                                                        if (migratedContact != null)
                                                        {
                                                            // Contacts are rebuilt field by field on the
                                                            // destination, not uploaded as MIME like the other
                                                            // item types.
                                                            CopyContact(destinationFolder.Id, migratedContact);
                                                        }
                                                    }
                                                }
                                                catch (Exception x)
                                                {
                                                    AddItemView("Iteration, Copy Item, error: " + x.Message);
                                                }
                                            }
                                        }
                                        else if (folder.FolderClass.ToLower().Contains("ipf.task"))
                                        {
                                            if (IncludeTasksCheck.Checked)
                                            {
                                                subject = "Task item";
                                                propertySet = new PropertySet(ItemSchema.MimeContent);
                                                try
                                                {
                                                    Task taskItem = Task.Bind(source_exchange_client, item.Id, propertySet);
                                                    // GetTempPath ends with a directory separator, so
                                                    // plain concatenation produces a valid path. The
                                                    // fixed name means every task reuses the same file.
                                                    string fullMailPath = Path.GetTempPath() + "Task.eml";
                                                    using (FileStream fs = new FileStream(fullMailPath, FileMode.Create, FileAccess.Write))
                                                    {
                                                        fs.Write(taskItem.MimeContent.Content, 0, taskItem.MimeContent.Content.Length);
                                                    }

                                                    MailMessage task = MailMessage.Load(fullMailPath);

                                                    if (task != null)
                                                    {
                                                        UploadMailMessage(destinationFolder.Id, task);
                                                    }
                                                }
                                                catch (Exception x)
                                                {
                                                    AddItemView("Iteration, Copy Item, error: " + x.Message);
                                                }
                                            }
                                        }
                                        else if (IncludeMailCheck.Checked)
                                        {
                                            propertySet = new PropertySet(ItemSchema.MimeContent);
                                            EmailMessage mailItem = EmailMessage.Bind(source_exchange_client, item.Id, propertySet);
                                            // The message is round-tripped through a temporary
                                            // .eml file so the Aspose loader can read it. The file
                                            // is deleted right after loading.
                                            string filepath = Path.GetTempPath() + "temp" + GetFormNumber() + ".eml";
                                            using (FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                                            {
                                                fs.Write(mailItem.MimeContent.Content, 0, mailItem.MimeContent.Content.Length);
                                            }

                                            MailMessage migratedMail = MailMessage.Load(filepath);
                                            File.Delete(filepath);
                                            if (migratedMail != null)
                                            {
                                                UploadMailMessage(destinationFolder.Id, migratedMail);
                                            }
                                        }

                                        if (migrate)
                                        {
                                            if (startButton.InvokeRequired)
                                            {
                                                startButton.Invoke((MethodInvoker)delegate
                                                {
                                                    if (subject != null)
                                                    {
                                                        currentStatusText =
                                                            "\\ "
                                                            + index
                                                            + " / "
                                                            + itemCount
                                                            + @" / "
                                                            + subject;
                                                        statusLabel.Text = currentStatusText;
                                                        statusLabel.Refresh();
                                                        // index never exceeds items.Count - 1, so it stays
                                                        // within the Maximum set above. For example, 5 items
                                                        // set Maximum 5 and the values run from 0 to 4.
                                                        progressBar.Value = index;

                                                        AddItemView(currentStatusText);
                                                    }
                                                });
                                            }
                                            else if (item.Subject != null)
                                            {
                                                currentStatusText =
                                                    "\\ "
                                                    + index
                                                    + " / "
                                                    + itemCount
                                                    + @" / "
                                                    + subject;
                                                statusLabel.Text = currentStatusText;
                                                statusLabel.Refresh();
                                                progressBar.Value = index;

                                                AddItemView(currentStatusText);
                                            }
                                        }
                                    }
                                    catch (Exception x)
                                    {
                                        // An error on one item is logged and the loop continues
                                        // with the next item. index still advances, so numbering
                                        // keeps its place.
                                        AddItemView("Iteration, Copy Item, error: " + x.Message);
                                    }

                                    // In "Trial" mode the loop stops after the item at index 9, so
                                    // at most 10 items per folder are processed. For example, a
                                    // folder with 25 items gets indexes 0 to 9 and then breaks.
                                    if (messageLimitMode == "Trial" && index >= 9)
                                    {
                                        break;
                                    }

                                    // index is incremented only after the status line is written,
                                    // so status lines count from 0. For example, 3 items report "\
                                    // 0 / 3 / …", "\ 1 / 3 / …" and "\ 2 / 3 / …".
                                    index++;
                                }

                                // Runs once per migrated folder, after its items, to reset the bar
                                // and report completion.
                                if (startButton.InvokeRequired)
                                {
                                    startButton.Invoke(new MethodInvoker(PrepareProgressBegin));
                                }
                                else
                                {
                                    PrepareProgressBegin();
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    // A failure anywhere in one folder is logged and the loop moves on to the next
                    // sibling. Each recursive call has its own catch, so a failing child does not
                    // stop its siblings or its parent.
                    AddItemView("Iteration, Copy Item, error: " + x.Message);
                }
            }
        }

        /// <summary>
        /// Touches controls directly, so it must run on the UI thread. The caller above goes
        /// through Invoke when needed.
        /// </summary>
        private void PrepareProgressBegin()
        {
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = 0;
            statusLabel.Text = "Folder completed.";
            statusLabel.Refresh();
            AddItemView(statusLabel.Text);
        }

        /// <summary>
        /// Builds a new contact on the destination server from the parsed vCard and saves it in
        /// folderId. Fields are copied in groups, each group in its own try. A failing group leaves
        /// the fields already set and moves on to the next group.
        /// </summary>
        private void CopyContact(FolderId folderId, MapiContact mapiContact)
        {
            try
            {
                // The contact is bound to the destination client, so Save writes to the target
                // mailbox.
                Contact contact = new Contact(dest_exchange_client);

                // The address and email entries are created up front and filled only with
                // non-empty source values.
                PhysicalAddressEntry workAddress = new PhysicalAddressEntry();

                PhysicalAddressEntry homeAddress = new PhysicalAddressEntry();

                PhysicalAddressEntry otherAddress = new PhysicalAddressEntry();
                EmailAddress email1 = new EmailAddress();
                EmailAddress email2 = new EmailAddress();
                EmailAddress email3 = new EmailAddress();

                string displayName = mapiContact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(displayName))
                {
                    try
                    {
                        contact.DisplayName = displayName;
                    }
                    catch
                    {
                    }
                }

                // If any name field fails, the rest of this group, including FileAsMapping, is
                // skipped.
                try
                {
                    contact.GivenName = mapiContact.NameInfo.GivenName;
                    contact.MiddleName = mapiContact.NameInfo.MiddleName;
                    contact.Surname = mapiContact.NameInfo.Surname;
                    // The file-as order is fixed to surname then given name, whatever the source
                    // used.
                    contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                {
                }

                // An exception anywhere in this group skips everything after it, including the
                // three address assignments at the end.
                try
                {
                    string companyName = mapiContact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(companyName))
                    {
                        contact.CompanyName = companyName;
                    }

                    string department = mapiContact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(department))
                    {
                        contact.Department = department;
                    }

                    string manager = mapiContact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(manager))
                    {
                        contact.Manager = manager;
                    }

                    string officeLocation = mapiContact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(officeLocation))
                    {
                        contact.OfficeLocation = officeLocation;
                    }

                    string profession = mapiContact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        contact.Profession = profession;
                    }

                    string title = mapiContact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(title))
                    {
                        contact.JobTitle = title;
                    }

                    string assistant = mapiContact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistant))
                    {
                        contact.AssistantName = assistant;
                    }

                    string businessHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(businessHomePage))
                    {
                        contact.BusinessHomePage = businessHomePage;
                    }

                    string spouseName = mapiContact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouseName))
                    {
                        contact.SpouseName = spouseName;
                    }

                    // Home
                    string homeAddressText = mapiContact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(homeAddressText))
                    {
                        homeAddress.Street = homeAddressText;
                    }

                    string homeCity = mapiContact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homeCity))
                    {
                        homeAddress.City = homeCity;
                    }

                    string homeCountry = mapiContact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homeCountry))
                    {
                        homeAddress.CountryOrRegion = homeCountry;
                    }

                    string homeCountryCode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homeCountryCode))
                    {
                        // The country name takes precedence over the code: the code fills
                        // CountryOrRegion only when no country name was set above. For example,
                        // Country "Germany" with code "DE" gives "Germany", while an empty Country
                        // with code "DE" gives "DE".
                        homeAddress.CountryOrRegion = homeAddress.CountryOrRegion ?? homeCountryCode;
                    }

                    string homePostalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homePostalCode))
                    {
                        homeAddress.PostalCode = homePostalCode;
                    }

                    string homeState = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homeState))
                    {
                        homeAddress.State = homeState;
                    }

                    // Street is applied after the combined Address text, so a non-empty Street
                    // replaces what was set from Address. Swapping these two steps would reverse
                    // the precedence. The same order holds for the work and other addresses.
                    string homeStreet = mapiContact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homeStreet))
                    {
                        homeAddress.Street = homeStreet;
                    }

                    // Work
                    string workAddressText = mapiContact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workAddressText))
                    {
                        workAddress.Street = workAddressText;
                    }

                    string workCity = mapiContact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workCity))
                    {
                        workAddress.City = workCity;
                    }

                    string workCountry = mapiContact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workCountry))
                    {
                        workAddress.CountryOrRegion = workCountry;
                    }

                    string workPostalCode = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(workPostalCode))
                    {
                        workAddress.PostalCode = workPostalCode;
                    }

                    string workState = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(workState))
                    {
                        workAddress.State = workState;
                    }

                    string workStreet = mapiContact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(workStreet))
                    {
                        workAddress.Street = workStreet;
                    }

                    // Other
                    string otherAddressText = mapiContact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherAddressText))
                    {
                        otherAddress.Street = otherAddressText;
                    }

                    string otherCity = mapiContact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(otherCity))
                    {
                        otherAddress.City = otherCity;
                    }

                    string otherCountry = mapiContact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(otherCountry))
                    {
                        otherAddress.CountryOrRegion = otherCountry;
                    }

                    string otherPostalCode = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherPostalCode))
                    {
                        otherAddress.PostalCode = otherPostalCode;
                    }

                    string otherState = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherState))
                    {
                        otherAddress.State = otherState;
                    }

                    string otherStreet = mapiContact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherStreet))
                    {
                        otherAddress.Street = otherStreet;
                    }

                    // All three address entries are assigned, even when no source field filled
                    // them.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = workAddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddress;
                }
                catch
                {
                }

                try
                {
                    // Email Addresses
                    bool hasEmail1 = false;
                    string email1Name = mapiContact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email1Name))
                    {
                        email1.Name = email1Name;
                        hasEmail1 = true;
                    }

                    string email1Address = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email1Address))
                    {
                        email1.Address = email1Address;
                        hasEmail1 = true;
                    }

                    bool hasEmail2 = false;
                    string email2Name = mapiContact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email2Name))
                    {
                        email2.Name = email2Name;
                        hasEmail2 = true;
                    }

                    string email2Address = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email2Address))
                    {
                        email2.Address = email2Address;
                        hasEmail2 = true;
                    }

                    bool hasEmail3 = false;
                    string email3Name = mapiContact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email3Name))
                    {
                        email3.Name = email3Name;
                        hasEmail3 = true;
                    }

                    string email3Address = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email3Address))
                    {
                        email3.Address = email3Address;
                        hasEmail3 = true;
                    }

                    // An entry is added only when it has an address. A display name alone sets the
                    // flag but is not enough.
                    if (hasEmail1 && email1.Address != null)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                    }

                    if (hasEmail2 && email2.Address != null)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;
                    }

                    if (hasEmail3 && email3.Address != null)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;
                    }
                }
                catch
                {
                }

                try
                {
                    // Phones
                    string assistantPhone = mapiContact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(assistantPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantPhone;
                    }

                    string businessPhone2 = mapiContact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = businessPhone2;
                    }

                    string businessPhone = mapiContact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessPhone;
                    }

                    string callbackPhone = mapiContact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(callbackPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = callbackPhone;
                    }

                    // Fax numbers come from ElectronicAddresses, not Telephones, but are stored as
                    // phone numbers on the destination.
                    string homeFax = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(homeFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFax;
                    }

                    string businessFax = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFax;
                    }

                    string carPhone = mapiContact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = carPhone;
                    }

                    string companyMainPhone = mapiContact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(companyMainPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainPhone;
                    }

                    string homePhone2 = mapiContact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = homePhone2;
                    }

                    string homePhone = mapiContact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = homePhone;
                    }

                    string isdn = mapiContact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(isdn))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = isdn;
                    }

                    string mobilePhone = mapiContact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(mobilePhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilePhone;
                    }

                    string otherPhone = mapiContact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(otherPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherPhone;
                    }

                    string pager = mapiContact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pager))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = pager;
                    }

                    string primaryPhone = mapiContact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(primaryPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryPhone;
                    }

                    string radioPhone = mapiContact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(radioPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioPhone;
                    }

                    string telex = mapiContact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(telex))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = telex;
                    }

                    string ttyTddPhone = mapiContact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(ttyTddPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyTddPhone;
                    }

                    // Initials, nickname and body sit in the phone group, so a failure on any
                    // phone field above skips them.
                    string initials = mapiContact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        contact.Initials = initials;
                    }

                    string nickname = mapiContact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickname))
                    {
                        contact.NickName = nickname;
                    }

                    string body = mapiContact.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        contact.Body = body;
                    }
                }
                catch
                {
                }

                try
                {
                    // A save failure is logged per contact and not rethrown, so the item loop
                    // continues.
                    contact.Save(folderId);
                }
                catch (Exception x)
                {
                    AddItemView("Iteration, Copy Item, error: " + x.Message);
                }
            }
            catch (Exception x)
            {
                // Only failures outside the grouped blocks reach this point. They are written to
                // the console and shown in a message box, and not rethrown.
                Console.WriteLine(x.Message);
                MessageBox.Show(x.Message);
            }
        }

        #endregion Methods
    }
}
