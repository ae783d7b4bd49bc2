// Substituto (stub) do servidor NFS-e da Prescon Online (emitir_nfe, consulta_nota, cancelar_nota) e do
// web service SOAP de Vinhedo (/ws.vinhedo/Servidor.php), só em 127.0.0.1. Os contribuintes vêm de contas.xml;
// as notas ficam em memória enquanto ele roda.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace prescon_server
{
    public class Servidor
    {
        private class Conta
        {
            public string Inscricao, Token, Senha, Atividades;
            public int ProximaNota = 1;
        }

        private class Nota
        {
            public Conta Conta;
            public string Numero, CodigoVerificacao;
            public bool Cancelada;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Conta> contas = new List<Conta>();
        private readonly List<Nota> notas = new List<Nota>();

        public static void Main(string[] args)
        {
            new Servidor(int.Parse(args[0]), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "contas.xml")).Iniciar();
            Console.WriteLine("Servidor Prescon Online (substituto) em http://127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public Servidor(int porta, string arquivoContas)
        {
            var xdoc = new XmlDocument();
            xdoc.Load(arquivoContas);
            foreach (XmlElement conta in xdoc.SelectNodes("/contas/conta"))
            {
                contas.Add(new Conta { Inscricao = conta.GetAttribute("inscricao"), Token = conta.GetAttribute("token"), Senha = conta.GetAttribute("senha"), Atividades = conta.GetAttribute("atividades") });
            }
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
        }

        public void Iniciar()
        {
            listener.Start();
            new Thread(Atender) { IsBackground = true }.Start();
        }

        public void Parar()
        {
            listener.Close();
        }

        private void Atender()
        {
            while (true)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string corpo;
                using (var leitor = new StreamReader(contexto.Request.InputStream, contexto.Request.ContentEncoding))
                {
                    corpo = leitor.ReadToEnd();
                }
                var xdoc = new XmlDocument();
                xdoc.LoadXml(corpo);
                var autorizacao = contexto.Request.Headers["Authorization"];
                var segmentos = contexto.Request.Url.Segments;
                string resposta;
                switch (segmentos[segmentos.Length - 1])
                {
                    case "emitir_nfe": resposta = Emitir(xdoc, autorizacao); break;
                    case "consulta_nota": resposta = Consultar(xdoc); break;
                    case "cancelar_nota": resposta = Cancelar(xdoc, autorizacao); break;
                    case "Servidor.php": resposta = Soap(xdoc, contexto.Response); break;
                    default: contexto.Response.StatusCode = 404; resposta = ""; break;
                }
                var dados = Encoding.UTF8.GetBytes(resposta);
                contexto.Response.ContentType = "text/xml; charset=utf-8";
                contexto.Response.OutputStream.Write(dados, 0, dados.Length);
                contexto.Response.Close();
            }
        }

        /// <summary>
        /// A inscrição municipal vem com e sem zeros à esquerda
        /// </summary>
        private static bool MesmaInscricao(string a, string b)
        {
            return a != null && b != null && a.TrimStart('0') == b.TrimStart('0');
        }

        /// <summary>
        /// Conta do cabeçalho Authorization: inscrição-token
        /// </summary>
        private Conta ContaAutorizada(string autorizacao)
        {
            var partes = (autorizacao ?? "").Split(new[] { '-' }, 2);
            return contas.Find(c => partes.Length == 2 && MesmaInscricao(c.Inscricao, partes[0]) && c.Token == partes[1]);
        }

        private static string Texto(XmlNode no, string caminho)
        {
            var achado = no == null ? null : no.SelectSingleNode(caminho);
            return achado == null ? "" : achado.InnerText;
        }

        private static string Recusa(string mensagem)
        {
            return "<retorno><statusEmissao>400</statusEmissao><messages message=\"" + SecurityElement.Escape(mensagem) + "\" /></retorno>";
        }

        private Nota NovaNota(Conta conta)
        {
            var nota = new Nota { Conta = conta, Numero = (conta.ProximaNota++).ToString(), CodigoVerificacao = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper() };
            notas.Add(nota);
            return nota;
        }

        private Nota NotaAtiva(Conta conta, string numero)
        {
            return notas.Find(n => n.Conta == conta && n.Numero == numero && !n.Cancelada);
        }

        private string Emitir(XmlDocument xdoc, string autorizacao)
        {
            var conta = ContaAutorizada(autorizacao);
            if (conta == null)
                return Recusa("Token de acesso inválido");
            var notaFiscal = xdoc.SelectSingleNode("/nfe/NotaFiscal");
            var numeroRps = Texto(notaFiscal, "DadosPrestador/numeroRps");
            if (numeroRps == "" || Texto(notaFiscal, "DetalheServico/item/valor") == "")
                return Recusa("Número do RPS e valor do serviço são obrigatórios");
            var nota = NovaNota(conta);
            return "<retorno><statusEmissao>200</statusEmissao><numeroRps>" + SecurityElement.Escape(numeroRps) + "</numeroRps><numeroNota>" + nota.Numero
                + "</numeroNota><codigoVerificacao>" + nota.CodigoVerificacao + "</codigoVerificacao></retorno>";
        }

        private string Consultar(XmlDocument xdoc)
        {
            var codigo = Texto(xdoc, "/consulta/codigoVerificacao");
            var inscricao = Texto(xdoc, "/consulta/inscricaoMunicipal");
            var nota = notas.Find(n => n.CodigoVerificacao == codigo && MesmaInscricao(n.Conta.Inscricao, inscricao));
            if (nota == null)
                return "<retorno><notaExiste>Nao</notaExiste></retorno>";
            return "<retorno><notaExiste>Sim</notaExiste><numeroNota>" + nota.Numero + "</numeroNota><codVerificacao>" + nota.CodigoVerificacao + "</codVerificacao></retorno>";
        }

        private string Cancelar(XmlDocument xdoc, string autorizacao)
        {
            var conta = ContaAutorizada(autorizacao);
            if (conta == null)
                return Recusa("Token de acesso inválido");
            var nota = NotaAtiva(conta, Texto(xdoc, "/nfe/CancelaNota/numeroNota"));
            if (nota == null)
                return Recusa("Nota não encontrada ou já cancelada");
            nota.Cancelada = true;
            return "<retorno><statusEmissao>200</statusEmissao><numeroNota>" + nota.Numero + "</numeroNota></retorno>";
        }

        /// <summary>
        /// Web service de Vinhedo (SOAP RPC/encoded): lê a operação e os parâmetros do envelope e responde &lt;operação&gt;Response com o retorno
        /// </summary>
        private string Soap(XmlDocument xdoc, HttpListenerResponse resposta)
        {
            var operacao = (XmlElement)xdoc.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Body']/*");
            var p = new List<string>();
            foreach (XmlNode parametro in operacao.ChildNodes)
            {
                p.Add(parametro.InnerText);
            }
            string retorno;
            try
            {
                var conta = operacao.LocalName == "getToken" ? null : contas.Find(c => c.Token == p[p.Count - 1]) ?? throw new InvalidOperationException("Token inválido");
                switch (operacao.LocalName)
                {
                    case "getToken":
                        retorno = (contas.Find(c => MesmaInscricao(c.Inscricao, p[0]) && c.Senha == p[1]) ?? throw new InvalidOperationException("Inscrição municipal ou senha inválida")).Token;
                        break;
                    case "getNextInvoice": retorno = conta.ProximaNota.ToString(); break;
                    case "getActivity": retorno = conta.Atividades; break;
                    case "setInvoice":
                        var nfse = LerJson(p[0]);
                        retorno = Json("RespostaSucesso", "Nota emitida com sucesso", "DataEmissao", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"), "NumeroRps", Texto(nfse, "NumeroRps"),
                            "SerieRps", Texto(nfse, "SerieRps"), "TipoRps", Texto(nfse, "TipoRps"), "NumeroNfse", NovaNota(conta).Numero);
                        break;
                    case "setCancelNfeOnly":
                        var nota = NotaAtiva(conta, Texto(LerJson(p[0]), "NumeroNfse")) ?? throw new InvalidOperationException("Nota não encontrada ou já cancelada");
                        nota.Cancelada = true;
                        retorno = Json("RespostaSucesso", "Nota cancelada com sucesso", "NumeroNfse", nota.Numero);
                        break;
                    default: throw new InvalidOperationException("Operação desconhecida: " + operacao.LocalName);
                }
            }
            catch (InvalidOperationException e)
            {
                resposta.StatusCode = 500;
                return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Client</faultcode><faultstring>"
                    + SecurityElement.Escape(e.Message) + "</faultstring></soap:Fault></soap:Body></soap:Envelope>";
            }
            return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><tns:" + operacao.LocalName + "Response xmlns:tns=\"" + operacao.NamespaceURI + "\">"
                + "<retorno xsi:type=\"xsd:string\">" + SecurityElement.Escape(retorno) + "</retorno></tns:" + operacao.LocalName + "Response></soap:Body></soap:Envelope>";
        }

        /// <summary>
        /// Objeto JSON lido como XML: um elemento por campo
        /// </summary>
        private static XmlElement LerJson(string json)
        {
            var xdoc = new XmlDocument();
            xdoc.Load(JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(json), XmlDictionaryReaderQuotas.Max));
            return xdoc.DocumentElement;
        }

        /// <summary>
        /// Objeto JSON com os pares nome, valor
        /// </summary>
        private static string Json(params string[] pares)
        {
            var memoria = new MemoryStream();
            using (var escritor = JsonReaderWriterFactory.CreateJsonWriter(memoria, Encoding.UTF8))
            {
                escritor.WriteStartElement("root");
                escritor.WriteAttributeString("type", "object");
                for (int i = 0; i < pares.Length; i += 2)
                {
                    escritor.WriteElementString(pares[i], pares[i + 1]);
                }
                escritor.WriteEndElement();
            }
            return Encoding.UTF8.GetString(memoria.ToArray());
        }
    }
}
