/*
 * Code-behind for a popup page built on PopupPage, its layout compiled from the paired XAML.
 */
using Rg.Plugins.Popup.Pages;
using BrariTor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaDocAplicadosPopup : PopupPage
    {
        public FacturaDocAplicadosPopup()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
