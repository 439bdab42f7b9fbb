/*
 * Maps TReferencias rows, the stored form of TReferenciasTem plus NumeroInterno, with no primary
 * key.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TReferencias")]
    public class TReferencias
    {
        public string NumeroInterno { get; set; }
        public string NumeroReferencia { get; set; }
        public string TipoDocReferencia { get; set; }
        public DateTime FechaEmisionReferencia { get; set; }
        public string CodigoReferencia { get; set; }
        public string RazonReferencia { get; set; }
    }
}
