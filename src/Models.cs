/*
 * Plain data holders for the migration tool. Each class keeps private backing fields behind public
 * get/set properties that do no checks. Each has an empty parameterless constructor, so every
 * field starts at its default (null for strings, false for bools) until a caller sets it.
 * MigrationMailbox carries one mailbox's source and destination names, types, status and
 * per-item-kind flags. Lisense and Product hold only strings, so nothing here checks any date, key
 * or URL value.
 */
namespace EWS2EWSMigrations
{
    /// <summary>
    /// Wraps a single string in MessageStr and has no other state.
    /// </summary>
    public class MessageInfo
    {
        public string MessageStr { get; set; }

        #region Constructer
        public MessageInfo() { }
        #endregion
    }
    /// <summary>
    /// The Mapping form holds an instance of this class in its currentMailbox property. Its OK
    /// handler writes DestinationMailbox only after ExistUser finds at least one child folder under
    /// that address's message root. Cancel closes the form without touching the instance.
    /// </summary>
    public class MigrationMailbox
    {
        #region Private variables declaration  
        private bool _migrate_process;
        private string _sourceType;
        private string _destinationType;
        private string _sourceMailbox;
        private string _destinationMailbox;
        private string _migrationsStatus;
        private bool _allItems;
        private bool _mails;
        private bool _Contacts;
        private bool _calendar;
        private bool _tasks;
        private bool _stickyNotes;

        #endregion

        /// <summary>
        /// Starts as false because the constructor sets nothing, so a new mailbox is not flagged
        /// until a caller sets it.
        /// </summary>
        public bool migrate_process
        {
            get { return _migrate_process; }
            set { _migrate_process = value; }
        }
        public string sourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }
        public string DestinationType
        {
            get { return _destinationType; }
            set { _destinationType = value; }
        }
        public string SourceMailbox
        {
            get { return _sourceMailbox; }
            set { _sourceMailbox = value; }
        }
        /// <summary>
        /// Accepts any string, including null or empty. Mapping refuses empty text before assigning
        /// here, but other callers are not held to that.
        /// </summary>
        public string DestinationMailbox
        {
            get { return _destinationMailbox; }
            set { _destinationMailbox = value; }
        }
        public string MigrationsStatus
        {
            get { return _migrationsStatus; }
            set { _migrationsStatus = value; }
        }
        /// <summary>
        /// allItems and the item-kind flags below are independent bools. Nothing in this class
        /// keeps them consistent, so setting allItems does not change mails, contact, calendar,
        /// task or snotes.
        /// </summary>
        public bool allItems
        {
            get { return _allItems; }
            set { _allItems = value; }
        }
        public bool mails
        {
            get { return _mails; }
            set { _mails = value; }
        }
        /// <summary>
        /// The property contact reads and writes _Contacts, task uses _tasks and snotes uses
        /// _stickyNotes. A rename on either side must be carried to the other.
        /// </summary>
        public bool contact
        {
            get { return _Contacts; }
            set { _Contacts = value; }
        }
        public bool calendar
        {
            get { return _calendar; }
            set { _calendar = value; }
        }
        public bool task
        {
            get { return _tasks; }
            set { _tasks = value; }
        }
        public bool snotes
        {
            get { return _stickyNotes; }
            set { _stickyNotes = value; }
        }

        #region Constructer
        public MigrationMailbox() { }
        #endregion
    }
    /// <summary>
    /// Holds ten string values with plain pass-through properties. Nothing in this class validates,
    /// parses or derives any of them.
    /// </summary>
    public class Lisense
    {
        #region Private variables declaration  
        private string _Product;
        private string _Plan;
        private string _email_id;
        private string _machine_id;
        private string _serial_no;
        private string _start_date;
        private string _expire_date;
        private string _signature;
        private string _STATUS;
        private string _OffLineKey;
        #endregion

        public string Product
        {
            get { return _Product; }
            set { _Product = value; }
        }
        public string Plan
        {
            get { return _Plan; }
            set { _Plan = value; }
        }
        public string email_id
        {
            get { return _email_id; }
            set { _email_id = value; }
        }
        public string machine_id
        {
            get { return _machine_id; }
            set { _machine_id = value; }
        }
        public string serial_no
        {
            get { return _serial_no; }
            set { _serial_no = value; }
        }
        /// <summary>
        /// start_date and expire_date are kept as raw strings, and nothing here parses or compares
        /// them. Any date format or ordering check is left to the code that fills or reads them.
        /// </summary>
        public string start_date
        {
            get { return _start_date; }
            set { _start_date = value; }
        }
        public string expire_date
        {
            get { return _expire_date; }
            set { _expire_date = value; }
        }
        public string signature
        {
            get { return _signature; }
            set { _signature = value; }
        }
        public string STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        public string OffLineKey
        {
            get { return _OffLineKey; }
            set { _OffLineKey = value; }
        }
        #region Constructer
        public Lisense() { }
        #endregion
    }
    /// <summary>
    /// Every member is a string, including the URL-named ones. An empty or malformed value is
    /// stored as given and is not checked here.
    /// </summary>
    public class Product
    {
        #region Private variables declaration  
        private string _pd_title;
        private string _pd_version;
        private string _pd_buyurl;
        private string _pd_sales;
        private string _pd_support;
        private string _pd_helpurl;
        private string _pd_support_url;
        private string _pd_about_url;
        private string _pd_contact_url;
        private string _pd_demo_url;
        #endregion

        public string pd_title
        {
            get { return _pd_title; }
            set { _pd_title = value; }
        }
        public string pd_version
        {
            get { return _pd_version; }
            set { _pd_version = value; }
        }
        public string pd_buyurl
        {
            get { return _pd_buyurl; }
            set { _pd_buyurl = value; }
        }
        public string pd_sales
        {
            get { return _pd_sales; }
            set { _pd_sales = value; }
        }
        public string pd_support
        {
            get { return _pd_support; }
            set { _pd_support = value; }
        }
        public string pd_helpurl
        {
            get { return _pd_helpurl; }
            set { _pd_helpurl = value; }
        }
        public string pd_support_url
        {
            get { return _pd_support_url; }
            set { _pd_support_url = value; }
        }
        public string pd_about_url
        {
            get { return _pd_about_url; }
            set { _pd_about_url = value; }
        }
        public string pd_contact_url
        {
            get { return _pd_contact_url; }
            set { _pd_contact_url = value; }
        }
        public string pd_demo_url
        {
            get { return _pd_demo_url; }
            set { _pd_demo_url = value; }
        }
        #region Constructer
        public Product() { }
        #endregion
    }
}
