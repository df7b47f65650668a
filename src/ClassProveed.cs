/*
 * Keeps one row of the PROVEED table in memory, keyed by the integer MAEPRUT, with eleven text
 * columns held in matching fields behind paired properties. Saving goes through Graba, which first
 * runs ExisteRegistro to choose UPDATE or INSERT and to set the WHERE text. It then hands the
 * column matrix from ISqlStr to Subruti.SqlGraba and ClassBaseDatos.Graba. Loading goes through
 * RecuperaDatos, which queries by the current MAEPRUT into DtProve and copies the first row into
 * the fields. RecuperaTodos returns every row and leaves the fields alone. MAEPRUT has to be set
 * before any save or load.
 */
using System.Data;

namespace SistemaHonorarios
{
    class ClassProveed
    {
        /// <summary>
        /// Key of the record. The existence check, the UPDATE filter and the load query all filter
        /// on it, writing it into the SQL as its decimal text.
        /// </summary>
        private int MAEPRUT = 0;
        /// <summary>
        /// The text fields start as empty strings because ISqlStr calls ToString on each one. A
        /// null assigned through a property would make that call throw.
        /// </summary>
        private string MAEPDIV = "";
        private string MAEPAPE = "";
        private string MAEPAPM = "";
        private string MAEPRAS = "";
        private string MAEPDIR = "";
        private string MAEPNUM = "";
        private string MAEPOFI = "";
        private string MAEPCOM = "";
        private string MAEPCIU = "";
        private string MAEPFON = "";
        private string MAEPTEX = "";

        /// <summary>
        /// Result of the last RecuperaDatos query. It is null until that method runs, and
        /// LlenaClase reads it.
        /// </summary>
        private DataTable DtProve;

        /// <summary>
        /// Were and InsUpd are set by ExisteRegistro and read by Graba within the same call. Were
        /// holds the full " WHERE ..." text for an update and is empty for an insert.
        /// </summary>
        private string Were;
        private string InsUpd;
        /// <summary>
        /// Table name used in every query here and in the save.
        /// </summary>
        private string Tabla = "PROVEED";

        public int MAEPRUT_
        {
            get { return MAEPRUT; }
            set { MAEPRUT = value; }
        }

        public string MAEPDIV_
        {
            get { return MAEPDIV; }
            set { MAEPDIV = value; }
        }

        public string MAEPAPE_
        {
            get { return MAEPAPE; }
            set { MAEPAPE = value; }
        }

        public string MAEPAPM_
        {
            get { return MAEPAPM; }
            set { MAEPAPM = value; }
        }

        public string MAEPRAS_
        {
            get { return MAEPRAS; }
            set { MAEPRAS = value; }
        }


        public string MAEPDIR_
        {
            get { return MAEPDIR; }
            set { MAEPDIR = value; }
        }

        public string MAEPNUM_
        {
            get { return MAEPNUM; }
            set { MAEPNUM = value; }
        }

        public string MAEPOFI_
        {
            get { return MAEPOFI; }
            set { MAEPOFI = value; }
        }

        public string MAEPCOM_
        {
            get { return MAEPCOM; }
            set { MAEPCOM = value; }
        }
        public string MAEPCIU_
        {
            get { return MAEPCIU; }
            set { MAEPCIU = value; }
        }

        public string MAEPFON_
        {
            get { return MAEPFON; }
            set { MAEPFON = value; }
        }

        public string MAEPTEX_
        {
            get { return MAEPTEX; }
            set { MAEPTEX = value; }
        }



        /// <summary>
        /// Builds the save matrix with one row per column: the column name, the value as text, and
        /// the tag CampoTipo returns for the CLR type name. That type name is "System.Int32" for
        /// MAEPRUT and "System.String" for the rest. The switch has only a default branch, so Cual
        /// does not change the result and the initial empty array is always replaced.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {

            string[,] SqlStr = new string[1, 0];

            Subruti Sub1 = new Subruti();

            switch (Cual)
            {


                default:
                    string[,] Matriz = {     {"MAEPRUT", MAEPRUT.ToString(),Sub1.CampoTipo(MAEPRUT.GetType().ToString())},
                                               {"MAEPDIV", MAEPDIV.ToString(),Sub1.CampoTipo(MAEPDIV.GetType().ToString())},
                                               {"MAEPAPE", MAEPAPE.ToString(),Sub1.CampoTipo(MAEPAPE.GetType().ToString())},
                                               {"MAEPAPM", MAEPAPM.ToString(),Sub1.CampoTipo(MAEPAPM.GetType().ToString())},
                                               {"MAEPRAS", MAEPRAS.ToString(),Sub1.CampoTipo(MAEPRAS.GetType().ToString())},
                                               {"MAEPDIR", MAEPDIR.ToString(),Sub1.CampoTipo(MAEPDIR.GetType().ToString())},
                                               {"MAEPNUM", MAEPNUM.ToString(),Sub1.CampoTipo(MAEPNUM.GetType().ToString())},
                                               {"MAEPOFI", MAEPOFI.ToString(),Sub1.CampoTipo(MAEPOFI.GetType().ToString())},
                                               {"MAEPCOM", MAEPCOM.ToString(),Sub1.CampoTipo(MAEPCOM.GetType().ToString())},
                                               {"MAEPCIU", MAEPCIU.ToString(),Sub1.CampoTipo(MAEPCIU.GetType().ToString())},
                                               {"MAEPFON", MAEPFON.ToString(),Sub1.CampoTipo(MAEPFON.GetType().ToString())},
                                               {"MAEPTEX", MAEPTEX.ToString(),Sub1.CampoTipo(MAEPTEX.GetType().ToString())}
                                               
                                        };

                    SqlStr = Matriz;
                    break;


            }

            return SqlStr;

        }
        /// <summary>
        /// Returns the result of ClassBaseDatos.Graba. ExisteRegistro must run before ISqlStr and
        /// SqlGraba, since it is what sets InsUpd and Were; without it the first save on an
        /// instance would pass null for both.
        /// </summary>
        public bool Graba()
        {
            Subruti Sub = new Subruti();
            ExisteRegistro();
            ClassBaseDatos Sql1 = new ClassBaseDatos();
            return Sql1.Graba(Sub.SqlGraba(Tabla, ISqlStr(Tabla), InsUpd, Were, true));
        }

        /// <summary>
        /// Counts rows with the current key. On a match the save becomes UPDATE restricted to that
        /// key, e.g. MAEPRUT 123 gives " WHERE MAEPRUT=123". Otherwise it becomes INSERT with an
        /// empty Were. The mode text is also returned, though Graba does not use it.
        /// </summary>
        private string ExisteRegistro()
        {

            ClassBaseDatos Recu = new ClassBaseDatos();

            if (Recu.ExisteRegistro("SELECT COUNT(MAEPRUT) FROM " + Tabla + " WHERE MAEPRUT=" + MAEPRUT.ToString()))
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Were = " WHERE MAEPRUT=" + MAEPRUT.ToString();
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = "";
            }
            return InsUpd;
        }

        /// <summary>
        /// Copies the first row of DtProve into the fields. On an empty result the fields keep
        /// whatever they held before, so a lookup that misses does not clear a record loaded
        /// earlier. MAEPRUT is not read back here, as it is the key. Needs DtProve to be set, which
        /// RecuperaDatos does.
        /// </summary>
        public void LlenaClase()
        {

            if (DtProve.Rows.Count > 0)
            {
                MAEPDIV = DtProve.Rows[0]["MAEPDIV"].ToString();
                MAEPAPE = DtProve.Rows[0]["MAEPAPE"].ToString();
                MAEPAPM = DtProve.Rows[0]["MAEPAPM"].ToString();
                MAEPRAS = DtProve.Rows[0]["MAEPRAS"].ToString();
                MAEPDIR = DtProve.Rows[0]["MAEPDIR"].ToString();
                MAEPNUM = DtProve.Rows[0]["MAEPNUM"].ToString();
                MAEPOFI = DtProve.Rows[0]["MAEPOFI"].ToString();
                MAEPCOM = DtProve.Rows[0]["MAEPCOM"].ToString();
                MAEPCIU = DtProve.Rows[0]["MAEPCIU"].ToString();
                MAEPFON = DtProve.Rows[0]["MAEPFON"].ToString();
                MAEPTEX = DtProve.Rows[0]["MAEPTEX"].ToString();
           
            }
        }

        /// <summary>
        /// Set MAEPRUT_ first: the query filters on the current key, and LlenaClase then fills the
        /// other fields from the first row returned.
        /// </summary>
        public void RecuperaDatos()
        {
            ClassBaseDatos Sql = new ClassBaseDatos();
            DtProve = Sql.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + " WHERE MAEPRUT=" + MAEPRUT.ToString());
            LlenaClase();
        }
        /// <summary>
        /// Returns every PROVEED row ordered by MAEPRUT as a separate table; neither DtProve nor
        /// the fields change.
        /// </summary>
        public DataTable RecuperaTodos()
        {
            ClassBaseDatos Sql = new ClassBaseDatos();
            return Sql.TablaConFiltro(Tabla, "SELECT * FROM " + Tabla + " order by  MAEPRUT");
        }

    }








}
