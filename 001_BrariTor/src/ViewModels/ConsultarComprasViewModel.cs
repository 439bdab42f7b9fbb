/*
 * Lists purchase documents for the logged-in user over a date range, filters them locally, and
 * lets the user inspect, edit and attach files to one document. The constructor sets both dates to
 * today and, when MainViewModel holds a user, loads documents and picker lists. Actualizar fetches
 * from the IWS service into a full list plus a bound ObservableCollection, and the search text
 * narrows only the bound copy. Selecting a document opens a popup whose commands all read
 * lv_documento_seleccionado, so it must be set before any of them run. Editing preselects pickers
 * from the document, and saving sends the chosen Keys as one '•'-separated string and copies them
 * back onto the shown row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using GalaSoft.MvvmLight.Command;

using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views;
using BrariTor.Views.Popup;

using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using Rg.Plugins.Popup.Services;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    public class ConsultarComprasViewModel : BaseViewModel
    {
        #region Services

        DataService dataService;

        #endregion

        #region Atributos

        /// <summary>
        /// Bound to the refresh control's enabled state; Actualizar turns it off for the length of
        /// each fetch.
        /// </summary>
        private bool att_ena_actualizar;

        private string att_dpk_inicio;
        private string att_dpk_fin;
        private string att_sbr_documentos;

        /// <summary>
        /// Full result of the last header search. The search bar filters from this list, so
        /// clearing the text restores every row without another service call.
        /// </summary>
        private List<TDocCompras> ListaDocumentos;
        private TDocCompras att_lv_documento_seleccionado;
        /// <summary>
        /// Bound list of documents. It holds either all of ListaDocumentos or the subset matching
        /// sbr_documentos, and a new collection is built on each change.
        /// </summary>
        private ObservableCollection<TDocCompras> att_lv_documentos;

        /// <summary>
        /// Lines of the selected document as last fetched by Actualizar("det"); lv_linea is built
        /// from it.
        /// </summary>
        private List<TLineasCompras> ListaLineas;
        private TLineasCompras att_lv_linea_seleccionada;
        private ObservableCollection<TLineasCompras> att_lv_linea;

        /// <summary>
        /// Each picker has three members: the item list, the selected item and the selected index.
        /// btp_editar_info_Command writes only the index, and btp_actualizar_compra_Command reads
        /// only the selected item.
        /// </summary>
        private List<clasePicker> att_pck_tipo_compra;
        private clasePicker att_pck_tipo_compra_sel;
        /// <summary>
        /// A value of -1 means no selection; it is reset to -1 before each preselection search.
        /// </summary>
        private int att_pck_tipo_compra_sel_idx;

        private List<clasePicker> att_pck_actividad;
        private clasePicker att_pck_actividad_sel;
        private int att_pck_actividad_sel_idx;

        private List<clasePicker> att_pck_verificado;
        private clasePicker att_pck_verificado_sel;
        private int att_pck_verificado_sel_idx;

        private List<clasePicker> att_pck_sucursal;
        private clasePicker att_pck_sucursal_sel;
        private int att_pck_sucursal_sel_idx;

        private List<clasePicker> att_pck_tipo_compra_actividad;
        private clasePicker att_pck_tipo_compra_actividad_sel;
        private int att_pck_tipo_compra_actividad_sel_idx;

        #endregion

        #region Propiedades

        public bool ena_actualizar
        {
            get => att_ena_actualizar;
            set => SetValue(ref att_ena_actualizar, value);
        }

        // The date picker writes the date in the phone's culture; it is kept as "yyyy/MM/dd".
        public string dpk_inicio
        {
            get => att_dpk_inicio;
            set => SetValue(ref att_dpk_inicio, DateTime.Parse(value).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        }
        public string dpk_fin
        {
            get => att_dpk_fin;
            set => SetValue(ref att_dpk_fin, DateTime.Parse(value).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
        }
        public string sbr_documentos
        {
            get => att_sbr_documentos;
            set {
                SetValue(ref att_sbr_documentos, value);
                // Setting the text runs the filter at once, so the list narrows on each keystroke
                // without the separate search command.
                sbr_cmd_documentos_Command();
            }
        }

        public TDocCompras lv_documento_seleccionado
        {
            get => att_lv_documento_seleccionado;
            set {
                SetValue(ref att_lv_documento_seleccionado, value);
                // Each new selection opens the document action popup. Clearing it to null only
                // stores the value, because DocumentoSeleccionado ignores null.
                DocumentoSeleccionado();
            }
        }

        public ObservableCollection<TDocCompras> lv_documentos
        {
            get => att_lv_documentos;
            set => SetValue(ref att_lv_documentos, value);
        }

        public TLineasCompras lv_linea_seleccionada
        {
            get => att_lv_linea_seleccionada;
            set {
                SetValue(ref att_lv_linea_seleccionada, value);
                LineaSeleccionada();
            }
        }

        public ObservableCollection<TLineasCompras> lv_linea
        {
            get => att_lv_linea;
            set => SetValue(ref att_lv_linea, value);
        }

        public List<clasePicker> pck_tipo_compra
        {
            get => att_pck_tipo_compra;
            set => SetValue(ref att_pck_tipo_compra, value);
        }
        public clasePicker pck_tipo_compra_sel
        {
            get => att_pck_tipo_compra_sel;
            set => SetValue(ref att_pck_tipo_compra_sel, value);
        }
        public int pck_tipo_compra_sel_idx
        {
            get => att_pck_tipo_compra_sel_idx;
            set => SetValue(ref att_pck_tipo_compra_sel_idx, value);
        }
        public List<clasePicker> pck_actividad
        {
            get => att_pck_actividad;
            set => SetValue(ref att_pck_actividad, value);
        }
        public clasePicker pck_actividad_sel
        {
            get => att_pck_actividad_sel;
            set => SetValue(ref att_pck_actividad_sel, value);
        }
        public int pck_actividad_sel_idx
        {
            get => att_pck_actividad_sel_idx;
            set => SetValue(ref att_pck_actividad_sel_idx, value);
        }
        public List<clasePicker> pck_verificado
        {
            get => att_pck_verificado;
            set => SetValue(ref att_pck_verificado, value);
        }

        public clasePicker pck_verificado_sel
        {
            get => att_pck_verificado_sel;
            set => SetValue(ref att_pck_verificado_sel, value);
        }
        public int pck_verificado_sel_idx
        {
            get => att_pck_verificado_sel_idx;
            set => SetValue(ref att_pck_verificado_sel_idx, value);
        }
        public List<clasePicker> pck_sucursal
        {
            get => att_pck_sucursal;
            set => SetValue(ref att_pck_sucursal, value);
        }
        public clasePicker pck_sucursal_sel
        {
            get => att_pck_sucursal_sel;
            set => SetValue(ref att_pck_sucursal_sel, value);
        }
        public int pck_sucursal_sel_idx
        {
            get => att_pck_sucursal_sel_idx;
            set => SetValue(ref att_pck_sucursal_sel_idx, value);
        }

        public List<clasePicker> pck_tipo_compra_actividad
        {
            get => att_pck_tipo_compra_actividad;
            set => SetValue(ref att_pck_tipo_compra_actividad, value);
        }
        public clasePicker pck_tipo_compra_actividad_sel
        {
            get => att_pck_tipo_compra_actividad_sel;
            set => SetValue(ref att_pck_tipo_compra_actividad_sel, value);
        }
        public int pck_tipo_compra_actividad_sel_idx
        {
            get => att_pck_tipo_compra_actividad_sel_idx;
            set => SetValue(ref att_pck_tipo_compra_actividad_sel_idx, value);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Shared singleton holding the session user (_Usuario). The credentials passed to every
        /// service call are read from it at call time.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();

        public ConsultarComprasViewModel()
        {
            this.dataService = new DataService();
            // Both dates start as today, so the first automatic load covers a single day; the
            // setters rewrite them into the invariant "yyyy/MM/dd" form.
            dpk_inicio = DateTime.Now.ToString("yyyy/MM/dd");
            dpk_fin = DateTime.Now.ToString("yyyy/MM/dd");

            // Without a user no documents or picker lists are loaded, so ListaDocumentos and every
            // picker list stay null.
            if (MVM._Usuario != null)
            {
                CargarDocumentos();
                CargarPicker();
            }
        }

        /// <summary>
        /// Swaps the popup on top for the loading popup, runs the header fetch, then removes the
        /// loading popup.
        /// </summary>
        private async void CargarDocumentos()
        {
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            await Actualizar("enc");
            await PopupNavigation.Instance.PopAsync(true);

        }

        /// <summary>
        /// Fetches one of two tables for the current user: "enc" loads document headers for the
        /// dpk_inicio to dpk_fin range, and "det" loads the lines of the selected document by its
        /// Clave. Any other value only toggles ena_actualizar. Errors and missing connectivity are
        /// shown as alerts and are not propagated.
        /// </summary>
        private async Task Actualizar(string tabla)
        {
            // Disables the refresh control while a load is running. The last line turns it back
            // on after both success and failure, because the catch does not rethrow.
            ena_actualizar = false;
            try
            {
                if (await Utility.CheckConnection())
                {
                    DataSet ds = new DataSet();
                    IWS servicio = DependencyService.Get<IWS>();

                    if (tabla.Equals("enc"))
                    {
                        // The dates go in the "yyyy/MM/dd" form that the setters produced; the two
                        // trailing empty strings are passed through as they are.
                        ds = servicio.BuscarListaDocsCompras(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor, dpk_inicio, dpk_fin, "", "");

                        // A range with no documents leaves both lists empty, so the filter does not
                        // bring back the previous range.
                        ListaDocumentos = Utility.ToList<TDocCompras>(ds.Tables[0]);
                        // A new collection replaces the bound one, so earlier search text is no
                        // longer applied to the shown rows.
                        lv_documentos = new ObservableCollection<TDocCompras>(ListaDocumentos);
                    }

                    if (tabla.Equals("det"))
                    {
                        // Needs a selected document. If none is set, reading Clave throws, and the
                        // catch shows the message.
                        ds = servicio.BuscarListaDocsComprasDetalle(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor, lv_documento_seleccionado.Clave);

                        // A document with no lines shows an empty list, not the previous
                        // document's lines.
                        ListaLineas = Utility.ToList<TLineasCompras>(ds.Tables[0]);
                        lv_linea = new ObservableCollection<TLineasCompras>(ListaLineas);
                    }
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception err)
            {
                await Application.Current.MainPage.DisplayAlert("Error", err.Message.ToString(), "Aceptar");
            }

            ena_actualizar = true;
        }

        /// <summary>
        /// Opens the action popup for the chosen document; its buttons call the commands below,
        /// which all act on this selection.
        /// </summary>
        private async void DocumentoSeleccionado()
        {
            if (lv_documento_seleccionado != null)
            {
                await PopupNavigation.Instance.PushAsync(new ConsultarComprasDocPopup(), true);
            }
        }

        /// <summary>
        /// Loads the selected document's lines through Actualizar("det"), replacing lv_linea.
        /// </summary>
        private async void CargarLineas()
        {
            await Actualizar("det");
        }

        private void LineaSeleccionada()
        {
            if (lv_linea_seleccionada != null)
            {
                // Setting null passes through the setter again, and the null check here stops that
                // second pass, so a tapped line never stays stored as selected.
                lv_linea_seleccionada = null;
            }
        }

        /// <summary>
        /// Fills the five pickers. Purchase types and branches come from the service, activities
        /// come from the user record, and the verified and activity-type options are fixed. With no
        /// connection all lists stay unset and an alert is shown.
        /// </summary>
        private async void CargarPicker()
        {
            if (await Utility.CheckConnection())
            {
                pck_tipo_compra = await ObtenerTipoCompras();
                pck_actividad = ObtenerActividades();
                pck_verificado = ObtenerVerificado();
                pck_sucursal = await ObtenerSucursales();
                pck_tipo_compra_actividad= ObtenerTipoCompraActividad();
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
            }
        }

        /// <summary>
        /// Returns one entry per row of the service's TipoCompra column. The list is empty when the
        /// table has no rows, or when the call fails after the error is shown.
        /// </summary>
        public async Task<List<clasePicker>> ObtenerTipoCompras()
        {
            List<clasePicker> lista = new List<clasePicker>();
            try
            {
                DataSet ds = new DataSet();
                ds = DependencyService.Get<IWS>().BuscarListaTipoCompras(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Key and Value are both the purchase-type text. The edit matches on Key,
                        // and saving also sends Key.
                        lista.Add(new clasePicker() { Key = row["TipoCompra"].ToString(), Value = row["TipoCompra"].ToString() });
                    }
                }
            }
            catch (Exception err)
            {
                await Application.Current.MainPage.DisplayAlert("Error", err.Message.ToString(), "Aceptar");
            }

            return lista;
        }

        /// <summary>
        /// Adds an entry for each of the user's four activity slots whose code is not empty, in
        /// slot order. Example: with codes only in slots 1 and 3, the list has two entries at
        /// indices 0 and 1, and the edit finds the document's CodigoActividad by Key among them.
        /// </summary>
        public List<clasePicker> ObtenerActividades()
        {
            List<clasePicker> lista = new List<clasePicker>();
            if (!string.IsNullOrEmpty(MVM._Usuario.CodigoActividad1))
            {
                lista.Add(new clasePicker() { Key = MVM._Usuario.CodigoActividad1, Value = MVM._Usuario.DescripcionActividad1 });
            }
            if (!string.IsNullOrEmpty(MVM._Usuario.CodigoActividad2))
            {
                lista.Add(new clasePicker() { Key = MVM._Usuario.CodigoActividad2, Value = MVM._Usuario.DescripcionActividad2 });
            }
            if (!string.IsNullOrEmpty(MVM._Usuario.CodigoActividad3))
            {
                lista.Add(new clasePicker() { Key = MVM._Usuario.CodigoActividad3, Value = MVM._Usuario.DescripcionActividad3 });
            }
            if (!string.IsNullOrEmpty(MVM._Usuario.CodigoActividad4))
            {
                lista.Add(new clasePicker() { Key = MVM._Usuario.CodigoActividad4, Value = MVM._Usuario.DescripcionActividad4 });
            }
            return lista;
        }

        public List<clasePicker> ObtenerVerificado()
        {
            // Key and Value are the same. The edit matches the stored flag against Value without
            // regard to case, and saving sends Key.
            return new List<clasePicker>{
                new clasePicker { Key = "Si", Value = "Si" },
                new clasePicker { Key = "No", Value = "No" },
            };
        }

        /// <summary>
        /// Same shape as ObtenerTipoCompras, but reads the Sucursal column of
        /// BuscarListaSucursales.
        /// </summary>
        public async Task<List<clasePicker>> ObtenerSucursales()
        {
            List<clasePicker> lista = new List<clasePicker>();
            try
            {
                DataSet ds = new DataSet();
                ds = DependencyService.Get<IWS>().BuscarListaSucursales(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Branch Key and Value are identical, so matching on Value in the edit and
                        // saving Key use the same text.
                        lista.Add(new clasePicker() { Key = row["Sucursal"].ToString(), Value = row["Sucursal"].ToString() });
                    }
                }
            }
            catch (Exception err)
            {
                await Application.Current.MainPage.DisplayAlert("Error", err.Message.ToString(), "Aceptar");
            }

            return lista;
        }

        public List<clasePicker> ObtenerTipoCompraActividad()
        {
            // Key is upper case and Value is title case. The edit preselects by Value without
            // regard to case, so the Key that saving sends ("BIEN", "SERVICIO") is found again.
            return new List<clasePicker>{
                new clasePicker { Key = "BIEN", Value = "Bien" },
                new clasePicker { Key = "SERVICIO", Value = "Servicio" },
            };
        }

        #endregion

        #region Eventos
        /// <summary>
        /// Command properties bound by the views. Each read builds a new RelayCommand around the
        /// matching handler below.
        /// </summary>
        public ICommand btp_can
        {
            get
            {
                return new RelayCommand(btp_can_Command);
            }
        }

        public ICommand btp_can_2
        {
            get
            {
                return new RelayCommand(btp_can_2_Command);
            }
        }
        public ICommand btn_agr_compra_manual
        {
            get
            {
                return new RelayCommand(btn_agr_compra_manual_Command);
            }
        }

        public ICommand btn_buscar
        {
            get
            {
                return new RelayCommand(btn_buscar_Command);
            }
        }

        public ICommand sbr_cmd_documentos
        {
            get
            {
                return new RelayCommand(sbr_cmd_documentos_Command);
            }
        }

        public ICommand btp_editar_info
        {
            get
            {
                return new RelayCommand(btp_editar_info_Command);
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

        public ICommand btp_cargar_jpg_pdf
        {
            get
            {
                return new RelayCommand(btp_cargar_jpg_pdf_Command);
            }
        }

        public ICommand btp_tomar_jpg
        {
            get
            {
                return new RelayCommand(btp_tomar_jpg_Command);
            }
        }

        public ICommand btp_cargar_jpg
        {
            get
            {
                return new RelayCommand(btp_cargar_jpg_Command);
            }
        }

        public ICommand btp_cargar_pdf
        {
            get
            {
                return new RelayCommand(btp_cargar_pdf_Command);
            }
        }

        public ICommand btp_actualizar_compra
        {
            get
            {
                return new RelayCommand(btp_actualizar_compra_Command);
            }
        }

        #endregion
        /// <summary>
        /// Closes the top popup and clears the selected document; DocumentoSeleccionado does
        /// nothing for null, so no popup reopens.
        /// </summary>
        private async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            lv_documento_seleccionado = null;
        }

        /// <summary>
        /// Closes the top popup but keeps the selected document, so later commands still act on it.
        /// </summary>
        private async void btp_can_2_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Opens the invoice editor in purchase mode with no existing document. It stores a new
        /// FacturaViewModel("Compra", null) on the shared MainViewModel before pushing
        /// FacturaTabbedPage, while the loading popup covers the navigation.
        /// </summary>
        private async void btn_agr_compra_manual_Command()
        {
            if (MVM._Usuario != null)
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                MainViewModel.GetInstance().Factura = new FacturaViewModel("Compra", null);
                await App.Navigator.PushAsync(new FacturaTabbedPage());
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Reruns the header query for the current date range. The search text is not reapplied to
        /// the new results.
        /// </summary>
        private async void btn_buscar_Command()
        {
            if (MVM._Usuario != null)
            {
                // Clearing the bound list first means the old rows are not shown while the search
                // runs.
                lv_documentos = null;
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                await Actualizar("enc");
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Filters ListaDocumentos by a substring match on NombreEmisor or Clave, ignoring case.
        /// Example: the text "sa" keeps a document whose NombreEmisor is "Casa Norte" and one whose
        /// Clave contains "SA"; an empty text restores the full list.
        /// </summary>
        private void sbr_cmd_documentos_Command()
        {
            // Before the first load there is nothing to filter.
            if (ListaDocumentos == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(sbr_documentos))
            {
                lv_documentos = new ObservableCollection<TDocCompras>(ListaDocumentos);
            }
            else
            {
                lv_documentos = new ObservableCollection<TDocCompras>(
                    ListaDocumentos.Where(
                    l => l.NombreEmisor.ToLower().Contains(sbr_documentos.ToLower())
                    ||
                    l.Clave.ToLower().Contains(sbr_documentos.ToLower())));
            }
        }

        /// <summary>
        /// Preselects the edit pickers from the selected document and opens the edit popup.
        /// Matching differs per picker: purchase type and activity compare Key exactly, branch
        /// compares Value exactly, and verified and activity type compare Value ignoring case.
        /// Example: TipoCompraActividad "SERVICIO" matches Value "Servicio" and selects index 1.
        /// </summary>
        private async void btp_editar_info_Command()
        {
            if (MVM._Usuario != null)
            {
                // Each loop preselects the picker entry that matches the document. When nothing
                // matches, the picker is left with no selection. Without a connection the lists
                // were not loaded and stay empty.
                pck_tipo_compra_sel_idx = -1;
                for (int i = 0; i < (pck_tipo_compra?.Count() ?? 0); i++)
                {
                    if (pck_tipo_compra[i].Key == lv_documento_seleccionado.TipoCompra)
                    {
                        pck_tipo_compra_sel_idx = i;
                        break;
                    }
                }

                pck_actividad_sel_idx = -1;
                for (int i = 0; i < (pck_actividad?.Count() ?? 0); i++)
                {
                    if (pck_actividad[i].Key == lv_documento_seleccionado.CodigoActividad)
                    {
                        pck_actividad_sel_idx = i;
                        break;
                    }
                }

                pck_verificado_sel_idx = -1;
                for (int i = 0; i < (pck_verificado?.Count() ?? 0); i++)
                {
                    if (string.Equals(pck_verificado[i].Value, lv_documento_seleccionado.CompraVerificada, StringComparison.OrdinalIgnoreCase))
                    {
                        pck_verificado_sel_idx = i;
                        break;
                    }
                }

                pck_sucursal_sel_idx = -1;
                for (int i = 0; i < (pck_sucursal?.Count() ?? 0); i++)
                {
                    if (pck_sucursal[i].Value == lv_documento_seleccionado.Sucursal)
                    {
                        pck_sucursal_sel_idx = i;
                        break;
                    }
                }

                pck_tipo_compra_actividad_sel_idx = -1;
                for (int i = 0; i < (pck_tipo_compra_actividad?.Count() ?? 0); i++)
                {
                    if (string.Equals(pck_tipo_compra_actividad[i].Value, lv_documento_seleccionado.TipoCompraActividad, StringComparison.OrdinalIgnoreCase))
                    {
                        pck_tipo_compra_actividad_sel_idx = i;
                        break;
                    }
                }
            }
            // The popup opens even with no user; the indices then keep their previous values.
            await PopupNavigation.Instance.PushAsync(new ConsultarComprasEditarPopup(), true);
        }

        /// <summary>
        /// Replaces the document popup with the loading popup, starts the line fetch for the
        /// selected document, then shows the lines popup.
        /// </summary>
        private async void btp_lineas_doc_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            CargarLineas();
            await PopupNavigation.Instance.PopAsync(true);
            await PopupNavigation.Instance.PushAsync(new ConsultarComprasLineasPopup(), true);
        }

        /// <summary>
        /// Downloads the selected document's PDF, then saves and opens it on the device. Storage
        /// permission is checked first, and the rationale alert is shown before the request when
        /// the platform asks for one. A status of Unknown ends without a message.
        /// </summary>
        private async void btp_pdf_doc_Command()
        {
            try
            {
                PermissionStatus status = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();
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

                    string resp = Utility.ConsultarCompraPDFbase64(lv_documento_seleccionado.Clave);
                    // The service reply is split on '•'. The first part is appended to Clave to
                    // form the file name and the second is the file content in base64, or, when
                    // the reply contains "Error", the message to show.
                    string[] rslt = resp.Split('•');

                    if (!resp.Contains("Error"))
                    {
                        await Utility.GuardarMostrarArchivo(lv_documento_seleccionado.Clave + rslt[0].ToString(), rslt[1].ToString());
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", rslt[1].ToString(), "Aceptar");
                    }

                    await PopupNavigation.Instance.PopAsync(true);
                    // After the file step this also closes the document popup and clears the
                    // selection.
                    btp_can_Command();
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await Application.Current.MainPage.DisplayAlert("Alerta", "No puede continuar, inténtelo nuevamente.", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        /// <summary>
        /// Same download and split as btp_pdf_doc_Command, but passes the result to
        /// Utility.CompartirArchivo and asks for no permission first.
        /// </summary>
        private async void btp_pdf_compartir_Command()
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
                
                string[] rslt = Utility.ConsultarCompraPDFbase64(lv_documento_seleccionado.Clave).Split('•');
                await Utility.CompartirArchivo(lv_documento_seleccionado.Clave + rslt[0].ToString(), rslt[1].ToString());
                
                await PopupNavigation.Instance.PopAsync(true);
                btp_can_Command();
            }
            catch (Exception ex)
            {
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        /// <summary>
        /// Opens the attachment popup; the upload commands that follow all attach to the selected
        /// document.
        /// </summary>
        private async void btp_cargar_jpg_pdf_Command()
        {
            await PopupNavigation.Instance.PushAsync(new ConsultarComprasCargarDoc64Popup(), true);
        }

        /// <summary>
        /// Captures a photo with the camera and uploads it to the selected document. When the
        /// capture returns no photo, nothing is sent and no alert appears. Any service reply or
        /// exception message is shown after the loading popup closes.
        /// </summary>
        private async void btp_tomar_jpg_Command()
        {
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            string respuesta = "";
            try
            {
                if (await Utility.CheckConnection())
                {
                    var photo = await MediaPicker.CapturePhotoAsync();

                    if (photo != null)
                    {
                        System.IO.Stream stream = await photo.OpenReadAsync();

                        // The whole stream is read into one buffer sized from stream.Length, and
                        // the buffer is sent as a single base64 string. Read may return fewer bytes
                        // than asked for, so it is called until the buffer is full.
                        byte[] by = new byte[stream.Length];
                        for (int leido = 0, n = 1; leido < by.Length && n > 0; leido += n) n = stream.Read(by, leido, by.Length - leido);
                        stream.Dispose();
                        string b64 = Convert.ToBase64String(by);

                        IWS servicio = DependencyService.Get<IWS>();
                        // The payload is the format tag, a '•' and the base64 bytes. This upload
                        // authenticates with ClaveAcceso, unlike the queries, which use the
                        // password.
                        respuesta = servicio.CargarCompraPDFbase64(MVM._Usuario.CedulaEmisor, MVM._Usuario.ClaveAcceso, lv_documento_seleccionado.Clave, "jpg•" + b64);
                    }

                    await PopupNavigation.Instance.PopAsync(true);
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception err)
            {
                await PopupNavigation.Instance.PopAsync(true);
                respuesta = err.Message;
            }

            if (!string.IsNullOrEmpty(respuesta))
            {
                await Application.Current.MainPage.DisplayAlert("Alerta", respuesta, "Aceptar");
            }
        }

        /// <summary>
        /// Picks an existing photo from the gallery, asking the media plugin for a small size, and
        /// uploads it as "jpg". Any failure, including a pick that returns no file, only closes the
        /// loading popup and shows no message.
        /// </summary>
        private async void btp_cargar_jpg_Command()
        {
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            try
            {
                if (await Utility.CheckConnection())
                {
                    PickMediaOptions pmo = new PickMediaOptions
                    {
                        PhotoSize = PhotoSize.Small
                    };

                    System.IO.Stream stream = (await CrossMedia.Current.PickPhotoAsync(pmo)).GetStream();

                    byte[] by = new byte[stream.Length];
                    for (int leido = 0, n = 1; leido < by.Length && n > 0; leido += n) n = stream.Read(by, leido, by.Length - leido);
                    stream.Dispose();
                    string b64 = Convert.ToBase64String(by);

                    IWS servicio = DependencyService.Get<IWS>();
                    string respuesta = servicio.CargarCompraPDFbase64(MVM._Usuario.CedulaEmisor, MVM._Usuario.ClaveAcceso, lv_documento_seleccionado.Clave, "jpg•" + b64);

                    await PopupNavigation.Instance.PopAsync(true);
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", respuesta, "Aceptar");
                    }
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Lets the user pick a PDF file and uploads it with the "pdf" tag. A cancelled pick sends
        /// nothing and shows nothing.
        /// </summary>
        private async void btp_cargar_pdf_Command()
        {
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            try
            {
                if (await Utility.CheckConnection())
                {
                    // Each platform filters by its own kind of identifier: a UTI on iOS, a MIME
                    // type on Android, and an extension on UWP and macOS. Tizen accepts any file.
                    FilePickerFileType customFileType = new FilePickerFileType(
                        new Dictionary<DevicePlatform, IEnumerable<string>>
                        {
                            { DevicePlatform.iOS, new[] { "com.adobe.pdf" } },
                            { DevicePlatform.Android, new[] { "application/pdf" } },
                            { DevicePlatform.UWP, new[] { ".pdf" } },
                            { DevicePlatform.Tizen, new[] { "*/*" } },
                            { DevicePlatform.macOS, new[] { "pdf" } },
                        });

                    FileResult photo = await FilePicker.PickAsync(new PickOptions { FileTypes = customFileType, PickerTitle = "Selecciona el documento" });

                    string respuesta = "";
                    if (photo != null)
                    {
                        System.IO.Stream stream = await photo.OpenReadAsync();

                        byte[] by = new byte[stream.Length];
                        for (int leido = 0, n = 1; leido < by.Length && n > 0; leido += n) n = stream.Read(by, leido, by.Length - leido);
                        stream.Dispose();
                        string b64 = Convert.ToBase64String(by);

                        IWS servicio = DependencyService.Get<IWS>();
                        respuesta = servicio.CargarCompraPDFbase64(MVM._Usuario.CedulaEmisor, MVM._Usuario.ClaveAcceso, lv_documento_seleccionado.Clave, "pdf•" + b64);
                    }

                    await PopupNavigation.Instance.PopAsync(true);
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        await Application.Current.MainPage.DisplayAlert("Alerta", respuesta, "Aceptar");
                    }
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

        /// <summary>
        /// Saves the edited classification of the selected document. Unselected pickers add empty
        /// strings, so the server always gets every field in fixed order: Clave, purchase type,
        /// activity code, verified flag, branch and activity type.
        /// </summary>
        private async void btp_actualizar_compra_Command()
        {
            await PopupNavigation.Instance.PushAsync(new ActualizandoPopup(), true);
            string respuesta = "";
            try
            {
                string Clave = lv_documento_seleccionado.Clave;

                string TipoCompra = "";
                string CodigoActividad = "";
                string CompraVerificada = "";
                string Sucursal = "";
                string TipoCompraActividad = "";

                if (pck_tipo_compra_sel != null)
                {
                    TipoCompra = pck_tipo_compra_sel.Key.ToString();
                }
                if (pck_actividad_sel != null)
                {
                    CodigoActividad = pck_actividad_sel.Key.ToString();
                }
                if (pck_verificado_sel != null)
                {
                    CompraVerificada = pck_verificado_sel.Key.ToString();
                }
                if (pck_sucursal_sel != null)
                {
                    Sucursal = pck_sucursal_sel.Key.ToString();
                }
                if (pck_tipo_compra_actividad_sel != null)
                {
                    TipoCompraActividad = pck_tipo_compra_actividad_sel.Key.ToString();
                }

                // Example: Clave "K1", type "T", verified "Si" and activity type "BIEN", with no
                // activity or branch chosen, gives "K1•T••Si••BIEN".
                string documento = Clave + "•" + TipoCompra + "•" + CodigoActividad + "•" + CompraVerificada + "•" + Sucursal + "•" + TipoCompraActividad;

                if (await Utility.CheckConnection())
                {
                    IWS servicio = DependencyService.Get<IWS>();
                    respuesta = servicio.ActualizarDocsCompras(MVM._Usuario.Usuario, MVM._Usuario.Contrasena, MVM._Usuario.CedulaEmisor, documento);
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }

                // Copies the chosen values onto the matching row in the shown list, only once the
                // service has stored them.
                if (respuesta.Equals("Compra actualizada correctamente"))
                {
                    for (int i = 0; i < lv_documentos.Count(); i++)
                    {
                        if (lv_documentos[i].Clave == Clave)
                        {
                            lv_documentos[i].TipoCompra = TipoCompra;
                            lv_documentos[i].CodigoActividad = CodigoActividad;
                            lv_documentos[i].CompraVerificada = CompraVerificada;
                            lv_documentos[i].Sucursal = Sucursal;
                            lv_documentos[i].TipoCompraActividad = TipoCompraActividad;
                            break;
                        }
                    }
                }

            }
            catch (Exception err)
            {
                respuesta = err.Message.ToString();
            }


            // Closes the updating popup; on success a second pop also closes the edit popup
            // beneath it. Without a connection the reply stays empty, so only the connection alert
            // is shown.
            await PopupNavigation.Instance.PopAsync(true);
            if (!string.IsNullOrEmpty(respuesta))
            {
                if (respuesta.Equals("Compra actualizada correctamente"))
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
                await Application.Current.MainPage.DisplayAlert("Alerta", respuesta, "Aceptar");
            }
        }


    }
}
