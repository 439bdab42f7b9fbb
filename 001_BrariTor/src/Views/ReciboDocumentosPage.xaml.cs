/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboDocumentosPage : ContentPage
    {
        public ReciboDocumentosPage()
        {
            // Builds the XAML controls, which stay null before this call.
            InitializeComponent();
        }
    }
}
