/*
 * Returns the string that Plgn_PowerPoint.read_document produces for a presentation, as a workflow
 * activity with a string Result. Execute resolves the required path and the optional password for
 * the current run and returns the helper's string unchanged. The shape of that text is therefore
 * set entirely by the helper.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadDocument)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(ReadDocument)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ReadDocument), typeof(ReadDocument)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_ReadDocument), typeof(ReadDocument))]
    public sealed class ReadDocument : CodeActivity<string>
    {
        /// <summary>
        /// RequiredArgument means the workflow fails validation, and does not start, when
        /// DocumentPath has no binding.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadDocument))]
        [LocalizedCategory("Main", typeof(ReadDocument))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(ReadDocument))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(ReadDocument))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadDocument))]
        [LocalizedCategory("Main", typeof(ReadDocument))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(ReadDocument))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(ReadDocument))]
        public InArgument<string> Password { get; set; }

        public ReadDocument()
        {
            // The label is built once here rather than in Execute, because DisplayName belongs to
            // the activity definition, not to a single run.
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ReadDocument;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // Nothing is cached. Each run calls the helper again with the values bound for that
            // run.
            return Plgn_PowerPoint.read_document(DocumentPath.Get(context), Password.Get(context));
        }
    }
}
