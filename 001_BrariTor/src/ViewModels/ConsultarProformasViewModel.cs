/*
 * Shows the stored proformas with a text filter. For the proforma picked, a popup opens it in the
 * invoice page as a "Factura" or "Proforma", lists its lines, exports or shares it as PDF, or
 * deletes it. The full list is loaded into ListaDocumentos, and every change of sbr_documentos
 * rebuilds lv_documentos from that list. Selecting a document opens ConsultarProformasDocPopup,
 * and the commands then act on lv_documento_seleccionado, closing that popup and clearing the
 * selection when done. Opening a proforma assigns a new FacturaViewModel to the shared
 * MainViewModel before FacturaTabbedPage is pushed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;


namespace BrariTor.ViewModels
{
    public class ConsultarProformasViewModel : BaseViewModel
    {
        #region Services
        DataService dataService;
        #endregion

        /// <summary>
        /// Starts the load at once. Because CargarDocumentos is async void, the constructor returns
        /// before ListaDocumentos is filled.
        /// </summary>
        public ConsultarProformasViewModel()
        {
            this.dataService = new DataService();
            this.CargarDocumentos();
        }


        private string att_sbr_documentos;
        /// <summary>
        /// Search text. Each assignment refilters immediately through sbr_cmd_documentos_Command,
        /// the same method the bound search command runs.
        /// </summary>
        public string sbr_documentos
        {
            get { return this.att_sbr_documentos; }
            set
            {
                this.SetValue(ref this.att_sbr_documentos, value);
                this.sbr_cmd_documentos_Command();
            }
        }

        /// <summary>
        /// The unfiltered proforma list. The filter always starts from it, so shortening the search
        /// text widens the result again.
        /// </summary>
        List<TDocumentos> ListaDocumentos;
        private TDocumentos att_lv_documento_seleccionado;
        /// <summary>
        /// Setting a non-null document opens the document popup. The commands below set it back to
        /// null, which DocumentoSeleccionado ignores.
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
        /// Lines of the document chosen in btp_lineas_doc_Command; lv_linea is rebuilt from them.
        /// </summary>
        List<TLineas> ListaLineas;
        private TLineas att_lv_linea_seleccionada;
        /// <summary>
        /// Both line selections run LineaSeleccionada, which clears them again.
        /// </summary>
        public TLineas lv_linea_seleccionada
        {
            get { return this.att_lv_linea_seleccionada; }
            set
            {
                this.SetValue(ref this.att_lv_linea_seleccionada, value);
                this.LineaSeleccionada();
            }
        }

        private ObservableCollection<TLineas> att_lv_linea;
        public ObservableCollection<TLineas> lv_linea
        {
            get { return this.att_lv_linea; }
            set
            {
                this.SetValue(ref this.att_lv_linea, value);
            }
        }

        List<TLineasRecibos> ListaLineasRecibos;
        private TLineasRecibos att_lv_linea_seleccionada_recibo;
        public TLineasRecibos lv_linea_seleccionada_recibo
        {
            get { return this.att_lv_linea_seleccionada_recibo; }
            set
            {
                this.SetValue(ref this.att_lv_linea_seleccionada_recibo, value);
                this.LineaSeleccionada();
            }
        }

        private ObservableCollection<TLineasRecibos> att_lv_linea_recibo;
        public ObservableCollection<TLineasRecibos> lv_linea_recibo
        {
            get { return this.att_lv_linea_recibo; }
            set
            {
                this.SetValue(ref this.att_lv_linea_recibo, value);
            }
        }


        /// <summary>
        /// The shared MainViewModel. Most commands proceed only while its _Usuario is non-null, and
        /// they write the new FacturaViewModel into its Factura.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();

        
        /// <summary>
        /// Passes "" as the first argument, "desc", and "Proforma" as the document type. The same
        /// call runs again after a delete to refresh the list.
        /// </summary>
        private async void CargarDocumentos()
        {
            this.ListaDocumentos = await dataService.ObtenerDocumentos("", "desc", "Proforma");
            this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
        }


        async void DocumentoSeleccionado()
        {
            if (this.lv_documento_seleccionado != null)
            {
                await PopupNavigation.Instance.PushAsync(new ConsultarProformasDocPopup(), true);
            }
        }


        /// <summary>
        /// Its caller does not await it, so lv_linea is replaced when the query finishes, possibly
        /// after the lines popup is already showing.
        /// </summary>
        private async void CargarLineas(string NumeroInterno)
        {
            this.ListaLineas = await dataService.ObtenerLineas(NumeroInterno);
            this.lv_linea = new ObservableCollection<TLineas>(this.ListaLineas);
        }


        /// <summary>
        /// Clears whichever line was just selected, so line rows do not stay selected. Setting null
        /// re-enters this method through the setter, which then finds both selections null and
        /// stops.
        /// </summary>
        private void LineaSeleccionada()
        {
            if (this.lv_linea_seleccionada != null)
            {
                this.lv_linea_seleccionada = null;
            }

            if (this.lv_linea_seleccionada_recibo != null)
            {
                this.lv_linea_seleccionada_recibo = null;
            }
        }


        #region Commands

        /// <summary>
        /// Each getter returns a new RelayCommand for the handler below.
        /// </summary>
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }

        public ICommand btn_agr_proforma
        {
            get { return new RelayCommand(btn_agr_proforma_Command); }
        }

        public ICommand sbr_cmd_documentos
        {
            get { return new RelayCommand(sbr_cmd_documentos_Command); }
        }

        public ICommand btp_aplicar_doc
        {
            get { return new RelayCommand(btp_aplicar_doc_Command); }
        }

        public ICommand btp_editar_doc
        {
            get { return new RelayCommand(btp_editar_doc_Command); }
        }

        public ICommand btp_lineas_doc
        {
            get { return new RelayCommand(btp_lineas_doc_Command); }
        }

        public ICommand btp_pdf_doc
        {
            get { return new RelayCommand(btp_pdf_doc_Command); }
        }

        public ICommand btp_pdf_compartir
        {
            get { return new RelayCommand(btp_pdf_compartir_Command); }
        }

        public ICommand btp_eliminar_doc
        {
            get { return new RelayCommand(btp_eliminar_doc_Command); }
        }

        #endregion


        /// <summary>
        /// Closes the top popup and drops the selection. The PDF commands call this after closing
        /// their loading popup, so in that case it closes the document popup.
        /// </summary>
        async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            this.lv_documento_seleccionado = null;
        }


        /// <summary>
        /// Opens the invoice page in "Proforma" mode with no document, to create a new proforma;
        /// the loading popup stays up while the page is pushed.
        /// </summary>
        async void btn_agr_proforma_Command()
        {
            if (MVM._Usuario != null)
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                MainViewModel.GetInstance().Factura = new FacturaViewModel("Proforma", null);
                await App.Navigator.PushAsync(new Views.FacturaTabbedPage());
                await PopupNavigation.Instance.PopAsync(true);
            }
        }


        /// <summary>
        /// Matching is case-insensitive because both sides are lowered. For example, the search
        /// "fac" keeps a document whose NumeroInterno contains "FAC" or whose client name contains
        /// "Fac".
        /// </summary>
        private void sbr_cmd_documentos_Command()
        {
            // Before the first load has finished there is nothing to filter.
            if (this.ListaDocumentos == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(this.sbr_documentos))
            {
                this.lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
            }
            else
            {
                this.lv_documentos = new ObservableCollection<TDocumentos>(
                    this.ListaDocumentos.Where(
                    L =>
                    L.NombreCliente.ToLower().Contains(this.sbr_documentos.ToLower()) ||
                    L.NumeroInterno.ToLower().Contains(this.sbr_documentos.ToLower())));
            }
        }


        /// <summary>
        /// Closes the document popup, then opens the chosen proforma in the invoice page in
        /// "Factura" mode. The selection is cleared only after the page push, because the
        /// FacturaViewModel is built from it first.
        /// </summary>
        async void btp_aplicar_doc_Command()
        {
            if (MVM._Usuario != null)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                MainViewModel.GetInstance().Factura = new FacturaViewModel("Factura", this.lv_documento_seleccionado);
                await App.Navigator.PushAsync(new Views.FacturaTabbedPage());
                await PopupNavigation.Instance.PopAsync(true);
                this.lv_documento_seleccionado = null;
            }
        }


        /// <summary>
        /// Follows the same sequence as btp_aplicar_doc_Command, but in "Proforma" mode with the
        /// stored proforma.
        /// </summary>
        async void btp_editar_doc_Command()
        {
            if (MVM._Usuario != null)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                MainViewModel.GetInstance().Factura = new FacturaViewModel("Proforma", this.lv_documento_seleccionado);
                await App.Navigator.PushAsync(new Views.FacturaTabbedPage());
                await PopupNavigation.Instance.PopAsync(true);
                this.lv_documento_seleccionado = null;
            }
        }


        /// <summary>
        /// The document popup closes before the lines popup opens. The selection is kept, so its
        /// NumeroInterno is still available.
        /// </summary>
        async void btp_lineas_doc_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            this.CargarLineas(this.lv_documento_seleccionado.NumeroInterno);
            await PopupNavigation.Instance.PushAsync(new ConsultarProformasLineasPopup(), true);
        }


        /// <summary>
        /// Requests storage permission only when it is not yet granted, first showing the rationale
        /// alert when the platform asks for it. If the status after the request is Unknown, the
        /// method ends silently; any other denial shows an alert.
        /// </summary>
        async void btp_pdf_doc_Command()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();

                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", "Se requieren permisos de Almacenamiento.", "Aceptar");
                    }

                    status = await CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
                }

                if (status == PermissionStatus.Granted)
                {
                    await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                    // The PDF is fetched as base64 by ClaveNumerica and saved under the name
                    // ClaveNumerica + ".pdf".
                    string base64 = Utility.ConsultarProformaPDFbase64(this.lv_documento_seleccionado.ClaveNumerica);
                    await Utility.GuardarMostrarArchivo(this.lv_documento_seleccionado.ClaveNumerica + ".pdf", base64);
                    await PopupNavigation.Instance.PopAsync(true);
                    this.btp_can_Command();
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await Application.Current.MainPage.DisplayAlert("Alerta", "No puede continuar, inténtelo nuevamente.", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                // Pops one popup: the loading popup when the failure came after it was pushed,
                // otherwise the document popup.
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }    
        }


        /// <summary>
        /// Uses the same fetch as btp_pdf_doc_Command but hands the file to CompartirArchivo, and
        /// asks for no permission.
        /// </summary>
        async void btp_pdf_compartir_Command()
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                string base64 = Utility.ConsultarProformaPDFbase64(this.lv_documento_seleccionado.ClaveNumerica);
                await Utility.CompartirArchivo(this.lv_documento_seleccionado.ClaveNumerica + ".pdf", base64);
                await PopupNavigation.Instance.PopAsync(true);
                this.btp_can_Command();
            }
            catch (Exception ex)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }


        /// <summary>
        /// On confirmation, deletes through Utility.EliminarProforma using both keys and shows
        /// whatever text it returns; cancelling leaves the document popup open and the selection
        /// set. The selection is cleared before the popup closes and the list reloads.
        /// </summary>
        async void btp_eliminar_doc_Command()
        {
            if (MVM._Usuario != null)
            {
                var respuesta = await Application.Current.MainPage.DisplayAlert("Eliminar", "¿Desea eliminar el documento?", "Aceptar", "Cancelar");
                if (respuesta == true)
                {
                    string resp = await BrariTor.Helpers.Utility.EliminarProforma(this.lv_documento_seleccionado.ClaveNumerica, this.lv_documento_seleccionado.NumeroInterno);
                    await Application.Current.MainPage.DisplayAlert("Alerta", resp, "Aceptar");
                    this.lv_documento_seleccionado = null;
                    await PopupNavigation.Instance.PopAsync(true);
                    this.CargarDocumentos();
                }
            }
        }

    }
}
