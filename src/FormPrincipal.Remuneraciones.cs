/*
 * Builds the Remunerations menu around one ClassPersDatosVariables kept in the property grid. Its
 * month, year and Rut_ are edited there, and every item reads them. Cost-centre items share one
 * prompt: null cancels, blank means all, and any other text is a centre. The legacy DBF items go
 * in their own submenu. MenuCalculo runs last, so the calculation and payslip items it adds to
 * MenuRem come after these.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    // Menú "&Remuneraciones" (MenuRem), hecho una vez aquí. Los trabajos del cálculo y las
    // liquidaciones agregan sus ítems a MenuRem en su propio archivo, implementando MenuCalculo(),
    // que se llama al final de MenuRemuneraciones; la clase en uso es la de DatosVar().
    public partial class FormPrincipal
    {
        /// <summary>
        /// A field rather than a local, so the partial that implements MenuCalculo can add items to
        /// the same menu.
        /// </summary>
        internal ToolStripMenuItem MenuRem;

        /// <summary>
        /// If no part of the class implements it, the compiler removes both the declaration and its
        /// call.
        /// </summary>
        partial void MenuCalculo();

        /// <summary>
        /// La clase en uso del área: mes y año editables (PerMes_, PerAño_), Rut_ del trabajador.
        /// </summary>
        private ClassPersDatosVariables DatosVar()
        {
            // A new object starts at month 1 of the working year. It is reused while the grid
            // shows this type.
            return EnUso(() => new ClassPersDatosVariables { PerMes_ = 1, PerAño_ = ClassParametros.AnoTrabajo });
        }

        /// <summary>
        /// Datos variables del mes (PerVariable), libro de remuneraciones, resumen y archivo de pago,
        /// sumas de tres meses y el enlace con los archivos antiguos (DBF) del cliente.
        /// </summary>
        partial void MenuRemuneraciones()
        {
            MenuRem = AgregaMenu("&Remuneraciones");
            Func<string> Cc = () => Pregunta("Centro de costo (vacío: todos)", "");
            AgregaItem(MenuRem, "&Datos del trabajador", () => { DatosVar().RecuperaDatosVar(); Propiedades.Refresh(); });
            AgregaItem(MenuRem, "&Grabar datos del trabajador", () => Estado.Text = DatosVar().GrabaParam() ? "Datos grabados" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(MenuRem, "&Eliminar datos del trabajador", () => Estado.Text = DatosVar().Elimina() ? "Datos eliminados" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(MenuRem, "&Fila del trabajador", () => MuestraTabla(DatosVar().RecuperaRut()));
            AgregaItem(MenuRem, "Datos &variables del mes", () => MuestraTabla(DatosVar().RecuperaParaDvar()));
            AgregaItem(MenuRem, "Grabar día&s de la grilla", () =>
            {
                // EndEdit commits a cell still being edited, so the last value typed reaches the
                // DataTable before it is read.
                Grilla.EndEdit();
                ClassPersDatosVariables D = DatosVar();
                // The grid must be bound to a DataTable with Rut and DiasTrab columns, or the cast
                // or lookup throws and AgregaItem shows the error. The same object is reused for
                // each row, so afterwards Rut_ holds the last row's rut.
                foreach (DataRow Dr in ((DataTable)Grilla.DataSource).Rows)
                {
                    D.Rut_ = Convert.ToInt32(Dr["Rut"]);
                    D.DiasTrab_ = Convert.ToDouble(Dr["DiasTrab"]);
                    D.GrabaMasivo("DiasTrab");
                }
                Estado.Text = "Días grabados";
            });
            AgregaItem(MenuRem, "¿&Mes vacío?", () => Estado.Text = DatosVar().Vacio() ? "Mes sin datos variables" : "Mes con datos variables");
            AgregaItem(MenuRem, "Datos &calculados del trabajador", () => { DatosVar().RecuperaDatos(false); MuestraTabla(DatosVar().Dt_); Propiedades.Refresh(); });
            AgregaItem(MenuRem, "&Todos los trabajadores", () =>
            {
                string C = Cc();
                if (C == null) return;
                // For example, "" gives (false, 0, false) and "3" gives (true, 3, false). Text
                // that is not a number throws FormatException, which goes to the status line.
                DatosVar().RecuperaTodos(C != "", C == "" ? 0 : Convert.ToInt32(C), false);
                MuestraTabla(DatosVar().Dts_);
            });
            AgregaItem(MenuRem, "&Libro de remuneraciones", () =>
            {
                string C = Cc();
                if (C == null) return;
                // The book comes back as a DataSet, and the grid shows its table named after
                // Tablas.PerVariable.
                MuestraTabla(DatosVar().LibroRem(false, C != "", C == "" ? "0" : C).Tables[Tablas.PerVariable.ToString()]);
            });
            AgregaItem(MenuRem, "Resumen de &pago", () =>
            {
                string C = Cc();
                if (C == null) return;
                MuestraTabla(DatosVar().ResumenPago(C != "", C == "" ? "0" : C).Tables["Resumen"]);
            });
            AgregaItem(MenuRem, "&Archivo de pago (Banco 16)", () =>
            {
                string C = Cc();
                // A cancelled cost centre skips the date prompt and leaves Fecha null. The
                // proposed date is today as yyyy-MM-dd.
                string Fecha = C == null ? null : Pregunta("Fecha de pago", DateTime.Today.ToString("yyyy-MM-dd"));
                if (Fecha == null) return;
                ClassPersDatosVariables D = DatosVar();
                // 16 is the bank in the menu text. The string GeneraArchPago returns goes to the
                // status line.
                MuestraArchivo(D.GeneraArchPago(D.ResumenPago(C != "", C == "" ? "0" : C), 16, Fecha));
            });
            AgregaItem(MenuRem, "Últimos t&res meses", () =>
            {
                string Desde = Pregunta("Desde (mes-año)", "1-" + ClassParametros.AnoTrabajo);
                string Hasta = Desde == null ? null : Pregunta("Hasta (mes-año)", "3-" + ClassParametros.AnoTrabajo);
                if (Hasta == null) return;
                // "3-" plus the working year splits into {3, year}. An entry with no dash makes
                // the index [1] throw, and the error is shown.
                string[] De = Desde.Split('-'), Ha = Hasta.Split('-');
                Int64[] T = DatosVar().UltimosTresMeses(new int[] { Convert.ToInt32(De[0]), Convert.ToInt32(De[1]) },
                    new int[] { Convert.ToInt32(Ha[0]), Convert.ToInt32(Ha[1]) });
                // T[0] is the taxable amount and T[1] is overtime, both with thousands separators.
                // T[2] is days.
                Estado.Text = "Imponible " + T[0].ToString("n0") + ", horas extra " + T[1].ToString("n0") + ", días " + T[2].ToString();
            });
            // The legacy DBF-file items go in a submenu of MenuRem.
            ToolStripMenuItem Ant = new ToolStripMenuItem("Archivos a&ntiguos");
            MenuRem.DropDownItems.Add(Ant);
            AgregaItem(Ant, "&Datos del mes (DBF)", () => MuestraTabla(DatosVar().RecuperaDbf().Tables[Tablas.PerVariable.ToString()]));
            AgregaItem(Ant, "Datos del &trabajador (DBF)", () => { MuestraTabla(DatosVar().CargaDatosDbf()); Propiedades.Refresh(); });
            AgregaItem(Ant, "&Libro de remuneraciones (DBF)", () =>
            {
                string C = Cc();
                if (C == null) return;
                // Here the cost-centre text is passed as typed, so a blank stays "" rather than
                // becoming "0".
                MuestraTabla(DatosVar().LibroRem(true, C != "", C).Tables[Tablas.PerVariable.ToString()]);
            });
            AgregaItem(Ant, "T&raspasar al mes", () =>
            {
                DatosVar().TraspasaDesdeAlvevik(true, Tablas.PerVariable.ToString());
                // The month's variable data is reloaded to show what the transfer left.
                MuestraTabla(DatosVar().RecuperaParaDvar());
            });
            AgregaItem(Ant, "D&iferencias de líquidos", () => MuestraTabla(DatosVar().DifDbf()));
            AgregaItem(Ant, "&Convertir al formato de la base", () => MuestraTabla(DatosVar().TransfDbfSql().Tables[Tablas.PerVariable.ToString()]));
            AgregaItem(Ant, "Mes en la &base", () => MuestraTabla(DatosVar().RecuperaSisco().Tables[Tablas.PerVariable.ToString()]));
            MenuCalculo();
        }
    }
}
