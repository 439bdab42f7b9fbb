/*
 * Code-behind for a popup page from Rg.Plugins.Popup whose layout comes from compiled XAML; the
 * constructor only builds that layout.
 */
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrariTor.ViewModels;


namespace BrariTor.Views.Popup
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ConsultarDocSinEnviarDocAplicadosPopup : PopupPage
    {
        public ConsultarDocSinEnviarDocAplicadosPopup()
        {
            // Builds the XAML-declared elements, so named elements from the markup exist only
            // after this call.
            InitializeComponent();
        }
    }
}
