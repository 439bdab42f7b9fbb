/*
 * Keeps the app's local SQLite store on the device. The constructor opens the database file at the
 * path given by the platform's IPathService and creates its tables before any query runs, and
 * every other method shares that one async connection. Most reads and writes take the signed-in
 * user from the MainViewModel singleton and filter by its Usuario. Sales and receipts are first
 * built in the temporary cart tables TLineasTem, TImpuestosTem, TReferenciasTem and
 * TLineasRecibosTem, where they are numbered and totalled. They are then copied into the permanent
 * tables under a document number, and DeleteAll can clear the carts afterwards. Query rows are
 * copied field by field into new model objects, and a sort direction or column name from a caller
 * passes through OrdenSeguro or ColumnaSegura before it joins the SQL text.
 */
using SQLite;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using BrariTor.Models;
using Xamarin.Forms;
using BrariTor.Interfaces;
using BrariTor.ViewModels;

namespace BrariTor.Services
{
    // Esta clase sirve para guardar  todos los datos localmente en el dispositivo
    public class DataService
    {

        #region Atributos

        // Conexion de base de datos
        private SQLiteAsyncConnection connection;

        #endregion

        #region Constructor

        /// <summary>
        /// Este es el constructor de la clase
        /// <para>Crea las tablas en la base de datos
        /// </para>
        /// </summary>
        public DataService()
        {
            // The tables are created before the constructor returns, so the first query finds them,
            // and a failure to create them is raised here. Each step continues off the calling
            // thread, so waiting here cannot block it.
            this.OpenOrCreateDB().GetAwaiter().GetResult();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Este metodo existe o crea la base de datos y crea las tablas necesarias
        /// </summary>
        private async Task OpenOrCreateDB()
        {
            //1°Creando la conexion
            string databasePath = DependencyService.Get<IPathService>().GetDatabasePath();
            // The file location comes from the IPathService implementation registered with
            // Xamarin.Forms DependencyService for the running platform, so each platform decides
            // where the database lives. The connection is kept in the field and reused by every
            // other method. Storing DateTime values as ticks means DateTime properties are saved
            // as integers, which matters to any raw SQL below that compares or formats date
            // columns.
            this.connection = new SQLiteAsyncConnection(databasePath, true); // true == storeDateTimeAsTicks  

            //2°Creando las tablas necesarias
            //Cada vez que se agregue un nuevo nombre de tabla se tiene que apuntar aqui
            await connection.CreateTableAsync<TClientes>().ConfigureAwait(false);
            // Each CreateTableAsync builds the table from its model class when the table is absent
            // and keeps existing rows when it is present, so running this on every start leaves
            // stored data in place. A model queried below but not in this list would have no
            // table, and its first query would fail. TTiposPrecios, Totales and TotalesRecibos are
            // only used as result shapes for queries over other tables, so they need no table.
            await connection.CreateTableAsync<TDocumentos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TExistencias>().ConfigureAwait(false);
            await connection.CreateTableAsync<TImpuestos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TImpuestosTem>().ConfigureAwait(false);
            await connection.CreateTableAsync<TLineas>().ConfigureAwait(false);
            await connection.CreateTableAsync<TLineasTem>().ConfigureAwait(false);
            await connection.CreateTableAsync<TPrecios>().ConfigureAwait(false);
            await connection.CreateTableAsync<TProductos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TReferencias>().ConfigureAwait(false);
            await connection.CreateTableAsync<TReferenciasTem>().ConfigureAwait(false);
            await connection.CreateTableAsync<TUsuario>().ConfigureAwait(false);
            await connection.CreateTableAsync<TImpresora>().ConfigureAwait(false);
            await connection.CreateTableAsync<TPedidos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TLineasPedidos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TCreditoPendiente>().ConfigureAwait(false);
            await connection.CreateTableAsync<TDocRecibos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TLineasRecibos>().ConfigureAwait(false);
            await connection.CreateTableAsync<TLineasRecibosTem>().ConfigureAwait(false);
            await connection.CreateTableAsync<TTipoCambio>().ConfigureAwait(false);

        }

        /// <summary>
        /// Este metodo inserta los registros
        /// </summary>
        /// <param name="models"></param>
        public async Task Insert<T>(T model)
        {
            //Inserta el registro
            await this.connection.InsertAsync(model);
        }

        /// <summary>
        /// Este metodo inserta multiples registros
        /// </summary>
        /// <param name="models"></param>
        public async Task Insert<T>(List<T> models)
        {
            //Inserta los registros
            await this.connection.InsertAllAsync(models);
        }

        /// <summary>
        /// Este metodo nos puede apoyar a actualizar 1 registro
        /// </summary>
        /// <param name="models"></param>
        public async Task Update<T>(T model)
        {
            //Actualiza un registro
            await this.connection.UpdateAsync(model);
        }

        /// <summary>
        /// Este metodo nos puede apoyar a actualizar multiples registros
        /// </summary>
        /// <param name="models"></param>
        public async Task Update<T>(List<T> models)
        {
            //Actualiza los registros
            await this.connection.UpdateAllAsync(models);
        }

        /// <summary>
        /// Este metodo nos puede apoyar a a eliminar 1 registro
        /// </summary>
        /// <param name="models"></param>
        public async Task Delete<T>(T model)
        {
            //Elimina el registro
            await this.connection.DeleteAsync(model);
        }

        /// <summary>
        /// Este metodo nos puede apoyar a eliminar todos los registros
        /// de una determinada tabla eleccionada
        /// </summary>
        /// <param name="models"></param>
        public async Task DeleteAll<T>(string tabla)
        {
            // Each user-scoped method repeats this lookup. The user name comes from the
            // MainViewModel singleton, and with nobody signed in it stays an empty string. The
            // filtered statements then touch only rows whose Usuario is empty, rather than failing
            // or touching every row.
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // The generic argument T plays no part; the tabla string alone picks the statement. It
            // is matched exactly and case-sensitively, so any other name, including a different
            // casing, deletes nothing and raises no error. Each delete runs through QueryAsync,
            // and its empty result list is discarded.
            switch (tabla)
            {
                // The user table is emptied for every user, not only the session one. It holds the
                // signed-in user that ObtenerUsuario reads back as its first row.
                case "TUsuario":
                    await this.connection.QueryAsync<TUsuario>("delete from [TUsuario]", new object[] { });
                    break;
                case "TClientes":
                    // Catalog and credit tables are cleared only for the session user, so data
                    // cached on the device for other users survives. For example, with rows for
                    // users A and B and A signed in, only A's rows go. With nobody signed in, only
                    // rows stored with an empty Usuario go.
                    await this.connection.QueryAsync<TClientes>("delete from [TClientes] where Usuario = ?", new object[] { Usuario });
                    break;
                case "TProductos":
                    await this.connection.QueryAsync<TProductos>("delete from [TProductos] where Usuario = ?", new object[] { Usuario });
                    break;
                case "TPrecios":
                    await this.connection.QueryAsync<TPrecios>("delete from [TPrecios] where Usuario = ?", new object[] { Usuario });
                    break;
                case "TExistencias":
                    await this.connection.QueryAsync<TExistencias>("delete from [TExistencias] where Usuario = ?", new object[] { Usuario });
                    break;
                case "TCreditoPendiente":
                    await this.connection.QueryAsync<TCreditoPendiente>("delete from [TCreditoPendiente] where Usuario = ?", new object[] { Usuario });
                    break;
                case "TLineasTem":
                    // Clearing the cart lines also clears their tax rows, because TImpuestosTem is
                    // tied to TLineasTem only through Linea. Tax rows left behind would attach to
                    // new cart lines that reuse the same numbers, which ObtenerLinea hands out
                    // again from 1. CalcularTotales would count them and InsertLineasDoc would
                    // copy them.
                    await this.connection.QueryAsync<TLineasTem>("delete from [TLineasTem]", new object[] { });
                    await this.connection.QueryAsync<TImpuestosTem>("delete from [TImpuestosTem]", new object[] { });
                    break;
                case "TReferenciasTem":
                    // Cart references live in their own table and are not cleared together with
                    // the cart lines. A document's references therefore need this case as a
                    // separate call.
                    await this.connection.QueryAsync<TReferenciasTem>("delete from [TReferenciasTem]", new object[] { });
                    break;
                case "TLineasRecibosTem":
                    // The receipt cart is cleared whole. This also makes its credit documents
                    // visible again, since ObtenerDocumentosCreditoPendiente hides any
                    // NumeroInterno still present here as a NumeroReferencia.
                    await this.connection.QueryAsync<TLineasRecibosTem>("delete from [TLineasRecibosTem]", new object[] { });
                    break;
                case "TImpresora":
                    // The printer table is wiped whole. ObtenerImpresora reads only the first row,
                    // so clearing it before inserting a new printer means the row read back is the
                    // one just saved.
                    await this.connection.QueryAsync<TImpresora>("delete from [TImpresora]", new object[] { });
                    break;
                case "TTipoCambio":
                    // The exchange rate table is wiped whole as well. While it is empty,
                    // ObtenerTipoCambio returns its fallback of rate 0 with the current time
                    // rather than null.
                    await this.connection.QueryAsync<TTipoCambio>("delete from [TTipoCambio]", new object[] { });
                    break;
            }
        }

        /// <summary>
        /// Este metodo regresa el usuario que inicio la sesion en la aplicacion
        /// </summary>
        /// <returns>Usuario con sesion iniciada</returns>
        public async Task<TUsuario> ObtenerUsuario()
        {
            // The whole user table is read and only its first row is kept. Without ORDER BY,
            // SQLite sets no row order, so the result is well defined only while the table holds a
            // single row. DeleteAll("TUsuario") empties the table, and an empty table yields null.
            var statement = await this.connection.QueryAsync<TUsuario>("select * from [TUsuario]", new object[] { });
            return (from a in statement.ToArray()
                    select new TUsuario
                    {
                        // Each row is copied into a fresh TUsuario, so the caller never holds the
                        // instance sqlite-net produced. Any property not listed here keeps its
                        // default value in the returned object, so a column added to TUsuario
                        // needs a line here to reach callers. The same copy pattern is used by
                        // every read method below.
                        Usuario = a.Usuario,
                        Contrasena = a.Contrasena,
                        Nombre = a.Nombre,
                        BloquearVenta = a.BloquearVenta,
                        CodigoUsuario  = a.CodigoUsuario ,
                        TipoUsuario  = a.TipoUsuario ,
                        CodigoBodega  = a.CodigoBodega ,
                        CedulaEmisor  = a.CedulaEmisor ,
                        NombreEmisor  = a.NombreEmisor ,
                        TipoCedulaEmisor  = a.TipoCedulaEmisor ,
                        TipoCedulaEmisor1  = a.TipoCedulaEmisor1 ,
                        ProvinciaEmisor  = a.ProvinciaEmisor ,
                        CantonEmisor  = a.CantonEmisor ,
                        DistritoEmisor  = a.DistritoEmisor ,
                        BarrioEmisor  = a.BarrioEmisor ,
                        DireccionEmisor  = a.DireccionEmisor ,
                        TelefonoEmisor  = a.TelefonoEmisor ,
                        CodigoPaisEmisor  = a.CodigoPaisEmisor ,
                        CorreoElectronicoEmisor  = a.CorreoElectronicoEmisor ,
                        ClaveAcceso  = a.ClaveAcceso ,
                        PiePaginaDocsVentas1  = a.PiePaginaDocsVentas1 ,
                        PiePaginaDocsVentas2  = a.PiePaginaDocsVentas2 ,
                        PiePaginaDocsVentas3  = a.PiePaginaDocsVentas3 ,
                        PiePaginaDocsVentas4  = a.PiePaginaDocsVentas4 ,
                        UsaOtroImpuesto  = a.UsaOtroImpuesto ,
                        AppUsaERP  = a.AppUsaERP ,
                        AppClientesXUsuario  = a.AppClientesXUsuario ,
                        Bloqueado  = a.Bloqueado ,
                        HaceVentas  = a.HaceVentas ,
                        HaceDevoluciones  = a.HaceDevoluciones ,
                        HaceRecibos  = a.HaceRecibos ,
                        HacePreVentas  = a.HacePreVentas ,
                        VentasSinExistencia  = a.VentasSinExistencia ,
                        VentasRestringeCredito  = a.VentasRestringeCredito ,
                        ModificaPrecio  = a.ModificaPrecio ,
                        Sucursal  = a.Sucursal ,
                        Terminal  = a.Terminal ,
                        CodigoActividad1  = a.CodigoActividad1 ,
                        DescripcionActividad1  = a.DescripcionActividad1 ,
                        CodigoActividad2  = a.CodigoActividad2 ,
                        DescripcionActividad2  = a.DescripcionActividad2 ,
                        CodigoActividad3  = a.CodigoActividad3 ,
                        DescripcionActividad3  = a.DescripcionActividad3 ,
                        CodigoActividad4  = a.CodigoActividad4 ,
                        DescripcionActividad4  = a.DescripcionActividad4 ,
                        DevuelveIva1 = a.DevuelveIva1,
                        DevuelveIva2 = a.DevuelveIva2,
                        DevuelveIva3 = a.DevuelveIva3,
                        DevuelveIva4 = a.DevuelveIva4,
                        ImprimeMontosPedidos = a.ImprimeMontosPedidos,
                        SiguientePago = a.SiguientePago,
                        PermiteClientesSinRegistrar = a.PermiteClientesSinRegistrar,
                        SugiereDescuentoMax = a.SugiereDescuentoMax,
                        HaceBonificaciones = a.HaceBonificaciones,
                        UsarCoordenadas = a.UsarCoordenadas,
                        PermiteArticuloDuplicado = a.PermiteArticuloDuplicado,
                        ConsultaCompras = a.ConsultaCompras
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo regresa los clientes del usuario que esta en sesion
        /// </summary>
        /// <returns>Lista de clientes del usuario</returns>
        public async Task<List<TClientes>> ObtenerClientes(string Buscar)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Parameters are collected in placeholder order: the user name first for Usuario = ?,
            // then the search pattern once for each LIKE. The list must grow in step with the text
            // of the where clause.
            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            if (!string.IsNullOrEmpty(Buscar))
            {
                // The search text is wrapped in % on both sides so it matches anywhere in the
                // value. For "ana" the pattern is "%ana%", which matches any code, cedula or name
                // containing it. SQLite LIKE ignores case only for ASCII letters, and any % or _
                // typed by the user also acts as a wildcard.
                string patron = "%" + Buscar + "%";
                // Buscar is reused to hold the SQL fragment instead of the text, so the user's
                // words never enter the SQL; only the three bound patterns do. When Buscar is null
                // or empty it is left unchanged, and appending it adds nothing, since a null
                // string concatenates as empty.
                Buscar = " and (CodigoCliente LIKE ? OR CedulaCliente LIKE ? OR NombreCliente LIKE ?) ";
                parametros.Add(patron);
                parametros.Add(patron);
                parametros.Add(patron);
            }

            // For Buscar "ana" and user U, this runs select * from [TClientes] where Usuario = ?
            // and (CodigoCliente LIKE ? OR CedulaCliente LIKE ? OR NombreCliente LIKE ?) with
            // parameters U, %ana%, %ana% and %ana%. Without a search it runs with U alone. There
            // is no ORDER BY or LIMIT, so every match comes back in storage order.
            var statement = await this.connection.QueryAsync<TClientes>("select * from [TClientes] where Usuario = ? " + Buscar, parametros.ToArray());

            return (from a in statement.ToArray()
                    select new TClientes
                    {
                        CodigoCliente = a.CodigoCliente,
                        CedulaCliente = a.CedulaCliente,
                        NombreCliente = a.NombreCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        ClienteExtranjero = a.ClienteExtranjero,
                        ProvinciaCliente = a.ProvinciaCliente,
                        CantonCliente = a.CantonCliente,
                        DistritoCliente = a.DistritoCliente,
                        BarrioCliente = a.BarrioCliente,
                        DireccionCliente = a.DireccionCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CodigoPaisCliente = a.CodigoPaisCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente,
                        CodigoZona = a.CodigoZona,
                        LimiteCredito = a.LimiteCredito,
                        DiasCredito = a.DiasCredito,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        CodigoVendedor = a.CodigoVendedor,
                        CodigoCobrador = a.CodigoCobrador,
                        CodigoTipoPrecio = a.CodigoTipoPrecio,
                        CodigoMoneda = a.CodigoMoneda,
                        Usuario = a.Usuario,
                        PorcentajeIvaEspecial = a.PorcentajeIvaEspecial
                    }).ToList();
        }

        /// <summary>
        /// Este metodo regresa el cliente del usuario que esta en sesion por cedula del cliente
        /// </summary>
        /// <returns>El cliente solicitado en base a la cedula</returns>
        public async Task<TClientes> ObtenerClientePorCedula(string CedulaCliente)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Matching on both Usuario and CedulaCliente keeps another user's copy of the same
            // client out. If several rows still match, only the first returned is kept. With no
            // match the method returns null, which callers have to check.
            var statement = await this.connection.QueryAsync<TClientes>("select * from [TClientes] where Usuario = ? and CedulaCliente = ? ", new object[] { Usuario, CedulaCliente });

            return (from a in statement.ToArray()
                    select new TClientes
                    {
                        CodigoCliente = a.CodigoCliente,
                        CedulaCliente = a.CedulaCliente,
                        NombreCliente = a.NombreCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        ClienteExtranjero = a.ClienteExtranjero,
                        ProvinciaCliente = a.ProvinciaCliente,
                        CantonCliente = a.CantonCliente,
                        DistritoCliente = a.DistritoCliente,
                        BarrioCliente = a.BarrioCliente,
                        DireccionCliente = a.DireccionCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CodigoPaisCliente = a.CodigoPaisCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente,
                        CodigoZona = a.CodigoZona,
                        LimiteCredito = a.LimiteCredito,
                        DiasCredito = a.DiasCredito,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        CodigoVendedor = a.CodigoVendedor,
                        CodigoCobrador = a.CodigoCobrador,
                        CodigoTipoPrecio = a.CodigoTipoPrecio,
                        CodigoMoneda = a.CodigoMoneda,
                        Usuario = a.Usuario,
                        PorcentajeIvaEspecial = a.PorcentajeIvaEspecial
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo regresa los productos del usuario que esta en sesion
        /// </summary>
        /// <returns>Lista de productos del usuario</returns>
        public async Task<List<TProductos>> ObtenerProductos(string CodigoTipoPrecio, string Buscar, string CodigoMoneda, double TipoCambio)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            // These defaults describe the query when no ERP stock or unit pricing applies. The
            // constant '0' columns keep the result shape the same on every branch, so TProductos
            // always receives Existencia, usuario_erp and the unit columns, only with zeros. Each
            // branch below replaces one of these fragments rather than adding a new one.
            string select_existencias = ",'0' as 'Existencia'";
            string select_usuario_erp = ",'0' as 'usuario_erp'";
            string where_tabla3 = "";
            string precio = ",b.PrecioUnitario ";
            string select_unidades_venta = ",'0' as 'vi_unidad_venta','0' as 'UnidadVenta' ";
            string select_unidades_compra = ",'0' as 'vi_unidad_compra','0' as 'UnidadCompra' ";

            // Parameters are gathered in four separate lists because the fragments they feed
            // appear in the final SQL in a fixed order: price, stock, join filter, then search.
            // The branches below run in a different order, and the lists are merged at the end to
            // match the SQL.
            List<object> parametros_precio = new List<object>();
            List<object> parametros_existencias = new List<object>();
            List<object> parametros_tabla3 = new List<object>();
            List<object> parametros_buscar = new List<object>();

            if (!string.IsNullOrEmpty(CodigoTipoPrecio))
            {
                // This condition is appended after the inner join's ON clause and before WHERE, so
                // it narrows the join itself: each article pairs only with its price row for the
                // given CodigoTipoPrecio. Without a price type, an article with several price rows
                // comes back once per row.
                where_tabla3 = "and b.CodigoTipoPrecio = ? ";
                parametros_tabla3.Add(CodigoTipoPrecio);
            }

            if (!string.IsNullOrEmpty(Buscar))
            {
                string patron = "%" + Buscar + "%";
                // As in ObtenerClientes, the search text travels only as three bound %...%
                // patterns. Here they are matched against both article codes and the description.
                Buscar = " and (a.CodigoArticulo LIKE ? OR a.DetalleArticulo LIKE ? OR a.CodigoArticulo2 LIKE ?) ";
                parametros_buscar.Add(patron);
                parametros_buscar.Add(patron);
                parametros_buscar.Add(patron);
            }

            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;

                //Valida si puede usar existencias con ERP
                if (MVM._Usuario.AppUsaERP)
                {
                    // ERP users get real stock through a correlated subquery that reads Existencia
                    // from TExistencias for each article in the user's bodega. When no stock row
                    // exists the subquery yields NULL. With more than one row, SQLite takes the
                    // first it finds.
                    string bodega = MVM._Usuario.CodigoBodega;
                    select_existencias = ", (select e.Existencia from [TExistencias] e where e.CodigoArticulo = a.CodigoArticulo and e.CodigoBodega = ? and e.Usuario = ?) as 'Existencia'";
                    parametros_existencias.Add(bodega);
                    parametros_existencias.Add(Usuario);
                    // usuario_erp comes back as '1' only on this branch, so each result row tells
                    // whether stock was read from TExistencias.
                    select_usuario_erp = ",'1' as 'usuario_erp'";

                    if (!string.IsNullOrEmpty(CodigoMoneda))
                    {
                        // Prices are converted in SQL between 'CRC' and 'USD' using the bound
                        // target currency and rate. An article priced 1000 in 'CRC' with target
                        // 'USD' and rate 500 gives 1000 / 500 = 2. An article priced 10 in 'USD'
                        // with target 'CRC' gives 10 * 500 = 5000. Any other pair, including the
                        // same currency, keeps the stored price, and a rate of 0 on the division
                        // branch yields NULL in SQLite.
                        precio = ",(CASE WHEN a.CodigoMoneda = 'CRC' and ? = 'USD' THEN b.PrecioUnitario / ?" +
                            " WHEN a.CodigoMoneda = 'USD' and ? = 'CRC' THEN b.PrecioUnitario * ?" +
                            " ELSE b.PrecioUnitario END ) as PrecioUnitario";
                        // Four values fill four placeholders, in the order they occur in the CASE:
                        // currency, rate, currency, rate. Any change to the CASE text needs this
                        // order changed to match.
                        parametros_precio.Add(CodigoMoneda);
                        parametros_precio.Add(TipoCambio);
                        parametros_precio.Add(CodigoMoneda);
                        parametros_precio.Add(TipoCambio);
                    }

                }

                // When the session user's CedulaEmisor equals this fixed value, the unit columns
                // are computed instead of returned as zero; every other user gets the '0'
                // defaults. CedulaEmisor must be non-null at this point, because Equals is called
                // on it.
                if (MVM._Usuario.CedulaEmisor.Equals("3102779137"))
                {
                    // UnidadVenta divides the price by the article's units per sale; for example,
                    // a price of 1200 with UnidadVenta 12 gives 100. A zero or negative
                    // UnidadVenta gives '0', and IFNULL turns a NULL result into '0.0'. Both unit
                    // columns use b.PrecioUnitario, the stored price before any currency
                    // conversion above.
                    select_unidades_venta = ",'1' as 'vi_unidad_venta',IFNULL(CASE WHEN a.UnidadVenta > 0 THEN b.PrecioUnitario / a.UnidadVenta ELSE '0' END,'0.0') as UnidadVenta ";
                    // UnidadCompra multiplies instead; for example, a price of 100 with
                    // UnidadCompra 6 gives 600. The same zero and NULL fallbacks apply.
                    select_unidades_compra = ",'1' as 'vi_unidad_compra',IFNULL(CASE WHEN a.UnidadCompra > 0 THEN b.PrecioUnitario * a.UnidadCompra ELSE '0' END,'0.0') as UnidadCompra ";
                }
            }

            // The pieces join in a fixed order: the article columns, the price expression, the
            // discount cap, stock, the ERP flag, catalog and currency columns, then the unit
            // columns. After them come the join with its optional price-type filter, the user
            // filter and the optional search. Each fragment starts with its own comma. LIMIT 1000
            // caps the result, so a broad or empty search returns at most 1000 rows.
            string command_text = "select a.CodigoArticulo " + //Cosas de la tabla 1
                ",a.DetalleArticulo " +
                ",a.EsServicio " +
                ",a.PorcentajeImpuestoVenta " +
                ",a.PorcentajeImpuestoOtro " +
                ",a.CodigoLinea " +
                ",a.CodigoArticulo2 " +
                precio +       //Cosas de la tabla 2
                ",b.PorcentajeDescuentoMax " +
                 select_existencias +  //Cosas de usuario ERP
                 select_usuario_erp +
                 ",a.CodigoCatalogo " +
                 ",a.DescripcionCatalogo " +
                 ",a.CodigoMoneda " +
                 select_unidades_venta +  //Cosas de unidades de venta y compra
                 select_unidades_compra +

                "from [TProductos] a " +
                "inner join [TPrecios] b on a.CodigoArticulo = b.CodigoArticulo and b.Usuario = a.Usuario " +
                where_tabla3 +
                "where a.Usuario = ? " +
                Buscar +
                "LIMIT 1000 ";

            // Parameters are merged in the order their placeholders appear in command_text: price
            // (0 or 4), stock (0 or 2), price type (0 or 1), user (always 1) and search (0 or 3).
            // For an ERP user with a currency, a price type and a search, that is 4 + 2 + 1 + 1 +
            // 3 = 11 values. Any reordering of the text must be mirrored here.
            List<object> parametros = new List<object>();
            parametros.AddRange(parametros_precio);
            parametros.AddRange(parametros_existencias);
            parametros.AddRange(parametros_tabla3);
            parametros.Add(Usuario);
            parametros.AddRange(parametros_buscar);

            var statement = await this.connection.QueryAsync<TProductos>(command_text, parametros.ToArray());

            // sqlite-net maps columns onto TProductos properties by name, so the computed columns
            // reach the object only because their SQL aliases match property names. This applies
            // to Existencia, usuario_erp, the unit columns and the converted PrecioUnitario.
            // Renaming an alias breaks that link.
            return (from a in statement.ToArray()
                    select new TProductos
                    {
                        CodigoArticulo = a.CodigoArticulo,
                        DetalleArticulo = a.DetalleArticulo,
                        EsServicio = a.EsServicio,
                        PorcentajeImpuestoVenta = a.PorcentajeImpuestoVenta,
                        PorcentajeImpuestoOtro = a.PorcentajeImpuestoOtro,
                        CodigoLinea = a.CodigoLinea,
                        CodigoSubLinea = a.CodigoSubLinea,
                        CodigoArticulo2 = a.CodigoArticulo2,
                        PrecioUnitario = a.PrecioUnitario,
                        PorcentajeDescuentoMax = a.PorcentajeDescuentoMax,
                        Usuario = a.Usuario,
                        Existencia = a.Existencia,
                        usuario_erp = a.usuario_erp,
                        CodigoCatalogo = a.CodigoCatalogo,
                        DescripcionCatalogo = a.DescripcionCatalogo,
                        CodigoMoneda = a.CodigoMoneda,
                        UnidadVenta = a.UnidadVenta,
                        UnidadCompra = a.UnidadCompra,
                        vi_unidad_venta = a.vi_unidad_venta,
                        vi_unidad_compra = a.vi_unidad_compra
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los tipos de precios que existen en la tabla precios, para el usuario conectado en la APP,
        /// esta validacion se hace gracias a que si no viene un precio.
        /// </summary>
        /// <returns></returns>
        public async Task<List<TTiposPrecios>> ObtenerTiposPrecio()
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Grouping by CodigoTipoPrecio returns each price type once, and the ordering sorts
            // them; price rows with types 02, 01 and 02 give 01, 02. Only types with at least one
            // price row for the user appear.
            var statement = await this.connection.QueryAsync<TTiposPrecios>("select CodigoTipoPrecio from [TPrecios] where Usuario = ? group by CodigoTipoPrecio order by CodigoTipoPrecio ", new object[] { Usuario });

            return (from a in statement.ToArray()
                    select new TTiposPrecios
                    {
                        CodigoTipoPrecio = a.CodigoTipoPrecio
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los productos tipos TLineasTem que corresponden al carrito
        /// </summary>
        /// <returns>Productos del carrito</returns>
        public async Task<List<TLineasTem>> ObtenerCarrito()
        {
            // The cart has no user filter: TLineasTem holds one cart for the whole device. It is
            // read here in full, with no ORDER BY.
            var statement = await this.connection.QueryAsync<TLineasTem>("select * from [TLineasTem]", new object[] { });
            return (from a in statement.ToArray()
                    select new TLineasTem
                    {
                        Linea = a.Linea,
                        CodigoArticulo = a.CodigoArticulo,
                        Cantidad = a.Cantidad,
                        DetalleArticulo = a.DetalleArticulo,
                        EsServicio = a.EsServicio,
                        PrecioUnitario = a.PrecioUnitario,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        PorcentajeImpuesto = a.PorcentajeImpuesto,
                        MontoExoneracion = a.MontoExoneracion,
                        PorcentajeDescuentoMax = a.PorcentajeDescuentoMax,
                        Subtotal = a.Subtotal,
                        Descuento = a.Descuento,
                        Impuesto = a.Impuesto,
                        Total = a.Total,
                        Existencia = a.Existencia,
                        CodigoCatalogo = a.CodigoCatalogo,
                        DescripcionCatalogo = a.DescripcionCatalogo,
                        PrecioOriginal = a.PrecioOriginal
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los productos tipos TLineasRecibosTem que corresponden al carrito
        /// </summary>
        /// <returns>Productos del carrito</returns>
        public async Task<List<TLineasRecibosTem>> ObtenerCarritoRecibo()
        {
            // The receipt cart is read whole, with no user filter and no set order. It is the same
            // table whose NumeroReferencia values ObtenerDocumentosCreditoPendiente excludes.
            var statement = await this.connection.QueryAsync<TLineasRecibosTem>("select * from [TLineasRecibosTem]", new object[] { });
            return (from a in statement.ToArray()
                    select new TLineasRecibosTem
                    {
                        Linea = a.Linea,
                        NumeroReferencia = a.NumeroReferencia,
                        TipoMovimiento = a.TipoMovimiento,
                        DescripMovimiento = a.DescripMovimiento,
                        SaldoAnterior = a.SaldoAnterior,
                        Monto = a.Monto,
                        SaldoActual = a.SaldoActual,
                        Interes = a.Interes,
                        MontoTotal = a.MontoTotal,
                        FechaEmision = a.FechaEmision,
                        FechaVence = a.FechaVence,
                        FechaCalculaInt = a.FechaCalculaInt,
                        PorcentajeInteres = a.PorcentajeInteres,
                        Clave = a.Clave,
                        NumeroConsecutivo = a.NumeroConsecutivo
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los productos tipos TReferenciasTem que corresponden al carrito
        /// </summary>
        /// <returns>Productos del carrito</returns>
        public async Task<List<TReferenciasTem>> ObtenerReferenciasCarrito()
        {
            // References for the current document are also read whole. InsertLineasDoc copies this
            // same table into TReferencias.
            var statement = await this.connection.QueryAsync<TReferenciasTem>("select * from [TReferenciasTem]", new object[] { });
            return (from a in statement.ToArray()
                    select new TReferenciasTem
                    {
                        NumeroReferencia = a.NumeroReferencia,
                        TipoDocReferencia = a.TipoDocReferencia,
                        FechaEmisionReferencia = a.FechaEmisionReferencia,
                        CodigoReferencia = a.CodigoReferencia,
                        RazonReferencia = a.RazonReferencia
                    }).ToList();
        }

        /// <summary>
        /// Este método nos regresa el monto total,iva y procentaje de iva de una determinada linea (producto) del carrito (tabla TImpuestosTem)
        /// </summary>
        /// <param name="Linea"></param>
        /// <returns>El total, impuestos , montoimpuestos del documento</returns>
        public async Task<TImpuestosTem> ObtenerImpuesto(string Linea, string CodigoImpuesto)
        {
            // Cart tax rows are keyed by Linea and CodigoImpuesto together, so a line can carry
            // one row per tax code. This returns that single row, or null when the line has no tax
            // with that code.
            var statement = await this.connection.QueryAsync<TImpuestosTem>("select * from [TImpuestosTem] where Linea = ? and CodigoImpuesto = ?", new object[] { Linea, CodigoImpuesto });
            return (from a in statement.ToArray()
                    select new TImpuestosTem
                    {
                        Linea = a.Linea,
                        CodigoImpuesto = a.CodigoImpuesto,
                        PorcentajeImpuesto = a.PorcentajeImpuesto,
                        MontoImpuesto = a.MontoImpuesto
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo nos regresa el ultimo numero de linea del documento de productos (carrito actual)
        /// </summary>
        /// <returns>El numero de linea siguiente</returns>
        public async Task<int> ObtenerLinea()
        {
            // Only the highest Linea is read, through ORDER BY Linea DESC LIMIT 1, to work out the
            // next number.
            var statement = await this.connection.QueryAsync<TLineasTem>("select * from [TLineasTem] ORDER BY Linea DESC LIMIT 1", new object[] { });
            TLineasTem listado = (from a in statement.ToArray()
                                  select new TLineasTem
                                  {
                                      Linea = a.Linea,
                                      DetalleArticulo = a.DetalleArticulo
                                  }).ToList().FirstOrDefault();

            int linea = 1;
            if (listado != null)
            {
                linea = listado.Linea + 1;
            }

            return linea;
        }

        /// <summary>
        /// Este metodo nos regresa el ultimo numero de linea del documento de recibos (carrito actual)
        /// </summary>
        /// <returns>El numero de linea siguiente</returns>
        public async Task<int> ObtenerLineaRecibos()
        {
            var statement = await this.connection.QueryAsync<TLineasRecibosTem>("select * from [TLineasRecibosTem] ORDER BY Linea DESC LIMIT 1", new object[] { });
            TLineasRecibosTem listado = (from a in statement.ToArray()
                                         select new TLineasRecibosTem
                                         {
                                             Linea = a.Linea,
                                             NumeroReferencia = a.NumeroReferencia
                                         }).ToList().FirstOrDefault();

            int linea = 1;
            if (listado != null)
            {
                // The receipt cart follows the same rule: the highest Linea plus one, or 1 when it
                // is empty. UpdateLineaRecibos closes gaps.
                linea = listado.Linea + 1;
            }

            return linea;
        }

        /// <summary>
        /// Este metodo nos regresa los facuturas pendiente de cobrar para el cliente seleccionado por codigo de cliente
        /// </summary>
        /// <returns>listado de tipo TCreditoPendiente con los documentos pendientes para el cliente seleccionado</returns>
        public async Task<List<TCreditoPendiente>> ObtenerDocumentosCreditoPendiente(string CodigoCliente)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            //NumeroInterno NOT IN (select NumeroReferencia from TLineasRecibosTem) ---> Para obviar los que ya tiene en el documento

            var statement = await this.connection.QueryAsync<TCreditoPendiente>("select * from [TCreditoPendiente] " +
                " where Usuario = ? " +
                " and CodigoCliente = ? " +
                " and NumeroInterno NOT IN (select NumeroReferencia from TLineasRecibosTem) " +
                " and SaldoPendiente > 0 " +
                " ORDER BY FechaVence ASC", new object[] { Usuario, CodigoCliente });
            // Rows that reach this point belong to the user and client, still owe money
            // (SaldoPendiente > 0) and are not already in the receipt cart, with the oldest due
            // date first. NOT IN excludes every row if any NumeroReferencia in TLineasRecibosTem
            // is NULL, so receipt cart lines need that column filled.
            return (from a in statement.ToArray()
                    select new TCreditoPendiente
                    {
                        NumeroInterno = a.NumeroInterno,
                        TipoMovimiento = a.TipoMovimiento,
                        DescripMovimiento = a.DescripMovimiento,
                        CodigoCliente = a.CodigoCliente,
                        SaldoPendiente = a.SaldoPendiente,
                        MontoOriginal = a.MontoOriginal,
                        FechaEmision = a.FechaEmision,
                        FechaVence = a.FechaVence,
                        FechaCalculaInt = a.FechaCalculaInt,
                        PorcentajeInteres = a.PorcentajeInteres,
                        Clave = a.Clave,
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        Usuario = a.Usuario,
                        FechaVenceStr = a.FechaVenceStr
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa un documento de credito pendiente del cliente por su NumeroInterno
        /// </summary>
        /// <returns>el documento de tipo TCreditoPendiente solicitado</returns>
        public async Task<TCreditoPendiente> ObtenerDocumentoCreditoPendiente(string CodigoCliente, string NumeroInterno)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // The lookup uses user, client and NumeroInterno together. No SaldoPendiente or cart
            // filter applies, so paid documents and documents already in the receipt cart are
            // found too.
            var statement = await this.connection.QueryAsync<TCreditoPendiente>("select * from [TCreditoPendiente] " +
                " where Usuario = ? " +
                " and CodigoCliente = ? " +
                " and NumeroInterno = ? ", new object[] { Usuario, CodigoCliente, NumeroInterno });

            // This copy also carries NumDocCreditoPendiente, which the list methods leave out. It
            // is null when no row matches.
            return (from a in statement.ToArray()
                    select new TCreditoPendiente
                    {
                        NumDocCreditoPendiente = a.NumDocCreditoPendiente,
                        NumeroInterno = a.NumeroInterno,
                        TipoMovimiento = a.TipoMovimiento,
                        DescripMovimiento = a.DescripMovimiento,
                        CodigoCliente = a.CodigoCliente,
                        SaldoPendiente = a.SaldoPendiente,
                        MontoOriginal = a.MontoOriginal,
                        FechaEmision = a.FechaEmision,
                        FechaVence = a.FechaVence,
                        FechaCalculaInt = a.FechaCalculaInt,
                        PorcentajeInteres = a.PorcentajeInteres,
                        Clave = a.Clave,
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        Usuario = a.Usuario,
                        FechaVenceStr = a.FechaVenceStr
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo nos regresa los facuturas pendiente de cobrar para el cliente seleccionado por codigo de cliente
        /// </summary>
        /// <returns>listado de tipo TCreditoPendiente con los documentos pendientes para el cliente seleccionado</returns>
        public async Task<List<TCreditoPendiente>> ObtenerDocumentosCreditoPendienteVencido(string CodigoCliente)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            //NumeroInterno NOT IN (select NumeroReferencia from TLineasRecibosTem) ---> Para obviar los que ya tiene en el documento

            var statement = await this.connection.QueryAsync<TCreditoPendiente>("select * from [TCreditoPendiente] " +
                " where Usuario = ? " +
                " and CodigoCliente = ? " +
                " and NumeroInterno NOT IN (select NumeroReferencia from TLineasRecibosTem) " +
                " and SaldoPendiente > 0 " +
                " and strftime('%Y-%m-%d', FechaVenceStr) BETWEEN '2000-01-01' AND '" + DateTime.Now.ToString("yyyy-MM-dd") + "' " +
                " ORDER BY FechaVence ASC", new object[] { Usuario, CodigoCliente });
            // This list adds a due-date window on top of the open-balance filter. strftime
            // normalises FechaVenceStr to yyyy-MM-dd, and the string comparison keeps dates from
            // 2000-01-01 up to and including today on the device clock. A FechaVenceStr that
            // strftime cannot parse gives NULL, and the row is dropped. Today's date is written
            // into the SQL text rather than bound.
            return (from a in statement.ToArray()
                    select new TCreditoPendiente
                    {
                        NumeroInterno = a.NumeroInterno,
                        TipoMovimiento = a.TipoMovimiento,
                        DescripMovimiento = a.DescripMovimiento,
                        CodigoCliente = a.CodigoCliente,
                        SaldoPendiente = a.SaldoPendiente,
                        MontoOriginal = a.MontoOriginal,
                        FechaEmision = a.FechaEmision,
                        FechaVence = a.FechaVence,
                        FechaCalculaInt = a.FechaCalculaInt,
                        PorcentajeInteres = a.PorcentajeInteres,
                        Clave = a.Clave,
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        Usuario = a.Usuario,
                        FechaVenceStr = a.FechaVenceStr
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa el totalizador de cartera pendiente que tiene un cliente determinado
        /// </summary>
        /// <returns>el cliente es decir el monto que esta pendiente de pago del cliente</returns>
        public async Task<TotalesRecibos> ObtenerSUMCreditoPendienteCliente(string CodigoCliente)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // The sum covers every credit row of the client for the user, with no SaldoPendiente >
            // 0 or cart filter, so zero and negative balances count too. An aggregate always
            // returns one row, so with no matching rows MontoTotal comes back NULL rather than the
            // method returning null.
            var statement = await this.connection.QueryAsync<TotalesRecibos>("select sum(SaldoPendiente) as MontoTotal from [TCreditoPendiente] " +
                " where Usuario = ? " +
                " and CodigoCliente = ? ", new object[] { Usuario, CodigoCliente });

            return (from a in statement.ToArray()
                    select new TotalesRecibos
                    {
                        MontoTotal = a.MontoTotal
                    }).ToList().FirstOrDefault();
        }


        /// <summary>
        /// Este metodo nos regresa la impresora seleccionada por el usuario
        /// a veces puede ser null
        /// </summary>
        /// <returns>la impresora que esta seleccionada</returns>
        public async Task<TImpresora> ObtenerImpresora()
        {
            // Only the first printer row is read. With none stored the result is null, which
            // callers have to handle.
            var statement = await this.connection.QueryAsync<TImpresora>("select * from [TImpresora] LIMIT 1", new object[] { });
            return (from a in statement.ToArray()
                    select new TImpresora
                    {
                        NombreImpresora = a.NombreImpresora,
                        TamannoImpresora = a.TamannoImpresora
                    }).ToList().FirstOrDefault();
        }


        /// <summary>
        /// Este metodo nos regresa el tipo de cambio guardado en la base de datos local
        /// </summary>
        /// <returns>el tipo de cambio guardado, o 0 con la fecha actual si no existe</returns>
        public async Task<TTipoCambio> ObtenerTipoCambio()
        {
            // The first exchange rate row is taken, in no set order, so the result is well defined
            // only while the table holds one row, which DeleteAll("TTipoCambio") allows.
            var statement = await this.connection.QueryAsync<TTipoCambio>("select * from [TTipoCambio]", new object[] { });
            TTipoCambio tipocambio = (from a in statement.ToArray()
                        select new TTipoCambio
                        {                            
                            TipoCambio = a.TipoCambio,
                            Fecha = a.Fecha
                        }).ToList().FirstOrDefault();

            // When no rate is stored, a new object with rate 0 and the current time is returned
            // instead of null. Callers always get a value, but they must treat 0 as "no rate".
            if(tipocambio == null)
            {
                tipocambio = new TTipoCambio();
                tipocambio.TipoCambio = 0;
                tipocambio.Fecha = DateTime.Now;
            }

            return tipocambio;
        }

        /// <summary>
        /// Este método nos regresa la sumarización del documento segun las lineas (productos)
        /// del carrito (tabla TLineasTem)
        /// </summary>
        /// <returns>El subtotal, total de impuestos, total de descuentos y total de iva devuelto del documento</returns>
        public async Task<Totales> CalcularTotales(string CodigoActividad, string MedioPago)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            // DevuelveIva decides whether line taxes count toward Total or are reported apart as
            // TotalIVADevuelto. It starts false and can turn on only when an activity code and a
            // payment method are given and a user is signed in.
            bool DevuelveIva = false;

            if (!string.IsNullOrEmpty(CodigoActividad) && !string.IsNullOrEmpty(MedioPago) && MVM._Usuario != null)
            {
                // The activity code is matched against the user's four configured activities in
                // order, and the matching slot's DevuelveIva flag is taken. The first match wins,
                // and a code that matches none leaves DevuelveIva false.
                if (CodigoActividad == MVM._Usuario.CodigoActividad1)
                {
                    DevuelveIva = MVM._Usuario.DevuelveIva1;
                }
                else if (CodigoActividad == MVM._Usuario.CodigoActividad2)
                {
                    DevuelveIva = MVM._Usuario.DevuelveIva2;
                }
                else if (CodigoActividad == MVM._Usuario.CodigoActividad3)
                {
                    DevuelveIva = MVM._Usuario.DevuelveIva3;
                }
                else if (CodigoActividad == MVM._Usuario.CodigoActividad4)
                {
                    DevuelveIva = MVM._Usuario.DevuelveIva4;
                }

                //Si el medio de pago no es tarjeta (02), no se devuelve el impuesto
                if (!MedioPago.Equals("02") & DevuelveIva)
                {
                    // Even a returning activity is overridden unless the payment method is exactly
                    // "02". For example, activity 1 with DevuelveIva1 true and payment "01" ends
                    // with DevuelveIva false.
                    DevuelveIva = false;
                }
            }

            // By default TotalIVADevuelto is a constant 0, and each line's total adds the sum of
            // its own tax rows. ifnull turns a line without taxes into + 0; otherwise the NULL
            // would make that line's total NULL and SUM would skip it.
            string select0 = ", 0 as 'TotalIVADevuelto'";
            string SumaImpuestos = " + ifnull((select sum(b.MontoImpuesto) from [TImpuestosTem] b where b.Linea = a.Linea), 0)";
            if (DevuelveIva)
            {
                // When tax is returned, line totals leave taxes out and the sum of the whole
                // TImpuestosTem table is reported as TotalIVADevuelto. That value then equals
                // TotalImpuestos.
                select0 = ", (select sum(b.MontoImpuesto) from [TImpuestosTem] b) as 'TotalIVADevuelto'";
                SumaImpuestos = "";
            }

            // Worked example: one line with Cantidad 2, PrecioUnitario 50 and PorcentajeDescuento
            // 10, plus one tax row of 11.7, gives Subtotal 100, TotalDescuentos 10, TotalImpuestos
            // 11.7 and Total 100 - 10 + 11.7 = 101.7, with TotalIVADevuelto 0. With returned tax,
            // Total is 90 and TotalIVADevuelto is 11.7. TotalImpuestos sums every row in
            // TImpuestosTem, whatever its Linea.
            var statement = await this.connection.QueryAsync<Totales>("select sum(a.Cantidad * a.PrecioUnitario) as 'Subtotal' " +
                                                                                 ",sum(((a.Cantidad * a.PrecioUnitario) * a.PorcentajeDescuento) / 100) as 'TotalDescuentos' " +
                                                                                 ", (select sum(b.MontoImpuesto) from [TImpuestosTem] b) as 'TotalImpuestos' " +
                                                                                 ",sum(((a.Cantidad * a.PrecioUnitario)) - (((a.Cantidad * a.PrecioUnitario) * a.PorcentajeDescuento) / 100)" + SumaImpuestos + ") as 'Total' " +
                                                                                 select0 +
                                                                                "from [TLineasTem] a", new object[] { });

            // An aggregate over TLineasTem always returns one row, so the result is never null.
            // With an empty cart, though, the sums come back NULL from SQLite.
            return (from a in statement.ToArray()
                    select new Totales
                    {
                        Subtotal = a.Subtotal,
                        TotalDescuentos = a.TotalDescuentos,
                        TotalImpuestos = a.TotalImpuestos,
                        Total = a.Total,
                        TotalIVADevuelto = a.TotalIVADevuelto
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo calcula los totales del recibo para enviarlos a la tabla TDocRecibos
        /// segun las lineas (productos) del carrito (tabla TLineasRecibosTem)
        /// </summary>
        /// <returns>El MontoAfectado, InteresesMoratorios,MontoTotal  los del recibo</returns>
        public async Task<TotalesRecibos> CalcularTotalesRecibos()
        {
            MainViewModel MVM = MainViewModel.GetInstance();

            // Receipt totals are plain sums over the receipt cart: MontoAfectado sums Monto,
            // InteresesMoratorios sums Interes and MontoTotal sums MontoTotal. Lines (100, 5, 105)
            // and (50, 0, 50) give 150, 5 and 155. Nothing is recomputed here, so each line must
            // already hold its own MontoTotal.
            var statement = await this.connection.QueryAsync<TotalesRecibos>("select sum(Monto) as 'MontoAfectado' " +
                                                                                 ", sum(Interes) as 'InteresesMoratorios' " +
                                                                                 ", sum(MontoTotal) as 'MontoTotal' " +
                                                                                "from [TLineasRecibosTem] a", new object[] { });

            return (from a in statement.ToArray()
                    select new TotalesRecibos
                    {
                        MontoAfectado = a.MontoAfectado,
                        InteresesMoratorios = a.InteresesMoratorios,
                        MontoTotal = a.MontoTotal
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo actualiza el registro de cliente en uso
        /// </summary>
        public async Task UpdateCliente(TClientes cliente)
        {
            // Only contact and identity fields are rewritten; codes, credit terms, zone and price
            // settings stay as stored. The row is found by CedulaCliente and Usuario, so a changed
            // cedula matches no row and nothing is updated.
            string command = "update [TClientes] set " +
                " NombreCliente = ?" +
                " ,TipoCedulaCliente = ?" +
                " ,ClienteExtranjero = ?" +
                " ,DireccionCliente = ?" +
                " ,TelefonoCliente = ?" +
                " ,CorreoElectronicoCliente = ?" +
                " where CedulaCliente = ? and Usuario = ? ";

            // Values are bound in the order of the SET list, followed by the two WHERE keys.
            // ClienteExtranjero is passed in its string form.
            await this.connection.QueryAsync<TClientes>(command, new object[] {
                cliente.NombreCliente,
                cliente.TipoCedulaCliente,
                cliente.ClienteExtranjero.ToString(),
                cliente.DireccionCliente,
                cliente.TelefonoCliente,
                cliente.CorreoElectronicoCliente,
                cliente.CedulaCliente,
                cliente.Usuario });
        }

        /// <summary>
        /// Este metodo actualiza el numero de linea del carrito (productos)
        /// </summary>
        public async Task UpdateLinea()
        {
            // Lines are read in ascending order and renumbered 1, 2, 3 and so on in that order.
            // Each move is applied to both TLineasTem and TImpuestosTem, so tax rows keep
            // following their line.
            var statementconsulta = await this.connection.QueryAsync<TLineasTem>("select * from [TLineasTem] ORDER BY Linea ASC", new object[] { });
            List<TLineasTem> lineas = (from a in statementconsulta.ToArray()
                                       select new TLineasTem
                                       {
                                           Linea = a.Linea
                                       }).ToList();
            int nuevalinea = 1;

            foreach (TLineasTem x in lineas)
            {
                //Actualiza las lineas 
                await this.connection.QueryAsync<TLineasTem>("update [TLineasTem] set Linea = '" + nuevalinea.ToString() + "'" +
                   " where Linea = '" + x.Linea.ToString() + "'", new object[] { });

                //Actualiza las lineas de los impuestos
                await this.connection.QueryAsync<TImpuestosTem>("update [TImpuestosTem] set Linea = '" + nuevalinea.ToString() + "'" +
                   " where Linea = '" + x.Linea.ToString() + "'", new object[] { });

                nuevalinea++;
            }
        }

        /// <summary>
        /// Este metodo actualiza el numero de linea del carrito (referencias)
        /// </summary>
        public async Task UpdateLineaRecibos()
        {
            var statementconsulta = await this.connection.QueryAsync<TLineasRecibosTem>("select * from [TLineasRecibosTem] ORDER BY Linea ASC", new object[] { });
            List<TLineasRecibosTem> lineas = (from a in statementconsulta.ToArray()
                                              select new TLineasRecibosTem
                                              {
                                                  Linea = a.Linea
                                              }).ToList();
            int nuevalinea = 1;

            // Receipt lines are renumbered the same way, 1, 2, 3 and so on, in ascending order. No
            // tax table has to move with them.
            foreach (TLineasRecibosTem x in lineas)
            {
                //Actualiza las lineas 
                await this.connection.QueryAsync<TLineasRecibosTem>("update [TLineasRecibosTem] set Linea = '" + nuevalinea.ToString() + "'" +
                   " where Linea = '" + x.Linea.ToString() + "'", new object[] { });

                nuevalinea++;
            }
        }

        /// <summary>
        /// Este método nos actualizar los impuestos que se requieran. segun las lineas (productos)
        /// del carrito (tabla TImpuestosTem)
        /// </summary>
        public async Task UpdateImpuesto(string Linea, string CodigoImpuesto, string MontoImpuesto)
        {
            // The new amount replaces the one stored for this line and tax code; it arrives as a
            // string and is bound as a parameter. A line and code pair with no row changes
            // nothing, and no row is created.
            await this.connection.QueryAsync<TImpuestosTem>("update [TImpuestosTem] set " +
                " MontoImpuesto = ?" +
                " where Linea = ? and CodigoImpuesto = ?", new object[] { MontoImpuesto, Linea, CodigoImpuesto });
        }

        /// <summary>
        /// Este método nos elimina registros de impuestos que se requieran. segun las lineas (productos)
        /// del carrito (tabla TImpuestosTem)
        /// </summary>
        public async Task DeleteImpuesto(string Linea)
        {
            // Every tax row of the line is removed, whatever its code. Rows are matched by Linea,
            // so this must run before UpdateLinea renumbers the remaining lines; afterwards the
            // same number may belong to a different line.
            await this.connection.QueryAsync<TImpuestosTem>("delete from [TImpuestosTem] where Linea = ? ", new object[] { Linea });
        }

        /// <summary>
        /// Este método inserta las lineas del carrito de productos en la tabla TLineas 
        /// </summary>
        public async Task InsertLineasDoc(string NumeroInterno)
        {
            // Cart lines become document lines by copying TLineasTem, with the document number
            // added as a bound constant column, so every cart line goes to this one document.
            // Existencia and PorcentajeDescuentoMax are not copied because they have no column in
            // the list. The cart itself is left in place, and a second call with the same number
            // copies it again.
            await this.connection.QueryAsync<TLineas>("insert into [TLineas] (NumeroInterno,Linea,CodigoArticulo,Cantidad,DetalleArticulo,EsServicio,PrecioUnitario,PorcentajeDescuento,PorcentajeImpuesto,MontoExoneracion,Subtotal,Descuento,Impuesto,Total,CodigoCatalogo,DescripcionCatalogo,PrecioOriginal) " +
                "select ? as 'NumeroInterno',Linea,CodigoArticulo,Cantidad,DetalleArticulo,EsServicio,PrecioUnitario,PorcentajeDescuento,PorcentajeImpuesto,MontoExoneracion,Subtotal,Descuento,Impuesto,Total,CodigoCatalogo,DescripcionCatalogo,PrecioOriginal from [TLineasTem]", new object[] { NumeroInterno });

            // Tax rows follow with the same NumeroInterno and their Linea unchanged. A document
            // line and its taxes therefore still pair up by NumeroInterno and Linea, which
            // ObtenerImpuestosLinea relies on.
            await this.connection.QueryAsync<TImpuestos>("insert into [TImpuestos] (NumeroInterno,Linea,CodigoImpuesto,PorcentajeImpuesto,MontoImpuesto) " +
               "select ? as 'NumeroInterno',Linea,CodigoImpuesto,PorcentajeImpuesto,MontoImpuesto from [TImpuestosTem]", new object[] { NumeroInterno });

            // References are copied last. The three inserts run one after another without a shared
            // transaction, so a failure partway leaves the earlier copies in place.
            await this.connection.QueryAsync<TReferencias>("insert into [TReferencias] (NumeroInterno,NumeroReferencia,TipoDocReferencia,FechaEmisionReferencia,CodigoReferencia,RazonReferencia) " +
               "select ? as 'NumeroInterno',NumeroReferencia,TipoDocReferencia,FechaEmisionReferencia,CodigoReferencia,RazonReferencia from [TReferenciasTem]", new object[] { NumeroInterno });
        }

        /// <summary>
        /// Este método inserta las lineas del documento a el carrito de la tabla TLineasTem 
        /// </summary>
        public async Task InsertLineasDocEditar(string NumeroInterno)
        {
            // Editing reverses InsertLineasDoc by copying a document's lines back into the cart
            // with their original Linea values. The cart is not emptied first, so it needs to be
            // empty beforehand, which DeleteAll("TLineasTem") does for lines and taxes; otherwise
            // old and copied rows can share numbers. References are not restored, and columns
            // outside the list, such as Existencia, keep their defaults.
            await this.connection.QueryAsync<TLineasTem>("insert into [TLineasTem] (Linea,CodigoArticulo,Cantidad,DetalleArticulo,EsServicio,PrecioUnitario,PorcentajeDescuento,PorcentajeImpuesto,MontoExoneracion,Subtotal,Descuento,Impuesto,Total,CodigoCatalogo,DescripcionCatalogo,PrecioOriginal) " +
                "select Linea,CodigoArticulo,Cantidad,DetalleArticulo,EsServicio,PrecioUnitario,PorcentajeDescuento,PorcentajeImpuesto,MontoExoneracion,Subtotal,Descuento,Impuesto,Total,CodigoCatalogo,DescripcionCatalogo,PrecioOriginal from [TLineas]" +
                " WHERE NumeroInterno = ?", new object[] { NumeroInterno });

            // Tax rows come back keyed by the same Linea values, restoring the link that
            // CalcularTotales and ObtenerImpuesto use.
            await this.connection.QueryAsync<TImpuestosTem>("insert into [TImpuestosTem] (Linea,CodigoImpuesto,PorcentajeImpuesto,MontoImpuesto) " +
               "select Linea,CodigoImpuesto,PorcentajeImpuesto,MontoImpuesto from [TImpuestos]" +
               " WHERE NumeroInterno = ?", new object[] { NumeroInterno });
        }

        /// <summary>
        /// Este método inserta las lineas del carrito de productos en la tabla TLineasPedidos
        /// </summary>
        public async Task InsertLineasPedidos(string NumeroConsecutivo)
        {
            // Order lines flatten each line's tax rows into two fixed slots. The row with code
            // '01' fills the Venta percentage and amount, the row with code '07' fills the Otro
            // ones, and a line without that code gets 0. A line with only a '01' row at 13 percent
            // and amount 13 gets 13, 13, 0 and 0. Tax rows with any other code are not carried
            // into the order.
            await this.connection.QueryAsync<TLineasPedidos>("insert into [TLineasPedidos] (NumeroConsecutivo,Linea,CodigoArticulo,Cantidad,PrecioUnitario,SubTotal,PorcentajeDescuento,MontoDescuento,PorcentajeImpuestoVenta,MontoImpuestoVenta,PorcentajeImpuestoOtro,MontoImpuestoOtro,TotalLinea,DetalleArticulo) " +
                "select ? as 'NumeroConsecutivo'" +
                ",a.Linea " +
                ",a.CodigoArticulo " +
                ",a.Cantidad " +
                ",a.PrecioUnitario " +
                ",a.Subtotal as 'SubTotal' " +
                ",a.PorcentajeDescuento " +
                ",a.Descuento as 'MontoDescuento' " +
                ",ifnull((select b.PorcentajeImpuesto from [TImpuestosTem] b where b.Linea = a.Linea and b.CodigoImpuesto = '01'),0) as 'PorcentajeImpuestoVenta' " +
                ",ifnull((select c.MontoImpuesto from [TImpuestosTem] c where c.Linea = a.Linea and c.CodigoImpuesto = '01'),0) as 'MontoImpuestoVenta' " +
                ",ifnull((select d.PorcentajeImpuesto from [TImpuestosTem] d where d.Linea = a.Linea and d.CodigoImpuesto = '07'),0) as 'PorcentajeImpuestoOtro' " +
                ",ifnull((select e.MontoImpuesto from [TImpuestosTem] e where e.Linea = a.Linea and e.CodigoImpuesto = '07'),0) as 'MontoImpuestoOtro' " +
                ",a.Total as 'TotalLinea' " +
                ",a.DetalleArticulo from [TLineasTem] a", new object[] { NumeroConsecutivo });
        }

        /// <summary>
        /// Este método inserta las lineas del carrito de recibos en la tabla TLineasRecibos
        /// </summary>
        public async Task InsertLineasRecibos(string NumeroInterno)
        {
            // Receipt lines are copied unchanged from the receipt cart, each stamped with the
            // receipt number. As with the other copies, the cart is left in place, and a second
            // call duplicates the lines.
            await this.connection.QueryAsync<TLineasRecibos>("insert into [TLineasRecibos] (NumeroInterno,Linea,NumeroReferencia,TipoMovimiento,DescripMovimiento,SaldoAnterior,Monto,SaldoActual,Interes,MontoTotal,FechaEmision,FechaVence,FechaCalculaInt,PorcentajeInteres,Clave,NumeroConsecutivo) " +
                "select ? as 'NumeroInterno'" +
                ",Linea " +
                ",NumeroReferencia " +
                ",TipoMovimiento " +
                ",DescripMovimiento " +
                ",SaldoAnterior " +
                ",Monto " +
                ",SaldoActual " +
                ",Interes " +
                ",MontoTotal " +
                ",FechaEmision " +
                ",FechaVence " +
                ",FechaCalculaInt " +
                ",PorcentajeInteres " +
                ",Clave " +
                ",NumeroConsecutivo from [TLineasRecibosTem]", new object[] { NumeroInterno });
        }



        // ------------ tablas en uso para la grid carrito productos ---------------

        /// <summary>
        /// Metodo para obtener los datos de la tabla usada en la venta de productos de forma temporal
        /// </summary>
        public async Task<bool> ExisteLineaArticulo(string CodigoArticulo)
        {
            bool result = false;

            // Only whether a cart line exists for the article matters. The loop stops at the first
            // row, so the answer is true when the list is non-empty and false otherwise. The check
            // covers the whole cart, with no user filter.
            var statement = await this.connection.QueryAsync<TLineasTem>("select * from [TLineasTem] where CodigoArticulo = ?", new object[] { CodigoArticulo });
            List<TLineasTem> lineas = (from a in statement.ToArray()
                                       select new TLineasTem
                                       {
                                           Linea = a.Linea
                                       }).ToList();

            foreach (TLineasTem x in lineas)
            {
                result = true;
                break;
            }

            return result;
        }


        /// <summary>
        /// Metodo para obtener si existe el número de linea del artículo
        /// </summary>
        public async Task<bool> ExisteNumLinea(string Linea)
        {
            bool result = false;

            // The same existence check, this time by Linea, bound as the given string.
            var statement = await this.connection.QueryAsync<TLineasTem>("select * from [TLineasTem] where Linea = ?", new object[] { Linea });
            List<TLineasTem> lineas = (from a in statement.ToArray()
                                       select new TLineasTem
                                       {
                                           Linea = a.Linea
                                       }).ToList();

            foreach (TLineasTem x in lineas)
            {
                result = true;
                break;
            }

            return result;
        }

        /// <summary>
        /// Metodo para obtener si existe el número de referencia
        /// </summary>
        public async Task<bool> ExisteReferencia(string NumeroReferencia)
        {
            bool result = false;

            // The same existence check on the reference cart, by NumeroReferencia.
            var statement = await this.connection.QueryAsync<TReferenciasTem>("select * from [TReferenciasTem] where NumeroReferencia = ?", new object[] { NumeroReferencia });
            List<TReferenciasTem> referencias = (from a in statement.ToArray()
                                                 select new TReferenciasTem
                                                 {
                                                     NumeroReferencia = a.NumeroReferencia
                                                 }).ToList();

            foreach (TReferenciasTem x in referencias)
            {
                result = true;
                break;
            }

            return result;
        }



        /// <summary>
        /// Este metodo nos regresa si existe un cliente determinado por cedula
        /// </summary>
        /// <returns>si o no existe el cliente </returns>
        public async Task<bool> ExisteCliente(string CedulaCliente)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            bool result = false;

            // Checks whether the session user has a client with this cedula. A cedula stored only
            // under another user counts as absent.
            var statement = await this.connection.QueryAsync<TClientes>("select * from [TClientes] where CedulaCliente = ? and Usuario = ?", new object[] { CedulaCliente, Usuario });
            List<TClientes> clientes = (from a in statement.ToArray()
                                        select new TClientes
                                        {
                                            CedulaCliente = a.CedulaCliente
                                        }).ToList();

            foreach (TClientes x in clientes)
            {
                result = true;
                break;
            }

            return result;
        }


        /// <summary>
        /// Este metodo nos regresa si existe un producto determinado por codigo
        /// </summary>
        /// <returns>si o no existe el producto </returns>
        public async Task<bool> ExisteProducto(string CodigoArticulo)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            bool result = false;

            // The same per-user existence check, for an article code in TProductos; prices in
            // TPrecios are not consulted.
            var statement = await this.connection.QueryAsync<TProductos>("select * from [TProductos] where CodigoArticulo = ? and Usuario = ?", new object[] { CodigoArticulo, Usuario });
            List<TProductos> productos = (from a in statement.ToArray()
                                          select new TProductos
                                          {
                                              CodigoArticulo = a.CodigoArticulo
                                          }).ToList();

            foreach (TProductos x in productos)
            {
                result = true;
                break;
            }

            return result;
        }

        /// <summary>
        /// Este metodo nos regresa si existe una Factura / Tiquete / Nota de Debito o credito que 
        /// contenga la clave numerica proporcionada por parametros
        /// </summary>
        /// <returns>si o no existe la Factura </returns>
        public async Task<bool> ExisteDocumentoXClaveNumerica(string ClaveNumerica, string NumeroInterno)
        {
            bool result = false;

            // A document counts as existing when either its ClaveNumerica or its NumeroInterno
            // matches, across all users. A match on either value alone is enough for true.
            var statement = await this.connection.QueryAsync<TDocumentos>("select * from [TDocumentos] where ClaveNumerica = ? OR NumeroInterno = ? ", new object[] { ClaveNumerica, NumeroInterno });
            List<TDocumentos> documentos = (from a in statement.ToArray()
                                            select new TDocumentos
                                            {
                                                ClaveNumerica = a.ClaveNumerica
                                            }).ToList();

            foreach (TDocumentos x in documentos)
            {
                result = true;
                break;
            }

            return result;
        }

        /// <summary>
        /// Este metodo nos regresa los documentos electrónicos de acuerdo al filtro estipulado en los parametros
        /// </summary>
        /// <returns>Lista de Facturas/ReciosP/Notas de Debito - Credito </returns>
        public async Task<List<TDocumentos>> ObtenerDocumentos(string enviados, string orden, string _TipoDocumento)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Parameters start with the user name and gain the Enviado value only when that filter
            // is added, which keeps them aligned with the ? marks.
            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            string SQL = "select * from [TDocumentos] where Usuario = ? ";

            // Only "1" and "0" filter on Enviado; any other value, including an empty string,
            // lists documents in both states. enviados must not be null, since Equals is called on
            // it, and the same holds for _TipoDocumento below.
            if (enviados.Equals("1") || enviados.Equals("0"))
            {
                SQL += " and Enviado = ? ";
                parametros.Add(enviados);
            }

            // "Factura" lists everything except type 'PR', "Proforma" lists only 'PR', and any
            // other text lists both.
            if (_TipoDocumento.Equals("Factura"))
            {
                SQL += " and TipoDocumento != 'PR' ";
            }
            else if (_TipoDocumento.Equals("Proforma"))
            {
                SQL += " and TipoDocumento = 'PR' ";
            }

            // The direction passes through OrdenSeguro, so only asc, desc or nothing reaches the
            // SQL. With nothing, SQLite sorts ascending.
            SQL += " order by FechaDocumento " + OrdenSeguro(orden);

            var statement = await this.connection.QueryAsync<TDocumentos>(SQL, parametros.ToArray());
            return (from a in statement.ToArray()
                    select new TDocumentos
                    {
                        // ClaveAcceso is filled from the signed-in user rather than from the
                        // stored row, and this line reads MVM._Usuario directly. ObtenerDocumento,
                        // by contrast, returns the row's own value.
                        NumeroInterno = a.NumeroInterno,
                        ClaveAcceso = MVM._Usuario.ClaveAcceso,
                        CedulaEmisor = a.CedulaEmisor,
                        TipoDocumento = a.TipoDocumento,
                        FechaDocumento = a.FechaDocumento,
                        EsContingencia = a.EsContingencia,
                        NombreCliente = a.NombreCliente,
                        CedulaCliente = a.CedulaCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        ClienteExtranjero = a.ClienteExtranjero,
                        ProvinciaCliente = a.ProvinciaCliente,
                        CantonCliente = a.CantonCliente,
                        DistritoCliente = a.DistritoCliente,
                        BarrioCliente = a.BarrioCliente,
                        DireccionCliente = a.DireccionCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CodigoPaisCliente = a.CodigoPaisCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente,
                        CondicionVenta = a.CondicionVenta,
                        PlazoCredito = a.PlazoCredito,
                        MedioPago = a.MedioPago,
                        MedioPago2 = a.MedioPago2,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Observacion = a.Observacion,
                        Sucursal = a.Sucursal,
                        Terminal = a.Terminal,
                        Adicional1 = a.Adicional1,
                        Adicional2 = a.Adicional2,
                        Adicional3 = a.Adicional3,
                        Adicional4 = a.Adicional4,
                        Adicional5 = a.Adicional5,
                        Adicional6 = a.Adicional6,
                        Adicional7 = a.Adicional7,
                        Adicional8 = a.Adicional8,
                        Adicional9 = a.Adicional9,
                        Adicional10 = a.Adicional10,
                        PdfAdicionalBase64 = a.PdfAdicionalBase64,
                        Enviado = a.Enviado,
                        ClaveNumerica = a.ClaveNumerica,
                        Usuario = a.Usuario,
                        Subtotal = a.Subtotal,
                        Descuentos = a.Descuentos,
                        Impuestos = a.Impuestos,
                        Total = a.Total,
                        TipoDocExoneracion = a.TipoDocExoneracion,
                        NumeroDocExoneracion = a.NumeroDocExoneracion,
                        NombreInstExoneracion = a.NombreInstExoneracion,
                        FechaEmisionExoneracion = a.FechaEmisionExoneracion,
                        PorcentajeExoneracion = a.PorcentajeExoneracion,
                        CopiaCorreoElectronicoCliente = a.CopiaCorreoElectronicoCliente,
                        CodigoActividad = a.CodigoActividad,
                        TotalIVADevuelto = a.TotalIVADevuelto,
                        CodigoCliente = a.CodigoCliente,
                        LimiteCredito = a.LimiteCredito,
                        PlazoCreditoCliente = a.PlazoCreditoCliente,
                        CodigoTipoPrecio = a.CodigoTipoPrecio,
                        Editar = a.Editar
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los documentos de pedidos de acuerdo al filtro estipulado en los parametros
        /// </summary>
        /// <returns>Lista de Facturas/ReciosP/Notas de Debito - Credito </returns>
        public async Task<List<TDocumentos>> ObtenerDocumentosPedidos(string TipoDocumento, string enviados)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            // Orders are read from TPedidos but returned as TDocumentos, the same type
            // ObtenerDocumentos returns.
            string SQL = ("select * from [TPedidos] where Usuario = ? ");

            if (enviados.Equals("1") || enviados.Equals("0"))
            {
                SQL += " and Enviado = ? ";
                parametros.Add(enviados);
            }

            // A non-empty TipoDocumento narrows the list to that type; null or empty keeps every
            // type.
            if (!string.IsNullOrEmpty(TipoDocumento))
            {
                SQL += " and TipoDocumento = ? ";
                parametros.Add(TipoDocumento);
            }

            // Orders are always listed newest first; this method takes no orden argument.
            SQL += " order by FechaEmision desc";

            var statement = await this.connection.QueryAsync<TPedidos>(SQL, parametros.ToArray());
            // Field names are remapped into TDocumentos. NumeroConsecutivo becomes NumeroInterno,
            // FechaEmision becomes FechaDocumento, SubTotal becomes Subtotal, and the client code
            // goes into CedulaCliente. Fields with no order counterpart keep their defaults.
            return (from a in statement.ToArray()
                    select new TDocumentos
                    {
                        NumeroInterno = a.NumeroConsecutivo,
                        TipoDocumento = a.TipoDocumento,
                        FechaDocumento = a.FechaEmision,
                        NombreCliente = a.NombreCliente,
                        CedulaCliente = a.CodigoCliente,
                        CondicionVenta = a.CondicionVenta,
                        PlazoCredito = a.PlazoCredito,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Observacion = a.Observacion,
                        Enviado = a.Enviado,
                        ClaveNumerica = a.ClaveNumerica,
                        Usuario = a.Usuario,
                        Subtotal = a.SubTotal,
                        Descuentos = a.Descuentos,
                        Impuestos = a.Impuestos,
                        Total = a.Total
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los documentos de recibos de acuerdo al filtro estipulado en los parametros
        /// </summary>
        /// <returns>Lista de Facturas/ReciosP/Notas de Debito - Credito </returns>
        public async Task<List<TDocumentos>> ObtenerDocumentosRecibos(string enviados)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            // Receipts are read per user, with the same "1"/"0" Enviado filter and a fixed
            // newest-first order.
            string SQL = ("select * from [TDocRecibos] where Usuario = ? ");

            if (enviados.Equals("1") || enviados.Equals("0"))
            {
                SQL += " and Enviado = ? ";
                parametros.Add(enviados);
            }

            SQL += " order by FechaEmision desc";

            var statement = await this.connection.QueryAsync<TDocRecibos>(SQL, parametros.ToArray());
            // Receipts map into TDocumentos the way orders do, with CodigoCliente in
            // CedulaCliente. CondicionVenta and PlazoCredito are set to empty strings, and
            // Subtotal, Descuentos and Impuestos to 0, so Total is the only amount.
            return (from a in statement.ToArray()
                    select new TDocumentos
                    {
                        NumeroInterno = a.NumeroInterno,
                        TipoDocumento = a.TipoDocumento,
                        FechaDocumento = a.FechaEmision,
                        NombreCliente = a.NombreCliente,
                        CedulaCliente = a.CodigoCliente,
                        CondicionVenta = "",
                        PlazoCredito = "",
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Observacion = a.Observacion,
                        Enviado = a.Enviado,
                        ClaveNumerica = a.ClaveNumerica,
                        Usuario = a.Usuario,
                        Subtotal = 0,
                        Descuentos = 0,
                        Impuestos = 0,
                        Total = a.Total
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa un documento de la base de datos con base en el NumeroInterno (ID)
        /// </summary>
        /// <returns> documento seleccionado </returns>
        public async Task<TDocumentos> ObtenerDocumento(string NumeroInterno)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // The document is looked up by NumeroInterno within the session user; a number stored
            // under another user gives null.
            string SQL = "select * from [TDocumentos] where Usuario = ? and NumeroInterno = ? ";

            var statement = await this.connection.QueryAsync<TDocumentos>(SQL, new object[] { Usuario, NumeroInterno });
            return (from a in statement.ToArray()
                    select new TDocumentos
                    {
                        NumeroInterno = a.NumeroInterno,
                        ClaveAcceso = a.ClaveAcceso,
                        CedulaEmisor = a.CedulaEmisor,
                        TipoDocumento = a.TipoDocumento,
                        FechaDocumento = a.FechaDocumento,
                        EsContingencia = a.EsContingencia,
                        NombreCliente = a.NombreCliente,
                        CedulaCliente = a.CedulaCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        ClienteExtranjero = a.ClienteExtranjero,
                        ProvinciaCliente = a.ProvinciaCliente,
                        CantonCliente = a.CantonCliente,
                        DistritoCliente = a.DistritoCliente,
                        BarrioCliente = a.BarrioCliente,
                        DireccionCliente = a.DireccionCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CodigoPaisCliente = a.CodigoPaisCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente,
                        CondicionVenta = a.CondicionVenta,
                        PlazoCredito = a.PlazoCredito,
                        MedioPago = a.MedioPago,
                        MedioPago2 = a.MedioPago2,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Observacion = a.Observacion,
                        Sucursal = a.Sucursal,
                        Terminal = a.Terminal,
                        Adicional1 = a.Adicional1,
                        Adicional2 = a.Adicional2,
                        Adicional3 = a.Adicional3,
                        Adicional4 = a.Adicional4,
                        Adicional5 = a.Adicional5,
                        Adicional6 = a.Adicional6,
                        Adicional7 = a.Adicional7,
                        Adicional8 = a.Adicional8,
                        Adicional9 = a.Adicional9,
                        Adicional10 = a.Adicional10,
                        PdfAdicionalBase64 = a.PdfAdicionalBase64,
                        Enviado = a.Enviado,
                        ClaveNumerica = a.ClaveNumerica,
                        Usuario = a.Usuario,
                        Subtotal = a.Subtotal,
                        Descuentos = a.Descuentos,
                        Impuestos = a.Impuestos,
                        Total = a.Total,
                        TipoDocExoneracion = a.TipoDocExoneracion,
                        NumeroDocExoneracion = a.NumeroDocExoneracion,
                        NombreInstExoneracion = a.NombreInstExoneracion,
                        FechaEmisionExoneracion = a.FechaEmisionExoneracion,
                        PorcentajeExoneracion = a.PorcentajeExoneracion,
                        CopiaCorreoElectronicoCliente = a.CopiaCorreoElectronicoCliente,
                        CodigoActividad = a.CodigoActividad,
                        TotalIVADevuelto = a.TotalIVADevuelto,
                        CodigoCliente = a.CodigoCliente,
                        LimiteCredito = a.LimiteCredito,
                        PlazoCreditoCliente = a.PlazoCreditoCliente,
                        CodigoTipoPrecio = a.CodigoTipoPrecio,
                        Editar = a.Editar
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo nos regresa las lineas de un documento por medio de NumeroInterno (ID)
        /// </summary>
        /// <returns> Listado de lineas </returns>
        public async Task<List<TLineas>> ObtenerLineas(string NumeroInterno)
        {
            // Document lines are read by NumeroInterno alone, with no ORDER BY, so callers that
            // need line order must sort by Linea.
            var statement = await this.connection.QueryAsync<TLineas>("select * from [TLineas] where NumeroInterno = ?", new object[] { NumeroInterno });
            return (from a in statement.ToArray()
                    select new TLineas
                    {
                        NumeroInterno = a.NumeroInterno,
                        Linea = a.Linea,
                        CodigoArticulo = a.CodigoArticulo,
                        Cantidad = a.Cantidad,
                        DetalleArticulo = a.DetalleArticulo,
                        EsServicio = a.EsServicio,
                        PrecioUnitario = a.PrecioUnitario,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        PorcentajeImpuesto = a.PorcentajeImpuesto,
                        MontoExoneracion = a.MontoExoneracion,
                        Subtotal = a.Subtotal,
                        Descuento = a.Descuento,
                        Impuesto = a.Impuesto,
                        Total = a.Total,
                        CodigoCatalogo = a.CodigoCatalogo,
                        DescripcionCatalogo = a.DescripcionCatalogo,
                        PrecioOriginal = a.PrecioOriginal
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa las lineas de un documento por medio de NumeroConsecutivo (ID)
        /// </summary>
        /// <returns> Listado de lineas </returns>
        public async Task<List<TLineas>> ObtenerLineasDocumentosPedidos(string NumeroConsecutivo)
        {
            // Order lines are read from TLineasPedidos and returned as TLineas, the type
            // ObtenerLineas returns.
            var statement = await this.connection.QueryAsync<TLineasPedidos>("select * from [TLineasPedidos] where NumeroConsecutivo = ?", new object[] { NumeroConsecutivo });
            return (from a in statement.ToArray()
                    select new TLineas
                    {
                        // Only the Venta tax is kept: PorcentajeImpuestoVenta and
                        // MontoImpuestoVenta fill PorcentajeImpuesto and Impuesto, and the Otro
                        // tax columns are not carried. NumeroConsecutivo goes into NumeroInterno.
                        NumeroInterno = a.NumeroConsecutivo,
                        Linea = a.Linea,
                        CodigoArticulo = a.CodigoArticulo,
                        Cantidad = a.Cantidad,
                        DetalleArticulo = a.DetalleArticulo,
                        PrecioUnitario = a.PrecioUnitario,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        PorcentajeImpuesto = a.PorcentajeImpuestoVenta,
                        Subtotal = a.SubTotal,
                        Descuento = a.MontoDescuento,
                        Impuesto = a.MontoImpuestoVenta,
                        Total = a.TotalLinea
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa los datos de kos pesudo pedidos de acuerdo al filtro estipulado en los parametros
        /// </summary>
        /// <returns>Lista de Facturas/ReciosP/Notas de Debito - Credito </returns>
        public async Task<List<TPedidos>> ObtenerPedidos(string enviados, string orden)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            // Orders for the session user, with the Enviado filter used in ObtenerDocumentos.
            string SQL = "select * from [TPedidos] where Usuario = ? ";

            if (enviados.Equals("1") || enviados.Equals("0"))
            {
                SQL += " and Enviado = ? ";
                parametros.Add(enviados);
            }

            // As in ObtenerDocumentos, OrdenSeguro reduces the direction to asc, desc or nothing
            // before it enters the SQL.
            SQL += " order by FechaEmision " + OrdenSeguro(orden);

            var statement = await this.connection.QueryAsync<TPedidos>(SQL, parametros.ToArray());
            return (from a in statement.ToArray()
                    select new TPedidos
                    {
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        FechaEmision = a.FechaEmision,
                        CodigoCliente = a.CodigoCliente,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        CondicionVenta = a.CondicionVenta,
                        PlazoCredito = a.PlazoCredito,
                        SubTotal = a.SubTotal,
                        Descuentos = a.Descuentos,
                        Impuestos = a.Impuestos,
                        Total = a.Total,
                        Observacion = a.Observacion,
                        Usuario = a.Usuario,
                        Enviado = a.Enviado,
                        NombreCliente = a.NombreCliente,
                        TipoDocumento = a.TipoDocumento,
                        ClaveNumerica = a.ClaveNumerica,
                        Latitud = a.Latitud,
                        Longitud = a.Longitud,
                        PlazoCreditoCliente = a.PlazoCreditoCliente
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa un documento de pedido de la base de datos con base en el NumeroInterno (ID)
        /// </summary>
        /// <returns> documento seleccionado </returns>
        public async Task<TPedidos> ObtenerPedido(string NumeroConsecutivo)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Looks up a single order by number within the session user; the result is null when
            // none matches.
            string SQL = "select * from [TPedidos] where Usuario = ? and NumeroConsecutivo = ? ";

            var statement = await this.connection.QueryAsync<TPedidos>(SQL, new object[] { Usuario, NumeroConsecutivo });
            return (from a in statement.ToArray()
                    select new TPedidos
                    {
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        FechaEmision = a.FechaEmision,
                        CodigoCliente = a.CodigoCliente,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        CondicionVenta = a.CondicionVenta,
                        PlazoCredito = a.PlazoCredito,
                        SubTotal = a.SubTotal,
                        Descuentos = a.Descuentos,
                        Impuestos = a.Impuestos,
                        Total = a.Total,
                        Observacion = a.Observacion,
                        Usuario = a.Usuario,
                        Enviado = a.Enviado,
                        NombreCliente = a.NombreCliente,
                        TipoDocumento = a.TipoDocumento,
                        ClaveNumerica = a.ClaveNumerica,
                        Latitud = a.Latitud,
                        Longitud = a.Longitud,
                        PlazoCreditoCliente = a.PlazoCreditoCliente
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo nos regresa las lineas de un pedido por medio de NumeroConsecutivo (ID)
        /// </summary>
        /// <returns> Listado de lineas </returns>
        public async Task<List<TLineasPedidos>> ObtenerLineasPedidos(string NumeroConsecutivo)
        {
            // Returns every line of an order with its original column names and both tax slots, in
            // storage order.
            var statement = await this.connection.QueryAsync<TLineasPedidos>("select * from [TLineasPedidos] where NumeroConsecutivo = ?", new object[] { NumeroConsecutivo });
            return (from a in statement.ToArray()
                    select new TLineasPedidos
                    {
                        NumeroConsecutivo = a.NumeroConsecutivo,
                        Linea = a.Linea,
                        CodigoArticulo = a.CodigoArticulo,
                        Cantidad = a.Cantidad,
                        PrecioUnitario = a.PrecioUnitario,
                        SubTotal = a.SubTotal,
                        PorcentajeDescuento = a.PorcentajeDescuento,
                        MontoDescuento = a.MontoDescuento,
                        PorcentajeImpuestoVenta = a.PorcentajeImpuestoVenta,
                        MontoImpuestoVenta = a.MontoImpuestoVenta,
                        PorcentajeImpuestoOtro = a.PorcentajeImpuestoOtro,
                        MontoImpuestoOtro = a.MontoImpuestoOtro,
                        TotalLinea = a.TotalLinea,
                        DetalleArticulo = a.DetalleArticulo
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa un documento de recibo de la base de datos con base en el NumeroInterno (ID)
        /// </summary>
        /// <returns> documento seleccionado </returns>
        public async Task<TDocRecibos> ObtenerRecibo(string NumeroInterno)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // Looks up a single receipt by NumeroInterno within the session user, or returns null.
            // Unlike ObtenerDocumentosRecibos, it returns a TDocRecibos that keeps Monto, Interes,
            // MedioPago and the client contact fields.
            string SQL = "select * from [TDocRecibos] where Usuario = ? and NumeroInterno = ? ";

            var statement = await this.connection.QueryAsync<TDocRecibos>(SQL, new object[] { Usuario, NumeroInterno });
            return (from a in statement.ToArray()
                    select new TDocRecibos
                    {
                        NumeroInterno = a.NumeroInterno,
                        FechaEmision = a.FechaEmision,
                        CodigoCliente = a.CodigoCliente,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Monto = a.Monto,
                        Interes = a.Interes,
                        Total = a.Total,
                        MedioPago = a.MedioPago,
                        Observacion = a.Observacion,
                        Usuario = a.Usuario,
                        Enviado = a.Enviado,
                        NombreCliente = a.NombreCliente,
                        TipoDocumento = a.TipoDocumento,
                        ClaveNumerica = a.ClaveNumerica,
                        CedulaCliente = a.CedulaCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente
                    }).ToList().FirstOrDefault();
        }

        /// <summary>
        /// Este metodo nos regresa los datos de kos recibos de acuerdo al filtro estipulado en los parametros
        /// </summary>
        /// <returns>Lista de Facturas/Recibos </returns>
        public async Task<List<TDocRecibos>> ObtenerRecibos(string enviados, string orden)
        {
            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            List<object> parametros = new List<object>();
            parametros.Add(Usuario);

            // Lists receipts with the Enviado filter and the OrdenSeguro direction, returned as
            // full TDocRecibos copies.
            string SQL = "select * from [TDocRecibos] where Usuario = ? ";

            if (enviados.Equals("1") || enviados.Equals("0"))
            {
                SQL += " and Enviado = ? ";
                parametros.Add(enviados);
            }

            SQL += " order by FechaEmision " + OrdenSeguro(orden);

            var statement = await this.connection.QueryAsync<TDocRecibos>(SQL, parametros.ToArray());
            return (from a in statement.ToArray()
                    select new TDocRecibos
                    {
                        NumeroInterno = a.NumeroInterno,
                        FechaEmision = a.FechaEmision,
                        CodigoCliente = a.CodigoCliente,
                        CodigoMoneda = a.CodigoMoneda,
                        TipoCambio = a.TipoCambio,
                        Monto = a.Monto,
                        Interes = a.Interes,
                        Total = a.Total,
                        MedioPago = a.MedioPago,
                        Observacion = a.Observacion,
                        Usuario = a.Usuario,
                        Enviado = a.Enviado,
                        NombreCliente = a.NombreCliente,
                        TipoDocumento = a.TipoDocumento,
                        ClaveNumerica = a.ClaveNumerica,
                        CedulaCliente = a.CedulaCliente,
                        TipoCedulaCliente = a.TipoCedulaCliente,
                        TelefonoCliente = a.TelefonoCliente,
                        CorreoElectronicoCliente = a.CorreoElectronicoCliente
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa las lineas de un recibo por medio de NumeroInterno (ID)
        /// </summary>
        /// <returns> Listado de lineas </returns>
        public async Task<List<TLineasRecibos>> ObtenerLineasRecibos(string NumeroInterno)
        {
            // Reads a receipt's lines by receipt number, as InsertLineasRecibos wrote them.
            var statement = await this.connection.QueryAsync<TLineasRecibos>("select * from [TLineasRecibos] where NumeroInterno = ?", new object[] { NumeroInterno });
            return (from a in statement.ToArray()
                    select new TLineasRecibos
                    {
                        NumeroInterno = a.NumeroInterno,
                        Linea = a.Linea,
                        NumeroReferencia = a.NumeroReferencia,
                        TipoMovimiento = a.TipoMovimiento,
                        DescripMovimiento = a.DescripMovimiento,
                        SaldoAnterior = a.SaldoAnterior,
                        Monto = a.Monto,
                        SaldoActual = a.SaldoActual,
                        Interes = a.Interes,
                        MontoTotal = a.MontoTotal,
                        FechaEmision = a.FechaEmision,
                        FechaVence = a.FechaVence,
                        FechaCalculaInt = a.FechaCalculaInt,
                        PorcentajeInteres = a.PorcentajeInteres,
                        Clave = a.Clave,
                        NumeroConsecutivo = a.NumeroConsecutivo
                    }).ToList();
        }

        /// <summary>
        /// Este metodo nos regresa las referencias de un documento por medio de NumeroInterno (ID)
        /// </summary>
        /// <returns> Listado de referencias </returns>
        public async Task<List<TReferencias>> ObtenerReferencias(string NumeroInterno)
        {
            // Reads the references stored for a document by InsertLineasDoc.
            var statement = await this.connection.QueryAsync<TReferencias>("select * from [TReferencias] where NumeroInterno = ?", new object[] { NumeroInterno });
            return (from a in statement.ToArray()
                    select new TReferencias
                    {
                        NumeroInterno = a.NumeroInterno,
                        NumeroReferencia = a.NumeroReferencia,
                        TipoDocReferencia = a.TipoDocReferencia,
                        FechaEmisionReferencia = a.FechaEmisionReferencia,
                        CodigoReferencia = a.CodigoReferencia,
                        RazonReferencia = a.RazonReferencia
                    }).ToList();
        }

        /// <summary>
        /// Este método nos regresa los impuestos de una determinada linea o producto de un documento electrónico en específico
        /// </summary>
        /// <returns>Listado de impuestos</returns>
        public async Task<List<TImpuestos>> ObtenerImpuestosLinea(string NumeroInterno, string Linea)
        {
            // Reads the taxes of one document line, keyed by NumeroInterno and Linea together; a
            // line can have several, one per code.
            var statement = await this.connection.QueryAsync<TImpuestos>("select * from [TImpuestos] where NumeroInterno = ? and Linea = ?", new object[] { NumeroInterno, Linea });
            return (from a in statement.ToArray()
                    select new TImpuestos
                    {
                        NumeroInterno = a.NumeroInterno,
                        Linea = a.Linea,
                        CodigoImpuesto = a.CodigoImpuesto,
                        PorcentajeImpuesto = a.PorcentajeImpuesto,
                        MontoImpuesto = a.MontoImpuesto
                    }).ToList();
        }

        /// <summary>
        /// Este método nos actualiza un dato especifico de un determinado documento
        /// </summary>
        public async Task UpdateTDocumentos(string NumeroInterno, string columna, string dato)
        {
            // The column name comes from the caller and is quoted by ColumnaSegura, while the
            // value is bound. The update is keyed by NumeroInterno only, across all users. A name
            // that is not a TDocumentos column makes SQLite raise an error.
            await this.connection.QueryAsync<TDocumentos>("update [TDocumentos] set " + ColumnaSegura(columna) + " = ? where NumeroInterno = ?", new object[] { dato, NumeroInterno });
        }

        /// <summary>
        /// Este método nos elimina un documento y toda la información que contenga sobre ese determinado documento
        /// </summary>
        public async Task DeleteTDocumentos(string NumeroInterno)
        {
            // The header row and its lines, taxes and references are each removed by NumeroInterno
            // in separate statements. A number with no rows removes nothing and raises no error.
            await this.connection.QueryAsync<TDocumentos>("delete from [TDocumentos] where NumeroInterno = ? ", new object[] { NumeroInterno });
            await this.connection.QueryAsync<TLineas>("delete from [TLineas] where NumeroInterno = ? ", new object[] { NumeroInterno });
            await this.connection.QueryAsync<TImpuestos>("delete from [TImpuestos] where NumeroInterno = ? ", new object[] { NumeroInterno });
            await this.connection.QueryAsync<TReferencias>("delete from [TReferencias] where NumeroInterno = ? ", new object[] { NumeroInterno });
        }

        /// <summary>
        /// Este método nos actualiza un dato especifico de un determinado pedido
        /// </summary>
        public async Task UpdateTPedidos(string NumeroConsecutivo, string columna, string dato)
        {
            // The same single-column update for orders, keyed by NumeroConsecutivo, with the
            // column name quoted by ColumnaSegura.
            await this.connection.QueryAsync<TPedidos>("update [TPedidos] set " + ColumnaSegura(columna) + " = ? where NumeroConsecutivo = ?", new object[] { dato, NumeroConsecutivo });
        }

        /// <summary>
        /// Este método nos elimina un documento y toda la información que contenga sobre ese determinado documento
        /// </summary>
        public async Task DeleteTPedidos(string NumeroConsecutivo)
        {
            // An order is removed together with its lines. Orders have no separate tax or
            // reference rows, since InsertLineasPedidos stores taxes on the line itself.
            await this.connection.QueryAsync<TPedidos>("delete from [TPedidos] where NumeroConsecutivo = ? ", new object[] { NumeroConsecutivo });
            await this.connection.QueryAsync<TLineasPedidos>("delete from [TLineasPedidos] where NumeroConsecutivo = ? ", new object[] { NumeroConsecutivo });
        }

        /// <summary>
        /// Este método nos actualiza un dato especifico de un determinado recibo
        /// </summary>
        public async Task UpdateTDocRecibos(string NumeroInterno, string columna, string dato)
        {
            // The same single-column update for receipts, keyed by NumeroInterno.
            await this.connection.QueryAsync<TDocRecibos>("update [TDocRecibos] set " + ColumnaSegura(columna) + " = ? where NumeroInterno = ?", new object[] { dato, NumeroInterno });
        }

        /// <summary>
        /// Este método nos elimina un documento y toda la información que contenga sobre ese determinado documento
        /// </summary>
        public async Task DeleteTDocRecibos(string NumeroInterno)
        {
            // A receipt is removed together with its lines.
            await this.connection.QueryAsync<TDocRecibos>("delete from [TDocRecibos] where NumeroInterno = ? ", new object[] { NumeroInterno });
            await this.connection.QueryAsync<TLineasRecibos>("delete from [TLineasRecibos] where NumeroInterno = ? ", new object[] { NumeroInterno });
        }

        /// <summary>
        /// Este metodo nos actualiza los productos de la base de datos de acuerdo al listado recibido
        /// </summary>
        public async Task UpdateTProducto(claseProductoWeb producto)
        {

            MainViewModel MVM = MainViewModel.GetInstance();
            string Usuario = "";
            if (MVM._Usuario != null)
            {
                Usuario = MVM._Usuario.Usuario;
            }

            // The session user's product row is rewritten from the web data: description, service
            // flag, price, sales tax percentage (taken from PorcentajeImpuesto) and the catalog
            // fields. Other columns, such as CodigoMoneda and the units, are untouched. An article
            // with no local row is not created.
            string command = "update [TProductos] set " +
                " DetalleArticulo = ?" +
                " ,EsServicio = ?" +
                " ,PrecioUnitario = ?" +
                " ,PorcentajeImpuestoVenta = ?" +
                " ,CodigoCatalogo = ?" +
                " ,DescripcionCatalogo = ?" +
                " where CodigoArticulo = ? and Usuario = ? ";

            // EsServicio goes through Convert.ToString, so it is bound in its string form.
            await this.connection.QueryAsync<TProductos>(command, new object[] {
                producto.DetalleArticulo,
                Convert.ToString(producto.EsServicio),
                producto.PrecioUnitario,
                producto.PorcentajeImpuesto,
                producto.CodigoCatalogo,
                producto.DescripcionCatalogo,
                producto.CodigoArticulo,
                Usuario });

            //PrecioUnitario en la tabla TPrecios
            command = "update [TPrecios] set " +
                " PrecioUnitario = ?" +
                " where CodigoArticulo = ? and Usuario = ? ";

            // The price is copied into every TPrecios row of the article for the user, across all
            // price types, so afterwards each CodigoTipoPrecio shows the same price. For example,
            // rows for types 01 at 100 and 02 at 90 both take the new price.
            await this.connection.QueryAsync<TPrecios>(command, new object[] { producto.PrecioUnitario, producto.CodigoArticulo, Usuario });
        }

        /// <summary>
        /// Este metodo actualiza un campo determinado de un producto
        /// </summary>
        public async Task UpdateTProductos(string CodigoArticulo, string columna, string dato)
        {
            // Only the row of the session user is changed; other users keep their own.
            string Usuario = MainViewModel.GetInstance()._Usuario?.Usuario ?? "";
            await this.connection.QueryAsync<TProductos>("update [TProductos] set " + ColumnaSegura(columna) + " = ? where CodigoArticulo = ? and Usuario = ?", new object[] { dato, CodigoArticulo, Usuario });
        }

        /// <summary>
        /// Devuelve solo un sentido de orden permitido (asc o desc), o vacio para el orden por defecto
        /// </summary>
        private static string OrdenSeguro(string orden)
        {
            // A null orden is treated as empty and surrounding spaces are trimmed, so " DESC "
            // still matches.
            string valor = (orden ?? "").Trim();

            // The comparison ignores case and returns a fixed literal, so the caller's own text
            // never reaches the SQL; "Desc" yields "desc".
            if (valor.Equals("desc", StringComparison.OrdinalIgnoreCase))
            {
                return "desc";
            }

            if (valor.Equals("asc", StringComparison.OrdinalIgnoreCase))
            {
                return "asc";
            }

            // Anything else, such as "random", yields an empty string. The ORDER BY then keeps
            // only the column, and SQLite sorts ascending.
            return "";
        }

        /// <summary>
        /// Devuelve el nombre de la columna como identificador entre comillas para usarlo en la sentencia
        /// </summary>
        private static string ColumnaSegura(string columna)
        {
            // The name is wrapped in double quotes and each double quote inside it is doubled,
            // following SQL identifier quoting, so the text can only ever name a column. Enviado
            // becomes "Enviado", and a"b becomes "a""b". A null name becomes "", an empty
            // identifier that matches no column.
            return "\"" + (columna ?? "").Replace("\"", "\"\"") + "\"";
        }

        #endregion
    }
}
