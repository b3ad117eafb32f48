using Contexto.RD.Entidades;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    /// <summary>
    /// Períodos de coleta de uma RD, tirados dos apontamentos: um apontamento com status que
    /// inicia coleta (OPERACOES_STATUS_SETORES.INICIA_COLETA = 'T') abre o período, e o próximo
    /// apontamento com outro status o fecha. Um período ainda aberto no fim vai até o último
    /// apontamento.
    /// </summary>
    internal static class PeriodosColeta
    {
        /// <summary>
        /// Códigos dos status que iniciam coleta.
        /// </summary>
        internal static List<int> CarregarStatusIniciaColeta(IRepositorioComandoGenerico repositorio)
        {
            return repositorio.CarregarTodos<OperacoesStatusSetores>()
                              .AsQueryable()
                              .Where(oss => oss.IniciaColeta == "T")
                              .Select(oss => oss.Codigo)
                              .ToList();
        }

        /// <summary>
        /// O status que vale para o apontamento: o do valor válido escolhido, senão o do campo.
        /// </summary>
        internal static int? Status(int? valorValidoStatus, int? macroStatusCampo)
        {
            return valorValidoStatus.GetValueOrDefault() > 0 ? valorValidoStatus : macroStatusCampo;
        }

        /// <summary>
        /// Períodos (início, fim) em ordem, a partir de pares (data do apontamento, status).
        /// </summary>
        internal static List<Tuple<DateTime, DateTime>> Calcular(IEnumerable<Tuple<DateTime, int?>> apontamentos, ICollection<int> statusIniciaColeta)
        {
            var periodos = new List<Tuple<DateTime, DateTime>>();
            DateTime? inicio = null;
            var ultimaData = DateTime.MinValue;

            foreach (var apontamento in apontamentos.OrderBy(a => a.Item1))
            {
                ultimaData = apontamento.Item1;
                var status = apontamento.Item2.GetValueOrDefault();
                if (status <= 0)
                    continue;

                if (statusIniciaColeta.Contains(status))
                {
                    if (!inicio.HasValue)
                        inicio = apontamento.Item1;
                }
                else if (inicio.HasValue)
                {
                    periodos.Add(Tuple.Create(inicio.Value, apontamento.Item1));
                    inicio = null;
                }
            }

            if (inicio.HasValue)
                periodos.Add(Tuple.Create(inicio.Value, ultimaData));

            return periodos;
        }

        /// <summary>
        /// Apaga (APAGADO = 'T') os períodos vivos do setor manual e adiciona os novos, a processar.
        /// </summary>
        internal static void Substituir(IRepositorioComandoGenerico repositorio, SetorManual setorManual, IEnumerable<Tuple<DateTime, DateTime>> periodos)
        {
            if (setorManual.Codigo > 0)
            {
                repositorio.CarregarPorEspecificacoes(EspecificacaoEditorRD.CarregarSetorManualColetaPorCodigoSetorManual(setorManual.Codigo))
                           .ToList()
                           .ForEach(coleta =>
                           {
                               coleta.Apagado = "T";
                               repositorio.Atualizar(coleta);
                           });
            }

            if (setorManual.Coletas == null)
                setorManual.Coletas = new List<SetorManualColeta>();

            foreach (var periodo in periodos)
            {
                setorManual.Coletas.Add(new SetorManualColeta
                {
                    CodigoSetorManual = setorManual.Codigo,
                    DataHoraInicio = periodo.Item1,
                    DataHoraFim = periodo.Item2,
                    Processado = "F",
                    Apagado = "F"
                });
            }
        }
    }
}
