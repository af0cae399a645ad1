/*
 * Loads the single PluginBase export and every Activity export from Plgn_PowerPoint_Object.dll in
 * the application's base directory through MEF. With no arguments it prints the plug-in's English
 * name, content flags, command names and activity display names. Otherwise the first argument is
 * matched against activity class names, and if none matches it runs as a plug-in command with the
 * name=value pairs that follow. A matched activity gets each pair converted into its InArgument
 * property and is run by WorkflowInvoker, and its result is printed as a string.
 */
using System;
using System.Activities;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using XHE.Plugin.Tools;
using XHEPluginsCommon;

namespace Host
{
    /// <summary>
    /// Does the hosts' part: loads the plug-in and its activities through MEF, as XHE and CYLEDOR do,
    /// and runs one command (Host command name=value …) or one activity (Host ActivityClass Property=value …).
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using CompositionContainer container = new CompositionContainer(new DirectoryCatalog(AppContext.BaseDirectory, "Plgn_PowerPoint_Object.dll"));
            PluginBase plugin = container.GetExportedValue<PluginBase>();
            Activity[] activities = container.GetExportedValues<Activity>().ToArray();
            if (args.Length == 0)
            {
                Console.WriteLine(plugin.GetFullName("en"));
                Console.WriteLine(plugin.PluginContentFlags);
                foreach (PluginCommandInfo command in plugin.Commands)
                    Console.WriteLine(command.Name);
                foreach (Activity listed in activities)
                    Console.WriteLine(listed.DisplayName);
                return;
            }

            NameValueCollection arguments = new NameValueCollection();
            // Splitting at only the first '=' lets values contain '='; a duplicated name has its
            // values joined with commas by NameValueCollection.
            foreach (string[] pair in args.Skip(1).Select(x => x.Split('=', 2)))
                arguments.Add(pair[0], pair[1]);
            Activity activity = activities.FirstOrDefault(x => x.GetType().Name == args[0]);
            if (activity == null)
            {
                Console.WriteLine(plugin.RunCommand(args[0], arguments).Result);
                return;
            }
            foreach (string name in arguments.AllKeys)
            {
                PropertyInfo property = activity.GetType().GetProperty(name);
                // The property's InArgument<T> type supplies T, so Count=5 on an InArgument<int>
                // calls convert_from_string<int>("5").
                MethodInfo convert = typeof(StringObjectConverter).GetMethod(nameof(StringObjectConverter.convert_from_string)).MakeGenericMethod(property.PropertyType.GetGenericArguments()[0]);
                property.SetValue(activity, Activator.CreateInstance(property.PropertyType, convert.Invoke(null, new object[] { arguments[name] })));
            }
            // The dynamic cast lets the runtime bind Invoke<TResult> to the activity's real
            // Activity<TResult> base.
            Console.WriteLine(StringObjectConverter.convert_to_string(WorkflowInvoker.Invoke((dynamic)activity)));
        }
    }
}
