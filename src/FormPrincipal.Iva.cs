/*
 * Builds the IVA menu, whose items act on the object shown in the property grid. Each click takes
 * the monthly summary or the supplier through EnUso, so any rut, year or month edited in the grid
 * is what the call uses. Save, delete and list results go to the status line or the data grid. The
 * summary and the supplier share that one grid, so opening the other one replaces the object and
 * its edits.
 */
using System;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    public partial class FormPrincipal
    {
        /// <summary>
        /// Resumen mensual de impuestos (ClassResuIva, tabla RESUIVA) del cliente, año y mes en uso, sus
        /// comparaciones con el libro de honorarios y los formularios (Ivas), y los proveedores (PROVEED).
        /// </summary>
        partial void MenuIva()
        {
            ToolStripMenuItem Iva = AgregaMenu("&IVA");
            // A new summary starts at month 1 of the client and working year. It is reused as long
            // as the grid still holds a ClassResuIva.
            Func<ClassResuIva> Resu = () => EnUso(() => new ClassResuIva { IVARUT_ = ClassParametros.RutCliente, IVAAÑO_ = ClassParametros.AnoTrabajo, IVAMES_ = 1 });
            // The refresh makes the grid show the values just loaded into the same object.
            AgregaItem(Iva, "&Recuperar mes", () => { Resu().Recupera(); Propiedades.Refresh(); });
            // When Graba returns false, the reason shown is read from ClassParametros.Mensaje.
            AgregaItem(Iva, "&Grabar mes", () => Estado.Text = Resu().Graba() ? "Mes grabado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Iva, "&Eliminar mes", () => Estado.Text = Resu().Elimina() ? "Mes eliminado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Iva, "&Datos del año", () => MuestraTabla(Resu().DatosAño()));
            AgregaItem(Iva, "&Comparar con libro de honorarios", () => MuestraTabla(Resu().ComparaLibros(false)));
            AgregaItem(Iva, "C&uadratura con formularios", () => MuestraTabla(Resu().CuadraturaIvas(false)));
            ToolStripMenuItem Prov = new ToolStripMenuItem("&Proveedores");
            Iva.DropDownItems.Add(Prov);
            // The supplier starts empty, and its key must be typed into the grid before
            // recovering.
            Func<ClassProveed> Proveed = () => EnUso(() => new ClassProveed());
            AgregaItem(Prov, "&Recuperar", () => { Proveed().RecuperaDatos(); Propiedades.Refresh(); });
            AgregaItem(Prov, "&Grabar", () => Estado.Text = Proveed().Graba() ? "Proveedor grabado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Prov, "&Todos", () => MuestraTabla(Proveed().RecuperaTodos()));
        }
    }
}
