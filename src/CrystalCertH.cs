/*
 * Strongly typed wrapper over an embedded Crystal Reports definition. The resource-name overrides
 * tell the ReportClass base which .rpt to load, and the remaining properties are shortcuts into
 * the loaded definition by position. Seven sections and six parameter fields are exposed, and each
 * is read from ReportDefinition or DataDefinition whenever it is accessed. Because lookups are
 * positional, the order of sections and parameters in the .rpt is the contract: reordering them
 * there silently remaps these names.
 */
namespace SistemaHonorarios {
    using CrystalDecisions.CrystalReports.Engine;
    
    
    public class CrystalCertH : ReportClass {
        
        public CrystalCertH() {
        }
        
        /// <summary>
        /// Short resource name of the report. The empty setter discards assignments, so the value
        /// stays fixed.
        /// </summary>
        public override string ResourceName {
            get {
                return "CrystalCertH.rpt";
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
        /// Namespace-qualified manifest name of the embedded .rpt. If the file or the namespace is
        /// renamed, this string must change with it or the resource name no longer matches.
        /// </summary>
        public override string FullResourceName {
            get {
                return "SistemaHonorarios.CrystalCertH.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// The Browsable and Hidden attributes keep this and the other positional accessors out of
        /// the property grid and out of designer serialization. Section1 is index 0, the first
        /// section in the report's layout.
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
        /// Parameter indices follow the order of parameter fields in this report only. Rlegal is 0
        /// here but 1 in CrystalCertifHono, so indices cannot be copied between report classes.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rlegal {
            get {
                return DataDefinition.ParameterFields[0];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rs {
            get {
                return DataDefinition.ParameterFields[1];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rut {
            get {
                return DataDefinition.ParameterFields[2];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Año {
            get {
                return DataDefinition.ParameterFields[3];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Fecha {
            get {
                return DataDefinition.ParameterFields[4];
            }
        }
        
        /// <summary>
        /// TextoFinal is the last parameter, at index 5. A parameter added to the .rpt has no
        /// accessor until one is written, and removing one moves every later parameter down by one
        /// position.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_TextoFinal {
            get {
                return DataDefinition.ParameterFields[5];
            }
        }
    }
}
