/*
 * Drives a screen that refreshes local tables from a web service and sends pending documents to
 * the server. The constructor hides or shows the optional buttons and places each visible one in a
 * three-column grid; the fila and columna cursor is shared by CargarPosicionMenu and
 * SumarFilaColumna. Each refresh button passes a key to Actualizar, which shows a popup, turns off
 * ena_actualizar, checks the connection and the reply of Utility.CerrarSesionUsuario, then runs
 * the matching Actualizar* methods and shows an alert. Every Actualizar* method returns a count or
 * an exception message as text. Enviar sends documents, orders and receipts and builds the result
 * texts; btp_can_Command closes the result popup and clears those texts.
 */
using GalaSoft.MvvmLight.Command;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    public class ActualizacionViewModel : BaseViewModel
    {

        #region Variables

        /// <summary>
        /// Shared MainViewModel instance. Its _Usuario supplies the credentials passed to every
        /// web-service call and the flags that decide which buttons show and what gets sent.
        /// </summary>
        readonly MainViewModel MVM = MainViewModel.GetInstance();

        /// <summary>
        /// Local store that every refresh method deletes from and inserts into. The constructor
        /// creates it.
        /// </summary>
        DataService dataService;


        #region Atributos Botones Actualizacion

        /// <summary>
        /// Set to false while Actualizar or Enviar is running and back to true when they finish.
        /// Like every property here, it is written through SetValue.
        /// </summary>
        private bool att_ena_actualizar;
        public bool ena_actualizar
        {
            get { return this.att_ena_actualizar; }
            set { SetValue(ref this.att_ena_actualizar, value); }
        }

        /// <summary>
        /// The gr_ro_* and gr_co_* pairs hold the grid row and column of each button.
        /// CargarPosicionMenu assigns them once, from the constructor.
        /// </summary>
        private int att_gr_ro_clientes;
        public int gr_ro_clientes
        {
            get { return this.att_gr_ro_clientes; }
            set { SetValue(ref this.att_gr_ro_clientes, value); }
        }

        private int att_gr_co_clientes;
        public int gr_co_clientes
        {
            get { return this.att_gr_co_clientes; }
            set { SetValue(ref this.att_gr_co_clientes, value); }
        }

        private int att_gr_ro_productos;
        public int gr_ro_productos
        {
            get { return this.att_gr_ro_productos; }
            set { SetValue(ref this.att_gr_ro_productos, value); }
        }

        private int att_gr_co_productos;
        public int gr_co_productos
        {
            get { return this.att_gr_co_productos; }
            set { SetValue(ref this.att_gr_co_productos, value); }
        }

        private int att_gr_ro_precios;
        public int gr_ro_precios
        {
            get { return this.att_gr_ro_precios; }
            set { SetValue(ref this.att_gr_ro_precios, value); }
        }

        private int att_gr_co_precios;
        public int gr_co_precios
        {
            get { return this.att_gr_co_precios; }
            set { SetValue(ref this.att_gr_co_precios, value); }
        }

        /// <summary>
        /// Set to true only when the user has AppUsaERP, so the stock button is hidden otherwise.
        /// </summary>
        private bool att_vi_existencias;
        public bool vi_existencias
        {
            get { return this.att_vi_existencias; }
            set { SetValue(ref this.att_vi_existencias, value); }
        }

        private int att_gr_ro_existencias;
        public int gr_ro_existencias
        {
            get { return this.att_gr_ro_existencias; }
            set { SetValue(ref this.att_gr_ro_existencias, value); }
        }

        private int att_gr_co_existencias;
        public int gr_co_existencias
        {
            get { return this.att_gr_co_existencias; }
            set { SetValue(ref this.att_gr_co_existencias, value); }
        }

        /// <summary>
        /// Set to true only for AppUsaERP users who also have HaceRecibos or
        /// VentasRestringeCredito.
        /// </summary>
        private bool att_vi_docs_credito_pendiente;
        public bool vi_docs_credito_pendiente
        {
            get { return this.att_vi_docs_credito_pendiente; }
            set { SetValue(ref this.att_vi_docs_credito_pendiente, value); }
        }

        private int att_gr_ro_docs_credito_pendiente;
        public int gr_ro_docs_credito_pendiente
        {
            get { return this.att_gr_ro_docs_credito_pendiente; }
            set { SetValue(ref this.att_gr_ro_docs_credito_pendiente, value); }
        }

        private int att_gr_co_docs_credito_pendiente;
        public int gr_co_docs_credito_pendiente
        {
            get { return this.att_gr_co_docs_credito_pendiente; }
            set { SetValue(ref this.att_gr_co_docs_credito_pendiente, value); }
        }

        private int att_gr_ro_docs_historico;
        public int gr_ro_docs_historico
        {
            get { return this.att_gr_ro_docs_historico; }
            set { SetValue(ref this.att_gr_ro_docs_historico, value); }
        }

        private int att_gr_co_docs_historico;
        public int gr_co_docs_historico
        {
            get { return this.att_gr_co_docs_historico; }
            set { SetValue(ref this.att_gr_co_docs_historico, value); }
        }

        private int att_gr_ro_general;
        public int gr_ro_general
        {
            get { return this.att_gr_ro_general; }
            set { SetValue(ref this.att_gr_ro_general, value); }
        }

        private int att_gr_co_general;
        public int gr_co_general
        {
            get { return this.att_gr_co_general; }
            set { SetValue(ref this.att_gr_co_general, value); }
        }

        /// <summary>
        /// The send button always comes last, so its position depends on how many optional buttons
        /// came before it.
        /// </summary>
        private int att_gr_ro_enviar;
        public int gr_ro_enviar
        {
            get { return this.att_gr_ro_enviar; }
            set { SetValue(ref this.att_gr_ro_enviar, value); }
        }

        private int att_gr_co_enviar;
        public int gr_co_enviar
        {
            get { return this.att_gr_co_enviar; }
            set { SetValue(ref this.att_gr_co_enviar, value); }
        }
        #endregion Atributos Botones Actualizacion

        #region Atributos Envio Todos Los docs

        /// <summary>
        /// Cursor for the next free grid cell, advanced by SumarFilaColumna. It is never reset, so
        /// a second call to CargarPosicionMenu would continue from the last cell.
        /// </summary>
        int fila = 0, columna = 0;

        private bool att_vi_doc_enviados;
        public bool vi_doc_enviados
        {
            get { return this.att_vi_doc_enviados; }
            set { SetValue(ref this.att_vi_doc_enviados, value); }
        }

        private string att_txt_doc_enviados;
        public string txt_doc_enviados
        {
            get { return this.att_txt_doc_enviados; }
            set { SetValue(ref this.att_txt_doc_enviados, value); }
        }

        private bool att_vi_doc_no_enviados;
        public bool vi_doc_no_enviados
        {
            get { return this.att_vi_doc_no_enviados; }
            set { SetValue(ref this.att_vi_doc_no_enviados, value); }
        }

        private string att_txt_doc_no_enviados;
        public string txt_doc_no_enviados
        {
            get { return this.att_txt_doc_no_enviados; }
            set { SetValue(ref this.att_txt_doc_no_enviados, value); }
        }

        private bool att_vi_doc_info;
        public bool vi_doc_info
        {
            get { return this.att_vi_doc_info; }
            set { SetValue(ref this.att_vi_doc_info, value); }
        }

        private string att_txt_doc_info;
        public string txt_doc_info
        {
            get { return this.att_txt_doc_info; }
            set { SetValue(ref this.att_txt_doc_info, value); }
        }
        #endregion Atributos Envio Todos Los docs
        #endregion Variables

        #region Constructores
        /// <summary>
        /// Starts with buttons enabled and all result texts empty and hidden, then lays out the
        /// menu.
        /// </summary>
        public ActualizacionViewModel()
        {

            dataService = new DataService();

            ena_actualizar = true;

            vi_doc_enviados = false;
            txt_doc_enviados = "";

            vi_doc_no_enviados = false;
            txt_doc_no_enviados = "";

            vi_doc_info = false;
            txt_doc_info = "";

            // Reads MVM._Usuario at construction time. If no user is loaded yet, the ERP-only
            // buttons stay hidden and the others close up the gaps.
            CargarPosicionMenu();

        }
        #endregion Constructores

        #region Comandos
        /// <summary>
        /// Each read of a command property builds a new RelayCommand around the matching private
        /// handler.
        /// </summary>
        public ICommand btp_can
        {
            get
            {
                return new RelayCommand(btp_can_Command);
            }
        }

        public ICommand btn_act_clientes
        {
            get { return new RelayCommand(btn_act_clientes_Command); }
        }

        public ICommand btn_act_productos
        {
            get { return new RelayCommand(btn_act_productos_Command); }
        }

        public ICommand btn_act_precios
        {
            get { return new RelayCommand(btn_act_precios_Command); }
        }

        public ICommand btn_act_existencias
        {
            get { return new RelayCommand(btn_act_existencias_Command); }
        }

        public ICommand btn_act_docs_credito_pendiente
        {
            get { return new RelayCommand(btn_act_docs_credito_pendiente_Command); }
        }

        public ICommand btn_act_docs_historico
        {
            get { return new RelayCommand(btn_act_docs_historico_Command); }
        }

        public ICommand btn_act_general
        {
            get { return new RelayCommand(btn_act_general_Command); }
        }

        public ICommand btn_act_enviar
        {
            get { return new RelayCommand(btn_act_enviar_Command); }
        }


        #endregion Comandos

        #region Funciones Comandos
        //Actualizar Los clientes
        private async void btn_act_clientes_Command()
        {
            // Actualizar is async void, so this handler returns at once without waiting. The key
            // must match a case label in Actualizar; an unknown key falls into the default case.
            Actualizar("clientes");
        }

        //Actualizar Los Articulos
        private async void btn_act_productos_Command()
        {
            Actualizar("productos");
        }

        //Actualizar Los Precios
        private async void btn_act_precios_Command()
        {
            Actualizar("precios");
        }

        //Actualizar Las Existencias
        private async void btn_act_existencias_Command()
        {
            // This command is reachable only when vi_existencias made the button visible.
            Actualizar("existencias");
        }

        //Actualizar Los Documentos Crédito Pendiente Command
        private async void btn_act_docs_credito_pendiente_Command()
        {
            Actualizar("docs_credito_pendiente");
        }

        //Actualizar Los Documentos Historico Command
        private async void btn_act_docs_historico_Command()
        {
            // The history refresh adds only documents not already stored, unlike the other
            // refreshes, which replace their table.
            Actualizar("docs_historico");
        }

        //Actualizar Toda la informacion
        private async void btn_act_general_Command()
        {
            // Sends pending documents first, then refreshes every table except the document
            // history.
            Actualizar("general");
        }

        //Enviar Documentos Pendientes Command
        private async void btn_act_enviar_Command()
        {
            // true makes Enviar build the result texts and push the result popup, which
            // btp_can_Command later closes.
            await Enviar(true);
        }

        //Aceptar el mensaje del resultado de envio
        private async void btp_can_Command()
        {
            // Pops the result popup pushed at the end of Enviar, then clears all three texts. The
            // next Enviar appends to them, so clearing here stops earlier results from showing
            // again.
            await PopupNavigation.Instance.PopAsync(true);
            vi_doc_enviados = false;
            txt_doc_enviados = "";

            vi_doc_no_enviados = false;
            txt_doc_no_enviados = "";

            vi_doc_info = false;
            txt_doc_info = "";
        }
        #endregion Funciones Comandos

        #region Actualizaciones
        //Metodo generico de actualizacion
        private async void Actualizar(string TablaActualizar)
        {
            // This popup stays up for the whole refresh. The "Error" path pops it early and
            // returns; every other path pops it once at the end.
            await PopupNavigation.Instance.PushAsync(new ActualizandoPopup(), true);
            ena_actualizar = false;

            // Without a connection, only the error alert is shown. Buttons are still re-enabled
            // and the popup popped below.
            if (await Utility.CheckConnection())
            {
                string _MensajeActualizacion = "";
                string _resultado = "0";

                // A reply that contains the substring "Error" stops the refresh. That reply is
                // shown to the user as the alert text.
                string respuesta_sesion = await Utility.CerrarSesionUsuario();

                if (respuesta_sesion.Contains("Error"))
                {
                    ena_actualizar = true;
                    await PopupNavigation.Instance.PopAsync(true);

                    await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                    return;
                }


                DataSet ds = new DataSet();

                // Every case first calls Utility.ActualizarTipoCambio, then its table methods.
                // _resultado ends up as a row count, or as an exception message if the call
                // failed.
                switch (TablaActualizar)
                {
                    case "clientes":

                        await Utility.ActualizarTipoCambio();

                        _resultado = await ActualizarClientes();
                        _MensajeActualizacion = "Clientes actualizados";
                        break;
                    case "productos":

                        await Utility.ActualizarTipoCambio();

                        // ERP users refresh products only. Other users also refresh prices: with
                        // 120 products and 80 prices, the alert reads "Productos actualizados:
                        // 120\nPrecios actualizados: 80".
                        if(MVM._Usuario.AppUsaERP)
                        {
                            _resultado = await ActualizarProductos();
                            _MensajeActualizacion = "Productos actualizados";
                        }
                        else
                        {
                            string _productos2 = await ActualizarProductos();
                            _resultado = await ActualizarPrecios();
                            _MensajeActualizacion = "Productos actualizados: " + _productos2 + "\nPrecios actualizados";
                        }
                        

                        break;
                    case "precios":

                        await Utility.ActualizarTipoCambio();

                        _resultado = await ActualizarPrecios();
                        _MensajeActualizacion = "Precios actualizados";

                        break;
                    case "existencias":

                        await Utility.ActualizarTipoCambio();

                        _resultado = await ActualizarExistencias();
                        _MensajeActualizacion = "Existencias actualizadas";

                        break;
                    case "docs_credito_pendiente":

                        await Utility.ActualizarTipoCambio();

                        _resultado = await ActualizarDocsCreditoPendiente();
                        _MensajeActualizacion = "Documentos crédito pendiente actualizados";

                        break;
                    case "docs_historico":

                        await Utility.ActualizarTipoCambio();

                        _resultado = await ActualizarDocsHistorico();
                        _MensajeActualizacion = "Histórico de Documentos actualizados";

                        break;
                    case "general":

                        // Runs Enviar(false), then clients, products, prices and stock in that
                        // order. Stock is refreshed here even for non-ERP users, whose stock
                        // button is hidden.
                        await Utility.ActualizarTipoCambio();

                        // Sending runs to the end before the refresh below, with its own popup.
                        // With false, no result popup is shown.
                        await Enviar(false);

                        string _clientes = await ActualizarClientes();
                        string _productos = await ActualizarProductos();
                        string _precios = await ActualizarPrecios();
                        string _existencias = await ActualizarExistencias();
                        string _docscreditopendiente = "";
                        // Pending-credit documents are added to the general refresh and its
                        // message only for ERP users.
                        if(MVM._Usuario.AppUsaERP)
                        {
                            string _docscreditopendiente2 = await ActualizarDocsCreditoPendiente();
                            _docscreditopendiente = "Documentos crédito pendiente actualizados: " + _docscreditopendiente2 + "\n";
                        }
                        
                        // The stock count is what follows the final colon. With 10 clients, 50
                        // products, 40 prices and 30 stock rows (non-ERP), the alert ends "Precios
                        // actualizados: 40\nExistencias actualizadas: 30".
                        _resultado = _existencias;
                        _MensajeActualizacion = "Clientes actualizados: " + _clientes + "\nProductos actualizados: " + _productos + "\nPrecios actualizados: " + _precios + "\n" + _docscreditopendiente + "Existencias actualizadas";

                        break;
                    // An unknown key leaves the message empty and the result "0", so the alert
                    // shows just ": 0".
                    default:

                        break;
                }

                // A failed table method shows its exception message in place of a count, with no
                // separate error alert.
                await Application.Current.MainPage.DisplayAlert("Actualización", _MensajeActualizacion + ": " + _resultado, "Aceptar");
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
            }

            // Both branches reach this point, so the buttons come back and the updating popup
            // closes whether the refresh ran or not.
            ena_actualizar = true;
            await PopupNavigation.Instance.PopAsync(true);
        }
        #endregion Actualizaciones

        #region Envio Todos los docs
        //Metodo generico de Envio
        private async Task Enviar(bool resultado)
        {

            // Ventana de envio
            await PopupNavigation.Instance.PushAsync(new EnviandoPopup(), true);
            // Buttons stay off while the three send calls run.
            ena_actualizar = false;

            // The exchange rate is refreshed again here, even when Actualizar already did so
            // before calling Enviar.
            await Utility.ActualizarTipoCambio();

            // Expected reply is "sent|not sent", for example "3|1". A reply containing "Error" or
            // with no '|' is treated as a message to display.
            string respuesta_sesion = await Utility.EnviarDocumentosPendientes("");

            string respuesta_sesion_pedidos = "";
            string respuesta_sesion_recibos = "";
            // Orders are sent only for users with HacePreVentas, and receipts only for users with
            // HaceRecibos. A reply left empty marks a send that was skipped, and the checks below
            // ignore it.
            if (MVM._Usuario != null)
            {
                if (MVM._Usuario.HacePreVentas)
                {
                    respuesta_sesion_pedidos = await Utility.EnviarPedidosPendientes("");
                }
                if (MVM._Usuario.HaceRecibos)
                {
                    respuesta_sesion_recibos = await Utility.EnviarRecibosPendientes("");
                }
            }

            ena_actualizar = true;
            // The sending popup is closed before the results are examined, so the result popup
            // pushed at the end is the only one left open.
            await PopupNavigation.Instance.PopAsync(true);

            // The general refresh calls with false. It skips the result texts and popup, and the
            // outcome of sending is not reported.
            if (!resultado)
            { return; }

            // An error or a reply without a pipe is appended verbatim to the info text.
            if (respuesta_sesion.Contains("Error") || !respuesta_sesion.Contains("|")) //Se presento un error sesion
            {
                vi_doc_info = true;
                txt_doc_info = txt_doc_info + respuesta_sesion + "\n";
            }
            else if (respuesta_sesion.Contains("|"))  //Retorno normal
            {
                // With "3|1", this adds "Documentos enviados: 3" to the sent text and "Documentos
                // sin enviar: 1" to the not-sent text. Both parts must parse as integers for
                // int.Parse.
                string[] dt = respuesta_sesion.Split('|');
                int doc_OK = int.Parse(dt[0].ToString());
                int doc_NO = int.Parse(dt[1].ToString());

                if (doc_OK > 0)
                {
                    vi_doc_enviados = true;
                    txt_doc_enviados = txt_doc_enviados + "Documentos enviados: " + doc_OK + "\n";
                }
                if (doc_NO > 0)
                {
                    vi_doc_no_enviados = true;
                    txt_doc_no_enviados = txt_doc_no_enviados + "Documentos sin enviar: " + doc_NO + "\n";
                }

                // "0|0" means there was nothing to send, which is reported in the info text.
                if (doc_OK == 0 && doc_NO == 0)
                {
                    vi_doc_info = true;
                    txt_doc_info = txt_doc_info + "No hay documentos pendientes de enviar" + "\n";
                }
            }

            // Orders reply in the same "sent|not sent" format and are handled the same way, with
            // order wording.
            if (!string.IsNullOrEmpty(respuesta_sesion_pedidos))
            {
                //POR PEDIDOS
                if (respuesta_sesion_pedidos.Contains("Error") || !respuesta_sesion_pedidos.Contains("|")) //Se presento un error sesion
                {
                    vi_doc_info = true;
                    txt_doc_info = txt_doc_info + respuesta_sesion_pedidos + "\n";
                }
                else if (respuesta_sesion_pedidos.Contains("|"))  //Retorno normal
                {
                    string[] dt = respuesta_sesion_pedidos.Split('|');
                    int doc_OK = int.Parse(dt[0].ToString());
                    int doc_NO = int.Parse(dt[1].ToString());

                    if (doc_OK > 0)
                    {
                        vi_doc_enviados = true;
                        txt_doc_enviados = txt_doc_enviados + "Pedidos enviados: " + doc_OK + "\n";
                    }
                    if (doc_NO > 0)
                    {
                        vi_doc_no_enviados = true;
                        txt_doc_no_enviados = txt_doc_no_enviados + "Pedidos sin enviar: " + doc_NO + "\n";
                    }

                    if (doc_OK == 0 && doc_NO == 0)
                    {
                        vi_doc_info = true;
                        txt_doc_info = txt_doc_info + "No hay pedidos pendientes de enviar" + "\n";
                    }
                }
            }

            // Receipts follow the same format and rules as documents and orders.
            if (!string.IsNullOrEmpty(respuesta_sesion_recibos))
            {
                //POR RECIBOS
                if (respuesta_sesion_recibos.Contains("Error") || !respuesta_sesion_recibos.Contains("|")) //Se presento un error sesion
                {
                    vi_doc_info = true;
                    txt_doc_info = txt_doc_info + respuesta_sesion_recibos + "\n";
                }
                else if (respuesta_sesion_recibos.Contains("|"))  //Retorno normal
                {
                    string[] dt = respuesta_sesion_recibos.Split('|');
                    int doc_OK = int.Parse(dt[0].ToString());
                    int doc_NO = int.Parse(dt[1].ToString());

                    if (doc_OK > 0)
                    {
                        vi_doc_enviados = true;
                        txt_doc_enviados = txt_doc_enviados + "Recibos enviados: " + doc_OK + "\n";
                    }
                    if (doc_NO > 0)
                    {
                        vi_doc_no_enviados = true;
                        txt_doc_no_enviados = txt_doc_no_enviados + "Recibos sin enviar: " + doc_NO + "\n";
                    }

                    if (doc_OK == 0 && doc_NO == 0)
                    {
                        vi_doc_info = true;
                        txt_doc_info = txt_doc_info + "No hay recibos pendientes de enviar" + "\n";
                    }
                }
            }

            //Cambiar El salto de linea final por nada
            if (!string.IsNullOrEmpty(txt_doc_enviados))
            {
                txt_doc_enviados = txt_doc_enviados.Remove(txt_doc_enviados.Length - 1);
            }
            //Cambiar El salto de linea final por nada
            if (!string.IsNullOrEmpty(txt_doc_no_enviados))
            {
                txt_doc_no_enviados = txt_doc_no_enviados.Remove(txt_doc_no_enviados.Length - 1);
            }
            //Cambiar El salto de linea final por nada
            if (!string.IsNullOrEmpty(txt_doc_info))
            {
                txt_doc_info = txt_doc_info.Remove(txt_doc_info.Length - 1);
            }

            // The result popup stays open until the user accepts it through btp_can_Command.
            await PopupNavigation.Instance.PushAsync(new ActualizacionDocAplicadosPopup(), true);
        }
        #endregion Envio Todos los docs

        #region Funciones Actualizacion
        //Actualizar Clientes
        async Task<string> ActualizarClientes()
        {
            // "0" is returned when the service sends no rows. In that case the local table is left
            // untouched, because the delete below only runs when rows arrive.
            string _clientes = "0";

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                //Items para la insercion
                TClientes fila = new TClientes();
                // The user's name, password and emitter id come from MVM._Usuario, and the first
                // table of the returned DataSet holds the clients.
                ds = servicio.BuscarListaClientes(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The table is cleared and then rebuilt row by row. If an insert throws
                    // partway, the catch returns its message and the table keeps only the rows
                    // inserted so far.
                    await dataService.DeleteAll<TClientes>("TClientes");

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        fila = Utility.ToObject<TClientes>(row);
                        // Each stored row is tagged with the current user, whose rows the delete
                        // above cleared.
                        fila.Usuario = MVM._Usuario.Usuario;
                        await dataService.Insert<TClientes>(fila);
                    }

                    // The returned count is the number of rows received, which is the number of
                    // rows inserted.
                    _clientes = ds.Tables[0].Rows.Count.ToString();
                }

                return _clientes;
            }
            catch (Exception ex)
            {
                // The message text is returned in place of a count. Actualizar shows it after the
                // colon in its alert.
                return ex.Message.ToString();
            }

        }

        //Actualizar Productos
        async Task<string> ActualizarProductos()
        {
            // Follows the same replace-all pattern as ActualizarClientes: nothing changes on zero
            // rows, otherwise the table is cleared and rebuilt, and the row count or an exception
            // message is returned.
            string _productos = "0";

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                TProductos fila = new TProductos();
                ds = servicio.BuscarListaProductos(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Delete runs only after a non-empty result, so an empty reply keeps the
                    // previous product list.
                    await dataService.DeleteAll<TProductos>("TProductos");

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        fila = Utility.ToObject<TProductos>(row);
                        fila.Usuario = MVM._Usuario.Usuario;
                        await dataService.Insert<TProductos>(fila);
                    }

                    _productos = ds.Tables[0].Rows.Count.ToString();
                }

                return _productos;
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        //Actualizar Precios
        async Task<string> ActualizarPrecios()
        {
            // Same pattern for prices: "0" and an unchanged table when the service returns no
            // rows.
            string _precios = "0";

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                TPrecios fila = new TPrecios();
                ds = servicio.BuscarListaPrecios(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Prices are fully replaced, so any price rows not in the reply are gone after
                    // this.
                    await dataService.DeleteAll<TPrecios>("TPrecios");

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        fila = Utility.ToObject<TPrecios>(row);
                        fila.Usuario = MVM._Usuario.Usuario;
                        await dataService.Insert<TPrecios>(fila);
                    }

                    _precios = ds.Tables[0].Rows.Count.ToString();
                }

                return _precios;
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        //Actualizar Existencias
        async Task<string> ActualizarExistencias()
        {
            // Same pattern for stock. The general refresh uses this count as its final result
            // value.
            string _existencias = "0";

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                TExistencias fila = new TExistencias();
                ds = servicio.BuscarListaExistencias(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Clears all stored stock before inserting the fresh rows, each tagged with
                    // the current user.
                    await dataService.DeleteAll<TExistencias>("TExistencias");

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        fila = Utility.ToObject<TExistencias>(row);
                        fila.Usuario = MVM._Usuario.Usuario;
                        await dataService.Insert<TExistencias>(fila);
                    }

                    _existencias = ds.Tables[0].Rows.Count.ToString();
                }

                return _existencias;
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        //Actualizar Los Documentos Credito Pendiente
        async Task<string> ActualizarDocsCreditoPendiente()
        {
            // Same replace-all pattern for pending-credit documents. It is called only for ERP
            // users, from its own button or from the general refresh.
            string _CreditoPendiente = "0";

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                TCreditoPendiente fila = new TCreditoPendiente();
                ds = servicio.BuscarListaDocsCreditoPendiente(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The previous pending-credit rows are removed only when the service returns
                    // at least one row.
                    await dataService.DeleteAll<TCreditoPendiente>("TCreditoPendiente");

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        fila = Utility.ToObject<TCreditoPendiente>(row);
                        fila.Usuario = MVM._Usuario.Usuario;
                        await dataService.Insert<TCreditoPendiente>(fila);
                    }

                    _CreditoPendiente = ds.Tables[0].Rows.Count.ToString();
                }

                return _CreditoPendiente;
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        //Actualizar Los Documentos Historico
        async Task<string> ActualizarDocsHistorico()
        {
            // Counts documents actually inserted, not rows received. For example, 5 received, 2
            // already stored and 1 with no detail lines gives "2".
            int respuesta = 0;

            try
            {
                DataSet ds = new DataSet();
                IWS servicio = DependencyService.Get<IWS>(DependencyFetchTarget.GlobalInstance);
                // Name of the detail table passed to BuscarListaDetalleTipo for every document.
                string TablaDetalles = "Detalles_Ventas";

                string _usuario = "";
                if (MVM._Usuario != null)
                {
                    _usuario = MVM._Usuario.Usuario;
                }

                TDocumentos fila = new TDocumentos();
                ds = servicio.BuscarListaDocsXUsuario(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // There is no DeleteAll here: history is added to, and existing documents are
                    // kept.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {

                        fila = Utility.ToObject<TDocumentos>(row);
                        // When the row has no internal number, the numeric key from "Clave" is
                        // used instead. That value is then used to check for duplicates and to
                        // link the lines.
                        if (string.IsNullOrEmpty(fila.NumeroInterno))
                        {
                            fila.NumeroInterno = row["Clave"].ToString();
                        }
                        fila.Usuario = MVM._Usuario.Usuario;
                        // Documents from the server are marked as already sent.
                        fila.Enviado = true;

                        // These columns are set explicitly after ToObject, so they override
                        // whatever ToObject mapped for these fields.
                        fila.FechaDocumento = Convert.ToDateTime(row["FechaEmision"].ToString());
                        fila.DireccionCliente = row["OtrasSeñasCliente"].ToString();
                        fila.ClaveNumerica = row["Clave"].ToString();
                        fila.Subtotal = Convert.ToDouble(row["TotalVenta"]);
                        fila.Impuestos = Convert.ToDouble(row["TotalImpuesto"]);
                        fila.Descuentos = Convert.ToDouble(row["TotalDescuentos"]);
                        fila.Total = Convert.ToDouble(row["TotalComprobante"]);

                        // A document already stored under the same numeric key and internal number
                        // is skipped, along with its lines.
                        if (!await dataService.ExisteDocumentoXClaveNumerica(fila.ClaveNumerica, fila.NumeroInterno))
                        {
                            DataSet ds_Lineas = new DataSet();
                            ds_Lineas = servicio.BuscarListaDetalleTipo(MVM._Usuario.CedulaEmisor, fila.ClaveNumerica, MVM._Usuario.Usuario, TablaDetalles);
                            // The header is inserted only if the document has detail lines, so a
                            // document without lines is not stored and is fetched again on the
                            // next refresh.
                            if (ds_Lineas.Tables[0].Rows.Count > 0)
                            {
                                await dataService.Insert<TDocumentos>(fila);

                                foreach (DataRow row_Lineas in ds_Lineas.Tables[0].Rows)
                                {
                                    // Each detail row produces one line record and one tax record,
                                    // both linked to the document by NumeroInterno.
                                    TLineas fila_Lineas = new TLineas();
                                    TImpuestos fila_LineasImpuestos = new TImpuestos();

                                    fila_Lineas = Utility.ToObject<TLineas>(row_Lineas);
                                    fila_Lineas.NumeroInterno = fila.NumeroInterno;
                                    fila_Lineas.Subtotal = Convert.ToDouble(row_Lineas["MontoTotal"]);
                                    fila_Lineas.Descuento = Convert.ToDouble(row_Lineas["MontoDescuento"]);
                                    fila_Lineas.Impuesto = Convert.ToDouble(row_Lineas["MontoImpuesto"]);
                                    fila_Lineas.Total = Convert.ToDouble(row_Lineas["MontoTotalLinea"]);

                                    fila_LineasImpuestos.NumeroInterno = fila.NumeroInterno;
                                    // The tax record takes its line number from the mapped line,
                                    // and every tax record gets the same fixed code.
                                    fila_LineasImpuestos.Linea = fila_Lineas.Linea;
                                    fila_LineasImpuestos.CodigoImpuesto = "01";
                                    fila_LineasImpuestos.PorcentajeImpuesto = Convert.ToDouble(row_Lineas["PorcentajeImpuesto"]);
                                    fila_LineasImpuestos.MontoImpuesto = Convert.ToDouble(row_Lineas["MontoImpuesto"]);

                                    await dataService.Insert<TLineas>(fila_Lineas);
                                    await dataService.Insert<TImpuestos>(fila_LineasImpuestos);
                                }

                                // Counted only after the header and all of its lines are inserted.
                                respuesta = respuesta + 1;
                            }
                        }

                    }

                }

                return respuesta.ToString();
            }
            catch (Exception ex)
            {
                return ex.Message.ToString();
            }
        }

        //Cargar La Posicion y visualizacion de Menu
        void CargarPosicionMenu()
        {
            // Both optional buttons start hidden and are shown only if the user's flags allow. A
            // hidden button keeps row 0 and column 0 and is skipped by the cursor.
            vi_existencias = false;
            vi_docs_credito_pendiente = false;

            gr_ro_clientes = fila;
            gr_co_clientes = columna;
            SumarFilaColumna();

            gr_ro_productos = fila;
            gr_co_productos = columna;
            SumarFilaColumna();

            gr_ro_precios = fila;
            gr_co_precios = columna;
            SumarFilaColumna();

            // For an ERP user with receipts, cells run: clients (0,0), products (0,1), prices
            // (0,2), stock (1,0), credit (1,1), history (1,2), general (2,0), send (2,1).
            if (MVM._Usuario != null)
            {
                if (MVM._Usuario.AppUsaERP)
                {
                    vi_existencias = true;

                    gr_ro_existencias = fila;
                    gr_co_existencias = columna;
                    SumarFilaColumna();

                    if (MVM._Usuario.HaceRecibos || MVM._Usuario.VentasRestringeCredito)
                    {
                        vi_docs_credito_pendiente = true;

                        gr_ro_docs_credito_pendiente = fila;
                        gr_co_docs_credito_pendiente = columna;
                        SumarFilaColumna();
                    }
                }
            }

            // For a non-ERP user the remaining buttons move up: history (1,0), general (1,1), send
            // (1,2).
            gr_ro_docs_historico = fila;
            gr_co_docs_historico = columna;
            SumarFilaColumna();

            gr_ro_general = fila;
            gr_co_general = columna;
            SumarFilaColumna();

            gr_ro_enviar = fila;
            gr_co_enviar = columna;
            SumarFilaColumna();

        }

        /// <summary>
        /// Moves the cursor one cell to the right. After column 2 it wraps to column 0 of the next
        /// row, so each row holds three buttons.
        /// </summary>
        private void SumarFilaColumna()
        {
            columna++;
            if (columna == 3)
            {
                columna = 0;
                fila++;
            }
        }
        #endregion Funciones Actualizacion
    }
}
