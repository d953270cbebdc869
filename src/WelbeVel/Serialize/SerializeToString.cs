/*
 * Extension methods turn any object into an XML string with XmlSerializer and read such a string
 * back into a given type. Every failure is caught and swallowed: serializing returns an empty
 * string and deserializing returns null. The generic form goes through the Type-based form and
 * then casts the result.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;


namespace WelbeVel.Serialize 
{
	public static class SerializeToString 
	{
		public static string XmlSerializeToString(this object objectInstance)
		{
			try
			{
				// A null instance throws when GetType is called, and the catch below turns that
				// into an empty string.
				XmlSerializer serializer = new XmlSerializer(objectInstance.GetType()) ;
				StringBuilder sb = new StringBuilder() ;
				TextWriter writer = new StringWriter(sb) ;
				serializer.Serialize(writer, objectInstance) ;
				return sb.ToString() ;
			}
			catch
			{
				return string.Empty ;
			}
		}
	
		public static T XmlDeserializeFromString<T>(this string objectData)
		{
			return (T)XmlDeserializeFromString(objectData, typeof(T)) ;
		}
	
		public static object XmlDeserializeFromString(this string objectData, Type type)
		{
			try
			{
			var serializer = new XmlSerializer(type) ;
			object result = null ;
			
			TextReader reader = new StringReader(objectData) ;
			// DTDs are rejected and no external resources are resolved, so input containing a DTD
			// throws and comes back as null.
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null } ;
			result = serializer.Deserialize(XmlReader.Create(reader, settings));
			return result ;
			}
			catch
			{
				return null ;
			}
		}
		
	}
}
