/*
 * Exposes the CrystalCertifHono report to a Crystal Reports cache through ICachedReport.
 * IsCacheable, ShareDBLogonInfo and CacheTimeOut are fixed at true, false and the library's
 * DEFAULT_TIMEOUT, and their empty setters discard any value. CreateReport supplies the report
 * object itself.
 */
namespace SistemaHonorarios {
    using System;
    using System.Drawing;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    
    
    [ToolboxBitmap(typeof(ExportOptions),"report.bmp")]
    public class CachedCrystalCertifHono : System.ComponentModel.Component , ICachedReport {
        
        public CachedCrystalCertifHono() {
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool IsCacheable {
            get {
                return true;
            }
            set {
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool ShareDBLogonInfo {
            get {
                return false;
            }
            set {
            }
        }
        
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        public virtual System.TimeSpan CacheTimeOut {
            get {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
            }
        }
        
        /// <summary>
        /// Each call builds a new CrystalCertifHono rather than reusing one. It copies this
        /// component's Site onto the report, and that Site is null when the component has no
        /// container.
        /// </summary>
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport() {
            CrystalCertifHono rpt = new CrystalCertifHono();
            rpt.Site = this.Site;
            return rpt;
        }
        
        /// <summary>
        /// Yields null for every request, so the key never varies with the RequestContext passed
        /// in.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request) {
            String key = null;
            return key;
        }
    }
}
