/*
 * Maps TTipoCambio, whose double TipoCambio is the primary key, so equal values on two dates
 * collide.
 */
using SQLite;
using System;

namespace BrariTor.Models
{
    [Table("TTipoCambio")]
    public class TTipoCambio
    {
        [PrimaryKey]
        public double TipoCambio { get; set; }
        public DateTime Fecha { get; set; }
    }
}
