// Substituto (stub) da biblioteca nfsetipos do integrador NFS-e: os envelopes Beltaro e os tipos ABRASF 2.02
// que eles levam, só com os membros que o plugin lê. O XmlSerializer os lê de XML.
using System;
using System.Xml.Serialization;
using nfsetipos.v2_02;
using nfsetipos.v2_02.tipocomplexo;
using nfsetipos.v2_02.tiposimples;
using nfsetipos.v2_02.servicos_nfse;

namespace nfsetipos.v2_02
{
    public static class Abrasf
    {
        public const string Namespace = "http://www.abrasf.org.br/nfse.xsd";
    }
}

namespace nfsetipos.v2_02.tiposimples
{
    [XmlType(Namespace = Abrasf.Namespace, IncludeInSchema = false)]
    public enum ItemChoiceType { Cnpj, Cpf }
}

namespace nfsetipos.v2_02.servicos_nfsenacional
{
    /// <summary>
    /// Serviços da NFS-e nacional do integrador: o plugin não usa nenhum, só nomeia o namespace
    /// </summary>
    public static class ServicosNfseNacional { }
}

namespace nfsetipos.v2_02.tipocomplexo
{
    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcCpfCnpj
    {
        [XmlElement("Cnpj", typeof(string))]
        [XmlElement("Cpf", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }
        [XmlIgnore]
        public ItemChoiceType ItemElementName { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcEndereco
    {
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcContato
    {
        public string Email { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcIdentificacaoRps
    {
        public string Numero { get; set; }
        public sbyte Tipo { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcInfRps
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        [XmlElement(DataType = "date")]
        public DateTime DataEmissao { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcValoresDeclaracaoServico
    {
        public decimal ValorServicos { get; set; }
        public decimal ValorPis { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorInss { get; set; }
        public decimal ValorIr { get; set; }
        public decimal ValorCsll { get; set; }
        public decimal Aliquota { get; set; }
        public decimal DescontoIncondicionado { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcDadosServico
    {
        public tcValoresDeclaracaoServico Valores { get; set; }
        public sbyte IssRetido { get; set; }
        public string ItemListaServico { get; set; }
        public string Discriminacao { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcIdentificacaoTomador
    {
        public tcCpfCnpj CpfCnpj { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcDadosTomador
    {
        public tcIdentificacaoTomador IdentificacaoTomador { get; set; }
        public string RazaoSocial { get; set; }
        public tcEndereco Endereco { get; set; }
        public tcContato Contato { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcDadosPrestador
    {
        public tcEndereco Endereco { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcInfDeclaracaoPrestacaoServico
    {
        public tcInfRps Rps { get; set; }
        public tcDadosServico Servico { get; set; }
        public tcDadosTomador Tomador { get; set; }
        public sbyte OptanteSimplesNacional { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcDeclaracaoPrestacaoServico
    {
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcLoteRps
    {
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int QuantidadeRps { get; set; }
        [XmlArrayItem("Rps")]
        public tcDeclaracaoPrestacaoServico[] ListaRps { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcIdentificacaoPrestador
    {
        public string InscricaoMunicipal { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcIdentificacaoNfse
    {
        public string Numero { get; set; }
        public tcCpfCnpj CpfCnpj { get; set; }
        public string InscricaoMunicipal { get; set; }
        public int CodigoMunicipio { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcInfPedidoCancelamento
    {
        public tcIdentificacaoNfse IdentificacaoNfse { get; set; }
        public string CodigoCancelamento { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class tcPedidoCancelamento
    {
        public tcInfPedidoCancelamento InfPedidoCancelamento { get; set; }
    }
}

namespace nfsetipos.v2_02.servicos_nfse
{
    [XmlType(Namespace = Abrasf.Namespace)]
    public class EnviarLoteRpsEnvio
    {
        public tcLoteRps LoteRps { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class ConsultarLoteRpsEnvio
    {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public string Protocolo { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class ConsultarNfseRpsEnvio
    {
        public tcIdentificacaoRps IdentificacaoRps { get; set; }
        public tcIdentificacaoPrestador Prestador { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class ConsultarNfseFaixaEnvioFaixa { }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class ConsultarNfseFaixaEnvio
    {
        public tcIdentificacaoPrestador Prestador { get; set; }
        public ConsultarNfseFaixaEnvioFaixa Faixa { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class CancelarNfseEnvio
    {
        public tcPedidoCancelamento Pedido { get; set; }
    }
}

namespace nfsetipos
{
    [XmlType(Namespace = Abrasf.Namespace)]
    public class ComplementoLote
    {
        public tcDadosPrestador DadosPrestador { get; set; }
        public string NomeMunicipioPrestador { get; set; }
    }

    [XmlType(Namespace = Abrasf.Namespace)]
    public class ComplementoRps
    {
        public string Observacao { get; set; }
    }

    [XmlRoot(Namespace = Abrasf.Namespace)]
    public class BeltaroEnviarLoteRpsEnvio
    {
        public EnviarLoteRpsEnvio EnviarLoteRpsEnvio { get; set; }
        public ComplementoLote ComplementoLote { get; set; }
        [XmlElement("ComplementoRps")]
        public ComplementoRps[] ComplementoRps { get; set; }
    }

    [XmlRoot(Namespace = Abrasf.Namespace)]
    public class BeltaroConsultarLoteRpsEnvio
    {
        public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio { get; set; }
    }

    [XmlRoot(Namespace = Abrasf.Namespace)]
    public class BeltaroConsultarNfseRpsEnvio
    {
        public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio { get; set; }
    }

    [XmlRoot(Namespace = Abrasf.Namespace)]
    public class BeltaroConsultarNfseEnvio
    {
        public ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio { get; set; }
    }

    [XmlRoot(Namespace = Abrasf.Namespace)]
    public class BeltaroCancelarNfseEnvio
    {
        public CancelarNfseEnvio CancelarNfseEnvio { get; set; }
    }
}
