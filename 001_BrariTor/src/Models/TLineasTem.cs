/*
 * TLineasTem maps the SQLite table TLineasTem, one row per line keyed by Linea, so line numbers
 * must be unique. Totales and TotalesRecibos carry no SQLite attributes and simply group
 * document-level and receipt-level sums as doubles.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TLineasTem")]
    public class TLineasTem
    {
        [PrimaryKey]
        public int Linea { get; set; }
        public string CodigoArticulo { get; set; }
        public double Cantidad { get; set; }
        public string DetalleArticulo { get; set; }
        /// <summary>
        /// A string here, unlike the bool EsServicio of TProductos, so copying between them needs a
        /// conversion.
        /// </summary>
        public string EsServicio { get; set; }
        /// <summary>
        /// A double, while TProductos and TPrecios hold PrecioUnitario as decimal, so copied prices
        /// pass through a decimal-to-double conversion.
        /// </summary>
        public double PrecioUnitario { get; set; }
        public double PorcentajeDescuento { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public double MontoExoneracion { get; set; }
        public double Subtotal { get; set; }
        public double Descuento { get; set; }
        public double Impuesto { get; set; }
        public double Total { get; set; }
        public int PorcentajeDescuentoMax { get; set; }
        public double Existencia { get; set; }
        public string CodigoCatalogo { get; set; }
        public string DescripcionCatalogo { get; set; }
        public double PrecioOriginal { get; set; }

       
    }

    /// <summary>
    /// Has no [Table] attribute or key, so it holds computed values and is not tied to a named
    /// table.
    /// </summary>
    public class Totales
    {
        public double Subtotal { get; set; }
        public double TotalDescuentos { get; set; }
        public double TotalImpuestos { get; set; }
        public double Total { get; set; }
        public double TotalIVADevuelto { get; set; }
    }

    public class TotalesRecibos
    {
        public double MontoAfectado { get; set; }
        public double InteresesMoratorios { get; set; }
        public double MontoTotal { get; set; }
    }
}
