/*
 * Wraps the report definition embedded as SistemaHonorarios.CrystalBoletasPorCliente.rpt in a
 * typed Crystal Reports class, exposing its five sections and five parameter fields by position. A
 * second component, CachedCrystalBoletasPorCliente, implements ICachedReport so that a report
 * cache can build fresh instances through CreateReport. The property setters in both classes
 * discard their value, so each setting is fixed by its getter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;


namespace SistemaHonorarios
{
    public class CrystalBoletasPorCliente : ReportClass
    {
        public CrystalBoletasPorCliente()
        {
        }

        /// <summary>
        /// Short name of the report resource; assignments to it are ignored.
        /// </summary>
        public override string ResourceName
        {
            get { return "CrystalBoletasPorCliente.rpt"; }
            set { }
        }

        /// <summary>
        /// Always reports true; the setter discards any value.
        /// </summary>
        public override bool NewGenerator
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// Namespace-qualified manifest name the report definition is loaded from. It has to match
        /// the name under which the .rpt file is embedded in the assembly.
        /// </summary>
        public override string FullResourceName
        {
            get { return "SistemaHonorarios.CrystalBoletasPorCliente.rpt"; }
            set { }
        }

        /// <summary>
        /// Section1 to Section5 return the report's sections by index 0 to 4, so reordering
        /// sections in the report definition changes which section each property returns. Browsable
        /// false and the hidden serialization setting keep these properties out of the designer's
        /// property grid and generated code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get { return ReportDefinition.Sections[0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2
        {
            get { return ReportDefinition.Sections[1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3
        {
            get { return ReportDefinition.Sections[2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get { return ReportDefinition.Sections[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get { return ReportDefinition.Sections[4]; }
        }

        /// <summary>
        /// The five parameter properties map by index 0 to 4, so their order must follow the order
        /// of the parameter fields in the report definition.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rs
        {
            get { return DataDefinition.ParameterFields[0]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Rut
        {
            get { return DataDefinition.ParameterFields[1]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Dire
        {
            get { return DataDefinition.ParameterFields[2]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Comuna
        {
            get { return DataDefinition.ParameterFields[3]; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_Periodo
        {
            get { return DataDefinition.ParameterFields[4]; }
        }



    }

    [ToolboxBitmap(typeof(CrystalDecisions.Shared.ExportOptions), "report.bmp")]
    public class CachedCrystalBoletasPorCliente : Component, ICachedReport
    {
        public CachedCrystalBoletasPorCliente()
        {
        }

        /// <summary>
        /// Reports built by this component may be cached; the setter discards any value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get { return true; }
            set { }
        }

        /// <summary>
        /// False, so instances do not share database logon information; assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Uses the library's default cache timeout; assigned values are ignored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual System.TimeSpan CacheTimeOut
        {
            get { return CachedReportConstants.DEFAULT_TIMEOUT; }
            set { }
        }

        /// <summary>
        /// Each call builds a new report and gives it this component's Site, so the report sits in
        /// the same container as the component.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            CrystalBoletasPorCliente rpt = new CrystalBoletasPorCliente();
            rpt.Site = Site;
            return rpt;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;
            // The default cache Key is generated by the RequestContext 
            // Only override the default implementation in advanced scenarios
            return key;
        }


    }
}
