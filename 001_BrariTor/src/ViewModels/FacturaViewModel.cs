/*
 * Drives the create-document screen for sales documents, proformas and typed-in purchases, chosen
 * by the mode string passed to the constructor. The header is built in Documento. Cart lines,
 * their tax rows and the attached references live in temporary tables reached through DataService,
 * and the on-screen lists are rebuilt from those tables after each change while the footer totals
 * come back from the data service. Setting the bound selection properties starts the flows for
 * customers, products, cart lines and references, most of which open a popup whose command checks
 * typed text against placeholders and user flags before writing to storage. Applying copies the
 * pickers into Documento and validates it. A purchase is then sent straight to the web service,
 * while other documents are stored with their lines and the pending documents are sent. Most of
 * these methods are async void and are started without being awaited by their callers.
 */
using GalaSoft.MvvmLight.Command;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model de Crear Documento: ventas y proformas (y las compras escritas a mano). Sigue
    /// la forma del pedido (ProformaViewModel) sobre TDocumentos.
    /// </summary>
    public class FacturaViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared instance. Its _Usuario decides most behaviour here: ERP use, price changes,
        /// selling without stock, bonuses, coordinates, returns, credit restriction, the second tax
        /// code and the credentials sent to the services.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();
        /// <summary>
        /// Created in IniciarDocumento, which the constructor calls first. Every storage call goes
        /// through it, and IniciarDocumento creates a new instance each time a document restarts.
        /// </summary>
        DataService dataService;

        /// <summary>
        /// Set only when a customer is chosen in ERP mode, and to 0 when that customer has none.
        /// When above 0, it replaces each picked product's sales tax percentage in
        /// ProductoSeleccionado.
        /// </summary>
        private double PorcentajeIvaEspecial;
        /// <summary>
        /// Price type used for product searches and manual customers. IniciarDocumento sets it to
        /// "0" for users without the ERP, a manual customer or an opened proforma replaces it, and
        /// otherwise it keeps "1".
        /// </summary>
        private string _CodigoTipoPrecio = "1";

        #region Propiedades
        /// <summary>
        /// The header being built. IniciarDocumento replaces it with a new instance each time a
        /// document starts, and btp_aceptar_doc_aplicado_Command may swap in the stored copy after
        /// sending.
        /// </summary>
        TDocumentos Documento;
        // El modo ("Factura", "Proforma" o "Compra") y el documento guardado con que se abrió.
        string Modo;
        /// <summary>
        /// When not null, IniciarDocumento loads it into the cart and the screen. In "Proforma"
        /// mode, applying then replaces the stored copy while keeping its internal number and key.
        /// btp_can_imprimir_Command sets it back to null.
        /// </summary>
        TDocumentos DocumentoOrigen;

        #region Controles


        #region doc_info

        /// <summary>
        /// Tax code for the second tax, taken from the user's UsaOtroImpuesto. When empty,
        /// products' other-tax percentages are ignored, and edits and purchases look up only "01"
        /// rows.
        /// </summary>
        string CodigoOtroImpuesto;

        bool att_ModificaPrecio;
        /// <summary>
        /// Bound flag that starts false for each new document and turns true only for users with
        /// ModificaPrecio.
        /// </summary>
        public bool ModificaPrecio
        {
            set { SetValue(ref att_ModificaPrecio, value); }
            get { return att_ModificaPrecio; }
        }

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
        /// <summary>
        /// The Obtener methods reset this and the other *_sel_idx properties to 0, so each picker
        /// starts on its first entry.
        /// </summary>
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
        /// In ERP mode this is enabled for customers with credit days and disabled for cash
        /// customers. Otherwise it stays enabled.
        /// </summary>
        public bool pck_condicion_enable
        {
            set { SetValue(ref att_pck_condicion_enable, value); }
            get { return att_pck_condicion_enable; }
        }
        string att_txt_plazo;
        public string txt_plazo
        {
            set { SetValue(ref att_txt_plazo, value); }
            get { return att_txt_plazo; }
        }
        bool att_txt_plazo_enable;
        /// <summary>
        /// Follows the same rule as pck_condicion_enable: only a cash customer in ERP mode locks
        /// the term field.
        /// </summary>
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
        /// Disabled once a customer is chosen in ERP mode, because the currency then follows the
        /// customer. It is enabled again only by a new document.
        /// </summary>
        public bool pck_moneda_enable
        {
            set { SetValue(ref att_pck_moneda_enable, value); }
            get { return att_pck_moneda_enable; }
        }
        string att_txt_tipo_cambio;
        /// <summary>
        /// The exchange rate is kept as text. CargarProductos converts it with the current culture
        /// and passes 0 when it is empty. Applying sets empty text to "0" and runs it through
        /// Utility.ReplacePunto before converting.
        /// </summary>
        public string txt_tipo_cambio
        {
            set { SetValue(ref att_txt_tipo_cambio, value); }
            get { return att_txt_tipo_cambio; }
        }
        #endregion


        #region doc_cli

        string att_sbr_clientes;
        public string sbr_clientes
        {
            // The search text is accepted only once the first list has loaded, so early bindings
            // do not trigger a search on an empty source.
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
        /// Null until the first CargarClientes finishes. While it is null, the sbr_clientes setter
        /// ignores search text.
        /// </summary>
        List<TClientes> ListaClientes;
        TClientes att_lv_cliente_seleccionado;
        public TClientes lv_cliente_seleccionado
        {
            // Setting the selection triggers the customer change flow, including its confirmation
            // dialog.
            set
            {
                SetValue(ref att_lv_cliente_seleccionado, value);
                ClienteSeleccionado();
            }
            get { return att_lv_cliente_seleccionado; }
        }
        /// <summary>
        /// The customer the document is built for, which is separate from the list's short-lived
        /// selection. Null means no customer yet, so the first pick is taken without asking for
        /// confirmation.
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
        /// vi_prod and vi_prod_car are always opposite. The tab commands and IniciarDocumento set
        /// them as a pair.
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
        public string sbr_productos
        {
            set
            {
                // Search text is accepted only once a product list exists. In ERP mode no list is
                // loaded until a customer is chosen, so typing before that does nothing.
                if (ListaProductos != null)
                {
                    SetValue(ref att_sbr_productos, value);
                    sbr_cmd_productos_Command();
                }
            }
            get { return att_sbr_productos; }
        }
        /// <summary>
        /// Unfiltered product list from the last query. Product searches query storage again
        /// instead of filtering this list.
        /// </summary>
        List<TProductos> ListaProductos;
        TProductos att_lv_producto_seleccionado;
        public TProductos lv_producto_seleccionado
        {
            // Setting the selection opens the product popup. Clearing it to null does nothing.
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

        string att_txt_ps_descripcion;
        public string txt_ps_descripcion
        {
            set { SetValue(ref att_txt_ps_descripcion, value); }
            get { return att_txt_ps_descripcion; }
        }
        string att_txt_ps_cantidad;
        /// <summary>
        /// Typed quantity. Its _ph partner holds the value used when the text is left blank. The
        /// same pairing applies to price and discount in this popup and in the cart popup.
        /// </summary>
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
        /// Pending cart line built by ProductoSeleccionado and stored by
        /// btp_agr_producto_ps_Command. Null means no product popup is in progress, and the add
        /// command does nothing in that case.
        /// </summary>
        TLineasTem producto_seleccionado;
        /// <summary>
        /// Tax rows for the pending line, keyed by its Linea number. They are written to storage
        /// only together with the line, and they are null when the product has no such tax.
        /// </summary>
        TImpuestosTem producto_impuesto_venta_seleccionado;
        TImpuestosTem producto_impuesto_servicio_seleccionado;

        #endregion


        #endregion


        #region car

        string att_sbr_carrito;
        public string sbr_carrito
        {
            set
            {
                // Search text is ignored until the first cart load has set ListaCarrito.
                // CargarCarrito resets this text to "" to rebuild the shown list.
                if (ListaCarrito != null)
                {
                    SetValue(ref att_sbr_carrito, value);
                    sbr_cmd_carrito_Command();
                }
            }
            get { return att_sbr_carrito; }
        }
        /// <summary>
        /// Cart as last read from storage. sbr_cmd_carrito_Command filters it in memory, so it must
        /// be reloaded by CargarCarrito after every insert, update or delete.
        /// </summary>
        List<TLineasTem> ListaCarrito;
        TLineasTem att_lv_carrito_seleccionado;
        public TLineasTem lv_carrito_seleccionado
        {
            // Setting the selection opens the edit popup for that cart line.
            set
            {
                SetValue(ref att_lv_carrito_seleccionado, value);
                CarritoSeleccionado();
            }
            get { return att_lv_carrito_seleccionado; }
        }
        ObservableCollection<TLineasTem> att_lv_carrito;
        public ObservableCollection<TLineasTem> lv_carrito
        {
            set { SetValue(ref att_lv_carrito, value); }
            get { return att_lv_carrito; }
        }

        #region car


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
        /// Copy of the tapped cart line, edited by the cart popup and written back with Update. It
        /// keeps the original Linea, so the tax lookups by line number find the rows of the same
        /// line.
        /// </summary>
        TLineasTem producto_car_seleccionado;

        #endregion


        #endregion

        bool att_swt_coordenadas;
        /// <summary>
        /// Only read when applying. With the user's UsarCoordenadas and this switch on, a missing
        /// device position stops the apply.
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
        public string txt_observacion
        {
            set { SetValue(ref att_txt_observacion, value); }
            get { return att_txt_observacion; }
        }

        #endregion



        #region doc_pag

        bool att_btp_apl_documento_enable;
        /// <summary>
        /// False while btp_apl_documento_Command runs. Each of that method's return paths sets it
        /// back to true.
        /// </summary>
        public bool btp_apl_documento_enable
        {
            set { SetValue(ref att_btp_apl_documento_enable, value); }
            get { return att_btp_apl_documento_enable; }
        }


        bool att_vi_doc_enviados;
        /// <summary>
        /// This flag and the two pairs below are shown in the result popup. IniciarDocumento hides
        /// all three and empties their text, so every new document starts clean.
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

        #region doc_ref

        bool att_vi_agr_referencia;
        /// <summary>
        /// Set to true for every new document. It is not changed anywhere else in this class.
        /// </summary>
        public bool vi_agr_referencia
        {
            set { SetValue(ref att_vi_agr_referencia, value); }
            get { return att_vi_agr_referencia; }
        }
        ObservableCollection<TReferenciasTem> att_lv_referencias_carrito;
        /// <summary>
        /// References already attached to the document, read from TReferenciasTem by
        /// CargarReferencias after every add or delete.
        /// </summary>
        public ObservableCollection<TReferenciasTem> lv_referencias_carrito
        {
            set { SetValue(ref att_lv_referencias_carrito, value); }
            get { return att_lv_referencias_carrito; }
        }
        TReferenciasTem att_lv_referencias_carrito_seleccionado;
        public TReferenciasTem lv_referencias_carrito_seleccionado
        {
            // Elegir una referencia del documento pregunta si se elimina.
            set { SetValue(ref att_lv_referencias_carrito_seleccionado, value); ReferenciaCarritoSeleccionada(); }
            get { return att_lv_referencias_carrito_seleccionado; }
        }
        List<clasePicker> att_pck_tipo_doc_referencia;
        public List<clasePicker> pck_tipo_doc_referencia
        {
            set { SetValue(ref att_pck_tipo_doc_referencia, value); }
            get { return att_pck_tipo_doc_referencia; }
        }
        clasePicker att_pck_tipo_doc_referencia_sel;
        public clasePicker pck_tipo_doc_referencia_sel
        {
            set { SetValue(ref att_pck_tipo_doc_referencia_sel, value); }
            get { return att_pck_tipo_doc_referencia_sel; }
        }
        int att_pck_tipo_doc_referencia_sel_idx;
        public int pck_tipo_doc_referencia_sel_idx
        {
            set { SetValue(ref att_pck_tipo_doc_referencia_sel_idx, value); }
            get { return att_pck_tipo_doc_referencia_sel_idx; }
        }
        string att_txt_num_doc_referencia;
        public string txt_num_doc_referencia
        {
            set { SetValue(ref att_txt_num_doc_referencia, value); }
            get { return att_txt_num_doc_referencia; }
        }
        DateTime att_dpk_doc_referencia;
        public DateTime dpk_doc_referencia
        {
            set { SetValue(ref att_dpk_doc_referencia, value); }
            get { return att_dpk_doc_referencia; }
        }
        List<clasePicker> att_pck_tipo_referencia;
        public List<clasePicker> pck_tipo_referencia
        {
            set { SetValue(ref att_pck_tipo_referencia, value); }
            get { return att_pck_tipo_referencia; }
        }
        clasePicker att_pck_tipo_referencia_sel;
        public clasePicker pck_tipo_referencia_sel
        {
            set { SetValue(ref att_pck_tipo_referencia_sel, value); }
            get { return att_pck_tipo_referencia_sel; }
        }
        int att_pck_tipo_referencia_sel_idx;
        public int pck_tipo_referencia_sel_idx
        {
            set { SetValue(ref att_pck_tipo_referencia_sel_idx, value); }
            get { return att_pck_tipo_referencia_sel_idx; }
        }
        ObservableCollection<TDocumentos> att_lv_referencias;
        /// <summary>
        /// Stored documents found by btn_buscar_referencia_Command and offered as references.
        /// Picking one fills the reference form.
        /// </summary>
        public ObservableCollection<TDocumentos> lv_referencias
        {
            set { SetValue(ref att_lv_referencias, value); }
            get { return att_lv_referencias; }
        }
        TDocumentos att_lv_referencia_seleccionada;
        public TDocumentos lv_referencia_seleccionada
        {
            // Elegir un documento de la búsqueda lo toma como referencia.
            set { SetValue(ref att_lv_referencia_seleccionada, value); ReferenciaSeleccionada(); }
            get { return att_lv_referencia_seleccionada; }
        }
        #endregion

        #region doc_exonera

        List<clasePicker> att_pck_tipo_exoneracion;
        public List<clasePicker> pck_tipo_exoneracion
        {
            set { SetValue(ref att_pck_tipo_exoneracion, value); }
            get { return att_pck_tipo_exoneracion; }
        }
        clasePicker att_pck_tipo_exoneracion_sel;
        public clasePicker pck_tipo_exoneracion_sel
        {
            set { SetValue(ref att_pck_tipo_exoneracion_sel, value); }
            get { return att_pck_tipo_exoneracion_sel; }
        }
        string att_txt_num_doc_exonera;
        public string txt_num_doc_exonera
        {
            set { SetValue(ref att_txt_num_doc_exonera, value); }
            get { return att_txt_num_doc_exonera; }
        }
        string att_txt_nombre_institucion_exonera;
        public string txt_nombre_institucion_exonera
        {
            set { SetValue(ref att_txt_nombre_institucion_exonera, value); }
            get { return att_txt_nombre_institucion_exonera; }
        }
        DateTime att_dpk_doc_exonera;
        public DateTime dpk_doc_exonera
        {
            set { SetValue(ref att_dpk_doc_exonera, value); }
            get { return att_dpk_doc_exonera; }
        }
        List<clasePicker> att_pck_porcentaje_exonera;
        /// <summary>
        /// Filled by CargarPicker with 1% to 13%. The selected key is converted to an integer when
        /// the exemption is stored.
        /// </summary>
        public List<clasePicker> pck_porcentaje_exonera
        {
            set { SetValue(ref att_pck_porcentaje_exonera, value); }
            get { return att_pck_porcentaje_exonera; }
        }
        clasePicker att_pck_porcentaje_exonera_sel;
        public clasePicker pck_porcentaje_exonera_sel
        {
            set { SetValue(ref att_pck_porcentaje_exonera_sel, value); }
            get { return att_pck_porcentaje_exonera_sel; }
        }
        string att_btn_agr_exonera_lbl;
        /// <summary>
        /// "Agregar" until an exemption is stored on Documento, then "Editar". An opened proforma
        /// that already has an exemption number also shows "Editar".
        /// </summary>
        public string btn_agr_exonera_lbl
        {
            set { SetValue(ref att_btn_agr_exonera_lbl, value); }
            get { return att_btn_agr_exonera_lbl; }
        }
        #endregion

        #region doc_factura

        // El cliente que trajo la búsqueda de identificación, y si se está eligiendo su ubicación.
        TClientes cliente_manual;
        /// <summary>
        /// While true, the four location picker setters only record the selection. They skip
        /// clearing the lower levels and reloading, so SeleccionarUbicacion can set every level in
        /// turn.
        /// </summary>
        bool cargando_ubicacion;

        List<clasePicker> att_pck_actividad;
        public List<clasePicker> pck_actividad
        {
            set { SetValue(ref att_pck_actividad, value); }
            get { return att_pck_actividad; }
        }
        clasePicker att_pck_actividad_sel;
        public clasePicker pck_actividad_sel
        {
            set { SetValue(ref att_pck_actividad_sel, value); }
            get { return att_pck_actividad_sel; }
        }
        int att_pck_actividad_sel_idx;
        public int pck_actividad_sel_idx
        {
            set { SetValue(ref att_pck_actividad_sel_idx, value); }
            get { return att_pck_actividad_sel_idx; }
        }
        List<clasePicker> att_pck_medio_pago_1;
        public List<clasePicker> pck_medio_pago_1
        {
            set { SetValue(ref att_pck_medio_pago_1, value); }
            get { return att_pck_medio_pago_1; }
        }
        clasePicker att_pck_medio_pago_1_sel;
        public clasePicker pck_medio_pago_1_sel
        {
            set { SetValue(ref att_pck_medio_pago_1_sel, value); }
            get { return att_pck_medio_pago_1_sel; }
        }
        int att_pck_medio_pago_1_sel_idx;
        public int pck_medio_pago_1_sel_idx
        {
            set { SetValue(ref att_pck_medio_pago_1_sel_idx, value); }
            get { return att_pck_medio_pago_1_sel_idx; }
        }
        string att_txt_medio_pago_1;
        public string txt_medio_pago_1
        {
            set { SetValue(ref att_txt_medio_pago_1, value); }
            get { return att_txt_medio_pago_1; }
        }
        string att_txt_copia_correo;
        public string txt_copia_correo
        {
            set { SetValue(ref att_txt_copia_correo, value); }
            get { return att_txt_copia_correo; }
        }
        bool att_usuario_fe;
        /// <summary>
        /// True when the user does not use the ERP. It is set once per document in
        /// IniciarDocumento.
        /// </summary>
        public bool usuario_fe
        {
            set { SetValue(ref att_usuario_fe, value); }
            get { return att_usuario_fe; }
        }
        string att_txt_pm_codigo_producto;
        public string txt_pm_codigo_producto
        {
            set { SetValue(ref att_txt_pm_codigo_producto, value); }
            get { return att_txt_pm_codigo_producto; }
        }
        string att_txt_pm_descripcion;
        public string txt_pm_descripcion
        {
            set { SetValue(ref att_txt_pm_descripcion, value); }
            get { return att_txt_pm_descripcion; }
        }
        string att_txt_pm_precio;
        public string txt_pm_precio
        {
            set { SetValue(ref att_txt_pm_precio, value); }
            get { return att_txt_pm_precio; }
        }
        string att_txt_pm_porcentaje_impuesto;
        public string txt_pm_porcentaje_impuesto
        {
            set { SetValue(ref att_txt_pm_porcentaje_impuesto, value); }
            get { return att_txt_pm_porcentaje_impuesto; }
        }
        List<clasePicker> att_pck_pm_servicio;
        public List<clasePicker> pck_pm_servicio
        {
            set { SetValue(ref att_pck_pm_servicio, value); }
            get { return att_pck_pm_servicio; }
        }
        clasePicker att_pck_pm_servicio_sel;
        public clasePicker pck_pm_servicio_sel
        {
            set { SetValue(ref att_pck_pm_servicio_sel, value); }
            get { return att_pck_pm_servicio_sel; }
        }
        string att_txt_cm_identificacion;
        public string txt_cm_identificacion
        {
            set { SetValue(ref att_txt_cm_identificacion, value); }
            get { return att_txt_cm_identificacion; }
        }
        string att_txt_cm_nombre;
        public string txt_cm_nombre
        {
            set { SetValue(ref att_txt_cm_nombre, value); }
            get { return att_txt_cm_nombre; }
        }
        string att_txt_cm_telefono;
        public string txt_cm_telefono
        {
            set { SetValue(ref att_txt_cm_telefono, value); }
            get { return att_txt_cm_telefono; }
        }
        string att_txt_cm_correo;
        public string txt_cm_correo
        {
            set { SetValue(ref att_txt_cm_correo, value); }
            get { return att_txt_cm_correo; }
        }
        string att_txt_cm_direccion;
        public string txt_cm_direccion
        {
            set { SetValue(ref att_txt_cm_direccion, value); }
            get { return att_txt_cm_direccion; }
        }
        string att_txt_cm_provincia;
        public string txt_cm_provincia
        {
            set { SetValue(ref att_txt_cm_provincia, value); }
            get { return att_txt_cm_provincia; }
        }
        string att_txt_cm_canton;
        public string txt_cm_canton
        {
            set { SetValue(ref att_txt_cm_canton, value); }
            get { return att_txt_cm_canton; }
        }
        string att_txt_cm_distrito;
        public string txt_cm_distrito
        {
            set { SetValue(ref att_txt_cm_distrito, value); }
            get { return att_txt_cm_distrito; }
        }
        string att_txt_cm_barrio;
        public string txt_cm_barrio
        {
            set { SetValue(ref att_txt_cm_barrio, value); }
            get { return att_txt_cm_barrio; }
        }
        bool att_IsEnabled;
        /// <summary>
        /// False only while btn_cm_buscar_identificacion_Command is looking up an id. Its finally
        /// block always restores it.
        /// </summary>
        public bool IsEnabled
        {
            set { SetValue(ref att_IsEnabled, value); }
            get { return att_IsEnabled; }
        }
        List<clasePicker> att_pck_cm_tipo_identificacion;
        public List<clasePicker> pck_cm_tipo_identificacion
        {
            set { SetValue(ref att_pck_cm_tipo_identificacion, value); }
            get { return att_pck_cm_tipo_identificacion; }
        }
        clasePicker att_pck_cm_tipo_identificacion_sel;
        public clasePicker pck_cm_tipo_identificacion_sel
        {
            set { SetValue(ref att_pck_cm_tipo_identificacion_sel, value); }
            get { return att_pck_cm_tipo_identificacion_sel; }
        }
        int att_pck_cm_tipo_identificacion_sel_idx;
        public int pck_cm_tipo_identificacion_sel_idx
        {
            set { SetValue(ref att_pck_cm_tipo_identificacion_sel_idx, value); }
            get { return att_pck_cm_tipo_identificacion_sel_idx; }
        }
        bool att_vi_pck_cm_provincia;
        public bool vi_pck_cm_provincia
        {
            set { SetValue(ref att_vi_pck_cm_provincia, value); }
            get { return att_vi_pck_cm_provincia; }
        }
        bool att_vi_pck_cm_canton;
        public bool vi_pck_cm_canton
        {
            set { SetValue(ref att_vi_pck_cm_canton, value); }
            get { return att_vi_pck_cm_canton; }
        }
        bool att_vi_pck_cm_distrito;
        public bool vi_pck_cm_distrito
        {
            set { SetValue(ref att_vi_pck_cm_distrito, value); }
            get { return att_vi_pck_cm_distrito; }
        }
        bool att_vi_pck_cm_barrio;
        public bool vi_pck_cm_barrio
        {
            set { SetValue(ref att_vi_pck_cm_barrio, value); }
            get { return att_vi_pck_cm_barrio; }
        }
        List<clasePicker> att_pck_cm_provincia;
        public List<clasePicker> pck_cm_provincia
        {
            set { SetValue(ref att_pck_cm_provincia, value); }
            get { return att_pck_cm_provincia; }
        }
        int att_pck_cm_provincia_sel_idx;
        public int pck_cm_provincia_sel_idx
        {
            set { SetValue(ref att_pck_cm_provincia_sel_idx, value); }
            get { return att_pck_cm_provincia_sel_idx; }
        }
        clasePicker att_pck_cm_provincia_sel;
        public clasePicker pck_cm_provincia_sel
        {
            set
            {
                SetValue(ref att_pck_cm_provincia_sel, value);
                // El código elegido se guarda para el cliente y se carga el nivel siguiente.
                if (value != null && !cargando_ubicacion)
                {
                    // Example: choosing a province with key P stores P, then clears cantón,
                    // distrito and barrio codes and lists and hides their pickers. It then asks
                    // for the cantones of P.
                    txt_cm_provincia = value.Key;
                    txt_cm_canton = "";
                    pck_cm_canton = new List<clasePicker>();
                    vi_pck_cm_canton = false;
                    txt_cm_distrito = "";
                    pck_cm_distrito = new List<clasePicker>();
                    vi_pck_cm_distrito = false;
                    txt_cm_barrio = "";
                    pck_cm_barrio = new List<clasePicker>();
                    vi_pck_cm_barrio = false;
                    // The callback runs when the fetch ends. An empty reply, no connection or an
                    // error gives an empty list, which keeps the cantón picker hidden.
                    CargarUbicaciones(txt_cm_provincia, "", "", pck => { pck_cm_canton = pck; vi_pck_cm_canton = pck.Count > 0; });
                }
            }
            get { return att_pck_cm_provincia_sel; }
        }
        List<clasePicker> att_pck_cm_canton;
        public List<clasePicker> pck_cm_canton
        {
            set { SetValue(ref att_pck_cm_canton, value); }
            get { return att_pck_cm_canton; }
        }
        int att_pck_cm_canton_sel_idx;
        public int pck_cm_canton_sel_idx
        {
            set { SetValue(ref att_pck_cm_canton_sel_idx, value); }
            get { return att_pck_cm_canton_sel_idx; }
        }
        clasePicker att_pck_cm_canton_sel;
        public clasePicker pck_cm_canton_sel
        {
            set
            {
                SetValue(ref att_pck_cm_canton_sel, value);
                // El código elegido se guarda para el cliente y se carga el nivel siguiente.
                if (value != null && !cargando_ubicacion)
                {
                    // Changing the cantón clears only the levels below it. The stored province
                    // code is reused for the distrito request.
                    txt_cm_canton = value.Key;
                    txt_cm_distrito = "";
                    pck_cm_distrito = new List<clasePicker>();
                    vi_pck_cm_distrito = false;
                    txt_cm_barrio = "";
                    pck_cm_barrio = new List<clasePicker>();
                    vi_pck_cm_barrio = false;
                    CargarUbicaciones(txt_cm_provincia, txt_cm_canton, "", pck => { pck_cm_distrito = pck; vi_pck_cm_distrito = pck.Count > 0; });
                }
            }
            get { return att_pck_cm_canton_sel; }
        }
        List<clasePicker> att_pck_cm_distrito;
        public List<clasePicker> pck_cm_distrito
        {
            set { SetValue(ref att_pck_cm_distrito, value); }
            get { return att_pck_cm_distrito; }
        }
        int att_pck_cm_distrito_sel_idx;
        public int pck_cm_distrito_sel_idx
        {
            set { SetValue(ref att_pck_cm_distrito_sel_idx, value); }
            get { return att_pck_cm_distrito_sel_idx; }
        }
        clasePicker att_pck_cm_distrito_sel;
        public clasePicker pck_cm_distrito_sel
        {
            set
            {
                SetValue(ref att_pck_cm_distrito_sel, value);
                // El código elegido se guarda para el cliente y se carga el nivel siguiente.
                if (value != null && !cargando_ubicacion)
                {
                    // Changing the distrito clears only barrio, then requests the barrios for the
                    // full province, cantón and distrito path.
                    txt_cm_distrito = value.Key;
                    txt_cm_barrio = "";
                    pck_cm_barrio = new List<clasePicker>();
                    vi_pck_cm_barrio = false;
                    CargarUbicaciones(txt_cm_provincia, txt_cm_canton, txt_cm_distrito, pck => { pck_cm_barrio = pck; vi_pck_cm_barrio = pck.Count > 0; });
                }
            }
            get { return att_pck_cm_distrito_sel; }
        }
        List<clasePicker> att_pck_cm_barrio;
        public List<clasePicker> pck_cm_barrio
        {
            set { SetValue(ref att_pck_cm_barrio, value); }
            get { return att_pck_cm_barrio; }
        }
        int att_pck_cm_barrio_sel_idx;
        public int pck_cm_barrio_sel_idx
        {
            set { SetValue(ref att_pck_cm_barrio_sel_idx, value); }
            get { return att_pck_cm_barrio_sel_idx; }
        }
        clasePicker att_pck_cm_barrio_sel;
        public clasePicker pck_cm_barrio_sel
        {
            set
            {
                SetValue(ref att_pck_cm_barrio_sel, value);
                // El código elegido se guarda para el cliente.
                if (value != null && !cargando_ubicacion)
                {
                    // Barrio is the last level, so nothing further is loaded.
                    txt_cm_barrio = value.Key;
                }
            }
            get { return att_pck_cm_barrio_sel; }
        }
        bool att_vi_pck_tipos_precio;
        /// <summary>
        /// Shown only when at least one price type was read from storage. CargarTiposPrecio sets
        /// it.
        /// </summary>
        public bool vi_pck_tipos_precio
        {
            set { SetValue(ref att_vi_pck_tipos_precio, value); }
            get { return att_vi_pck_tipos_precio; }
        }
        List<clasePicker> att_pck_tipos_precio;
        public List<clasePicker> pck_tipos_precio
        {
            set { SetValue(ref att_pck_tipos_precio, value); }
            get { return att_pck_tipos_precio; }
        }
        clasePicker att_pck_tipos_precio_sel;
        public clasePicker pck_tipos_precio_sel
        {
            set { SetValue(ref att_pck_tipos_precio_sel, value); }
            get { return att_pck_tipos_precio_sel; }
        }
        int att_pck_tipos_precio_sel_idx;
        public int pck_tipos_precio_sel_idx
        {
            set { SetValue(ref att_pck_tipos_precio_sel_idx, value); }
            get { return att_pck_tipos_precio_sel_idx; }
        }
        string att_btp_agr_cliente_manual_lbl;
        /// <summary>
        /// Set to "Agregar" by LimpiarClienteManual. No other code here changes it.
        /// </summary>
        public string btp_agr_cliente_manual_lbl
        {
            set { SetValue(ref att_btp_agr_cliente_manual_lbl, value); }
            get { return att_btp_agr_cliente_manual_lbl; }
        }
        #endregion

        #endregion

        #endregion
        #endregion
        #endregion

        public FacturaViewModel(string TipoDocumento, TDocumentos documento)
        {
            // Modo and DocumentoOrigen are set first, because IniciarDocumento and the Obtener
            // methods read them.
            Modo = TipoDocumento;
            DocumentoOrigen = documento;
            // IniciarDocumento is not awaited. It runs until its first unfinished await, and the
            // constructor then goes on to CargarPicker. CargarDocumentoGuardado later searches the
            // pck_condicion, pck_moneda and pck_actividad lists that CargarPicker fills.
            IniciarDocumento();
            CargarPicker();
        }

        #region Iniciar
        /// <summary>
        /// Resets everything for a new document. It runs from the constructor, after a send that
        /// returned an error, and when the print popup is closed. Both temporary tables are
        /// emptied, so no line, tax row or reference from the previous document survives into the
        /// next one.
        /// </summary>
        private async void IniciarDocumento()
        {
            Documento = new TDocumentos();
            dataService = new DataService();
            // Ninguna columna de texto queda en null: las búsquedas y el envío las leen.
            foreach (var columna in typeof(TDocumentos).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                columna.SetValue(Documento, "");
            }
            // The exemption date starts at DateTime.MinValue and is replaced only when
            // btp_agr_exonera_Command stores an exemption.
            Documento.FechaEmisionExoneracion = DateTime.MinValue;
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
            // Not awaited. ListaClientes stays null until it finishes, which keeps the
            // sbr_clientes setter from starting a search too early.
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
            await BorrarCarrito();
            await dataService.DeleteAll<TReferenciasTem>("TReferenciasTem");
            CargarCarrito();

            txt_observacion = "";
            txt_copia_correo = "";
            txt_medio_pago_1 = "";
            LimpiarClienteManual();
            CargarReferencias();
            vi_agr_referencia = true;
            txt_num_doc_referencia = "";
            dpk_doc_referencia = DateTime.Now;
            txt_num_doc_exonera = "";
            txt_nombre_institucion_exonera = "";
            dpk_doc_exonera = DateTime.Now;
            btn_agr_exonera_lbl = "Agregar";
            //doc_pag
            btp_apl_documento_enable = true;
            //doc_pag -> doc_info
            vi_doc_enviados = false;
            txt_doc_enviados = "";
            vi_doc_no_enviados = false;
            txt_doc_no_enviados = "";
            vi_doc_info = false;
            txt_doc_info = "";

            // The document header defaults are filled only when a user is logged in. Without a
            // user, Documento keeps its constructor values.
            if (MVM._Usuario != null)
            {
                // Example: Modo "Proforma" gives "PR", "Compra" gives "08", and any other value
                // gives "01". When the document is applied, the type picker's choice overwrites
                // this.
                Documento.TipoDocumento = Modo == "Proforma" ? "PR" : Modo == "Compra" ? "08" : "01";
                Documento.FechaDocumento = DateTime.Now;
                Documento.CodigoMoneda = "CRC";
                Documento.CondicionVenta = "01";
                Documento.PlazoCredito = "0";
                Documento.Subtotal = 0;
                Documento.Descuentos = 0;
                Documento.Impuestos = 0;
                Documento.Total = 0;
                // txt_observacion was set to "" above, so the header starts with an empty
                // observation.
                Documento.Observacion = txt_observacion.ToString();

                // Without an ERP, the catalogue loads straight away with price type "0" in the
                // base currency. With an ERP, products wait for a customer to be chosen.
                if (!MVM._Usuario.AppUsaERP)
                {
                    //los productos solo van a cargar el precio 1 y en colones
                    _CodigoTipoPrecio = "0";
                    // Loaded with an empty search and currency "". Later searches pass the
                    // selected currency key instead.
                    CargarProductos("0", "", "");
                }
                if (MVM._Usuario.ModificaPrecio)
                {
                    ModificaPrecio = true;
                }
                // El producto escrito a mano es para quien no trabaja con el ERP.
                usuario_fe = !MVM._Usuario.AppUsaERP;
                // The coordinates switch always starts off. It is shown only to users who record
                // coordinates.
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
                // Read once per document. Changing the user's setting takes effect only when the
                // next document starts.
                CodigoOtroImpuesto = MVM._Usuario.UsaOtroImpuesto;
                // A new document takes the stored exchange rate. An opened document takes its own
                // rate and header from CargarDocumentoGuardado instead.
                if (DocumentoOrigen == null)
                {
                    CargarTipoCambio();
                }
                else
                {
                    await CargarDocumentoGuardado(DocumentoOrigen);
                }
            }
        }
        void CargarPicker()
        {
            //doc_info -> doc_cli -> doc_pag -> doc_pro
            pck_tipo_documentos = null;
            // Each Obtener method also resets its picker's selected index to 0, so the first entry
            // is the default choice.
            pck_tipo_documentos = ObtenerTipoDocumentos();
            pck_condicion = ObtenerCondicion();
            pck_moneda = ObtenerMonedas();
            pck_actividad = ObtenerActividades();
            pck_medio_pago_1 = ObtenerMediosPago();
            pck_pm_servicio = ObtenerSiNo();
            pck_cm_tipo_identificacion = ObtenerTiposIdentificacion();
            // Async and not awaited. The price type picker fills and shows only when storage
            // answers.
            CargarTiposPrecio();
            pck_tipo_doc_referencia = ObtenerTiposDocReferencia();
            pck_tipo_referencia = ObtenerTiposReferencia();
            pck_tipo_exoneracion = ObtenerTiposExoneracion();
            // Example: this produces keys "1" to "13" shown as "1%" to "13%".
            // btp_agr_exonera_Command converts the key to an integer.
            pck_porcentaje_exonera = Enumerable.Range(1, 13).Select(p => new clasePicker { Key = p.ToString(), Value = p + "%" }).ToList();
        }
        /// <summary>
        /// The exchange rate is loaded asynchronously. Product prices calculated before it arrives
        /// use a rate of 0.
        /// </summary>
        async void CargarTipoCambio()
        {
            if (MVM._Usuario != null)
            {
                // Only the numeric rate is kept, written as text in the current culture.
                TTipoCambio TipoCambio = await dataService.ObtenerTipoCambio();

                txt_tipo_cambio = TipoCambio.TipoCambio.ToString();
            }
        }
        /// <summary>
        /// The list depends on Modo, and in sales mode also on the user. Sales offer "01" and "04",
        /// plus "03" for users with HaceDevoluciones. Proforma and purchase offer only their own
        /// type.
        /// </summary>
        public List<clasePicker> ObtenerTipoDocumentos()
        {
            List<clasePicker> l = new List<clasePicker>();

            if (Modo == "Proforma")
            {
                l.Add(new clasePicker { Key = "PR", Value = "Proforma" });
            }
            else if (Modo == "Compra")
            {
                l.Add(new clasePicker { Key = "08", Value = "Factura compra" });
            }
            else
            {
                l.Add(new clasePicker { Key = "01", Value = "Factura electrónica" });
                l.Add(new clasePicker { Key = "04", Value = "Tiquete electrónico" });
                if (MVM._Usuario != null && MVM._Usuario.HaceDevoluciones)
                {
                    l.Add(new clasePicker { Key = "03", Value = "Nota de crédito electrónica" });
                }
            }
            // Both the backing field and the property are set to index 0, so the default document
            // type is the first of the list.
            att_pck_tipo_documento_sel_idx = 0;
            pck_tipo_documento_sel_idx = 0;

            return l;
        }
        /// <summary>
        /// Order matters: ClienteSeleccionado selects by index, using 0 for "01" cash and 1 for
        /// "02" credit. VerificarCredito treats only "02" as a credit sale.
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
        /// ClienteSeleccionado maps CRC, USD and EUR to indexes 0, 1 and 2, so this order must stay
        /// the same.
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
        public List<clasePicker> ObtenerActividades()
        {
            List<clasePicker> lista = new List<clasePicker>();
            // Las actividades del usuario con código, en orden; la primera queda seleccionada.
            if (MVM._Usuario != null)
            {
                string[] codigos = { MVM._Usuario.CodigoActividad1, MVM._Usuario.CodigoActividad2, MVM._Usuario.CodigoActividad3, MVM._Usuario.CodigoActividad4 };
                string[] descripciones = { MVM._Usuario.DescripcionActividad1, MVM._Usuario.DescripcionActividad2, MVM._Usuario.DescripcionActividad3, MVM._Usuario.DescripcionActividad4 };
                // Example: codes A, empty, C and empty give two entries, A and C, each paired with
                // the description at the same position.
                for (int i = 0; i < codigos.Length; i++)
                {
                    if (!string.IsNullOrEmpty(codigos[i]))
                    {
                        lista.Add(new clasePicker() { Key = codigos[i], Value = descripciones[i] });
                    }
                }
            }
            // With no user or no codes, the list is empty and the index still resets to 0.
            pck_actividad_sel_idx = 0;
            return lista;
        }
        /// <summary>
        /// The chosen key goes to Documento.MedioPago and is also passed to CalcularTotales.
        /// MedioPago2 is always sent empty.
        /// </summary>
        public List<clasePicker> ObtenerMediosPago()
        {
            List<clasePicker> list = new List<clasePicker>();
            list.Add(new clasePicker { Key = "01", Value = "Efectivo" });
            list.Add(new clasePicker { Key = "02", Value = "Tarjeta" });
            list.Add(new clasePicker { Key = "03", Value = "Cheque" });
            list.Add(new clasePicker { Key = "04", Value = "Transferencia" });
            list.Add(new clasePicker { Key = "05", Value = "Recaudado por terceros" });
            list.Add(new clasePicker { Key = "99", Value = "Otros" });
            pck_medio_pago_1_sel_idx = 0;
            return list;
        }
        /// <summary>
        /// Key "1" marks a service line. btn_agr_producto_manual_Command starts the picker at index
        /// 1, which is "No".
        /// </summary>
        public List<clasePicker> ObtenerSiNo()
        {
            List<clasePicker> l = new List<clasePicker>();
            l.Add(new clasePicker { Key = "1", Value = "Si" });
            l.Add(new clasePicker { Key = "0", Value = "No" });
            return l;
        }
        /// <summary>
        /// The key becomes the manual customer's TipoCedulaCliente. A looked-up type that is not in
        /// this list falls back to index 0.
        /// </summary>
        public List<clasePicker> ObtenerTiposIdentificacion()
        {
            List<clasePicker> l = new List<clasePicker>();
            l.Add(new clasePicker { Key = "01", Value = "Cédula Física" });
            l.Add(new clasePicker { Key = "02", Value = "Cédula Jurídica" });
            l.Add(new clasePicker { Key = "03", Value = "DIMEX" });
            l.Add(new clasePicker { Key = "04", Value = "NITE" });
            pck_cm_tipo_identificacion_sel_idx = 0;
            return l;
        }
        /// <summary>
        /// ReferenciaSeleccionada matches a stored document's TipoDocumento against these keys. A
        /// type missing here, such as "PR", falls back to index 0.
        /// </summary>
        public List<clasePicker> ObtenerTiposDocReferencia()
        {
            List<clasePicker> l = new List<clasePicker>();
            l.Add(new clasePicker { Key = "01", Value = "Factura electrónica" });
            l.Add(new clasePicker { Key = "02", Value = "Nota de débito electrónica" });
            l.Add(new clasePicker { Key = "03", Value = "Nota de crédito electrónica" });
            l.Add(new clasePicker { Key = "04", Value = "Tiquete electrónico" });
            l.Add(new clasePicker { Key = "99", Value = "Otros" });
            pck_tipo_doc_referencia_sel_idx = 0;
            return l;
        }
        /// <summary>
        /// When a reference is added, the selected Key is stored as its code and the shown Value as
        /// its reason text.
        /// </summary>
        public List<clasePicker> ObtenerTiposReferencia()
        {
            List<clasePicker> l = new List<clasePicker>();
            l.Add(new clasePicker { Key = "01", Value = "Anula documento de referencia" });
            l.Add(new clasePicker { Key = "02", Value = "Corrige texto documento de referencia" });
            l.Add(new clasePicker { Key = "03", Value = "Corrige monto" });
            l.Add(new clasePicker { Key = "04", Value = "Referencia a otro documento" });
            l.Add(new clasePicker { Key = "99", Value = "Otros" });
            pck_tipo_referencia_sel_idx = 0;
            return l;
        }
        /// <summary>
        /// Unlike the other lists, no index is preset, so the selection starts empty and
        /// btp_agr_exonera_Command asks for one.
        /// </summary>
        public List<clasePicker> ObtenerTiposExoneracion()
        {
            List<clasePicker> l = new List<clasePicker>();
            l.Add(new clasePicker { Key = "01", Value = "Compras autorizadas" });
            l.Add(new clasePicker { Key = "02", Value = "Ventas exentas a diplomáticos" });
            l.Add(new clasePicker { Key = "03", Value = "Autorizado por ley especial" });
            l.Add(new clasePicker { Key = "04", Value = "Exenciones Dirección General de Hacienda" });
            l.Add(new clasePicker { Key = "99", Value = "Otros" });
            return l;
        }
        /// <summary>
        /// Los tipos de precio descargados; el picker se muestra solo si hay alguno.
        /// </summary>
        async void CargarTiposPrecio()
        {
            List<clasePicker> l = new List<clasePicker>();
            foreach (TTiposPrecios tipo in await dataService.ObtenerTiposPrecio())
            {
                // Both the key and the shown text are the price type code.
                l.Add(new clasePicker { Key = tipo.CodigoTipoPrecio, Value = tipo.CodigoTipoPrecio });
            }
            pck_tipos_precio = l;
            vi_pck_tipos_precio = l.Count > 0;
            pck_tipos_precio_sel_idx = 0;
        }
        #endregion


        #region DocCli
        async void CargarClientes(string buscar)
        {
            // Search text is passed as given. sbr_cmd_clientes_Command lowercases it beforehand.
            ListaClientes = await dataService.ObtenerClientes(buscar);
            // A new collection replaces the bound one on every load, instead of updating it in
            // place.
            lv_clientes = new ObservableCollection<TClientes>(ListaClientes);
        }

        /// <summary>
        /// When a different customer is chosen while one is already set, the user is asked to
        /// confirm, because the cart is emptied and the price list reloaded. If the user declines,
        /// the previous customer stays in place.
        /// </summary>
        async void ClienteSeleccionado()
        {
            if (lv_cliente_seleccionado != null)
            {
                bool entra_cliente = false;
                // No current customer means the first pick needs no confirmation. Later picks ask
                // before the cart is emptied.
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
                if (entra_cliente)
                {
                    cliente_seleccionado = lv_cliente_seleccionado;
                    // AsignarCliente copies the customer's billing data into Documento before the
                    // credit and currency rules below read cliente_seleccionado.
                    AsignarCliente(cliente_seleccionado);

                    // A customer with credit days switches the condition to credit and fills in
                    // the term. Zero days sets the condition to cash. In ERP mode the picker is
                    // enabled for credit customers and locked for cash customers.
                    if (cliente_seleccionado.DiasCredito > 0)
                    {
                        // Index 1 of ObtenerCondicion is "02", credit. The term shows the
                        // customer's own credit days.
                        pck_condicion_sel_idx = 1;
                        txt_plazo = cliente_seleccionado.DiasCredito.ToString();
                        // The customer's own term is stored separately so that, when the order is
                        // applied, the entered term can be checked against it.
                        Documento.PlazoCreditoCliente = cliente_seleccionado.DiasCredito.ToString();
                        if (MVM._Usuario.AppUsaERP)
                        {
                            pck_condicion_enable = true;
                            txt_plazo_enable = true;
                        }
                    }
                    else if (cliente_seleccionado.DiasCredito == 0)
                    {
                        // Index 0 is "01", cash. A negative DiasCredito matches neither branch and
                        // leaves the condition and term as they were.
                        pck_condicion_sel_idx = 0;
                        txt_plazo = cliente_seleccionado.DiasCredito.ToString();
                        Documento.PlazoCreditoCliente = cliente_seleccionado.DiasCredito.ToString();
                        if (MVM._Usuario.AppUsaERP)
                        {
                            pck_condicion_enable = false;
                            txt_plazo_enable = false;
                        }
                    }

                    // In ERP mode the currency follows the customer and is locked. An unknown
                    // currency code leaves the previous selection in place.
                    if (MVM._Usuario.AppUsaERP)
                    {
                        // Resetting to 0 when the customer has no rate stops a previous customer's
                        // rate from carrying over to the next product.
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
                    await BorrarCarrito();
                    CargarCarrito();
                    // The new price list uses the customer's price type and the currency now
                    // selected. It reads pck_moneda_sel, which the picker sets from
                    // pck_moneda_sel_idx.
                    CargarProductos(cliente_seleccionado.CodigoTipoPrecio, "", pck_moneda_sel.Key.ToString());
                }

                // This runs even when the change is declined, so the label always shows the
                // customer that Documento still holds.
                txt_cliente_seleccionado = "Cliente: " + Documento.NombreCliente;
                // The selection is cleared so the same customer can be tapped again. This
                // assignment runs this method once more, and it returns at once because the value
                // is null.
                lv_cliente_seleccionado = null;
                // Clearing the search text reloads the full customer list through the sbr_clientes
                // setter.
                sbr_clientes = "";
            }
        }
        #endregion

        /// <summary>
        /// El cliente viaja en el documento con sus datos de facturación.
        /// </summary>
        void AsignarCliente(TClientes cliente)
        {
            // Null strings become "" to keep the rule that text columns of Documento are never
            // null.
            Documento.CodigoCliente = cliente.CodigoCliente ?? "";
            Documento.NombreCliente = cliente.NombreCliente ?? "";
            Documento.CedulaCliente = cliente.CedulaCliente ?? "";
            Documento.TipoCedulaCliente = cliente.TipoCedulaCliente ?? "";
            Documento.ClienteExtranjero = cliente.ClienteExtranjero.ToString();
            Documento.ProvinciaCliente = cliente.ProvinciaCliente ?? "";
            Documento.CantonCliente = cliente.CantonCliente ?? "";
            Documento.DistritoCliente = cliente.DistritoCliente ?? "";
            Documento.BarrioCliente = cliente.BarrioCliente ?? "";
            Documento.DireccionCliente = cliente.DireccionCliente ?? "";
            Documento.TelefonoCliente = cliente.TelefonoCliente ?? "";
            Documento.CodigoPaisCliente = cliente.CodigoPaisCliente ?? "";
            Documento.CorreoElectronicoCliente = cliente.CorreoElectronicoCliente ?? "";
            // VerificarCredito checks pending credit plus this sale against this limit.
            Documento.LimiteCredito = Convert.ToDouble(cliente.LimiteCredito);
            // btp_apl_documento_Command compares this with the entered term in ERP mode.
            Documento.PlazoCreditoCliente = cliente.DiasCredito.ToString();
            Documento.CodigoTipoPrecio = cliente.CodigoTipoPrecio ?? "";
        }

        #region DocPro

        #region Pro
        /// <summary>
        /// Builds the product list for a price type, search text and currency, passing the current
        /// exchange rate along. The result replaces both the unfiltered list and the bound
        /// collection.
        /// </summary>
        async void CargarProductos(string CodigoTipoPrecio, string buscar, string CodigoMoneda)
        {
            // An empty exchange rate is passed as 0. Conversion of the text uses the current
            // culture.
            double tipo_cambio = 0;
            if (!string.IsNullOrEmpty(txt_tipo_cambio.ToString()))
            {
                tipo_cambio = Convert.ToDouble(txt_tipo_cambio.ToString());
            }

            ListaProductos = await dataService.ObtenerProductos(CodigoTipoPrecio, buscar, CodigoMoneda, tipo_cambio);
            lv_productos = new ObservableCollection<TProductos>(ListaProductos);
        }

        /// <summary>
        /// Turns a tapped product into a pending cart line without storing anything. In ERP mode it
        /// first applies the duplicate, stock and zero-price rules. It then numbers the line,
        /// prepares up to two tax rows, fills the popup text and opens the popup. Each rejection
        /// calls Limpiar_producto_popup, which also clears the list selection.
        /// </summary>
        async void ProductoSeleccionado()
        {
            if (lv_producto_seleccionado != null)
            {
                // Los impuestos de un producto anterior no pasan al nuevo.
                producto_impuesto_venta_seleccionado = null;
                producto_impuesto_servicio_seleccionado = null;
                // A product with an empty DetalleArticulo is ignored and no message is shown.
                if (!string.IsNullOrEmpty(lv_producto_seleccionado.DetalleArticulo))
                {
                    string CodigoArticulo = lv_producto_seleccionado.CodigoArticulo;
                    string DetalleArticulo = lv_producto_seleccionado.DetalleArticulo;
                    bool EsServicio = lv_producto_seleccionado.EsServicio;
                    // Values are read once into locals, so the rules below adjust these copies and
                    // never change the listed product.
                    double PorcentajeImpuestoVenta = Convert.ToDouble(lv_producto_seleccionado.PorcentajeImpuestoVenta);
                    double PorcentajeImpuestoOtro = Convert.ToDouble(lv_producto_seleccionado.PorcentajeImpuestoOtro);
                    string CodigoLinea = lv_producto_seleccionado.CodigoLinea;
                    string CodigoSubLinea = lv_producto_seleccionado.CodigoSubLinea;
                    string CodigoArticulo2 = lv_producto_seleccionado.CodigoArticulo2;
                    double PrecioUnitario = Convert.ToDouble(lv_producto_seleccionado.PrecioUnitario);
                    int PorcentajeDescuentoMax = lv_producto_seleccionado.PorcentajeDescuentoMax;

                    // For this single issuer id, the sales tax percentage is forced to zero before
                    // any other tax rule is applied.
                    if (MVM._Usuario.CedulaEmisor == "3000000001")
                    {
                        PorcentajeImpuestoVenta = 0;
                    }

                    // The line stores the service flag as text, "1" or "0".
                    string sEsServicio = "0";
                    if (EsServicio)
                    {
                        sEsServicio = "1";
                    }
                    if (MVM._Usuario.AppUsaERP)
                    {
                        // In ERP mode an article may appear only once in the cart. A further
                        // change must be made by editing the existing line.
                        bool existe = await dataService.ExisteLineaArticulo(CodigoArticulo);
                        if (existe)
                        {
                            Limpiar_producto_popup();
                            await Application.Current.MainPage.DisplayAlert("Alerta", "Ya existe la linea en el carrito.", "Aceptar");
                            return;
                        }
                        // Stock of zero or less blocks the sale unless the user is allowed to sell
                        // without stock. In that case the user must confirm.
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
                        // A price of zero or less is refused only when the user neither grants
                        // bonuses nor may change prices.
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

                        // A customer-specific VAT rate replaces the product's sales tax rate. It
                        // applies only in ERP mode and only when greater than zero.
                        if (PorcentajeIvaEspecial > 0)
                        {
                            PorcentajeImpuestoVenta = PorcentajeIvaEspecial;
                        }
                    }

                    producto_seleccionado = new TLineasTem();
                    // The line number comes from the data service, and the tax rows below are
                    // keyed by the same number. The number ties the line to its taxes when the
                    // line is edited or deleted.
                    int linea = await dataService.ObtenerLinea();
                    // The pending line starts with discount, tax and exemption at 0. The add
                    // command fills quantity, price, discount and amounts.
                    producto_seleccionado.Linea = linea;
                    producto_seleccionado.CodigoArticulo = CodigoArticulo;
                    producto_seleccionado.DetalleArticulo = DetalleArticulo;
                    producto_seleccionado.EsServicio = sEsServicio;
                    producto_seleccionado.PrecioUnitario = PrecioUnitario;
                    producto_seleccionado.PorcentajeDescuento = 0;
                    producto_seleccionado.PorcentajeImpuesto = 0;
                    producto_seleccionado.MontoExoneracion = 0;
                    producto_seleccionado.Existencia = Convert.ToDouble(lv_producto_seleccionado.Existencia); ;
                    producto_seleccionado.CodigoCatalogo = lv_producto_seleccionado.CodigoCatalogo ?? "";
                    producto_seleccionado.DescripcionCatalogo = lv_producto_seleccionado.DescripcionCatalogo ?? "";
                    // PrecioOriginal keeps the catalogue price, even if the line's price is
                    // changed later in the popup or on edit.
                    producto_seleccionado.PrecioOriginal = PrecioUnitario;

                    if (PorcentajeImpuestoVenta > 0)
                    {
                        producto_impuesto_venta_seleccionado = new TImpuestosTem();
                        // A provisional tax for one unit with no discount is calculated here. The
                        // real amount is calculated again when the line is added with its final
                        // quantity, price and discount.
                        double MontoImpuesto = CalcularImp(1, PrecioUnitario, 0, PorcentajeImpuestoVenta);
                        producto_impuesto_venta_seleccionado.Linea = linea;
                        producto_impuesto_venta_seleccionado.CodigoImpuesto = "01";
                        producto_impuesto_venta_seleccionado.PorcentajeImpuesto = PorcentajeImpuestoVenta;
                        producto_impuesto_venta_seleccionado.MontoImpuesto = MontoImpuesto;
                    }
                    if (PorcentajeImpuestoOtro > 0)
                    {
                        // The second tax is created only when the user has a code for it. Without
                        // a code the product's other-tax percentage is ignored.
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


                    // Example: code A1, detail Tornillo and price 1234.5 give "Cod: A1",
                    // "Tornillo" and "Precio: 1,234.50" on three lines. The group and decimal
                    // marks follow the current culture.
                    txt_ps_descripcion = "Cod: " + CodigoArticulo + "\n" + DetalleArticulo + "\nPrecio: " + PrecioUnitario.ToString("###,###,###,##0.00");
                    if (MVM._Usuario.AppUsaERP)
                    {
                        // This stock format has no fixed digit, so a stock of exactly 0 prints as
                        // an empty value after "Existencia: ".
                        txt_ps_descripcion = txt_ps_descripcion + "\nExistencia: " + producto_seleccionado.Existencia.ToString("###,###,###,###.##");
                    }


                    // The allowed discount is the smaller of the customer discount and the product
                    // maximum, and it also becomes the line's ceiling. For example, a customer at
                    // 10 and a product maximum of 5 give 5 and 5; a customer at 3 and a product
                    // maximum of 5 give 3 and 3. Outside ERP mode the ceiling is 100 and the
                    // suggestion stays 0.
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
                    // The add command and the cart edit both compare the entered discount against
                    // this ceiling.
                    producto_seleccionado.PorcentajeDescuentoMax = producto_porc_desc_max;
                    // The suggestion is only placeholder text. If the field is left blank, the
                    // placeholder value is what gets applied.
                    if (MVM._Usuario.SugiereDescuentoMax)
                    {
                        txt_ps_porc_descuento_ph = producto_porc_desc.ToString();
                    }
                    else
                    {
                        txt_ps_porc_descuento_ph = "0";
                    }

                    // The catalogue price is kept as the price placeholder. The bonus rule later
                    // compares any typed price against it.
                    txt_ps_precio_ph = PrecioUnitario.ToString();
                    // The popup opens last, after every field it binds to has been set.
                    await PopupNavigation.Instance.PushAsync(new FacturaProductoSeleccionadoPopup(), true);
                }
            }
        }

        /// <summary>
        /// The tax is calculated on the amount after the discount. For example, 2 × 1000 with a 10%
        /// discount and 13% tax gives (2000 − 200) × 13 / 100 = 234.
        /// </summary>
        double CalcularImp(double cantidad, double precio_unitario, double porcentaje_desc, double porcentaje_imp)
        {
            double Subtotal = cantidad * precio_unitario;
            double Descuento = Subtotal * porcentaje_desc / 100;
            // Percentages are whole numbers, so 13 means 13 percent.
            double MontoImpuesto = (Subtotal - Descuento) * porcentaje_imp / 100;

            return MontoImpuesto;
        }
        #endregion




        #region Car
        /// <summary>
        /// Reads the stored lines. The final assignment of "" to sbr_carrito resets the search and,
        /// now that ListaCarrito is set, rebuilds lv_carrito through the setter.
        /// </summary>
        async void CargarCarrito()
        {
            ListaCarrito = await dataService.ObtenerCarrito();
            lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito);
            sbr_carrito = "";
        }
        /// <summary>
        /// The footer is zeroed at once, before the stored lines are deleted.
        /// </summary>
        async Task BorrarCarrito()
        {
            txt_subtotal = "0.00";
            txt_descuentos = "0.00";
            txt_impuestos = "0.00";
            txt_total = "0.00";

            await dataService.DeleteAll<TLineasTem>("TLineasTem");
            // While lv_carrito is null, VerificarDocumento rejects the document. The next
            // CargarCarrito replaces it with a collection.
            lv_carrito = null;
        }

        /// <summary>
        /// Copies the tapped line field by field into producto_car_seleccionado, so popup edits
        /// change the copy and not the listed item. The current quantity, price and discount go
        /// into the placeholders, and btp_edi_producto_car_Command uses them for fields left blank.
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
                producto_car_seleccionado.CodigoCatalogo = lv_carrito_seleccionado.CodigoCatalogo;
                producto_car_seleccionado.DescripcionCatalogo = lv_carrito_seleccionado.DescripcionCatalogo;
                producto_car_seleccionado.PrecioOriginal = lv_carrito_seleccionado.PrecioOriginal;

                txt_car_descripcion = "Cod: " + CodigoArticulo + "\n" + DetalleArticulo + "\nPrecio: " + PrecioUnitario.ToString("###,###,###,##0.00");
                if (MVM._Usuario.AppUsaERP)
                {
                    txt_car_descripcion = txt_car_descripcion + "\nExistencia: " + lv_carrito_seleccionado.Existencia.ToString("###,###,###,###.##");
                }
                // Convert.ToString uses the current culture. The edit command runs these
                // placeholders through Utility.ReplacePunto before converting them back.
                txt_car_cantidad_ph = Convert.ToString(Cantidad);
                txt_car_precio_ph = Convert.ToString(PrecioUnitario);
                txt_car_porc_descuento_ph = Convert.ToString(PorcentajeDescuento);
                await PopupNavigation.Instance.PushAsync(new FacturaProductoCarritoPopup(), true);
            }
        }

        /// <summary>
        /// The footer is updated only when the data service returns totals. A null result keeps the
        /// previous values.
        /// </summary>
        async void CalcularTotales()
        {
            // "" is sent for an activity or payment method that is not selected. Applying passes
            // the same two keys from Documento.
            var totales = await dataService.CalcularTotales(pck_actividad_sel?.Key ?? "", pck_medio_pago_1_sel?.Key ?? "");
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
        /// Clearing the selection also allows the same cart line to be opened again.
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
            // Setting it to null runs CarritoSeleccionado, which returns at once for null.
            lv_carrito_seleccionado = null;
        }
        /// <summary>
        /// Held tax rows are dropped together with the product so that a cancelled product cannot
        /// leak its taxes into the next line.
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
            // Setting it to null runs ProductoSeleccionado, which returns at once for null.
            lv_producto_seleccionado = null;
        }
        #endregion


        #region DocPag
        /// <summary>
        /// The method returns an empty string when the document passes. Otherwise it returns the
        /// first error found, and the checks run in this order.
        /// </summary>
        string VerificarDocumento()
        {
            string respuesta = "";
            if (Documento == null)
            {
                respuesta = "Error: Documento en blanco";
                return respuesta;
            }
            // An empty but non-null cart collection passes this check. In that case the zero-total
            // check stops the order.
            if (lv_carrito == null)
            {
                respuesta = "Error: Se deben enviar Lineas en el documento";
                return respuesta;
            }
            int intPlazoCredito;
            if(!string.IsNullOrEmpty(Documento.PlazoCredito))
            {
                // An empty term skips this check. Applying has already turned an empty term into
                // "0" before it calls this method.
                if (!int.TryParse(Documento.PlazoCredito, out intPlazoCredito))
                {
                    respuesta = "Error: Formato del plazo del crédito incorrecto";
                    return respuesta;
                }
            }
            double dblTipoCambio;
            // btp_apl_documento_Command assigns TipoCambio a double just before this, and its text
            // form is parsed back in the same current culture.
            if(!string.IsNullOrEmpty(Documento.TipoCambio.ToString()))
            {
                if (!double.TryParse(Documento.TipoCambio.ToString(), out dblTipoCambio))
                {
                    respuesta = "Error: Formato del tipo de cambio incorrecto";
                    return respuesta;
                }
            }
            // A manual customer has an empty code but a cédula, so either one is enough to pass.
            if (string.IsNullOrEmpty(Documento.CodigoCliente) && string.IsNullOrEmpty(Documento.CedulaCliente))
            {
                respuesta = "Error: Documento sin Codigo Cliente";
                return respuesta;
            }
            // Applying copies the totals from CalcularTotales just before this check, so a zero or
            // negative stored total stops the document.
            if (Documento.Total <= 0)
            {
                respuesta = "Error: Documento en 0";
                return respuesta;
            }

            return respuesta;
        }
        #endregion


        #region Commands     
        /// <summary>
        /// Each command getter builds a new RelayCommand on every read, bound to the private method
        /// of the same name.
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

        public ICommand btp_pdf_doc
        {
            get { return new RelayCommand(btp_pdf_doc_Command); }
        }

        public ICommand btp_pdf_compartir
        {
            get { return new RelayCommand(btp_pdf_compartir_Command); }
        }

        public ICommand btn_agr_referencia
        {
            get { return new RelayCommand(btn_agr_referencia_Command); }
        }

        public ICommand btn_buscar_referencia
        {
            get { return new RelayCommand(btn_buscar_referencia_Command); }
        }

        public ICommand btp_agr_referencia
        {
            get { return new RelayCommand(btp_agr_referencia_Command); }
        }

        public ICommand btp_eli_referencia_car
        {
            get { return new RelayCommand(btp_eli_referencia_car_Command); }
        }

        public ICommand btn_agr_exonera
        {
            get { return new RelayCommand(btn_agr_exonera_Command); }
        }

        public ICommand btp_agr_exonera
        {
            get { return new RelayCommand(btp_agr_exonera_Command); }
        }

        public ICommand btp_imprimir_doc                 //POPUP IMPRIMIR
        {
            get { return new RelayCommand(btp_imprimir_doc_Command); }
        }

        public ICommand btp_can_imprimir                 //POPUP IMPRIMIR
        {
            get { return new RelayCommand(btp_can_imprimir_Command); }
        }

        public ICommand btn_agr_cliente_manual           //DOC_CLI
        {
            get { return new RelayCommand(btn_agr_cliente_manual_Command); }
        }

        public ICommand btn_cm_buscar_identificacion     //DOC_CLI->CM
        {
            get { return new RelayCommand(btn_cm_buscar_identificacion_Command); }
        }

        public ICommand btp_agr_cliente_manual           //DOC_CLI->CM
        {
            get { return new RelayCommand(btp_agr_cliente_manual_Command); }
        }

        public ICommand btn_agr_producto_manual          //DOC_PRO
        {
            get { return new RelayCommand(btn_agr_producto_manual_Command); }
        }

        public ICommand btp_agr_producto_manual          //DOC_PRO->PM
        {
            get { return new RelayCommand(btp_agr_producto_manual_Command); }
        }
        #endregion


        /// <summary>
        /// The popup is closed first, and then the state of both popups is cleared.
        /// </summary>
        async void btp_can_Command()                                    //POPUP, boton cancelar
        {
            await PopupNavigation.Instance.PopAsync(true);
            Limpiar_producto_popup();
            Limpiar_carrito_popup();
            // The backing fields are cleared directly, so the reference setters do not run
            // ReferenciaSeleccionada or ReferenciaCarritoSeleccionada again.
            att_lv_referencia_seleccionada = null;
            att_lv_referencias_carrito_seleccionado = null;
        }

        /// <summary>
        /// Empty text lists every customer. Other text is lowercased before the search.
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

        void sbr_cmd_productos_Command()
        {
            if (MVM._Usuario != null)
            {
                // Outside ERP mode the default price type is used until a customer is picked. In
                // ERP mode no search runs without a customer.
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
                    // pck_moneda_sel supplies the currency key for the price list, and the same
                    // key is used with or without search text.
                    CargarProductos(_CodigoTipoPrecioLocal, "", pck_moneda_sel.Key.ToString());
                }
                else
                {
                    CargarProductos(_CodigoTipoPrecioLocal, sbr_productos.ToLower(), pck_moneda_sel.Key.ToString());
                }
            }
        }

        void sbr_cmd_carrito_Command()
        {
            // Example: typing "tor" keeps the lines whose code or detail contains it in any letter
            // case, such as detail "Tornillo". An empty search restores the whole stored list.
            if (string.IsNullOrEmpty(sbr_carrito))
            {
                lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito);
            }
            else
            {
                // The cart is filtered in memory by article code or description, ignoring case,
                // without querying storage again.
                lv_carrito = new ObservableCollection<TLineasTem>(ListaCarrito.Where(l => (l.CodigoArticulo.ToLower().Contains(sbr_carrito.ToLower())) || (l.DetalleArticulo.ToLower().Contains(sbr_carrito.ToLower()))));
            }
        }

        /// <summary>
        /// The tab colours are swapped so the active tab always shows the darker colour.
        /// </summary>
        void btn_tab_producto_Command()
        {
            vi_prod = true;
            vi_prod_car = false;
            col_btn_tab_producto = Color.FromHex("#022a44");
            col_btn_tab_carrito = Color.FromHex("#093969");
        }
        void btn_tab_carrito_Command()
        {
            vi_prod = false;
            vi_prod_car = true;
            col_btn_tab_producto = Color.FromHex("#093969");
            col_btn_tab_carrito = Color.FromHex("#022a44");
        }

        /// <summary>
        /// Turns the popup input into a stored cart line. It reads the values, checks the discount
        /// ceiling and the sign rules, and in ERP mode the stock and price rules. It then inserts
        /// the tax rows and the line and refreshes the cart and totals. Rejections return with the
        /// popup still open, and some of them clear the field at fault.
        /// </summary>
        async void btp_agr_producto_ps_Command()                      //POPUP PS, boton agregar
        {
            if (producto_seleccionado != null)
            {
                // Decimal separators are normalised on both the typed text and the placeholders
                // before they are converted to numbers.
                txt_ps_cantidad = Utility.ReplacePunto(txt_ps_cantidad);
                txt_ps_cantidad_ph = Utility.ReplacePunto(txt_ps_cantidad_ph);
                txt_ps_precio = Utility.ReplacePunto(txt_ps_precio);
                txt_ps_precio_ph = Utility.ReplacePunto(txt_ps_precio_ph);
                txt_ps_porc_descuento = Utility.ReplacePunto(txt_ps_porc_descuento);
                txt_ps_porc_descuento_ph = Utility.ReplacePunto(txt_ps_porc_descuento_ph);

                // Each value starts from its placeholder and is replaced by the typed text when
                // the text is not empty. A blank field therefore means "use the suggested value".
                double cantidad = Convert.ToDouble(txt_ps_cantidad_ph);
                // Example: quantity blank with placeholder "1", price typed "950" and discount
                // blank with placeholder "5" give 1, 950 and 5.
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

                // The discount ceiling is checked before the other value checks, so an over-limit
                // discount is reported even when the quantity is invalid.
                if (porcentaje_desc > producto_seleccionado.PorcentajeDescuentoMax)
                {
                    txt_ps_porc_descuento = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El descuento máximo del producto es: " + producto_seleccionado.PorcentajeDescuentoMax.ToString(), "Aceptar");
                    return;
                }

                // Quantity must be above 0, while a price or discount of 0 is accepted. Example:
                // quantity 0 falls to the else branch, which clears the three typed fields.
                if (cantidad > 0 && precio >= 0 && porcentaje_desc >= 0)
                {
                    // The values are written to the pending line before the ERP checks. A rejected
                    // attempt leaves them there until the next attempt overwrites them.
                    producto_seleccionado.Cantidad = cantidad;
                    producto_seleccionado.PrecioUnitario = precio;
                    producto_seleccionado.PorcentajeDescuento = porcentaje_desc;

                    if (MVM._Usuario.AppUsaERP)
                    {
                        // In ERP mode a quantity above stock needs confirmation, or is refused
                        // when selling without stock is not allowed. Only the quantity field is
                        // cleared, so the other inputs are kept.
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
                            // A user who grants bonuses may enter a price of zero. A positive
                            // price, however, must equal the catalogue placeholder.
                            if (producto_seleccionado.PrecioUnitario > 0)
                            {
                                // Example: placeholder 1000 with a typed 900 is refused, while a
                                // typed 0 passes as a bonus line.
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
                        porcentaje_impuesto = producto_impuesto_venta_seleccionado.PorcentajeImpuesto;
                        await dataService.Insert(producto_impuesto_venta_seleccionado);
                    }
                    if (producto_impuesto_servicio_seleccionado != null)
                    {
                        // Example: 2 × 1000 with 10% discount, 13% sales tax and 10% other tax
                        // give 234 and 180, so the line tax is 414.
                        producto_impuesto_servicio_seleccionado.MontoImpuesto = CalcularImp(cantidad, precio, porcentaje_desc, producto_impuesto_servicio_seleccionado.PorcentajeImpuesto);
                        MontoImpuesto = MontoImpuesto + producto_impuesto_servicio_seleccionado.MontoImpuesto;
                        porcentaje_impuesto = producto_impuesto_servicio_seleccionado.PorcentajeImpuesto;
                        await dataService.Insert(producto_impuesto_servicio_seleccionado);
                    }
                    // The line keeps only one percentage. When both taxes exist, the second tax's
                    // percentage is the one stored.
                    producto_seleccionado.PorcentajeImpuesto = porcentaje_impuesto;
                  
                    // The line total is subtotal minus discount plus tax. For example, 2 × 1000
                    // with 10% discount and 234 tax gives 2000 − 200 + 234 = 2034.
                    double Subtotal = producto_seleccionado.Cantidad * precio;
                    double Descuento = Subtotal * porcentaje_desc / 100;
                    double Total = Subtotal - Descuento + MontoImpuesto;

                    producto_seleccionado.Subtotal = Subtotal;
                    producto_seleccionado.Descuento = Descuento;
                    producto_seleccionado.Impuesto = MontoImpuesto;
                    producto_seleccionado.Total = Total;

                    // The line is inserted after its tax rows. Both use the Linea number taken
                    // when the product was chosen.
                    await dataService.Insert(producto_seleccionado);
                    // The cart list and the footer are refreshed from storage after the insert.
                    // The popup state is cleared before the popup closes.
                    CargarCarrito();
                    CalcularTotales();
                    Limpiar_producto_popup();

                    await PopupNavigation.Instance.PopAsync(true);
                }
                else
                {
                    txt_ps_cantidad = "";
                    txt_ps_precio = "";
                    txt_ps_porc_descuento = "";

                    await Application.Current.MainPage.DisplayAlert("Alerta", "La cantidad, el precio o el descuento es menor a 0", "Aceptar");
                }
            }
        }

        /// <summary>
        /// Asks for confirmation first, and declining leaves the popup open. Confirming closes the
        /// popup whether or not a line is held.
        /// </summary>
        async void btp_eli_producto_car_Command()                         //POPUP CAR, boton eliminar
        {
            bool answer = await Application.Current.MainPage.DisplayAlert("Eliminar", "¿Eliminar el producto?", "Aceptar", "Cancelar");
            if (answer)
            {
                if (producto_car_seleccionado != null)
                {
                    // The line's taxes are deleted first, by line number, while the line still
                    // exists. The lines are then renumbered so the numbering stays continuous.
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
        /// Rewrites a cart line from the edit popup. Blank fields take the line's current values,
        /// and in ERP mode the same stock and price rules as adding apply. Both tax rows of the
        /// line are then recalculated and the line is updated. Unlike adding, the ERP rules run
        /// before the quantity and discount checks.
        /// </summary>
        async void btp_edi_producto_car_Command()                       //POPUP CAR, boton editar
        {
            if (producto_car_seleccionado != null)
            {
                txt_car_cantidad_ph = Utility.ReplacePunto(txt_car_cantidad_ph);
                txt_car_precio_ph = Utility.ReplacePunto(txt_car_precio_ph);
                txt_car_porc_descuento_ph = Utility.ReplacePunto(txt_car_porc_descuento_ph);

                // A blank field falls back to the current line value held in the placeholder, so
                // editing only one field keeps the others.
                if (string.IsNullOrEmpty(txt_car_cantidad))
                {
                    // Example: a line of 3 at 500 with 0% discount, edited only in quantity to 4,
                    // keeps price 500 and discount 0.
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
                            // The placeholder holds the line's current price rather than the
                            // catalogue price. A bonus user can therefore keep a positive price
                            // but cannot change it.
                            if (Convert.ToDouble(txt_car_precio_ph) != producto_car_seleccionado.PrecioUnitario)
                            {
                                await Application.Current.MainPage.DisplayAlert("Alerta", "El precio del producto no puede ser modificado.", "Aceptar");
                                return;
                            }
                        }
                    }
                }
                // A quantity of exactly zero passes this check on edit, whereas adding a new line
                // requires a quantity above zero.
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
                
                double MontoImpuesto = 0;
                // Tax rows are looked up by line number and tax code ("01" for sales tax, and the
                // user's code for the other tax). A line without a given row simply contributes no
                // tax of that kind.
                TImpuestosTem ti = await dataService.ObtenerImpuesto(producto_car_seleccionado.Linea.ToString(), "01");
                if (ti != null)
                {
                    MontoImpuesto = MontoImpuesto + CalcularImp(producto_car_seleccionado.Cantidad, producto_car_seleccionado.PrecioUnitario, producto_car_seleccionado.PorcentajeDescuento, ti.PorcentajeImpuesto);
                    // Example: 4 × 500 with no discount and a 13% row store 260 for code "01".
                    await dataService.UpdateImpuesto(producto_car_seleccionado.Linea.ToString(), "01", MontoImpuesto.ToString());
                }

                if (!string.IsNullOrEmpty(CodigoOtroImpuesto))
                {
                    TImpuestosTem ti2 = await dataService.ObtenerImpuesto(producto_car_seleccionado.Linea.ToString(), CodigoOtroImpuesto);
                    if (ti2 != null)
                    {
                        double MontoImpuestoOtro = CalcularImp(producto_car_seleccionado.Cantidad, producto_car_seleccionado.PrecioUnitario, producto_car_seleccionado.PorcentajeDescuento, ti2.PorcentajeImpuesto);
                        MontoImpuesto = MontoImpuesto + MontoImpuestoOtro;
                        // The other tax row stores only its own amount, while MontoImpuesto sums
                        // both taxes for the line.
                        await dataService.UpdateImpuesto(producto_car_seleccionado.Linea.ToString(), CodigoOtroImpuesto, MontoImpuestoOtro.ToString());
                    }
                }
                // The totals here use the same formula as when the line is added, so edited and
                // new lines are calculated alike.
                double Subtotal = producto_car_seleccionado.Cantidad * producto_car_seleccionado.PrecioUnitario;
                double Descuento = Subtotal * producto_car_seleccionado.PorcentajeDescuento / 100;
                double Total = Subtotal - Descuento + MontoImpuesto;

                producto_car_seleccionado.Subtotal = Subtotal;
                producto_car_seleccionado.Descuento = Descuento;
                producto_car_seleccionado.Impuesto = MontoImpuesto;
                producto_car_seleccionado.Total = Total;


                // Written back only after every check passes. The tax rows above were already
                // updated in place by line number.
                await dataService.Update(producto_car_seleccionado);
                CargarCarrito();
                CalcularTotales();
                Limpiar_carrito_popup();
            }

            // The popup closes even when no cart line is held.
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Only opens the apply popup. The work happens in btp_apl_documento_Command.
        /// </summary>
        async void btn_apl_documento_Command()                            //DOC_PAG, boton aplicar docuemnto
        {
            //PUPUP FORM
            await PopupNavigation.Instance.PushAsync(new FacturaAplicarPopup(), true);
        }

        /// <summary>
        /// Applies the document. Two popups stay open while it runs, the apply popup and
        /// EnviandoPopup, so each early exit pops twice before its alert. In order, it copies the
        /// pickers and texts into Documento, then runs the coordinates, ERP term, totals, document
        /// and email checks. A purchase is then sent as is. Any other document goes through the
        /// credit check, is stored with its lines, and the pending documents are sent.
        /// </summary>
        async void btp_apl_documento_Command()                            //POPUP DOC_PAG , boton aplicar documento
        {
            //PUPUP FORM
            btp_apl_documento_enable = false;
            await PopupNavigation.Instance.PushAsync(new EnviandoPopup(), true);

            // El número interno se forma con la hora local, yyyyMMddHHmmss; una proforma editada
            // conserva el suyo.
            Documento.Editar = Modo == "Proforma" && DocumentoOrigen != null;
            // Example: a new sale gets 14 digits from the local time. An edited proforma keeps
            // DocumentoOrigen.NumeroInterno, which lets DeleteTDocumentos remove the stored copy
            // further down.
            Documento.NumeroInterno = Documento.Editar ? DocumentoOrigen.NumeroInterno : DateTime.Now.ToString("yyyyMMddHHmmss");

            if (pck_tipo_documento_sel != null)
            {
                // The picker choice replaces the mode default set in IniciarDocumento.
                Documento.TipoDocumento = pck_tipo_documento_sel.Key.ToString();
            }
            Documento.FechaDocumento = DateTime.Now;
            Documento.CodigoActividad = pck_actividad_sel?.Key ?? "";
            if (pck_moneda_sel != null)
            {
                Documento.CodigoMoneda = pck_moneda_sel.Key.ToString();
            }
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
            // An empty term becomes "0", which then passes the ERP term comparison and the parse
            // in VerificarDocumento.
            if (string.IsNullOrEmpty(txt_plazo.ToString()))
            {
                txt_plazo = "0";
            }
            Documento.PlazoCredito = txt_plazo.ToString();
            Documento.MedioPago = pck_medio_pago_1_sel?.Key ?? "";
            Documento.MedioPago2 = "";
            Documento.Observacion = txt_observacion.ToString();
            // A null copy address becomes "" and the text is trimmed. Utility.VerificaCorreo
            // checks it only after VerificarDocumento passes.
            Documento.CopiaCorreoElectronicoCliente = (txt_copia_correo ?? "").Trim();
            Documento.Usuario = MVM._Usuario.Usuario;
            Documento.ClaveAcceso = MVM._Usuario.ClaveAcceso;
            Documento.CedulaEmisor = MVM._Usuario.CedulaEmisor;
            Documento.Sucursal = MVM._Usuario.Sucursal;
            Documento.Terminal = MVM._Usuario.Terminal;
            Documento.Enviado = false;
            // A new document has no ClaveNumerica until sending. An edited proforma keeps the
            // stored one, or "" when that is null.
            Documento.ClaveNumerica = Documento.Editar ? DocumentoOrigen.ClaveNumerica ?? "" : "";

            // El documento no guarda coordenadas, pero si el interruptor está encendido y no hay
            // posición no se aplica, igual que el pedido.
            if (MVM._Usuario.UsarCoordenadas && swt_coordenadas && await Utility.ObtenerPosicion() == null)
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", "No se pudo obtener las coordenadas, verifique que el GPS este activado y que la App tenga los permisos de Localización, he intente nuevamente.", "Aceptar");
                return;
            }

            if (MVM._Usuario.AppUsaERP)
            {
                // With the ERP the entered credit term may not exceed the customer's own term.
                if ((!string.IsNullOrEmpty(Documento.PlazoCredito)) && (!string.IsNullOrEmpty(Documento.PlazoCreditoCliente)))
                {
                    // Example: an entered term of 45 against a customer term of 30 is refused, and
                    // 30 against 30 passes.
                    if (int.Parse(Documento.PlazoCredito) > int.Parse(Documento.PlazoCreditoCliente))
                    {
                        btp_apl_documento_enable = true;
                        await PopupNavigation.Instance.PopAsync(true);
                        await PopupNavigation.Instance.PopAsync(true);
                        await Application.Current.MainPage.DisplayAlert("Alerta", "El plazo de crédito del cliente es mayor al permitido.", "Aceptar");
                        return;
                    }
                }
            }

            // Los totales se calculan del carrito guardado, con la actividad y el medio de pago
            // que deciden el IVA devuelto.
            var totales = await dataService.CalcularTotales(Documento.CodigoActividad, Documento.MedioPago);
            // Totals are taken from the stored cart, not from the footer text. A null result
            // leaves Documento's totals as they were, which for a new document means 0.
            if (totales != null)
            {
                Documento.Subtotal = totales.Subtotal;
                Documento.Descuentos = totales.TotalDescuentos;
                Documento.Impuestos = totales.TotalImpuestos;
                Documento.Total = totales.Total;
                Documento.TotalIVADevuelto = totales.TotalIVADevuelto;
            }

            string verificar = VerificarDocumento();
            if (string.IsNullOrEmpty(verificar))
            {
                // The email check runs only when the document checks pass, so the user sees a
                // single message.
                verificar = Utility.VerificaCorreo(Documento.CopiaCorreoElectronicoCliente);
            }
            if (!string.IsNullOrEmpty(verificar))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", verificar, "Aceptar");
                return;
            }

            if (Modo == "Compra")
            {
                // La compra escrita a mano va directo al servicio; no se guarda en el teléfono.
                await EnviarCompra();
                // EnviarCompra closes its own popups and shows its own messages, so only the
                // button is enabled again here.
                btp_apl_documento_enable = true;
                return;
            }

            // Un cliente con crédito restringido necesita un monto autorizado que cubra la venta.
            string credito = await VerificarCredito();
            if (!string.IsNullOrEmpty(credito))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", credito, "Aceptar");
                return;
            }

            if (Documento.Editar)
            {
                // La proforma editada reemplaza a la guardada.
                await dataService.DeleteTDocumentos(Documento.NumeroInterno);
            }
            // The header is stored before its lines. MarcarAutorizacionUsada calls the
            // authorisation query again, with true, only after this insert.
            await dataService.Insert(Documento);
            if (autorizacion_credito)
            {
                await MarcarAutorizacionUsada();
            }
            // Las líneas, sus impuestos y las referencias pasan del carrito al documento.
            await dataService.InsertLineasDoc(Documento.NumeroInterno);

            // El documento queda guardado antes de enviarlo, así un envío fallido lo deja en el
            // teléfono para enviarlo después.
            string respuesta_sesion = await Utility.EnviarDocumentosPendientes(Documento.NumeroInterno);

            // A reply containing "Error" still leaves the document stored. Both popups close
            // before the alert, and the result popup is not shown.
            if (respuesta_sesion.Contains("Error"))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                // El documento ya está guardado: se empieza uno nuevo.
                IniciarDocumento();
                return;
            }

            // Example: "3|1" shows 3 sent and 1 not sent, and "0|0" says nothing was pending. A
            // reply without "|" is shown followed by the saved note.
            if (respuesta_sesion.Contains("|"))
            {
                string[] array = respuesta_sesion.Split('|');
                int enviados = int.Parse(array[0].ToString());
                int no_enviados = int.Parse(array[1].ToString());

                if (enviados > 0)
                {
                    vi_doc_enviados = true;
                    txt_doc_enviados = "Documentos enviados: " + enviados.ToString();
                }
                if (no_enviados > 0)
                {
                    vi_doc_no_enviados = true;
                    txt_doc_no_enviados = "Documentos sin enviar: " + no_enviados.ToString();
                }
                if (enviados == 0 && no_enviados == 0)
                {
                    vi_doc_info = true;
                    txt_doc_info = "No hay documentos pendientes de enviar";
                }
            }
            else
            {
                vi_doc_info = true;
                txt_doc_info = respuesta_sesion + "\nGuardado correctamente";
            }
            // The result popup goes on top of the two still open, and
            // btp_aceptar_doc_aplicado_Command closes all three.
            await PopupNavigation.Instance.PushAsync(new FacturaDocAplicadosPopup(), true);

            btp_apl_documento_enable = true;
        }

        async void btp_aceptar_doc_aplicado_Command()                        //POPUP DOC_INFO, boton aceptar
        {
            await PopupNavigation.Instance.PopAsync(true);
            // Se vuelve a leer el documento para tener la clave y el estado que dejó el envío.
            Documento = await dataService.ObtenerDocumento(Documento.NumeroInterno) ?? Documento;
            // Se cierran las ventanas del envío y se ofrecen la impresión, el PDF y compartir.
            await PopupNavigation.Instance.PopAsync(true);
            // These two pops close EnviandoPopup and the apply popup. The first pop above closed
            // the result popup.
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new FacturaImprimirPopup(), true);
        }

        async void btp_imprimir_doc_Command()
        {
            // Solo se imprime con una impresora guardada y algún dispositivo vinculado.
            TImpresora ImpresoraGuardada = await dataService.ObtenerImpresora();
            // Without a saved printer or a paired device, nothing happens and no message is shown.
            if (ImpresoraGuardada != null && Utility.ObtenerDispositivos().Count() > 0)
            {
                await Utility.ImprimirDocumento(Documento);
            }
        }

        async void btp_can_imprimir_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            //Siempre limpiar el documento; el nuevo ya no viene de una proforma.
            DocumentoOrigen = null;
            IniciarDocumento();
        }

        /// <summary>
        /// Guarda y abre el PDF del documento enviado; pide antes el permiso de almacenamiento.
        /// </summary>
        async void btp_pdf_doc_Command()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
                if (status != PermissionStatus.Granted)
                {
                    // The explanation alert shows only when the platform says a rationale is due,
                    // and the permission is requested either way.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", "Se requieren permisos de Almacenamiento.", "Aceptar");
                    }
                    status = await CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
                }
                if (status == PermissionStatus.Granted)
                {
                    await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                    await Utility.GuardarMostrarArchivo(Documento.ClaveNumerica + ".pdf", ConsultarPDF());
                    await PopupNavigation.Instance.PopAsync(true);
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await Application.Current.MainPage.DisplayAlert("Alerta", "No puede continuar, inténtelo nuevamente.", "Aceptar");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike btp_pdf_doc_Command, sharing does not ask for the storage permission first.
        /// </summary>
        async void btp_pdf_compartir_Command()
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                await Utility.CompartirArchivo(Documento.ClaveNumerica + ".pdf", ConsultarPDF());
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception)
            {
            }
        }

        string ConsultarPDF()
        {
            if (Modo == "Compra")
            {
                // El servicio responde "extensión•base64", o "Error•mensaje".
                string[] archivo = Utility.ConsultarCompraPDFbase64(Documento.ClaveNumerica).Split('•');
                // Example: "pdf•X" returns X. A reply with no "•", such as a bare message, is
                // returned whole.
                return archivo.Length > 1 ? archivo[1] : archivo[0];
            }
            // Proformas use their own lookup and every other type uses the general one. Both are
            // keyed by ClaveNumerica.
            return Documento.TipoDocumento == "PR" ? Utility.ConsultarProformaPDFbase64(Documento.ClaveNumerica) : Utility.ConsultarPDFbase64(Documento.ClaveNumerica);
        }

        /// <summary>
        /// Envía la compra escrita a mano con el carrito (el proveedor va en los datos del cliente)
        /// y muestra la clave que le dio el servicio.
        /// </summary>
        async Task EnviarCompra()
        {
            string respuesta;
            try
            {
                if (!await Utility.CheckConnection())
                {
                    respuesta = "Error: No hay conexión a Internet";
                }
                else
                {
                    // The header goes through Utility.Copiar into the service class. The
                    // supplier's address is also placed in OtrasSeñasCliente.
                    claseDocumento compra = Utility.Copiar<claseDocumento>(Documento);
                    compra.OtrasSeñasCliente = Documento.DireccionCliente;
                    List<claseLinea> lineas = new List<claseLinea>();
                    foreach (TLineasTem l in await dataService.ObtenerCarrito())
                    {
                        claseLinea linea = Utility.Copiar<claseLinea>(l);
                        // The document holds a single exemption, and it is repeated on every line
                        // of the purchase.
                        linea.TipoDocExoneracion = Documento.TipoDocExoneracion;
                        linea.NumeroDocExoneracion = Documento.NumeroDocExoneracion;
                        linea.NombreInstExoneracion = Documento.NombreInstExoneracion;
                        linea.FechaEmisionExoneracion = Documento.FechaEmisionExoneracion;
                        linea.PorcentajeExoneracion = Documento.PorcentajeExoneracion;
                        List<claseImpuestos> impuestos = new List<claseImpuestos>();
                        // Tax rows are collected for code "01" and for the user's other code when
                        // it is set. Empty codes are skipped, and missing rows add nothing.
                        foreach (string codigo in new[] { "01", CodigoOtroImpuesto }.Where(c => !string.IsNullOrEmpty(c)))
                        {
                            TImpuestosTem impuesto = await dataService.ObtenerImpuesto(l.Linea.ToString(), codigo);
                            if (impuesto != null)
                            {
                                impuestos.Add(Utility.Copiar<claseImpuestos>(impuesto));
                            }
                        }
                        linea.Impuestos = impuestos.ToArray();
                        lineas.Add(linea);
                    }
                    compra.Lineas = lineas.ToArray();
                    // The attached references are copied the same way as lines and taxes.
                    compra.Referencias = (await dataService.ObtenerReferenciasCarrito()).Select(Utility.Copiar<claseReferencia>).ToArray();
                    TUsuario U = MVM._Usuario;
                    // Sent on a worker thread with the user's stored credentials. A reply without
                    // "Error" is taken as the purchase key.
                    respuesta = await Task.Run(() => DependencyService.Get<IWS>().CargarCompra(U.Usuario, U.Contrasena, U.CedulaEmisor, compra));
                }
            }
            catch (Exception ex)
            {
                respuesta = "Error: " + ex.Message;
            }
            // A null reply or one containing "Error" closes the two apply popups and shows the
            // reply. The purchase is not stored on the phone in that case either.
            if (respuesta == null || respuesta.Contains("Error"))
            {
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", respuesta, "Aceptar");
                return;
            }
            // The returned key becomes ClaveNumerica, which ConsultarPDF and the share command use
            // for the purchase PDF.
            Documento.ClaveNumerica = respuesta;
            vi_doc_info = true;
            txt_doc_info = "Compra registrada: " + respuesta;
            await PopupNavigation.Instance.PushAsync(new FacturaDocAplicadosPopup(), true);
        }

        #region Referencias
        async void CargarReferencias()
        {
            // Rebuilds the attached-reference list from TReferenciasTem after each add or delete.
            lv_referencias_carrito = new ObservableCollection<TReferenciasTem>(await dataService.ObtenerReferenciasCarrito());
        }

        async void btn_agr_referencia_Command()
        {
            // The form is reset, and both reference pickers go back to their first entry, before
            // the popup opens.
            txt_num_doc_referencia = "";
            dpk_doc_referencia = DateTime.Now;
            pck_tipo_doc_referencia_sel_idx = 0;
            pck_tipo_referencia_sel_idx = 0;
            await PopupNavigation.Instance.PushAsync(new FacturaReferenciasAgregarPopup(), true);
        }

        /// <summary>
        /// Busca en los documentos del teléfono el número digitado (o todos si está en blanco).
        /// </summary>
        async void btn_buscar_referencia_Command()
        {
            // Stored documents are loaded with "desc" and "Factura" as given. Example: number text
            // "123" then keeps documents whose internal number or numeric key contains 123.
            List<TDocumentos> documentos = await dataService.ObtenerDocumentos("", "desc", "Factura");
            if (!string.IsNullOrEmpty(txt_num_doc_referencia))
            {
                documentos = documentos.Where(d => d.NumeroInterno.Contains(txt_num_doc_referencia) || (d.ClaveNumerica ?? "").Contains(txt_num_doc_referencia)).ToList();
            }
            lv_referencias = new ObservableCollection<TDocumentos>(documentos);
            await PopupNavigation.Instance.PushAsync(new FacturaReferenciasPopup(), true);
        }

        /// <summary>
        /// Fills the reference form from the chosen document: its numeric key (or its internal
        /// number when it has none), its date, and its type when the picker lists it. It then
        /// closes the search popup and clears the selection, which calls this method again and
        /// returns at once.
        /// </summary>
        async void ReferenciaSeleccionada()
        {
            if (lv_referencia_seleccionada != null)
            {
                TDocumentos documento = lv_referencia_seleccionada;
                txt_num_doc_referencia = string.IsNullOrEmpty(documento.ClaveNumerica) ? documento.NumeroInterno : documento.ClaveNumerica;
                dpk_doc_referencia = documento.FechaDocumento;
                int tipo = pck_tipo_doc_referencia.FindIndex(t => t.Key == documento.TipoDocumento);
                pck_tipo_doc_referencia_sel_idx = tipo < 0 ? 0 : tipo;
                await PopupNavigation.Instance.PopAsync(true);
                lv_referencia_seleccionada = null;
            }
        }

        /// <summary>
        /// The checks run in order and only the first failure is shown. A number already attached
        /// is refused through ExisteReferencia.
        /// </summary>
        async void btp_agr_referencia_Command()
        {
            string mensaje = "";
            if (string.IsNullOrEmpty(txt_num_doc_referencia))
            {
                mensaje = "El número del documento de referencia esta en blanco.";
            }
            else if (pck_tipo_doc_referencia_sel == null)
            {
                mensaje = "Seleccione el tipo de documento de referencia.";
            }
            else if (pck_tipo_referencia_sel == null)
            {
                mensaje = "Seleccione el tipo de referencia.";
            }
            else if (await dataService.ExisteReferencia(txt_num_doc_referencia))
            {
                mensaje = "La referencia ya está en el documento.";
            }
            if (!string.IsNullOrEmpty(mensaje))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", mensaje, "Aceptar");
                return;
            }
            await dataService.Insert(new TReferenciasTem
            {
                NumeroReferencia = txt_num_doc_referencia,
                TipoDocReferencia = pck_tipo_doc_referencia_sel.Key,
                FechaEmisionReferencia = dpk_doc_referencia,
                CodigoReferencia = pck_tipo_referencia_sel.Key,
                RazonReferencia = pck_tipo_referencia_sel.Value
            });
            CargarReferencias();
            // Only the number is cleared. The date and pickers keep their values until
            // btn_agr_referencia_Command resets them.
            txt_num_doc_referencia = "";
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Opens the delete popup. btp_eli_referencia_car_Command or btp_can_Command clears the
        /// selection afterwards.
        /// </summary>
        async void ReferenciaCarritoSeleccionada()
        {
            if (lv_referencias_carrito_seleccionado != null)
            {
                await PopupNavigation.Instance.PushAsync(new FacturaReferenciasCarritoPopup(), true);
            }
        }

        async void btp_eli_referencia_car_Command()
        {
            if (lv_referencias_carrito_seleccionado != null)
            {
                await dataService.Delete(lv_referencias_carrito_seleccionado);
                CargarReferencias();
            }
            await PopupNavigation.Instance.PopAsync(true);
            // Cleared through the property, which calls ReferenciaCarritoSeleccionada. That method
            // returns at once for null.
            lv_referencias_carrito_seleccionado = null;
        }
        #endregion

        #region Exoneracion
        async void btn_agr_exonera_Command()
        {
            // The popup keeps the last values typed, so reopening it shows the stored exemption
            // for editing.
            await PopupNavigation.Instance.PushAsync(new FacturaExoneraPopup(), true);
        }

        /// <summary>
        /// La exoneración es una sola por documento y viaja en cada línea.
        /// </summary>
        async void btp_agr_exonera_Command()
        {
            // The checks run in order, and only the first missing value is reported.
            string mensaje = "";
            if (pck_tipo_exoneracion_sel == null)
            {
                mensaje = "Seleccione el tipo de exoneración.";
            }
            else if (string.IsNullOrEmpty(txt_num_doc_exonera))
            {
                mensaje = "El número del documento de exoneración esta en blanco.";
            }
            else if (string.IsNullOrEmpty(txt_nombre_institucion_exonera))
            {
                mensaje = "El nombre de la institución esta en blanco.";
            }
            else if (pck_porcentaje_exonera_sel == null)
            {
                mensaje = "Seleccione el porcentaje de exoneración.";
            }
            if (!string.IsNullOrEmpty(mensaje))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", mensaje, "Aceptar");
                return;
            }
            Documento.TipoDocExoneracion = pck_tipo_exoneracion_sel.Key;
            Documento.NumeroDocExoneracion = txt_num_doc_exonera;
            Documento.NombreInstExoneracion = txt_nombre_institucion_exonera;
            Documento.FechaEmisionExoneracion = dpk_doc_exonera;
            // Example: picking "13%" stores key "13" as the integer 13.
            Documento.PorcentajeExoneracion = Convert.ToInt32(pck_porcentaje_exonera_sel.Key);
            btn_agr_exonera_lbl = "Editar";
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion

        #region Documento guardado
        /// <summary>
        /// Abre una proforma guardada: sus líneas, impuestos y referencias pasan al carrito y sus
        /// datos al documento y a la pantalla.
        /// </summary>
        async Task CargarDocumentoGuardado(TDocumentos documento)
        {
            // Both temporary tables are emptied first, so the stored lines and references replace
            // anything already there instead of joining it.
            await dataService.DeleteAll<TLineasTem>("TLineasTem");
            await dataService.DeleteAll<TReferenciasTem>("TReferenciasTem");
            await dataService.InsertLineasDocEditar(documento.NumeroInterno);
            foreach (TReferencias referencia in await dataService.ObtenerReferencias(documento.NumeroInterno))
            {
                await dataService.Insert(new TReferenciasTem
                {
                    NumeroReferencia = referencia.NumeroReferencia,
                    TipoDocReferencia = referencia.TipoDocReferencia,
                    FechaEmisionReferencia = referencia.FechaEmisionReferencia,
                    CodigoReferencia = referencia.CodigoReferencia,
                    RazonReferencia = referencia.RazonReferencia
                });
            }

            // Only these header fields are copied, by property name through reflection. The rest
            // of Documento keeps the values IniciarDocumento gave it, including the document type
            // set from the mode.
            foreach (string columna in new[] { "CodigoCliente", "NombreCliente", "CedulaCliente", "TipoCedulaCliente", "ClienteExtranjero", "ProvinciaCliente",
                "CantonCliente", "DistritoCliente", "BarrioCliente", "DireccionCliente", "TelefonoCliente", "CodigoPaisCliente", "CorreoElectronicoCliente",
                "CondicionVenta", "PlazoCredito", "CodigoMoneda", "TipoCambio", "CodigoActividad", "Observacion", "CopiaCorreoElectronicoCliente",
                "TipoDocExoneracion", "NumeroDocExoneracion", "NombreInstExoneracion", "FechaEmisionExoneracion", "PorcentajeExoneracion",
                "LimiteCredito", "PlazoCreditoCliente", "CodigoTipoPrecio" })
            {
                var propiedad = typeof(TDocumentos).GetProperty(columna);
                // A null string becomes "" to keep the no-null rule, while other null values are
                // copied as null.
                propiedad.SetValue(Documento, propiedad.GetValue(documento) ?? (propiedad.PropertyType == typeof(string) ? "" : null));
            }
            // Math.Max turns a missing key, which FindIndex reports as -1, into index 0, the first
            // entry.
            pck_condicion_sel_idx = Math.Max(0, pck_condicion.FindIndex(c => c.Key == documento.CondicionVenta));
            txt_plazo = documento.PlazoCredito;
            pck_moneda_sel_idx = Math.Max(0, pck_moneda.FindIndex(m => m.Key == documento.CodigoMoneda));
            txt_tipo_cambio = documento.TipoCambio.ToString();
            pck_actividad_sel_idx = Math.Max(0, pck_actividad.FindIndex(a => a.Key == documento.CodigoActividad));
            txt_observacion = documento.Observacion ?? "";
            txt_copia_correo = documento.CopiaCorreoElectronicoCliente ?? "";
            if (!string.IsNullOrEmpty(documento.NumeroDocExoneracion))
            {
                btn_agr_exonera_lbl = "Editar";
            }
            txt_cliente_seleccionado = "Cliente: " + documento.NombreCliente;
            // The customer is looked up by cédula. When none is found, cliente_seleccionado stays
            // null and the ERP discount ceiling below uses 0 for the customer.
            cliente_seleccionado = await dataService.ObtenerClientePorCedula(documento.CedulaCliente);
            // An empty stored price type keeps the current default.
            _CodigoTipoPrecio = string.IsNullOrEmpty(documento.CodigoTipoPrecio) ? _CodigoTipoPrecio : documento.CodigoTipoPrecio;

            // Las líneas guardadas no traen el descuento máximo ni la existencia: se toman del
            // producto, como al elegirlo.
            List<TProductos> productos = await dataService.ObtenerProductos(_CodigoTipoPrecio, "", documento.CodigoMoneda, documento.TipoCambio);
            foreach (TLineasTem linea in await dataService.ObtenerCarrito())
            {
                TProductos producto = productos.FirstOrDefault(p => p.CodigoArticulo == linea.CodigoArticulo);
                linea.Existencia = Convert.ToDouble(producto?.Existencia ?? 0);
                // Example in ERP mode: customer 10 and product 5 give 5, and a product no longer
                // listed gives stock 0 and ceiling 0. Outside ERP mode the ceiling is always 100.
                linea.PorcentajeDescuentoMax = !MVM._Usuario.AppUsaERP ? 100
                    : Math.Min(cliente_seleccionado?.PorcentajeDescuento ?? 0, producto?.PorcentajeDescuentoMax ?? 0);
                await dataService.Update(linea);
            }
            // These loads are started without being awaited, so the method returns before the
            // lists and footer are filled.
            CargarProductos(_CodigoTipoPrecio, "", documento.CodigoMoneda);
            CargarCarrito();
            CargarReferencias();
            CalcularTotales();
        }
        #endregion

        #region Credito
        // Si la venta se aplica con un monto autorizado, que luego se marca como usado.
        bool autorizacion_credito;

        /// <summary>
        /// Con crédito restringido, una venta a crédito a un cliente con documentos vencidos, o cuyo
        /// saldo pendiente más esta venta pasa su límite, solo se aplica si el servicio tiene un
        /// monto autorizado que la cubra. Devuelve el mensaje cuando no se puede aplicar.
        /// </summary>
        async Task<string> VerificarCredito()
        {
            // Reset first, so an authorisation from an earlier document is never reused.
            autorizacion_credito = false;
            // Example: a cash sale ("01"), a user without VentasRestringeCredito, or a manual
            // customer with no code skips the check and returns "".
            if (!MVM._Usuario.VentasRestringeCredito || Documento.CondicionVenta != "02" || string.IsNullOrEmpty(Documento.CodigoCliente))
            {
                return "";
            }
            bool vencidos = (await dataService.ObtenerDocumentosCreditoPendienteVencido(Documento.CodigoCliente)).Count > 0;
            TotalesRecibos pendiente = await dataService.ObtenerSUMCreditoPendienteCliente(Documento.CodigoCliente);
            // Example: pending 800, this sale 300 and limit 1000 give 1100 > 1000, so the limit is
            // exceeded. A missing pending total counts as 0.
            bool excede = (pendiente?.MontoTotal ?? 0) + Documento.Total > Documento.LimiteCredito;
            if (!vencidos && !excede)
            {
                return "";
            }
            try
            {
                TUsuario U = MVM._Usuario;
                string cliente = Documento.CodigoCliente;
                string monto = await Task.Run(() => DependencyService.Get<IWS>().ConsultaMontoAutorizacion(U.Usuario, U.Contrasena, U.CedulaEmisor, cliente, false));
                // Parsed with the invariant culture. Example: "1000" covers a total of 1000 but
                // not 1000.01, and a reply that does not parse counts as no authorisation.
                if (double.TryParse(monto, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double autorizado) && autorizado >= Documento.Total)
                {
                    autorizacion_credito = true;
                    return "";
                }
            }
            catch (Exception ex)
            {
                // A service error blocks the sale, and the error text is shown.
                return "Error: " + ex.Message;
            }
            // When both conditions hold, the overdue-documents message is the one returned.
            return vencidos ? "El cliente tiene documentos vencidos y no tiene un monto autorizado que cubra este documento."
                : "El cliente sobrepasa su límite de crédito y no tiene un monto autorizado que cubra este documento.";
        }

        /// <summary>
        /// Runs after the document is stored. A failure here leaves the stored document in place
        /// and shows nothing.
        /// </summary>
        async Task MarcarAutorizacionUsada()
        {
            try
            {
                TUsuario U = MVM._Usuario;
                string cliente = Documento.CodigoCliente;
                await Task.Run(() => DependencyService.Get<IWS>().ConsultaMontoAutorizacion(U.Usuario, U.Contrasena, U.CedulaEmisor, cliente, true));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Cliente manual
        async void btn_agr_cliente_manual_Command()
        {
            // The fields are cleared first. The province list is requested after the popup is
            // pushed, and its picker stays hidden until the list arrives.
            LimpiarClienteManual();
            await PopupNavigation.Instance.PushAsync(new FacturaClientesPopup(), true);
            CargarUbicaciones("", "", "", pck => { pck_cm_provincia = pck; vi_pck_cm_provincia = pck.Count > 0; });
        }

        /// <summary>
        /// Called for every new document and each time the manual-customer popup opens. The lower
        /// location lists are not cleared, only hidden.
        /// </summary>
        void LimpiarClienteManual()
        {
            txt_cm_identificacion = "";
            txt_cm_nombre = "";
            txt_cm_telefono = "";
            txt_cm_correo = "";
            txt_cm_direccion = "";
            txt_cm_provincia = "";
            txt_cm_canton = "";
            txt_cm_distrito = "";
            txt_cm_barrio = "";
            IsEnabled = true;
            vi_pck_cm_provincia = false;
            vi_pck_cm_canton = false;
            vi_pck_cm_distrito = false;
            vi_pck_cm_barrio = false;
            btp_agr_cliente_manual_lbl = "Agregar";
            cliente_manual = null;
        }

        /// <summary>
        /// Busca la identificación primero en los clientes del teléfono y luego en el servicio, y
        /// llena los datos del cliente con lo que encuentre.
        /// </summary>
        async void btn_cm_buscar_identificacion_Command()
        {
            if (string.IsNullOrEmpty(txt_cm_identificacion))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "Digite la identificación", "Aceptar");
                return;
            }
            // IsEnabled stays false during the lookup. The finally block restores it on every
            // exit, including the early returns.
            IsEnabled = false;
            try
            {
                string cedula = txt_cm_identificacion.Trim();
                // The trimmed text is searched among the phone's customers first. The service is
                // asked only when there is no local match.
                TClientes cliente = await dataService.ObtenerClientePorCedula(cedula);
                if (cliente == null)
                {
                    if (!await Utility.CheckConnection())
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                        return;
                    }
                    TUsuario U = MVM._Usuario;
                    cliente = await Task.Run(() => DependencyService.Get<IWS>().ConsultaCliente(U.CedulaEmisor, U.ClaveAcceso, cedula));
                }
                // A result with an empty name counts as not found.
                if (string.IsNullOrEmpty(cliente.NombreCliente))
                {
                    await Application.Current.MainPage.DisplayAlert("Alerta", "No se encontró la identificación " + cedula, "Aceptar");
                    return;
                }
                // cliente_manual keeps the found record, so its foreign flag and country code go
                // with the manual customer when it is added.
                cliente_manual = cliente;
                txt_cm_nombre = cliente.NombreCliente;
                txt_cm_telefono = cliente.TelefonoCliente ?? "";
                txt_cm_correo = cliente.CorreoElectronicoCliente ?? "";
                txt_cm_direccion = cliente.DireccionCliente ?? "";
                int tipo = pck_cm_tipo_identificacion.FindIndex(t => t.Key == cliente.TipoCedulaCliente);
                pck_cm_tipo_identificacion_sel_idx = tipo < 0 ? 0 : tipo;
                // Awaited, so every location level is filled and selected before IsEnabled returns
                // to true.
                await SeleccionarUbicacion(cliente.ProvinciaCliente, cliente.CantonCliente, cliente.DistritoCliente, cliente.BarrioCliente);
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
            finally
            {
                IsEnabled = true;
            }
        }

        /// <summary>
        /// Llena un nivel de ubicación: provincias sin provincia, cantones con provincia, distritos
        /// con cantón y barrios con distrito.
        /// </summary>
        async void CargarUbicaciones(string Provincia, string Canton, string Distrito, Action<List<clasePicker>> asignar)
        {
            // Wrapper for callers that do not await. SeleccionarUbicacion awaits
            // CargarUbicacionesAsync directly, so each level loads before the next.
            await CargarUbicacionesAsync(Provincia, Canton, Distrito, asignar);
        }

        async Task CargarUbicacionesAsync(string Provincia, string Canton, string Distrito, Action<List<clasePicker>> asignar)
        {
            List<clasePicker> lista = new List<clasePicker>();
            try
            {
                if (await Utility.CheckConnection())
                {
                    TUsuario U = MVM._Usuario;
                    DataSet ds = await Task.Run(() => DependencyService.Get<IWS>().ConsultaUbicaciones(U.Usuario, U.Contrasena, U.CedulaEmisor, Provincia, Canton, Distrito));
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Each row's Codigo and Descripcion become the key and the shown text.
                        lista.Add(new clasePicker { Key = row["Codigo"].ToString(), Value = row["Descripcion"].ToString() });
                    }
                }
            }
            catch (Exception)
            {
            }
            // asignar always runs, with an empty list when offline or on any error, so a failed
            // load hides that picker.
            asignar(lista);
        }

        /// <summary>
        /// Deja elegida la ubicación que trae el cliente buscado, nivel por nivel.
        /// </summary>
        async Task SeleccionarUbicacion(string provincia, string canton, string distrito, string barrio)
        {
            // The flag stops the picker setters from clearing and reloading the lower levels,
            // which would otherwise erase the codes set just below.
            cargando_ubicacion = true;
            try
            {
                txt_cm_provincia = provincia ?? "";
                txt_cm_canton = canton ?? "";
                txt_cm_distrito = distrito ?? "";
                txt_cm_barrio = barrio ?? "";
                // The codes are set before the pickers, so a level without a matching entry still
                // keeps the customer's code in txt_cm_*. An unknown code gives null and leaves
                // that picker unselected.
                pck_cm_provincia_sel = pck_cm_provincia?.FirstOrDefault(p => p.Key == txt_cm_provincia);
                await CargarUbicacionesAsync(txt_cm_provincia, "", "", pck => { pck_cm_canton = pck; vi_pck_cm_canton = pck.Count > 0; });
                pck_cm_canton_sel = pck_cm_canton.FirstOrDefault(p => p.Key == txt_cm_canton);
                await CargarUbicacionesAsync(txt_cm_provincia, txt_cm_canton, "", pck => { pck_cm_distrito = pck; vi_pck_cm_distrito = pck.Count > 0; });
                pck_cm_distrito_sel = pck_cm_distrito.FirstOrDefault(p => p.Key == txt_cm_distrito);
                await CargarUbicacionesAsync(txt_cm_provincia, txt_cm_canton, txt_cm_distrito, pck => { pck_cm_barrio = pck; vi_pck_cm_barrio = pck.Count > 0; });
                pck_cm_barrio_sel = pck_cm_barrio.FirstOrDefault(p => p.Key == txt_cm_barrio);
            }
            finally
            {
                cargando_ubicacion = false;
            }
        }

        /// <summary>
        /// El cliente escrito a mano pasa al documento; si ya hay un cliente, se pregunta antes
        /// de vaciar el carrito.
        /// </summary>
        async void btp_agr_cliente_manual_Command()
        {
            string mensaje = "";
            // The checks run in order and only the first failure is shown. The email is checked
            // last, through Utility.VerificaCorreo.
            if (string.IsNullOrEmpty(txt_cm_identificacion))
            {
                mensaje = "La identificación esta en blanco.";
            }
            else if (pck_cm_tipo_identificacion_sel == null)
            {
                mensaje = "Seleccione el tipo de identificación.";
            }
            else if (string.IsNullOrEmpty(txt_cm_nombre))
            {
                mensaje = "El nombre esta en blanco.";
            }
            else
            {
                mensaje = Utility.VerificaCorreo(txt_cm_correo);
            }
            if (!string.IsNullOrEmpty(mensaje))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", mensaje, "Aceptar");
                return;
            }
            // A customer picked from the list, or a cédula already on Documento, triggers the
            // confirmation. Declining leaves the popup open.
            if (cliente_seleccionado != null || !string.IsNullOrEmpty(Documento.CedulaCliente))
            {
                if (!await Application.Current.MainPage.DisplayAlert("Alerta", "Si cambia de cliente los productos seleccionados se eliminarán\n¿Desea continuar?", "Aceptar", "Cancelar"))
                {
                    return;
                }
            }

            // The code is always empty, so VerificarDocumento accepts the cédula instead. The
            // price type is the picker's choice when one is selected, otherwise the current
            // default.
            TClientes cliente = new TClientes
            {
                CodigoCliente = "",
                CedulaCliente = txt_cm_identificacion.Trim(),
                TipoCedulaCliente = pck_cm_tipo_identificacion_sel.Key,
                NombreCliente = txt_cm_nombre,
                TelefonoCliente = txt_cm_telefono,
                CorreoElectronicoCliente = txt_cm_correo,
                DireccionCliente = txt_cm_direccion,
                ProvinciaCliente = txt_cm_provincia,
                CantonCliente = txt_cm_canton,
                DistritoCliente = txt_cm_distrito,
                BarrioCliente = txt_cm_barrio,
                ClienteExtranjero = cliente_manual?.ClienteExtranjero ?? false,
                CodigoPaisCliente = cliente_manual?.CodigoPaisCliente ?? "",
                CodigoTipoPrecio = pck_tipos_precio_sel?.Key ?? _CodigoTipoPrecio,
                Usuario = MVM._Usuario.Usuario
            };
            // Un cliente que ya está en el teléfono se actualiza con los datos digitados.
            if (await dataService.ExisteCliente(cliente.CedulaCliente))
            {
                await dataService.UpdateCliente(cliente);
            }
            // A cédula that is not stored yet is not added to the phone's customers. It only goes
            // into the document.
            cliente_seleccionado = cliente;
            AsignarCliente(cliente);
            await BorrarCarrito();
            CargarCarrito();
            // The default price type follows this customer, so later product searches use it as
            // well.
            _CodigoTipoPrecio = cliente.CodigoTipoPrecio;
            CargarProductos(cliente.CodigoTipoPrecio, "", pck_moneda_sel.Key.ToString());
            txt_cliente_seleccionado = "Cliente: " + cliente.NombreCliente;
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion

        #region Producto manual
        async void btn_agr_producto_manual_Command()
        {
            // The fields are emptied for every opening. The service picker starts at index 1,
            // "No".
            txt_pm_codigo_producto = "";
            txt_pm_descripcion = "";
            txt_pm_precio = "";
            txt_pm_porcentaje_impuesto = "";
            pck_pm_servicio_sel = pck_pm_servicio[1];
            await PopupNavigation.Instance.PushAsync(new FacturaProductosPopup(), true);
        }

        /// <summary>
        /// El producto escrito a mano se valida como en la lista de productos (sin CABYS) y sigue
        /// el mismo camino que un producto elegido de la lista.
        /// </summary>
        async void btp_agr_producto_manual_Command()
        {
            string mensaje = "";
            // A price or tax text that does not convert throws, and its message is shown like any
            // other check failure.
            try
            {
                if (string.IsNullOrEmpty(txt_pm_codigo_producto))
                {
                    mensaje = "El código del producto esta en blanco.";
                }
                else if (string.IsNullOrEmpty(txt_pm_descripcion))
                {
                    mensaje = "La descripción del producto esta en blanco.";
                }
                else if (string.IsNullOrEmpty(txt_pm_precio))
                {
                    mensaje = "El precio esta en blanco.";
                }
                else if (Convert.ToDouble(Utility.ReplacePunto(txt_pm_precio)) <= 0)
                {
                    mensaje = "El precio es menor o igual a 0.";
                }
                else if (string.IsNullOrEmpty(txt_pm_porcentaje_impuesto))
                {
                    mensaje = "El impuesto esta en blanco.";
                }
                else if (Convert.ToDouble(Utility.ReplacePunto(txt_pm_porcentaje_impuesto)) < 0)
                {
                    mensaje = "El impuesto es menor a 0.";
                }
            }
            catch (Exception ex)
            {
                mensaje = ex.Message;
            }
            if (!string.IsNullOrEmpty(mensaje))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", "Error: " + mensaje, "Aceptar");
                return;
            }
            // The manual popup closes before ProductoSeleccionado opens the product popup.
            await PopupNavigation.Instance.PopAsync(true);
            // Se toma como el producto elegido sin pasar por la lista, que lo devolvería al
            // enlace y abriría la ventana dos veces.
            att_lv_producto_seleccionado = new TProductos
            {
                CodigoArticulo = txt_pm_codigo_producto,
                DetalleArticulo = txt_pm_descripcion,
                EsServicio = pck_pm_servicio_sel?.Key == "1",
                PrecioUnitario = Convert.ToDecimal(Utility.ReplacePunto(txt_pm_precio)),
                PorcentajeImpuestoVenta = Convert.ToDecimal(Utility.ReplacePunto(txt_pm_porcentaje_impuesto)),
                CodigoCatalogo = "",
                DescripcionCatalogo = ""
            };
            // Stock and the discount maximum are not set on the manual product.
            // ProductoSeleccionado then builds the line exactly as for a listed product, with a
            // ceiling of 100 outside ERP mode.
            ProductoSeleccionado();
        }
        #endregion
    }
}
