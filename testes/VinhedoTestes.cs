using System.IO;
using System.Web.Services.Protocols;
using exemplo;
using proxy_prescon_online;
using Xunit;

namespace testes
{
    /// <summary>
    /// O cliente SOAP de Vinhedo contra o servidor substituto
    /// </summary>
    public class VinhedoTestes : IClassFixture<ServidorFixture>
    {
        private readonly string url;

        public VinhedoTestes(ServidorFixture servidor)
        {
            // Every test in this class shares one ServidorFixture instance, so each test calls the
            // same server base URL with this path appended.
            url = servidor.Url + "/ws.vinhedo/Servidor.php";
        }

        [Fact]
        public void Token_atividades_proxima_nota_emissao_e_cancelamento()
        {
            var saida = new StringWriter();
            Program.Vinhedo(url, "123456", "senha123", saida);
            // Each call writes its result on its own line, and TrimEnd drops the carriage return
            // that a Windows line ending leaves.
            var linhas = saida.ToString().Split('\n');
            Assert.Equal("getToken: a1b2c3d4", linhas[0].TrimEnd());
            // Only the start of the line is checked, so any text after the activity is ignored.
            Assert.StartsWith("getActivity: 14.01 - Manutenção e reparação de máquinas", linhas[1]);
            Assert.Equal("getNextInvoice: 1", linhas[2].TrimEnd());
            Assert.Contains("RespostaSucesso=Nota emitida com sucesso", linhas[3]);
            Assert.EndsWith("NumeroRps=1, SerieRps=1, TipoRps=1, NumeroNfse=1]", linhas[3].TrimEnd());
            Assert.Equal("setCancelNfeOnly: {\"RespostaSucesso\":\"Nota cancelada com sucesso\",\"NumeroNfse\":\"1\"}", linhas[4].TrimEnd());
        }

        [Fact]
        public void Senha_errada_e_token_desconhecido_sao_recusados()
        {
            var cliente = new NFSePresconInformatica();
            cliente.Url = url;
            // ThrowsAny also accepts subclasses of SoapException and returns the fault it caught,
            // so its Message can be compared.
            Assert.Equal("Inscrição municipal ou senha inválida", Assert.ThrowsAny<SoapException>(() => cliente.getToken("123456", "errada")).Message);
            Assert.Equal("Token inválido", Assert.ThrowsAny<SoapException>(() => cliente.getNextInvoice("desconhecido")).Message);
            // An unknown invoice number must fault even with a valid token, but the message is not
            // checked.
            Assert.ThrowsAny<SoapException>(() => cliente.setCancelNfeOnly("{\"NumeroNfse\":\"999\"}", "a1b2c3d4"));
        }
    }
}
