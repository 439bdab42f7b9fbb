/*
 * Builds a customer receipt for pending credit documents, step by step through popups. Choosing a
 * customer fills the `Documento` header and loads that customer's pending documents. Each chosen
 * document becomes a `TLineasRecibosTem` cart line that `DataService` stores, and totals are read
 * back from that store. A customer's optional fixed amount (`monto_fijo`) caps what the cart may
 * hold and shrinks or grows as lines are added, edited or removed. Applying the receipt saves the
 * header and its lines, sends them through `Utility` and shows the result; accepting that result
 * may print it and then calls `IniciarDocumento` to start a fresh receipt.
 */
using GalaSoft.MvvmLight;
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
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// One instance holds one receipt in progress. `Documento`, `cliente_seleccionado`,
    /// `monto_fijo` and the stored cart together make up that receipt until `IniciarDocumento`
    /// resets them.
    /// </summary>
    public class ReciboViewModel : BaseViewModel
    {
        #region Atributos
        /// <summary>
        /// Shared main view model, read for the logged-in user `_Usuario`: in `IniciarDocumento` as
        /// a guard and in `btp_apl_documento_Command` as the receipt's user.
        /// </summary>
        private MainViewModel MVM = MainViewModel.GetInstance();
        /// <summary>
        /// Assigned a new instance in `IniciarDocumento`, so it is null only until the
        /// constructor's first call runs.
        /// </summary>
        private DataService dataService;
       

        /// <summary>
        /// The receipt header. A new object is created on each `IniciarDocumento`; the customer
        /// command fills the customer fields, and the apply command fills number, totals and
        /// payment method.
        /// </summary>
        private TDocRecibos Documento;

        /// <summary>
        /// Number of decimals for every `Math.Round` in this class, so amounts are kept to two
        /// places.
        /// </summary>
        int decimales = 2;
        /// <summary>
        /// Remaining fixed amount for the current customer. It is reduced by each line total added
        /// and restored when a line is removed. Example: a cap of 100 and a line of 30 plus 5
        /// interest leave 65.
        /// </summary>
        double monto_fijo;
        /// <summary>
        /// True only after a positive fixed amount was accepted in `btp_agr_cliente_cs_Command`;
        /// every cap check is skipped while it is false.
        /// </summary>
        bool usa_monto_fijo;
        /*CLIENTES*/
        private string att_sbr_clientes;
        /// <summary>
        /// Header label text; it is reset to "Cliente:" and shows the committed customer's name
        /// after a customer is accepted.
        /// </summary>
        private string att_txt_cliente_seleccionado;
        /// <summary>
        /// Unfiltered result of the last customer search, used to rebuild the bound `lv_clientes`.
        /// </summary>
        private List<TClientes> ListaClientes;
        private TClientes att_lv_cliente_seleccionado;
        /// <summary>
        /// Customer committed to `Documento`, as opposed to `lv_cliente_seleccionado`, which is
        /// only the tapped list row. Null means no customer yet, so a first choice needs no
        /// confirmation.
        /// </summary>
        private TClientes cliente_seleccionado;
        private ObservableCollection<TClientes> att_lv_clientes;
        private string att_txt_cs_codigo;
        private string att_txt_cs_nombre;
        private string att_txt_cs_cedula;
        private string att_txt_cs_moneda;
        private bool att_swt_calcula_intereses;
        /// <summary>
        /// Copied from the switch only when a customer is accepted, then passed to
        /// `Utility.CalcularInteres` for every document chosen afterwards.
        /// </summary>
        bool calcula_interes = true;
        private string att_txt_cs_monto_fijo;
        private string att_txt_cs_monto_fijo_ph;

        /*PRODUCTOS y CARRITO*/
        private Color att_col_btn_tab_producto;
        private Color att_col_btn_tab_carrito;
        private bool att_vi_prod;
        private bool att_vi_prod_car;
        /*DOCUMENTOS*/
        private string att_sbr_documentos;
        /// <summary>
        /// Unfiltered pending documents of the committed customer. It stays null until a customer
        /// is chosen; the document search filters it into `lv_documentos`.
        /// </summary>
        private List<TCreditoPendiente> ListaDocumentos;
        private TCreditoPendiente att_lv_documento_seleccionado;
        private ObservableCollection<TCreditoPendiente> att_lv_documentos;
        private string att_txt_ps_descripcion;
        private string att_txt_ps_monto;
        private string att_txt_ps_monto_ph;
        /// <summary>
        /// Candidate cart line built when a pending document is tapped. It is stored only when
        /// `btp_agr_documento_ps_Command` inserts it.
        /// </summary>
        private TLineasRecibosTem documento_seleccionado;

        /*PAGOS*/
        private string att_sbr_carrito;
        /// <summary>
        /// Unfiltered cart lines as last read from the store, used by the cart search.
        /// </summary>
        private List<TLineasRecibosTem> ListaCarrito;
        private TLineasRecibosTem att_lv_carrito_seleccionado;
        private ObservableCollection<TLineasRecibosTem> att_lv_carrito;
        private string att_txt_car_descripcion;
        private string att_txt_car_monto;
        private string att_txt_car_monto_ph;
        /// <summary>
        /// Field-by-field copy of the tapped cart line. The edit and delete commands act on this
        /// copy and then write it to the store.
        /// </summary>
        private TLineasRecibosTem documento_car_seleccionado;
        /// <summary>
        /// Payment method choices. `ObtenerMedioPago` builds them and sets the selected index to
        /// the first entry.
        /// </summary>
        private List<clasePicker> att_pck_medio_pago_1;
        private clasePicker att_pck_medio_pago_1_sel;
        private int att_pck_medio_pago_1_sel_idx;
        /// <summary>
        /// Totals shown as text. `BorrarCarrito` sets them to "0.00" and `CalcularTotales` sets
        /// them from the store.
        /// </summary>
        private string att_txt_monto_afectado;
        private string att_txt_intereses_moratorios;
        private string att_txt_monto_total;
        private string att_txt_observacion;

        /*APLICAR DOCUMENTO*/
        private bool att_btp_apl_documento_enable;
        /// <summary>
        /// Visibility flags and texts for the result popup; `btp_apl_documento_Command` sets the
        /// parts that apply to the send result.
        /// </summary>
        private bool att_vi_doc_enviados;
        private string att_txt_doc_enviados;
        private bool att_vi_doc_no_enviados;
        private string att_txt_doc_no_enviados;
        private bool att_vi_doc_info;
        private string att_txt_doc_info;

        #endregion
        #region Propiedades

        /// <summary>
        /// Each assignment reruns the customer search, so every change of the search text issues a
        /// new query.
        /// </summary>
        public string sbr_clientes
        {
            get { return this.att_sbr_clientes; }
            set
            {
                SetValue(ref this.att_sbr_clientes, value);
                sbr_cmd_clientes_Command();

            }
        }

        public string txt_cliente_seleccionado
        {
            get { return this.att_txt_cliente_seleccionado; }
            set
            {
                SetValue(ref this.att_txt_cliente_seleccionado, value);
            }
        }

        /// <summary>
        /// Setting a non-null customer fills the detail labels and opens the customer popup;
        /// setting null, as the clear method does, changes nothing else.
        /// </summary>
        public TClientes lv_cliente_seleccionado
        {
            get { return this.att_lv_cliente_seleccionado; }
            set
            {
                SetValue(ref this.att_lv_cliente_seleccionado, value);
                ClienteSeleccionado();
            }
        }

        public ObservableCollection<TClientes> lv_clientes
        {
            get { return this.att_lv_clientes; }
            set
            {
                SetValue(ref this.att_lv_clientes, value);
            }
        }

        public string txt_cs_codigo
        {
            get { return this.att_txt_cs_codigo; }
            set
            {
                SetValue(ref this.att_txt_cs_codigo, value);

            }
        }

        public string txt_cs_nombre
        {
            get { return this.att_txt_cs_nombre; }
            set
            {
                SetValue(ref this.att_txt_cs_nombre, value);

            }
        }

        public string txt_cs_cedula
        {
            get { return this.att_txt_cs_cedula; }
            set
            {
                SetValue(ref this.att_txt_cs_cedula, value);

            }
        }

        public string txt_cs_moneda
        {
            get { return this.att_txt_cs_moneda; }
            set
            {
                SetValue(ref this.att_txt_cs_moneda, value);

            }
        }

        public bool swt_calcula_intereses
        {
            get { return this.att_swt_calcula_intereses; }
            set
            {
                SetValue(ref this.att_swt_calcula_intereses, value);

            }
        }

        public string txt_cs_monto_fijo
        {
            get { return this.att_txt_cs_monto_fijo; }
            set
            {
                SetValue(ref this.att_txt_cs_monto_fijo, value);

            }
        }

        public string txt_cs_monto_fijo_ph
        {
            get { return this.att_txt_cs_monto_fijo_ph; }
            set
            {
                SetValue(ref this.att_txt_cs_monto_fijo_ph, value);

            }
        }

        public Color col_btn_tab_producto
        {
            get { return this.att_col_btn_tab_producto; }
            set
            {
                SetValue(ref this.att_col_btn_tab_producto, value);
            }
        }

        public Color col_btn_tab_carrito
        {
            get { return this.att_col_btn_tab_carrito; }
            set
            {
                SetValue(ref this.att_col_btn_tab_carrito, value);
            }
        }

        public bool vi_prod
        {
            get { return this.att_vi_prod; }
            set
            {
                SetValue(ref this.att_vi_prod, value);
            }
        }

        public bool vi_prod_car
        {
            get { return this.att_vi_prod_car; }
            set
            {
                SetValue(ref this.att_vi_prod_car, value);
            }
        }

        /// <summary>
        /// Each assignment re-filters `ListaDocumentos`; assigning "" restores the full list.
        /// </summary>
        public string sbr_documentos
        {
            get { return this.att_sbr_documentos; }
            set
            {
                SetValue(ref this.att_sbr_documentos, value);
                sbr_cmd_documentos_Command();

            }
        }

        /// <summary>
        /// Tapping a document builds the candidate line and opens its popup; a null assignment does
        /// nothing further.
        /// </summary>
        public TCreditoPendiente lv_documento_seleccionado
        {
            get { return this.att_lv_documento_seleccionado; }
            set
            {
                SetValue(ref this.att_lv_documento_seleccionado, value);
                DocumentoSeleccionado();
            }
        }

        public ObservableCollection<TCreditoPendiente> lv_documentos
        {
            get { return this.att_lv_documentos; }
            set
            {
                SetValue(ref this.att_lv_documentos, value);
            }
        }

        public string txt_ps_descripcion
        {
            get { return this.att_txt_ps_descripcion; }
            set
            {
                SetValue(ref this.att_txt_ps_descripcion, value);
            }
        }

        /// <summary>
        /// Amount typed in the document popup. When it is empty, the suggested amount in
        /// `txt_ps_monto_ph` is used instead.
        /// </summary>
        public string txt_ps_monto
        {
            get { return this.att_txt_ps_monto; }
            set
            {
                SetValue(ref this.att_txt_ps_monto, value);

            }
        }

        /// <summary>
        /// Suggested amount computed in `DocumentoSeleccionado`; it also serves as the fallback
        /// value when nothing is typed.
        /// </summary>
        public string txt_ps_monto_ph
        {
            get { return this.att_txt_ps_monto_ph; }
            set
            {
                SetValue(ref this.att_txt_ps_monto_ph, value);

            }
        }

        /// <summary>
        /// Each assignment re-filters the cart; `CargarCarrito` assigns "" so the full cart is
        /// shown after every reload.
        /// </summary>
        public string sbr_carrito
        {
            get { return this.att_sbr_carrito; }
            set
            {
                SetValue(ref this.att_sbr_carrito, value);
                sbr_cmd_carrito_Command();

            }
        }

        /// <summary>
        /// Tapping a cart line copies it and opens the edit popup; a null assignment does nothing
        /// further.
        /// </summary>
        public TLineasRecibosTem lv_carrito_seleccionado
        {
            get { return this.att_lv_carrito_seleccionado; }
            set
            {
                SetValue(ref this.att_lv_carrito_seleccionado, value);
                CarritoSeleccionado();
            }
        }

        public ObservableCollection<TLineasRecibosTem> lv_carrito
        {
            get { return this.att_lv_carrito; }
            set
            {
                SetValue(ref this.att_lv_carrito, value);
            }
        }

        public string txt_car_descripcion
        {
            get { return this.att_txt_car_descripcion; }
            set
            {
                SetValue(ref this.att_txt_car_descripcion, value);
            }
        }

        public string txt_car_monto
        {
            get { return this.att_txt_car_monto; }
            set
            {
                SetValue(ref this.att_txt_car_monto, value);

            }
        }

        /// <summary>
        /// Holds the line's current amount; the edit command uses it when the amount field is left
        /// empty.
        /// </summary>
        public string txt_car_monto_ph
        {
            get { return this.att_txt_car_monto_ph; }
            set
            {
                SetValue(ref this.att_txt_car_monto_ph, value);

            }
        }

        public List<clasePicker> pck_medio_pago_1
        {
            get { return this.att_pck_medio_pago_1; }
            set { SetValue(ref this.att_pck_medio_pago_1, value); }
        }

        public clasePicker pck_medio_pago_1_sel
        {
            get { return this.att_pck_medio_pago_1_sel; }
            set { SetValue(ref this.att_pck_medio_pago_1_sel, value); }
        }

        /// <summary>
        /// Set to 0 by `ObtenerMedioPago` so the first payment method starts selected.
        /// </summary>
        public int pck_medio_pago_1_sel_idx
        {
            get { return this.att_pck_medio_pago_1_sel_idx; }
            set
            {
                SetValue(ref this.att_pck_medio_pago_1_sel_idx, value);
            }
        }

        public string txt_monto_afectado
        {
            get { return this.att_txt_monto_afectado; }
            set
            {
                SetValue(ref this.att_txt_monto_afectado, value);

            }
        }

        public string txt_intereses_moratorios
        {
            get { return this.att_txt_intereses_moratorios; }
            set
            {
                SetValue(ref this.att_txt_intereses_moratorios, value);

            }
        }

        public string txt_monto_total
        {
            get { return this.att_txt_monto_total; }
            set
            {
                SetValue(ref this.att_txt_monto_total, value);

            }
        }

        public string txt_observacion
        {
            get { return this.att_txt_observacion; }
            set
            {
                SetValue(ref this.att_txt_observacion, value);

            }
        }

        public bool btp_apl_documento_enable
        {
            get { return this.att_btp_apl_documento_enable; }
            set
            {
                SetValue(ref this.att_btp_apl_documento_enable, value);

            }
        }

        public bool vi_doc_enviados
        {
            get { return this.att_vi_doc_enviados; }
            set
            {
                SetValue(ref this.att_vi_doc_enviados, value);

            }
        }

        public string txt_doc_enviados
        {
            get { return this.att_txt_doc_enviados; }
            set
            {
                SetValue(ref this.att_txt_doc_enviados, value);

            }
        }

        public bool vi_doc_no_enviados
        {
            get { return this.att_vi_doc_no_enviados; }
            set
            {
                SetValue(ref this.att_vi_doc_no_enviados, value);

            }
        }

        public string txt_doc_no_enviados
        {
            get { return this.att_txt_doc_no_enviados; }
            set
            {
                SetValue(ref this.att_txt_doc_no_enviados, value);

            }
        }

        public bool vi_doc_info
        {
            get { return this.att_vi_doc_info; }
            set
            {
                SetValue(ref this.att_vi_doc_info, value);

            }
        }

        public string txt_doc_info
        {
            get { return this.att_txt_doc_info; }
            set
            {
                SetValue(ref this.att_txt_doc_info, value);

            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// `IniciarDocumento` is async void, so its awaited cart steps may finish after the
        /// constructor has returned.
        /// </summary>
        public ReciboViewModel()
        {
            IniciarDocumento();
            CargarPicker();
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Resets every field to a blank receipt: new header, new `DataService`, all customers
        /// listed, cart deleted and reloaded empty. It runs from the constructor and again after an
        /// applied receipt is accepted.
        /// </summary>
        private async void IniciarDocumento()
        {
            Documento = new TDocRecibos();
            dataService = new DataService();
            /*CLIENTES*/
            cliente_seleccionado = null;
            txt_cliente_seleccionado = "Cliente:";
            // Empty search text loads all customers. This relies on `dataService` being assigned
            // two lines above.
            CargarClientes("");
            txt_cs_codigo = "";
            txt_cs_nombre = "";
            txt_cs_cedula = "";
            txt_cs_moneda = "";
            swt_calcula_intereses = true;
            calcula_interes = true;
            txt_cs_monto_fijo = "";
            txt_cs_monto_fijo_ph = "0";
            monto_fijo = 0;
            usa_monto_fijo = false;
            /*PRODUCTOS Y CARRITO*/
            col_btn_tab_producto = Color.FromHex("#022a44");
            col_btn_tab_carrito = Color.FromHex("#093969");
            vi_prod = true;
            vi_prod_car = false;
            /*DOCUMENTOS*/
            lv_documentos = null;
            txt_ps_descripcion = "";
            txt_ps_monto = "";
            txt_ps_monto_ph = "0";
            /*CARRITO*/
            await BorrarCarrito();
            await CargarCarrito();
            /*APLICAR DOCUMENTO*/
            txt_observacion = "";
            btp_apl_documento_enable = true;
            vi_doc_enviados = false;
            txt_doc_enviados = "";
            vi_doc_no_enviados = false;
            txt_doc_no_enviados = "";
            vi_doc_info = false;
            txt_doc_info = "";

            // Header defaults are written only while a user is logged in; otherwise the new
            // `TDocRecibos` keeps its own defaults.
            if (MVM._Usuario != null)
            {
                Documento.TipoDocumento = "Re";
                Documento.FechaEmision = DateTime.Now;
                Documento.CodigoCliente = "";
                Documento.NombreCliente = "";
                Documento.CedulaCliente = "";
                Documento.TipoCedulaCliente = "";
                Documento.TelefonoCliente = "";
                Documento.CorreoElectronicoCliente = "";
                Documento.CodigoMoneda = "CRC";
                Documento.TipoCambio = 0;
                Documento.Monto = 0;
                Documento.Interes = 0;
                Documento.Total = 0;
                Documento.Observacion = txt_observacion.ToString();
            }

        }
        /// <summary>
        /// Fills the payment method picker once per view model, because only the constructor calls
        /// this method.
        /// </summary>
        private void CargarPicker()
        {
            pck_medio_pago_1 = ObtenerMedioPago();
        }
        /*CLIENTES*/
        private async void CargarClientes(string buscar)
        {
            this.ListaClientes = await dataService.ObtenerClientes(buscar);
            lv_clientes = new ObservableCollection<TClientes>(this.ListaClientes);
        }
        /// <summary>
        /// Shows the tapped customer's details and opens the popup whose accept button runs
        /// `btp_agr_cliente_cs_Command` and whose cancel button runs `btp_can_Command`.
        /// </summary>
        private async void ClienteSeleccionado()
        {
            if (lv_cliente_seleccionado != null)
            {
                txt_cs_codigo = "Código: " + lv_cliente_seleccionado.CodigoCliente;
                txt_cs_nombre = lv_cliente_seleccionado.NombreCliente;
                txt_cs_cedula = "Cédula: " + lv_cliente_seleccionado.CedulaCliente;
                txt_cs_moneda = "Moneda: " + lv_cliente_seleccionado.CodigoMoneda;

                await PopupNavigation.Instance.PushAsync(new ReciboClienteSeleccionadoPopup(), true);
            }
        }
        /*PRODUCTOS Y CARRITO*/
        private async void CargarDocumentos(string CodigoCliente)
        {
            this.ListaDocumentos = await dataService.ObtenerDocumentosCreditoPendiente(CodigoCliente);
            lv_documentos = new ObservableCollection<TCreditoPendiente>(this.ListaDocumentos);
            sbr_documentos = "";
        }
        /// <summary>
        /// Turns a tapped pending document into a candidate cart line that pays the full balance
        /// plus interest, then suggests an amount. Documents without `NumeroInterno` are ignored.
        /// </summary>
        private async void DocumentoSeleccionado()
        {
            if (lv_documento_seleccionado != null && !string.IsNullOrEmpty(lv_documento_seleccionado.NumeroInterno))
            {
                documento_seleccionado = new TLineasRecibosTem();

                // The line number comes from the store before the line is inserted.
                int linea_actual = await dataService.ObtenerLineaRecibos();
                documento_seleccionado.Linea = linea_actual;

                documento_seleccionado.NumeroReferencia = lv_documento_seleccionado.NumeroInterno;
                documento_seleccionado.TipoMovimiento = lv_documento_seleccionado.TipoMovimiento;
                documento_seleccionado.DescripMovimiento = lv_documento_seleccionado.DescripMovimiento;
                // The previous balance and the paid amount both start as the full pending balance.
                // Because of that, `SaldoActual` starts at 0, meaning the document is paid off.
                documento_seleccionado.SaldoAnterior = Convert.ToDouble(Math.Round(lv_documento_seleccionado.SaldoPendiente,decimales));
                documento_seleccionado.Monto = Convert.ToDouble(Math.Round(lv_documento_seleccionado.SaldoPendiente, decimales));
                documento_seleccionado.SaldoActual = 0;
                documento_seleccionado.FechaEmision = lv_documento_seleccionado.FechaEmision;
                documento_seleccionado.FechaVence = lv_documento_seleccionado.FechaVence;
                documento_seleccionado.FechaCalculaInt = lv_documento_seleccionado.FechaCalculaInt;
                documento_seleccionado.PorcentajeInteres = lv_documento_seleccionado.PorcentajeInteres;
                documento_seleccionado.Clave = lv_documento_seleccionado.Clave;
                documento_seleccionado.NumeroConsecutivo = lv_documento_seleccionado.NumeroConsecutivo;

                // Interest is computed on the full balance, using the flag and the percentage
                // fixed when the customer was accepted.
                documento_seleccionado.Interes = Utility.CalcularInteres(calcula_interes,
                    documento_seleccionado.Monto,
                    documento_seleccionado.FechaCalculaInt,
                    Convert.ToDouble(documento_seleccionado.PorcentajeInteres));

                // Each part is rounded before adding. Example: 100.004 and 5.006 become 100.00 and
                // 5.01, giving 105.01.
                documento_seleccionado.MontoTotal = Math.Round(Math.Round(documento_seleccionado.Monto, decimales) + Math.Round(documento_seleccionado.Interes,decimales),decimales);

                // Amounts in this text use digit grouping and always show two decimals.
                txt_ps_descripcion = "Documento: " + documento_seleccionado.NumeroReferencia + "\n"
                    + documento_seleccionado.DescripMovimiento
                    + "\nMonto Original: " + lv_documento_seleccionado.MontoOriginal.ToString("###,###,###,##0.00")
                    + "\nSaldo Pendiente: " + lv_documento_seleccionado.SaldoPendiente.ToString("###,###,###,##0.00")
                    + "\nInteres: " + documento_seleccionado.Interes.ToString("###,###,###,##0.00");
                
                
                // With a cap, the suggestion is the full balance if balance plus interest fits,
                // otherwise what the cap leaves after interest. Example: a cap of 50, balance 80
                // and interest 5 give 45; a cap of 3 with interest 5 gives 0.
                if (usa_monto_fijo)
                {
                    if (Convert.ToDouble(Math.Round(documento_seleccionado.MontoTotal,decimales)) <= Math.Round(monto_fijo,decimales))
                    {
                        txt_ps_monto_ph = Math.Round(documento_seleccionado.Monto,decimales).ToString();
                    }
                    else
                    {
                        if (monto_fijo < documento_seleccionado.Interes)
                        {
                            txt_ps_monto_ph = "0";
                        }
                        else
                        {
                            txt_ps_monto_ph = Math.Round((Math.Round(monto_fijo, decimales) - Math.Round(documento_seleccionado.Interes, decimales)),decimales).ToString();
                        }
                    }
                }
                else
                {
                    // Without a cap, the full pending balance is suggested.
                    txt_ps_monto_ph = Math.Round(lv_documento_seleccionado.SaldoPendiente,decimales).ToString();
                }

                // The popup's accept button runs `btp_agr_documento_ps_Command`.
                await PopupNavigation.Instance.PushAsync(new ReciboDocumentoSeleccionadoPopup(), true);
            }
        }
        /*CARRITO*/
        private async Task CargarCarrito()
        {
            this.ListaCarrito = await dataService.ObtenerCarritoRecibo();
            lv_carrito = new ObservableCollection<TLineasRecibosTem>(this.ListaCarrito);
            sbr_carrito = "";
        }
        /// <summary>
        /// Empties the stored cart and zeroes the totals text. `lv_carrito` stays null until the
        /// next `CargarCarrito`.
        /// </summary>
        private async Task BorrarCarrito()
        {
            txt_monto_afectado = "0.00";
            txt_intereses_moratorios = "0.00";
            txt_monto_total = "0.00";
            await dataService.DeleteAll<TLineasRecibosTem>("TLineasRecibosTem");
            lv_carrito = null;
        }
        /// <summary>
        /// Copies the tapped line so that edits only reach the stored line through
        /// `dataService.Update`.
        /// </summary>
        private async void CarritoSeleccionado()
        {
            if (lv_carrito_seleccionado != null)
            {
                documento_car_seleccionado = new TLineasRecibosTem();

                documento_car_seleccionado.Linea = lv_carrito_seleccionado.Linea;
                documento_car_seleccionado.NumeroReferencia = lv_carrito_seleccionado.NumeroReferencia;
                documento_car_seleccionado.TipoMovimiento = lv_carrito_seleccionado.TipoMovimiento;
                documento_car_seleccionado.DescripMovimiento = lv_carrito_seleccionado.DescripMovimiento;
                documento_car_seleccionado.SaldoAnterior = lv_carrito_seleccionado.SaldoAnterior;
                documento_car_seleccionado.Monto = lv_carrito_seleccionado.Monto;
                documento_car_seleccionado.SaldoActual = lv_carrito_seleccionado.SaldoActual;
                documento_car_seleccionado.Interes = lv_carrito_seleccionado.Interes;
                documento_car_seleccionado.MontoTotal = lv_carrito_seleccionado.MontoTotal;
                documento_car_seleccionado.FechaEmision = lv_carrito_seleccionado.FechaEmision;
                documento_car_seleccionado.FechaVence = lv_carrito_seleccionado.FechaVence;
                documento_car_seleccionado.FechaCalculaInt = lv_carrito_seleccionado.FechaCalculaInt;
                documento_car_seleccionado.PorcentajeInteres = lv_carrito_seleccionado.PorcentajeInteres;
                documento_car_seleccionado.Clave = lv_carrito_seleccionado.Clave;
                documento_car_seleccionado.NumeroConsecutivo = lv_carrito_seleccionado.NumeroConsecutivo;


                txt_car_descripcion = "Documento: " + documento_car_seleccionado.NumeroReferencia + "\n"
                    + documento_car_seleccionado.DescripMovimiento
                    + "\nSaldoAnterior: " + documento_car_seleccionado.SaldoAnterior.ToString("###,###,###,##0.00")
                    + "\nMonto: " +        documento_car_seleccionado.Monto.ToString("###,###,###,##0.00")
                    + "\nSaldoActual: " +  documento_car_seleccionado.SaldoActual.ToString("###,###,###,##0.00");

                // The current amount becomes the edit popup's placeholder and fallback value.
                txt_car_monto_ph = Convert.ToString(documento_car_seleccionado.Monto);

                await PopupNavigation.Instance.PushAsync(new ReciboDocumentoCarritoPopup(), true);
            }
        }

        /*APLICAR DOCUMENTO*/
        public List<clasePicker> ObtenerMedioPago()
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
        /// Reads the totals of the stored cart; when the store returns null, the current texts stay
        /// as they are.
        /// </summary>
        private async void CalcularTotales()
        {
            TotalesRecibos totales = await dataService.CalcularTotalesRecibos();
            if (totales != null)
            {
                txt_monto_afectado = totales.MontoAfectado.ToString("###,###,###,##0.00");
                txt_intereses_moratorios = totales.InteresesMoratorios.ToString("###,###,###,##0.00");
                txt_monto_total = totales.MontoTotal.ToString("###,###,###,##0.00");
            }
        }
        //Para cuando cierra el popUp
        private void Limpiar_cliente_popup()
        {
            txt_cs_codigo = "";
            txt_cs_nombre = "";
            txt_cs_cedula = "";
            txt_cs_moneda = "";
            swt_calcula_intereses = true;
            txt_cs_monto_fijo = "";
            txt_cs_monto_fijo_ph = "0";
            lv_cliente_seleccionado = null;
            CargarClientes("");
        }
        /// <summary>
        /// Clears the edit popup state so the next tap starts from the stored line.
        /// </summary>
        private void Limpiar_carrito_popup()
        {
            txt_car_monto = "";
            txt_car_monto_ph = "0";
            txt_car_descripcion = "";
            documento_car_seleccionado = null;
            lv_carrito_seleccionado = null;
        }
        /// <summary>
        /// Drops the candidate line, so the add command does nothing until another document is
        /// tapped.
        /// </summary>
        private void Limpiar_documento_popup()
        {
            txt_ps_monto = "";
            txt_ps_monto_ph = "0";
            txt_ps_descripcion = "";
            documento_seleccionado = null;
            lv_documento_seleccionado = null;
        }
        /// <summary>
        /// Returns "" when the receipt may be applied; otherwise it returns the message of the
        /// first failing check, checked in the order shown.
        /// </summary>
        private string VerificarDocumento()
        {
            string res = "";
            if (Documento == null)
            {
                res = "Error: Documento en blanco";
                return res;
            }
            if (lv_carrito == null)
            {
                res = "Error: Se deben enviar Documentos en el recibo";
                return res;
            }

            if (!string.IsNullOrEmpty(Documento.TipoCambio.ToString()))
            {
                if (!double.TryParse(Documento.TipoCambio.ToString(), out double cambio))
                {
                    res = "Error: Formato del tipo de cambio incorrecto";
                    return res;
                }
            }

            if (string.IsNullOrEmpty(Documento.CodigoCliente))
            {
                res = "Error: Documento sin Codigo Cliente";
                return res;
            }
            // `Total` comes from the stored cart totals, so an empty cart gives 0 and is rejected
            // here.
            if (Documento.Total <= 0)
            {
                res = "Error: Documento en 0";
                return res;
            }

            return res;
        }
        #endregion

        #region Comandos
        /// <summary>
        /// Each getter returns a new `RelayCommand` every time it is read; none of the commands has
        /// a can-execute check.
        /// </summary>
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }
        public ICommand sbr_cmd_clientes
        {
            get { return new RelayCommand(sbr_cmd_clientes_Command); }
        }
        public ICommand btp_agr_cliente_cs
        {
            get { return new RelayCommand(btp_agr_cliente_cs_Command); }
        }
        public ICommand sbr_cmd_documentos
        {
            get { return new RelayCommand(sbr_cmd_documentos_Command); }
        }
        public ICommand sbr_cmd_carrito
        {
            get { return new RelayCommand(sbr_cmd_carrito_Command); }
        }
        public ICommand btn_tab_producto
        {
            get { return new RelayCommand(btn_tab_producto_Command); }
        }
        public ICommand btn_tab_carrito
        {
            get { return new RelayCommand(btn_tab_carrito_Command); }
        }
        public ICommand btp_agr_documento_ps
        {
            get { return new RelayCommand(btp_agr_documento_ps_Command); }
        }
        public ICommand btp_eli_documento_car
        {
            get { return new RelayCommand(btp_eli_documento_car_Command); }
        }
        public ICommand btp_edi_documento_car
        {
            get { return new RelayCommand(btp_edi_documento_car_Command); }
        }
        public ICommand btn_apl_documento
        {
            get { return new RelayCommand(btn_apl_documento_Command); }
        }
        public ICommand btp_apl_documento
        {
            get { return new RelayCommand(btp_apl_documento_Command); }
        }
        public ICommand btp_aceptar_doc_aplicado
        {
            get { return new RelayCommand(btp_aceptar_doc_aplicado_Command); }
        }
        #endregion

        #region Comando de Acciones

        /// <summary>
        /// Closes the top popup and clears the customer, document and cart popup state, whichever
        /// popup was open.
        /// </summary>
        private async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            Limpiar_cliente_popup();
            Limpiar_documento_popup();
            Limpiar_carrito_popup();
        }
        /// <summary>
        /// An empty search lists all customers; other text is lowercased before the query.
        /// </summary>
        private void sbr_cmd_clientes_Command()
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
        /// Commits the tapped customer to `Documento`, reads the interest switch and the fixed
        /// amount, resets the cart and loads that customer's documents.
        /// </summary>
        private async void btp_agr_cliente_cs_Command()
        {
            if (lv_cliente_seleccionado != null)
            {

                // A first customer is accepted without asking. Replacing a committed customer
                // needs confirmation, because the cart is then deleted.
                bool entra_cliente = false;

                if (cliente_seleccionado == null)
                {
                    entra_cliente = true;
                }

                if (!entra_cliente)
                {
                    if (await Application.Current.MainPage.DisplayAlert("Alerta", "Si cambia de cliente los documentos seleccionados se eliminarán\n¿Desea continuar?", "Aceptar", "Cancelar"))
                    {
                        entra_cliente = true;
                    }
                }

                if (entra_cliente)
                {
                    cliente_seleccionado = lv_cliente_seleccionado;
                    Documento.CodigoCliente = cliente_seleccionado.CodigoCliente;
                    Documento.NombreCliente = cliente_seleccionado.NombreCliente;
                    Documento.CedulaCliente = cliente_seleccionado.CedulaCliente;
                    Documento.TipoCedulaCliente = cliente_seleccionado.TipoCedulaCliente;
                    Documento.TelefonoCliente = cliente_seleccionado.TelefonoCliente;
                    Documento.CorreoElectronicoCliente = cliente_seleccionado.CorreoElectronicoCliente;
                    // The switch value is read only here, so later changes to it do not affect
                    // documents until a customer is accepted again.
                    this.calcula_interes = swt_calcula_intereses;
                    // A cap must be a number greater than 0. Any other value raises an alert and
                    // the new customer starts without a cap.
                    if (!string.IsNullOrEmpty(txt_cs_monto_fijo))
                    {
                        // The text passes through `Utility.ReplacePunto` before parsing; an
                        // accepted value such as "150.456" is stored as 150.46.
                        txt_cs_monto_fijo = Utility.ReplacePunto(txt_cs_monto_fijo);
                        if (decimal.TryParse(txt_cs_monto_fijo, out decimal monto_fijo_digitado) && monto_fijo_digitado > 0)
                        {
                            usa_monto_fijo = true;
                            monto_fijo = Math.Round(Convert.ToDouble(txt_cs_monto_fijo), decimales);
                        }
                        else
                        {
                            usa_monto_fijo = false;
                            monto_fijo = 0;
                            await Application.Current.MainPage.DisplayAlert("Alerta", "El monto fijo tiene que ser mayor a 0 o dejar el campo en blanco si no se va a utilizar monto fijo.", "Aceptar");
                        }
                    }
                    else
                    {
                        usa_monto_fijo = false;
                        monto_fijo = 0;
                    }
                    // The cart is cleared before it is reloaded.
                    await BorrarCarrito();
                    await CargarCarrito();
                    // Runs without await, so the document list fills in after the popup closes.
                    CargarDocumentos(cliente_seleccionado.CodigoCliente);
                }
                // Runs even when the change is declined, in which case it shows the previous
                // customer still held in `Documento`.
                txt_cliente_seleccionado = "Cliente: " + Documento.NombreCliente;
                lv_cliente_seleccionado = null;
                sbr_clientes = "";
                await PopupNavigation.Instance.PopAsync(true);
            }
        }
        private void sbr_cmd_documentos_Command()
        {
            // Before a customer is chosen there is nothing to filter.
            if (ListaDocumentos == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(sbr_documentos))
            {
                lv_documentos = new ObservableCollection<TCreditoPendiente>(ListaDocumentos);
            }
            else
            {
                // Filtering is case-insensitive over consecutive and internal number; a document
                // without one of them is matched on the other.
                lv_documentos = new ObservableCollection<TCreditoPendiente>(
                    ListaDocumentos.Where(l => (l.NumeroConsecutivo ?? "").ToLower().Contains(sbr_documentos.ToLower()) || (l.NumeroInterno ?? "").ToLower().Contains(sbr_documentos.ToLower())));
            }
        }
        /// <summary>
        /// Filters the loaded cart by consecutive number or reference, ignoring case; empty text
        /// shows every loaded line.
        /// </summary>
        private void sbr_cmd_carrito_Command()
        {
            if (string.IsNullOrEmpty(sbr_carrito))
            {
                lv_carrito = new ObservableCollection<TLineasRecibosTem>(ListaCarrito);
            }
            else
            {
                lv_carrito = new ObservableCollection<TLineasRecibosTem>(
                    ListaCarrito.Where(l => l.NumeroConsecutivo.ToLower().Contains(sbr_carrito.ToLower()) || l.NumeroReferencia.ToLower().Contains(sbr_carrito.ToLower())));
            }
        }
        /// <summary>
        /// Shows the pending documents list and hides the cart; the two button colors swap so that
        /// the visible tab's button gets the first color.
        /// </summary>
        private void btn_tab_producto_Command()
        {
            vi_prod = true;
            vi_prod_car = false;
            col_btn_tab_producto = Color.FromHex("#022a44");
            col_btn_tab_carrito = Color.FromHex("#093969");
        }
        /// <summary>
        /// Shows the cart and hides the documents list, with the button colors swapped the other
        /// way.
        /// </summary>
        private void btn_tab_carrito_Command()
        {
            vi_prod = false;
            vi_prod_car = true;
            col_btn_tab_producto = Color.FromHex("#093969");
            col_btn_tab_carrito = Color.FromHex("#022a44");
        }
        /// <summary>
        /// Checks the chosen amount and stores the candidate line. The amount must be positive,
        /// must fit the cap together with interest, and must not exceed the previous balance.
        /// </summary>
        private async void btp_agr_documento_ps_Command()
        {
            if (documento_seleccionado != null)
            {
                txt_ps_monto = Utility.ReplacePunto(txt_ps_monto);
                txt_ps_monto_ph = Utility.ReplacePunto(txt_ps_monto_ph);
                // The typed amount wins over the placeholder. When the field is empty, the
                // suggested amount from the placeholder is used. Text that is not a number counts
                // as 0 and is rejected below.
                double monto = Math.Round(Convert.ToDouble(txt_ps_monto_ph),decimales);

                if (!string.IsNullOrEmpty(txt_ps_monto))
                {
                    double.TryParse(txt_ps_monto, out monto);
                    monto = Math.Round(monto,decimales);
                }

                // Example: balance 80, interest 5 and amount 30 give `SaldoActual` 50 and
                // `MontoTotal` 35.
                if (monto > 0)
                {
                    if (usa_monto_fijo)
                    {
                        if (monto > monto_fijo)
                        {
                            txt_ps_monto = "";
                            await Application.Current.MainPage.DisplayAlert("Alerta", "El monto digitado es mayor al monto fijo", "Aceptar");
                            return;
                        }
                        else if (monto + documento_seleccionado.Interes > monto_fijo)
                        {
                            txt_ps_monto = "";
                            await Application.Current.MainPage.DisplayAlert("Alerta", "El monto total es mayor al monto fijo", "Aceptar");
                            return;
                        }
                    }

                    // These fields are set before the balance check. A rejected try is overwritten
                    // on the next one, because all three are recomputed from `monto`.
                    documento_seleccionado.Monto = Math.Round(monto, decimales);
                    documento_seleccionado.SaldoActual = Math.Round(documento_seleccionado.SaldoAnterior - monto,decimales);
                    documento_seleccionado.MontoTotal = Math.Round(monto + documento_seleccionado.Interes,decimales);
                    if (documento_seleccionado.SaldoAnterior >= monto)
                    {
                        // The line is stored in the temporary cart table; it becomes part of a
                        // receipt only when `InsertLineasRecibos` runs during apply.
                        await dataService.Insert(documento_seleccionado);
                        if (usa_monto_fijo)
                        {
                            // The whole line total, interest included, is taken from the cap.
                            // Example: 100 − 35 leaves 65.
                            monto_fijo = Math.Round(Math.Round(monto_fijo,decimales) - Math.Round(documento_seleccionado.MontoTotal,decimales),decimales);
                        }
                        // Reloads the pending documents, the cart and the totals before closing
                        // the popup.
                        CargarDocumentos(cliente_seleccionado.CodigoCliente);
                        await CargarCarrito();
                        CalcularTotales();
                        Limpiar_documento_popup();
                        await PopupNavigation.Instance.PopAsync(true);

                    }
                    else
                    {
                        txt_ps_monto = "";
                        await Application.Current.MainPage.DisplayAlert("Alerta", "El monto digitado es mayor al saldo", "Aceptar");
                    }
                }
                else
                {
                    txt_ps_monto = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El monto es menor o igual a 0", "Aceptar");
                }
            }
        }
        /// <summary>
        /// Confirms, gives the line's total back to the cap, deletes the stored line and refreshes
        /// the documents, cart and totals.
        /// </summary>
        private async void btp_eli_documento_car_Command()
        {
            bool resp = await Application.Current.MainPage.DisplayAlert("Eliminar", "¿Eliminar el documento?", "Aceptar", "Cancelar");
            if (resp)
            {
                if (documento_car_seleccionado != null)
                {
                    if (usa_monto_fijo)
                    {
                        monto_fijo = Math.Round(Math.Round(monto_fijo, decimales) + Math.Round(documento_car_seleccionado.MontoTotal, decimales),decimales);
                    }
                    await dataService.Delete(documento_car_seleccionado);
                    await dataService.UpdateLineaRecibos();
                    CargarDocumentos(cliente_seleccionado.CodigoCliente);
                    await CargarCarrito();
                    CalcularTotales();
                    Limpiar_carrito_popup();
                }
                // The popup closes on confirmation even when no line was selected.
                await PopupNavigation.Instance.PopAsync(true);
            }
        }
        /// <summary>
        /// Changes a cart line's amount. The cap is checked against the remaining cap plus this
        /// line's old total, because the old total is released by the edit.
        /// </summary>
        private async void btp_edi_documento_car_Command()
        {
            if (documento_car_seleccionado != null)
            {
                txt_car_monto = Utility.ReplacePunto(txt_car_monto);
                txt_car_monto_ph = Utility.ReplacePunto(txt_car_monto_ph);

                if (string.IsNullOrEmpty(txt_car_monto))
                {
                    txt_car_monto = txt_car_monto_ph;
                }

                // The old total is kept before the line changes, so that it can be given back to
                // the cap afterwards.
                double monto_anterior = Math.Round(documento_car_seleccionado.MontoTotal,decimales);
                // Text that is not a number counts as 0 and is rejected below.
                double.TryParse(txt_car_monto, out double monto);
                monto = Math.Round(monto, decimales);

                if (usa_monto_fijo)
                {
                    // Example: remaining cap 20 and an old total 35 make 55 available; a new
                    // amount 45 with interest 5 totals 50, which fits, and the cap becomes 20 + 35
                    // − 50 = 5.
                    double monto_fijo_update = Math.Round(Math.Round(monto_fijo,decimales) + Math.Round(documento_car_seleccionado.MontoTotal, decimales), decimales);
                    // Each early return leaves the popup open, so the user can type another
                    // amount.
                    if (monto > monto_fijo_update)
                    {
                        txt_car_monto = "";
                        await Application.Current.MainPage.DisplayAlert("Alerta", "El monto digitado es mayor al monto fijo.", "Aceptar");
                        return;
                    }
                    else if (monto + documento_car_seleccionado.Interes > monto_fijo_update)
                    {
                        txt_car_monto = "";
                        await Application.Current.MainPage.DisplayAlert("Alerta", "El monto total es mayor al monto fijo", "Aceptar");
                        return;
                    }
                }

                // The line takes the new amount only once it is accepted, so a rejected amount
                // leaves it as it was for the next try.
                if (monto <= 0)
                {
                    txt_car_monto = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El monto es menor o igual a 0", "Aceptar");
                    return;
                }
                else if (monto > documento_car_seleccionado.SaldoAnterior)
                {
                    txt_car_monto = "";
                    await Application.Current.MainPage.DisplayAlert("Alerta", "El monto digitado es mayor al saldo", "Aceptar");
                    return;
                }
                else
                {
                    documento_car_seleccionado.Monto = monto;
                    documento_car_seleccionado.SaldoActual = Math.Round(Math.Round(documento_car_seleccionado.SaldoAnterior, decimales) - Math.Round(documento_car_seleccionado.Monto, decimales),decimales);
                    // The interest stays as stored; only the paid amount and the resulting
                    // balances change.
                    documento_car_seleccionado.MontoTotal = (documento_car_seleccionado.Monto + documento_car_seleccionado.Interes);
                    await dataService.Update(documento_car_seleccionado);
                    if (usa_monto_fijo)
                    {
                        monto_fijo = Math.Round(Math.Round(monto_fijo,decimales) + Math.Round(monto_anterior,decimales) - Math.Round(documento_car_seleccionado.MontoTotal,decimales),decimales);
                    }
                    await CargarCarrito();
                    CalcularTotales();
                    Limpiar_carrito_popup();
                }
            }
            // Reached after a successful edit or when no line was selected; it closes the edit
            // popup.
            await PopupNavigation.Instance.PopAsync(true);
        }
        /// <summary>
        /// Opens the popup whose confirm button runs `btp_apl_documento_Command`.
        /// </summary>
        private async void btn_apl_documento_Command()
        {
            await PopupNavigation.Instance.PushAsync(new ReciboAplicarPopup(), true);
        }
        /// <summary>
        /// Fills the header, validates it, stores the header and its lines, sends pending receipts
        /// and shows the result popup. `btp_apl_documento_enable` is off for the whole run.
        /// </summary>
        private async void btp_apl_documento_Command()
        {
            btp_apl_documento_enable = false;
            await PopupNavigation.Instance.PushAsync(new EnviandoPopup(), true);

            // The receipt number is a yyyyMMddHHmmss timestamp, so two receipts applied within the
            // same second get the same number. Example: 20240305143007. Every part is read from
            // the same instant.
            DateTime ahora = DateTime.Now;
            string NumeroInterno = ahora.Year.ToString() +
                        ahora.Month.ToString("00") +
                        ahora.Day.ToString("00") +
                        ahora.Hour.ToString("00") +
                        ahora.Minute.ToString("00") +
                        ahora.Second.ToString("00");

            Documento.NumeroInterno = NumeroInterno;
            Documento.TipoDocumento = "Re";
            Documento.FechaEmision = DateTime.Now;
            Documento.Observacion = txt_observacion.ToString();
            // A logged-in user is required here, because `_Usuario` is read without a null check.
            Documento.Usuario = MVM._Usuario.Usuario;
            Documento.Enviado = false;

            // With no payment method selected, `MedioPago` keeps its earlier value.
            if (pck_medio_pago_1_sel != null)
            {
                Documento.MedioPago = pck_medio_pago_1_sel.Key.ToString();
            }

            // Totals are read from the stored cart rather than parsed from the totals text.
            TotalesRecibos totales = await dataService.CalcularTotalesRecibos();
            if (totales != null)
            {
                Documento.Monto = Convert.ToDouble(totales.MontoAfectado);
                Documento.Interes = Convert.ToDouble(totales.InteresesMoratorios);
                Documento.Total = Convert.ToDouble(totales.MontoTotal);
            }

            string verificar = VerificarDocumento();

            // On failure, the two pops close the sending popup and the apply popup before the
            // alert is shown.
            if (!string.IsNullOrEmpty(verificar))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", verificar, "Aceptar");
                return;
            }



            // The header is stored first; the cart lines are then stored under the same receipt
            // number.
            await dataService.Insert(Documento);
            await dataService.InsertLineasRecibos(Documento.NumeroInterno);


            // A reply containing "Error" stops here after the header and lines have already been
            // stored; any other reply leads to the applied receipt being deducted through
            // `RebajarRecibosAplicados`.
            string respuesta_sesion = await Utility.EnviarRecibosPendientes(NumeroInterno);
            if (respuesta_sesion.Contains("Error"))
            {
                btp_apl_documento_enable = true;
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                return;
            }
            else
            {
                await Utility.RebajarRecibosAplicados(Documento.NumeroInterno, Documento.CodigoCliente);
            }

            // A reply such as "3|1" is read as 3 sent and 1 not sent, and both labels are shown;
            // "0|0" shows only the information text.
            if (respuesta_sesion.Contains("|"))
            {
                string[] respuestas = respuesta_sesion.Split(new Char[] { '|' });
                int enviados = int.Parse(respuestas[0].ToString());
                int no_enviados = int.Parse(respuestas[1].ToString());

                if (enviados > 0)
                {
                    vi_doc_enviados = true;
                    txt_doc_enviados = "Recibos enviados: " + enviados.ToString();
                }
                if (no_enviados > 0)
                {
                    vi_doc_no_enviados = true;
                    txt_doc_no_enviados = "Recibos sin enviar: " + no_enviados.ToString();
                }
                if (enviados == 0 && no_enviados == 0)
                {
                    vi_doc_info = true;
                    txt_doc_info = "No hay recibos pendientes de enviar";
                }

                await PopupNavigation.Instance.PushAsync(new ReciboDocAplicadosPopup(), true);
            }
            else
            {
                vi_doc_info = true;
                txt_doc_info = respuesta_sesion + "\nDocumento guardado correctamente";
                await PopupNavigation.Instance.PushAsync(new ReciboDocAplicadosPopup(), true);
            }

            btp_apl_documento_enable = true;
        }
        /// <summary>
        /// Closes the result popup and offers printing only when a printer is saved and at least
        /// one device is found. It then resets the receipt and closes the two popups below.
        /// </summary>
        private async void btp_aceptar_doc_aplicado_Command()
        {
            TImpresora ImpresoraGuardada = await dataService.ObtenerImpresora();
            await PopupNavigation.Instance.PopAsync(true);
            if (ImpresoraGuardada != null)
            {
                if (Utility.ObtenerDispositivos().Count() > 0)
                {
                    bool resp_impr = await Application.Current.MainPage.DisplayAlert("Imprimir", "¿Desea imprimir el recibo?", "Aceptar", "Cancelar");
                    if (resp_impr == true)
                    {
                        // Blocks the current thread for three seconds before printing starts.
                        System.Threading.Thread.Sleep(3000);
                        await Utility.ImprimirRecibo(Documento.NumeroInterno);
                    }
                }
            }
            // Starts a fresh receipt, which also deletes the stored cart lines.
            IniciarDocumento();
            // These two pops close the sending and apply popups that are still open under the
            // closed result popup.
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PopAsync(true);
        }

        #endregion
    }
}
