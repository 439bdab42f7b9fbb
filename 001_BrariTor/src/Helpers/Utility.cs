using System;
using System.Data;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariTor.Helpers
{
    /// <summary>
    /// Funciones de uso general de la aplicación.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Indica si el teléfono tiene conexión a Internet.
        /// </summary>
        public static async Task<bool> CheckConnection()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Crea un objeto con los valores de la fila: cada propiedad pública toma la columna de su
        /// mismo nombre. Las columnas sin propiedad y los valores nulos se ignoran; un valor que no
        /// se puede convertir lanza la excepción.
        /// </summary>
        public static T ToObject<T>(DataRow row) where T : new()
        {
            T objeto = new T();
            foreach (var propiedad in typeof(T).GetProperties())
            {
                if (!propiedad.CanWrite || !row.Table.Columns.Contains(propiedad.Name))
                {
                    continue;
                }
                object valor = row[propiedad.Name];
                if (valor == DBNull.Value)
                {
                    continue;
                }
                propiedad.SetValue(objeto, propiedad.PropertyType == typeof(string)
                    ? valor.ToString()
                    : Convert.ChangeType(valor, propiedad.PropertyType, CultureInfo.InvariantCulture));
            }
            return objeto;
        }
    }
}
