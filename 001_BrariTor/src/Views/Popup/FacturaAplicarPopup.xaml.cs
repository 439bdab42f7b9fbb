/*
 * Popup page for Rg.Plugins.Popup whose layout comes from its XAML, compiled ahead of time.
 */
using BrariTor.Models;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaAplicarPopup : PopupPage
    {
        public FacturaAplicarPopup()
        {
            // Builds the XAML-declared controls; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
