/*
 * Static helpers that convert objects to JSON with Unity's JsonUtility and back, reading from a
 * file path or a TextAsset. A null value writes nothing. Any failure is rethrown wrapped in a
 * generic exception that keeps the original as its inner exception.
 */
using System.IO;
using UnityEngine;

public class JSONTransport : MonoBehaviour {

	public static void	Serialize<T>(T value, string level)	{
		if(value != null){
			try{
				string dataAsJson = JsonUtility.ToJson(value);
				// The .json extension is appended here, whereas Load expects the full file name.
				File.WriteAllText(level + ".json",dataAsJson);
			}		
			catch(System.Exception exception){ 
				throw new System.Exception("An error occurred",exception);
			}
		}
	}
	
	public static T Load<T>(string fileName)
	{
		try{
			
			string loadedData = File.ReadAllText (fileName); 
			
			T t = JsonUtility.FromJson<T>(loadedData);
			
			return t;
		}
		catch(System.Exception exception)
		{
			throw new System.Exception("An error occurred",exception);
		}
	}

	public static T LoadFromResources<T>(TextAsset asset)
	{
		try{
			
			T t = JsonUtility.FromJson<T>(asset.ToString());
			
			return t;
			
		}
		catch(System.Exception exception)
		{
			throw new System.Exception("An error occurred",exception);
		}
	}

}
