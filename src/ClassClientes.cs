using System.Data;

namespace SistemaHonorarios
{
    /// <summary>
    /// Clientes (prestadores) de la tabla Clientes, por CRut; el archivo antiguo es PROVEED de la
    /// carpeta dBase (MAEPRUT, MAEPRAS, MAEPAPE, MAEPAPM).
    /// </summary>
    class ClassClientes
    {
        private int CRut = 0;
        private string Rs = "";
        private DataTable DtDbf;

        private string Tabla = Tablas.Clientes.ToString();

        public int C_CRut
        {
            get { return CRut; }
            set { CRut = value; }
        }

        /// <summary>
        /// Nombre o razón social seguido de los apellidos.
        /// </summary>
        public string Rs_
        {
            get { return Rs; }
            set { Rs = value; }
        }

        public DataTable DtDbf_
        {
            get { return DtDbf; }
            set { DtDbf = value; }
        }

        /// <summary>
        /// Carga el cliente de C_CRut y arma su nombre en Rs_.
        /// </summary>
        public void RecuperaDatos()
        {
            ClassBaseDatos Sql = new ClassBaseDatos();
            DataTable Dt = RecuperaDatos(false, "");
            Rs = Sql.LlenaRs(ref Dt, CRut.ToString());
        }

        /// <summary>
        /// Tabla Clientes con el were que viene; con Dbf, el archivo PROVEED (DtDbf_).
        /// </summary>
        public DataTable RecuperaDatos(bool Dbf, string Were)
        {
            if (Dbf)
            {
                RecuperaDbf(Were);
                return DtDbf;
            }
            ClassBaseDatos Sql = new ClassBaseDatos();
            return Sql.TablaConFiltro(Tabla, "SELECT CRut,CDv,CNombreRs,CApPaterno,CApMaterno FROM " + Tabla + Were);
        }

        /// <summary>
        /// Llena DtDbf_ con el archivo PROVEED de la carpeta dBase, con el were que viene.
        /// </summary>
        public void RecuperaDbf(string Were)
        {
            Subruti Subs = new Subruti();
            DtDbf = Subs.Tabla("PROVEED", Were);
        }
    }
}
