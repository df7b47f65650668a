/*
 * Builds the Personal menu over one ClassPersonalW kept in the property grid. Every item works on
 * whatever worker, month and year that object holds. Prompts go through Pregunta, and a null
 * answer means the user cancelled, so the item stops. Results go to the data grid or the status
 * line. Items that need a loaded worker, such as the settlement and the contract, call
 * Recupera(false) first so the call uses the current record.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    public partial class FormPrincipal
    {
        /// <summary>
        /// Personal del cliente, mes y año en uso (ClassPersonalW, tabla Personal; el rut del trabajador
        /// se escribe en la grilla de propiedades): trabajadores, traspaso desde los archivos antiguos,
        /// finiquito, contrato, caja de compensación y traspaso de datos del mes anterior.
        /// </summary>
        partial void MenuPersonal()
        {
            ToolStripMenuItem Per = AgregaMenu("&Personal");
            // A new object starts at the current calendar month, not month 1, and at the working
            // year.
            Func<ClassPersonalW> P = () => EnUso(() => new ClassPersonalW(ClassParametros.RutCliente, DateTime.Now.Month.ToString(), ClassParametros.AnoTrabajo.ToString()));
            // Default "N". A cancel gives null, which becomes "" and so counts as no.
            Func<string, bool> Si = (Titulo) => (Pregunta(Titulo + " (S/N)", "N") ?? "").ToUpper() == "S";
            AgregaItem(Per, "&Recuperar trabajador", () => { P().Recupera(false); MuestraTabla(P().PerDts_); Propiedades.Refresh(); });
            AgregaItem(Per, "&Grabar trabajador", () => Estado.Text = P().Graba() ? "Trabajador grabado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Per, "&Eliminar trabajador", () => Estado.Text = P().Elimina() ? "Trabajador eliminado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Per, "&Lista de ayuda", () => { P().RecuperaAyuda(); MuestraTabla(P().PerDts_); });
            AgregaItem(Per, "&Todos los trabajadores", () =>
            {
                string Cc = Pregunta("Centro de costo (vacío: todos)", "");
                if (Cc == null) return;
                int CcNum;
                // With no number, CcNum stays 0. For example, "" leads to RecuperaToda(false, 0)
                // and "5" to (true, 5). A non-blank text that is not a number still asks for
                // filtering, with 0.
                int.TryParse(Cc, out CcNum);
                P().RecuperaToda(Cc.Trim().Length > 0, CcNum);
                MuestraTabla(P().DtToda_);
            });
            AgregaItem(Per, "T&otal de trabajadores", () => Estado.Text = "Trabajadores: " + P().TotalEmpleados());
            AgregaItem(Per, "&Descripción de código", () =>
            {
                string Cual = Pregunta("Lista (ECIVIL, PACTADO, CONTRATO, CESANTIA)", "ECIVIL");
                // The prompts are chained: cancelling the first skips the second and leaves Codigo
                // null, so one check covers both.
                string Codigo = Cual == null ? null : Pregunta("Código", "1");
                if (Codigo == null) return;
                Estado.Text = P().Descripcion(Cual, Codigo);
            });
            AgregaItem(Per, "&Importar trabajador (DBF)", () => { P().Recupera(true); Propiedades.Refresh(); });
            AgregaItem(Per, "Importar &mes (DBF)", () =>
            {
                P().RecuperaDbf(true);
                // After the month is imported, every worker is reloaded with no cost-centre filter
                // so the import can be seen.
                P().RecuperaToda(false, 0);
                MuestraTabla(P().DtToda_);
            });
            AgregaItem(Per, "&Finiquito", () =>
            {
                ClassPersonalW W = P();
                W.Recupera(false);
                // The worker is recovered first so that P_Rut, company, month and year are
                // current.
                DataSet Ds = W.Finiquito1(W.P_Rut.ToString(), W.PerEmpresa_.ToString(), W.PerMes_.ToString(), W.PerAño_.ToString());
                // The data set's own table is copied, so the merges leave it unchanged. The three
                // tables go into one grid.
                DataTable Dt = Ds.Tables["Dcodmmaa"].Copy();
                Dt.Merge(Ds.Tables["Finiquit"]);
                Dt.Merge(Ds.Tables["Textos"]);
                MuestraTabla(Dt);
                Propiedades.Refresh();
            });
            AgregaItem(Per, "Listado de fi&niquitos", () =>
            {
                // The default is the worker's month, and blank asks for all months.
                string Mes = Pregunta("Mes (vacío: todos)", P().PerMes_.ToString());
                if (Mes == null) return;
                MuestraTabla(P().ListadoFiniquito(P().PerEmpresa_.ToString(), Mes, P().PerAño_.ToString()));
            });
            AgregaItem(Per, "&Contrato", () =>
            {
                string Horario = Pregunta("Horario (líneas separadas por ;)", "Lunes a viernes de 9:00 a 18:00");
                string Direc = Horario == null ? null : Pregunta("Lugar de trabajo", "");
                if (Direc == null) return;
                ClassPersonalW W = P();
                W.Recupera(false);
                // Each ';' starts a new line. For example, "Mon-Fri 9-18;Sat 9-13" gives two
                // schedule lines.
                MuestraTabla(W.Contrato(TbVir.FormatoContrato.ToString(), Horario.Split(';'), Direc).Tables["Textos"]);
                Propiedades.Refresh();
            });
            // The yes/no dialog opens while the arguments are evaluated, before the query runs.
            AgregaItem(Per, "CCAF ingre&sos", () => MuestraTabla(P().CcafIngresos(P().PerAño_.ToString(), Si("¿Solo con cargas?"))));
            AgregaItem(Per, "CCAF declaración &jurada", () =>
            {
                string Opciones = Pregunta("Opciones (Totalizado u otra)", "Totalizado");
                if (Opciones == null) return;
                MuestraTabla(P().DjCcaf(P().PerAño_.ToString(), Opciones, Si("¿Solo con cargas?")));
            });
            AgregaItem(Per, "CCAF &archivo", () =>
            {
                string Caja = Pregunta("Caja (18 Septiembre, La Araucana u otra)", "18 Septiembre");
                string Formato = Caja == null ? null : Pregunta("Formato (.CSV (virtual), .CSV (Correo Elect), .XLS)", ".CSV (virtual)");
                if (Formato == null) return;
                // CreateDirectory does nothing if folder 999 already exists.
                Directory.CreateDirectory(Path.Combine(ClassParametros.CarpetaSistema, "999"));
                P().ArchivoIngCcaf(Caja, Formato, P().PerAño_.ToString(), ref Grilla, Si("¿Solo con cargas?"));
                // ".XLS" stays ".XLS", and either CSV choice becomes ".csv". Any other format
                // leaves the status empty instead of showing a path.
                string Extension = Formato == ".XLS" ? ".XLS" : Formato == ".CSV (virtual)" || Formato == ".CSV (Correo Elect)" ? ".csv" : null;
                MuestraArchivo(Extension == null ? "" : Path.Combine(ClassParametros.CarpetaSistema, "999", ClassParametros.RutCliente.ToString() + Extension));
            });
            AgregaItem(Per, "Tras&paso del mes anterior", () =>
            {
                string Rut = Pregunta("Rut (vacío: todos)", "");
                if (Rut == null) return;
                // A blank rut passes true, so every worker is processed, and the rut text goes
                // along as typed.
                Estado.Text = P().TraspasoHdMesAnt(Rut.Trim().Length == 0, Rut) ? "Traspaso hecho" : "Error: " + ClassParametros.Mensaje;
            });
        }
    }
}
