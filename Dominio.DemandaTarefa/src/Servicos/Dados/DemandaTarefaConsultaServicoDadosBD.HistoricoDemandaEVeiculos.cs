/*
 * Serves read-only queries for demands, tasks, vehicles and tracking, all through the shared
 * _servicoBD field of the partial class. The history path joins a demand's log entries with their
 * field changes and the users who made them. It then groups the rows per log entry and turns each
 * stored old and new value into display text with BuscarValorCampo. It keeps only changes whose
 * display text differs. The other methods load companies, task report rows, a group's shape with
 * its coordinates, vehicle icons and the latest tracked positions of one or more vehicles.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Especificacao.Comparadores;
using Aplicacao.Geral;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados
    {
        //DemandaTarefa
        public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            IEspecificacao<DemandaTarefaLog> espLogs = DemandaTarefaEspecificacao.CarregarHistoricoAlteracoesDemanda(codigoDemanda, codigoEmpresa);
            // Only logs matching the demand and company come from the specification, while users
            // and changes are loaded in full; the inner joins below then drop any change whose log
            // is not among these logs or whose user code has no match.
            var logs = _servicoBD.CarregarPorEspecificacoes<DemandaTarefaLog>(espLogs, p => p.Alteracoes).AsQueryable();
            var usuarios = _servicoBD.CarregarTodos<Usuario>().AsQueryable();
            var logsAlteracoes = _servicoBD.CarregarTodos<DemandaTarefaLogAlteracoes>(p => p.DemandaTarefaLog).AsQueryable();

            var result = (from alt in logsAlteracoes
                     join log in logs on alt.CodigoDemandaTarefaLog equals log.Codigo
                     join usr in usuarios
                     on log.CodigoUsuario equals usr.Codigo
                     select new { alt, log, usr }).ToList();

            var historico = new List<HistoricoAlteracoesDemandaTarefa>();

            if (result != null)
            {
                // Each group holds every change row of one log entry, so one history entry is
                // built per log.
                var grupo = result.GroupBy(p => p.alt.CodigoDemandaTarefaLog);
                foreach (var log in grupo)
                {
                    // All rows of a group share the same log and user through the joins, so the
                    // first row supplies the entry's date, user name and reason.
                    var item = log.First();
                    var logAlteracoes = new List<DemandaTarefaLogAlteracoesDetalhes>();
                    foreach (var alt in log)
                    {
                        DemandaTarefaLogAlteracoesDetalhes detalhes = new DemandaTarefaLogAlteracoesDetalhes(alt.alt);
                        // Both values go through the same field-specific translation, so the
                        // comparison below is between display texts, not raw stored strings.
                        detalhes.ValorAnteriorTraduzido = BuscarValorCampo(detalhes.ValorAnterior, detalhes.CampoConteudo);
                        detalhes.ValorAtualTraduzido = BuscarValorCampo(detalhes.ValorAtual, detalhes.CampoConteudo);

                        // A change that only looks different when raw is skipped, for example
                        // CodigoMedida going from "0" to "Nulo": both translate to an empty
                        // string.
                        if (detalhes.ValorAnteriorTraduzido != detalhes.ValorAtualTraduzido)
                        {
                            // Changes to these three fields are never added to the list, so they
                            // never show in the history.
                            if (detalhes.CampoConteudo == "DataAtribuido" || detalhes.CampoConteudo == "DescricaoMedida" || detalhes.CampoConteudo == "Guid")
                                logAlteracoes.Remove(detalhes);
                            else
                                logAlteracoes.Add(detalhes);
                        }

                    }

                    // An entry is still added when every change in its log was filtered out,
                    // leaving Alteracoes empty.
                    var timeline = new HistoricoAlteracoesDemandaTarefa()
                    {
                        Alteracoes = logAlteracoes,
                        CodigoDemandaTarefaLog = item.log.Codigo,
                        Data = item.log.DataHora,
                        NomeUsuario = item.usr.Nome,
                        MotivoAlteracoes = item.log.MotivoAlteracoes
                    };

                    historico.Add(timeline);
                }
            }

            return historico;
        }

        private string BuscarValorCampo(string valor, string campo)
        {

            // Each branch maps the empty string and the "Nulo" marker to a placeholder or to an
            // empty string, and any field not named here is returned unchanged.
            if (campo == "Medida" || campo == "Observacao" || campo == "Endereco" || campo == "TelefoneSolicitante")
                return (String.IsNullOrEmpty(valor) || valor.Equals("Nulo")) ? "(sem valor)" : valor;
            else if (campo == "CodigoMedida" || campo == "Colaborador")
                return (String.IsNullOrEmpty(valor) || valor.Equals("0") || valor.Equals("Nulo")) ? String.Empty : valor;
            else if (campo == "DataHoraInicio" || campo == "DataHoraFim")
                return (String.IsNullOrEmpty(valor) || valor.Equals("Nulo")) ? "(sem data)" : DateTime.Parse(valor).ToShortDateString();
            else if (campo == "Latitude" || campo == "Longitude")
                return (String.IsNullOrEmpty(valor) || valor.Equals("Nulo")) ? "(sem valor)" : (Double.Parse(valor) / 1000000).ToString();
            else if (campo == "CodigoFiscal")
            {
                // A code of "0" also counts as no assignee.
                if ((String.IsNullOrEmpty(valor) || valor.Equals("0")) || valor.Equals("Nulo"))
                    return "(sem responsável)";

                // Convert.ToInt32 throws on text that is not an integer, and each call costs one
                // user lookup, once for the old value and once for the new one.
                int codigoFiscal = Convert.ToInt32(valor);
                Usuario u = _servicoBD.CarregarPorCodigo<Usuario>(codigoFiscal);
                
                return u.Nome;
            }
            else if (campo == "StatusAgendamento")
            {
                if (String.IsNullOrEmpty(valor) || valor.Equals("Nulo"))
                    return "(sem valor)";

                // Only "T" maps to ENVIADA; any other non-empty value maps to NÃO ENVIADA.
                return (valor.Equals("T")) ? "ENVIADA" : "NÃO ENVIADA";
            }
            else
                return valor;
        }

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            // The result is materialized with ToList before it is returned.
            return _servicoBD.CarregarTodos<Empresa>().ToList();
        }

        public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefaExcel(int codigoEmpresa, List<int> listaTarefas)
        {
            // The specification is built from the task list alone.
            IEnumerable<Tarefa> tarefas = _servicoBD.CarregarPorEspecificacoes<Tarefa>(DemandaTarefaEspecificacao.CarregarRelatorioTarefas(listaTarefas));
            // Each task becomes one report row, and ToList runs the projection before the result
            // is returned.
            return tarefas.Select(t => new RelatorioTarefaExcel
            {
                CodigoTarefa = t.Codigo,
                CodigoFiscal = t.CodigoFiscal,
                CodigoMacroSetor = t.CodigoMacroSetor,
                CodigoBairro = t.CodigoBairro,
                CodigoRegiao = t.CodigoRegiao,
                CodigoSetor = t.CodigoSetor,
                CodigoEquipe = t.CodigoEquipe,
                DataFim = t.DataHoraFim,
                DataInicio = t.DataHoraInicio,
                Status = t.NomeStatus

            }).ToList();
        }

        //Equipe
        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            return _servicoBD.CarregarPorEspecificacoes<Veiculo>(DemandaTarefaEspecificacao.CarregarVeiculosPorEmpresa(codigoEmpresa));
        }

        //Entidades
        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            // Only the first link found for the group is used; with no link, the method returns
            // null.
            var vincForma = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorioForma>(DemandaTarefaEspecificacao.CarregarVinculacaoFormaEntidade(codigoGrupo));
            var vinculo = vincForma != null ? vincForma.FirstOrDefault() : null;

            if (vinculo != null)
            {
                Forma formaBD = _servicoBD.CarregarPorCodigo<Forma>(vinculo.CodigoForma);
                // Coordinates are attached to the loaded shape before mapping, so the mapped
                // FormaColeta carries them.
                formaBD.Coordenadas = _servicoBD.CarregarPorEspecificacoes<FormaCoordenada>(DemandaTarefaEspecificacao.CarregarCoordenadasPorForma(formaBD.Codigo)).ToList();

                // The mapping to FormaColeta is done by MapearPara on the loaded entity.
                return formaBD.MapearPara<FormaColeta>();
            }

            return null;
        }

        //Rastreador
        public VeiculoPosicao CarregarVeiculoUltimaPosicaoStatus(int codigoVeiculo)
        {
            // All tracking rows are joined with the single vehicle that the specification selects,
            // so each of its stored positions yields one row.
            var queryRastear = _servicoBD.CarregarTodos<RastreamentoPeriodico>().AsQueryable();
            var queryVeiculos = _servicoBD.CarregarPorEspecificacoes<Veiculo>
                (DemandaTarefaEspecificacao.CarregarVeiculoPorCodigo(codigoVeiculo));

            var veiculoPosicao = (from p in queryRastear
                                  join v in queryVeiculos on p.CodigoVeiculo equals v.Codigo
                                  select new VeiculoPosicao
                                  {
                                      // Address, driver and operation are not filled here and stay
                                      // empty strings.
                                      CodigoVeiculo = v.Codigo,
                                      DataHora = p.DataHora,
                                      Latitude = p.Latitude,
                                      Longitude = p.Longitude,
                                      Identificador = v.Identificador,
                                      Descricao = v.Descricao,
                                      Placa = v.Placa,
                                      Velocidade = p.Velocidade,
                                      Logradouro = "",
                                      Motorista = "",
                                      Operacao = "",
                                      CodigoTipo = v.CodigoTipo
                                  }).ToList();

            // Rows are ordered by DataHora, so LastOrDefault takes the most recent
            // position of the vehicle.
            if (veiculoPosicao != null && veiculoPosicao.Count > 0)
                return veiculoPosicao.OrderBy(p => p.DataHora).LastOrDefault();
            else
                return null;

        }

        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            // The icon comes from the vehicle type record loaded by its code.
            TipoVeiculo veiculo = _servicoBD.CarregarPorCodigo<TipoVeiculo>(codigoTipo);

            return new VeiculoIcone()
            {
                CodigoTipoVeiculo = codigoTipo,
                Imagem = veiculo.Icone
            };
        }

        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            // Tracking rows are joined only with the vehicles that match the requested codes.
            var queryVeiculos = _servicoBD.CarregarPorEspecificacoes<Veiculo>(DemandaTarefaEspecificacao.CarregarVeiculosPorCodigos(listaVeiculos)).AsQueryable();
            var queryRastear = _servicoBD.CarregarTodos<RastreamentoPeriodico>().AsQueryable();

            // The query is returned without ToList, so it runs when the caller enumerates it, and
            // again on each enumeration.
            return (from p in queryRastear
                                 join v in queryVeiculos on p.CodigoVeiculo equals v.Codigo
                                 select new VeiculoPosicao
                                 {
                                     // The vehicle code is taken from the tracking row here, which
                                     // the join makes equal to v.Codigo.
                                     CodigoVeiculo = p.CodigoVeiculo,
                                     DataHora = p.DataHora,
                                     Latitude = p.Latitude,
                                     Longitude = p.Longitude,
                                     Identificador = v.Identificador,
                                     Descricao = v.Descricao,
                                     Placa = v.Placa,
                                     Velocidade = p.Velocidade,
                                     Logradouro = "",
                                     Motorista = "",
                                     Operacao = "",
                                     CodigoTipo = v.CodigoTipo
                                 })
                                .OrderByDescending(x => x.DataHora)
                                .Distinct(ComparadorVeiculoPosicao.Instance);
        }
    }
}
