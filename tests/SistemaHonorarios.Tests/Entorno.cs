/*
 * Prepares each test's surroundings. Nuevo makes a unique temporary folder and starts the program
 * on settings that point its working Access database and two dBase folders inside it. Sql and
 * Inserta then write rows into that working database. Carpeta, CarpetaDbf and CarpetaCliente are
 * static and are reset by every Nuevo, which is why parallel test runs are switched off below.
 */
using System;
using System.Collections.Specialized;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SistemaHonorarios.Tests
{
    /// <summary>
    /// A fresh working database and folders for one test, set up through the program's own start.
    /// </summary>
    static class Entorno
    {
        public static string Carpeta;
        public static string CarpetaDbf;
        public static string CarpetaCliente;

        public static void Nuevo()
        {
            // A new GUID folder for each call (format N, 32 hex digits) keeps every test's files
            // apart from those of other tests and earlier runs.
            Carpeta = Path.Combine(Path.GetTempPath(), "SistemaHonorarios.Tests", Guid.NewGuid().ToString("N"));
            CarpetaDbf = Path.Combine(Carpeta, "Dbf");
            // Only the dBase folder is created here; the CarpetaCliente path mirrors the
            // CarpetaSistema and CodigoCliente settings below.
            CarpetaCliente = Path.Combine(Carpeta, "Datos", "101");
            Directory.CreateDirectory(CarpetaDbf);
            var Ajustes = new NameValueCollection
            {
                { "BaseDatosDefecto", "Access" },
                { "ConexionDefecto", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(Carpeta, "Trabajo.mdb") },
                { "ConexionDbf", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CarpetaDbf + ";Extended Properties=dBASE IV" },
                { "ConexionCliente", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + CarpetaCliente + ";Extended Properties=dBASE IV" },
                { "CarpetaSistema", "Datos" },
                { "RutCliente", "76543210" },
                { "DigCliente", "3" },
                { "RazonSocialCliente", "Cliente de Prueba Ltda" },
                { "CodigoCliente", "101" },
                { "AnoTrabajo", "2024" },
            };
            Program.Inicia(Ajustes, Carpeta);
        }

        /// <summary>Runs each statement on the working database through the program's Graba.</summary>
        public static void Sql(params string[] Ordenes)
        {
            // The first failing statement stops the test, and its message shows that statement and
            // ClassParametros.Mensaje.
            foreach (string Orden in Ordenes)
                Assert.True(new ClassBaseDatos().Graba(Orden), Orden + ": " + ClassParametros.Mensaje);
        }

        /// <summary>Inserts one row into the working database, its values as parameters.</summary>
        public static void Inserta(string Tabla, string Columnas, params object[] Valores)
        {
            using (var Cnn = new OleDbConnection(ClassParametros.ConexionDefecto))
            {
                Cnn.Open();
                // Table and column names go straight into the text, while values are bound to
                // positional ? markers, since OleDb ignores parameter names.
                var Cmd = new OleDbCommand("INSERT INTO " + Tabla + " (" + Columnas + ") VALUES (" + string.Join(",", Valores.Select(v => "?")) + ")", Cnn);
                // A null becomes DBNull.Value, so that column is stored as NULL.
                foreach (var V in Valores) Cmd.Parameters.AddWithValue("?", V ?? DBNull.Value);
                Cmd.ExecuteNonQuery();
            }
        }
    }
}
