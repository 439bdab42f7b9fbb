/*
 * A view model for a printing screen: it lets the user pick a printer device and paper size, saves
 * that choice through DataService, and lists issued documents of a chosen type so that one can be
 * reprinted. The constructor loads any saved printer into the label text, fills the device list
 * from Helpers.Utility, and builds the paper size and document type options. Which document types
 * are offered depends on flags on the current user held by MainViewModel. Choosing a type in
 * pck_enviado_sel reloads lv_documentos. Tapping an entry in lv_documento_seleccionado asks for
 * confirmation, prints the entry according to the current type's key, and then clears the
 * selection.
 */
using GalaSoft.MvvmLight.Command;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrariTor.ViewModels
{
    public class ImpresionViewModel : BaseViewModel
    {
        #region Variables
        /// <summary>
        /// Created in the constructor and used for every load, delete and insert in this class.
        /// </summary>
        private DataService dataService;
        /// <summary>
        /// The printer record last read by CargarImpresoraGuardada; only that method reads or
        /// replaces it.
        /// </summary>
        private TImpresora ImpresoraGuardada;
        private string att_txt_impresora;
        private string att_btn_guardar_impresora_lbl;
        private IList<string> att_pck_dispositivos;
        private string att_pck_dispositivo_seleccionado;
        private List<clasePicker> att_pck_tamannos;
        private clasePicker att_pck_tamanno_seleccionado;
        private List<clasePicker> att_pck_enviado;
        private clasePicker att_pck_enviado_sel;
        /// <summary>
        /// ObtenerEnviado writes this backing field directly, without going through SetValue.
        /// </summary>
        private int att_pck_enviado_sel_idx;
        /// <summary>
        /// The raw list from the last query; lv_documentos is rebuilt from it after every
        /// successful load.
        /// </summary>
        private List<TDocumentos> ListaDocumentos;
        private TDocumentos att_lv_documento_seleccionado;
        private ObservableCollection<TDocumentos> att_lv_documentos;
        #endregion
        #region Propiedades
        public string txt_impresora
        {
            get { return this.att_txt_impresora; }
            set { this.SetValue(ref this.att_txt_impresora, value); }
        }
        public string btn_guardar_impresora_lbl
        {
            get { return this.att_btn_guardar_impresora_lbl; }
            set { SetValue(ref this.att_btn_guardar_impresora_lbl, value); }
        }
        public IList<string> pck_dispositivos
        {
            // The list is created on first read, so the Clear and Add calls in CargarDispositivos
            // work even if nothing was ever assigned.
            get { 
                if (this.att_pck_dispositivos == null)
                {
                    this.att_pck_dispositivos = new ObservableCollection<string>();
                }
                return this.att_pck_dispositivos; 
            }
            // Unlike the other properties, the setter stores the list directly and does not go
            // through SetValue.
            set { this.att_pck_dispositivos = value; }
        }
        public string pck_dispositivo_seleccionado
        {
            get { return this.att_pck_dispositivo_seleccionado; }
            set { this.SetValue(ref this.att_pck_dispositivo_seleccionado, value); }
        }
        public List<clasePicker> pck_tamannos
        {
            get { return this.att_pck_tamannos; }
            set { this.SetValue(ref this.att_pck_tamannos, value); }
        }
        public clasePicker pck_tamanno_seleccionado
        {
            get { return this.att_pck_tamanno_seleccionado; }
            set { this.SetValue(ref this.att_pck_tamanno_seleccionado, value); }
        }        
        public List<clasePicker> pck_enviado
        {
            get { return this.att_pck_enviado; }
            set { this.SetValue(ref this.att_pck_enviado, value); }
        }
        public clasePicker pck_enviado_sel
        {
            get { return this.att_pck_enviado_sel; }
            // Every assignment, including null, starts a reload. CargarDocumentos is async void,
            // so the setter returns before the new list arrives.
            set { 
                this.SetValue(ref this.att_pck_enviado_sel, value);
                CargarDocumentos();
            }
        }
        public int pck_enviado_sel_idx
        {
            get { return att_pck_enviado_sel_idx; }
            set 
            {
                this.SetValue(ref this.att_pck_enviado_sel_idx, value);                
            }
        }
        /// <summary>
        /// This field initializer runs before the constructor body, so ObtenerEnviado can already
        /// read _Usuario when the constructor calls it.
        /// </summary>
        private MainViewModel MVM = MainViewModel.GetInstance();
        public TDocumentos lv_documento_seleccionado
        {
            get { return this.att_lv_documento_seleccionado; }
            // Setting a row starts the print prompt. DocumentoSeleccionado later sets this
            // property back to null, which re-enters the setter but stops at its null check.
            set { 
                this.SetValue(ref this.att_lv_documento_seleccionado, value);
                DocumentoSeleccionado();
            }
        }
        public ObservableCollection<TDocumentos> lv_documentos
        {
            get { return this.att_lv_documentos; }
            set { this.SetValue(ref this.att_lv_documentos, value); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// When the constructor runs, pck_enviado_sel is still null, so the call to
        /// CargarDocumentos loads nothing until a type is chosen. CargarImpresoraGuardada is not
        /// awaited, so the label may change after construction finishes.
        /// </summary>
        public ImpresionViewModel()
        {
            dataService = new DataService();
            btn_guardar_impresora_lbl = "Agregar";
            txt_impresora = "Impresora: ";
            CargarImpresoraGuardada();
            Task.Delay(1000);
            CargarDispositivos();            
            pck_tamannos = null;            
            pck_tamannos = ObtenerTamannos();
            pck_enviado = ObtenerEnviado();
            CargarDocumentos();
        }
        #endregion
        #region Comandos
        /// <summary>
        /// Each read of a command property builds a new RelayCommand.
        /// </summary>
        public ICommand btp_can
        {
            get { return new RelayCommand(btp_can_Command); }
        }
        public ICommand btn_inf_impresora
        {
            get { return new RelayCommand(btn_inf_impresora_Command); }
        }
        public ICommand btn_guardar_impresora
        {
            get { return new RelayCommand(btn_guardar_impresora_Command); }
        }
        public ICommand btp_guardar_impresora
        {
            get { return new RelayCommand(btp_guardar_impresora_Command); }
        }        
        /// <summary>
        /// Closes whichever popup is currently on top of the PopupNavigation stack.
        /// </summary>
        private async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync();
        }
        private async void btn_inf_impresora_Command()
        {
            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                "Información",
                "Se tiene que seleccionar la Impresora únicamente la primera vez que se va a utilizar, " +
                "si se va a utilizar otra se tiene que volver a seleccionar.",
                "Aceptar");
        }
        /// <summary>
        /// Only opens the device popup; the actual save happens through btp_guardar_impresora.
        /// </summary>
        private async void btn_guardar_impresora_Command()
        {
            await PopupNavigation.Instance.PushAsync(
                new ImpresionDispositivosPopup());
        }
        /// <summary>
        /// GuardarImpresora is async void and is started without waiting for it, so this handler
        /// finishes at once.
        /// </summary>
        private async void btp_guardar_impresora_Command()
        {
            GuardarImpresora();
        }
        #endregion
        #region Metodos
        /// <summary>
        /// "Doc" is always the first option. With no user, only "Doc" is offered. A user with
        /// AppUsaERP false gets "Doc" and "PR". With AppUsaERP, HacePreVentas true and HaceRecibos
        /// false, the user gets "Doc", "Pe" and "Or".
        /// </summary>
        public List<clasePicker> ObtenerEnviado()
        {
            List<clasePicker> _lst = new List<clasePicker>();
            _lst.Add(new clasePicker { Key = "Doc", Value = "Documentos de Venta" });
            if (MVM._Usuario != null)
            {
                if (!MVM._Usuario.AppUsaERP)
                {
                    _lst.Add(new clasePicker { Key = "PR", Value = "Proformas" });
                }
                else 
                { 
                    if (MVM._Usuario.HacePreVentas)
                    {
                        _lst.Add(new clasePicker { Key = "Pe", Value = "Pedidos" });
                    }
                    if (MVM._Usuario.HacePreVentas)
                    {
                        _lst.Add(new clasePicker { Key = "Or", Value = "Ordenes App" });
                    }
                    if (MVM._Usuario.HaceRecibos)
                    {
                        _lst.Add(new clasePicker { Key = "Re", Value = "Recibos" });
                    }
                }
            }            
            // Resetting the backing field here raises no change notification for
            // pck_enviado_sel_idx.
            att_pck_enviado_sel_idx = 0;
            return _lst;
        }
        private void CargarDispositivos()
        {
            // The existing collection is refilled in place rather than replaced, so anything bound
            // to pck_dispositivos keeps the same instance.
            IList<string> dispositivos = Helpers.Utility.ObtenerDispositivos();
            pck_dispositivos.Clear();
            foreach (var item in dispositivos)
            {
                pck_dispositivos.Add(item);            
            }
        }
        /// <summary>
        /// The Key is what GuardarImpresora stores as TamannoImpresora. CargarImpresoraGuardada
        /// appends "mm" to it, so "80" is shown as "80mm" and "Zebra80" as "Zebra80mm".
        /// </summary>
        public List<clasePicker> ObtenerTamannos()
        {
            var lista = new List<clasePicker>() 
            { 
                new clasePicker { Key = "58", Value = "Generica 58mm" },
                new clasePicker { Key = "80", Value = "Generica 80mm" },
                new clasePicker { Key = "Zebra80", Value = "Zebra 80mm" }
            };
            return lista;
        }
        /// <summary>
        /// Each key maps to one DataService query. "Doc" and "PR" call ObtenerDocumentos with "",
        /// "desc" and a document type name. "Pe" and "Or" pass the key itself to
        /// ObtenerDocumentosPedidos. "Re" calls ObtenerDocumentosRecibos. An unknown key leaves
        /// lv_documentos unchanged.
        /// </summary>
        private async void CargarDocumentos() 
        {
            // The selection is null at construction time, and nothing is loaded in that case.
            if (pck_enviado_sel != null)
            {
                switch (pck_enviado_sel.Key)
                {
                    case "Doc":
                        this.ListaDocumentos = await this.dataService.ObtenerDocumentos(
                           "", "desc", "Factura");
                        lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "PR":
                        this.ListaDocumentos = await this.dataService.ObtenerDocumentos(
                            "", "desc", "Proforma");
                        lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "Pe":
                        this.ListaDocumentos = await this.dataService.ObtenerDocumentosPedidos(
                            pck_enviado_sel.Key, "");
                        lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "Or":
                        this.ListaDocumentos = await this.dataService.ObtenerDocumentosPedidos(
                            pck_enviado_sel.Key, "");
                        lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    case "Re":
                        this.ListaDocumentos = await this.dataService.ObtenerDocumentosRecibos("");
                        lv_documentos = new ObservableCollection<TDocumentos>(this.ListaDocumentos);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// The method reads pck_enviado_sel.Key without a null check. It relies on a type having
        /// been chosen, because lv_documentos is only filled once a type is selected. "Doc" and
        /// "PR" pass the whole record to ImprimirDocumento, while the other types pass only
        /// NumeroInterno.
        /// </summary>
        private async void DocumentoSeleccionado()
        {
            if (this.lv_documento_seleccionado != null)
            {
                switch (pck_enviado_sel.Key)
                {
                    case "Doc":
                        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Imprimir",
                            "¿Desea imprimir el documento?", "Aceptar", "Cancelar"))
                        {
                            await Helpers.Utility.ImprimirDocumento(lv_documento_seleccionado);
                        }
                        break;
                    case "PR":
                        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Imprimir",
                            "¿Desea imprimir el documento?", "Aceptar", "Cancelar"))
                        {
                            await Helpers.Utility.ImprimirDocumento(lv_documento_seleccionado);
                        }
                        break;
                    case "Pe":
                        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Imprimir",
                            "¿Desea imprimir el pedido?", "Aceptar", "Cancelar"))
                        {
                            await Helpers.Utility.ImprimirPedido(
                                lv_documento_seleccionado.NumeroInterno);
                        }
                        break;
                    case "Or":
                        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Imprimir",
                            "¿Desea imprimir la Orden App?", "Aceptar", "Cancelar"))
                        {
                            await Helpers.Utility.ImprimirPedido(
                                lv_documento_seleccionado.NumeroInterno);
                        }
                        break;
                    case "Re":
                        if (await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Imprimir",
                            "¿Desea imprimir el recibo?", "Aceptar", "Cancelar"))
                        {
                            await Helpers.Utility.ImprimirRecibo(
                                lv_documento_seleccionado.NumeroInterno);
                        }
                        break;
                    default:
                        break;
                }
                // The selection is cleared whether the user confirmed or cancelled, so the same
                // row can be tapped again.
                this.lv_documento_seleccionado = null;
            }           
        }
        /// <summary>
        /// Reads the stored printer and updates the label and button text. For a record with name
        /// "Caja1" and size "80", the label becomes "Impresora: Caja1\nTamaño:    80mm" and the
        /// button reads "Editar". If no record is found, the constructor's defaults stay in place.
        /// </summary>
        private async void CargarImpresoraGuardada()
        {
            // Datos.
            ImpresoraGuardada = await dataService.ObtenerImpresora();
            if (ImpresoraGuardada != null)
            {
                if (!String.IsNullOrEmpty(ImpresoraGuardada.NombreImpresora)
                    && !String.IsNullOrEmpty(ImpresoraGuardada.TamannoImpresora))
                {
                    //Actuaizar los datos.
                    txt_impresora = "Impresora: " + ImpresoraGuardada.NombreImpresora +
                        "\nTamaño:    " + ImpresoraGuardada.TamannoImpresora + "mm";
                    btn_guardar_impresora_lbl = "Editar";
                }
                else
                {
                    // A record missing the name or the size is removed with every other TImpresora
                    // row, so the screen keeps showing "Agregar".
                    await dataService.DeleteAll<TImpresora>("TImpresora");
                }
            }            
        }
        /// <summary>
        /// Both a device and a size must be chosen; otherwise only an alert is shown. The size's
        /// Key is stored, for example "80" rather than "Generica 80mm".
        /// </summary>
        private async void GuardarImpresora()
        {
            if (!String.IsNullOrEmpty(pck_dispositivo_seleccionado)
                && pck_tamanno_seleccionado != null)
            {
                TImpresora impresora = new TImpresora();
                impresora.NombreImpresora = pck_dispositivo_seleccionado;
                impresora.TamannoImpresora = pck_tamanno_seleccionado.Key.ToString(); 
                // Existing TImpresora rows are deleted before the new one is inserted, and the
                // label is then reloaded from storage.
                await dataService.DeleteAll<TImpresora>("TImpresora");                
                await dataService.Insert(impresora);
                // This call is not awaited, so the popup may close before the label text updates.
                CargarImpresoraGuardada();
                await PopupNavigation.Instance.PopAsync();
            }
            else
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Alerta",
                    "Por favor seleccione la impresora y el tamaño del papel",
                    "Aceptar");
            }
        }
        #endregion
    }
}
