using System.Data;

namespace SistemaHonorarios
{
    /// <summary>
    /// Libro de honorarios (tabla LibroHonorarios): las boletas del año REANO.
    /// </summary>
    class ClassLibroHonorarios
    {
        private int REANO = 0;
        private string Tabla = Tablas.LibroHonorarios.ToString();

        public int REANO_
        {
            get { return REANO; }
            set { REANO = value; }
        }

        /// <summary>
        /// Las boletas del año, ordenadas por proveedor y mes: REMES, RERUTPRO, REFECHA, REBRUTO,
        /// Ret (retención), Pres (préstamo solidario) y REAPAGO.
        /// </summary>
        public DataTable RecuperAño()
        {
            Subruti Sub = new Subruti();
            return Sub.Consulta(new DataTable(), "SELECT REMES,RERUTPRO,REFECHA,REBRUTO,RERETEN AS Ret,REPRESTAMO AS Pres,REAPAGO FROM "
                + Tabla + " WHERE REANO=? ORDER BY RERUTPRO,REMES", ClassParametros.ConexionSisconta, REANO);
        }

        /// <summary>
        /// Totales del año por mes: [0, mes] bruto, [1, mes] retención, [2, mes] préstamo solidario;
        /// mes 1 a 12 (el índice 0 queda en cero).
        /// </summary>
        public long[,] TotalesPoMes()
        {
            long[,] Totales = new long[3, 13];
            long[] Valor = { 0, 0, 0 };
            int Mes = 0;
            DataTable Dt = RecuperAño();
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                int.TryParse(Dt.Rows[i]["REMES"].ToString(), out Mes);
                long.TryParse(Dt.Rows[i]["REBRUTO"].ToString(), out Valor[0]);
                long.TryParse(Dt.Rows[i]["Ret"].ToString(), out Valor[1]);
                long.TryParse(Dt.Rows[i]["Pres"].ToString(), out Valor[2]);
                for (int t = 0; t < 3; t++)
                    Totales[t, Mes] = Totales[t, Mes] + Valor[t];
            }
            return Totales;
        }
    }
}
