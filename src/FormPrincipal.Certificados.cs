using System;
using System.Data;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    public partial class FormPrincipal
    {
        /// <summary>
        /// Certificados de honorarios del cliente y año en uso (ClassCertiHon, tabla CertificadoHonorarios,
        /// desde el libro de honorarios): cálculo, consulta, datos de impresión, archivo DJ1879 y cuadratura.
        /// Certificado e impresión son del proveedor CerHRut_, o de todos con CerHRut_ en 0.
        /// </summary>
        partial void MenuCertificados()
        {
            ToolStripMenuItem Cer = AgregaMenu("Cer&tificados");
            Func<ClassCertiHon> Cert = () => EnUso(() => new ClassCertiHon { CerHEmpresa_ = ClassParametros.RutCliente, CerHAño_ = ClassParametros.AnoTrabajo });
            AgregaItem(Cer, "&Calcular certificados", () =>
            {
                new ClassCertiHon { CerHEmpresa_ = Cert().CerHEmpresa_, CerHAño_ = Cert().CerHAño_ }.CalculoCert(Barra, Etiqueta);
                Propiedades.Refresh();
                MuestraTabla(Cert().RecuperaTodo());
            });
            AgregaItem(Cer, "&Ver certificados", () => MuestraTabla(Cert().Certificados().Tables["Resumen"]));
            AgregaItem(Cer, "Certificado del &proveedor", () =>
            {
                DataSet Ds = Cert().Certificado(Cert().CerHRut_ == 0, Cert().CerHRut_);
                DataTable Dt = Ds.Tables["Detalle"].Copy();
                Dt.Merge(Ds.Tables["Resumen"]);
                MuestraTabla(Dt);
            });
            AgregaItem(Cer, "Datos de &impresión", () => MuestraTabla(Cert().ImpriCerti(Cert().CerHRut_ == 0).Tables["CTACTE"]));
            AgregaItem(Cer, "Archivo &DJ1879", () => MuestraArchivo(Cert().Genera1879()));
            AgregaItem(Cer, "C&uadratura", () => MuestraTabla(Cert().Cuadratura()));
        }
    }
}
