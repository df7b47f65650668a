/*
 * Adds three items to the remuneration menu, each working on the object returned by DatosVar():
 * calculate the month, show one worker's payslip, or list all payslips, optionally for a single
 * cost center.
 */
using System.Data;
namespace SistemaHonorarios
{
    // Cálculo de remuneraciones del mes y liquidaciones: ítems del menú "&Remuneraciones" (MenuRem),
    // sobre la clase en uso DatosVar() (mes, año y Rut del trabajador).
    public partial class FormPrincipal
    {
        partial void MenuCalculo()
        {
            AgregaItem(MenuRem, "Calc&ular mes", () =>
            {
                ClassPersDatosVariables D = DatosVar();
                // A false result means the calculation failed, and the reason is read from
                // ClassParametros.Mensaje.
                Estado.Text = D.Calculo(true) ? "Mes calculado" : "Error: " + ClassParametros.Mensaje;
                MuestraTabla(D.VerLiqTodas(true, false, 0, false).Tables[Tablas.PerVariable.ToString()]);
            });
            AgregaItem(MenuRem, "Ver l&iquidación", () =>
            {
                ClassPersDatosVariables D = DatosVar();
                MuestraTabla(D.VerLiq(true, false).Tables["Liquidacion"]);
                Etiqueta.Text = D.Nombre_;
                Propiedades.Refresh();
            });
            AgregaItem(MenuRem, "Liquidaciones de t&odos", () =>
            {
                string C = Pregunta("Centro de costo (vacío: todos)", "");
                // Null means the dialog was cancelled.
                if (C == null) return;
                // Empty text turns the cost-center filter off and passes 0. Text that is not a
                // number makes Convert.ToInt32 throw, and AgregaItem shows that error in the
                // status line.
                MuestraTabla(DatosVar().VerLiqTodas(true, C != "", C == "" ? 0 : System.Convert.ToInt32(C), false).Tables[Tablas.PerVariable.ToString()]);
            });
        }
    }
}
