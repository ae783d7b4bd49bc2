using System.Diagnostics;
using System;
using System.Xml.Serialization;

namespace prescon_online {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class nfe {
        
        private nfeNotaFiscal[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NotaFiscal")]
        public nfeNotaFiscal[] Items {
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
    public partial class nfeNotaFiscal {
        
        private nfeNotaFiscalDadosPrestador[] dadosPrestadorField;
        
        private nfeNotaFiscalDadosTomador[] dadosTomadorField;
        
        private nfeNotaFiscalDadosServico[] dadosServicoField;
        
        private nfeNotaFiscalDetalheServico[] detalheServicoField;
        
        private nfeNotaFiscalIntermediarioServico[] intermediarioServicoField;
        
        private string tokenTransmissaoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DadosPrestador")]
        public nfeNotaFiscalDadosPrestador[] dadosPrestador {
            get {
                return this.dadosPrestadorField;
            }
            set {
                this.dadosPrestadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DadosTomador")]
        public nfeNotaFiscalDadosTomador[] dadosTomador {
            get {
                return this.dadosTomadorField;
            }
            set {
                this.dadosTomadorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DadosServico")]
        public nfeNotaFiscalDadosServico[] dadosServico {
            get {
                return this.dadosServicoField;
            }
            set {
                this.dadosServicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DetalheServico")]
        public nfeNotaFiscalDetalheServico[] detalheServico {
            get {
                return this.detalheServicoField;
            }
            set {
                this.detalheServicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IntermediarioServico")]
        public nfeNotaFiscalIntermediarioServico[] intermediarioServico {
            get {
                return this.intermediarioServicoField;
            }
            set {
                this.intermediarioServicoField = value;
            }
        }
        
        /// <remarks/>
        public string tokenTransmissao {
            get {
                return this.tokenTransmissaoField;
            }
            set {
                this.tokenTransmissaoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalDadosPrestador {
        
        private string cidadePrestacaoField;
        
        private string dataEmissaoField;
        
        private string imField;
        
        private string loteRpsField;
        
        private string numeroRpsField;
        
        private string ufPrestacaoField;
        
        /// <remarks/>
        public string cidadePrestacao {
            get {
                return this.cidadePrestacaoField;
            }
            set {
                this.cidadePrestacaoField = value;
            }
        }
        
        /// <remarks/>
        public string dataEmissao {
            get {
                return this.dataEmissaoField;
            }
            set {
                this.dataEmissaoField = value;
            }
        }
        
        /// <remarks/>
        public string im {
            get {
                return this.imField;
            }
            set {
                this.imField = value;
            }
        }
        
        /// <remarks/>
        public string loteRps {
            get {
                return this.loteRpsField;
            }
            set {
                this.loteRpsField = value;
            }
        }
        
        /// <remarks/>
        public string numeroRps {
            get {
                return this.numeroRpsField;
            }
            set {
                this.numeroRpsField = value;
            }
        }
        
        /// <remarks/>
        public string ufPrestacao {
            get {
                return this.ufPrestacaoField;
            }
            set {
                this.ufPrestacaoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalDadosServico {
        
        private string bairroField;
        
        private string cepField;
        
        private string cidadeField;
        
        private string complementoField;
        
        private string logradouroField;
        
        private string numeroField;
        
        private string paisField;
        
        private string ufField;
        
        /// <remarks/>
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
            }
        }
        
        /// <remarks/>
        public string cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        /// <remarks/>
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }
        
        /// <remarks/>
        public string logradouro {
            get {
                return this.logradouroField;
            }
            set {
                this.logradouroField = value;
            }
        }
        
        /// <remarks/>
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        /// <remarks/>
        public string pais {
            get {
                return this.paisField;
            }
            set {
                this.paisField = value;
            }
        }
        
        /// <remarks/>
        public string uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalDadosTomador {
        
        private string aoConsumidorField;
        
        private string bairroField;
        
        private string cepField;
        
        private string cidadeField;
        
        private string complementoField;
        
        private string documentoField;
        
        private string emailField;
        
        private string ieField;
        
        private string logradouroField;
        
        private string nomeTomadorField;
        
        private string numeroField;
        
        private string paisField;
        
        private string tipoDocField;
        
        private string ufField;
        
        /// <remarks/>
        public string aoConsumidor {
            get {
                return this.aoConsumidorField;
            }
            set {
                this.aoConsumidorField = value;
            }
        }
        
        /// <remarks/>
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
            }
        }
        
        /// <remarks/>
        public string cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        /// <remarks/>
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }
        
        /// <remarks/>
        public string documento {
            get {
                return this.documentoField;
            }
            set {
                this.documentoField = value;
            }
        }
        
        /// <remarks/>
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        public string ie {
            get {
                return this.ieField;
            }
            set {
                this.ieField = value;
            }
        }
        
        /// <remarks/>
        public string logradouro {
            get {
                return this.logradouroField;
            }
            set {
                this.logradouroField = value;
            }
        }
        
        /// <remarks/>
        public string nomeTomador {
            get {
                return this.nomeTomadorField;
            }
            set {
                this.nomeTomadorField = value;
            }
        }
        
        /// <remarks/>
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        /// <remarks/>
        public string pais {
            get {
                return this.paisField;
            }
            set {
                this.paisField = value;
            }
        }
        
        /// <remarks/>
        public string tipoDoc {
            get {
                return this.tipoDocField;
            }
            set {
                this.tipoDocField = value;
            }
        }
        
        /// <remarks/>
        public string uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalDetalheServico {
        
        private string aliquotaField;
        
        private string cofinsField;
        
        private string csllField;
        
        private string deducaoMaterialField;
        
        private string descontoIncondicionalField;
        
        private string inssField;
        
        private string irField;
        
        private string issRetidoField;
        
        private string municipioIncidenciaField;
        
        private string observacaoField;
        
        private string operacaoField;
        
        private string outrasRetencoesField;
        
        private string pisPasepField;
        
        private string tributacaoField;
        
        private nfeNotaFiscalDetalheServicoItem[] itemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElement("aliquota")]
        public string aliquota
        {
            get
            {
                return this.aliquotaField;
            }
            set
            {
                this.aliquotaField = value;
            }
        }

        /// <remarks/>
        public string cofins {
            get {
                return this.cofinsField;
            }
            set {
                this.cofinsField = value;
            }
        }
        
        /// <remarks/>
        public string csll {
            get {
                return this.csllField;
            }
            set {
                this.csllField = value;
            }
        }
        
        /// <remarks/>
        public string deducaoMaterial {
            get {
                return this.deducaoMaterialField;
            }
            set {
                this.deducaoMaterialField = value;
            }
        }
        
        /// <remarks/>
        public string descontoIncondicional {
            get {
                return this.descontoIncondicionalField;
            }
            set {
                this.descontoIncondicionalField = value;
            }
        }
        
        /// <remarks/>
        public string inss {
            get {
                return this.inssField;
            }
            set {
                this.inssField = value;
            }
        }
        
        /// <remarks/>
        public string ir {
            get {
                return this.irField;
            }
            set {
                this.irField = value;
            }
        }
        
        /// <remarks/>
        public string issRetido {
            get {
                return this.issRetidoField;
            }
            set {
                this.issRetidoField = value;
            }
        }
        
        /// <remarks/>
        public string municipioIncidencia {
            get {
                return this.municipioIncidenciaField;
            }
            set {
                this.municipioIncidenciaField = value;
            }
        }
        
        /// <remarks/>
        public string obs {
            get {
                return this.observacaoField;
            }
            set {
                this.observacaoField = value;
            }
        }
        
        /// <remarks/>
        public string operacao {
            get {
                return this.operacaoField;
            }
            set {
                this.operacaoField = value;
            }
        }
        
        /// <remarks/>
        public string outrasRetencoes {
            get {
                return this.outrasRetencoesField;
            }
            set {
                this.outrasRetencoesField = value;
            }
        }
        
        /// <remarks/>
        public string pisPasep {
            get {
                return this.pisPasepField;
            }
            set {
                this.pisPasepField = value;
            }
        }
        
        /// <remarks/>
        public string tributacao {
            get {
                return this.tributacaoField;
            }
            set {
                this.tributacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("item")]
        public nfeNotaFiscalDetalheServicoItem[] item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalDetalheServicoItem {
        
        private string aliquotaField;
        
        private string codigoField;
        
        private string descricaoField;
        
        private string valorField;
        
        /// <remarks/>
        public string aliquota {
            get {
                return this.aliquotaField;
            }
            set {
                this.aliquotaField = value;
            }
        }
        
        /// <remarks/>
        public string codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        /// <remarks/>
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        public string valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class nfeNotaFiscalIntermediarioServico {
        
        private string cnpjIntermediarioField;
        
        private string imIntermediarioField;
        
        private string nomeIntermediarioField;
        
        /// <remarks/>
        public string cnpjIntermediario {
            get {
                return this.cnpjIntermediarioField;
            }
            set {
                this.cnpjIntermediarioField = value;
            }
        }
        
        /// <remarks/>
        public string imIntermediario {
            get {
                return this.imIntermediarioField;
            }
            set {
                this.imIntermediarioField = value;
            }
        }
        
        /// <remarks/>
        public string nomeIntermediario {
            get {
                return this.nomeIntermediarioField;
            }
            set {
                this.nomeIntermediarioField = value;
            }
        }
    }
    
  }
