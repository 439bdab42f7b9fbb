/*
 * Code-behind for FacturaClientesPage; it only builds its XAML-defined content, compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FacturaClientesPage : ContentPage
    {
        public FacturaClientesPage()
        {
            InitializeComponent();
        }
    }
}
