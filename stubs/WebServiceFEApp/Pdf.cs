// A plain PDF (PDF 1.4, Helvetica, one or more A4 pages) of lines of text, as the web service
// stand-in answers a document's PDF.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace WebServiceFEApp
{
    public static class Pdf
    {
        private const int LineasPorPagina = 60;

        public static byte[] DeTexto(IList<string> lineas)
        {
            var paginas = new List<string>();
            for (int i = 0; i < System.Math.Max(1, lineas.Count); i += LineasPorPagina)
            {
                var contenido = new StringBuilder("BT /F1 10 Tf 40 800 Td 12 TL\n");
                foreach (string linea in lineas.Skip(i).Take(LineasPorPagina))
                    contenido.Append('(').Append(Escapar(linea)).Append(") Tj T*\n");
                paginas.Add(contenido.Append("ET").ToString());
            }
            // Objects: 1 catalog, 2 page tree, 3 font, then a page and its content per page.
            var objetos = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", paginas.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + paginas.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            for (int i = 0; i < paginas.Count; i++)
            {
                objetos.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                objetos.Add("<< /Length " + Latin1(paginas[i]).Length + " >>\nstream\n" + paginas[i] + "\nendstream");
            }
            var pdf = new MemoryStream();
            void Escribir(string texto) { byte[] b = Latin1(texto); pdf.Write(b, 0, b.Length); }
            Escribir("%PDF-1.4\n");
            var posiciones = new List<long>();
            for (int i = 0; i < objetos.Count; i++)
            {
                posiciones.Add(pdf.Position);
                Escribir((i + 1) + " 0 obj\n" + objetos[i] + "\nendobj\n");
            }
            long xref = pdf.Position;
            Escribir("xref\n0 " + (objetos.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(posiciones.Select(p => p.ToString("D10") + " 00000 n \n")));
            Escribir("trailer\n<< /Size " + (objetos.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        private static string Escapar(string texto) => (texto ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");

        private static byte[] Latin1(string texto) => texto.Select(c => c < 256 ? (byte)c : (byte)'?').ToArray();
    }
}
