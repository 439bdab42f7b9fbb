/*
 * Holds one shared MainViewModel that keeps the logged-in user, the side menu items and the screen
 * view models. The first GetInstance call, or any explicit construction, stores the new object in
 * the static field, and later calls return that same object. LoadMenu rebuilds the menu from the
 * permission text in Settings. It runs again after login, once those settings are written.
 */
using BrariTor.Helpers;
using BrariTor.Models;
using System.Collections.ObjectModel;

namespace BrariTor.ViewModels
{
    /// <summary>
    /// View model principal: guarda el usuario de la sesión, el menú y los view models de cada
    /// pantalla.
    /// </summary>
    public class MainViewModel
    {
        #region Propiedades
        public TUsuario _Usuario { get; set; }
        public ObservableCollection<MenuItemViewModel> Menus { get; set; }
        public LoginViewModel Login { get; set; }
        public InicioViewModel Inicio { get; set; }
        public FacturaViewModel Factura { get; set; }
        public ProformaViewModel Proforma { get; set; }
        public ConsultarProformasViewModel ConsultarProformas { get; set; }
        public ReciboViewModel Recibo { get; set; }
        public ConsultarVentasViewModel ConsultarVentas { get; set; }
        public ConsultarDocSinEnviarViewModel ConsultarDocSinEnviar { get; set; }
        public ConsultarComprasViewModel ConsultarCompras { get; set; }
        public ProductosViewModel Producto { get; set; }
        public ActualizacionViewModel Actualizacion { get; set; }
        public ImpresionViewModel Impresion { get; set; }
        public ConfiguracionViewModel Configuracion { get; set; }
        #endregion

        #region Constructor
        public MainViewModel()
        {
            // La instancia se guarda primero, porque los view models creados abajo la leen.
            instance = this;
            Menus = new ObservableCollection<MenuItemViewModel>();
            Login = new LoginViewModel();
            Inicio = new InicioViewModel();
            // On a fresh start this runs before any login, so it uses whatever Settings hold from
            // a previous session; with nothing stored, only the six unconditional items appear.
            LoadMenu();
        }
        #endregion

        #region Singleton
        private static MainViewModel instance;

        /// <summary>
        /// When instance is null a new object is returned; its constructor assigns instance, so the
        /// next call gets that same object instead of building another.
        /// </summary>
        public static MainViewModel GetInstance()
        {
            if (instance == null)
            {
                return new MainViewModel();
            }
            return instance;
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Carga el menú según los permisos guardados en Settings, que se pueden leer antes de que
        /// termine de cargarse el usuario.
        /// </summary>
        public void LoadMenu()
        {
            // Clearing first stops repeated calls, at construction and again after login, from
            // stacking duplicate entries in the collection.
            Menus.Clear();
            if (Permiso(Settings.HaceVentas))
            {
                Menus.Add(new MenuItemViewModel { Icon = "ic_menu_factura", Title = "Crear Documento", PageName = "FacturaTabbedPage" });
            }
            // The two pre-sales entries exclude each other: with HacePreVentas "True", an
            // AppUsaERP of "True" gives Pedido, and "False" or empty gives Consultar Proformas;
            // without HacePreVentas neither appears.
            if (Permiso(Settings.HacePreVentas) && Permiso(Settings.AppUsaERP))
            {
                Menus.Add(new MenuItemViewModel { Icon = "ic_menu_pedido", Title = "Pedido", PageName = "ProformaTabbedPage" });
            }
            if (Permiso(Settings.HacePreVentas) && !Permiso(Settings.AppUsaERP))
            {
                Menus.Add(new MenuItemViewModel { Icon = "ic_menu_proformas", Title = "Consultar Proformas", PageName = "ConsultarProformasPage" });
            }
            if (Permiso(Settings.HaceRecibos))
            {
                Menus.Add(new MenuItemViewModel { Icon = "ic_menu_recibo", Title = "Recibo", PageName = "ReciboTabbedPage" });
            }
            // These two entries and the last four are always added, so the menu has between six
            // and ten items.
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_documentos", Title = "Consultar Documentos", PageName = "ConsultarVentasPage" });
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_sin_enviar", Title = "Documentos sin enviar", PageName = "ConsultarDocSinEnviarPage" });
            if (Permiso(Settings.ConsultaCompras))
            {
                Menus.Add(new MenuItemViewModel { Icon = "ic_menu_compras", Title = "Consultar Compras", PageName = "ConsultarComprasPage" });
            }
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_productos", Title = "Lista Productos", PageName = "ProductosPage" });
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_actualizacion", Title = "Actualización", PageName = "ActualizacionPage" });
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_impresion", Title = "Impresión", PageName = "ImpresionPage" });
            Menus.Add(new MenuItemViewModel { Icon = "ic_menu_configuracion", Title = "Configuración", PageName = "ConfiguracionPage" });
        }


        /// <summary>
        /// Un permiso guardado como texto; vacío cuenta como falso.
        /// </summary>
        private static bool Permiso(string valor)
        {
            // TryParse ignores case and surrounding white space, so "True" and " true " grant the
            // permission, while null, empty, "1" or "False" all deny it.
            return bool.TryParse(valor, out bool permiso) && permiso;
        }
        #endregion
    }
}
