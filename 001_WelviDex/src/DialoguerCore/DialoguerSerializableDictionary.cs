/*
 * A Dictionary that XmlSerializer can read and write, because it implements IXmlSerializable
 * itself. Each entry becomes an item element holding a key element and a value element. Their
 * contents are written and read by separate XmlSerializers built for TKey and TValue. WriteXml
 * emits only the item children, and ReadXml expects exactly that shape inside whatever wrapper
 * element the reader is positioned on.
 */
using System;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DialoguerCore
{
    [XmlRootAttribute("dictionary")]
    public class DialoguerSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {

        #region Constructors
        public DialoguerSerializableDictionary()
        {
        }
        #endregion

        #region IXmlSerializable


        /// <summary>
        /// At the beginning of serialization
        /// </summary>
        /// <returns>null</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Converts an xml file into a Serializable list
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // IsEmptyElement has to be read before Read moves on; a self-closing wrapper has no
            // end element, so returning after consuming it leaves the reader correctly placed.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Each pass consumes one complete item, and the loop stops at the wrapper's closing
            // tag.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");

                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // Dictionary.Add throws on a repeated key, so XML with two items sharing a key
                // fails partway through, after the earlier entries have already been added.
                this.Add(key, value);

                reader.ReadEndElement();
                // MoveToContent skips whitespace and comments, so the EndElement test in the loop
                // condition sees either the next item or the wrapper's close.
                reader.MoveToContent();
            }
            // This consumes the wrapper's end tag, leaving the reader just past the dictionary.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts a Serializable list into an xml file
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

            // Items are written in the Dictionary's enumeration order, and the wrapper element is
            // not written here.
            foreach (TKey key in Keys)
            {
                writer.WriteStartElement("item");

                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement("value");
                TValue value = this[key];
                valueSerializer.Serialize(writer, value);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }
        }
        #endregion

    } //End of Serializable Dictionary Class

}
