using System.Diagnostics;
using System.Xml.Serialization;

namespace cancela_nfse {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class nfe {
        
        private nfeCancelaNota[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CancelaNota")]
        public nfeCancelaNota[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeCancelaNota {
        
        private string codigoMotivoField;
        
        private string numeroNotaField;
        
        /// <remarks/>
        public string codigoMotivo {
            get {
                return this.codigoMotivoField;
            }
            set {
                this.codigoMotivoField = value;
            }
        }
        
        /// <remarks/>
        public string numeroNota {
            get {
                return this.numeroNotaField;
            }
            set {
                this.numeroNotaField = value;
            }
        }
    }
}
