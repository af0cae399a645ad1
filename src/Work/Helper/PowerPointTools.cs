/*
 * Runs each PowerPoint operation through COM automation. Each operation starts an Application,
 * opens the deck read-write with a window, does its work, and closes everything in a finally block
 * through CloseWithoutComException. The password is appended to the full path between :: markers
 * before the string is passed to Presentations.Open. A COMException in the try block is swallowed
 * and turned into a failure value: null for text, false for changes and 0 for the count.
 * InsertNewSlide and AppendSlide share AddSlide, which picks the insertion position.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using XHEPluginsCommon.Attributes;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

namespace Plgn_PowerPoint_Object.Work.Helper
{
	internal static class PowerPointTools
	{
		public static string ReadDocument([FilePath] string documentPath, string password = "unkown")
		{
			Application pptApplication = new Application();
			// GetFullPath runs before the try block, so a null or malformed path throws to the
			// caller instead of being caught as a COMException.
			string documentFullPath = Path.GetFullPath(documentPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				// Slide texts are joined with newlines in deck order, so a slide with no text
				// frames still adds an empty line.
				return string.Join(System.Environment.NewLine, presentation.Slides.Cast<Slide>().Select(GetTextFromSlide));
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}
			return null;
		}
		public static string ReadSlide([FilePath] string documentPath, int number, string password = "unkown")
		{
			Application pptApplication = new Application();
			string documentFullPath = Path.GetFullPath(documentPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				// Slide indexes are 1-based. For a 5-slide deck, 0 and 6 return null, while 1 to 5
				// are read.
				if (number < 1 || number > presentation.Slides.Count)
				{
					return null;
				}
				return GetTextFromSlide(presentation.Slides[number]);
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}
			return null;
		}

		private static string GetTextFromSlide(Slide slide)
		{
			// Only shapes whose HasTextFrame is msoTrue contribute, and their texts are joined
			// with newlines in shape collection order.
			return string.Join(System.Environment.NewLine, slide.Shapes.Cast<Shape>().Where(x => x.HasTextFrame == MsoTriState.msoTrue).Select(x => x.TextFrame.TextRange.Text));
		}

		public static bool DeleteSlide([FilePath] string documentPath, int number, string password = "unkown")
		{
			Application pptApplication = new Application();
			string documentFullPath = Path.GetFullPath(documentPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				// An out-of-range number returns false before anything is deleted or saved.
				if (number < 1 || number > presentation.Slides.Count)
				{
					return false;
				}

				presentation.Slides[number].Delete();
				presentation.Save();
				return true;
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}
			return false;
		}

		public static bool ExportPptToPdf([FilePath] string documentPath, [FilePath] string pdfPath, string password = "unkown")
		{
			Application pptApplication = new Application();
			string documentFullPath = Path.GetFullPath(documentPath);
			string saveFullPath = Path.GetFullPath(pdfPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				// The deck is written as a PDF to saveFullPath. The third argument is passed as
				// msoTriStateMixed.
				presentation.SaveAs(saveFullPath, PpSaveAsFileType.ppSaveAsPDF, MsoTriState.msoTriStateMixed);
				return true;
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}
			return false;
		}


		public static int GetSlideCount([FilePath] string documentPath, string password = "unkown")
		{
			Application pptApplication = new Application();
			string documentFullPath = Path.GetFullPath(documentPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				return presentation.Slides.Count;
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}
			// A failure and an empty deck both give 0, so callers cannot tell them apart from this
			// value.
			return 0;
		}

		public static bool InsertNewSlide([FilePath] string documentPath, int number, [CodeGenerationActivityParameter(true)] PpSlideLayout layout = PpSlideLayout.ppLayoutBlank, string password = "unkown")
		{
			// AddSlide parses this string back, and the parse succeeds for any int value.
			return AddSlide(documentPath, number.ToString(), layout, password);
		}

		public static bool AppendSlide([FilePath] string documentPath, [CodeGenerationActivityParameter(true)] PpSlideLayout layout = PpSlideLayout.ppLayoutBlank, string password = "unkown")
		{
			// An empty string fails int.TryParse, and isAppend=true tells AddSlide to ignore that
			// failure.
			return AddSlide(documentPath, "", layout, password, true);
		}

		private static bool AddSlide([FilePath] string documentPath, string number, PpSlideLayout ppSlideLayout, string password, bool isAppend = false)
		{
			// A parse failure aborts only inserts. For appends, pos is replaced after the deck is
			// opened.
			if (!int.TryParse(number, out var pos) && !isAppend)
			{
				return false;
			}

			Application pptApplication = new Application();
			string documentFullPath = Path.GetFullPath(documentPath);
			Presentation presentation = null;
			try
			{
				presentation = pptApplication.Presentations.Open(documentFullPath + "::" + password + "::", MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
				if (isAppend)
				{
					// Example: a 3-slide deck gives pos 4, so the new slide lands after the last
					// one.
					pos = presentation.Slides.Count + 1;
				}
				presentation.Slides.Add(pos, ppSlideLayout);
				presentation.Save();
				return true;
			}
			catch (COMException)
			{
			}
			finally
			{
				CloseWithoutComException(presentation, pptApplication);
			}

			return false;
		}

		private static void CloseWithoutComException(Presentation presentation, Application application)
		{
			try
			{
				// Close runs only if Open succeeded. Any COMException from closing or quitting is
				// dropped, so it cannot replace the result returned from the try block of the
				// caller.
				presentation?.Close();
				// PowerPoint runs once: quit it only when no other deck is open in it.
				if (application.Presentations.Count == 0)
				{
					application.Quit();
				}
			}
			catch (COMException)
			{
			}
		}
	}
}
