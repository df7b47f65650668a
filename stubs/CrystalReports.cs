// Stand-in for the Crystal Reports runtime (CrystalDecisions.CrystalReports.Engine, .Shared,
// .ReportSource), which is a Windows-only renderer. It draws nothing: a report opens its embedded
// .rpt resource (a blank placeholder), lays out its sections and parameters from the wrapper's own
// accessors, in the order they are written, and keeps the data and parameter values it is handed.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CrystalDecisions.Shared
{
    public interface IParameterField
    {
        string Name { get; }
        object CurrentValue { get; set; }
    }

    /// <summary>
    /// ExportOptions carries no settings in this stub; the Crystal Reports class holds the export
    /// format and destination options.
    /// </summary>
    public class ExportOptions
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public class RequestContext
    {
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }

    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport();
        string GetCustomizedCacheKey(RequestContext request);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    public class Section
    {
        public string Name { get; internal set; }
    }

    public class ParameterFieldDefinition : IParameterField
    {
        public string Name { get; internal set; }
        public object CurrentValue { get; set; }
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class DataDefinition
    {
        public List<IParameterField> ParameterFields { get; } = new List<IParameterField>();
    }

    public class ReportDocument : Component
    {
        ReportDefinition Definicion;
        DataDefinition Datos;

        /// <summary>The data handed with SetDataSource.</summary>
        public object DataSource { get; private set; }

        public ReportDefinition ReportDefinition { get { Abre(); return Definicion; } }
        public DataDefinition DataDefinition { get { Abre(); return Datos; } }

        public virtual string ResourceName { get { return ""; } set { } }
        public virtual string FullResourceName { get { return ""; } set { } }
        public virtual bool NewGenerator { get { return true; } set { } }

        /// <summary>Opens the report from its embedded resource; a missing resource fails.</summary>
        void Abre()
        {
            if (Definicion != null)
                return;
            using (var rpt = GetType().Assembly.GetManifestResourceStream(FullResourceName))
            {
                if (rpt == null)
                    throw new InvalidOperationException("Report resource not found: " + FullResourceName);
            }
            Definicion = new ReportDefinition();
            Datos = new DataDefinition();
            var props = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .OrderBy(p => p.MetadataToken);
            foreach (var p in props)
            {
                if (p.PropertyType == typeof(Section))
                    Definicion.Sections.Add(new Section { Name = p.Name });
                else if (p.PropertyType == typeof(IParameterField))
                    Datos.ParameterFields.Add(new ParameterFieldDefinition { Name = p.Name.Replace("Parameter_", "") });
            }
        }

        public void SetDataSource(object dataSource)
        {
            Abre();
            DataSource = dataSource;
        }

        public void SetParameterValue(int index, object value)
        {
            DataDefinition.ParameterFields[index].CurrentValue = value;
        }

        public void SetParameterValue(string name, object value)
        {
            DataDefinition.ParameterFields.First(p => p.Name == name).CurrentValue = value;
        }
    }

    public class ReportClass : ReportDocument
    {
    }
}
