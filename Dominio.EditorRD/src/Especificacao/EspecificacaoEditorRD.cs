using System;
using Contexto.RD.Entidades;
using Contexto.RD.Tipos;
using Dominio.Geral.Especificacoes;

namespace Dominio.EditorRD.Especificacao
{
    /// <summary>
    /// Especificações das consultas do editor de RDs.
    /// </summary>
    public static class EspecificacaoEditorRD
    {
        #region Operações e macros

        internal static IEspecificacao<Operacoes> CarregarOperacoes(int codigoEmpresa)
        {
            return new EspecificacaoDireta<Operacoes>(o => o.CodigoEmpresa == codigoEmpresa && o.Apagado == "F");
        }

        /// <summary>
        /// Sem "todas", só as macros em vigência (status "V").
        /// </summary>
        internal static IEspecificacao<Macros> CarregarMacrosPorOperacao(int codigoOperacao, bool todas)
        {
            if (todas)
                return new EspecificacaoDireta<Macros>(m => m.CodigoOperacao == codigoOperacao && m.Apagado == "F");

            return new EspecificacaoDireta<Macros>(m => m.CodigoOperacao == codigoOperacao && m.Apagado == "F" && m.Status.Trim() == "V");
        }

        internal static IEspecificacao<MacroArvore> CarregarMacrosArvores(int codigoMacro)
        {
            return new EspecificacaoDireta<MacroArvore>(ma => ma.CodigoMacro == codigoMacro && ma.Apagado == "F");
        }

        /// <summary>
        /// O nó de função da macro com a descrição e a posição dadas.
        /// </summary>
        internal static IEspecificacao<MacroArvore> CarregarCodigoMacroFuncao(int codigoMacro, string descricao, string posicao)
        {
            return new EspecificacaoDireta<MacroArvore>(ma => ma.CodigoMacro == codigoMacro && ma.Descricao == descricao && ma.Posicao == posicao && ma.Apagado == "F");
        }

        #endregion

        #region Setores manuais

        internal static IEspecificacao<SetorManual> CarregarSetorManualPorRealizado(int codigoSetorRealizado)
        {
            return new EspecificacaoDireta<SetorManual>(sm => sm.CodigoSetorRealizado == codigoSetorRealizado && sm.Apagado == TiposLogicos.Nao);
        }

        /// <summary>
        /// RDs vivas da empresa e do veículo que já usam o controle.
        /// </summary>
        internal static IEspecificacao<SetorManual> CarregarSetorManualControle(int codigoEmpresa, int codigoVeiculo, string controle)
        {
            return new EspecificacaoDireta<SetorManual>(sm => sm.CodigoEmpresa == codigoEmpresa && sm.CodigoVeiculo == codigoVeiculo && sm.Controle == controle && sm.Apagado == TiposLogicos.Nao);
        }

        /// <summary>
        /// Apontamentos vivos de uma versão da RD manual.
        /// </summary>
        internal static IEspecificacao<SetorManualApontamento> CarregarSetorManualApontamento(int codigoSetorManual, int versaoRecuperacao)
        {
            return new EspecificacaoDireta<SetorManualApontamento>(sma => sma.CodigoSetorManual == codigoSetorManual && sma.VersaoRecuperacao == versaoRecuperacao && sma.Apagado == TiposLogicos.Nao);
        }

        internal static IEspecificacao<SetorManualColeta> CarregarSetorManualColetaPorCodigoSetorManual(int codigoSetorManual)
        {
            return new EspecificacaoDireta<SetorManualColeta>(c => c.CodigoSetorManual == codigoSetorManual && c.Apagado == "F");
        }

        #endregion

        #region Modelos

        internal static IEspecificacao<ModeloRD> CarregarModeloPorCodigo(int codigo)
        {
            return new EspecificacaoDireta<ModeloRD>(m => m.Codigo == codigo);
        }

        #endregion

        #region Rastreamento

        /// <summary>
        /// Registros enviados pelo veículo entre as duas datas, inclusive.
        /// </summary>
        internal static IEspecificacao<TabelaRepositorio> CarregarApontamentos(int codigoVeiculo, DateTime dataInicio, DateTime dataFim)
        {
            return new EspecificacaoDireta<TabelaRepositorio>(tr => tr.CodigoVeiculo == codigoVeiculo && tr.DataHora >= dataInicio && tr.DataHora <= dataFim);
        }

        /// <summary>
        /// Histórico do veículo desde dataLimite até a data do apontamento.
        /// </summary>
        internal static IEspecificacao<RastreamentoHistorico> CarregarHistoricoApontamento(int codigoVeiculo, DateTime dataApontamento, DateTime dataLimite)
        {
            return new EspecificacaoDireta<RastreamentoHistorico>(rh => rh.CodigoVeiculo == codigoVeiculo && rh.DataHora <= dataApontamento && rh.DataHora >= dataLimite);
        }

        #endregion
    }
}
