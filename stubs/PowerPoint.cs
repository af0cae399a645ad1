// Stand-in for PowerPoint and its COM object model (Microsoft.Office.Interop.PowerPoint, Microsoft.Office.Core), which can't run here.
// Only the types and members that PowerPointTools and the activities use, doing the work on real .pptx files:
// DocumentFormat.OpenXml reads and writes the deck, NPOI decrypts a password-protected one, LibreOffice exports to PDF.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using NPOI.POIFS.Crypt;
using NPOI.POIFS.FileSystem;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Core
{
	public enum MsoTriState
	{
		msoTrue = -1,
		msoFalse = 0,
		msoTriStateMixed = -2,
	}
}

namespace Microsoft.Office.Interop.PowerPoint
{
	public enum PpSaveAsFileType
	{
		ppSaveAsPDF = 32,
	}

	public enum PpSlideLayout
	{
		ppLayoutTitle = 1,
		ppLayoutText = 2,
		ppLayoutTwoColumnText = 3,
		ppLayoutTitleOnly = 11,
		ppLayoutBlank = 12,
		ppLayoutObject = 16,
		ppLayoutTwoObjects = 29,
		ppLayoutSectionHeader = 33,
		ppLayoutComparison = 34,
		ppLayoutContentWithCaption = 35,
		ppLayoutPictureWithCaption = 36,
	}

	public sealed class Application
	{
		public Presentations Presentations { get; } = new Presentations();

		/// <summary>Ends PowerPoint, closing the decks still open in it without saving them.</summary>
		public void Quit()
		{
			// This only closes the open decks, while PowerPoint's Quit also ends the PowerPoint
			// process.
			foreach (Presentation presentation in Presentations.Opened.ToList())
				presentation.Close();
		}
	}

	public sealed class Presentations
	{
		internal readonly List<Presentation> Opened = new List<Presentation>();

		internal Presentations()
		{
		}

		public int Count
		{
			get { return Opened.Count; }
		}

		/// <summary>Opens the deck that FileName names in the form "path::password::"; a plain deck opens whatever the password.</summary>
		public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
		{
			// ReadOnly, Untitled and WithWindow are ignored here, while PowerPoint honours them,
			// e.g. showing a window for WithWindow msoTrue.
			string[] parts = FileName.Split("::");
			Presentation presentation = ComError.Wrap(() => new Presentation(this, parts[0], parts.Length > 1 ? parts[1] : ""));
			Opened.Add(presentation);
			return presentation;
		}
	}

	public sealed class Presentation
	{
		private readonly Presentations _owner;
		private readonly string _path;
		private readonly bool _encrypted;
		private readonly PresentationDocument _document;

		internal Presentation(Presentations owner, string path, string password)
		{
			byte[] bytes = File.ReadAllBytes(path);
			_owner = owner;
			_path = path;
			// An encrypted OOXML package is an OLE2 compound file.
			_encrypted = bytes.AsSpan().StartsWith(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 });
			MemoryStream stream = new MemoryStream();
			stream.Write(_encrypted ? Decrypt(bytes, password) : bytes);
			_document = PresentationDocument.Open(stream, true);
			Slides = new Slides(_document.PresentationPart);
		}

		public Slides Slides { get; }

		private static byte[] Decrypt(byte[] bytes, string password)
		{
			// NPOI finds its agile decryptor only once its NPOI.OOXML assembly is loaded.
			GC.KeepAlive(typeof(NPOI.POIFS.Crypt.Agile.AgileEncryptionInfoBuilder));
			POIFSFileSystem fileSystem = new POIFSFileSystem(new MemoryStream(bytes));
			Decryptor decryptor = Decryptor.GetInstance(new EncryptionInfo(fileSystem));
			if (!decryptor.VerifyPassword(password))
				throw new COMException("The password is not correct.");
			using MemoryStream plain = new MemoryStream();
			decryptor.GetDataStream(fileSystem).CopyTo(plain);
			return plain.ToArray();
		}

		/// <summary>Writes the deck back to its file. No served package writes an encrypted package, so a deck opened with a password is not saved.</summary>
		public void Save()
		{
			if (_encrypted)
				throw new COMException("This stand-in can't save a password-protected presentation.");
			ComError.Wrap(() => _document.Clone(_path).Dispose());
		}

		/// <summary>Has LibreOffice convert the deck, with its unsaved changes, to the PDF FileName.</summary>
		public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
		{
			// FileFormat and EmbedTrueTypeFonts are ignored and the output is always PDF, whereas
			// PowerPoint writes the format FileFormat names.
			DirectoryInfo folder = Directory.CreateTempSubdirectory();
			try
			{
				string deck = Path.Combine(folder.FullName, "deck.pptx");
				ComError.Wrap(() =>
				{
					_document.Clone(deck).Dispose();
					ProcessStartInfo start = new ProcessStartInfo("soffice") { RedirectStandardOutput = true, RedirectStandardError = true };
					foreach (string argument in new[] { "--headless", "-env:UserInstallation=" + new Uri(Path.Combine(folder.FullName, "profile")).AbsoluteUri, "--convert-to", "pdf", "--outdir", folder.FullName, deck })
						start.ArgumentList.Add(argument);
					using Process soffice = Process.Start(start);
					string output = soffice.StandardOutput.ReadToEnd() + soffice.StandardError.ReadToEnd();
					soffice.WaitForExit();
					string pdf = Path.ChangeExtension(deck, ".pdf");
					if (soffice.ExitCode != 0 || !File.Exists(pdf))
						throw new COMException("LibreOffice could not convert the presentation: " + output);
					File.Move(pdf, FileName, true);
				});
			}
			finally
			{
				folder.Delete(true);
			}
		}

		/// <summary>Lets the deck go without saving.</summary>
		public void Close()
		{
			_document.Dispose();
			_owner.Opened.Remove(this);
		}
	}

	public sealed class Slides : IEnumerable
	{
		private static readonly Dictionary<PpSlideLayout, string> LayoutTypes = new Dictionary<PpSlideLayout, string>
		{
			{ PpSlideLayout.ppLayoutTitle, "title" },
			{ PpSlideLayout.ppLayoutText, "tx" },
			{ PpSlideLayout.ppLayoutTwoColumnText, "twoColTx" },
			{ PpSlideLayout.ppLayoutTitleOnly, "titleOnly" },
			{ PpSlideLayout.ppLayoutBlank, "blank" },
			{ PpSlideLayout.ppLayoutObject, "obj" },
			{ PpSlideLayout.ppLayoutTwoObjects, "twoObj" },
			{ PpSlideLayout.ppLayoutSectionHeader, "secHead" },
			{ PpSlideLayout.ppLayoutComparison, "twoTxTwoObj" },
			{ PpSlideLayout.ppLayoutContentWithCaption, "objTx" },
			{ PpSlideLayout.ppLayoutPictureWithCaption, "picTx" },
		};

		private readonly PresentationPart _part;

		internal Slides(PresentationPart part)
		{
			_part = part;
		}

		private List<P.SlideId> Ids
		{
			get { return _part.Presentation.SlideIdList?.Elements<P.SlideId>().ToList() ?? new List<P.SlideId>(); }
		}

		public int Count
		{
			get { return Ids.Count; }
		}

		public Slide this[int index]
		{
			// An index outside 1 to Count throws ArgumentOutOfRangeException here, not the
			// COMException PowerPoint raises.
			get { return new Slide(_part, Ids[index - 1]); }
		}

		public IEnumerator GetEnumerator()
		{
			return Ids.Select(id => new Slide(_part, id)).GetEnumerator();
		}

		/// <summary>Inserts an empty slide at the 1-based index, on the deck's layout of that kind, else on its first layout.</summary>
		public Slide Add(int index, PpSlideLayout Layout)
		{
			if (index < 1 || index > Count + 1)
				throw new COMException("Slides.Add: the index is out of range.");
			return ComError.Wrap(() =>
			{
				List<SlideLayoutPart> layouts = _part.SlideMasterParts.SelectMany(master => master.SlideLayoutParts).ToList();
				LayoutTypes.TryGetValue(Layout, out string type);
				SlidePart slidePart = _part.AddNewPart<SlidePart>();
				slidePart.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree(
					new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties { Id = 1U, Name = "" }, new P.NonVisualGroupShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
					new P.GroupShapeProperties())));
				slidePart.AddPart(layouts.FirstOrDefault(layout => type != null && layout.SlideLayout.Type?.InnerText == type) ?? layouts.First());
				P.SlideIdList list = _part.Presentation.SlideIdList ??= new P.SlideIdList();
				P.SlideId id = new P.SlideId { Id = list.Elements<P.SlideId>().Select(slide => slide.Id.Value).DefaultIfEmpty(255U).Max() + 1, RelationshipId = _part.GetIdOfPart(slidePart) };
				list.InsertAt(id, index - 1);
				return new Slide(_part, id);
			});
		}
	}

	public sealed class Slide
	{
		private readonly PresentationPart _presentation;
		private readonly P.SlideId _id;

		internal Slide(PresentationPart presentation, P.SlideId id)
		{
			_presentation = presentation;
			_id = id;
		}

		private SlidePart Part
		{
			get { return (SlidePart)_presentation.GetPartById(_id.RelationshipId); }
		}

		public Shapes Shapes
		{
			get { return new Shapes(Part.Slide.CommonSlideData.ShapeTree); }
		}

		/// <summary>Removes the slide: its id and its part.</summary>
		public void Delete()
		{
			SlidePart part = Part;
			_id.Remove();
			_presentation.DeletePart(part);
		}
	}

	/// <summary>The slide's top-level shapes.</summary>
	public sealed class Shapes : IEnumerable
	{
		private readonly P.ShapeTree _tree;

		internal Shapes(P.ShapeTree tree)
		{
			_tree = tree;
		}

		public IEnumerator GetEnumerator()
		{
			return _tree.ChildElements.Where(element => !(element is P.NonVisualGroupShapeProperties || element is P.GroupShapeProperties || element is P.ExtensionListWithModification)).Select(element => new Shape(element)).GetEnumerator();
		}
	}

	public sealed class Shape
	{
		private readonly P.TextBody _textBody;

		internal Shape(OpenXmlElement element)
		{
			_textBody = (element as P.Shape)?.TextBody;
		}

		public MsoTriState HasTextFrame
		{
			get { return _textBody != null ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
		}

		public TextFrame TextFrame
		{
			get { return new TextFrame(_textBody); }
		}
	}

	public sealed class TextFrame
	{
		internal TextFrame(P.TextBody textBody)
		{
			TextRange = new TextRange(textBody);
		}

		public TextRange TextRange { get; }
	}

	public sealed class TextRange
	{
		internal TextRange(P.TextBody textBody)
		{
			Text = string.Join("\r", textBody.Elements<A.Paragraph>().Select(paragraph => string.Concat(paragraph.Descendants<A.Text>().Select(text => text.Text))));
		}

		/// <summary>The paragraphs joined with "\r", as PowerPoint gives them.</summary>
		public string Text { get; }
	}

	/// <summary>Gives any failure of the work as PowerPoint does: a COMException.</summary>
	internal static class ComError
	{
		public static T Wrap<T>(Func<T> work)
		{
			try
			{
				return work();
			}
			catch (Exception exception) when (!(exception is COMException))
			{
				throw new COMException(exception.Message, exception);
			}
		}

		public static void Wrap(Action work)
		{
			Wrap(() =>
			{
				work();
				return true;
			});
		}
	}
}
