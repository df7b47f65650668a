/*
 * Holds one monthly row of the RESUIVA table, keyed by IVARUT, IVAAÑO and IVAMES, with seventeen
 * long amounts, and builds year-long comparison tables from that data. The private were method
 * writes the shared Were clause from the key, and ExisteRegistro, Elimina, Recupera and
 * RecuperaAño all build on it, so the key fields must be set before any of them. Graba saves
 * through Subruti.SqlGraba as an insert or an update. Recupera loads one month into DtIva and the
 * amount fields, while RecuperaAño loads the whole year into DtIvas. ComparaLibros, DatosAño and
 * CuadraturaIvas each reload the year and set it beside per-month totals from ClassLibroHonorarios
 * or the Ivas table.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace SistemaHonorarios
{
    class ClassResuIva
    {

  
        /// <summary>
        /// IVARUT, IVAMES and IVAAÑO together form the record key; were() writes them into the SQL
        /// as their decimal text.
        /// </summary>
        private int IVARUT;
        private int IVAMES;
        private int IVAAÑO;
        /// <summary>
        /// The seventeen amounts are each saved to and read from the column of the same name.
        /// LlenaClase(true) resets all of them to 0 but leaves the three key fields untouched.
        /// </summary>
        private long IVA142;
        private long IVA537;
        private long IVA538;
        private long IVA089;
        private long IVA077;
        private long IVA048;
        private long IVA049;
        private long IVA151;
        private long IVA155;
        private long IVA062;
        private long IVA543;
        private long IVA091;
        private long IVA092;
        private long IVA093;
        private long IVA795;
        private long IVA094;
        private long IVA504;
        /// <summary>
        /// InsUpd and Were are shared state: were() and ExisteRegistro set them, and Graba,
        /// Elimina, Recupera and RecuperaAño read Were right afterwards.
        /// </summary>
        private string InsUpd;
        private string Were;
        private string Tabla = "RESUIVA";



        private long Ventas=0;
        private long VentasBce=0;

        private long[] ImptoUnico=new long[2];
        private long[] Retenc=new long[2];
        private long[] Ppm=new long[2];

        private long Kp = 0;

        /// <summary>
        /// DtIva holds the month query from Recupera and DtIvas holds the year query from
        /// RecuperaAño. Either can also be replaced through its property, and LlenaClase reads only
        /// DtIva.
        /// </summary>
        DataTable DtIva;
        DataTable DtIvas;



        public int IVARUT_
        {
            get { return IVARUT; }
            set { IVARUT = value; }
        }

        public int IVAMES_
        {
            get { return IVAMES; }
            set { IVAMES = value; }
        }

        public int IVAAÑO_
        {
            get { return IVAAÑO; }
            set { IVAAÑO = value; }
        }

        public long IVA142_
        {
            get { return IVA142; }
            set { IVA142 = value; }
        }

        public long IVA537_
        {
            get { return IVA537; }
            set { IVA537 = value; }
        }

        public long IVA538_
        {
            get { return IVA538; }
            set { IVA538 = value; }
        }

        public long IVA089_
        {
            get { return IVA089; }
            set { IVA089 = value; }
        }
        public long IVA077_
        {
            get { return IVA077; }
            set { IVA077 = value; }
        }

        public long IVA048_
        {
            get { return IVA048; }
            set { IVA048 = value; }
        }

        public long IVA049_
        {
            get { return IVA049; }
            set { IVA049 = value; }
        }

        public long IVA151_
        {
            get { return IVA151; }
            set { IVA151 = value; }
        }

        public long IVA155_
        {
            get { return IVA155; }
            set { IVA155 = value; }
        }

        public long IVA062_
        {
            get { return IVA062; }
            set { IVA062 = value; }
        }

        public long IVA543_
        {
            get { return IVA543; }
            set { IVA543 = value; }
        }

        public long IVA091_
        {
            get { return IVA091; }
            set { IVA091 = value; }
        }

        public long IVA092_
        {
            get { return IVA092; }
            set { IVA092 = value; }
        }

        public long IVA093_
        {
            get { return IVA093; }
            set { IVA093 = value; }
        }

        public long IVA795_
        {
            get { return IVA795; }
            set { IVA795 = value; }
        }

        public long IVA094_
        {
            get { return IVA094; }
            set { IVA094 = value; }
        }

        public long IVA504_
        {
            get { return IVA504; }
            set { IVA504 = value; }
        }

        public DataTable DtIva_
        {
            get { return DtIva; }
            set { DtIva = value; }
        }

        public DataTable DtIvas_
        {
            get { return DtIvas; }
            set { DtIvas = value; }
        }


        /// <summary>
        /// Passes the RESUIVA table name to ClassBaseDatos.ValidaBd on every construction, before
        /// any other member can run.
        /// </summary>
        public ClassResuIva()
        {
            ClassBaseDatos Sql = new ClassBaseDatos();
            Sql.ValidaBd(Tablas.RESUIVA.ToString());
        }

        /// <summary>
        /// Deletes the single month given by IVARUT, IVAAÑO and IVAMES and returns the result of
        /// EliminaRegistro. The WHERE text is rebuilt first, so it always matches the current key
        /// whatever an earlier call left in Were.
        /// </summary>
        public bool Elimina()
        {
            InsUpd = TipoGrabacion.DELETE.ToString();
            were(false,false);
            ClassBaseDatos Sql1 = new ClassBaseDatos();
            return Sql1.EliminaRegistro(Tabla, Were);
        }
        /// <summary>
        /// ExisteRegistro runs first because it sets InsUpd and Were for SqlGraba. For an update
        /// Were keeps the month filter; for an insert it is empty.
        /// </summary>
        public bool Graba()
        {
            ExisteRegistro();
            Subruti Sub = new Subruti();
            ClassBaseDatos Sql1 = new ClassBaseDatos();
            return Sql1.Graba(Sub.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
        }

        /// <summary>
        /// Builds one row per column: the name, the value as text, and the CampoTipo tag for the
        /// CLR type name. That type name is "System.Int32" for the three key fields and
        /// "System.Int64" for the amounts. Only the default branch exists, so Cual has no effect.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {

            string[,] SqlStr = new string[1, 0];

            Subruti Sub1 = new Subruti();

            switch (Cual)
            {


                default:
                    string[,] Matriz = {     {"IVARUT", IVARUT.ToString(),Sub1.CampoTipo(IVARUT.GetType().ToString())},
                                               {"IVAMES", IVAMES.ToString(),Sub1.CampoTipo(IVAMES.GetType().ToString())},
                                               {"IVAAÑO", IVAAÑO.ToString(),Sub1.CampoTipo(IVAAÑO.GetType().ToString())},
                                               {"IVA142", IVA142.ToString(),Sub1.CampoTipo(IVA142.GetType().ToString())},
                                               {"IVA537", IVA537.ToString(),Sub1.CampoTipo(IVA537.GetType().ToString())},
                                               {"IVA538", IVA538.ToString(),Sub1.CampoTipo(IVA538.GetType().ToString())},
                                               {"IVA089", IVA089.ToString(),Sub1.CampoTipo(IVA089.GetType().ToString())},
                                               {"IVA077", IVA077.ToString(),Sub1.CampoTipo(IVA077.GetType().ToString())},
                                               {"IVA048", IVA048.ToString(),Sub1.CampoTipo(IVA048.GetType().ToString())},
                                               {"IVA049", IVA049.ToString(),Sub1.CampoTipo(IVA049.GetType().ToString())},
                                               {"IVA151", IVA151.ToString(),Sub1.CampoTipo(IVA151.GetType().ToString())},
                                               {"IVA155", IVA155.ToString(),Sub1.CampoTipo(IVA155.GetType().ToString())},
                                               {"IVA062", IVA062.ToString(),Sub1.CampoTipo(IVA062.GetType().ToString())},
                                               {"IVA543", IVA543.ToString(),Sub1.CampoTipo(IVA543.GetType().ToString())},
                                               {"IVA091", IVA091.ToString(),Sub1.CampoTipo(IVA091.GetType().ToString())},
                                               {"IVA092", IVA092.ToString(),Sub1.CampoTipo(IVA092.GetType().ToString())},
                                               {"IVA093", IVA093.ToString(),Sub1.CampoTipo(IVA093.GetType().ToString())},
                                               {"IVA795", IVA795.ToString(),Sub1.CampoTipo(IVA795.GetType().ToString())},
                                               {"IVA094", IVA094.ToString(),Sub1.CampoTipo(IVA094.GetType().ToString())},
                                               {"IVA504", IVA504.ToString(),Sub1.CampoTipo(IVA504.GetType().ToString())}
                                               
                                        };

                    SqlStr = Matriz;
                    break;


            }

            return SqlStr;

        }

        private void were(bool Limpio,bool TodoAño)
        {
            System.Text.StringBuilder Wer1 = new System.Text.StringBuilder();
            if (Limpio == true)
            {
                Were = "";
            }
            else
            {
                        Wer1.Append(" WHERE IVARUT=" + IVARUT + " AND IVAAÑO=" + IVAAÑO);
                        if (TodoAño==false)
                        {
                            Wer1.Append(" and IVAMES=" + IVAMES);
                        }
                        else
                        {
                            Wer1.Append(" order by IVAMES");
                        }

                        Were = Wer1.ToString();
            }
        }

        /// <summary>
        /// Checks for the month's row using the month WHERE. On a match InsUpd becomes UPDATE and
        /// Were stays as built; otherwise InsUpd becomes INSERT and Were is cleared. The mode text
        /// is returned, though Graba does not use it.
        /// </summary>
        private string ExisteRegistro()
        {
            were(false,false);
            ClassBaseDatos Recu = new ClassBaseDatos();

            if (Recu.ExisteRegistro("SELECT COUNT(IVARUT) FROM " + Tabla+ Were))
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            return InsUpd;
        }

        /// <summary>
        /// Limpio true zeroes the amounts. Limpio false first zeroes them and then parses row 0 of
        /// DtIva into them, so an empty DtIva leaves every amount at 0 rather than at values from
        /// an earlier load. DtIva must be non-null here. A cell that fails to parse also ends as 0,
        /// since TryParse writes 0 on failure; a DBNull is one case, because ToString turns it into
        /// empty text.
        /// </summary>
        public void LlenaClase(bool Limpio)
        {
            if (Limpio == true)
            {
                IVA142 = 0;
                IVA537 = 0;
                IVA538 = 0;
                IVA089 = 0;
                IVA077 = 0;
                IVA048 = 0;
                IVA049 = 0;
                IVA151 = 0;
                IVA155 = 0;
                IVA062 = 0;
                IVA543 = 0;
                IVA091 = 0;
                IVA092 = 0;
                IVA093 = 0;
                IVA795 = 0;
                IVA094 = 0;
                IVA504 = 0;
            }
            else
            {

                LlenaClase(true);

                DataTable Dt = DtIva;

                if (Dt.Rows.Count > 0)
                {
                    long.TryParse(Dt.Rows[0]["IVA142"].ToString(), out IVA142); 
                    long.TryParse(Dt.Rows[0]["IVA537"].ToString(),out IVA537);
                    long.TryParse(Dt.Rows[0]["IVA538"].ToString(),out IVA538);
                    long.TryParse(Dt.Rows[0]["IVA089"].ToString(),out IVA089);
                    long.TryParse(Dt.Rows[0]["IVA077"].ToString(),out IVA077);
                    long.TryParse(Dt.Rows[0]["IVA048"].ToString(),out IVA048);
                    long.TryParse(Dt.Rows[0]["IVA049"].ToString(),out IVA049);
                    long.TryParse(Dt.Rows[0]["IVA151"].ToString(), out IVA151);
                    long.TryParse(Dt.Rows[0]["IVA155"].ToString(), out IVA155);
                    long.TryParse(Dt.Rows[0]["IVA062"].ToString(), out IVA062);
                    long.TryParse(Dt.Rows[0]["IVA543"].ToString(), out IVA543);
                    long.TryParse(Dt.Rows[0]["IVA091"].ToString(), out IVA091);
                    long.TryParse(Dt.Rows[0]["IVA092"].ToString(), out IVA092);
                    long.TryParse(Dt.Rows[0]["IVA093"].ToString(), out IVA093);
                    long.TryParse(Dt.Rows[0]["IVA795"].ToString(), out IVA795);
                    long.TryParse(Dt.Rows[0]["IVA094"].ToString(),out IVA094);
                    long.TryParse(Dt.Rows[0]["IVA504"].ToString(), out IVA504);

                }
            }
        }

        /// <summary>
        /// Loads the month chosen by the key fields into DtIva, then fills the amount fields from
        /// it.
        /// </summary>
        public void Recupera()
        {
            were(false,false);
            ClassBaseDatos Sql = new ClassBaseDatos();
            DtIva = Sql.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);
            LlenaClase(false);
        }

        /// <summary>
        /// Loads every month of IVARUT and IVAAÑO into DtIvas, ordered by IVAMES. The amount fields
        /// are not touched, and Were is left holding the ORDER BY form.
        /// </summary>
        public void RecuperaAño()
        {
            were(false,true);
            ClassBaseDatos Sql = new ClassBaseDatos();
            DtIvas = Sql.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + Were);
        }



        /// <summary>
        /// Builds one row for each month 1 to 12, plus a totals row. For codes 151 and 155 it
        /// places the year summary (suffix I) beside the book totals from ClassLibroHonorarios (no
        /// suffix) and their difference (suffix D). D151A is the book total for 151 scaled by that
        /// month's factor from CoreccionMonetaria. D048I and D049I carry the summary value only.
        /// </summary>
        public DataTable ComparaLibros(bool Dbf)
        {
            Subruti Subs=new Subruti();
            DataTable DtR = new DataTable();
            DtR.Columns.Add("DMES", typeof(int));
            DtR.Columns.Add("D538I", typeof(long));
            DtR.Columns.Add("D538", typeof(long));
            DtR.Columns.Add("D537I", typeof(long));
            DtR.Columns.Add("D537", typeof(long));
            DtR.Columns.Add("D048I", typeof(long));
            DtR.Columns.Add("D049I", typeof(long));
            DtR.Columns.Add("D048", typeof(long));
            DtR.Columns.Add("D049", typeof(long));
            DtR.Columns.Add("D151I", typeof(long));
            DtR.Columns.Add("D151", typeof(long));
            DtR.Columns.Add("D151D", typeof(long));
            DtR.Columns.Add("D151A", typeof(long));
            DtR.Columns.Add("D155I", typeof(long));
            DtR.Columns.Add("D155", typeof(long));
            DtR.Columns.Add("D155D", typeof(long));
            DtR.Columns.Add("D155A", typeof(long));
            RecuperaAño();

            DataRow DrRw;
            DataRow[] FilaR;
            long[,] Totales;
            long[] ValorIva=new long[8];
            double[] Correccion;
            double[] ValActu=new double[4];



            ClassLibroHonorarios Lih = new ClassLibroHonorarios();
            // The year for the book totals comes from IVAAÑO, so IVAAÑO must be set before this
            // call, just as RecuperaAño needs it.
            Lih.REANO_ = IVAAÑO;
            // Totales and Correccion are indexed by month number 1 to 12, so both need at least 13
            // slots in that dimension.
            Totales = Lih.TotalesPoMes();


            // Correccion is read by month index, like Totales; the year is passed in as text.
            Correccion=Subs.CoreccionMonetaria(IVAAÑO.ToString());

            for (int Mes = 1; Mes <= 12; Mes++)
            {
       
                FilaR= DtIvas.Select("IVAMES=" + Mes);
                DrRw = DtR.NewRow();

                DrRw["DMES"] = Mes;

                // Only the two slots used in the differences are reset each month. A month without
                // a summary row therefore takes 0 as its summary value, and its D151D becomes the
                // negated book total.
                ValorIva[0] = 0;
                ValorIva[1] = 0;

                if (FilaR.Length > 0)
                {

                    long.TryParse(FilaR[0]["IVA151"].ToString(), out ValorIva[0]);
                    long.TryParse(FilaR[0]["IVA155"].ToString(), out ValorIva[1]);
                    long.TryParse(FilaR[0]["IVA048"].ToString(), out ValorIva[2]);
                    long.TryParse(FilaR[0]["IVA049"].ToString(), out ValorIva[3]);
                    // Unlike the TryParse calls above, Convert.ToInt64 throws a FormatException on
                    // text that is not a whole number, including the empty text of a DBNull.
                    DrRw["D048I"] = Convert.ToInt64(FilaR[0]["IVA048"].ToString());
                    DrRw["D151I"] = Convert.ToInt64(FilaR[0]["IVA151"].ToString());

                    DrRw["D155I"] = Convert.ToInt64(FilaR[0]["IVA155"].ToString());

                    DrRw["D049I"] = Convert.ToInt64(FilaR[0]["IVA049"].ToString());
                    DrRw["D048"] = 0;
                 
                }
                    DrRw["D151"] = Totales[1, Mes];
                    // Difference is summary minus book, e.g. 1200 in IVA151 against a book total
                    // of 1000 gives 200.
                    DrRw["D151D"] = ValorIva[0] - Totales[1, Mes];
                    ValActu[0]=Totales[1, Mes]*Correccion[Mes];
                    // The product is a double, and the cast to long drops the fraction toward
                    // zero: a book total of 1003 times a factor of 1.5 gives 1504.5, stored as
                    // 1504.
                    DrRw["D151A"] = (long)ValActu[0];
                    DrRw["D155"] =Totales[2, Mes];
                    DrRw["D155D"] = ValorIva[1] - Totales[2, Mes];
                  

                    DtR.Rows.Add(DrRw);

              


            }
           

            //Totales


            DrRw = DtR.NewRow();
            // DMES 99 sets the totals row apart from months 1 to 12. Compute's sum skips DBNull
            // cells, so months without a summary row add nothing to D151I and D155I.
            DrRw["DMES"] = 99;
            
            DrRw["D151I"] = DtR.Compute("sum(D151I)", "");
            DrRw["D151"] = DtR.Compute("sum(D151)", "").ToString();
            DrRw["D151D"] = DtR.Compute("sum(D151D)", "").ToString();
            DrRw["D151A"] = DtR.Compute("sum(D151A)", "").ToString();
           
            
            
            
            
             DrRw["D155I"] = DtR.Compute("sum(D155I)", "");
            DrRw["D155"] = DtR.Compute("sum(D155)", "").ToString();
            DrRw["D155D"] = DtR.Compute("sum(D155D)", "").ToString();

             DtR.Rows.Add(DrRw);




            return DtR;
        }

        /// <summary>
        /// Returns DtIvas itself, not a copy, so moving IVAMES to the first column also changes the
        /// table DtIvas holds.
        /// </summary>
        public DataTable DatosAño()
        {
            RecuperaAño();
            DataTable DpA = DtIvas;
            DpA.Columns["IVAMES"].SetOrdinal(0);
            return DpA;
        }

        /// <summary>
        /// Returns a copy of both schema and rows, so edits to the result leave DtR unchanged.
        /// </summary>
        public DataTable ResumenAcutalizado(DataTable DtR, bool dbf)
        {
            return DtR.Copy();
        }

        /// <summary>
        /// Each code IVAnnn of the year's summary against column L0nnn of the monthly forms (Ivas) of
        /// IVARUT: DnnnI the summary, Dnnn the form, DnnnD their difference; twelve month rows, a
        /// month missing on either side reads 0, and a totals row (DMES 99). dbf is not used.
        /// </summary>
        public DataTable CuadraturaIvas(bool dbf)
        { 
            string[] Codigos = { "142", "537", "538", "089", "077", "048", "049", "151", "155", "062", "543", "091", "092", "093", "795", "094", "504" };
            DataTable DtV = new DataTable();
            DtV.Columns.Add("DMES", typeof(int));
            foreach (string Cod in Codigos)
            {
                DtV.Columns.Add("D" + Cod + "I", typeof(long));
                DtV.Columns.Add("D" + Cod, typeof(long));
                DtV.Columns.Add("D" + Cod + "D", typeof(long));
            }
            RecuperaAño();
            // Queries the Ivas table through Subruti.Consulta on the
            // ClassParametros.ConexionSisconta connection. IVARUT and IVAAÑO are passed as values
            // for the two ? placeholders rather than written into the text.
            DataTable Dtc = new Subruti().Consulta(new DataTable(), "SELECT * FROM Ivas WHERE IvaEmpresa=? AND IvaAño=?", ClassParametros.ConexionSisconta, IVARUT, IVAAÑO);
            DataRow DrRw;
            long[] Valor;
            for (int Mes = 1; Mes <= 12; Mes++)
            {
                DataRow[] FilaR = DtIvas.Select("IVAMES=" + Mes);
                DataRow[] FilaL = Dtc.Select("IvaMes=" + Mes);
                DrRw = DtV.NewRow();
                DrRw["DMES"] = Mes;
                foreach (string Cod in Codigos)
                {
                    // A fresh two-slot array for each code keeps one code's values from carrying
                    // into the next, so a side with no row counts as 0. E.g. IVA151 of 500 against
                    // L0151 of 450 gives D151D of 50.
                    Valor = new long[2];
                    if (FilaR.Length > 0) { long.TryParse(FilaR[0]["IVA" + Cod].ToString(), out Valor[0]); }
                    if (FilaL.Length > 0) { long.TryParse(FilaL[0]["L0" + Cod].ToString(), out Valor[1]); }
                    DrRw["D" + Cod + "I"] = Valor[0];
                    DrRw["D" + Cod] = Valor[1];
                    DrRw["D" + Cod + "D"] = Valor[0] - Valor[1];
                }
                DtV.Rows.Add(DrRw);
            }
            //Totales
            DrRw = DtV.NewRow();
            DrRw["DMES"] = 99;
            // Starts at column 1 to skip DMES. Every other column is an amount, three per code, in
            // the order Codigos set them.
            for (int c = 1; c < DtV.Columns.Count; c++)
            {
                DrRw[c] = DtV.Compute("sum(" + DtV.Columns[c].ColumnName + ")", "");
            }
            DtV.Rows.Add(DrRw);
            return DtV;
        }


        public void CargaDesdeF22(bool DesdeOfired)
        { }
    }
}
