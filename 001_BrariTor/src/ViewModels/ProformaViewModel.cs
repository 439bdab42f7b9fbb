/*
 * Runs an order entry screen: the user picks document type, sale condition and currency, chooses a
 * customer, adds products to a cart kept in local storage through DataService, and then applies
 * the order, which saves it and tries to send pending orders. Setters on the list selections start
 * the work: choosing a customer clears the cart and reloads products at that customer's price
 * type, and choosing a product or cart line fills popup fields. The popup buttons write line and
 * tax rows and refresh the footer totals. After a result is accepted, IniciarDocumento resets all
 * state for the next order.
 */
using GalaSoft.MvvmLight.Command;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    public class ProformaViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared main view model. Its _Usuario supplies the user settings read throughout
        /// (AppUsaERP, ModificaPrecio, VentasSinExistencia, HaceBonificaciones, UsarCoordenadas and
        /// others). Most paths read _Usuario without a null check, but IniciarDocumento and
        /// CargarTipoCambio skip their work when it is null.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();
        /// <summary>
        /// Created anew on each IniciarDocumento call and used for every storage and lookup call in
        /// this class.
        /// </summary>
        DataService dataService;

        /// <summary>
        /// Special sales tax rate of the accepted customer, set only in ERP mode by
        /// ClienteSeleccionado. When above 0, ProductoSeleccionado uses it in place of the
        /// product's own sales tax rate.
        /// </summary>
        private double PorcentajeIvaEspecial;
        /// <summary>
        /// Price type used by the product search when no customer is chosen. It starts as "1" and
        /// IniciarDocumento sets it to "0" for users without AppUsaERP.
        /// </summary>
        private string _CodigoTipoPrecio = "1";

        #region Propiedades
        /// <summary>
        /// Order header being built. IniciarDocumento replaces it with a new TPedidos and sets its
        /// defaults, ClienteSeleccionado fills the customer fields, and btp_apl_documento_Command
        /// fills the rest before saving it.
        /// </summary>
        TPedidos Documento;

        #region Controles

        string att_txt_proforma;
        /// <summary>
        /// Screen title text, set to "Pedido" by the constructor.
        /// </summary>
        public string txt_proforma
        {
            set { SetValue(ref att_txt_proforma, value); }
            get { return att_txt_proforma; }
        }


        #region doc_info

        /// <summary>
        /// Tax code of the user's second tax, taken from UsaOtroImpuesto. When it is null or empty,
        /// no second tax row is created when a product is added, and none is looked up when a cart
        /// line is edited.
        /// </summary>
        string CodigoOtroImpuesto;

        bool att_ModificaPrecio;
        /// <summary>
        /// True only when the logged-in user has ModificaPrecio. IniciarDocumento first sets it to
        /// false, so a reset never leaves it on for a user without that setting.
        /// </summary>
        public bool ModificaPrecio
        {
            set { SetValue(ref att_ModificaPrecio, value); }
            get { return att_ModificaPrecio; }
        }

        /// <summary>
        /// Each picker has three members: the item list, the selected item, and the selected index.
        /// Code only ever sets the index and later reads Key from the selected item, so both must
        /// be bound to the same picker for a choice made in code to reach Documento.
        /// </summary>
        List<clasePicker> att_pck_tipo_documentos;
        public List<clasePicker> pck_tipo_documentos
        {
            set { SetValue(ref att_pck_tipo_documentos, value); }
            get { return att_pck_tipo_documentos; }
        }
        clasePicker att_pck_tipo_documento_sel;
        public clasePicker pck_tipo_documento_sel
        {
            set { SetValue(ref att_pck_tipo_documento_sel, value); }
            get { return att_pck_tipo_documento_sel; }
        }
        int att_pck_tipo_documento_sel_idx;
        public int pck_tipo_documento_sel_idx
        {
            set { SetValue(ref att_pck_tipo_documento_sel_idx, value); }
            get { return att_pck_tipo_documento_sel_idx; }
        }

        List<clasePicker> att_pck_condicion;
        public List<clasePicker> pck_condicion
        {
            set { SetValue(ref att_pck_condicion, value); }
            get { return att_pck_condicion; }
        }
        clasePicker att_pck_condicion_sel;
        public clasePicker pck_condicion_sel
        {
            set { SetValue(ref att_pck_condicion_sel, value); }
            get { return att_pck_condicion_sel; }
        }
        int att_pck_condicion_sel_idx;
        public int pck_condicion_sel_idx
        {
            set { SetValue(ref att_pck_condicion_sel_idx, value); }
            get { return att_pck_condicion_sel_idx; }
        }
        bool att_pck_condicion_enable;
        /// <summary>
        /// ClienteSeleccionado turns this and txt_plazo_enable off in ERP mode for customers with 0
        /// credit days. This locks cash customers to Contado. IniciarDocumento turns both back on.
        /// </summary>
        public bool pck_condicion_enable
        {
            set { SetValue(ref att_pck_condicion_enable, value); }
            get { return att_pck_condicion_enable; }
        }
        string att_txt_plazo;
        /// <summary>
        /// Credit term as text. It is filled from the customer's DiasCredito, and at apply time
        /// empty text becomes "0" before being copied to Documento.PlazoCredito.
        /// </summary>
        public string txt_plazo
        {
            set { SetValue(ref att_txt_plazo, value); }
            get { return att_txt_plazo; }
        }
        bool att_txt_plazo_enable;
        public bool txt_plazo_enable
        {
            set { SetValue(ref att_txt_plazo_enable, value); }
            get { return att_txt_plazo_enable; }
        }

        List<clasePicker> att_pck_moneda;
        public List<clasePicker> pck_moneda
        {
            set { SetValue(ref att_pck_moneda, value); }
            get { return att_pck_moneda; }
        }
        clasePicker att_pck_moneda_sel;
        public clasePicker pck_moneda_sel
        {
            set { SetValue(ref att_pck_moneda_sel, value); }
            get { return att_pck_moneda_sel; }
        }
        int att_pck_moneda_sel_idx;
        public int pck_moneda_sel_idx
        {
            set { SetValue(ref att_pck_moneda_sel_idx, value); }
            get { return att_pck_moneda_sel_idx; }
        }
        bool att_pck_moneda_enable;
        /// <summary>
        /// Turned off in ERP mode once a customer is accepted, so the currency stays the
        /// customer's. IniciarDocumento turns it back on.
        /// </summary>
        public bool pck_moneda_enable
        {
            set { SetValue(ref att_pck_moneda_enable, value); }
            get { return att_pck_moneda_enable; }
        }
        string att_txt_tipo_cambio;
        /// <summary>
        /// Exchange rate as text. It stays "" until CargarTipoCambio finishes, and CargarProductos
        /// treats "" as a rate of 0.
        /// </summary>
        public string txt_tipo_cambio
        {
            set { SetValue(ref att_txt_tipo_cambio, value); }
            get { return att_txt_tipo_cambio; }
        }
        #endregion


        #region doc_cli

        string att_sbr_clientes;
        /// <summary>
        /// Customer search box. Changes are ignored until the first CargarClientes has filled
        /// ListaClientes. After that, each change stores the text and reruns the search.
        /// </summary>
        public string sbr_clientes
        {
            set
            {
                if (ListaClientes != null)
                {
                    SetValue(ref att_sbr_clientes, value);
                    sbr_cmd_clientes_Command();
                }
            }
            get { return att_sbr_clientes; }
        }
        string att_txt_cliente_seleccionado;
        public string txt_cliente_seleccionado
        {
            set { SetValue(ref att_txt_cliente_seleccionado, value); }
            get { return att_txt_cliente_seleccionado; }
        }
        /// <summary>
        /// Last customer search result, and the source of lv_clientes.
        /// </summary>
        List<TClientes> ListaClientes;
        TClientes att_lv_cliente_seleccionado;
        /// <summary>
        /// Tapping a customer row runs ClienteSeleccionado. That method sets this back to null,
        /// which re-enters this setter, but ClienteSeleccionado then returns at once on its null
        /// check.
        /// </summary>
        public TClientes lv_cliente_seleccionado
        {
            set
            {
                SetValue(ref att_lv_cliente_seleccionado, value);
                ClienteSeleccionado();
            }
            get { return att_lv_cliente_seleccionado; }
        }
        /// <summary>
        /// Customer accepted for the current order. It is null until the first selection. Once it
        /// is set, any later selection asks for confirmation, because changing the customer empties
        /// the cart. Its price type and discount drive the product list and the line discounts.
        /// </summary>
        TClientes cliente_seleccionado;
        ObservableCollection<TClientes> att_lv_clientes;
        public ObservableCollection<TClientes> lv_clientes
        {
            set { SetValue(ref att_lv_clientes, value); }
            get { return att_lv_clientes; }
        }

        #endregion


        #region doc_pro

        Color att_col_btn_tab_producto;
        /// <summary>
        /// The two tab button colours are swapped by btn_tab_producto_Command and
        /// btn_tab_carrito_Command to mark the active tab.
        /// </summary>
        public Color col_btn_tab_producto
        {
            set { SetValue(ref att_col_btn_tab_producto, value); }
            get { return att_col_btn_tab_producto; }
        }
        Color att_col_btn_tab_carrito;
        public Color col_btn_tab_carrito
        {
            set { SetValue(ref att_col_btn_tab_carrito, value); }
            get { return att_col_btn_tab_carrito; }
        }

        bool att_vi_prod;
        /// <summary>
        /// Visibility of the product list and the cart list. Every assignment in this class sets
        /// exactly one of vi_prod and vi_prod_car to true.
        /// </summary>
        public bool vi_prod
        {
            set { SetValue(ref att_vi_prod, value); }
            get { return att_vi_prod; }
        }
        bool att_vi_prod_car;
        public bool vi_prod_car
        {
            set { SetValue(ref att_vi_prod_car, value); }
            get { return att_vi_prod_car; }
        }


        #region pro

        string att_sbr_productos;
        /// <summary>
        /// Product search box, following the same rule as sbr_clientes: it is ignored until
        /// ListaProductos has been loaded once.
        /// </summary>
        public string sbr_productos
        {
            set
            {
                if (ListaProductos != null)
                {
                    SetValue(ref att_sbr_productos, value);
                    sbr_cmd_productos_Command();
                }
            }
            get { return att_sbr_productos; }
        }
        /// <summary>
        /// Last product query result, and the source of lv_productos.
        /// </summary>
        List<TProductos> ListaProductos;
        TProductos att_lv_producto_seleccionado;
        /// <summary>
        /// Tapping a product row runs ProductoSeleccionado. Limpiar_producto_popup resets this to
        /// null.
        /// </summary>
        public TProductos lv_producto_seleccionado
        {
            set
            {
                SetValue(ref att_lv_producto_seleccionado, value);
                ProductoSeleccionado();
            }
            get { return att_lv_producto_seleccionado; }
        }
        ObservableCollection<TProductos> att_lv_productos;
        public ObservableCollection<TProductos> lv_productos
        {
            set { SetValue(ref att_lv_productos, value); }
            get { return att_lv_productos; }
        }


        #region ps

        /// <summary>
        /// Fields of the product popup. Each txt_ps_ entry holds what the user typed, and its _ph
        /// twin holds the placeholder default. When the entry is empty, the add command uses the
        /// placeholder value.
        /// </summary>
        string att_txt_ps_descripcion;
        public string txt_ps_descripcion
        {
            set { SetValue(ref att_txt_ps_descripcion, value); }
            get { return att_txt_ps_descripcion; }
        }
        string att_txt_ps_cantidad;
        public string txt_ps_cantidad
        {
            set { SetValue(ref att_txt_ps_cantidad, value); }
            get { return att_txt_ps_cantidad; }
        }
        string att_txt_ps_cantidad_ph;
        public string txt_ps_cantidad_ph
        {
            set { SetValue(ref att_txt_ps_cantidad_ph, value); }
            get { return att_txt_ps_cantidad_ph; }
        }
        string att_txt_ps_precio;
        public string txt_ps_precio
        {
            set { SetValue(ref att_txt_ps_precio, value); }
            get { return att_txt_ps_precio; }
        }
        string att_txt_ps_precio_ph;
        public string txt_ps_precio_ph
        {
            set { SetValue(ref att_txt_ps_precio_ph, value); }
            get { return att_txt_ps_precio_ph; }
        }
        string att_txt_ps_porc_descuento;
        public string txt_ps_porc_descuento
        {
            set { SetValue(ref att_txt_ps_porc_descuento, value); }
            get { return att_txt_ps_porc_descuento; }
        }
        string att_txt_ps_porc_descuento_ph;
        public string txt_ps_porc_descuento_ph
        {
            set { SetValue(ref att_txt_ps_porc_descuento_ph, value); }
            get { return att_txt_ps_porc_descuento_ph; }
        }

        /// <summary>
        /// Line and tax rows prepared by ProductoSeleccionado and finished by
        /// btp_agr_producto_ps_Command. Limpiar_producto_popup sets all three to null. A tax field
        /// stays null when the product has no such tax, so the add command inserts only the tax
        /// rows that exist.
        /// </summary>
        TLineasTem producto_seleccionado;
        TImpuestosTem producto_impuesto_venta_seleccionado;
        TImpuestosTem producto_impuesto_servicio_seleccionado;

        #endregion


        #endregion


        #region car

        string att_sbr_carrito;
        /// <summary>
        /// Cart search box. It filters ListaCarrito in memory without a storage query.
        /// CargarCarrito sets it to "", which shows the full cart again.
        /// </summary>
        public string sbr_carrito
        {
            set
            {
                if (ListaCarrito != null)
                {
                    SetValue(ref att_sbr_carrito, value);
                    sbr_cmd_carrito_Command();
                }
            }
            get { return att_sbr_carrito; }
        }
        /// <summary>
        /// Cart lines as last read from storage, and the unfiltered source for the cart search.
        /// </summary>
        List<TLineasTem> ListaCarrito;
        TLineasTem att_lv_carrito_seleccionado;
        /// <summary>
        /// Tapping a cart row runs CarritoSeleccionado. Limpiar_carrito_popup resets this to null.
        /// </summary>
        public TLineasTem lv_carrito_seleccionado
        {
            set
            {
                SetValue(ref att_lv_carrito_seleccionado, value);
                CarritoSeleccionado();
            }
            get { return att_lv_carrito_seleccionado; }
        }
        ObservableCollection<TLineasTem> att_lv_carrito;
        /// <summary>
        /// Bound cart list. BorrarCarrito sets it to null until CargarCarrito rebuilds it, and
        /// VerificarDocumento rejects an order while it is null.
        /// </summary>
        public ObservableCollection<TLineasTem> lv_carrito
        {
            set { SetValue(ref att_lv_carrito, value); }
            get { return att_lv_carrito; }
        }

        #region car


        /// <summary>
        /// Fields of the cart line popup, using the same entry and placeholder pairs as the product
        /// popup. Here the placeholders hold the line's current quantity, price and discount.
        /// </summary>
        string att_txt_car_descripcion;
        public string txt_car_descripcion
        {
            set { SetValue(ref att_txt_car_descripcion, value); }
            get { return att_txt_car_descripcion; }
        }
        string att_txt_car_cantidad;
        public string txt_car_cantidad
        {
            set { SetValue(ref att_txt_car_cantidad, value); }
            get { return att_txt_car_cantidad; }
        }
        string att_txt_car_cantidad_ph;
        public string txt_car_cantidad_ph
        {
            set { SetValue(ref att_txt_car_cantidad_ph, value); }
            get { return att_txt_car_cantidad_ph; }
        }
        string att_txt_car_precio;
        public string txt_car_precio
        {
            set { SetValue(ref att_txt_car_precio, value); }
            get { return att_txt_car_precio; }
        }
        string att_txt_car_precio_ph;
        public string txt_car_precio_ph
        {
            set { SetValue(ref att_txt_car_precio_ph, value); }
            get { return att_txt_car_precio_ph; }
        }
        string att_txt_car_porc_descuento;
        public string txt_car_porc_descuento
        {
            set { SetValue(ref att_txt_car_porc_descuento, value); }
            get { return att_txt_car_porc_descuento; }
        }
        string att_txt_car_porc_descuento_ph;
        public string txt_car_porc_descuento_ph
        {
            set { SetValue(ref att_txt_car_porc_descuento_ph, value); }
            get { return att_txt_car_porc_descuento_ph; }
        }

        /// <summary>
        /// Copy of the tapped cart line. The edit command changes this copy and writes it back with
        /// Update, and the delete command uses only its Linea.
        /// </summary>
        TLineasTem producto_car_seleccionado;

        #endregion


        #endregion

        bool att_swt_coordenadas;
        /// <summary>
        /// Whether the apply command attaches the GPS position. It always starts off, and
        /// vi_swt_coordenadas shows the switch only for users with UsarCoordenadas.
        /// </summary>
        public bool swt_coordenadas
        {
            set { SetValue(ref att_swt_coordenadas, value); }
            get { return att_swt_coordenadas; }
        }
        bool att_vi_swt_coordenadas;
        public bool vi_swt_coordenadas
        {
            set { SetValue(ref att_vi_swt_coordenadas, value); }
            get { return att_vi_swt_coordenadas; }
        }

        #region pie

        string att_txt_subtotal;
        /// <summary>
        /// Footer totals as formatted text. They are "0.00" after BorrarCarrito and are refreshed
        /// by CalcularTotales after every cart change.
        /// </summary>
        public string txt_subtotal
        {
            set { SetValue(ref att_txt_subtotal, value); }
            get { return att_txt_subtotal; }
        }
        string att_txt_descuentos;
        public string txt_descuentos
        {
            set { SetValue(ref att_txt_descuentos, value); }
            get { return att_txt_descuentos; }
        }
        string att_txt_impuestos;
        public string txt_impuestos
        {
            set { SetValue(ref att_txt_impuestos, value); }
            get { return att_txt_impuestos; }
        }
        string att_txt_total;
        public string txt_total
        {
            set { SetValue(ref att_txt_total, value); }
            get { return att_txt_total; }
        }

        string att_txt_observacion;
        /// <summary>
        /// Note text that is copied to Documento.Observacion when the order is applied.
        /// </summary>
        public string txt_observacion
        {
            set { SetValue(ref att_txt_observacion, value); }
            get { return att_txt_observacion; }
        }

        #endregion



        #region doc_pag

        bool att_btp_apl_documento_enable;
        /// <summary>
        /// Turned off as soon as the apply command starts, to block a second tap. Every return path
        /// of that command turns it back on.
        /// </summary>
        public bool btp_apl_documento_enable
        {
            set { SetValue(ref att_btp_apl_documento_enable, value); }
            get { return att_btp_apl_documento_enable; }
        }


        bool att_vi_doc_enviados;
        /// <summary>
        /// Labels of the result popup. The apply command shows the sent count, the unsent count, or
        /// a single info text, and IniciarDocumento hides and empties all three.
        /// </summary>
        public bool vi_doc_enviados
        {
            set { SetValue(ref att_vi_doc_enviados, value); }
            get { return att_vi_doc_enviados; }
        }
        string att_txt_doc_enviados;
        public string txt_doc_enviados
        {
            set { SetValue(ref att_txt_doc_enviados, value); }
            get { return att_txt_doc_enviados; }
        }

        bool att_vi_doc_no_enviados;
        public bool vi_doc_no_enviados
        {
            set { SetValue(ref att_vi_doc_no_enviados, value); }
            get { return att_vi_doc_no_enviados; }
        }
        string att_txt_doc_no_enviados;
        public string txt_doc_no_enviados
        {
            set { SetValue(ref att_txt_doc_no_enviados, value); }
            get { return att_txt_doc_no_enviados; }
        }

        bool att_vi_doc_info;
        public bool vi_doc_info
        {
            set { SetValue(ref att_vi_doc_info, value); }
            get { return att_vi_doc_info; }
        }
        string att_txt_doc_info;
        public string txt_doc_info
        {
            set { SetValue(ref att_txt_doc_info, value); }
            get { return att_txt_doc_info; }
        }

        #endregion

        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Runs IniciarDocumento first, then builds the picker lists. Later resets call only
        /// IniciarDocumento, so the picker lists are built once here and keep their current
        /// selections across orders.
        /// </summary>
        public ProformaViewModel()
        {
            txt_proforma = "Pedido";
            IniciarDocumento();
            CargarPicker();
        }

        #region Iniciar
        /// <summary>
        /// Puts the whole screen and Documento back to a new empty order. It runs from the
        /// constructor and again after each applied order is accepted. The data loads it starts
        /// (customers, cart, products, exchange rate) are not awaited.
        /// </summary>
        private void IniciarDocumento()
        {
            Documento = new TPedidos();
            dataService = new DataService();
            //controles
            ModificaPrecio = false;
            pck_condicion_enable = true;
            txt_plazo = "";
            txt_plazo_enable = true;
            pck_moneda_enable = true;
            txt_tipo_cambio = "";
            //doc_cli
            cliente_seleccionado = null;
            txt_cliente_seleccionado = "Cliente:";
            // Loads the full customer list. Once it finishes, the customer search box starts
            // reacting.
            CargarClientes("");
            //doc_pro
            col_btn_tab_producto = Color.FromHex("#022a44");
            col_btn_tab_carrito = Color.FromHex("#093969");
            vi_prod = true;
            vi_prod_car = false;
            //doc_pro -> ps
            lv_productos = null;
            txt_ps_descripcion = "";
            txt_ps_cantidad = "";
            txt_ps_cantidad_ph = "1";
            txt_ps_precio = "";
            txt_ps_precio_ph = "0";
            txt_ps_porc_descuento = "";
            txt_ps_porc_descuento_ph = "0";
            //doc_pro -> car
            BorrarCarrito();
            CargarCarrito();

            txt_observacion = "";
            //doc_pag
            btp_apl_documento_enable = true;
            //doc_pag -> doc_info
            vi_doc_enviados = false;
            txt_doc_enviados = "";
            vi_doc_no_enviados = false;
            txt_doc_no_enviados = "";
            vi_doc_info = false;
            txt_doc_info = "";

            // Documento defaults are set only when a user is logged in: type "Pe", currency "CRC",
            // condition "01", term "0" and all totals 0. The picker keys read at apply time
            // replace most of these values.
            if (MVM._Usuario != null)
            {
                Documento.TipoDocumento = "Pe";
                Documento.FechaEmision = DateTime.Now;
                Documento.CodigoCliente = "";
                Documento.NombreCliente = "";
                Documento.CodigoMoneda = "CRC";
                Documento.CondicionVenta = "01";
                Documento.PlazoCredito = "0";
                Documento.SubTotal = 0;
                Documento.Descuentos = 0;
                Documento.Impuestos = 0;
                Documento.Total = 0;
                Documento.Observacion = txt_observacion.ToString();

                // Without ERP, products are loaded at once with price type "0" and no currency, so
                // products can be picked before any customer. In ERP mode, products are loaded
                // only after a customer is accepted.
                if (!MVM._Usuario.AppUsaERP)
                {
                    //los productos solo van a cargar el precio 1 y en colones
                    _CodigoTipoPrecio = "0";
                    CargarProductos("0", "", "");
                }
                if (MVM._Usuario.ModificaPrecio)
                {
                    ModificaPrecio = true;
                }
                // The coordinates switch always starts off. Only its visibility depends on the
                // user's UsarCoordenadas setting.
                if (MVM._Usuario.UsarCoordenadas)
                {
                    swt_coordenadas = false;
                    vi_swt_coordenadas = true;
                }
                else
                {
                    swt_coordenadas = false;
                    vi_swt_coordenadas = false;
                }
                CodigoOtroImpuesto = MVM._Usuario.UsaOtroImpuesto;
                // Starts the exchange rate load, which fills txt_tipo_cambio when it completes.
                CargarTipoCambio();
            }
        }
        /// <summary>
        /// Builds the three picker lists. Each Obtener method also sets its selection index to 0,
        /// so every picker starts on its first entry.
        /// </summary>
        void CargarPicker()
        {
            //doc_info -> doc_cli -> doc_pag -> doc_pro
            pck_tipo_documentos = null;
            pck_tipo_documentos = ObtenerTipoDocumentos();
            pck_condicion = ObtenerCondicion();
            pck_moneda = ObtenerMonedas();
        }
        /// <summary>
        /// Reads the current exchange rate from DataService and shows it as text. CargarProductos
        /// and the apply command later read that text back as a number.
        /// </summary>
        async void CargarTipoCambio()
        {
            if (MVM._Usuario != null)
            {
                TTipoCambio TipoCambio = await dataService.ObtenerTipoCambio();

                txt_tipo_cambio = TipoCambio.TipoCambio.ToString();
            }
        }
        /// <summary>
        /// Document type keys. The apply command copies Key to Documento.TipoDocumento, and the key
        /// "Or" changes the wording of the result labels and of the print prompt.
        /// </summary>
        public List<clasePicker> ObtenerTipoDocumentos()
        {
            List<clasePicker> l = new List<clasePicker>();

            l.Add(new clasePicker { Key = "Pe", Value = "Pedido" });
            l.Add(new clasePicker { Key = "Or", Value = "Orden App" });
            att_pck_tipo_documento_sel_idx = 0;
            pck_tipo_documento_sel_idx = 0;

            return l;
        }
        /// <summary>
        /// Condition keys. ClienteSeleccionado selects index 1 ("02") for customers with credit
        /// days and index 0 ("01") for customers with none, so the entries must stay in this order.
        /// </summary>
        public List<clasePicker> ObtenerCondicion()
        {
            List<clasePicker> l = new List<clasePicker>();

            l.Add(new clasePicker { Key = "01", Value = "Contado" });
            l.Add(new clasePicker { Key = "02", Value = "Crédito" });
            l.Add(new clasePicker { Key = "99", Value = "Otros" });
            pck_condicion_sel_idx = 0;

            return l;
        }
        /// <summary>
        /// Currency order 0 = CRC, 1 = USD, 2 = EUR. ClienteSeleccionado maps the customer's
        /// CodigoMoneda to these indexes, so the order here must match that mapping.
        /// </summary>
        public List<clasePicker> ObtenerMonedas()
        {
            List<clasePicker> l = new List<clasePicker>();

            l.Add(new clasePicker { Key = "CRC", Value = "¢ Colones" });
            l.Add(new clasePicker { Key = "USD", Value = "$ Dólares" });
            l.Add(new clasePicker { Key = "EUR", Value = "€ Euros" });
            pck_moneda_sel_idx = 0;

            return l;
        }
        #endregion


        #region DocCli
        /// <summary>
        /// Replaces the customer list with the DataService result for the search text. The text is
        /// passed as given, and the search command lowercases it first.
        /// </summary>
        async void CargarClientes(string buscar)
        {
            ListaClientes = await dataService.ObtenerClientes(buscar);
            lv_clientes = new ObservableCollection<TClientes>(ListaClientes);
        }

        /// <summary>
        /// Accepts a tapped customer into the order. It then sets the condition, term, currency and
        /// special tax from that customer, empties the cart and reloads the products.
        /// </summary>
        async void ClienteSeleccionado()
        {
            if (lv_cliente_seleccionado != null)
            {
                // The first customer is accepted without a question. A change to another customer
                // needs confirmation, because the steps below empty the cart.
                bool entra_cliente = false;
                if (cliente_seleccionado == null)
                {
                    entra_cliente = true;
                }
                if (!entra_cliente)
                {
                    bool answer = await Application.Current.MainPage.DisplayAlert("Alerta", "Si cambia de cliente los productos seleccionados se eliminarán\n¿Desea continuar?", "Aceptar", "Cancelar");
                    if (answer)
                    {
                        entra_cliente = true;
                    }
                }
                // When the change is cancelled, Documento and the cart stay as they were, but the
                // label, the selection and the search are still reset below.
                if (entra_cliente)
                {
                    cliente_seleccionado = lv_cliente_seleccionado;
                    Documento.CodigoCliente = cliente_seleccionado.CodigoCliente;
                    Documento.NombreCliente = cliente_seleccionado.NombreCliente;

                    // Customers with credit days get Crédito and their days as the term. For
                    // example, DiasCredito 30 selects index 1 and sets the term "30". A negative
                    // DiasCredito matches neither branch, so the condition and term keep their
                    // previous values.
                    if (cliente_seleccionado.DiasCredito > 0)
                    {
                        pck_condicion_sel_idx = 1;
                        txt_plazo = cliente_seleccionado.DiasCredito.ToString();
                        Documento.PlazoCreditoCliente = cliente_seleccionado.DiasCredito.ToString();
                        // Only ERP users have these controls switched here. Without ERP they keep
                        // whatever enable state they already had.
                        if (MVM._Usuario.AppUsaERP)
                        {
                            pck_condicion_enable = true;
                            txt_plazo_enable = true;
                        }
                    }
                    else if (cliente_seleccionado.DiasCredito == 0)
                    {
                        pck_condicion_sel_idx = 0;
                        txt_plazo = cliente_seleccionado.DiasCredito.ToString();
                        Documento.PlazoCreditoCliente = cliente_seleccionado.DiasCredito.ToString();
                        if (MVM._Usuario.AppUsaERP)
                        {
                            pck_condicion_enable = false;
                            txt_plazo_enable = false;
                        }
                    }

                    // In ERP mode, the customer fixes the special tax rate and the currency. A
                    // currency code other than CRC, USD or EUR leaves the currency index
                    // unchanged, but the picker is still locked.
                    if (MVM._Usuario.AppUsaERP)
                    {
                        if (cliente_seleccionado.PorcentajeIvaEspecial > 0)
                        {
                            PorcentajeIvaEspecial = cliente_seleccionado.PorcentajeIvaEspecial;
                        }
                        else
                        {
                            PorcentajeIvaEspecial = 0;
                        }
                        if (cliente_seleccionado.CodigoMoneda == "CRC")
                        {
                            pck_moneda_sel_idx = 0;
                        }
                        else if (cliente_seleccionado.CodigoMoneda == "USD")
                        {
                            pck_moneda_sel_idx = 1;
                        }
                        else if (cliente_seleccionado.CodigoMoneda == "EUR")
                        {
                            pck_moneda_sel_idx = 2;
                        }
                        pck_moneda_enable = false;
                    }


                    //la lista cambia si cambia el cliente 
                    BorrarCarrito();
                    CargarCarrito();
                    CargarProductos(cliente_seleccionado.CodigoTipoPrecio, "", pck_moneda_sel.Key.ToString());
                }

                // The label is built from Documento, so after a cancelled change it still names
                // the customer accepted before.
                txt_cliente_seleccionado = "Cliente: " + Documento.NombreCliente;
                lv_cliente_seleccionado = null;
                // Setting the search to "" runs the search setter, which reloads the full customer
                // list.
                sbr_clientes = "";
            }
        }
        #endregion

        #region DocPro

        #region Pro
        /// <summary>
        /// Loads products for a price type, search text and currency, passing the exchange rate as
        /// a number. For example, txt_tipo_cambio "" gives a rate of 0.
        /// </summary>
        async void CargarProductos(string CodigoTipoPrecio, string buscar, string CodigoMoneda)
        {
            double tipo_cambio = 0;
            if (!string.IsNullOrEmpty(txt_tipo_cambio.ToString()))
            {
                tipo_cambio = Convert.ToDouble(txt_tipo_cambio.ToString());
            }

            ListaProductos = await dataService.ObtenerProductos(CodigoTipoPrecio, buscar, CodigoMoneda, tipo_cambio);
            lv_productos = new ObservableCollection<TProductos>(ListaProductos);
        }

        /// <summary>
        /// Checks a tapped product and prepares a cart line and its tax rows for the product popup.
        /// The line is stored only later, when the popup's add button succeeds.
        /// </summary>
        async void ProductoSeleccionado()
        {
            if (lv_producto_seleccionado != null)
            {
                // Rows with an empty DetalleArticulo are ignored, and the popup does not open.
                if (!string.IsNullOrEmpty(lv_producto_seleccionado.DetalleArticulo))
                {
                    string CodigoArticulo = lv_producto_seleccionado.CodigoArticulo;
                    string DetalleArticulo = lv_producto_seleccionado.DetalleArticulo;
                    bool EsServicio = lv_producto_seleccionado.EsServicio;
                    double PorcentajeImpuestoVenta = Convert.ToDouble(lv_producto_seleccionado.PorcentajeImpuestoVenta);
                    double PorcentajeImpuestoOtro = Convert.ToDouble(lv_producto_seleccionado.PorcentajeImpuestoOtro);
                    string CodigoLinea = lv_producto_seleccionado.CodigoLinea;
                    string CodigoSubLinea = lv_producto_seleccionado.CodigoSubLinea;
                    string CodigoArticulo2 = lv_producto_seleccionado.CodigoArticulo2;
                    double PrecioUnitario = Convert.ToDouble(lv_producto_seleccionado.PrecioUnitario);
                    int PorcentajeDescuentoMax = lv_producto_seleccionado.PorcentajeDescuentoMax;

                    // For the user whose CedulaEmisor equals this fixed value, the sales tax rate
                    // starts at 0. In ERP mode, a special customer rate set below still replaces
                    // it.
                    if (MVM._Usuario.CedulaEmisor == "3000000001")
                    {
                        PorcentajeImpuestoVenta = 0;
                    }

                    // The line stores EsServicio as text: "1" for a service and "0" otherwise.
                    string sEsServicio = "0";
                    if (EsServicio)
                    {
                        sEsServicio = "1";
                    }
                    // ERP checks run in this order: article already in the cart, stock, price, and
                    // then the special tax override. Each failure clears the popup fields and
                    // stops before the popup opens.
                    if (MVM._Usuario.AppUsaERP)
                    {
                        // In ERP mode an article can be in the cart only once. Without ERP this
                        // check is skipped, so the same article can be added as several lines.
                        bool existe = await dataService.ExisteLineaArticulo(CodigoArticulo);
                        if (existe)
                        {
                            Limpiar_producto_popup();
                            await Application.Current.MainPage.DisplayAlert("Alerta", "Ya existe la linea en el carrito.", "Aceptar");
                            return;
                        }
                        // An article with stock of 0 or less is allowed only when the user has
                        // VentasSinExistencia and confirms the question.
                        if (lv_producto_seleccionado.Existencia <= 0)
                        {
                            if (MVM._Usuario.VentasSinExistencia)
                            {
                                bool answer = await Application.Current.MainPage.DisplayAlert("Alerta", "¿Desea facturar sin existencia?", "Aceptar", "Cancelar");
                                if (!answer)
                                {
                                    Limpiar_producto_popup();
                                    return;
                                }
                            }
                            else
                            {
                                Limpiar_producto_popup();
                                await Application.Current.MainPage.DisplayAlert("Alerta", "No hay existencias del producto.", "Aceptar");
                                return;
                            }
                        }
                        // A price of 0 or less is rejected only for users who have neither
                        // HaceBonificaciones nor ModificaPrecio.
                        if (!MVM._Usuario.HaceBonificaciones)
                        {
                            if (!MVM._Usuario.ModificaPrecio)
                            {
                                if (PrecioUnitario <= 0)
                                {
                                    Limpiar_producto_popup();
                                    await Application.Current.MainPage.DisplayAlert("Alerta", "El precio es 0 o menor.", "Aceptar");
                                    return;
                                }
                            }
                        }

                        // The customer's special rate replaces the product rate even when the
                        // product rate is 0. For example, product 0% and customer 4% gives a sales
                        // tax row at 4%.
                        if (PorcentajeIvaEspecial > 0)
                        {
                            PorcentajeImpuestoVenta = PorcentajeIvaEspecial;
                        }
                    }

                    // DataService supplies the line number, and it is also written on the tax rows
                    // to tie them to this line. Quantity and totals are filled in only by the add
                    // command.
                    producto_seleccionado = new TLineasTem();
                    int linea = await dataService.ObtenerLinea();
                    producto_seleccionado.Linea = linea;
                    producto_seleccionado.CodigoArticulo = CodigoArticulo;
                    producto_seleccionado.DetalleArticulo = DetalleArticulo;
                    producto_seleccionado.EsServicio = sEsServicio;
                    producto_seleccionado.PrecioUnitario = PrecioUnitario;
                    producto_seleccionado.PorcentajeDescuento = 0;
                    producto_seleccionado.PorcentajeImpuesto = 0;
                    producto_seleccionado.MontoExoneracion = 0;
                    producto_seleccionado.Existencia = Convert.ToDouble(lv_producto_seleccionado.Existencia); ;

                    // The tax amount here is for one unit with no discount. For example, price
                    // 1000 at 13% gives 130. The add command recalculates it from the final
                    // quantity, price and discount.
                    if (PorcentajeImpuestoVenta > 0)
                    {
                        producto_impuesto_venta_seleccionado = new TImpuestosTem();
                        double MontoImpuesto = CalcularImp(1, PrecioUnitario, 0, PorcentajeImpuestoVenta);
                        producto_impuesto_venta_seleccionado.Linea = linea;
                        producto_impuesto_venta_seleccionado.CodigoImpuesto = "01";
                        producto_impuesto_venta_seleccionado.PorcentajeImpuesto = PorcentajeImpuestoVenta;
                        producto_impuesto_venta_seleccionado.MontoImpuesto = MontoImpuesto;
                    }
                    // A second tax row is prepared only when the product has another tax rate and
                    // the user has a code for that tax.
                    if (PorcentajeImpuestoOtro > 0)
                    {
                        if (!string.IsNullOrEmpty(CodigoOtroImpuesto))
                        {
                            producto_impuesto_servicio_seleccionado = new TImpuestosTem();
                            double MontoImpuesto = CalcularImp(1, PrecioUnitario, 0, PorcentajeImpuestoOtro);
                            producto_impuesto_servicio_seleccionado.Linea = linea;
                            producto_impuesto_servicio_seleccionado.CodigoImpuesto = CodigoOtroImpuesto;
                            producto_impuesto_servicio_seleccionado.PorcentajeImpuesto = PorcentajeImpuestoOtro;
                            producto_impuesto_servicio_seleccionado.MontoImpuesto = MontoImpuesto;
                        }
                    }


                    // The price format always shows two decimals, so 1234.5 becomes "1,234.50" and
                    // 0 becomes "0.00", with separators following the current culture.
                    txt_ps_descripcion = "Cod: " + CodigoArticulo + "\n" + DetalleArticulo + "\nPrecio: " + PrecioUnitario.ToString("###,###,###,##0.00");
                    if (MVM._Usuario.AppUsaERP)
                    {
                        // This stock format has no required digits, so a stock of 0 prints as an
                        // empty string and 12.5 prints as "12.5".
                        txt_ps_descripcion = txt_ps_descripcion + "\nExistencia: " + producto_seleccionado.Existencia.ToString("###,###,###,###.##");
                    }


                    // In ERP mode both the suggested discount and the maximum become the lower of
                    // the customer's discount and the product's maximum. Customer 10 with product
                    // max 5 gives 5 and 5; customer 3 with max 5 gives 3 and 3. Without ERP, the
                    // maximum is 100 and the suggestion is 0.
                    int cliente_porc_desc = 0;
                    int producto_porc_desc = 0;
                    int producto_porc_desc_max = 0;
                    if (MVM._Usuario.AppUsaERP)
                    {
                        cliente_porc_desc = cliente_seleccionado.PorcentajeDescuento; //x
                        producto_porc_desc_max = PorcentajeDescuentoMax; //y
                        if (cliente_porc_desc <= producto_porc_desc_max)
                        {
                            producto_porc_desc = cliente_porc_desc;
                            producto_porc_desc_max = cliente_porc_desc;
                        }
                        else
                        {
                            producto_porc_desc = producto_porc_desc_max;
                            producto_porc_desc_max = producto_porc_desc_max;
                        }
                    }
                    else
                    {
                        producto_porc_desc_max = 100;
                    }
                    producto_seleccionado.PorcentajeDescuentoMax = producto_porc_desc_max;
                    // Because an empty discount entry falls back to the placeholder, users with
                    // SugiereDescuentoMax get the suggested discount simply by leaving the field
                    // blank.
                    if (MVM._Usuario.SugiereDescuentoMax)
                    {
                        txt_ps_porc_descuento_ph = producto_porc_desc.ToString();
                    }
                    else
                    {
                        txt_ps_porc_descuento_ph = "0";
                    }

                    // The placeholder price is the list price. The flow continues in
                    // btp_agr_producto_ps_Command or in btp_can_Command.
                    txt_ps_precio_ph = PrecioUnitario.ToString();
                    await PopupNavigation.Instance.PushAsync(new ProformaProductoSeleccionadoPopup(), true);
                }
            }
        }

        /// <summary>
        /// Tax on the discounted subtotal. For example, quantity 2 at 500 gives 1000, a 10%
        /// discount removes 100, and 13% of the remaining 900 gives 117.
        /// </summary>
        double CalcularImp(double cantidad, double precio_unitario, double porcentaje_desc, double porcentaje_imp)
        {
            double Subtotal = cantidad * precio_unitario;
            double Descuento = Subtotal * porcentaje_desc / 100;
            double MontoImpuesto = (Subtotal - Descuento) * porcentaje_imp / 100;

            return MontoImpuesto;
        }
        #endregion




        #region Car
        /// <summary>
        /// Rereads the cart from storage. Setting the search to "" then runs the cart search
        /// setter, which rebuilds lv_carrito from the new ListaCarrito without a filter.
        /// </summary>
        async void CargarCarrito()
        {
            ListaCarrito = await dataService.ObtenerCarrito();
            lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito);
            sbr_carrito = "";
        }
        /// <summary>
        /// Zeroes the footer text, deletes every stored cart line, and sets the bound list to null.
        /// Tax rows are not deleted here.
        /// </summary>
        async void BorrarCarrito()
        {
            txt_subtotal = "0.00";
            txt_descuentos = "0.00";
            txt_impuestos = "0.00";
            txt_total = "0.00";

            await dataService.DeleteAll<TLineasTem>("TLineasTem");
            lv_carrito = null;
        }

        /// <summary>
        /// Copies the tapped cart line into producto_car_seleccionado and shows its current
        /// quantity, price and discount as placeholders. Quantity, price and discount are not
        /// copied, because the edit command always sets them from the popup fields.
        /// </summary>
        async void CarritoSeleccionado()
        {
            if (lv_carrito_seleccionado != null)
            {
                int Linea = lv_carrito_seleccionado.Linea;
                string CodigoArticulo = lv_carrito_seleccionado.CodigoArticulo;
                double Cantidad = lv_carrito_seleccionado.Cantidad;
                string DetalleArticulo = lv_carrito_seleccionado.DetalleArticulo;
                string EsServicio = lv_carrito_seleccionado.EsServicio;
                double PrecioUnitario = lv_carrito_seleccionado.PrecioUnitario;
                double PorcentajeDescuento = lv_carrito_seleccionado.PorcentajeDescuento;
                double PorcentajeImpuesto = lv_carrito_seleccionado.PorcentajeImpuesto;
                double MontoExoneracion = lv_carrito_seleccionado.MontoExoneracion;
                int PorcentajeDescuentoMax = lv_carrito_seleccionado.PorcentajeDescuentoMax;

                producto_car_seleccionado = new TLineasTem();
                producto_car_seleccionado.Linea = Linea;
                producto_car_seleccionado.CodigoArticulo = CodigoArticulo;
                producto_car_seleccionado.DetalleArticulo = DetalleArticulo;
                producto_car_seleccionado.EsServicio = EsServicio;
                producto_car_seleccionado.PrecioUnitario = PrecioUnitario;
                producto_car_seleccionado.PorcentajeImpuesto = PorcentajeImpuesto;
                producto_car_seleccionado.MontoExoneracion = MontoExoneracion;
                producto_car_seleccionado.PorcentajeDescuentoMax = PorcentajeDescuentoMax;
                producto_car_seleccionado.Existencia = lv_carrito_seleccionado.Existencia;

                txt_car_descripcion = "Cod: " + CodigoArticulo + "\n" + DetalleArticulo + "\nPrecio: " + PrecioUnitario.ToString("###,###,###,##0.00");
                if (MVM._Usuario.AppUsaERP)
                {
                    txt_car_descripcion = txt_car_descripcion + "\nExistencia: " + lv_carrito_seleccionado.Existencia.ToString("###,###,###,###.##");
                }
                // An untouched entry keeps the line's current values, because the edit command
                // falls back to these placeholders.
                txt_car_cantidad_ph = Convert.ToString(Cantidad);
                txt_car_precio_ph = Convert.ToString(PrecioUnitario);
                txt_car_porc_descuento_ph = Convert.ToString(PorcentajeDescuento);
                await PopupNavigation.Instance.PushAsync(new ProformaProductoCarritoPopup(), true);
            }
        }

        /// <summary>
        /// Reads the order totals from storage and formats them for the footer. When the result is
        /// null, the footer keeps its previous text.
        /// </summary>
        async void CalcularTotales()
        {
            var totales = await dataService.CalcularTotales("", "");
            if (totales != null)
            {
                txt_subtotal = totales.Subtotal.ToString("###,###,###,##0.00");
                txt_descuentos = totales.TotalDescuentos.ToString("###,###,###,##0.00");
                txt_impuestos = totales.TotalImpuestos.ToString("###,###,###,##0.00");
                txt_total = totales.Total.ToString("###,###,###,##0.00");
            }
        }
        #endregion


        /// <summary>
        /// Resets the cart popup fields and the copied line. Setting the selection to null
        /// re-enters the setter, and CarritoSeleccionado then does nothing.
        /// </summary>
        void Limpiar_carrito_popup()
        {
            txt_car_cantidad = "";
            txt_car_cantidad_ph = "1";
            txt_car_precio = "";
            txt_car_precio_ph = "0";
            txt_car_porc_descuento = "";
            txt_car_porc_descuento_ph = "0";
            txt_car_descripcion = "";

            producto_car_seleccionado = null;
            lv_carrito_seleccionado = null;
        }
        /// <summary>
        /// Resets the product popup fields, the prepared line and both tax rows, so a later
        /// selection starts clean. Setting the selection to null does not reopen the popup.
        /// </summary>
        void Limpiar_producto_popup()
        {
            txt_ps_cantidad = "";
            txt_ps_cantidad_ph = "1";
            txt_ps_precio = "";
            txt_ps_precio_ph = "0";
            txt_ps_porc_descuento = "";
            txt_ps_porc_descuento_ph = "0";
            txt_ps_descripcion = "";

            producto_seleccionado = null;
            producto_impuesto_venta_seleccionado = null;
            producto_impuesto_servicio_seleccionado = null;
            lv_producto_seleccionado = null;
        }
        #endregion


        #region DocPag
        /// <summary>
        /// Returns the first failed check as an error message, or "" when every check passes. The
        /// checks run in this order: header, cart list, credit term format, exchange rate, customer
        /// code, and total.
        /// </summary>
        string VerificarDocumento()
        {
            string respuesta = "";
            if (Documento == null)
            {
                respuesta = "Error: Documento en blanco";
                return respuesta;
            }
            if (lv_carrito == null)
            {
                respuesta = "Error: Se deben enviar Lineas en el pedido";
                return respuesta;
            }
            int intPlazoCredito;
            // An empty term is accepted, while a non-numeric one such as "30d" is rejected.
            if(!string.IsNullOrEmpty(Documento.PlazoCredito))
            {
                if (!int.TryParse(Documento.PlazoCredito, out intPlazoCredito))
                {
                    respuesta = "Error: Formato del plazo del crédito incorrecto";
                    return respuesta;
                }
            }
            double dblTipoCambio;
            if(!string.IsNullOrEmpty(Documento.TipoCambio.ToString()))
            {
                if (!double.TryParse(Documento.TipoCambio.ToString(), out dblTipoCambio))
                {
                    respuesta = "Error: Formato del tipo de cambio incorrecto";
                    return respuesta;
                }
            }
            if (string.IsNullOrEmpty(Documento.CodigoCliente))
            {
                respuesta = "Error: Documento sin Codigo Cliente";
                return respuesta;
            }
            // The apply command copies the stored totals into Documento before calling this
            // method. A cart whose total is 0, for example one with only zero-priced lines, is
            // therefore rejected.
            if (Documento.Total <= 0)
            {
                respuesta = "Error: Documento en 0";
                return respuesta;
            }

            return respuesta;
        }
        #endregion


        string VerificaCorreo(string CorreoElectronico)
        {
            string respuesta = "";
            if (!string.IsNullOrEmpty(CorreoElectronico))
            {
                CorreoElectronico = CorreoElectronico.Replace(",", ";");
                if (!CorreoElectronico.Contains("@"))
                {
                    respuesta = "Error: Formato del correo (" + CorreoElectronico + ") incorrecto, no contiene @";
                    return respuesta;
                }
                if (!CorreoElectronico.Split('@')[1].Contains("."))
                {
                    respuesta = "Error: Formato del correo (" + CorreoElectronico + ") incorrecto";
                    return respuesta;
                }
                // The length limit applies to the whole list after commas are replaced, not to
                // each address.
                if (CorreoElectronico.Length > 120)
                {
                    respuesta = "Error: Correo (" + CorreoElectronico + ") no puede ser mayor de 120 caracteres";
                    return respuesta;
                }
                // Each address in the list is checked with Utility.EsCorreoValido. A single
                // address, with no semicolon, gets only the three checks above.
                if (CorreoElectronico.Contains(";"))
                {
                    string[] array = CorreoElectronico.Split(';');
                    for (int i = 0; i <= array.Count() - 1; i++)
                    {
                        if (!Utility.EsCorreoValido(array[i]))
                        {
                            respuesta = "Error: Formato del correo (" + array[i] + ") es incorrecto";
                            return respuesta;
                        }
                    }
                }
            }
            return respuesta;
        }

        #region Commands     
        /// <summary>
        /// Each command property returns a new RelayCommand on every read, bound to the matching
        /// _Command method below.
        /// </summary>
        public ICommand btp_can                                         //CANCELAR POPUP
        {
            get { return new RelayCommand(btp_can_Command); }
        }

        public ICommand sbr_cmd_clientes                                //DOC_CLI
        {
            get { return new RelayCommand(sbr_cmd_clientes_Command); }
        }

        public ICommand sbr_cmd_productos                               //DOC_PRO
        {
            get { return new RelayCommand(sbr_cmd_productos_Command); }
        }
        public ICommand sbr_cmd_carrito                                 //DOC_PRO
        {
            get { return new RelayCommand(sbr_cmd_carrito_Command); }
        }

        public ICommand btn_tab_producto                                //DOC_PRO->TAB
        {
            get { return new RelayCommand(btn_tab_producto_Command); }
        }
        public ICommand btn_tab_carrito                                 //DOC_PRO->TAB
        {
            get { return new RelayCommand(btn_tab_carrito_Command); }
        }

        public ICommand btp_agr_producto_ps                             //DOC_PRO->PS, agregar al carrito
        {
            get { return new RelayCommand(btp_agr_producto_ps_Command); }
        }

        public ICommand btp_eli_producto_car                            //DOC_PRO->CAR, borrar item carrito
        {
            get { return new RelayCommand(btp_eli_producto_car_Command); }
        }
        public ICommand btp_edi_producto_car                            //DOC_PRO->CAR, editar item carrito
        {
            get { return new RelayCommand(btp_edi_producto_car_Command); }
        }

        /// <summary>
        /// Opens the apply confirmation popup. The popup's own button, btp_apl_documento, then
        /// saves and sends the order.
        /// </summary>
        public ICommand btn_apl_documento                               //DOC_PAG, boton aplicar docuemnto
        {
            get { return new RelayCommand(btn_apl_documento_Command); }
        }

        public ICommand btp_apl_documento                               //DOC_PAG, boton aplicar docuemnto
        {
            get { return new RelayCommand(btp_apl_documento_Command); }
        }

        public ICommand btp_aceptar_doc_aplicado                        //POPUP DOC_INFO, boton aceptar
        {
            get { return new RelayCommand(btp_aceptar_doc_aplicado_Command); }
        }
        #endregion


        /// <summary>
        /// Closes the top popup and then clears the state of both the product popup and the cart
        /// popup, whichever one was open.
        /// </summary>
        async void btp_can_Command()                                    //POPUP, boton cancelar
        {
            await PopupNavigation.Instance.PopAsync(true);
            Limpiar_producto_popup();
            Limpiar_carrito_popup();
        }

        /// <summary>
        /// An empty search reloads every customer, and any other text is lowercased before the
        /// query.
        /// </summary>
        void sbr_cmd_clientes_Command()
        {
            if (string.IsNullOrEmpty(sbr_clientes))
            {
                CargarClientes("");
            }
            else
            {
                CargarClientes(sbr_clientes.ToLower());
            }
        }

        /// <summary>
        /// Uses the accepted customer's price type, or the default when none is accepted. In ERP
        /// mode the search does nothing until a customer is accepted, and it does nothing when no
        /// user is logged in.
        /// </summary>
        void sbr_cmd_productos_Command()
        {
            if (MVM._Usuario != null)
            {
                string _CodigoTipoPrecioLocal = _CodigoTipoPrecio;
                if (cliente_seleccionado != null)
                {
                    _CodigoTipoPrecioLocal = cliente_seleccionado.CodigoTipoPrecio;
                }
                if (MVM._Usuario.AppUsaERP)
                {
                    if (cliente_seleccionado == null)
                    {
                        return;
                    }
                }

                if (string.IsNullOrEmpty(sbr_productos))
                {
                    CargarProductos(_CodigoTipoPrecioLocal, "", pck_moneda_sel.Key.ToString());
                }
                else
                {
                    CargarProductos(_CodigoTipoPrecioLocal, sbr_productos.ToLower(), pck_moneda_sel.Key.ToString());
                }
            }
        }

        /// <summary>
        /// Case-insensitive filter on article code or description. For example, "ab" matches the
        /// code "XAB1".
        /// </summary>
        void sbr_cmd_carrito_Command()
        {
            if (string.IsNullOrEmpty(sbr_carrito))
            {
                lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito);
            }
            else
            {
                lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito.Where(l => (l.CodigoArticulo.ToLower().Contains(sbr_carrito.ToLower())) || (l.DetalleArticulo.ToLower().Contains(sbr_carrito.ToLower()))));
            }
        }

        /// <summary>
        /// Shows the product list and marks its tab as active.
        /// </summary>
        void btn_tab_producto_Command()
        {
            vi_prod = true;
            vi_prod_car = false;
            col_btn_tab_producto = Color.FromHex("#022a44");
            col_btn_tab_carrito = Color.FromHex("#093969");
        }
        /// <summary>
        /// Shows the cart list and marks its tab as active.
        /// </summary>
        void btn_tab_carrito_Command()
        {
            vi_prod = false;
            vi_prod_car = true;
            col_btn_tab_producto = Color.FromHex("#093969");
            col_btn_tab_carrito = Color.FromHex("#022a44");
        }

        /// <summary>
        /// Turns the product popup entries into a stored cart line with its tax rows. Any failed
        /// check shows an alert and keeps the popup open.
        /// </summary>
        async void btp_agr_producto_ps_Command()                      //POPUP PS, boton agregar
        {
            if (producto_seleccionado != null)
            {
                txt_ps_cantidad = Utility.ReplacePunto(txt_ps_cantidad);
                txt_ps_cantidad_ph = Utility.ReplacePunto(txt_ps_cantidad_ph);
                txt_ps_precio = Utility.ReplacePunto(txt_ps_precio);
                txt_ps_precio_ph = Utility.ReplacePunto(txt_ps_precio_ph);
                txt_ps_porc_descuento = Utility.ReplacePunto(txt_ps_porc_descuento);
                txt_ps_porc_descuento_ph = Utility.ReplacePunto(txt_ps_porc_descuento_ph);

                // Placeholders give the defaults and non-empty entries override them. For example,
                // an empty quantity with placeholder "1" gives quantity 1.
                double cantidad = Convert.ToDouble(txt_ps_cantidad_ph);
                double porcentaje_desc = Convert.ToDouble(txt_ps_porc_descuento_ph);
                double porcentaje_impuesto = 0;
                double precio = Convert.ToDouble(txt_ps_precio_ph);
                if (!string.IsNullOrEmpty(txt_ps_cantidad))
                {
                    cantidad = Convert.ToDouble(txt_ps_cantidad);
                }
                if (!string.IsNullOrEmpty(txt_ps_precio))
                {
                    precio = Convert.ToDouble(txt_ps_precio);
                }
                if (!string.IsNullOrEmpty(txt_ps_porc_descuento))
                {
                    porcentaje_desc = Convert.ToDouble(txt_ps_porc_descuento);
                }

                // The discount limit is checked first. A discount above PorcentajeDescuentoMax
                // clears only the discount entry.
                if (porcentaje_desc > producto_seleccionado.PorcentajeDescuentoMax)
                {
                    txt_ps_porc_descuento = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El descuento máximo del producto es: " + producto_seleccionado.PorcentajeDescuentoMax.ToString(), "Aceptar");
                    return;
                }

                // The quantity must be above 0, while a price or discount of 0 is accepted.
                if (cantidad > 0 && precio >= 0 && porcentaje_desc >= 0)
                {
                    producto_seleccionado.Cantidad = cantidad;
                    producto_seleccionado.PrecioUnitario = precio;
                    producto_seleccionado.PorcentajeDescuento = porcentaje_desc;

                    if (MVM._Usuario.AppUsaERP)
                    {
                        // A quantity above stock is allowed only with VentasSinExistencia and the
                        // user's confirmation.
                        if (producto_seleccionado.Cantidad > producto_seleccionado.Existencia)
                        {
                            if (MVM._Usuario.VentasSinExistencia)
                            {
                                bool answer = await Application.Current.MainPage.DisplayAlert("Alerta", "¿Desea facturar la cantidad mayor a la existencia?", "Aceptar", "Cancelar");
                                if (!answer)
                                {
                                    txt_ps_cantidad = "";
                                    return;
                                }
                            }
                            else
                            {
                                txt_ps_cantidad = "";
                                await Application.Current.MainPage.DisplayAlert("Alerta", "La cantidad digitada es mayor a la existencia.", "Aceptar");
                                return;
                            }
                        }
                        // Without HaceBonificaciones, a price of 0 or less is rejected. With it, a
                        // price of 0 passes, and any positive price must equal the placeholder
                        // list price.
                        if (!MVM._Usuario.HaceBonificaciones)
                        {
                            if (producto_seleccionado.PrecioUnitario <= 0)
                            {
                                await Application.Current.MainPage.DisplayAlert("Alerta", "El precio es 0 o menor.", "Aceptar");
                                return;
                            }
                        }
                        else
                        {
                            if (producto_seleccionado.PrecioUnitario > 0)
                            {
                                if (Convert.ToDouble(txt_ps_precio_ph) != producto_seleccionado.PrecioUnitario)
                                {
                                    await Application.Current.MainPage.DisplayAlert("Alerta", "El precio del producto no puede ser modificado.", "Aceptar");
                                    return;
                                }
                            }
                        }
                    }

                    // The tax rows are inserted only after all checks pass, so a rejected entry
                    // leaves no tax rows behind. Each tax row keeps its own amount, and the two
                    // are summed into the line's tax amount.
                    double MontoImpuesto = 0;
                    if (producto_impuesto_venta_seleccionado != null)
                    {
                        MontoImpuesto = MontoImpuesto + CalcularImp(cantidad, precio, porcentaje_desc, producto_impuesto_venta_seleccionado.PorcentajeImpuesto);
                        producto_impuesto_venta_seleccionado.MontoImpuesto = MontoImpuesto;
                        // When both tax rows exist, the line keeps the second tax's rate, because
                        // that assignment comes last.
                        porcentaje_impuesto = producto_impuesto_venta_seleccionado.PorcentajeImpuesto;
                        await dataService.Insert(producto_impuesto_venta_seleccionado);
                    }
                    if (producto_impuesto_servicio_seleccionado != null)
                    {
                        producto_impuesto_servicio_seleccionado.MontoImpuesto = CalcularImp(cantidad, precio, porcentaje_desc, producto_impuesto_servicio_seleccionado.PorcentajeImpuesto);
                        MontoImpuesto = MontoImpuesto + producto_impuesto_servicio_seleccionado.MontoImpuesto;
                        porcentaje_impuesto = producto_impuesto_servicio_seleccionado.PorcentajeImpuesto;
                        await dataService.Insert(producto_impuesto_servicio_seleccionado);
                    }
                    producto_seleccionado.PorcentajeImpuesto = porcentaje_impuesto;
                  
                    // For example, quantity 3 at 200 gives a subtotal of 600, a 10% discount of
                    // 60, 13% tax of 70.2, and a total of 610.2.
                    double Subtotal = producto_seleccionado.Cantidad * precio;
                    double Descuento = Subtotal * porcentaje_desc / 100;
                    double Total = Subtotal - Descuento + MontoImpuesto;

                    producto_seleccionado.Subtotal = Subtotal;
                    producto_seleccionado.Descuento = Descuento;
                    producto_seleccionado.Impuesto = MontoImpuesto;
                    producto_seleccionado.Total = Total;

                    // After the line is stored, the cart and footer are reloaded from storage, and
                    // the popup is cleared and closed.
                    await dataService.Insert(producto_seleccionado);
                    CargarCarrito();
                    CalcularTotales();
                    Limpiar_producto_popup();

                    await PopupNavigation.Instance.PopAsync(true);
                }
                else
                {
                    // Clears all three entries, so the placeholders apply on the next try.
                    txt_ps_cantidad = "";
                    txt_ps_precio = "";
                    txt_ps_porc_descuento = "";

                    await Application.Current.MainPage.DisplayAlert("Alerta", "La cantidad, el precio o el descuento es menor a 0", "Aceptar");
                }
            }
        }

        /// <summary>
        /// Asks before deleting. A confirmed delete removes the line's tax rows and then the line,
        /// calls UpdateLinea, and refreshes the cart and footer. Cancelling leaves the popup open.
        /// </summary>
        async void btp_eli_producto_car_Command()                         //POPUP CAR, boton eliminar
        {
            bool answer = await Application.Current.MainPage.DisplayAlert("Eliminar", "¿Eliminar el producto?", "Aceptar", "Cancelar");
            if (answer)
            {
                if (producto_car_seleccionado != null)
                {
                    await dataService.DeleteImpuesto(producto_car_seleccionado.Linea.ToString());
                    await dataService.Delete(producto_car_seleccionado);
                    await dataService.UpdateLinea();
                    CargarCarrito();
                    CalcularTotales();
                    Limpiar_carrito_popup();
                }

                await PopupNavigation.Instance.PopAsync(true);
            }
        }
        /// <summary>
        /// Writes the popup values back to the copied cart line after the same ERP checks as the
        /// add command. It then recalculates both tax rows and the line totals.
        /// </summary>
        async void btp_edi_producto_car_Command()                       //POPUP CAR, boton editar
        {
            if (producto_car_seleccionado != null)
            {
                txt_car_cantidad_ph = Utility.ReplacePunto(txt_car_cantidad_ph);
                txt_car_precio_ph = Utility.ReplacePunto(txt_car_precio_ph);
                txt_car_porc_descuento_ph = Utility.ReplacePunto(txt_car_porc_descuento_ph);

                // An empty entry takes the current value from its placeholder, so only the fields
                // the user changed are different.
                if (string.IsNullOrEmpty(txt_car_cantidad))
                {
                    txt_car_cantidad = txt_car_cantidad_ph;
                }
                else
                {
                    txt_car_cantidad = Utility.ReplacePunto(txt_car_cantidad);
                }
                if (string.IsNullOrEmpty(txt_car_precio))
                {
                    txt_car_precio = txt_car_precio_ph;
                }
                else
                {
                    txt_car_precio = Utility.ReplacePunto(txt_car_precio);
                }
                if (string.IsNullOrEmpty(txt_car_porc_descuento))
                {
                    txt_car_porc_descuento = txt_car_porc_descuento_ph;
                }
                else
                {
                    txt_car_porc_descuento = Utility.ReplacePunto(txt_car_porc_descuento);
                }
                producto_car_seleccionado.Cantidad = Convert.ToDouble(txt_car_cantidad);
                producto_car_seleccionado.PrecioUnitario = Convert.ToDouble(txt_car_precio);
                producto_car_seleccionado.PorcentajeDescuento = Convert.ToDouble(txt_car_porc_descuento);

                if (MVM._Usuario.AppUsaERP)
                {
                    if (producto_car_seleccionado.Cantidad > producto_car_seleccionado.Existencia)
                    {
                        if (MVM._Usuario.VentasSinExistencia)
                        {
                            bool answer = await Application.Current.MainPage.DisplayAlert("Alerta", "¿Desea facturar la cantidad mayor a la existencia?", "Aceptar", "Cancelar");
                            if (!answer)
                            {
                                txt_car_cantidad = "";
                                return;
                            }
                        }
                        else
                        {
                            txt_car_cantidad = "";
                            await Application.Current.MainPage.DisplayAlert("Alerta", "La cantidad digitada es mayor a la existencia.", "Aceptar");
                            return;
                        }
                    }
                    if (!MVM._Usuario.HaceBonificaciones)
                    {
                        if (producto_car_seleccionado.PrecioUnitario <= 0)
                        {
                            await Application.Current.MainPage.DisplayAlert("Alerta", "El precio es 0 o menor.", "Aceptar");
                            return;
                        }
                    }
                    else
                    {
                        if (producto_car_seleccionado.PrecioUnitario > 0)
                        {
                            if (Convert.ToDouble(txt_car_precio_ph) != producto_car_seleccionado.PrecioUnitario)
                            {
                                await Application.Current.MainPage.DisplayAlert("Alerta", "El precio del producto no puede ser modificado.", "Aceptar");
                                return;
                            }
                        }
                    }
                }
                // Only a negative quantity is rejected here, so a quantity of 0 is stored, unlike
                // in the add command.
                if (producto_car_seleccionado.Cantidad < 0)
                {
                    txt_car_cantidad = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "La cantidad es menor a 0", "Aceptar");
                    return;
                }
                if (producto_car_seleccionado.PorcentajeDescuento > producto_car_seleccionado.PorcentajeDescuentoMax)
                {
                    txt_car_porc_descuento = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El descuento máximo del producto es: " + producto_car_seleccionado.PorcentajeDescuentoMax.ToString(), "Aceptar");
                    return;
                }
                
                // Each stored tax row is updated with its own amount, and the line's tax is their
                // sum. A tax row that does not exist is skipped.
                double MontoImpuesto = 0;
                TImpuestosTem ti = await dataService.ObtenerImpuesto(producto_car_seleccionado.Linea.ToString(), "01");
                if (ti != null)
                {
                    MontoImpuesto = MontoImpuesto + CalcularImp(producto_car_seleccionado.Cantidad, producto_car_seleccionado.PrecioUnitario, producto_car_seleccionado.PorcentajeDescuento, ti.PorcentajeImpuesto);
                    await dataService.UpdateImpuesto(producto_car_seleccionado.Linea.ToString(), "01", MontoImpuesto.ToString());
                }

                if (!string.IsNullOrEmpty(CodigoOtroImpuesto))
                {
                    TImpuestosTem ti2 = await dataService.ObtenerImpuesto(producto_car_seleccionado.Linea.ToString(), CodigoOtroImpuesto);
                    if (ti2 != null)
                    {
                        double MontoImpuestoOtro = CalcularImp(producto_car_seleccionado.Cantidad, producto_car_seleccionado.PrecioUnitario, producto_car_seleccionado.PorcentajeDescuento, ti2.PorcentajeImpuesto);
                        MontoImpuesto = MontoImpuesto + MontoImpuestoOtro;
                        await dataService.UpdateImpuesto(producto_car_seleccionado.Linea.ToString(), CodigoOtroImpuesto, MontoImpuestoOtro.ToString());
                    }
                }
                // Same line formula as the add command: subtotal minus discount plus tax.
                double Subtotal = producto_car_seleccionado.Cantidad * producto_car_seleccionado.PrecioUnitario;
                double Descuento = Subtotal * producto_car_seleccionado.PorcentajeDescuento / 100;
                double Total = Subtotal - Descuento + MontoImpuesto;

                producto_car_seleccionado.Subtotal = Subtotal;
                producto_car_seleccionado.Descuento = Descuento;
                producto_car_seleccionado.Impuesto = MontoImpuesto;
                producto_car_seleccionado.Total = Total;


                await dataService.Update(producto_car_seleccionado);
                CargarCarrito();
                CalcularTotales();
                Limpiar_carrito_popup();
            }

            // The popup also closes when no line is selected. Failed checks return earlier and
            // leave it open.
            await PopupNavigation.Instance.PopAsync(true);
        }

        async void btn_apl_documento_Command()                            //DOC_PAG, boton aplicar docuemnto
        {
            //PUPUP FORM
            await PopupNavigation.Instance.PushAsync(new ProformaAplicarPopup(), true);
        }

        /// <summary>
        /// Fills Documento from the screen, checks it, saves it with its lines, and sends pending
        /// orders. Two popups are open here, the apply popup and EnviandoPopup, so every failure
        /// path closes two popups before showing its alert.
        /// </summary>
        async void btp_apl_documento_Command()                            //POPUP DOC_PAG , boton aplicar documento
        {
            //PUPUP FORM
            btp_apl_documento_enable = false;
            await PopupNavigation.Instance.PushAsync(new EnviandoPopup(), true);

            // The consecutive number is built from the current local time as yyyyMMddHHmmss. For
            // example, 2:05:09 pm on 3 March of year 2024 gives "20240303140509". Two orders
            // applied within the same second get the same number. Every part is read from the same
            // instant.
            DateTime ahora = DateTime.Now;
            string NumeroConsecutivo = ahora.Year.ToString() + ahora.Month.ToString("00") + ahora.Day.ToString("00") + ahora.Hour.ToString("00") + ahora.Minute.ToString("00") + ahora.Second.ToString("00");
            Documento.NumeroConsecutivo = NumeroConsecutivo;

            // The picker values, when selected, replace the defaults set by IniciarDocumento.
            if (pck_tipo_documento_sel != null)
            {
                Documento.TipoDocumento = pck_tipo_documento_sel.Key.ToString();
            }

            Documento.FechaEmision = DateTime.Now;

            if (pck_moneda_sel != null)
            {
                Documento.CodigoMoneda = pck_moneda_sel.Key.ToString();
            }
            // An empty exchange rate is stored as 0.
            if (string.IsNullOrEmpty(txt_tipo_cambio.ToString()))
            {
                txt_tipo_cambio = "0";
            }
            txt_tipo_cambio = Utility.ReplacePunto(txt_tipo_cambio);
            Documento.TipoCambio = Convert.ToDouble(txt_tipo_cambio.ToString());

            if (pck_condicion_sel != null)
            {
                Documento.CondicionVenta = pck_condicion_sel.Key.ToString();
            }
            if (string.IsNullOrEmpty(txt_plazo.ToString()))
            {
                txt_plazo = "0";
            }
            Documento.PlazoCredito = txt_plazo.ToString();

            Documento.Observacion = txt_observacion.ToString();
            Documento.Usuario = MVM._Usuario.Usuario;

            // The position is read only when the user setting and the switch are both on.
            // Otherwise latitude and longitude are stored as "".
            if (MVM._Usuario.UsarCoordenadas)
            {
                if (swt_coordenadas)
                {
                    var pos = await Utility.ObtenerPosicion();
                    if (pos != null)
                    {
                        Documento.Latitud = pos.Latitude.ToString();
                        Documento.Longitud = pos.Longitude.ToString();
                    }
                    else
                    {
                        btp_apl_documento_enable = true;
                        await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PopAsync(true);
                        await Application.Current.MainPage.DisplayAlert("Alerta", "No se pudo obtener las coordenadas, verifique que el GPS este activado y que la App tenga los permisos de Localización, he intente nuevamente.", "Aceptar");
                        return;
                    }
                }
                else
                {
                    Documento.Latitud = "";
                    Documento.Longitud = "";
                }
            }
            else
            {
                Documento.Latitud = "";
                Documento.Longitud = "";
            }

            if (MVM._Usuario.AppUsaERP)
            {
                if ((!string.IsNullOrEmpty(Documento.PlazoCredito)) && (!string.IsNullOrEmpty(Documento.PlazoCreditoCliente)))
                {
                    // A term that is not a whole number is left to VerificarDocumento below, which
                    // rejects it.
                    int.TryParse(Documento.PlazoCredito, out int xUserPlazo);
                    int.TryParse(Documento.PlazoCreditoCliente, out int xCustPlazo);

                    // For example, a term of 45 against a customer limit of 30 is rejected, while
                    // 30 against 30 passes.
                    if (xUserPlazo > xCustPlazo)
                    {
                        btp_apl_documento_enable = true;
                        await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PopAsync(true);
                        await Application.Current.MainPage.DisplayAlert("Alerta", "El plazo de crédito del cliente es mayor al permitido.", "Aceptar");
                        return;
                    }
                }
            }

            Documento.Enviado = false;


            // The header totals are recalculated from the stored lines. When the result is null,
            // the totals set by IniciarDocumento remain.
            var totales = await dataService.CalcularTotales("", "");
            if (totales != null)
            {
                Documento.SubTotal = Convert.ToDouble(totales.Subtotal);
                Documento.Descuentos = Convert.ToDouble(totales.TotalDescuentos);
                Documento.Impuestos = Convert.ToDouble(totales.TotalImpuestos);
                Documento.Total = Convert.ToDouble(totales.Total);
            }


            string verificar = VerificarDocumento();
            if (!string.IsNullOrEmpty(verificar))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", verificar, "Aceptar");
                return;
            }

            // The header is inserted first, then the cart lines are copied under the same
            // consecutive number.
            await dataService.Insert(Documento);
            await dataService.InsertLineasPedidos(Documento.NumeroConsecutivo);

            // The order is saved locally before it is sent, so a failed send still leaves it on
            // the device. The reply is read in three ways. Text containing "Error" aborts and
            // takes the saved order off again, since the cart stays and applying it again saves it
            // anew. Text of the form "sent|unsent" is shown as two counts. Any other text is shown
            // followed by "Guardado correctamente".
            string respuesta_sesion = await Utility.EnviarPedidosPendientes(Documento.NumeroConsecutivo);

            if (respuesta_sesion.Contains("Error"))
            {
                await dataService.DeleteTPedidos(Documento.NumeroConsecutivo);
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                return;
            }

            // A reply like "3|1" shows 3 sent and 1 unsent. A reply of "0|0" shows that nothing is
            // pending. Each part is read with int.Parse.
            if (respuesta_sesion.Contains("|"))
            {
                string[] array = respuesta_sesion.Split('|');
                int enviados = int.Parse(array[0].ToString());
                int no_enviados = int.Parse(array[1].ToString());
                string tipo_doc = "Pedidos";
                if (pck_tipo_documento_sel.Key.ToString() == "Or")
                {
                    tipo_doc = "Ordenes App";
                }

                if (enviados > 0)
                {
                    vi_doc_enviados = true;
                    txt_doc_enviados = tipo_doc + " enviados: " + enviados.ToString();
                }
                if (no_enviados > 0)
                {
                    vi_doc_no_enviados = true;
                    txt_doc_no_enviados = tipo_doc + " sin enviar: " + no_enviados.ToString();
                }
                if (enviados == 0 && no_enviados == 0)
                {
                    vi_doc_info = true;
                    txt_doc_info = "No hay " + tipo_doc + " pendientes de enviar";
                }

                await PopupNavigation.Instance.PushAsync(new ProformaDocAplicadosPopup(), true);
            }
            else
            {
                vi_doc_info = true;
                txt_doc_info = respuesta_sesion + "\nGuardado correctamente";
                await PopupNavigation.Instance.PushAsync(new ProformaDocAplicadosPopup(), true);
            }

            // On success the result popup stays open. Its accept button closes the remaining
            // popups and starts a new order.
            btp_apl_documento_enable = true;
        }

        /// <summary>
        /// Closes the result popup and, when a printer is saved and devices are found, offers to
        /// print the order. It then resets for a new order and closes EnviandoPopup and the apply
        /// popup.
        /// </summary>
        async void btp_aceptar_doc_aplicado_Command()                        //POPUP DOC_INFO, boton aceptar
        {
            TImpresora ImpresoraGuardada = await dataService.ObtenerImpresora();

            await PopupNavigation.Instance.PopAsync(true);
            if (ImpresoraGuardada != null)
            {
                string[] datos_popup = Utility.ObtenerDispositivos();
                if (datos_popup.Count() > 0)
                {
                    string tipo_doc = "el pedido";
                    if (pck_tipo_documento_sel.Key.ToString() == "Or")
                    {
                        tipo_doc = "la orden App";
                    }

                    bool answer = await Application.Current.MainPage.DisplayAlert("Imprimir", "¿Desea imprimir " + tipo_doc + "?", "Aceptar", "Cancelar");
                    if (answer)
                    {
                        // Blocks the calling thread for three seconds before printing starts.
                        System.Threading.Thread.Sleep(3000);
                        await Utility.ImprimirPedido(Documento.NumeroConsecutivo);
                    }
                }
            }

            //Siempre limpiar el documento
            IniciarDocumento();
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PopAsync(true);
        }
    }
}
