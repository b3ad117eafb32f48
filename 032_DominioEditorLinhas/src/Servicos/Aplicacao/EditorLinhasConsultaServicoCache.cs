#region Imports

using System;
using System.Linq;
using Aplicacao.Geral;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Contratos.Aplicacao;
using Dominio.EditorLinhas.Enumeradores;
using Dominio.EditorLinhas.ObjetoValor;
using Dominio.EditorLinhas.Especificacao;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorLinhas.Servicos.Aplicacao
{
    /// <summary>
    /// Loads one line by code through a specification query and stores the mapped result in the
    /// cache.
    /// </summary>
    public class EditorLinhasConsultaServicoCache : IEditorLinhasConsultaServico
    {
        private ICache _cache;
        private IClienteGenerico _client;

        public EditorLinhasConsultaServicoCache(IClienteGenerico client, ICache cache)
        {
            _cache = cache;
            _client = client;
        }

        public LinhaOV CarregarLinhaPorCodigo(int codigoEmpresa, int codigoLinha)
        {
            var specification =
                EditorLinhasEspecificacao.CarregarLinhaPorCodigoLinha(codigoEmpresa, codigoLinha).Satisfeita();

            var response = _client.GetQuery<Linha>("EditorLinhas/Consulta/CarregarLinhaPorCodigo", specification);
            if (response != null && response.Count() > 0)
            {
                // Only the first match is kept if the query returns several.
                var linha = response.MapearListaPara<LinhaOV>().FirstOrDefault();

                // Keyed by the requested company and line codes, the same key form the command
                // service uses.
                _cache.Adicionar(GerarChaveCache.GestaoLinhasGerarChaveLinha(codigoEmpresa, codigoLinha), linha);

                return linha;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Disposes the client it was given, which its owner also disposes.
        /// </summary>
        public void Dispose()
        {
            _cache = null;
            _client.Dispose();
        }
    }
}
