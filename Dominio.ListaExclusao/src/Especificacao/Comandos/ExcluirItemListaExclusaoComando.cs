/*
 * Carries the identifiers of one exclusion-list item to delete, with its optional entity group and
 * its project, as a command object that is posted or sent on a command bus.
 */
using InfraEstrutura.Geral;

namespace Dominio.ListaExclusao.Especificacao.Comandos
{
    public class ExcluirItemListaExclusaoComando : Comando
    {
        public ExcluirItemListaExclusaoComando(int codigoListaExclusao, int? codigoGrupoEntidade, int codigoProjeto)
        {
            this.Codigo = codigoListaExclusao;
            this.CodigoGrupoEntidade = codigoGrupoEntidade;
            this.CodigoProjeto = codigoProjeto;
        }

        public int Codigo { get; set; }
        public int? CodigoGrupoEntidade { get; set; }
        public int CodigoProjeto { get; set; }
    }
}
