/*
 * Strongly typed wrapper for the Crystallh report, whose embedded .rpt the ReportClass base
 * locates through FullResourceName. It exposes five sections by position and no parameter fields,
 * so there is nothing for a caller to set through typed accessors here.
 */
namespace SistemaHonorarios {
    using CrystalDecisions.CrystalReports.Engine;
    
    
    public class Crystallh : ReportClass {
        
        public Crystallh() {
        }
        
        public override string ResourceName {
            get {
                return "Crystallh.rpt";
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
        /// Manifest name of the embedded .rpt. It must change together with the file name or the
        /// SistemaHonorarios namespace.
        /// </summary>
        public override string FullResourceName {
            get {
                return "SistemaHonorarios.Crystallh.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Unlike CrystalCertH, this layout has no group sections, so indices run 0 to 4 with no
        /// gaps. Section3 here is therefore index 2, while Section3 in CrystalCertH is index 3.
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
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return ReportDefinition.Sections[2];
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return ReportDefinition.Sections[3];
            }
        }
        
        /// <summary>
        /// Section5 is index 4, the last position exposed. A section added to the .rpt would have
        /// no typed accessor until one is written here.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[4];
            }
        }
    }
}
