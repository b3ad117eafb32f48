using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Dominio.EditorRD.ObjetoValor.Comando;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    public partial class SalvarApontamentoManipuladorComando : ManipuladorComandoGenerico<ApontamentosComando, ContextoRD>
    {
        /// <summary>
        /// Confere o setor da RD e o passa para o setor manual. Setor 0 (RD sem setor) é aceito;
        /// um código que não é de um setor existente e não apagado recusa a gravação.
        /// </summary>
        private IRespostaComando ValidarSetor(SetorManual setorManual, ApontamentosComando comando)
        {
            var codigoSetor = comando.Apontamento.CodigoSetor;

            if (codigoSetor > 0)
            {
                var setor = Repositorio.CarregarPorCodigo<Setor>(codigoSetor);
                if (setor == null || setor.Apagado == "T")
                    return new RespostaComandoGenerico<string>()
                    {
                        IsSucesso = false,
                        Mensagem = "Setor não encontrado!",
                        Resposta = $"O setor {codigoSetor} informado na RD não existe."
                    };
            }

            setorManual.CodigoSetor = codigoSetor;

            return new RespostaComandoGenerico<string>()
            {
                IsSucesso = true,
                Mensagem = "OK"
            };
        }

        /// <summary>
        /// Troca os períodos de coleta da RD pelos que saem dos apontamentos gravados agora.
        /// </summary>
        private void InserirSetorManualColeta(SetorManual setorManual, IList<RDApontamentoManual> listaApontamentos)
        {
            var statusIniciaColeta = PeriodosColeta.CarregarStatusIniciaColeta(Repositorio);
            var periodos = PeriodosColeta.Calcular(ParesColeta(listaApontamentos), statusIniciaColeta);

            PeriodosColeta.Substituir(Repositorio, setorManual, periodos);
        }

        /// <summary>
        /// Compara os períodos de coleta dos novos apontamentos com os anteriores: os já gravados
        /// da RD ou, numa RD nova de um setor realizado, os que saem do que o veículo enviou no
        /// período do setor realizado.
        /// </summary>
        private bool ApontamentosDeColetaForamAlterados(SetorManual setorManual, IList<RDApontamentoManual> listaApontamentos, SetorRealizado setorRealizado)
        {
            var statusIniciaColeta = PeriodosColeta.CarregarStatusIniciaColeta(Repositorio);
            var novos = PeriodosColeta.Calcular(ParesColeta(listaApontamentos), statusIniciaColeta);

            List<Tuple<DateTime, DateTime>> anteriores;
            if (setorManual.Codigo > 0)
                anteriores = Repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualColetaPorCodigoSetorManual(setorManual.Codigo))
                                        .Select(c => Tuple.Create(c.DataHoraInicio, c.DataHoraFim))
                                        .OrderBy(c => c.Item1)
                                        .ToList();
            else
                anteriores = PeriodosColeta.Calcular(ParesColetaVeiculo(setorRealizado), statusIniciaColeta);

            return !novos.SequenceEqual(anteriores);
        }

        private static IEnumerable<Tuple<DateTime, int?>> ParesColeta(IEnumerable<RDApontamentoManual> listaApontamentos)
        {
            return listaApontamentos.Where(a => a.DataHoraApontamento.HasValue)
                                    .Select(a => Tuple.Create(a.DataHoraApontamento.Value, PeriodosColeta.Status(a.ValorValidoStatus, a.MacroStatusCampo)))
                                    .ToList();
        }

        /// <summary>
        /// Pares (data, status) do que o veículo enviou entre o início e o fim do setor realizado.
        /// </summary>
        private IEnumerable<Tuple<DateTime, int?>> ParesColetaVeiculo(SetorRealizado setorRealizado)
        {
            if (!setorRealizado.CodigoVeiculo.HasValue || !setorRealizado.DataHoraInicio.HasValue)
                return new List<Tuple<DateTime, int?>>();

            var codigoVeiculo = setorRealizado.CodigoVeiculo.Value;
            var inicio = setorRealizado.DataHoraInicio.Value;
            var fim = setorRealizado.DataHoraFim ?? DateTime.Now;

            var arvores = Repositorio.CarregarTodos<MacroArvore>().AsQueryable();
            var campos = from tr in Repositorio.CarregarTodos<TabelaRepositorio>().AsQueryable()
                         join trc in Repositorio.CarregarTodos<TabelaRepositorioCampo>().AsQueryable() on tr.Codigo equals trc.CodigoTabelaRepositorio
                         join ma in arvores on trc.CodigoMacroArvore equals (int?)ma.Codigo
                         join mv in arvores on trc.CodigoMacroValorValido equals (int?)mv.Codigo into valores
                         from mv in valores.DefaultIfEmpty()
                         where tr.CodigoVeiculo == codigoVeiculo && tr.DataHora >= inicio && tr.DataHora <= fim
                         select new { tr.DataHora, StatusCampo = ma.Status, StatusValor = mv != null ? mv.Status : null };

            return campos.ToList()
                         .Select(c => Tuple.Create(c.DataHora.Value, PeriodosColeta.Status(c.StatusValor, c.StatusCampo)))
                         .ToList();
        }
    }
}
