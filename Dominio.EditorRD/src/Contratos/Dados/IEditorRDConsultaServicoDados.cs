/*
 * Declares the query contract for daily reports (RD): paged grids, vehicles, operations and
 * macros, filter items, configurations, sector history, models and odometer or hour-meter
 * readings. It extends IDisposable, so callers should dispose an implementation once finished with
 * it. Most lookups are scoped by a company code, and four methods take a TipoOrigem to choose
 * which origin of record is loaded.
 */
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using System.Collections.Generic;
using System;

namespace Dominio.EditorRD.Contratos.Dados
{
    public interface IEditorRDConsultaServicoDados : IDisposable
    {
        /// <summary>
        /// The take and skip pair bound the page returned, while filtro and codigoUsuario are
        /// passed alongside the company code.
        /// </summary>
        ItemGridCount<RDItemGrid> CarregarRelatoriosDiariosProcedure(int codigoEmpresa, int take, int skip, ObjetoFiltro filtro, int codigoUsuario);
        IEnumerable<RDVeiculos> CarregarVeiculos(int codigoEmpresa);
        IEnumerable<RDApontamento> CarregarFuncoes(int codigoMacro);
        IEnumerable<RDApontamento> CarregarAtividadesPorPosicao(int codigoMacro, string posicao);
        IEnumerable<ItemCheckbox> CarregarMacros(int codigoOperacao, bool todas);
        IEnumerable<ItemCheckbox> CarregarOperacoes(int codigoEmpresa);
        string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao);
        VeiculoApontamentos CarregarApontamentosPorVeiculo(int codigo, int codigoEmpresa, TipoOrigem origem);
        VeiculoApontamentos CarregarVisualizacaoRD(int codigoEmpresa, int codigo, TipoOrigem origem);
        RDItemFiltro CarregarItensFiltro(int codigoUsuario, int codigoEmpresa);
        IEnumerable<ItemCheckbox> CarregarMacroArvore(int codigoMacro);
        IEnumerable<ConfiguracaoRD> CarregarConfiguracoes(int codigoEmpresa);
        RDEdicao CarregarRDEdicao(int codigoEmpresa, int codigo, TipoOrigem origem);
        /// <summary>
        /// History is split by origin: this overload takes a manual sector code, the next takes a
        /// realized sector code.
        /// </summary>
        IEnumerable<RDHistorico> CarregarHistoricoRD(int codigoSetorManual);
        IEnumerable<RDHistorico> CarregarHistoricoRDAutomatica(int codigoSetorRealizado);
        /// <summary>
        /// The two overloads resolve a sector code either from a realized sector code or from
        /// sector and regional text; the nullable result allows no code.
        /// </summary>
        int? CarregarCodigoSetor(int codigoSetorRealizado);
        int? CarregarCodigoSetor(string setor, string regional);
        SetorRealizadoDetalhe CarregarDetalheSetorRealizado(int codigo, TipoOrigem origem);
        /// <summary>
        /// useTakeSkip lets the caller choose whether take and skip are applied.
        /// </summary>
        ItemGridCount<ModeloRDItemGrid> CarregarModelosItemGrid(int codigoEmpresa, int take, int skip, bool useTakeSkip);
        ModeloRDEdicao CarregarModeloRD(int codigo);
        bool ValidarFinalizacaoSetor(int codigoSetorRealizado);
        RDEdicao CarregarModelo(int codigo);
        string CarregarHodometroHorimetro(int codigoVeiculo, DateTime data);
    }
}
