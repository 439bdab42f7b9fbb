/*
 * Every property here has a same-named, same-typed property in claseLinea, so a product's data
 * copies into a line by name.
 */
namespace BrariTor.Models
{
    public class claseProductoWeb
    {
        public string CodigoArticulo { get; set; }
        public string DetalleArticulo { get; set; }
        public string EsServicio { get; set; }
        public double PrecioUnitario { get; set; }
        public double PorcentajeDescuento { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public string CodigoCatalogo { get; set; }
        public string DescripcionCatalogo { get; set; }
    }
}
