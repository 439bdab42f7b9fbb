/*
 * Tests taking orders end to end: building the cart, checking quantities and discounts, tax rates
 * by client, the totals, sending to the service and printing. Pedido logs in, downloads
 * everything, seeds any extra rows and opens an order for one client row. Agregar and Aplicar then
 * drive the product and apply steps through numbered screen elements. Each test checks the result
 * in the local tables read with Consultar and in the service's data set from Servicio.
 */
using System;
using System.Data;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class PedidoTests
    {
        /// <summary>luis descarga todo, guarda la impresora y abre un pedido para el cliente de la fila dada.</summary>
        private static Telefono Pedido(int cliente, params object[] filas)
        {
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar("luis", "luis2024");
            // The download runs before Guardar, so seeded rows such as an extra client are added
            // after the downloaded data.
            telefono.DescargarTodo(1);
            telefono.Guardar(filas);
            Assert.Contains("[5] Picker \"\": Pedido (0 Pedido, 1 Orden App)", telefono.Abrir("Pedido"));
            // Button 2 opens the client list, select 6 picks the client row, and button 3 returns
            // to the order.
            telefono.Hacer("tap 2");
            telefono.Hacer($"select 6 {cliente}");
            telefono.Hacer("tap 3");
            return telefono;
        }

        /// <summary>
        /// Selects product row 8, types the quantity into field 1 and the discount into field 2,
        /// then adds with button 4. The empty default clears any discount left from the previous
        /// call.
        /// </summary>
        private static string Agregar(Telefono telefono, int producto, string cantidad, string descuento = "")
        {
            telefono.Hacer($"select 8 {producto}");
            telefono.Hacer("type 1 " + cantidad);
            telefono.Hacer("type 2 " + descuento);
            return telefono.Hacer("tap 4");
        }

        /// <summary>
        /// Moves to the apply step, writes the observation into field 9, and optionally turns on
        /// the coordinates toggle before applying with button 3. The returned screen holds the send
        /// result or an alert.
        /// </summary>
        private static string Aplicar(Telefono telefono, bool coordenadas)
        {
            telefono.Hacer("tap 4");
            telefono.Hacer("type 9 Entregar en bodega");
            telefono.Hacer("tap 10");
            if (coordenadas)
                telefono.Hacer("toggle 1");
            return telefono.Hacer("tap 3");
        }

        [Fact]
        public void TomaEnviaEImprimeUnPedido()
        {
            using (var telefono = Pedido(0))
            {
                // The device position comes from this environment variable, and its latitude part
                // is stored on the order as text.
                Environment.SetEnvironmentVariable("DEVICE_LOCATION", "9.9347,-84.0875");
                Agregar(telefono, 7, "10");
                Agregar(telefono, 3, "2", "5");
                Agregar(telefono, 0, "3");
                telefono.Hacer("tap 6");
                telefono.Hacer("select 8 1");
                telefono.Hacer("type 1 3");
                telefono.Hacer("tap 5");
                telefono.Hacer("select 8 2");
                telefono.Hacer("tap 3");
                Assert.Contains("[8] List 2 items", telefono.Hacer("answer Aceptar"));

                string totales = telefono.Hacer("tap 4");
                // 10 refrescos a 1350 con 13 % y 10 % (1755 + 1350), 3 martillos a 6500 con 5 % de descuento y 13 % (2408.25).
                Assert.Contains("SubTotal\n[5] Entry \"\": 33,000.00", totales);
                Assert.Contains("Descuentos\n[6] Entry \"\": 975.00", totales);
                Assert.Contains("Impuestos\n[7] Entry \"\": 5,513.25", totales);
                // The total is subtotal minus discounts plus taxes: 33,000 − 975 + 5,513.25 =
                // 37,538.25.
                Assert.Contains("Total\n[8] Entry \"\": 37,538.25", totales);

                Assert.Contains("Pedidos enviados: 1\n[1] Button \"Aceptar\"", Aplicar(telefono, true));
                Assert.Contains("!! Imprimir: ¿Desea imprimir el pedido?", telefono.Hacer("tap 1"));
                telefono.Hacer("answer Aceptar");

                // Exactly one order row exists locally. It is marked as sent and keeps the same
                // tax amount as the screen.
                var pedido = telefono.Consultar<TPedidos>("select * from TPedidos").Single();
                Assert.True(pedido.Enviado);
                Assert.Equal(5513.25, pedido.Impuestos, 2);
                Assert.Equal("9.9347", pedido.Latitud);
                var refresco = telefono.Consultar<TLineasPedidos>("select * from TLineasPedidos where CodigoArticulo = 'P008'").Single();
                // The soft drink line keeps its two taxes apart: 13 % and 10 % of 13,500 give
                // 1,755 and 1,350.
                Assert.Equal(1755, refresco.MontoImpuestoVenta, 2);
                Assert.Equal(1350, refresco.MontoImpuestoOtro, 2);

                DataSet servicio = telefono.Servicio();
                // The service holds the same order under the same consecutive number, together
                // with its observation and both lines.
                DataRow enServicio = servicio.Tables["Pedidos"].Rows.Cast<DataRow>().Single();
                Assert.Equal(pedido.NumeroConsecutivo, enServicio["NumeroConsecutivo"]);
                Assert.Equal(37538.25, (double)enServicio["Total"], 2);
                Assert.Equal("Entregar en bodega", enServicio["Observacion"]);
                Assert.Equal(2, servicio.Tables["PedidosLineas"].Rows.Count);

                string ticket = System.IO.File.ReadAllText(System.IO.Path.Combine(telefono.Carpeta, "PT-210.txt"));
                Assert.Contains("Pedido\nNo: " + pedido.NumeroConsecutivo + "\n", ticket);
                // On this ticket the right-aligned total fills 48 characters: 6, then 33 spaces,
                // then 9.
                Assert.Contains("Total:" + new string(' ', 33) + "37,538.25\n", ticket);
            }
        }

        [Fact]
        public void RevisaLaCantidadYElDescuentoAlAgregar()
        {
            using (var telefono = Pedido(0))
            {
                // A negative quantity is refused before anything reaches the cart.
                Assert.Contains("!! Alerta: La cantidad, el precio o el descuento es menor a 0 [Aceptar]", Agregar(telefono, 3, "-2"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 3");
                // El cliente C001 tiene 5 % de descuento y el martillo 10 %: el máximo es el menor.
                Assert.Contains("!! Alerta: El descuento máximo del producto es: 5 [Aceptar]", Agregar(telefono, 3, "1", "6"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 3");
                // After both refusals the cart is still empty.
                Assert.Contains("[8] List 0 items", telefono.Hacer("tap 6"));
            }
        }

        [Fact]
        public void CambiarDeClientePreguntaAntesDeVaciarElCarrito()
        {
            using (var telefono = Pedido(0))
            {
                Agregar(telefono, 0, "3");
                telefono.Hacer("tap 2");
                // Changing client with items in the cart asks first. Cancel keeps the old client
                // and the cart, while Aceptar switches client and empties the cart.
                Assert.Contains("!! Alerta: Si cambia de cliente los productos seleccionados se eliminarán\n¿Desea continuar? [Aceptar] [Cancelar]", telefono.Hacer("select 6 3"));
                Assert.Contains("Cliente: Supermercado La Esquina S.A.", telefono.Hacer("answer Cancelar"));
                telefono.Hacer("select 6 3");
                Assert.Contains("Cliente: Pulpería Don José", telefono.Hacer("answer Aceptar"));
                telefono.Hacer("tap 3");
                Assert.Contains("[8] List 0 items", telefono.Hacer("tap 6"));
            }
        }

        [Fact]
        public void UnPlazoQueNoEsNumeroSeRechaza()
        {
            using (var telefono = Pedido(0))
            {
                Agregar(telefono, 0, "3");
                telefono.Hacer("tap 1");
                // Button 1 opens the order details, and field 7 takes the credit term. A
                // non-numeric term makes the apply fail, and no order is stored.
                telefono.Hacer("type 7 treinta");
                Assert.Contains("!! Alerta: Error: Formato del plazo del crédito incorrecto [Aceptar]", Aplicar(telefono, false));
                Assert.Empty(telefono.Consultar<TPedidos>("select * from TPedidos"));
            }
        }

        [Fact]
        public void ElIvaEspecialEsSoloDelClienteQueLoTiene()
        {
            // The seeded client at row 4 carries a 4 % special rate. After switching to client row
            // 0, a new line is taxed at the normal 13 %, so the special rate does not carry over
            // to another client.
            using (var telefono = Pedido(4, new TClientes { CodigoCliente = "C999", NombreCliente = "Cliente con IVA especial", CedulaCliente = "3101999999",
                CodigoTipoPrecio = "1", CodigoMoneda = "CRC", PorcentajeIvaEspecial = 4, Usuario = "luis" }))
            {
                telefono.Hacer("tap 2");
                telefono.Hacer("select 6 0");
                Assert.Contains("Cliente: Supermercado La Esquina S.A.", telefono.Hacer("answer Aceptar"));
                telefono.Hacer("tap 3");
                Agregar(telefono, 3, "1");
                Assert.Equal(13, telefono.Consultar<TLineasTem>("select * from TLineasTem").Single().PorcentajeImpuesto);
            }
        }

        [Fact]
        public void UnErrorAlEnviarNoDuplicaElPedido()
        {
            using (var telefono = Pedido(0))
            {
                Agregar(telefono, 0, "3");
                // With the service off the apply shows an error. Once it is back on, a second
                // apply sends the order, and only one local order row remains.
                telefono.Encender(false);
                Assert.Contains("!! Error: Error: ", Aplicar(telefono, false));
                telefono.Hacer("answer Aceptar");
                telefono.Encender(true);
                Assert.Contains("Pedidos enviados: 1", Aplicar(telefono, false));
                Assert.Single(telefono.Consultar<TPedidos>("select * from TPedidos"));
            }
        }

        [Fact]
        public void SinPosicionNoGuardaElPedido()
        {
            using (var telefono = Pedido(0))
            {
                Agregar(telefono, 0, "3");
                // With the coordinates toggle on and no position obtained, the apply stops with an
                // alert and stores no order.
                Assert.Contains("!! Alerta: No se pudo obtener las coordenadas", Aplicar(telefono, true));
                Assert.Empty(telefono.Consultar<TPedidos>("select * from TPedidos"));
            }
        }

        [Fact]
        public void UnPedidoRechazadoQuedaSinEnviar()
        {
            // Un cliente que el teléfono tiene y el servicio no.
            using (var telefono = Pedido(4, new TClientes { CodigoCliente = "C999", NombreCliente = "Cliente de otra ruta", CedulaCliente = "3101999999",
                CodigoTipoPrecio = "1", CodigoMoneda = "CRC", Usuario = "luis" }))
            {
                Agregar(telefono, 0, "3");
                // The service refuses this order, so it is saved locally, counted as unsent and
                // left with Enviado false. The service's order table stays empty.
                Assert.Contains("Pedidos sin enviar: 1", Aplicar(telefono, false));
                Assert.False(telefono.Consultar<TPedidos>("select * from TPedidos").Single().Enviado);
                Assert.Equal(0, telefono.Servicio().Tables["Pedidos"].Rows.Count);
            }
        }
    }
}
