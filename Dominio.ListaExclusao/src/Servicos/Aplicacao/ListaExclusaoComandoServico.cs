/*
 * Sends exclusion-list commands from the application side: each method builds a command object
 * from its arguments and posts it through the generic client to an Operacao/Comando endpoint,
 * returning the deserialized RespostaComandoGL unchanged.
 */
using Dominio.ListaExclusao.Contratos.Aplicacao;
using Dominio.ListaExclusao.ObjetoValor;
using Dominio.ListaExclusao.Especificacao.Comandos;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Dominio.ListaExclusao.Especificacao.Comandos.Resposta;

namespace Dominio.ListaExclusao.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class ListaExclusaoComandoServico : IListaExclusaoComandoServico
    {
        private readonly IClienteGenerico _client;
        private ICache _cache;

        public ListaExclusaoComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _cache = cache;
        }

        /// <summary>
        /// Disposes the client, so the service can't be used afterwards; the cache is only
        /// dereferenced, not disposed.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
            _cache = null;
        }

        public RespostaComandoGL ExcluirListaExclusao(int codigoListaExclusao, int codigoGrupoEntidade, int codigoProjeto)
        {
            // The int group code converts implicitly to the command's int? field, so this path
            // never sends null.
            var comando = new ExcluirItemListaExclusaoComando(codigoListaExclusao, codigoGrupoEntidade, codigoProjeto);
            return _client.PostObject<RespostaComandoGL, ExcluirItemListaExclusaoComando>("Operacao/Comando/ExcluirListaExclusao", comando);
        }

        public Dominio.ListaExclusao.Especificacao.Comandos.Resposta.RespostaComandoGL SalvarListaExclusao(
            int CodigoEnlace, List<ListaExclusaoOV> lista, int CodigoProjeto)
        {
            var comando = new SalvarListaExclusaoComando(CodigoEnlace, lista, CodigoProjeto);
            // Uses the same response type as the delete, but posts to a different endpoint.
            return _client.PostObject<RespostaComandoGL, SalvarListaExclusaoComando>("Operacao/Comando/SalvarListaExclusao", comando);
        }
    }
}
