/*
 * Exercises the Consultar Compras screens: searching received purchases by date, classifying one,
 * attaching files to it, saving an attachment on the phone, and registering a purchase typed in by
 * hand. Most tests start from Compras, which logs in and searches a range that holds three
 * purchases. Results are checked on the phone's screen text and, through Fila, directly in the web
 * service's data tables, looked up by the 50-character key. The two constants are the keys of
 * purchases in that range and are used to find their rows.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace BrariTor.Tests
{
    public class ComprasTests
    {
        private const string Robles = "50602122600310244422200100001010000000788155500788";
        private const string Rivera = "50610122600010987065400100001040000000061155500061";

        /// <summary>ana abre Consultar Compras y busca las compras del 1 al 14 de diciembre.</summary>
        private static Telefono Compras()
        {
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar("ana", "ana2024");
            // The from-date picker, control 2, defaults to today, which is checked before it is
            // replaced. Controls 2 and 3 are the from and to dates, and control 4 runs the search.
            Assert.Contains("[2] DatePicker: " + DateTime.Today.ToString("yyyy-MM-dd"), telefono.Abrir("Consultar Compras"));
            telefono.Hacer("date 2 2026-12-01");
            telefono.Hacer("date 3 2026-12-14");
            // The list is control 6. Its three items are the starting state that the other tests
            // index into with select 6 0 and select 6 1.
            Assert.Contains("[6] List 3 items", telefono.Hacer("tap 4"));
            return telefono;
        }

        /// <summary>
        /// Reads the row straight from the service's DataSet rather than from the phone.
        /// SingleOrDefault gives null when the key has no row and throws if it has more than one,
        /// so each use also proves there is at most one row per key.
        /// </summary>
        private static DataRow Fila(Telefono telefono, string tabla, string clave) =>
            telefono.Servicio().Tables[tabla].Rows.Cast<DataRow>().SingleOrDefault(r => (string)r["Clave"] == clave);

        [Fact]
        public void BuscaPorFechasYMuestraLasLineas()
        {
            // El teléfono en español de Costa Rica: el selector escribe la fecha en ese idioma.
            CultureInfo cultura = CultureInfo.CurrentCulture;
            // Setting DefaultThreadCurrentCulture as well makes threads started during the test
            // use es-CR too. The finally block restores both, and null puts new threads back on
            // the system default.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("es-CR");
            try
            {
                using (var telefono = Compras())
                {
                    // The "6.0" prefix marks item 0 of list 6, the item later chosen with select 6
                    // 0.
                    Assert.Contains("6.0 No: 00100001010000000788 | Factura electrónica | Emisor: Agrícola Los Robles Ltda.", telefono.Pantalla);
                    // Un rango sin compras deja la lista vacía, también al filtrarla.
                    telefono.Hacer("date 2 2025-01-01");
                    telefono.Hacer("date 3 2025-01-02");
                    // A range outside the data gives an empty list, and typing into filter field 5
                    // keeps it empty instead of failing. Typing empty text afterwards clears the
                    // filter before the next search.
                    Assert.Contains("[6] List 0 items", telefono.Hacer("tap 4"));
                    Assert.Contains("[6] List 0 items", telefono.Hacer("type 5 a"));
                    telefono.Hacer("type 5 ");
                    // Las dos fechas se incluyen: del 2 al 10 quedan dos compras.
                    telefono.Hacer("date 2 2026-12-02");
                    telefono.Hacer("date 3 2026-12-10");
                    string lista = telefono.Hacer("tap 4");
                    Assert.Contains("[6] List 2 items", lista);
                    Assert.Contains(Rivera, lista);

                    telefono.Hacer("select 6 0");
                    // Tapping control 2 on the selected purchase shows its lines, checked here by
                    // one line's code and description.
                    string lineas = telefono.Hacer("tap 2");
                    Assert.Contains("AR-01", lineas);
                    Assert.Contains("Frijoles negros, saco de 25", lineas);
                }
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void ClasificaUnaCompraEnElServicio()
        {
            using (var telefono = Compras())
            {
                // Opens the first purchase and sets its five pickers. By the option lists shown
                // later, 1 on picker 1 is Gasto and 1 on picker 5 is Servicio, which reach the
                // service as Gasto and SERVICIO.
                telefono.Hacer("select 6 0");
                telefono.Hacer("tap 1");
                telefono.Hacer("pick 1 1");
                telefono.Hacer("pick 2 1");
                telefono.Hacer("pick 3 0");
                telefono.Hacer("pick 4 1");
                telefono.Hacer("pick 5 1");
                telefono.Hacer("network off");
                // Offline, saving with control 7 stops at the connection error. The picked values
                // stay on the form, so tapping 7 again after the network returns succeeds without
                // picking again.
                Assert.Contains("!! Error: No hay conexión a Internet [Aceptar]", telefono.Hacer("tap 7"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("network on");
                Assert.Contains("!! Alerta: Compra actualizada correctamente [Aceptar]", telefono.Hacer("tap 7"));

                // The row is read from the service, so these values prove that the save reached it
                // and did not stop at the local form.
                DataRow compra = Fila(telefono, "Compras", Robles);
                Assert.Equal("Gasto", compra["TipoCompra"]);
                Assert.Equal("523901", compra["CodigoActividad"]);
                Assert.Equal("Si", compra["CompraVerificada"]);
                Assert.Equal("002", compra["Sucursal"]);
                Assert.Equal("SERVICIO", compra["TipoCompraActividad"]);

                // Otra compra sin tipo ni clase no toma los de la anterior, y la anterior vuelve con los suyos.
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 6");
                telefono.Hacer("select 6 1");
                // Nothing between the colon and the option list means no value is selected. The
                // reopened first purchase shows Servicio in that place.
                string otra = telefono.Hacer("tap 1");
                Assert.Contains("[1] Picker \"\":  (0 Inventario, 1 Gasto, 2 Activo)", otra);
                Assert.Contains("[5] Picker \"\":  (0 Bien, 1 Servicio)", otra);
                telefono.Hacer("tap 6");
                telefono.Hacer("tap 6");
                telefono.Hacer("select 6 0");
                Assert.Contains("[5] Picker \"\": Servicio (0 Bien, 1 Servicio)", telefono.Hacer("tap 1"));
            }
        }

        [Fact]
        public void AdjuntaImagenPdfYFotoYGuardaElArchivo()
        {
            // Three temporary files: two small binary files for the gallery and the camera, and a
            // text file that starts with the PDF header.
            string imagen = Path.GetTempFileName(), pdf = Path.GetTempFileName(), foto = Path.GetTempFileName();
            File.WriteAllBytes(imagen, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 });
            File.WriteAllText(pdf, "%PDF-1.4 factura del proveedor");
            File.WriteAllBytes(foto, new byte[] { 0xFF, 0xD8, 0xFF, 0xE1, 9, 8, 7, 6 });
            using (var telefono = Compras())
            {
                telefono.Hacer("select 6 1");
                // On the second purchase, control 5 opens the upload screen, whose controls 1, 2
                // and 3 are the gallery, the PDF picker and the camera.
                telefono.Hacer("tap 5");
                Assert.Contains("!! Galería: elija una foto [file PATH] [file]", telefono.Hacer("tap 1"));
                // Answering the picker prompt with a path sends that file, and the service stores
                // its bytes as Base64 in ComprasAdjuntos under the purchase key.
                Assert.Contains("!! Alerta: Documento cargado correctamente [Aceptar]", telefono.Hacer("file " + imagen));
                telefono.Hacer("answer Aceptar");
                Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(imagen)), Fila(telefono, "ComprasAdjuntos", Rivera)["Base64"]);

                Assert.Contains("!! Selecciona el documento (application/pdf) [file PATH] [file]", telefono.Hacer("tap 2"));
                telefono.Hacer("file " + pdf);
                telefono.Hacer("answer Aceptar");
                // The PDF replaces the image in the same row: Fila would throw on a second row for
                // the key, and Tipo now reads pdf.
                Assert.Equal("pdf", Fila(telefono, "ComprasAdjuntos", Rivera)["Tipo"]);

                Assert.Contains("!! Cámara: tome la foto [file PATH] [file]", telefono.Hacer("tap 3"));
                string respuesta = telefono.Hacer("file " + foto);
                Assert.Contains("!! Alerta: Documento cargado correctamente [Aceptar]", respuesta);
                Assert.DoesNotContain("!!", telefono.Hacer("answer Aceptar"));
                // After the photo, the row holds the photo's bytes, so only the latest upload is
                // kept.
                Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(foto)), Fila(telefono, "ComprasAdjuntos", Rivera)["Base64"]);

                // Controls 4 and then 3 ask to save the attachment, which needs the Permitir
                // answer. The file lands in the install's Download folder, named after the key
                // with .jpg, and is opened as image/jpeg.
                telefono.Hacer("tap 4");
                telefono.Hacer("tap 3");
                string guardado = Path.Combine(telefono.Carpeta, "Download", Rivera + ".jpg");
                Assert.Contains(">> Abre " + guardado + " (image/jpeg)", telefono.Hacer("answer Permitir"));
                // The saved bytes equal the uploaded photo, so the saved file is the last upload,
                // unchanged.
                Assert.Equal(File.ReadAllBytes(foto), File.ReadAllBytes(guardado));
                telefono.Hacer("select 6 1");
                // Tapping 4 with the purchase selected shares the file, shown as a notice with its
                // name and path.
                Assert.Contains(">> Comparte " + Rivera + ".jpg: ", telefono.Hacer("tap 4"));
            }
        }

        [Fact]
        public void ElegirSinArchivoNoEnviaNada()
        {
            using (var telefono = Compras())
            {
                telefono.Hacer("select 6 1");
                telefono.Hacer("tap 5");
                telefono.Hacer("tap 2");
                // A bare file answer cancels: no dialog follows, for the PDF and the camera alike,
                // and no row is created.
                Assert.DoesNotContain("!!", telefono.Hacer("file"));
                telefono.Hacer("tap 3");
                Assert.DoesNotContain("!!", telefono.Hacer("file"));
                Assert.Null(Fila(telefono, "ComprasAdjuntos", Rivera));
                // The upload screen stays open after cancelling.
                Assert.Contains("[1] Button \"Cargar Imagen\"", telefono.Pantalla);

                // Sin conexión, el aviso no deja la pantalla de carga encima.
                telefono.Hacer("network off");
                // Only the gallery and camera buttons are checked offline; the PDF button is not.
                foreach (string boton in new[] { "tap 1", "tap 3" })
                {
                    Assert.Contains("!! Error: No hay conexión a Internet [Aceptar]", telefono.Hacer(boton));
                    Assert.Contains("[1] Button \"Cargar Imagen\"", telefono.Hacer("answer Aceptar"));
                }
            }
        }

        [Fact]
        public void RegistraUnaCompraEscritaAMano()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                telefono.Ingresar("ana", "ana2024");
                telefono.Abrir("Actualización");
                telefono.Tocar("Productos");
                telefono.Hacer("answer Aceptar");
                telefono.Abrir("Consultar Compras");
                // Tapping 1 on Consultar Compras starts a new purchase whose document type picker,
                // control 6, offers only Factura compra.
                Assert.Contains("[6] Picker \"\": Factura compra (0 Factura compra)", telefono.Hacer("tap 1"));
                telefono.Hacer("tap 2");
                telefono.Hacer("tap 6");
                // The supplier is found by the identification number typed into field 1 and looked
                // up with control 2. Control 14 then shows the header with the supplier's name.
                telefono.Hacer("type 1 3101777888");
                telefono.Hacer("tap 2");
                Assert.Contains("Cliente: Inversiones Monte Verde S.A.", telefono.Hacer("tap 14"));
                telefono.Hacer("tap 3");
                // Reuses the FacturaTests helpers to add a line and apply the purchase.
                FacturaTests.Agregar(telefono, 2, "4");
                string respuesta = FacturaTests.Aplicar(telefono);
                Assert.Contains("Compra registrada: ", respuesta);
                // The key follows the 19-character prefix "Compra registrada: " and is taken as 50
                // characters, the key length used throughout these tests.
                string clave = respuesta.Substring(respuesta.IndexOf("Compra registrada: ") + 19, 50);
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 4");

                DataRow compra = Fila(telefono, "Compras", clave);
                // The service stores the hand-written purchase as document type 08, with the typed
                // supplier identification and 9492 as its debit total.
                Assert.Equal("08", compra["TipoDocumento"]);
                Assert.Equal("3101777888", compra["CedulaEmisor"]);
                Assert.Equal(9492m, compra["Total_Debito"]);
                // Reopening the list shows the new purchase as item 0 of list 6, a Factura compra
                // from the supplier found above.
                Assert.Contains("6.0 No: 00100001080000000001 | Factura compra | Emisor: Inversiones Monte Verde S.A.", telefono.Abrir("Consultar Compras"));
            }
        }
    }
}
