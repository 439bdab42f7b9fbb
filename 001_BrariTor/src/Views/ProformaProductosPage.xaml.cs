/*
 * A Xamarin.Forms content page with compiled XAML, whose code-behind only builds the layout
 * declared in markup.
 */
using BrariTor.Models;
using BrariTor.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProformaProductosPage : ContentPage
    {
        public ProformaProductosPage()
        {
            // Creates the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();            
        }
    }
}
