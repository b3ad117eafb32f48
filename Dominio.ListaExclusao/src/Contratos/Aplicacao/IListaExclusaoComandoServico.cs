/*
 * Contract for the application-level write operations on exclusion lists: remove one entry, or
 * save a link's list for a project, each returning a RespostaComandoGL.
 */
using Dominio.ListaExclusao.Especificacao.Comandos.Resposta;
using Dominio.ListaExclusao.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.Contratos.Aplicacao
{
    public interface IListaExclusaoComandoServico : IDisposable
    {
        RespostaComandoGL ExcluirListaExclusao(int codigoListaExclusao, int codigoGrupoEntidade, int codigoProjeto);

        RespostaComandoGL SalvarListaExclusao(int CodigoEnlace, List<ListaExclusaoOV> lista, int codigoProjeto);
    }
}
