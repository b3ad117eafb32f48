/*
 * Answers the RD editor's read queries and keeps exceptions from reaching the caller. The
 * constructor builds a two-layer chain, EditorRDConsultaServicoDadosCache around
 * EditorRDConsultaServicoDadosBD, and each method forwards its arguments unchanged to it. Any
 * exception is logged and replaced by a fallback chosen by return type: an empty list for
 * collections, null for single objects, strings and nullable codes, and false for the boolean
 * check. Callers therefore have to treat null or empty as possibly meaning a failed query.
 */
using Dominio.EditorRD.Contratos.Dados;
using System;
using System.Collections.Generic;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.RD.DB;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.Dapper;
using Dominio.EditorRD.Enumeradores;

namespace Dominio.EditorRD.Servicos.Dados
{
    [ActiveClassUnityDados]
    public sealed class EditorRDConsultaServicoDados : IEditorRDConsultaServicoDados
    {
        /// <summary>
        /// Outer link of the chain: every query passes through the cache layer before it reaches
        /// the database layer.
        /// </summary>
        private readonly IEditorRDConsultaServicoDados _servico;

        /// <summary>
        /// The three injected services go only to the database layer, and this class keeps no
        /// reference to them.
        /// </summary>
        public EditorRDConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoRD> servicoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servico = new EditorRDConsultaServicoDadosCache(new EditorRDConsultaServicoDadosBD(servicoBD, servicoComum, repositoryDapper));
        }

        /// <summary>
        /// take and skip are passed as given for paging. On failure the result is null, not an
        /// empty ItemGridCount, so grid callers must check for null.
        /// </summary>
        public ItemGridCount<RDItemGrid> CarregarRelatoriosDiariosProcedure(int codigoEmpresa, int take, int skip, ObjetoFiltro filtro, int codigoUsuario)
        {
            try
            {
                return _servico.CarregarRelatoriosDiariosProcedure(codigoEmpresa, take, skip, filtro, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Collection queries fall back to a new empty List, which callers cannot tell apart from a
        /// query that found nothing.
        /// </summary>
        public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarVeiculos(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDVeiculos>();
            }
        }

        public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro)
        {
            try
            {
                return _servico.CarregarFuncoes(codigoMacro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDApontamento>();
            }
        }

        public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            try
            {
                return _servico.CarregarAtividadesPorPosicao(codigoMacro, posicao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDApontamento>();
            }
        }

        /// <summary>
        /// Unlike the queries, this is not wrapped in try/catch, so exceptions raised while
        /// disposing the chain reach the caller.
        /// </summary>
        public void Dispose() => _servico.Dispose();

        /// <summary>
        /// Returns null on failure, so a caller must not treat a null code as a generated value.
        /// </summary>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {
            try
            {
                return _servico.GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// todas is passed through unchanged alongside the operation code. Failure yields an empty
        /// list.
        /// </summary>
        public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas)
        {
            try
            {
                return _servico.CarregarMacros(codigoOperacao, todas);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarOperacoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        /// <summary>
        /// origem is forwarded unchanged. Failure yields null rather than an empty
        /// VeiculoApontamentos.
        /// </summary>
        public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarApontamentosPorVeiculo(codigo, codigoEmpresa, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Failure yields null rather than an empty RDItemFiltro, so filter callers must check for
        /// null.
        /// </summary>
        public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarItensFiltro(codigoUsuario, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro)
        {
            try
            {
                return _servico.CarregarMacroArvore(codigoMacro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ItemCheckbox>();
            }
        }

        public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<ConfiguracaoRD>();
            }
        }

        public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarRDEdicao(codigoEmpresa, codigo, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarVisualizacaoRD(codigoEmpresa, codigo, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// History has two lookups: this one is keyed by the manual sector code, and the next is
        /// keyed by the realized sector code used for automatic records. Both fall back to an empty
        /// list.
        /// </summary>
        public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual)
        {
            try
            {
                return _servico.CarregarHistoricoRD(codigoSetorManual);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDHistorico>();
            }
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            try
            {
                return _servico.CarregarHistoricoRDAutomatica(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<RDHistorico>();
            }
        }

        /// <summary>
        /// A null result may come from the lower layer or from an exception logged here, and the
        /// caller sees the two cases the same way.
        /// </summary>
        public int? CarregarCodigoSetor(int codigoSetorRealizado)
        {
            try
            {
                return _servico.CarregarCodigoSetor(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Looks the code up by sector and regional text instead of by realized sector code, with
        /// the same null fallback.
        /// </summary>
        public int? CarregarCodigoSetor(string setor, string regional)
        {
            try
            {
                return _servico.CarregarCodigoSetor(setor, regional);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem)
        {
            try
            {
                return _servico.CarregarDetalheSetorRealizado(codigo, origem);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// useTakeSkip is forwarded with take and skip, so whether paging applies is left to the
        /// lower layers. Failure yields null.
        /// </summary>
        public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip)
        {
            try
            {
                return _servico.CarregarModelosItemGrid(codigoEmpresa, take, skip, useTakeSkip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public ModeloRDEdicao CarregarModeloRD(int codigo)
        {
            try
            {
                return _servico.CarregarModeloRD(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// An exception yields false, the same value as a failed validation, so false does not tell
        /// the caller which case occurred.
        /// </summary>
        public bool ValidarFinalizacaoSetor(int codigoSetorRealizado)
        {
            try
            {
                return _servico.ValidarFinalizacaoSetor(codigoSetorRealizado);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Unlike CarregarModeloRD, which returns a ModeloRDEdicao, this returns an RDEdicao. Both
        /// fall back to null.
        /// </summary>
        public RDEdicao CarregarModelo(int codigo)
        {
            try
            {
                return _servico.CarregarModelo(codigo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The result is a string for the given vehicle and date, or null when the lookup throws.
        /// </summary>
        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            try
            {
                return _servico.CarregarHodometroHorimetro(codigoVeiculo, data);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }
}
