/*
 * Reads and writes the app's persisted key-value settings through the Plugin.Settings store
 * returned by CrossSettings.Current, with each property mapped to one fixed string key and holding
 * a string. Getters return the empty string when a key was never written, so an unset value and a
 * stored empty one read the same. Writes go straight to the store, nothing is kept in this class,
 * and no call order is needed. Only Contrasenna changes its input before storing it, so reading it
 * back never returns what was written.
 */
using System;
using System.Security.Cryptography;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace BrariTor.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        // variables para almacenar datos en caché
        private const string id_Usuario = "Usuario";
        /// <summary>
        /// These key strings are the names values persist under, so renaming one leaves anything
        /// stored under the old name unreachable by these properties.
        /// </summary>
        private const string id_Contrasenna = "Contrasenna";
        private const string id_Usuario_tem = "Usuario_tem";
        private const string id_Contrasenna_tem = "Contrasenna_tem";
        private const string id_HaceVentas = "HaceVentas";
        private const string id_HacePreVentas = "HacePreVentas";
        private const string id_HaceDevoluciones = "HaceDevoluciones";
        private const string id_HaceRecibos = "HaceRecibos";
        private const string id_ConsultaCompras = "ConsultaCompras";
        private const string id_Version = "Version";
        private const string id_NombreEmisor = "NombreEmisor";
        private const string id_SiguientePago = "SiguientePago";
        private const string id_AppUsaERP = "AppUsaERP";
        /// <summary>
        /// Shared default for every getter, so a missing key reads as an empty string rather than
        /// null.
        /// </summary>
        private static readonly string stringDefault = string.Empty;

        /// <summary>
        /// Expression-bodied, so CrossSettings.Current is looked up on every get and set instead of
        /// being held in a field.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string Usuario
        {
            get => AppSettings.GetValueOrDefault(id_Usuario, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_Usuario, value);
        }

        // Solo indica que hay una contraseña guardada: se guarda su resumen con sal (PBKDF2), no
        // la contraseña, y el vacío se guarda tal cual.
        public static string Contrasenna
        {
            get => AppSettings.GetValueOrDefault(id_Contrasenna, stringDefault);
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The integer arguments ask for a fresh random 16-byte salt and 10000
                    // iterations. With no hash algorithm given, the derivation uses HMAC-SHA1, so
                    // a check must repeat it with the same salt, count and algorithm.
                    using (var resumen = new Rfc2898DeriveBytes(value, 16, 10000))
                    {
                        // Stores the Base64 salt and the Base64 32-byte key joined by ':', which
                        // Base64 never uses, so a check can split there safely. Sixteen bytes
                        // encode to 24 characters and 32 bytes to 44, so the stored text is always
                        // 69 characters. Because the salt is new each time, setting the same
                        // password twice stores different strings.
                        value = Convert.ToBase64String(resumen.Salt) + ":" + Convert.ToBase64String(resumen.GetBytes(32));
                    }
                }
                AppSettings.AddOrUpdateValue(id_Contrasenna, value);
            }
        }

        public static string Usuario_tem
        {
            get => AppSettings.GetValueOrDefault(id_Usuario_tem, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_Usuario_tem, value);
        }

        /// <summary>
        /// Kept under its own key, apart from Contrasenna, and, unlike that setter, this one writes
        /// the value unchanged.
        /// </summary>
        public static string Contrasenna_tem
        {
            get => AppSettings.GetValueOrDefault(id_Contrasenna_tem, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_Contrasenna_tem, value);
        }


        /// <summary>
        /// Stored as a string, while TUsuario holds HaceVentas and the other permission flags as
        /// bool, so any copy between them goes through a text form.
        /// </summary>
        public static string HaceVentas
        {
            get => AppSettings.GetValueOrDefault(id_HaceVentas, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_HaceVentas, value);
        }

        public static string HacePreVentas
        {
            get => AppSettings.GetValueOrDefault(id_HacePreVentas, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_HacePreVentas, value);
        }

        public static string HaceDevoluciones
        {
            get => AppSettings.GetValueOrDefault(id_HaceDevoluciones, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_HaceDevoluciones, value);
        }
        public static string HaceRecibos
        {
            get => AppSettings.GetValueOrDefault(id_HaceRecibos, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_HaceRecibos, value);
        }
        public static string ConsultaCompras
        {
            get => AppSettings.GetValueOrDefault(id_ConsultaCompras, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_ConsultaCompras, value);
        }
        public static string Version
        {
            get => AppSettings.GetValueOrDefault(id_Version, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_Version, value);
        }
        public static string NombreEmisor
        {
            get => AppSettings.GetValueOrDefault(id_NombreEmisor, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_NombreEmisor, value);
        }
        /// <summary>
        /// A string here, whereas TUsuario.SiguientePago is a DateTime, so the text format depends
        /// on whoever writes it.
        /// </summary>
        public static string SiguientePago
        {
            get => AppSettings.GetValueOrDefault(id_SiguientePago, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_SiguientePago, value);
        }
        public static string AppUsaERP
        {
            get => AppSettings.GetValueOrDefault(id_AppUsaERP, stringDefault);
            set => AppSettings.AddOrUpdateValue(id_AppUsaERP, value);
        }
    }
}
