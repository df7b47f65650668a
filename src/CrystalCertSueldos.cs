/*
 * Strongly typed wrapper for the CrystalCertSueldos report: the ReportClass base loads the
 * embedded .rpt named by FullResourceName, and every other property indexes into the loaded
 * definition. It uses the same seven-section layout as CrystalCertH and CrystalCertifHono but
 * carries twenty-six parameter fields, numbered 0 through 25. Callers reach parameters by name,
 * yet each lookup is purely positional. If the .rpt's parameter order changes without these
 * indices changing, callers silently get the wrong field.
 */
namespace SistemaHonorarios {
    using CrystalDecisions.CrystalReports.Engine;
    
    
    public class CrystalCertSueldos : ReportClass {
        
        public CrystalCertSueldos() {
        }
        
        /// <summary>
        /// Short resource name of the report file. The empty setter accepts assignments but ignores
        /// them.
        /// </summary>
        public override string ResourceName {
            get {
                return "CrystalCertSueldos.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Fixed at true, and any value assigned is discarded.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Manifest resource name the base class uses to find the embedded .rpt. It is the
        /// SistemaHonorarios namespace plus the file name, so renaming either one requires changing
        /// this string.
        /// </summary>
        public override string FullResourceName {
            get {
                return "SistemaHonorarios.CrystalCertSueldos.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Section1 is position 0 in ReportDefinition.Sections. The Browsable and Hidden
        /// attributes, repeated on every accessor below, keep these shortcuts out of the property
        /// grid and out of designer-serialized code.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return ReportDefinition.Sections[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return ReportDefinition.Sections[1];
            }
        }
        
        /// <summary>
        /// The group header is at index 2 and GroupFooterSection1 at index 4, so Section3 at index
        /// 3 is the section that lies between the two in layout order.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 {
            get {
                return ReportDefinition.Sections[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return ReportDefinition.Sections[3];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 {
            get {
                return ReportDefinition.Sections[4];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return ReportDefinition.Sections[5];
            }
        }
        
        /// <summary>
        /// Section5 reads index 6, the last of the seven positions exposed here. Any sections
        /// beyond it in the .rpt have no typed accessor.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[6];
            }
        }
        
        /// <summary>
        /// Rs is parameter 0 in this report but parameter 1 in CrystalCertH. Each report class
        /// keeps the order taken from its own .rpt, so indices cannot be copied from one class to
        /// another.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rs {
            get {
                return DataDefinition.ParameterFields[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Dire {
            get {
                return DataDefinition.ParameterFields[1];
            }
        }
        
        /// <summary>
        /// Rut happens to be index 2 both here and in CrystalCertH. Nothing in the code ties the
        /// two orders together, so the match holds only while both .rpt files keep it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rut {
            get {
                return DataDefinition.ParameterFields[2];
            }
        }
        
        /// <summary>
        /// Mes at 3 and Ano at 4 are followed by AnoAnt at 5 and AnoAnt1 at 6. Removing a parameter
        /// ahead of them in the .rpt would move each down by one, for example Ano from 4 to 3, and
        /// these accessors would then return a neighbour.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Mes {
            get {
                return DataDefinition.ParameterFields[3];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Ano {
            get {
                return DataDefinition.ParameterFields[4];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_AnoAnt {
            get {
                return DataDefinition.ParameterFields[5];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_AnoAnt1 {
            get {
                return DataDefinition.ParameterFields[6];
            }
        }
        
        /// <summary>
        /// Comuna at 7 is the last parameter before the block that begins at index 8.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Comuna {
            get {
                return DataDefinition.ParameterFields[7];
            }
        }
        
        /// <summary>
        /// Indices 8 through 17 hold ten consecutive parameters, from TpptoMes to TAnoAntAc1.
        /// Because the block is contiguous, adding or removing any earlier parameter shifts all ten
        /// together, so every accessor in the run must be renumbered by the same amount.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TpptoMes {
            get {
                return DataDefinition.ParameterFields[8];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TpptoReal {
            get {
                return DataDefinition.ParameterFields[9];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TVarMes {
            get {
                return DataDefinition.ParameterFields[10];
            }
        }
        
        /// <summary>
        /// TanoAnt (11) and TAnoAnt1 (12) differ in casing and are separate C# identifiers. They
        /// are bound to fields only by index, so a property name never has to match the parameter's
        /// name inside the .rpt.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TanoAnt {
            get {
                return DataDefinition.ParameterFields[11];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TAnoAnt1 {
            get {
                return DataDefinition.ParameterFields[12];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TPptoAcum {
            get {
                return DataDefinition.ParameterFields[13];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TRealAcum {
            get {
                return DataDefinition.ParameterFields[14];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TVacAcum {
            get {
                return DataDefinition.ParameterFields[15];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TAnoAntAc {
            get {
                return DataDefinition.ParameterFields[16];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_TAnoAntAc1 {
            get {
                return DataDefinition.ParameterFields[17];
            }
        }
        
        /// <summary>
        /// TextoEnc at 18 and TextoPie at 19 follow the T-prefixed block, and Fecha comes next at
        /// 20. CrystalCertH places its Fecha at 4 and CrystalCertifHono at 3.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TextoEnc {
            get {
                return DataDefinition.ParameterFields[18];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TextoPie {
            get {
                return DataDefinition.ParameterFields[19];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Fecha {
            get {
                return DataDefinition.ParameterFields[20];
            }
        }
        
        /// <summary>
        /// NroCerti at 21 begins the last group, which runs through Nombre, RutEmpl and RepLegal to
        /// RutRepLegal at 25. Every accessor resolves to a field only if the .rpt defines at least
        /// twenty-six parameter fields.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_NroCerti {
            get {
                return DataDefinition.ParameterFields[21];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Nombre {
            get {
                return DataDefinition.ParameterFields[22];
            }
        }
        
        /// <summary>
        /// RutEmpl at 23 and Rut at 2 are separate parameter fields reached by separate indices.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_RutEmpl {
            get {
                return DataDefinition.ParameterFields[23];
            }
        }
        
        /// <summary>
        /// CrystalCertH and CrystalCertifHono have no RepLegal accessor; they expose Rlegal at a
        /// different index instead. A caller filling several reports must therefore use each
        /// class's own properties.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_RepLegal {
            get {
                return DataDefinition.ParameterFields[24];
            }
        }
        
        /// <summary>
        /// RutRepLegal reads index 25, the highest one. Like each accessor here, it goes back to
        /// DataDefinition.ParameterFields on every read and keeps no reference of its own.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_RutRepLegal {
            get {
                return DataDefinition.ParameterFields[25];
            }
        }
    }
}
