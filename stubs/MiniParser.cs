// Stand-in for Mono.Xml's MiniParser (a small SAX-style XML parser shipped with Unity projects),
// written from its callers here: it reads the characters from IReader.Read until -1, hands them to
// System.Xml and tells the handler about the document in order.
using System.IO;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
	public interface IReader
	{
		int Read();
	}

	public interface IAttrList
	{
		// The attribute's value, or null when it is absent.
		string GetValue(string name);
	}

	public interface IHandler
	{
		void OnStartParsing(MiniParser parser);
		void OnStartElement(string name, IAttrList attrs);
		void OnEndElement(string name);
		void OnChars(string ch);
		void OnEndParsing(MiniParser parser);
	}

	public class MiniParser
	{
		sealed class AttrList : IAttrList
		{
			readonly XmlReader _reader;
			public AttrList(XmlReader reader) { _reader = reader; }
			public string GetValue(string name) { return _reader.GetAttribute(name); }
		}

		public void Parse(IReader reader, IHandler handler)
		{
			StringBuilder text = new StringBuilder();
			for (int c = reader.Read(); c != -1; c = reader.Read()) text.Append((char)c);
			handler.OnStartParsing(this);
			using (XmlReader xml = XmlReader.Create(new StringReader(text.ToString()), new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true }))
			{
				while (xml.Read())
				{
					switch (xml.NodeType)
					{
						case XmlNodeType.Element:
							handler.OnStartElement(xml.Name, new AttrList(xml));
							if (xml.IsEmptyElement) handler.OnEndElement(xml.Name);
							break;
						case XmlNodeType.EndElement:
							handler.OnEndElement(xml.Name);
							break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA:
							handler.OnChars(xml.Value);
							break;
					}
				}
			}
			handler.OnEndParsing(this);
		}
	}
}
