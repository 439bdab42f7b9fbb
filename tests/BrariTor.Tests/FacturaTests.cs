/*
 * Holds the shared invoice helpers and the main sale facts. CrearDocumento prepares a logged-in
 * phone with clients, products and a printer and leaves it on Crear Documento. Agregar adds a cart
 * line and Aplicar applies the document; both return the screen text so alerts can be asserted.
 * Other test classes call these three helpers, so changing their element numbers or step order
 * affects every invoice test.
 */
using System.Data;
using System.IO;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class FacturaTests
    {
        /// <summary>ana descarga clientes y productos, guarda la impresora y abre Crear Documento.</summary>
        internal static Telefono CrearDocumento()
        {
            // The caller owns the phone and must dispose it; every fact wraps the result in using.
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar("ana", "ana2024");
            telefono.Abrir("Actualización");
            // Each download ends with an alert that must be accepted before the next tap.
            telefono.Tocar("Clientes");
            telefono.Hacer("answer Aceptar");
            telefono.Tocar("Productos");
            telefono.Hacer("answer Aceptar");
            // Picks option 0 in both printer pickers and saves with tap 4. The ticket printed in
            // EmiteEnviaEImprimeUnaVenta depends on this setting.
            telefono.Abrir("Impresión");
            telefono.Hacer("tap 1");
            telefono.Hacer("pick 1 0");
            telefono.Hacer("pick 2 0");
            telefono.Hacer("tap 4");
            // The assertion fixes the document type options and the indexes that other facts pick
            // by number.
            Assert.Contains("[6] Picker \"\": Factura electrónica (0 Factura electrónica, 1 Tiquete electrónico, 2 Nota de crédito electrónica)", telefono.Abrir("Crear Documento"));
            return telefono;
        }

        /// <summary>
        /// Selects the product row in list 10, types the quantity into entry 1 and the discount
        /// into entry 3, then adds with tap 5. The default empty discount leaves entry 3 blank.
        /// </summary>
        internal static string Agregar(Telefono telefono, int producto, string cantidad, string descuento = "")
        {
            telefono.Hacer($"select 10 {producto}");
            telefono.Hacer("type 1 " + cantidad);
            telefono.Hacer("type 3 " + descuento);
            return telefono.Hacer("tap 5");
        }

        /// <summary>
        /// Tap 5 opens the apply window and entry 10 takes the copy email, empty by default. Two
        /// more choices follow before tap 4 applies. The returned text holds either the send count
        /// or a validation alert.
        /// </summary>
        internal static string Aplicar(Telefono telefono, string copiaCorreo = "")
        {
            telefono.Hacer("tap 5");
            telefono.Hacer("type 10 " + copiaCorreo);
            telefono.Hacer("tap 12");
            telefono.Hacer("pick 1 1");
            return telefono.Hacer("tap 4");
        }

        [Fact]
        public void EmiteEnviaEImprimeUnaVenta()
        {
            using (var telefono = CrearDocumento())
            {
                // Option 1 of picker 6 is Tiquete electrónico, which is stored below as type 04.
                telefono.Hacer("pick 6 1");
                telefono.Hacer("pick 7 1");
                telefono.Hacer("tap 2");
                Assert.Contains("Cliente: Supermercado La Esquina S.A.", telefono.Hacer("select 8 0"));
                telefono.Hacer("tap 3");
                Agregar(telefono, 7, "10");
                Agregar(telefono, 3, "2", "5");
                Agregar(telefono, 0, "3");
                // In the cart, row 1 becomes 3 units and row 2 is deleted. That leaves 10 units of
                // product 7 and 3 units of product 3 with the 5 % discount.
                telefono.Hacer("tap 7");
                telefono.Hacer("select 9 1");
                telefono.Hacer("type 1 3");
                telefono.Hacer("tap 6");
                telefono.Hacer("select 9 2");
                telefono.Hacer("tap 4");
                telefono.Hacer("answer Aceptar");

                // Subtotal 10 × 1350 + 3 × 6500 = 13500 + 19500 = 33000. The discount is 5 % of
                // 19500 = 975, the taxes 1755 + 1350 + 13 % of 18525 (2408.25) = 5513.25, and the
                // total 33000 − 975 + 5513.25 = 37538.25.
                string totales = telefono.Hacer("tap 5");
                // 10 refrescos a 1350 con 13 % y 10 % (1755 + 1350), 3 martillos a 6500 con 5 % de descuento y 13 % (2408.25).
                Assert.Contains("SubTotal\n[6] Entry \"\": 33,000.00", totales);
                Assert.Contains("Descuentos\n[7] Entry \"\": 975.00", totales);
                Assert.Contains("Impuestos\n[8] Entry \"\": 5,513.25", totales);
                Assert.Contains("Total\n[9] Entry \"\": 37,538.25", totales);

                Assert.Contains("Documentos enviados: 1\n[1] Button \"Aceptar\"", Aplicar(telefono, "contabilidad@laesquina.example"));
                // Tap 1 on the result opens the print screen, and the second tap 1 prints.
                Assert.Contains("[1] Button \"Imprimir\"", telefono.Hacer("tap 1"));
                telefono.Hacer("tap 1");

                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single();
                Assert.True(venta.Enviado);
                // The numeric key must be exactly 50 characters.
                Assert.Equal(50, venta.ClaveNumerica.Length);
                Assert.Equal("04", venta.TipoDocumento);
                Assert.Equal("523901", venta.CodigoActividad);
                Assert.Equal("02", venta.MedioPago);
                Assert.Equal("C001", venta.CodigoCliente);
                Assert.Equal("contabilidad@laesquina.example", venta.CopiaCorreoElectronicoCliente);
                Assert.Equal(37538.25, venta.Total, 2);
                var impuestos = telefono.Consultar<TImpuestos>("select * from TImpuestos where Linea = 1 order by CodigoImpuesto");
                Assert.Equal(new[] { 1755.0, 1350.0 }, impuestos.Select(i => i.MontoImpuesto));
                Assert.Equal("2441001000100", telefono.Consultar<TLineas>("select * from TLineas where Linea = 1").Single().CodigoCatalogo);

                DataSet servicio = telefono.Servicio();
                DataRow enServicio = servicio.Tables["Ventas"].Rows.Cast<DataRow>().Single(r => (string)r["Clave"] == venta.ClaveNumerica);
                Assert.Equal(venta.NumeroInterno, enServicio["NumeroInterno"]);
                Assert.Equal(37538.25, (double)enServicio["TotalComprobante"], 2);
                Assert.Equal(3, servicio.Tables["VentasImpuestos"].Rows.Count);

                // The print goes to PT-210.txt in the phone folder as plain text, with the total
                // padded to a fixed column.
                string ticket = File.ReadAllText(Path.Combine(telefono.Carpeta, "PT-210.txt"));
                Assert.Contains("Tiquete electrónico\nNo: " + venta.NumeroInterno + "\nClave: " + venta.ClaveNumerica + "\n", ticket);
                Assert.Contains("Total:                 37,538.25\n", ticket);
            }
        }

        [Fact]
        public void VendeAUnClienteBuscadoPorIdentificacion()
        {
            using (var telefono = CrearDocumento())
            {
                telefono.Hacer("tap 2");
                // Tap 6 opens manual client entry, and tap 2 looks the identification up and fills
                // in the name and location pickers.
                telefono.Hacer("tap 6");
                telefono.Hacer("type 1 205550123");
                string cliente = telefono.Hacer("tap 2");
                Assert.Contains("[4] Entry \"Digite el nombre\": Carlos Jiménez Alfaro", cliente);
                Assert.Contains("[8] Picker \"\": Alajuela (", cliente);
                Assert.Contains("[11] Picker \"\": Centro (0 Centro, 1 Llano)", cliente);
                // San Ramón no tiene distritos en el catálogo: los niveles de abajo se ocultan.
                Assert.DoesNotContain("Distrito", telefono.Hacer("pick 9 1"));
                Assert.Contains("Cliente: Carlos Jiménez Alfaro", telefono.Hacer("tap 12"));
                telefono.Hacer("tap 3");
                Agregar(telefono, 1, "4");
                Assert.Contains("Documentos enviados: 1", Aplicar(telefono));

                // Filtering on a non-empty NumeroInterno picks out this user's sent sale among the
                // service rows.
                DataRow venta = telefono.Servicio().Tables["Ventas"].Rows.Cast<DataRow>().Single(r => (string)r["Usuario"] == "ana" && (string)r["NumeroInterno"] != "");
                Assert.Equal("205550123", venta["CedulaCliente"]);
                Assert.Equal("Carlos Jiménez Alfaro", venta["NombreCliente"]);
                Assert.Equal("2", venta["ProvinciaCliente"]);
                Assert.Equal("02", venta["CantonCliente"]);
                // The hidden district is sent as an empty string.
                Assert.Equal("", venta["DistritoCliente"]);
            }
        }

        [Fact]
        public void ElClienteManualSeValida()
        {
            using (var telefono = CrearDocumento())
            {
                telefono.Hacer("tap 2");
                telefono.Hacer("tap 6");
                telefono.Hacer("type 1 109990888");
                // An unknown identification raises an alert but keeps the form, so the remaining
                // checks run on a hand-entered client.
                Assert.Contains("!! Alerta: No se encontró la identificación 109990888 [Aceptar]", telefono.Hacer("tap 2"));
                telefono.Hacer("answer Aceptar");
                // Tap 11 validates in order: name, then email format, then identification. Each
                // alert is accepted before the next field is fixed.
                Assert.Contains("!! Alerta: El nombre esta en blanco. [Aceptar]", telefono.Hacer("tap 11"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("type 4 Rosa Vargas");
                telefono.Hacer("type 6 rosa.correo.example");
                Assert.Contains("!! Alerta: Error: Formato del correo (rosa.correo.example) incorrecto, no contiene @ [Aceptar]", telefono.Hacer("tap 11"));
                telefono.Hacer("answer Aceptar");
                // Typing nothing after the field number clears the identification.
                telefono.Hacer("type 1 ");
                Assert.Contains("!! Alerta: La identificación esta en blanco. [Aceptar]", telefono.Hacer("tap 11"));
            }
        }

        [Fact]
        public void VendeUnProductoEscritoAMano()
        {
            using (var telefono = CrearDocumento())
            {
                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 2");
                telefono.Hacer("tap 3");
                Agregar(telefono, 1, "2");
                // Tap 8 opens the manual product form: entry 1 takes the code, 3 the description,
                // 4 the price and 5 the tax percent, and tap 7 saves.
                telefono.Hacer("tap 8");
                telefono.Hacer("type 1 X01");
                telefono.Hacer("type 3 Caja de regalo");
                Assert.Contains("!! Alerta: Error: El precio esta en blanco. [Aceptar]", telefono.Hacer("tap 7"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("type 4 500");
                telefono.Hacer("type 5 13");
                Assert.Contains("Cod: X01\nCaja de regalo\nPrecio: 500.00", telefono.Hacer("tap 7"));
                // 3 units at 500 with 13 % tax: 1500 + 195 = 1695.00.
                telefono.Hacer("type 1 3");
                telefono.Hacer("tap 5");
                Assert.Contains("9.1 Línea: 2 | X01 | - Caja de regalo | Cantidad: 3 | Precio: 500.00 | Imp: 13% | Desc: 0% | Total: 1,695.00", telefono.Hacer("tap 7"));

                // Un producto escrito a mano no tiene código CABYS; el servicio guarda su línea como las demás.
                Assert.Contains("Documentos enviados: 1", Aplicar(telefono));
                string clave = telefono.Consultar<TDocumentos>("select * from TDocumentos").Single().ClaveNumerica;
                var lineas = telefono.Servicio().Tables["VentasLineas"].Rows.Cast<DataRow>().Where(r => (string)r["Clave"] == clave);
                // The service lines keep the cart order, with the hand-typed code next to the
                // catalog one.
                Assert.Equal(new[] { "P002", "X01" }, lineas.Select(r => (string)r["CodigoArticulo"]));
            }
        }

        [Fact]
        public void RevisaElCarritoYElClienteAntesDeAplicar()
        {
            using (var telefono = CrearDocumento())
            {
                // With an empty document, the missing client is reported first.
                Assert.Contains("!! Alerta: Error: Documento sin Codigo Cliente [Aceptar]", Aplicar(telefono));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 2");
                telefono.Hacer("select 8 2");
                // With a client but no lines, the zero amount is reported.
                Assert.Contains("!! Alerta: Error: Documento en 0 [Aceptar]", Aplicar(telefono));
                telefono.Hacer("answer Aceptar");

                telefono.Hacer("tap 3");
                // A negative quantity is refused when adding, so it never reaches the cart.
                Assert.Contains("!! Alerta: La cantidad, el precio o el descuento es menor a 0 [Aceptar]", Agregar(telefono, 0, "-1"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 4");
                Agregar(telefono, 0, "1");
                // The copy email is checked on apply, after the client and cart checks pass.
                Assert.Contains("!! Alerta: Error: Formato del correo (sin.arroba) incorrecto, no contiene @ [Aceptar]", Aplicar(telefono, "sin.arroba"));
                telefono.Hacer("answer Aceptar");

                telefono.Hacer("tap 2");
                // Changing the client warns that the cart will be emptied, and accepting clears
                // it.
                Assert.Contains("!! Alerta: Si cambia de cliente los productos seleccionados se eliminarán", telefono.Hacer("select 8 0"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 3");
                Assert.Contains("[9] List 0 items", telefono.Hacer("tap 7"));
                // None of the refused applies stored a document.
                Assert.Empty(telefono.Consultar<TDocumentos>("select * from TDocumentos"));
            }
        }
    }
}
