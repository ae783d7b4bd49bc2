// Substituto (stub) da biblioteca Funcoes do integrador NFS-e: só o que o plugin usa.
using System;
using System.IO;
using System.Xml;

namespace Funcoes
{
    public static class FunGenericas
    {
        /// <summary>
        /// Valor do campo complementar da empresa no configurador do integrador (configurador.xml, ao lado do executável);
        /// "" quando o campo não existe
        /// </summary>
        public static string BuscaComplementosConfigurador(string cnpj, string campo)
        {
            var xdoc = new XmlDocument();
            xdoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configurador.xml"));
            var no = xdoc.SelectSingleNode("/configurador/empresa[@cnpj='" + cnpj + "']/" + campo);
            return no != null ? no.InnerText : "";
        }
    }
}
