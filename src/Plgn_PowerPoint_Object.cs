/*
 * Exposes the PowerPoint operations of the Work class as named plugin commands. RunCommand takes a
 * command name and a NameValueCollection of string arguments, turns each argument into a typed
 * value, resolves path arguments against the script folder, and calls the matching static method
 * of Plgn_PowerPoint on a thread-pool task. The result of that method is turned back into a
 * string, which is what every listed command returns. Argument keys must match the parameter names
 * of the Work methods, because those names are also looked up by reflection.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using XHE.Plugin.Tools;
using XHEPluginsCommon;
using XHEPluginsCommon.Attributes;
using XHE.Plugin;
using XHEPluginsCommon.ForTests;
using Plgn_PowerPoint_Object.Work;
using XHE;
using System.Reflection;
using System.Linq;


namespace Plgn_PowerPoint_Object
{
	/// <summary>
	/// Export registers the class under the PluginBase contract for MEF composition, so a container
	/// importing PluginBase can pick it up.
	/// </summary>
	[Plugin]
	[Export(typeof(PluginBase))]
	public sealed class Plgn_PowerPoint_Object : PluginBase
	{
		/// <summary>
		/// Gets the list of commandinfo.
		/// In most cases this should be a predefined list.
		/// </summary>
		public override ICollection<PluginCommandInfo> Commands { get;} = new[]
		{
			new PluginCommandInfo("read_document"),
						new PluginCommandInfo("read_slide"),
						new PluginCommandInfo("delete_slide"),
						new PluginCommandInfo("export_ppt_to_pdf"),
						new PluginCommandInfo("get_slide_count"),
						new PluginCommandInfo("insert_new_slide"),
						new PluginCommandInfo("append_slide"),
			};

		/// <summary>
		/// Create a new instance of the Plgn_PowerPoint_Object plugin
		/// </summary>
		public Plgn_PowerPoint_Object()
			:base(Properties.Resources.ResourceManager, _testContentItems)
		{
		}

		/// <summary>Gets the full name used to display to users.</summary>
		/// <param name="language">The current language to display</param>
		/// <returns>The full name.</returns>
		public override string GetFullName(string language)
		{
			// The language argument is ignored, so every language gets this same name.
			return "Plgn_PowerPoint";
		}

		/// <summary>
		/// Must be static because it is passed in the base constructor call, where instance fields
		/// cannot be referenced yet. Both items are built from relative paths under the Resources
		/// folder.
		/// </summary>
		private static readonly TestContentItem[] _testContentItems = new[]
		{
			
				TestContentItemFactory.CreateManualItem(System.IO.Path.Combine("Resources", "I Spy Worksheets for Pre-K by Slidesgo_password.pptx")),
				TestContentItemFactory.CreateManualItem(System.IO.Path.Combine("Resources", "I Spy Worksheets for Pre-K by Slidesgo.pptx")),
		};


		/// <summary>Gets the flags identifying what content is available and needed for this plugin.</summary>
		public override int PluginContentFlags
		{
			get
			{
				return 9;
			}
		}


		/// <summary>
		/// Runs the sepcified command.
		/// </summary>
		/// <param name="command">The command to run</param>
		/// <param name="args">Any arguments for the command.</param>
		/// <returns>A string containin the result.</returns>
		public override async Task<string> RunCommand(string command, NameValueCollection args)
		 {
			// Both arguments are checked up front because the case bodies index args without any
			// further null checks.
			if (command == null)
				throw new ArgumentNullException(nameof(command));
			if (args == null)
				throw new ArgumentNullException(nameof(args));
			
			// Process command.
			switch (command)
				{
					// InitTest is handled here although it is not listed in Commands. It runs the
					// base test setup and returns an empty string.
					case "InitTest":
							await InitTest();
							return "";
						// A path argument equal to null, null!, NULL or None becomes a real null,
						// and a key missing from args is already null. The value then goes to
						// FileTools.GetFullPathFromScriptFolder together with the
						// FilePathAttribute read by reflection from the document_path parameter of
						// the Work method. If that parameter were renamed, First would throw.
						// Task.Run unwraps the async lambda, and ContinueWith reads x.Result, so
						// an exception from the Work method reaches the caller wrapped in an
						// AggregateException.
						case "read_document":
						return await Task.Run(async () => Plgn_PowerPoint
						.read_document(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("read_document").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    // Same pattern as read_document, plus the slide number converted to
						    // int. Range checking happens later in PowerPointTools.
						    case "read_slide":
						return await Task.Run(async () => Plgn_PowerPoint
						.read_slide(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("read_slide").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
number: StringObjectConverter.convert_from_string<int>(args["number"]),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    case "delete_slide":
						return await Task.Run(async () => Plgn_PowerPoint
						.delete_slide(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("delete_slide").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
number: StringObjectConverter.convert_from_string<int>(args["number"]),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    // Both document_path and pdf_path go through the script-folder
						    // resolution, each one with the FilePathAttribute of its own
						    // parameter.
						    case "export_ppt_to_pdf":
						return await Task.Run(async () => Plgn_PowerPoint
						.export_ppt_to_pdf(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("export_ppt_to_pdf").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
pdf_path: StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["pdf_path"] is "null" or "null!" or "NULL" or "None" ? null : args["pdf_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("export_ppt_to_pdf").GetParameters().First(x => x.Name.Equals("pdf_path")).GetCustomAttribute<FilePathAttribute>())),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    case "get_slide_count":
						return await Task.Run(async () => Plgn_PowerPoint
						.get_slide_count(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("get_slide_count").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    // The layout string is converted to a PpSlideLayout value. The number
						    // is converted to int here and later back to a string inside
						    // PowerPointTools.
						    case "insert_new_slide":
						return await Task.Run(async () => Plgn_PowerPoint
						.insert_new_slide(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("insert_new_slide").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
number: StringObjectConverter.convert_from_string<int>(args["number"]),
layout: StringObjectConverter.convert_from_string<Microsoft.Office.Interop.PowerPoint.PpSlideLayout>(args["layout"]),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						    // No number is passed, because the insertion point is worked out after
						    // the deck is opened.
						    case "append_slide":
						return await Task.Run(async () => Plgn_PowerPoint
						.append_slide(
							StringObjectConverter.convert_from_string<string>(await FileTools.GetFullPathFromScriptFolder((args["document_path"] is "null" or "null!" or "NULL" or "None" ? null : args["document_path"]), PluginBase._Connector, typeof(Plgn_PowerPoint).GetMethod("append_slide").GetParameters().First(x => x.Name.Equals("document_path")).GetCustomAttribute<FilePathAttribute>())),
layout: StringObjectConverter.convert_from_string<Microsoft.Office.Interop.PowerPoint.PpSlideLayout>(args["layout"]),
password: StringObjectConverter.convert_from_string<string>(args["password"])
))
						.ContinueWith(x => StringObjectConverter.convert_to_string(x.Result));
						// Matching is exact and case-sensitive, so an unknown or differently cased
						// name returns this text instead of throwing.
						default:
							return "command not found";
				}
		}
	}
}
