/*
 * Declares a service contract that covers several groups of calls: uploads of sales, orders,
 * proformas, receipts, purchases and web products; lookups of clients, products, prices, stock,
 * documents, branches and locations; and PDF transfers. Most calls start with Usuario, Contrasenna
 * and CedulaEmisor, while the rest pair an ID with an access key instead. Uploads and updates
 * return a string and list lookups return a DataSet. PDFs travel as base64 text both ways.
 */
using System;
using System.Data;

namespace BrariTor.Models
{
    public interface IWS
    {
        string CargarVenta(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento documento);

        /// <summary>
        /// The sale, proforma and purchase uploads take a claseDocumento, but an order upload takes
        /// its own clasePedido type.
        /// </summary>
        string CargarPedido(string Usuario, string Contrasenna, string CedulaEmisor, clasePedido pedido);

        string CargarProforma(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento pedido);

        string CargarRecibo(string Usuario, string Contrasenna, string CedulaEmisor, claseRecibo recibo);

        string CargarCompra(string Usuario, string Contrasenna, string CedulaEmisor, claseDocumento documento);

        /// <summary>
        /// Unlike the list lookups, this call takes no CedulaEmisor, only Usuario, Contrasenna and
        /// an OsApp string.
        /// </summary>
        DataSet VerificaAccesoAppOS(string Usuario, string Contrasenna, string OsApp);

        String VerificaEstadoWS();

        DataSet BuscarListaClientes(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet BuscarListaProductos(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet BuscarListaPrecios(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet BuscarListaExistencias(string Usuario, string Contrasenna, string CedulaEmisor);

        TClientes ConsultaCliente(string CedulaEmisor, string ClaveAcceso, string CedulaCliente);

        DataSet BuscarListaDocsCreditoPendiente(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet BuscarListaDocsXUsuario(string Usuario, string Contrasenna, string CedulaEmisor);

        /// <summary>
        /// The parameter order differs from the other lookups: CedulaEmisor and ClaveNumerica come
        /// first and Usuario third, so positional calls must follow this order.
        /// </summary>
        DataSet BuscarListaDetalleTipo(string CedulaEmisor, string ClaveNumerica, string Usuario, string Tabla);

        /// <summary>
        /// FechaInicio and FechaFin are plain strings, so the caller and the implementation must
        /// agree on their date format.
        /// </summary>
        DataSet BuscarListaDocsCompras(string Usuario, string Contrasenna, string CedulaEmisor, string FechaInicio, string FechaFin, string ActEconomica, string SucursalFiltro);

        DataSet BuscarListaDocsComprasDetalle(string Usuario, string Contrasenna, string CedulaEmisor, string Clave);

        DataSet BuscarListaTipoCompras(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet BuscarListaSucursales(string Usuario, string Contrasenna, string CedulaEmisor);

        string ActualizarDocsCompras(string Usuario, string Contrasenna, string CedulaEmisor, string documento);

        string ConsultarPDFbase64(string CedulaEmisor, string ClaveAcceso, string ClaveDocumento);

        string ConsultarProformaPDFbase64(string CedulaEmisor, string ClaveAcceso, string Consecutivo);

        /// <summary>
        /// Purchase PDFs are keyed by CedulaReceptor rather than CedulaEmisor, and the upload on
        /// the next call passes the file as StringBase64 text.
        /// </summary>
        string ConsultarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento);

        string CargarCompraPDFbase64(string CedulaReceptor, string ClaveAcceso, string ClaveDocumento, string StringBase64);

        string ConsultaMontoAutorizacion(string Usuario, string Contrasenna, string CedulaEmisor, string CodigoCliente, Boolean MarcaUsado);

        /// <summary>
        /// The exchange rate is the only lookup in this contract that returns a Double.
        /// </summary>
        Double ConsultaTipoCambio(string Usuario, string Contrasenna, string CedulaEmisor);

        DataSet ConsultaUbicaciones(string Usuario, string Contrasenna, string CedulaEmisor, string Provincia, string Canton, string Distrito);

        DataSet ListaCatalogoCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_busca, string texto_busca);

        DataSet ListaCategoriasCabys(string CedulaEmisor, string ClaveAcceso, string categoria_buscar, string cod_categoria_anterior);

        string CargarProductosWeb(string CedulaEmisor, string ClaveAcceso, claseProductoWeb producto);

        string ActualizarContrasenna(string Usuario, string Contrasenna, string CedulaEmisor, string ContrasennaNueva);

        string EliminarProforma(string Usuario, string Contrasenna, string CedulaEmisor, string Consecutivo);
    }
}
