/*
 * One tax on a line: its code, percentage and amount, without the NumeroInterno and Linea keys of
 * TImpuestos.
 */
namespace BrariTor.Models
{
    public class claseImpuestos
    {
        public string CodigoImpuesto { get; set; }
        public double PorcentajeImpuesto { get; set; }
        public double MontoImpuesto { get; set; }
    }
}
