using System;
using System.Data;
namespace SistemaHonorarios
{
    class ClassLibroHonorarios { public int REANO_ { get; set; } public DataTable RecuperAño() { throw new NotImplementedException(); } public long[,] TotalesPoMes() { throw new NotImplementedException(); } }
    class ClassClientes { public int C_CRut { get; set; } public string Rs_ { get; set; } public DataTable DtDbf_ { get; set; } public void RecuperaDatos() { } public void RecuperaDbf(string w) { } public DataTable RecuperaDatos(bool a, string b) { throw new NotImplementedException(); } }
    class ClassEmpresas { public int EmRut_ { get; set; } public long EmRepLegRut_ { get; set; } public string EmRepLegDv_ { get; set; } public void RecuperaDatos() { } }
}
