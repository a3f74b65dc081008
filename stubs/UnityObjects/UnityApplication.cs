// Stand-in for the ERP's object interface: see DataObjectType.cs.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;

namespace UnityObjects
{
    /// <summary>
    /// Ignores all four arguments and always reports success, while the real object interface
    /// checks the user, password, firm and period before it logs in.
    /// </summary>
    public class UnityApplication
    {
        private string lastError = "";

        public bool Connected { get; private set; }

        public bool Login(string user, string password, int firm, int period)
        {
            Connected = true;
            lastError = "";
            return true;
        }

        public string GetLastErrorString() { return Connected ? lastError : "Bağlantı yok"; }

        public void CompanyLogout() { }

        public void UserLogout() { Connected = false; }

        public void Disconnect() { Connected = false; }

        public Data NewDataObject(DataObjectType type) { return new Data(type); }

        public Query NewQuery() { return new Query(); }
    }

    public class Field
    {
        public object Value { get; set; }
    }

    public class Fields
    {
        private readonly XElement record;

        internal Fields(XElement record) { this.record = record; }

        public Field FieldByName(string name)
        {
            XElement element = record == null ? null : record.Element(name);
            return new Field { Value = element == null ? null : element.Value };
        }
    }

    public class ValidateError
    {
        public int ID { get; set; }
        public string Error { get; set; }
    }

    public class ValidateErrors
    {
        private readonly List<ValidateError> errors = new List<ValidateError>();

        public int Count { get { return errors.Count; } }

        public ValidateError this[int index] { get { return errors[index]; } }

        internal void Add(int id, string error) { errors.Add(new ValidateError { ID = id, Error = error }); }
    }

    public class Data
    {
        private static readonly object gate = new object();
        /// <summary>
        /// Posted records live only in these static in-memory tables. They are shared by every Data
        /// in the process and lost when it ends, whereas the real interface writes them to the
        /// company database.
        /// </summary>
        private static readonly Dictionary<DataObjectType, Dictionary<int, XElement>> kept = new Dictionary<DataObjectType, Dictionary<int, XElement>>();
        private static readonly Dictionary<DataObjectType, int> lastNumber = new Dictionary<DataObjectType, int>();
        private static int lastReference;

        private readonly DataObjectType type;
        private string xml = "";
        private XElement record;

        internal Data(DataObjectType type) { this.type = type; }

        public int ErrorCode { get; private set; }
        public string ErrorDesc { get; private set; } = "";
        public string DBErrorDesc { get; private set; } = "";
        public ValidateErrors ValidateErrors { get; } = new ValidateErrors();
        public Fields DataFields { get { return new Fields(record); } }

        public bool ImportFromXmlStr(string tagName, string xmlText)
        {
            xml = xmlText;
            return true;
        }

        /// <summary>
        /// Keeps the first record under the XML's root with a new INTERNAL_REFERENCE; a NUMBER of
        /// "~" or none gets the next number of this type.
        /// </summary>
        public bool Post()
        {
            XElement root;
            try { root = XElement.Parse(xml); }
            catch (Exception ex) { return Fail(2, "XML okunamadı: " + ex.Message); }
            XElement posted = root.Elements().FirstOrDefault();
            if (posted == null)
            {
                ValidateErrors.Add(1, "XML'de kayıt yok");
                return false;
            }
            lock (gate)
            {
                if (!kept.ContainsKey(type)) kept[type] = new Dictionary<int, XElement>();
                int number;
                lastNumber.TryGetValue(type, out number);
                string given = (string)posted.Element("NUMBER") ?? "~";
                if (given == "~" || given == "")
                {
                    given = (++number).ToString("00000000");
                    lastNumber[type] = number;
                }
                posted.SetElementValue("NUMBER", given);
                posted.SetElementValue("INTERNAL_REFERENCE", ++lastReference);
                kept[type][lastReference] = posted;
            }
            record = posted;
            return true;
        }

        public bool Delete(int reference)
        {
            lock (gate)
            {
                if (kept.ContainsKey(type) && kept[type].Remove(reference)) return true;
            }
            return Fail(3, "Kayıt bulunamadı: " + type + " " + reference);
        }

        private bool Fail(int code, string description)
        {
            ErrorCode = code;
            ErrorDesc = description;
            return false;
        }
    }

    public class Query
    {
        private List<object[]> rows = new List<object[]>();
        private int position = -1;

        public string Statement { get; set; } = "";

        public Field[] QueryFields
        {
            get { return position >= 0 && position < rows.Count ? rows[position].Select(v => new Field { Value = v }).ToArray() : new Field[0]; }
        }

        public bool OpenDirect()
        {
            rows = new List<object[]>();
            position = -1;
            string connection = Environment.GetEnvironmentVariable("UNITYOBJECTS_SQL");
            if (string.IsNullOrEmpty(connection)) connection = "Server=127.0.0.1,14330;User ID=sa;Password=belvavik";
            try
            {
                using (SqlConnection con = new SqlConnection(connection))
                using (SqlCommand cmd = new SqlCommand(Statement, con))
                {
                    con.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            rows.Add(values);
                        }
                    }
                }
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        public bool First() { position = 0; return rows.Count > 0; }

        public bool Next() { position++; return position < rows.Count; }

        public void Close() { rows.Clear(); position = -1; }
    }
}
