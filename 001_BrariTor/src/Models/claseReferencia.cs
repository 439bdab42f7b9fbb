/*
 * Refers to another document by number, type, date, code and reason. All are strings except the
 * DateTime date.
 */
using System;

namespace BrariTor.Models
{
    public class claseReferencia
    {
        public string NumeroReferencia { get; set; }
        public string TipoDocReferencia { get; set; }
        public DateTime FechaEmisionReferencia { get; set; }
        public string CodigoReferencia { get; set; }
        public string RazonReferencia { get; set; }
    }
}
