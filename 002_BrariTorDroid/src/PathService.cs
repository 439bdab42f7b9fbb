using System;
using System.IO;
using BrariTor.Droid;
using BrariTor.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(PathService))]

namespace BrariTor.Droid
{
    /// <summary>
    /// La base de datos se guarda en la carpeta de datos de la aplicación.
    /// </summary>
    class PathService : IPathService
    {
        public string GetDatabasePath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrariTor.db3");
        }
    }
}
