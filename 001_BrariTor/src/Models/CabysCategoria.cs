/*
 * Holds one catalogue entry: its code, description and tax percentage, all kept as strings.
 */
using BrariTor.Services;

namespace BrariTor.Models
{
    public class CabysCategoria
    {
        public string CodigoCabys { get; set; }
        public string DescripcionCabys { get; set; }
        public string PorcentajeImpuesto { get; set; }
    }
}
