/*
 * Drives the app's Actualización screen through the Telefono helper and checks both the screen
 * text and the phone's local tables afterwards. Every test starts from Actualizacion, which boots
 * a new phone, logs a user in and opens that screen; the using block disposes the phone. Downloads
 * are checked in two ways: by the counts in their confirmation dialogs and by querying the tables
 * they fill. Uploads are checked by the Enviado flag and ClaveNumerica that each document ends
 * with. Loss of access is checked by a second install that changes the password without the first
 * one knowing.
 */
using System;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class ActualizacionTests
    {
        /// <summary>
        /// Boots the phone, logs in with the given credentials and checks the Actualización
        /// heading, so every test below begins on that screen. The caller owns the returned phone
        /// and disposes it.
        /// </summary>
        private static Telefono Actualizacion(string usuario, string contrasenna)
        {
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar(usuario, contrasenna);
            Assert.Contains("== Actualización ==", telefono.Abrir("Actualización"));
            return telefono;
        }

        [Fact]
        public void DescargaClientesProductosYPrecios()
        {
            using (var telefono = Actualizacion("ana", "ana2024"))
            {
                // Each download reports its count in a dialog that is answered with Aceptar. The
                // product dialog also reports prices: 24 rows for 8 products.
                Assert.Contains("!! Actualización: Clientes actualizados: 4 [Aceptar]", telefono.Tocar("Clientes"));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("!! Actualización: Productos actualizados: 8\nPrecios actualizados: 24 [Aceptar]", telefono.Tocar("Productos"));
                telefono.Hacer("answer Aceptar");

                var clientes = telefono.Consultar<TClientes>("select * from TClientes order by CodigoCliente");
                Assert.Equal(new[] { "C001", "C002", "C003", "C004" }, clientes.Select(c => c.CodigoCliente));
                // Every downloaded client row carries the logged-in user's name in Usuario.
                Assert.All(clientes, c => Assert.Equal("ana", c.Usuario));
                Assert.Equal(500000m, clientes[0].LimiteCredito);
                // Single() also proves there is exactly one price row for this article and price
                // type.
                var arroz = telefono.Consultar<TPrecios>("select * from TPrecios where CodigoArticulo = 'P001' and CodigoTipoPrecio = '0'").Single();
                Assert.Equal(1200m, arroz.PrecioUnitario);
                Assert.Equal(8, telefono.Consultar<TProductos>("select * from TProductos").Count);
                Assert.Equal(512.35, telefono.Consultar<TTipoCambio>("select * from TTipoCambio").Single().TipoCambio);
            }
        }

        [Fact]
        public void DescargaExistenciasYDocumentosDeCredito()
        {
            using (var telefono = Actualizacion("luis", "luis2024"))
            {
                Assert.Contains("!! Actualización: Existencias actualizadas: 16 [Aceptar]", telefono.Tocar("Existencias"));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("!! Actualización: Documentos crédito pendiente actualizados: 4 [Aceptar]", telefono.Tocar("Documentos crédito pendiente"));
                telefono.Hacer("answer Aceptar");

                // FA-1001 is the same number that the receipt line in
                // EnviaSoloLoPendienteYGuardaLaClave references through NumeroReferencia.
                var documento = telefono.Consultar<TCreditoPendiente>("select * from TCreditoPendiente where NumeroInterno = 'FA-1001'").Single();
                Assert.Equal(150000m, documento.SaldoPendiente);
                Assert.Equal("C001", documento.CodigoCliente);
                Assert.Equal(new DateTime(2026, 10, 31), documento.FechaVence);
                Assert.Equal(40m, telefono.Consultar<TExistencias>("select * from TExistencias where CodigoArticulo = 'P005' and CodigoBodega = '01'").Single().Existencia);
            }
        }

        [Fact]
        public void DescargaElHistoricoUnaSolaVez()
        {
            using (var telefono = Actualizacion("ana", "ana2024"))
            {
                // Tapping the same button a second time reports 0. This proves the service hands
                // each historic document to a phone only once, while the rows from the first tap
                // stay.
                Assert.Contains("!! Actualización: Histórico de Documentos actualizados: 2 [Aceptar]", telefono.Tocar("Histórico Documentos"));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("Histórico de Documentos actualizados: 0", telefono.Tocar("Histórico Documentos"));

                var venta = telefono.Consultar<TDocumentos>("select * from TDocumentos where TipoDocumento = '01'").Single();
                // History arrives already marked as sent, and its NumeroInterno is the
                // 50-character key itself rather than a local number.
                Assert.True(venta.Enviado);
                Assert.Equal(50, venta.ClaveNumerica.Length);
                Assert.Equal(venta.ClaveNumerica, venta.NumeroInterno);
                // 10 x 1200 con 5 % de descuento y 1 % de impuesto (11514), más 5 x 2100 con 13 % (11865).
                Assert.Equal(23379, venta.Total, 2);
                // Both lines of the sale are stored under the key used as NumeroInterno, which the
                // query passes as the value of the ? placeholder.
                Assert.Equal(2, telefono.Consultar<TLineas>("select * from TLineas where NumeroInterno = ?", venta.NumeroInterno).Count);
            }
        }

        /// <summary>
        /// Builds a document header with fixed customer and payment fields. The tests use tipo "01"
        /// for sales and "PR" for orders, and enviado decides whether the send step picks the
        /// document up.
        /// </summary>
        private static TDocumentos Venta(string numero, bool enviado, string tipo = "01") => new TDocumentos
        {
            NumeroInterno = numero, Usuario = "ana", CedulaEmisor = "3101456789", TipoDocumento = tipo, Enviado = enviado,
            FechaDocumento = new DateTime(2026, 12, 14, 9, 30, 0), NombreCliente = "María Fernández Soto", CedulaCliente = "114560789",
            CodigoMoneda = "CRC", TipoCambio = 1, CondicionVenta = "01", MedioPago = "01", Sucursal = "001", Terminal = "00001"
        };

        /// <summary>
        /// One line of 2 units at 6500 with 13 % tax. The tax row added for V-1 carries 1690, which
        /// is 13 % of 2 x 6500 = 13000.
        /// </summary>
        private static TLineas Linea(string numero) => new TLineas
        {
            NumeroInterno = numero, Linea = 1, CodigoArticulo = "P004", DetalleArticulo = "Martillo de uña 16 oz", Cantidad = 2,
            PrecioUnitario = 6500, PorcentajeImpuesto = 13, EsServicio = "0", CodigoCatalogo = "4291102000100"
        };

        [Fact]
        public void EnviaSoloLoPendienteYGuardaLaClave()
        {
            using (var telefono = Actualizacion("ana", "ana2024"))
            {
                // Sets up every case the send step must tell apart: V-1 pending with a line and
                // its tax, V-2 already sent, V-3 pending without lines, PR-1 a pending order, and
                // a receipt whose one line pays 50000 of FA-1001.
                telefono.Guardar(Venta("V-1", false), Linea("V-1"),
                    new TImpuestos { NumeroInterno = "V-1", Linea = 1, CodigoImpuesto = "01", PorcentajeImpuesto = 13, MontoImpuesto = 1690 },
                    Venta("V-2", true), Linea("V-2"),
                    Venta("V-3", false),
                    Venta("PR-1", false, "PR"), Linea("PR-1"),
                    new TDocRecibos { NumeroInterno = "20261214093000", Usuario = "ana", CodigoCliente = "C001", CodigoMoneda = "CRC", Total = 50000, MedioPago = "01", FechaEmision = DateTime.Now },
                    new TLineasRecibos { NumeroInterno = "20261214093000", Linea = 1, NumeroReferencia = "FA-1001", TipoMovimiento = "FA", Monto = 50000 });

                string resultado = telefono.Tocar("Enviar");
                Assert.Contains("Documentos enviados: 1", resultado);
                // La venta sin líneas la rechaza el servicio y queda sin enviar.
                Assert.Contains("Documentos sin enviar: 1", resultado);
                Assert.Contains("Pedidos enviados: 1", resultado);
                // ana no hace recibos: el suyo no se envía.
                Assert.DoesNotContain("Recibos", resultado);

                var ventas = telefono.Consultar<TDocumentos>("select * from TDocumentos order by NumeroInterno").ToDictionary(d => d.NumeroInterno);
                Assert.True(ventas["V-1"].Enviado);
                Assert.Equal(50, ventas["V-1"].ClaveNumerica.Length);
                // V-2 was already sent, so it is not sent again and gets no key. V-3 stays pending
                // after the service rejects it.
                Assert.Null(ventas["V-2"].ClaveNumerica);
                Assert.False(ventas["V-3"].Enviado);
                // An order gets the 20-character value asserted here rather than a 50-character
                // key like a sale.
                Assert.Equal("00100001PR0000000001", ventas["PR-1"].ClaveNumerica);
                // The receipt stays unsent, which matches the missing Recibos line in the result.
                Assert.False(telefono.Consultar<TDocRecibos>("select * from TDocRecibos").Single().Enviado);

                telefono.Hacer("tap 1");
                // Sending again finds only V-3: it is retried and rejected again, and V-1 is not
                // resent, so no sent count appears.
                Assert.Contains("Documentos sin enviar: 1", telefono.Tocar("Enviar"));
                Assert.DoesNotContain("Documentos enviados", telefono.Pantalla);
                telefono.Hacer("tap 1");

                // El servicio devuelve la venta enviada en el histórico con su clave, y no se repite.
                Assert.Contains("Histórico de Documentos actualizados: 2", telefono.Tocar("Histórico Documentos"));
            }
        }

        [Fact]
        public void SinPendientesAvisaQueNoHayNada()
        {
            using (var telefono = Actualizacion("marta", "marta2024"))
            {
                string resultado = telefono.Tocar("Enviar");
                Assert.Contains("No hay documentos pendientes de enviar", resultado);
                Assert.DoesNotContain("pedidos", resultado);
            }
        }

        [Fact]
        public void SinRedOSinAccesoNoSeTrabaja()
        {
            using (var telefono = Actualizacion("ana", "ana2024"))
            {
                // With the network off, Connectivity reports no access, so the download stops with
                // the no-connection error.
                telefono.Hacer("network off");
                Assert.Contains("!! Error: No hay conexión a Internet [Aceptar]", telefono.Tocar("Clientes"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("network on");

                // Otro teléfono cambia la contraseña en el servicio.
                string primero = telefono.Carpeta;
                // The first install's folder is kept in primero so that the first install can be
                // reopened after the second one has run.
                telefono.ArrancarNueva();
                telefono.Ingresar("ana", "ana2024");
                // In Configuración, these steps type the current password into field 1 and the new
                // one twice into fields 2 and 3, then tap 5 to submit.
                telefono.Abrir("Configuración");
                telefono.Hacer("tap 1");
                telefono.Hacer("type 1 ana2024");
                telefono.Hacer("type 2 otra2025");
                telefono.Hacer("type 3 otra2025");
                telefono.Hacer("tap 5");
                telefono.Hacer("answer Aceptar");

                // Back on the first install, whose stored login still holds the old password, an
                // unsent sale is saved before the next download.
                telefono.Carpeta = primero;
                telefono.Arrancar();
                telefono.Guardar(Venta("V-9", false), Linea("V-9"));
                telefono.Abrir("Actualización");
                // The service refuses the stale credentials. The doubled "Error:" shows that the
                // app adds its own prefix to the service's message.
                Assert.Contains("!! Error: Error: El usuario ya no tiene acceso, ingrese de nuevo [Aceptar]", telefono.Tocar("Clientes"));
                Assert.Contains("== Ingresar ==", telefono.Hacer("answer Aceptar"));
                // Losing access clears the stored user and returns to the login screen, but unsent
                // documents are kept.
                Assert.Empty(telefono.Consultar<TUsuario>("select * from TUsuario"));
                Assert.False(telefono.Consultar<TDocumentos>("select * from TDocumentos").Single().Enviado);
            }
        }
    }
}
