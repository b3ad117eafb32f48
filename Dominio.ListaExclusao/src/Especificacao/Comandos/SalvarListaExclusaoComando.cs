/*
 * Command carrying a link code, the group entries to keep for that link, and the project code
 * whose Atualizado flag the save handler sets.
 */
using Dominio.ListaExclusao.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Especificacao.Comandos
{
    public class SalvarListaExclusaoComando : Comando
    {
        public SalvarListaExclusaoComando(int codigoEnlace, List<ListaExclusaoOV> lista, int codigoProjeto)
        {
            this.CodigoEnlace = codigoEnlace;
            this.Lista = lista;
            this.CodigoProjeto = codigoProjeto;
        }

        public int CodigoEnlace { get; set; }

        /// <summary>
        /// After the save handler runs, each CodigoGrupoEntidade here has an active row; an empty
        /// list marks every active row of the link deleted.
        /// </summary>
        public List<ListaExclusaoOV> Lista { get; set; }

        public int CodigoProjeto { get; set; }
    }
}
