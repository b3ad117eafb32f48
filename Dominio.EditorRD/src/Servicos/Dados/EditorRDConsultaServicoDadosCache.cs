/*
 * Implements the data-layer query interface by delegating every call to another
 * IEditorRDConsultaServicoDados passed to the constructor. Each method passes its arguments
 * through unchanged and returns the inner result as is. Nothing is stored, transformed or caught
 * here, so exceptions and nulls from the inner service reach the caller directly. Dispose disposes
 * the wrapped service, so this object owns its lifetime.
 */
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.Servicos.Dados
{
    public sealed class EditorRDConsultaServicoDadosCache : IEditorRDConsultaServicoDados
    {
        /// <summary>
        /// The only state is the wrapped service, fixed at construction. If null is passed in,
        /// every method throws NullReferenceException on first use.
        /// </summary>
        private readonly IEditorRDConsultaServicoDados _servico;

        public EditorRDConsultaServicoDadosCache(IEditorRDConsultaServicoDados servico)
        {
            _servico = servico;
        }
        /// <summary>
        /// Unlike the application layer's CarregarRelatoriosDiarios, this signature has no sort
        /// column or direction. Only company, paging, filter and user reach the inner call.
        /// </summary>
        public ItemGridCount<RDItemGrid> CarregarRelatoriosDiariosProcedure(int codigoEmpresa, int take, int skip, ObjetoFiltro filtro, int codigoUsuario)
        {
            return _servico.CarregarRelatoriosDiariosProcedure(codigoEmpresa, take, skip, filtro, codigoUsuario);
        }

        public IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa)
        {
            return _servico.CarregarVeiculos(codigoEmpresa);
        }

        public IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro)
        {
            return _servico.CarregarFuncoes(codigoMacro);
        }

        public IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao)
        {
            return _servico.CarregarAtividadesPorPosicao(codigoMacro, posicao);
        }

        public void Dispose()
        {
            // Disposing this wrapper also disposes the inner service, so any other holder of that
            // same instance is left with a disposed service.
            _servico.Dispose();
        }

        public IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas)
        {
            return _servico.CarregarMacros(codigoOperacao, todas);
        }

        public IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa)
        {
            return _servico.CarregarOperacoes(codigoEmpresa);
        }

        /// <summary>
        /// The code comes from the inner service for this vehicle and execution date, and nothing
        /// here changes it.
        /// </summary>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {
            return _servico.GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao);
        }

        public VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem)
        {
            return _servico.CarregarApontamentosPorVeiculo(codigo, codigoEmpresa, origem);
        }

        public RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa)
        {
            return _servico.CarregarItensFiltro(codigoUsuario, codigoEmpresa);
        }

        public IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro)
        {
            return _servico.CarregarMacroArvore(codigoMacro);
        }

        public IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa)
        {
            return _servico.CarregarConfiguracoes(codigoEmpresa);
        }

        public RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            return _servico.CarregarRDEdicao(codigoEmpresa, codigo, origem);
        }

        public VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem)
        {
            return _servico.CarregarVisualizacaoRD(codigoEmpresa, codigo, origem);
        }


        public IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual)
        {
            return _servico.CarregarHistoricoRD(codigoSetorManual);
        }

        public IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado)
        {
            return _servico.CarregarHistoricoRDAutomatica(codigoSetorRealizado);
        }

        public int? CarregarCodigoSetor(int codigoSetorRealizado)
        {
            return _servico.CarregarCodigoSetor(codigoSetorRealizado);
        }

        /// <summary>
        /// The string overload forwards to the inner string overload, while the int version above
        /// forwards to the inner int overload.
        /// </summary>
        public int? CarregarCodigoSetor(string setor, string regional)
        {
            return _servico.CarregarCodigoSetor(setor, regional);
        }

        public SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem)
        {
            return _servico.CarregarDetalheSetorRealizado(codigo, origem);
        }

        public bool ValidarFinalizacaoSetor(int codigoSetorRealizado)
        {
            return _servico.ValidarFinalizacaoSetor(codigoSetorRealizado);
        }

        /// <summary>
        /// useTakeSkip is forwarded together with take and skip, so the inner service decides
        /// whether paging applies.
        /// </summary>
        public ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip)
        {
            return _servico.CarregarModelosItemGrid(codigoEmpresa, take, skip, useTakeSkip);
        }

        public ModeloRDEdicao CarregarModeloRD(int codigo)
        {
            return _servico.CarregarModeloRD(codigo);
        }

        public RDEdicao CarregarModelo(int codigo)
        {
            return _servico.CarregarModelo(codigo);
        }


        /// <summary>
        /// Returns the inner service's string unchanged, with no cache lookup or API step at this
        /// layer.
        /// </summary>
        public string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data)
        {
            return _servico.CarregarHodometroHorimetro(codigoVeiculo, data);
        }
    }
}
