/*
 * Tests the print settings screen and the tickets it writes. Each test starts the app on a
 * Telefono, logs in and opens the print screen, then drives it with text commands. The tests read
 * back each printed ticket as a text file in the phone's Carpeta, named after the chosen printer.
 * A printer must be saved through the edit form before any document can print. Documents reach the
 * list either from a download on the update screen or from rows written straight to the local
 * database with Guardar.
 */
using System;
using System.IO;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class ImpresionTests
    {
        /// <summary>
        /// Starts the app, logs in with the given credentials and opens the print screen, failing
        /// at once if the screen header is missing, so every test begins on the same screen.
        /// </summary>
        private static Telefono Impresion(string usuario, string contrasenna)
        {
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar(usuario, contrasenna);
            Assert.Contains("== Impresión ==", telefono.Abrir("Impresión"));
            return telefono;
        }

        /// <summary>
        /// Button 1 opens the printer form, picker 1 takes the device index, picker 2 takes the
        /// paper size index, and button 4 saves. Both pickers must be set before saving, or the
        /// form shows the alert checked in the first test.
        /// </summary>
        private static void GuardarImpresora(Telefono telefono, int dispositivo, int tamanno)
        {
            telefono.Hacer("tap 1");
            telefono.Hacer($"pick 1 {dispositivo}");
            telefono.Hacer($"pick 2 {tamanno}");
            telefono.Hacer("tap 4");
        }

        /// <summary>
        /// Reads everything written so far to the printer's file. Several documents sent to the
        /// same printer all end up in this one text.
        /// </summary>
        private static string Impreso(Telefono telefono, string impresora) => File.ReadAllText(Path.Combine(telefono.Carpeta, impresora + ".txt"));

        [Fact]
        public void GuardaLaImpresoraYReimprimeUnaVenta()
        {
            using (var telefono = Impresion("ana", "ana2024"))
            {
                Assert.Contains("[1] Picker \"Seleccione el dispositivo\":  (0 PT-210, 1 Zebra ZQ320)", telefono.Hacer("tap 1"));
                // Saving with neither picker chosen is refused with an alert, and nothing is
                // stored.
                Assert.Contains("!! Alerta: Por favor seleccione la impresora y el tamaño del papel", telefono.Hacer("tap 4"));
                telefono.Hacer("answer Aceptar");
                // The form is left with button 3 so that the helper can reopen it with button 1
                // and save device 0 with paper size 0.
                telefono.Hacer("tap 3");
                GuardarImpresora(telefono, 0, 0);

                // Running the update action at button 4 and confirming it loads the sales
                // documents that the print screen's list at element 4 then shows.
                telefono.Abrir("Actualización");
                telefono.Hacer("tap 4");
                telefono.Hacer("answer Aceptar");
                string pantalla = telefono.Abrir("Impresión");
                // The saved choice is shown as names rather than indexes: device 0 and size 0 come
                // back as the first printer and 58mm.
                Assert.Contains("Impresora: PT-210\nTamaño:    58mm\n[1] Button \"Editar\"", pantalla);
                Assert.Contains("4.1 No: 50601122600310145678900100001010000000101173100101 | Factura electrónica", pantalla);

                // Selecting list item 1 asks for confirmation, and the ticket is written only
                // after the answer Aceptar.
                Assert.Contains("!! Imprimir: ¿Desea imprimir el documento? [Aceptar] [Cancelar]", telefono.Hacer("select 4 1"));
                telefono.Hacer("answer Aceptar");
                string ticket = Impreso(telefono, "PT-210");
                Assert.StartsWith("Distribuidora Central del Valle S.A.\n", ticket);
                Assert.Contains("Factura electrónica\nNo: 50601122600310145678900100001010000000101173100101\n", ticket);
                // The amount is right-aligned, so quantity, price and line total fill a
                // 32-character line: 13 characters, 10 spaces and 9 characters.
                Assert.Contains("Arroz blanco 1 kg\n10 x 1,200.00          11,514.00\n", ticket);
                Assert.Contains("Aceite vegetal 1 L\n5 x 2,100.00           11,865.00\n", ticket);
                // The total is the sum of the two line totals, 11,514.00 + 11,865.00 = 23,379.00.
                Assert.Contains("Total:                 23,379.00\n", ticket);
                Assert.Contains("Gracias por su compra\n", ticket);
            }
        }

        /// <summary>
        /// Without a saved printer, choosing a document to print only raises the alert, and no
        /// ticket file is created.
        /// </summary>
        [Fact]
        public void SinImpresoraGuardadaNoImprime()
        {
            using (var telefono = Impresion("ana", "ana2024"))
            {
                telefono.Abrir("Actualización");
                telefono.Hacer("tap 4");
                telefono.Hacer("answer Aceptar");
                telefono.Abrir("Impresión");
                telefono.Hacer("select 4 0");
                Assert.Contains("!! Alerta: Por favor seleccione la impresora y el tamaño del papel [Aceptar]", telefono.Hacer("answer Aceptar"));
                Assert.False(File.Exists(Path.Combine(telefono.Carpeta, "PT-210.txt")));
            }
        }

        [Fact]
        public void ImprimePedidosYRecibosEnLaZebra()
        {
            using (var telefono = Impresion("luis", "luis2024"))
            {
                // Saves device 1 with paper size 2. Orders and receipts are then written straight
                // to the local database, so no download is needed to list them.
                GuardarImpresora(telefono, 1, 2);
                var fecha = new DateTime(2026, 12, 14, 8, 0, 0);
                telefono.Guardar(
                    new TPedidos { NumeroConsecutivo = "20261214080000", TipoDocumento = "Pe", Usuario = "luis", FechaEmision = fecha, CodigoCliente = "C002",
                        NombreCliente = "Ferretería El Clavo Ltda.", CondicionVenta = "02", PlazoCredito = "15", CodigoMoneda = "CRC", SubTotal = 12800, Impuestos = 1664, Total = 14464 },
                    new TLineasPedidos { NumeroConsecutivo = "20261214080000", Linea = 1, CodigoArticulo = "P005", DetalleArticulo = "Tornillos para madera, caja de 100",
                        Cantidad = 4, PrecioUnitario = 3200, SubTotal = 12800, TotalLinea = 14464 },
                    new TDocRecibos { NumeroInterno = "20261214083000", Usuario = "luis", FechaEmision = fecha, CodigoCliente = "C002", NombreCliente = "Ferretería El Clavo Ltda.",
                        CedulaCliente = "3101222222", MedioPago = "04", CodigoMoneda = "CRC", Monto = 45000, Interes = 0, Total = 45000, TipoDocumento = "Re" },
                    new TLineasRecibos { NumeroInterno = "20261214083000", Linea = 1, NumeroReferencia = "FA-2001", DescripMovimiento = "Factura",
                        SaldoAnterior = 45000, Monto = 45000, SaldoActual = 0 });

                telefono.Abrir("Impresión");
                // Picker 3 filters the list by document type: index 1 shows the order and index 3
                // the receipt, and each one is then item 0 of the list.
                telefono.Hacer("pick 3 1");
                Assert.Contains("!! Imprimir: ¿Desea imprimir el pedido?", telefono.Hacer("select 4 0"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("pick 3 3");
                Assert.Contains("!! Imprimir: ¿Desea imprimir el recibo?", telefono.Hacer("select 4 0"));
                telefono.Hacer("answer Aceptar");

                string impreso = Impreso(telefono, "Zebra ZQ320");
                // The second printer's file opens with a command line ending in CRLF, while the
                // ticket lines after it end in a bare LF.
                Assert.StartsWith("! U1 setvar \"device.languages\" \"line_print\"\r\n", impreso);
                Assert.Contains("Pedido\nNo: 20261214080000\n", impreso);
                // Sale condition "02" with a term of "15" is printed as a 15-day credit.
                Assert.Contains("Condición: Crédito 15 días\n", impreso);
                // Lines on this printer are 48 characters wide: 12 characters of quantity and
                // price, 27 spaces and a 9-character total.
                Assert.Contains("P005 Tornillos para madera, caja de 100\n4 x 3,200.00" + new string(' ', 27) + "14,464.00\n", impreso);
                Assert.Contains("Recibo\nNo: 20261214083000\n", impreso);
                // Payment method code "04" is printed by name.
                Assert.Contains("Medio de pago: Transferencia\n", impreso);
                Assert.Contains("FA-2001 Factura\n", impreso);
                Assert.Contains("Total:" + new string(' ', 33) + "45,000.00\n", impreso);
            }
        }
    }
}
