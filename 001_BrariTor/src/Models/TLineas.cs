/*
 * Maps a document line to TLineas. It keeps the inputs (quantity, price, percentages) beside the
 * stored results (Subtotal, Descuento, Impuesto, Total). No primary key is declared.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TLineas")]
    public class TLineas
    {
        public string NumeroInterno { get; set; }
        public int Linea { get; set; }
        public string CodigoArticulo { get; set; }
        public double Cantidad { get; set; }
        public string DetalleArticulo { get; set; }
        /// <summary>
        /// EsServicio is a string here, in claseLinea and in claseProductoWeb, but an int in
        /// TLineasCompras.
        /// </summary>
        public string EsServicio { get; set; }
        public double PrecioUnitario { get; set; }
        public double PorcentajeDescuento { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public double MontoExoneracion { get; set; }
        public double Subtotal { get; set; }
        public double Descuento { get; set; }
        public double Impuesto { get; set; }
        public double Total { get; set; }
        public string CodigoCatalogo { get; set; }
        public string DescripcionCatalogo { get; set; }
        /// <summary>
        /// PrecioOriginal has no counterpart in claseLinea.
        /// </summary>
        public double PrecioOriginal { get; set; }
    }
}
