/*
 * xUnit tests for the generic XML object store, each run on its own temp file that Dispose
 * deletes. OpenPeople builds a store seeded with Person records, and StoredElement re-reads the
 * saved XML separately through XPath, so tests check both the object API and the layout on disk.
 * Cases cover creating, loading, saving and closing the file, typed value elements, attribute and
 * element name mapping, ids containing quotes, in-place updates, failures and deletion.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace GCollection.Tests
{
    /// <summary>
    /// Adds mapping cases to the example's Person: Nick has an unnamed XmlAttribute and City an
    /// unnamed XmlElement, which the tests expect under lowercase names; the Broken field makes the
    /// Note getter throw, forcing Update to fail.
    /// </summary>
    public class Person
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        [XmlElement("mail")]
        public string Email { get; set; }
        [XmlAttribute]
        public string Nick { get; set; }
        [XmlElement]
        public string City { get; set; }
        public bool Broken;
        public string Note { get { if (Broken) throw new InvalidOperationException(); return "note"; } set { } }
    }

    /// <summary>
    /// One property per primitive, date, decimal, enum and char type, so the round-trip test covers
    /// each conversion.
    /// </summary>
    public class Values
    {
        [XmlAttribute("id")]
        public string ID { get; set; }
        public string Text { get; set; }
        public bool Flag { get; set; }
        public short Short { get; set; }
        public int Int { get; set; }
        public long Long { get; set; }
        public ushort UShort { get; set; }
        public uint UInt { get; set; }
        public ulong ULong { get; set; }
        public float Float { get; set; }
        public double Double { get; set; }
        public DateTime Date { get; set; }
        public decimal Price { get; set; }
        public DayOfWeek Day { get; set; }
        public char Letter { get; set; }
    }

    public class GCollectionTests : IDisposable
    {
        /// <summary>
        /// A new GUID name per instance gives each test its own file, since xUnit builds one
        /// instance per test and calls Dispose after it.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            File.Delete(_path);
        }

        /// <summary>
        /// Creates and loads the file, then adds one Person per id with values derived from it,
        /// e.g. id 2 gives name2, 2@x, n2, c2 and Age 20; it never calls SaveDB, so tests reading
        /// the file save first.
        /// </summary>
        private GCollection<Person> OpenPeople(params string[] ids)
        {
            GCollection<Person>.CreateDB(_path);
            GCollection<Person> db = new GCollection<Person>(_path);
            db.LoadDB();
            foreach (string id in ids)
            {
                db.Add(new Person { ID = id, Name = "name" + id, Age = 20, Email = id + "@x", Nick = "n" + id, City = "c" + id });
            }
            return db;
        }

        /// <summary>
        /// Uses a separate XmlDocument, so it sees only what has been saved, and returns the person
        /// element under root with a matching id attribute, or null when none matches.
        /// </summary>
        private XmlElement StoredElement(string id)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_path);
            return (XmlElement)doc.SelectSingleNode("/root/person[@id='" + id + "']");
        }

        [Fact]
        public void CreateDB_WritesAnEmptyRoot()
        {
            // Checks both the instance CreateDB and the static path overload; the file is deleted
            // between them so the second call is seen creating it.
            new GCollection<Person>(_path).CreateDB();
            XmlDocument doc = new XmlDocument();
            doc.Load(_path);
            Assert.Equal("root", doc.DocumentElement.Name);
            Assert.False(doc.DocumentElement.HasChildNodes);

            File.Delete(_path);
            GCollection<Person>.CreateDB(_path);
            doc.Load(_path);
            Assert.Equal("root", doc.DocumentElement.Name);
        }

        [Fact]
        public void LoadSaveClose_ReloadsWhatWasSaved()
        {
            GCollection<Person> db = OpenPeople("1");
            db.SaveDB();
            db.CloseDB();
            // CloseDB is expected to drop the in-memory document, and LoadDB with no argument to
            // reopen the same path; a store built with a null path takes its path from the LoadDB
            // argument.
            Assert.Null(db._xmlDocument);

            db.LoadDB();
            Assert.Equal("name1", db.Get("1").Name);
            GCollection<Person> other = new GCollection<Person>(null);
            other.LoadDB(_path);
            Assert.Equal(_path, other._xmlPath);
            Assert.Single(other.GetList());
        }

        [Fact]
        public void Add_AppendsOneElementPerObject()
        {
            OpenPeople("1", "2").SaveDB();
            XmlDocument doc = new XmlDocument();
            doc.Load(_path);
            Assert.Equal(2, doc.DocumentElement.ChildNodes.Count);
            Assert.Equal("person", doc.DocumentElement.FirstChild.Name);
            // Each value element carries a type attribute with the .NET type name, Int32 for Age;
            // the null Name below is still typed String.
            Assert.Equal("Int32", StoredElement("2").SelectSingleNode("age/@type").Value);

            GCollection<Person> db = OpenPeople();
            db.Add(new Person { ID = "3", Name = null });
            db.SaveDB();
            Assert.Equal("String", StoredElement("3").SelectSingleNode("name/@type").Value);
        }

        [Fact]
        public void GetAndGetList_ReturnStoredObjects()
        {
            // Ids containing an apostrophe and both quote kinds must still find the right record,
            // and GetList is expected in insertion order.
            GCollection<Person> db = OpenPeople("1", "2", "it's", "\"it's\"");
            Person p = db.Get("2");
            Assert.Equal(("2", "name2", 20, "2@x"), (p.ID, p.Name, p.Age, p.Email));
            Assert.Equal("nameit's", db.Get("it's").Name);
            Assert.Equal("name\"it's\"", db.Get("\"it's\"").Name);
            Assert.Equal(new[] { "1", "2", "it's", "\"it's\"" }, db.GetList().ConvertAll(x => x.ID));
        }

        [Fact]
        public void Update_ChangesStoredValuesInPlace()
        {
            GCollection<Person> db = OpenPeople("1", "2");
            Person p = db.Get("1");
            p.Name = "new";
            p.Age = 31;
            p.Email = "new@x";
            // A null City is expected to reload as an empty string, and Update must rewrite the
            // renamed mail element rather than add a second one.
            p.City = null;
            Assert.True(db.Update(p));
            db.SaveDB();

            db.LoadDB();
            Person back = db.Get("1");
            Assert.Equal(("new", 31, "new@x", ""), (back.Name, back.Age, back.Email, back.City));
            Assert.Single(StoredElement("1").SelectNodes("mail"));
            Assert.Equal("name2", db.Get("2").Name);
        }

        [Fact]
        public void Update_WithUnwritablePropertyReturnsFalseAndKeepsStoredElement()
        {
            GCollection<Person> db = OpenPeople("1");
            Person p = db.Get("1");
            p.Age = 99;
            // Broken makes the Note getter throw during Update; the test expects false, with Age
            // 20 and Email left unchanged in the stored element.
            p.Broken = true;
            Assert.False(db.Update(p));
            Person back = db.Get("1");
            Assert.Equal((20, "1@x"), (back.Age, back.Email));
        }

        [Fact]
        public void GetAndUpdate_ThrowOnMissingObject()
        {
            GCollection<Person> db = OpenPeople("1");
            // A missing id surfaces as XmlException from both Get and Update, while a null object
            // gives NullReferenceException.
            Assert.Throws<XmlException>(() => db.Get("2"));
            Assert.Throws<XmlException>(() => db.Update(new Person { ID = "2", Name = "x" }));
            Assert.Throws<NullReferenceException>(() => db.Update(null));
        }

        [Fact]
        public void Delete_RemovesObjects()
        {
            GCollection<Person> db = OpenPeople("1", "2", "3", "4", "5");
            db.Delete(new Person { ID = "1" });
            db.DeleteAt("2");
            // Delete takes an object carrying only an ID, DeleteAt an id string and DeleteAll a
            // predicate; of ids 1 to 5 only 5 remains, and then FlushDB empties the store.
            db.DeleteAll(p => p.ID == "3" || p.ID == "4");
            Assert.Equal(new[] { "5" }, db.GetList().ConvertAll(x => x.ID));
            db.FlushDB();
            Assert.Empty(db.GetList());
        }

        [Fact]
        public void XmlAttributes_MapPropertiesBothWays()
        {
            OpenPeople("1").SaveDB();
            XmlElement stored = StoredElement("1");
            Assert.Equal("n1", stored.GetAttribute("nick"));
            Assert.Equal("1@x", stored.SelectSingleNode("mail").InnerText);
            Assert.Equal("c1", stored.SelectSingleNode("city").InnerText);
            Assert.Equal("String", ((XmlElement)stored.SelectSingleNode("city")).GetAttribute("type"));

            GCollection<Person> db = new GCollection<Person>(_path);
            db.LoadDB();
            Person p = db.Get("1");
            Assert.Equal(("n1", "1@x", "c1"), (p.Nick, p.Email, p.City));
        }

        [Fact]
        public void TypedValues_SurviveSaveAndLoad()
        {
            // Values sit near type limits, such as UShort 65535, a large ULong and a leap-day
            // date, so any lossy text conversion shows up on reload.
            Values v = new Values { ID = "v", Text = "t", Flag = true, Short = -3, Int = -70000, Long = -5000000000,
                UShort = 65535, UInt = 4000000000, ULong = 18000000000000000000, Float = 1.5f, Double = 2.25,
                Date = new DateTime(2024, 2, 29, 13, 45, 10), Price = 19.99m, Day = DayOfWeek.Friday, Letter = 'q' };
            GCollection<Values>.CreateDB(_path);
            GCollection<Values> db = new GCollection<Values>(_path);
            db.LoadDB();
            db.Add(v);
            db.SaveDB();
            db.LoadDB();
            Values back = db.Get("v");
            Assert.Equal((v.Text, v.Flag, v.Short, v.Int, v.Long, v.UShort, v.UInt, v.ULong, v.Float, v.Double, v.Date),
                (back.Text, back.Flag, back.Short, back.Int, back.Long, back.UShort, back.UInt, back.ULong, back.Float, back.Double, back.Date));
            Assert.Equal((v.Price, v.Day, v.Letter), (back.Price, back.Day, back.Letter));
        }
    }
}
