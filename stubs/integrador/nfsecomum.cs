// Substituto (stub) da biblioteca nfsecomum do integrador NFS-e: só o que o plugin usa.
using System;
using System.IO;

namespace nfsecomum
{
    public static class Log
    {
        private static readonly object trava = new object();

        /// <summary>
        /// Acrescenta a linha ao arquivo de log do integrador (integrador.log, ao lado do executável)
        /// </summary>
        public static void WriteLine(string texto)
        {
            lock (trava)
            {
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "integrador.log"), DateTime.Now.ToString("s") + " " + texto + Environment.NewLine);
            }
        }
    }

    public static class Rotinas
    {
        /// <summary>
        /// Resposta ABRASF que o integrador dá a uma operação que o provedor não tem
        /// </summary>
        public static string OperacaoNaoImplementada(string operacao)
        {
            return "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><ListaMensagemRetorno xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                   "<MensagemRetorno>" +
                      "<Codigo>E999</Codigo>" +
                      "<Mensagem>Operação " + operacao + " não implementada pelo provedor</Mensagem>" +
                      "<Correcao>Utilize outra operação disponível no provedor</Correcao>" +
                   "</MensagemRetorno>" +
                   "</ListaMensagemRetorno>";
        }
    }
}
