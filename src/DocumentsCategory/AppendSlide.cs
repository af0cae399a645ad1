/*
 * Exposes slide appending as a Windows Workflow Foundation activity, which a host finds through
 * its MEF export as Activity. At run time Execute reads the bound path, layout and password from
 * the context and hands them to Plgn_PowerPoint.append_slide. The helper's bool result becomes the
 * activity's Result, and the class keeps no state of its own between runs.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    /// <summary>
    /// Keys given through nameof stop compiling if the matching resource entry is removed. Literal
    /// keys such as ActivityCategory_Documents are matched only by string, so a typo there is not
    /// caught.
    /// </summary>
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(AppendSlide)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(AppendSlide)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_AppendSlide), typeof(AppendSlide)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_AppendSlide), typeof(AppendSlide))]
    public sealed class AppendSlide : CodeActivity<bool>
    {
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(AppendSlide))]
        [LocalizedCategory("Main", typeof(AppendSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(AppendSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(AppendSlide))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// Layout is not marked RequiredArgument, so workflow validation accepts the activity with
        /// it left unbound. The value is a PowerPoint interop PpSlideLayout and is passed through
        /// unchanged.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(AppendSlide))]
        [LocalizedCategory("Main", typeof(AppendSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Layout), typeof(AppendSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Layout), typeof(AppendSlide))]
        public InArgument<PpSlideLayout> Layout { get; set; }
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(AppendSlide))]
        [LocalizedCategory("Main", typeof(AppendSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(AppendSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(AppendSlide))]
        public InArgument<string> Password { get; set; }

        public AppendSlide()
        {
            // The label is built once per instance. With a plugin name of PowerPoint and an
            // activity name of Append Slide, it reads PowerPoint:Append Slide, with no space after
            // the colon.
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_AppendSlide;
        }

        protected override bool Execute(CodeActivityContext context)
        {
            return Plgn_PowerPoint.append_slide(DocumentPath.Get(context), Layout.Get(context), Password.Get(context));
        }
    }
}
