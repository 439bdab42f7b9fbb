namespace BrariTor.Droid
{
    using System.Resources;
    using Android.App;
    using Android.Content;
    using Android.Util;
    using Android.Widget;
    using BrariTor.Modelos;

    /// <summary>
    /// Empty subclass; all behaviour comes from the shared WebUtility base.
    /// </summary>
    public class WebUtilityAndroid : WebUtility
    {
    }
}
