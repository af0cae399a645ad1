/*
 * Drives each plugin job through RunCommand with string arguments, as the host calls it, and
 * checks the string each job answers and what it leaves on disk. xUnit builds a fresh instance for
 * every test, so the constructor points the shared static connector at a new temporary script
 * folder and runs InitTest, which copies both sample decks there. Tests that delete or insert
 * slides therefore change only their own copies, and Dispose removes the folder. The last test
 * runs the activities through WorkflowInvoker instead, where results come back typed.
 */
using System;
using System.Activities;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.PowerPoint;
using PeldeTro.Plgn.PowerPointPlugin.DocumentsCategory;
using XHEPluginsCommon;
using Xunit;

namespace Plgn_PowerPoint_Object.Tests
{
    /// <summary>Each job through RunCommand, as the host calls it, on the sample decks that InitTest lays into a new script folder.</summary>
    public class JobTests : IDisposable
    {
        private const string Deck = "Resources/I Spy Worksheets for Pre-K by Slidesgo.pptx";
        private const string ProtectedDeck = "Resources/I Spy Worksheets for Pre-K by Slidesgo_password.pptx";
        /// <summary>
        /// Slide texts are joined by Environment.NewLine; the \r inside one entry is the break that
        /// TextRange.Text puts between paragraphs of one shape.
        /// </summary>
        private static readonly string AllText = string.Join(Environment.NewLine, "I Spy Worksheets", "for Pre-K\rby Slidesgo", "I spy a red apple", "I spy a blue car", "Well done");

        private readonly PluginBase _plugin = new global::Plgn_PowerPoint_Object.Plgn_PowerPoint_Object();
        private readonly string _scriptFolder = Directory.CreateTempSubdirectory().FullName;
        private readonly string _initTestResult;

        public JobTests()
        {
            // The connector is static and shared by every plugin instance, so it is set before
            // InitTest, which copies into whatever ScriptFolder holds when it runs.
            PluginBase._Connector.ScriptFolder = _scriptFolder;
            _initTestResult = Run("InitTest");
        }

        public void Dispose()
        {
            Directory.Delete(_scriptFolder, true);
        }

        private string Run(string command, params string[] pairs)
        {
            NameValueCollection args = new NameValueCollection();
            // Each pair is split at its first '=' only, so a value that itself holds '=' stays
            // whole.
            foreach (string[] pair in pairs.Select(x => x.Split('=', 2)))
                args.Add(pair[0], pair[1]);
            return _plugin.RunCommand(command, args).Result;
        }

        [Fact]
        public void InitTest_lays_out_both_sample_decks()
        {
            Assert.Equal("", _initTestResult);
            Assert.True(File.Exists(Path.Combine(_scriptFolder, Deck)));
            Assert.True(File.Exists(Path.Combine(_scriptFolder, ProtectedDeck)));
        }

        [Fact]
        public void Read_document_gives_the_text_of_every_slide()
        {
            Assert.Equal(AllText, Run("read_document", "document_path=" + Deck));
        }

        [Fact]
        public void Read_slide_gives_that_slides_text()
        {
            Assert.Equal("I spy a red apple", Run("read_slide", "document_path=" + Deck, "number=2"));
        }

        [Fact]
        public void Delete_slide_saves_the_deck_without_it()
        {
            // Deleting slide 2 of 4 leaves 3, and the former slide 3 moves up to number 2.
            Assert.Equal("true", Run("delete_slide", "document_path=" + Deck, "number=2"));
            Assert.Equal("3", Run("get_slide_count", "document_path=" + Deck));
            Assert.Equal("I spy a blue car", Run("read_slide", "document_path=" + Deck, "number=2"));
        }

        [Fact]
        public void Export_ppt_to_pdf_writes_a_page_a_slide()
        {
            Assert.Equal("true", Run("export_ppt_to_pdf", "document_path=" + Deck, "pdf_path=deck.pdf"));
            // The \b keeps the pattern from matching /Pages, because an s follows, so 4 slides
            // must give exactly 4 page objects.
            Assert.Equal(4, Regex.Matches(File.ReadAllText(Path.Combine(_scriptFolder, "deck.pdf")), @"/Type\s*/Page\b").Count);
        }

        [Fact]
        public void Get_slide_count_counts_the_slides()
        {
            Assert.Equal("4", Run("get_slide_count", "document_path=" + Deck));
        }

        [Fact]
        public void Insert_new_slide_saves_an_empty_slide_at_that_number()
        {
            // Slide numbers are 1-based: the new empty slide takes number 2, the deck grows from 4
            // to 5, and the former slide 2 becomes number 3.
            Assert.Equal("true", Run("insert_new_slide", "document_path=" + Deck, "number=2", "layout=ppLayoutBlank"));
            Assert.Equal("5", Run("get_slide_count", "document_path=" + Deck));
            Assert.Equal("", Run("read_slide", "document_path=" + Deck, "number=2"));
            Assert.Equal("I spy a red apple", Run("read_slide", "document_path=" + Deck, "number=3"));
        }

        [Fact]
        public void Append_slide_saves_an_empty_slide_at_the_end()
        {
            // The appended slide takes number 5, one past the old count of 4.
            Assert.Equal("true", Run("append_slide", "document_path=" + Deck, "layout=ppLayoutTitle"));
            Assert.Equal("5", Run("get_slide_count", "document_path=" + Deck));
            Assert.Equal("", Run("read_slide", "document_path=" + Deck, "number=5"));
        }

        [Fact]
        public void The_protected_deck_opens_with_its_password()
        {
            Assert.Equal(AllText, Run("read_document", "document_path=" + ProtectedDeck, "password=ispy"));
            Assert.Equal("I spy a blue car", Run("read_slide", "document_path=" + ProtectedDeck, "number=3", "password=ispy"));
        }

        [Fact]
        public void A_wrong_password_gives_null_zero_or_false()
        {
            // Decrypt throws a COMException on a wrong password, and each command answers with its
            // failure value as a string: "null", "0" or "false".
            Assert.Equal("null", Run("read_document", "document_path=" + ProtectedDeck, "password=wrong"));
            Assert.Equal("0", Run("get_slide_count", "document_path=" + ProtectedDeck, "password=wrong"));
            Assert.Equal("false", Run("delete_slide", "document_path=" + ProtectedDeck, "number=1", "password=wrong"));
        }

        [Fact]
        public void A_slide_number_out_of_range_gives_null_or_false_and_leaves_the_deck()
        {
            // Read 5 and delete 0 fall outside slides 1 to 4, and insert 6 exceeds Count + 1 = 5,
            // which Slides.Add refuses; the count must stay 4.
            Assert.Equal("null", Run("read_slide", "document_path=" + Deck, "number=5"));
            Assert.Equal("false", Run("delete_slide", "document_path=" + Deck, "number=0"));
            Assert.Equal("false", Run("insert_new_slide", "document_path=" + Deck, "number=6"));
            Assert.Equal("4", Run("get_slide_count", "document_path=" + Deck));
        }

        [Fact]
        public void Each_activity_runs_through_the_workflow_invoker()
        {
            string deck = Path.Combine(_scriptFolder, Deck);
            Assert.Equal(AllText, WorkflowInvoker.Invoke(new ReadDocument { DocumentPath = deck }));
            Assert.Equal("Well done", WorkflowInvoker.Invoke(new ReadSlide { DocumentPath = deck, Number = 4 }));
            Assert.Equal(4, WorkflowInvoker.Invoke(new GetSlideCount { DocumentPath = deck }));
            Assert.True(WorkflowInvoker.Invoke(new ExportPptToPdf { DocumentPath = deck, PdfPath = Path.Combine(_scriptFolder, "deck.pdf") }));
            // These steps act on one file in order: deleting slide 1 leaves 3, inserting at 1
            // makes 4, appending makes 5, so the final read has empty first and last entries.
            Assert.True(WorkflowInvoker.Invoke(new DeleteSlide { DocumentPath = deck, Number = 1 }));
            Assert.True(WorkflowInvoker.Invoke(new InsertNewSlide { DocumentPath = deck, Number = 1, Layout = PpSlideLayout.ppLayoutTitleOnly }));
            Assert.True(WorkflowInvoker.Invoke(new AppendSlide { DocumentPath = deck }));
            Assert.Equal(string.Join(Environment.NewLine, "", "I spy a red apple", "I spy a blue car", "Well done", ""), WorkflowInvoker.Invoke(new ReadDocument { DocumentPath = deck }));
        }
    }
}
