/*
 * Drives a sales lookup screen: the user picks a document type, gets a searchable list of that
 * type's documents, and on selecting one opens a popup with its lines, receipt lines, or PDF
 * actions. The types offered come from the flags on the user held by the shared MainViewModel.
 * Picking a type reloads the document list from DataService, typing in the search box filters that
 * list in memory, and selecting a document branches on the type's key. The picked type
 * (pck_enviado_sel) is state that every loading and selection step reads, so a type must be picked
 * before any of them does anything.
 */
using GalaSoft.MvvmLight.Command;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Plugin.XamarinFormsSaveOpenPDFPackage;
using BrariTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace BrariTor.ViewModels
{
    public class ConsultarVentasViewModel : BaseViewModel
    {
        #region Servicios
        /// <summary>
        /// Created in the constructor and used for every document and line query; the Obtener*
        /// calls are awaited, so results arrive after the triggering setter has already returned.
        /// </summary>
        DataService dataService;
        #endregion


        #region Attributes
        //Atributos que pintan informacion                                
        //SearchBar
        string att_sbr_documentos;
        //Picker Enviados
        private List<clasePicker> att_pck_enviado;
        /// <summary>
        /// The picked document type; its Key ("Doc", "Pe", "Or" or "Re") selects the branch in
        /// CargarDocumentos, DocumentoSeleccionado and CargarLineas.
        /// </summary>
        private clasePicker att_pck_enviado_sel;
        /// <summary>
        /// Index of the picked type; ObtenerEnviado writes the backing field directly, so no change
        /// notification is raised for that reset.
        /// </summary>
        private int att_pck_enviado_sel_idx;                                  
        //ListView Documentos      
        private ObservableCollection<TDocumentos> att_lv_documentos;
        /// <summary>
        /// Full, unfiltered result of the last load; the search filter always starts from this
        /// list, so clearing the search box can restore every row.
        /// </summary>
        List<TDocumentos> ListaDocumentos;
        private TDocumentos att_lv_documento_seleccionado;
        //ListView Lineas      
        private ObservableCollection<TLineas> att_lv_linea;
        /// <summary>
        /// Last loaded lines for non-receipt types, copied into lv_linea.
        /// </summary>
        List<TLineas> ListaLineas;
        private TLineas att_lv_linea_seleccionada;
        //ListView Lineas Recibos       
        private ObservableCollection<TLineasRecibos> att_lv_linea_recibo;
        /// <summary>
        /// Last loaded receipt lines for the "Re" type, copied into lv_linea_recibo.
        /// </summary>
        List<TLineasRecibos> ListaLineasRecibos;
        private TLineasRecibos att_lv_linea_seleccionada_recibo;       
        #endregion
        #region Properties.

        public string sbr_documentos
        {
            get { return att_sbr_documentos; }
            set
            {
                // Every change to the search text, including each keystroke, refilters the
                // document list right away.
                SetValue(ref this.att_sbr_documentos, value);
                sbr_cmd_documentos_Command();
            }
        }
        public List<clasePicker> pck_enviado
        {
            get { return this.att_pck_enviado; }
            set { SetValue(ref this.att_pck_enviado, value); }
        }
        public clasePicker pck_enviado_sel
        {
            get { return this.att_pck_enviado_sel; }
            set
            {
                // Picking a type reloads the list for that type; the search text is not re-applied
                // to the fresh list.
                SetValue(ref this.att_pck_enviado_sel, value);
                CargarDocumentos();
            }
        }        
        public int pck_enviado_sel_idx
        {
            get { return this.att_pck_enviado_sel_idx; }
            set { SetValue(ref this.att_pck_enviado_sel_idx, value); }
        }
        public TDocumentos lv_documento_seleccionado
        {
            get
            {
                return this.att_lv_documento_seleccionado;
            }
            set
            {
                // Selecting a document opens the popup that matches the current type; setting
                // null, as btp_can_Command does, opens nothing.
                SetValue(ref this.att_lv_documento_seleccionado, value);
                DocumentoSeleccionado();
            }
        }
        public ObservableCollection<TDocumentos> lv_documentos
        {
            get { return this.att_lv_documentos; }
            set { SetValue(ref this.att_lv_documentos, value); }
        }
        public TLineas lv_linea_seleccionada
        {
            get
            {
                return this.att_lv_linea_seleccionada;
            }
            set
            {
                // LineaSeleccionada resets the selection to null, so lines can be tapped but never
                // stay selected; the nested set to null re-enters the setter but stops there
                // because both checks then fail.
                SetValue(ref this.att_lv_linea_seleccionada, value);
                LineaSeleccionada();
            }
        }
        public ObservableCollection<TLineas> lv_linea
        {
            get { return this.att_lv_linea; }
            set { SetValue(ref this.att_lv_linea, value); }
        }
        public TLineasRecibos lv_linea_seleccionada_recibo
        {
            get
            {
                return this.att_lv_linea_seleccionada_recibo;
            }
            set
            {
                // Shares the same reset as lv_linea_seleccionada.
                SetValue(ref this.att_lv_linea_seleccionada_recibo, value);
                LineaSeleccionada();
            }
        }
        public ObservableCollection<TLineasRecibos> lv_linea_recibo
        {
            get { return this.att_lv_linea_recibo; }
            set { SetValue(ref this.att_lv_linea_recibo, value); }
        }
        #endregion
        /// <summary>
        /// Singleton shared with the rest of the app; _Usuario is read here for permission flags
        /// and for AppUsaERP.
        /// </summary>
        private MainViewModel MVM = MainViewModel.GetInstance();
        #region ConstruCtor
        public ConsultarVentasViewModel()
        {
            //Inicializamos el servicio
            this.dataService = new DataService();
            // Nothing is picked at this point, so the CargarDocumentos call below returns without
            // loading; the list is filled once the user chooses a type.
            pck_enviado=ObtenerEnviado();
            CargarDocumentos();
        }
        #region Metodos
        /// <summary>
        /// Obtiene la lista de documento a consultar dependiendo de los permisos del Usuario.
        /// </summary>
        /// <returns></returns>
        public List<clasePicker> ObtenerEnviado()
        {
            // Entries are added in a fixed order, and only the ones the user's flags allow; a null
            // user yields an empty list, so nothing can be loaded.
            List<clasePicker> lista = new List<clasePicker>();
            if (MVM._Usuario != null)
            {
                if (MVM._Usuario.HaceVentas)
                {
                    lista.Add(new clasePicker
                    {
                        Key = "Doc",
                        Value = "Documentos de Venta",
                    });
                }
                // Both "Pe" and "Or" depend on HacePreVentas, so a user with that flag sees both
                // entries together.
                if (MVM._Usuario.HacePreVentas)
                {
                    lista.Add(new clasePicker
                    {
                        Key = "Pe",
                        Value = "Pedidos",
                    });
                }
                if (MVM._Usuario.HacePreVentas)
                {
                    lista.Add(new clasePicker
                    {
                        Key = "Or",
                        Value = "Ordenes App",
                    });
                }
                if (MVM._Usuario.HaceRecibos)
                {
                    lista.Add(new clasePicker
                    {
                        Key = "Re",
                        Value = "Recibos",
                    });
                }               
            }
            // Resets the picker index to the first entry whenever the list is rebuilt.
            att_pck_enviado_sel_idx = 0;
            return lista;
        }
        /// <summary>
        /// Loads documents for the picked type into ListaDocumentos and publishes a copy in
        /// lv_documentos; a null pick or an unknown key leaves both lists unchanged.
        /// </summary>
        async private void CargarDocumentos()
        {
            if (pck_enviado_sel != null)
            {
                switch (pck_enviado_sel.Key)
                {
                    case "Doc":
                        ListaDocumentos = await dataService.ObtenerDocumentos("", "desc", "Factura");
                        lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
                        break;
                    case "Pe":
                        // With the ERP, orders come from the order service keyed by "Pe"; without
                        // it they are read as "Proforma" documents, the same way "Doc" reads
                        // "Factura" documents.
                        if (MVM._Usuario.AppUsaERP)
                        {
                            ListaDocumentos = await dataService.ObtenerDocumentosPedidos(pck_enviado_sel.Key, "");
                            lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
                        }
                        else
                        {
                            ListaDocumentos = await dataService.ObtenerDocumentos("", "desc", "Proforma");
                            lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
                        }
                        break;
                    case "Or":
                        ListaDocumentos = await dataService.ObtenerDocumentosPedidos(pck_enviado_sel.Key, "");
                        lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
                        break;
                    case "Re":
                        ListaDocumentos = await dataService.ObtenerDocumentosRecibos("");
                        lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
                        break;
                    default:
                        //Cualquier otro caso no inicializa nada
                        break;
                }
            }
        }
        /// <summary>
        /// Needs both a document and a type; each branch that shows lines starts CargarLineas
        /// without awaiting it, so the popup opens while the lines may still be loading.
        /// </summary>
        async private void DocumentoSeleccionado()
        {
            if (lv_documento_seleccionado != null && pck_enviado_sel !=null)
            {
                switch (pck_enviado_sel.Key)
                {
                    case "Doc":                        
                        // Sales documents open an options popup, where btp_lineas_doc, btp_pdf_doc
                        // or btp_pdf_compartir take over.
                        await PopupNavigation.Instance.PushAsync(new ConsultarVentasDocPopup(), true);
                        break;
                    case "Pe":
                        CargarLineas(lv_documento_seleccionado.NumeroInterno);
                        await PopupNavigation.Instance.PushAsync(new ConsultarVentasLineasPopup(), true);
                        break;
                    case "Or":
                        CargarLineas(lv_documento_seleccionado.NumeroInterno);
                        await PopupNavigation.Instance.PushAsync(new ConsultarVentasLineasPopup(), true);
                        break;
                    case "Re":
                        CargarLineas(lv_documento_seleccionado.NumeroInterno);
                        await PopupNavigation.Instance.PushAsync(new ConsultarVentasLineasRecibosPopup(), true);
                        break;
                    default:                        
                        break;
                }
            }
        }
        /// <summary>
        /// Fetches the lines of one document by its internal number, using the same type and ERP
        /// branching as CargarDocumentos; receipts fill lv_linea_recibo, and every other type fills
        /// lv_linea.
        /// </summary>
        async private void CargarLineas(string NumeroInterno)
        {
            if (pck_enviado_sel != null)
            {
                switch (pck_enviado_sel.Key)
                {
                    case "Doc":
                        ListaLineas = await dataService.ObtenerLineas(NumeroInterno);
                        lv_linea = new ObservableCollection<TLineas>(ListaLineas);
                        break;
                    case "Pe":
                        // Without the ERP these rows are Proforma documents, whose lines are in
                        // the document lines.
                        ListaLineas = MVM._Usuario.AppUsaERP ? await dataService.ObtenerLineasDocumentosPedidos(NumeroInterno)
                            : await dataService.ObtenerLineas(NumeroInterno);
                        lv_linea = new ObservableCollection<TLineas>(ListaLineas);
                        break;
                    case "Or":
                        ListaLineas = await dataService.ObtenerLineasDocumentosPedidos(NumeroInterno);
                        lv_linea = new ObservableCollection<TLineas>(ListaLineas);
                        break;
                    case "Re":
                        ListaLineasRecibos = await dataService.ObtenerLineasRecibos(NumeroInterno);
                        lv_linea_recibo = new ObservableCollection<TLineasRecibos>(ListaLineasRecibos);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Called from both line setters; clearing one selection also clears the other if it is
        /// set.
        /// </summary>
        private void LineaSeleccionada()
        {
            if (lv_linea_seleccionada != null)
            {
                lv_linea_seleccionada = null;
            }
            if (lv_linea_seleccionada_recibo != null)
            {
                lv_linea_seleccionada_recibo = null;
            }
        }
        #endregion
        #endregion

        #region ICommand         
        public ICommand btp_can
        {
            get
            {
                // A new RelayCommand is built on every read of the property; each one simply calls
                // the matching method below.
                return new RelayCommand(btp_can_Command);
            }
        }
        //Documentos
        public ICommand sbr_cmd_documentos
        {
            get
            {
                return new RelayCommand(sbr_cmd_documentos_Command);
            }
        }        
        public ICommand btp_lineas_doc
        {
            get
            {
                return new RelayCommand(btp_lineas_doc_Command);
            }
        }
        public ICommand btp_pdf_doc
        {
            get
            {
                return new RelayCommand(btp_pdf_doc_Command);
            }
        }
        public ICommand btp_pdf_compartir
        {
            get
            {
                return new RelayCommand(btp_pdf_compartir_Command);
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Closes the topmost popup and then clears the selected document; the null set goes
        /// through DocumentoSeleccionado, which does nothing for null.
        /// </summary>
        async private void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
            lv_documento_seleccionado = null;
        }
        private void sbr_cmd_documentos_Command()
        {
            // Before a document type is picked and loaded there is nothing to filter.
            if (ListaDocumentos == null)
            {
                return;
            }
            // An empty search restores a full copy of the list loaded last.
            if (string.IsNullOrEmpty(sbr_documentos))
            {
                lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos);
            }
            else
            {
                // Case-insensitive match against either the client name or the internal number;
                // for example "fa" keeps a row whose NumeroInterno is "FA-100" or whose client
                // name contains "Farmacia".
                lv_documentos = new ObservableCollection<TDocumentos>(ListaDocumentos.Where(l => l.NombreCliente.ToLower().Contains(sbr_documentos.ToLower()) || l.NumeroInterno.ToLower().Contains(sbr_documentos.ToLower())));
            }
        }
        
        /// <summary>
        /// Reached from the "Doc" options popup: it closes that popup, starts loading the
        /// document's lines, and opens the lines popup.
        /// </summary>
        async private void btp_lineas_doc_Command()
        {
            await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
            CargarLineas(lv_documento_seleccionado.NumeroInterno);
            await PopupNavigation.Instance.PushAsync(new ConsultarVentasLineasPopup(), true);
        }
        /// <summary>
        /// Saves the selected document's PDF and opens it; storage permission is checked first and
        /// requested only when it is not already granted.
        /// </summary>
        async private void btp_pdf_doc_Command()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync<Plugin.Permissions.StoragePermission>();
                if (status != PermissionStatus.Granted)
                {
                    // The explanation alert is shown only when the platform says a rationale is
                    // due, and the request follows either way.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", "Se requieren permisos de Almacenamiento.", "Aceptar");
                    }

                    status = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.StoragePermission>();
                }

                // On success the loading popup is closed and btp_can_Command then closes the
                // options popup beneath it and clears the selection.
                if (status == PermissionStatus.Granted)
                {
                    await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                    string base64 = Utility.ConsultarPDFbase64(lv_documento_seleccionado.ClaveNumerica);
                    await Utility.GuardarMostrarArchivo(lv_documento_seleccionado.ClaveNumerica + ".pdf", base64);
                    await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
                    btp_can_Command();
                }
                else if (status != PermissionStatus.Unknown)
                {
                    // Shown for a denied or restricted permission; an Unknown status returns
                    // silently.
                    await Application.Current.MainPage.DisplayAlert("Alerta", "No puede continuar, inténtelo nuevamente.", "Aceptar");

                }
                
            }
            catch (Exception ex)
            {
                // Any failure pops the top popup and shows the exception message; if the failure
                // happens before the loading popup opens, the popup that gets closed is the
                // options popup.
                await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }
        /// <summary>
        /// Same flow as btp_pdf_doc, but it shares the file through Utility.CompartirArchivo, uses
        /// the document's ClaveNumerica plus ".pdf" as the file name, and does no permission check.
        /// </summary>
        async private void btp_pdf_compartir_Command()
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                string base64 = Utility.ConsultarPDFbase64(lv_documento_seleccionado.ClaveNumerica);
                await Utility.CompartirArchivo(lv_documento_seleccionado.ClaveNumerica + ".pdf", base64);
                await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
                // Closes the options popup and clears the selection once the loading popup has
                // been popped.
                btp_can_Command();

            }
            catch (Exception ex)
            {
                await PopupNavigation.Instance.PopAsync(true); //Cerramos el PopUp
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }
        #endregion
    }
}
