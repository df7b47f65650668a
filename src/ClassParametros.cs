using System.Text;

namespace SistemaHonorarios
{
    //==============================================================================
    //  Clase para compartir datos entre todos los formularios
    //==============================================================================
    public static class ClassParametros
    {
        /// <summary>
        /// All fields are static and shared by every form, so a value set while one client is open
        /// stays in place until it is overwritten, including after another client is opened.
        /// </summary>
        public static string BaseDatosDefecto;      // BD a Abrir a Conexion corriente
        public static string ConexionDefecto;       // Conexion Defecto
        public static string ConexionSisconta;      // Conexion a la BD de trabajo (misma que ConexionDefecto)
        public static string ConexionSqlServer;     // Conexion Sql Server
        public static string ConexionBrarilia;      // Conexion a Bd Brarilia
        public static string Mensaje;               // Mensaje a mostrar en MDI
        /// <summary>
        /// The builder is never created here and stays null until some caller assigns it, so
        /// appending to it before then throws.
        /// </summary>
        public static StringBuilder Msje;           // Texto de Acu,mulador de mensaje
        /// <summary>
        /// The number is kept as an int without its check digit, which is held separately in
        /// DigCliente. Both must be updated together when the open client changes.
        /// </summary>
        public static int RutCliente;               // Rut Cliente actualmente con conexión abierta
        public static string DigCliente;            // Dig Cliente actualmente con conexión abierta
        public static string RazonSocialCliente;    // Razón Social Cliente actualmente con conexión abierta
        /// <summary>
        /// The int fields default to zero and the string and array fields to null until a client is
        /// opened, so readers cannot tell "not set" apart from a real zero.
        /// </summary>
        public static int CodigoCliente;            // Código Cliente actualmente con conexión abierta
        public static string CarpetaSistema;        // Carpeta de Sistema en Disco
        public static string ConexionDbf;           // Conexion a Bd XBase
        public static string ConexionCliente;       // Conexion a Cliente
        public static string ConexionOdbcDbf;       // Conexion a Dbf por ODBC
        public static string ConexionExcel;         // Conexion a Excel
        public static string CodigoOfired;          // Código de Oficina ICA
        public static string[] DatosCliente;        // Datos del Cliente
        public static string[] AntecCli;            // Datos FParam del Cliente
        public static string ConexionOledb;         // Conexión OleDb a la BD de trabajo
        /// <summary>
        /// This defaults to zero. Code that builds a year-specific name or filter from it needs it
        /// set first.
        /// </summary>
        public static int AnoTrabajo;               // Año de trabajo
        public static string BaseDatosConexion;     // Nombre de la BD conectada actualmente
        public static string BaseDatosNombre;       // Nombre de BD
        public static string BaseDatosCarpeta;      // Carpeta de la BD
        //  DatosCtaCte:  base de datos de la consulta a las cuentas corrientes de la base de datos
        //      Rut, Dv, Razón Social, Doc.Compra.Num, Fecha Emisión, Doc.Compra.Tipo, Débito, Crédito
        public static string[] DatosCtaCte;
        //  DatosDoctosPend:  Documentos pendientes de proveedores o de clientes
        //      Rut, Dv, Razón Social, Doc.Compra.Num, Fecha Emisión, Doc.Compra.Tipo, Débito, Crédito, N° Linea
        public static string[] DatosDoctosPend;

        //  DatosLibroMayor:  Datos del Libro Mayor
        //      Plan Cuentas, Descripción, BceAnt, BceDeb, BceHab, BceAct
        //      Centro de Costo, Descripción, BceAnt, BceDeb, BceHab, BceAct
        public static string[] DatosLibroMayor;

        //  DatosBcePorMes: Datos del Balance General
        //      Plan Cuentas, Descripción, ... 13 meses en Debe, ... 13 meses en Haber, 
        public static string[] DatosBcePorMes;

        //  Datos Finanzas
        public static string[] InformeFinanzas;
        //  Datos Libros Banco
        public static string[] DatosLibroBanco;

        //  Datos Comprobante Contable - tomado de CompCond1
        //  Fila   0: Datos Encabezado del comprobante -  viene del Browse Tabla O.C.
        //  Fila>= 1: Datos Detalle     del comprobante -  viene del Browse Tabla O.C.Detalle -la homologacion de los campos
        public static string[][] DatosComprobante;

        // Datos de Facturacion Electrónica xml o json - Compra o Venta o Libre?
        public static string[] FacturaCompra, FacturaVentas;
        // Nombre del Libro: Compra/Venta/Honorario
        public static string Libro;
    }
}
