/*
 * Drives the receipt screen through a Telefono that takes text commands and returns the rendered
 * screen as a string. Each test opens the screen with Recibo, picks a customer with Cliente, adds
 * payment lines with Agregar and, where needed, sends them with Aplicar. Results are checked in
 * four places: the screen text, local tables read with Consultar, the ticket file, and the DataSet
 * returned by Servicio. Rechazado is the shared step that checks an alert, dismisses it and goes
 * back before the next attempt.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class ReciboTests
    {
        /// <summary>luis descarga todo, guarda la impresora y abre un recibo.</summary>
        private static Telefono Recibo(params object[] filas)
        {
            // The Telefono is returned still open, so every caller wraps it in a using block.
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar("luis", "luis2024");
            telefono.DescargarTodo(0);
            // Rows passed in are saved after the download, so a test can add a customer or
            // document that only the phone has.
            telefono.Guardar(filas);
            Assert.Contains("== Recibo ==", telefono.Abrir("Recibo"));
            return telefono;
        }

        /// <summary>Elige el cliente de la fila dada, con o sin intereses y con un monto fijo opcional.</summary>
        private static string Cliente(Telefono telefono, int fila, bool intereses = true, string montoFijo = "")
        {
            // The switch is toggled only when the screen does not already show the wanted state,
            // so the helper works whatever state the previous customer left.
            if (!telefono.Hacer($"select 5 {fila}").Contains("[1] Switch: " + (intereses ? "on" : "off")))
                telefono.Hacer("toggle 1");
            // An empty montoFijo sends "type 2 " and leaves the field blank.
            telefono.Hacer("type 2 " + montoFijo);
            // The screen after tap 4 is returned rather than the last one, so callers can assert
            // an alert raised when the customer is confirmed.
            string pantalla = telefono.Hacer("tap 4");
            telefono.Hacer("tap 2");
            return pantalla;
        }

        /// <summary>
        /// The returned screen shows either the updated list (accepted) or an alert, which
        /// Rechazado checks.
        /// </summary>
        private static string Agregar(Telefono telefono, int documento, string monto)
        {
            telefono.Hacer($"select 7 {documento}");
            telefono.Hacer("type 1 " + monto);
            return telefono.Hacer("tap 3");
        }

        /// <summary>
        /// The returned screen holds the sent or unsent receipt count that the tests assert.
        /// </summary>
        private static string Aplicar(Telefono telefono)
        {
            telefono.Hacer("tap 3");
            telefono.Hacer("type 7 Abono semanal");
            telefono.Hacer("tap 8");
            telefono.Hacer("pick 1 3");
            return telefono.Hacer("tap 4");
        }

        /// <summary>
        /// Single also fails the test when the document is missing or appears twice.
        /// </summary>
        private static decimal Saldo(Telefono telefono, string documento) =>
            telefono.Consultar<TCreditoPendiente>("select * from TCreditoPendiente where NumeroInterno = ?", documento).Single().SaldoPendiente;

        [Fact]
        public void AbonaDocumentosYElServicioRebajaLosSaldos()
        {
            using (var telefono = Recibo())
            {
                Cliente(telefono, 0, intereses: false);
                Agregar(telefono, 0, "100000");
                Agregar(telefono, 0, "30000");
                telefono.Hacer("tap 5");
                telefono.Hacer("select 7 1");
                telefono.Hacer("type 1 40000");
                // The edited line shows the amount and the balance left after it, 40000 in both
                // columns here.
                Assert.Contains("Monto Afectar: 40,000.00 | Saldo Actual: 40,000.00", telefono.Hacer("tap 4"));
                telefono.Hacer("select 7 0");
                telefono.Hacer("tap 2");
                // After the removal is accepted only one line remains, so the receipt total is
                // that single 40000 line.
                Assert.Contains("[7] List 1 items", telefono.Hacer("answer Aceptar"));

                Assert.Contains("Recibos enviados: 1", Aplicar(telefono));
                Assert.Contains("!! Imprimir: ¿Desea imprimir el recibo?", telefono.Hacer("tap 1"));
                telefono.Hacer("answer Aceptar");

                var recibo = telefono.Consultar<TDocRecibos>("select * from TDocRecibos").Single();
                Assert.True(recibo.Enviado);
                Assert.Equal(40000, recibo.Total);
                // Only the document that stayed on the receipt loses balance; FA-1001 keeps its
                // 150000.
                Assert.Equal(40000m, Saldo(telefono, "FA-1002"));
                Assert.Equal(150000m, Saldo(telefono, "FA-1001"));
                // The ticket is a text file in the phone's folder; the checks rely on "\n" breaks
                // and the padded amount column.
                string ticket = File.ReadAllText(Path.Combine(telefono.Carpeta, "PT-210.txt"));
                Assert.Contains("Recibo\nNo: " + recibo.NumeroInterno + "\n", ticket);
                Assert.Contains("Abono:                 40,000.00\n", ticket);

                DataSet servicio = telefono.Servicio();
                // Single proves exactly one detail line reached the service.
                DataRow linea = servicio.Tables["RecibosDetalle"].Rows.Cast<DataRow>().Single();
                Assert.Equal("FA-1002", linea["NumeroReferencia"]);
                Assert.Equal(40000.0, linea["Monto"]);

                telefono.Abrir("Actualización");
                telefono.Hacer("tap 5");
                telefono.Hacer("answer Aceptar");
                // The update downloads balances from the service, and FA-1002 still reads 40000,
                // so the service applied the same reduction once.
                Assert.Equal(40000m, Saldo(telefono, "FA-1002"));
            }
        }

        [Fact]
        public void CalculaLosInteresesDeLosDiasVencidos()
        {
            using (var telefono = Recibo())
            {
                Cliente(telefono, 0);
                // Days between today and the first document's due date; negative before that date.
                int dias = (DateTime.Today - new DateTime(2026, 10, 31)).Days;
                // Interest is 2% per 30 days on 150000, prorated by day and rounded to cents; with
                // 45 days, 150000 × 2 / 100 × 45 / 30 = 4500, shown as "4,500.00".
                string interes = Math.Round(150000 * 2.0 / 100 * dias / 30, 2).ToString("###,###,###,##0.00");
                Assert.Contains("Interes: " + interes + "\n", telefono.Hacer("select 7 0"));
                telefono.Hacer("tap 2");
                // The second document is checked only before a fixed date, since after it falls
                // due its interest would not be zero.
                if (DateTime.Today < new DateTime(2027, 1, 15))
                    Assert.Contains("Interes: 0.00\n", telefono.Hacer("select 7 1"));
                telefono.Hacer("tap 2");

                // Sin intereses moratorios, el mismo documento no cobra nada.
                telefono.Hacer("tap 1");
                // Changing customer while lines are selected raises this alert, which Cliente
                // returns.
                Assert.Contains("!! Alerta: Si cambia de cliente los documentos seleccionados se eliminarán", Cliente(telefono, 0, intereses: false));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 2");
                Assert.Contains("Interes: 0.00\n", telefono.Hacer("select 7 0"));
            }
        }

        [Fact]
        public void RevisaLosMontosContraElSaldoYElMontoFijo()
        {
            using (var telefono = Recibo())
            {
                Cliente(telefono, 0, intereses: false, montoFijo: "120000");
                Rechazado(telefono, Agregar(telefono, 0, "130000"), "El monto digitado es mayor al monto fijo");
                // 100000 fits under the 120000 fixed amount, so the list gains one line.
                Assert.Contains("[7] List 1 items", Agregar(telefono, 0, "100000"));
                // 30000 is rejected because 100000 + 30000 = 130000 passes the 120000 cap on the
                // sum of lines.
                Rechazado(telefono, Agregar(telefono, 0, "30000"), "El monto digitado es mayor al monto fijo");
                Rechazado(telefono, Agregar(telefono, 0, "0"), "El monto es menor o igual a 0");

                telefono.Hacer("tap 1");
                Cliente(telefono, 1, intereses: true, montoFijo: "45000");
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 2");
                // El abono llega al monto fijo, pero con los intereses lo pasa.
                Rechazado(telefono, Agregar(telefono, 0, "45000"), "El monto total es mayor al monto fijo");
                telefono.Hacer("tap 1");
                Cliente(telefono, 1, intereses: false, montoFijo: "");
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("tap 2");
                // With no fixed amount the only limit left is the document balance.
                Rechazado(telefono, Agregar(telefono, 0, "50000"), "El monto digitado es mayor al saldo");
                // The table is empty: changing customer dropped the accepted line, and rejected
                // amounts never added one.
                Assert.Empty(telefono.Consultar<TLineasRecibosTem>("select * from TLineasRecibosTem"));
            }
        }

        [Fact]
        public void UnAbonoEditadoRechazadoNoCambiaElMontoFijo()
        {
            using (var telefono = Recibo())
            {
                Cliente(telefono, 0, intereses: false, montoFijo: "120000");
                Agregar(telefono, 1, "50000");
                telefono.Hacer("tap 5");
                telefono.Hacer("select 7 0");
                telefono.Hacer("type 1 100000");
                // 100000 is over this document's balance, so the edit is rejected.
                Assert.Contains("!! Alerta: El monto digitado es mayor al saldo [Aceptar]", telefono.Hacer("tap 4"));
                telefono.Hacer("answer Aceptar");
                telefono.Hacer("type 1 60000");
                Assert.Contains("Monto Afectar: 60,000.00 | Saldo Actual: 20,000.00", telefono.Hacer("tap 4"));
                // Del monto fijo de 120000 quedan 60000 para el otro documento.
                telefono.Hacer("tap 4");
                // The entry still holds 60000, so the rejected 100000 was not kept.
                Assert.Contains("[1] Entry \"60000\": ", telefono.Hacer("select 7 0"));
                Assert.Contains("!! Alerta: El monto digitado es mayor al monto fijo [Aceptar]", Agregar(telefono, 0, "100000"));
            }
        }

        [Fact]
        public void UnMontoQueNoEsNumeroSeRechaza()
        {
            using (var telefono = Recibo())
            {
                Cliente(telefono, 0, intereses: false);
                // Text that is not a number gets the same alert as zero.
                Rechazado(telefono, Agregar(telefono, 0, "abc"), "El monto es menor o igual a 0");

                telefono.Hacer("tap 1");
                telefono.Hacer("select 5 0");
                telefono.Hacer("type 2 abc");
                telefono.Hacer("tap 4");
                // The fixed-amount alert appears only after the change-of-customer alert is
                // accepted.
                Assert.Contains("!! Alerta: El monto fijo tiene que ser mayor a 0", telefono.Hacer("answer Aceptar"));
            }
        }

        private static void Rechazado(Telefono telefono, string pantalla, string mensaje)
        {
            // The message must match exactly, including its button, which keeps each rejection
            // tied to its rule.
            Assert.Contains("!! Alerta: " + mensaje + " [Aceptar]", pantalla);
            telefono.Hacer("answer Aceptar");
            // Going back to the list lets the next Agregar select a row again.
            telefono.Hacer("tap 2");
        }

        [Fact]
        public void UnReciboRechazadoNoRebajaElSaldoDelServicio()
        {
            // Un cliente con un documento que el teléfono tiene y el servicio no.
            using (var telefono = Recibo(
                new TClientes { CodigoCliente = "C999", NombreCliente = "Cliente de otra ruta", CedulaCliente = "3101999999", CodigoMoneda = "CRC", Usuario = "luis" },
                new TCreditoPendiente { NumeroInterno = "FA-1001", CodigoCliente = "C999", TipoMovimiento = "FA", DescripMovimiento = "Factura",
                    SaldoPendiente = 20000, MontoOriginal = 20000, FechaVence = new DateTime(2027, 2, 1), FechaVenceStr = "2027-02-01", Usuario = "luis" }))
            {
                // Row 4 is expected to be the customer C999 saved through Recibo.
                Cliente(telefono, 4, intereses: false);
                Agregar(telefono, 0, "5000");
                // The service refuses the receipt, so the phone counts it as unsent.
                Assert.Contains("Recibos sin enviar: 1", Aplicar(telefono));
                Assert.False(telefono.Consultar<TDocRecibos>("select * from TDocRecibos").Single().Enviado);
                DataSet servicio = telefono.Servicio();
                Assert.Equal(0, servicio.Tables["Recibos"].Rows.Count);
                // The service's own FA-1001 still holds 150000; the phone's 5000 abono on its
                // local 20000 copy never reached it.
                Assert.Equal(150000m, servicio.Tables["CreditoPendiente"].Rows.Cast<DataRow>().Single(r => (string)r["NumeroInterno"] == "FA-1001")["SaldoPendiente"]);
            }
        }
    }
}
