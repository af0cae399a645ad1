/*
 * Reports a presentation's slide count as a workflow activity whose Result is an int rather than a
 * bool. Execute reads the required path and the optional password from the run's context. It
 * returns whatever Plgn_PowerPoint.get_slide_count yields, with no adjustment or check here.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    /// <summary>
    /// CodeActivity&lt;int&gt; gives the activity an OutArgument&lt;int&gt; Result, which receives
    /// the return value of Execute.
    /// </summary>
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(GetSlideCount)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(GetSlideCount)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_GetSlideCount), typeof(GetSlideCount)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_GetSlideCount), typeof(GetSlideCount))]
    public sealed class GetSlideCount : CodeActivity<int>
    {
        /// <summary>
        /// RequiredArgument is enforced at validation time, before any run, so a workflow with
        /// DocumentPath unbound does not start.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(GetSlideCount))]
        [LocalizedCategory("Main", typeof(GetSlideCount))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(GetSlideCount))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(GetSlideCount))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// Password is optional, so validation passes with it unbound. Whatever value it resolves
        /// to is handed to the helper as is.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(GetSlideCount))]
        [LocalizedCategory("Main", typeof(GetSlideCount))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(GetSlideCount))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(GetSlideCount))]
        public InArgument<string> Password { get; set; }

        public GetSlideCount()
        {
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_GetSlideCount;
        }

        protected override int Execute(CodeActivityContext context)
        {
            return Plgn_PowerPoint.get_slide_count(DocumentPath.Get(context), Password.Get(context));
        }
    }
}
