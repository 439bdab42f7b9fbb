/*
 * Code-behind for a popup page whose layout comes from compiled XAML; it adds no logic.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaProductoSeleccionadoPopup : PopupPage
    {
        public ProformaProductoSeleccionadoPopup()
        {
            // Loads the XAML-defined content; without it the popup shows nothing.
            InitializeComponent();
        }
    }
}
