// Stand-in for Unity's UnityEngine.JsonUtility, with the engine's rules: public and [SerializeField]
// fields of [Serializable] types, lists and arrays of them, enums as numbers; not properties,
// dictionaries or DateTime. Null nested objects are written as default instances, null strings as "",
// as the engine writes them. Parsing and printing hand on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			return Write(obj, obj.GetType(), 0).ToString(prettyPrint ? Formatting.Indented : Formatting.None);
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json))
				return null;
			JToken token = JToken.Parse(json);
			if (!(token is JObject o))
				throw new ArgumentException("JSON must represent an object type.");
			// Any type is created here, including MonoBehaviour and ScriptableObject types, unlike
			// Unity, whose FromJson throws ArgumentException for types derived from
			// UnityEngine.Object and leaves those to FromJsonOverwrite.
			object target = Activator.CreateInstance(type, true);
			Populate(target, type, o);
			return target;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			Populate(objectToOverwrite, objectToOverwrite.GetType(), JObject.Parse(json));
		}

		static JToken Write(object value, Type type, int depth)
		{
			if (type == typeof(string))
				return new JValue((string)value ?? "");
			if (type.IsEnum)
				return new JValue(Convert.ToInt64(value));
			if (type.IsPrimitive)
				return new JValue(value);
			if (typeof(Object).IsAssignableFrom(type))
				return new JObject(new JProperty("instanceID", value is Object o && o ? o.GetInstanceID() : 0));
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				JArray array = new JArray();
				if (value != null)
					foreach (object item in (IEnumerable)value)
						array.Add(Write(item, element, depth + 1));
				return array;
			}
			JObject result = new JObject();
			if (depth > 10)
				return result;
			if (value == null)
				value = Activator.CreateInstance(type, true);
			foreach (FieldInfo f in Serialization.SerializedFields(type))
				result[f.Name] = Write(f.GetValue(value), f.FieldType, depth + 1);
			return result;
		}

		static void Populate(object target, Type type, JObject o)
		{
			foreach (FieldInfo f in Serialization.SerializedFields(type))
			{
				if (!o.TryGetValue(f.Name, out JToken token))
					continue;
				if (typeof(Object).IsAssignableFrom(f.FieldType))
					continue;
				f.SetValue(target, Read(token, f.FieldType));
			}
		}

		static object Read(JToken token, Type type)
		{
			if (token.Type == JTokenType.Null)
				return type.IsValueType ? Activator.CreateInstance(type) : (type == typeof(string) ? "" : null);
			if (type == typeof(string))
				return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
			if (type.IsEnum)
				return token.Type == JTokenType.String ? Enum.Parse(type, (string)token) : Enum.ToObject(type, (long)token);
			if (type == typeof(bool))
				return token.Type == JTokenType.Boolean ? (bool)token : Convert.ToInt64(((JValue)token).Value, CultureInfo.InvariantCulture) != 0;
			if (type.IsPrimitive)
				return Convert.ChangeType(((JValue)token).Value, type, CultureInfo.InvariantCulture);
			if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
				if (token is JArray array)
					foreach (JToken item in array)
						list.Add(Read(item, element));
				if (!type.IsArray)
					return list;
				Array result = Array.CreateInstance(element, list.Count);
				list.CopyTo(result, 0);
				return result;
			}
			object instance = Activator.CreateInstance(type, true);
			if (token is JObject o)
				Populate(instance, type, o);
			return instance;
		}
	}
}
