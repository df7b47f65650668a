using System.Collections.Generic;
namespace SistemaHonorarios
{
    public partial class ClassBaseDatos
    {
        /// <summary>
        /// Tablas de la base de trabajo con sus campos: {nombre, tipo (ENTERO, NUMEROLARGO, FECHA,
        /// CARACTER, CARACTERLARGO, DECIMAL, BOOL, FOTO), largo, "NO" o "", título ("" sin título)}.
        /// </summary>
        public static readonly Dictionary<string, string[,]> CamposTablas = new Dictionary<string, string[,]>
        {
        };

        public string[,] Campos(string Tabla)
        {
            string[,] Cmp;
            return CamposTablas.TryGetValue(Tabla, out Cmp) ? Cmp : new string[0, 5];
        }
    }
}
