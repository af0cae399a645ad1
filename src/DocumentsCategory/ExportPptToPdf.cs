/*
 * Turns presentation-to-PDF export into a workflow activity that MEF can discover. The source path
 * and the target PDF path are both required, and the password is optional. Execute forwards all
 * three, in that order, to Plgn_PowerPoint.export_ppt_to_pdf and returns its bool as the
 * activity's Result.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ExportPptToPdf)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(ExportPptToPdf)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ExportPptToPdf), typeof(ExportPptToPdf)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_ExportPptToPdf), typeof(ExportPptToPdf))]
    public sealed class ExportPptToPdf : CodeActivity<bool>
    {
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ExportPptToPdf))]
        [LocalizedCategory("Main", typeof(ExportPptToPdf))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(ExportPptToPdf))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(ExportPptToPdf))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// Both paths have the same type, so a workflow with the two bindings swapped still
        /// validates. Only the argument order in the call below decides which path is the source
        /// and which is the target.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ExportPptToPdf))]
        [LocalizedCategory("Main", typeof(ExportPptToPdf))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.PdfPath), typeof(ExportPptToPdf))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_PdfPath), typeof(ExportPptToPdf))]
        [RequiredArgument]
        public InArgument<string> PdfPath { get; set; }
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ExportPptToPdf))]
        [LocalizedCategory("Main", typeof(ExportPptToPdf))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(ExportPptToPdf))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(ExportPptToPdf))]
        public InArgument<string> Password { get; set; }

        public ExportPptToPdf()
        {
            // The label is concatenated at construction. The designer therefore shows the resource
            // strings as they resolved when this instance was created, not when it later runs.
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ExportPptToPdf;
        }

        protected override bool Execute(CodeActivityContext context)
        {
            // The arguments are read left to right, DocumentPath then PdfPath then Password, each
            // through the current context.
            return Plgn_PowerPoint.export_ppt_to_pdf(DocumentPath.Get(context), PdfPath.Get(context), Password.Get(context));
        }
    }
}
