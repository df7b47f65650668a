/*
 * Declares the program's enumerations and a class of static lookup tables that turn short string
 * keys into the integer value of one of those enums. Each table pairs its keys with an enum member
 * cast to int and adds an empty-string key mapped to -1, so callers get a plain int back and must
 * cast it to the enum themselves. The integers are the members' implicit positions, starting at 0,
 * so inserting or reordering members changes what every table returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Odbc;
using SistemaHonorarios;

namespace SistemaHonorarios
{
    #region Enums
    /// <summary>
    /// Members take values 0 to 7 in declared order, so Rut is 0 and Numero is 7; DictValidadores
    /// gives one key to each of the eight.
    /// </summary>
    enum Validadores { Rut, Cuenta, CuentaDet, CentroCosto, FactCompra, FactVenta, BolHonor, Numero }
    /// <summary>
    /// DictOrigXml maps seven of these eight members; Iconstruye (5) has no key there, so a lookup
    /// can never return it.
    /// </summary>
    enum OrigXml { Sii, Paperless, Palleros, DbNet, i360, Iconstruye, Facturacioncl, Nubox }
    enum ExtArch { csv, xls, txt }
    /// <summary>
    /// No table in this class refers to TbVir, so its values come only from direct use of the
    /// members.
    /// </summary>
    enum TbVir
    {
        ApvTipo, EstCivil, FormaPago, FormatoContrato, TipoContrato, TipoCotIsapre, TipoCtaBancaria,
        TipoGrat, TipoSueldo, Jubilado, Sexo, TipoHabDesc, SeInclCcaf, Moneda, CalcGrat, CalcHr50, CalcHr100, MesLab,
        TipoHd, MovPerTipo, GratZona, IfrsGrupo, IfrsFam, TipoComprobante, Prioridad, EstadoTareas, SiiHacer, SiiArchDesde,
        SiiTipoArch, MonedaEq, Centralizaciones, Libros, TipoBol, Modulos, TiposUsuarios, Djs
    }
    // Tipos de datos
    enum SiiDoc { Compras, Ventas, Honor }
    /// <summary>
    /// Iva is 0, Ila is 1 and Espec is 2; DictSiiImpto returns these numbers.
    /// </summary>
    enum SiiImpto { Iva, Ila, Espec }
    /// <summary>
    /// Pesos to Otro take 0 to 4, the values DictMonedas returns.
    /// </summary>
    enum Monedas { Pesos, Uf, Dolar, Euro, Otro }
    enum Compró { Liquidaciones_mail, anexo_contrato, contrato_finiq, ccaf, ine, dj1924, dj1925, dj1847_1926, usa_pasword, Módulo_Fact_Elect, dj1866, FactElOtrosImptos }
    enum EncabDetalle { Encabezamiento, Detalle }
    enum CualAyuda { Fechas, PlanCuentas, CentrosCosto, Proveedores, DocPendientes, Presupuestos, DocumCalce }
    enum FormatoFecha { aaammdd, ddmmaaaa, mmddaaaa }
    enum FechasComprob { Emisión, Vencim }
    enum CualFiltro { Rut, Nombre }
    enum T14Ter { TipoMov, Ingresos, Egresos, TipoDoc, Afecto, Libros, AgrYdeduc, Compra14ter }
    enum T14TerDesde { Pantalla, Traspaso, Inicio }
    enum Valores { Neto, Exento, Iva, Total }
    enum TipoBd { SqlServer, Access, MySql, Dbf }
    enum ComunasTipo { Region, Ciudad, Comuna }
    enum TiposCampos { Numero, Caracter, Fecha, Boleano, Decimal, Mayor30 }
    /// <summary>
    /// Tipo (2) is the only member that no key in DictTipoDoc maps to.
    /// </summary>
    enum TipoDoc{ Compra, Venta, Tipo, Honorario, Afecto, Oc, Ingresos, Egresos }
    /// <summary>
    /// Emision is 0 and Capital is 3, the range DictTipoFecha returns besides -1.
    /// </summary>
    enum TipoFecha { Emision, Vencimiento, AgrDed, Capital }
    /// <summary>
    /// Member names are spelled in upper case, so ToString() gives INSERT, UPDATE or DELETE
    /// exactly.
    /// </summary>
    enum TipoGrabacion { INSERT, UPDATE, DELETE }
    /// <summary>
    /// Compras is 0 and HabyDesc is 9; members of different enums, such as TbVir.Libros, do not
    /// clash with this type name.
    /// </summary>
    enum Libros 
    { 
        Compras, Ventas, Honorarios, Sueldos, ActivoFijo, Inicio, 
        Comprobantes, MovPersonal, Personal, HabyDesc 
    }
    /// <summary>
    /// Names are case-sensitive, so PPTO and Ppto are two separate members with different values,
    /// and ToString() keeps each spelling.
    /// </summary>
    enum Tablas
    {
        LIBROCOMPRAS, DETALLECOMPRAS, Region, Ciudad, Comuna, Contactos, Clientes, Sucursal, Horario, CondPago,
        Bancos, FormaPago, FechaPago, HorarioTabla, CentroCosto, CentroFamilia, CentroGranFam, Ccaf, Mutual, Empresas,
        Comprobantes, PLCUENT, CECOSTO, LIBROVENTAS, DETALLEVENTAS, OCDETALLE, OC, LibroHonorarios, DetalleHonorarios, Afp,
        Isapre, DatosFijos, ImptoUnico, AsigFamiliar, Personal, PerVariable, Cargos, HaberesyDesc, HaberesyDescVar, MovPersonal,
        OcProductos, PlcueIfrs, T14Ter, DatoMensual, T14TerRli, T14TerSocios, T14TerCapPagado, Equivalencias, Fut, FutDet,
        FutRta, F1847, F1926, FutResRtas, Ayudas, PCTSALDOS, Usuarios, Tareas, Dj1866, ObsDocum,
        Monedas, RegRentas, Centralizaciones, BancosConfig, CompNoConcil, RegRli, Cm, Renta, Kp, Renta1,
        ImptoGlobal, DatosAno, Ivas, CompBanco, CompBancoDet, AFijoConf, ActivoFijo, Pagos, UltimaCta, PPTO,
        Ppto, CompReservado, AfijoParam, RESUIVA, Certisue, Finiquito, Cierre, DjControl, DjVencim, CumplTrib,
        CertificadoHonorarios, Autorizaciones, Contrato, Vacaciones, Transbank, CUENTASFINANZAS, BALANCECHEQUEO, DjObligacion, Lsoc
    }


    #endregion
}

/// <summary>
/// Declared outside the namespace with no modifier, so it is internal and reaches the enums through
/// the using directive; its static tables are built once, before first use. Reading a missing key
/// through the indexer throws KeyNotFoundException, and TryGetValue avoids that.
/// </summary>
class DiccionariosEnum
{
    #region Enum-Dicts
    // Dictionaries de pasos de enum que uso en el dcl a ds (TableAdapter.Fill)
    internal static Dictionary<string, int> DictTipoFecha = new Dictionary<string, int>
    {
        { "_emis", (int)TipoFecha.Emision },
        { "_venc", (int)TipoFecha.Vencimiento },
        { "_aded", (int)TipoFecha.AgrDed },
        { "_capital", (int)TipoFecha.Capital },
        { "", -1 },
    };
    /// <summary>
    /// Example: "_boleta" maps to (int)TipoDoc.Honorario, which is 3, and "_factura" maps to
    /// Compra, which is 0.
    /// </summary>
    internal static Dictionary<string, int> DictTipoDoc = new Dictionary<string, int>
    {
        { "_boleta", (int)TipoDoc.Honorario },
        { "_factura", (int)TipoDoc.Compra},
        { "_boleh", (int)TipoDoc.Venta},
        { "_afecto10", (int)TipoDoc.Afecto},
        { "_oc", (int)TipoDoc.Oc},
        { "_ingresos", (int)TipoDoc.Ingresos},
        { "_egresos", (int)TipoDoc.Egresos},
        { "", -1 },
    };
    /// <summary>
    /// Returns 0, 1 or 2 for the three T14TerDesde members, or -1 for the empty key.
    /// </summary>
    internal static Dictionary<string, int> DictT14TerDesde = new Dictionary<string, int>
    {
        { "_enter", (int)T14TerDesde.Pantalla },
        { "_traspaso", (int)T14TerDesde.Traspaso},
        { "_inicio", (int)T14TerDesde.Inicio},
        { "", -1 },
    };
    /// <summary>
    /// Unlike most tables here, its keys have no leading underscore, so callers must pass them
    /// exactly as written.
    /// </summary>
    internal static Dictionary<string, int> DictT14Ter = new Dictionary<string, int>
    {
        { "Manual", (int)T14Ter.TipoMov },
        { "Ingresos", (int)T14Ter.Ingresos },
        { "Egresos", (int)T14Ter.Egresos },
        { "NcrDebeProv", (int)T14Ter.TipoDoc },
        { "CmpAfectos10", (int)T14Ter.Afecto },
        { "LibAct", (int)T14Ter.Libros },
        { "VioPoyCol", (int)T14Ter.AgrYdeduc },
        { "OtrosImp", (int)T14Ter.Compra14ter },
        { "", -1 },
    };
    /// <summary>
    /// Keys are matched with exact case, so "iva" is not found and only "IVA" returns 0.
    /// </summary>
    internal static Dictionary<string, int> DictSiiImpto = new Dictionary<string, int>
    {
        { "IVA", (int)SiiImpto.Iva },
        { "ILA", (int)SiiImpto.Ila },
        { "Especifico", (int)SiiImpto.Espec },
        { "", -1 },
    };
    /// <summary>
    /// Each of the eight Validadores members has exactly one key, for example "_numero" gives 7.
    /// </summary>
    internal static Dictionary<string, int> DictValidadores = new Dictionary<string, int>
    {
        { "_compra", (int)Validadores.FactCompra},
        { "_venta", (int)Validadores.FactVenta},
        { "_honorario", (int)Validadores.BolHonor},
        { "_rut", (int)Validadores.Rut},
        { "_cecosto", (int)Validadores.CentroCosto},
        { "_cuenta", (int)Validadores.Cuenta},
        { "_ctadet", (int)Validadores.CuentaDet},
        { "_numero", (int)Validadores.Numero},
        { "", -1 },
    };
    /// <summary>
    /// Each key is a single capital letter in parentheses, for example "(N)" gives Nubox, which is
    /// 7.
    /// </summary>
    internal static Dictionary<string, int> DictOrigXml = new Dictionary<string, int>
    {
        { "(T)", (int)OrigXml.Sii},
        { "(P)", (int)OrigXml.Paperless},
        { "(O)", (int)OrigXml.Palleros},
        { "(D)", (int)OrigXml.DbNet},
        { "(I)", (int)OrigXml.i360},
        { "(N)", (int)OrigXml.Nubox},
        { "(C)", (int)OrigXml.Facturacioncl},
        { "", -1 },
    };
    /// <summary>
    /// Returns 0, 1 or 2 for csv, xls and txt.
    /// </summary>
    internal static Dictionary<string, int> DictExtArch = new Dictionary<string, int>
    {
        { "_csv", (int)ExtArch.csv},
        { "_xls", (int)ExtArch.xls},
        { "_txt", (int)ExtArch.txt},
        { "", -1 },
    };
    /// <summary>
    /// "_Detalles" gives 1 and "_Encabezamiento" gives 0, following the member order of
    /// EncabDetalle.
    /// </summary>
    internal static Dictionary<string, int> DictEncabDetalle = new Dictionary<string, int>
    {
        { "_Detalles", (int)EncabDetalle.Detalle},
        { "_Encabezamiento", (int)EncabDetalle.Encabezamiento},
        { "", -1 },
    };
    /// <summary>
    /// Uses the same two keys as the first entries of DictTipoFecha, but returns FechasComprob
    /// values, which are also 0 and 1.
    /// </summary>
    internal static Dictionary<string, int> DictFechasComprob = new Dictionary<string, int>
    {
        { "_emis", (int)FechasComprob.Emisión},
        { "_venc", (int)FechasComprob.Vencim},
        { "", -1 },
    };
    /// <summary>
    /// Every Libros member has a key made of an underscore and its name, for example
    /// "_Comprobantes" gives 6.
    /// </summary>
    internal static Dictionary<string, int> DictLibros = new Dictionary<string, int>
    {
        { "_Compras", (int)Libros.Compras},
        { "_Ventas", (int)Libros.Ventas},
        { "_Honorarios", (int)Libros.Honorarios},
        { "_Sueldos", (int)Libros.Sueldos},
        { "_ActivoFijo", (int)Libros.ActivoFijo},
        { "_Inicio", (int)Libros.Inicio},
        { "_Comprobantes", (int)Libros.Comprobantes},
        { "_MovPersonal", (int)Libros.MovPersonal},
        { "_Personal", (int)Libros.Personal},
        { "_HabyDesc", (int)Libros.HabyDesc},
        { "", -1 },
    };
    /// <summary>
    /// Keys do not repeat the member names, so a caller must use these exact strings; "_Rang" gives
    /// Euro, which is 3.
    /// </summary>
    internal static Dictionary<string, int> DictMonedas = new Dictionary<string, int>
    {
        { "_Calipso", (int)Monedas.Pesos},
        { "_Concha", (int)Monedas.Uf},
        { "_Juguera", (int)Monedas.Dolar},
        { "_Rang", (int)Monedas.Euro},
        { "_Bimbo", (int)Monedas.Otro},
        { "", -1 },
    };
    #endregion Enum-Dicts
}
