/*
 * Checks that MEF, scanning the test output folder for the plugin assembly, finds one PluginBase
 * export and seven Activity exports. It also checks that the plugin reports its name, flags and
 * commands in a fixed order, and that every activity and every property it declares carries
 * non-empty localized attributes. A second test checks how RunCommand answers an unknown command
 * and how it refuses a null one.
 */
using System;
using System.Activities;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CYLEDORPluginsCommon.Attributes;
using XHEPluginsCommon;
using Xunit;

namespace Plgn_PowerPoint_Object.Tests
{
    public class PluginTests
    {
        [Fact]
        public void Mef_finds_the_plugin_and_seven_activities_described_from_the_resources()
        {
            using CompositionContainer container = new CompositionContainer(new DirectoryCatalog(AppContext.BaseDirectory, "Plgn_PowerPoint_Object.dll"));
            // GetExportedValue throws unless exactly one PluginBase export is found.
            PluginBase plugin = container.GetExportedValue<PluginBase>();
            Assert.Equal("Plgn_PowerPoint", plugin.GetFullName("en"));
            Assert.Equal(9, plugin.PluginContentFlags);
            Assert.Equal(new[] { "read_document", "read_slide", "delete_slide", "export_ppt_to_pdf", "get_slide_count", "insert_new_slide", "append_slide" }, plugin.Commands.Select(x => x.Name));

            Activity[] activities = container.GetExportedValues<Activity>().ToArray();
            Assert.Equal(7, activities.Length);
            foreach (Activity activity in activities)
            {
                Type type = activity.GetType();
                // The activity's DisplayName must be the plugin display name and the activity's
                // own display name joined by a colon.
                Assert.Equal(type.GetCustomAttribute<LocalizedPluginDisplayNameAttribute>().DisplayName + ":" + type.GetCustomAttribute<DisplayNameAttribute>().DisplayName, activity.DisplayName);
                // Only the type and the properties it declares itself are checked. A missing
                // attribute makes GetCustomAttribute return null and fails the test there, while a
                // missing resource key gives null, which the asserts catch and report with the
                // member's name.
                foreach (MemberInfo member in type.GetProperties().Where(x => x.DeclaringType == type).Prepend<MemberInfo>(type))
                {
                    Assert.False(string.IsNullOrEmpty(member.GetCustomAttribute<LocalizedPluginDisplayNameAttribute>().DisplayName), member.Name);
                    Assert.False(string.IsNullOrEmpty(member.GetCustomAttribute<CategoryAttribute>().Category), member.Name);
                    Assert.False(string.IsNullOrEmpty(member.GetCustomAttribute<DisplayNameAttribute>().DisplayName), member.Name);
                    Assert.False(string.IsNullOrEmpty(member.GetCustomAttribute<DescriptionAttribute>().Description), member.Name);
                }
            }
        }

        [Fact]
        public async Task RunCommand_answers_an_unknown_command_and_refuses_a_null_one()
        {
            PluginBase plugin = new global::Plgn_PowerPoint_Object.Plgn_PowerPoint_Object();
            Assert.Equal("command not found", await plugin.RunCommand("no_such_command", new NameValueCollection()));
            await Assert.ThrowsAsync<ArgumentNullException>(() => plugin.RunCommand(null, new NameValueCollection()));
        }
    }
}
