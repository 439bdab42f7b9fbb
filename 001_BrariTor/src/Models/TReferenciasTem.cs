/*
 * Maps TReferenciasTem, which is keyed by NumeroReferencia, so each reference number can appear
 * only once.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TReferenciasTem")]
    public class TReferenciasTem
    {
        [PrimaryKey]
        public string NumeroReferencia { get; set; }
        public string TipoDocReferencia { get; set; }
        public DateTime FechaEmisionReferencia { get; set; }
        public string CodigoReferencia { get; set; }
        public string RazonReferencia { get; set; }
    }
}
