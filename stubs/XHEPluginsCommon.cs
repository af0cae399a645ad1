// Stand-in for the XHE plug-in SDK (XHEPluginsCommon, XHE.Plugin.Tools), which ships with the XHE host and can't be had here.
// Only the members that the plug-in and examples/Host call, written from those callers.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using XHEPluginsCommon;
using XHEPluginsCommon.Attributes;
using XHEPluginsCommon.ForTests;

namespace XHEPluginsCommon
{
	/// <summary>The host's connection to the script that calls the plug-in.</summary>
	public sealed class PluginConnector
	{
		private string _scriptFolder;

		/// <summary>The folder the calling script runs in: the current directory unless the host sets another.</summary>
		public string ScriptFolder
		{
			get { return _scriptFolder ?? Directory.GetCurrentDirectory(); }
			set { _scriptFolder = value; }
		}
	}

	public abstract class PluginBase
	{
		public static PluginConnector _Connector { get; } = new PluginConnector();

		private readonly TestContentItem[] _testContentItems;

		protected PluginBase(ResourceManager resourceManager, TestContentItem[] testContentItems)
		{
			_testContentItems = testContentItems;
		}

		public abstract ICollection<PluginCommandInfo> Commands { get; }

		public abstract int PluginContentFlags { get; }

		public abstract string GetFullName(string language);

		public abstract Task<string> RunCommand(string command, NameValueCollection args);

		/// <summary>Copies each test content item from the plug-in's own folder to the script folder, keeping its relative path.</summary>
		protected Task InitTest()
		{
			string pluginFolder = Path.GetDirectoryName(GetType().Assembly.Location);
			foreach (TestContentItem item in _testContentItems)
			{
				string target = Path.Combine(_Connector.ScriptFolder, item.RelativePath);
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(Path.Combine(pluginFolder, item.RelativePath), target, true);
			}
			return Task.CompletedTask;
		}
	}

	public sealed class PluginCommandInfo
	{
		public PluginCommandInfo(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}

namespace XHEPluginsCommon.Attributes
{
	public sealed class PluginAttribute : Attribute
	{
	}

	public sealed class WorkClassAttribute : Attribute
	{
	}

	public sealed class CodeGenerationAttribute : Attribute
	{
		public CodeGenerationAttribute(string category, string description, string detail, bool option1, bool option2)
		{
		}
	}

	public sealed class FilePathAttribute : Attribute
	{
	}

	public sealed class CodeGenerationActivityParameterAttribute : Attribute
	{
		public CodeGenerationActivityParameterAttribute(bool value)
		{
		}
	}
}

namespace XHEPluginsCommon.ForTests
{
	public sealed class TestContentItem
	{
		internal TestContentItem(string relativePath)
		{
			RelativePath = relativePath;
		}

		public string RelativePath { get; }
	}

	public static class TestContentItemFactory
	{
		public static TestContentItem CreateManualItem(string relativePath)
		{
			return new TestContentItem(relativePath);
		}
	}
}

namespace XHE.Plugin.Tools
{
	public static class FileTools
	{
		/// <summary>null stays null, a rooted path stays as it is, a relative one is taken from the script folder.</summary>
		public static Task<string> GetFullPathFromScriptFolder(string path, PluginConnector connector, FilePathAttribute attribute)
		{
			return Task.FromResult(path == null ? null : Path.Combine(connector.ScriptFolder, path));
		}
	}

	public static class StringObjectConverter
	{
		public static T convert_from_string<T>(string value)
		{
			if (value == null)
				return default(T);
			if (typeof(T).IsEnum)
				return (T)Enum.Parse(typeof(T), value);
			return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public static string convert_to_string(object value)
		{
			switch (value)
			{
				case null:
					return "null";
				case bool flag:
					return flag ? "true" : "false";
				case IFormattable formattable:
					return formattable.ToString(null, CultureInfo.InvariantCulture);
				default:
					return value.ToString();
			}
		}
	}
}
