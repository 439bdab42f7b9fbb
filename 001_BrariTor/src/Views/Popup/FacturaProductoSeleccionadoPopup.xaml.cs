/*
 * A popup page built on the Rg.Plugins.Popup PopupPage, with its layout compiled from XAML.
 */
using Rg.Plugins.Popup;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaProductoSeleccionadoPopup : PopupPage
    {
        public FacturaProductoSeleccionadoPopup()
        {
            // Loads the XAML layout; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
