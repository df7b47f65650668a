using System.Data;

namespace SistemaHonorarios
{
    /// <summary>
    /// Empresa (tabla Empresas, clave EmRut) con su representante legal.
    /// </summary>
    class ClassEmpresas
    {
        private int EmRut = 0;
        private long EmRepLegRut = 0;
        private string EmRepLegDv = "";

        private DataTable DtEmpresa;
        private string Tabla = Tablas.Empresas.ToString();

        public int EmRut_
        {
            get { return EmRut; }
            set { EmRut = value; }
        }

        public long EmRepLegRut_
        {
            get { return EmRepLegRut; }
            set { EmRepLegRut = value; }
        }

        public string EmRepLegDv_
        {
            get { return EmRepLegDv; }
            set { EmRepLegDv = value; }
        }

        /// <summary>
        /// Copia la primera fila de DtEmpresa en los campos; sin filas, los campos quedan como estaban.
        /// </summary>
        public void LlenaClase()
        {
            if (DtEmpresa.Rows.Count > 0)
            {
                long.TryParse(DtEmpresa.Rows[0]["EmRepLegRut"].ToString(), out EmRepLegRut);
                EmRepLegDv = DtEmpresa.Rows[0]["EmRepLegDv"].ToString();
            }
        }

        /// <summary>
        /// Carga la empresa cuyo EmRut está puesto.
        /// </summary>
        public void RecuperaDatos()
        {
            Subruti Sub = new Subruti();
            DtEmpresa = Sub.Consulta(new DataTable(), "SELECT * FROM " + Tabla + " WHERE EmRut=?", ClassParametros.ConexionSisconta, EmRut);
            LlenaClase();
        }
    }
}
