/*
 * Wraps slide deletion as an exported workflow activity. Execute resolves the path, slide number
 * and password for the current run and passes them, in that order, to
 * Plgn_PowerPoint.delete_slide. Its bool answer is returned as Result. Execute has no try or
 * catch, so any exception from the helper propagates out and faults the activity.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(DeleteSlide)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(DeleteSlide)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_DeleteSlide), typeof(DeleteSlide)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_DeleteSlide), typeof(DeleteSlide))]
    public sealed class DeleteSlide : CodeActivity<bool>
    {
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(DeleteSlide))]
        [LocalizedCategory("Main", typeof(DeleteSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(DeleteSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(DeleteSlide))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// RequiredArgument makes workflow validation reject the activity until Number is bound. No
        /// range check happens here, so a value such as 0 or -1 reaches the helper unchanged.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(DeleteSlide))]
        [LocalizedCategory("Main", typeof(DeleteSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Number), typeof(DeleteSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Number), typeof(DeleteSlide))]
        [RequiredArgument]
        public InArgument<int> Number { get; set; }
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(DeleteSlide))]
        [LocalizedCategory("Main", typeof(DeleteSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(DeleteSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(DeleteSlide))]
        public InArgument<string> Password { get; set; }

        public DeleteSlide()
        {
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_DeleteSlide;
        }

        /// <summary>
        /// Get must be called with this context on every run. Argument values live in the workflow
        /// instance, not in the activity object, so one activity definition can serve many runs.
        /// </summary>
        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_PowerPoint.delete_slide(DocumentPath.Get(context), Number.Get(context), Password.Get(context));
        }
    }
}
