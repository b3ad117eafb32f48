/*
 * Command carrying an RD's code and origin, its reprove and homologation flags, and the acting
 * user's code and name, all of which are set by the constructor.
 */
using Dominio.EditorRD.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Linq.Expressions;

namespace Dominio.EditorRD.Especificacao.Comandos
{
    public class ReprovarRDComando : Comando
    {
        public int Codigo { get; set; }
        public TipoOrigem Origem { get; set; }
        public bool Reprovado { get; set; }
        public bool Homologado { get; set; }
        public int CodigoUsuario { get; set; }
        public string NomeUsuario { get; set; }
        /// <summary>
        /// Homologado is the last constructor argument, after the user fields, even though its
        /// property is declared before them.
        /// </summary>
        public ReprovarRDComando(int codigo, TipoOrigem origem, bool reprovado, int codigoUsuario, string nomeUsuario, bool homologado)
        {
            Codigo           = codigo;
            Origem           = origem;
            Reprovado        = reprovado;
            CodigoUsuario    = codigoUsuario;
            NomeUsuario    = nomeUsuario;
            Homologado = homologado;
        }
    }
}
