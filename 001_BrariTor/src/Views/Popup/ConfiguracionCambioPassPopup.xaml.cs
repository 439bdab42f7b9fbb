/*
 * Code-behind for a Rg.Plugins.Popup page whose layout is defined in XAML and compiled at build
 * time.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfiguracionCambioPassPopup : PopupPage
    {
        public ConfiguracionCambioPassPopup()
        {
            // Builds the controls declared in the XAML.
            this.InitializeComponent();
        }
    }
}
