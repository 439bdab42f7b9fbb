/*
 * Backs a product catalogue screen: it loads products from the local data service, filters them by
 * search text, and edits or adds them through a popup form. Choosing a list row copies the product
 * into the form fields and opens the form in edit mode, while the add button clears the form and
 * opens it in add mode. Saving checks the form, blocks duplicate codes when adding, and sends the
 * product through a utility call before reloading the list. A second popup searches the CABYS
 * catalogue through a web service, and choosing a result fills the form's catalogue code,
 * description and tax.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BrariTor.Helpers;
using BrariTor.Models;
using BrariTor.Services;
using BrariTor.Views.Popup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;

namespace BrariTor.ViewModels
{
    public class ProductosViewModel : BaseViewModel
    {
        //Data Service
        private readonly DataService dataService;
        /// <summary>
        /// Shared main view model; its current user supplies the emitter ID and access key passed
        /// to the CABYS catalogue web service.
        /// </summary>
        MainViewModel MVM = MainViewModel.GetInstance();
        string att_sbr_productos;
        /// <summary>
        /// Full, unfiltered product list; the filter always rebuilds lv_productos from this, so it
        /// must not be replaced by a filtered subset.
        /// </summary>
        List<TProductos> ListaProductos;
        TProductos att_lv_producto_seleccionado;
        ObservableCollection<TProductos> att_lv_productos;
        List<clasePicker> att_pck_pm_servicio;
        clasePicker att_pck_pm_servicio_sel;
        /// <summary>
        /// Picker index where 0 means "Si" (service) and 1 means "No", matching the order
        /// ObtenerSiNo builds the list in.
        /// </summary>
        int att_pck_pm_servicio_sel_idx;
        string att_txt_pm_codigo_producto;
        /// <summary>
        /// False while editing an existing product so its code stays fixed, true when a new product
        /// is being added.
        /// </summary>
        bool att_ena_txt_pm_codigo_producto;
        string att_txt_pm_descripcion;
        string att_txt_pm_precio;
        string att_txt_pm_porcentaje_impuesto;
        string att_txt_pm_codigo_cabys;
        string att_txt_pm_descripcion_cabys;
        /// <summary>
        /// Holds "Agregar" or "Editar"; besides being the button text, the save command tests it to
        /// decide whether a duplicate code is an error.
        /// </summary>
        string att_txt_agr_producto_manual;
        List<CabysCategoria> ListaCabys;
        CabysCategoria att_lv_cabys_seleccionada;
        ObservableCollection<CabysCategoria> att_lv_cabys;
        string att_txt_buscar_cabys;
        public ProductosViewModel()
        {
            // The data service must exist before IniciarProducto, because loading the products
            // uses it.
            dataService = new DataService();
            IniciarProducto();
            CargarPicker();
        }
        void IniciarProducto()
        {
            // CargarProductos is async void and is not awaited, so the list fills in later and the
            // form reset below runs first.
            CargarProductos();
            LimpiarProductoPopup(false);

        }
        void CargarPicker()
        {
            // The list is built before the property is set, so the selected index of 1 ("No") is
            // already in place when the picker gets its items.
            pck_pm_servicio = ObtenerSiNo();
            txt_buscar_cabys = "";
        }
        public List<clasePicker> ObtenerSiNo()
        {
            List<clasePicker> lista = new List<clasePicker>();

            lista.Add(new clasePicker()
            {
                Key = "1",
                Value = "Si"
            });

            lista.Add(new clasePicker()
            {
                Key = "0",
                Value = "No"
            });

            // Sets "No" as the default, so a new entry starts as a product rather than a service.
            pck_pm_servicio_sel_idx = 1;
            return lista;
        }
        /// <summary>
        /// Shows a loading popup, runs the CABYS search with the current text, and replaces
        /// lv_cabys with the results. The loading popup is closed early only on the session-error
        /// return; every other path, including no connection and exceptions, reaches the single pop
        /// at the end.
        /// </summary>
        public async void BuscarCabys()
        {
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            try
            {
                bool is_connected = await Utility.CheckConnection();
                if (is_connected)
                {
                    //Cerrar sesión
                    string respuesta_sesion = await Utility.CerrarSesionUsuario();
                    // A session reply containing "Error" stops the search before the web service
                    // is called, and the message is shown as given.
                    if (respuesta_sesion.Contains("Error"))
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                        await Application.Current.MainPage.DisplayAlert("Error", respuesta_sesion, "Aceptar");
                        return;
                    }

                    List<CabysCategoria> listadoCabys = new List<CabysCategoria>();

                    var response = new DataSet();

                    // Empty strings are passed for the two middle filters, so only the typed text
                    // narrows the search.
                    response = DependencyService.Get<IWS>().ListaCatalogoCabys(MVM._Usuario.CedulaEmisor, MVM._Usuario.ClaveAcceso, "", "", txt_buscar_cabys.ToString());

                    // With no rows the list stays empty, and the screen shows an empty result
                    // instead of the previous one.
                    if (response.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in response.Tables[0].Rows)
                        {
                            listadoCabys.Add(new CabysCategoria
                            {
                                CodigoCabys = row["CodigoCatalogo"].ToString(),
                                DescripcionCabys = row["DescripcionCatalogo"].ToString(),
                                PorcentajeImpuesto = row["Impuesto"].ToString().Replace(".00", "")
                            });
                        }
                    }

                    lv_cabys = new ObservableCollection<CabysCategoria>(listadoCabys);
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "No hay conexión a Internet", "Aceptar");
                }
            }
            catch (Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", ex.Message.ToString(), "Aceptar");
            }

            await PopupNavigation.Instance.PopAsync(true);
        }
        async void CargarProductos()
        {
            // Each reload also clears the search text, which through the sbr_productos setter
            // rebuilds the visible list from the full one.
            ListaProductos = await dataService.ObtenerProductos("0", "", "", 0);
            lv_productos = new ObservableCollection<TProductos>(ListaProductos);
            sbr_productos = "";
        }
        /// <summary>
        /// Runs from the lv_producto_seleccionado setter. A null selection, or a product with no
        /// description, does nothing, so clearing the selection elsewhere never opens the form.
        /// </summary>
        async void ProductoSeleccionado()
        {
            if (lv_producto_seleccionado != null && !string.IsNullOrEmpty(lv_producto_seleccionado.DetalleArticulo))
            {
                // A service maps to index 0 ("Si") and anything else to index 1 ("No").
                if (lv_producto_seleccionado.EsServicio)
                {
                    pck_pm_servicio_sel_idx = 0;
                }
                else
                {
                    pck_pm_servicio_sel_idx = 1;
                }
                ena_txt_pm_codigo_producto = false;
                txt_pm_codigo_producto = lv_producto_seleccionado.CodigoArticulo;
                txt_pm_descripcion = lv_producto_seleccionado.DetalleArticulo;
                txt_pm_precio = Convert.ToString(lv_producto_seleccionado.PrecioUnitario);
                txt_pm_porcentaje_impuesto = Convert.ToString(lv_producto_seleccionado.PorcentajeImpuestoVenta);
                txt_pm_codigo_cabys = lv_producto_seleccionado.CodigoCatalogo;
                txt_pm_descripcion_cabys = lv_producto_seleccionado.DescripcionCatalogo;

                // Switches the form to edit mode, which lets the save command skip the
                // duplicate-code check.
                txt_agr_producto_manual = "Editar";

                await PopupNavigation.Instance.PushAsync(new ProductosPopup(), true);
            }
        }
        /// <summary>
        /// Runs from the lv_cabys_seleccionada setter. The catalogue tax replaces whatever tax the
        /// form held. Resetting the selection to null re-enters this method, which then exits at
        /// the null check. After that, only the CABYS popup is closed, so the product form
        /// underneath remains.
        /// </summary>
        async void CabysSeleccionada()
        {
            if (lv_cabys_seleccionada != null)
            {
                txt_pm_codigo_cabys = lv_cabys_seleccionada.CodigoCabys;
                txt_pm_descripcion_cabys = lv_cabys_seleccionada.DescripcionCabys;
                txt_pm_porcentaje_impuesto = lv_cabys_seleccionada.PorcentajeImpuesto;
                lv_cabys_seleccionada = null;
                await PopupNavigation.Instance.PopAsync(true);
            }
        }
        /// <summary>
        /// Resets every form field and returns to add mode. The flag decides whether the list
        /// selection is also cleared, which the cancel path needs but the constructor and the add
        /// button do not.
        /// </summary>
        void LimpiarProductoPopup(bool limpiar_lv_producto_seleccionado)
        {
            pck_pm_servicio_sel_idx = 1;
            txt_pm_codigo_producto = "";
            txt_pm_descripcion = "";
            txt_pm_precio = "";
            txt_pm_porcentaje_impuesto = "";
            txt_pm_codigo_cabys = "";
            txt_pm_descripcion_cabys = "";

            txt_agr_producto_manual = "Agregar";

            if (limpiar_lv_producto_seleccionado)
            {
                lv_producto_seleccionado = null;
            }
        }
        /// <summary>
        /// Returns the first failing rule's message, or an empty string when all pass, so the order
        /// of checks sets which error the user sees. A price of "0" gives the "menor o igual a 0"
        /// message, while a tax of "0" passes because only negative values fail. Any conversion
        /// exception, such as non-numeric text, is returned as its message instead of being thrown.
        /// </summary>
        string ValidarProducto()
        {
            string mensaje = "";

            try
            {
                if (string.IsNullOrEmpty(txt_pm_codigo_producto.ToString()))
                {
                    mensaje = "El código del producto esta en blanco.";
                }
                else if (string.IsNullOrEmpty(txt_pm_descripcion.ToString()))
                {
                    mensaje = "La descripción del producto esta en blanco.";
                }
                else if (string.IsNullOrEmpty(txt_pm_precio.ToString()))
                {
                    mensaje = "El precio esta en blanco.";
                }
                else if (Convert.ToDouble(Utility.ReplacePunto(txt_pm_precio.ToString())) <= 0)
                {
                    mensaje = "El precio es menor o igual a 0.";
                }
                else if (string.IsNullOrEmpty(txt_pm_porcentaje_impuesto.ToString()))
                {
                    mensaje = "El impuesto esta en blanco.";
                }
                else if (Convert.ToDouble(Utility.ReplacePunto(txt_pm_porcentaje_impuesto.ToString())) < 0)
                {
                    mensaje = "El impuesto es menor a 0.";
                }
                else if (string.IsNullOrEmpty(txt_pm_codigo_cabys.ToString()))
                {
                    mensaje = "El código catálogo esta en blanco.";
                }
            }
            catch (Exception ex)
            {
                mensaje = ex.Message.ToString();
            }

            return mensaje;
        }
        public List<clasePicker> pck_pm_servicio
        {
            get { return this.att_pck_pm_servicio; }
            set { SetValue(ref this.att_pck_pm_servicio, value); }
        }
        public clasePicker pck_pm_servicio_sel
        {
            get { return this.att_pck_pm_servicio_sel; }
            set { SetValue(ref this.att_pck_pm_servicio_sel, value); }
        }
        public int pck_pm_servicio_sel_idx
        {
            get { return this.att_pck_pm_servicio_sel_idx; }
            set { SetValue(ref this.att_pck_pm_servicio_sel_idx, value); }
        }
        public string txt_pm_codigo_producto
        {
            get { return this.att_txt_pm_codigo_producto; }
            set { SetValue(ref this.att_txt_pm_codigo_producto, value); }
        }
        public bool ena_txt_pm_codigo_producto
        {
            get { return this.att_ena_txt_pm_codigo_producto; }
            set { SetValue(ref this.att_ena_txt_pm_codigo_producto, value); }
        }
        public string txt_pm_descripcion
        {
            get { return this.att_txt_pm_descripcion; }
            set { SetValue(ref this.att_txt_pm_descripcion, value); }
        }
        public string txt_pm_precio
        {
            get { return this.att_txt_pm_precio; }
            set { SetValue(ref this.att_txt_pm_precio, value); }
        }
        public string txt_pm_porcentaje_impuesto
        {
            get { return this.att_txt_pm_porcentaje_impuesto; }
            set { SetValue(ref this.att_txt_pm_porcentaje_impuesto, value); }
        }
        public string txt_pm_codigo_cabys
        {
            get { return this.att_txt_pm_codigo_cabys; }
            set { SetValue(ref this.att_txt_pm_codigo_cabys, value); }
        }
        public string txt_pm_descripcion_cabys
        {
            get { return this.att_txt_pm_descripcion_cabys; }
            set { SetValue(ref this.att_txt_pm_descripcion_cabys, value); }
        }
        public string txt_agr_producto_manual
        {
            get { return this.att_txt_agr_producto_manual; }
            set { SetValue(ref this.att_txt_agr_producto_manual, value); }
        }
        public CabysCategoria lv_cabys_seleccionada
        {
            get { return this.att_lv_cabys_seleccionada; }
            set { SetValue(ref this.att_lv_cabys_seleccionada, value); CabysSeleccionada(); }
        }
        public ObservableCollection<CabysCategoria> lv_cabys
        {
            get { return this.att_lv_cabys; }
            set { SetValue(ref this.att_lv_cabys, value); }
        }
        public string txt_buscar_cabys
        {
            get { return this.att_txt_buscar_cabys; }
            set { SetValue(ref this.att_txt_buscar_cabys, value); }
        }
        public string sbr_productos
        {
            get { return this.att_sbr_productos; }
            // Each change of the search text refilters the list straight away, with no separate
            // search action needed.
            set { SetValue(ref this.att_sbr_productos, value); sbr_cmd_productos_Command(); }
        }
        public TProductos lv_producto_seleccionado
        {
            get { return this.att_lv_producto_seleccionado; }
            // Setting this opens the edit form through ProductoSeleccionado, so code that clears
            // it relies on the null check there.
            set { SetValue(ref this.att_lv_producto_seleccionado, value); ProductoSeleccionado(); }
        }
        public ObservableCollection<TProductos> lv_productos
        {
            get { return this.att_lv_productos; }
            set { SetValue(ref this.att_lv_productos, value); }
        }
        /// <summary>
        /// Each read of a command property builds a new RelayCommand around the same handler.
        /// </summary>
        public System.Windows.Input.ICommand btp_can
        {
            get
            {
                return new RelayCommand(btp_can_Command);
            }
        }
        public System.Windows.Input.ICommand btn_agr_producto_manual
        {
            get
            {
                return new RelayCommand(btn_agr_producto_manual_Command);
            }
        }
        public System.Windows.Input.ICommand btp_agr_producto_manual
        {
            get
            {
                return new RelayCommand(btp_agr_producto_manual_Command);
            }
        }
        public System.Windows.Input.ICommand btp_pm_cabys
        {
            get
            {
                return new RelayCommand(btp_pm_cabys_Command);
            }
        }
        public System.Windows.Input.ICommand sbr_cmd_productos
        {
            get
            {
                return new RelayCommand(sbr_cmd_productos_Command);
            }
        }
        public System.Windows.Input.ICommand btp_buscar_cabys
        {
            get
            {
                return new RelayCommand(btp_buscar_cabys_Command);
            }
        }
        public System.Windows.Input.ICommand btp_cerrar_cabys
        {
            get
            {
                return new RelayCommand(btp_cerrar_cabys_Command);
            }
        }
        /// <summary>
        /// Closes the form and clears both the fields and the list selection, so the form does not
        /// keep the last product shown.
        /// </summary>
        async void btp_can_Command()
        {
            await PopupNavigation.Instance.PopAsync(true);
            LimpiarProductoPopup(true);
        }
        /// <summary>
        /// Enables the code field and clears the form without touching the selection, then opens
        /// the same popup in add mode.
        /// </summary>
        async void btn_agr_producto_manual_Command()
        {
            ena_txt_pm_codigo_producto = true;
            LimpiarProductoPopup(false);
            await PopupNavigation.Instance.PushAsync(new ProductosPopup(), true);
        }
        /// <summary>
        /// Pushes a loading popup above the product form. Every exit pops it, and the success path
        /// pops twice to also close the form.
        /// </summary>
        async void btp_agr_producto_manual_Command()
        {
            await PopupNavigation.Instance.PushAsync(new CargandoPopup(), true);
            try
            {
                //Validar datos
                string validar = ValidarProducto();
                if (!string.IsNullOrEmpty(validar))
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Alerta", "Error: " + validar, "Aceptar");
                    return;
                }

                claseProductoWeb producto = new claseProductoWeb();
                producto.CodigoArticulo = txt_pm_codigo_producto.ToString();
                producto.DetalleArticulo = txt_pm_descripcion.ToString();
                // The picker's selected key, "1" or "0", is sent as the service flag.
                producto.EsServicio = pck_pm_servicio_sel.Key.ToString();
                // El separador decimal se ajusta al del teléfono antes de convertir.
                producto.PrecioUnitario = Convert.ToDouble(Utility.ReplacePunto(txt_pm_precio.ToString()));
                // Discount is always sent as zero; the form has no field for it.
                producto.PorcentajeDescuento = 0;
                producto.PorcentajeImpuesto = Convert.ToDouble(Utility.ReplacePunto(txt_pm_porcentaje_impuesto.ToString()));
                producto.CodigoCatalogo = txt_pm_codigo_cabys.ToString();
                producto.DescripcionCatalogo = txt_pm_descripcion_cabys.ToString();

                string respuesta_sesion = "";

                // A code that already exists is rejected only in add mode; in edit mode the same
                // code is expected, so saving goes ahead.
                if (await dataService.ExisteProducto(producto.CodigoArticulo) && !txt_agr_producto_manual.Equals("Editar"))
                {
                    await PopupNavigation.Instance.PopAsync(true);
                    await Application.Current.MainPage.DisplayAlert("Alerta", "Error: El código del producto ya existe.", "Aceptar");
                    return;
                }

                respuesta_sesion = await Utility.EnviarProductoPendiente(producto);

                // Not awaited, so the list may refresh after the alert below has been shown.
                CargarProductos();
                await PopupNavigation.Instance.PopAsync(true);
                await PopupNavigation.Instance.PopAsync(true);
                // Clearing the selection goes through the setter, but ProductoSeleccionado ignores
                // null, so no form is reopened.
                lv_producto_seleccionado = null;

                // The reply from sending the product is shown whatever it says, including error
                // text.
                await Application.Current.MainPage.DisplayAlert("Alerta", respuesta_sesion, "Aceptar");
            }
            catch (Exception ex)
            {
                // Only the loading popup is closed here, so the product form stays open with the
                // entered values for correction.
                await PopupNavigation.Instance.PopAsync(true);
                await Application.Current.MainPage.DisplayAlert("Alerta", "Error: " + ex.Message.ToString(), "Aceptar");
            }
        }
        /// <summary>
        /// Opens the CABYS search above the product form; a choice there writes back into the form
        /// fields.
        /// </summary>
        async void btp_pm_cabys_Command()
        {
            await PopupNavigation.Instance.PushAsync(new ProductosCabysPopup(), true);
        }
        void btp_buscar_cabys_Command()
        {
            BuscarCabys();
        }
        async void btp_cerrar_cabys_Command()
        {
            // Closes only the search; the product form under it keeps its values.
            await PopupNavigation.Instance.PopAsync(true);
        }
        /// <summary>
        /// Also runs from the sbr_productos setter on every change of the text. An empty text
        /// restores the full list.
        /// </summary>
        void sbr_cmd_productos_Command()
        {
            // Before the products are loaded there is nothing to filter.
            if (ListaProductos == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(sbr_productos))
            {
                lv_productos = new ObservableCollection<TProductos>(ListaProductos);
            }
            else
            {
                // Matches on code or description without regard to case, so "ab" finds a product
                // coded "AB12".
                var productos_bus = ListaProductos.Where(l => l.CodigoArticulo.ToLower().Contains(sbr_productos.ToLower()) || l.DetalleArticulo.ToLower().Contains(sbr_productos.ToLower()));
                lv_productos = new ObservableCollection<TProductos>(productos_bus);
            }
        }
    }
}
