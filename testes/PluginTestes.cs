/*
 * Runs plugin_prescon_online the way the integrator does, through the example's Program.LerEnvio
 * and Program.Executar, against the substitute server at the fixture's Url. Each envelope is read
 * from an XML file under envios next to the test binaries, and some tests change a few fields
 * before sending, so one file serves several cases. Responses are plain XML strings, checked by
 * element name through Valor. xUnit builds one ServidorFixture for the whole class, so anything it
 * keeps carries over between tests. For that reason, tests chain the protocol and note numbers
 * they create themselves instead of relying on fixed numbers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml;
using exemplo;
using nfsetipos;
using plugins;
using Xunit;

namespace testes
{
    /// <summary>
    /// O plugin como o integrador (o exemplo) o chama, contra o servidor substituto
    /// </summary>
    public class PluginTestes : IClassFixture<ServidorFixture>
    {
        /// <summary>
        /// The Sem_token test puts this CNPJ into both the lot and the cancellation, and expects
        /// the configurator to give no token for it.
        /// </summary>
        private const string EMPRESA_SEM_TOKEN = "99888777000166";
        /// <summary>
        /// The certificate is loaded once for the class and passed to every plugin call made
        /// through Executar.
        /// </summary>
        private static readonly X509Certificate2 certificado = new X509Certificate2(Caminho("certificado.pfx"), "1234");
        private readonly ServidorFixture servidor;

        public PluginTestes(ServidorFixture servidor)
        {
            this.servidor = servidor;
        }

        private static string Caminho(string arquivo)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo);
        }

        /// <summary>
        /// LerEnvio looks up the method by name, so metodo must name a public method of
        /// plugin_prescon_online; otherwise GetMethod gives null and the call throws.
        /// </summary>
        private static object Envio(string metodo, string arquivo)
        {
            return Program.LerEnvio(metodo, Caminho("envios/" + arquivo));
        }

        /// <summary>
        /// Program.Executar switches the current thread's culture to pt-BR, and that culture stays
        /// on the test thread after the call returns.
        /// </summary>
        private string Executar(string metodo, object envio)
        {
            return Program.Executar(metodo, envio, servidor.Url, certificado);
        }

        private static XmlDocument Xml(string texto)
        {
            var xdoc = new XmlDocument();
            xdoc.LoadXml(texto);
            return xdoc;
        }

        /// <summary>
        /// This gives the text of the first element with that tag name anywhere in the response, or
        /// null when there is none, so a missing element fails the Equal and NotNull checks. A
        /// response that is not XML throws in LoadXml.
        /// </summary>
        private static string Valor(string resposta, string elemento)
        {
            var nos = Xml(resposta).GetElementsByTagName(elemento);
            return nos.Count > 0 ? nos[0].InnerText : null;
        }

        /// <summary>
        /// This gives only the Protocolo of the emission, or null when the response carries an
        /// error message instead.
        /// </summary>
        private string Emitir(string arquivo)
        {
            return Valor(Executar("BeltaroEnviarLoteRps", Envio("BeltaroEnviarLoteRps", arquivo)), "Protocolo");
        }

        /// <summary>
        /// The fixed query file is reused with its Protocolo overwritten, so any protocol string,
        /// even an invented one, can be queried.
        /// </summary>
        private string Consultar(string protocolo)
        {
            var envio = (BeltaroConsultarLoteRpsEnvio)Envio("BeltaroConsultarLoteRps", "consultar_lote.xml");
            envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
            return Executar("BeltaroConsultarLoteRps", envio);
        }

        /// <summary>
        /// The envelope is returned typed so that callers can change more fields before sending it,
        /// as the missing-token test does with CpfCnpj.
        /// </summary>
        private BeltaroCancelarNfseEnvio Cancelamento(string numero)
        {
            var envio = (BeltaroCancelarNfseEnvio)Envio("BeltaroCancelarNfse", "cancelar_nfse.xml");
            envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = numero;
            return envio;
        }

        [Fact]
        public void Versao_e_URLs()
        {
            // producao and homologacao start as "x", so an empty concatenation proves that
            // RetornaURLs overwrote both of them with empty strings.
            string versao = "", producao = "x", homologacao = "x";
            var plugin = new plugin_prescon_online();
            plugin.Versao(ref versao);
            plugin.RetornaURLs(ref producao, ref homologacao);
            Assert.Equal("5", versao);
            Assert.Equal("", producao + homologacao);
        }

        [Fact]
        public void ConsultarNfseRps_e_ConsultarNfse_nao_implementadas()
        {
            // The envelope here has every member null, yet the test still expects the E999 answer
            // for an unimplemented operation, naming ConsultarNfseRPS.
            var porRps = Executar("BeltaroConsultarNfseRps", new BeltaroConsultarNfseRpsEnvio());
            var porFaixa = Executar("BeltaroConsultarNfse", Envio("BeltaroConsultarNfse", "consultar_nfse.xml"));
            Assert.Equal("E999", Valor(porRps, "Codigo"));
            Assert.Contains("ConsultarNfseRPS", Valor(porRps, "Mensagem"));
            Assert.Contains("ConsultarNfseFaixa", Valor(porFaixa, "Mensagem"));
        }

        [Fact]
        public void Emite_lote()
        {
            var resposta = Executar("BeltaroEnviarLoteRps", Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml"));
            Assert.Equal("101", Valor(resposta, "NumeroLote"));
            Assert.NotEmpty(Valor(resposta, "Protocolo"));

            // The file is read again to get a fresh object, and the first RPS loses its tomador
            // Contato; emission is still expected to return a protocol.
            var semContato = (BeltaroEnviarLoteRpsEnvio)Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml");
            semContato.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Tomador.Contato = null;
            Assert.NotEmpty(Valor(Executar("BeltaroEnviarLoteRps", semContato), "Protocolo"));
        }

        [Fact]
        public void Consulta_lote_pelo_protocolo()
        {
            // The protocol returned by emission is sent back as the query key. The test expects
            // Situacao 4 and a CodigoVerificacao equal to that same protocol.
            var protocolo = Emitir("enviar_lote_cnpj.xml");
            var resposta = Consultar(protocolo);
            Assert.Equal("4", Valor(resposta, "Situacao"));
            Assert.Equal(protocolo, Valor(resposta, "CodigoVerificacao"));
            Assert.NotEmpty(Valor(resposta, "Numero"));
        }

        [Fact]
        public void Cancela_a_nota_achada()
        {
            // This emits a lot, queries it to learn the note number the server assigned, and then
            // cancels that number. This way the test does not depend on how many notes earlier
            // tests created.
            var numero = Valor(Consultar(Emitir("enviar_lote_cpf.xml")), "Numero");
            var resposta = Executar("BeltaroCancelarNfse", Cancelamento(numero));
            Assert.Equal(numero, Valor(resposta, "Numero"));
            Assert.NotNull(Valor(resposta, "DataHora"));
        }

        [Fact]
        public void Sem_token_no_configurador_responde_E99()
        {
            var lote = (BeltaroEnviarLoteRpsEnvio)Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml");
            lote.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item = EMPRESA_SEM_TOKEN;
            var cancelamento = Cancelamento("1");
            cancelamento.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = EMPRESA_SEM_TOKEN;
            // Both operations must give E99 with the same message about the missing token.
            foreach (var resposta in new[] { Executar("BeltaroEnviarLoteRps", lote), Executar("BeltaroCancelarNfse", cancelamento) })
            {
                Assert.Equal("E99", Valor(resposta, "Codigo"));
                Assert.Equal("Ausencia do Token no configurador", Valor(resposta, "Mensagem"));
            }
        }

        [Fact]
        public void Recusas_do_servidor()
        {
            var lote = (BeltaroEnviarLoteRpsEnvio)Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml");
            // The changed inscription does not match the configured token in the server's
            // accounts. The server's "Token de acesso inválido" refusal is expected to come back
            // as E99 with its message kept.
            lote.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal = "654321";
            var tokenErrado = Executar("BeltaroEnviarLoteRps", lote);
            Assert.Equal("E99", Valor(tokenErrado, "Codigo"));
            Assert.Equal("Token de acesso inválido", Valor(tokenErrado, "Mensagem"));

            // An unknown protocol is expected to give Situacao 2, not an error code.
            Assert.Equal("2", Valor(Consultar("NAOEXISTE"), "Situacao"));

            // No note numbered 999 is expected to exist for this account, so the server's refusal
            // is expected as E98.
            var notaDesconhecida = Executar("BeltaroCancelarNfse", Cancelamento("999"));
            Assert.Equal("E98", Valor(notaDesconhecida, "Codigo"));
            Assert.Equal("Nota não encontrada ou já cancelada", Valor(notaDesconhecida, "Mensagem"));
        }

        [Fact]
        public void Emissao_com_servidor_fora_responde_E98()
        {
            // Here the URL points at the port given by PortaLivre instead of the fixture's server,
            // and the failed call must still come back as an E98 response rather than an
            // exception.
            var resposta = Program.Executar("BeltaroEnviarLoteRps", Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml"), "http://127.0.0.1:" + ServidorFixture.PortaLivre(), certificado);
            Assert.Equal("E98", Valor(resposta, "Codigo"));
        }

        [Fact]
        public void Regras_de_conversao()
        {
            // The conversion is called directly here, not through Program.Executar, so pt-BR is
            // set by hand. Since pt-BR uses a decimal comma, the expected "1500.50" and "45.02"
            // require the conversion to write decimal points no matter the culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var plugin = new plugin_prescon_online();
            var cpf = Xml(plugin.ConverteEnviarLoteRpsEnvio((BeltaroEnviarLoteRpsEnvio)Envio("BeltaroEnviarLoteRps", "enviar_lote_cpf.xml")));
            var cnpj = Xml(plugin.ConverteEnviarLoteRpsEnvio((BeltaroEnviarLoteRpsEnvio)Envio("BeltaroEnviarLoteRps", "enviar_lote_cnpj.xml")));
            // The test expects the municipal inscription zero-padded ("000123456") and the
            // emission date as day-month-year with hyphens.
            Assert.Equal("000123456", cpf.SelectSingleNode("//DadosPrestador/im").InnerText);
            Assert.Equal("10-12-2026", cpf.SelectSingleNode("//DadosPrestador/dataEmissao").InnerText);
            Assert.Equal("13280-000", cpf.SelectSingleNode("//DadosTomador/cep").InnerText);
            Assert.Equal("13280-001", cpf.SelectSingleNode("//DadosServico/cep").InnerText);
            Assert.Equal("Avenida Independência", cpf.SelectSingleNode("//DadosServico/logradouro").InnerText);
            // The tomador document type is expected as F for the CPF file and J for the CNPJ file.
            Assert.Equal("F", cpf.SelectSingleNode("//DadosTomador/tipoDoc").InnerText);
            Assert.Equal("J", cnpj.SelectSingleNode("//DadosTomador/tipoDoc").InnerText);
            Assert.Equal("1500.50", cpf.SelectSingleNode("//item/valor").InnerText);
            Assert.Equal("45.02", cpf.SelectSingleNode("//DetalheServico/cofins").InnerText);

            var cancelamento = Xml(plugin.ConverteCancelarNfseEnvio(Cancelamento("202600000123")));
            // For the 12-digit NFS-e number 202600000123, the cancellation is expected to send
            // numeroNota 123.
            Assert.Equal("123", cancelamento.SelectSingleNode("//numeroNota").InnerText);
        }

        [Fact]
        public void Le_arquivos_de_registro_por_rps_e_por_nota()
        {
            // A fresh temporary folder is used for each run. Each file is named as note-RPS, so
            // 15-7.json holds NumeroNfse 15 and NumeroRps 7.
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "15-7.json"), "{\"RespostaSucesso\":\"ok\",\"NumeroRps\":\"7\",\"NumeroNfse\":\"15\"}");
            File.WriteAllText(Path.Combine(pasta, "16-8.json"), "{\"RespostaSucesso\":\"ok\",\"NumeroRps\":\"8\",\"NumeroNfse\":\"16\"}");
            try
            {
                // A lookup by RPS 7 finds 15-7.json, and a lookup by note 16 finds 16-8.json. RPS
                // 9 and note 1 match no file and give null.
                Assert.Equal("15", plugin_prescon_online.ConverteJsonParaObject<prescon_online.dados_nfse>(plugin_prescon_online.LerArquivoPorRps(pasta, "7")).NumeroNfse);
                Assert.Equal("8", plugin_prescon_online.ConverteJsonParaObject<prescon_online.dados_nfse>(plugin_prescon_online.LerArquivoPorNota(pasta, "16")).NumeroRps);
                Assert.Null(plugin_prescon_online.LerArquivoPorRps(pasta, "9"));
                Assert.Null(plugin_prescon_online.LerArquivoPorNota(pasta, "1"));
            }
            finally
            {
                // The folder is deleted recursively in finally, so it is removed even when an
                // assertion fails.
                Directory.Delete(pasta, true);
            }
        }
    }
}
