/*
 * Inserts a slide at a given position through a workflow activity exported to MEF hosts. Execute
 * collects four values from the run's context: the required path and number, and the optional
 * layout and password. It passes them in that order to Plgn_PowerPoint.insert_new_slide, and the
 * bool it returns becomes Result. It differs from the append activity only by the Number argument
 * placed between path and layout.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.PowerPoint;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(InsertNewSlide)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(InsertNewSlide)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_InsertNewSlide), typeof(InsertNewSlide)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_InsertNewSlide), typeof(InsertNewSlide))]
    public sealed class InsertNewSlide : CodeActivity<bool>
    {
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(InsertNewSlide))]
        [LocalizedCategory("Main", typeof(InsertNewSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(InsertNewSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(InsertNewSlide))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// Number is required and is passed without any range or count check. The helper alone
        /// decides what a position such as 0, or one past the last slide, means.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(InsertNewSlide))]
        [LocalizedCategory("Main", typeof(InsertNewSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Number), typeof(InsertNewSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Number), typeof(InsertNewSlide))]
        [RequiredArgument]
        public InArgument<int> Number { get; set; }
        /// <summary>
        /// PpSlideLayout is defined in the PowerPoint interop assembly. Designers and workflows
        /// that use this argument need that assembly available to load the type.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(InsertNewSlide))]
        [LocalizedCategory("Main", typeof(InsertNewSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Layout), typeof(InsertNewSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Layout), typeof(InsertNewSlide))]
        public InArgument<PpSlideLayout> Layout { get; set; }
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(InsertNewSlide))]
        [LocalizedCategory("Main", typeof(InsertNewSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(InsertNewSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(InsertNewSlide))]
        public InArgument<string> Password { get; set; }

        public InsertNewSlide()
        {
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_InsertNewSlide;
        }

        protected override bool Execute(CodeActivityContext context)
        {
            // The argument order here must match the helper's parameters. Swapping Number and
            // Layout would fail to compile because their types differ, but swapping Password with
            // DocumentPath would compile, since both are strings.
            return Plgn_PowerPoint.insert_new_slide(DocumentPath.Get(context), Number.Get(context), Layout.Get(context), Password.Get(context));
        }
    }
}
