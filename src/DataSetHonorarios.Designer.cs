namespace SistemaHonorarios {
    public partial class DataSetHonorarios : global::System.Data.DataSet {
        public partial class CertificadoHonorariosDataTable : global::System.Data.TypedTableBase<CertificadoHonorariosRow> {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event CertificadoHonorariosRowChangeEventHandler CertificadoHonorariosRowChanged;

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event CertificadoHonorariosRowChangeEventHandler CertificadoHonorariosRowDeleting;

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event CertificadoHonorariosRowChangeEventHandler CertificadoHonorariosRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddCertificadoHonorariosRow(CertificadoHonorariosRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CertificadoHonorariosRow AddCertificadoHonorariosRow(double CerHEmpresa, double CerHAño, double CerHMes, double CerHRut, string CerHDv, decimal CerHTasa10, decimal CerHTasA10dir, decimal CerHTasA35dir, decimal CerHTasa10ret, decimal CerHTasA10dirret, decimal CerHTasA35dirret, decimal CerPresSolidario, double CerHFactor, decimal CerHTasa10Ac, decimal CerHTasA10dirAc, decimal CerHTasA35dirAc, decimal CerHTasa10retAc, decimal CerHTasA10dirretAc, decimal CerHTasA35dirretAC, decimal CerPresSolidarioAc, string CerH01, string CerH02, string CerH03, string CerH04, string CerH05, string CerH06, string CerH07, string CerH08, string CerH09, string CerH10, string CerH11, string CerH12, decimal CerHEspect, decimal CerHIsalPascua, decimal CerHEspectRet, decimal CerHIsalPascuaRet, decimal CerHisHono, decimal CerHEspectAc, decimal CerHIsalPascuaAc, decimal CerHEspectRetAc, decimal CerHIsalPascuaRetAc, decimal CerHNroCert) {
                CertificadoHonorariosRow rowCertificadoHonorariosRow = ((CertificadoHonorariosRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        CerHEmpresa,
                        CerHAño,
                        CerHMes,
                        CerHRut,
                        CerHDv,
                        CerHTasa10,
                        CerHTasA10dir,
                        CerHTasA35dir,
                        CerHTasa10ret,
                        CerHTasA10dirret,
                        CerHTasA35dirret,
                        CerPresSolidario,
                        CerHFactor,
                        CerHTasa10Ac,
                        CerHTasA10dirAc,
                        CerHTasA35dirAc,
                        CerHTasa10retAc,
                        CerHTasA10dirretAc,
                        CerHTasA35dirretAC,
                        CerPresSolidarioAc,
                        CerH01,
                        CerH02,
                        CerH03,
                        CerH04,
                        CerH05,
                        CerH06,
                        CerH07,
                        CerH08,
                        CerH09,
                        CerH10,
                        CerH11,
                        CerH12,
                        CerHEspect,
                        CerHIsalPascua,
                        CerHEspectRet,
                        CerHIsalPascuaRet,
                        CerHisHono,
                        CerHEspectAc,
                        CerHIsalPascuaAc,
                        CerHEspectRetAc,
                        CerHIsalPascuaRetAc,
                        CerHNroCert};
                rowCertificadoHonorariosRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowCertificadoHonorariosRow);
                return rowCertificadoHonorariosRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                CertificadoHonorariosDataTable cln = ((CertificadoHonorariosDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new CertificadoHonorariosDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                this.columnCerHEmpresa = base.Columns["CerHEmpresa"];
                this.columnCerHAño = base.Columns["CerHAño"];
                this.columnCerHMes = base.Columns["CerHMes"];
                this.columnCerHRut = base.Columns["CerHRut"];
                this.columnCerHDv = base.Columns["CerHDv"];
                this.columnCerHTasa10 = base.Columns["CerHTasa10"];
                this.columnCerHTasA10dir = base.Columns["CerHTasA10dir"];
                this.columnCerHTasA35dir = base.Columns["CerHTasA35dir"];
                this.columnCerHTasa10ret = base.Columns["CerHTasa10ret"];
                this.columnCerHTasA10dirret = base.Columns["CerHTasA10dirret"];
                this.columnCerHTasA35dirret = base.Columns["CerHTasA35dirret"];
                this.columnCerPresSolidario = base.Columns["CerPresSolidario"];
                this.columnCerHFactor = base.Columns["CerHFactor"];
                this.columnCerHTasa10Ac = base.Columns["CerHTasa10Ac"];
                this.columnCerHTasA10dirAc = base.Columns["CerHTasA10dirAc"];
                this.columnCerHTasA35dirAc = base.Columns["CerHTasA35dirAc"];
                this.columnCerHTasa10retAc = base.Columns["CerHTasa10retAc"];
                this.columnCerHTasA10dirretAc = base.Columns["CerHTasA10dirretAc"];
                this.columnCerHTasA35dirretAC = base.Columns["CerHTasA35dirretAC"];
                this.columnCerPresSolidarioAc = base.Columns["CerPresSolidarioAc"];
                this.columnCerH01 = base.Columns["CerH01"];
                this.columnCerH02 = base.Columns["CerH02"];
                this.columnCerH03 = base.Columns["CerH03"];
                this.columnCerH04 = base.Columns["CerH04"];
                this.columnCerH05 = base.Columns["CerH05"];
                this.columnCerH06 = base.Columns["CerH06"];
                this.columnCerH07 = base.Columns["CerH07"];
                this.columnCerH08 = base.Columns["CerH08"];
                this.columnCerH09 = base.Columns["CerH09"];
                this.columnCerH10 = base.Columns["CerH10"];
                this.columnCerH11 = base.Columns["CerH11"];
                this.columnCerH12 = base.Columns["CerH12"];
                this.columnCerHEspect = base.Columns["CerHEspect"];
                this.columnCerHIsalPascua = base.Columns["CerHIsalPascua"];
                this.columnCerHEspectRet = base.Columns["CerHEspectRet"];
                this.columnCerHIsalPascuaRet = base.Columns["CerHIsalPascuaRet"];
                this.columnCerHisHono = base.Columns["CerHisHono"];
                this.columnCerHEspectAc = base.Columns["CerHEspectAc"];
                this.columnCerHIsalPascuaAc = base.Columns["CerHIsalPascuaAc"];
                this.columnCerHEspectRetAc = base.Columns["CerHEspectRetAc"];
                this.columnCerHIsalPascuaRetAc = base.Columns["CerHIsalPascuaRetAc"];
                this.columnCerHNroCert = base.Columns["CerHNroCert"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnCerHEmpresa = new global::System.Data.DataColumn("CerHEmpresa", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHEmpresa);
                this.columnCerHAño = new global::System.Data.DataColumn("CerHAño", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHAño);
                this.columnCerHMes = new global::System.Data.DataColumn("CerHMes", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHMes);
                this.columnCerHRut = new global::System.Data.DataColumn("CerHRut", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHRut);
                this.columnCerHDv = new global::System.Data.DataColumn("CerHDv", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHDv);
                this.columnCerHTasa10 = new global::System.Data.DataColumn("CerHTasa10", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasa10);
                this.columnCerHTasA10dir = new global::System.Data.DataColumn("CerHTasA10dir", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA10dir);
                this.columnCerHTasA35dir = new global::System.Data.DataColumn("CerHTasA35dir", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA35dir);
                this.columnCerHTasa10ret = new global::System.Data.DataColumn("CerHTasa10ret", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasa10ret);
                this.columnCerHTasA10dirret = new global::System.Data.DataColumn("CerHTasA10dirret", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA10dirret);
                this.columnCerHTasA35dirret = new global::System.Data.DataColumn("CerHTasA35dirret", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA35dirret);
                this.columnCerPresSolidario = new global::System.Data.DataColumn("CerPresSolidario", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerPresSolidario);
                this.columnCerHFactor = new global::System.Data.DataColumn("CerHFactor", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHFactor);
                this.columnCerHTasa10Ac = new global::System.Data.DataColumn("CerHTasa10Ac", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasa10Ac);
                this.columnCerHTasA10dirAc = new global::System.Data.DataColumn("CerHTasA10dirAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA10dirAc);
                this.columnCerHTasA35dirAc = new global::System.Data.DataColumn("CerHTasA35dirAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA35dirAc);
                this.columnCerHTasa10retAc = new global::System.Data.DataColumn("CerHTasa10retAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasa10retAc);
                this.columnCerHTasA10dirretAc = new global::System.Data.DataColumn("CerHTasA10dirretAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA10dirretAc);
                this.columnCerHTasA35dirretAC = new global::System.Data.DataColumn("CerHTasA35dirretAC", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHTasA35dirretAC);
                this.columnCerPresSolidarioAc = new global::System.Data.DataColumn("CerPresSolidarioAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerPresSolidarioAc);
                this.columnCerH01 = new global::System.Data.DataColumn("CerH01", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH01);
                this.columnCerH02 = new global::System.Data.DataColumn("CerH02", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH02);
                this.columnCerH03 = new global::System.Data.DataColumn("CerH03", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH03);
                this.columnCerH04 = new global::System.Data.DataColumn("CerH04", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH04);
                this.columnCerH05 = new global::System.Data.DataColumn("CerH05", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH05);
                this.columnCerH06 = new global::System.Data.DataColumn("CerH06", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH06);
                this.columnCerH07 = new global::System.Data.DataColumn("CerH07", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH07);
                this.columnCerH08 = new global::System.Data.DataColumn("CerH08", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH08);
                this.columnCerH09 = new global::System.Data.DataColumn("CerH09", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH09);
                this.columnCerH10 = new global::System.Data.DataColumn("CerH10", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH10);
                this.columnCerH11 = new global::System.Data.DataColumn("CerH11", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH11);
                this.columnCerH12 = new global::System.Data.DataColumn("CerH12", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerH12);
                this.columnCerHEspect = new global::System.Data.DataColumn("CerHEspect", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHEspect);
                this.columnCerHIsalPascua = new global::System.Data.DataColumn("CerHIsalPascua", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHIsalPascua);
                this.columnCerHEspectRet = new global::System.Data.DataColumn("CerHEspectRet", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHEspectRet);
                this.columnCerHIsalPascuaRet = new global::System.Data.DataColumn("CerHIsalPascuaRet", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHIsalPascuaRet);
                this.columnCerHisHono = new global::System.Data.DataColumn("CerHisHono", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHisHono);
                this.columnCerHEspectAc = new global::System.Data.DataColumn("CerHEspectAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHEspectAc);
                this.columnCerHIsalPascuaAc = new global::System.Data.DataColumn("CerHIsalPascuaAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHIsalPascuaAc);
                this.columnCerHEspectRetAc = new global::System.Data.DataColumn("CerHEspectRetAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHEspectRetAc);
                this.columnCerHIsalPascuaRetAc = new global::System.Data.DataColumn("CerHIsalPascuaRetAc", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHIsalPascuaRetAc);
                this.columnCerHNroCert = new global::System.Data.DataColumn("CerHNroCert", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCerHNroCert);
                this.columnCerHDv.MaxLength = 1;
                this.columnCerH01.MaxLength = 1;
                this.columnCerH02.MaxLength = 1;
                this.columnCerH03.MaxLength = 1;
                this.columnCerH04.MaxLength = 1;
                this.columnCerH05.MaxLength = 1;
                this.columnCerH06.MaxLength = 1;
                this.columnCerH07.MaxLength = 1;
                this.columnCerH08.MaxLength = 1;
                this.columnCerH09.MaxLength = 1;
                this.columnCerH10.MaxLength = 1;
                this.columnCerH11.MaxLength = 1;
                this.columnCerH12.MaxLength = 1;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CertificadoHonorariosRow NewCertificadoHonorariosRow() {
                return ((CertificadoHonorariosRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CertificadoHonorariosRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(CertificadoHonorariosRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CertificadoHonorariosRowChanged != null)) {
                    this.CertificadoHonorariosRowChanged(this, new CertificadoHonorariosRowChangeEvent(((CertificadoHonorariosRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CertificadoHonorariosRowChanging != null)) {
                    this.CertificadoHonorariosRowChanging(this, new CertificadoHonorariosRowChangeEvent(((CertificadoHonorariosRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CertificadoHonorariosRowDeleted != null)) {
                    this.CertificadoHonorariosRowDeleted(this, new CertificadoHonorariosRowChangeEvent(((CertificadoHonorariosRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CertificadoHonorariosRowDeleting != null)) {
                    this.CertificadoHonorariosRowDeleting(this, new CertificadoHonorariosRowChangeEvent(((CertificadoHonorariosRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void RemoveCertificadoHonorariosRow(CertificadoHonorariosRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                DataSetHonorarios ds = new DataSetHonorarios();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "CertificadoHonorariosDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class CertisueDataTable : global::System.Data.TypedTableBase<CertisueRow> {            
            private global::System.Data.DataColumn columnCerCliente;
            
            private global::System.Data.DataColumn columnCerEmpresa;
            
            private global::System.Data.DataColumn columnCerAño;
            
            private global::System.Data.DataColumn columnCerRut;
            
            private global::System.Data.DataColumn columnCerDv;
            
            private global::System.Data.DataColumn columnCerTipo;
            
            private global::System.Data.DataColumn columnCerMes;
            
            private global::System.Data.DataColumn columnCerBruto;
            
            private global::System.Data.DataColumn columnCerAfp;
            
            private global::System.Data.DataColumn columnCerSalud;
            
            private global::System.Data.DataColumn columnCerApv;
            
            private global::System.Data.DataColumn columnCerGrZn;
            
            private global::System.Data.DataColumn columnCerCotizaciones;
            
            private global::System.Data.DataColumn columnCerRtaAfecta;
            
            private global::System.Data.DataColumn columnCerExento;
            
            private global::System.Data.DataColumn columnCerImptoUnico;
            
            private global::System.Data.DataColumn columnCerMayorRet;
            
            private global::System.Data.DataColumn columnCerRtaExen;
            
            private global::System.Data.DataColumn columnCerRtaNoGrab;
            
            private global::System.Data.DataColumn columnCerRebZnEx;
            
            private global::System.Data.DataColumn columnCerImpon;
            
            private global::System.Data.DataColumn columnCerFactor;
            
            private global::System.Data.DataColumn columnCerRtaAfectaAc;
            
            private global::System.Data.DataColumn columnCerImptoUnicoAc;
            
            private global::System.Data.DataColumn columnCerMayorRetAc;
            
            private global::System.Data.DataColumn columnCerRtaExenAc;
            
            private global::System.Data.DataColumn columnCerRtaNoGrabAc;
            
            private global::System.Data.DataColumn columnCerRebZnExAc;
            
            private global::System.Data.DataColumn columnCerMes01;
            
            private global::System.Data.DataColumn columnCerMes02;
            
            private global::System.Data.DataColumn columnCerMes03;
            
            private global::System.Data.DataColumn columnCerMes04;
            
            private global::System.Data.DataColumn columnCerMes05;
            
            private global::System.Data.DataColumn columnCerMes06;
            
            private global::System.Data.DataColumn columnCerMes07;
            
            private global::System.Data.DataColumn columnCerMes08;
            
            private global::System.Data.DataColumn columnCerMes09;
            
            private global::System.Data.DataColumn columnCerMes10;
            
            private global::System.Data.DataColumn columnCerMes11;
            
            private global::System.Data.DataColumn columnCerMes12;
            
            private global::System.Data.DataColumn columnCerImponAc;

            private global::System.Data.DataColumn columnCerNroCert;
            
            private global::System.Data.DataColumn columnCerPresSol;
            
            private global::System.Data.DataColumn columnCerPresSolAc;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public CertisueDataTable() {
                this.TableName = "Certisue";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
        }
    }
}

#pragma warning restore 1591
