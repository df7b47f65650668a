using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace SistemaHonorarios
{
  public partial class ClassBaseDatos
  {
    /// <summary>
    /// Devuelve un string con los campos de la tabla para la creación de la tabla
    /// recibe como parámetros:
    /// 1.- tabla: el nombre de la tabla
    /// 2.- SqlSrrver: si es verdadero carga los campos para sqlserver
    /// 3.- Modifica: si es verdadero, revisa que la tabla no le falten campos,
    ///     y devuelve un string con los campos que faltan
    /// </summary>
    /// <returns></returns>
    public string DevuelveStringTabla(string Tabla, bool SqlServer, bool Modifica)
    {
      // Result by case. Create: "CREATE TABLE T(A INT NOT NULL DEFAULT (0) ,B DATE)". Alter:
      // "ALTER TABLE T ADD C DATE". Alter with nothing missing: an empty string, because no prefix
      // is written and CamposDeTablas returns zero rows.
      StringBuilder Cadena = new StringBuilder();
      string[,] Campos = new string[1, 0];
      if (Modifica == false)
      {
        Cadena.Append("CREATE TABLE " + Tabla + "(");
      }
      else
      {
        //al verbo alter le faltan campos
        if (SiFaltanCampos(Tabla) == true)
        {
          // ADD is followed by a comma-separated list with no parentheses. Only the create form
          // gets the closing parenthesis at the end.
          Cadena.Append("ALTER TABLE " + Tabla + " ADD ");
        }
      }
        
      // Each row holds the name in column 0 and the translated type in column 1. A row with an
      // empty type still produces "Name " in the statement.
      Campos = CamposDeTablas(Tabla, SqlServer, Modifica);
      for (int fila = 0; fila < Campos.GetLength(0); fila++)
      {
        Cadena.Append(Campos[fila, 0] + " " + Campos[fila, 1]);
        //si es al último, cierra el paréntesis del string
        if (fila + 1 == Campos.GetLength(0))
        {
          if (Modifica == false)
          {
            Cadena.Append(")");
          }
        }
        else
        {
          //sino separa con coma
          Cadena.Append(",");
        }
      }
      return Cadena.ToString();
    }

    /// <summary>
    /// Joins the fields with " + " into one expression and adds a LIKE test. For Campos {"A","B"}
    /// and Filtro "O'Hara" the result is "A + B LIKE '%O''Hara%'".
    /// </summary>
    public string FiltroLike(string[] Campos, string Tipo, string Filtro)
    {
      StringBuilder Cadena = new StringBuilder();
      // Each single quote is doubled so the filter cannot close the quoted literal early. A null
      // filter becomes "", giving LIKE '%%'.
      string FiltroSeguro = (Filtro ?? "").Replace("'", "''");
      for (int i = 0; i < Campos.Length; i++)
      {
        if (i > 0)
        { 
          Cadena.Append(" + ");
        }
        Cadena.Append(Campos[i]);
      }
      // Only Access adds the LIKE part. Any other database, or a Tipo other than Caracter or
      // Numero, returns just the joined field expression.
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "Access":
          if (Tipo == TiposCampos.Caracter.ToString())
          {
            Cadena.Append(" LIKE '%");
            Cadena.Append(FiltroSeguro + "%'");
          }
          else if (Tipo == TiposCampos.Numero.ToString())
          {
            Cadena.Append(" LIKE '%");
            Cadena.Append(FiltroSeguro + "%'");
          }
          break;
      }
      return Cadena.ToString();
    }
    /// <summary>
    /// Revisa si los campos de la tabla concuerdan con los que debieran ser
    /// y devuelve true si faltan campos, en este caso se deben modificar
    /// con el verbo alter.
    /// </summary>
    /// <param name="Tabla"></param>
    /// <returns></returns>
    public bool SiFaltanCampos(string Tabla)
    {
      // Returns true as soon as the first expected field is missing from the live table.
      bool SiFaltanCampos = false;
      string[,] Campos = new string[1,0];
      DataTable Dt = new DataTable();

      Campos = this.Campos(Tabla); //campos de la tabla a crear
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "Access":
          OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
          // TOP 1 keeps the read small. Fill still loads the column schema when the table has no
          // rows.
          OleDbDataAdapter Da = new OleDbDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cnn);
          Da.Fill(Dt);
          break;
        case "SqlServer":
          SqlConnection Cnns = new SqlConnection(ClassParametros.ConexionSqlServer);
          SqlDataAdapter Das = new SqlDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cnns);
          Das.Fill(Dt);
          break;
      }
      // If BaseDatosDefecto is neither Access nor SqlServer, Dt has no columns, so every expected
      // field counts as missing.
      DataColumnCollection Columnas = Dt.Columns;
      //debieran ser iguales con la tabla de la base de datos
      //en caso contrario te faltan campos..
      for (int i = 0; i < Campos.GetLength(0); i++)
      {
        // DataColumnCollection.Contains ignores case, so a column differing only in case counts as
        // present.
        if (!Columnas.Contains(Campos[i, 0]))
        {
          SiFaltanCampos = true;
          break;
        }
      }
      return SiFaltanCampos;
    }
    /// <summary>
    /// Devuelve el tipo de dato de los campos para que los interprete la base de datos
    /// </summary>
    /// <param name="Tabla"></param>
    /// <param name="SqlServer"></param>
    /// <returns></returns>
    public string[,] CamposDeTablas(string Tabla, bool SqlServer, bool Modifica)
    {
      // Rows are laid out as [i,0] name, [i,1] type token, [i,2] length, [i,3] nullability flag.
      // Only columns 0 and 1 of the returned array are filled.
      string[,] Campos2 = new string[1, 0];
      string[,] Campos = this.Campos(Tabla);
      int Contar = 0;
      DataTable Dt = new DataTable();

      if (Modifica == true)
      {
        //si debe modificar la tabla, carga la estructura de la misma para ver cuales campos faltan
        switch (ClassParametros.BaseDatosDefecto)
        {
          case "Access":
            OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
            OleDbDataAdapter Da = new OleDbDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cnn);
            Da.Fill(Dt);
            break;
          case "SqlServer":
            SqlConnection Cnns = new SqlConnection(ClassParametros.ConexionSqlServer);
            SqlDataAdapter Das = new SqlDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cnns);
            Das.Fill(Dt);
            break;
        }
        DataColumnCollection Columnas = Dt.Columns;
        // First pass counts the missing fields so the result can be sized exactly. The second pass
        // fills it. Both passes must use the same test or the indexes will not line up.
        for (int i = 0; i < Campos.GetLength(0); i++)
        {
          if (Columnas.Contains(Campos[i, 0]) == false)
          {
            Contar++;
          }
        }
        // With nothing missing this is a 0x4 array, and the caller's loop does nothing.
        Campos2 = new string[Contar, 4];
        Contar = 0;
        //asigna los campos que faltan a un array de carga
        for (int i = 0; i < Campos.GetLength(0); i++)
        {
          if(Columnas.Contains(Campos[i, 0]) == false)
          {
            Campos2[Contar, 0] = Campos[i, 0];
            // The SQL dialect is chosen inside TipoDato from ClassParametros.BaseDatosDefecto.
            Campos2[Contar, 1] = TipoDato(ref Campos, i);
            Contar++;
          }
        }
      }
      else
      {
        //si no debe modificar, carga el array con todos los campos de la tabla
        Campos2 = new string[Campos.GetLength(0), 4];
        for (int i = 0; i < Campos.GetLength(0); i++)
        {
          Campos2[i, 0] = Campos[i, 0];
          Campos2[i, 1] = TipoDato(ref Campos, i);
        }
      }
      
      return Campos2;
    }
    /// <summary>
    /// recibe un array con los campos de la tabla y el número de registro
    /// y devuelve el "traductor" del tipo de datos
    /// </summary>
    /// <param name="Campos"></param>
    /// <param name="Registro"></param>
    /// <returns></returns>
    private string TipoDato(ref string[,] Campos, int Registro)
    {
      // Any value other than SqlServer gets the Access type names.
      bool SqlServer = true;
      if (ClassParametros.BaseDatosDefecto != TipoBd.SqlServer.ToString())
      {
        SqlServer = false;
      }
      StringBuilder Cadena = new StringBuilder();
      // An unknown type token matches no case and returns an empty string.
      switch (Campos[Registro, 1])
      {
        case "ENTERO":
          if (SqlServer)
          {
            Cadena.Append("INT");
            // Only the exact flag "NO" adds NOT NULL. The Access branches ignore the flag
            // entirely.
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
            Cadena.Append(" DEFAULT (0) ");
          }
          else
          {
            Cadena.Append("DOUBLE DEFAULT 0");
          }
          break;
        case "NUMEROLARGO":
          if (SqlServer)
          {
            Cadena.Append("BIGINT");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
            Cadena.Append(" DEFAULT (0) ");
          }
          else
          {
            Cadena.Append("DECIMAL DEFAULT 0");
          }
          break;
        case "FECHA":
          if (SqlServer)
          {
            Cadena.Append("DATETIME");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
          }
          else
          {
            Cadena.Append("DATE");
          }
          break;
        case "CARACTER":
          if (SqlServer)
          {
            // Length comes from column 2. With length "30" and flag "NO" the result is
            // "VARCHAR(30) NOT NULL DEFAULT ''".
            Cadena.Append("VARCHAR("+Campos[Registro, 2]+")");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
            Cadena.Append(" DEFAULT '' ");
          }
          else
          {
            Cadena.Append("CHAR(" + Campos[Registro, 2] + ")");
          }
          break;
        case "CARACTERLARGO":
          if (SqlServer)
          {
            Cadena.Append("VARCHAR(MAX) ");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
          }
          else
          {
            Cadena.Append("LONGCHAR ");
          }
          break;
        case "DECIMAL":
          if (SqlServer)
          {
            Cadena.Append("FLOAT ");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
            Cadena.Append(" DEFAULT (0) " );
          }
          else
          {
            Cadena.Append(" DOUBLE DEFAULT 0");
          }
          break;
        case "BOOL":
          if (SqlServer)
          {
            Cadena.Append("BIT ");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
          }
          else
          {
            Cadena.Append(" YesNo ");
          }
          break;
        case "FOTO":
          if (SqlServer)
          {
            Cadena.Append("VARBINARY(MAX) ");
            if (Campos[Registro, 3] == "NO")
            {
              Cadena.Append(" NOT NULL");
            }
          }
          else
          {
            Cadena.Append(" OLEOBJECT ");
          }
          break;
      }
      return Cadena.ToString();
    }

    /// <summary>
    /// Devuelve verdadero o falso si la tabla que busca existe en la base de datos
    /// se usa principalmente para ver si hay que crear la tabla o no
    /// </summary>
    /// <param name="Tabla"></param>
    /// <param name="SqlServer"></param>
    /// <returns></returns>
    public bool SiExisteTabla(string Tabla, bool SqlServer)
    {
      bool Existe = false;
      // With SqlServer false this always returns false.
      if (SqlServer == true)
      {
        SqlConnection Cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
        Cnn.Open();
        DataTable SqlDt = Cnn.GetSchema("TABLES");
        Cnn.Close();
        for (int i = 0; i < SqlDt.Rows.Count; i++)
        {
          //en este caso el indicador de nombre de la tabla es "TABLE_NAME"
          if (SqlDt.Rows[i]["TABLE_NAME"].ToString() == Tabla)
          {
            Existe = true;
            break;
          }
        }
      }
      return Existe;
    }
    /// <summary>
    /// Devuelve verdadero f falso si la tabla existe en el datatable de las tablas de la base de datos
    /// </summary>
    /// <param name="Tabla"></param>
    /// <param name="Dt"></param>
    /// <returns></returns>
    public bool SiExisteTabla(string Tabla, DataTable Dt)
    {
      bool Existe = false;
      for (int i = 0; i < Dt.Rows.Count; i++)
      {
        //en este caso el indicador de nombre de la tabla es "TABLE_NAME"
        if (Dt.Rows[i]["TABLE_NAME"].ToString() == Tabla)
        {
          Existe = true;
          break;
        }
      }
      return Existe;
    }
    /// <summary>
    /// The database is picked from ClassParametros.BaseDatosDefecto. Any other value returns an
    /// empty table.
    /// </summary>
    public DataTable TablasBaseDatos(bool SqlServer)
    {
      DataTable Dt = new DataTable();
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlConnection SqlCnn = new SqlConnection(ClassParametros.ConexionSqlServer);
          SqlCnn.Open();
          Dt = SqlCnn.GetSchema("TABLES");
          SqlCnn.Close();
          break;
        case "Access":
          OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionSisconta);
          Cnn.Open();
          // Restrictions are catalog, schema, table name and table type in that order. "TABLE"
          // keeps only user tables.
          Dt = Cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,
              new object[] { null, null, null, "TABLE" });
          Cnn.Close();
          break;
      }
      return Dt;
    }
    //Abre una tabla completa, con filtro opcional
    public DataTable TablaTodaWere(string Tablap, string Werep)
    {
      DataTable Dt = new DataTable();
      StringBuilder Sql = new StringBuilder("SELECT * FROM " + Tablap);
      if (Werep.Trim().Length > 0)
      {
        Sql.Append(Werep);
      }
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlDataAdapter SqlDa = new SqlDataAdapter(Sql.ToString(), ClassParametros.ConexionSqlServer);
          SqlDa.Fill(Dt);
          break;
        case "Access":
          OleDbDataAdapter OleDa = new OleDbDataAdapter(Sql.ToString(), ClassParametros.ConexionDefecto);
          OleDa.Fill(Dt);
          break;
      }
      return Dt;
    }
    //devuelve el numero de registros
    public int TablaRegistros(string Tablap, string Werep, string Campo)
    {
      int Cuantos = 0;
      StringBuilder Sql = new StringBuilder("SELECT COUNT(" + Campo + ") FROM " + Tablap);
      if (Werep.Trim().Length > 0)
      {
        Sql.Append(Werep);
      }
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlConnection SqlCnn = new SqlConnection(ClassParametros.ConexionSqlServer);
          SqlCommand SqlCmd = new SqlCommand(Sql.ToString(), SqlCnn);
          SqlCnn.Open();
          // ExecuteScalar returns the first column of the first row, and Convert turns it into an
          // int.
          try
          {
            Cuantos = Convert.ToInt32(SqlCmd.ExecuteScalar());
          }
          finally
          {
            SqlCnn.Close();
          }
          break;
        case "Access":
          OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
          OleDbCommand Cmd = new OleDbCommand(Sql.ToString(), Cnn);
          Cnn.Open();
          try
          {
            Cuantos = Convert.ToInt32(Cmd.ExecuteScalar());
          }
          finally
          {
            Cnn.Close();
          }
          break;
      }
      return Cuantos;
    }
    //Abre una tabla con filtros.
    public DataTable TablaConFiltro(string Tabla, bool SqlServer, string Sql)
    {
      DataTable Dt = new DataTable();
      // With SqlServer false, nothing is queried and an empty table is returned.
      if (SqlServer == true)
      {
        SqlDataAdapter DaSql = new SqlDataAdapter(Sql, ClassParametros.ConexionSqlServer);
        DaSql.Fill(Dt);
      }
      return Dt;
    }
    /// <summary>
    /// Sobrecarga, se puede abrir un datatable ya creado con filtros bd
    /// </summary>
    /// <param name="Tabla"></param>
    /// <param name="Sql"></param>
    /// <param name="Dt"></param>
    public void TablaConFiltro(string Tabla, string Sql, ref DataTable Dt)
    {
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlDataAdapter SqlDa = new SqlDataAdapter(Sql, ClassParametros.ConexionSqlServer);
          SqlDa.Fill(Dt);
          break;
        case "Access":
          OleDbDataAdapter OleDa = new OleDbDataAdapter(Sql, ClassParametros.ConexionSisconta);
          OleDa.Fill(Dt);
          break;
      }
    }
    /// <summary>
    /// Sobrecarga, se puede abrir un datatable sin crear un datatable
    /// </summary>
    /// <param name="Tabla"></param>
    /// <param name="Sql"></param>
    /// <returns></returns>
    public DataTable TablaConFiltro(string Tabla, string Sql)
    {
      DataTable Dt = new DataTable();
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlDataAdapter SqlDa = new SqlDataAdapter(Sql, ClassParametros.ConexionSqlServer);
          SqlDa.Fill(Dt);
          break;
        case "Access":
          OleDbDataAdapter OleDa = new OleDbDataAdapter(Sql, ClassParametros.ConexionSisconta);
          OleDa.Fill(Dt);
          break;
      }
      return Dt;
    }
    /// <summary>
    /// Sobrecarga
    /// </summary>
    /// <param name="SQL"></param>
    /// <param name="Were"></param>
    public DataTable TablaConFiltro(StringBuilder SQL, string Were)
    {
      DataTable Dt = new DataTable();
      // A single space is placed between the two parts. Were may be empty, which leaves a trailing
      // space.
      string Cadena = SQL.ToString() + " " + Were; //arma la orden a mano
      switch (ClassParametros.BaseDatosDefecto)
      {
        case "SqlServer":
          SqlDataAdapter SqlDa = new SqlDataAdapter(Cadena, ClassParametros.ConexionSqlServer);
          SqlDa.Fill(Dt);
          break;
        case "Access":
          OleDbDataAdapter Da = new OleDbDataAdapter(Cadena, ClassParametros.ConexionSisconta);
          Da.Fill(Dt);
          break;
      }
      return Dt;
    }
    /// <summary>
    /// Carga un combo que se recibe segun la tabla.
    /// </summary>
    /// <param name="Cbo"></param>
    /// <param name="Tabla"></param>
    public void LlenaCombo(ref ComboBox Cbo, string Tabla, string Mes, string Ano)
    {
      string filtro = "";
      if (Tabla == Tablas.Afp.ToString())
      {
        // Mes and Ano must be digit strings. Anything else throws FormatException before any query
        // runs. Only the reparsed numbers reach the filter text.
        int MesNum = int.Parse(Mes, CultureInfo.InvariantCulture);
        int AnoNum = int.Parse(Ano, CultureInfo.InvariantCulture);
        filtro = " WHERE AfMes=" + MesNum.ToString(CultureInfo.InvariantCulture) +
          " AND AfAño=" + AnoNum.ToString(CultureInfo.InvariantCulture);
      }

      DataTable Dt = TablaCombo(Tabla, filtro);
      // The bound table must expose columns named DES and COD, or the member settings fail to
      // bind.
      Cbo.DataSource = Dt;
      Cbo.DisplayMember = "DES";
      Cbo.ValueMember = "COD";
    }
    /// <summary>
    /// Sobrecarga
    /// </summary>
    /// <param name="Cmbo"></param>
    /// <param name="Dt"></param>
    public void LlenaCombo(ref ComboBox Cmbo, DataTable Dt)
    {
      Cmbo.DataSource = Dt;
      // This overload expects columns named Des and Cod.
      Cmbo.DisplayMember = "Des";
      Cmbo.ValueMember = "Cod";
    }
    /// <summary>
    /// recibe como parámetro la tabla de la entidad, y segun ese parámetro
    /// devuelve un array de dos registros:
    /// 1.- el primer registro es el nombre del campo código de la tabla
    /// 2.- el segundo es el campo nombre para la tabla
    /// </summary>
    /// <param name="Tabla"></param>
    /// <returns></returns>
    public string[] DatosCbo(string Tabla)
    {
      string[] CamposCombo = { "", ""};
      //tablas virtuales
      var TbVirCods = Enum.GetNames(typeof(TbVir));
 
      // Usuarios uses NombreCorto as both the code field and the display field.
      string[,] Combos =
      {
        { Tablas.CentroCosto.ToString(),"CcCodigo","CcNombre" },
        { Tablas.Afp.ToString(),"AfCodigo","AfNombre" },
        { Tablas.Bancos.ToString(),"BcCodigo","BcNombre" },
        { Tablas.Cargos.ToString(),"CarCodigo","CarDescripcion" },
        { Tablas.Ciudad.ToString(),"Ciudad","Nombre" },
        { Tablas.Comuna.ToString(),"Comuna","Nombre" },
        { Tablas.Isapre.ToString(),"IsCodigo","IsNombre" },
        { Tablas.Ccaf.ToString(),"CfCodigo","CfNombre"},
        { Tablas.Mutual.ToString(),"MtCodigo","MtNombre"},
        { Tablas.HaberesyDesc.ToString(),"HdCodigo","HdDescripcion"},
        { Tablas.OcProductos.ToString(),"OcPCodigo","OcPDescrip"},
        { Tablas.CondPago.ToString(),"CpCodigo","CpNombre"},
        { Tablas.HorarioTabla.ToString(),"HCodigo","HDescripcion"},
        { Tablas.FechaPago.ToString(),"FecPagoCodigo","FecPagoNombre"},
        { Tablas.PlcueIfrs.ToString(),"PCTCODI","PCTNOMB"},
        { Tablas.Usuarios.ToString(),"NombreCorto","NombreCorto"},
        { Tablas.AfijoParam.ToString(),"AfTipo","AfDescrip"},
      };
      
      // TbVir names come first and all map to COD/DES, followed by the 17 real tables.
      string[,] Combos2 = new string[Combos.GetLength(0) + TbVirCods.Length, 3];
      for (int i = 0; i < TbVirCods.Length; i++)
      {
        Combos2[i, 0] = TbVirCods[i];
        Combos2[i, 1] = "COD";
        Combos2[i, 2] = "DES";
      }
      for (int i = 0; i < Combos.GetLength(0); i++)
      {
        Combos2[i + TbVirCods.Length, 0] = Combos[i, 0];
        Combos2[i + TbVirCods.Length, 1] = Combos[i, 1];
        Combos2[i + TbVirCods.Length, 2] = Combos[i, 2];
      }
      //busca el nombre de la tabla recibido en el array y da vuelve el campo código y campo des
      //que corresponden a la tabla.
      int Registro = 0;
      bool Ok = false;
      // The first match wins. A TbVir name equal to a Tablas name gets COD/DES.
      for (int i = 0; i < Combos2.GetLength(0); i++)
      {
        if (Combos2[i, 0] == Tabla)
        {
          Registro = i;
          Ok = true;
          break;
        }
      }
      if (Ok)
      {
        CamposCombo[0] = Combos2[Registro, 1];
        CamposCombo[1] = Combos2[Registro, 2];
      }
      return CamposCombo;
    }
    /// <summary>
    /// Asigna a un array los registros que componen el combo en cuestión
    /// </summary>
    /// <param name="Tabla"></param>
    /// <returns></returns>
    public string[] RegCombo(string Tabla)
    {
      // For an unknown Tabla, returns an array of length 0.
      string[] Registros = new string[0];
      string[][] Combos =
      {
        new string[] { TbVir.ApvTipo.ToString(),"Pesos","Uf","%" },
        new string[] { TbVir.EstCivil.ToString(),"Soltero","Casado" },
        new string[] { TbVir.FormaPago.ToString(),"Efectivo","Cheque","Depósito","Vale Vista","Ef. Servipag" },
        new string[] { TbVir.FormatoContrato.ToString(),"Ver"},
        new string[] { TbVir.TipoContrato.ToString(),"Indefinido","Plazo fijo","Obra" },
        new string[] { TbVir.TipoCotIsapre.ToString(),"Pesos","Uf","7% mas pesos", "7% + uf" },
        new string[] { TbVir.TipoCtaBancaria.ToString(),"Corriente","Ahorro","Vista","Rut" },
        new string[] { TbVir.TipoGrat.ToString(),"Legal","Sin Gratif.","Pactada" },
        new string[] { TbVir.TipoSueldo.ToString(),"Por Mes","Por Dia" },
        new string[] { TbVir.Jubilado.ToString(),"No","Si,y no cotiza","Si,y cotiza" },
        new string[] { TbVir.Sexo.ToString(),"Masculino","Femenino" },
        new string[] { TbVir.TipoHabDesc.ToString(),"Imponible","No Imponible","Descuento" },
        new string[] { TbVir.SeInclCcaf.ToString(),"No","Cred.Personales","Conv.Dentales","Leasing Ahorro","Seguro vida","otros","Inp ley 15.386"},
        new string[] { TbVir.Moneda.ToString(),"Pesos","Uf"},
        new string[] { TbVir.MonedaEq.ToString(),"Uf","Us$","Euro"},
        new string[] { TbVir.MesLab.ToString(),"30 dias","Dias del mes"},
        new string[] { TbVir.CalcGrat.ToString(),"Sobre el Sueldo","Sobre total imponible"},
        new string[] { TbVir.CalcHr100.ToString(),"Sobre el Sueldo","Sobre total imponible"},
        new string[] { TbVir.CalcHr50.ToString(),"Sobre el Sueldo","Sobre total imponible"},
        new string[] { TbVir.TipoHd.ToString(),"Permanente","Cuotas","Una sola vez"},
        new string[] { TbVir.MovPerTipo.ToString(),
          "Contrato Indefinido","Retiro","Subsidios","Permiso sin goce Sueldo","Incorporac. Lugar trabajo",
          "Accidente trabajo","Contrato plazo fijo","Cambio Contr.pzo.fijo a indefinido","Ausentismo",
          "Reliquidac., premio,bono"},
        new string[] { TbVir.GratZona.ToString(),"Sin Grat.Zona","Grat.Zona Norte","Grat.Zona Sur"},
        new string[] {TbVir.IfrsGrupo.ToString(),"Activos corrientes" ,"Activos No Corrientes","Pasivos Corrientes",
          "Pasivos no Corrientes", "Patrimonio", "Margen Bruto", "Operacioneal", "Antes Imptos", "Resultado Ejercicio" },
        new string[] {TbVir.IfrsFam.ToString(), "Activos" , "Pasivos" ,"Patrimonio", "Resultado" },
        new string[] { TbVir.TipoComprobante.ToString(),"Ingreso","Egreso","Traspaso","Centralizción","Ifrs"},
        new string[] { TbVir.Prioridad.ToString(),"Urgente","Normal",
        "Sin apuro"},
        new string[] { TbVir.EstadoTareas.ToString(),"Pendiente","En proceso",
          "Terminado"},
        new string[] { TbVir.SiiHacer.ToString(),"Traspasar a Libro","Comparar con Libro"},
        new string[] { TbVir.SiiArchDesde.ToString(),"Historial Dte","Creación Libro",
        "Desde Rcv"},
        new string[] { TbVir.SiiTipoArch.ToString(),"Xml","Excel","Csv"},
        new string[] { TbVir.Centralizaciones.ToString(),"Compras","Ventas","Honorarios","Sueldos",
        "ActivoFijo","Pago Clientes","Pago Proveedores","Pago Sueldos","Pago Honorarios",
        "Pago imposiciones","Pago Iva","Apertura"},
        new string[] { TbVir.Libros.ToString(),"Compras","Ventas","Honorarios","Sueldos",
        "Contabilidad"},
        new string[] { TbVir.TipoBol.ToString(),"Por Dia","Cada Una"},
        new string[] { TbVir.Modulos.ToString(),"Compras","Ventas","Honorarios","Sueldos","Contabilidad","Activo Fijo","Fut,Rap,Rai","14 Ter" },
        new string[] { TbVir.TiposUsuarios.ToString(),"Administrador","Usuario"},
      };
      for (int i = 0; i < Combos.Length; i++)
      {
        if (Tabla == Combos[i][0])
        {
          int cuantos = Combos[i].Length;
          // The key is dropped. EstCivil returns {"Soltero","Casado"}, with length 2 and "Soltero"
          // at index 0.
          Registros = new string[cuantos - 1];
          for (int i2 = 1; i2 < cuantos; i2++)
          {
            Registros[i2 - 1] = Combos[i][i2];
          }
          break;
        }
      }
      return Registros;
    }
  }
}
