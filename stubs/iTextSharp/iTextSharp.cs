// Stand-in for the iTextSharp 5 API that GeradorArquivoComprovanteEntrega calls (the registry does not
// serve iTextSharp): only those members, each handing the real PDF work on to iTextSharp.LGPLv2.Core.
extern alias lgpl;

using System;
using System.IO;

namespace iTextSharp.text
{
    public abstract class Element
    {
        public const int ALIGN_CENTER = lgpl::iTextSharp.text.Element.ALIGN_CENTER;

        public const int ALIGN_JUSTIFIED = lgpl::iTextSharp.text.Element.ALIGN_JUSTIFIED;

        internal abstract lgpl::iTextSharp.text.IElement Real { get; }
    }

    public class Rectangle
    {
        internal readonly lgpl::iTextSharp.text.Rectangle Real;

        /// <summary>
        /// Unlike iTextSharp 5, whose Rectangle has public constructors taking coordinates, this
        /// stub can only wrap an LGPL rectangle internally, so PageSize.A4 is the only rectangle
        /// callers can get.
        /// </summary>
        internal Rectangle(lgpl::iTextSharp.text.Rectangle real)
        {
            Real = real;
        }
    }

    public static class PageSize
    {
        public static readonly Rectangle A4 = new Rectangle(lgpl::iTextSharp.text.PageSize.A4);
    }

    public class Font
    {
        /// <summary>
        /// Holds only COURIER, while the iTextSharp 5 enum also lists HELVETICA, TIMES_ROMAN,
        /// SYMBOL, ZAPFDINGBATS and UNDEFINED.
        /// </summary>
        public enum FontFamily
        {
            COURIER = lgpl::iTextSharp.text.Font.COURIER
        }

        internal readonly lgpl::iTextSharp.text.Font Real;

        public Font(FontFamily family, float size)
        {
            Real = new lgpl::iTextSharp.text.Font((int)family, size);
        }
    }

    public class Chunk : Element
    {
        private readonly lgpl::iTextSharp.text.Chunk real;

        public Chunk(string content)
        {
            real = new lgpl::iTextSharp.text.Chunk(content);
        }

        internal override lgpl::iTextSharp.text.IElement Real => real;
    }

    public class Paragraph : Element
    {
        private readonly lgpl::iTextSharp.text.Paragraph real;

        public Paragraph(string text, Font font)
        {
            real = new lgpl::iTextSharp.text.Paragraph(text, font.Real);
        }

        public int Alignment
        {
            get => real.Alignment;
            set => real.Alignment = value;
        }

        public bool Add(string text)
        {
            return real.Add(new lgpl::iTextSharp.text.Chunk(text, real.Font));
        }

        internal override lgpl::iTextSharp.text.IElement Real => real;
    }

    public class Document : IDisposable
    {
        internal readonly lgpl::iTextSharp.text.Document Real;

        public Document(Rectangle pageSize)
        {
            Real = new lgpl::iTextSharp.text.Document(pageSize.Real);
        }

        public bool SetMargins(float marginLeft, float marginRight, float marginTop, float marginBottom)
        {
            return Real.SetMargins(marginLeft, marginRight, marginTop, marginBottom);
        }

        public bool AddCreationDate()
        {
            return Real.AddCreationDate(DateTime.Now);
        }

        public void Open()
        {
            Real.Open();
        }

        public bool Add(Element element)
        {
            return Real.Add(element.Real);
        }

        public void Close()
        {
            Real.Close();
        }

        public void Dispose()
        {
            Real.Dispose();
        }
    }
}

namespace iTextSharp.text.pdf
{
    public class PdfWriter : IDisposable
    {
        private readonly lgpl::iTextSharp.text.pdf.PdfWriter real;

        private PdfWriter(lgpl::iTextSharp.text.pdf.PdfWriter real)
        {
            this.real = real;
        }

        public static PdfWriter GetInstance(Document document, Stream os)
        {
            return new PdfWriter(lgpl::iTextSharp.text.pdf.PdfWriter.GetInstance(document.Real, os));
        }

        public void Dispose()
        {
            real.Dispose();
        }
    }
}
