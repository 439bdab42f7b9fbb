/*
 * Stores a tax code, percentage and amount per NumeroInterno and Linea in TImpuestos. No key
 * prevents duplicate rows.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TImpuestos")]
    public class TImpuestos
    {
        public string NumeroInterno { get; set; }
        public int Linea { get; set; }
        public string CodigoImpuesto { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public double MontoImpuesto { get; set; }
    }
}
