/*
 * Drives the document query screens. A helper records one sale through the invoice screen, and
 * each fact then opens Consultar Documentos, Consultar Proformas or Documentos sin enviar to list,
 * open, export, delete or resend it. Results are checked three ways: the screen text, the local
 * table read through Consultar, and the DataSet returned by Servicio for the service side. Every
 * fact starts from FacturaTests.CrearDocumento, so login, catalog download and printer setup are
 * already done.
 */
using System.IO;
using System.Linq;
using System.Text;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class ConsultasTests
    {
        /// <summary>Una venta de 5 frijoles a María Fernández, aplicada y cerrada.</summary>
        private static string Vender(Telefono telefono)
        {
            // Chooses client row 2, adds 5 units of product row 1 and applies with no copy email.
            // The apply result is captured before the two final taps, so callers still get it and
            // can tell whether the sale was sent or only saved.
            telefono.Hacer("tap 2");
            telefono.Hacer("select 8 2");
            telefono.Hacer("tap 3");
            FacturaTests.Agregar(telefono, 1, "5");
            string resultado = FacturaTests.Aplicar(telefono, "");
            telefono.Hacer("tap 1");
            telefono.Hacer("tap 4");
            return resultado;
        }

        [Fact]
        public void ConsultaUnaVentaSusLineasYSuPdf()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                Vender(telefono);
                // Single also proves that the sale was stored exactly once.
                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();
                string lista = telefono.Abrir("Consultar Documentos");
                // The picker starts on sales documents, and its options are listed with the
                // indexes that later picks use.
                Assert.Contains("[2] Picker \"\": Documentos de Venta (0 Documentos de Venta, 1 Pedidos, 2 Ordenes App)", lista);
                Assert.Contains("3.0 No: " + venta.NumeroInterno + " | Factura electrónica | Cliente: María Fernández Soto", lista);

                // Row 0 is selected again before each of the three actions: tap 1 shows the lines,
                // tap 2 saves the PDF and tap 3 shares it.
                telefono.Hacer("select 3 0");
                Assert.Contains("P002 | - Frijoles negros 800 g", telefono.Hacer("tap 1"));
                telefono.Hacer("tap 2");

                telefono.Hacer("select 3 0");
                // Saving the PDF first asks for storage permission. Only after Permitir is the
                // file written under the phone's Download folder, named by the numeric key.
                Assert.Contains("!! Permiso: ¿Permitir que la aplicación acceda a fotos, contenido multimedia y archivos del dispositivo? [Permitir] [Rechazar]", telefono.Hacer("tap 2"));
                string ruta = Path.Combine(telefono.Carpeta, "Download", venta.ClaveNumerica + ".pdf");
                Assert.Contains(">> Abre " + ruta + " (application/pdf)", telefono.Hacer("answer Permitir"));
                // Code page 28591 is Latin-1, which maps every byte to one character, so the PDF
                // text can be searched without decoding errors.
                string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(ruta));
                Assert.StartsWith("%PDF-1.4", pdf);
                Assert.Contains("(No: " + venta.NumeroInterno + ")", pdf);
                // The amount is printed with a thousands separator and two decimals.
                Assert.Contains("(Total: 7,322.50)", pdf);

                telefono.Hacer("select 3 0");
                Assert.Contains(">> Comparte " + venta.ClaveNumerica + ".pdf: ", telefono.Hacer("tap 3"));
            }
        }

        [Fact]
        public void SinPermisoNoGuardaElPdf()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                Vender(telefono);
                telefono.Abrir("Consultar Documentos");
                telefono.Hacer("select 3 0");
                telefono.Hacer("tap 2");
                // Refusing permission shows an alert and writes nothing; the Download folder is
                // not even created.
                Assert.Contains("!! Alerta: No puede continuar, inténtelo nuevamente. [Aceptar]", telefono.Hacer("answer Rechazar"));
                Assert.False(Directory.Exists(Path.Combine(telefono.Carpeta, "Download")));
            }
        }

        [Fact]
        public void CreaConsultaYEliminaUnaProforma()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                telefono.Abrir("Consultar Proformas");
                // Tap 1 on the proforma list opens a new document whose type picker offers only
                // Proforma, so the next sale becomes a proforma.
                Assert.Contains("[6] Picker \"\": Proforma (0 Proforma)", telefono.Hacer("tap 1"));
                Assert.Contains("Documentos enviados: 1", Vender(telefono));
                var proforma = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();
                Assert.Equal("PR", proforma.TipoDocumento);
                Assert.Equal("00100001PR0000000001", proforma.ClaveNumerica);
                // The proforma also reaches the service as one Ventas row of type PR.
                Assert.Single(telefono.Servicio().Tables["Ventas"].Rows.Cast<System.Data.DataRow>().Where(r => (string)r["TipoDocumento"] == "PR"));

                // Sin el ERP, los pedidos de Consultar Documentos son las proformas, con sus líneas.
                telefono.Abrir("Consultar Documentos");
                // Option 1 switches the list to Pedidos, which here shows the proforma with its
                // lines.
                telefono.Hacer("pick 2 1");
                telefono.Hacer("select 3 0");
                Assert.Contains("P002 | - Frijoles negros 800 g", telefono.Pantalla);
                telefono.Hacer("tap 2");

                Assert.Contains("3.0 No: " + proforma.NumeroInterno + " | Proforma", telefono.Abrir("Consultar Proformas"));
                telefono.Hacer("select 3 0");
                telefono.Hacer("tap 4");
                telefono.Hacer("answer Permitir");
                Assert.True(File.Exists(Path.Combine(telefono.Carpeta, "Download", "00100001PR0000000001.pdf")));

                telefono.Hacer("select 3 0");
                // Deleting asks for confirmation and then reports success. The emptied list
                // appears once that alert is accepted, and both the service row and the local
                // document are gone.
                Assert.Contains("!! Eliminar: ¿Desea eliminar el documento? [Aceptar] [Cancelar]", telefono.Hacer("tap 6"));
                Assert.Contains("!! Alerta: Proforma eliminada correctamente [Aceptar]", telefono.Hacer("answer Aceptar"));
                Assert.Contains("[3] List 0 items", telefono.Hacer("answer Aceptar"));
                Assert.Empty(telefono.Servicio().Tables["Ventas"].Rows.Cast<System.Data.DataRow>().Where(r => (string)r["TipoDocumento"] == "PR"));
                Assert.Empty(telefono.Consultar<TDocumentos>("select * from TDocumentos"));
            }
        }

        [Fact]
        public void CorrigeEliminaYEnviaLosDocumentosSinEnviar()
        {
            using (var telefono = FacturaTests.CrearDocumento())
            {
                // With the network off, applying keeps the sale locally unsent. The second sale
                // goes the same way, which gives two pending documents.
                telefono.Hacer("network off");
                Assert.Contains("No hay conexión a Internet\nGuardado correctamente", Vender(telefono));
                Vender(telefono);
                // Un documento guardado sin correo de copia se abre igual.
                telefono.Consultar<TDocumentos>("update TDocumentos set CopiaCorreoElectronicoCliente = null");
                Assert.Contains("[2] List 2 items", telefono.Abrir("Documentos sin enviar"));

                // Opening a pending document fills entry 1 with the client email even when the
                // copy field is null.
                Assert.Contains("[1] Entry \"maria.fernandez@correo.example\": ", telefono.Hacer("select 2 0"));
                telefono.Hacer("type 1 malo");
                // An address without @ is refused and the edit window stays open.
                Assert.Contains("!! Alerta: Error: Formato del correo (malo) incorrecto, no contiene @ [Aceptar]", telefono.Hacer("tap 5"));
                Assert.Contains("-- ventana --\nCorreo cliente", telefono.Hacer("answer Aceptar"));
                // Tap 4 leaves without saving, so both stored documents keep the original email.
                telefono.Hacer("tap 4");
                Assert.All(telefono.Consultar<TDocumentos>("select * from TDocumentos"), d => Assert.Equal("maria.fernandez@correo.example", d.CorreoElectronicoCliente));

                // Entry 1 takes the client email and entry 2 the copy; tap 5 stores both on the
                // first document.
                telefono.Hacer("select 2 0");
                telefono.Hacer("type 1 pagos@fernandez.example");
                telefono.Hacer("type 2 ana@distribuidoracentral.example");
                telefono.Hacer("tap 5");
                // The second document is opened, and tap 3 removes it after confirmation, which
                // leaves one item in the list.
                telefono.Hacer("select 2 1");
                telefono.Hacer("tap 3");
                Assert.Contains("[2] List 1 items", telefono.Hacer("answer Aceptar"));

                telefono.Hacer("network on");
                // Back online, tap 3 on the list sends what remains. The single stored document is
                // now sent and carries both edited addresses.
                Assert.Contains("Documentos enviados: 1", telefono.Hacer("tap 3"));
                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();
                Assert.True(venta.Enviado);
                Assert.Equal("pagos@fernandez.example", venta.CorreoElectronicoCliente);
                Assert.Equal("ana@distribuidoracentral.example", venta.CopiaCorreoElectronicoCliente);
            }
        }
    }
}
