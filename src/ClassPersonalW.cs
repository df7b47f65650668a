/*
 * Keeps one worker's personnel data for the company, month and year given to the constructor, and
 * turns that data plus related tables into contract text, settlement text and yearly Ccaf income
 * files. Most methods share state through private fields: a load (Recupera, Cargadatos or
 * RecuperaDbf) fills the worker fields, and Contrato or Finiquito1 read them afterwards, so the
 * load must come first. Personal-table queries are filtered through the shared Were field, which
 * were, ExisteRegistro and Elimina set before Graba, Graba1 and the delete read it. Saving or
 * deleting a worker also saves or deletes that worker's variable data through
 * ClassPersDatosVariables for the same period and rut. CcafIngresos and DjCcaf read the legacy
 * per-month P and D books directly, and ArchivoIngCcaf turns the first of them into a CSV file or
 * an Excel export.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SistemaHonorarios
{
    /// <summary>
    /// Each instance carries the period key (PerEmpresa, PerMes, PerAño) and the worker key Rut in
    /// fields; every filter built by were and DevuelveWere reads these at call time, so changing
    /// any of them through the properties retargets later loads, saves and deletes without
    /// reloading anything.
    /// </summary>
    class ClassPersonalW
    {
        //Entrega el codigo para poder identificar al cliente
        public int PerCliente_
        {
            get { return PerCliente;}
            set { PerCliente = value;}
        }
        //Entrega el codigo para poder identificar a la empresa
        public int PerEmpresa_
        {
            get { return PerEmpresa; }
            set { PerEmpresa = value; }
        }
        /// <summary>
        /// Changing month or year after construction does not refresh DtToda or the worker fields;
        /// callers must run RecuperaToda or Recupera again. DevuelveWere reads the month and year
        /// through these properties.
        /// </summary>
        public int  PerMes_
        {
            get { return PerMes; }
            set { PerMes = value; }
        }
        public int PerAño_
        {
            get { return PerAño; }
            set { PerAño = value; }
        }

        //entrega el rut del personal
        public int P_Rut
        { //p es de persona
            get { return Rut;}
            set { Rut = value;}
        }
        //entrege el digito de verificacion
        public string P_Div
        {
            get { return Dv; }
            set { Dv = value; }
        }
        //entrega el Apellido Materno
        public string P_ApMaterno
        { 
            get { return ApMat;}
            set { ApMat=value;}
        }
        //entrega el Apellido Paterno
        public string P_ApPaterno
        {
            get { return ApPat; }
            set { ApPat = value; }
        }
        //entrega Los nombres de la persona
        public string P_Nombres
        { 
            get { return Nombres;}
            set { Nombres=value;}
        }
        //Entrega si la persona es chilena o no
        public bool P_Nacionalidad
        { 
            get { return Nacionalidad;}
            set { Nacionalidad=value;}
        }
        /// <summary>
        /// Only RecuperaDbf fills this, with Chilena when the nationality flag is true and blank
        /// otherwise; Cargadatos leaves the previous value in place.
        /// </summary>
        public string NacionalNomb_
        {
            get { return NacionalNomb; }
            set { NacionalNomb = value; }
        }
        //entrega el codigo del cargo
        public int P_CargoCodigo
        { 
            get { return CargoCodigo;}
            set { CargoCodigo = value;}
        }
        //entrega el Nombre del Cargo
        public string P_CargoNombre
        { 
            get { return CargoNombre;}
            set { CargoNombre = value;}
        }
        //entrega la fecha del inicio de la relacion laboral
        public DateTime P_FInicio
        { 
            get { return FInicio;}
            set { FInicio= value;}
        }
        //Entrega la fecha del termino de la relacion laboral
        public DateTime P_FechaTermino
        {
            get { return FTermino; }
            set { FTermino = value; }
        }
        //entrega la fecha del nacimiento del trabajador
        public DateTime P_FNacimi
        { 
            get { return FNacim;}
            set { FNacim=value;}
        }

        //entrega el codigo del Centro de Costo
        public int P_CcCodigo
        { 
            get { return CcCodigo;}
            set { CcCodigo=value;}
        }
        //entrega el nombre del CentroCosto
        public string P_CcNombre
        { 
            get { return CcNombre;}
            set { CcNombre = value;}
        }
        //Entrega el codigo del estado civil
        public int P_EstCivilCod
        { 
            get { return EstadoCivilCodigo;}
            set { EstadoCivilCodigo = value;}
        }
        //entrega el Nombre del estado civil
        public string P_EstCivilNombre
        { 
            get { return EstadoCivilNombre;}
            set { EstadoCivilNombre = value;}
        }
        //entrega el Sexo
        public int Sexo_
        {
            get { return Sexo; }
            set { Sexo = value; }
        }
        //entrega la Direccion del Trabajador
        public string P_Direccion
        { 
            get { return Direcion;}
            set { Direcion = value;}
        }
        public string Numero_
        {
            get { return Numero; }
            set { Numero = value; }
        }
        public string Oficina_
        {
            get { return Oficina; }
            set { Oficina = value; }
        }
        //entrega el Teléfono del Trabajador
        public string P_Fono
        {
            get { return Fono; }
            set { Fono = value; }
        }
        //entrega el Celular del Trabajador
        public string Celular_
        {
            get { return Celular; }
            set { Celular = value; }
        }

        //Entrega el Nombre de La comuna
        public string P_Comuna
        { 
            get { return Comuna;}
            set { Comuna = value;}
        }
        //entrega el Codigo del nombre de la comuna
        public string ComunaCod_
        { 
            get { return ComunaCod;}
            set { ComunaCod=value;}
        }
        //Entrega el codigo del Nombre de la Ciudad
        public string CiudadCod_
        { 
            get { return CiudadCod;}
            set { CiudadCod = value;}
        }
        //Entrega el nombre de la ciudad
        public string P_Ciudad
        { 
            get { return Ciudad;}
            set { Ciudad = value;}
        }

        

        //Entrega el codigo del tipo de contrato
        public int P_ContratoCodigo
        { 
            get { return ContratoCodigo;}
            set { ContratoCodigo = value;}
        }
        //entrega el Nombre del tipo de contrato
        public string P_ContratoNombre
        { 
            get { return ContratoNombre;}
            set { ContratoNombre = value;}
        }

        //Entrega la forma de pago utilizada
        public int FomaPago_
        {
            get { return FomaPago; }
            set { FomaPago = value; }
        }
        //Entrega el codigo del Banco
        public int Banco_
        {
            get { return Banco; }
            set { Banco = value; }
        }
        //entrega la cuenta bancaria
        public long CtaBancaria_
        {
            get { return CtaBancaria; }
            set { CtaBancaria = value; }
        }
        //Entrega el tipo de cuenta bancaria
        public int TipoCtaBancaria_
        {
            get { return TipoCtaBancaria; }
            set { TipoCtaBancaria = value; }
        }

        
        //entrega la carga familiar normal
        public int P_CfNormal
        { 
            get { return CfNormal;}
            set { CfNormal = value;}
        }
        //entrega la carga familiar invalida
        public int P_CfInvalida
        { 
            get { return CfInvalida;}
            set { CfInvalida = value;}
        }
        //entrega la carga familiar maternal
        public int p_CfMaternal
        {
            get { return CfMaternal; }
            set { CfMaternal = value; }
        }
        //entrega el codigo de sueldo familiar
        public int CfSueldo_
        {
            get { return CfSueldo; }
            set { CfSueldo = value; }
        }
      
        //Entrega el tipo de sueldo 
        public int P_TipoSueldo
        { 
            get { return TipoSueldo;}
            set { TipoSueldo = value;}
        }
        //entrega el nombre del tipo de sueldo
        public string P_TipoSueldoNom
        { 
            get { return TipoSueldoNom;}
            set { TipoSueldoNom = value;}
        }
        //Entrega el valor del sueldo
        public int P_Sueldo
        { 
            get { return Sueldo;}
            set { Sueldo = value;}
        }
        //entrega el tipo de gratificacion
        public int P_GratiTipo
        { 
            get { return GratiTipo;}
            set { GratiTipo = value;}
        }
        //entrega el valor de la gratificacion
        public int P_GratiValor
        { 
            get { return GratiValor;}
            set { GratiValor = value;}
        }
        //entrega el valor de la movilizacion
        public int P_Movilizacion
        { 
            get { return Movilizacion;}
            set { Movilizacion = value;}
        }
        //entrega el valor de la colacion
        public int P_Colacion
        { 
            get { return Colacion;}
            set { Colacion = value;}
        }


        //entrega la condicion Jubilado  del trabajador
        public int Jubilado_
        {
            get { return Jubilado; }
            set { Jubilado = value; }
        }
        //entrega el codigo de la AFP
        public int P_AfpCod
        { 
            get { return AfpCod;}
            set { AfpCod = value;}
        }
        //entrega el nombre de la AFP
        public string P_AfpNomb
        { 
            get { return AfpNom;}
            set { AfpNom = value;}
        }
        //Entrega el codigo de la ISAP
        public int P_IsCodigo
        { 
            get { return IsaCodigo;}
            set { IsaCodigo= value;}
        }
        //Entrega el nombre de la ISAPRE
        public string P_IsNombre
        { 
            get { return IsaNombre;}
            set { IsaNombre= value;}
        }
        //Entrega el porcentaje de descuento de la AFP
        public double P_AfpPorc
        { 
            get { return AfpPorc;}
            set { AfpPorc = value;}
        }
        //Entrega el Codigo del tipo de deduccion
        public int P_PactadoCodigo
        { 
            get { return PactadoCodigo;}
            set { PactadoCodigo=value;}
        }
        public double P_PactadoVAlor
        { 
            get { return PactadoVAlor;}
            set { PactadoVAlor = value;}
        }
        //Entrega el Nombre del tipo de deduccion
        public string P_PactadoNombre
        { 
            get { return PactadoNombre;}
            set { PactadoNombre = value;}
        }

        //Entrega la condicion del Seguro de Cesantio
        public bool SegCesantia_
        {
            get { return SegCesantia; }
            set { SegCesantia = value; }
        }
        //Entrega el codigo del seguro de Cesantia
        public int P_SegCesantiaCod
        { 
            get { return SegCesantiaCod;}
            set { SegCesantiaCod = value;}
        }
        //Entrega el nombre del seguro de Cesantia
        public string P_SegCesantiaNom
        { 
            get { return SegCesantiaNom;}
            set { SegCesantiaNom = value;}
        }
        //Entrega el porcentaje de descuento cuando hay seguro de cesantia
        public double P_SegCesantiaPorc
        { 
            get { return SegCesantiaPorc;}
            set { SegCesantiaPorc = value;}
        }
        //Entrega si tiene 11 años de seguro cesantio
        public bool SegCes11Años_
        {
            get { return SegCes11Años; }
            set { SegCes11Años = value; }
        }

        //entrega el Tipo de APV
        public int ApvTipo_
        {
            get { return ApvTipo; }
            set { ApvTipo = value; }
        }
        //Entrega la Institucion de APV
        public int ApvInstituc_
        {
            get { return ApvInstituc; }
            set { ApvInstituc = value; }
        }
        //Entrega el Valor del APV
        public double ApvValor_
        {
            get { return ApvValor; }
            set { ApvValor = value; }
        }
        //Entrega si el trabajador esta conveniado o no
        public int DepConvenido_
        {
            get { return DepConvenido; }
            set { DepConvenido = value; }
        }
        //Entrega codigo y nombre del pago de gratificacion zona
        public int GratZona_
        {
            get { return GratZona; }
            set { GratZona = value; }
        }
        //Entrega codigo y nombre de la forma como se paga el ahorro previsional
        public int AfpAhorro_
        {
            get { return AfpAhorro; }
            set { AfpAhorro = value; }
        }
        //Entrega la condicion del sueldo si es empresarial o no
        public bool SueEmpr_
        {
            get { return  SueEmpre;}
            set { SueEmpre = value;}
        }
        //Esta propiedad pasa la tabla con los meses que corresponden a cada año
        public DataTable P_Dcodmmaa
        {
            get { return Dcodmmaa; }
            set { Dcodmmaa = value;}
        }
        //esta propiedad pasa el dataset con las tablas del Finiquito
        public DataSet P_DsFiniquito
        {
            get { return DsFiniquito; }
            set { DsFiniquito = value; }
        }
        //Entrega la tabla con los datos de la empresa
        public DataTable P_Maep_10
        { 
            get { return  Maep_10;}
            set { Maep_10 = value;}
        }
        //Entrega la ciudad donde se firma el finiquito
        public string P_CiudadFiniq
        { 
            get { return  CiudadFiniquito;}
            set { CiudadFiniquito = value;}
        }
        //Entrega la tabla con los datos del finiquito de cada trabajador
        public DataTable P_Finiquit
        { 
            get { return  Finiquit;}
            set { Finiquit = value;}
        }
        //entrega el valor de la fecha del finiquito
        public DateTime P_FechaFiniq
        { 
            get { return FechaFiniq;}
            set { FechaFiniq = value;}
        }
        //entrega el rut del representante legal
        public string P_RepLegRut
        { 
            get { return RepLegalRut;}
            set { RepLegalRut = value;}
        }
        //entrega el nombre del representante legal
        public string P_RepLegalNombre
        { 
            get { return RepLegalNombre;}
            set { RepLegalNombre = value;}
        }
        //Entrega la direccion de la empresa
        public string P_DirecEmpresa
        { 
            get { return DirecEmpresa;}
            set { DirecEmpresa= value;}
        }
        //Entrega las primeras partes del contrato
        public string P_En
        { 
            get { return En;}
            set { En = value;}
        }
        //Entrega la linea PRIMERO del contrato
        public string P_Primero
        { 
            get { return Primero;}
            set { Primero = value;}
        }
        //Entrega la linea SEGUNDO del contrato
        public string P_Segundo
        { 
            get { return Segundo;}
            set { Segundo = value;}
        }
        //Entrega la linea TERCERO del contrato
        public string P_Tercero
        { 
            get { return Tercero;}
            set { Tercero = value;}
        }
        //Entrega las ultimaas partes del contrato
        public string P_Constancia
        { 
            get { return Constancia;}
            set { Constancia= value;}
        }
        //Entrega la causa legal por la que finalizaron los servicios del trabajador
        public string P_CausaLegal
        { 
            get { return CausaLegal;}
            set { CausaLegal = value;}
        }
        //Entrega la causa por la que finalizan los servicios del trabajador
        public string P_CausaDescrip
        { 
            get { return causaDescrip;}
            set { causaDescrip = value;}
        }
        //Entrega el parrafo principal del contrato de trabajo
        public string P_ContrEn
        { 
            get { return ContrEn;}
            set { ContrEn = value;}
        }
        //Entrega el parrafo 01 del contrato de trabajo
        public string P_Contr01
        { 
            get { return Contr01;}
            set { Contr01 = value;}
        }
        //Entrega el parrafo 02 del contrato de trabajo
        public string P_Contr02
        { 
            get { return Contr02;}
            set { Contr02 = value;}
        }
        //Entrega el parrafo 03 del contrato de trabajo
        public string P_Contr03
        {
            get { return Contr03; }
            set { Contr03 = value; }
        }
        //Entrega el parrafo 04 del contrato de trabajo
        public string P_Contr04
        {
            get { return Contr04; }
            set { Contr04 = value; }
        }

        /// <summary>
        /// Shared by Recupera, which stores the worker's full Personal rows, and RecuperaAyuda,
        /// which stores a five-column list of every worker; whichever ran last decides what this
        /// holds.
        /// </summary>
        public DataTable PerDts_
        {
            get { return PerDts; }
            set { PerDts = value; }
        }

        /// <summary>
        /// Every Personal row of the period, filled when the object is built and refreshed by
        /// RecuperaToda(bool, int) and by TraspasoHdMesAnt.
        /// </summary>
        public DataTable DtToda_
        {
            get { return DtToda; }
            set { DtToda = value; }
        }

        /// <summary>
        /// Key of the period; PerEmpresa and the month and year come from the constructor, and no
        /// loader here changes them.
        /// </summary>
        private int PerCliente = 0;
        private int PerEmpresa = 0;
        private int PerMes = 0;
        private int PerAño = 0;
        int Rut = 0;
        string Dv = "";
        string ApPat = "";
        string ApMat = "";
        string Nombres = "";
        /// <summary>
        /// 1 January 1900 stands for an unset date: Recupera resets the dates to it and Contrato
        /// compares the end year against 1900.
        /// </summary>
        DateTime FInicio = new DateTime(1900, 1, 1);
        DateTime FNacim = new DateTime(1900, 1, 1);
        DateTime FTermino = new DateTime(1900, 1, 1);
        int CargoCodigo = 0;
        string CargoNombre = "";
        int CcCodigo = 0;
        string CcNombre = "";
        int EstadoCivilCodigo = 0;
        int Sexo = 0;
        string EstadoCivilNombre = "";
        string Direcion = "";
        string Numero = "";
        string Oficina = "";
        string ComunaCod = "";
        string CiudadCod = "";
        string Comuna = "";
        string Ciudad = "";
        string Fono = "";
        string Celular = "";
        int ContratoCodigo = 0;
        string ContratoNombre = "";
        bool Nacionalidad = true;
        string NacionalNomb = "";
        int FomaPago = 0;
        int Banco = 0;
        long CtaBancaria = 0;
        int TipoCtaBancaria = 0;
        int TipoSueldo = 0;
        string TipoSueldoNom = "";
        int Sueldo = 0;
        int GratiTipo = 0;
        int GratiValor = 0;
        int Movilizacion = 0;
        int Colacion = 0;
        int CfNormal = 0;
        int CfInvalida = 0;
        int CfMaternal = 0;
        int CfSueldo = 0;
        int Jubilado = 0;
        int AfpCod = 0;
        string AfpNom = "";
        double AfpPorc = 0;
        int IsaCodigo = 0;
        string IsaNombre = "";
        int PactadoCodigo = 0;
        double PactadoVAlor = 0;
        string PactadoNombre = "";
        bool SegCesantia = true;
        int SegCesantiaCod = 0;
        string SegCesantiaNom = "";
        double SegCesantiaPorc = 0;
        bool SegCes11Años = false;
        int ApvTipo = 0;
        int ApvInstituc = 0;
        double ApvValor = 0;
        int DepConvenido = 0;
        int GratZona = 0;
        int AfpAhorro = 0;
        bool SueEmpre = false;
      //Variables del Contrato
        //Campos de la empresa
        DataTable Dcodmmaa;
        DataSet DsFiniquito;
        string CiudadFiniquito;
        DataTable Maep_10;
        DateTime FechaFiniq = new DateTime(1900, 1, 1);
        DataTable Finiquit;
        //Rut y nombre del representante legal
        string RepLegalRut;
        string RepLegalNombre;
        string DirecEmpresa;
        //Partes del contrato 
        string En;
        string Segundo;
        string Tercero;
        string Constancia;
        string Primero;
        string CausaLegal;
        string causaDescrip;

        string ContrEn;
        string Contr01;
        string Contr02;
        string Contr03;
        string Contr04;
        string Contr05;
       
        /// <summary>
        /// Last WHERE clause built by were, ExisteRegistro or Elimina. Several methods call were
        /// only for this side effect and then read the field, so the clause used is whatever the
        /// last builder left here.
        /// </summary>
        string Were;
        /// <summary>
        /// Statement kind handed to SqlGraba: ExisteRegistro sets insert or update and Elimina sets
        /// delete.
        /// </summary>
        string InsUpd;
        /// <summary>
        /// Index 0 names the Personal table and index 1 the variable-data table; every Personal
        /// query and both tables of RecuperaToda(bool) use these names.
        /// </summary>
        string[] Tabla = { Tablas.Personal.ToString(), Tablas.PerVariable.ToString() };
        DataTable PerDts;
        DataTable DtToda;
      
        /// <summary>
        /// Mes and Año are used only when both are non-empty; otherwise both come from today's
        /// date, so a blank month with a given year still yields the current year. Non-numeric text
        /// throws FormatException from Convert.ToInt32.
        /// </summary>
        public ClassPersonalW(int RutEmpresa,string Mes,string Año)
        {
            Tabla[0] = Tablas.Personal.ToString();
            PerEmpresa = RutEmpresa;
            if (Mes != "" && Año != "")
            {
                PerMes = Convert.ToInt32(Mes);
                PerAño = Convert.ToInt32(Año);
                
            }
            else
            {
                PerMes = DateTime.Now.Month;
                PerAño = DateTime.Now.Year;
            }
            // The constructor already queries the database: this fills DtToda with every worker of
            // the period ordered by Rut.
            RecuperaToda(false, 0);
        }

        /// <summary>
        /// Builds the contract clauses from the loaded worker fields and the company data and
        /// returns a DataSet holding a copy of the company table named Maep_10 and a one-row Textos
        /// table. The worker must be loaded first because every clause reads those fields.
        /// FormatoContrato passes through unchanged as the Formato column. Example: Horario {"L-V 9
        /// a 18", "S 9 a 13"} makes the SEGUNDO clause end with 'siguiente: L-V 9 a 18, S 9 a 13.'
        /// </summary>
        public DataSet Contrato(string FormatoContrato, string[] Horario, string Direc)
        {
            DataSet DsContrato = new DataSet();
            Subruti Reng = new Subruti();
            // Must run before the opening paragraph is built, since it sets CiudadFiniquito,
            // RepLegalNombre, RepLegalRut and DirecEmpresa used in it; with no company row they
            // are all empty strings.
            DatosEmpresa();
            // Ruts and amounts use the n0 format, which groups digits by the current culture; the
            // client's check digit comes from validarut, while the worker's comes from the stored
            // Dv.
            StringBuilder Texto = new StringBuilder("        En " + CiudadFiniquito + ", a " + FInicio.Day.ToString() + " de " + Reng.mespal(FInicio.Month) +
                " de " + FInicio.Year.ToString() + ", entre " + ClassParametros.RazonSocialCliente.Trim() + ", rut " + ClassParametros.RutCliente.ToString("n0") +
                "-" + Reng.validarut(ClassParametros.RutCliente));
            Texto.Append(",representada por " + RepLegalNombre + ", rut " + RepLegalRut + ", ambos ");
            Texto.Append("con domicilio en " + DirecEmpresa + ", y don(ña) " + Nombres + " " + ApPat + " " + ApMat);
            Texto.Append(", rut " + Rut.ToString("n0") + "-" + Dv + ", nacido(a) el " + FNacim.ToShortDateString() + ", domiciliado(a) en " + Direcion.Trim());
            Texto.Append(", se ha convenido el siguiente contrato de trabajo: ");
            ContrEn = Texto.ToString();
            Contr01 = "        PRIMERO : Don(ña) " + Nombres + " " + ApPat + " " + ApMat + " se compromete a prestar servicios a " +
                ClassParametros.RazonSocialCliente.Trim() + " en calidad de " + CargoNombre.Trim() + ", en " + Direc + ".";
            Contr02 = "        SEGUNDO : La jornada de trabajo será la siguiente: " + string.Join(", ", Horario) + ".";
            // Sueldo, Movilizacion and Colacion are whole pesos in n0 format; TipoSueldoNom and
            // ContratoNombre come from CargaNombres, so they are blank unless a load ran it.
            Contr03 = "        TERCERO : El empleador pagará una remuneración de $ " + Sueldo.ToString("n0") + " " + TipoSueldoNom.ToLower() +
                ", más $ " + Movilizacion.ToString("n0") + " de movilización y $ " + Colacion.ToString("n0") + " de colación.";
            Texto = new StringBuilder("        CUARTO : El presente contrato es " + ContratoNombre.ToLower() + ", desde el " + FInicio.Day.ToString() +
                " de " + Reng.mespal(FInicio.Month) + " de " + FInicio.Year.ToString());
            // With the default 1900 end date the contract reads as open-ended; FTermino 31 March
            // 2016 adds 'hasta el 31 de ' plus mespal(3) plus ' de 2016'.
            if (FTermino.Year > 1900)
                Texto.Append(" hasta el " + FTermino.Day.ToString() + " de " + Reng.mespal(FTermino.Month) + " de " + FTermino.Year.ToString());
            Texto.Append(". Para constancia firman las partes el presente contrato en dos ejemplares, quedando uno de ellos en poder de cada parte.");
            Contr04 = Texto.ToString();
            // A DataTable can belong to only one DataSet, so a copy is added and Maep_10 stays
            // free for later calls.
            DataTable Dt = Maep_10.Copy();
            Dt.TableName = "Maep_10";
            DsContrato.Tables.Add(Dt);
            // A report reading this DataSet depends on these exact column names and on Formato
            // holding the format given by the caller.
            DsContrato.Tables.Add(Textos(new string[,] { { "Formato", FormatoContrato }, { "ContrEn", ContrEn }, { "Contr01", Contr01 },
                { "Contr02", Contr02 }, { "Contr03", Contr03 }, { "Contr04", Contr04 } }));
            return DsContrato;
        }

        /// <summary>
        /// Reloads the company rows of the current client and derives the representative and
        /// address strings that Contrato and Finiquito1 put in their opening paragraphs.
        /// </summary>
        void DatosEmpresa()
        {
            Subruti Reng = new Subruti();
            // The client rut is sent as the value of the ? placeholder on the Dbf connection.
            Maep_10 = Reng.Consulta(new DataTable(), "SELECT * FROM MAEP_10 WHERE MAEPRUT=?", ClassParametros.ConexionDbf,
                ClassParametros.RutCliente);
            // Added before the row test so the column exists even on an empty result, which
            // Contrato and LiqSue still copy.
            Maep_10.Columns.Add("RepLegal", typeof(string));
            // Cleared first so text from an earlier call does not survive when the company has no
            // row.
            RepLegalNombre = "";
            RepLegalRut = "";
            DirecEmpresa = "";
            CiudadFiniquito = "";
            if (Maep_10.Rows.Count > 0)
            {
                // El nombre del representante legal se busca por su rut en el maestro PROVEED.
                Reng.LlenaRs(ref Maep_10, "MAEPRRL", "RepLegal", true);
                DataRow Dr = Maep_10.Rows[0];
                RepLegalNombre = Dr["RepLegal"].ToString();
                // RepLegalRut is MAEPRRL in n0 format, a hyphen and the trimmed MAEPDRL digit;
                // DirecEmpresa reads street, number, comma, comuna. Only the first row is used.
                RepLegalRut = Reng.DevInt64(Dr, "MAEPRRL").ToString("n0") + "-" + Dr["MAEPDRL"].ToString().Trim();
                DirecEmpresa = Dr["MAEPDIR"].ToString().Trim() + " " + Dr["MAEPNUM"].ToString().Trim() + ", " + Dr["MAEPCOM"].ToString().Trim();
                CiudadFiniquito = Dr["MAEPCIU"].ToString().Trim();
            }
        }
        //Aqui comienza lo que llena las tabla del finiqito
        public DataSet Finiquito1(string RutEmpl, string Empresa, string Mes, string Año)
        {
            // Assembles the settlement of the loaded worker: reads the worker's amounts from the
            // month's D book, the company data and the month's FINIQUIT row, writes the paragraphs
            // into En, Primero, Segundo, Tercero and Constancia, then returns LiqSue's DataSet.
            // RutEmpl selects the detail rows while FINTRA uses the Rut field, so the worker must
            // already be loaded with the same rut.
            Subruti Reng = new Subruti();
            // Book name is D, the client code, mesp of the month and Año from its third character
            // on; for Año '2015' the suffix is '15'. A non-numeric Mes throws FormatException.
            string Libro = "D" + ClassParametros.CodigoCliente.ToString() + Reng.mesp(Convert.ToInt32(Mes)) + Año.Substring(2);
            StringBuilder SqlStr = new StringBuilder();
            long RutNum = 0;
            // A rut that is not a whole number becomes 0, so the query then looks for DARUT=0 and
            // finds no worker.
            long.TryParse(RutEmpl, out RutNum);
            int AñoNum = 0;
            // A non-numeric Año becomes 0 here, which then appears as the year part of FINMES.
            int.TryParse(Año, out AñoNum);
            DataTable Temp = Reng.Tabla(Libro, " WHERE DARUT=" + RutNum.ToString(),
                ClassParametros.ConexionCliente);//conexCliente
            string[] CampoDec = { "DSUELDO", "DHORASE", "DGRATIF", "DABONO1", "DABONOT", "DAOTROT", "DAVACAC", "DAINDEM",
                    "DAPREST","DAMERCT", "DADISIS", "DAOTRODT", "DTOTBAS", "DCOLACI", "DFAMILI", "DMOVILI", "DAANTIT","DADSTRAT",
                    "DFAMRET", "DAMERC5", "DTOTGAN","DAFP", "DAOTROD1", "DIMPINI", "DISAPRE", "D2PORCI", "DAANTI5", "DAOTROD2",
                    "DIMPTO", "DAPREST", "DAMERCT","DBONOS", "DAOTROD4","DADISIS", "DAMERC4", "DAOTROD5", "DOTNOIM"};
            // The listed amount columns go through LlenaCeroNulo before the table is kept in
            // Dcodmmaa and later copied by LiqSue.
            Reng.LlenaCeroNulo(CampoDec, 0, ref Temp, true);
            Dcodmmaa = Temp;
            //Aqui se deben traer los datos de la empresa
            DatosEmpresa();
            
            SqlStr = new StringBuilder(" WHERE FINEMP=" + ClassParametros.RutCliente.ToString());
            SqlStr.Append(" AND FINTRA=" + Rut.ToString());
            /// varie la fecha del finiquito
            SqlStr.Append(" AND FINMES=" + AñoNum.ToString() + Reng.mesp(Convert.ToInt32(Mes)));
            DataTable DtFiniquito = Reng.Tabla("FINIQUIT", SqlStr.ToString(),
                ClassParametros.ConexionDbf);

            Finiquit = DtFiniquito;
            // Only the first FINIQUIT row is read; with no row for this company, worker and month,
            // Rows[0] throws IndexOutOfRangeException. Dates are parsed from text with the current
            // culture.
            FechaFiniq = Convert.ToDateTime(DtFiniquito.Rows[0]["FINFEF"].ToString());
            CausaLegal = DtFiniquito.Rows[0]["FINLEG"].ToString().Trim();
            causaDescrip = DtFiniquito.Rows[0]["FINLES"].ToString().Trim();
            // FTermino is replaced by the settlement end date, so the worker field changes and
            // later calls such as Contrato see the new value.
            FTermino = Convert.ToDateTime(DtFiniquito.Rows[0]["FINFET"].ToString());
            
            //Este string es para el finiquito.

            string[] Misdatos = {"        En " + CiudadFiniquito + ", a " + FechaFiniq.Day.ToString() + " de " + Reng.mespal(FechaFiniq.Month) + " de " + FechaFiniq.Year.ToString() + ", entre "};
            SqlStr = new StringBuilder(Misdatos[0] + ClassParametros.RazonSocialCliente.Trim() + ", rut " + ClassParametros.RutCliente.ToString("n0") +
            "-" + Reng.validarut(ClassParametros.RutCliente));
            SqlStr.Append(",representada por " + RepLegalNombre + ", rut " + RepLegalRut + ", ambos ");           
            SqlStr.Append("con domicilio en " + DirecEmpresa + ", y don(ña) " + Nombres + " " + ApPat + " " + ApMat);
            SqlStr.Append(", rut " + Rut.ToString("n0") + "-" + Dv + ", se acuerda el siguiente finiquito de trabajo: ");
            En = SqlStr.ToString();
            string[] Misdatos1 = { "        PRIMERO : Don(ña) " + Nombres + " " + ApPat + " " + ApMat, " declara haberle prestado servicios a " + ClassParametros.RazonSocialCliente.Trim() };
            SqlStr = new StringBuilder(Misdatos1[0]);
            // The service period runs from the loaded FInicio to the FTermino just read from
            // FINIQUIT.
            SqlStr.Append(Misdatos1[1] + " en calidad de " + CargoNombre.Trim() + " desde el " + FInicio.Day.ToString() + " de " + Reng.mespal(FInicio.Month)+
                " de " + FInicio.Year.ToString() + " hasta el " + FTermino.Day.ToString() + " de " + Reng.mespal(FTermino.Month) +
                " de " + FTermino.Year.ToString());
            SqlStr.Append(" fecha esta última de terminación ");
            SqlStr.Append(" de sus servicios por la siguiente causa, de acuerdo a lo dispuesto en el ");
            // The trimmed legal cause and its description close the first clause.
            SqlStr.Append(CausaLegal + ", " + causaDescrip);
            Primero = SqlStr.ToString();
            SqlStr = new StringBuilder("      SEGUNDO : Don(ña) " + Nombres + " " + ApPat + " " + ApMat);
            SqlStr.Append(" declara recibir en este acto a su entera satisfacción, de parte de ");
            SqlStr.Append(ClassParametros.RazonSocialCliente + " las sumas que a continuación se indica, por los siguientes conceptos:");
            Segundo = SqlStr.ToString();

            // The third clause is fixed text with the company name inserted twice; only the
            // worker's names change between workers.
            string[] MyDatos2 = { "     TERCERO: Don(ña) " + Nombres + " " + ApPat + " " + ApMat, " deja constancia que durante el tiempo que le prestó servicios a la " };
            SqlStr = new StringBuilder(MyDatos2[0]);
            SqlStr.Append(MyDatos2[1]);
            SqlStr.Append("firma " + ClassParametros.RazonSocialCliente + " recibió de ésta, correcta y oportunamente el " );
            SqlStr.Append("total de las remuneraciones convenidas, de acuerdo a su contrato de " );
            SqlStr.Append("trabajo, clase de trabajo ejecutado, reajustes legales, pago de " );
            SqlStr.Append("asignaciones familiares autorizadas, horas extraordinarias cuando las " );
            SqlStr.Append("trabajó, feriados legales, gratificaciones o participaciones que en " );
            SqlStr.Append("conformidad a la Ley fueron procedentes y que nada se le adeuda por " );
            SqlStr.Append("los conceptos antes indicados ni por ninguno otro, sea de origen legal " );
            SqlStr.Append("o contractual derivado de la prestación de sus servicios y motivo por " );
            SqlStr.Append("el cual, no teniendo reclamo ni cargo alguno que formular en contra de " + ClassParametros.RazonSocialCliente+ ", le otorga el mas amplio y total finiquito, declaración " );
            SqlStr.Append("que formula libre y espontaneamente, en perfecto y cabal conocimiento " );
            SqlStr.Append("cada uno y de todos sus derechos.      Además, se deja constancia que " );
            SqlStr.Append("sus imposiciones previsionales se encuentran totalmente al dia.");
             Tercero = SqlStr.ToString();

             SqlStr = new StringBuilder("     Para constancia firman  las  partes  el  presente  finiquito en dos " );
            SqlStr.Append("ejemplares, quedando uno de ellos en poder de cada parte.");
            Constancia = SqlStr.ToString();
            // The return value comes from LiqSue: the tables gathered above and the wording, which
            // is also in the P_ properties set above.
            return LiqSue();
        }
        /// <summary>
        /// Packs the settlement into a new DataSet: copies of Dcodmmaa, Finiquit and Maep_10 under
        /// those names plus a one-row Textos table with the five paragraphs, the city and the date.
        /// Copies are needed because a DataTable cannot join a second DataSet. It reads fields
        /// Finiquito1 fills, so on a fresh object the first Copy throws NullReferenceException. The
        /// result is also kept in DsFiniquito.
        /// </summary>
        public DataSet LiqSue()
        {
            DataSet dS = new DataSet();
            string[] NomTablas = { "Dcodmmaa", "Finiquit", "Maep_10" };
            DataTable[] Tbls = { Dcodmmaa, Finiquit, Maep_10 };
            for (int i = 0; i < Tbls.Length; i++)
            {
                DataTable Dt = Tbls[i].Copy();
                Dt.TableName = NomTablas[i];
                dS.Tables.Add(Dt);
            }
            dS.Tables.Add(Textos(new string[,] { { "En", En }, { "Primero", Primero }, { "Segundo", Segundo },
                { "Tercero", Tercero }, { "Constancia", Constancia }, { "CiudadFiniq", CiudadFiniquito },
                { "FechaFiniq", FechaFiniq.ToShortDateString() } }));
            DsFiniquito = dS;
            return dS;
         }

        /// <summary>
        /// Una tabla "Textos" de una fila: cada par {columna, texto} es una columna.
        /// </summary>
        DataTable Textos(string[,] Partes)
        {
            // Columns are typed string and filled in the same order as the pairs, so Dr[i] lines
            // up with column i; a repeated name throws DuplicateNameException. Example:
            // {{"A","x"},{"B","y"}} gives columns A and B and one row x, y.
            DataTable Dt = new DataTable("Textos");
            for (int i = 0; i < Partes.GetLength(0); i++)
                Dt.Columns.Add(Partes[i, 0], typeof(string));
            DataRow Dr = Dt.NewRow();
            for (int i = 0; i < Partes.GetLength(0); i++)
                Dr[i] = Partes[i, 1];
            Dt.Rows.Add(Dr);
            return Dt;
        }

       

        /// <summary>
        /// Lists the FINIQUIT rows of the current client, newest FINFET first. A blank Mes returns
        /// every month; otherwise only rows whose FINMES equals the year followed by mesp(Mes). A
        /// non-numeric Año becomes 0 and a non-numeric Mes throws FormatException.
        /// </summary>
        public DataTable ListadoFiniquito(string Empresa,string Mes, string Año)
        {
            Subruti Reng = new Subruti();
          
            StringBuilder SqlStr = new StringBuilder(" WHERE FINEMP=" + ClassParametros.RutCliente.ToString());
            if (Mes.Trim().Length > 0)
            {
                int AñoNum = 0;
                int.TryParse(Año.Trim(), out AñoNum);
                // The test is written value first, as '2015'+month = FINMES, which filters the
                // same way as FINMES = value.
                SqlStr.Append(" AND " + AñoNum.ToString() + Reng.mesp(Convert.ToInt32(Mes)) + "=FINMES");
            }
            SqlStr.Append(" ORDER BY FINFET DESC");
            return Reng.Tabla("FINIQUIT", SqlStr.ToString(),
                ClassParametros.ConexionDbf);
        }
        /// <summary>
        /// Maps a numeric code to the label at that position in a list chosen by Cual, so 0 gives
        /// NO DEFINIDO in every list. Example: ("CONTRATO", "2") returns PLAZO FIJO. An unknown
        /// Cual leaves an empty list, so any code throws IndexOutOfRangeException, as does a code
        /// past the end; non-numeric Codigo throws FormatException.
        /// </summary>
        public string Descripcion(string Cual, string Codigo)
        {
            string[] Lista = new string[0];
            switch (Cual)
            {
                case "ECIVIL":
                    Lista = new[] { "NO DEFINIDO", "SOLTERO", "CASADO", "VIDO",
                                       "SEPARADO" };
                    break;
                case "PACTADO":
                    Lista = new[] { "NO DEFINIDO", "PESOS", "UF", "7% +PESOS", "7% + UF" };
                    break;
                case "CONTRATO":
                    Lista = new[] { "NO DEFINIDO", "INDEFINIDO", "PLAZO FIJO", "OBRA" };
                    break;
                case "CESANTIA":
                    Lista = new[] { "NO DEFINIDO", "NO", "SI" };
                    break;
            }
            return Lista[Convert.ToInt32(Codigo)];
        }
               
        /// <summary>
        /// Builds one row per worker with income totals for a yearly Ccaf declaration. Workers come
        /// from month 6's personnel book of año; their DTOTBAS amounts are summed from the detail
        /// books of months 1 to 6 of año and, for workers whose MTICON is not 1, also months 7 to
        /// 12 of the year before. Only RemE receives amounts, so RemT equals RemE. SoloCargas keeps
        /// workers with a positive MCARGA, MCARGA1 or MCARGA2.
        /// </summary>
        public DataTable CcafIngresos(string año, Boolean SoloCargas)
        {
            Subruti Reng = new Subruti();
            DataTable Temp = new DataTable();
            // ArchivoIngCcaf reads these columns by name, so renaming one breaks every file
            // layout.
            Temp.Columns.Add("Corr", typeof(int));
            Temp.Columns.Add("RutE", typeof(int));
            Temp.Columns.Add("DvEm", typeof(string));
            Temp.Columns.Add("RutA", typeof(int));
            Temp.Columns.Add("DvAf", typeof(string));
            Temp.Columns.Add("Nomb", typeof(string));
            Temp.Columns.Add("Año", typeof(int));
            Temp.Columns.Add("RemE", typeof(long));
            Temp.Columns.Add("RemO", typeof(long));
            Temp.Columns.Add("RemI", typeof(long));
            Temp.Columns.Add("RemS", typeof(long));
            Temp.Columns.Add("RemP", typeof(long));
            Temp.Columns.Add("RemT", typeof(long));
            Temp.Columns.Add("Mese", typeof(int));
            Temp.Columns.Add("Prom", typeof(long));
            Temp.Columns.Add("Tcon", typeof(int));
            Temp.Columns.Add("Djur", typeof(int));
            /// recuperar los datos del personal contractual y los honorarios
            DataTable Dt = new DataTable();
            string Libro = "";
            DataRow[] DrC;
            DataRow DrTemp;
            Boolean Hono = false;
            // One adapter on the client connection is reused, with only its command text changed
            // for each book.
            OleDbDataAdapter cnaP = new OleDbDataAdapter("", ClassParametros.ConexionCliente);
            StringBuilder SqlStr = new StringBuilder();
            // The loop covers month 6 only, so workers are taken from that single personnel book.
            for (int i = 6; i <= 6; i++)
            {
                // For año '2015' the book is P, the client code, mesp(6) and '15'; año shorter
                // than four characters throws from Substring(2, 2).
                Libro = "P" + ClassParametros.CodigoCliente.ToString() +
                Reng.mesp(i) + año.Substring(2, 2);
                SqlStr = new StringBuilder("SELECT * FROM " + Libro);
                if (SoloCargas)
                    SqlStr.Append(" WHERE MCARGA>0 OR MCARGA1>0 OR MCARGA2>0");
                cnaP.SelectCommand.CommandText = SqlStr.ToString();
                Dt = new DataTable();
                cnaP.Fill(Dt);
                Reng.LlenaEspacioNulo(new string[] { "MAPPAT", "MAPMAT", "MNOMBR" }, true, 0, ref Dt, "c");
                for (int j = 0; j < Dt.Rows.Count; j++)
                {
                    // A rut already in Temp only updates Tcon, so when a rut repeats the last
                    // row's contract type wins; any MTICON other than '1' gives Tcon 2 and turns
                    // on the previous-year pass.
                    DrC = Temp.Select("RutA=" + Dt.Rows[j]["MRUT"]);
                    if (DrC.Length > 0)
                    {
                        if (Dt.Rows[j]["MTICON"].ToString() == "1")
                            DrC[0]["Tcon"] = 1;
                        else
                        {
                            DrC[0]["Tcon"] = 2;
                            Hono = true;
                        }
                    }
                    else
                    {
                        // New rows start all amounts and counters at 0 because the sums below use
                        // Convert.ToInt64, which throws on DBNull; Djur starts at 1.
                        DrTemp = Temp.NewRow();
                        DrTemp["RutE"] = ClassParametros.RutCliente;
                        DrTemp["DvEm"] = Reng.validarut(ClassParametros.RutCliente);
                        DrTemp["RutA"] = Dt.Rows[j]["MRUT"].ToString();
                        DrTemp["DvAf"] = Reng.validarut(Convert.ToInt32(Dt.Rows[j]["MRUT"].ToString()));
                        // Nomb is MAPPAT, MAPMAT and MNOMBR joined by single spaces and
                        // upper-cased; ArchivoIngCcaf later splits it back on spaces.
                        DrTemp["Nomb"] = (Dt.Rows[j]["MAPPAT"].ToString().Trim() + " " +
                        Dt.Rows[j]["MAPMAT"].ToString().Trim() + " " + Dt.Rows[j]["MNOMBR"].ToString().Trim()).ToUpper();
                        DrTemp["Año"] = año;
                        DrTemp["RemE"] = 0;
                        DrTemp["RemO"] = 0;
                        DrTemp["RemI"] = 0;
                        DrTemp["RemS"] = 0;
                        DrTemp["RemP"] = 0;
                        DrTemp["RemT"] = 0;
                        DrTemp["Mese"] = 0;
                        DrTemp["Prom"] = 0;
                        DrTemp["Djur"] = 1;
                        if (Dt.Rows[j]["MTICON"].ToString() == "1")
                            DrTemp["Tcon"] = 1;
                        else
                        {
                            DrTemp["Tcon"] = 2;
                            Hono = true;
                        }
                        Temp.Rows.Add(DrTemp);
                    }
                }
            }
            // Each detail row of a listed worker adds its DTOTBAS to RemE and 1 to Mese, so two
            // rows for one worker in one book count that month twice; ruts not in Temp are
            // ignored.
            for (int i = 1; i <= 6; i++)
            {
                Libro = "D" + ClassParametros.CodigoCliente.ToString() +
                Reng.mesp(i) + año.Substring(2, 2);
                cnaP.SelectCommand.CommandText = "SELECT DARUT,DTOTBAS FROM " + Libro;
                Dt = new DataTable();
                cnaP.Fill(Dt);
                Reng.LlenaCeroNulo(new string[] { "DTOTBAS" }, 0, ref Dt, true);
                for (int j = 0; j < Dt.Rows.Count; j++)
                {
                    DrC = Temp.Select("RutA=" + Dt.Rows[j]["DARUT"]);
                    if (DrC.Length > 0)
                    {
                        DrC[0]["RemE"] = Convert.ToInt64(DrC[0]["RemE"]) + Convert.ToInt64(Dt.Rows[j]["DTOTBAS"]);
                        DrC[0]["Mese"] = Convert.ToInt64(DrC[0]["Mese"]) + 1;
                    }

                }
            }
            // Runs only when some worker had Tcon 2, and then only for those workers; here just
            // the first matching detail row per book is added.
            if (Hono)
            {
                for (int i = 7; i <= 12; i++)
                {
                    // The previous year is Convert.ToInt32(año) minus one, e.g. '2015' gives 2014
                    // and the suffix '14'.
                    Libro = "D" + ClassParametros.CodigoCliente.ToString() +
                    Reng.mesp(i) + (Convert.ToInt32(año) - 1).ToString().Substring(2, 2);
                    cnaP.SelectCommand.CommandText = "SELECT DARUT,DTOTBAS FROM " + Libro;
                    Dt = new DataTable();
                    cnaP.Fill(Dt);
                    Reng.LlenaCeroNulo(new string[] { "DTOTBAS" }, 0, ref Dt, true);
                    for (int j = 0; j < Temp.Rows.Count; j++)
                    {
                        if (Temp.Rows[j]["Tcon"].ToString() == "2")
                        {
                            DrC = Dt.Select("DARUT=" + Temp.Rows[j]["RutA"]);
                            if (DrC.Length > 0)
                            {
                                Temp.Rows[j]["RemE"] = Convert.ToInt64(Temp.Rows[j]["RemE"]) + Convert.ToInt64(DrC[0]["DTOTBAS"]);
                                Temp.Rows[j]["Mese"] = Convert.ToInt64(Temp.Rows[j]["Mese"]) + 1;
                            }
                        }
                    }

                }
            }
            // Prom is the integer average of RemE over the months counted: RemE 1,000,001 over
            // Mese 6 gives 166,666. It stays 0 when either is 0, which also avoids dividing by
            // zero. Corr numbers rows from 1 in table order.
            for (int j = 0; j < Temp.Rows.Count; j++)
            {
                Temp.Rows[j]["RemT"] = Convert.ToInt64(Temp.Rows[j]["RemE"])
                    + Convert.ToInt64(Temp.Rows[j]["RemO"]) +
                    Convert.ToInt64(Temp.Rows[j]["RemI"]) +
                    Convert.ToInt64(Temp.Rows[j]["RemS"]) +
                    Convert.ToInt64(Temp.Rows[j]["RemP"]);
                if (Convert.ToInt64(Temp.Rows[j]["RemE"]) > 0 && Convert.ToInt64(Temp.Rows[j]["Mese"]) > 0)
                    Temp.Rows[j]["Prom"] = Convert.ToInt64(Temp.Rows[j]["RemE"]) / Convert.ToInt64(Temp.Rows[j]["Mese"]);
                Temp.Rows[j]["Corr"] = j + 1;
            }
            return Temp;
        }
        /// <summary>
        /// Same worker selection and sources as CcafIngresos, but spread by month: each month gets
        /// its own RemE, RemO, RemI, RemS, RemP and RemT column, suffixed with mesp of the month.
        /// Months 1 to 6 come from año and 7 to 12 from the year before, the latter only for Tcon 2
        /// workers. Nomb here starts with MNOMBR, and no average is computed.
        /// </summary>
        public DataTable DjCcaf(string año, string Opciones, Boolean SoloCargas)
        {
            Subruti Reng = new Subruti();
            DataTable Temp = new DataTable("CcafIng");
            Temp.Columns.Add("RutA", typeof(int));
            Temp.Columns.Add("DvAf", typeof(string));
            Temp.Columns.Add("Nomb", typeof(string));
            // Twelve months times six amounts gives 72 month columns after RutA, DvAf and Nomb;
            // Tcon and Mese follow them.
            for (int i = 1; i <= 12; i++)
            {
                Temp.Columns.Add("RemE" + Reng.mesp(i), typeof(long));
                Temp.Columns.Add("RemO" + Reng.mesp(i), typeof(long));
                Temp.Columns.Add("RemI" + Reng.mesp(i), typeof(long));
                Temp.Columns.Add("RemS" + Reng.mesp(i), typeof(long));
                Temp.Columns.Add("RemP" + Reng.mesp(i), typeof(long));
                Temp.Columns.Add("RemT" + Reng.mesp(i), typeof(long));
            }
            Temp.Columns.Add("Tcon", typeof(int));
            Temp.Columns.Add("Mese", typeof(int));
            /// recuperar los datos del personal contractual y los honorarios
            DataTable Dt = new DataTable();
            string Libro = "";
            DataRow[] DrC;
            DataRow DrTemp;
            Boolean Hono = false;
            OleDbDataAdapter cnaP = new OleDbDataAdapter("", ClassParametros.ConexionCliente);
            for (int i = 6; i <= 6; i++)
            {
                Libro = "P" + ClassParametros.CodigoCliente.ToString() +
                Reng.mesp(i) + año.Substring(2, 2);
                if (SoloCargas)
                    cnaP.SelectCommand.CommandText = "SELECT * FROM " + Libro + " WHERE MCARGA>0 OR MCARGA1>0 OR MCARGA2>0";
                else
                    cnaP.SelectCommand.CommandText = "SELECT * FROM " + Libro;
                Dt = new DataTable();
                cnaP.Fill(Dt);
                Reng.LlenaEspacioNulo(new string[] { "MNOMBR", "MAPPAT", "MAPMAT" }, true, 0, ref Dt, "c");
                for (int j = 0; j < Dt.Rows.Count; j++)
                {
                    DrC = Temp.Select("RutA=" + Dt.Rows[j]["MRUT"]);
                    if (DrC.Length > 0)
                    {
                        if (Dt.Rows[j]["MTICON"].ToString() == "1")
                            DrC[0]["Tcon"] = 1;
                        else
                        {
                            DrC[0]["Tcon"] = 2;
                            Hono = true;
                        }
                    }
                    else
                    {
                        DrTemp = Temp.NewRow();

                        DrTemp["RutA"] = Dt.Rows[j]["MRUT"].ToString();
                        DrTemp["DvAf"] = Reng.validarut(Convert.ToInt32(Dt.Rows[j]["MRUT"].ToString()));
                        DrTemp["Nomb"] = (Dt.Rows[j]["MNOMBR"].ToString().Trim() + " " +
                        Dt.Rows[j]["MAPPAT"].ToString().Trim() + " " + Dt.Rows[j]["MAPMAT"].ToString().Trim()).ToUpper();

                        // Every month column is set to 0 so the later Convert.ToInt64 sums never
                        // meet DBNull.
                        for (int Mes = 1; Mes <= 12; Mes++)
                        {
                            DrTemp["RemE" + Reng.mesp(Mes)] = 0;
                            DrTemp["RemO" + Reng.mesp(Mes)] = 0;
                            DrTemp["RemI" + Reng.mesp(Mes)] = 0;
                            DrTemp["RemS" + Reng.mesp(Mes)] = 0;
                            DrTemp["RemP" + Reng.mesp(Mes)] = 0;
                            DrTemp["RemT" + Reng.mesp(Mes)] = 0;
                        }
                        if (Dt.Rows[j]["MTICON"].ToString() == "1")
                            DrTemp["Tcon"] = 1;
                        else
                        {
                            DrTemp["Tcon"] = 2;
                            Hono = true;
                        }
                        DrTemp["Mese"] = 0;
                        Temp.Rows.Add(DrTemp);
                    }
                }
            }
            for (int i = 1; i <= 6; i++)
            {
                Libro = "D" + ClassParametros.CodigoCliente.ToString() +
                Reng.mesp(i) + año.Substring(2, 2);
                cnaP.SelectCommand.CommandText = "SELECT DARUT,DTOTBAS FROM " + Libro;
                Dt = new DataTable();
                cnaP.Fill(Dt);
                Reng.LlenaCeroNulo(new string[] { "DTOTBAS" }, 0, ref Dt, true);
                for (int j = 0; j < Dt.Rows.Count; j++)
                {
                    // Amounts go into the column of book month i, and Mese counts every matching
                    // row across all books, not distinct months.
                    DrC = Temp.Select("RutA=" + Dt.Rows[j]["DARUT"]);
                    if (DrC.Length > 0)
                    {
                        DrC[0]["RemE" + Reng.mesp(i)] = Convert.ToInt64(DrC[0]["RemE" + Reng.mesp(i)]) + Convert.ToInt64(Dt.Rows[j]["DTOTBAS"]);
                        DrC[0]["Mese"] = Convert.ToInt64(DrC[0]["Mese"]) + 1;
                    }

                }
            }
            if (Hono)
            {
                for (int i = 7; i <= 12; i++)
                {
                    Libro = "D" + ClassParametros.CodigoCliente.ToString() +
                    Reng.mesp(i) + (Convert.ToInt32(año) - 1).ToString().Substring(2, 2);
                    cnaP.SelectCommand.CommandText = "SELECT DARUT,DTOTBAS FROM " + Libro;
                    Dt = new DataTable();
                    cnaP.Fill(Dt);
                    Reng.LlenaCeroNulo(new string[] { "DTOTBAS" }, 0, ref Dt, true);
                    for (int j = 0; j < Temp.Rows.Count; j++)
                    {
                        if (Temp.Rows[j]["Tcon"].ToString() == "2")
                        {
                            DrC = Dt.Select("DARUT=" + Temp.Rows[j]["RutA"]);
                            if (DrC.Length > 0)
                            {
                                Temp.Rows[j]["RemE" + Reng.mesp(i)] = Convert.ToInt64(Temp.Rows[j]["RemE" + Reng.mesp(i)])
                                    + Convert.ToInt64(DrC[0]["DTOTBAS"]);
                                Temp.Rows[j]["Mese"] = Convert.ToInt64(Temp.Rows[j]["Mese"]) + 1;
                            }
                        }
                    }

                }
            }
            // Any Opciones other than Totalizado leaves every RemT column at 0; with it, each
            // month's RemT is the sum of that month's five other columns.
            if (Opciones == "Totalizado")
            {
                for (int j = 0; j < Temp.Rows.Count; j++)
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        Temp.Rows[j]["RemT" + Reng.mesp(i)] = Convert.ToInt64(Temp.Rows[j]["RemE" + Reng.mesp(i)]) +
                            Convert.ToInt64(Temp.Rows[j]["RemO" + Reng.mesp(i)]) +
                            Convert.ToInt64(Temp.Rows[j]["RemI" + Reng.mesp(i)]) +
                            Convert.ToInt64(Temp.Rows[j]["RemS" + Reng.mesp(i)]) +
                            Convert.ToInt64(Temp.Rows[j]["RemP" + Reng.mesp(i)]);
                    }
                }
            }
            return Temp;
        }

        /// <summary>
        /// Writes the Ccaf income file for Año into the 999 folder under CarpetaSistema, named
        /// after the client rut, in the layout chosen by Formato and Caja, and ends with a message
        /// naming the file. The CSV layouts are written line by line from CcafIngresos; .XLS is
        /// exported from the grid in Dtg. Any other Formato writes nothing but still shows the
        /// message with an empty file name.
        /// </summary>
        public void ArchivoIngCcaf(string Caja, string Formato, string Año, ref DataGridView Dtg, Boolean SoloCargas)
        {

            Subruti Reng = new Subruti();
            StringBuilder Texto = new StringBuilder();
            string Archivo = "";
            System.IO.StreamWriter File;
            //aqui recupero el numero de adherente en el maestro de empresa
            DataTable Dt = Reng.Tabla("MAEP_10", " WHERE MAEPRUT=" + ClassParametros.RutCliente.ToString(),
                ClassParametros.ConexionDbf);
            if (Formato == ".CSV (virtual)")
            {
                Archivo = ClassParametros.RutCliente.ToString() + ".csv";
                DataTable Dtt = CcafIngresos(Año, SoloCargas);
                // A StreamWriter given only a path creates or overwrites the file; the 999 folder
                // must already exist, otherwise DirectoryNotFoundException.
                File = new System.IO.StreamWriter(ClassParametros.CarpetaSistema + "\\999\\" + Archivo);
                for (int i = 0; i < Dtt.Rows.Count; i++)
                {
                    // Texto is reused for every line, so it is emptied first.
                    Texto.Remove(0, Texto.Length);
                    Texto.Append(Dtt.Rows[i]["RutA"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["DvAf"].ToString() + ";");
                    // The name is split on single spaces and each of the first three parts is cut
                    // to 24 characters; missing parts leave an empty field. Example: 'A B C D'
                    // writes A;B;C; and drops D.
                    string[] MyNombre = Nomb(Dtt.Rows[i]["Nomb"].ToString().Trim());
                    if (MyNombre.Length > 0)
                        if (MyNombre[0].Length <= 24)
                            Texto.Append(MyNombre[0] + ";");
                        else
                            Texto.Append(MyNombre[0].Substring(0, 24) + ";");
                    else
                        Texto.Append(";");
                    if (MyNombre.Length > 1)
                        if (MyNombre[1].Length <= 24)
                            Texto.Append(MyNombre[1] + ";");
                        else
                            Texto.Append(MyNombre[1].Substring(0, 24) + ";");
                    else
                        Texto.Append(";");
                    if (MyNombre.Length > 2)
                        if (MyNombre[2].Length <= 24)
                            Texto.Append(MyNombre[2] + ";");
                        else
                            Texto.Append(MyNombre[2].Substring(0, 24) + ";");
                    else
                        Texto.Append(";");
                    Texto.Append(Dtt.Rows[i]["RemE"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["RemO"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["RemI"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["RemS"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["RemP"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["RemT"].ToString() + ";");
                    // For the Caja value tested here the line drops Tcon, ends Djur with a
                    // separator and then appends employer rut and digit, a fixed 0, representative
                    // rut and digit, today's date as year plus mesp of month and day, and the
                    // year; other values end the line at Djur.
                    if (Caja != "18 Septiembre")
                        Texto.Append(Dtt.Rows[i]["Tcon"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["Mese"].ToString() + ";");
                    Texto.Append(Dtt.Rows[i]["Prom"].ToString() + ";");
                    if (Caja != "18 Septiembre")
                        Texto.Append(Dtt.Rows[i]["Djur"].ToString());
                    else
                        Texto.Append(Dtt.Rows[i]["Djur"].ToString() + ";");
                    if (Caja == "18 Septiembre")
                    {
                        Texto.Append(Dtt.Rows[i]["RutE"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["DvEm"].ToString() + ";0;");
                        Texto.Append(Dt.Rows[0]["MAEPRRL"].ToString() + ";");
                        Texto.Append(Dt.Rows[0]["MAEPDRL"].ToString() + ";");
                        Texto.Append(DateTime.Now.Year.ToString() + Reng.mesp(DateTime.Now.Month) + Reng.mesp(DateTime.Now.Day) + ";");
                        Texto.Append(Dtt.Rows[i]["Año"].ToString());
                    }
                    File.WriteLine(Texto.ToString());
                }
                File.Close();
            }
            else
            {
                if (Formato == ".CSV (Correo Elect)")
                {
                    // This layout writes every column of CcafIngresos in a fixed order with the
                    // full name unsplit, and each line ends with a separator.
                    Archivo = ClassParametros.RutCliente.ToString() + ".csv";
                    DataTable Dtt = CcafIngresos(Año, SoloCargas);
                    File = new System.IO.StreamWriter(ClassParametros.CarpetaSistema + "\\999\\" + Archivo);
                    for (int i = 0; i < Dtt.Rows.Count; i++)
                    {
                        Texto.Remove(0, Texto.Length);
                        Texto.Append(Dtt.Rows[i]["Corr"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RutE"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["DvEm"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RutA"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["DvAf"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Nomb"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Año"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemE"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemO"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemI"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemS"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemP"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["RemT"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Mese"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Prom"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Tcon"].ToString() + ";");
                        Texto.Append(Dtt.Rows[i]["Djur"].ToString() + ";");
                        File.WriteLine(Texto.ToString());
                    }
                    File.Close();
                }
                else
                {
                    // Only for the Caja value tested below is the grid rebound to a reshaped
                    // table; for other values AExcel exports whatever the grid already shows.
                    if (Formato == ".XLS")
                    {
                        Archivo = ClassParametros.RutCliente.ToString() + ".XLS";
                        if (Caja == "La Araucana")
                        {
                            DataTable Dtt = CcafIngresos(Año, SoloCargas);
                            // SetOrdinal puts PERIODO, OFICINA and SUCURSAL first and the two
                            // surname columns at positions 8 and 9, counted after the earlier
                            // insertions; CODTRAMO and VALTRAMO are appended and left empty.
                            Dtt.Columns.Add("PERIODO", typeof(int)).SetOrdinal(0);
                            Dtt.Columns.Add("OFICINA", typeof(string)).SetOrdinal(1);
                            Dtt.Columns.Add("SUCURSAL", typeof(string)).SetOrdinal(2);
                            Dtt.Columns.Add("CODTRAMO", typeof(int));
                            Dtt.Columns.Add("VALTRAMO", typeof(int));
                            Dtt.Columns.Add("APELLIDOPA", typeof(string)).SetOrdinal(8);
                            Dtt.Columns.Add("APELLIDOMA", typeof(string)).SetOrdinal(9);
                            /// necesito configurar el dgv para darle un formato que no me centre los datos
                            /// cambiar por los datos que necesita la caja la araucana 

                            string[,] MyCampos = new string[14, 3] {
                            {"RutE","RUTEMPRESA","n"},{"DvEm","DVEMPRESA","c"},{"RutA","RUTAFILIADO","n"},
                            {"DvAf","DVAFILIADO","c"}, {"Nomb","NOMBREAFIL","c"},{"RemE","REMUNERAC","n"},{"RemO","OTRASREMU","n"},
                            {"RemI","RENTATRAI","n"}, {"RemS","SUBSIDIOS","n"}, {"RemP","PENSIONES","n"}, {"RemT","TOTALINGR","n"},
                            {"Mese","NROMESES","n"}, {"Prom","PROMMENS","n"}, {"Djur","DECLARAC","n"}
                            };
                            // Each MyCampos entry pairs a column with a header and an n or c type
                            // for FormateaColumDatagrid. PERIODO is the year followed by 06, e.g.
                            // Año '2015' gives 201506; a non-numeric Año throws FormatException.
                            for (int i = 0; i < Dtt.Rows.Count; i++)
                            {
                                Dtt.Rows[i]["PERIODO"] = Convert.ToInt32(Año + "06");
                                Dtt.Rows[i]["OFICINA"] = "001";
                                Dtt.Rows[i]["SUCURSAL"] = "001";
                                // The split name fills APELLIDOPA, APELLIDOMA and, reusing Nomb,
                                // the third part only; with 'A B C D' Nomb becomes C.
                                string[] MyNombre = Nomb(Dtt.Rows[i]["Nomb"].ToString().Trim());
                                if (MyNombre.Length > 0)
                                    Dtt.Rows[i]["APELLIDOPA"] = MyNombre[0];
                                else
                                    Dtt.Rows[i]["APELLIDOPA"] = "";
                                if (MyNombre.Length > 1)
                                    Dtt.Rows[i]["APELLIDOMA"] = MyNombre[1];
                                else
                                    Dtt.Rows[i]["APELLIDOMA"] = "";
                                if (MyNombre.Length > 2)
                                    Dtt.Rows[i]["Nomb"] = MyNombre[2];
                                else
                                    Dtt.Rows[i]["Nomb"] = "";
                            }
                            // Corr, Tcon and Año are left out of the grid and so out of the
                            // export.
                            Dtt.Columns.Remove("Corr");
                            Dtt.Columns.Remove("Tcon");
                            Dtt.Columns.Remove("Año");

                            // Marks the edits as accepted before the table is bound to the grid.
                            Dtt.AcceptChanges();
                            Dtg.DataSource = Dtt;
                            Reng.FormateaColumDatagrid(MyCampos, ref Dtg);

                        }
                        
                        // AExcel reads the grid, not Dtt, so the data bound to Dtg decides the
                        // file's content.
                        Reng.AExcel(ClassParametros.CarpetaSistema.ToString() + "\\999", Archivo, ref Dtg);
                    }
                }
            }
            MessageBox.Show("ARCHIVO " + Archivo + " CREADO EN " + ClassParametros.CarpetaSistema + "\\999");
        }

        string[] Nomb(string Texto)
        {
            // Split(' ') keeps empty entries, so two spaces in a row give an empty part that
            // shifts later parts; an empty string yields one empty part.
            return Texto.Split(' ');
        }

        //Parte WEB

        string were(bool Limpio,bool Todos)
        {
            if (Limpio)
                Were = "";
            else
            {
                if(Todos)
                    Were = " WHERE PerEmpresa=" + PerEmpresa.ToString() + " AND PerMes=" + PerMes.ToString() + " AND PerAño=" + PerAño.ToString();
                else
                    Were = " WHERE PerEmpresa=" + PerEmpresa.ToString() + " AND PerMes=" + PerMes.ToString() + " AND PerAño=" + PerAño.ToString() +
                  "  AND Rut=" + Rut.ToString();
            }
            return Were;
        }
        public string WereCc(string Cc)
        {
            // Period filter for all workers, then the cost centre and an ApPat order; Were keeps
            // only the period part. A non-numeric Cc becomes 0.
            StringBuilder SqlStr = new StringBuilder(were(false,true));
            int CcNum = 0;
            int.TryParse(Cc, out CcNum);
            SqlStr.Append(" and CcCodigo=" + CcNum.ToString());
            SqlStr.Append(" order by ApPat");
            return SqlStr.ToString();
        }
        public void Recupera(Boolean Dbf)
        {
            // Loads one worker, chosen by Rut and the period, into the fields. It first resets
            // them so nothing of a previous worker remains, then reads the Personal table (Dbf
            // false) or the legacy personnel book (Dbf true). With Rut 0 or less nothing changes.
            if (Rut > 0)
            {
                ApPat = "";
                ApMat = "";
                Nombres = "";
                AfpCod = 0;
                AfpNom = "";
                AfpPorc = 0;
                IsaCodigo = 0;
                FInicio = new DateTime(1900, 1, 1);
                FNacim = new DateTime(1900, 1, 1);
                CargoCodigo = 0;
                CcCodigo = 0;
                CfNormal = 0;
                CfInvalida = 0;
                CfMaternal = 0;
                CfSueldo = 0;
                TipoSueldo = 0;
                Sueldo = 0;
                EstadoCivilCodigo = 0;
                PactadoCodigo = 0;
                PactadoVAlor = 0;
                Direcion = "";
                Fono = "";
                Celular = "";
                ComunaCod = "";
                CiudadCod = "";
                ContratoCodigo = 0;
                SegCesantiaCod = 0;
                SegCesantiaPorc = 0;
                FTermino = System.Convert.ToDateTime("01/01/1900");
                Nacionalidad = true;
                GratiTipo = 0;
                GratiValor = 0;
                Movilizacion = 0;
                Colacion = 0;
                Jubilado = 0;
                SegCesantia = true;
                SegCes11Años = false;
                //Estos son los puestos que si debo cargar.
                Jubilado = 1;
                AfpCod = 0;
                ApvInstituc = 0;
                ApvTipo = 0;
                Banco = 0;
                CargoCodigo = 0;
                CcCodigo = 0;
                Ciudad = "";
                Comuna = "";
                FomaPago = 1;
                EstadoCivilCodigo = 1;
                IsaCodigo = 0;
                SegCesantiaCod = 0;
                ContratoCodigo = 2;
                PactadoCodigo = 0;
                TipoCtaBancaria = 0;
                GratiTipo = 1;
                TipoSueldo = 1;
                Sexo = 1;
                PactadoCodigo = 1;
                DepConvenido = 0;
                GratZona = 1;
                AfpAhorro = 0;
                SueEmpre = false;
                if (!Dbf)
                {
                    // Called for its side effect: Were now filters by period and Rut for the query
                    // below.
                    were(false,false);
                    ClassBaseDatos Dat = new ClassBaseDatos();
                    DataTable Temp = Dat.TablaConFiltro(Tabla[0],
                        "SELECT * FROM " + Tabla[0] + Were);
                    string[] Campo = { "SegCesantia" };
                    Dat.LlenaCeroNulo(Campo, 0, ref Temp, true);

                    // PerDts keeps the rows even when empty; with no row the fields stay at the
                    // defaults, and the name fields set by CargaNombres keep what they held.
                    PerDts = Temp;
                    if (Temp.Rows.Count > 0)
                    {
                        Cargadatos(Temp, 0);
                    }
                }
                else
                {
                    // RecuperaDbf with this rut reads only the matching row; if the book file is
                    // missing it changes nothing and the defaults remain.
                    RecuperaDbf(false, Rut);
                    CargaNombres();
                }
            }
        }
        public void Cargadatos(DataTable Dt, int Reg)
        {
            // Copies row Reg of a Personal table into the fields, then looks up the display names.
            // Most numeric and date columns go through Convert on their text, so an empty or null
            // value throws FormatException; only Banco, CtaBancaria and TipoCtaBancaria fall back
            // to 0. Dates parse with the current culture, and Reg must be a valid row index.
            ClassBaseDatos Dat = new ClassBaseDatos();
            Dv = Dt.Rows[Reg]["Dv"].ToString();
            ApPat = Dt.Rows[Reg]["ApPat"].ToString();
            ApMat = Dt.Rows[Reg]["ApMat"].ToString();
            Nombres = Dt.Rows[Reg]["Nombres"].ToString();
            AfpCod = Convert.ToInt32(Dt.Rows[Reg]["AfpCod"].ToString());
            IsaCodigo = Convert.ToInt32(Dt.Rows[Reg]["IsaCodigo"].ToString());
            FInicio = Convert.ToDateTime(Dt.Rows[Reg]["FInicio"].ToString());
            FNacim = Convert.ToDateTime(Dt.Rows[Reg]["FNacim"].ToString());
            CargoCodigo = Convert.ToInt32(Dt.Rows[Reg]["CargoCodigo"].ToString());
            CcCodigo = Convert.ToInt32(Dt.Rows[Reg]["CcCodigo"].ToString());
            CfNormal = Convert.ToInt32(Dt.Rows[Reg]["CfNormal"].ToString());
            CfInvalida = Convert.ToInt32(Dt.Rows[Reg]["CfInvalida"].ToString());
            CfMaternal = Convert.ToInt32(Dt.Rows[Reg]["CfMaternal"].ToString());
            CfSueldo = Convert.ToInt32(Dt.Rows[Reg]["CfSueldo"].ToString());
            TipoSueldo = Convert.ToInt32(Dt.Rows[Reg]["TipoSueldo"].ToString());

            Sueldo = Convert.ToInt32(Dt.Rows[Reg]["Sueldo"].ToString());
            EstadoCivilCodigo = Convert.ToInt32(Dt.Rows[Reg]["EstadoCivilCodigo"].ToString());
            PactadoCodigo = Convert.ToInt32(Dt.Rows[Reg]["PactadoCodigo"].ToString());
            PactadoVAlor = Convert.ToDouble(Dt.Rows[Reg]["PactadoVAlor"].ToString());
            Direcion = Dt.Rows[Reg]["Direcion"].ToString();
            Numero = Dt.Rows[Reg]["Numero"].ToString().Trim();
            Oficina = Dt.Rows[Reg]["Oficina"].ToString().Trim();
            Fono = Dt.Rows[Reg]["Fono"].ToString();
            Celular = Dt.Rows[Reg]["Celular"].ToString();
            ComunaCod = Dt.Rows[Reg]["ComunaCod"].ToString();
            CiudadCod = Dt.Rows[Reg]["CiudadCod"].ToString();
            ContratoCodigo = Convert.ToInt32(Dt.Rows[Reg]["ContratoCodigo"].ToString());
            // The boolean columns are read through DevBooleano rather than Convert.
            SegCesantia = Dat.DevBooleano(Dt.Rows[Reg], "SegCesantia");
            SegCesantiaCod = Convert.ToInt32(Dt.Rows[Reg]["SegCesantiaCod"].ToString());

            FTermino = Convert.ToDateTime(Dt.Rows[Reg]["FTermino"].ToString());
            Nacionalidad = Dat.DevBooleano(Dt.Rows[Reg], "Nacionalidad");
            GratiTipo = Convert.ToInt32(Dt.Rows[Reg]["GratiTipo"].ToString());
            GratiValor = Convert.ToInt32(Dt.Rows[Reg]["GratiValor"].ToString());
            Movilizacion = Convert.ToInt32(Dt.Rows[Reg]["Movilizacion"].ToString());
            Colacion = Convert.ToInt32(Dt.Rows[Reg]["Colacion"].ToString());

            FomaPago = Convert.ToInt32(Dt.Rows[Reg]["FomaPago"].ToString());
            Jubilado = Convert.ToInt32(Dt.Rows[Reg]["Jubilado"].ToString());

            Sexo = Convert.ToInt32(Dt.Rows[Reg]["Sexo"].ToString());

            DepConvenido = Convert.ToInt32(Dt.Rows[Reg]["DepConvenido"].ToString());
            GratZona = Convert.ToInt32(Dt.Rows[Reg]["GratZona"].ToString());

            ApvTipo = Convert.ToInt32(Dt.Rows[Reg]["ApvTipo"].ToString());
            ApvInstituc = Convert.ToInt32(Dt.Rows[Reg]["ApvInstituc"].ToString());
            ApvValor = Convert.ToDouble(Dt.Rows[Reg]["ApvValor"].ToString());
            AfpAhorro = Convert.ToInt32(Dt.Rows[Reg]["AfpAhorro"].ToString());
            SueEmpre = Dat.DevBooleano(Dt.Rows[Reg], "SueEmpre");

            SegCes11Años = Dat.DevBooleano(Dt.Rows[Reg], "SegCes11Años");
            // This 1 is always overwritten below, since int.TryParse sets 0 when parsing fails;
            // the only fallback to 1 is the FomaPago 3 rule. Example: FomaPago 3 with a blank type
            // gives 1, FomaPago 1 with a blank type gives 0.
            TipoCtaBancaria = 1;
            int.TryParse(Dt.Rows[Reg]["Banco"].ToString(), out Banco);
            long.TryParse(Dt.Rows[Reg]["CtaBancaria"].ToString(), out CtaBancaria);
            int.TryParse(Dt.Rows[Reg]["TipoCtaBancaria"].ToString(), out TipoCtaBancaria);
            if (FomaPago == 3 && TipoCtaBancaria == 0)
                TipoCtaBancaria = 1;
            // Runs after every code field is set, because each display name is looked up from its
            // code.
            CargaNombres();
        }
        /// recupera los datos de personal antiguo; con SoloRut, solo los de ese trabajador
        public void RecuperaDbf(Boolean graba, int SoloRut = 0)
        {
            // Reads the period's legacy personnel book and maps each row into the fields; with
            // graba true each mapped row is saved through Graba, so SoloRut 0 copies the whole
            // book into the Personal table. With graba false and SoloRut 0 the fields end holding
            // the last row. When the book file is not in the client's folder nothing happens.
            Subruti Reng = new Subruti();
            // Book name: P, client code, mesp(PerMes) and the third and fourth digits of the year,
            // e.g. 2015 gives '15'.
            string Libro = "P" + ClassParametros.CodigoCliente.ToString() +
                Reng.mesp(PerMes) + PerAño.ToString().Substring(2, 2);
            /// los campos a inicializar
            string[] Campos = { "MRUT", "MESCIV", "MCARGO", "MCENCO", "MTICON", "MTIPSU", "MVALSU",  "MGRATI", "MCARGA", "MCARGA1",
                     "MCARGA2",  "MBONO","MCODAF", "MAHORR", "MCODIS", "MTICOT",  "MPACTA", "MSEXO", "MMOVIL", "MCOLAC", "MSUFAM",
                       "MFPAGO", "MNUMCT", "MBANCO", "MGRZON", "MAHOTIP", "MAHOINS", "MAHOMON", "MSEGCES", "MDEPCOM", "MSEGINS","MJUBILA","MNACION", "MSC11" , "MSUEEMP" };
            /// los campos de string
            string[] Campos1 = { "MDIG", "MAPPAT", "MAPMAT", "MNOMBR", "MDIREC", "MCOMUN", "MCIUDA", "MFONO" };
            /// los campos date
            string[] Campos2 = { "MFINIC", "MFTERM", "MFNACI", "MFECAMB" };
            DataTable Temp;
            /// libro nuevo
            if (Reng.ExisteArchivo(ClassParametros.CarpetaSistema + "\\"+ClassParametros.CodigoCliente.ToString(), Libro + ".DBF"))
            {
                Temp = Reng.Tabla(Libro, "", ClassParametros.ConexionCliente);
                //Un campo Numerico
                if (!Temp.Columns.Contains("MSUEEMP"))
                    Temp.Columns.Add("MSUEEMP", typeof(int));

                /// vuelvo cero todos los campos numericos
                Reng.LlenaCeroNulo(Campos, 0, ref Temp, true);
                /// vuelvo espacio todos los caracteres de la tabla
                Reng.LlenaEspacioNulo(Campos1, true, 0, ref Temp, "c");
                /// vuelvo espacio todos los fechas de la tabla
                Reng.LlenaEspacioNulo(Campos2, true, 0, ref Temp, "f");
                for (int i = 0; i < Temp.Rows.Count; i++)
                {
                    // With SoloRut set, rows of other workers are skipped before any field is
                    // touched.
                    if (SoloRut > 0 && Convert.ToInt32(Temp.Rows[i]["MRUT"].ToString()) != SoloRut)
                        continue;
                    /// llamo a las variables que pasare a los datos del personal
                    Rut = Convert.ToInt32(Temp.Rows[i]["MRUT"].ToString());
                    Dv = Temp.Rows[i]["MDIG"].ToString();
                    ApPat = Temp.Rows[i]["MAPPAT"].ToString();
                    ApMat = Temp.Rows[i]["MAPMAT"].ToString();
                    Nombres = Temp.Rows[i]["MNOMBR"].ToString();
                    AfpCod = Convert.ToInt32(Temp.Rows[i]["MCODAF"].ToString());
                    IsaCodigo = Convert.ToInt32(Temp.Rows[i]["MCODIS"].ToString());
                    FInicio = Convert.ToDateTime(Temp.Rows[i]["MFINIC"].ToString());
                    FNacim = Convert.ToDateTime(Temp.Rows[i]["MFNACI"].ToString());
                    CargoCodigo = Convert.ToInt32(Temp.Rows[i]["MCARGO"].ToString());
                    CcCodigo = Convert.ToInt32(Temp.Rows[i]["MCENCO"].ToString());
                    CfNormal = Convert.ToInt32(Temp.Rows[i]["MCARGA"].ToString());
                    CfInvalida = Convert.ToInt32(Temp.Rows[i]["MCARGA1"].ToString());
                    CfMaternal = Convert.ToInt32(Temp.Rows[i]["MCARGA2"].ToString());
                    CfSueldo = Convert.ToInt32(Temp.Rows[i]["MSUFAM"].ToString());
                    TipoSueldo = Convert.ToInt32(Temp.Rows[i]["MTIPSU"].ToString());
                    Sueldo = Convert.ToInt32(Temp.Rows[i]["MVALSU"].ToString());
                    EstadoCivilCodigo = Convert.ToInt32(Temp.Rows[i]["MESCIV"].ToString());
                    PactadoCodigo = Convert.ToInt32(Temp.Rows[i]["MTICOT"].ToString());
                    PactadoVAlor = Convert.ToDouble(Temp.Rows[i]["MPACTA"].ToString());
                    Direcion = Temp.Rows[i]["MDIREC"].ToString();
                    Numero = "";
                    Oficina = "";
                    Fono = Reng.RtLargo(Temp.Rows[i]["MFONO"].ToString(), 15);
                    Celular = "";
                    ComunaCod = "";
                    CiudadCod = "";
                    ContratoCodigo = Convert.ToInt32(Temp.Rows[i]["MTICON"].ToString());
                    FTermino = Convert.ToDateTime(Temp.Rows[i]["MFTERM"].ToString());
                    // MNACION is read as an integer and any non-zero value means true.
                    Nacionalidad = Convert.ToBoolean(Convert.ToInt32(Temp.Rows[i]["MNACION"].ToString()));
                    if (Nacionalidad)
                        NacionalNomb = "Chilena";
                    else
                        NacionalNomb = "";
                    GratiTipo = Convert.ToInt32(Temp.Rows[i]["MGRATI"].ToString());
                    GratiValor = Convert.ToInt32(Temp.Rows[i]["MBONO"].ToString());
                    Movilizacion = Convert.ToInt32(Temp.Rows[i]["MMOVIL"].ToString());
                    Colacion = Convert.ToInt32(Temp.Rows[i]["MCOLAC"].ToString());
                    // FomaPago falls back to 1 when MFPAGO is blank, non-numeric or 0.
                    FomaPago = 1;
                    int.TryParse(Temp.Rows[i]["MFPAGO"].ToString(), out FomaPago);
                    if (FomaPago == 0)
                        FomaPago = 1;
                    if (Convert.ToInt32(Temp.Rows[i]["MJUBILA"].ToString()) == 2)
                        Jubilado = 3;
                    else
                        Jubilado = 1;
                    Sexo = Convert.ToInt32(Temp.Rows[i]["MSEXO"].ToString());
                    DepConvenido = Convert.ToInt32(Temp.Rows[i]["MDEPCOM"].ToString());
                    GratZona = Convert.ToInt32(Temp.Rows[i]["MGRZON"].ToString());
                    // MAHOTIP 3 gives ApvTipo 2, while 0 or unreadable text stays 0.
                    ApvTipo = 0;
                    int.TryParse(Temp.Rows[i]["MAHOTIP"].ToString(), out ApvTipo);
                    if (ApvTipo > 0)
                        ApvTipo--;
                    ApvInstituc = Convert.ToInt32(Temp.Rows[i]["MAHOINS"].ToString());
                    ApvValor = Convert.ToDouble(Temp.Rows[i]["MAHOMON"].ToString());
                    Banco = Convert.ToInt32(Temp.Rows[i]["MBANCO"].ToString());
                    CtaBancaria = 0;
                    long.TryParse(Reng.DevSoloNumero(Temp.Rows[i]["MNUMCT"].ToString()), out CtaBancaria);
                    TipoCtaBancaria = 0;
                    // In these flags 2 means yes: MSEGCES, MSC11 and MSUEEMP equal to 2 set the
                    // booleans, and any other value leaves them false.
                    SegCesantia = false;
                    if (Convert.ToInt32(Temp.Rows[i]["MSEGCES"].ToString()) == 2)
                        SegCesantia = true;
                    SegCesantiaCod = Convert.ToInt32(Temp.Rows[i]["MSEGINS"].ToString());
                    SegCes11Años = false;
                    if (Convert.ToInt32(Temp.Rows[i]["MSC11"].ToString()) == 2)
                        SegCes11Años = true;
                    AfpAhorro = Convert.ToInt32(Temp.Rows[i]["MAHORR"].ToString());
                    SueEmpre = false;
                    if (Convert.ToInt32(Temp.Rows[i]["MSUEEMP"].ToString()) == 2)
                        SueEmpre = true;
                    // Graba saves the fields as they stand, so it must come after every field of
                    // the row is set.
                    if (graba)
                        Graba();
                }
            }
        }
        //Graba la tabla Pendiente
        public bool Graba()
        {
            // Inserts or updates the worker's Personal row, then saves the worker's variable data
            // for the same period. ExisteRegistro must run first because it sets InsUpd and Were,
            // which the SQL builder reads. Returns false if the main write fails, which skips the
            // second step, or if the variable-data save fails.
            bool Si = true;
            ExisteRegistro();
            ClassBaseDatos Dat = new ClassBaseDatos();
            Si = Dat.Graba(Dat.SqlGraba(Tabla[0], ISqlStr(Tabla[0]), InsUpd, Were, true));
            if (Si)
            {
                // TbVa gets the same company, month, year and rut as this row before
                // RecuperaDatosVar and GrabaParam run.
                ClassPersDatosVariables TbVa = new ClassPersDatosVariables();
                TbVa.PerAño_ = PerAño;
                TbVa.PerEmpresa_ = PerEmpresa;
                TbVa.PerMes_ = PerMes;
                TbVa.Rut_ = Rut;
                        TbVa.RecuperaDatosVar();
                        Si = TbVa.GrabaParam();
            }
            
            return Si;
        }
        public bool Graba1()
        {
            // Writes the Personal row again and again with a growing number of leading fields from
            // ISqlStr, starting with four, and deletes the row after each successful write,
            // showing a message each time. On the first failure it shows the generated SQL and
            // stops. Returns the result of the last write tried.
            bool Si = true;
            Subruti Reng = new Subruti();
            ExisteRegistro();
            ClassBaseDatos Dat = new ClassBaseDatos();
            string[,] Campo = ISqlStr(Tabla[0]);
            // i is the index of the last field included, so i = 3 writes PerCliente through PerAño
            // and i = 4 adds Rut.
            for (int i = 3; i < Campo.GetLength(0); i++)
            {
                string[,] Campo1 = new string[i + 1, 3];
                for (int j = 0; j <= i; j++)
                {
                    Campo1[j, 0] = Campo[j, 0];
                    Campo1[j, 1] = Campo[j, 1];
                    Campo1[j, 2] = Campo[j, 2];
                }
                Si = Dat.Graba(Reng.SqlGraba(Tabla[0], Campo1,
                    InsUpd, Were, true));
                if (Si)
                {
                    MessageBox.Show("grabé " + i.ToString() + " campos");
                    Dat.EliminaRegistro(Tabla[0], Were);
                }
                else
                {
                    MessageBox.Show("NO PUDE GRABAR " + i.ToString() + " campos" +
                    Reng.SqlGraba(Tabla[0], Campo1, InsUpd, Were, true));
                    break;
                }
            }
            return Si;
        }

        /// <summary>
        /// Chooses UPDATE or INSERT by counting Personal rows for the period and Rut, and sets
        /// InsUpd and Were for the next SqlGraba call. Both branches leave a filter on the same
        /// period and rut; only the spacing differs.
        /// </summary>
        private string ExisteRegistro()
        {
            ClassBaseDatos Dat = new ClassBaseDatos();
            if (Dat.ExisteRegistro("SELECT COUNT(Rut) FROM " + Tabla[0] + DevuelveWere()))
            {
                InsUpd = TipoGrabacion.UPDATE.ToString();
                Were = DevuelveWere();
            }
            else
            {
                InsUpd = TipoGrabacion.INSERT.ToString();
                Were = were(false,false);
            }
            return InsUpd;
        }

        /// <summary>
        /// Same filter as were(false, false) but built without touching Were, so the count query
        /// can use it before Were is set.
        /// </summary>
        private string DevuelveWere()
        {
            return " WHERE PerEmpresa=" + PerEmpresa.ToString() + " AND PerMes=" + PerMes_.ToString() + " AND PerAño=" + PerAño_.ToString() +
                  " AND  Rut=" + Rut.ToString();
        }

        /// <summary>
        /// Lists each Personal column with its current value as text and a type code from
        /// CampoTipo, given the CLR type name such as System.Int32. Values use ToString, so dates
        /// and doubles follow the current culture and booleans become True or False. The order
        /// matters to Graba1, which writes leading parts of this list.
        /// </summary>
        private string[,] ISqlStr(string Cual)
        {
            Subruti Reng = new Subruti();
            string[,] Campos = {
            {"PerCliente", PerCliente.ToString(),Reng.CampoTipo(PerCliente.GetType().ToString())},
            {"PerEmpresa",PerEmpresa.ToString(),Reng.CampoTipo(PerEmpresa.GetType().ToString())},
            {"PerMes",PerMes.ToString(),Reng.CampoTipo(PerMes.GetType().ToString())},
            {"PerAño",PerAño.ToString(),Reng.CampoTipo(PerAño.GetType().ToString())},
            {"Rut",Rut.ToString(),Reng.CampoTipo(Rut.GetType().ToString())},
            {"Dv",Dv.ToString(),Reng.CampoTipo(Dv.GetType().ToString())},
            {"ApPat",ApPat.ToString(),Reng.CampoTipo(ApPat.GetType().ToString())},
            {"ApMat",ApMat.ToString(),Reng.CampoTipo(ApMat.GetType().ToString())},
            {"Nombres",Nombres.ToString(),Reng.CampoTipo(Nombres.GetType().ToString())},
            {"FInicio",FInicio.ToString(),Reng.CampoTipo(FInicio.GetType().ToString())},
            {"FNacim",FNacim.ToString(),Reng.CampoTipo(FNacim.GetType().ToString())},
            {"FTermino",FTermino.ToString(),Reng.CampoTipo(FTermino.GetType().ToString())},
            {"CargoCodigo",CargoCodigo.ToString(),Reng.CampoTipo(CargoCodigo.GetType().ToString())},
            {"CcCodigo",CcCodigo.ToString(),Reng.CampoTipo(CcCodigo.GetType().ToString())},
            {"EstadoCivilCodigo",EstadoCivilCodigo.ToString(),Reng.CampoTipo(EstadoCivilCodigo.GetType().ToString())},
            {"Sexo",Sexo.ToString(),Reng.CampoTipo(Sexo.GetType().ToString())},
            {"TipoSueldo", TipoSueldo.ToString(),Reng.CampoTipo(TipoSueldo.GetType().ToString())},
            {"Direcion",Direcion.ToString(),Reng.CampoTipo(Direcion.GetType().ToString())},
            {"Numero",Numero.ToString(),Reng.CampoTipo(Numero.GetType().ToString())},
            {"Oficina",Oficina.ToString(),Reng.CampoTipo(Oficina.GetType().ToString())},
            {"ComunaCod",ComunaCod.ToString(),Reng.CampoTipo(ComunaCod.GetType().ToString())},
            {"CiudadCod",CiudadCod.ToString(),Reng.CampoTipo(CiudadCod.GetType().ToString())},
            {"Fono",Fono.ToString(),Reng.CampoTipo(Fono.GetType().ToString())},
            {"Celular",Celular.ToString(),Reng.CampoTipo(Celular.GetType().ToString())},
            {"ContratoCodigo",ContratoCodigo.ToString(),Reng.CampoTipo(ContratoCodigo.GetType().ToString())},
            {"Nacionalidad",Nacionalidad.ToString(),Reng.CampoTipo(Nacionalidad.GetType().ToString())},
            {"NacionalNomb",NacionalNomb.ToString(),Reng.CampoTipo(NacionalNomb.GetType().ToString())},
            {"FomaPago", FomaPago.ToString(),Reng.CampoTipo(FomaPago.GetType().ToString())},
            {"Banco",Banco.ToString(),Reng.CampoTipo(Banco.GetType().ToString())},
            {"CtaBancaria",CtaBancaria.ToString(),Reng.CampoTipo(CtaBancaria.GetType().ToString())},
            {"TipoCtaBancaria",TipoCtaBancaria.ToString(),Reng.CampoTipo(TipoCtaBancaria.GetType().ToString())},
            {"Sueldo",Sueldo.ToString(),Reng.CampoTipo(Sueldo.GetType().ToString())},
            {"GratiTipo",GratiTipo.ToString(),Reng.CampoTipo(GratiTipo.GetType().ToString())},
            {"GratiValor",GratiValor.ToString(),Reng.CampoTipo(GratiValor.GetType().ToString())},
            {"Movilizacion",Movilizacion.ToString(),Reng.CampoTipo(Movilizacion.GetType().ToString())},
            {"Colacion",Colacion.ToString(),Reng.CampoTipo(Colacion.GetType().ToString())},                        
            {"CfNormal",CfNormal.ToString(),Reng.CampoTipo(CfNormal.GetType().ToString())},
            {"CfInvalida",CfInvalida.ToString(),Reng.CampoTipo(CfInvalida.GetType().ToString())},
            {"CfMaternal",CfMaternal.ToString(),Reng.CampoTipo(CfMaternal.GetType().ToString())},
            {"CfSueldo",CfSueldo.ToString(),Reng.CampoTipo(CfSueldo.GetType().ToString())},
            {"Jubilado",Jubilado.ToString(),Reng.CampoTipo(Jubilado.GetType().ToString())},
            {"AfpCod",AfpCod.ToString(),Reng.CampoTipo(AfpCod.GetType().ToString())},
            {"IsaCodigo",IsaCodigo.ToString(),Reng.CampoTipo(IsaCodigo.GetType().ToString())},
            {"PactadoCodigo",PactadoCodigo.ToString(),Reng.CampoTipo(PactadoCodigo.GetType().ToString())},
            {"PactadoVAlor",PactadoVAlor.ToString(),Reng.CampoTipo(PactadoVAlor.GetType().ToString())},
            {"SegCesantia",SegCesantia.ToString(),Reng.CampoTipo(SegCesantia.GetType().ToString())},
            {"SegCesantiaCod",SegCesantiaCod.ToString(),Reng.CampoTipo(SegCesantiaCod.GetType().ToString())},
            {"SegCes11Años",SegCes11Años.ToString(),Reng.CampoTipo(SegCes11Años.GetType().ToString())},                        
            {"ApvTipo",ApvTipo.ToString(),Reng.CampoTipo(ApvTipo.GetType().ToString())},
            {"ApvInstituc",ApvInstituc.ToString(),Reng.CampoTipo(ApvInstituc.GetType().ToString())},
            {"ApvValor",ApvValor.ToString(),Reng.CampoTipo(ApvValor.GetType().ToString())},                        
            {"DepConvenido",DepConvenido.ToString(),Reng.CampoTipo(DepConvenido.GetType().ToString())},
            {"GratZona",GratZona.ToString(),Reng.CampoTipo(GratZona.GetType().ToString())},
            {"AfpAhorro",AfpAhorro.ToString(),Reng.CampoTipo(AfpAhorro.GetType().ToString())},
            {"SueEmpre",SueEmpre.ToString(),Reng.CampoTipo(SueEmpre.GetType().ToString())}

            };
            return Campos;
        }

        /// <summary>
        /// Fills the display names from their codes through NombresCbo; the unemployment-insurance
        /// name is looked up in the same table as AfpNom. Comuna and Ciudad are looked up only for
        /// non-blank codes, so blank codes keep the previous names.
        /// </summary>
        private void CargaNombres()
        {
            ClassBaseDatos Dat = new ClassBaseDatos();
            CargoNombre = Dat.NombresCbo(Tablas.Cargos.ToString(), CargoCodigo.ToString());
            CcNombre = Dat.NombresCbo(Tablas.CentroCosto.ToString(), CcCodigo.ToString());
            EstadoCivilNombre = Dat.NombresCbo(TbVir.EstCivil.ToString(), EstadoCivilCodigo.ToString());
            ContratoNombre = Dat.NombresCbo(TbVir.TipoContrato.ToString(), ContratoCodigo.ToString());
            TipoSueldoNom = Dat.NombresCbo(TbVir.TipoSueldo.ToString(), TipoSueldo.ToString());
            IsaNombre = Dat.NombresCbo(Tablas.Isapre.ToString(), IsaCodigo.ToString());
            PactadoNombre = Dat.NombresCbo(TbVir.TipoCotIsapre.ToString(), PactadoCodigo.ToString());
            SegCesantiaNom = Dat.NombresCbo(Tablas.Afp.ToString(), SegCesantiaCod.ToString());
            AfpNom = Dat.NombresCbo(Tablas.Afp.ToString(), AfpCod.ToString());
            if (ComunaCod.Trim().Length > 0)
                Comuna = Dat.NombresCbo(Tablas.Comuna.ToString(), ComunaCod.ToString());
            if (CiudadCod.Trim().Length > 0)
                Ciudad = Dat.NombresCbo(Tablas.Ciudad.ToString(), CiudadCod.ToString());
           
        }

        /// <summary>
        /// Deletes the worker's Personal row for the period and, if that works, its variable data;
        /// returns false if either delete fails. InsUpd stays DELETE and Were stays the
        /// period-and-rut filter for later calls.
        /// </summary>
        public Boolean Elimina()
        {
            bool Exito = true;
            Subruti Reng = new Subruti();
            InsUpd = TipoGrabacion.DELETE.ToString();
            Were = DevuelveWere();
            StringBuilder Elsql = new StringBuilder(Reng.SqlGraba(Tabla[0], ISqlStr(Tabla[0]),
                InsUpd, Were, true));
            ClassBaseDatos Dat = new ClassBaseDatos();
            if (!Dat.EliminaRegistro(Tabla[0], Were))
            {
                Exito = false;
            }
            else
            {
                ClassPersDatosVariables TbVa = new ClassPersDatosVariables();
                TbVa.PerAño_ = PerAño;
                TbVa.PerEmpresa_ = PerEmpresa;
                TbVa.PerMes_ = PerMes;
                TbVa.Rut_ = Rut;
                        TbVa.RecuperaDatosVar();
                        Exito = TbVa.Elimina();
            }

            return Exito;
        }
        /// <summary>
        /// Puts into PerDts a short list of every worker of the period, with rut, digit and the
        /// three name parts, sorted by surnames then names; this replaces whatever Recupera left
        /// there.
        /// </summary>
        public void RecuperaAyuda()
        {
            ClassBaseDatos Dat = new ClassBaseDatos();
            StringBuilder SqlStr = new StringBuilder("SELECT Rut,Dv,ApPat,ApMat,Nombres FROM " + Tabla[0]);
            were(false,true);
            SqlStr.Append(Were + " ORDER BY ApPat,ApMat,Nombres");
            PerDts = Dat.TablaConFiltro(Tabla[0], SqlStr.ToString());
        }
        /// <summary>
        /// Returns the period's worker rows as table Encabezamiento and the variable rows as
        /// Detalle. With Dbf it reads the P and D books from the client connection or, when the P
        /// book file is missing, PCODMMAA and DCODMMAA from the Dbf connection; otherwise both
        /// tables of Tabla filtered by period.
        /// </summary>
        public DataSet RecuperaToda(Boolean Dbf)
        {
            ClassBaseDatos Dat = new ClassBaseDatos();
            Subruti Reng = new Subruti();
            DataTable Dt = new DataTable();
            DataTable Dt1 = new DataTable();
            // esta la pido solo para ver el nombre
            string[] Nombre = { Reng.NombreLibro(Libros.Personal.ToString(), PerMes.ToString(), PerAño.ToString()), ""};
            // The detail name replaces the first character and keeps the next seven, so a name
            // P1230615 gives D1230615; a name shorter than eight characters throws.
            Nombre[1] = "D" + Nombre[0].Substring(1, 7);
            if (Dbf)
            {
                if (Reng.ExisteArchivo(false, Nombre[0]))
                {
                    Dt = Reng.Tabla(Nombre[0], "", ClassParametros.ConexionCliente);
                    Dt1 = Reng.Tabla(Nombre[1], "", ClassParametros.ConexionCliente);
                }
                else
                {
                    Dt = Reng.Tabla("PCODMMAA", "", ClassParametros.ConexionDbf);
                    Dt1 = Reng.Tabla("DCODMMAA", "", ClassParametros.ConexionDbf);
                }
            }
            else
            {
                Dt = Dat.TablaConFiltro(Tabla[0],
                    "SELECT * FROM " + Tabla[0] + were(false,true));
                Dt1 = Dat.TablaConFiltro(Tabla[1],
                    "SELECT * FROM " + Tabla[1] + were(false,true));
            }
            Dt.TableName = EncabDetalle.Encabezamiento.ToString();
            Dt1.TableName = EncabDetalle.Detalle.ToString();
            DataSet Ds = new DataSet();
            Ds.Tables.Add(Dt);
            Ds.Tables.Add(Dt1);
            return Ds;

        }
        /// <summary>
        /// Fills DtToda with the period's Personal rows: all of them ordered by Rut, or with
        /// SoloUnCc only cost centre Ccosto ordered by ApPat.
        /// </summary>
        public void RecuperaToda(Boolean SoloUnCc, int Ccosto)
        {
            ClassBaseDatos Dat = new ClassBaseDatos();
            StringBuilder SqlStr = new StringBuilder("SELECT * FROM " + Tabla[0]);
            were(false,true);
            //se modifica el orden de la tabla personal 27/10/2015
            if (!SoloUnCc)
            {
                SqlStr.Append(Were + " ORDER BY Rut");
            }
            else
            {
                // WereCc builds the whole clause itself, so the Were set above is not appended in
                // this branch.
                SqlStr.Append(WereCc(Ccosto.ToString()));
            } 
            DtToda=  Dat.TablaConFiltro(Tabla[0], SqlStr.ToString());

        }

        public int TotalEmpleados()
        {
            // Counts the period's Personal rows through TablaRegistros on the Rut column.
            ClassBaseDatos Dat = new ClassBaseDatos();
            were(false,true);
            return Dat.TablaRegistros(Tabla[0],Were,"Rut");
        }

        /// <summary>
        /// traspasa los datos fijos del mes anterior al seleccionado
        /// </summary>
        /// esta funcion ya no está en uso, es la funcion que traspasaba datos de un mes a otro
        /// reemplazada por TraspasoHdMesAnt

        public void TraspasoMesAnt(DataTable DtVarMes)
        {
        }

        /// revisa si el trabajador tiene datos variables con valores
        private bool TieneDatos(string Rutt, ref DataTable Dtvar)
        {
            // True when the worker's first row in Dtvar has a positive value among the listed
            // integer columns or among the day and hour columns. Text that does not parse counts
            // as 0, and a rut with no row gives false. Example: Bonos '5000' with the rest blank
            // gives true.
            bool Tiene = false;
            DataRow[] DrVar = Dtvar.Select("Rut=" + Rutt);
            if (DrVar.Length > 0)
            {
                int[] Enteros = new int[7];
                double[] Horas = new double[6];
                int.TryParse(DrVar[0]["Anticipos"].ToString(), out Enteros[0]);
                int.TryParse(DrVar[0]["FamRet"].ToString(), out Enteros[1]);
                int.TryParse(DrVar[0]["Bonos"].ToString(), out Enteros[2]);
                int.TryParse(DrVar[0]["Indemn"].ToString(), out Enteros[3]);
                int.TryParse(DrVar[0]["Vacaciones"].ToString(), out Enteros[4]);
                int.TryParse(DrVar[0]["Desahucio"].ToString(), out Enteros[5]);
                int.TryParse(DrVar[0]["Vacaciones"].ToString(), out Enteros[6]);
                double.TryParse(DrVar[0]["DiasTrab"].ToString(), out Horas[0]);
                double.TryParse(DrVar[0]["hora100"].ToString(), out Horas[1]);
                double.TryParse(DrVar[0]["HorasAtr"].ToString(), out Horas[2]);
                double.TryParse(DrVar[0]["Horasextra"].ToString(), out Horas[3]);
                double.TryParse(DrVar[0]["HorasDgo"].ToString(), out Horas[4]);
                double.TryParse(DrVar[0]["HorasExDgo"].ToString(), out Horas[5]);
                for (int i = 0; i < Enteros.Length; i++)
                {
                    if (Enteros[i] > 0)
                    {
                        Tiene = true;
                        break;
                    }
                }
                if (!Tiene)
                {
                    for (int i = 0; i < Horas.Length; i++)
                    {
                        if (Horas[i] > 0)
                        {
                            Tiene = true;
                            break;
                        }
                    }
                }
            }
            return Tiene;
        }

        /// <summary>
        /// Copia los datos variables del mes anterior al mes en uso a cada trabajador del mes (o
        /// solo a Rut cuando Todos es falso) que no tiene datos con valores en el mes.
        /// </summary>
        public bool TraspasoHdMesAnt(bool Todos, string Rut)
        {
            bool Exito = true;
            Subruti Dat = new Subruti();
            // Ant is the first day of the previous month; PerMes 1 of 2016 gives December 2015.
            DateTime Ant = new DateTime(PerAño, PerMes, 1).AddMonths(-1);
            // DtVar holds the current period's variable rows, checked by TieneDatos, and DtAnt the
            // ruts that have a row in the previous period.
            DataTable DtVar = Dat.Consulta(new DataTable(), "SELECT * FROM " + Tabla[1] + " WHERE PerEmpresa=? AND PerMes=? AND PerAño=?",
                ClassParametros.ConexionSisconta, PerEmpresa, PerMes, PerAño);
            DataTable DtAnt = Dat.Consulta(new DataTable(), "SELECT Rut FROM " + Tabla[1] + " WHERE PerEmpresa=? AND PerMes=? AND PerAño=?",
                ClassParametros.ConexionSisconta, PerEmpresa, Ant.Month, Ant.Year);
            // Refreshes DtToda so the loop walks every worker of the current period.
            RecuperaToda(false, 0);
            for (int i = 0; i < DtToda.Rows.Count; i++)
            {
                string Rutt = DtToda.Rows[i]["Rut"].ToString();
                if ((!Todos && Rutt != Rut.Trim()) || TieneDatos(Rutt, ref DtVar) || DtAnt.Select("Rut=" + Rutt).Length == 0)
                    continue;
                ClassPersDatosVariables TbVa = new ClassPersDatosVariables();
                TbVa.PerCliente_ = PerCliente;
                TbVa.PerEmpresa_ = PerEmpresa;
                // TbVa loads with the previous period, and its month and year are switched to the
                // current period only after RecuperaDatosVar and before GrabaParam.
                TbVa.PerMes_ = Ant.Month;
                TbVa.PerAño_ = Ant.Year;
                TbVa.Rut_ = Convert.ToInt32(Rutt);
                TbVa.RecuperaDatosVar();
                TbVa.PerMes_ = PerMes;
                TbVa.PerAño_ = PerAño;
                // A failed save makes the result false, but the loop goes on with the remaining
                // workers.
                if (!TbVa.GrabaParam())
                    Exito = false;
            }
            return Exito;
        }
    }

}
