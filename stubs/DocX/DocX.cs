// Stand-in for Xceed's DocX (Xceed.Words.NET), which the registry here does not serve. It holds
// only what AttestatDocsGen calls and hands the work on to DocumentFormat.OpenXml.
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Xceed.Words.NET
{
    public class DocX : IDisposable
    {
        private readonly MemoryStream _stream;
        private readonly WordprocessingDocument _document;

        private DocX(MemoryStream stream)
        {
            _stream = stream;
            _document = WordprocessingDocument.Open(stream, true);
        }

        /// <summary>
        /// Copies the stream, so the caller may dispose it, and opens the copy for editing.
        /// </summary>
        public static DocX Load(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            return new DocX(copy);
        }

        /// <summary>
        /// Replaces every occurrence in each paragraph, also where the text is split over several
        /// runs: the replacement goes into the run where the occurrence starts.
        /// </summary>
        public void ReplaceText(string searchValue, string newValue)
        {
            if (string.IsNullOrEmpty(searchValue))
            {
                return;
            }

            foreach (var paragraph in _document.MainDocumentPart.Document.Descendants<Paragraph>())
            {
                var texts = paragraph.Descendants<Text>().ToList();
                var from = 0;
                int start;
                while ((start = string.Concat(texts.Select(t => t.Text)).IndexOf(searchValue, from, StringComparison.Ordinal)) >= 0)
                {
                    var end = start + searchValue.Length;
                    var offset = 0;
                    foreach (var text in texts)
                    {
                        var length = text.Text.Length;
                        if (offset + length > start && offset < end)
                        {
                            var head = offset <= start ? text.Text.Substring(0, start - offset) + newValue : string.Empty;
                            var tail = offset + length > end ? text.Text.Substring(end - offset) : string.Empty;
                            text.Text = head + tail;
                            text.Space = SpaceProcessingModeValues.Preserve;
                        }
                        offset += length;
                    }
                    from = start + newValue.Length;
                }
            }
        }

        public void SaveAs(string fileName)
        {
            _document.Clone(fileName).Dispose();
        }

        public void Dispose()
        {
            _document.Dispose();
            _stream.Dispose();
        }
    }
}
