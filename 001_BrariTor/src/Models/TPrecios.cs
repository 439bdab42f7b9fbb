/*
 * Maps TPrecios rows, which pair CodigoArticulo and CodigoTipoPrecio with a decimal price and have
 * no primary key.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TPrecios")]
    public class TPrecios
    {
        public string CodigoArticulo { get; set; }
        public string CodigoTipoPrecio { get; set; }
        public decimal PrecioUnitario { get; set; }
        public int PorcentajeDescuentoMax { get; set; }
        public string Usuario { get; set; }
    }
}
