/*
 * Maps the SQLite table TProductos, with price, tax percentages and stock held as decimal. No
 * column has [PrimaryKey], so the table does not keep CodigoArticulo unique, and two rows may
 * share a code, for example under different Usuario values. PorcentajeDescuentoMax is an int here
 * as in TPrecios and TLineasTem.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TProductos")]
    public class TProductos
    {
        public string CodigoArticulo { get; set; }
        public string DetalleArticulo { get; set; }
        public bool EsServicio { get; set; }
        public decimal PorcentajeImpuestoVenta { get; set; }
        public decimal PorcentajeImpuestoOtro { get; set; }
        public string CodigoLinea { get; set; }
        public string CodigoSubLinea { get; set; }
        public string CodigoArticulo2 { get; set; }
        public decimal PrecioUnitario { get; set; }
        public int PorcentajeDescuentoMax { get; set; }
        public string Usuario { get; set; }
        public decimal Existencia { get; set; }
        public bool usuario_erp { get; set; }
        public string CodigoCatalogo { get; set; }
        public string DescripcionCatalogo { get; set; }
        public string CodigoMoneda { get; set; }
        /// <summary>
        /// Decimal sale and purchase units, each with a matching bool column vi_unidad_venta or
        /// vi_unidad_compra.
        /// </summary>
        public decimal UnidadVenta { get; set; }
        public decimal UnidadCompra { get; set; }
        public bool vi_unidad_venta { get; set; }
        public bool vi_unidad_compra { get; set; }
    }
}
