/*
 * A popup page whose content is defined entirely in its compiled XAML, with a code-behind that
 * only loads it.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrariTor.Views.Popup;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ConsultarComprasEditarPopup : PopupPage
    {
        public ConsultarComprasEditarPopup()
        {
            // This must run before any control declared in the XAML is used.
            InitializeComponent();

        }


    }
}
