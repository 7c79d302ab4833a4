// Stand-in for small Unity types (UnityEngine.Screen, SleepTimeout, SystemInfo, QualitySettings,
// WWW.EscapeURL, FontStyle and the inspector attributes Header, HideInInspector, Space, TextArea,
// Tooltip): plain fixed values; the attributes mark fields and do nothing.
using System;
using System.Net;

namespace UnityEngine
{
	public static class Screen
	{
		// 160 dpi is the baseline density.
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000001"; } }
		public static string operatingSystem { get { return "Linux"; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class WWW
	{
		// Form encoding: a space becomes '+'.
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute() { }
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}
}
