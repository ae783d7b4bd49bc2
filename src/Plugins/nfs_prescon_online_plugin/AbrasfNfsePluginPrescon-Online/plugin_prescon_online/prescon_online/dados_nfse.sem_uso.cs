/*
 * Carries six string values for an NFS-e result as a data-contract object that DataContract
 * serialization can read and write. The constructor sets all six at once, and ToString prints them
 * on one bracketed line.
 */
using System.Runtime.Serialization;

namespace prescon_online
{
    /// <summary>
    /// Serialization is opt-in, so only the properties marked DataMember are written; their private
    /// backing fields are not written separately.
    /// </summary>
    [DataContract]
    public class dados_nfse
    {
        [DataMember]
        public string RespostaSucesso
        {
            get { return _RespostaSucesso; }
            set { _RespostaSucesso = value; }
        }
        string _RespostaSucesso;

        [DataMember]
        public string DataEmissao
        {
            get { return _DataEmissao; }
            set { _DataEmissao = value; }
        }
        string _DataEmissao;

        [DataMember]
        public string NumeroRps
        {
            get { return _NumeroRps; }
            set { _NumeroRps = value; }
        }
        string _NumeroRps;

        [DataMember]
        public string SerieRps
        {
            get { return _SerieRps; }
            set { _SerieRps = value; }
        }
        string _SerieRps;

        [DataMember]
        public string TipoRps
        {
            get { return _TipoRps; }
            set { _TipoRps = value; }
        }
        string _TipoRps;

        [DataMember]
        public string NumeroNfse
        {
            get { return _NumeroNfse; }
            set { _NumeroNfse = value; }
        }
        string _NumeroNfse;

        /// <summary>
        /// Values are stored exactly as given, with no checks, so null or empty strings are kept.
        /// </summary>
        public dados_nfse(string respostaSucesso, string dataEmissao, string numeroRps, string serieRps, string tipoRps, string numeroNfse)
        {
            this.RespostaSucesso = respostaSucesso;
            this.DataEmissao = dataEmissao;
            this.NumeroRps = numeroRps;
            this.SerieRps = serieRps;
            this.TipoRps = tipoRps;
            this.NumeroNfse = numeroNfse;
        }

        public override string ToString()
        {
            // A null property prints as empty text, for example "NumeroRps=," and the fixed prefix
            // label does not come from the class name.
            return string.Format("[resposta_sucesso_envio_nfse RespostaSucesso={0}, DataEmissao={1}, NumeroRps={2}, SerieRps={3}, TipoRps={4}, NumeroNfse={5}]", this.RespostaSucesso, this.DataEmissao, this.NumeroRps, this.SerieRps, this.TipoRps, this.NumeroNfse);
        }
    }
}
