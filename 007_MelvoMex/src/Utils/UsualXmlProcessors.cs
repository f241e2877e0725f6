/*
 * Wraps XmlSerializer for one type T with open, serialize or deserialize, and close steps. The
 * base class holds the serializer and an optional underlying stream. Each subclass adds its own
 * XmlWriter or XmlReader, and Open must be called before Serialize or Deserialize. Close shuts the
 * writer or reader first and then the stream. Dispose also clears the serializer, so the instance
 * cannot be reused after it.
 */
#region Using

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

#endregion



namespace MelvoMex.Utils
{
    public abstract class UsualXmlProcessor : IDisposable
    {
        #region Fields

        protected XmlSerializer m_serializer;
        /// <summary>
        /// Set only by the Open overloads that create or take a stream, and closed by Close.
        /// </summary>
        protected Stream m_serializationStream;

        #endregion

        #region Constructors

        protected UsualXmlProcessor(Type typeToHandle)
        {
            m_serializer = new XmlSerializer(typeToHandle);
        }

        #endregion

        #region Methods

        public virtual void Close()
        {
            if (m_serializationStream != null)
            {
                m_serializationStream.Close();
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The serializer is cleared before Close, and no Open overload recreates it.
        /// </summary>
        public void Dispose()
        {
            m_serializer = null;
            Close();
        }

        #endregion
    }

    public class UsualXmlSerializer<T> : UsualXmlProcessor where T : class
    {
        private XmlWriter m_xmlWriter;
        
        public UsualXmlSerializer()
            : base(typeof(T))
        {
        }

        public virtual void Open(string serializationFilePath, bool append)
        {
            // With append set, new XML is written after the file's existing content; otherwise the
            // file is created or truncated.
            m_serializationStream = new FileStream(serializationFilePath, append ? FileMode.Append : FileMode.Create);
            Open(m_serializationStream);
        }

        public void Open(Stream stream)
        {
            // The writer uses UTF-8 and indented output. A stream passed directly to this overload
            // is not stored, so the base Close does not close it.
            Open(XmlWriter.Create(
                    stream,
                    new XmlWriterSettings
                    {
                        Encoding = Encoding.UTF8,
                        Indent = true
                    }));
        }

        public void Open(XmlWriter xmlWriter)
        {
            m_xmlWriter = xmlWriter;
        }

        public void Serialize(T objectToSerialize)
        {
            m_serializer.Serialize(m_xmlWriter, objectToSerialize);
        }

        public override void Close()
        {
            // The writer is closed first so buffered output is flushed before the base class
            // closes the file stream.
            if (m_xmlWriter != null)
            {
                m_xmlWriter.Close();
            }

            base.Close();
        }
    }

    public class UsualXmlDeserializer<T> : UsualXmlProcessor where T : class
    {
        private XmlReader m_xmlReader;

        public UsualXmlDeserializer()
            : base(typeof(T))
        {
        }

        public void Open(string serializationFilePath)
        {
            // The file is opened read-only and shared for reading, so other readers can open it at
            // the same time.
            m_serializationStream = new FileStream(serializationFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            Open(m_serializationStream);
        }

        public void Open(Stream stream)
        {
            // Unlike the serializer, a stream passed in here is stored, so Close also closes a
            // caller's stream.
            m_serializationStream = stream;
            Open(XmlReader.Create(m_serializationStream, new XmlReaderSettings()));
        }

        public void Open(XmlReader xmlReader)
        {
            m_xmlReader = xmlReader;
        }

        public virtual T Deserialize()
        {
            // The result is cast to T, so the XML root must deserialize to T or a subtype.
            return (T)m_serializer.Deserialize(m_xmlReader);
        }

        public override void Close()
        {
            if (m_xmlReader != null)
            {
                m_xmlReader.Close();
            }

            base.Close();
        }
    }
}
