/*
 * Code-behind for a Xamarin.Forms page whose layout comes wholly from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaClientesPage : ContentPage
    {
        public ProformaClientesPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
