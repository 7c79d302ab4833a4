/*
 * Serializes the inspector-set GameTextList with JsonUtility into the same textList, textKey and
 * textValue JSON shape as the GameText remote default.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameTextList
{
	public List<GameText> textList;
}

[Serializable]
public class GameText
{
	public string textKey;
	public string textValue;
}
public class meFireTexts : MonoBehaviour {

	public GameTextList textUpdate;

	public string createRemoteGameText()
	{
		string str=JsonUtility.ToJson (textUpdate);

		return str; 
	}
		
}
