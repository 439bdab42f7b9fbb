/*
 * Maps stock quantity per item and warehouse to TExistencias. No primary key keeps
 * item-and-warehouse pairs unique.
 */
using SQLite;

namespace BrariTor.Models
{
    [Table("TExistencias")]
    public class TExistencias
    {
        public string CodigoArticulo { get; set; }
        public string CodigoBodega { get; set; }
        public decimal Existencia { get; set; }
        public string Usuario { get; set; }
    }
}
