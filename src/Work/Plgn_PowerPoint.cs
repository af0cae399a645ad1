namespace Plgn_PowerPoint_Object.Work
{
    using global::Plgn_PowerPoint_Object.Work.Helper;
    using XHEPluginsCommon.Attributes;
    using Microsoft.Office.Interop.PowerPoint;
    using System.Linq;


    /// <summary>
    /// Host-facing entry points. The method and parameter names match the commands and arguments
    /// the tests send through RunCommand, so renaming them changes what scripts call. Each one only
    /// forwards to PowerPointTools.
    /// </summary>
    [WorkClass]
    public sealed class Plgn_PowerPoint
    {
        /// <summary>
        /// Gibt nur den Inhalt des PowerPoint zurück
        /// </summary>
        /// <param name="document_path">Document path</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>string</returns>
        [CodeGeneration("Documents", "get all text from slides", "", false, false)]
        public static string read_document([FilePath()] string document_path, string password = "unkown")
        {
            // Gives null on any failure to open or read, including a wrong password.
            return PowerPointTools.ReadDocument(document_path, password);
        }

        /// <summary>
        /// Gibt nur den Inhalt des Slides zurück
        /// </summary>
        /// <param name="document_path">Document path</param>
        /// <param name="number">Slide number</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>string</returns>
        [CodeGeneration("Documents", "get text from slide", "", false, false)]
        public static string read_slide([FilePath()] string document_path, int number, string password = "unkown")
        {
            // number is 1-based; a number outside 1 to the slide count gives null.
            return PowerPointTools.ReadSlide(document_path, number, password);
        }

        /// <summary>
        /// Löscht das aktuelle Slide mit der angegebenen Nummer
        /// </summary>
        /// <param name="document_path">Document path</param>
        /// <param name="number">Slide number</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>true if success, false if not</returns>
        [CodeGeneration("Documents", "delete slide from PPT", "", false, false)]
        public static bool delete_slide([FilePath()] string document_path, int number, string password = "unkown")
        {
            // Saves the file in place. Gives false if number is out of range or the deck can't be
            // opened or saved.
            return PowerPointTools.DeleteSlide(document_path, number, password);
        }

        /// <summary>
        /// Export PPT to PDF
        /// </summary>
        /// <param name="document_path">Document path</param>
        /// <param name="pdf_path">PDF path</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>true if success, false if not</returns>
        [CodeGeneration("Documents", "export PPT to PDF", "", false, false)]
        public static bool export_ppt_to_pdf([FilePath()] string document_path, [FilePath()] string pdf_path, string password = "unkown")
        {
            // document_path itself is not changed.
            return PowerPointTools.ExportPptToPdf(document_path, pdf_path, password);
        }

        /// <summary>
        /// Gets the number of slides in the PPT file
        /// </summary>
        /// <param name="document_path">Document path</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>slide count</returns>
        [CodeGeneration("Documents", "get slide count from document", "", false, false)]
        public static int get_slide_count([FilePath()] string document_path, string password = "unkown")
        {
            // 0 is also the result when the deck can't be opened.
            return PowerPointTools.GetSlideCount(document_path, password);
        }

        /// <summary>
        /// Inserts a new slide at the specified number
        /// </summary>
        /// <param name="document_path">Document path</param>
        /// <param name="number">Slide number</param>
        /// <param name="layout">Slide layout</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>true if success, false if not</returns>
        [CodeGeneration("Documents", "insert new slide to PPT", "", false, false)]
        public static bool insert_new_slide([FilePath()] string document_path, int number, [CodeGenerationActivityParameter(true)] PpSlideLayout layout = PpSlideLayout.ppLayoutBlank, string password = "unkown")
        {
            // number runs from 1 to the slide count + 1; count + 1 does what append_slide does.
            return PowerPointTools.InsertNewSlide(document_path, number, layout, password);
        }

        /// <summary>
        /// Appends a new slide at the end
        /// </summary>
        /// <param name="document_path">Document path</param>
        /// <param name="layout">Slide layout</param>
		/// <param name="password">Password of PPT file</param>
        /// <returns>true if success, false if not</returns>
        [CodeGeneration("Documents", "append new slide to PPT", "", false, false)]
        public static bool append_slide([FilePath()] string document_path, [CodeGenerationActivityParameter(true)] PpSlideLayout layout = PpSlideLayout.ppLayoutBlank, string password = "unkown")
        {
            // The new slide goes after the last one, and the file is saved in place.
            return PowerPointTools.AppendSlide(document_path, layout, password);
        }
    }
}
