/*
 * Static XmlSerializer helpers that write an object to a .xml file and read one back from a file
 * path or from a TextAsset's text. Both readers turn off DTD processing and external resolution on
 * their XmlReader. A null value writes nothing, and any failure is rethrown wrapped in a generic
 * exception that keeps the original as its inner exception.
 */
using UnityEngine;
using System.IO;  
using System.Xml.Serialization;
using System.Xml;



public class XMLTransport {
	
	public static void	Serialize<T>(T value, string level)
	{
		if(value != null){
			try{
				XmlSerializer serializer        = new XmlSerializer(typeof(T));
				// FileMode.Create replaces any existing file of this name; .xml is appended to the
				// given name.
				FileStream filestream						= new FileStream(level + ".xml",FileMode.Create);
				serializer.Serialize(filestream,value);
				filestream.Close();
				
			}		
			catch(System.Exception exception){ 
				throw new System.Exception("An error occurred",exception);
			}
		}
	}
	
	public static T Load<T> (string fileName)
	{
		try{
			
			// Load takes the full file name, extension included, unlike Serialize.
			FileStream filestream					= File.Open (fileName, FileMode.Open);
			XmlSerializer ser							= new XmlSerializer(typeof(T));   
			XmlReader reader						= XmlReader.Create(filestream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
			
			var unitobj = (T) ser.Deserialize(reader);      
			filestream.Close();
			
			return unitobj;
		}
		catch(System.Exception exception)
		{
			throw new System.Exception("An error occurred",exception);
		}
	}

	public static T LoadFromResources<T>(TextAsset asset)
	{
		try{
			XmlDocument xmlDoc                      = new XmlDocument();  
			XmlSerializer ser       = new XmlSerializer(typeof(T));   
			StringReader sr             = new StringReader(  asset.ToString());;
			XmlReader reader            = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });
			var unitobj                 = (T) ser.Deserialize(reader);        
			sr.Close();
			
			return unitobj;
		}
		catch(System.Exception exception)
		{
			throw new System.Exception("An error occurred",exception);
		}
	}
	

}
