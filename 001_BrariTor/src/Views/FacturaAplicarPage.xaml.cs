/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaAplicarPage : ContentPage
    {
        public FacturaAplicarPage()
        {
            // Builds the XAML-declared controls before any are used.
            InitializeComponent();
        }
    }
}
