using System;
using System.Data;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    public partial class FormPrincipal
    {
        /// <summary>
        /// Corrección monetaria del año en uso (ClassCorMon, tabla Cm; DBF_ lee CORMONET): importa la
        /// planilla del SII, muestra y graba la grilla del año, graba o elimina un mes, calcula factores.
        /// </summary>
        partial void MenuCorreccion()
        {
            ToolStripMenuItem Cor = AgregaMenu("&Corrección monetaria");
            Func<ClassCorMon> Cm = () => EnUso(() => new ClassCorMon(false) { Ano_ = ClassParametros.AnoTrabajo, Mes_ = 12 });
            AgregaItem(Cor, "&Importar planilla SII", () =>
            {
                string Archivo = Pregunta("Archivo Excel (.xls, .xlsx)", "");
                string Hoja = Archivo == null ? null : Pregunta("Hoja", "Hoja1");
                if (Hoja == null) return;
                Cm().TraspasaSii(Archivo, Hoja);
                MuestraTabla(Cm().TablaDtg());
            });
            AgregaItem(Cor, "&Ver año", () => MuestraTabla(Cm().TablaDtg()));
            AgregaItem(Cor, "&Grabar año", () =>
            {
                Grilla.EndEdit();
                Estado.Text = Cm().Graba() ? "Año grabado" : "Error: " + ClassParametros.Mensaje;
            });
            AgregaItem(Cor, "Grabar &mes", () => Estado.Text = Cm().GrabaLinea() ? "Mes grabado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Cor, "&Eliminar mes", () => Estado.Text = Cm().Elimina() ? "Mes eliminado" : "Error: " + ClassParametros.Mensaje);
            AgregaItem(Cor, "&Calcular", () =>
            {
                string Valor = Pregunta("Valor a reajustar", "1000");
                if (Valor == null) return;
                ClassCorMon C = Cm();
                C.Recupera();
                string Mes = C.Mes_.ToString(), Ano = C.Ano_.ToString();
                DataTable Dt = new DataTable();
                Dt.Columns.Add("MesBuscado", typeof(int));
                Dt.Columns.Add("Factor", typeof(double));
                Dt.Columns.Add("Porcentaje", typeof(double));
                Dt.Columns.Add("FactorDecimal", typeof(double));
                Dt.Columns.Add("ValorReajustado", typeof(double));
                for (int m = 1; m <= 13; m++)
                {
                    string Mb = m.ToString();
                    Dt.Rows.Add(m, C.Factor(Mes, Ano, Mb), C.Porcentaje(Mes, Ano, Mb), C.FactorDecimal(Mes, Ano, Mb),
                        C.ValorReajustado(Convert.ToDouble(Valor), Mes, Ano, Mb));
                }
                MuestraTabla(Dt);
            });
            AgregaItem(Cor, "&Reajustar capital", () =>
            {
                string Capital = Pregunta("Capital", "1000");
                string Fecha = Capital == null ? null : Pregunta("Fecha", new DateTime(ClassParametros.AnoTrabajo, 1, 1).ToShortDateString());
                if (Fecha == null) return;
                Estado.Text = "Reajustado: " + new ClassBaseDatos().Reajuste(Convert.ToInt64(Capital), Convert.ToDateTime(Fecha)).ToString("n0");
            });
        }
    }
}
