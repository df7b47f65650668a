/*
 * Keeps one year of monthly factor records, each keyed by year and month and holding thirteen
 * values, and moves them between storage, an Excel sheet, an editing grid and factor lookups.
 * Reads come from the CORMONET table when DBF is true, and otherwise from Tabla through
 * ClassBaseDatos; all writes and deletes go to Tabla. TraspasaSii imports a sheet. TablaDtg builds
 * a grid that Graba writes back in the reverse layout. Ano, Mes, the Mes01..Mes13 fields, Were and
 * InsUpd are shared state, so Ano must be set before loading and ExisteRegistro must run before
 * each SQL statement is built.
 */
using System;
using System.Text;
using System.Data;

namespace SistemaHonorarios {
    class ClassCorMon {
        /// <summary>
        /// Year key used by every read, write and delete; the DBF path of RecupFactor overwrites it
        /// with its Año argument.
        /// </summary>
        private int Ano;
        public int Ano_ {
            get { return Ano; }
            set { Ano = value; }
        }
        /// <summary>
        /// Month of the record being written or deleted; TraspasaSii and Graba reassign it on each
        /// loop pass before writing.
        /// </summary>
        private int Mes;
        public int Mes_ {
            get { return Mes; }
            set { Mes = value; }
        }
        /// <summary>
        /// Mes01..Mes13 hold the thirteen values of the current record; Mes13 takes the "Capital
        /// Inicial" sheet row or the Kp grid row.
        /// </summary>
        private double Mes01;
        public double Mes01_ {
            get { return Mes01; }
            set { Mes01 = value; }
        }
        private double Mes02;
        public double Mes02_ {
            get { return Mes02; }
            set { Mes02 = value; }
        }
        private double Mes03;
        public double Mes03_ {
            get { return Mes03; }
            set { Mes03 = value; }
        }
        private double Mes04;
        public double Mes04_ {
            get { return Mes04; }
            set { Mes04 = value; }
        }
        private double Mes05;
        public double Mes05_ {
            get { return Mes05; }
            set { Mes05 = value; }
        }
        private double Mes06;
        public double Mes06_ {
            get { return Mes06; }
            set { Mes06 = value; }
        }
        private double Mes07;
        public double Mes07_ {
            get { return Mes07; }
            set { Mes07 = value; }
        }
        private double Mes08;
        public double Mes08_ {
            get { return Mes08; }
            set { Mes08 = value; }
        }
        private double Mes09;
        public double Mes09_ {
            get { return Mes09; }
            set { Mes09 = value; }
        }
        private double Mes10;
        public double Mes10_ {
            get { return Mes10; }
            set { Mes10 = value; }
        }
        private double Mes11;
        public double Mes11_ {
            get { return Mes11; }
            set { Mes11 = value; }
        }
        private double Mes12;
        public double Mes12_ {
            get { return Mes12; }
            set { Mes12 = value; }
        }
        private double Mes13;
        public double Mes13_ {
            get { return Mes13; }
            set { Mes13 = value; }
        }
        /// <summary>
        /// Filled by Recupera as [stored month, value index]; index 0 of each dimension stays zero
        /// unless a stored month is 0.
        /// </summary>
        private double[,] Factores;
        public double[,] Factores_ {
            get { return Factores; }
            set { Factores = value; }
        }
        private System.Data.DataTable DtCm;
        public System.Data.DataTable DtCm_ {
            get { return DtCm; }
            set { DtCm = value; }
        }
        /// <summary>
        /// Rows of the year last loaded by Recupera; the non-DBF path of RecupFactor searches only
        /// this table.
        /// </summary>
        private System.Data.DataTable DtCmAño;
        public System.Data.DataTable DtCmAño_ {
            get { return DtCmAño; }
            set { DtCmAño = value; }
        }
        /// <summary>
        /// Grid built by TablaDtg and read back by Graba: rows are value indexes by Cod, columns
        /// are record months.
        /// </summary>
        private System.Data.DataTable DtGrid;
        public System.Data.DataTable DtGrid_ {
            get { return DtGrid; }
            set { DtGrid = value; }
        }
        /// <summary>
        /// Set by RecupDbf; LlenaClaseDbf and the DBF path of RecupFactor read it, so RecupDbf must
        /// have run first.
        /// </summary>
        private System.Data.DataTable DtDbf;
        public System.Data.DataTable DtDbf_ {
            get { return DtDbf; }
            set { DtDbf = value; }
        }
        private string Tabla="Cm";
        /// <summary>
        /// Selects only the read source; GrabaLinea, Graba and Elimina use Tabla whatever this
        /// holds.
        /// </summary>
        private bool DBF=true;
        public bool DBF_ {
            get { return DBF; }
            set { DBF = value; }
        }
        /// <summary>
        /// WHERE clause text built by were; it is an empty string when a new row is inserted.
        /// </summary>
        private string Were;
        /// <summary>
        /// Set by ExisteRegistro or Elimina to the name of a TipoGrabacion member, and passed to
        /// SqlGraba as the statement kind.
        /// </summary>
        private string InsUpd;
        //Constructor
        public ClassCorMon(bool Dbf) { DBF = Dbf; }
        //Metodos

        public void LlenaClase() {
            // Loads only when DBF is true; in the other mode the call does nothing.
            if (DBF) { RecupDbf(); }
        }
        /// <summary>
        /// Each sheet column (Ene..Dic) becomes one record for month 1..12 of the current Ano, and
        /// its rows become the thirteen values; rows are matched by the label in the "Mes" column.
        /// </summary>
        public void TraspasaSii(string Archivo, string Hoja) {
            Subruti Subruti = new Subruti();
            DataTable DtTemporal;
            DtTemporal = Subruti.RecuperaHojaExcel(Archivo, Hoja);
            string[] Meses ={"Ene", "Feb", "Mar", "Abr", "May", "Jun"
                , "Jul", "Ago", "Sep", "Oct", "Nov", "Dic"};
            string[] mes ={"Capital Inicial","Enero", "Febrero", "Marzo", "Abril", "Mayo", "Junio"
            , "Julio", "Agosto", "Septiembre", "Octubre", "Noviembre", "Diciembre"};
            Subruti.LlenaCeroNulo(Meses, 0, ref DtTemporal, true);
            int Indice = 0;
            double Numero = 0;
            double[] val = new double[13 + 1];
            for (int colu = 0; colu < Meses.Length; colu++) {
                Mes = colu + 1;
                // A fresh array per column keeps a label missing from the sheet from carrying the
                // previous column's value into this record.
                val = new double[13 + 1 + 1];
                for (int ro = 0; ro < DtTemporal.Rows.Count; ro++) {
                    // Matching is exact after trimming, so rows with other labels or letter case
                    // are skipped; if a label repeats, the later row wins.
                    Indice = System.Array.IndexOf(mes, DtTemporal.Rows[ro]["Mes"].ToString().Trim());
                    if (Indice >= 0) {
                        double.TryParse(DtTemporal.Rows[ro][Meses[colu]].ToString(), out Numero);
                        // Example: "Capital Inicial" gives Indice 0 and goes to slot 13 (Mes13),
                        // while "Marzo" gives Indice 3 and goes to Mes03; unparsable text becomes
                        // 0.
                        if (Indice == 0) { val[13] = Numero; }
                        else { val[Indice] = Numero; }
                    }
                }
                Mes01 = val[1];
                Mes02 = val[2];
                Mes03 = val[3];
                Mes04 = val[4];
                Mes05 = val[5];
                Mes06 = val[6];
                Mes07 = val[7];
                Mes08 = val[8];
                Mes09 = val[9];
                Mes10 = val[10];
                Mes11 = val[11];
                Mes12 = val[12];
                Mes13 = val[13];
                // Ano is not set here, so the caller must set it before the import, or records
                // land under the previous year.
                GrabaLinea();
            }
        }
        /// <summary>
        /// Copies the thirteen values of the first DtDbf row into the fields, looking each column
        /// up by the name mesp builds.
        /// </summary>
        public void LlenaClaseDbf() {
            Subruti Subruti = new Subruti();
            double[] Comes = new double[13 + 1];
            // An empty table leaves the fields unchanged, and a DtDbf never loaded throws here.
            if (DtDbf.Rows.Count > 0) {
                Comes = new double[13 + 1 + 1];
                for (int Mes = 1; Mes <= 13; Mes++) {
                    double.TryParse(DtDbf.Rows[0]["Mes" + Subruti.mesp(Mes)].ToString(), out Comes[Mes]);
                }
                Mes01 = Comes[1];
                Mes02 = Comes[2];
                Mes03 = Comes[3];
                Mes04 = Comes[4];
                Mes05 = Comes[5];
                Mes06 = Comes[6];
                Mes07 = Comes[7];
                Mes08 = Comes[8];
                Mes09 = Comes[9];
                Mes10 = Comes[10];
                Mes11 = Comes[11];
                Mes12 = Comes[12];
                Mes13 = Comes[13];
            }
        }
        /// <summary>
        /// Builds one triple per column of Ano, Mes and Mes01..Mes13: the field name, the current
        /// value as text, and the type code from CampoTipo.
        /// </summary>
        private string[,] ISqlStr(string Cual) {
            Subruti Subruti = new Subruti();
            string[,] cCampos = {{"Ano",Ano.ToString(),Subruti.CampoTipo(Ano.GetType().ToString())},
				{"Mes",Mes.ToString(),Subruti.CampoTipo(Mes.GetType().ToString())},
				{"Mes01",Mes01.ToString(),Subruti.CampoTipo(Mes01.GetType().ToString())},
				{"Mes02",Mes02.ToString(),Subruti.CampoTipo(Mes02.GetType().ToString())},
				{"Mes03",Mes03.ToString(),Subruti.CampoTipo(Mes03.GetType().ToString())},
				{"Mes04",Mes04.ToString(),Subruti.CampoTipo(Mes04.GetType().ToString())},
				{"Mes05",Mes05.ToString(),Subruti.CampoTipo(Mes05.GetType().ToString())},
				{"Mes06",Mes06.ToString(),Subruti.CampoTipo(Mes06.GetType().ToString())},
				{"Mes07",Mes07.ToString(),Subruti.CampoTipo(Mes07.GetType().ToString())},
				{"Mes08",Mes08.ToString(),Subruti.CampoTipo(Mes08.GetType().ToString())},
				{"Mes09",Mes09.ToString(),Subruti.CampoTipo(Mes09.GetType().ToString())},
				{"Mes10",Mes10.ToString(),Subruti.CampoTipo(Mes10.GetType().ToString())},
				{"Mes11",Mes11.ToString(),Subruti.CampoTipo(Mes11.GetType().ToString())},
				{"Mes12",Mes12.ToString(),Subruti.CampoTipo(Mes12.GetType().ToString())},
				{"Mes13",Mes13.ToString(),Subruti.CampoTipo(Mes13.GetType().ToString())}};
            return cCampos;
        }
        /// <summary>
        /// Writes the current fields as one row, either inserting or updating by year and month,
        /// and returns the result of ClassBaseDatos.Graba.
        /// </summary>
        public bool GrabaLinea() {
            // Must run first because it sets both InsUpd and Were, which SqlGraba reads.
            this.ExisteRegistro();
            Subruti Subruti = new Subruti();
            ClassBaseDatos ClassBaseDatos = new ClassBaseDatos();
            return ClassBaseDatos.Graba
                (Subruti.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
        }
        /// <summary>
        /// Rebuilds twelve month records from the edited DtGrid, transposing it back into the
        /// layout TablaDtg read it from.
        /// </summary>
        public bool Graba() {
            bool Grabado = true;
            ClassBaseDatos ClassBaseDatos = new ClassBaseDatos();
            Subruti Subruti = new Subruti();
            double[,] TodosComes = new double[12 + 1, 13 + 1];
            double[] Reg = new double[13 + 1];
            for (int Mes = 1; Mes <= 12; Mes++) {
                for (int Cod = 1; Cod <= 13; Cod++) {
                    TodosComes[Mes, Cod] = 0;
                }
            }
            for (int Fila = 0; Fila < DtGrid.Rows.Count; Fila++) {
                Reg = new double[13 + 1 + 1];
                double.TryParse(DtGrid.Rows[Fila]["Cod"].ToString(), out Reg[0]);
                // The Kp row (Cod 0) fills slot 13; a Cod that fails to parse also becomes 0, and
                // a Cod below 0 or above 13 throws IndexOutOfRangeException.
                if (Reg[0] == 0) {
                    for (int Mes = 1; Mes <= 12; Mes++) {
                        double.TryParse(DtGrid.Rows[Fila]["Mes" + Subruti.mesp(Mes)].ToString()
                            , out TodosComes[Mes, 13]);
                    }
                }
                else {
                    for (int Mes = 1; Mes <= 12; Mes++) {
                        double.TryParse(DtGrid.Rows[Fila]["Mes" + Subruti.mesp(Mes)].ToString()
                            , out TodosComes[Mes, (int)Reg[0]]);
                    }
                }
            }
            // All twelve month rows are written, including months left at zero, and each is
            // inserted or updated on its own. A failure of any of them is returned as false.
            for (int colu = 1; colu <= 12; colu++) {
                Mes = colu;
                Mes01 = TodosComes[colu, 1];
                Mes02 = TodosComes[colu, 2];
                Mes03 = TodosComes[colu, 3];
                Mes04 = TodosComes[colu, 4];
                Mes05 = TodosComes[colu, 5];
                Mes06 = TodosComes[colu, 6];
                Mes07 = TodosComes[colu, 7];
                Mes08 = TodosComes[colu, 8];
                Mes09 = TodosComes[colu, 9];
                Mes10 = TodosComes[colu, 10];
                Mes11 = TodosComes[colu, 11];
                Mes12 = TodosComes[colu, 12];
                Mes13 = TodosComes[colu, 13];
                // Called again for every month because Mes changes, so each month chooses INSERT
                // or UPDATE on its own.
                this.ExisteRegistro();
                Grabado &= ClassBaseDatos.Graba
                    (Subruti.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
            }

            return Grabado;
        }
        /// <summary>
        /// Counts rows matching Ano and Mes to choose INSERT or UPDATE, and leaves Were ready for
        /// the chosen statement.
        /// </summary>
        private string ExisteRegistro() {
            this.were(false, true);
            ClassBaseDatos ClassBaseDatos = new ClassBaseDatos();
            if (!ClassBaseDatos.
                ExisteRegistro("SELECT COUNT(Ano) FROM " + Tabla + Were))
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                // An insert needs no WHERE clause, so Were is cleared to an empty string.
                this.were(true, true);
            }
            else { InsUpd = TipoGrabacion.UPDATE.ToString(); }
            return InsUpd;
        }
        /// <summary>
        /// Deletes only the row for the current Ano and Mes.
        /// </summary>
        public bool Elimina() {
            InsUpd = TipoGrabacion.DELETE.ToString();
            this.were(false, true);
            ClassBaseDatos ClassBaseDatos = new ClassBaseDatos();
            return ClassBaseDatos.EliminaRegistro(Tabla, Were);
        }
        /// <summary>
        /// Loads the rows for Ano from the active source, keeps them in DtCmAño, and fills Factores
        /// with their values indexed by stored month.
        /// </summary>
        public DataTable Recupera() {
            DataTable Dt = new DataTable();
            if (DBF) { Dt = this.RecupDbf(); }
            else {
                ClassBaseDatos ClassBaseDatos = new ClassBaseDatos();
                // Filters by year only, so all months of Ano are returned.
                this.were(false, false);
                Dt = ClassBaseDatos.TablaConFiltro(Tabla,
                    "Select * from " + Tabla + Were);
            }
            DtCmAño = Dt;
            double[,] Com = new double[12 + 1, 13 + 1];
            for (int Mes = 1; Mes <= 12; Mes++) {
                for (int Cod = 1; Cod <= 13; Cod++) {
                    Com[Mes, Cod] = 0;
                }
            }
            int Fila = 0;
            for (int ro = 0; ro < Dt.Rows.Count; ro++) {
                // The stored month picks the Com row: 0 to 12 are accepted, while 13 or more
                // throws, and non-numeric text throws in Convert.ToInt32. If two rows share a
                // month, the later one overwrites.
                Fila = System.Convert.ToInt32(Dt.Rows[ro]["Mes"].ToString());
                double.TryParse(Dt.Rows[ro]["Mes01"].ToString(), out Com[Fila, 1]);
                double.TryParse(Dt.Rows[ro]["Mes02"].ToString(), out Com[Fila, 2]);
                double.TryParse(Dt.Rows[ro]["Mes03"].ToString(), out Com[Fila, 3]);
                double.TryParse(Dt.Rows[ro]["Mes04"].ToString(), out Com[Fila, 4]);
                double.TryParse(Dt.Rows[ro]["Mes05"].ToString(), out Com[Fila, 5]);
                double.TryParse(Dt.Rows[ro]["Mes06"].ToString(), out Com[Fila, 6]);
                double.TryParse(Dt.Rows[ro]["Mes07"].ToString(), out Com[Fila, 7]);
                double.TryParse(Dt.Rows[ro]["Mes08"].ToString(), out Com[Fila, 8]);
                double.TryParse(Dt.Rows[ro]["Mes09"].ToString(), out Com[Fila, 9]);
                double.TryParse(Dt.Rows[ro]["Mes10"].ToString(), out Com[Fila, 10]);
                double.TryParse(Dt.Rows[ro]["Mes11"].ToString(), out Com[Fila, 11]);
                double.TryParse(Dt.Rows[ro]["Mes12"].ToString(), out Com[Fila, 12]);
                double.TryParse(Dt.Rows[ro]["Mes13"].ToString(), out Com[Fila, 13]);
            }
            Factores=Com;
            return Dt;
        }
        public System.Data.DataTable RecupDbf() {
            Subruti Subruti=new Subruti();
            DataRow Dr;
            // Ano is appended directly into the filter text.
            DataTable Dt = Subruti.Tabla("CORMONET", " WHERE CORANO=" + Ano);
            Subruti.LlenaCeroNulo(new string[] { "CORMES" }, ref Dt,true);
            DataTable NuvBrw = new DataTable();
            NuvBrw.Columns.Add("Ano",typeof(int));
            NuvBrw.Columns.Add("Mes",typeof(int));
            NuvBrw.Columns.Add("Mes01", typeof(double));
            NuvBrw.Columns.Add("Mes02", typeof(double));
            NuvBrw.Columns.Add("Mes03", typeof(double));
            NuvBrw.Columns.Add("Mes04", typeof(double));
            NuvBrw.Columns.Add("Mes05", typeof(double));
            NuvBrw.Columns.Add("Mes06", typeof(double));
            NuvBrw.Columns.Add("Mes07", typeof(double));
            NuvBrw.Columns.Add("Mes08", typeof(double));
            NuvBrw.Columns.Add("Mes09", typeof(double));
            NuvBrw.Columns.Add("Mes10", typeof(double));
            NuvBrw.Columns.Add("Mes11", typeof(double));
            NuvBrw.Columns.Add("Mes12", typeof(double));
            NuvBrw.Columns.Add("Mes13", typeof(double));
            // Source columns are COMES1..COMES13 and target columns are Mes01..Mes13; the inner
            // loop pairs them by the same month number.
            string[] Campos = new string[13];
            for (int Mes = 1; Mes <= 13; Mes++) {
                Campos[Mes-1]="COMES"+Mes.ToString();
            }
            Subruti.LlenaCeroNulo(Campos, 0, ref Dt, true);
            for (int Fila = 0; Fila < Dt.Rows.Count; Fila++) {
                Dr=NuvBrw.NewRow();
                // Values are assigned as strings, and the int and double column types of NuvBrw
                // convert them on assignment.
                Dr["Ano"]=Dt.Rows[Fila]["CORANO"].ToString();
                Dr["Mes"]=Dt.Rows[Fila]["CORMES"].ToString();
                for (int Mes = 1; Mes <= 13; Mes++) {
                    Dr["Mes"+Subruti.mesp(Mes)]=Dt.Rows[Fila]["COMES"+Mes.ToString()].ToString();
                }
                NuvBrw.Rows.Add(Dr);
            }
            DtDbf=NuvBrw;
            return NuvBrw;
        }
        /// <summary>
        /// Returns a 14-slot array in which slots 1..13 hold the values of the record for month
        /// MesB of year Año; slot 0 is never set.
        /// </summary>
        public double[] RecupFactor(string MesB, string Año) {
            Subruti Subruti = new Subruti();
            double[] Factor = new double[13 + 1];
            DataRow[] Dr;
            if (DBF) {
                // Changes the instance's Ano as a side effect, which affects any later write or
                // delete.
                Ano = System.Convert.ToInt32(Año);
                RecupDbf();
                Dr = DtDbf.Select("Mes=" + MesB);
            } else {
                // Needs Recupera to have loaded DtCmAño for the same year first; a year that was
                // not loaded finds no row, and a table never loaded throws.
                Dr = DtCmAño.Select("Ano=" + Año + " and Mes=" + MesB);
            }
            // When no row matches, every slot stays 0.
            if (Dr.Length > 0) {
                for (int Mes = 1; Mes <= 13; Mes++) {
                    double.TryParse(Dr[0]["Mes" + Subruti.mesp(Mes)].ToString(), out Factor[Mes]);
                }
            }
            return Factor;
        }
        /// <summary>
        /// MesBuscado picks slot 1..13 of the record. Each call loads the record again, and reloads
        /// the DBF table in that mode.
        /// </summary>
        public double Factor(string Mes, string Ano,string MesBuscado) {
            double[] Factor = this.RecupFactor(Mes, Ano);
            return Factor[System.Convert.ToInt32(MesBuscado)];
        }
        /// <summary>
        /// Example: a factor of 1.035 gives (1.035 - 1) * 100 = 3.5, subject to floating-point
        /// rounding; a missing record gives a factor of 0 and so -100.
        /// </summary>
        public double Porcentaje(string Mes, string Ano, string MesBuscado) {
            double[] Factor = this.RecupFactor(Mes, Ano);
            return (Factor[System.Convert.ToInt32(MesBuscado)]-1)*100;
        }
        /// <summary>
        /// Same subtraction without scaling, so a factor of 1.035 gives 0.035.
        /// </summary>
        public double FactorDecimal(string Mes, string Ano, string MesBuscado) {
            double[] Factor = this.RecupFactor(Mes, Ano);
            return (Factor[System.Convert.ToInt32(MesBuscado)] - 1);
        }
        /// <summary>
        /// Example: a Valor of 1000 with a factor of 1.035 gives 1035; a missing record gives 0.
        /// </summary>
        public double ValorReajustado(double Valor 
            , string Mes, string Ano,string MesBuscado) {
            return Valor * this.Factor(Mes, Ano, MesBuscado);
        }
        /// <summary>
        /// Limpio takes precedence: true yields an empty clause whatever MesB is; otherwise the
        /// result is " WHERE Ano=N", followed by " and Mes=M" when MesB is true.
        /// </summary>
        private void were(bool Limpio, bool MesB) {
            StringBuilder Wer = new StringBuilder("");
            if (!Limpio) {
                Wer.Append(" WHERE Ano=" + Ano);
                if (MesB) { Wer.Append(" and Mes=" + Mes); }
            }
            Were = Wer.ToString();
        }
        /// <summary>
        /// Transposes the loaded year into an editing grid with one row per value index (Kp, then
        /// months 1..12) and one column per record month.
        /// </summary>
        public DataTable TablaDtg() {
            int Fila = 0;
            Subruti Subruti = new Subruti();
            this.Recupera();
            DataTable Dtg = new DataTable();
            Dtg.Columns.Add("Cod",typeof(int));
            Dtg.Columns.Add("Nom",typeof(string));
            Dtg.Columns.Add("Mes01", typeof(double));
            Dtg.Columns.Add("Mes02", typeof(double));
            Dtg.Columns.Add("Mes03", typeof(double));
            Dtg.Columns.Add("Mes04", typeof(double));
            Dtg.Columns.Add("Mes05", typeof(double));
            Dtg.Columns.Add("Mes06", typeof(double));
            Dtg.Columns.Add("Mes07", typeof(double));
            Dtg.Columns.Add("Mes08", typeof(double));
            Dtg.Columns.Add("Mes09", typeof(double));
            Dtg.Columns.Add("Mes10", typeof(double));
            Dtg.Columns.Add("Mes11", typeof(double));
            Dtg.Columns.Add("Mes12", typeof(double));
            DataRow ro;
            DataRow[] Ro;
            double[] val = new double[13];
            // Pre-creates all 13 rows with zeros so that months with no stored record still show
            // in the grid.
            for (int Index = 0; Index <= 12; Index++) {
                ro = Dtg.NewRow();
                if (Index == 0) { ro["Nom"] = "Kp"; }
                else { ro["Nom"] = Subruti.mespal(Index); }
                ro["Cod"] = Index;
                for (int Mes = 1; Mes <= 12; Mes++) {
                    ro["Mes" + Subruti.mesp(Mes)] = 0;
                }
                Dtg.Rows.Add(ro);
            }
            for (int ro2 = 0; ro2 < DtCmAño.Rows.Count; ro2++) {
                val = new double[13];
                Fila = System.Convert.ToInt32(DtCmAño.Rows[ro2]["Mes"].ToString());
                for (int Mes = 1; Mes <= 13; Mes++) {
                    // Value 13 of each record goes to the Kp row (Cod 0), matching how Graba reads
                    // it back.
                    if (Mes == 13) { Ro = Dtg.Select("Cod=0"); }
                    else { Ro = Dtg.Select("Cod=" + Subruti.mesp(Mes)); }
                    if (Ro.Length > 0) {
                        val[0] = 0;
                        double.TryParse(DtCmAño.Rows[ro2]["Mes" + Subruti.mesp(Mes)].ToString()
                            , out val[0]);
                        // Example: field Mes03 of the month 5 record lands in grid row Cod 3,
                        // column Mes05; the stored month must be one of the twelve grid columns.
                        Ro[0]["Mes" + Subruti.mesp(Fila)] = val[0];
                    }
                }
            }
            // Kept so that Graba can read the user's edits from this same table.
            DtGrid=Dtg;
            return Dtg;
        }
    }
}
