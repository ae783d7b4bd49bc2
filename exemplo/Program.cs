// Exemplo: faz a parte do integrador NFS-e (que não está aqui) ao chamar o plugin, e não mais.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Xml.Serialization;
using plugins;

namespace exemplo
{
    public class Program
    {
        /// <summary>
        /// exemplo Versao | exemplo &lt;MetodoBeltaro&gt; &lt;envio.xml&gt; &lt;url&gt; &lt;certificado.pfx&gt; &lt;senha&gt; | exemplo Vinhedo &lt;url&gt; &lt;inscricao&gt; &lt;senha&gt;
        /// </summary>
        public static void Main(string[] args)
        {
            if (args[0] == "Versao")
            {
                string versao = "", producao = "", homologacao = "";
                var plugin = new plugin_prescon_online();
                plugin.Versao(ref versao);
                plugin.RetornaURLs(ref producao, ref homologacao);
                Console.WriteLine("Versao: " + versao + "\nProducao: " + producao + "\nHomologacao: " + homologacao);
            }
            else if (args[0] == "Vinhedo")
                Vinhedo(args[1], args[2], args[3], Console.Out);
            else
                Console.WriteLine(Executar(args[0], LerEnvio(args[0], args[1]), args[2], new X509Certificate2(args[3], args[4])));
        }

        /// <summary>
        /// Lê o envelope do arquivo XML no tipo que o método Beltaro recebe
        /// </summary>
        public static object LerEnvio(string metodo, string arquivo)
        {
            var tipo = typeof(plugin_prescon_online).GetMethod(metodo).GetParameters()[0].ParameterType;
            using (var leitor = File.OpenRead(arquivo))
            {
                return new XmlSerializer(tipo).Deserialize(leitor);
            }
        }

        /// <summary>
        /// Chama o método Beltaro como o integrador: na cultura pt-BR das suas máquinas, com o envelope, a url e o certificado; devolve a resposta
        /// </summary>
        public static string Executar(string metodo, object envio, string url, X509Certificate2 certificado)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            var parametros = new object[] { envio, url, certificado, "" };
            typeof(plugin_prescon_online).GetMethod(metodo).Invoke(new plugin_prescon_online(), parametros);
            return (string)parametros[3];
        }

        /// <summary>
        /// Percorre o web service SOAP de Vinhedo: getToken, getActivity, getNextInvoice, setInvoice e setCancelNfeOnly
        /// </summary>
        public static void Vinhedo(string url, string inscricao, string senha, TextWriter saida)
        {
            var cliente = new proxy_prescon_online.NFSePresconInformatica();
            cliente.Url = url;
            var token = cliente.getToken(inscricao, senha);
            saida.WriteLine("getToken: " + token);
            saida.WriteLine("getActivity: " + cliente.getActivity(token));
            var numero = cliente.getNextInvoice(token);
            saida.WriteLine("getNextInvoice: " + numero);
            var nota = "{\"NumeroRps\":\"" + numero + "\",\"SerieRps\":\"1\",\"TipoRps\":\"1\",\"Discriminacao\":\"Manutenção de sistemas\",\"ValorServicos\":\"1500.50\"}";
            var dados = plugin_prescon_online.ConverteJsonParaObject<prescon_online.dados_nfse>(cliente.setInvoice(nota, token));
            saida.WriteLine("setInvoice: " + dados);
            saida.WriteLine("setCancelNfeOnly: " + cliente.setCancelNfeOnly("{\"NumeroNfse\":\"" + dados.NumeroNfse + "\"}", token));
        }
    }
}
