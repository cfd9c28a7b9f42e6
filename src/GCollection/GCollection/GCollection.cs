/*
 * Stores objects of a type T as XML elements under one root element and reads them back by
 * reflection. The file is loaded into and saved from an in-memory XmlDocument held in
 * _xmlDocument: LoadDB fills it from _xmlPath, the CRUD methods change only that copy, and SaveDB
 * writes it back. Add and Update send each public property through GXmlSerializer, and Get and
 * GetList read each one back through GObjectDeserializer. Both sides use GObjectManager to turn
 * values into text and back. A property with no custom attributes becomes a child element tagged
 * with its lowercase name and a "type" attribute. A property whose first attribute is XmlAttribute
 * or XmlElement follows that attribute's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;
namespace GCollection
{
    /// <summary>
    /// Get, Update, Delete and DeleteAt find records by an "id" attribute. That attribute exists
    /// only when a property is mapped to it, for example a property named ID marked [XmlAttribute]
    /// with no name.
    /// </summary>
    public class GCollection<T>
    {
        public virtual XmlDocument _xmlDocument { get; set; }
        public virtual string _xmlPath { get; set; }
        /// <summary>
        /// The document created here has no root element, so LoadDB has to run before Add, GetList
        /// or FlushDB, which all use DocumentElement.
        /// </summary>
        public  GCollection(string xmlPath)
        {
            _xmlDocument = new XmlDocument();
            _xmlPath = xmlPath;
        }

        #region DB Operations
        /// <summary>
        /// Overwrites the file at _xmlPath with an empty &lt;root/&gt;. It leaves _xmlDocument
        /// untouched, so call LoadDB afterwards to work on the new file.
        /// </summary>
        public virtual void CreateDB()
        {
            XmlDocument doc = new XmlDocument();  
            XmlElement root = doc.CreateElement("root");
            doc.AppendChild(root);
            doc.Save(_xmlPath);
        }
        /// <summary>
        /// Same as the instance CreateDB but needs no collection object, so a file can be set up
        /// before one is built.
        /// </summary>
        public static void CreateDB(string xmlPath)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("root");
            doc.AppendChild(root);
            doc.Save(xmlPath);
        }
        /// <summary>
        /// Replaces the in-memory document, which drops any changes that SaveDB has not yet
        /// written.
        /// </summary>
        public virtual void LoadDB()
        {
            _xmlDocument = new XmlDocument();
            _xmlDocument.Load(_xmlPath);           
        }
        /// <summary>
        /// Also repoints _xmlPath, so later SaveDB and LoadDB calls use the new file.
        /// </summary>
        public virtual void LoadDB(string xmlPath)
        {
            _xmlPath = xmlPath;
            _xmlDocument = new XmlDocument();
            _xmlDocument.Load(xmlPath);
        }
        public virtual void SaveDB()
        {
            _xmlDocument.Save(_xmlPath);
        }
        /// <summary>
        /// After this, every operation that touches _xmlDocument fails until LoadDB is called
        /// again.
        /// </summary>
        public virtual void CloseDB()
        {
            _xmlDocument = null;
        }
        /// <summary>
        /// RemoveAll clears the root's attributes as well as its children. The file changes only
        /// when SaveDB is called.
        /// </summary>
        public virtual void FlushDB()
        {
            _xmlDocument.DocumentElement.RemoveAll();
        }
        #endregion

        #region CRUD Operations
        /// <summary>
        /// Builds a fresh T, which needs a public parameterless constructor, and fills it from the
        /// first element anywhere in the document whose id attribute equals the given id.
        /// </summary>
        public virtual T Get(string id)
        {
            Type typeInfo = typeof(T);
            IList<PropertyInfo> propsInfo = new List<PropertyInfo>(typeInfo.GetProperties());
            T gObject = (T)Activator.CreateInstance(typeInfo);
            string query = string.Format("//*[@id={0}]", ToXPathLiteral(id));
            // retrive matching gobject
            XmlElement gObjectXmlElement = (XmlElement)_xmlDocument.SelectSingleNode(query);
            if (gObjectXmlElement == null)
            {
                // A missing record raises an error here, unlike a missing property, which is
                // silently skipped below.
                throw new XmlException();
            }
            // set gobject properties
            foreach (PropertyInfo propertyInfo in propsInfo)
            {
                try
                {
                    string propName = propertyInfo.Name;
                    string propNameToLower = propertyInfo.Name.ToLower();
                    // Only the first attribute is used. If it is neither XmlAttribute nor
                    // XmlElement, the deserializer does nothing and the property keeps its default
                    // value.
                    object[] propAttrs = propertyInfo.GetCustomAttributes(false);
                    if (propAttrs == null || propAttrs.Length == 0)
                    {
                        GObjectDeserializer.WriteXmlElementToGProperty(ref gObject, gObjectXmlElement, propNameToLower, propName);
                        continue;
                    }
                    GObjectDeserializer.SerializeXmlElementToGProperty(ref gObject, gObjectXmlElement, propAttrs[0], propName);
                }
                catch
                {
                    // dont propagate exception, let other gobject properties resolved
                }
            }
            // Any property that failed to read (missing node, missing "type" attribute or bad
            // conversion) keeps the value the constructor gave it.
            return gObject;
        }
        /// <summary>
        /// Reads every direct child of the root as a T, regardless of its tag name. Each property
        /// is resolved the same way as in Get.
        /// </summary>
        public virtual List<T> GetList()
        {
            Type typeInfo = typeof(T);
            List<T> gObjectList = new List<T>();
            IList<PropertyInfo> propsInfo = new List<PropertyInfo>(typeInfo.GetProperties());

            // retrive matching gobjects
            XmlNodeList gObjectXmlElements = _xmlDocument.DocumentElement.ChildNodes;

            for (int i = 0; i < gObjectXmlElements.Count; i++)
            {
                // This cast sits outside the try, so the root is expected to hold only elements,
                // without comments or whitespace nodes.
                XmlElement gObjectXmlElement = (XmlElement)gObjectXmlElements[i];
                T gObject = (T)Activator.CreateInstance(typeInfo);
                // set gobject properties
                foreach (PropertyInfo propertyInfo in propsInfo)
                {
                    // handle the exception as last line of defence so that no gobject gets left out due to some error
                    try
                    {
                        string propName = propertyInfo.Name;
                        string propNameToLower = propertyInfo.Name.ToLower();
                        object[] propAttrs = propertyInfo.GetCustomAttributes(false);
                        if (propAttrs == null || propAttrs.Length == 0)
                        {
                            GObjectDeserializer.WriteXmlElementToGProperty(ref gObject,gObjectXmlElement, propNameToLower, propName);
                            continue;
                        }
                        GObjectDeserializer.SerializeXmlElementToGProperty(ref gObject,gObjectXmlElement, propAttrs[0], propName);
                    }
                    catch (Exception)
                    {
                        // dont propagate exception, let other gobject properties resolved
                    }                   
                }
                gObjectList.Add(gObject);
            }

            return gObjectList;
        }
        /// <summary>
        /// The new element is tagged with T's lowercase name, for example "person". It is appended
        /// at the end of the root and reaches the file only on SaveDB.
        /// </summary>
        public virtual void Add(T gObject)
        {        
            Type typeInfo = typeof(T);
            List<PropertyInfo> propsInfo = new List<PropertyInfo>(typeInfo.GetProperties());
            XmlElement gObjectXmlElement = _xmlDocument.CreateElement(typeInfo.Name.ToLower());
            
            foreach (var propertyInfo in propsInfo)
            {
                // handle the exception as last line of defence so that no gobject gets left behind due to some error
                try
                {
                    // Passing true (update mode) is harmless on a new element: each lookup for an
                    // existing child finds nothing, so a new child is created.
                    GXmlSerializer.WriteGPropertyToXmlElement(true, ref gObject, _xmlDocument, ref gObjectXmlElement, propertyInfo);
                }
                catch
                {
                    // dont propagate exception, let other gobject properties resolved
                }               
            }

            // add the gobjectXmlElement to the root xml file
            _xmlDocument.DocumentElement.AppendChild(gObjectXmlElement);
            
        }
        /// <summary>
        /// Finds the stored element through the object's ID property and rewrites each property in
        /// place. Returns false, with the old XML put back, when any property fails to write.
        /// </summary>
        public virtual bool Update(T gObject)
        {
            if (gObject == null)
            {
                throw new NullReferenceException("parameter gObject cannot be null!!");
            }
            Type typeInfo = typeof(T);
            List<PropertyInfo> propsInfo = new List<PropertyInfo>(typeInfo.GetProperties());

            string query = string.Format("//*[@id={0}]", ToXPathLiteral(GObjectManager.GetPropertyValue<string>(gObject, "ID")));
            XmlElement gObjectXmlElement = (XmlElement)_xmlDocument.SelectSingleNode(query);
            if (gObjectXmlElement == null)
            {
                throw new XmlException("gObject not found in the GCollection database");
            }
            // The deep copy is taken before any writes, because properties written before a
            // failure have already changed the live element.
            XmlElement gObjectXmlElementOriginal = (XmlElement)gObjectXmlElement.Clone();
            bool isUpdated = true;
            foreach (PropertyInfo propertyInfo in propsInfo)
            {
                // handle the exception as last line of defence so that if there is an exception gobject gets restored back to original xml
                try
                {
                    GXmlSerializer.WriteGPropertyToXmlElement(true, ref gObject, _xmlDocument, ref gObjectXmlElement, propertyInfo);
                }
                catch
                {  
                    isUpdated = false;
                    // Stops at the first failing property; the properties after it are not
                    // attempted.
                    break;
                }
            }
            if (isUpdated == false)
            {
                // restore the original xml
                RestoreOriginalGObjectXml(query, ref gObjectXmlElement, ref gObjectXmlElementOriginal);
            }
            return isUpdated;
        }
        /// <summary>
        /// Looks the element up through the object's ID property. If no element matches, targetNode
        /// is null and RemoveChild is called on nothing, so an exception is thrown.
        /// </summary>
        public virtual void Delete(T gObject)
        {
            string propertyValue = GObjectManager.GetPropertyValue<string>(gObject, "ID");
            string query = string.Format("//*[@id={0}]", ToXPathLiteral(propertyValue));
            XmlElement targetNode = (XmlElement)_xmlDocument.SelectSingleNode(query);
            targetNode.ParentNode.RemoveChild(targetNode);
        }
        public virtual void DeleteAt(string id)
        {
            string query = string.Format("//*[@id={0}]", ToXPathLiteral(id));
            XmlElement targetNode = (XmlElement)_xmlDocument.SelectSingleNode(query);
            targetNode.ParentNode.RemoveChild(targetNode);
        }
        /// <summary>
        /// Works on a full GetList snapshot, then removes each match with its own id query. Objects
        /// whose id no longer matches an element make Delete throw.
        /// </summary>
        public virtual void DeleteAll(Predicate<T> match)
        {
            List<T> gObjectsToDelete = GetList().FindAll(match);
            foreach (T gObject in gObjectsToDelete)
            {
                Delete(gObject);
            }
        }
        /// <summary>
        /// Replaces the changed element with the saved copy. The copy is appended to the end of the
        /// parent, so its place among its siblings can change.
        /// </summary>
        private void RestoreOriginalGObjectXml(string query, ref XmlElement gObjectXmlElement, ref XmlElement gObjectXmlClone)
        {
            try
            {
                XmlNode parentNode = gObjectXmlElement.ParentNode;
                try
                {
                    parentNode.RemoveChild(gObjectXmlElement);
                }
                catch
                {
                    // the element is no longer attached, look it up again
                    gObjectXmlElement = (XmlElement)_xmlDocument.SelectSingleNode(query);
                    parentNode = gObjectXmlElement.ParentNode;
                    parentNode.RemoveChild(gObjectXmlElement);
                }
                parentNode.AppendChild(gObjectXmlClone);
            }
            catch
            {
                // dont propagate exception, the original xml could not be restored
            }
        }

        // builds an xpath string literal so that quotes in the value cannot alter the query
        private static string ToXPathLiteral(string value)
        {
            // A null id becomes the empty literal, which matches only elements whose id attribute
            // is empty.
            if (value == null)
            {
                return "''";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            // XPath 1.0 literals have no escape character, so a value containing both quote kinds
            // is split. For example a'b"c becomes concat('a', "'", 'b"c').
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        #endregion

        #region XML Serializer - GObject Deserializer
        // Inner class to deserizlize gobjects serialized using xmlserializer attributes
        class GObjectDeserializer
        {           

            /// <summary>
            /// Reads a property mapped by an XmlAttribute or XmlElement attribute; any other
            /// attribute type falls through and does nothing. An empty AttributeName or ElementName
            /// means the lowercase property name is used.
            /// </summary>
            public static void SerializeXmlElementToGProperty(ref T o, XmlElement mainNode, object attr, string gObjectPropertyName)
            {
                XmlAttributeAttribute xmlAttribute = attr as XmlAttributeAttribute;
                string propNameToLower = gObjectPropertyName.ToLower();
                if (xmlAttribute != null)
                {
                    //Populate gObject property from the Xml attribute defined in the custom attribute
                    XmlAttribute rootAttribute = mainNode.Attributes[xmlAttribute.AttributeName != "" ? xmlAttribute.AttributeName : propNameToLower];
                    // The attribute text is assigned as a string, without the type-based
                    // conversion that elements get. If SetValue rejects it, GObjectManager
                    // swallows the error.
                    GObjectManager.SetPropertyValue<T>(ref o, gObjectPropertyName, rootAttribute.InnerText);
                    return;
                }
                XmlElementAttribute xmlElement = attr as XmlElementAttribute;
                if (xmlElement != null)
                {
                    //Populate gObject property from the Xml element defined in the custom attribute
                    WriteXmlElementToGProperty(ref o, mainNode, xmlElement.ElementName != "" ? xmlElement.ElementName : propNameToLower, gObjectPropertyName);
                    return;
                }
            }

            // Not using custom xml attributes during serialization
            // So all properties will be handled in the default way
            // i.e. Writing gobject properties as xml element
            public static void WriteXmlElementToGProperty(ref T gObject, XmlElement node, string nodeName, string gObjectPropertyName)
            {
                // Looks up a direct child by name, relative to the record element. If the child or
                // its "type" attribute is missing, the null reference throws and the caller's
                // catch skips this property.
                XmlElement childNode = (XmlElement)node.SelectSingleNode(nodeName);
                string propertyType = childNode.GetAttributeNode("type").InnerText;
                string value = childNode.InnerText;
                GObjectManager.SetPropertyValueFromString<T>(ref gObject, propertyType, gObjectPropertyName, value);
            }
        }

        class GXmlSerializer
        {
            /// <summary>
            /// In update mode an existing attribute or child has its text overwritten. Otherwise a
            /// new one is added. Attributes get no "type" marker; elements do.
            /// </summary>
            public static void SerializeGPropertyToXmlElement(bool update, XmlDocument _xmlDocument,ref XmlElement mainNode, Attribute attr
                ,string propNameToLower, string propValue, string propType)
            {
                XmlAttributeAttribute xmlAttribute = attr as XmlAttributeAttribute;
                if (xmlAttribute != null)
                {
                    if (update)
                    {
                        //update the the Xml attribute defined in the custom attribute
                        XmlAttribute rootAttribute = mainNode.Attributes[xmlAttribute.AttributeName != "" ? xmlAttribute.AttributeName : propNameToLower];
                        if (rootAttribute != null)
                        {
                            rootAttribute.InnerText = propValue;
                            return;
                        }
                        
                    }
                    //add the xml attribute as defined in the custom attribute
                    XmlAttribute xmlAttr = CreateXmlAttributeFromSerializerAttribute(_xmlDocument, xmlAttribute, propNameToLower, propValue);
                    mainNode.Attributes.Append(xmlAttr);
                    return;
                }
                XmlElementAttribute xmlElement = attr as XmlElementAttribute;
                if (xmlElement != null)
                {
                    if (update)
                    {
                        //update  xml element as defined in the custom attribute
                        XmlElement childElement = (XmlElement)mainNode.SelectSingleNode(xmlElement.ElementName != "" ? xmlElement.ElementName : propNameToLower);
                        if (childElement != null)
                        {
                            childElement.InnerText = propValue;
                            return;
                        }
                    }                   
                    // add the xml element as defined in the cutom attribute
                    XmlElement xmlElemnt = CreateXmlElementFromSerializerAttribute(_xmlDocument, xmlElement, propNameToLower, propValue, propType);
                    mainNode.AppendChild(xmlElemnt);
                    return;
                }
            }

            // there are no custom xml attributes defined while serialization of gobject properties
            // so all gobject properties will be handled in a default way
            // i.e. gobject property = _xmlDocument.CreateElement(gobjectPropertyName);
            public static void WriteGPropertyToXmlElement(bool update, ref T gObject, XmlDocument _xmlDocument, ref XmlElement gObjectXmlElement, PropertyInfo property)
            {
                
               
                // serialize gobject properties and their values to xml object
                string propName = property.Name;
                string propNameToLower = property.Name.ToLower();
                string propType = "";
                // propType is the short runtime type name, such as "Int32". It is stored so
                // SetPropertyValueFromString can pick the parser on the way back.
                string propValue = GObjectManager.GetPropertyValueAsString(gObject, property, propName,out propType);
               

                //Depending on the xml attribute defined in gobjects custom attribtues, the xml is serialized
                object[] propAttributes = property.GetCustomAttributes(false);
                if (propAttributes == null || propAttributes.Length == 0)
                {
                    if (update)
                    {
                        // In update mode only the text of the existing child is replaced. Its
                        // "type" attribute stays as first written.
                        XmlElement childElement = (XmlElement)gObjectXmlElement.SelectSingleNode(propNameToLower);
                        if (childElement != null)
                        {
                            childElement.InnerText = propValue;
                            return;
                        }
                    }
                    
                    //if no xml attribute is defined on gobject property, then 
                    //the default property will be i.e. xml element with its tag same as the property name
                    XmlElement childElementForProperty = _xmlDocument.CreateElement(propNameToLower);
                    // For an int Age of 42 this produces <age type="Int32">42</age>.
                    childElementForProperty.SetAttribute("type", propType);
                    childElementForProperty.InnerText = propValue;
                    gObjectXmlElement.AppendChild(childElementForProperty);
                    return;
                }
                // a custom xml attribute is defined for gobject property in gobject, so handle accordingly

                SerializeGPropertyToXmlElement(true, _xmlDocument,ref gObjectXmlElement, (Attribute)propAttributes[0], propNameToLower,propValue,propType);
                return;
            }

            private static XmlAttribute CreateXmlAttributeFromSerializerAttribute(XmlDocument _xmlDocument, XmlAttributeAttribute xmlAttribute, string propName, string propValue)
            {
                XmlAttribute xmlAttr = _xmlDocument.CreateAttribute(xmlAttribute.AttributeName != "" ? xmlAttribute.AttributeName : propName);
                xmlAttr.InnerText = propValue;
                return xmlAttr;
            }

            private static XmlElement CreateXmlElementFromSerializerAttribute(XmlDocument _xmlDocument, XmlElementAttribute xmlElement, string propName, string propValue, string propType)
            {
                XmlElement xmlElemnt = _xmlDocument.CreateElement(xmlElement.ElementName != "" ? xmlElement.ElementName : propName);
                xmlElemnt.SetAttribute("type", propType);
                xmlElemnt.InnerText = propValue;
                return xmlElemnt;
            }
        }
        #endregion
    }
    public class GObjectManager
    {
        /// <summary>
        /// Returns default(Q) on any failure: a null object, a missing property (the name match is
        /// case-sensitive), or a value that cannot be cast to Q.
        /// </summary>
        public static Q GetPropertyValue<Q>(object o, string propertyName)
        {
            try
            {
                return (Q)o.GetType().GetProperty(propertyName).GetValue(o, null);
            }
            catch
            {
                return default(Q);
            }
        }
        /// <summary>
        /// Errors are swallowed, so a property that is missing, read-only or given a value of the
        /// wrong type keeps its current value without notice.
        /// </summary>
        public static void SetPropertyValue<Q>(ref Q o, string propertyName, object propertyValue)
        {
            try
            {
                PropertyInfo p = o.GetType().GetProperty(propertyName);
                p.SetValue(o, propertyValue);
            }
            catch
            {
                
            }          
        }
        public static string GetPropertyValueAsString(object gObject, PropertyInfo prop, string propertyName, out string propertyType)
        {
            string value = "";
            // The runtime type of a non-null value is preferred over the declared type. A boxed
            // int in an object property is therefore recorded as "Int32". A null value falls back
            // to the declared type.
            Type t = prop.GetValue(gObject)?.GetType() ?? prop.PropertyType;
            propertyType = t.Name;

            if (t == typeof(String))
            {
                value = GetPropertyValue<string>(gObject, propertyName);
            }
            else if (t == typeof(bool))
            {
                value = GetPropertyValue<bool>(gObject, propertyName).ToString();
            }
            else if (t == typeof(Int16))
            {
                value = GetPropertyValue<Int16>(gObject, propertyName).ToString();
            }
            else if (t == typeof(Int32))
            {
                value = GetPropertyValue<Int32>(gObject, propertyName).ToString();
            }
            else if (t == typeof(Int64))
            {
                value = GetPropertyValue<Int64>(gObject, propertyName).ToString();
            }
            else if (t == typeof(UInt16))
            {
                value = GetPropertyValue<UInt16>(gObject, propertyName).ToString();
            }
            else if (t == typeof(UInt32))
            {
                value = GetPropertyValue<UInt32>(gObject, propertyName).ToString();
            }
            else if (t == typeof(UInt64))
            {
                value = GetPropertyValue<UInt64>(gObject, propertyName).ToString();
            }
            else if (t == typeof(Single))
            {
                value = GetPropertyValue<Single>(gObject, propertyName).ToString();
            }
            else if (t == typeof(Double))
            {
                value = GetPropertyValue<Double>(gObject, propertyName).ToString();
            }
            else if (t == typeof(DateTime))
            {
                // Both this ToString and the DateTime.TryParse on the reading side use the current
                // culture.
                value = GetPropertyValue<DateTime>(gObject, propertyName).ToString();
            }
            else if (TypeDescriptor.GetConverter(t).CanConvertFrom(typeof(string)))
            {
                value = TypeDescriptor.GetConverter(t).ConvertToString(prop.GetValue(gObject));
            }
            return value;
        }
        /// <summary>
        /// propertyType must be one of the names produced by GetPropertyValueAsString. Any other
        /// name goes to the declared property type's TypeConverter.
        /// </summary>
        public static void SetPropertyValueFromString<T>(ref T gObject, string propertyType, string propertyName, string propertyValue)
        {
            object value=propertyValue;
            switch (propertyType)
            {
                case "String":
                    value = propertyValue;
                    break;
                case "Boolean":
                    // Unlike the TryParse cases, text that is not "True" or "False" throws here.
                    // The exception reaches the caller's catch.
                    value = Convert.ToBoolean(propertyValue);
                    break;
                case "Int16":
                    short tempInt16;
                    // A failed parse leaves the out value at zero, so text like "abc" is stored as
                    // 0 instead of raising an error.
                    short.TryParse(propertyValue, out tempInt16);
                    value = tempInt16;
                    break;
                case "Int32":
                    int tempInt32;
                    int.TryParse(propertyValue, out tempInt32);
                    value = tempInt32;
                    break;
                case "Int64":
                    long tempInt64;
                    long.TryParse(propertyValue, out tempInt64);
                    value = tempInt64;
                    break;
                case "UInt16":
                    ushort tempUInt16;
                    ushort.TryParse(propertyValue, out tempUInt16);
                    value = tempUInt16;
                    break;
                case "UInt32":
                    uint tempUInt32;
                    uint.TryParse(propertyValue, out tempUInt32);
                    value = tempUInt32;
                    break;
                case "UInt64":
                    ulong tempUInt64;
                    ulong.TryParse(propertyValue, out tempUInt64);
                    value = tempUInt64;
                    break;
                case "Single":
                    float tempFloat;
                    float.TryParse(propertyValue, out tempFloat);
                    value = tempFloat;
                    break;
                case "Double":
                    double tempDouble;
                    double.TryParse(propertyValue, out tempDouble);
                    value = tempDouble;
                    break;
                case "DateTime":
                    DateTime tempDateTime;
                    DateTime.TryParse(propertyValue, out tempDateTime);
                    value=tempDateTime;
                    break;
                default:
                    // Uses the declared type, not the stored name, so a missing property throws
                    // here.
                    value = TypeDescriptor.GetConverter(gObject.GetType().GetProperty(propertyName).PropertyType).ConvertFromString(propertyValue);
                    break;
            }
            SetPropertyValue<T>(ref gObject, propertyName, value);
        }
    }
}
