/*
 * Code-behind for a popup whose layout is declared in XAML, compiled at build time and loaded on
 * construction.
 */
using BrariTor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboDocumentoSeleccionadoPopup
    {
       
        public ReciboDocumentoSeleccionadoPopup()
        {
            // Creates the elements declared in the paired XAML; without this call the popup shows
            // nothing.
            InitializeComponent();
        }


    }
}
