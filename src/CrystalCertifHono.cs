/*
 * Strongly typed wrapper for the CrystalCertifHono report: the ReportClass base loads the embedded
 * .rpt named by FullResourceName, and the other properties index into the loaded definition. It
 * shares CrystalCertH's seven-section layout but holds only four parameter fields, in its own
 * order. All lookups are positional, so the names here stay correct only while the .rpt keeps its
 * sections and parameters in the same order.
 */
namespace SistemaHonorarios {
    using CrystalDecisions.CrystalReports.Engine;
    
    
    public class CrystalCertifHono : ReportClass {
        
        public CrystalCertifHono() {
        }
        
        /// <summary>
        /// Short name of the embedded report. The setter is empty, so the value cannot be changed.
        /// </summary>
        public override string ResourceName {
            get {
                return "CrystalCertifHono.rpt";
            }
            set {
            }
        }
        
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Namespace-qualified manifest name that must match the name the .rpt is embedded under.
        /// Renaming either the file or the namespace requires updating this string.
        /// </summary>
        public override string FullResourceName {
            get {
                return "SistemaHonorarios.CrystalCertifHono.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Section1 is position 0. The attributes hide this and every later accessor from the
        /// property grid and from designer serialization.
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
        /// Index 2 is the group header and index 4 the group footer, leaving Section3 at 3 between
        /// them.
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
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[6];
            }
        }
        
        /// <summary>
        /// Año is parameter 0 here but 3 in CrystalCertH, and Rlegal is 1 here but 0 there. Code
        /// that fills one report therefore cannot reuse the other's indices.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Año {
            get {
                return DataDefinition.ParameterFields[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rlegal {
            get {
                return DataDefinition.ParameterFields[1];
            }
        }
        
        /// <summary>
        /// TextoFinal is index 2 and Fecha index 3, the last of the four parameter fields. In
        /// CrystalCertH the same names sit at 5 and 4.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_TextoFinal {
            get {
                return DataDefinition.ParameterFields[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Fecha {
            get {
                return DataDefinition.ParameterFields[3];
            }
        }
    }
}
