/*
 * Keeps one worker's monthly pay record in its fields: the entered days, hours and amounts, and
 * the pay items computed from them, for the company in ClassParametros.RutCliente. It moves that
 * record between the table PerVariable, the month's DBF files, and DataSets for payslips, pay
 * books and bank files. Reads filter through were(), which writes the company, month and optional
 * Rut condition into the shared Were field, and saves call ExisteRegistro first to pick INSERT or
 * UPDATE. A pay run needs CargaParametros before Calculo. On the DBF path TransfDbfSql must fill
 * DsDbfConv before RecuperaTodos reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;


namespace SistemaHonorarios
{
    /// <summary>
    /// Loads and computations overwrite the same instance fields, so an instance holds one company,
    /// one month and one current worker at a time. Methods that walk many rows, such as
    /// Calculo(true) and TraspasaDesdeAlvevik, leave the fields holding the last row they handled.
    /// </summary>
    class ClassPersDatosVariables
    {
        /// <summary>
        /// Positions in TopesUf and TopesPesos. Each value equals the index of its column in the
        /// Topes list of CargaParametros, from DfTopeAfp at 0 up to DfTopeApv at 8. Reordering that
        /// list or these values moves the caps onto the wrong items.
        /// </summary>
        const int CTopeAfp = 0;
        const int CTopeSc = 1;
        const int CTopeSalud = 2;
        const int CTopeAhorro = 3;
        const int CTopeApv = 8;
        const int CTopeRegAnt = 4;
        const int CTopegrat = 5;
        const int CTopeGratZNorte = 6;
        const int CTopeGratZSur = 7;

        /// <summary>
        /// PerEmpresa starts as ClassParametros.RutCliente in the constructor, while PerMes and
        /// PerAño stay 0 until set. Every WHERE built by were() and DelMes uses all three.
        /// </summary>
        int PerEmpresa, PerMes, PerAño;
        int Rut;
        /// <summary>
        /// Entered days and hours are doubles because they can be fractional, for example 20.5
        /// days. The amounts in the next lines are whole pesos.
        /// </summary>
        double DiasTrab, Horasextra, hora100, HorasAtr, DiasScHab, DiasScDgo;
        int Bonos, OtrosI, Indemn, FamRet;
        int Vacaciones, Desahucio, Anticipos, Mercaderia, Prestamos, Sueldo;
        /// <summary>
        /// Pesos computed by Calculo from the entered hours, saved by GrabaCálculo and read back by
        /// the Calculados part of CargaDatos.
        /// </summary>
        int HEnormal, HE100, Hatraso;
        int Gratif, OtrosImp, OtHdImp;
        int TotImpon, AsigFam, Movilizacion, Colacion, OtrosNoImp, OtHdNiNt;
        int OtHdNiTr;
        /// <summary>
        /// Apago ends as TotalGan less TotDesc less Anticipos; Anticipos is kept apart from
        /// TotDesc.
        /// </summary>
        int TotalGan, Afp, AfpAhorro, Isapre, AdicIsapre, Pactado, ImptoUnico, OtrosDesc;
        int OtDescHd, TotDesc, Apago, ImponAfp, ImponSc, ImponInd;
        int TotTribu;
        int SinvBase;
        int DepConv;
        int Apv, ScApTrab, ScApEmpl;
        /// <summary>
        /// HrsDgo and HrsExDgo hold the pesos paid for Sunday hours, while HorasDgo and HorasExDgo
        /// below hold the hours entered. Calculo turns the second pair into the first.
        /// </summary>
        int HrsDgo, HrsExDgo;
        double HorasDgo = 0;
        double HorasExDgo = 0;
        int Sinvalidez;
        int GratiZona;

        /// <summary>
        /// Shared by were(), ExisteRegistro and the save and delete methods. were() writes the
        /// filter here, ExisteRegistro writes the statement kind and may clear Were for an INSERT,
        /// and SqlGraba receives both. A save must therefore stay right after its ExisteRegistro
        /// call, with no other were() call in between.
        /// </summary>
        string Were;
        string InsUpd;
        /// <summary>
        /// Dt holds the current worker's month row from RecuperaDatos. Dts holds the month's rows
        /// for many workers from RecuperaTodos, with a Nombre column in front.
        /// </summary>
        DataTable Dt, Dts;

        int PerCliente = 0;
        /// <summary>
        /// Staff data of the client company. Its month list (DtToda_) is refreshed by the PerMes_
        /// and PerAño_ setters and by RecuperaToda calls. Single-worker lookups set P_Rut and call
        /// Recupera before Calculo reads values such as P_Sueldo and P_TipoSueldo.
        /// </summary>
        ClassPersonalW Per = new ClassPersonalW(ClassParametros.RutCliente, "", "");
        /// <summary>
        /// Text of the PerVariable member; every query, save and delete here targets this table.
        /// </summary>
        string Tabla = Tablas.PerVariable.ToString();
        int CodSc = 0;

        /// <summary>
        /// Last results of RecuperaDbf and TransfDbfSql. RecuperaTodos on the DBF path copies from
        /// DsDbfConv, so TransfDbfSql must have run for the same month first.
        /// </summary>
        DataSet DsDbf = new DataSet();
        DataSet DsDbfConv = new DataSet();
        DataSet DsDbfParConv = new DataSet();
        enum TipoCarga
        {
            DatosVar,
            Calculados,
            todos
        }
        /// <summary>
        /// Filled by CargaParametros and read by Calculo, PropHd and CargaLicencias. They stay null
        /// until CargaParametros has run for the month.
        /// </summary>
        DataTable DtMaep, DtPer, DtPers, DtHabDesc, DtAfp, DtIsapre, DtMutual, DtCcaf, DtOtHd, DtMovPer, DtImptoU;
        /// <summary>
        /// Utm scales the income tax brackets. Licencia is the current worker's leave days; Calculo
        /// sets it before TramoAfam reads it.
        /// </summary>
        int Utm, Licencia;
        double Uf;
        /// <summary>
        /// Company choices from Empresas. A CalGr of 2 takes the bonus on the taxable pay instead
        /// of the wage. A CalHe50 or CalHe100 of 2 prices that overtime on the taxable pay instead
        /// of the monthly wage. Any other value keeps the wage.
        /// </summary>
        int IngMinimo, CalGr, CalHe50, CalHe100;
        /// <summary>
        /// Only index 0 is written, from EmCcaf and EmMutual. AfCcaf and AfMutual are true when
        /// that code is above 0.
        /// </summary>
        int[] CodCcaf = new int[2];
        bool AfCcaf, AfMutual;
        int[] CodMutual = new int[2];
        double PorcMutual;
        /// <summary>
        /// From EmMesLab: 2 makes UltimoDia the real length of the month, and any other value means
        /// a 30-day month.
        /// </summary>
        int MesLab;
        /// <summary>
        /// TopesUf holds the caps as read from DatosFijos. TopesPesos holds the pesos that Calculo
        /// applies. Both are indexed by the CTope constants.
        /// </summary>
        double[] TopesUf;
        Int64[] TopesPesos;
        /// <summary>
        /// UltimoDia is the divisor for part-month pay: 30, or the month's days when MesLab is 2.
        /// UltimoDiaMes is always the calendar length.
        /// </summary>
        int UltimoDia;
        int UltimoDiaMes;
        /// <summary>
        /// Calculo sets PorcAfp and PorcInv per worker. The zone rates are percentages read from
        /// DatosFijos.
        /// </summary>
        double PorcAfp, PorcInv, PorcComi, PorcZonaNorte, PorcZonaSur;
        int GratZonaNorteTope, GratZonaSurTope;
        /// <summary>
        /// One row per family allowance bracket. Column 0 is the bracket number, 1 and 2 are the
        /// lower and upper bounds of the base, and 3 is the amount per dependant.
        /// </summary>
        int[,] AfTramo;
        /// <summary>
        /// Hour prices as fractions of the monthly wage: index 0 at 150%, index 1 at 200%, index 2
        /// at the ordinary rate.
        /// </summary>
        double[] FactorHe;
        string ScPorc;

        /// <summary>
        /// PerEmpresa comes from the client chosen in ClassParametros. Set the month and year
        /// afterwards through PerMes_ and PerAño_ so that Per loads the matching staff.
        /// </summary>
        public ClassPersDatosVariables()
        {
            Tabla = Tablas.PerVariable.ToString();
            PerEmpresa =ClassParametros.RutCliente;

        }

        /// <summary>
        /// RecuperaDatosVar and CargaDatosRut fill this as first names, then both surnames. The
        /// list methods build their Nombre columns with surnames first.
        /// </summary>
        public string Nombre_ { get { return Nombre; } set { Nombre = value; } }

        public int PerCliente_
        {
            get { return PerCliente; }
            set { PerCliente = value; }
        }

        public int PerEmpresa_
        {
            get { return PerEmpresa; }
            set { PerEmpresa = value; }
        }


        /// <summary>
        /// Setting the month also reloads Per's whole staff list (RecuperaToda), which
        /// RecuperaDatosVar and RecuperaParaDvar later read without reloading. Setting the month
        /// and then the year loads twice; the first load uses the old year.
        /// </summary>
        public int PerMes_
        {
            get { return PerMes; }
            set { PerMes = value;Per.PerMes_= PerMes;Per.RecuperaToda(false, 0);}

        }
        /// <summary>
        /// Reloads Per's list the same way as PerMes_, this time for the year.
        /// </summary>
        public int PerAño_ { get { return PerAño; } set { PerAño = value;Per.PerAño_=PerAño;Per.RecuperaToda(false,0); } }

        public int Rut_ { get { return Rut; } set { Rut = value; } }

        public double DiasTrab_
        {
            get { return DiasTrab; }
            set { DiasTrab = value; }
        }

        public double Horasextra_
        {
            get { return Horasextra; }
            set { Horasextra = value; }
        }

        public double hora100_
        {
            get { return hora100; }
            set { hora100 = value; }
        }

        public double HorasAtr_
        {
            get { return HorasAtr; }
            set { HorasAtr = value; }
        }
        /// <summary>
        /// Sunday hours and Sunday overtime hours as entered; Calculo prices them into HrsDgo and
        /// HrsExDgo.
        /// </summary>
        public double HorasDgo_ { get { return HorasDgo; } set { this.HorasDgo = value; } }
        public double HorasExDgo_ { get { return HorasExDgo; } set { this.HorasExDgo = value; } }

        /// <summary>
        /// Working days and Sundays for the week-rest pay in Calculo. With DiasScHab at 0, no
        /// week-rest pay is added.
        /// </summary>
        public double DiasScHab_ { get { return DiasScHab; } set { DiasScHab = value; } }
        public double DiasScDgo_ { get { return DiasScDgo; } set { DiasScDgo = value; } }

        public int Bonos_
        {
            get { return Bonos; }
            set { Bonos = value; }
        }

        public int OtrosI_
        {
            get { return OtrosI; }
            set { OtrosI = value; }
        }

        public int Indemn_
        {
            get { return Indemn; }
            set { Indemn = value; }
        }

        public int FamRet_
        {
            get { return FamRet; }
            set { FamRet = value; }
        }

        public int Vacaciones_
        {
            get { return Vacaciones; }
            set { Vacaciones = value; }
        }

        public int Desahucio_
        {
            get { return Desahucio; }
            set { Desahucio = value; }
        }


        public int Anticipos_
        {
            get { return Anticipos; }
            set { Anticipos = value; }
        }

        public int Mercaderia_
        {
            get { return Mercaderia; }
            set { Mercaderia = value; }
        }

        public int Prestamos_
        {
            get { return Prestamos; }
            set { Prestamos = value; }
        }

        
        public int Sueldo_
        {
            get { return Sueldo; }
            set { Sueldo = value; }
        }

        public int HEnormal_
        {
            get { return HEnormal; }
            set { HEnormal = value; }
        }
        public int HE100_
        {
            get { return HE100; }
            set { HE100 = value; }
        }
        public int Hatraso_
        {
            get { return Hatraso; }
            set { Hatraso = value; }
        }

        /// <summary>
        /// These are pesos, not hours: the Sunday amounts that Calculo computes.
        /// </summary>
        public int HrsDgo_ { get { return HrsDgo; } set { HrsDgo = value; } }
        public int HrsExDgo_ { get { return HrsExDgo; } set { HrsExDgo = value; } }

        public int Gratif_
        {
            get { return Gratif; }
            set { Gratif = value; }
        }

        public int OtrosImp_
        {
            get { return OtrosImp; }
            set { OtrosImp = value; }
        }
        public int OtHdImp_
        {
            get { return OtHdImp; }
            set { OtHdImp = value; }
        }

        /// <summary>
        /// Computed by Calculo. A value set here is overwritten by the next Calculo and is saved as
        /// set only if GrabaCálculo runs first.
        /// </summary>
        public int TotImpon_
        {
            get { return TotImpon; }
            set { TotImpon = value; }
        }

        public int AsigFam_
        {
            get { return AsigFam; }
            set { AsigFam = value; }
        }

        public int Movilizacion_
        {
            get { return Movilizacion; }
            set { Movilizacion = value; }
        }

        public int Colacion_
        {
            get { return Colacion; }
            set { Colacion = value; }
        }

        public int OtrosNoImp_
        {
            get { return OtrosNoImp; }
            set { OtrosNoImp = value; }
        }
        public int OtHdNiNt_
        {
            get { return OtHdNiNt; }
            set { OtHdNiNt = value; }
        }

        public int OtHdNiTr_
        {
            get { return OtHdNiTr; }
            set { OtHdNiTr = value; }
        }
        
        public int TotalGan_
        {
            get { return TotalGan; }
            set { TotalGan = value; }
        }
        public int Afp_
        {
            get { return Afp; }
            set { Afp = value; }
        }


        public int Isapre_
        {
            get { return Isapre; }
            set { Isapre = value; }
        }
        public int AdicIsapre_
        {
            get { return AdicIsapre; }
            set { AdicIsapre = value; }
        }

        public int Pactado_
        {
            get { return Pactado; }
            set { Pactado = value; }
        }

        public int ImptoUnico_
        {
            get { return ImptoUnico; }
            set { ImptoUnico = value; }
        }

        public int OtrosDesc_
        {
            get { return OtrosDesc; }
            set { OtrosDesc = value; }
        }
        public int TotDesc_
        {
            get { return TotDesc; }
            set { TotDesc = value; }
        }

        /// <summary>
        /// Net pay as Calculo leaves it: TotalGan less TotDesc and Anticipos.
        /// </summary>
        public int Apago_
        {
            get { return Apago; }
            set { Apago = value; }
        }

        public int ImponAfp_
        {
            get { return ImponAfp; }
            set { ImponAfp = value; }
        }

        public int ImponSc_
        {
            get { return ImponSc; }
            set { ImponSc = value; }
        }
        public int ImponInd_
        {
            get { return ImponInd; }
            set { ImponInd = value; }
        }
        public int TotTribu_
        {
            get { return TotTribu; }
            set { TotTribu = value; }
        }
        public int SinvBase_
        {
            get { return SinvBase; }
            set { SinvBase = value; }
        }
        public int DepConv_
        {
            get { return DepConv; }
            set { DepConv = value; }
        }
        public int Apv_
        {
            get { return Apv; }
            set { Apv = value; }
        }

        public int ScApTrab_
        {
            get { return ScApTrab; }
            set { ScApTrab = value; }
        }
        public int ScApEmpl_
        {
            get { return ScApEmpl; }
            set { ScApEmpl = value; }
        }

        public int Sinvalidez_
        {
            get { return Sinvalidez; }
            set { Sinvalidez = value; }
        }

        public int GratiZona_
        {
            get { return GratiZona; }
            set { GratiZona = value; }
        }

        string Nombre;

        /// <summary>
        /// The current worker's month row, set by RecuperaDatos. VerLiq copies it.
        /// </summary>
        public DataTable Dt_
        {
            get { return Dt; }
            set { Dt = value; }
        }
        /// <summary>
        /// The month's rows from RecuperaTodos, with Nombre as the first column.
        /// </summary>
        public DataTable Dts_
        {
            get { return Dts; }
            set { Dts = value; }
        }

        /// <summary>
        /// Personal data of the current worker (DtPer) and of the listed staff (DtPers).
        /// RecuperaDatos sets DtPer; RecuperaTodos, DifDbf or RecuperaParaDvar set DtPers.
        /// </summary>
        public DataTable DtPer_ { get { return DtPer; } set { DtPer = value; } }
        public DataTable DtPers_ { get { return DtPers; } set { DtPers = value; } }
        public DataTable DtAfp_ { get { return DtAfp; } set { DtAfp = value; } }
        /// <summary>
        /// Read-only views of what CargaParametros loaded; they are null or zero before it runs.
        /// </summary>
        public DataTable DtIsapre_ { get { return DtIsapre; } }

        public DataTable DtMutual_ { get { return DtMutual; } }
        public DataTable DtCcaf_ { get { return DtCcaf; } }
        /// <summary>
        /// Returns the array itself, so changes made through it alter the brackets TramoAfam uses
        /// until the next CargaParametros.
        /// </summary>
        public int[,] AfTramo_ { get { return AfTramo; } }
        public bool AfCcaf_ { get { return AfCcaf; } }
        public int[] CodCcaf_ { get { return CodCcaf; } }
        public bool AfMutual_ { get { return AfMutual; } }
        public double PorcMutual_ { get { return PorcMutual; } }
        public int[] CodMutual_ { get { return CodMutual; } }

        /// <summary>
        /// UF and UTM of the month. They are 0 until CargaParametros has run, or when DatosFijos
        /// has no row for the month.
        /// </summary>
        public double Uf_ { get { return Uf; } }
        public int Utm_ { get { return Utm; } }

        public DataTable DtHabDesc_ { get { return DtHabDesc; } set { DtHabDesc = value; } }

        /// <summary>
        /// Deletes the current worker's row for the company and month. Returns true unless
        /// EliminaRegistro reports a failure.
        /// </summary>
        public bool Elimina()
        {
            bool Eliminado = true;
            Subruti Sub = new Subruti();
            InsUpd = TipoGrabacion.DELETE.ToString();
           
            // The filter includes Rut, so only this worker's row of the month is targeted.
            Were = were(false, true);
            StringBuilder Sb = new StringBuilder(Sub.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
            ClassBaseDatos BD = new ClassBaseDatos();
            if (!BD.EliminaRegistro(Tabla, Were))
            {
                Eliminado = false;
            }
            return Eliminado;
        }



        /// <summary>
        /// Saves the current worker's entered values (the PerVariable column set of ISqlStr),
        /// inserting the row or updating it in place.
        /// </summary>
        public bool GrabaParam()
        {
            Subruti Sub = new Subruti();
            // Must come before SqlGraba because it sets InsUpd and Were; its return value is not
            // needed here.
            ExisteRegistro();

            ClassBaseDatos BD = new ClassBaseDatos();
            return BD.Graba(Sub.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were,true));
        }

        /// <summary>
        /// Passes only the key columns and DiasTrab to SqlGraba, for entering days for many workers
        /// one by one.
        /// </summary>
        public bool GrabaMasivo(string Campo)
        {
            Subruti Sub = new Subruti();
            ExisteRegistro();

            ClassBaseDatos BD = new ClassBaseDatos();
            // The "DiasMasivo" case of ISqlStr selects that reduced column set.
            return BD.Graba(Sub.SqlGraba(Tabla, ISqlStr("DiasMasivo"), InsUpd, Were,true));

        }

        /// <summary>
        /// Saves the current worker's computed items using the column set from ISqlStrCalculo.
        /// Calculo ends with this call.
        /// </summary>
        public bool GrabaCálculo()
        {
            Subruti Sub = new Subruti();
            ExisteRegistro();

            ClassBaseDatos BD = new ClassBaseDatos();
            return BD.Graba(Sub.SqlGraba(Tabla, ISqlStrCalculo(Tabla), InsUpd, Were,true));

        }

        /// <summary>
        /// Each row holds the column name, the value as text, and the kind CampoTipo gives for the
        /// field's .NET type name. SqlGraba builds the statement from these triples.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            // Any Cual other than the two cases below returns this array, which has one row and no
            // columns.
            string[,] Sql = new string[1, 0];
            Subruti Sub = new Subruti();
            switch (Cual)
            {
                case "PerVariable":
                    // 22 rows: the five key columns (PerCliente, PerEmpresa, PerMes, PerAño, Rut),
                    // then the entered values. The declared size must match the initializer's row
                    // count or the code won't compile.
                    string[,] Str = new string[22, 3]
                    {
                    { "PerCliente", PerCliente.ToString(), Sub.CampoTipo(PerCliente.GetType().ToString()) },
                    { "PerEmpresa", PerEmpresa.ToString(), Sub.CampoTipo(PerEmpresa.GetType().ToString()) },
                    { "PerMes", PerMes.ToString(), Sub.CampoTipo(PerMes.GetType().ToString()) },
                    { "PerAño", PerAño.ToString(), Sub.CampoTipo(PerAño.GetType().ToString()) },
                    { "Rut", Rut.ToString(), Sub.CampoTipo(Rut.GetType().ToString())},
                    { "DiasTrab", DiasTrab.ToString(), Sub.CampoTipo(DiasTrab.GetType().ToString()) },
                    { "Horasextra", Horasextra.ToString(), Sub.CampoTipo(Horasextra.GetType().ToString()) },
                    { "hora100", hora100.ToString(), Sub.CampoTipo(hora100.GetType().ToString()) },
                    { "HorasAtr", HorasAtr.ToString(), Sub.CampoTipo(HorasAtr.GetType().ToString()) },
                    { "HorasDgo", HorasDgo.ToString(), Sub.CampoTipo(HorasDgo.GetType().ToString()) },
                    { "HorasExDgo", HorasExDgo.ToString(), Sub.CampoTipo(HorasExDgo.GetType().ToString()) },
                    { "DiasScHab", DiasScHab.ToString(), Sub.CampoTipo(DiasScHab.GetType().ToString()) },
                    { "DiasScDgo", DiasScDgo.ToString(), Sub.CampoTipo(DiasScDgo.GetType().ToString()) },
                    { "Bonos", Bonos.ToString(), Sub.CampoTipo(Bonos.GetType().ToString()) },
                    { "FamRet", FamRet.ToString(), Sub.CampoTipo(FamRet.GetType().ToString()) },
                    { "Anticipos", Anticipos.ToString(), Sub.CampoTipo(Anticipos.GetType().ToString()) },
                    { "Indemn", Indemn.ToString(), Sub.CampoTipo(Indemn.GetType().ToString()) },
                    { "Vacaciones",Vacaciones.ToString(), Sub.CampoTipo(Vacaciones.GetType().ToString()) },
                    { "Desahucio", Desahucio.ToString(), Sub.CampoTipo(Desahucio.GetType().ToString()) },
                    { "OtrosI", OtrosI.ToString(), Sub.CampoTipo(OtrosI.GetType().ToString()) },
                    { "Prestamos", Prestamos.ToString(), Sub.CampoTipo(Prestamos.GetType().ToString()) },
                    { "Mercaderia", Mercaderia.ToString(), Sub.CampoTipo(Mercaderia.GetType().ToString()) }
                    };
                    Sql = Str;
                    break;
                case "DiasMasivo":
                    // The five keys plus DiasTrab only; used by GrabaMasivo.
                    string[,] Str1 = new string[6, 3]
                    {
                    { "PerCliente", PerCliente.ToString(), Sub.CampoTipo(PerCliente.GetType().ToString()) },
                    { "PerEmpresa", PerEmpresa.ToString(), Sub.CampoTipo(PerEmpresa.GetType().ToString()) },
                    { "PerMes", PerMes.ToString(), Sub.CampoTipo(PerMes.GetType().ToString()) },
                    { "PerAño", PerAño.ToString(), Sub.CampoTipo(PerAño.GetType().ToString()) },
                    { "Rut", Rut.ToString(), Sub.CampoTipo(Rut.GetType().ToString())},
                    { "DiasTrab", DiasTrab.ToString(), Sub.CampoTipo(DiasTrab.GetType().ToString()) },
                    };
                    Sql = Str1;
                    break;
            }
            return Sql;
        }

        /// <summary>
        /// Builds triples in the same shape as ISqlStr, taken from the current computed fields.
        /// </summary>
        private string[,] ISqlStrCalculo(string Cual)
        {
            Subruti Sub = new Subruti();
            // The first three rows are PerMes, PerAño and Rut. VerLiq skips exactly three rows to
            // list the items, so new items go after them. PerEmpresa is not part of this set.
            string[,] Str = new string[42, 3]
                    {
                    { "PerMes", PerMes.ToString(), Sub.CampoTipo(PerMes.GetType().ToString()) },
                    { "PerAño", PerAño.ToString(), Sub.CampoTipo(PerAño.GetType().ToString()) },
                    { "Rut", Rut.ToString(), Sub.CampoTipo(Rut.GetType().ToString())},
                    { "Sueldo", Sueldo.ToString(), Sub.CampoTipo(Sueldo.GetType().ToString()) },
                    { "Bonos", Bonos.ToString(), Sub.CampoTipo(Bonos.GetType().ToString()) },
                    { "HEnormal", HEnormal.ToString(), Sub.CampoTipo(HEnormal.GetType().ToString()) },
                    { "HE100", HE100.ToString(), Sub.CampoTipo(HE100.GetType().ToString()) },
                    { "HrsDgo", HrsDgo.ToString(), Sub.CampoTipo(HrsDgo.GetType().ToString()) },
                    { "HrsExDgo", HrsExDgo.ToString(), Sub.CampoTipo(HrsExDgo.GetType().ToString()) },
                    { "Gratif", Gratif.ToString(), Sub.CampoTipo(Gratif.GetType().ToString()) },
                    { "OtrosImp", OtrosImp.ToString(), Sub.CampoTipo(OtrosImp.GetType().ToString()) },
                    { "Hatraso", Hatraso.ToString(), Sub.CampoTipo(Hatraso.GetType().ToString()) },
                    { "TotImpon", TotImpon.ToString(), Sub.CampoTipo(TotImpon.GetType().ToString()) },
                    { "OtHdImp", OtHdImp.ToString(), Sub.CampoTipo(OtHdImp.GetType().ToString()) },
                    { "AsigFam", AsigFam.ToString(), Sub.CampoTipo(AsigFam.GetType().ToString()) },
                    { "Movilizacion", Movilizacion.ToString(), Sub.CampoTipo(Movilizacion.GetType().ToString()) },
                    { "Colacion", Colacion.ToString(), Sub.CampoTipo(Colacion.GetType().ToString()) },
                    { "OtrosNoImp", OtrosNoImp.ToString(), Sub.CampoTipo(OtrosNoImp.GetType().ToString()) },
                    { "OtHdNiNt",OtHdNiNt.ToString(), Sub.CampoTipo(OtHdNiNt.GetType().ToString()) },
                    { "OtHdNiTr", OtHdNiTr.ToString(), Sub.CampoTipo(OtHdNiTr.GetType().ToString()) },
                    { "TotalGan", TotalGan.ToString(), Sub.CampoTipo(TotalGan.GetType().ToString()) },
                    { "Afp", Afp.ToString(), Sub.CampoTipo(Afp.GetType().ToString()) },
                    { "AfpAhorro", AfpAhorro.ToString(), Sub.CampoTipo(AfpAhorro.GetType().ToString()) },
                    { "Isapre", Isapre.ToString(), Sub.CampoTipo(Isapre.GetType().ToString()) },
                    { "AdicIsapre", AdicIsapre.ToString(), Sub.CampoTipo(AdicIsapre.GetType().ToString()) },
                    { "Pactado", Pactado.ToString(), Sub.CampoTipo(Pactado.GetType().ToString()) },
                    { "ImptoUnico", ImptoUnico.ToString(), Sub.CampoTipo(ImptoUnico.GetType().ToString()) },
                    { "OtrosDesc",OtrosDesc.ToString(), Sub.CampoTipo(OtrosDesc.GetType().ToString()) },
                    { "OtDescHd", OtDescHd.ToString(), Sub.CampoTipo(OtDescHd.GetType().ToString()) },
                    { "TotDesc", TotDesc.ToString(), Sub.CampoTipo(TotDesc.GetType().ToString()) },
                    { "Anticipos", Anticipos.ToString(), Sub.CampoTipo(Anticipos.GetType().ToString()) },
                    { "Apago", Apago.ToString(), Sub.CampoTipo(Apago.GetType().ToString()) },
                    { "ImponAfp", ImponAfp.ToString(), Sub.CampoTipo(ImponAfp.GetType().ToString())},
                    { "ImponSc", ImponSc.ToString(), Sub.CampoTipo(ImponSc.GetType().ToString()) },
                    { "ImponInd", ImponInd.ToString(), Sub.CampoTipo(ImponInd.GetType().ToString()) },
                    { "TotTribu", TotTribu.ToString(), Sub.CampoTipo(TotTribu.GetType().ToString()) },
                    { "SinvBase", SinvBase.ToString(), Sub.CampoTipo(SinvBase.GetType().ToString()) },
                    { "DepConv", DepConv.ToString(), Sub.CampoTipo(DepConv.GetType().ToString()) },
                    { "Apv", Apv.ToString(), Sub.CampoTipo(Apv.GetType().ToString()) },
                    { "ScApTrab", ScApTrab.ToString(), Sub.CampoTipo(ScApTrab.GetType().ToString()) },
                    { "ScApEmpl", ScApEmpl.ToString(), Sub.CampoTipo(ScApEmpl.GetType().ToString()) },
                    { "Sinvalidez", Sinvalidez.ToString(), Sub.CampoTipo(Sinvalidez.GetType().ToString()) }
                    };
            return Str;
        }

        /// <summary>
        /// Loads the variable data of the current Rut into the fields and fills Nombre from the
        /// staff list. When no row exists, the entry fields are reset to 0.
        /// </summary>
        public void RecuperaDatosVar()
        {
            if (Rut.ToString().Trim().Length > 0)
            {
                were(false, true);
                ClassBaseDatos BD = new ClassBaseDatos();
                // Uses Were as set by the were call above, which includes Rut.
                DataTable DtR = BD.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);

                if (DtR.Rows.Count > 0)
                {
                    CargaDatos(DtR, 0, TipoCarga.DatosVar.ToString());
                    // Per.DtToda_ is the list loaded by the last PerMes_ or PerAño_ set. If the
                    // Rut is not there, Nombre keeps its previous value.
                    DataRow[] Dr = Per.DtToda_.Select("Rut=" + Rut.ToString());
                    if (Dr.Length > 0)

                        Nombre = Dr[0]["Nombres"].ToString().Trim() + " " + Dr[0]["ApPat"].ToString().Trim() + " " + Dr[0]["ApMat"].ToString().Trim();
                }
                else
                {

                    DiasTrab = 0;
                    Horasextra = 0;
                    hora100 = 0;
                    HorasAtr = 0; Bonos = 0;
                    FamRet = 0;

                    Vacaciones = 0;
                    Anticipos = 0;
                    Indemn = 0;
                    Desahucio = 0;
                    HorasDgo = 0; HorasExDgo = 0; DiasScHab = 0; DiasScDgo = 0;
                    OtrosI = 0; Prestamos = 0; Mercaderia = 0;
                }
            }
        }

        /// <summary>
        /// Copies row Reg of Dt into the fields. An empty Dt changes nothing, and Reg must be a
        /// valid row index.
        /// </summary>
        public void CargaDatos(DataTable Dt, int Reg, string Cual)
        {
            if (Dt.Rows.Count > 0)
            {
                if (Cual == TipoCarga.DatosVar.ToString() || Cual == TipoCarga.todos.ToString())
                {
                    HorasAtr = 0d; Indemn = 0; Vacaciones = 0; Desahucio = 0;
                    DiasTrab = 0; Horasextra = 0; hora100 = 0; Bonos = 0; FamRet = 0;
                    HorasDgo = 0; HorasExDgo = 0; DiasScHab = 0; DiasScDgo = 0;
                    Anticipos = 0;
                    OtrosI = 0;

                    // TryParse writes 0 when the text is not a number, so a DBNull cell (empty
                    // text) gives 0 instead of an error.
                    double.TryParse(Dt.Rows[Reg]["DiasTrab"].ToString(), out DiasTrab);
                    double.TryParse(Dt.Rows[Reg]["Horasextra"].ToString(), out Horasextra);
                    double.TryParse(Dt.Rows[Reg]["hora100"].ToString(), out hora100);
                    double.TryParse(Dt.Rows[Reg]["HorasAtr"].ToString(), out HorasAtr);
                    int.TryParse(Dt.Rows[Reg]["Bonos"].ToString(), out Bonos);
                    int.TryParse(Dt.Rows[Reg]["FamRet"].ToString(), out FamRet);
                    int.TryParse(Dt.Rows[Reg]["OtrosI"].ToString(), out OtrosI);
                    int.TryParse(Dt.Rows[Reg]["Prestamos"].ToString(), out Prestamos);
                    int.TryParse(Dt.Rows[Reg]["Mercaderia"].ToString(), out Mercaderia);
                    double.TryParse(Dt.Rows[Reg]["HorasDgo"].ToString(), out HorasDgo);
                    double.TryParse(Dt.Rows[Reg]["HorasExDgo"].ToString(), out HorasExDgo);
                    double.TryParse(Dt.Rows[Reg]["DiasScHab"].ToString(), out DiasScHab);
                    double.TryParse(Dt.Rows[Reg]["DiasScDgo"].ToString(), out DiasScDgo);

                    int.TryParse(Dt.Rows[Reg]["Anticipos"].ToString(), out Anticipos);
                    int.TryParse(Dt.Rows[Reg]["Indemn"].ToString(), out   Indemn);
                    int.TryParse(Dt.Rows[Reg]["Vacaciones"].ToString(), out Vacaciones);
                    int.TryParse(Dt.Rows[Reg]["Desahucio"].ToString(), out  Desahucio);
                }
                // The computed items. This part also replaces Rut with the row's value.
                if (Cual == TipoCarga.Calculados.ToString() || Cual == TipoCarga.todos.ToString())
                {

                    // Unlike the other fields, Rut is read with Convert.ToInt32, which throws on a
                    // blank or non-numeric cell.
                    Rut = Convert.ToInt32(Dt.Rows[Reg]["Rut"].ToString());


                    int.TryParse(Dt.Rows[Reg]["Sueldo"].ToString(), out Sueldo);
                    int.TryParse(Dt.Rows[Reg]["HEnormal"].ToString(), out HEnormal);
                    int.TryParse(Dt.Rows[Reg]["HE100"].ToString(), out HE100);


                    int.TryParse(Dt.Rows[Reg]["HrsDgo"].ToString(), out HrsDgo);
                    int.TryParse(Dt.Rows[Reg]["HrsExDgo"].ToString(), out HrsExDgo);


                    int.TryParse(Dt.Rows[Reg]["Gratif"].ToString(), out Gratif);

                    int.TryParse(Dt.Rows[Reg]["OtrosImp"].ToString(), out OtrosImp);

                    int.TryParse(Dt.Rows[Reg]["Hatraso"].ToString(), out Hatraso);
                    int.TryParse(Dt.Rows[Reg]["OtHdImp"].ToString(), out OtHdImp);




                    int.TryParse(Dt.Rows[Reg]["TotImpon"].ToString(), out TotImpon);
                    int.TryParse(Dt.Rows[Reg]["AsigFam"].ToString(), out AsigFam);
                    int.TryParse(Dt.Rows[Reg]["Movilizacion"].ToString(), out Movilizacion);
                    int.TryParse(Dt.Rows[Reg]["Colacion"].ToString(), out Colacion);
                    int.TryParse(Dt.Rows[Reg]["OtrosNoImp"].ToString(), out OtrosNoImp);
                    int.TryParse(Dt.Rows[Reg]["OtHdNiNt"].ToString(), out OtHdNiNt);
                    int.TryParse(Dt.Rows[Reg]["OtHdNiTr"].ToString(), out OtHdNiTr);

                    int.TryParse(Dt.Rows[Reg]["TotalGan"].ToString(), out TotalGan);
                    int.TryParse(Dt.Rows[Reg]["Afp"].ToString(), out Afp);

                    int.TryParse(Dt.Rows[Reg]["Isapre"].ToString(), out Isapre);
                    int.TryParse(Dt.Rows[Reg]["AdicIsapre"].ToString(), out AdicIsapre);
                    int.TryParse(Dt.Rows[Reg]["Pactado"].ToString(), out Pactado);
                    int.TryParse(Dt.Rows[Reg]["ImptoUnico"].ToString(), out ImptoUnico);

                    int.TryParse(Dt.Rows[Reg]["OtrosDesc"].ToString(), out OtrosDesc);
                    int.TryParse(Dt.Rows[Reg]["OtDescHd"].ToString(), out OtDescHd);

                    int.TryParse(Dt.Rows[Reg]["TotDesc"].ToString(), out TotDesc);
                    // Anticipos is both entered and saved with the computed items, so both parts
                    // read it from the same column.
                    int.TryParse(Dt.Rows[Reg]["Anticipos"].ToString(), out Anticipos);
                    int.TryParse(Dt.Rows[Reg]["Apago"].ToString(), out Apago);


                    int.TryParse(Dt.Rows[Reg]["ImponAfp"].ToString(), out ImponAfp);
                    int.TryParse(Dt.Rows[Reg]["ImponSc"].ToString(), out ImponSc);
                    int.TryParse(Dt.Rows[Reg]["ImponInd"].ToString(), out ImponInd);

                    int.TryParse(Dt.Rows[Reg]["TotTribu"].ToString(), out TotTribu);
                    int.TryParse(Dt.Rows[Reg]["SinvBase"].ToString(), out SinvBase);
                    int.TryParse(Dt.Rows[Reg]["DepConv"].ToString(), out DepConv);
                    int.TryParse(Dt.Rows[Reg]["Apv"].ToString(), out Apv);
                    int.TryParse(Dt.Rows[Reg]["ScApTrab"].ToString(), out ScApTrab);
                    int.TryParse(Dt.Rows[Reg]["ScApEmpl"].ToString(), out ScApEmpl);
                    int.TryParse(Dt.Rows[Reg]["Sinvalidez"].ToString(), out Sinvalidez);
                    int.TryParse(Dt.Rows[Reg]["AfpAhorro"].ToString(), out AfpAhorro);

                }
            }
        }
        /// <summary>
        /// Loads the current worker's row from the month's DBF PerVariable into the fields,
        /// translating names through CamposEquiv, and returns the filtered rows. When the worker
        /// has no row, the fields keep their values and an empty table comes back.
        /// </summary>
        public DataTable CargaDatosDbf()
        {
            string Cual = TipoCarga.todos.ToString();
            // RecuperaDbf reads the month's files again on every call.
            DataSet Ds = RecuperaDbf();
           

            DataView DvDbf = new DataView(Ds.Tables[Tablas.PerVariable.ToString()]);
            // The DBF table is filtered on its DARUT column with the current Rut.
            DvDbf.RowFilter = "DARUT=" + Rut.ToString();
            DataTable Dt1 = DvDbf.ToTable();
            int Reg = 0;
            if (Dt1.Rows.Count > 0)
            {

                ClassBaseDatos ClBd = new ClassBaseDatos();
                // Dic pairs DBF column names with working column names. DevDic is called with a
                // working name to get the DBF column to read.
                Dictionary<string, string> Dic = ClBd.CamposEquiv(false, "PerVariable");
                if (Cual == TipoCarga.DatosVar.ToString() || Cual == TipoCarga.todos.ToString())
                {
                    HorasAtr = 0d; Indemn = 0; Vacaciones = 0; Desahucio = 0;
                    DiasTrab = 0; Horasextra = 0; hora100 = 0; Bonos = 0; FamRet = 0;
                    HorasDgo = 0; HorasExDgo = 0; DiasScHab = 0; DiasScDgo = 0;
                    Anticipos = 0;

                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "DiasTrab")].ToString(), out DiasTrab);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Horasextra")].ToString(), out Horasextra);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "hora100")].ToString(), out hora100);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HorasAtr")].ToString(), out HorasAtr);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Bonos")].ToString(), out Bonos);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "FamRet")].ToString(), out FamRet);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HorasDgo")].ToString(), out HorasDgo);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HorasExDgo")].ToString(), out HorasExDgo);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "DiasScHab")].ToString(), out DiasScHab);
                    double.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "DiasScDgo")].ToString(), out DiasScDgo);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Anticipos")].ToString(), out Anticipos);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Indemn")].ToString(), out   Indemn);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Vacaciones")].ToString(), out Vacaciones);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Desahucio")].ToString(), out  Desahucio);
                }
                if (Cual == TipoCarga.Calculados.ToString() || Cual == TipoCarga.todos.ToString())
                {
                    Rut = Convert.ToInt32(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Rut")].ToString());


                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Sueldo")].ToString(), out Sueldo);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HEnormal")].ToString(), out HEnormal);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HE100")].ToString(), out HE100);


                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HrsDgo")].ToString(), out HrsDgo);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "HrsExDgo")].ToString(), out HrsExDgo);


                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Gratif")].ToString(), out Gratif);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "OtrosImp")].ToString(), out OtrosImp);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Hatraso")].ToString(), out Hatraso);




                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "TotImpon")].ToString(), out TotImpon);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "AsigFam")].ToString(), out AsigFam);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Movilizacion")].ToString(), out Movilizacion);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Colacion")].ToString(), out Colacion);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "OtrosNoImp")].ToString(), out OtrosNoImp);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "TotalGan")].ToString(), out TotalGan);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Afp")].ToString(), out Afp);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Isapre")].ToString(), out Isapre);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Pactado")].ToString(), out Pactado);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "ImptoUnico")].ToString(), out ImptoUnico);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "TotDesc")].ToString(), out TotDesc);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Anticipos")].ToString(), out Anticipos);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Apago")].ToString(), out Apago);


                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "ImponAfp")].ToString(), out ImponAfp);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "ImponSc")].ToString(), out ImponSc);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "TotTribu")].ToString(), out TotTribu);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "DepConv")].ToString(), out DepConv);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Apv")].ToString(), out Apv);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "ScApTrab")].ToString(), out ScApTrab);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "ScApEmpl")].ToString(), out ScApEmpl);
                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "Sinvalidez")].ToString(), out Sinvalidez);

                    int.TryParse(Dt1.Rows[Reg][ClBd.DevDic(Dic, "AfpAhorro")].ToString(), out AfpAhorro);

                }

               
            }
           
            // Dt1 is a new table made from the view, separate from Ds.
            return Dt1;
            
        }

        /// <summary>
        /// Returns the current worker's rows for the company, month and year now in the fields.
        /// UltimosTresMeses changes those fields to read other months through this method.
        /// </summary>
        public DataTable RecuperaRut()
        {
            DataTable Dt = new DataTable();
            if (Rut.ToString().Trim().Length > 0)
            {
                were(false, true);
                ClassBaseDatos BD = new ClassBaseDatos();
                Dt = BD.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);
            }
            return Dt;
        }

        /// <summary>
        /// Fills Dt and DtPer for the current Rut; on the DBF path from the tables TransfDbfSql
        /// converts.
        /// </summary>
        public void RecuperaDatos(bool dbf)
        {
            if (Rut.ToString().Trim().Length > 0)
            {
                ClassBaseDatos BD = new ClassBaseDatos();

                if (dbf)
                {
                    // Reads and converts all of the month's DBF files on each call, then keeps
                    // only this worker's rows.
                    DataSet DsConv = TransfDbfSql();

                    DataView Dv = new DataView(DsConv.Tables[Tablas.PerVariable.ToString()]);
                    Dv.RowFilter = "Rut=" + Rut;
                    Dt = Dv.ToTable();

                    Dv = new DataView(DsConv.Tables[Tablas.Personal.ToString()]);
                    Dv.RowFilter = "Rut=" + Rut;
                    DtPer = Dv.ToTable();
                }
                else
                {
                    were(false, true);
                    Dt = BD.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);

                    // Loads both the entered and the computed fields from the first row. On the
                    // DBF path, CargaDatosRut does this after the call instead.
                    CargaDatos(Dt, 0, TipoCarga.todos.ToString());

                    // Per looks up only this worker, and its PerDts_ becomes DtPer.
                    Per.P_Rut = Rut;
                    Per.Recupera(false);
                    DtPer = Per.PerDts_;
                }

                // Runs on both paths; on the DBF path Dt has already been through
                // LlenaCeroNuloTodo in TransfDbfSql.
                BD.LlenaCeroNuloTodo(ref Dt);
            }
        }


        /// <summary>
        /// Compares, per Rut, the net pay saved in the working table (Apago) with the DOTNOIM value
        /// in the month's DBF PerVariable. Returns Nombre, Rut, Apago, Alvevik and Dif. Workers
        /// found only in the DBF get a new row with Apago 0.
        /// </summary>
        public DataTable DifDbf()
        {
            // No Rut condition, so the query covers all of the company's workers for the month.
            were(false, false);
            ClassBaseDatos BD = new ClassBaseDatos();
            StringBuilder Sql = new StringBuilder("select Rut,Apago from " + Tabla + Were);
            DataTable DtSql = BD.TablaConFiltro(Tabla, Sql.ToString());
            // Inserted at position 0 so it shows first; filled with surnames, then first names.
            DtSql.Columns.Add("Nombre", typeof(string)).SetOrdinal(0);

            DtSql.Columns.Add("Alvevik", typeof(Int64));
            DtSql.Columns.Add("Dif", typeof(Int64));

            // Refreshes Per's list for the current month before the names are looked up.
            Per.RecuperaToda(false, 0);
            DtPers = Per.DtToda_;

            DataTable DtP = Per.DtToda_;
            DataRow[] Dr;
            for (int i = 0; i < DtSql.Rows.Count; i++)
            {
                Dr = DtP.Select("Rut=" + DtSql.Rows[i]["Rut"].ToString());
                if (Dr.Length > 0)
                {

                    DtSql.Rows[i]["Nombre"] = Dr[0]["ApPat"].ToString().Trim() + " " + Dr[0]["ApMat"].ToString().Trim() + " " + Dr[0]["Nombres"].ToString().Trim();

                }
                
                // Alvevik starts at 0 so rows with no DBF match still compute a difference.
                DtSql.Rows[i]["Alvevik"] = 0;
            }

            DataSet Ds = RecuperaDbf();
            DataTable DbDtPer = Ds.Tables[Tablas.PerVariable.ToString()];


            for (int i = 0; i < DbDtPer.Rows.Count; i++)
            {
                // Matches by Rut: a DBF Rut already present gets its DOTNOIM value, and a new Rut
                // is appended.
                Dr = DtSql.Select("Rut=" + DbDtPer.Rows[i]["DARUT"].ToString());
                if (Dr.Length > 0)
                {
                    Dr[0]["Alvevik"] = DbDtPer.Rows[i]["DOTNOIM"].ToString();
                }
                else
                {
                    // Appended rows get no Nombre, since names were set only in the first loop.
                    DataRow Dr1= DtSql.NewRow();
                    Dr1["Rut"] = DbDtPer.Rows[i]["DARUT"].ToString();
                    Dr1["Apago"] = 0;
                    Dr1["Alvevik"] = DbDtPer.Rows[i]["DOTNOIM"].ToString();
                    DtSql.Rows.Add(Dr1);
                }

            }

            Int64 Dif = 0;
            for (int i = 0; i < DtSql.Rows.Count; i++)
            {
                // Dif is Apago minus Alvevik. Apago 500000 with DOTNOIM 498000 gives 2000; a Rut
                // found only in the working table gives its full Apago.
                Dif = Convert.ToInt64(DtSql.Rows[i]["Apago"].ToString()) - Convert.ToInt64(DtSql.Rows[i]["Alvevik"].ToString());
                DtSql.Rows[i]["Dif"] = Dif;
            }
            return DtSql;

        }


        /// <summary>
        /// Builds the month's pay book as two tables in the DBF layouts: PerVariable (D columns
        /// plus DV, MCENCO, NOMBRE, DNOMCC) and Personal (P columns). With Dbf they are read from
        /// the month's files. Otherwise the working data is poured into empty copies of the
        /// DCODMMAA and PCODMMAA layouts. Cual is the cost centre code as text.
        /// </summary>
        public DataSet LibroRem(bool Dbf, bool SoloUnCc, string Cual)
        {
            Subruti Sub = new Subruti();
            ClassBaseDatos BD = new ClassBaseDatos();

            DataTable DbDt = new DataTable();
            DataTable Dtt = new DataTable();
            DataRow[] Dr;

            if (Dbf)
            {

                // The month's salary file, read from the client connection. The four added columns
                // are filled below from the personal file.
                DbDt = Sub.Tabla(Sub.NombreLibro(Libros.Sueldos.ToString(), PerMes.ToString(), PerAño.ToString()), "", ClassParametros.ConexionCliente);
                DbDt.Columns.Add("DV", typeof(string));
                DbDt.Columns.Add("MCENCO", typeof(int));
                DbDt.Columns.Add("NOMBRE", typeof(string));
                DbDt.Columns.Add("DNOMCC", typeof(string));

                Sub.LlenaCeroNulo(new string[4] { "DAOTRO4", "DAOTRO1", "DCOLACI", "DMOVILI" }, 0, ref DbDt, true);

                Dtt = Sub.Tabla(Sub.NombreLibro(Libros.Personal.ToString(), PerMes.ToString(), PerAño.ToString()), "", ClassParametros.ConexionCliente);
                
                for (int i = 0; i < DbDt.Rows.Count; i++)
                {
                    // DV is the value Sub.validarut gives for the Rut.
                    DbDt.Rows[i]["DV"] = Sub.validarut(Convert.ToInt32(DbDt.Rows[i]["DARUT"].ToString()));
                    // Matches the personal row by MRUT. Without a match, MCENCO and DNOMCC stay
                    // empty, but NOMBRE still comes from DANOMB.
                    Dr = Dtt.Select("MRUT=" + DbDt.Rows[i]["DARUT"]);
                    if (Dr.Length > 0)
                    {
                        DbDt.Rows[i]["MCENCO"] = Dr[0]["MCENCO"];
                    }
                    DbDt.Rows[i]["NOMBRE"] = DbDt.Rows[i]["DANOMB"].ToString();
                    if (Dr.Length > 0)
                    {
                        DbDt.Rows[i]["DNOMCC"] = Dr[0]["COSNOMB"];
                    }
                }

                if (DbDt.Rows.Count > 0)
                {
                    DataView Dv = new DataView(DbDt);
                    // Sorts by name, and only when there are rows.
                    Dv.Sort = "NOMBRE ASC";
                    DbDt = Dv.ToTable();
                }
            }
            else
            {
                // Cost centre names, used to fill DNOMCC from MCENCO.
                DataTable Dtc = BD.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tablas.CentroCosto.ToString()), "");
                // Read only for its columns: the rows are cleared and the four extra columns
                // added, so DbDt has the DBF layout while its rows come from the working table
                // below.
                DbDt = Sub.Tabla("DCODMMAA", "", ClassParametros.ConexionDbf);
                DbDt.Rows.Clear();
                DbDt.Columns.Add("DV", typeof(string));
                DbDt.Columns.Add("MCENCO", typeof(int));
                DbDt.Columns.Add("NOMBRE", typeof(string));
                DbDt.Columns.Add("DNOMCC", typeof(string));
                DbDt.AcceptChanges();

                Dtt = Sub.Tabla("PCODMMAA", "", ClassParametros.ConexionDbf);
                Dtt.Rows.Clear();
                Dtt.AcceptChanges();
                // Extra column for the bank account type, filled from each worker's
                // TipoCtaBancaria; a blank gives 0.
                Dtt.Columns.Add("TIPOCTA", typeof(int));


                // Convert.ToInt32(Cual) runs even when SoloUnCc is false, so Cual must be integer
                // text on this path. RecuperaTodos fills Dts with the month's rows, and Per is
                // reloaded for the same cost-centre choice.
                RecuperaTodos(SoloUnCc, Convert.ToInt32(Cual), Dbf);
                Per.RecuperaToda(SoloUnCc, Convert.ToInt32(Cual));

                Int64 ValorN = 0;
                int TipoCta = 0;
                string Tipo = "";
                Dictionary<string, string> Dic = BD.CamposEquiv(false, Tablas.Personal.ToString());

                DataRow Dr1;
                for (int i = 0; i < Per.DtToda_.Rows.Count; i++)
                {
                    int.TryParse(Per.DtToda_.Rows[i]["TipoCtaBancaria"].ToString(),out TipoCta);
                    Dr1 = Dtt.NewRow();
                    Dr1["TIPOCTA"] =TipoCta;
                    // Each pair maps a DBF column of Dtt (the key) to a working column of Per's
                    // list (the value).
                    foreach (KeyValuePair<string, string> kv in Dic)
                    {
                        ValorN = 0;
                        // Booleans arrive as the text True or False and are stored as bool. Other
                        // values follow the DBF column's type: numeric columns go through
                        // Int64.TryParse (0 when not a number), and the rest are stored as text.
                        if(Per.DtToda_.Rows[i][kv.Value].ToString()=="True"|| Per.DtToda_.Rows[i][kv.Value].ToString() == "False")
                        {
                            Dr1[kv.Key] = Convert.ToBoolean(Per.DtToda_.Rows[i][kv.Value].ToString());
                        }
                        else
                        {
                            Tipo = Sub.CampoTipo(Dtt.Columns[kv.Key].DataType.ToString());
                            if (Tipo == TiposCampos.Numero.ToString())
                            {
                                Int64.TryParse(Per.DtToda_.Rows[i][kv.Value].ToString(), out ValorN);
                                Dr1[kv.Key] = ValorN;

                            }
                            else
                            {
                                Dr1[kv.Key] = Per.DtToda_.Rows[i][kv.Value].ToString();
                            }
                        }
                    }
                    Dtt.Rows.Add(Dr1);
                }
                // Switches to the PerVariable name pairs, for copying Dts into DbDt.
                Dic = BD.CamposEquiv(false, Tablas.PerVariable.ToString());
                
                Sub.LlenaCeroNulo(new string[9] { "HEnormal", "HE100", "HrsDgo", "HrsExDgo", "HorasDgo", "HorasExDgo", "OtrosI", "OtHdNiNt", "Prestamos" }, 0, ref Dts, true);

                for (int i = 0; i < Dts.Rows.Count; i++)
                {
                    Dr1 = DbDt.NewRow();

                    foreach (KeyValuePair<string, string> kv in Dic)
                    {
                        // Values are assigned as text, and the DataTable converts them to each DBF
                        // column's type on assignment.
                        Dr1[kv.Key] = Dts.Rows[i][kv.Value].ToString();
                    }
                    DbDt.Rows.Add(Dr1);
                }

                for (int i = 0; i < DbDt.Rows.Count; i++)
                {

                    // MCENCO and the name come from the converted personal rows, surnames first. A
                    // row with no personal match keeps MCENCO empty.
                    Dr = Dtt.Select("MRUT=" + DbDt.Rows[i]["DARUT"].ToString());
                    DbDt.Rows[i]["DV"] = Sub.validarut(Convert.ToInt32(DbDt.Rows[i]["DARUT"].ToString()));
                    if (Dr.Length > 0)
                    {
                        DbDt.Rows[i]["MCENCO"] = Dr[0]["MCENCO"];
                        DbDt.Rows[i]["NOMBRE"] = Dr[0]["MAPPAT"].ToString().Trim() + " " + Dr[0]["MAPMAT"].ToString().Trim() + " " + Dr[0]["MNOMBR"].ToString().Trim();
                    }
                    // Looks up the cost centre name in the working CentroCosto table by its code.
                    Dr = Dtc.Select("CcCodigo = " + DbDt.Rows[i]["MCENCO"].ToString());
                    if (Dr.Length > 0)
                    {
                        DbDt.Rows[i]["DNOMCC"] = Dr[0]["CcNombre"];
                    }

                }

            }

            // Rows whose MCENCO text differs from Cual are removed; rows with no personal match
            // have an empty MCENCO and are dropped too. The loops run backwards because deleting
            // an added row removes it at once.
            if (SoloUnCc)
            {
                for (int i = DbDt.Rows.Count - 1; i >= 0; i--)
                {

                    if (DbDt.Rows[i]["MCENCO"].ToString() != Cual)
                    {
                        DbDt.Rows[i].Delete();
                    }

                }
                DbDt.AcceptChanges();

                for (int i = Dtt.Rows.Count - 1; i >= 0; i--)
                {
                    if (Dtt.Rows[i]["MCENCO"].ToString() != Cual)
                    {
                        Dtt.Rows[i].Delete();
                    }

                }
                Dtt.AcceptChanges();

            }

            // Named with the Tablas names that callers such as ResumenPago use to pick the tables
            // out.
            DataSet Ds = new DataSet();
            DbDt.TableName = Tablas.PerVariable.ToString();
            Dtt.TableName = Tablas.Personal.ToString();
            Ds.Tables.Add(DbDt);
            Ds.Tables.Add(Dtt);

            return Ds;
        }

        /// <summary>
        /// Turns the month's DBF tables (RecuperaDbf) into the working database's layout
        /// (RecuperaSisco's tables, without rows), mapping names through CamposEquiv; kept in
        /// DsDbfConv.
        /// </summary>
        public DataSet TransfDbfSql()
        {
            ClassBaseDatos BD = new ClassBaseDatos();
            // Clone copies the working tables' columns without their rows, giving the target
            // layout. It still runs the month's working queries to get that layout.
            DataSet DsOl = RecuperaSisco().Clone();
            // RecuperaDbf renamed each DBF table to the Tablas name of its working table, and that
            // name is how the target table is found here.
            foreach (DataTable DtO in RecuperaDbf().Tables)
            {
                DataTable DtD = DsOl.Tables[DtO.TableName];
                Dictionary<string, string> Dic = BD.CamposEquiv(false, DtO.TableName);
                foreach (DataRow DrO in DtO.Rows)
                {
                    DataRow DrD = DtD.NewRow();
                    foreach (KeyValuePair<string, string> kv in Dic)
                    {
                        // A value is copied only when both columns exist and the source text is
                        // not blank. Blank or unmatched columns stay DBNull until
                        // LlenaCeroNuloTodo runs.
                        if (DtO.Columns.Contains(kv.Key) && DtD.Columns.Contains(kv.Value) && DrO[kv.Key].ToString().Trim() != "")
                            DrD[kv.Value] = DrO[kv.Key];
                    }
                    DtD.Rows.Add(DrD);
                }
                BD.LlenaCeroNuloTodo(ref DtD);
            }
            // Kept so the DBF path of RecuperaTodos can read it.
            DsDbfConv = DsOl;
            return DsOl;
        }
        /// <summary>
        /// Fills Dts with the month's rows and DtPers with the staff, adding a Nombre column
        /// (surnames first) to Dts. With SoloUnCc, only workers of cost centre Ccosto are kept. The
        /// DBF path reads DsDbfConv, so TransfDbfSql must have run first.
        /// </summary>
        public void RecuperaTodos(bool SoloUnCc, int Ccosto, bool dbf)
        {
            DataRow[] Dr;
            DataView Dv;
            ClassBaseDatos BD;
            if (dbf)
            {
                // A copy, so that adding Nombre leaves the table held in DsDbfConv as it is.
                Dts = DsDbfConv.Tables[Tablas.PerVariable.ToString()].Copy();
                Dts.Columns.Add("Nombre", typeof(string)).SetOrdinal(0);

                // Without SoloUnCc, this is the table inside DsDbfConv itself, not a copy.
                // VerLiqTodas copies it before adding it to another DataSet.
                DtPers = DsDbfConv.Tables[Tablas.Personal.ToString()];
                if (SoloUnCc)
                {
                    Dv = new DataView(DtPers);
                    Dv.RowFilter = "CcCodigo=" + Ccosto.ToString();
                    DtPers = Dv.ToTable();

                    // Nombre first serves as a flag: "no" for rows whose Rut is not in the
                    // filtered staff, a space otherwise. The view then drops the "no" rows, and
                    // the real names replace the flags below.
                    for (int i = 0; i < Dts.Rows.Count; i++)
                    {
                        Dr = DtPers.Select("Rut=" + Dts.Rows[i]["Rut"].ToString());
                        if (Dr.Length == 0)

                        {
                            Dts.Rows[i]["Nombre"] = "no";

                        }
                        else
                            Dts.Rows[i]["Nombre"] = " ";
                    }
                    Dv = new DataView(Dts);
                    Dv.RowFilter = "Nombre <>'no'";
                    Dts = Dv.ToTable();
                }
                // Without SoloUnCc, rows whose Rut is not in DtPers keep an empty Nombre.
                for (int i = 0; i < Dts.Rows.Count; i++)
                {
                    Dr = DtPers.Select("Rut=" + Dts.Rows[i]["Rut"].ToString());
                    if (Dr.Length > 0)
                    {
                        Dts.Rows[i]["Nombre"] = Dr[0]["ApPat"].ToString().Trim() + " " +
                                Dr[0]["ApMat"].ToString().Trim() + " " +
                                Dr[0]["Nombres"].ToString().Trim();
                    }
                }

            }
            else
            {
                // All workers of the company and month.
                were(false, false);

                BD = new ClassBaseDatos();
                Dts = BD.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);
                Dts.Columns.Add("Nombre", typeof(string)).SetOrdinal(0);


                // Per's list is reloaded here, for all workers or for one cost centre, and also
                // serves as the name source below.
                if (!SoloUnCc)
                {
                    Per.RecuperaToda(false, 0);
                    DtPers = Per.DtToda_;
                }
                else
                {
                    Per.RecuperaToda(true, Ccosto);
                    DtPers = Per.DtToda_;

                    // The same flag-and-filter step as on the DBF path, checked against Per's list
                    // for the cost centre.
                    for (int i = 0; i < Dts.Rows.Count; i++)
                    {
                        Dr = DtPers.Select("Rut=" + Dts.Rows[i]["Rut"].ToString());
                        if (Dr.Length == 0)

                        {
                            Dts.Rows[i]["Nombre"] = "no";

                        }
                        else
                            Dts.Rows[i]["Nombre"] = " ";
                    }
                    Dv = new DataView(Dts);
                    Dv.RowFilter = "Nombre <>'no'";
                    Dts = Dv.ToTable();

                }

                DataTable Dtpp = Per.DtToda_;

                // Applied after the cost-centre filter and before the names are filled.
                BD.LlenaCeroNuloTodo(ref Dts);
                
                // Names come from Dtpp, Per's list for the choice just loaded.
                for (int i = 0; i < Dts.Rows.Count; i++)
                {
                    Dr = Dtpp.Select("Rut=" + Dts.Rows[i]["Rut"].ToString());
                    if (Dr.Length > 0)
                    {
                        Dts.Rows[i]["Nombre"] = Dr[0]["ApPat"].ToString().Trim() + " " +
                                Dr[0]["ApMat"].ToString().Trim() + " " + Dr[0]["Nombres"].ToString().Trim();
                    }
                }
            }

        }



        /// <summary>
        /// Reads the month's DBF files into five tables named Personal, PerVariable,
        /// HaberesyDescVar, HaberesyDesc and MovPersonal, and keeps the set in DsDbf.
        /// </summary>
        public DataSet RecuperaDbf()
        {
            Subruti Sub = new Subruti();
            string[] Archivos = new string[4] { "", "", "", "" };


            // The salary file name comes from Sub.NombreLibro. The other three names replace its
            // first letter with P, H or M and keep its next seven characters, so the name must be
            // at least eight characters long or Substring throws.
            Archivos[1] = Sub.NombreLibro(Libros.Sueldos.ToString(), PerMes.ToString(), PerAño.ToString());
            Archivos[0] = "P" + Archivos[1].Substring(1, 7);
            Archivos[2] = "H" + Archivos[1].Substring(1, 7);
            Archivos[3] = "M" + Archivos[1].Substring(1, 7);


            // Read from ConexionDbf with these filters. These are the tables returned when the
            // month's personal file does not exist.
            DataTable Dt = Sub.Tabla("PCODMMAA", " WHERE MRUT=5 order by MCENCO ", ClassParametros.ConexionDbf);
            DataTable Dt1 = Sub.Tabla("DCODMMAA", " WHERE DARUT=5", ClassParametros.ConexionDbf);
            DataTable Dt2 = Sub.Tabla("HD", " WHERE HDCODIG=9898989", ClassParametros.ConexionDbf);
            DataTable Dt3 = Sub.Tabla("HDCODAA", "", ClassParametros.ConexionDbf);
            DataTable Dt4 = Sub.Tabla("MOVPERS", "", ClassParametros.ConexionDbf);
    
            // Only the personal file's existence is checked. When it exists, the other month files
            // are also read from the client connection, and HABDESC is read from ConexionDbf.
            if (Sub.ExisteArchivo(false, Archivos[0]))
            {
                Dt = Sub.Tabla(Archivos[0], " order by MCENCO ", ClassParametros.ConexionCliente);
                Dt1 = Sub.Tabla(Archivos[1], "", ClassParametros.ConexionCliente);
                Dt2 = Sub.Tabla(Archivos[2], "", ClassParametros.ConexionCliente);
                Dt3 = Sub.Tabla("HABDESC", "", ClassParametros.ConexionDbf);
                Dt4 = Sub.Tabla(Archivos[3], "", ClassParametros.ConexionCliente);
            }

            // TransfDbfSql and the callers find the tables by these names.
            Dt.TableName = Tablas.Personal.ToString();
            Dt1.TableName = Tablas.PerVariable.ToString();
            Dt2.TableName = Tablas.HaberesyDescVar.ToString();
            Dt3.TableName = Tablas.HaberesyDesc.ToString();
            Dt4.TableName = Tablas.MovPersonal.ToString();
            Sub.LlenaCeroNulo(new string[1] { "HDMONEDA"}, 0, ref Dt2, true);

            // These columns go through LlenaCeroNulo here; TraspasaDesdeAlvevik reads most of them
            // with Convert, which throws on blank text.
            Sub.LlenaCeroNulo(new string[9] { "DAOTRO1", "DAHRSEXT", "DAHRSEX1", "DAHRSEX2", "DABONOT", "DFAMRET", "DAANTIT", "DAINDEM", "DAVACAC" }, 0, ref Dt1, true);

            DataSet Ds = new DataSet();
            Ds.Tables.Add(Dt);
            Ds.Tables.Add(Dt1);
            Ds.Tables.Add(Dt2);
            Ds.Tables.Add(Dt3);
            Ds.Tables.Add(Dt4);

            DsDbf = Ds;
            return Ds;
        }

        /// <summary>
        /// The same five tables as RecuperaDbf (Personal, PerVariable, HaberesyDescVar,
        /// HaberesyDesc, MovPersonal) from the working database, for the company and month.
        /// </summary>
        public DataSet RecuperaSisco()
        {
            ClassBaseDatos BD = new ClassBaseDatos();
            string[] Tbls = { Tablas.Personal.ToString(), Tablas.PerVariable.ToString(), Tablas.HaberesyDescVar.ToString(),
                Tablas.HaberesyDesc.ToString(), Tablas.MovPersonal.ToString() };
            DataSet DsSisco = new DataSet();
            foreach (string Tbl in Tbls)
            {
                // HaberesyDesc, the code definitions, is read whole without a company or month
                // filter. The other four tables are read for the company and month.
                DataTable DtS = Tbl == Tablas.HaberesyDesc.ToString() ? BD.TablaConFiltro(Tbl, "SELECT * FROM " + Tbl) : DelMes(Tbl);
                DtS.TableName = Tbl;
                DsSisco.Tables.Add(DtS);
            }
            return DsSisco;
        }

        /// <summary>
        /// The rows of Tbl for the company and month, the values as parameters.
        /// </summary>
        DataTable DelMes(string Tbl)
        {
            // The three values fill the ? marks in order: company, month, year.
            return new Subruti().Consulta(new DataTable(), "SELECT * FROM " + Tbl + " WHERE PerEmpresa=? AND PerMes=? AND PerAño=?",
                ClassParametros.ConexionSisconta, PerEmpresa, PerMes, PerAño);
        }






        /// <summary>
        /// Copies the entered values of every row in the month's DBF PerVariable into the working
        /// table. Each Rut gets one GrabaParam call, which inserts new rows and updates existing
        /// ones.
        /// </summary>
        public void TraspasaDesdeAlvevik(bool Todos, string Tbl)
        {
          DataSet Ds=  RecuperaDbf();
            DataTable Dt = Ds.Tables[Tablas.PerVariable.ToString()];
          Subruti Sb= new Subruti();
            // These six columns go through LlenaCeroNulo before Convert reads them.
            Sb.LlenaCeroNulo(new string[6] { "DADSTRAT", "DAHRSEXT", "DAHRSEX1","DAHRSEX2","DAHRSEX3","DAHRSEX4" }, 0, ref Dt, true);
            for (int i=0;i<Dt.Rows.Count;i++)
            {
                OtrosI = 0;
                Rut =Convert.ToInt32(Dt.Rows[i]["DARUT"].ToString());
                DiasTrab= Convert.ToDouble(Dt.Rows[i]["DADSTRAT"].ToString());
                Horasextra= Convert.ToDouble(Dt.Rows[i]["DAHRSEXT"].ToString());
                hora100 = Convert.ToDouble(Dt.Rows[i]["DAHRSEX1"].ToString());
                HorasAtr = Convert.ToDouble(Dt.Rows[i]["DAHRSEX2"].ToString());
                Bonos = Convert.ToInt32(Dt.Rows[i]["DABONOT"].ToString());
                // OtrosI, loans and goods are read with TryParse, so a blank gives 0; the Convert
                // calls in this loop throw on blank text.
                int.TryParse(Dt.Rows[i]["DAOTROT"].ToString(), out OtrosI);
                int.TryParse(Dt.Rows[i]["DAPREST"].ToString(), out Prestamos);
                int.TryParse(Dt.Rows[i]["DAMERCT"].ToString(), out Mercaderia);

                FamRet = Convert.ToInt32(Dt.Rows[i]["DFAMRET"].ToString());

                Anticipos = Convert.ToInt32(Dt.Rows[i]["DAANTIT"].ToString());

                Indemn = Convert.ToInt32(Dt.Rows[i]["DAINDEM"].ToString());

                Vacaciones = Convert.ToInt32(Dt.Rows[i]["DAVACAC"].ToString());

                Desahucio = Convert.ToInt32(Dt.Rows[i]["DAOTRO1"].ToString());

                HorasDgo=Convert.ToDouble(Dt.Rows[i]["DAHRSEX3"].ToString());
                HorasExDgo= Convert.ToDouble(Dt.Rows[i]["DAHRSEX4"].ToString());


                // Each row is saved separately, so an exception on a later row leaves the earlier
                // rows already written.
                GrabaParam();
            }

        }

        /// <summary>
        /// Returns the entered values of every worker for the company and month, with a Nombre
        /// column (surnames first) from Per's current list, which is not reloaded here.
        /// </summary>
        public DataTable RecuperaParaDvar()
        {
            were(false, false);
            ClassBaseDatos BD = new ClassBaseDatos();
            DataTable DtTodo = BD.TablaConFiltro(Tabla, "SELECT Rut,DiasTrab,Horasextra,hora100,HorasAtr,HorasDgo,HorasExDgo,Bonos,FamRet,Anticipos,Indemn,Vacaciones,Desahucio FROM " + Tabla + Were);
            DtTodo.Columns.Add("Nombre", typeof(string)).SetOrdinal(0);

            // DtPers becomes the same table object as Per's list.
            DtPers = Per.DtToda_;

            DataTable Dt = Per.DtToda_;
            DataRow[] Dr;
            for (int i = 0; i < DtTodo.Rows.Count; i++)
            {
                Dr = Dt.Select("Rut=" + DtTodo.Rows[i]["Rut"].ToString());
                if (Dr.Length > 0)
                {

                    DtTodo.Rows[i]["Nombre"] = Dr[0]["ApPat"].ToString().Trim() + " " + Dr[0]["ApMat"].ToString().Trim() + " " + Dr[0]["Nombres"].ToString().Trim();

                }
            }
            return DtTodo;
        }

    

        /// <summary>
        /// Desde and Hasta are {month, year}. For each month in that range, sums the current
        /// worker's TotImpon into [0], HEnormal + HE100 + HrsExDgo into [1], and the whole days of
        /// DiasTrab into [2]. Months without a row add nothing.
        /// </summary>
        public Int64[] UltimosTresMeses(int[] Desde, int[] Hasta)
        {
            // PerMes and PerAño are changed directly rather than through the properties, so Per is
            // not reloaded; they are restored at the end.
            int MesGuardado = PerMes;
            int AñoGuardado = PerAño;

            Int64[] TotImponible = new Int64[3];
            Int64[] ValoresMes = new Int64[5];
            Subruti Sub = new Subruti();
            DataTable DtTodo = new DataTable();
            // The year followed by Sub.mesp of the month, so that the integers order as the
            // calendar does as long as mesp gives two digits.
            int Inicio = Convert.ToInt32(Desde[1].ToString() + Sub.mesp(Desde[0]));
            int Termino = Convert.ToInt32(Hasta[1].ToString() + Sub.mesp(Hasta[0]));
            while (Inicio <= Termino)
            {
                // Desde moves forward by one month at the end of each pass, and the loop stops
                // after Hasta. If Desde is after Hasta, nothing is read.
                PerMes = Desde[0];
                PerAño = Desde[1];
                DtTodo = RecuperaRut();
                ValoresMes = new Int64[5];
                if (DtTodo.Rows.Count > 0)
                {
                    // TryParse leaves 0 for a blank cell.
                    Int64.TryParse(DtTodo.Rows[0]["TotImpon"].ToString(), out ValoresMes[0]);

                    Int64.TryParse(DtTodo.Rows[0]["HEnormal"].ToString(), out ValoresMes[1]);
                    Int64.TryParse(DtTodo.Rows[0]["HE100"].ToString(), out ValoresMes[2]);
                    Int64.TryParse(DtTodo.Rows[0]["HrsExDgo"].ToString(), out ValoresMes[3]);
                    // DiasTrab can hold fractional days ("20.5"): read as a number, whole days kept.
                    double Dias = 0;
                    double.TryParse(DtTodo.Rows[0]["DiasTrab"].ToString(), out Dias);
                    ValoresMes[4] = (Int64)Dias;

                    TotImponible[0] = TotImponible[0] + ValoresMes[0];
                    // The three hour amounts share one total.
                    TotImponible[1] = TotImponible[1] + ValoresMes[1] + ValoresMes[2] + ValoresMes[3] ;
                    TotImponible[2] = TotImponible[2] + ValoresMes[4];
                }
                // MesSiguiente returns the next {month, year}, which Inicio is rebuilt from.
                Desde = Sub.MesSiguiente(Desde[0].ToString(), Desde[1].ToString());
                Inicio = Convert.ToInt32(Desde[1].ToString() + Sub.mesp(Desde[0]));
            }
            // Restored only on a normal return; an exception inside the loop leaves the last month
            // read in the fields.
            PerMes = MesGuardado;
            PerAño = AñoGuardado;

            return TotImponible;


        }


        /// <summary>
        /// True when the company has no PerVariable rows for the month.
        /// </summary>
        public bool Vacio()
        {
            bool Vac = false;
            DataTable Dtv = RecuperaParaDvar();
            if (Dtv.Rows.Count == 0)
            {
                Vac = true;
            }
            return Vac;


        }




        /// <summary>
        /// Writes the filter into the Were field and returns it. For company 10 and month 3 it
        /// gives " WHERE PerEmpresa=10 AND PerMes=3 AND PerAño=" followed by the year, plus " AND
        /// Rut=" and the Rut when UnSoloRut is true. Several callers ignore the return value and
        /// read Were instead.
        /// </summary>
        string were(bool Limpio, bool UnSoloRut)
        {
            StringBuilder Sb;
            

            // Limpio gives an empty filter.
            if (Limpio)
            {
                Were = "";
            }
            else
            {
                Sb = new StringBuilder(" WHERE PerEmpresa=" + PerEmpresa.ToString());
                Sb.Append(" AND PerMes=" + PerMes.ToString()
                    + " AND PerAño=" + PerAño.ToString());
                if (UnSoloRut)
                {
                    Sb.Append(" AND Rut=" + Rut.ToString());
                }
                Were = Sb.ToString();
            }
            return Were;
        }

        /// <summary>
        /// Chooses UPDATE, where Were keeps the company, month and Rut filter, or INSERT, where
        /// Were is emptied. Stores the choice in InsUpd and returns it.
        /// </summary>
        string ExisteRegistro()
        {

            ClassBaseDatos BD = new ClassBaseDatos();

            // The count query uses the same one-worker filter.
            if (BD.ExisteRegistro("SELECT COUNT(Rut) FROM " + Tabla + were(false, true)))
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Were=were(false,true);
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            return InsUpd;


        }

        /// <summary>
        /// Computes the pay of the loaded worker (Rut and the month's entry fields) with the
        /// parameters of CargaParametros and saves it with GrabaCálculo; false when the worker is
        /// not in the month's staff or the save fails. Caps are the TopesPesos of the month (a cap
        /// of 0 caps nothing); amounts are rounded to pesos.
        /// </summary>
        bool Calculo()
        {
            // Per.Recupera loads this worker's personal data, which the Per values read below come
            // from.
            Per.P_Rut = Rut;
            Per.Recupera(false);
            if (Per.PerDts_.Rows.Count == 0)
            {
                ClassParametros.Mensaje = "El trabajador " + Rut.ToString() + " no está en el personal del mes";
                return false;
            }
            // Topa(2500000, 2300000) gives 2300000. Math.Round rounds halves to the even peso, so
            // 1234.5 gives 1234.
            Func<double, double, int> Topa = (Valor, Tope) => (int)Math.Round(Tope > 0 && Valor > Tope ? Tope : Valor);
            // Leave days of the worker's type 3 movements, capped at UltimoDia; TramoAfam uses
            // them to prorate.
            Licencia = (int)Math.Min(UltimoDia, Licencias(DtMovPer.Select("Rut=" + Rut.ToString()), false));
            // Part month: monthly amounts are paid by days worked over UltimoDia (30 or the
            // month's days, MesLab); a daily wage is paid per day worked.
            double Prop = Math.Min(DiasTrab, UltimoDia) / UltimoDia;
            // With TipoSueldo 2, P_Sueldo is a day wage: 20000 a day gives a SueldoMes of 600000
            // for the hour rates, and 22 days pay 440000 (days are not capped at UltimoDia). A
            // monthly wage of 600000 with 15 of 30 days pays 300000.
            int SueldoMes = Per.P_TipoSueldo == 2 ? Per.P_Sueldo * 30 : Per.P_Sueldo;
            Sueldo = (int)Math.Round(Per.P_TipoSueldo == 2 ? Per.P_Sueldo * DiasTrab : Per.P_Sueldo * Prop);

            // Zone bonus (GratZona 2 north, 3 south) on the wage, capped; week-rest pay (semana
            // corrida) on the variable pay by working days and Sundays.
            GratiZona = Per.GratZona_ == 2 ? Topa(Sueldo * PorcZonaNorte / 100, GratZonaNorteTope)
                : Per.GratZona_ == 3 ? Topa(Sueldo * PorcZonaSur / 100, GratZonaSurTope) : 0;
            // Zone bonus above: Sueldo 500000 at 40% is 200000, and a GratZonaNorteTope of 150000
            // leaves 150000. Week-rest pay: Bonos 100000, OtrosI 0, DiasScHab 20 and DiasScDgo 5
            // give 100000 / 20 × 5 = 25000.
            OtrosImp = OtrosI + GratiZona + (DiasScHab > 0 ? (int)Math.Round((Bonos + OtrosI) / DiasScHab * DiasScDgo) : 0);
            // Must run here: it sets OtHdImp, used in the next line, and OtHdNiNt, OtHdNiTr and
            // OtDescHd, used later.
            PropHd();
            int Imponible = Sueldo + Bonos + OtrosImp + OtHdImp;

            // Hours: FactorHe (50%, 100%, ordinary) on the monthly wage, or on the taxable pay
            // when CalHe50/CalHe100 is 2 (Sobre total imponible). Sunday hours at the ordinary
            // rate, Sunday overtime at 100%; late hours are taken off.
            HEnormal = (int)Math.Round(Horasextra * (CalHe50 == 2 ? Imponible : SueldoMes) * FactorHe[0]);
            // With Jornada 45, an hour is 28 / 5400 of the monthly wage. A 600000 wage gives
            // 3111.11 an hour, so 10 hours at 50% (the line above) make 46667, and 10 hours at
            // 100% here make 62222.
            HE100 = (int)Math.Round(hora100 * (CalHe100 == 2 ? Imponible : SueldoMes) * FactorHe[1]);
            HrsDgo = (int)Math.Round(HorasDgo * SueldoMes * FactorHe[2]);
            HrsExDgo = (int)Math.Round(HorasExDgo * SueldoMes * FactorHe[1]);
            // Late hours at the ordinary rate are subtracted in the next line, so Imponible can
            // fall below the items added so far.
            Hatraso = (int)Math.Round(HorasAtr * SueldoMes * FactorHe[2]);
            Imponible = Imponible + HEnormal + HE100 + HrsDgo + HrsExDgo - Hatraso;

            // Bonus (GratiTipo 1 legal, 2 none, 3 agreed): 25% of the wage, or of the taxable pay
            // when CalGr is 2, up to the month's cap by days worked.
            Gratif = Per.P_GratiTipo == 1 ? Topa((CalGr == 2 ? Imponible : Sueldo) * 0.25, TopesPesos[CTopegrat] * Prop)
                : Per.P_GratiTipo == 3 ? Per.P_GratiValor : 0;
            // Bonus above, with GratiTipo 1 and CalGr not 2: a full month's Sueldo of 800000 gives
            // 200000 against a cap of 240000 × Prop 1. At 15 of 30 days, Sueldo 400000 gives
            // 100000 against a cap of 120000.
            TotImpon = Imponible + Gratif;

            // The allowance bracket uses CfSueldo_ when it is above 0, otherwise the taxable pay;
            // the entered FamRet is added on top.
            AsigFam = TramoAfam(Per.CfSueldo_ > 0 ? Per.CfSueldo_ : TotImpon) + FamRet;
            // Movilizacion and Colacion are prorated like the wage: 40000 with 15 of 30 days gives
            // 20000.
            Movilizacion = (int)Math.Round(Per.P_Movilizacion * Prop);
            Colacion = (int)Math.Round(Per.P_Colacion * Prop);
            // The entered non-taxable amounts, summed as entered.
            OtrosNoImp = Vacaciones + Indemn + Desahucio;
            // Gross pay: the taxable pay plus every non-taxable item, including both kinds from
            // PropHd.
            TotalGan = TotImpon + AsigFam + Movilizacion + Colacion + OtrosNoImp + OtHdNiNt + OtHdNiTr;

            // Pension (fund + commission, and the disability insurance the employer pays) on the
            // pay up to the AFP cap; none for a pensioner who does not contribute (Jubilado 2).
            ImponAfp = Topa(TotImpon, TopesPesos[CTopeAfp]);
            // ImponInd uses the cap at index 4 (DfTopeRegAnt) and is only saved.
            ImponInd = Topa(TotImpon, TopesPesos[CTopeRegAnt]);
            // AfpPorc looks up the worker's AFP in DtAfp; both rates are percentages.
            PorcAfp = Per.Jubilado_ == 2 ? 0 : AfpPorc(false);
            PorcInv = Per.Jubilado_ == 2 ? 0 : AfpPorc(true);
            // ImponAfp 800000 at a rate of 11.44 gives an Afp of 91520. Sinvalidez is computed on
            // the same base.
            Afp = (int)Math.Round(ImponAfp * PorcAfp / 100);
            SinvBase = ImponAfp;
            Sinvalidez = (int)Math.Round(SinvBase * PorcInv / 100);
            // AfpAhorro comes from the worker's data and is capped by index 3 of the caps.
            AfpAhorro = Topa(Per.AfpAhorro_, TopesPesos[CTopeAhorro]);
            // Voluntary savings (ApvTipo 1 pesos, 2 UF, 3 % of the taxable pay), capped.
            Apv = Topa(Per.ApvTipo_ == 2 ? Per.ApvValor_ * Uf : Per.ApvTipo_ == 3 ? TotImpon * Per.ApvValor_ / 100 : Per.ApvValor_, TopesPesos[CTopeApv]);
            // DepConv is taken as is and saved; it does not enter TotDesc.
            DepConv = Per.DepConvenido_;

            // Unemployment insurance: open-ended contract (1) 0.6% worker and 2.4% employer,
            // others 3% employer, after 11 years 0.8% employer only.
            ImponSc = Per.SegCesantia_ ? Topa(TotImpon, TopesPesos[CTopeSc]) : 0;
            // An 11-year worker counts as not open-ended here, which gives no worker share.
            bool Indefinido = Per.P_ContratoCodigo == 1 && !Per.SegCes11Años_;
            // ImponSc 1000000 on an open-ended contract gives 6000 for the worker and 24000 for
            // the employer. Other contracts give 0 and 30000. When SegCesantia_ is false, ImponSc
            // is 0 and so are both shares.
            ScApTrab = Indefinido ? (int)Math.Round(ImponSc * 0.006) : 0;
            ScApEmpl = (int)Math.Round(ImponSc * (Per.SegCes11Años_ ? 0.008 : Indefinido ? 0.024 : 0.03));

            // Health: 7% of the pay up to its cap; an agreed plan above that is the additional.
            int ImponSalud = Topa(TotImpon, TopesPesos[CTopeSalud]);
            // ImponSalud 1000000 gives an Isapre of 70000.
            Isapre = (int)Math.Round(ImponSalud * 0.07);
            // The agreed plan in pesos, prorated for part months by PactadoIsap from this worker's
            // movements in DtMovPer.
            Pactado = PactadoIsap(DtMovPer, Per.PerDts_.Rows[0], ImponSalud);
            // A Pactado of 90000 against an Isapre of 70000 gives an AdicIsapre of 20000. When
            // Pactado is not above Isapre, AdicIsapre is 0.
            AdicIsapre = Pactado > Isapre ? Pactado - Isapre : 0;

            // Income tax: the bracket (in UTM) that holds the taxable pay, factor less rebate.
            TotTribu = Math.Max(0, TotImpon - Afp - Isapre - ScApTrab - Apv + OtHdNiTr);
            // Only a bracket where IuDesde × Utm < TotTribu ≤ IuHasta × Utm sets the tax. With Utm
            // 60000 and a bracket of 13.5 to 30, factor 0.04 and rebate 0.54, a TotTribu of
            // 1000000 pays 40000 − 32400 = 7600. With no match, the tax stays 0.
            ImptoUnico = 0;
            foreach (DataRow Iu in DtImptoU.Rows)
            {
                if (TotTribu > Convert.ToDouble(Iu["IuDesde"]) * Utm && TotTribu <= Convert.ToDouble(Iu["IuHasta"]) * Utm)
                {
                    ImptoUnico = (int)Math.Round(TotTribu * Convert.ToDouble(Iu["IuFactor"]) - Convert.ToDouble(Iu["IuRebaja"]) * Utm);
                }
            }

            OtrosDesc = Prestamos + Mercaderia;
            TotDesc = Afp + AfpAhorro + Apv + Isapre + AdicIsapre + ScApTrab + ImptoUnico + OtrosDesc + OtDescHd;
            // Anticipos stays out of TotDesc and is taken off here.
            Apago = TotalGan - TotDesc - Anticipos;
            // The fields keep the computed values whether or not the save succeeds.
            return GrabaCálculo();
        }

        /// <summary>
        /// Loads parameters and computes the worker in use or, when Todas is true, each row of the
        /// month in turn (with its loans and goods taken from the row); false if any fails.
        /// </summary>
        public bool Calculo(bool Todas)
        {
            bool Grabo = true;
            // Must precede any Calculo() call, since Calculo reads the tables, caps and factors
            // loaded here.
            CargaParametros(false);
            
            
            if (Todas)
            {
                // Dts gets every row of the month for the company, and Per is reloaded for the
                // whole staff.
                RecuperaTodos(false, 0,false);
                Per.RecuperaToda(false, 0);
                for (int i = 0; i < Dts.Rows.Count; i++)
                {
                    // Loads both the entered and the computed values of row i; the entered ones
                    // drive the computation.
                    CargaDatos(Dts, i, TipoCarga.todos.ToString());
                    Rut = Convert.ToInt32(Dts.Rows[i]["Rut"].ToString());
                    // Calculo() is evaluated before Grabo, so every row is still computed and
                    // saved after one fails. The result is false if any row failed.
                    Grabo = Calculo() && Grabo;

                }
            }
            else
            {
                Grabo = Calculo();
            }
            return Grabo;
        }
        /// <summary>
        /// Percentage for the worker's AFP (Per.P_AfpCod): the disability insurance rate, or fund
        /// plus commission (10 + 1.44 gives 11.44). Returns 0 when DtAfp has no row for the code.
        /// </summary>
        public double AfpPorc(bool Invalidez)
        {
            double Porc = 0;
            DataRow[] Dr = DtAfp.Select("AfCodigo=" + Per.P_AfpCod);
            if (Dr.Length > 0)
            {
                if (Invalidez)
                {
                    Porc = Convert.ToDouble(Dr[0]["AfSeguroInvalidez"].ToString());

                }
                else
                {
                    Porc = Convert.ToDouble(Dr[0]["AfFondoPension"].ToString()) + Convert.ToDouble(Dr[0]["AfComision"].ToString());
                }

            }
            return Porc;
        }


        /// <summary>
        /// Returns the worker's agreed health plan in pesos for the month. Dias starts at
        /// UltimoDia, and each of this Rut's movements in MovPer cuts it. Pers must hold
        /// PactadoCodigo and PactadoVAlor.
        /// </summary>
        public int PactadoIsap(DataTable MovPer, DataRow Pers, int Impon)
        {
            int Pactado = 0;
            int Dias = UltimoDia;
            bool Primero = true;
            for (int i = 0; i < MovPer.Rows.Count; i++)
            {
                if (MovPer.Rows[i]["Rut"].ToString() == Rut.ToString())
                {
                    // Types 1 and 7 count from Movdesde: starting on day 11 of a 30-day month
                    // leaves 30 − 10 = 20 days. A later movement of these types takes its days
                    // before the start off the running count.
                    if (MovPer.Rows[i]["Movtipo"].ToString() == "1" || MovPer.Rows[i]["Movtipo"].ToString() == "7")
                    {
                        if (Primero)
                        {
                            Dias = UltimoDia - (Convert.ToDateTime(MovPer.Rows[i]["Movdesde"].ToString()).Day - 1);
                            Primero = false;
                        }
                        else
                        {
                            Dias = Dias - (Convert.ToDateTime(MovPer.Rows[i]["Movdesde"].ToString()).Day - 1);
                        }


                    }
                    else if (MovPer.Rows[i]["Movtipo"].ToString() == "2")
                    {
                        // Type 2 counts up to Movhasta when its month is PerMes: ending on day 15
                        // leaves 15 days. Other months are ignored.
                        if (Convert.ToDateTime(MovPer.Rows[i]["Movhasta"].ToString()).Month == PerMes)
                        {
                            if (Primero)
                            {
                                Dias = Convert.ToDateTime(MovPer.Rows[i]["Movhasta"].ToString()).Day;
                                Primero = false;
                            }
                            else
                            {
                                Dias = Dias - (UltimoDia - Convert.ToDateTime(MovPer.Rows[i]["Movhasta"].ToString()).Day);
                            }
                        }
                    }
                    else if (MovPer.Rows[i]["Movtipo"].ToString() == "3")
                    {
                        
                        // Type 3 spans Movdesde to Movhasta inclusive: the 3rd to the 12th is 10
                        // days, leaving 20 of 30. A span of UltimoDia days or more sets Dias to 0
                        // and ends the scan.
                        TimeSpan TimeS = Convert.ToDateTime(MovPer.Rows[i]["Movhasta"]).AddDays(1) - Convert.ToDateTime(MovPer.Rows[i]["Movdesde"]);
                        if (TimeS.TotalDays > 0)
                        {
                            if (TimeS.TotalDays >= UltimoDia)
                            {
                                Dias = 0;
                                break;
                            }
                            else if (Primero)
                            {
                                Dias = (int)(UltimoDia - TimeS.TotalDays);
                                Primero = false;
                            }
                            else
                            {
                                Dias = Dias - (int)TimeS.TotalDays;
                            }
                        }


                    }

                }
            }


            int TipoPactado = Convert.ToInt32(Pers["PactadoCodigo"].ToString());
            double PactadoValor = Convert.ToDouble(Pers["PactadoVAlor"].ToString());
            // A short month is prorated; a Dias of 0 or less gives 0.
            if (Dias < UltimoDia || Dias < 0)
            {
                if (Dias > 0)
                {
                    if (TipoPactado <= 1)
                    {
                        // PactadoCodigo up to 1 means pesos: 60000 with 20 of 30 days gives 40000,
                        // truncated. Code 2 means UF times Uf. Codes 3 and 4 add 7% of Impon, not
                        // prorated, to the prorated pesos or UF.
                        Pactado = (int)(PactadoValor / UltimoDia * Dias);
                    }
                    else if (TipoPactado == 2)
                    {
                        Pactado = (int)Math.Round((PactadoValor * Uf / UltimoDia * Dias), 0);
                    }
                    else if (TipoPactado == 3)
                    {
                        Pactado = (int)Math.Round((Impon * 0.07 + PactadoValor / UltimoDia * Dias), 0);
                    }
                    else if (TipoPactado == 4)
                    {
                        Pactado = (int)Math.Round(Impon * 0.07 + PactadoValor * Uf / UltimoDia * Dias, 0);
                    }
                }
                else
                {
                    Pactado = 0;
                }
            }
            else
            {
                // A full month takes the value whole, with the same four kinds; these results are
                // truncated, not rounded.
                if (TipoPactado <= 1)
                {
                    Pactado = (int)PactadoValor;
                }
                else if (TipoPactado == 2)
                {
                    Pactado = (int)(PactadoValor * Uf);
                }
                else if (TipoPactado == 3)
                {
                    Pactado = (int)(Impon * 0.07 + PactadoValor);
                }
                else if (TipoPactado == 4)
                {
                    Pactado = (int)(Impon * 0.07 + PactadoValor * Uf);
                }

            }
            return Pactado;

        }

        /// <summary>
        /// Family allowance in pesos: the bracket that holds AfBase gives the amount per dependant,
        /// times CarCompleta. Fewer than 25 days worked plus leave prorates it by UltimoDia. An
        /// AfBase outside every bracket gives 0.
        /// </summary>
        int TramoAfam(int AfBase)
        {
            int Monto = 0;
            int TramoV = 0;
            // Invalid dependants count twice: 2 normal and 1 invalid make 4.
            int CarCompleta = Per.P_CfNormal + Per.P_CfInvalida * 2 + Per.p_CfMaternal;
            for (int i = 0; i < AfTramo.GetLength(0); i++)
            {
                // The first matching bracket wins, and both bounds are inclusive.
                if (AfBase >= AfTramo[i, 1] && AfBase <= AfTramo[i, 2])
                {
                    TramoV = AfTramo[i, 3];
                    
                    break;
                }
            }
            // CarCompleta 2, a bracket amount of 10000, and 15 days without leave in a 30-day
            // month give 2 × 10000 / 30 × 15 = 10000. With 25 days or more the full 20000 is paid.
            if (DiasTrab + Licencia < 25)
            {
                Monto = (int)((double)CarCompleta * (double)TramoV / (double)UltimoDia * (DiasTrab + Licencia));
            }
            else
            {
                Monto =(int) ((double)CarCompleta * (double)TramoV);

            }
            return Monto;

        }

        int Licencias()
        {
            int Lic = 0;
            DataRow[] Dr = DtMovPer.Select("Movtipo=3");
            if (Dr.Length > 0)
            {
                for (int i = 0; i < Dr.Length; i++)
                {
                    Lic = Lic + (int)Licencias(Convert.ToDateTime(Dr[i]["Movdesde"]), Convert.ToDateTime(Dr[i]["Movhasta"]), true); 
                   
                }
            }
            return Lic;

        }
        /// <summary>
        /// Adds up the leave days (type 3) of the given movements. Dbf picks the DBF column names
        /// (MOVDES, MOVHAS, MOVTIP) or the working ones.
        /// </summary>
        public Int64 Licencias(DataRow[] Dr, bool Dbf)
        {
            Int64 Lic = 0;
            string[] s = new string[3] { "", "", "" };
            if (Dbf)
            {
                s[0] = "MOVDES";
                s[1] = "MOVHAS";
                s[2] = "MOVTIP";
            }
            else
            {
                s[0] = "Movdesde";
                s[1] = "Movhasta";
                s[2] = "Movtipo";
            }
            if (Dr.Length > 0)
            {
                for (int i = 0; i < Dr.Length; i++)
                {
                    if (Dr[i][s[2]].ToString() == "3")
                    {
                        Lic = Lic + Licencias(Convert.ToDateTime(Dr[i][s[0]]), Convert.ToDateTime(Dr[i][s[1]]), true);
                    }
                }

            }
            return Lic;

        }
        /// <summary>
        /// Same as the overload above, for one movement row; other movement types give 0.
        /// </summary>
        public Int64 Licencias(DataRow Dr, bool Dbf)
        {
            Int64 Lic = 0;
            string[] s = new string[3] { "", "", "" };
            if (Dbf)
            {
                s[0] = "MOVDES";
                s[1] = "MOVHAS";
                s[2] = "MOVTIP";
            }
            else
            {
                s[0] = "Movdesde";
                s[1] = "Movhasta";
                s[2] = "Movtipo";
            }
            if (Dr[s[2]].ToString() == "3")
            {
                Lic = Lic + Licencias(Convert.ToDateTime(Dr[s[0]]), Convert.ToDateTime(Dr[s[1]]), true);
            }

            return Lic;

        }
        /// <summary>
        /// Counts both ends: the 3rd to the 7th gives 5. With Dias false it returns 0, and a
        /// Ftermino before FInicio gives 0 or less.
        /// </summary>
        public Int64 Licencias(DateTime FInicio, DateTime Ftermino, bool Dias)
        {
            Int64 Lic = 0;
            if (Dias)
            {
                TimeSpan TimeS = Ftermino - FInicio;
                Lic = (int)TimeS.TotalDays + 1;

            }
            return Lic;
        }


        /// <summary>
        /// Adds up the worker's earnings and deductions of the month (DtOtHd) by the kind of their
        /// code in DtHabDesc (TipoHabDesc: 1 taxable, 2 non-taxable, 3 deduction) into OtHdImp,
        /// OtHdNiTr (non-taxable but subject to income tax, HdTributable 1), OtHdNiNt and OtDescHd.
        /// Amounts in UF (HdMoneda 2) become pesos; codes with HdPropDs 1 go by days worked.
        /// </summary>
        void PropHd()
        {
            // Reset first, since every call adds into these four fields.
            OtHdImp = 0; OtHdNiNt = 0; OtHdNiTr = 0; OtDescHd = 0;
            foreach (DataRow Hd in DtOtHd.Select("Rut=" + Rut.ToString()))
            {
                DataRow[] Cod = DtHabDesc.Select("HdCodigo=" + Hd["HdCodigo"].ToString());
                // Codes with no definition in DtHabDesc are not counted.
                if (Cod.Length == 0)
                {
                    continue;
                }
                // HdMoneda 2 converts UF to pesos: 2 UF with a Uf of 30000 is 60000.
                double Monto = Convert.ToDouble(Hd["HdMonto"]) * (Hd["HdMoneda"].ToString() == "2" ? Uf : 1);
                // HdPropDs 1 scales by days worked, capped at UltimoDia: 60000 with 15 of 30 days
                // becomes 30000.
                if (Cod[0]["HdPropDs"].ToString() == "1")
                {
                    Monto = Monto * Math.Min(DiasTrab, UltimoDia) / UltimoDia;
                }
                int Valor = (int)Math.Round(Monto);
                // An HdTipo other than 1, 2 or 3 is ignored.
                switch (Cod[0]["HdTipo"].ToString())
                {
                    case "1":
                        OtHdImp += Valor;
                        break;
                    case "2":
                        if (Cod[0]["HdTributable"].ToString() == "1")
                            OtHdNiTr += Valor;
                        else
                            OtHdNiNt += Valor;
                        break;
                    case "3":
                        OtDescHd += Valor;
                        break;
                }
            }
        }

        /// <summary>
        /// Loads the parameters of the month (PerMes, PerAño): UF, UTM, minimum wage, caps and zone
        /// rates (DatosFijos; caps in UF, the bonus cap in minimum wages a year), the company's
        /// choices (Empresas: CalcGrat, CalcHr50, CalcHr100, MesLab, CCAF, mutual), AFP rates,
        /// Isapres, tax and family-allowance brackets, and the month's staff movements and
        /// earnings/deductions; with Dbf these last come from the legacy files (their names).
        /// </summary>
        public void CargaParametros(bool Dbf)
        {
            ClassBaseDatos BD = new ClassBaseDatos();
            Subruti Sub = new Subruti();
            // Reads the table's rows where the P prefix plus Mes and Año equal PerMes and PerAño,
            // with Orden appended. For example, Periodo(Tablas.Afp, "Af", "") reads the Afp rows
            // of the month.
            Func<Tablas, string, string, DataTable> Periodo = (T, P, Orden) => Sub.Consulta(new DataTable(), "SELECT * FROM " + T.ToString() +
                " WHERE " + P + "Mes=? AND " + P + "Año=?" + Orden, ClassParametros.ConexionSisconta, PerMes, PerAño);
            DataTable Df = Periodo(Tablas.DatosFijos, "Df", "");
            // The company's settings come from Empresas by EmRut = PerEmpresa.
            DataTable Em = Sub.Consulta(new DataTable(), "SELECT * FROM Empresas WHERE EmRut=?", ClassParametros.ConexionSisconta, PerEmpresa);
            BD.LlenaCeroNuloTodo(ref Df);
            BD.LlenaCeroNuloTodo(ref Em);
            string[] Topes = { "DfTopeAfp", "DfTopeSc", "DfTopeSalud", "DfTopeAhorro", "DfTopeRegAnt", "DfTopeGrat", "DfTopeGratZNorte", "DfTopeGratZSur", "DfTopeApv" };
            TopesUf = new double[Topes.Length];
            TopesPesos = new Int64[Topes.Length];
            // Reset before reading, so a month without DatosFijos gives a UF, UTM and every cap of
            // 0.
            Uf = 0; Utm = 0; IngMinimo = 0; PorcZonaNorte = 0; PorcZonaSur = 0;
            // Weekly hours default to 45 when DatosFijos has no row or a DfJornada of 0 or less.
            double Jornada = 45;
            if (Df.Rows.Count > 0)
            {
                Uf = Convert.ToDouble(Df.Rows[0]["DfUf"]);
                Utm = Convert.ToInt32(Df.Rows[0]["DfUtm"]);
                IngMinimo = Convert.ToInt32(Df.Rows[0]["DfIngMinimo"]);
                PorcZonaNorte = Convert.ToDouble(Df.Rows[0]["DfPorcZonaNorte"]);
                PorcZonaSur = Convert.ToDouble(Df.Rows[0]["DfPorcZonaSur"]);
                if (Convert.ToDouble(Df.Rows[0]["DfJornada"]) > 0)
                    Jornada = Convert.ToDouble(Df.Rows[0]["DfJornada"]);
                for (int i = 0; i < Topes.Length; i++)
                    TopesUf[i] = Convert.ToDouble(Df.Rows[0][Topes[i]]);
            }
            for (int i = 0; i < Topes.Length; i++)
                TopesPesos[i] = (Int64)Math.Round(TopesUf[i] * (i == CTopegrat ? IngMinimo / 12.0 : Uf));
            // The zone bonus caps are copied into int fields for Calculo.
            GratZonaNorteTope = (int)TopesPesos[CTopeGratZNorte];
            GratZonaSurTope = (int)TopesPesos[CTopeGratZSur];
            // Hourly rate over the monthly wage: 28 days over 4 weeks of Jornada hours, month of 30.
            double Hora = 28.0 / (30 * 4 * Jornada);
            // With Jornada 45, Hora is 28 / 5400, about 0.005185 of the monthly wage.
            FactorHe = new double[3] { Hora * 1.5, Hora * 2, Hora };

            CalGr = 0; CalHe50 = 0; CalHe100 = 0; MesLab = 0; PorcMutual = 0;
            CodCcaf = new int[2]; CodMutual = new int[2];
            if (Em.Rows.Count > 0)
            {
                CalGr = Convert.ToInt32(Em.Rows[0]["EmCalGr"]);
                CalHe50 = Convert.ToInt32(Em.Rows[0]["EmCalHe50"]);
                CalHe100 = Convert.ToInt32(Em.Rows[0]["EmCalHe100"]);
                MesLab = Convert.ToInt32(Em.Rows[0]["EmMesLab"]);
                CodCcaf[0] = Convert.ToInt32(Em.Rows[0]["EmCcaf"]);
                CodMutual[0] = Convert.ToInt32(Em.Rows[0]["EmMutual"]);
                PorcMutual = Convert.ToDouble(Em.Rows[0]["EmPorcMutual"]);
            }
            AfCcaf = CodCcaf[0] > 0;
            AfMutual = CodMutual[0] > 0;
            // DaysInMonth throws if PerMes is not 1 to 12, so the month must be set before
            // parameters are loaded.
            UltimoDiaMes = DateTime.DaysInMonth(PerAño, PerMes);
            UltimoDia = MesLab == 2 ? UltimoDiaMes : 30;

            DtAfp = Periodo(Tablas.Afp, "Af", "");
            DtIsapre = BD.TablaTodaWere(Tablas.Isapre.ToString(), "");
            DtCcaf = BD.TablaTodaWere(Tablas.Ccaf.ToString(), "");
            DtMutual = BD.TablaTodaWere(Tablas.Mutual.ToString(), "");
            // Tax brackets are ordered by IuTramo. Calculo checks every row, so the order matters
            // only when ranges overlap; then the last match wins.
            DtImptoU = Periodo(Tablas.ImptoUnico, "Iu", " ORDER BY IuTramo");
            BD.LlenaCeroNuloTodo(ref DtAfp);
            BD.LlenaCeroNuloTodo(ref DtImptoU);
            DataTable Af = Periodo(Tablas.AsigFamiliar, "Asf", " ORDER BY AsfTramo");
            BD.LlenaCeroNuloTodo(ref Af);
            // Brackets are copied in AsfTramo order, and TramoAfam takes the first one that
            // contains the base.
            AfTramo = new int[Af.Rows.Count, 4];
            for (int i = 0; i < Af.Rows.Count; i++)
            {
                AfTramo[i, 0] = Convert.ToInt32(Af.Rows[i]["AsfTramo"]);
                AfTramo[i, 1] = Convert.ToInt32(Af.Rows[i]["AsfDesde"]);
                AfTramo[i, 2] = Convert.ToInt32(Af.Rows[i]["AsfHasta"]);
                AfTramo[i, 3] = Convert.ToInt32(Af.Rows[i]["AsfMonto"]);
            }

            // With Dbf, the movement and earnings tables keep the DBF column names. CargaLicencias
            // handles that through its Dbf flag, while Calculo and PropHd use working names such
            // as Rut, Movtipo and HdCodigo.
            if (Dbf)
            {
                DataSet Ds = RecuperaDbf();
                DtMovPer = Ds.Tables[Tablas.MovPersonal.ToString()];
                DtOtHd = Ds.Tables[Tablas.HaberesyDescVar.ToString()];
                DtHabDesc = Ds.Tables[Tablas.HaberesyDesc.ToString()];
            }
            else
            {
                DtMovPer = DelMes(Tablas.MovPersonal.ToString());
                DtOtHd = DelMes(Tablas.HaberesyDescVar.ToString());
                DtHabDesc = BD.TablaTodaWere(Tablas.HaberesyDesc.ToString(), "");
                BD.LlenaCeroNuloTodo(ref DtOtHd);
                BD.LlenaCeroNuloTodo(ref DtHabDesc);
            }
        }

        /// <summary>
        /// Loads the month's row of the worker in use (Rut) into the fields, Dt and DtPer, and
        /// fills Nombre from the worker's data.
        /// </summary>
        public void CargaDatosRut(bool Dbf)
        {
            // On the working path RecuperaDatos already loads the fields. The DBF path only fills
            // Dt, so CargaDatos runs here.
            RecuperaDatos(Dbf);
            if (Dbf)
            {
                CargaDatos(Dt, 0, TipoCarga.todos.ToString());
            }
            // DtPer comes from RecuperaDatos; Nombre is written first names first.
            if (DtPer.Rows.Count > 0)
            {
                Nombre = DtPer.Rows[0]["Nombres"].ToString().Trim() + " " + DtPer.Rows[0]["ApPat"].ToString().Trim() + " " + DtPer.Rows[0]["ApMat"].ToString().Trim();
            }
        }

        /// <summary>
        /// Payslip of the worker in use: its month's row (with Nombre and leave days) and its
        /// personal data; with ParaDatatable also a Liquidacion table of the computed items
        /// (Concepto, Monto) for a grid.
        /// </summary>
        public DataSet VerLiq(bool ParaDatatable, bool Dbf)
        {
            DataSet Ds = new DataSet();
            // Loaded first because CargaLicencias below needs UltimoDia and DtMovPer.
            CargaParametros(Dbf);
            CargaDatosRut(Dbf);
            // A copy, so adding Nombre and Licencia leaves Dt as loaded and the new table can join
            // a new DataSet.
            DataTable Dtl = Dt.Copy();
            Dtl.Columns.Add("Nombre", typeof(string)).SetOrdinal(0);
            // Every row gets the Nombre set by CargaDatosRut.
            foreach (DataRow Dr in Dtl.Rows)
            {
                Dr["Nombre"] = Nombre;
            }
            // Adds the Licencia column for each row.
            CargaLicencias(ref Dtl, Dbf);
            Dtl.TableName = Tablas.PerVariable.ToString();
            DataTable Dtp = DtPer.Copy();
            Dtp.TableName = Tablas.Personal.ToString();
            Ds.Tables.Add(Dtl);
            Ds.Tables.Add(Dtp);
            if (ParaDatatable)
            {
                DataTable Liq = new DataTable("Liquidacion");
                Liq.Columns.Add("Concepto", typeof(string));
                Liq.Columns.Add("Monto", typeof(Int64));
                string[,] Items = ISqlStrCalculo(Tabla);
                // The first three are the month, the year and the Rut.
                for (int i = 3; i < Items.GetLength(0); i++)
                {
                    // Each item's value is the current field as text, parsed back to Int64.
                    Liq.Rows.Add(Items[i, 0], Convert.ToInt64(Items[i, 1]));
                }
                Ds.Tables.Add(Liq);
            }
            return Ds;

        }

        /// <summary>
        /// Payslips of the month: every worker when Todas is true, else the worker in use (Rut);
        /// SoloUnCc keeps cost centre Ccosto. Tables PerVariable (with Nombre and leave days) and
        /// Personal.
        /// </summary>
        public DataSet VerLiqTodas(bool Todas, bool SoloUnCc, int Ccosto, bool Dbf)
        {
            DataSet Ds = new DataSet();
            CargaParametros(Dbf);
            // The DBF path of RecuperaTodos reads DsDbfConv, which TransfDbfSql fills here.
            if (Dbf)
            {
                TransfDbfSql();
            }
            RecuperaTodos(SoloUnCc, Ccosto, Dbf);
            DataView Dv = new DataView(Dts);
            // Without Todas, only the current Rut's row is kept.
            if (!Todas)
            {
                Dv.RowFilter = "Rut=" + Rut.ToString();
            }
            DataTable Dtl = Dv.ToTable();
            CargaLicencias(ref Dtl, Dbf);
            Dtl.TableName = Tablas.PerVariable.ToString();
            // Copied because DtPers can be a table that already belongs to DsDbfConv, and a
            // DataTable can be in only one DataSet.
            DataTable Dtp = DtPers.Copy();
            Dtp.TableName = Tablas.Personal.ToString();
            Ds.Tables.Add(Dtl);
            Ds.Tables.Add(Dtp);
            return Ds;

        }


        /// <summary>
        /// Adds a Licencia column to Dtvar: each row's leave days (movement type 3) in DtMovPer,
        /// at most the month's UltimoDia; with Dbf the movements carry the legacy names.
        /// </summary>
        void CargaLicencias(ref DataTable Dtvar, bool Dbf)
        {
            Dtvar.Columns.Add("Licencia", typeof(int));
            foreach (DataRow Dr in Dtvar.Rows)
            {
                // Leave from the 3rd to the 12th counts as 10 days. In a 30-day month, a 40-day
                // leave shows 30. Rows with no movements get 0.
                Dr["Licencia"] = Math.Min(UltimoDia, Licencias(DtMovPer.Select((Dbf ? "MOVRUT=" : "Rut=") + Dr["Rut"].ToString()), Dbf));
            }
        }



        /// <summary>
        /// Sums the net pay (DOTNOIM) of the month's pay book per payment method, adding positive
        /// amounts to Monto and negative ones to EnContra. Also adds each worker's method, bank,
        /// account and account type to the pay book rows. Returns PerVariable, Personal and
        /// Resumen.
        /// </summary>
        public DataSet ResumenPago(bool UnCc, string Cual)
        {
            DataTable Dt = new DataTable();
            Dt.Columns.Add("Cod", typeof(int));
            Dt.Columns.Add("Desc", typeof(string));
            Dt.Columns.Add("Monto", typeof(Int64));
            Dt.Columns.Add("EnContra", typeof(Int64));


            ClassBaseDatos BD = new ClassBaseDatos();
            DataRow[] Dr;
            DataTable Dtf = BD.TablaCombo(TbVir.FormaPago.ToString(), "");
            for (int i = 0; i < Dtf.Rows.Count; i++)
            {
                // One row per method with Monto 0. EnContra starts as DBNull, which TryParse below
                // reads as 0.
                Dt.Rows.Add(new object[] { Dtf.Rows[i]["COD"].ToString(), Dtf.Rows[i]["DES"].ToString(), 0 });
            }

            // Always built from working data (Dbf false). Cual must be integer text, since
            // LibroRem converts it.
            DataSet Ds1 = LibroRem(false, UnCc, Cual);
           // Copies, because these tables already belong to Ds1 and are added to Ds2 below.
           DataTable Dts1 = Ds1.Tables[Tablas.PerVariable.ToString()].Copy();
            Dts1.Columns.Add("FormaPago", typeof(int));
            Dts1.Columns.Add("Banco", typeof(int));
            Dts1.Columns.Add("Cuenta", typeof(string));
            Dts1.Columns.Add("TipoCta", typeof(int));
            DataTable DtPers = Ds1.Tables[Tablas.Personal.ToString()].Copy();
            int[] Vi = new int[3];
            Int64[] ValorN = new Int64[3];
            string[] St = new string[1] { "" };
            for (int i = 0; i < Dts1.Rows.Count; i++)
            {
                Vi = new int[3];
                St = new string[1] { "" };
                // Workers without a personal row get method 0, bank 0, account type 0 and an empty
                // account.
                Dr = DtPers.Select("MRUT=" + Dts1.Rows[i]["DARUT"].ToString());
                if (Dr.Length > 0)
                {
                    int.TryParse(Dr[0]["MFPAGO"].ToString(), out Vi[0]);
                    int.TryParse(Dr[0]["MBANCO"].ToString(), out Vi[1]);
                    int.TryParse(Dr[0]["TIPOCTA"].ToString(), out Vi[2]);
                    St[0] = Dr[0]["MNUMCT"].ToString().Trim();
                }
                Dts1.Rows[i]["FormaPago"] = Vi[0];
                Dts1.Rows[i]["Banco"] = Vi[1];
                Dts1.Rows[i]["Cuenta"] = St[0];
                Dts1.Rows[i]["TipoCta"] = Vi[2];

                // The worker's method picks the Resumen row to add into.
                Dr = Dt.Select("Cod=" + Vi[0].ToString());
                ValorN = new Int64[3];
                if (Dr.Length > 0)
                {
                    Int64.TryParse(Dr[0]["Monto"].ToString(), out ValorN[0]);
                    Int64.TryParse(Dr[0]["EnContra"].ToString(), out ValorN[1]);
                    Int64.TryParse(Dts1.Rows[i]["DOTNOIM"].ToString(), out ValorN[2]);
                    // Two workers paid by method 1 with 300000 and −5000 leave a Monto of 300000
                    // and an EnContra of −5000. A method code with no Resumen row is not summed.
                    if (ValorN[2] < 0)
                    {
                        Dr[0]["EnContra"] = ValorN[1] + ValorN[2];
                    }
                    else
                        Dr[0]["Monto"] = ValorN[0] + ValorN[2];
                }

            }
            DataSet Ds2 = new DataSet();
            Dts1.TableName = Tablas.PerVariable.ToString();
            DtPers.TableName = Tablas.Personal.ToString();
            Dt.TableName = "Resumen";
            Ds2.Tables.Add(Dts1);
            Ds2.Tables.Add(DtPers);
            Ds2.Tables.Add(Dt);
            return Ds2;

        }



        /// <summary>
        /// Writes the bank payment file for Banco 16 from a ResumenPago DataSet and returns
        /// "Archivo" followed by its path. Any other Banco leaves an empty file and returns an
        /// empty string.
        /// </summary>
        public string GeneraArchPago(DataSet Ds, int Banco, string FechaPago)
        {

            string Resultado = "";
            Subruti Sub = new Subruti();
            DateTime Fecha = new DateTime(1900, 1, 1);
            // If FechaPago does not parse, TryParse sets Fecha to DateTime.MinValue, not 1900-01-01,
            // so the date field becomes day 01, month 01, year 1.
            DateTime.TryParse(FechaPago, out Fecha);
            // The file name holds the client's Rut and FechaPago as given; the folder is
            // Sub.Ruta(true).
            string Archivo = Sub.Ruta(true) + "\\PagoSueldos rut " + ClassParametros.RutCliente.ToString() + " " + FechaPago + ".TXT";
            // FileMode.Create replaces any existing file with the same name.
            FileStream Fl = new FileStream(Archivo, FileMode.Create, FileAccess.Write);
            // Text is written in code page 1252.
            StreamWriter Sw = new StreamWriter(Fl, Encoding.GetEncoding(1252));
            StringBuilder Sb = new StringBuilder();
            string[] St = new string[1] { "" };
            DataTable Dts = Ds.Tables[Tablas.PerVariable.ToString()];
            DataTable DtPers = Ds.Tables[Tablas.Personal.ToString()];
            int[] Numero = new int[4];
            Int64 Monto = 0;
            
            switch (Banco)
            {
                case 16:

                    for (int i = 0; i < Dts.Rows.Count; i++)
                    {
                        Monto = 0;
                        Int64.TryParse(Dts.Rows[i]["DOTNOIM"].ToString(), out Monto);
                        Numero = new int[6];
                        int.TryParse(Dts.Rows[i]["FormaPago"].ToString(), out Numero[0]);
                        int.TryParse(Dts.Rows[i]["Banco"].ToString(), out Numero[1]);
                        int.TryParse(Dts.Rows[i]["TipoCta"].ToString(), out Numero[2]);
                        int.TryParse(Dts.Rows[i]["DARUT"].ToString(), out Numero[3]);
                        
                        DataRow[] Dr = DtPers.Select("MRUT=" + Dts.Rows[i]["DARUT"].ToString());
                        St = new string[5] { "", "", "", "   ", "" };
                        Sb = new StringBuilder();
                        
                        St[0] = Dts.Rows[i]["Cuenta"].ToString().Trim();
                        // Keeps only the digits of the account: "12-345 6" becomes "123456".
                        for (int c = 0; c < St[0].Length; c++)
                        {
                            if (int.TryParse(St[0].Substring(c, 1), out Numero[5]))
                            {
                                Sb.Append(St[0].Substring(c, 1));
                            }
                        }
                        
                        St[4] = Sb.ToString().Trim();
                        if (Dr.Length > 0)
                        {
                            St[0] = Sub.ReempalzaÑ(Dr[0]["MAPPAT"].ToString().Trim());
                            St[1] = Sub.ReempalzaÑ(Dr[0]["MAPMAT"].ToString().Trim());
                            St[2] = Sub.ReempalzaÑ(Dr[0]["MNOMBR"].ToString().Trim());
                        }
                        // Only method 3 and above, with a positive amount, is written.
                        if (Numero[0] >= 3 && Monto > 0)
                        {
                            // Method 3 to bank 16 gives CCT for account type 1 and AHO for type 2.
                            // Method 3 to another bank gives OTA for type 2 and OTC otherwise.
                            // Method 4 to bank 16 gives VVC, and method 5 to bank 16 gives EFE.
                            // Other cases keep three spaces.
                            if (Numero[0] == 3)
                            {
                                if (Numero[1] == 16)
                                {
                                    if (Numero[2] == 1)
                                    {
                                        St[3] = "CCT";
                                    }
                                    else if (Numero[2] == 2)
                                    {
                                        St[3] = "AHO";
                                    }
                                }
                                else
                                {
                                    if (Numero[2] == 2)
                                    {
                                        St[3] = "OTA";
                                    }
                                    else
                                        St[3] = "OTC";

                                }
                            }
                            else if (Numero[0] == 4 && Numero[1] == 16)
                            {
                                St[3] = "VVC";
                            }
                            else if (Numero[0] == 5 && Numero[1] == 16)
                            {
                                St[3] = "EFE";
                            }

                            // A fixed-width record with the widths passed to RtLargo: Rut 8, check
                            // value 1, three names of 15 each, code 3, bank 3, account 20, "000"
                            // 3, amount 11, date 8 and a text of 200.
                            Sb = new StringBuilder();
                            Sb.Append(Sub.RtLargo(Dts.Rows[i]["DARUT"].ToString().Trim(), 8));
                            Sb.Append(Sub.RtLargo(Sub.validarut(Numero[3]), 1));
                            Sb.Append(Sub.RtLargo(St[0], 15));
                            Sb.Append(Sub.RtLargo(St[1], 15));
                            Sb.Append(Sub.RtLargo(St[2], 15));
                            Sb.Append(Sub.RtLargo(St[3], 3));
                            Sb.Append(Sub.RtLargo(Numero[1].ToString(), 3));
                            Sb.Append(Sub.RtLargo(St[4], 20));
                            Sb.Append(Sub.RtLargo("000", 3));
                            Sb.Append(Sub.RtLargo(Monto.ToString(), 11));
                            // The date is written as day, month and year, each passed through
                            // Sub.mesp.
                            Sb.Append(Sub.RtLargo(Sub.mesp(Fecha.Day) + Sub.mesp(Fecha.Month) + Sub.mesp(Fecha.Year), 8));
                            Sb.Append(Sub.RtLargo("Pago de remuneraciones de " + PerMes.ToString() + "-" + PerAño.ToString(), 200));
                            Sw.WriteLine(Sb.ToString());
                        }
                    }
                    // Closing the writer also closes the FileStream under it.
                    Sw.Close();
                    Resultado = "Archivo " + Archivo;

                    break;

                // For other banks the file has already been created; it is closed empty.
                default:
                    Sw.Close();
                    break;
            }



            return Resultado;
        }

    }
}
