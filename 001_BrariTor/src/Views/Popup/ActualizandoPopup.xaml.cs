#pragma warning disable CS0108
#pragma warning disable CS0114
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActualizandoPopup : PopupPage
    {
        public ActualizandoPopup()
        {
            // The Locator resource must already be in application resources here, or the XAML
            // binding lookup fails.
            InitializeComponent();
        }
    }
}
