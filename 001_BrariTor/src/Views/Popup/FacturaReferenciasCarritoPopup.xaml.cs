/*
 * Code-behind for a popup page that gets all its content from its compiled XAML and adds no
 * behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaReferenciasCarritoPopup : PopupPage
    {
        public FacturaReferenciasCarritoPopup()
        {
            // Builds the XAML-declared controls, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
