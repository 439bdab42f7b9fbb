/*
 * Tests the product list: search, creating a product with a CABYS code, editing its price, and the
 * checks made before a product is sent. ListaProductos logs in, downloads the products and opens
 * the list, which shows 8 products. The new or edited product goes to the service. It is seen
 * again only after another download, read back through the list or through the TProductos and
 * TPrecios tables.
 */
using System.Globalization;
using System.Linq;
using BrariTor.Models;
using Xunit;

namespace BrariTor.Tests
{
    public class ProductosTests
    {
        private static Telefono ListaProductos()
        {
            var telefono = new Telefono();
            telefono.Arrancar();
            telefono.Ingresar("ana", "ana2024");
            telefono.Abrir("Actualización");
            // Button 2 on the update screen downloads products and prices, and it must be
            // confirmed before the list fills.
            telefono.Hacer("tap 2");
            telefono.Hacer("answer Aceptar");
            Assert.Contains("[3] List 8 items", telefono.Abrir("Lista Productos"));
            return telefono;
        }

        /// <summary>
        /// Fills the product form's code, description, price and tax fields, 1 to 5. An empty value
        /// clears the field.
        /// </summary>
        private static void Llenar(Telefono telefono, string codigo, string descripcion, string precio, string impuesto)
        {
            telefono.Hacer("type 1 " + codigo);
            telefono.Hacer("type 3 " + descripcion);
            telefono.Hacer("type 4 " + precio);
            telefono.Hacer("type 5 " + impuesto);
        }

        [Fact]
        public void AgregaUnProductoConCabysYLuegoLoEdita()
        {
            using (var telefono = ListaProductos())
            {
                // Field 2 filters the list by the text typed, and typing it empty restores the
                // full list.
                Assert.Contains("[3] List 1 items\n  3.0 P004 | - Martillo de uña 16 oz", telefono.Hacer("type 2 marti"));
                telefono.Hacer("type 2 ");

                telefono.Hacer("tap 1");
                Llenar(telefono, "P100", "Clavos de 2 pulgadas, kilo", "1800", "0");
                telefono.Hacer("pick 2 1");
                // Button 7 opens the CABYS search. Field 1 takes the query, button 2 runs it, and
                // tapping a result puts its tax rate and code into the form.
                telefono.Hacer("tap 7");
                telefono.Hacer("type 1 clavos");
                Assert.Contains("  3.0 4299402000100 | Clavos de hierro o acero | IVA: 13%", telefono.Hacer("tap 2"));
                string formulario = telefono.Hacer("tap 3.0");
                Assert.Contains("[5] Entry \"0\": 13", formulario);
                Assert.Contains("[6] Entry \"Código Cabys\": 4299402000100", formulario);
                // Button 10 sends the product, which is why a new download is needed before it
                // shows in the list.
                Assert.Contains("!! Alerta: Producto agregado correctamente [Aceptar]", telefono.Hacer("tap 10"));
                telefono.Hacer("answer Aceptar");

                telefono.Abrir("Actualización");
                telefono.Hacer("tap 2");
                telefono.Hacer("answer Aceptar");
                telefono.Abrir("Lista Productos");
                telefono.Hacer("type 2 P100");
                Assert.Contains("3.0 P100 | - Clavos de 2 pulgadas, kilo | Precio: 1,800.00 | I.V.A: 13% | Cabys: 4299402000100", telefono.Pantalla);

                // Opening an existing product disables its code field, so only the other fields
                // can change.
                Assert.Contains("[1] Entry \"\": P100 (desactivado)", telefono.Hacer("tap 3.0"));
                // Cerrar la búsqueda CABYS deja el formulario como estaba.
                telefono.Hacer("tap 7");
                Assert.Contains("[1] Entry \"\": P100 (desactivado)", telefono.Hacer("tap 4"));
                telefono.Hacer("type 4 1950.5");
                // En un teléfono en español de Costa Rica, con la coma decimal, el producto guarda el precio con sus decimales.
                CultureInfo cultura = CultureInfo.CurrentCulture;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("es-CR");
                try
                {
                    Assert.Contains("!! Alerta: Producto actualizado correctamente [Aceptar]", telefono.Hacer("tap 10"));
                }
                finally
                {
                    // Restoring both culture settings keeps es-CR from reaching the tests that run
                    // afterwards.
                    CultureInfo.DefaultThreadCurrentCulture = null;
                    CultureInfo.CurrentCulture = cultura;
                }
                telefono.Hacer("answer Aceptar");
                Assert.Equal(1950.5m, telefono.Consultar<TProductos>("select * from TProductos where CodigoArticulo = 'P100'").Single().PrecioUnitario);

                // El servicio guardó el cambio: la siguiente descarga trae el nuevo precio.
                telefono.Abrir("Actualización");
                telefono.Hacer("tap 2");
                telefono.Hacer("answer Aceptar");
                var precios = telefono.Consultar<TPrecios>("select * from TPrecios where CodigoArticulo = 'P100'");
                // The download brings three price rows for the product, and every one carries the
                // edited price.
                Assert.Equal(3, precios.Count);
                Assert.All(precios, p => Assert.Equal(1950.5m, p.PrecioUnitario));
                Assert.False(telefono.Consultar<TProductos>("select * from TProductos where CodigoArticulo = 'P100'").Single().EsServicio);
            }
        }

        [Fact]
        public void BuscaEnElCatalogoCabysPorTextoOCodigo()
        {
            using (var telefono = ListaProductos())
            {
                telefono.Hacer("tap 1");
                telefono.Hacer("tap 7");
                telefono.Hacer("type 1 ARROZ");
                // An uppercase text query still finds two catalog entries, and a query made of
                // digits matches by code.
                Assert.Contains("[3] List 2 items", telefono.Hacer("tap 2"));
                telefono.Hacer("type 1 4461");
                string pantalla = telefono.Hacer("tap 2");
                Assert.Contains("[3] List 2 items\n  3.0 4461101000100 | Taladros eléctricos de mano | IVA: 13%\n  3.1 4461102000100", pantalla);
                telefono.Hacer("type 1 nada parecido");
                Assert.Contains("[3] List 0 items", telefono.Hacer("tap 2"));
            }
        }

        [Fact]
        public void ValidaElProductoAntesDeEnviarlo()
        {
            using (var telefono = ListaProductos())
            {
                telefono.Hacer("tap 1");
                // Each case fills one more field correctly than the case before it, so each alert
                // comes from the first check that fails. The last case has valid fields but no
                // catalog entry chosen.
                var casos = new[]
                {
                    ("", "Clavos", "100", "13", "Error: El código del producto esta en blanco."),
                    ("P100", "", "100", "13", "Error: La descripción del producto esta en blanco."),
                    ("P100", "Clavos", "", "13", "Error: El precio esta en blanco."),
                    ("P100", "Clavos", "0", "13", "Error: El precio es menor o igual a 0."),
                    ("P100", "Clavos", "100", "", "Error: El impuesto esta en blanco."),
                    ("P100", "Clavos", "100", "-1", "Error: El impuesto es menor a 0."),
                    ("P100", "Clavos", "100", "13", "Error: El código catálogo esta en blanco."),
                };
                foreach (var (codigo, descripcion, precio, impuesto, mensaje) in casos)
                {
                    Llenar(telefono, codigo, descripcion, precio, impuesto);
                    Assert.Contains("!! Alerta: " + mensaje + " [Aceptar]", telefono.Hacer("tap 10"));
                    // Dismissing each alert returns to the product form rather than closing it.
                    Assert.Contains("-- ventana --\nCódigo del producto", telefono.Hacer("answer Aceptar"));
                }

                telefono.Hacer("tap 7");
                telefono.Hacer("type 1 arroz");
                telefono.Hacer("tap 2");
                telefono.Hacer("tap 3.0");
                Llenar(telefono, "P001", "Arroz", "100", "1");
                // A code that is already in the list is refused.
                Assert.Contains("!! Alerta: Error: El código del producto ya existe. [Aceptar]", telefono.Hacer("tap 10"));
                telefono.Hacer("answer Aceptar");
                // The existing product's price-type-0 price is still 1,200, so the refused product
                // did not overwrite it.
                Assert.Equal(1200m, telefono.Consultar<TPrecios>("select * from TPrecios where CodigoArticulo = 'P001' and CodigoTipoPrecio = '0'").Single().PrecioUnitario);
            }
        }
    }
}
