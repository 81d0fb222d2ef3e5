// Stand-in for the host platform's report engine (TGS.Report, TGS.Report.DataModel, TGS.OfficeOper).
// A template is a .docx whose text holds placeholders: {{Key}} takes data.MatchKey("Key"), and a
// table row holding {{Table:column}} is repeated once per row of data.MatchTable("Table").
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using TGS.OfficeOper;
using TGS.Report.DataModel;

namespace TGS.OfficeOper
{
    public enum OperType
    {
        NewFile
    }
}

namespace TGS.Report.DataModel
{
    public abstract class BasReportData
    {
        public Dictionary<string, object> TempKeyValue { get; } = new Dictionary<string, object>();
        public Dictionary<string, DataTable> TempDataTable { get; } = new Dictionary<string, DataTable>();

        public abstract DataTable AskTable(string askSql);
        public abstract object MatchKey(string key);
        public abstract DataTable MatchTable(string tableName);
    }
}

namespace TGS.Report
{
    public class Report
    {
        private const string WordNs = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private const string DocumentPart = "word/document.xml";
        private static readonly Regex KeyPattern = new Regex(@"\{\{([^{}:]+)\}\}");
        private static readonly Regex ColumnPattern = new Regex(@"\{\{([^{}:]+):([^{}]+)\}\}");

        private byte[] _template;

        public void ApplyTemplate(string path)
        {
            _template = File.ReadAllBytes(path);
        }

        public bool Export(string path, BasReportData data, OperType type)
        {
            using (var buffer = new MemoryStream())
            {
                buffer.Write(_template, 0, _template.Length);
                using (var zip = new ZipArchive(buffer, ZipArchiveMode.Update, true))
                {
                    var entry = zip.GetEntry(DocumentPart);
                    var doc = new XmlDocument { PreserveWhitespace = true };
                    using (var stream = entry.Open())
                        doc.Load(stream);
                    var ns = new XmlNamespaceManager(doc.NameTable);
                    ns.AddNamespace("w", WordNs);
                    foreach (XmlNode row in doc.SelectNodes("//w:tr", ns).Cast<XmlNode>().ToList())
                        FillRow(row, data, ns);
                    foreach (XmlNode text in doc.SelectNodes("//w:t", ns))
                        text.InnerText = KeyPattern.Replace(text.InnerText, m => Text(data.MatchKey(m.Groups[1].Value)));
                    entry.Delete();
                    using (var stream = zip.CreateEntry(DocumentPart).Open())
                        doc.Save(stream);
                }
                File.WriteAllBytes(path, buffer.ToArray());
            }
            return true;
        }

        /// <summary>Repeats a row that names a table's columns once per data row; with no data it goes.</summary>
        private static void FillRow(XmlNode row, BasReportData data, XmlNamespaceManager ns)
        {
            var match = ColumnPattern.Match(row.InnerText);
            if (!match.Success)
                return;
            var table = data.MatchTable(match.Groups[1].Value);
            foreach (DataRow dataRow in table?.Rows.Cast<DataRow>() ?? Enumerable.Empty<DataRow>())
            {
                var copy = row.CloneNode(true);
                foreach (XmlNode text in copy.SelectNodes(".//w:t", ns))
                    text.InnerText = ColumnPattern.Replace(text.InnerText, m =>
                        m.Groups[1].Value == match.Groups[1].Value && table.Columns.Contains(m.Groups[2].Value)
                            ? Text(dataRow[m.Groups[2].Value])
                            : "");
                row.ParentNode.InsertBefore(copy, row);
            }
            row.ParentNode.RemoveChild(row);
        }

        private static string Text(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
