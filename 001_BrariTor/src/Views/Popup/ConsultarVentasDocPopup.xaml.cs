/*
 * Declares a popup page whose layout comes entirely from its compiled XAML and adds no behavior of
 * its own.
 */
using BrariTor.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarVentasDocPopup : PopupPage
    {
        public ConsultarVentasDocPopup()
        {
            // Loads the controls declared in the XAML markup into this popup.
            InitializeComponent();
        }
    }
}
