namespace SistemaHonorarios {
    // The rest of the typed DataSet whose generated fragment is DataSetHonorarios.Designer.cs:
    // the DataSet with its two tables, the column fields, the row classes and the change event.
    public partial class DataSetHonorarios : global::System.Data.DataSet {
        private CertificadoHonorariosDataTable tableCertificadoHonorarios;
        private CertisueDataTable tableCertisue;

        public DataSetHonorarios() {
            this.DataSetName = "DataSetHonorarios";
            this.tableCertificadoHonorarios = new CertificadoHonorariosDataTable();
            base.Tables.Add(this.tableCertificadoHonorarios);
            this.tableCertisue = new CertisueDataTable();
            base.Tables.Add(this.tableCertisue);
        }

        public CertificadoHonorariosDataTable CertificadoHonorarios {
            get { return this.tableCertificadoHonorarios; }
        }

        public CertisueDataTable Certisue {
            get { return this.tableCertisue; }
        }

        public delegate void CertificadoHonorariosRowChangeEventHandler(object sender, CertificadoHonorariosRowChangeEvent e);

        public partial class CertificadoHonorariosDataTable {
            private global::System.Data.DataColumn columnCerHEmpresa;
            private global::System.Data.DataColumn columnCerHAño;
            private global::System.Data.DataColumn columnCerHMes;
            private global::System.Data.DataColumn columnCerHRut;
            private global::System.Data.DataColumn columnCerHDv;
            private global::System.Data.DataColumn columnCerHTasa10;
            private global::System.Data.DataColumn columnCerHTasA10dir;
            private global::System.Data.DataColumn columnCerHTasA35dir;
            private global::System.Data.DataColumn columnCerHTasa10ret;
            private global::System.Data.DataColumn columnCerHTasA10dirret;
            private global::System.Data.DataColumn columnCerHTasA35dirret;
            private global::System.Data.DataColumn columnCerPresSolidario;
            private global::System.Data.DataColumn columnCerHFactor;
            private global::System.Data.DataColumn columnCerHTasa10Ac;
            private global::System.Data.DataColumn columnCerHTasA10dirAc;
            private global::System.Data.DataColumn columnCerHTasA35dirAc;
            private global::System.Data.DataColumn columnCerHTasa10retAc;
            private global::System.Data.DataColumn columnCerHTasA10dirretAc;
            private global::System.Data.DataColumn columnCerHTasA35dirretAC;
            private global::System.Data.DataColumn columnCerPresSolidarioAc;
            private global::System.Data.DataColumn columnCerH01;
            private global::System.Data.DataColumn columnCerH02;
            private global::System.Data.DataColumn columnCerH03;
            private global::System.Data.DataColumn columnCerH04;
            private global::System.Data.DataColumn columnCerH05;
            private global::System.Data.DataColumn columnCerH06;
            private global::System.Data.DataColumn columnCerH07;
            private global::System.Data.DataColumn columnCerH08;
            private global::System.Data.DataColumn columnCerH09;
            private global::System.Data.DataColumn columnCerH10;
            private global::System.Data.DataColumn columnCerH11;
            private global::System.Data.DataColumn columnCerH12;
            private global::System.Data.DataColumn columnCerHEspect;
            private global::System.Data.DataColumn columnCerHIsalPascua;
            private global::System.Data.DataColumn columnCerHEspectRet;
            private global::System.Data.DataColumn columnCerHIsalPascuaRet;
            private global::System.Data.DataColumn columnCerHisHono;
            private global::System.Data.DataColumn columnCerHEspectAc;
            private global::System.Data.DataColumn columnCerHIsalPascuaAc;
            private global::System.Data.DataColumn columnCerHEspectRetAc;
            private global::System.Data.DataColumn columnCerHIsalPascuaRetAc;
            private global::System.Data.DataColumn columnCerHNroCert;

            public event CertificadoHonorariosRowChangeEventHandler CertificadoHonorariosRowChanging;

            public CertificadoHonorariosDataTable() {
                this.TableName = "CertificadoHonorarios";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public CertificadoHonorariosRow this[int index] {
                get { return ((CertificadoHonorariosRow)(this.Rows[index])); }
            }
        }

        public partial class CertisueDataTable {
            public CertisueRow this[int index] {
                get { return ((CertisueRow)(this.Rows[index])); }
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new CertisueDataTable();
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CertisueRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(CertisueRow);
            }

            private void InitClass() {
                this.columnCerCliente = new global::System.Data.DataColumn("CerCliente", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerCliente);
                this.columnCerEmpresa = new global::System.Data.DataColumn("CerEmpresa", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerEmpresa);
                this.columnCerAño = new global::System.Data.DataColumn("CerAño", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerAño);
                this.columnCerRut = new global::System.Data.DataColumn("CerRut", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRut);
                this.columnCerDv = new global::System.Data.DataColumn("CerDv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerDv);
                this.columnCerTipo = new global::System.Data.DataColumn("CerTipo", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerTipo);
                this.columnCerMes = new global::System.Data.DataColumn("CerMes", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes);
                this.columnCerBruto = new global::System.Data.DataColumn("CerBruto", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerBruto);
                this.columnCerAfp = new global::System.Data.DataColumn("CerAfp", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerAfp);
                this.columnCerSalud = new global::System.Data.DataColumn("CerSalud", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerSalud);
                this.columnCerApv = new global::System.Data.DataColumn("CerApv", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerApv);
                this.columnCerGrZn = new global::System.Data.DataColumn("CerGrZn", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerGrZn);
                this.columnCerCotizaciones = new global::System.Data.DataColumn("CerCotizaciones", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerCotizaciones);
                this.columnCerRtaAfecta = new global::System.Data.DataColumn("CerRtaAfecta", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaAfecta);
                this.columnCerExento = new global::System.Data.DataColumn("CerExento", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerExento);
                this.columnCerImptoUnico = new global::System.Data.DataColumn("CerImptoUnico", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerImptoUnico);
                this.columnCerMayorRet = new global::System.Data.DataColumn("CerMayorRet", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMayorRet);
                this.columnCerRtaExen = new global::System.Data.DataColumn("CerRtaExen", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaExen);
                this.columnCerRtaNoGrab = new global::System.Data.DataColumn("CerRtaNoGrab", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaNoGrab);
                this.columnCerRebZnEx = new global::System.Data.DataColumn("CerRebZnEx", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRebZnEx);
                this.columnCerImpon = new global::System.Data.DataColumn("CerImpon", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerImpon);
                this.columnCerFactor = new global::System.Data.DataColumn("CerFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerFactor);
                this.columnCerRtaAfectaAc = new global::System.Data.DataColumn("CerRtaAfectaAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaAfectaAc);
                this.columnCerImptoUnicoAc = new global::System.Data.DataColumn("CerImptoUnicoAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerImptoUnicoAc);
                this.columnCerMayorRetAc = new global::System.Data.DataColumn("CerMayorRetAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMayorRetAc);
                this.columnCerRtaExenAc = new global::System.Data.DataColumn("CerRtaExenAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaExenAc);
                this.columnCerRtaNoGrabAc = new global::System.Data.DataColumn("CerRtaNoGrabAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRtaNoGrabAc);
                this.columnCerRebZnExAc = new global::System.Data.DataColumn("CerRebZnExAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerRebZnExAc);
                this.columnCerMes01 = new global::System.Data.DataColumn("CerMes01", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes01);
                this.columnCerMes02 = new global::System.Data.DataColumn("CerMes02", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes02);
                this.columnCerMes03 = new global::System.Data.DataColumn("CerMes03", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes03);
                this.columnCerMes04 = new global::System.Data.DataColumn("CerMes04", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes04);
                this.columnCerMes05 = new global::System.Data.DataColumn("CerMes05", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes05);
                this.columnCerMes06 = new global::System.Data.DataColumn("CerMes06", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes06);
                this.columnCerMes07 = new global::System.Data.DataColumn("CerMes07", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes07);
                this.columnCerMes08 = new global::System.Data.DataColumn("CerMes08", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes08);
                this.columnCerMes09 = new global::System.Data.DataColumn("CerMes09", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes09);
                this.columnCerMes10 = new global::System.Data.DataColumn("CerMes10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes10);
                this.columnCerMes11 = new global::System.Data.DataColumn("CerMes11", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes11);
                this.columnCerMes12 = new global::System.Data.DataColumn("CerMes12", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerMes12);
                this.columnCerImponAc = new global::System.Data.DataColumn("CerImponAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerImponAc);
                this.columnCerNroCert = new global::System.Data.DataColumn("CerNroCert", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerNroCert);
                this.columnCerPresSol = new global::System.Data.DataColumn("CerPresSol", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerPresSol);
                this.columnCerPresSolAc = new global::System.Data.DataColumn("CerPresSolAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerPresSolAc);
            }
        }

        public partial class CertificadoHonorariosRow : global::System.Data.DataRow {
            internal CertificadoHonorariosRow(global::System.Data.DataRowBuilder rb) : base(rb) {
            }
        }

        public partial class CertisueRow : global::System.Data.DataRow {
            internal CertisueRow(global::System.Data.DataRowBuilder rb) : base(rb) {
            }
        }

        public class CertificadoHonorariosRowChangeEvent : global::System.EventArgs {
            public CertificadoHonorariosRowChangeEvent(CertificadoHonorariosRow row, global::System.Data.DataRowAction action) {
                this.Row = row;
                this.Action = action;
            }

            public CertificadoHonorariosRow Row { get; private set; }

            public global::System.Data.DataRowAction Action { get; private set; }
        }
    }
}
