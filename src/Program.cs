/*
 * The entry point loads the client and working-year settings into the static ClassParametros,
 * makes sure the client folder exists, and runs ValidaBd for every table named in CamposTablas.
 * Only then does it open the main window. That order matters because the FormPrincipal constructor
 * reads RazonSocialCliente and AnoTrabajo for its title, and its menus read the other parameters.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for dialogs and the clipboard.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Inicia(ConfigurationManager.AppSettings, AppDomain.CurrentDomain.BaseDirectory);
            Application.EnableVisualStyles();
            Application.Run(new FormPrincipal());
        }

        /// <summary>
        /// Carga los parámetros del cliente y año de trabajo desde los ajustes (CarpetaSistema
        /// relativa a Carpeta) y deja en la base de trabajo todas las tablas que Campos describe.
        /// </summary>
        public static void Inicia(NameValueCollection Ajustes, string Carpeta)
        {
            ClassParametros.BaseDatosDefecto = Ajustes["BaseDatosDefecto"];
            ClassParametros.ConexionDefecto = Ajustes["ConexionDefecto"];
            // ConexionSisconta takes the same setting as ConexionDefecto.
            ClassParametros.ConexionSisconta = Ajustes["ConexionDefecto"];
            ClassParametros.ConexionDbf = Ajustes["ConexionDbf"];
            ClassParametros.ConexionCliente = Ajustes["ConexionCliente"];
            // If the CarpetaSistema setting is an absolute path, Path.Combine returns it and
            // ignores the base folder.
            ClassParametros.CarpetaSistema = Path.Combine(Carpeta, Ajustes["CarpetaSistema"]);
            // A missing setting converts to 0, and a non-numeric one throws before the window
            // opens.
            ClassParametros.RutCliente = Convert.ToInt32(Ajustes["RutCliente"]);
            ClassParametros.DigCliente = Ajustes["DigCliente"];
            ClassParametros.RazonSocialCliente = Ajustes["RazonSocialCliente"];
            ClassParametros.CodigoCliente = Convert.ToInt32(Ajustes["CodigoCliente"]);
            ClassParametros.AnoTrabajo = Convert.ToInt32(Ajustes["AnoTrabajo"]);
            // The folder is named by CodigoCliente, not by the rut. Nothing happens if it already
            // exists.
            Directory.CreateDirectory(Path.Combine(ClassParametros.CarpetaSistema, ClassParametros.CodigoCliente.ToString()));
            ClassBaseDatos Bd = new ClassBaseDatos();
            foreach (string Tabla in ClassBaseDatos.CamposTablas.Keys)
            {
                Bd.ValidaBd(Tabla);
            }
        }
    }
}
