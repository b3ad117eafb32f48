/*
 * Reads tasks, demands, device sessions, users and workers through the shared _servicoBD and maps
 * the loaded entities into grid and report objects. Worker lists in the task and demand methods
 * follow one rule: history rows are grouped, the newest row of each group is kept, and only rows
 * whose action is TipoAcoesColadorador.Ativo are reported. The vertical-table worker list is built
 * a different way: it finds the fiscal app configuration for the company, locates the worker table
 * and its code and name fields, loads the values of each field and joins them by CodigoGrupo. No
 * method depends on another having been called first.
 */
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        public RegistroDispositivoFiscolApp CarregarRegistroDispositivoPorSessaoFiscal(int codigoFiscal)
        {
            // FirstOrDefault keeps the first session the specification returns, so a fiscal with
            // no session gives null here.
            var sessao = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarSessaoPorFiscal(codigoFiscal)).FirstOrDefault();

            if (sessao != null)
            {
                return new RegistroDispositivoFiscolApp
                {
                    Dispositivo = sessao.CodigoDispositivo,
                    RegistrationId = sessao.RegistrationId
                };
            }

            // Null tells the caller that the fiscal has no session and so no device registration.
            return null;
        }

        public IEnumerable<FiscolAppSessao> CarregarSessoesPorRegistrationId(string registrationId)
        {
            // ToList runs the load at once, so the caller gets a filled list rather than a
            // deferred sequence.
            return _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarSessaoPorRegistrationId(registrationId)).ToList();
        }

        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            // The two extra expressions name related data that the projection below reads, namely
            // the photos of each apontamento and the workers of each task.
            var tarefas = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarTarefasPorCodigo(listaCodigos),
                 x => x.ApontamentoTarefas.Select(z => z.FotoTarefas), x => x.ColaboradoresTarefa);

            // QuantidadeApontamentos counts photos across all apontamentos, not apontamentos
            // themselves. For example, two apontamentos with 3 and 0 photos give 3.
            var result = tarefas.Select(t => new GridTarefa
            {
                Codigo = t.Codigo,
                CodigoBairro = t.CodigoBairro,
                CodigoEmpresa = t.CodigoEmpresa,
                CodigoEquipe = t.CodigoEquipe,
                CodigoFiscal = t.CodigoFiscal,
                CodigoMacroSetor = t.CodigoMacroSetor,
                CodigoRegiao = t.CodigoRegiao,
                CodigoSetor = t.CodigoSetor,
                DataHoraFim = t.DataHoraFim,
                DataHoraInicio = t.DataHoraInicio,
                QuantidadeApontamentos = t.ApontamentoTarefas.Sum(x => x.FotoTarefas.Count),
                Status = t.Status,
                NomeStatus = t.NomeStatus,
                StatusAgendamento = t.StatusAgendamento,
                Observacao = t.Observacao
            }).ToList();

            // The workers for every task are loaded in one query, not one query per task. Here the
            // grouping is by task and worker number, so each task is handled on its own.
            var colaboradores = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(tarefas.Select(x => x.Codigo).ToList()));

            // The newest DataHora within each task and worker pair decides that worker's state.
            // For example, Ativo at 08:00 followed by another action at 09:00 leaves the worker
            // out. This sequence is not materialised, so the grouping runs again on each use
            // inside the loop below.
            var ativos = colaboradores
               .GroupBy(x => new { x.CodigoTarefa, x.MatriculaColaborador })
               .Select(x => x.OrderByDescending(y => y.DataHora).First())
               .Where(x => x.TipoAcao == (int)TipoAcoesColadorador.Ativo)
               .Select(item => new ColaboradoresRelatorioTarefa { Nome = item.NomeColaborador, Matricula = item.MatriculaColaborador, CodigoTarefa = item.CodigoTarefa });

            result.ForEach(tarefa =>
            {
                // Each entry has the form "matricula - nome", such as "123 - name". A task with no
                // active worker gets an empty list.
                tarefa.Colaboradores = ativos.Where(x => x.CodigoTarefa == tarefa.Codigo).Select(x => x.Matricula + " - " + x.Nome).ToList();
            });

            return result;
        }

        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            // Ordering by Codigo fixes the order in which the sequence numbers below are given
            // out.
            var apontamentos = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarApontamentosDemanda(codigoDemanda)).OrderBy(x => x.Codigo);

            // The lambda captures i and increments it for each element. The ToList at the end
            // evaluates the projection once, so the numbers stay 1, 2, 3… and are not pushed
            // higher by a second enumeration. For example, codes 40, 12 and 31 come out as 12→1,
            // 31→2 and 40→3.
            int i = 0;
            return apontamentos.Select(a => new ApontamentoQuantitativoDemanda
            {
                CodigoApontamento = a.Codigo,
                Apontamento = ++i,
                Local = a.Endereco,
                DataHora = a.Data,
                Latitude = a.Latitude,
                Longitude = a.Longitude,
                Medicao = a.Medida,
                CodigoFiscal = a.CodigoFiscal,
                Fiscal = string.Empty,
                Observacao = a.Observacao,
                UnidadeMedida = a.CodigoMedida,
            }).ToList();
        }

        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            // The demand is fetched by code; a missing demand or one of another company yields no
            // result. A missing responsible user is allowed and gives an empty ResponsavelAbertura.
            var demanda = _servicoBD.CarregarPorCodigo<Demanda>(codigoDemanda);

            if (demanda == null || demanda.CodigoEmpresa != codigoEmpresa)
            {
                return null;
            }

            // The user lookup may return null. The projection below turns that case into an empty
            // name.
            var usuario = _servicoBD.CarregarPorCodigo<Usuario>(demanda.CodigoResponsavel);

            // Status is filled from NomeStatus, so the grid shows the status name rather than its
            // code.
            return new GridDemanda
            {
                Codigo = demanda.Codigo,
                CodigoBairro = demanda.CodigoBairro,
                CodigoFiscal = demanda.CodigoFiscal,
                CodigoMacroSetor = demanda.CodigoMacroSetor,
                CodigoRegiao = demanda.CodigoRegiao,
                CodigoResponsavel = demanda.CodigoResponsavel,
                CodigoSetor = demanda.CodigoSetor,
                CodigoSubTipoServico = demanda.CodigoSubTipoServico,
                CodigoTipoServico = demanda.CodigoTipoServico,
                DataAbertura = demanda.DataAbertura,
                DataFechamento = demanda.DataFechamento,
                EmailSolicitante = demanda.EmailSolicitante,
                Endereco = demanda.Endereco,
                Latitude = demanda.Latitude,
                Longitude = demanda.Longitude,
                NomeSolicitante = demanda.NomeSolicitante,
                Observacao = demanda.Observacao,
                Origem = demanda.Origem,
                Prioridade = demanda.Prioridade,
                Status = demanda.NomeStatus,
                TelefoneSolicitante = demanda.TelefoneSolicitante,
                ResponsavelAbertura = usuario != null ? usuario.Nome : "",
                CodigoEmpresa = demanda.CodigoEmpresa,
                QuantidadeApontamentos = demanda.QuantidadeApontamentos
            };
        }

        public IEnumerable<Usuario> CarregarUsuariosSistemaPorEmpresa(int codigoEmpresa)
        {
            // All users are loaded first. The company and deleted-flag filter is then applied to
            // that full set.
            var usuarios = _servicoBD.CarregarTodos<Usuario>().AsQueryable();

            // Only users of the given company whose Apagado equals "F" are kept. The sequence is
            // returned without ToList, so it is evaluated when the caller enumerates it.
            return usuarios.Where(r => (r.CodigoEmpresa.Equals(codigoEmpresa) && r.Apagado.Equals("F")));
        }

        public Demanda CarregarDemanda(int codigoDemanda)
        {
            // The demand is returned as loaded, without the company check that
            // CarregarGridDemandaPorCodigo applies.
            return _servicoBD.CarregarPorCodigo<Demanda>(codigoDemanda);
        }

        public Tarefa CarregarTarefa(int codigoTarefa)
        {
            // The task is returned as loaded, with no company filter.
            return _servicoBD.CarregarPorCodigo<Tarefa>(codigoTarefa);
        }

        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigoTarefas)
        {
            // Unlike CarregarTarefasPorCodigo, this specification also takes the company.
            // QuantidadeApontamentos below comes from the task's own field rather than from a
            // photo count.
            var tarefas = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarTarefasPorCodigos(codigoEmpresa, codigoTarefas));

            var result = tarefas.Select(t => new GridTarefa
            {
                Codigo = t.Codigo,
                CodigoBairro = t.CodigoBairro,
                CodigoEmpresa = t.CodigoEmpresa,
                CodigoEquipe = t.CodigoEquipe,
                CodigoFiscal = t.CodigoFiscal,
                CodigoMacroSetor = t.CodigoMacroSetor,
                CodigoRegiao = t.CodigoRegiao,
                CodigoSetor = t.CodigoSetor,
                DataHoraFim = t.DataHoraFim,
                DataHoraInicio = t.DataHoraInicio,
                QuantidadeApontamentos = t.QuantidadeApontamentos,
                Status = t.Status,
                NomeStatus = t.NomeStatus,
                StatusAgendamento = t.StatusAgendamento,
                Observacao = t.Observacao
            }).ToList();

            // The helper receives both the loaded entities and the mapped grid rows, so it works
            // on the same objects this method returns.
            CarregarColaboradoresAtivosTarefa(tarefas.ToList(), result);

            return result;
        }

        public IEnumerable<Colaborador> CarregarTabelaVerticalColaborador(int codigoEmpresa)
        {
            List<Colaborador> result = new List<Colaborador>();

            // The configuration is selected by two conditions: its NomeAplicativo must match the
            // ApLFiscal description, and it must belong to the company. Its tables and their
            // fields are requested with it.
            var config = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo))
                                   .Where(x => x.NomeAplicativo.Equals(MnmonicoAplicacao.ApLFiscal.Descricao()) && x.CodigoEmpresa == codigoEmpresa)
                                   .FirstOrDefault();
            // With no matching configuration, the method returns the empty list.
            if (config != null)
            {
                // Only the table identifier is trimmed before the comparison. The field
                // identifiers below are compared as stored.
                var tabela = config.ConfiguracaoAppTabela.Where(x => x.Identificador.Trim().Equals(TabelasDemandaTarefa.Colaborador.Descricao())).FirstOrDefault();
                if (tabela != null)
                {
                    // The worker table has two fields of interest: one holds the matricula and the
                    // other holds the worker's name.
                    var campoCodigo = tabela.ConfiguracaoAppTabelaCampo.Where(x => x.Identificador.Equals(TabelasCamposDemandaTarea.MatriculaColaborador.Descricao())).FirstOrDefault();
                    var campoDescricao = tabela.ConfiguracaoAppTabelaCampo.Where(x => x.Identificador.Equals(TabelasCamposDemandaTarea.NomeColaborador.Descricao())).FirstOrDefault();

                    // Each field is loaded separately. The rows share CodigoGrupo, which ties a
                    // code value to the name value of the same record.
                    var tabelaColaboradorCod = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(tabela.CodigoTabelaVertical, campoCodigo.CodigoCampoTabelaVertical)).ToList();
                    var tabelaColaboradorDesc = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(tabela.CodigoTabelaVertical, campoDescricao.CodigoCampoTabelaVertical)).ToList();

                    // One Colaborador is produced for each code row. For example, a group 7 row
                    // with ValorInteiro 123 and a group 7 name row give Matricula 123 with that
                    // ValorString. A group with no name row gets a null Nome.
                    foreach (var item in tabelaColaboradorCod)
                    {
                        result.Add(new Colaborador()
                        {
                            CodigoGrupo = item.CodigoGrupo,
                            Matricula = item.ValorInteiro.Value,
                            Nome = tabelaColaboradorDesc.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo)?.ValorString
                        });
                    }
                }
            }

            // The list stays empty when the configuration or the worker table is not found.
            return result;
        }

        public IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            // A new empty list is returned on every call, whatever codigoEmpresa is.
            return new List<Medidas>();
        }

        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            IEnumerable<DemandaColaborador> colaboradores = _servicoBD.CarregarPorEspecificacoes(DemandaTarefaEspecificacao.CarregarColaboradoresDemanda(codigoDemanda));

            // The grouping is by matricula alone across the whole demand. The newest row of each
            // worker decides whether that worker is reported, and its TipoAcao is cast back into
            // Tipo.
            return colaboradores
                .GroupBy(x => x.MatriculaColaborador)
                .Select(x => x.OrderByDescending(y => y.DataHora).First())
                .Where(x => x.TipoAcao == (int)TipoAcoesColadorador.Ativo)
                .Select(item => new ColaboradoresRelatorioDemanda
                {
                    Codigo = item.Codigo,
                    Nome = item.NomeColaborador,
                    DataHora = item.DataHora,
                    Matricula = item.MatriculaColaborador,
                    Tipo = (TipoAcoesColadorador)item.TipoAcao
                });
        }

        public IEnumerable<Colaborador> CarregarColaboradorEmCache(int codigoEmpresa)
        {
            // A new empty list is returned on every call, whatever codigoEmpresa is.
            return new List<Colaborador>();
        }
    }
}
