// Stand-in for Logo Objects (UnityObjects): a data object, its fields and lines.
// Post numbers the document and writes it as one XML file into LOGO_OBJECTS_DIR
// (default: a LogoObjects folder in the program's base directory).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityObjects
{
    public class Data
    {
        private static readonly object PostLock = new object();
        private readonly DataObjectType _type;

        public Data(DataObjectType type)
        {
            _type = type;
            New();
        }

        public Fields DataFields { get; private set; }
        public ValidateErrors ValidateErrors { get; } = new ValidateErrors();
        public int ErrorCode => 0;
        public string ErrorDesc => "";
        public string DBErrorDesc => "";

        public static string Folder =>
            Environment.GetEnvironmentVariable("LOGO_OBJECTS_DIR") is string dir && dir.Length > 0
                ? dir
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogoObjects");

        public void New() => DataFields = new Fields();

        public void FillAccCodes() { }

        /// <summary>
        /// Post here always returns true and leaves ErrorCode at 0 and ValidateErrors empty, so no
        /// failure is ever reported, unlike Logo Objects, whose Post can return false and fill
        /// these with validation and database errors.
        /// </summary>
        public bool Post()
        {
            lock (PostLock)
            {
                Directory.CreateDirectory(Folder);
                var prefix = _type + "_";
                var next = Directory.GetFiles(Folder, prefix + "*.xml")
                    .Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f).Substring(prefix.Length), out var n) ? n : 0)
                    .DefaultIfEmpty(0).Max() + 1;
                DataFields.FieldByName("INTERNAL_REFERENCE").Value = next;
                if (Convert.ToString(DataFields.FieldByName("NUMBER").Value) == "~")
                    DataFields.FieldByName("NUMBER").Value = next.ToString("D8");
                ToXml().Save(Path.Combine(Folder, prefix + next + ".xml"));
                return true;
            }
        }

        public void ExportToXML(string name, string path) => ToXml().Save(path);

        private XElement ToXml() => new XElement(_type.ToString(), DataFields.ToXml());
    }

    public class Fields
    {
        private readonly List<Field> _fields = new List<Field>();

        public Field FieldByName(string name)
        {
            var field = _fields.FirstOrDefault(f => f.Name == name);
            if (field == null)
                _fields.Add(field = new Field(name));
            return field;
        }

        internal IEnumerable<XElement> ToXml() => _fields.Select(f => f.ToXml());
    }

    public class Field
    {
        private Lines _lines;

        public Field(string name) => Name = name;

        public string Name { get; }
        public object Value { get; set; }
        public Lines Lines => _lines ?? (_lines = new Lines());

        internal XElement ToXml()
        {
            if (_lines != null)
                return new XElement(Name, _lines.ToXml());
            return new XElement(Name, Value is DateTime d
                ? d.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
                : Convert.ToString(Value, CultureInfo.InvariantCulture));
        }
    }

    public class Lines
    {
        private readonly List<Fields> _lines = new List<Fields>();

        public int Count => _lines.Count;
        public Fields this[int index] => _lines[index];

        public void AppendLine() => _lines.Add(new Fields());

        internal IEnumerable<XElement> ToXml() => _lines.Select(l => new XElement("LINE", l.ToXml()));
    }

    public class ValidateErrors
    {
        private readonly List<ValidateError> _errors = new List<ValidateError>();

        public int Count => _errors.Count;
        public ValidateError this[int index] => _errors[index];
    }

    public class ValidateError
    {
        public int ID { get; set; }
        public string Error { get; set; }
    }
}
