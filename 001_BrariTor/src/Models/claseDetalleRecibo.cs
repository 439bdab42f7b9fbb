/*
 * One receipt detail: the referenced document number, the movement type, and the amount and
 * interest as doubles.
 */
namespace BrariTor.Models
{
    public class claseDetalleRecibo
    {
        public string NumeroReferencia { get; set; }
        public string TipoMovimiento { get; set; }
        public double Monto { get; set; }
        public double Interes { get; set; }
    }
}
