/*
 * Builds per-month fee certificate rows for one year from the fee book that ClassLibroHonorarios
 * returns, stores them in the certificate table, and reads them back as grids, print data, a
 * semicolon-separated file and a reconciliation table. CalculoCert deletes the year's rows, groups
 * book rows by month and provider rut, adjusts each group by a monthly factor, inserts it through
 * Graba, and then has AsignaNroCert number the certificates per rut. The instance fields hold the
 * record being written, and CerHAño (plus CerHRut for filtered reads) drives DevuelveWere, which
 * every query, delete and update uses. Set CerHAño_ (and CerHEmpresa_) first, and run CalculoCert
 * before the readers expect stored rows.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SistemaHonorarios
{
    /// <summary>
    /// Every field below is the current record, and methods read and overwrite them in place, so
    /// calls on one instance see each other's changes. Certificado, for instance, restores CerHRut
    /// after borrowing it for a query.
    /// </summary>
    class ClassCertiHon
    {
        #region Variables
        int CerHEmpresa;
        int CerHAño;
        int CerHMes;
        int CerHRut;
        string CerHDv;
        long CerHTasa10;
        long CerHTasA10dir;
        long CerHTasA35dir;
        long CerHTasa10ret;
        long CerHTasA10dirret;
        long CerHTasA35dirret;
        double CerHFactor;
        /// <summary>
        /// The Ac fields mirror the amounts above multiplied by CerHFactor and rounded. CalculoCert
        /// computes CerHTasa10Ac, CerHTasa10retAc and CerPresSolidarioAc this way, and the other Ac
        /// fields keep whatever value they hold.
        /// </summary>
        long CerHTasa10Ac;
        long CerHTasA10dirAc;
        long CerHTasA35dirAc;
        long CerHTasa10retAc;
        long CerHTasA10dirretAc;
        long CerHTasA35dirretAC;
        /// <summary>
        /// CerH01 to CerH12 are per-month marks: TipoTrab sets the one for the record's month to
        /// "X", LimpiaVar resets all of them to empty, and MarcaMeses later copies the non-blank
        /// ones into the Genera1879 line.
        /// </summary>
        string CerH01;
        string CerH02;
        string CerH03;
        string CerH04;
        string CerH05;
        string CerH06;
        string CerH07;
        string CerH08;
        string CerH09;
        string CerH10;
        string CerH11;
        string CerH12;
        long CerHEspect;
        long CerHIsalPascua;
        long CerHEspectRet;
        long CerHIsalPascuaRet;
        long CerHisHono = 0;
        long CerHEspectAc;
        long CerHIsalPascuaAc;
        long CerHEspectRetAc;
        long CerHIsalPascuaRetAc;
        /// <summary>
        /// Certificate number, assigned per rut by AsignaNroCert after the rows are written.
        /// CalculoCert inserts rows with 0 here because LimpiaVar clears it.
        /// </summary>
        long CerHNroCert;
        long CerPresSolidario = 0;
        long CerPresSolidarioAc = 0;

        /// <summary>
        /// Shared fee-book reader. CerHAño_ pushes the year into it, so RecuperaHonorarios and
        /// CalculoCert read the book for the same year that filters the certificate table.
        /// </summary>
        ClassLibroHonorarios Hono = new ClassLibroHonorarios();
        /// <summary>
        /// The table name is the enum member's name, and it is used in every SQL statement built
        /// here.
        /// </summary>
        string Tabla = Tablas.CertificadoHonorarios.ToString();
        /// <summary>
        /// Were and InsUpd are filled by ExisteRegistro and read by Graba. Graba overwrites InsUpd
        /// with INSERT but passes Were unchanged.
        /// </summary>
        string Were;
        string InsUpd;
        #endregion
        #region Propiedades
        public int CerHEmpresa_
        {
            get { return CerHEmpresa; }
            // Setting the company also loads it through ClassEmpresas and rebuilds RutRepLegal as
            // the representative's rut with group separators, then "-" and EmRepLegDv_. For
            // example, 12345678 with K gives 12,345,678-K, and the separator follows the current
            // culture.
            set
            {
                CerHEmpresa = value;
                ClassEmpresas Emp = new ClassEmpresas();
                Emp.EmRut_ = CerHEmpresa;
                Emp.RecuperaDatos();
                RutRepLegal = Emp.EmRepLegRut_.ToString("n0")+"-"+Emp.EmRepLegDv_;
            }
        }
        public int CerHAño_
        {
            get { return CerHAño; }
            // Keeps Hono on the same year, so set this before RecuperaHonorarios or CalculoCert.
            set { CerHAño = value;
                Hono.REANO_ = CerHAño;
            }
        }
        public int CerHMes_
        {
            get { return CerHMes; }
            set { CerHMes = value; }
        }
        public int CerHRut_
        {
            get { return CerHRut; }
            set { CerHRut = value; }
        }
        public string CerHDv_
        {
            get { return CerHDv; }
            set { CerHDv = value; }
        }
        public long CerHTasa10_
        {
            get { return CerHTasa10; }
            set { CerHTasa10 = value; }
        }
        public long CerHTasA10dir_
        {
            get { return CerHTasA10dir; }
            set { CerHTasA10dir = value; }
        }
        public long CerHTasA35dir_
        {
            get { return CerHTasA35dir; }
            set { CerHTasA35dir = value; }
        }
        public long CerHTasa10ret_
        {
            get { return CerHTasa10ret; }
            set { CerHTasa10ret = value; }
        }
        public long CerHTasA10dirret_
        {
            get { return CerHTasA10dirret; }
            set { CerHTasA10dirret = value; }
        }
        public long CerHTasA35dirret_
        {
            get { return CerHTasA35dirret; }
            set { CerHTasA35dirret = value; }
        }
        public double CerHFactor_
        {
            get { return CerHFactor; }
            set { CerHFactor = value; }
        }
        public long CerHTasa10Ac_
        {
            get { return CerHTasa10Ac; }
            set { CerHTasa10Ac = value; }
        }
        public long CerHTasA10dirAc_
        {
            get { return CerHTasA10dirAc; }
            set { CerHTasA10dirAc = value; }
        }
        public long CerHTasA35dirAc_
        {
            get { return CerHTasA35dirAc; }
            set { CerHTasA35dirAc = value; }
        }
        public long CerHTasa10retAc_
        {
            get { return CerHTasa10retAc; }
            set { CerHTasa10retAc = value; }
        }
        public long CerHTasA10dirretAc_
        {
            get { return CerHTasA10dirretAc; }
            set { CerHTasA10dirretAc = value; }
        }
        public long CerHTasA35dirretAC_
        {
            get { return CerHTasA35dirretAC; }
            set { CerHTasA35dirretAC = value; }
        }
        public string CerH01_
        {
            get { return CerH01; }
            set { CerH01 = value; }
        }
        public string CerH02_
        {
            get { return CerH02; }
            set { CerH02 = value; }
        }
        public string CerH03_
        {
            get { return CerH03; }
            set { CerH03 = value; }
        }
        public string CerH04_
        {
            get { return CerH04; }
            set { CerH04 = value; }
        }
        public string CerH05_
        {
            get { return CerH05; }
            set { CerH05 = value; }
        }
        public string CerH06_
        {
            get { return CerH06; }
            set { CerH06 = value; }
        }
        public string CerH07_
        {
            get { return CerH07; }
            set { CerH07 = value; }
        }
        public string CerH08_
        {
            get { return CerH08; }
            set { CerH08 = value; }
        }
        public string CerH09_
        {
            get { return CerH09; }
            set { CerH09 = value; }
        }
        public string CerH10_
        {
            get { return CerH10; }
            set { CerH10 = value; }
        }
        public string CerH11_
        {
            get { return CerH11; }
            set { CerH11 = value; }
        }
        public string CerH12_
        {
            get { return CerH12; }
            set { CerH12 = value; }
        }
        public long CerHEspect_
        {
            get { return CerHEspect; }
            set { CerHEspect = value; }
        }
        public long CerHIsalPascua_
        {
            get { return CerHIsalPascua; }
            set { CerHIsalPascua = value; }
        }
        public long CerHEspectRet_
        {
            get { return CerHEspectRet; }
            set { CerHEspectRet = value; }
        }
        public long CerHIsalPascuaRet_
        {
            get { return CerHIsalPascuaRet; }
            set { CerHIsalPascuaRet = value; }
        }
        public long CerHisHono_
        {
            get { return CerHisHono; }
            set { CerHisHono = value; }
        }
        public long CerHEspectAc_
        {
            get { return CerHEspectAc; }
            set { CerHEspectAc = value; }
        }
        public long CerHIsalPascuaAc_
        {
            get { return CerHIsalPascuaAc; }
            set { CerHIsalPascuaAc = value; }
        }
        public long CerHEspectRetAc_
        {
            get { return CerHEspectRetAc; }
            set { CerHEspectRetAc = value; }
        }
        public long CerHIsalPascuaRetAc_
        {
            get { return CerHIsalPascuaRetAc; }
            set { CerHIsalPascuaRetAc = value; }
        }
        public long CerHNroCert_
        {
            get { return CerHNroCert; }
            set { CerHNroCert = value; }
        }
        public long CerPresSolidario_
        {
            get { return CerPresSolidario; }
            set { CerPresSolidario = value; }
        }
        public long CerPresSolidarioAc_
        {
            get { return CerPresSolidarioAc; }
            set { CerPresSolidarioAc = value; }
        }
        /// <summary>
        /// Passed to the ClassCorMon that ImpriCerti builds.
        /// </summary>
        bool Dbf = false;
        public bool Dbf_
        {
            get { return Dbf; }
            set { Dbf = value; }
        }
        public bool DbfCalculo_
        {
            get { return DbfCalculo; }
            set { DbfCalculo = value; }
        }
        bool DbfCalculo = false;
        /// <summary>
        /// When true, RecuperaTodo reads the per-client table over ClassParametros.ConexionCliente
        /// instead of the certificate table.
        /// </summary>
        bool DbfCertif = false;
        public bool DbfCertif_
        {
            get { return DbfCertif; }
            set { DbfCertif = value; }
        }

        /// <summary>
        /// Filled by the CerHEmpresa_ setter, and can also be set directly.
        /// </summary>
        string RutRepLegal = "";
        public string RutRepLegal_
        {
            get { return RutRepLegal; }
            set { RutRepLegal = value; }
        }


        #endregion
        /// <summary>
        /// Each construction passes the certificate table name to ClassBaseDatos.ValidaBd before
        /// any query on this instance runs.
        /// </summary>
        public ClassCertiHon()
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            Ba.ValidaBd(Tablas.CertificadoHonorarios.ToString());
        }
        /// <summary>
        /// Builds the column list for an INSERT, one row per stored column: its name, the field's
        /// text, and P.CampoTipo of the field's CLR type name (such as "System.Int64"). Every
        /// string field must be non-null here, since ToString on a null reference throws. LimpiaVar
        /// and CalculoCert set them before Graba calls this.
        /// </summary>
        string[,] ISqlStr(string Cual)
        {
            Subruti P = new Subruti();
            string[,] Str ={
            {"CerHEmpresa",CerHEmpresa.ToString(),P.CampoTipo( CerHEmpresa.GetType().ToString())},
            {"CerHAño",CerHAño.ToString(),P.CampoTipo( CerHAño.GetType().ToString())},
            {"CerHMes",CerHMes.ToString(),P.CampoTipo( CerHMes.GetType().ToString())},
            {"CerHRut",CerHRut.ToString(),P.CampoTipo( CerHRut.GetType().ToString())},
            {"CerHDv",CerHDv.ToString(),P.CampoTipo( CerHDv.GetType().ToString())},
            {"CerHTasa10",CerHTasa10.ToString(),P.CampoTipo( CerHTasa10.GetType().ToString())},
            {"CerHTasA10dir",CerHTasA10dir.ToString(),P.CampoTipo( CerHTasA10dir.GetType().ToString())},
            {"CerHTasA35dir",CerHTasA35dir.ToString(),P.CampoTipo( CerHTasA35dir.GetType().ToString())},
            {"CerHTasa10ret",CerHTasa10ret.ToString(),P.CampoTipo( CerHTasa10ret.GetType().ToString())},
            {"CerHTasA10dirret",CerHTasA10dirret.ToString(),P.CampoTipo( CerHTasA10dirret.GetType().ToString())},
            {"CerHTasA35dirret",CerHTasA35dirret.ToString(),P.CampoTipo( CerHTasA35dirret.GetType().ToString())},
            {"CerHFactor",CerHFactor.ToString(),P.CampoTipo( CerHFactor.GetType().ToString())},
            {"CerHTasa10Ac",CerHTasa10Ac.ToString(),P.CampoTipo( CerHTasa10Ac.GetType().ToString())},
            {"CerHTasA10dirAc",CerHTasA10dirAc.ToString(),P.CampoTipo( CerHTasA10dirAc.GetType().ToString())},
            {"CerHTasA35dirAc",CerHTasA35dirAc.ToString(),P.CampoTipo( CerHTasA35dirAc.GetType().ToString())},
            {"CerHTasa10retAc",CerHTasa10retAc.ToString(),P.CampoTipo( CerHTasa10retAc.GetType().ToString())},
            {"CerHTasA10dirretAc",CerHTasA10dirretAc.ToString(),P.CampoTipo( CerHTasA10dirretAc.GetType().ToString())},
            {"CerHTasA35dirretAC",CerHTasA35dirretAC.ToString(),P.CampoTipo( CerHTasA35dirretAC.GetType().ToString())},
            {"CerH01",CerH01.ToString(),P.CampoTipo( CerH01.GetType().ToString())},
            {"CerH02",CerH02.ToString(),P.CampoTipo( CerH02.GetType().ToString())},
            {"CerH03",CerH03.ToString(),P.CampoTipo( CerH03.GetType().ToString())},
            {"CerH04",CerH04.ToString(),P.CampoTipo( CerH04.GetType().ToString())},
            {"CerH05",CerH05.ToString(),P.CampoTipo( CerH05.GetType().ToString())},
            {"CerH06",CerH06.ToString(),P.CampoTipo( CerH06.GetType().ToString())},
            {"CerH07",CerH07.ToString(),P.CampoTipo( CerH07.GetType().ToString())},
            {"CerH08",CerH08.ToString(),P.CampoTipo( CerH08.GetType().ToString())},
            {"CerH09",CerH09.ToString(),P.CampoTipo( CerH09.GetType().ToString())},
            {"CerH10",CerH10.ToString(),P.CampoTipo( CerH10.GetType().ToString())},
            {"CerH11",CerH11.ToString(),P.CampoTipo( CerH11.GetType().ToString())},
            {"CerH12",CerH12.ToString(),P.CampoTipo( CerH12.GetType().ToString())},
            {"CerHEspect",CerHEspect.ToString(),P.CampoTipo( CerHEspect.GetType().ToString())},
            {"CerHIsalPascua",CerHIsalPascua.ToString(),P.CampoTipo( CerHIsalPascua.GetType().ToString())},
            {"CerHEspectRet",CerHEspectRet.ToString(),P.CampoTipo( CerHEspectRet.GetType().ToString())},
            {"CerHIsalPascuaRet",CerHIsalPascuaRet.ToString(),P.CampoTipo( CerHIsalPascuaRet.GetType().ToString())},
            {"CerHisHono",CerHisHono.ToString(),P.CampoTipo( CerHisHono.GetType().ToString())},
            {"CerHEspectAc",CerHEspectAc.ToString(),P.CampoTipo( CerHEspectAc.GetType().ToString())},
            {"CerHIsalPascuaAc",CerHIsalPascuaAc.ToString(),P.CampoTipo( CerHIsalPascuaAc.GetType().ToString())},
            {"CerHEspectRetAc",CerHEspectRetAc.ToString(),P.CampoTipo( CerHEspectRetAc.GetType().ToString())},
            {"CerHIsalPascuaRetAc",CerHIsalPascuaRetAc.ToString(),P.CampoTipo( CerHIsalPascuaRetAc.GetType().ToString())},
            {"CerHNroCert",CerHNroCert.ToString(),P.CampoTipo( CerHNroCert.GetType().ToString())},
            {"CerPresSolidario",CerPresSolidario.ToString(),P.CampoTipo( CerPresSolidario.GetType().ToString())},
            {"CerPresSolidarioAc",CerPresSolidarioAc.ToString(),P.CampoTipo( CerPresSolidarioAc.GetType().ToString())},

            };
            return Str;
        }
        /// <summary>
        /// Deletes every certificate row for CerHAño, because DevuelveWere(true, …) adds no rut or
        /// month. This lets CalculoCert rebuild the year without leaving earlier rows behind.
        /// </summary>
        void EliminaCalculo()
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            Ba.EliminaRegistro(Tabla, DevuelveWere(true, false));
        }
        /// <summary>
        /// Clears the per-record fields between groups in CalculoCert. Retention, factor and Ac
        /// fields are not cleared here: CalculoCert assigns CerHTasa10ret, CerPresSolidario,
        /// CerHFactor and the three Ac sums before each Graba. Fields that neither touches keep
        /// their earlier value, and CerHRut is reloaded from the book right after.
        /// </summary>
        void LimpiaVar()
        {
            CerHRut = 0;
            CerHDv = "";
            CerHTasa10 = 0;
            CerHTasA10dir = 0;
            CerHTasA35dir = 0;
            CerH01 = "";
            CerH02 = "";
            CerH03 = "";
            CerH04 = "";
            CerH05 = "";
            CerH06 = "";
            CerH07 = "";
            CerH08 = "";
            CerH09 = "";
            CerH10 = "";
            CerH11 = "";
            CerH12 = "";
            CerHEspect = 0;
            CerHNroCert = 0;
            CerHIsalPascua = 0;
            CerPresSolidario = 0;
        }
        /// <summary>
        /// Returns the fee book for the year last given to CerHAño_.
        /// </summary>
        public DataTable RecuperaHonorarios()
        {
            return Hono.RecuperAño();
        }
        public DataTable RecuperaCert(bool Todos)
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            System.Text.StringBuilder Sql = new System.Text.StringBuilder("Select * from " + Tabla + DevuelveWere(Todos, false));
            Sql.Append(" order by CerHRut, CerHMes");
            DataTable Dat = Ba.TablaConFiltro(Sql, "");
            Dat.Columns.Add("CERNOMB", System.Type.GetType("System.String"));
            Subruti Sub = new Subruti();
            Sub.LlenaRs(ref Dat, "CerHRut", "CERNOMB");
            return Dat;
        }
        public DataSet Certificado(bool Todos, int Rut)
        {
            DataSet Ds = new DataSet();
            Subruti Sub = new Subruti();
            DataTable Issu = new DataTable();
            DataTable Dss = new DataTable();
            DataRow Dr;
            int RutOri = CerHRut;
            CerHRut = Rut;
            Issu = RecuperaCert(Todos);
            // Clone copies the schema only, so Resumen starts empty and gets exactly one row.
            Dss = Issu.Clone();
            Dr = Dss.NewRow();

            // The loop starts at column 1, so column 0 gets no sum. A column is summed when its
            // DataType.Name equals the TypeCode name, which holds for Int32, Double, Int64 and
            // Decimal. Text columns such as CerHDv, the month marks and CERNOMB stay empty.
            for (int i = 1; i < Issu.Columns.Count; i++)
            {
                if (Issu.Columns[i].DataType.Name == TypeCode.Int32.ToString() ||
                    Issu.Columns[i].DataType.Name == TypeCode.Double.ToString() ||
                    Issu.Columns[i].DataType.Name == TypeCode.Int64.ToString() ||
                    Issu.Columns[i].DataType.Name == TypeCode.Decimal.ToString())
                {
                    // For example, CerHTasa10 values of 100000 and 50000 in two month rows give
                    // 150000. Compute over an empty Detalle returns DBNull, so the summary row
                    // then holds nulls.
                    Dr[Issu.Columns[i].ColumnName] = Issu.Compute("SUM(" + Issu.Columns[i].ColumnName + ")", "");
                }
            }
            Dss.Rows.Add(Dr);
            CerHRut = RutOri;
            Issu.TableName = "Detalle";
            Dss.TableName = "Resumen";
            Ds.Tables.Add(Issu);
            Ds.Tables.Add(Dss);

            return Ds;
        }
        /// <summary>
        /// Builds a per-rut summary table (Resumen) beside the full detail from RecuperaTodo
        /// (Detalle). A row per rut is created first in row order, then each row gets its sums by
        /// Compute filtered on that rut. Names are filled last by Sub.LlenaRs on RUT and NOMBRE.
        /// </summary>
        public DataSet Certificados()
        {
            DataTable Visu = new DataTable();
            Visu.Columns.Add("RUT", typeof(System.Int32));
            Visu.Columns.Add("NOMBRE", typeof(System.String));
            Visu.Columns.Add("Cert", typeof(System.Int32));
            Visu.Columns.Add("Honorario", typeof(System.Int64));
            Visu.Columns.Add("Retencion", typeof(System.Int64));
            Visu.Columns.Add("RetencionAc", typeof(System.Int64));
            Visu.Columns.Add("PresSol", typeof(System.Int64));
            Visu.Columns.Add("PresSolAc", typeof(System.Int64));
            DataRow Dr;
            Subruti Sub = new Subruti();
            int Rut = 0;
            long[] Datcer;
            DataTable Dts = RecuperaTodo();
            // The first rut is added before the loop and seeds Rut, so the loop only adds a row
            // when the rut differs from the previous row's. A rut that reappeared after another
            // one would get a second row; the order by CerHRut in RecuperaTodo's table query keeps
            // each rut together.
            if (Dts.Rows.Count > 0)
            {
                Rut = Convert.ToInt32(Dts.Rows[0]["CerHRut"].ToString());
                Dr = Visu.NewRow();
                Dr["RUT"] = Rut;
                Dr["Cert"] = Dts.Rows[0]["CerHNroCert"].ToString();
                Dr["Honorario"] = 0;
                Dr["Retencion"] = 0;
                Dr["RetencionAc"] = 0;
                Dr["PresSol"] = 0;
                Dr["PresSolAc"] = 0;
                Visu.Rows.Add(Dr);
            }
            for (int i = 0; i < Dts.Rows.Count; i++)
            {
                if (Convert.ToInt32(Dts.Rows[i]["CerHRut"].ToString()) != Rut)
                {
                    Rut = Convert.ToInt32(Dts.Rows[i]["CerHRut"].ToString());
                    Dr = Visu.NewRow();
                    Dr["RUT"] = Rut;
                    Dr["Cert"] = Dts.Rows[i]["CerHNroCert"].ToString();
                    Dr["Retencion"] = 0;
                    Dr["RetencionAc"] = 0;
                    Dr["PresSol"] = 0;
                    Dr["PresSolAc"] = 0;
                    Dr["Honorario"] = 0;
                    Visu.Rows.Add(Dr);
                }
            }
            for (int x = 0; x < Visu.Rows.Count; x++)
            {
                // Datcer slots: 4 is the honorario, 0 the retention, 1 the adjusted retention, and
                // 2 and 3 the solidarity amounts, raw and adjusted. Compute returns DBNull when no
                // row matches, whose text is empty, so TryParse leaves 0.
                Datcer = new long[5] { 0, 0, 0, 0, 0 };
                long.TryParse(Dts.Compute("sum(CerHTasa10)", "CerHRut=" + Visu.Rows[x]["RUT"].ToString()).ToString(), out Datcer[4]);
                long.TryParse(Dts.Compute("sum(CerHTasa10ret)", "CerHRut=" + Visu.Rows[x]["RUT"].ToString()).ToString(), out Datcer[0]);
                long.TryParse(Dts.Compute("sum(CerHTasa10retAc)", "CerHRut=" + Visu.Rows[x]["RUT"].ToString()).ToString(), out Datcer[1]);
                long.TryParse(Dts.Compute("sum(CerPresSolidario)", "CerHRut=" + Visu.Rows[x]["RUT"].ToString()).ToString(), out Datcer[2]);
                long.TryParse(Dts.Compute("sum(CerPresSolidarioAc)", "CerHRut=" + Visu.Rows[x]["RUT"].ToString()).ToString(), out Datcer[3]);

                Visu.Rows[x]["Honorario"] = Datcer[4];
                Visu.Rows[x]["Retencion"] = Datcer[0];
                Visu.Rows[x]["RetencionAc"] = Datcer[1];
                Visu.Rows[x]["PresSol"] = Datcer[2];
                Visu.Rows[x]["PresSolAc"] = Datcer[3];
            }
            ClassBaseDatos Ba = new ClassBaseDatos();
            Sub.LlenaRs(ref Visu, "RUT", "NOMBRE");
            DataSet Dt = new DataSet();
            Visu.TableName = "Resumen";
            Dts.TableName = "Detalle";
            Dt.Tables.Add(Dts);
            Dt.Tables.Add(Visu);
            return Dt;
        }
        /// <summary>
        /// Rebuilds the year's certificate rows. It deletes the existing rows, then walks the fee
        /// book summing REBRUTO, Ret and Pres while month and provider rut stay the same, and
        /// inserts one row per run through Graba, adjusted by Factor[month]. Finally AsignaNroCert
        /// numbers the certificates. PrgBar advances one step per book row.
        /// </summary>
        public bool CalculoCert(ProgressBar PrgBar,Label Lbl)
        {
            bool Sino = true;
            Subruti Sub = new Subruti();
            ClassBaseDatos Ba = new ClassBaseDatos();
            ClassClientes Cli = new ClassClientes();
            System.Data.DataTable Prov = Ba.TablaConFiltro("PROVEED", "Select *FROM PROVEED");
            ClassLibroHonorarios Hono = new ClassLibroHonorarios();
            System.Data.DataTable MonetTbl = Sub.Tabla("CORMONET", " WHERE CORANO=" + CerHAño.ToString());
            double[] Factor = Sub.CoreccionMonetaria(CerHAño.ToString());
            DataSet Dat = new DataSet();
            // The delete runs first so that rerunning for the same year does not duplicate rows.
            // It needs CerHAño to be set.
            EliminaCalculo();
            string[] Pj = { "", "", "" };
            int Mes = 0;
            long[] Lg = { 0 };
            long[] Salida = { 0 };
            long[] ApagoLun = { 0 };
            // Reads through the field Hono, whose REANO_ was set by CerHAño_.
            DataTable Libro = this.Hono.RecuperAño();
            DateTime Fecha = new DateTime(1900, 1, 1);
            LimpiaVar();
            // The first row seeds the group key (Mes, CerHRut), so row 0 enters the summing branch
            // instead of flushing an empty group. With no rows the loop does not run, and nothing
            // is inserted before AsignaNroCert.
            if (Libro.Rows.Count > 0)
            {
                int.TryParse(Libro.Rows[0]["REMES"].ToString(), out Mes);
                int.TryParse(Libro.Rows[0]["RERUTPRO"].ToString(), out CerHRut);
            }
            // Lg holds the running sums of the current group: slot 0 is REBRUTO, slot 1 is Ret and
            // slot 2 is Pres.
            Lg = new long[5] { 0, 0, 0, 0, 0 };
            PrgBar.Maximum = Libro.Rows.Count;
            PrgBar.Step = 1;
            Lbl.Text = Libro.Rows.Count.ToString();
            for (int i = 0; i < Libro.Rows.Count; i++)
            {
                PrgBar.PerformStep();
                ApagoLun = new long[4] { 0, 0, 0, 0 };
                Fecha = new DateTime(1900, 1, 1);
                // TryParse leaves 0 for empty or unparsable cells, so missing amounts add nothing.
                // REMES and RERUTPRO, in the condition below, go through Convert.ToInt32, which
                // throws on empty or non-numeric text.
                DateTime.TryParse(Libro.Rows[i]["REFECHA"].ToString(), out Fecha);
                long.TryParse(Libro.Rows[i]["REBRUTO"].ToString(), out ApagoLun[0]);
                long.TryParse(Libro.Rows[i]["Ret"].ToString(), out ApagoLun[1]);
                long.TryParse(Libro.Rows[i]["Pres"].ToString(), out ApagoLun[2]);
                long.TryParse(Libro.Rows[i]["REAPAGO"].ToString(), out ApagoLun[3]);
                // A row joins the group only while both month and rut equal the current key. A
                // pair whose rows are not next to each other in the book yields more than one
                // inserted row.
                if ((Mes == Convert.ToInt32(Libro.Rows[i]["REMES"].ToString()) && CerHRut == System.Convert.ToInt32(Libro.Rows[i]["RERUTPRO"].ToString())))
                {
                    Lg[0] = Lg[0] + ApagoLun[0];
                    Lg[1] = Lg[1] + ApagoLun[1];
                    Lg[2] = Lg[2] + ApagoLun[2];
                }
                else
                {
                    // The key changed, so the finished group is written out. Example: sums of
                    // 200000 and 20000 with Factor[3] = 1.015 give CerHTasa10Ac 203000 and
                    // CerHTasa10retAc 20300. Math.Round to 0 decimals rounds exact halves to even.
                    CerHMes = Mes;
                    CerHDv = Sub.validarut(CerHRut);
                    CerHTasa10 = Lg[0];
                    CerHTasa10ret = Lg[1];
                    CerPresSolidario = Lg[2];
                    // Factor is indexed by the month number itself, so the array from
                    // CoreccionMonetaria needs an element at index 12 for December.
                    CerHFactor = Factor[CerHMes];
                    CerHTasa10Ac = (long)Math.Round((CerHTasa10 * CerHFactor), 0);
                    CerHTasa10retAc = (long)Math.Round((CerHTasa10ret * CerHFactor), 0);
                    CerPresSolidarioAc = (long)Math.Round((CerPresSolidario * CerHFactor), 0);
                    TipoTrab(CerHMes);
                    Graba();
                    // Clears the record, then starts the new group with the current row's amounts
                    // and key.
                    LimpiaVar();
                    Lg[0] = ApagoLun[0];
                    Lg[1] = ApagoLun[1];
                    Lg[2] = ApagoLun[2];
                    int.TryParse(Libro.Rows[i]["REMES"].ToString(), out Mes);
                    int.TryParse(Libro.Rows[i]["RERUTPRO"].ToString(), out CerHRut);
                }
                // After the last row the open group is still unsaved, so it is written here.
                // Trace: rows (1,A,100), (1,A,50), (2,A,70) save month 1 with 150 when the third
                // row breaks the key, then month 2 with 70 here.
                if ((i + 1) == Libro.Rows.Count)
                {
                    CerHMes = Mes;
                    CerHDv = Sub.validarut(CerHRut);
                    CerHTasa10 = Lg[0];
                    CerHTasa10ret = Lg[1];
                    CerPresSolidario = Lg[2];
                    CerHFactor = Factor[CerHMes];
                    CerHTasa10Ac = (long)Math.Round((CerHTasa10 * CerHFactor), 0);
                    CerHTasa10retAc = (long)Math.Round((CerHTasa10ret * CerHFactor), 0);
                    CerPresSolidarioAc = (long)Math.Round((CerPresSolidario * CerHFactor), 0);
                    TipoTrab(CerHMes);
                    Graba();
                }
            }
            // Numbers are assigned after all inserts because they depend on the full, rut-ordered
            // set of stored rows.
            AsignaNroCert();
            return Sino;
        }
        /// <summary>
        /// Marks the record's month with "X" in the matching CerH01 to CerH12 field, and months
        /// outside 1 to 12 set no mark. LimpiaVar runs between records, so each stored row carries
        /// only its own month.
        /// </summary>
        void TipoTrab(int Mes)
        {
            string Dp = "X";
            switch (Mes)
            {
                case 1:
                    CerH01 = Dp;
                    break;
                case 2:
                    CerH02 = Dp;
                    break;
                case 3:
                    CerH03 = Dp;
                    break;
                case 4:
                    CerH04 = Dp;
                    break;
                case 5:
                    CerH05 = Dp;
                    break;
                case 6:
                    CerH06 = Dp;
                    break;
                case 7:
                    CerH07 = Dp;
                    break;
                case 8:
                    CerH08 = Dp;
                    break;
                case 9:
                    CerH09 = Dp;
                    break;
                case 10:
                    CerH10 = Dp;
                    break;
                case 11:
                    CerH11 = Dp;
                    break;
                case 12:
                    CerH12 = Dp;
                    break;
            }

        }
        /// <summary>
        /// Returns every certificate row of the year. With DbfCertif it reads table CER plus the
        /// client code plus the year's text from its third character on (the last two digits of a
        /// four-digit year), ordered by CERRUT. Otherwise it queries Tabla by year, ordered by rut
        /// and month.
        /// </summary>
        public DataTable RecuperaTodo()
        {
            DataTable Dt = new DataTable();
            System.Text.StringBuilder Buf = new System.Text.StringBuilder();
            if(DbfCertif)
            {
                Subruti Sub = new Subruti();
                string Tab = "CER" + ClassParametros.CodigoCliente.ToString() + CerHAño.ToString().Substring(2);
                Buf.Append("SELECT * FROM " + Tab + " ORDER BY CERRUT");
                Dt = Sub.Tabla(Buf, ClassParametros.ConexionCliente);
            }
            else
            {
                ClassBaseDatos Ba = new ClassBaseDatos();
                Buf.Append("Select * from " + Tabla);
                Buf.Append(DevuelveWere(true, false));
                Buf.Append(" order by CerHRut,CerHMes");
                Dt = Ba.TablaConFiltro(Buf, "");
            }
            return Dt;
        }
        /// <summary>
        /// Gives each rut a certificate number 1, 2, 3 and so on in the order rows come back,
        /// updating all of that rut's rows for the year. Example: rows for ruts 5, 5, 7 give 5 the
        /// number 1 and 7 the number 2. RutOld starts at 0, so a rut of 0 gets no number, and
        /// CerHRut is left at the last rut numbered.
        /// </summary>
        public void AsignaNroCert()
        {
            int NroCert = 1; int RutOld = 0;
            DataTable Dt = RecuperaTodo();
            CerHRut = 0;
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                if (Convert.ToInt32(Dt.Rows[i]["CerHRut"].ToString()) != RutOld)
                {
                    RutOld = Convert.ToInt32(Dt.Rows[i]["CerHRut"].ToString());
                    CerHRut = RutOld;
                    CerHNroCert = NroCert;
                    NroCert = NroCert + 1;
                    // GrabaNroCert reads CerHRut and CerHNroCert from the fields just set.
                    GrabaNroCert();
                }
            }
        }
        /// <summary>
        /// Updates only CerHNroCert, for every row matching the year and CerHRut with no month
        /// filter. When Ba.ExisteRegistro reports no such row, it returns true without writing.
        /// </summary>
        public bool GrabaNroCert()
        {
            bool Si = true;
            Subruti P = new Subruti();
            if (ExisteDatos())
            {
                ClassBaseDatos Ba = new ClassBaseDatos();
                Si = Ba.Graba(P.SqlGraba(Tabla, ISqlStrCert(), TipoGrabacion.UPDATE.ToString(), DevuelveWere(false, false), true));
            }
            return Si;
        }
        /// <summary>
        /// Inserts the current field values as one row. InsUpd is set to INSERT each time, and Were
        /// is passed to SqlGraba as it stands.
        /// </summary>
        public bool Graba()
        {
            Subruti P = new Subruti();
            ClassBaseDatos Ba = new ClassBaseDatos();
            InsUpd = TipoGrabacion.INSERT.ToString();
            return Ba.Graba(P.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
        }
        /// <summary>
        /// Checks for a row with this year, rut and month, and prepares InsUpd and Were for it. A
        /// match gives UPDATE with that month filter; no match gives INSERT with an empty filter.
        /// The chosen mode is returned.
        /// </summary>
        string ExisteRegistro()
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            if (Ba.ExisteRegistro("SELECT COUNT(*) FROM " + Tabla + DevuelveWere(false, true)))
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Were = DevuelveWere(false, true);
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            return InsUpd;
        }
        /// <summary>
        /// Column list for GrabaNroCert's UPDATE: only the certificate number, typed the same way
        /// ISqlStr types it.
        /// </summary>
        string[,] ISqlStrCert()
        {
            Subruti P = new Subruti();
            string[,] Str ={
            {"CerHNroCert",CerHNroCert.ToString(),P.CampoTipo( CerHNroCert.GetType().ToString())},

            };
            return Str;
        }
        string DevuelveWere(bool Todo, bool Mes)
        {
            System.Text.StringBuilder WEre = new System.Text.StringBuilder(" WHERE CerHAño=" + CerHAño);
            if (!Todo)
            {
                WEre.Append(" and CerHRut=" + CerHRut);
                if (Mes)
                {
                    WEre.Append(" and CerHMes=" + CerHMes);
                }
            }
            return WEre.ToString();
        }
        /// <summary>
        /// Returns whatever Ba.ExisteRegistro reports for a COUNT over the year and CerHRut.
        /// </summary>
        bool  ExisteDatos()
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            if (Ba.ExisteRegistro("SELECT COUNT(*) FROM " + Tabla + DevuelveWere(false, false)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the print data set. CTACTE holds twelve month rows per rut, and Detalle holds the
        /// certificate rows from Certificado. Months without a certificate row keep zero amounts
        /// and the factor from F.Factores_[12, month]; months with one get the row's amounts and
        /// its stored CerHFactor.
        /// </summary>
        public DataSet ImpriCerti(bool Todos)
        {
            ClassCorMon F = new ClassCorMon(Dbf);
            F.Ano_ = CerHAño;
            F.DBF_ = true;
            F.Recupera();
            DataSet Dt = new DataSet("Impresion");
            DataRow Dr;
            Subruti Sub = new Subruti();
            DataTable Dts = new DataTable("CTACTE");
            Dts.Columns.Add("CODEANA", typeof(System.Int32));
            Dts.Columns.Add("CODENUM", typeof(System.Int32));
            Dts.Columns.Add("CODEDEB", typeof(System.Int64));
            Dts.Columns.Add("CODEHAB", typeof(System.Int64));
            Dts.Columns.Add("CODEDUF", typeof(System.Double));
            Dts.Columns.Add("CODEGLO", typeof(System.String));
            Dts.Columns.Add("CODENOM", typeof(System.String));
            Dts.Columns.Add("CODEGLGR", typeof(System.String));
            Dts.Columns.Add("SALDO", typeof(System.Int64));
            Dts.Columns.Add("SALDOAC", typeof(System.Int64));
            long[] Datcer = { 0, 0, 0, 0, 0 };
            DataSet Ds = Certificado(Todos, CerHRut);
            DataTable Iss = Ds.Tables["Detalle"].Copy();
            long RutAnt = 0;
            DataRow[] Drr; string Dv;
            for (int i = 0; i < Iss.Rows.Count; i++)
            {
                // Datcer slots here: 4 is the rut, 0 CerHTasa10, 1 CerHTasa10ret, 2 CerHTasa10Ac
                // and 3 CerHTasa10retAc.
                Datcer = new long[5] { 0, 0, 0, 0, 0 };
                long.TryParse(Iss.Rows[i]["CerHRut"].ToString(), out Datcer[4]);
                long.TryParse(Iss.Rows[i]["CerHTasa10"].ToString(), out Datcer[0]);
                long.TryParse(Iss.Rows[i]["CerHTasa10ret"].ToString(), out Datcer[1]);
                long.TryParse(Iss.Rows[i]["CerHTasa10Ac"].ToString(), out Datcer[2]);
                long.TryParse(Iss.Rows[i]["CerHTasa10retAc"].ToString(), out Datcer[3]);
                Dv = Sub.validarut((int)Datcer[4]);
                // Detail rows arrive ordered by rut then month, so a rut change starts a new
                // certificate. Its twelve month rows are created once, numbered with this row's
                // CerHNroCert. Both branches then fill the month row of the current detail row.
                if (Datcer[4] != RutAnt)
                {
                    for (int x = 1; x <= 12; x++)
                    {
                        Dr = Dts.NewRow();
                        Dr["CODEANA"] = Datcer[4];
                        Dr["CODEGLGR"] = Dv;
                        Dr["CODENUM"] = Iss.Rows[i]["CerHNroCert"].ToString();
                        Dr["CODEGLO"] = Sub.mespal(x);
                        Dr["CODEDEB"] = 0;
                        Dr["CODEHAB"] = 0;
                        Dr["CODEDUF"] = F.Factores_[12, x];
                        Dr["SALDO"] = 0;
                        Dr["SALDOAC"] = 0;
                        Dts.Rows.Add(Dr);
                    }
                    // The month row is found by rut and by the text Sub.mespal gives for the
                    // month, the same text written to CODEGLO above. If nothing matches, the
                    // detail row's amounts are not placed.
                    Drr =Dts.Select("CODEANA="+ Datcer[4] + " and CODEGLO='" + Sub.mespal(Convert.ToInt32(Iss.Rows[i]["CerHMes"].ToString()))+"'");
                    if (Drr.Length > 0) {
                        Drr[0]["CODEDEB"] = Datcer[0];
                        Drr[0]["CODEHAB"] = Datcer[1];
                        // CODEDUF is replaced by the stored factor, so months with data show the
                        // factor CalculoCert applied.
                        Drr[0]["CODEDUF"] = Iss.Rows[i]["CerHFactor"].ToString();
                        Drr[0]["SALDO"] = Datcer[2];
                        Drr[0]["SALDOAC"] = Datcer[3];
                    }
                    RutAnt = Datcer[4];
                }
                else
                {
                    Drr = Dts.Select("CODEANA=" + Datcer[4] + " and CODEGLO='" + Sub.mespal(Convert.ToInt32(Iss.Rows[i]["CerHMes"].ToString())) + "'");
                    if (Drr.Length > 0)
                    {
                        Drr[0]["CODEDEB"] = Datcer[0];
                        Drr[0]["CODEHAB"] = Datcer[1];
                        Drr[0]["CODEDUF"] = Iss.Rows[i]["CerHFactor"].ToString();
                        Drr[0]["SALDO"] = Datcer[2];
                        Drr[0]["SALDOAC"] = Datcer[3];
                    }
                }
            }
            // Names are looked up by rut into CODENOM once all rows exist.
            Sub.LlenaRs(ref Dts, "CODEANA", "CODENOM");
            Dt.Tables.Add(Dts);
            Iss.TableName = "Detalle";
            Dt.Tables.Add(Iss);
            return Dt;
        }
        /// <summary>
        /// Writes a semicolon-separated file in ClassParametros.CarpetaSistema named after the year
        /// and client rut, replacing any file of that name. It writes one line per rut whose summed
        /// CerHTasa10retAc is above zero. Rows are read in RecuperaTodo order, and a line goes out
        /// when the rut changes or the rows end. Returns a message containing the path.
        /// </summary>
        public string Genera1879()
        {
            Subruti Sub = new Subruti();
            System.Text.StringBuilder SbBuf = new System.Text.StringBuilder();
            string Arch = ClassParametros.CarpetaSistema + "\\Dj1879_" + CerHAño.ToString() + "_" + ClassParametros.RutCliente.ToString() + ".CSV";

            System.IO.FileStream Sal = new System.IO.FileStream(Arch, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter MyWriter = new System.IO.StreamWriter(Sal);
            string[] Campos = { "" };
            long[] Datcer = new long[3] { 0, 0, 0 };
            long[] Registros;
            int RutAnt;
            bool MarcaFin = false;
            DataTable Dt = RecuperaTodo();
            RutAnt = 0;
            if (Dt.Rows.Count > 0)
            {
                RutAnt = Convert.ToInt32(Dt.Rows[0]["CerHRut"].ToString());
                // Campos layout: 0 is the rut, 1 the validarut output for it, 2 the summed
                // adjusted retention, and 5 to 16 the month marks (MarcaMeses puts month i at
                // i+4). Slot 18 holds the summed CerPresSolidarioAc when CerHAño is 2021 or later,
                // and 19 the certificate number; the rest stay empty.
                Campos = new string[20];
                Sub.LlenaMatriz(ref Campos, "");
                Campos[0] = RutAnt.ToString();
                Campos[1] = Sub.validarut(RutAnt);
                Campos[19] = Dt.Rows[0]["CerHNroCert"].ToString();
                // Datcer slot 5 accumulates CerHTasa10retAc and slot 2 accumulates
                // CerPresSolidarioAc for the current rut.
                Datcer = new long[6] { 0, 0, 0,0,0,0 };
                Sub.LlenaMatriz(ref Datcer, 0);
            }
            // Because RutAnt is seeded with the first rut, row 0 falls into the summing branch
            // below.
            for (int i = 0; i < Dt.Rows.Count; i++)
            {
                Registros = new long[6] { 0, 0, 0, 0, 0, 0 };
                Sub.LlenaMatriz(ref Registros, 0);
                long.TryParse(Dt.Rows[i]["CerHTasa10"].ToString(), out Registros[0]);
                long.TryParse(Dt.Rows[i]["CerHTasa10ret"].ToString(), out Registros[1]);
                long.TryParse(Dt.Rows[i]["CerPresSolidarioAc"].ToString(), out Registros[2]);
                long.TryParse(Dt.Rows[i]["CerHTasa10Ac"].ToString(), out Registros[3]);
                // Registros slot 5 holds the row's adjusted retention, and slot 2 its adjusted
                // solidarity amount.
                long.TryParse(Dt.Rows[i]["CerHTasa10retAc"].ToString(), out Registros[5]);
                // A rut change flushes the finished rut, then starts the new one with this row's
                // values and marks. Trace: ruts A, A, B give A's line when B arrives, then B's
                // line at once because B is the last row.
                if (Convert.ToInt32(Dt.Rows[i]["CerHRut"].ToString()) != RutAnt)
                {
                    Campos[2] = Datcer[5].ToString();
                    if (Datcer[5] > 0)
                    {
                        if (CerHAño >= 2021)
                            Campos[18] = Datcer[2].ToString();
                        SbBuf = Sub.LlenaStb(Campos, ";");
                        MyWriter.WriteLine(SbBuf.ToString());
                    }
                    RutAnt = Convert.ToInt32(Dt.Rows[i]["CerHRut"].ToString());
                    Campos = new string[20];
                    Sub.LlenaMatriz(ref Campos, "");
                    Campos[0] = RutAnt.ToString();
                    Campos[1] = Sub.validarut(RutAnt);
                    Datcer[2] = Registros[2];
                    Campos[19] = Dt.Rows[i]["CerHNroCert"].ToString();
                    MarcaMeses(ref Campos, Dt.Rows[i]);
                    Datcer[5] = Registros[5];
                    // If the new rut's first row is also the last, it is written right away.
                    // MarcaFin then keeps the final check below from writing it twice.
                    if ((i + 1) == Dt.Rows.Count)
                    {

                        Campos[2] = Datcer[5].ToString();
                        if (Datcer[5] > 0)
                        {
                            if (CerHAño >= 2021)
                                Campos[18] = Datcer[2].ToString();
                            SbBuf = Sub.LlenaStb(Campos, ";");
                            MyWriter.WriteLine(SbBuf.ToString());
                        }
                    }
                    MarcaFin = true;
                }
                else
                {
                    MarcaFin = false;
                    // For the same rut, this row is added to the sums and its month marks are
                    // merged in.
                    Datcer[5] = Datcer[5] + Registros[5];
                    Datcer[2] = Datcer[2] + Registros[2];
                    MarcaMeses(ref Campos, Dt.Rows[i]);
                }
                // When the last row continues an earlier rut, the pending line is written here.
                if ((i + 1) == Dt.Rows.Count && !MarcaFin)
                {
                    Campos[2] = Datcer[5].ToString();
                    if (Datcer[5] > 0)
                    {
                        if (CerHAño >= 2021)
                            Campos[18] = Datcer[2].ToString();
                        SbBuf = Sub.LlenaStb(Campos, ";");
                        MyWriter.WriteLine(SbBuf.ToString());
                    }
                }
            }
            // Closing the writer flushes the buffered lines and closes the underlying FileStream.
            MyWriter.Close();
            return "se genero archivo " + Arch;
        }
        /// <summary>
        /// Builds a two-row comparison of retention and solidarity totals from the certificate
        /// rows, unadjusted and adjusted. Beside them are the year's sums of L0151/L0155 from Ivas
        /// (filtered by ClassParametros.RutCliente) and IVA151/IVA155 from RESUIVA (filtered by
        /// CerHEmpresa). A sum over no rows is DBNull, which TryParse turns into 0.
        /// </summary>
        public DataTable Cuadratura()
        {
            ClassBaseDatos Ba = new ClassBaseDatos();
            DataTable Dat = new DataTable();
            Dat.Columns.Add("Cod", typeof(System.String));
            Dat.Columns.Add("Descripcion", typeof(System.String));
            Dat.Columns.Add("SegIvas", typeof(System.Int64)); 
            Dat.Columns.Add("SegResIvas", typeof(System.Int64));
            Dat.Columns.Add("SinAct", typeof(System.Int64));
            Dat.Columns.Add("Actual", typeof(System.Int64));
            Dat.Columns.Add("HonSinActual", typeof(System.Int64));
            DataRow Dr;
            System.Text.StringBuilder SB = new System.Text.StringBuilder("select L0151,L0155 FROM Ivas ");
            SB.Append(" WHERE IvaEmpresa=" + ClassParametros.RutCliente);
            SB.Append(" and IvaAño=" + CerHAño + " order by IvaMes");
            DataTable Dtc = Ba.TablaConFiltro(SB, "");
            SB = new System.Text.StringBuilder("select IVA151,IVA155 from " + Tablas.RESUIVA.ToString());
            SB.Append(" WHERE IVARUT=" + CerHEmpresa+" AND IVAAÑO="+CerHAño);
            DataTable Dtes = Ba.TablaConFiltro(SB, "");
            DataTable Dts = RecuperaTodo();
            // Valor slots used: 0 is the retention, 1 the honorario, 5 the Ivas sum and 6 the
            // RESUIVA sum; Valor2[0] is the adjusted retention. Example: rows summing 20000 in
            // retention and 20300 adjusted give SinAct 20000 and Actual 20300.
            long[] Valor = { 0, 0, 0, 0, 0, 0, 0 };
            long[] Valor2 = { 0, 0, 0,0,0, 0, 0 };
            long.TryParse(Dts.Compute("Sum(CerHTasa10)", "").ToString(),out Valor[1]);
            long.TryParse(Dts.Compute("Sum(CerHTasa10ret)", "").ToString(), out Valor[0]);
            long.TryParse(Dtc.Compute("Sum(L0151)","").ToString(),out Valor[5]);
            long.TryParse(Dtes.Compute("Sum(IVA151)", "").ToString(), out Valor[6]);
            long.TryParse(Dts.Compute("Sum(CerHTasa10retAc)", "").ToString(), out Valor2[0]);
            Dr = Dat.NewRow();
            Dr["Cod"] = "Neta";
            Dr["Descripcion"] = "Retencion";
            Dr["SinAct"] = Valor[0];
            Dr["Actual"] = Valor2[0];
            Dr["SegIvas"] = Valor[5];
            Dr["SegResIvas"] = Valor[6];
            Dr["HonSinActual"] = Valor[1];
            Dat.Rows.Add(Dr);
            // Reset so that the second row carries no first-row values. Here slot 0 is the raw
            // solidarity amount and slot 1 the adjusted one.
            Valor = new long[7] { 0, 0, 0, 0, 0, 0, 0 };

            long.TryParse(Dts.Compute("Sum(CerPresSolidario)", "").ToString(), out Valor[0]);
            long.TryParse(Dts.Compute("Sum(CerPresSolidarioAc)", "").ToString(), out Valor[1]);
            long.TryParse(Dtc.Compute("Sum(L0155)", "").ToString(), out Valor[5]);
            long.TryParse(Dtes.Compute("Sum(IVA155)", "").ToString(), out Valor[6]);
            Dr = Dat.NewRow();
            Dr["Cod"] = "Neta";
            Dr["Descripcion"] = "Prest.Solidario";
            Dr["SinAct"] = Valor[0];
            Dr["Actual"] = Valor[1];
            Dr["SegIvas"] = Valor[5];
            Dr["SegResIvas"] = Valor[6];
            Dr["HonSinActual"] = 0;
            Dat.Rows.Add(Dr);
            return Dat;
        }
        /// <summary>
        /// Copies each non-blank month mark of a certificate row into Dat at index month + 4 (month
        /// 1 goes to 5, month 12 to 16). Blank marks are skipped, so earlier rows' marks remain and
        /// the line ends up with every month the rut has rows for. The column name "CerH" +
        /// Sub.mesp(i) must exist, since the DataRow indexer throws on an unknown column.
        /// </summary>
        void MarcaMeses(ref string[] Dat, DataRow Dr)
        {
            string Campo = "";
            Subruti Sub = new Subruti();
            for (int i = 1; i <= 12; i++)
            {
                Campo = "CerH" + Sub.mesp(i);
                if (Dr[Campo].ToString().Trim() != "")
                {
                    Dat[i + 4] = Dr[Campo].ToString();
                }
            }
        }
    }
}
