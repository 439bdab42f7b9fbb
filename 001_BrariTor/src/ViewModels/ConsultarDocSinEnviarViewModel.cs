/*
 * Lists stored documents that have not been sent yet and lets the user correct the e-mail
 * addresses of a sales document, delete a document, or send every pending document of the chosen
 * kind. The picker entries come from the current user's permission flags. Setting pck_enviado_sel
 * reloads lv_documentos through CargarDocumentos. Setting lv_documento_seleccionado runs
 * DocumentoSeleccionado, which opens the lines popup only for "Doc" entries. The popup commands
 * read and clear the same shared selection and address fields, so Limpiar runs after them. Sending
 * reports its outcome through the vi_/txt_ pairs, which btp_aceptar_doc_aplicado_Command resets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views;
using BrariTor.Views.Popup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    public class ConsultarDocSinEnviarViewModel : BaseViewModel
    {
        #region Services
        /// <summary>
        /// Created in the constructor and used for every query, update and delete on the stored
        /// documents.
        /// </summary>
        DataService dataService;
        #endregion

        /// <summary>
        /// The picker entries are built first. CargarDocumentos runs here while pck_enviado_sel is
        /// still null, so no list loads until a picker entry is selected. The result labels start
        /// hidden and empty, and sending starts enabled.
        /// </summary>
        public ConsultarDocSinEnviarViewModel()
        {
            this.dataService = new DataService();
            this.pck_enviado = ObtenerEnviado();
            this.CargarDocumentos();

            this.ena_enviar = true;
            this.vi_doc_enviados = false;
            this.txt_doc_enviados = "";
            this.vi_doc_no_enviados = false;
            this.txt_doc_no_enviados = "";
            this.vi_doc_info = false;
            this.txt_doc_info = "";
        }
        
        /// <summary>
        /// Entries of the document-kind picker, built once by ObtenerEnviado; their Key values
        /// drive every switch below.
        /// </summary>
        private List<clasePicker> att_pck_enviado;
        public List<clasePicker> pck_enviado
        {
            get { return this.att_pck_enviado; }
            set
            {
                this.SetValue(ref this.att_pck_enviado, value);
            }
        }

        private clasePicker att_pck_enviado_sel;
        /// <summary>
        /// Every assignment reloads the document list, because CargarDocumentos is called after
        /// SetValue whatever value was set; a null selection loads nothing.
        /// </summary>
        public clasePicker pck_enviado_sel
        {
            get { return this.att_pck_enviado_sel; }
            set
            {
                this.SetValue(ref this.att_pck_enviado_sel, value);
                this.CargarDocumentos();
            }
        }

        /// <summary>
        /// ObtenerEnviado sets this to 0 through the backing field, bypassing SetValue.
        /// </summary>
        private int att_pck_enviado_sel_idx;
        public int pck_enviado_sel_idx
        {
            get { return this.att_pck_enviado_sel_idx; }
            set
            {
                this.SetValue(ref this.att_pck_enviado_sel_idx, value);
            }
        }


        /// <summary>
        /// The last list loaded by CargarDocumentos; on each load lv_documentos is rebuilt from it
        /// as a new collection.
        /// </summary>
        List<TDocumentos> ListaDocumentos;
        private TDocumentos att_lv_documento_seleccionado;
        /// <summary>
        /// Setting this runs DocumentoSeleccionado. When Limpiar sets it back to null,
        /// DocumentoSeleccionado stops at its null check and does nothing more.
        /// </summary>
        public TDocumentos lv_documento_seleccionado
        {
            get { return this.att_lv_documento_seleccionado; }
            set
            {
                this.SetValue(ref this.att_lv_documento_seleccionado, value);
                this.DocumentoSeleccionado();
            }
        }

        private ObservableCollection<TDocumentos> att_lv_documentos;
        public ObservableCollection<TDocumentos> lv_documentos
        {
            get { return this.att_lv_documentos; }
            set
            {
                this.SetValue(ref this.att_lv_documentos, value);
            }
        }

        /// <summary>
        /// Enable flag of the send action; btn_enviar_Command clears it while the send runs and
        /// sets it again before reading the reply.
        /// </summary>
        private bool att_ena_enviar;
        public bool ena_enviar
        {
            get { return this.att_ena_enviar; }
            set
            {
                this.SetValue(ref this.att_ena_enviar, value);
            }
        }


        /// <summary>
        /// Address typed by the user; only btp_edi_doc_sin_enviar_Command reads it, and Limpiar
        /// clears it.
        /// </summary>
        private string att_txt_correo_cliente;
        public string txt_correo_cliente
        {
            get { return this.att_txt_correo_cliente; }
            set
            {
                this.SetValue(ref this.att_txt_correo_cliente, value);
            }
        }

        /// <summary>
        /// Placeholder holding the stored client address of the selected "Doc" document;
        /// DocumentoSeleccionado fills it.
        /// </summary>
        private string att_txt_correo_cliente_ph;
        public string txt_correo_cliente_ph
        {
            get { return this.att_txt_correo_cliente_ph; }
            set
            {
                this.SetValue(ref this.att_txt_correo_cliente_ph, value);
            }
        }

        /// <summary>
        /// Copy address typed by the user; it is read and cleared the same way as
        /// txt_correo_cliente.
        /// </summary>
        private string att_txt_copia_correo;
        public string txt_copia_correo
        {
            get { return this.att_txt_copia_correo; }
            set
            {
                this.SetValue(ref this.att_txt_copia_correo, value);
            }
        }

        /// <summary>
        /// Placeholder for the stored copy address, filled together with txt_correo_cliente_ph.
        /// </summary>
        private string att_txt_copia_correo_ph;
        public string txt_copia_correo_ph
        {
            get { return this.att_txt_copia_correo_ph; }
            set
            {
                this.SetValue(ref this.att_txt_copia_correo_ph, value);
            }
        }


        /// <summary>
        /// The vi_/txt_ pairs carry the send result. btn_enviar_Command sets them before pushing
        /// the results popup, and btp_aceptar_doc_aplicado_Command hides and empties them again.
        /// </summary>
        private bool att_vi_doc_enviados;
        public bool vi_doc_enviados
        {
            get { return this.att_vi_doc_enviados; }
            set
            {
                this.SetValue(ref this.att_vi_doc_enviados, value);
            }
        }

        private string att_txt_doc_enviados;
        public string txt_doc_enviados
        {
            get { return this.att_txt_doc_enviados; }
            set
            {
                this.SetValue(ref this.att_txt_doc_enviados, value);
            }
        }


        private bool att_vi_doc_no_enviados;
        public bool vi_doc_no_enviados
        {
            get { return this.att_vi_doc_no_enviados; }
            set
            {
                this.SetValue(ref this.att_vi_doc_no_enviados, value);
            }
        }

        private string att_txt_doc_no_enviados;
        public string txt_doc_no_enviados
        {
            get { return this.att_txt_doc_no_enviados; }
            set
            {
                this.SetValue(ref this.att_txt_doc_no_enviados, value);
            }
        }

        private bool att_vi_doc_info;
        public bool vi_doc_info
        {
            get { return this.att_vi_doc_info; }
            set
            {
                this.SetValue(ref this.att_vi_doc_info, value);
            }
        }

        private string att_txt_doc_info;
        public string txt_doc_info
        {
            get { return this.att_txt_doc_info; }
            set
            {
                this.SetValue(ref this.att_txt_doc_info, value);
            }
        }


        /// <summary>
        /// The shared MainViewModel, taken when this view model is created. Its _Usuario is read at
        /// each call, but the picker entries built in the constructor are not rebuilt.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();


        /// <summary>
        /// Adds one entry per permission flag of the user, in the fixed order Doc, Pe, Or, Re. Both
        /// "Pe" and "Or" depend on HacePreVentas, so a pre-sales user gets both. With no user, or
        /// with none of the flags true, the list is empty. For example, HaceVentas and HaceRecibos
        /// true with HacePreVentas false gives [Doc, Re].
        /// </summary>
        public List<clasePicker> ObtenerEnviado()
        {
            List<clasePicker> clases = new List<clasePicker>();

            if (MVM._Usuario != null)
            {
                if (MVM._Usuario.HaceVentas == true)
                {
                    clases.Add(new clasePicker()
                    {
                        Key = "Doc",
                        Value = "Documentos de Venta"
                    });
                }

                if (MVM._Usuario.HacePreVentas == true)
                {
                    clases.Add(new clasePicker()
                    {
                        Key = "Pe",
                        Value = "Pedidos"
                    });
                }

                if (MVM._Usuario.HacePreVentas == true)
                {
                    clases.Add(new clasePicker()
                    {
                        Key = "Or",
                        Value = "Ordenes App"
                    });
                }

                if (MVM._Usuario.HaceRecibos == true)
                {
                    clases.Add(new clasePicker()
                    {
                        Key = "Re",
                        Value = "Recibos"
                    });
                }
            }

            // Index 0 points at the first entry built above, whichever kind that turns out to be.
            this.att_pck_enviado_sel_idx = 0;

            return clases;
        }


        /// <summary>
        /// Chooses the query by Key. "Doc" reads "Factura" documents. "Pe" reads the pedidos source
        /// when the user's AppUsaERP is true, and "Proforma" documents otherwise. "Or" reads the
        /// pedidos source with its own key, and "Re" reads receipts. An unknown Key or a null
        /// selection leaves the current list unchanged. Because the method is async void, callers
        /// do not wait for it, and the list changes when the query completes.
        /// </summary>
        async void CargarDocumentos()
        {
            if (this.pck_enviado_sel != null)
            {
                switch (this.pck_enviado_sel.Key)
                {
                    case "Doc":
                        this.ListaDocumentos = await dataService.ObtenerDocumentos("0", "desc", "Factura");
                        this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "Pe":
                        if (MVM._Usuario.AppUsaERP == true)
                        {
                            this.ListaDocumentos = await dataService.ObtenerDocumentosPedidos(this.pck_enviado_sel.Key, "0");
                            this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        }
                        else
                        {
                            this.ListaDocumentos = await dataService.ObtenerDocumentos("0", "desc", "Proforma");
                            this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        }
                        break;
                    case "Or":
                        this.ListaDocumentos = await dataService.ObtenerDocumentosPedidos(this.pck_enviado_sel.Key, "0");
                        this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "Re":
                        this.ListaDocumentos = await dataService.ObtenerDocumentosRecibos("0");
                        this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                }
            }
        }


        /// <summary>
        /// Only a "Doc" document opens the lines popup, with its stored addresses as placeholders.
        /// For the other kinds, Limpiar clears the selection at once, so tapping those rows has no
        /// further effect.
        /// </summary>
        async void DocumentoSeleccionado()
        {
            if (this.lv_documento_seleccionado != null)
            {
                if (this.pck_enviado_sel != null)
                {
                    switch (this.pck_enviado_sel.Key)
                    {
                        case "Doc":
                            // A document without an address shows an empty placeholder.
                            this.txt_correo_cliente_ph = this.lv_documento_seleccionado.CorreoElectronicoCliente;
                            this.txt_copia_correo_ph = this.lv_documento_seleccionado.CopiaCorreoElectronicoCliente;
                            // The commands below that act on lv_documento_seleccionado expect this
                            // selection to still be set while the popup is open.
                            await PopupNavigation.Instance.PushAsync(new ConsultarDocSinEnviarLineasPopup(), true);
                            break;
                        case "Pe":
                            this.Limpiar();
                            break;
                        case "Or":
                            this.Limpiar();
                            break;
                        case "Re":
                            this.Limpiar();
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Clears the selection and all four address fields. Setting the selection to null
        /// re-enters DocumentoSeleccionado, which stops at its null check.
        /// </summary>
        private void Limpiar()
        {
            this.lv_documento_seleccionado = null;
            this.txt_correo_cliente = "";
            this.txt_correo_cliente_ph = "";
            this.txt_copia_correo = "";
            this.txt_copia_correo_ph = "";
        }


        #region Commands
        /// <summary>
        /// Each getter returns a new RelayCommand bound to the handler method below.
        /// </summary>
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }

        public ICommand btp_eli_doc_sin_enviar
        {
            get { return new RelayCommand(btp_eli_doc_sin_enviar_Command); }
        }

        public ICommand btp_edi_doc_sin_enviar
        {
            get { return new RelayCommand(btp_edi_doc_sin_enviar_Command); }
        }

        public ICommand btn_enviar
        {
            get { return new RelayCommand(btn_enviar_Command); }
        }

        public ICommand btp_aceptar_doc_aplicado
        {
            get { return new RelayCommand(btp_aceptar_doc_aplicado_Command); }
        }
        #endregion


        /// <summary>
        /// Closes the topmost popup first, then resets the selection and the address fields.
        /// </summary>
        async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            this.Limpiar();
        }


        /// <summary>
        /// The popup closes and the list reloads whether or not deletion was confirmed; only the
        /// delete depends on the answer. CargarDocumentos is not awaited, so Limpiar runs before
        /// the reload finishes.
        /// </summary>
        async void btp_eli_doc_sin_enviar_Command()
        {
            var respuesta = await Application.Current.MainPage.DisplayAlert("Eliminar", "¿Desea eliminar el documento?", "Aceptar", "Cancelar");
            if (respuesta == true)
            {
                await dataService.DeleteTDocumentos(this.lv_documento_seleccionado.NumeroInterno);
            }
            await PopupNavigation.Instance.PopAsync(true);
            this.CargarDocumentos();
            this.Limpiar();
        }


        /// <summary>
        /// A blank field stays "" and is never written, so leaving it empty keeps the stored
        /// address. A value with surrounding spaces is trimmed before it is checked and saved. Any
        /// non-empty result from VerificaCorreo is treated as the message to show.
        /// </summary>
        async void btp_edi_doc_sin_enviar_Command()
        {
            string txt_correo_cliente = "";
            string txt_copia_correo = "";

            if (string.IsNullOrEmpty(this.txt_correo_cliente) == false)
            {
                txt_correo_cliente = this.txt_correo_cliente.ToString().Trim();
            }

            if (string.IsNullOrEmpty(this.txt_copia_correo) == false)
            {
                txt_copia_correo = this.txt_copia_correo.ToString().Trim();
            }

            string verifica1 = Utility.VerificaCorreo(txt_correo_cliente);
            string verifica2 = Utility.VerificaCorreo(txt_copia_correo);

            // The client address is checked first. On either failure the method returns with the
            // popup still open and nothing saved, so the user can correct the input.
            if (string.IsNullOrEmpty(verifica1) == false)
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", verifica1, "Aceptar");
                return;
            }
            else if (string.IsNullOrEmpty(verifica2) == false)
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", verifica2, "Aceptar");
                return;
            }
            else
            {
                // Each field is written by its own UpdateTDocumentos call, which names the column
                // to change.
                if (string.IsNullOrEmpty(txt_correo_cliente) == false)
                {
                    await dataService.UpdateTDocumentos(this.lv_documento_seleccionado.NumeroInterno, "CorreoElectronicoCliente", txt_correo_cliente);
                }

                if (string.IsNullOrEmpty(txt_copia_correo) == false)
                {
                    await dataService.UpdateTDocumentos(this.lv_documento_seleccionado.NumeroInterno, "CopiaCorreoElectronicoCliente", txt_copia_correo);
                }
            }
            await PopupNavigation.Instance.PopAsync(true);
            this.CargarDocumentos();
            this.Limpiar();
        }


        /// <summary>
        /// Shows the sending popup and disables sending while the Utility send for the selected Key
        /// runs; "Pe" and "Or" share EnviarPedidosPendientes. With no selection, the reply stays ""
        /// and ends up as an empty info message.
        /// </summary>
        async void btn_enviar_Command()
        {
            await PopupNavigation.Instance.PushAsync(new EnviandoPopup(), true);
            ena_enviar = false;

            string respuesta_sesion = "";

            if (this.pck_enviado_sel != null)
            {
                switch (this.pck_enviado_sel.Key)
                {
                    case "Doc":
                        respuesta_sesion = await Utility.EnviarDocumentosPendientes("");
                        break;
                    case "Pe":
                        respuesta_sesion = await Utility.EnviarPedidosPendientes("");
                        break;
                    case "Or":
                        respuesta_sesion = await Utility.EnviarPedidosPendientes("");
                        break;
                    case "Re":
                        respuesta_sesion = await Utility.EnviarRecibosPendientes("");
                        break;
                }
            }


            ena_enviar = true;
            await PopupNavigation.Instance.PopAsync(true);

            // The reply is read in a fixed order. Any text containing "Error" is shown as an
            // alert, and the method returns without reloading. A reply containing "|" carries the
            // sent and unsent counts. Anything else is shown as information.
            if (respuesta_sesion.Contains("Error") == true)
            {
                await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                return;
            }
            else if (respuesta_sesion.Contains("|") == true)
            {
                // Fields 0 and 1 are parsed as integers, so such a reply must start with two
                // numbers. For example, "3|1" shows "Documentos enviados: 3" and "Documentos sin
                // enviar: 1", while "0|0" shows only the no-pending message.
                string[] respuesta = respuesta_sesion.Split('|');
                int cant_doc_aplicados = int.Parse(respuesta[0].ToString());
                int cant_doc_no_aplicados = int.Parse(respuesta[1].ToString());

                // These flags are only ever set to true here, which is why
                // btp_aceptar_doc_aplicado_Command must reset them before the next send.
                if (cant_doc_aplicados > 0)
                {
                    this.vi_doc_enviados = true;
                    this.txt_doc_enviados = "Documentos enviados: " + cant_doc_aplicados.ToString();
                }

                if (cant_doc_no_aplicados > 0)
                {
                    this.vi_doc_no_enviados = true;
                    this.txt_doc_no_enviados = "Documentos sin enviar: " + cant_doc_no_aplicados.ToString();
                }

                if (cant_doc_aplicados == 0 && cant_doc_no_aplicados == 0)
                {
                    this.vi_doc_info = true;
                    this.txt_doc_info = "No hay documentos pendientes de enviar";
                }

                await PopupNavigation.Instance.PushAsync(new ConsultarDocSinEnviarDocAplicadosPopup(), true);
            }
            else
            {
                this.vi_doc_info = true;
                this.txt_doc_info = respuesta_sesion;
                await PopupNavigation.Instance.PushAsync(new ConsultarDocSinEnviarDocAplicadosPopup(), true);
            }
            // After the results popup is pushed, the list for the current Key is reloaded and the
            // selection and address fields are cleared.
            this.CargarDocumentos();
            this.Limpiar();
        }


        /// <summary>
        /// Closes the results popup and hides and empties all three result labels, so a later send
        /// starts from a clean state.
        /// </summary>
        async void btp_aceptar_doc_aplicado_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            this.vi_doc_enviados = false;
            this.txt_doc_enviados = "";
            this.vi_doc_no_enviados = false;
            this.txt_doc_no_enviados = "";
            this.vi_doc_info = false;
            this.txt_doc_info = "";
        }

    }
}
