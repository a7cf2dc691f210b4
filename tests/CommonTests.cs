/*
 * Two xUnit tests of OBNERIO.Common helpers, each building its input in memory or in a temporary
 * file and comparing what comes back.
 */
using System;
using System.Data;
using System.IO;
using OBNERIO.Common;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// OBNERIO.Common as the DAL and ResourceManager call it: filling a model from a row, reading a text from an XML file.
    /// </summary>
    public class CommonTests
    {
        /// <summary>
        /// Its property names equal the table's column names, and both are nullable, so filling
        /// must handle int? and DateTime? targets.
        /// </summary>
        public class Dated
        {
            public int? Count { get; set; }
            public DateTime? When { get; set; }
        }

        [Fact]
        public void FillModels_FromRowAndReader_SetsNullableProperties()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Count", typeof(int));
            table.Columns.Add("When", typeof(DateTime));
            DateTime when = new DateTime(2024, 5, 6, 7, 8, 9);
            table.Rows.Add(3, when);

            Dated fromRow = new Dated();
            FillModel.FillModels(fromRow, table.Rows[0]);
            Dated fromReader = new Dated();
            using (IDataReader reader = table.CreateDataReader())
            {
                reader.Read();
                FillModel.FillModels(fromReader, reader);
            }
            // Compared as one array so a single assertion shows all four values: 3 and the set
            // time must come through both the DataRow and the IDataReader overloads.
            Assert.Equal(new object[] { 3, when, 3, when }, new object[] { fromRow.Count, fromRow.When, fromReader.Count, fromReader.When });
        }

        [Fact]
        public void GetConfigValue_EmptyElementGivesEmptyString()
        {
            string path = Path.GetTempFileName();
            // &amp; must read back as a plain ampersand, and an element with no text as an empty
            // string.
            File.WriteAllText(path, "<sitemessage><Name>A &amp; B</Name><Empty></Empty></sitemessage>");
            try
            {
                Assert.Equal("A & B", XmlClass.GetConfigValue("Name", path));
                Assert.Equal("", XmlClass.GetConfigValue("Empty", path));
            }
            finally { File.Delete(path); }
        }
    }
}
