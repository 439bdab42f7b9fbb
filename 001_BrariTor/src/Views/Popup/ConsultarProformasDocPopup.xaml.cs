/*
 * A popup page from the Rg.Plugins.Popup library whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrariTor;
using BrariTor.Models;
using Rg.Plugins.Popup.Pages;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConsultarProformasDocPopup : PopupPage
    {
        public ConsultarProformasDocPopup()
        {
            // Builds the controls declared in the XAML, which cannot be used before this call.
            InitializeComponent();
        }
    }
}
