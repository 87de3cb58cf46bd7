// Stand-in: a viewer of a PDF document; it shows the document's text lines in a scrolling list
// (there is no PDF renderer here).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.Fixed;

namespace Telerik.Windows.Documents.Fixed
{
    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedEventArgs(PdfDocumentSource newDocument)
        {
            NewDocument = newDocument;
        }

        public PdfDocumentSource NewDocument { get; }
    }

    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                Bytes = memory.ToArray();
            }
        }

        public byte[] Bytes { get; }

        /// <summary>
        /// The text shown by the document's uncompressed text operators.
        /// </summary>
        public string[] TextLines => Regex.Matches(Encoding.Latin1.GetString(Bytes), @"\((.*?)(?<!\\)\)\s*(Tj|')").Select(m => m.Groups[1].Value.Replace(@"\(", "(").Replace(@"\)", ")")).ToArray();
    }
}

namespace Telerik.Windows.Controls
{
    public class RadPdfViewer : ListBox
    {
        private PdfDocumentSource _documentSource;

        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;

        public double ScaleFactor { get; set; } = 1;

        public PdfDocumentSource DocumentSource
        {
            get => _documentSource;
            set
            {
                _documentSource = value;
                ItemsSource = value?.TextLines;
                DocumentChanged?.Invoke(this, new DocumentChangedEventArgs(value));
            }
        }
    }
}
