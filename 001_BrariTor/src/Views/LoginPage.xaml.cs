/*
 * Xamarin.Forms page code-behind whose constructor only builds the layout declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrariTor.Views
{
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
        }
    }
}
