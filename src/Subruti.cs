using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    /// <summary>
    /// Rutinas comunes: hereda el acceso a datos de ClassBaseDatos (SqlGraba, LlenaCeroNulo,
    /// FormateaColumDatagrid, LlenaRs, TipoCampo) y agrega tipos, formatos, archivos y tablas.
    /// </summary>
    class Subruti : ClassBaseDatos
    {
        /// <summary>
        /// Devuelve el tipo que SqlGraba usa para armar el valor, desde el nombre del tipo .NET.
        /// </summary>
        public string CampoTipo(string Tipo)
        {
            switch (Tipo)
            {
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.Double":
                case "System.Decimal":
                    return "Numero";
                case "System.DateTime":
                    return "Fecha";
                case "System.Boolean":
                    return "Boleano";
                default:
                    return "Caracter";
            }
        }
        /// <summary>
        /// Pone cero en los nulos de los campos, en todas las filas cuando Todos es verdadero.
        /// </summary>
        public void LlenaCeroNulo(string[] Campos, ref DataTable Tabla, bool Todos)
        {
            LlenaCeroNulo(Campos, 0, ref Tabla, Todos);
        }
        /// <summary>
        /// Mes con dos dígitos: 3 da "03"; un número más largo queda igual.
        /// </summary>
        public string mesp(int Mes)
        {
            return Mes.ToString("00");
        }
        public string mespal(int Mes)
        {
            string[] Meses = { "Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio", "Julio", "Agosto",
                "Septiembre", "Octubre", "Noviembre", "Diciembre" };
            return Meses[Mes - 1];
        }
        /// <summary>
        /// SELECT * FROM tabla, con el were que viene, en la conexión pedida.
        /// </summary>
        public DataTable Tabla(string NomTabla, string Were, string Conexion)
        {
            return Tabla(new StringBuilder("SELECT * FROM " + NomTabla + Were), Conexion);
        }
        /// <summary>
        /// Tabla de la carpeta dBase (ConexionDbf).
        /// </summary>
        public DataTable Tabla(string NomTabla, string Were)
        {
            return Tabla(NomTabla, Were, ClassParametros.ConexionDbf);
        }
        public DataTable Tabla(StringBuilder Sql, string Conexion)
        {
            return Consulta(new DataTable(), Sql.ToString(), Conexion);
        }
        /// <summary>
        /// Llena Dt con la consulta, cuyos valores van como parámetros (?), en la conexión pedida.
        /// </summary>
        public DataTable Consulta(DataTable Dt, string Sql, string Conexion, params object[] Valores)
        {
            OleDbDataAdapter Da = new OleDbDataAdapter(Sql, Conexion);
            foreach (object Valor in Valores)
                Da.SelectCommand.Parameters.AddWithValue("?", Valor);
            Da.Fill(Dt);
            return Dt;
        }
        /// <summary>
        /// Dígito verificador del rut por módulo 11.
        /// </summary>
        public string validarut(int Rut)
        {
            int Suma = 0;
            int Factor = 2;
            for (long r = Math.Abs((long)Rut); r > 0; r /= 10)
            {
                Suma += (int)(r % 10) * Factor;
                Factor = Factor == 7 ? 2 : Factor + 1;
            }
            int Dig = 11 - Suma % 11;
            return Dig == 11 ? "0" : Dig == 10 ? "K" : Dig.ToString();
        }
        /// <summary>
        /// Texto de largo fijo: cortado o completado con espacios.
        /// </summary>
        public string RtLargo(string Texto, int Largo)
        {
            Texto = Texto ?? "";
            return Texto.Length > Largo ? Texto.Substring(0, Largo) : Texto.PadRight(Largo);
        }
        public string DevSoloNumero(string Texto)
        {
            StringBuilder Sb = new StringBuilder();
            foreach (char c in Texto)
            {
                if (char.IsDigit(c))
                    Sb.Append(c);
            }
            return Sb.ToString();
        }
        public string ReempalzaÑ(string Texto)
        {
            return Texto.Replace("Ñ", "N").Replace("ñ", "n");
        }
        /// <summary>
        /// Nombre del archivo mensual antiguo: D (sueldos) o P (personal), código del cliente,
        /// mes y los dos últimos dígitos del año.
        /// </summary>
        public string NombreLibro(string Libro, string Mes, string Año)
        {
            string Letra = Libro == Libros.Sueldos.ToString() ? "D" : "P";
            return Letra + ClassParametros.CodigoCliente.ToString() + mesp(Convert.ToInt32(Mes)) + Año.Substring(Año.Length - 2);
        }
        public bool ExisteArchivo(string Carpeta, string Archivo)
        {
            return File.Exists(Path.Combine(Carpeta, Archivo));
        }
        /// <summary>
        /// Con Carpeta falso busca el .DBF en la carpeta del cliente (CarpetaSistema\CodigoCliente).
        /// </summary>
        public bool ExisteArchivo(bool Carpeta, string Nombre)
        {
            return ExisteArchivo(ClassParametros.CarpetaSistema + "\\" + ClassParametros.CodigoCliente.ToString(), Nombre + ".DBF");
        }
        /// <summary>
        /// Los nulos de los campos quedan en "" (tipo "c") o en 1900-01-01 (tipo "f").
        /// </summary>
        public void LlenaEspacioNulo(string[] Campos, bool Todos, int Fila, ref DataTable Tabla, string Tipo)
        {
            object Valor = Tipo == "f" ? (object)new DateTime(1900, 1, 1) : "";
            int Desde = Todos ? 0 : Fila;
            int Hasta = Todos ? Tabla.Rows.Count - 1 : Fila;
            for (int j = Desde; j <= Hasta; j++)
            {
                foreach (string Campo in Campos)
                {
                    if (Tabla.Rows[j][Campo] == DBNull.Value)
                        Tabla.Rows[j][Campo] = Valor;
                }
            }
        }
        public void LlenaMatriz(ref string[] Matriz, string Valor)
        {
            for (int i = 0; i < Matriz.Length; i++)
                Matriz[i] = Valor;
        }
        public void LlenaMatriz(ref long[] Matriz, long Valor)
        {
            for (int i = 0; i < Matriz.Length; i++)
                Matriz[i] = Valor;
        }
        public StringBuilder LlenaStb(string[] Datos, string Separador)
        {
            return new StringBuilder(string.Join(Separador, Datos));
        }
        /// <summary>
        /// {mes, año} del mes siguiente.
        /// </summary>
        public int[] MesSiguiente(string Mes, string Año)
        {
            DateTime Fecha = new DateTime(Convert.ToInt32(Año), Convert.ToInt32(Mes), 1).AddMonths(1);
            return new int[] { Fecha.Month, Fecha.Year };
        }
        /// <summary>
        /// Factores de corrección monetaria del año: índice 1..12 = factor del mes al fin de año,
        /// de la fila CORMES=12 del año en CORMONET.
        /// </summary>
        public double[] CoreccionMonetaria(string Año)
        {
            double[] Factor = new double[13];
            DataTable Dt = Consulta(new DataTable(), "SELECT * FROM CORMONET WHERE CORANO=? AND CORMES=12", ClassParametros.ConexionDbf, Convert.ToInt32(Año));
            for (int m = 1; m <= 12 && Dt.Rows.Count > 0; m++)
            {
                double.TryParse(Dt.Rows[0]["COMES" + m.ToString()].ToString(), out Factor[m]);
            }
            return Factor;
        }
        /// <summary>
        /// Carpeta de los archivos que se generan, sin barra al final.
        /// </summary>
        public string Ruta(bool Cliente)
        {
            string Carpeta = ClassParametros.CarpetaSistema.TrimEnd('\\', '/');
            if (Cliente)
                Carpeta = Carpeta + "\\" + ClassParametros.CodigoCliente.ToString();
            Directory.CreateDirectory(Carpeta);
            return Carpeta;
        }
        /// <summary>
        /// La hoja pedida del libro Excel (.xls o .xlsx); su primera fila da los nombres de las columnas.
        /// </summary>
        public DataTable RecuperaHojaExcel(string Archivo, string Hoja)
        {
            DataTable Dt = new DataTable(Hoja);
            using (FileStream Fs = File.Open(Archivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (ExcelDataReader.IExcelDataReader Lector = ExcelDataReader.ExcelReaderFactory.CreateReader(Fs))
            {
                while (Lector.Name != Hoja)
                {
                    if (!Lector.NextResult())
                        throw new ArgumentException("No existe la hoja " + Hoja + " en " + Archivo);
                }
                if (Lector.Read())
                {
                    for (int i = 0; i < Lector.FieldCount; i++)
                        Dt.Columns.Add(Convert.ToString(Lector.GetValue(i)).Trim(), typeof(object));
                }
                while (Lector.Read())
                {
                    DataRow Dr = Dt.NewRow();
                    for (int i = 0; i < Dt.Columns.Count; i++)
                        Dr[i] = Lector.GetValue(i) ?? DBNull.Value;
                    Dt.Rows.Add(Dr);
                }
            }
            return Dt;
        }
        /// <summary>
        /// Escribe en Carpeta\Archivo (.XLS) los títulos de las columnas de la grilla y sus filas.
        /// </summary>
        public void AExcel(string Carpeta, string Archivo, ref DataGridView Dtg)
        {
            NPOI.HSSF.UserModel.HSSFWorkbook Libro = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet Hoja = Libro.CreateSheet("Hoja1");
            NPOI.SS.UserModel.IRow Fila = Hoja.CreateRow(0);
            for (int c = 0; c < Dtg.Columns.Count; c++)
                Fila.CreateCell(c).SetCellValue(Dtg.Columns[c].HeaderText);
            for (int f = 0; f < Dtg.Rows.Count; f++)
            {
                Fila = Hoja.CreateRow(f + 1);
                for (int c = 0; c < Dtg.Columns.Count; c++)
                {
                    object Valor = Dtg.Rows[f].Cells[c].Value;
                    double Numero;
                    if (Valor is string || Valor is DateTime || !double.TryParse(Convert.ToString(Valor), out Numero))
                        Fila.CreateCell(c).SetCellValue(Convert.ToString(Valor));
                    else
                        Fila.CreateCell(c).SetCellValue(Numero);
                }
            }
            using (FileStream Fs = new FileStream(Path.Combine(Carpeta, Archivo), FileMode.Create))
                Libro.Write(Fs);
        }
    }
}
