/*
 * Describes setting or clearing homologation on a single RD, identified by its code together with
 * its origin, on behalf of the given user.
 */
using Dominio.EditorRD.Enumeradores;
using InfraEstrutura.Geral;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class HomologarRDComando : Comando
    {
        public int Codigo { get; set; }

        public TipoOrigem Origem { get; set; }

        /// <summary>
        /// A plain bool here, whereas AdicionarHistoricoRDComando and RDSetorManual use
        /// TiposLogicos for a field of the same name.
        /// </summary>
        public bool Homologado { get; set; }

        public int CodigoUsuario { get; set; }

        public string NomeUsuario { get; set; }

        public HomologarRDComando(int codigo, TipoOrigem origem, bool homologado, int codigoUsuario, string nomeUsuario)
        {
            this.Codigo = codigo;
            this.Origem = origem;
            this.Homologado = homologado;
            this.CodigoUsuario = codigoUsuario;
            NomeUsuario = nomeUsuario;
        }
    }
}
