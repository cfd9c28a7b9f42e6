/*
 * Runs a small demo of a generic XML-backed object store: using the file path from the first
 * argument, it creates the file if missing, loads it, adds two people, raises one's age, deletes
 * the other by id, saves, and prints each remaining record.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GCollection;
namespace GCollection.Example
{
    public class Person
    {
        /// <summary>
        /// Stored as an id attribute, this is the key Main passes to Get and DeleteAt.
        /// </summary>
        [XmlAttribute("id")]
        public string ID { get; set; }
        public string Name { get; set; }
        public int Age { get; set; }
        [XmlElement("mail")]
        public string Email { get; set; }
    }

    class Program
    {
        static void Main(string[] args)
        {
            string xmlPath = args[0];
            if (!File.Exists(xmlPath))
            {
                GCollection<Person>.CreateDB(xmlPath);
            }
            GCollection<Person> people = new GCollection<Person>(xmlPath);
            people.LoadDB();
            people.Add(new Person { ID = "1", Name = "Ada", Age = 36, Email = "ada@example.org" });
            people.Add(new Person { ID = "2", Name = "Alan", Age = 41, Email = "alan@example.org" });

            Person ada = people.Get("1");
            ada.Age = 37;
            people.Update(ada);
            people.DeleteAt("2");
            people.SaveDB();

            foreach (Person person in people.GetList())
            {
                Console.WriteLine("{0} {1} {2} {3}", person.ID, person.Name, person.Age, person.Email);
            }
        }
    }
}
