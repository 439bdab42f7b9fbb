/*
 * Covers document variants built on the Crear Documento screen: a credit note with a reference, an
 * exoneration applied to every line, a proforma turned into a sale or edited, the PDF of a sent
 * document, and restricted credit checks. Each fact drives the screen through Telefono commands.
 * It then compares the local tables read with Consultar against the service tables from Servicio,
 * which Filas turns into row arrays. Most facts reuse FacturaTests.CrearDocumento, Agregar and
 * Aplicar; the credit fact logs in with another account and uses its own helper.
 */
using System.Data;
using System.IO;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class FacturaDocumentosTests
    {
        /// <summary>
        /// Turns the rows of one service table into an array so LINQ queries can filter, count and
        /// pick single rows.
        /// </summary>
        private static DataRow[] Filas(Telefono telefono, string tabla) => telefono.Servicio().Tables[tabla].Rows.Cast<DataRow>().ToArray();

        [Fact]
        public void UnaNotaDeCreditoLlevaSuReferencia()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                // Downloads the document history first, because the reference lookup opened later
                // lists those documents.
                telefono.Abrir("Actualización");
                telefono.Tocar("Histórico Documentos");
                telefono.Hacer("answer Aceptar");
                telefono.Abrir("Crear Documento");
                // Option 2 of the type picker is Nota de crédito electrónica, as listed by
                // CrearDocumento; it is stored with type 03.
                telefono.Hacer("pick 6 2");
                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 0");
                telefono.Hacer("tap 4");
                telefono.Hacer("tap 6");
                // Saving a reference with no number is refused.
                Assert.Contains("!! Alerta: El número del documento de referencia esta en blanco. [Aceptar]", telefono.Hacer("tap 7"));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("[1] List 2 items", telefono.Hacer("tap 3"));
                // Choosing history row 1 copies its key into the reference number entry.
                Assert.Contains("[2] Entry \"\": 50601122600310145678900100001010000000101173100101", telefono.Hacer("select 1 1"));
                // Option 2 of this picker ends up as reference code 03, as the service row checked
                // at the end shows.
                telefono.Hacer("pick 5 2");
                Assert.Contains("7.0 NumeroReferencia: 50601122600310145678900100001010000000101173100101 | TipoDocReferencia: 01", telefono.Hacer("tap 7"));
                // La misma referencia no se agrega dos veces.
                telefono.Hacer("tap 6");
                // The same number typed again by hand is refused as a duplicate, so the note keeps
                // a single reference.
                telefono.Hacer("type 2 50601122600310145678900100001010000000101173100101");
                Assert.Contains("!! Alerta: La referencia ya está en el documento. [Aceptar]", telefono.Hacer("tap 7"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 6");

                telefono.Hacer("tap 3");
                FacturaTests.Agregar(telefono, 2, "1");
                Assert.Contains("Documentos enviados: 1", FacturaTests.Aplicar(telefono));

                var nota = telefono.Consultar<TDocumentos>("select * from TDocumentos where TipoDocumento = '03'").Single();
                // Single proves the reference reached the service once, linked to the note by its
                // key.
                DataRow referencia = Filas(telefono, "VentasReferencias").Single();
                Assert.Equal(nota.ClaveNumerica, referencia["Clave"]);
                Assert.Equal("50601122600310145678900100001010000000101173100101", referencia["NumeroReferencia"]);
                Assert.Equal("03", referencia["CodigoReferencia"]);
                Assert.Equal("Corrige monto", referencia["RazonReferencia"]);
            }
        }

        [Fact]
        public void LaExoneracionViajaEnCadaLinea()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                // Button 12 reads Agregar while the document has no exoneration.
                Assert.Contains("[12] Button \"Agregar\"", telefono.Pantalla);
                telefono.Hacer("tap 12");
                // Option 2 of the type picker is stored as 03 on every line.
                telefono.Hacer("pick 1 2");
                telefono.Hacer("type 2 AL-001-2026");
                // The institution name is required and is checked on save.
                Assert.Contains("!! Alerta: El nombre de la institución esta en blanco. [Aceptar]", telefono.Hacer("tap 7"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("type 3 Ministerio de Hacienda");
                // Option 12 of the percentage picker is stored as 13.
                telefono.Hacer("pick 5 12");
                // After saving, the button label becomes Editar, which shows the exoneration is
                // attached to the document.
                Assert.Contains("[12] Button \"Editar\"", telefono.Hacer("tap 7"));

                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 1");
                telefono.Hacer("tap 3");
                FacturaTests.Agregar(telefono, 3, "1");
                FacturaTests.Agregar(telefono, 4, "2");
                Assert.Contains("Documentos enviados: 1", FacturaTests.Aplicar(telefono));

                // Only lines with an exoneration type are kept, and both added products must carry
                // the same four values.
                DataRow[] lineas = Filas(telefono, "VentasLineas").Where(l => l["TipoDocExoneracion"] != System.DBNull.Value).ToArray();
                Assert.Equal(2, lineas.Length);
                Assert.All(lineas, l =>
                {
                    Assert.Equal("03", l["TipoDocExoneracion"]);
                    Assert.Equal("AL-001-2026", l["NumeroDocExoneracion"]);
                    Assert.Equal("Ministerio de Hacienda", l["NombreInstExoneracion"]);
                    Assert.Equal(13, l["PorcentajeExoneracion"]);
                });
            }
        }

        [Fact]
        public void UnaProformaSeFacturaYOtraSeEdita()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                // Tap 1 on the proforma list starts a new proforma; client row 1 then gets 5 units
                // of product 4 and 2 of product 0.
                telefono.Abrir("Consultar Proformas");
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 1");
                telefono.Hacer("tap 3");
                FacturaTests.Agregar(telefono, 4, "5");
                FacturaTests.Agregar(telefono, 0, "2");
                FacturaTests.Aplicar(telefono);
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 4");
                // This proforma is the only stored document at this point and is the baseline for
                // both later checks.
                var proforma = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();

                // Aplicar: la proforma se abre como una venta nueva y queda guardada.
                telefono.Abrir("Consultar Proformas");
                telefono.Hacer("select 3 0");
                // Tap 1 on a selected proforma loads it as a new sale with the same client and its
                // two lines; applying it stores a type 01 document.
                telefono.Hacer("tap 1");
                Assert.Contains("Cliente: Ferretería El Clavo Ltda.", telefono.Hacer("tap 3"));
                Assert.Contains("[9] List 2 items", telefono.Hacer("tap 7"));
                Assert.Contains("Documentos enviados: 1", FacturaTests.Aplicar(telefono));
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 4");
                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos where TipoDocumento = '01'").Single();
                // The sale takes over the proforma's lines, so the totals match to two decimals
                // and the sale has two lines.
                Assert.Equal(proforma.Total, venta.Total, 2);
                Assert.Equal(2, telefono.Consultar<TLineas>("select * from TLineas where NumeroInterno = ?", venta.NumeroInterno).Count);
                // The service now holds two numbered rows from this user: the proforma and the
                // sale.
                Assert.Equal(2, Filas(telefono, "Ventas").Count(v => (string)v["Usuario"] == "ana" && (string)v["NumeroInterno"] != ""));

                // Editar: la proforma se abre, se cambia una línea y reemplaza a la guardada.
                telefono.Abrir("Consultar Proformas");
                telefono.Hacer("select 3 0");
                // Tap 2 on a selected proforma opens it for editing instead of as a sale.
                telefono.Hacer("tap 2");
                telefono.Hacer("tap 3");
                telefono.Hacer("tap 7");
                // Cart row 0, the 5 units of product 4, becomes 10 units, which raises the total.
                telefono.Hacer("select 9 0");
                telefono.Hacer("type 1 10");
                Assert.Contains("Cantidad: 10", telefono.Hacer("tap 6"));
                Assert.Contains("Documentos enviados: 1", FacturaTests.Aplicar(telefono));
                var editada = telefono.Consultar<TDocumentos>("select * from TDocumentos where TipoDocumento = 'PR'").Single();
                // Editing keeps the internal number and the key, so the stored proforma is
                // replaced, not duplicated.
                Assert.Equal(proforma.NumeroInterno, editada.NumeroInterno);
                Assert.Equal(proforma.ClaveNumerica, editada.ClaveNumerica);
                Assert.True(editada.Total > proforma.Total);
                // The service row is replaced as well: one PR row with the new total, and still
                // only two lines under that key.
                DataRow enServicio = Filas(telefono, "Ventas").Single(v => (string)v["TipoDocumento"] == "PR");
                Assert.Equal(editada.Total, (double)enServicio["TotalComprobante"], 2);
                Assert.Equal(2, Filas(telefono, "VentasLineas").Count(l => (string)l["Clave"] == proforma.ClaveNumerica));
            }
        }

        [Fact]
        public void GuardaYCompartePdfDelDocumentoEnviado()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 2");
                telefono.Hacer("tap 3");
                FacturaTests.Agregar(telefono, 1, "5");
                FacturaTests.Aplicar(telefono);
                telefono.Hacer("tap 1");
                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();
                // After apply, tap 2 asks for storage permission, and granting it writes and opens
                // the PDF named by the numeric key.
                telefono.Hacer("tap 2");
                Assert.Contains(">> Abre " + Path.Combine(telefono.Carpeta, "Download", venta.ClaveNumerica + ".pdf"), telefono.Hacer("answer Permitir"));
                Assert.Contains(">> Comparte " + venta.ClaveNumerica + ".pdf: ", telefono.Hacer("tap 3"));
                // Sharing leaves the result screen in place, with its print button still shown.
                Assert.Contains("[1] Button \"Imprimir\"", telefono.Pantalla);
            }
        }

        /// <summary>luis, con crédito restringido, vende a crédito al cliente de la fila dada.</summary>
        private static string VentaACredito(Telefono telefono, int cliente, string cantidad)
        {
            // Picks the given client row, chooses an item, types the quantity and applies. Returns
            // the screen after the final tap, so callers read either the credit alert or the send
            // count.
            telefono.Abrir("Crear Documento");
            telefono.Hacer("tap 2");
            telefono.Hacer($"select 8 {cliente}");
            telefono.Hacer("tap 3");
            telefono.Hacer("select 9 3");
            telefono.Hacer("type 1 " + cantidad);
            telefono.Hacer("tap 4");
            telefono.Hacer("tap 5");
            telefono.Hacer("tap 12");
            // luis registra coordenadas: el interruptor va primero en la ventana de aplicar.
            return telefono.Hacer("tap 5");
        }

        [Fact]
        public void ElCreditoRestringidoPideUnMontoAutorizado()
        {
            using (var telefono = new Telefono())
            {
                // Logs in with the credit-restricted account and downloads its data in one call
                // instead of through the Actualización screen.
                telefono.Arrancar();
                telefono.Ingresar("luis", "luis2024");
                telefono.DescargarTodo(0);

                // C002 tiene documentos vencidos y ninguna autorización.
                Assert.Contains("!! Alerta: El cliente tiene documentos vencidos y no tiene un monto autorizado que cubra este documento.", VentaACredito(telefono, 1, "1"));
                telefono.Hacer("answer Aceptar");
                // C004 no tiene vencidos, pero 30000 pendientes más esta venta pasan su límite de 100000.
                Assert.Contains("!! Alerta: El cliente sobrepasa su límite de crédito", VentaACredito(telefono, 3, "10"));
                telefono.Hacer("answer Aceptar");
                // One unit stays under the limit and is sent; taps 1 and 4 clear the result before
                // the next sale.
                Assert.Contains("Documentos enviados: 1", VentaACredito(telefono, 3, "1"));
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 4");
                // C001 tiene vencidos y 60000 autorizados: la venta pasa y la autorización queda usada.
                Assert.Contains("Documentos enviados: 1", VentaACredito(telefono, 0, "2"));
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 4");
                // Using the authorization marks it Usado, so the same sale attempted again is
                // refused for the overdue documents.
                Assert.True((bool)Filas(telefono, "Autorizaciones").Single()["Usado"]);
                Assert.Contains("!! Alerta: El cliente tiene documentos vencidos", VentaACredito(telefono, 0, "2"));
                // Refused sales are not stored: only the two sent ones are in TDocumentos.
                Assert.Equal(2, telefono.Consultar<TDocumentos>("select * from TDocumentos").Count);
            }
        }
    }
}
