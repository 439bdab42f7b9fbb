/*
 * Mirrors TImpuestos without NumeroInterno, so rows are told apart only by Linea and
 * CodigoImpuesto.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TImpuestosTem")]
    public class TImpuestosTem
    {
        public int Linea { get; set; }
        public string CodigoImpuesto { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public double MontoImpuesto { get; set; }
    }
}
