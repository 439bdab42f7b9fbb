/*
 * Popup page whose whole content comes from its compiled XAML, with no behavior of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActualizacionDocAplicadosPopup : PopupPage
    {
        public ActualizacionDocAplicadosPopup()
        {
            // Builds the controls declared in the paired XAML; without this call the popup shows
            // nothing.
            InitializeComponent();
        }
    }
}
