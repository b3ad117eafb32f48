using Contexto.RD.DB;
using Contexto.RD.Entidades;
using InfraEstrutura.Geral.CQRS;
using System;
using System.Data;
using System.Linq;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    public partial class RecuperarRdOriginalAutomaticaManipuladorComando : ManipuladorComandoGenerico<RecuperarRdOriginalAutomaticaComando, ContextoRD>
    {
        /// <summary>
        /// Volta o setor realizado para o setor que o veículo apontou. Esse setor sai dos campos
        /// configurados para o setor manual da macro (SETORES_MANUAIS_CONFIGURACAO): o valor do
        /// campo "setor" precedido do valor do valor válido apontado no campo "regional" forma a
        /// chave estrangeira do setor. Sem esses apontamentos, ou sem setor com a chave, nada muda.
        /// </summary>
        private void BuscarSetorOriginal(SetorRealizado setorRealizado, IDbTransaction transaction, IDbConnection connection)
        {
            if (!setorRealizado.CodigoVeiculo.HasValue || !setorRealizado.DataHoraInicio.HasValue)
                return;

            var codigoVeiculo = setorRealizado.CodigoVeiculo.Value;
            var inicio = setorRealizado.DataHoraInicio.Value;
            var fim = setorRealizado.DataHoraFim ?? DateTime.Now;

            var campos = (from tr in Repositorio.CarregarTodos<TabelaRepositorio>().AsQueryable()
                          join trc in Repositorio.CarregarTodos<TabelaRepositorioCampo>().AsQueryable() on tr.Codigo equals trc.CodigoTabelaRepositorio
                          where tr.CodigoVeiculo == codigoVeiculo && tr.DataHora >= inicio && tr.DataHora <= fim
                          orderby tr.DataHora
                          select trc).ToList();

            var codigosArvore = campos.Where(c => c.CodigoMacroArvore.HasValue).Select(c => c.CodigoMacroArvore.Value).Distinct().ToList();
            if (!codigosArvore.Any())
                return;

            var configuracao = Repositorio.CarregarTodos<SetorManualConfiguracao>()
                                          .AsQueryable()
                                          .FirstOrDefault(c => c.MacroArvoreSetor.HasValue && codigosArvore.Contains(c.MacroArvoreSetor.Value));
            if (configuracao == null)
                return;

            var campoSetor = campos.FirstOrDefault(c => c.CodigoMacroArvore == configuracao.MacroArvoreSetor);
            var valorSetor = ValorCampo(campoSetor);
            if (string.IsNullOrEmpty(valorSetor))
                return;

            // A regional é o valor do valor válido escolhido; sem ele, o texto apontado.
            var regional = string.Empty;
            var campoRegional = configuracao.MacroArvoreRegional.HasValue ? campos.FirstOrDefault(c => c.CodigoMacroArvore == configuracao.MacroArvoreRegional) : null;
            if (campoRegional != null)
            {
                var valorValido = campoRegional.CodigoMacroValorValido.HasValue ? Repositorio.CarregarPorCodigo<MacroArvore>(campoRegional.CodigoMacroValorValido.Value) : null;
                regional = (valorValido?.Valor ?? ValorCampo(campoRegional) ?? string.Empty).Trim();
            }

            var chave = regional + valorSetor;
            var setorOriginal = Repositorio.CarregarTodos<Setor>().AsQueryable().FirstOrDefault(s => s.ChaveEstrangeira == chave);

            if (setorOriginal != null && setorOriginal.Codigo != setorRealizado.CodigoSetor)
                AtualizaSetor(setorRealizado, setorOriginal.Codigo, transaction, connection);
        }

        private static string ValorCampo(TabelaRepositorioCampo campo)
        {
            if (campo == null)
                return null;
            if (!string.IsNullOrEmpty(campo.ValorString))
                return campo.ValorString.TrimEnd('\0').Trim();
            return campo.ValorInteiro?.ToString();
        }
    }
}
