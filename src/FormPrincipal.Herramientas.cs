using System.Windows.Forms;
namespace SistemaHonorarios
{
    public partial class FormPrincipal
    {
        /// <summary>
        /// Herramientas de datos: leer un archivo de texto separado a la grilla (Leertxt) y buscar en
        /// una tabla por código o por nombre (DevSqlLike).
        /// </summary>
        partial void MenuHerramientas()
        {
            ToolStripMenuItem Herramientas = AgregaMenu("&Herramientas");
            AgregaItem(Herramientas, "&Importar texto", () =>
            {
                string Archivo = Pregunta("Archivo de texto", "");
                string Separador = Archivo == null ? null : Pregunta("Separador", ";");
                string Encab = Separador == null ? null : Pregunta("¿Primera línea con los nombres? (S/N)", "S");
                string Origen = Encab == null ? null : Pregunta("Origen (Paperless u otro)", "");
                if (Origen == null)
                    return;
                MuestraTabla(new ClassBaseDatos().Leertxt(Archivo, Separador[0], Encab.ToUpper() == "S", Origen));
            });
            AgregaItem(Herramientas, "&Buscar", () =>
            {
                string Tabla = Pregunta("Tabla (Clientes, Empresas, PLCUENT, CentroCosto ...)", "Clientes");
                string Codigo = Tabla == null ? null : Pregunta("¿Buscar por código? (S/N)", "N");
                string Texto = Codigo == null ? null : Pregunta("Texto a buscar", "");
                if (Texto == null)
                    return;
                bool PorCodigo = Codigo.ToUpper() == "S";
                ClassBaseDatos Ba = new ClassBaseDatos();
                MuestraTabla(Ba.TablaConFiltro(Tabla, Ba.DevSqlLike(Tabla, PorCodigo, PorCodigo ? Texto : Texto.ToUpper())));
            });
        }
    }
}
