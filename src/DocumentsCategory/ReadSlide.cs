/*
 * Returns the string that Plgn_PowerPoint.read_slide gives for one slide of a presentation, as a
 * workflow activity found through MEF. Execute reads the path, slide number and password from the
 * current context and forwards them in that order. The result goes straight to Result with no
 * post-processing.
 */
using CYLEDORPluginsCommon;
using CYLEDORPluginsCommon.Attributes;
using System.ComponentModel.Composition;
using System.Activities;
using Plgn_PowerPoint_Object.Work;

namespace PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory
{
    /// <summary>
    /// CodeActivity&lt;string&gt; maps the returned text onto the activity's Result, so a workflow
    /// binds a string variable to read it.
    /// </summary>
    [Export(typeof(Activity)), LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadSlide)), LocalizedCategoryAttribute("ActivityCategory_Documents",typeof(ReadSlide)),LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ReadSlide), typeof(ReadSlide)), LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.ActivityDescription_ReadSlide), typeof(ReadSlide))]
    public sealed class ReadSlide : CodeActivity<string>
    {
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadSlide))]
        [LocalizedCategory("Main", typeof(ReadSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.DocumentPath), typeof(ReadSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_DocumentPath), typeof(ReadSlide))]
        [RequiredArgument]
        public InArgument<string> DocumentPath { get; set; }
        /// <summary>
        /// The number is passed as given. Whether it counts from 1 or from 0, and what an
        /// out-of-range value does, is up to the helper.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadSlide))]
        [LocalizedCategory("Main", typeof(ReadSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Number), typeof(ReadSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Number), typeof(ReadSlide))]
        [RequiredArgument]
        public InArgument<int> Number { get; set; }
        /// <summary>
        /// Password has no RequiredArgument, so a workflow may omit this binding and still
        /// validate.
        /// </summary>
        [LocalizedPluginDisplayNameAttribute("plugin_display_name", typeof(ReadSlide))]
        [LocalizedCategory("Main", typeof(ReadSlide))]
        [LocalizedDisplayName(nameof(Plgn_PowerPoint_Object.Properties.Resources.Password), typeof(ReadSlide))]
        [LocalizedDescription(nameof(Plgn_PowerPoint_Object.Properties.Resources.Description_Password), typeof(ReadSlide))]
        public InArgument<string> Password { get; set; }

        public ReadSlide()
        {
            this.DisplayName = Plgn_PowerPoint_Object.Properties.Resources.plugin_display_name + ":" + Plgn_PowerPoint_Object.Properties.Resources.ActivityDisplayName_ReadSlide;
        }

        protected override string Execute(CodeActivityContext context)
        {
            return Plgn_PowerPoint.read_slide(DocumentPath.Get(context), Number.Get(context), Password.Get(context));
        }
    }
}
