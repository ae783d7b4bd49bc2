/*
 * Adapts ABRASF-style NFS-e requests to a provider's own XML and maps the replies back. Each
 * Beltaro entry method starts by converting its request with a Converte method, which uses
 * ObjectToXml. It then posts the XML through TransmiteHttps to the given url with the operation
 * name appended. The reply is parsed by tag name in any namespace, and an ABRASF-style response
 * string is assigned to the ref parameter. Emission and cancellation first look up a "Token"
 * setting by the provider's CPF/CNPJ and send it, prefixed with the municipal registration, as the
 * Authorization header. Failures come back as MensagemRetorno entries with codes such as E98 or
 * E99 rather than as exceptions, except in the synchronous variant, which always throws.
 */
using System;
using System.Text;
using nfsetipos;
using nfsecomum;
using System.Xml.Serialization;
using nfsetipos.v2_02;
using nfsetipos.v2_02.tipocomplexo;
using nfsetipos.v2_02.tiposimples;
using System.Xml;
using System.Net;
using System.IO;
using System.Xml.XPath;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using nfsetipos.v2_02.servicos_nfse;

using Funcoes;
using System.Runtime.CompilerServices;
using nfsetipos.v2_02.servicos_nfsenacional;

using consulta_nfse;
using System.Threading;
using System.Globalization;
using System.Security.Policy;


namespace plugins
{
    public class plugin_prescon_online
    {
        private string protocolo;
        /// <summary>
        /// Short version number handed to the host by Versao.
        /// </summary>
        private const string VERSAONOVA = "5";
        /// <summary>
        /// Descriptive version tag appended to the first log line of every entry method.
        /// </summary>
        private const string VERSAO = "v5 22/10/2025";

        private const string CABECALHO = "<cabecalho versao=\"\"><versaoDados></versaoDados></cabecalho>";

        /// <summary>
        /// Reports VERSAONOVA through the ref parameter, not the longer VERSAO text.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Não implementado
        /// </summary>
        /// <param name="producao">Não implementado</param>
        /// <param name="homologacao">Não implementado</param>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            // Both URLs come back empty, so every operation relies on the url argument its caller
            // passes in.
            producao = "";
            homologacao = "";
        }
        /// <summary>
        /// Server certificate callback set on each request in TransmiteHttps. It logs the
        /// certificate name and accepts the connection only when the SSL policy check found no
        /// errors; otherwise the request fails with a WebException.
        /// </summary>
        private static bool ValidaCertificado(
        Object sender,
        X509Certificate certificate,
        X509Chain chain,
        SslPolicyErrors sslPolicyErrors)
        {
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == SslPolicyErrors.None;
        }
        /// <summary>
        /// Emits RPS: checks the configured token, optionally waits, converts the lot, posts it to
        /// the "emitir_nfe" operation and maps the reply into an EnviarLoteRpsResposta. Without a
        /// token nothing is sent.
        /// </summary>
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroEnviarLoteRps " + VERSAO);

            // The token is looked up per provider, keyed by the CPF/CNPJ of the lot.
            string token = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "Token");

            if (String.IsNullOrEmpty(token))
            {
                resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaMensagemRetorno>" +
                             "<MensagemRetorno>" +
                                "<Codigo>E99</Codigo>" +
                                "<Mensagem>Ausencia do Token no configurador</Mensagem>" +
                                "<Correcao> Inserir e preencher o campo \"Token\" no configurador </Correcao>" +
                             "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                  "</EnviarLoteRpsResposta>";
                return;
            }
            // The header value is the municipal registration, a hyphen and the token, e.g.
            // registration "1234" and token "abc" give "1234-abc". Only a mask is logged so the
            // token stays out of the log.
            token = envio.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal + "-" + token;
            Log.WriteLine("Token: ****");
            // Only the exact, case-sensitive value "sim" triggers the pause, which blocks the
            // calling thread for 60 seconds before conversion and sending.
            string timeout = FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "Timeout");
            if (timeout.Equals("sim"))
            {
                Log.WriteLine("Inicio Timeout: " + DateTime.Now);
                Thread.Sleep(60000);
                Log.WriteLine("Fim Timeout: " + DateTime.Now);
            }

            string envioconvertido = ConverteEnviarLoteRpsEnvio(envio);
            Log.WriteLine("Envio convertido \r\n" + envioconvertido);
            // The operation name becomes the last path segment of the request URL.
            string resp = TransmiteHttps(envioconvertido, url, certificado, token,"emitir_nfe");
            Log.WriteLine("\n RESPOSTA\r\n" + resp);
            // Anything thrown while parsing, including a reply that is not XML or lacks an
            // expected tag, ends in the E98 response below with the exception text as Correcao.
            try
            {
                // TransmiteHttps returns the body even for HTTP errors, so an empty string here
                // means the server sent an empty body.
                if (String.IsNullOrEmpty(resp))
                {
                    resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                          "<ListaMensagemRetorno>" +
                                          "<MensagemRetorno>" +
                                          "<Codigo>E99</Codigo>" +
                                          "<Mensagem>Resposta veio vazia!</Mensagem>" +
                                          "<Correcao>Verificar Log</Correcao>" +
                                          "</MensagemRetorno>" +
                                          "</ListaMensagemRetorno>" +
                                "</EnviarLoteRpsResposta>";
                    return;
                }

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(resp);

                // The "*" namespace argument matches the tag in any namespace. Only the first
                // occurrence is read, and success is the literal text "200".
                var statusEmissao = xdoc.GetElementsByTagName("statusEmissao", "*");
                if (statusEmissao[0].InnerText.Equals("200", StringComparison.OrdinalIgnoreCase))
                {
                    // On success the reply's numeroRps becomes NumeroLote and codigoVerificacao
                    // becomes Protocolo. DataRecebimento is the local clock, not a value from the
                    // server.
                    var numeroRps = xdoc.GetElementsByTagName("numeroRps", "*");
                    var codigoVerificacao = xdoc.GetElementsByTagName("codigoVerificacao", "*");
                    resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">"
                                          + "<NumeroLote>" + numeroRps[0].InnerText + "</NumeroLote>"
                                          + "<DataRecebimento>" + System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataRecebimento>" //2015-10-01T12:00:00
                                          + "<Protocolo>" + codigoVerificacao[0].InnerText + "</Protocolo>"
                                        + "</EnviarLoteRpsResposta>";
                }
                else
                {
                    // The error text is the first messages element's "message" attribute when
                    // present, otherwise its inner text. The same text fills both Mensagem and
                    // Correcao.
                    var messages = xdoc.GetElementsByTagName("messages", "*");
                    var message = messages[0].InnerText;
                    if (messages[0].Attributes["message"] != null)
                    {
                        message = messages[0].Attributes["message"].Value;
                    }
                    resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<ListaMensagemRetorno>" +
                           "<MensagemRetorno>" +
                              "<Codigo>E99</Codigo>" +
                              "<Mensagem>" + message + "</Mensagem>" +
                              "<Correcao>" + message + "</Correcao>" +
                           "</MensagemRetorno>" +
                        "</ListaMensagemRetorno>" +
                  "</EnviarLoteRpsResposta>";


                }
            }
            catch (Exception e)
            {

                resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaMensagemRetorno>" +
                             "<MensagemRetorno>" +
                                "<Codigo>E98</Codigo>" +
                                "<Mensagem>Verficiar Log do integrador para identificar erro</Mensagem>" +
                                "<Correcao>" + e.Message + "</Correcao>" +
                             "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                  "</EnviarLoteRpsResposta>";
            }
        }

        /// <summary>
        /// Always throws NotImplementedException after logging; emission goes through
        /// BeltaroEnviarLoteRps only.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroEnviarLoteRpsSincrono " + VERSAO);
            throw new NotImplementedException("BeltaroEnviarLoteRpsSincrono não implementado");
        }

        /// <summary>
        /// Looks up a note by the protocol returned at emission. It posts to "consulta_nota" with
        /// an empty Authorization header, since no token is read here.
        /// </summary>
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroConsultarLoteRps " + VERSAO);

            string envioconvertido = this.ConverteConsultarLoteRpsEnvio(envio);
            Log.WriteLine("ENVIO convertido\r\n" + envioconvertido);
            string respostaHttps = TransmiteHttps(envioconvertido, url, certificado, "", "consulta_nota");
            Log.WriteLine("RESPOSTA\r\n" + respostaHttps);
            try
            {
                if (String.IsNullOrEmpty(respostaHttps))
                {
                    resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                          "<ListaMensagemRetorno>" +
                                          "<MensagemRetorno>" +
                                          "<Codigo>E99</Codigo>" +
                                          "<Mensagem>Resposta veio vazia!</Mensagem>" +
                                          "<Correcao>Verificar Log</Correcao>" +
                                          "</MensagemRetorno>" +
                                          "</ListaMensagemRetorno>" +
                                "</ConsultarLoteRpsResposta>";
                    return;
                }
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(respostaHttps);
                // The Count check keeps a reply without notaExiste out of the indexer. Any value
                // other than "Sim", compared case-insensitively, falls to the not-found branch.
                var notaExiste = xdoc.GetElementsByTagName("notaExiste", "*");
                if (notaExiste.Count>0 && notaExiste[0].InnerText.Equals("Sim", StringComparison.OrdinalIgnoreCase))
                {
                    // This reply names the verification tag codVerificacao, unlike the emission
                    // reply. The response has one CompNfse whose Numero serves as both the NFS-e
                    // and the RPS number. DataEmissao and Competencia are the current local time
                    // in the "s" pattern yyyy-MM-ddTHH:mm:ss. Serie, Tipo and Status are fixed
                    // values.
                    var numeroNota = xdoc.GetElementsByTagName("numeroNota", "*");
                    var codigoVerificacao = xdoc.GetElementsByTagName("codVerificacao", "*");
                    var dataEmissao = DateTime.Now.ToString("s");
                    resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"nfse.xsd\"><Situacao>4</Situacao><ListaNfse>\n" +
                        "<CompNfse><Nfse><InfNfse><Numero>" + numeroNota[0].InnerText + "</Numero><CodigoVerificacao>" + codigoVerificacao[0].InnerText + "</CodigoVerificacao><DataEmissao>" + dataEmissao + "</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico>" +
                        "<Rps><IdentificacaoRps><Numero>" + numeroNota[0].InnerText + "</Numero><Serie>1</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" + dataEmissao + "</DataEmissao>" +
                        " <Status>1</Status></Rps><Competencia>" + dataEmissao + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>" +
                        "</ListaNfse></ConsultarLoteRpsResposta>";
                }
                else
                {
                    // Situacao 2 with E999 covers both a "not found" answer and a reply missing
                    // notaExiste.
                    resposta = "<ConsultarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                   "<Situacao>2</Situacao>" +
                   "<ListaMensagemRetorno>" +
                    "<MensagemRetorno>" +
                       "<Codigo>E999</Codigo>" +
                       "<Mensagem>Não foi possivel consultar a NfSe, pois ela não existe no banco de dados do sistema </Mensagem>" +
                       "<Correcao>Verifique se a Nfse foi emitida corretamente </Correcao>" +
                    "</MensagemRetorno>" +
               "</ListaMensagemRetorno>" +
              "</ConsultarLoteRpsResposta>";

                }
            }
            catch (Exception ex)
            {
                // Exceptions yield Situacao 1, with the exception message appended to Mensagem.
                Log.WriteLine("Erro: " + ex.Message);
                resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>1</Situacao>" +
                    "<ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo>" +
                    "<Mensagem>Erro de exceção no plugin_prescon_online \n " + ex.Message + "</Mensagem>" +
                    "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno>" +
                    "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";
            }
        }
        /// <summary>
        /// No request is sent. The whole response comes from
        /// nfsecomum.Rotinas.OperacaoNaoImplementada with this operation label.
        /// </summary>
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroConsultarNfseRps " + VERSAO);
            resposta = nfsecomum.Rotinas.OperacaoNaoImplementada("ConsultarNfseRPS");



        }
        /// <summary>
        /// As with the RPS query, no request is sent and the response is produced by
        /// OperacaoNaoImplementada.
        /// </summary>
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroConsultarNfse " + VERSAO);
            resposta = nfsecomum.Rotinas.OperacaoNaoImplementada("ConsultarNfseFaixa");
          
        }

        /// <summary>
        /// Cancels one NFS-e through the "cancelar_nota" operation. Conversion runs before the
        /// token check and outside the try block, so its exceptions reach the caller.
        /// </summary>
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_prescon_online BeltaroCancelarNfse " + VERSAO);
            string envioconvertido = this.ConverteCancelarNfseEnvio(envio);
            Log.WriteLine("Envio convertido \r\n" + envioconvertido);

            // The token is looked up by the CPF/CNPJ in the note identification and combined with
            // that identification's municipal registration, the same way as in emission.
            var token = FunGenericas.BuscaComplementosConfigurador(envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item, "Token");
            if (String.IsNullOrEmpty(token))
            {
                resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            "<ListaMensagemRetorno>" +
                             "<MensagemRetorno>" +
                                "<Codigo>E99</Codigo>" +
                                "<Mensagem>Ausencia do Token no configurador</Mensagem>" +
                                "<Correcao> Inserir e preencher o campo \"Token\" no configurador </Correcao>" +
                             "</MensagemRetorno>" +
                         "</ListaMensagemRetorno>" +
                  "</EnviarLoteRpsResposta>";
                return;
            }
            token = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "-" + token;
            Log.WriteLine("Token: ****");
            string resp = TransmiteHttps(envioconvertido, url, certificado, token, "cancelar_nota");
            Log.WriteLine("RESPOSTA \r\n" + resp);

            try
            {

                if (!String.IsNullOrEmpty(resp))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.LoadXml(resp);

                    var statusEmissao = xdoc.GetElementsByTagName("statusEmissao", "*");
                    // On status "200" the confirmation is rebuilt from the request's CPF/CNPJ,
                    // registration and municipality code plus the reply's numeroNota.
                    // CodigoCancelamento is written as a fixed value whatever motive was sent, and
                    // DataHora is the local clock.
                    if (statusEmissao[0].InnerText.Equals("200", StringComparison.OrdinalIgnoreCase))
                    {
                        var numeroNota = xdoc.GetElementsByTagName("numeroNota", "*");
                        var documento = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
                        var inscricaoMunicipal = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
                        var CodMun = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio.ToString();
                        resposta = "<CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><RetCancelamento><NfseCancelamento versao=\"2.00\"><Confirmacao><Pedido><InfPedidoCancelamento><IdentificacaoNfse><Numero>"
                            + numeroNota[0].InnerText + "</Numero><CpfCnpj><Cnpj>" + documento + "</Cnpj></CpfCnpj>"
                            + "<InscricaoMunicipal>" + inscricaoMunicipal + "</InscricaoMunicipal><CodigoMunicipio>" + CodMun
                            + "</CodigoMunicipio></IdentificacaoNfse><CodigoCancelamento>2</CodigoCancelamento></InfPedidoCancelamento></Pedido><DataHora>"
                            + System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</DataHora></Confirmacao></NfseCancelamento></RetCancelamento></CancelarNfseResposta>";
                    }
                    else
                    {
                        // Error text is taken the same way as in emission, but it is reported with
                        // code E98.
                        var messages = xdoc.GetElementsByTagName("messages", "*");
                        var message = messages[0].InnerText;
                        if (messages[0].Attributes["message"] != null)
                        {
                            message = messages[0].Attributes["message"].Value;
                        }
                        resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><CancelarNfseResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E98</Codigo><Mensagem>"
                        + message + "</Mensagem><Correcao>" + message + "</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>";
                    }
                          
                }
                else
                {
                    resposta = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                                          "<ListaMensagemRetorno>" +
                                          "<MensagemRetorno>" +
                                          "<Codigo>E99</Codigo>" +
                                          "<Mensagem>Resposta veio vazia!</Mensagem>" +
                                          "<Correcao>Verificar Log</Correcao>" +
                                          "</MensagemRetorno>" +
                                          "</ListaMensagemRetorno>" +
                                "</CancelarNfseResposta>";
                }

            }
            catch (Exception ex)
            {
                // The exception message is only logged; the response carries a generic text.
                Log.WriteLine("Erro cancelar Nfse " + ex.Message);
                resposta = "<CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                           "<ListaMensagemRetorno>" +
                            "<MensagemRetorno>" +
                               "<Codigo>E99</Codigo>" +
                               "<Mensagem>Erro de exceção no plugin_prescon_online</Mensagem>" +
                               "<Correcao>Verficiar Log do integrador para identificar erro.</Correcao>" +
                            "</MensagemRetorno>" +
                        "</ListaMensagemRetorno>" +
                 "</CancelarNfseResposta>";
            }
        }

        /// <summary>
        /// Sends the prestador's municipal registration and the lot query's Protocolo as
        /// codigoVerificacao. This is the field where BeltaroEnviarLoteRps placed the reply's
        /// codigoVerificacao.
        /// </summary>
        public string ConverteConsultarLoteRpsEnvio(nfsetipos.BeltaroConsultarLoteRpsEnvio orig)
        {
            var dest = new consulta_nfse.consulta();
            dest.codigoVerificacao = orig.ConsultarLoteRpsEnvio.Protocolo;
            dest.inscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;
            return ObjectToXml(dest);

        }
        /// <summary>
        /// Maps the RPS number into codigoVerificacao and returns the object itself rather than
        /// serialized XML.
        /// </summary>
        public consulta_nfse.consulta ConverteConsultarNfseRpsEnvio(nfsetipos.BeltaroConsultarNfseRpsEnvio orig)
        {
            var dest = new consulta_nfse.consulta();
            dest.codigoVerificacao = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero;
            dest.inscricaoMunicipal = orig.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal;
            return dest;
        }

        /// <summary>
        /// Builds the emission XML with one slot per RPS, so ListaRps and ComplementoRps must each
        /// hold at least QuantidadeRps entries. A single nfeNotaFiscal is created before the loop.
        /// Each pass fills index i of its four arrays and stores that same object in Items[i]. With
        /// QuantidadeRps 2, Items holds one note twice, each copy having two entries per array.
        /// </summary>
        public string ConverteEnviarLoteRpsEnvio(nfsetipos.BeltaroEnviarLoteRpsEnvio orig)
        {
            var dest = new prescon_online.nfe();
            dest.Items = new prescon_online.nfeNotaFiscal[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];
            var nota = new prescon_online.nfeNotaFiscal();

            nota.dadosPrestador = new prescon_online.nfeNotaFiscalDadosPrestador[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];
            nota.dadosServico = new prescon_online.nfeNotaFiscalDadosServico[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];
            nota.dadosTomador = new prescon_online.nfeNotaFiscalDadosTomador[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];
            nota.detalheServico = new prescon_online.nfeNotaFiscalDetalheServico[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];

            for (int i = 0; i < orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps; i++)
            {
                var rps = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps;
                var dataEmissao = rps.DataEmissao;
                // DataEmissao's default ToString must come out as day/month/year
                // hour:minute:second, or ParseExact throws. The time is dropped and the result has
                // the form dd-MM-yyyy.
                String dataEmissaoString = FormatDate(dataEmissao.ToString(), "dd/MM/yyyy HH:mm:ss");


                var servicoRps = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico;

                // Provider data and its municipality name come from the lot complement, so every
                // RPS gets the same address.
                var prestador = orig.ComplementoLote.DadosPrestador;
                var enderecoPrestador = prestador.Endereco;
                var municipioPrestador = orig.ComplementoLote.NomeMunicipioPrestador;
                var observacao = orig.ComplementoRps[i].Observacao;
                var tomador = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Tomador;
                // The CEP needs at least 8 characters, e.g. "12345678" becomes "12345-678"; a
                // shorter value throws ArgumentOutOfRangeException.
                var cepPrestadorParte1 = enderecoPrestador.Cep.Substring(0, 5);
                var cepPrestadorParte2 = enderecoPrestador.Cep.Substring(5, 3);
                var cepPrestadorServico = cepPrestadorParte1 + "-" + cepPrestadorParte2;


                var dadosPrestador = new prescon_online.nfeNotaFiscalDadosPrestador();

                dadosPrestador.dataEmissao = dataEmissaoString;
                // Left-pads the registration to 9 digits, e.g. "1234" becomes "000001234"; longer
                // values are kept as they are.
                dadosPrestador.im = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal.PadLeft(9, '0');

                // numero do lote é o numero de identificacao RPS, porque a nota era amarada ao lote, mas nós emitimos o lote com 1 RPS apenas.
                dadosPrestador.loteRps = rps.IdentificacaoRps.Tipo.ToString();
                dadosPrestador.numeroRps = rps.IdentificacaoRps.Numero;

                nota.dadosPrestador[i] = dadosPrestador;


                var dadosServico = new prescon_online.nfeNotaFiscalDadosServico();
                dadosServico.bairro = enderecoPrestador.Bairro;
                dadosServico.cep = cepPrestadorServico;
                dadosServico.cidade = municipioPrestador;
                dadosServico.complemento = enderecoPrestador.Complemento;
                dadosServico.logradouro = enderecoPrestador.Endereco;
                dadosServico.numero = enderecoPrestador.Numero;
                dadosServico.pais = "Brasil";
                dadosServico.uf = enderecoPrestador.Uf;

                nota.dadosServico[i] = dadosServico;


                var detalheServico = new prescon_online.nfeNotaFiscalDetalheServico();
                // Amounts use the current culture's ToString, and any comma is then replaced by a
                // dot, e.g. "12,50" becomes "12.50". issRetido keeps its plain ToString and
                // deducaoMaterial is always "0".
                detalheServico.cofins = servicoRps.Valores.ValorCofins.ToString().Replace(",", ".");
                detalheServico.csll = servicoRps.Valores.ValorCsll.ToString().Replace(",", ".");
                detalheServico.deducaoMaterial = "0";
                detalheServico.descontoIncondicional = servicoRps.Valores.DescontoIncondicionado.ToString().Replace(",", ".");
                detalheServico.inss = servicoRps.Valores.ValorInss.ToString().Replace(",", ".");
                detalheServico.ir = servicoRps.Valores.ValorIr.ToString().Replace(",", ".");
                detalheServico.issRetido = servicoRps.IssRetido.ToString();
                // Each RPS produces exactly one service item, carrying the rate, list code,
                // description and service value.
                detalheServico.item = new prescon_online.nfeNotaFiscalDetalheServicoItem[1];
                detalheServico.item[0] = new prescon_online.nfeNotaFiscalDetalheServicoItem();
                detalheServico.item[0].aliquota = servicoRps.Valores.Aliquota.ToString().Replace(",", ".");
                detalheServico.item[0].codigo = servicoRps.ItemListaServico;
                detalheServico.item[0].descricao = servicoRps.Discriminacao;
                detalheServico.item[0].valor = servicoRps.Valores.ValorServicos.ToString().Replace(",", ".");
                detalheServico.obs = observacao;
                detalheServico.pisPasep = servicoRps.Valores.ValorPis.ToString().Replace(",", ".");
                nota.detalheServico[i] = detalheServico;


                var dadosTomador = new prescon_online.nfeNotaFiscalDadosTomador();

                // With no tomador, an empty DadosTomador is still stored at index i, so the arrays
                // stay aligned.
                if (tomador != null)
                {
                    dadosTomador.aoConsumidor = "N";
                    dadosTomador.documento = tomador.IdentificacaoTomador.CpfCnpj.Item;
                    dadosTomador.email = tomador.Contato != null ? tomador.Contato.Email : null;
                    dadosTomador.ie = "";
                    dadosTomador.nomeTomador = tomador.RazaoSocial;
                    dadosTomador.numero = tomador.Endereco != null ? tomador.Endereco.Numero : null;
                    dadosTomador.pais = "Brasil";

                    //identifica se esta cpf  ou cnpj (-11 = fisica +11= juridica)
                    if (tomador.IdentificacaoTomador.CpfCnpj.Item.Length > 11)
                        dadosTomador.tipoDoc = "J";
                    else
                        dadosTomador.tipoDoc = "F";
                    

                    dadosTomador.uf = tomador.Endereco != null ? tomador.Endereco.Uf : null;
                    if (tomador.Endereco != null)
                    {

                        // When an address is present, the tomador's CEP gets the same 5+3 split
                        // and needs at least 8 characters.
                        var cepParte1 = tomador.Endereco.Cep.Substring(0, 5);
                        var cepParte2 = tomador.Endereco.Cep.Substring(5, 3);
                        var cep = cepParte1 + '-' + cepParte2;

                        dadosTomador.bairro = tomador.Endereco.Bairro;
                        dadosTomador.cep = cep;
                        dadosTomador.cidade = tomador.Endereco.Endereco;
                        dadosTomador.complemento = tomador.Endereco.Complemento;
                        dadosTomador.logradouro = tomador.Endereco.Endereco;


                    }
                }
                nota.dadosTomador[i] = dadosTomador;

                dest.Items[i] = nota;


            }

            // Serializes the whole nfe, including every array slot filled above.
            return ObjectToXml(dest);

        }

        /// <summary>
        /// Uses the text of Faixa's ToString as codigoVerificacao and returns the object without
        /// serializing it.
        /// </summary>
        public consulta_nfse.consulta ConverteConsultarNfseEnvio(nfsetipos.BeltaroConsultarNfseEnvio orig)
        {
            var dest = new consulta_nfse.consulta();
            dest.codigoVerificacao = orig.ConsultarNfseFaixaEnvio.Faixa.ToString();
            dest.inscricaoMunicipal = orig.ConsultarNfseFaixaEnvio.Prestador.InscricaoMunicipal;
            return dest;
        }
        /// <summary>
        /// Builds a cancellation with one CancelaNota, whose motive is the request's
        /// CodigoCancelamento as text.
        /// </summary>
        public string ConverteCancelarNfseEnvio(nfsetipos.BeltaroCancelarNfseEnvio orig)
        {
            var dest = new cancela_nfse.nfe();
            dest.Items = new cancela_nfse.nfeCancelaNota[1];
            var cancelaNota = new cancela_nfse.nfeCancelaNota();
            var infPedidoCancelamento = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento;
            cancelaNota.codigoMotivo = infPedidoCancelamento.CodigoCancelamento.ToString();
            // Numbers longer than 6 characters keep only their last 4, without leading zeros. For
            // example "000000000123" gives "0123", then "123"; a value ending in "0000" gives an
            // empty string. Shorter numbers are sent unchanged.
            if(infPedidoCancelamento.IdentificacaoNfse.Numero.Length > 6) {
                var num = infPedidoCancelamento.IdentificacaoNfse.Numero;
                var numNota = num.Substring(num.Length - 4).TrimStart('0');          
                cancelaNota.numeroNota = numNota;
            }
            else cancelaNota.numeroNota = infPedidoCancelamento.IdentificacaoNfse.Numero;

            dest.Items[0] = cancelaNota;

            return ObjectToXml(dest);
        }

        /// <summary>
        /// Le arquivo pelo Numero do Rps
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="numeroRps"></param>
        /// <returns></returns>
        public static String LerArquivoPorRps(String dir, String numeroRps)
        {
            // Scans only the top level of dir and returns the text of the first file, in GetFiles
            // order, whose name contains "-" + numeroRps + ".json". Read errors and no match both
            // return null. A missing directory throws from GetFiles, outside the try.
            foreach (String file in Directory.GetFiles(dir))
            {
                String fileName = Path.GetFileName(file);
                if (fileName.Contains("-" + numeroRps + ".json"))
                {
                    try
                    {
                        Log.WriteLine("Nome do arquivo " + fileName);
                        using (StreamReader sr = new StreamReader(file))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                    catch (Exception e)
                    {

                        Log.WriteLine("Erro LerArquivoPorRps: " + e.Message);
                        return null;

                    }

                }
            }
            Log.WriteLine("LerArquivoPorRps - Arquivo não encontrado");
            return null;
        }
        /// <summary>
        /// Le arquivo pelo Numero da Nota
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="numeroNota"></param>
        /// <returns></returns>
        public static String LerArquivoPorNota(String dir, String numeroNota)
        {

            // Matches names that start with the number and a hyphen and end in ".json". For
            // example, note "123" matches "123-a.json" but not "1234-a.json". It returns the first
            // match's text, or null on read error or no match.
            foreach (String file in Directory.GetFiles(dir))
            {

                String fileName = Path.GetFileName(file);
                if (fileName.StartsWith(numeroNota + "-") && fileName.EndsWith(".json"))
                {
                    try
                    {
                        Log.WriteLine("Nome do arquivo " + fileName);
                        using (StreamReader sr = new StreamReader(file))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                    catch (Exception e)
                    {
                        Log.WriteLine("Erro LerArquivoPorNota: " + e.Message);
                        return null;

                    }

                }
            }
            Log.WriteLine("LerArquivoPorNota - Arquivo não encontrado");
            return null;
        }
        /// <summary>
        /// Posts xml to url + "/" + operacao with the certificate as client certificate and token
        /// as the Authorization header. It returns the response body as a string.
        /// </summary>
        public string TransmiteHttps(string xml, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, string token, string operacao)
        {
            try
            {
                // This sets TLS 1.2 for the whole process's ServicePointManager, not only for this
                // request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + "/" + operacao);

                request.ClientCertificates.Add(certificado);
                request.Method = "POST";
                request.Headers.Add("Authorization", token);
                request.ContentType = "text/xml";
                // ContentLength and the body bytes both use Encoding.Default, so the declared
                // length matches the bytes written below.
                request.ContentLength = System.Text.Encoding.Default.GetByteCount(xml);
                request.ServerCertificateValidationCallback = ValidaCertificado;
                Stream newStream = request.GetRequestStream();
                byte[] cdata = System.Text.Encoding.Default.GetBytes(xml);
                //Escreve o conteúdo de cData
                newStream.Write(cdata, 0, cdata.Length);
                newStream.Close();

                //Processa a resposta do servidor
                WebResponse response = request.GetResponse();
                StreamReader stream = new StreamReader(response.GetResponseStream());
                var data = stream.ReadToEnd();
                return data;
            }
            catch (WebException ex)
            {
                // An HTTP error that has a body returns that body, which callers parse like a
                // normal reply. A failure with no response returns the exception text instead,
                // which is not XML, so the callers' LoadXml reports it through their catch blocks.
                // Exceptions other than WebException propagate.
                if (ex.Response != null)
                {
                    using (var errorResponse = ex.Response)
                    {
                        using (var reader = new StreamReader(errorResponse.GetResponseStream()))
                        {

                            return reader.ReadToEnd();
                        }
                    }
                }
                else
                {
                    return ex.Message;
                }
            }
        }
        /// <summary>
        /// Deserializes UTF-8 JSON into T with DataContractJsonSerializer. Malformed input throws
        /// from ReadObject.
        /// </summary>
        public static T ConverteJsonParaObject<T>(string jsonString)
        {
            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T));


            var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
            var obj = (T)ser.ReadObject(stream);
            stream.Close();
            return obj;
        }
        /// <summary>
        /// Serializes with XmlSerializer into a StringWriter, so the XML declaration names utf-16
        /// as its encoding.
        /// </summary>
        private string ObjectToXml<T>(T obj)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            using (var textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, obj);
                return textWriter.ToString();
            }
        }
        /// <summary>
        /// Parses with the exact pattern under the invariant culture, throwing FormatException on
        /// mismatch, and returns only the date as dd-MM-yyyy.
        /// </summary>
        public static String FormatDate(String originalString, string inputFormat)
        {
            var date = DateTime.ParseExact(originalString, inputFormat, CultureInfo.InvariantCulture);
            var result = date.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture);
            return result;
        }
        /// <summary>
        /// Same parsing as FormatDate, but keeps the time, returning yyyy-MM-ddTHH:mm:ss.
        /// </summary>
        public static String FormatDateTime(String originalString, string inputFormat)
        {
            var date = DateTime.ParseExact(originalString, inputFormat, CultureInfo.InvariantCulture);
            var result = date.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            return result;

        }
    }

}
