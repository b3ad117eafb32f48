/*
 * Builds read models for demand and task screens: grid rows for demands and tasks, a single task
 * row, an appointment's detail and its photos. Most methods build a specification from
 * DemandaTarefaEspecificacao and load entities through _servicoBD, naming the navigation
 * properties the projection will read. They then copy the entities field by field into
 * GridDemanda, GridTarefa or DetalheTarefa. Demand rows get the opening user's name by joining
 * with the company's users. Demand and task lists are materialized before they go to the
 * CarregarColaboradoresAtivos helpers of this partial class, and those same lists are returned.
 * Sector and service-type descriptions come from CarregarTabelaVertical, filtered by group code.
 */
namespace Dominio.DemandaTarefa.Servicos.Dados
{
    using global::Aplicacao.Geral;
    using Contexto.DemandaTarefa.DB;
    using Contexto.DemandaTarefa.Entidades;
    using Contratos.Dados;
    using Dominio.DemandaTarefa.Enumeradores;
    using Dominio.DemandaTarefa.Especificacao;
    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
    using Dominio.Geral.Especificacoes;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Loads one appointment by its code, together with its task and photos, and fills the
        /// fiscal name and the lookup descriptions. codigoEmpresa is used only to choose the lookup
        /// tables.
        /// </summary>
        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarApontamentoPorCodigo(codigoApontamento);
            // Tarefa and FotoTarefas are requested here because both are read further down; only
            // the first match is kept.
            var apontamentoBanco = _servicoBD.CarregarPorEspecificacoes(especificacao, x => x.Tarefa, y => y.FotoTarefas).FirstOrDefault();

            var detalheTarefa = apontamentoBanco.MapearPara<DetalheTarefa>();

            if (apontamentoBanco != null)
            {
                // The fiscal user is looked up only for a positive code. If no user has that code,
                // the name becomes an empty string.
                if (apontamentoBanco.Tarefa.CodigoFiscal > 0)
                {
                    var usuarioFiscal = _servicoBD.CarregarPorCodigo<Usuario>(apontamentoBanco.Tarefa.CodigoFiscal);

                    detalheTarefa.Fiscal = usuarioFiscal != null ? usuarioFiscal.Nome : "";
                }
                // Setor rows are matched by CodigoGrupo against the task's sector code, and the
                // first match supplies the description. When nothing matches, the description is
                // an empty string.
                var queryOrigemSetor = this.CarregarTabelaVertical<Setor>(codigoEmpresa, TabelasDemandaTarefa.Setor, "Codigo");

                var tiposSetores = queryOrigemSetor.Where(a => a.CodigoGrupo == apontamentoBanco.Tarefa.CodigoSetor);

                detalheTarefa.Setor = tiposSetores != null && tiposSetores.Any() ? tiposSetores.FirstOrDefault().Descricao : "";

                // The service-type description is filled only when the appointment has at least
                // one photo. Otherwise TipoServico keeps whatever the mapping produced.
                if (apontamentoBanco.FotoTarefas.Any())
                {
                    var queryOrigemTipoServico = this.CarregarTabelaVertical<TipoServico>(codigoEmpresa, TabelasDemandaTarefa.TipoServico, "Codigo");

                    var tiposServico = queryOrigemTipoServico.Where(a => a.CodigoGrupo == apontamentoBanco.CodigoTipoServico);

                    // The lookup is keyed by the appointment's own CodigoTipoServico, not the
                    // task's, and it falls back to string.Empty.
                    detalheTarefa.TipoServico = tiposServico?.FirstOrDefault()?.Descricao ?? string.Empty;
                }
            }

            return detalheTarefa;
        }

        /// <summary>
        /// Returns one photo per matching appointment: the first of its FotoTarefas. Appointments
        /// without photos are skipped. For example, three appointments with 2, 0 and 1 photos yield
        /// two results.
        /// </summary>
        public IEnumerable<TarefaApontamentoFoto> CarregarFotosTarefa(int codigoTarefa, int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarFotoTarefaPorCodigo(codigoTarefa, codigoEmpresa);

            return _servicoBD.CarregarPorEspecificacoes(especificacao, x => x.FotoTarefas, y => y.Tarefa).Where(t => t.FotoTarefas != null && t.FotoTarefas.Any()).Select(x => x.FotoTarefas.FirstOrDefault()).ToList();
        }

        /// <summary>
        /// The three public demand loaders below differ only in the specification they build. Each
        /// one loads ApontamentoDemandas and ColaboradoresDemanda and delegates to the private
        /// CarregarDemandas overload.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandaPorDataAbertura(codigoEmpresa, dataInicial, dataFinal);

            var demandas = _servicoBD.CarregarPorEspecificacoes(especificacao, x => x.ApontamentoDemandas, x => x.ColaboradoresDemanda);

            return this.CarregarDemandas(codigoEmpresa, demandas);
        }

        /// <summary>
        /// Same flow as the opening-date variant, but the specification filters on the closing date
        /// range.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandaPorDataTermino(codigoEmpresa, dataInicial, dataFinal);

            var demandas = _servicoBD.CarregarPorEspecificacoes(especificacao, x => x.ApontamentoDemandas, x => x.ColaboradoresDemanda);

            return this.CarregarDemandas(codigoEmpresa, demandas);
        }

        /// <summary>
        /// Loads the grid rows for an explicit list of demand codes within the company.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandaPorCodigos(codigoEmpresa, codigosDemandas);

            var demandas = _servicoBD.CarregarPorEspecificacoes(especificacao, x => x.ApontamentoDemandas, x => x.ColaboradoresDemanda);

            return this.CarregarDemandas(codigoEmpresa, demandas);
        }

        /// <summary>
        /// Turns already loaded demands into grid rows. This overload takes QuantidadeApontamentos
        /// as stored on the demand and copies NomeStatus untrimmed.
        /// </summary>
        private IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa, IEnumerable<Demanda> demandas)
        {
            var especificacaoUsuario = DemandaTarefaEspecificacao.CarregarUsuariosPorEmpresa(codigoEmpresa);

            // All users of the company are loaded so that the join below can resolve each demand's
            // CodigoResponsavel to a name.
            var usuarios = _servicoBD.CarregarPorEspecificacoes<Usuario>(especificacaoUsuario);

            // This is an inner join. A demand whose CodigoResponsavel matches no loaded user
            // produces no row, and two users with the same Codigo would produce two rows for one
            // demand.
            var retorno = demandas.Join(usuarios, d => d.CodigoResponsavel, u => u.Codigo, (d, u) => new GridDemanda
            {
                Codigo = d.Codigo,
                CodigoBairro = d.CodigoBairro,
                CodigoFiscal = d.CodigoFiscal,
                CodigoMacroSetor = d.CodigoMacroSetor,
                CodigoRegiao = d.CodigoRegiao,
                CodigoResponsavel = d.CodigoResponsavel,
                CodigoSetor = d.CodigoSetor,
                CodigoSubTipoServico = d.CodigoSubTipoServico,
                CodigoTipoServico = d.CodigoTipoServico,
                DataAbertura = d.DataAbertura,
                DataFechamento = d.DataFechamento,
                EmailSolicitante = d.EmailSolicitante,
                Endereco = d.Endereco,
                Latitude = d.Latitude,
                Longitude = d.Longitude,
                NomeSolicitante = d.NomeSolicitante,
                Observacao = d.Observacao,
                Origem = d.Origem,
                Prioridade = d.Prioridade,
                Status = d.NomeStatus,
                TelefoneSolicitante = d.TelefoneSolicitante,
                ResponsavelAbertura = u.Nome,
                CodigoEmpresa = d.CodigoEmpresa,
                QuantidadeApontamentos = d.QuantidadeApontamentos
            }).ToList();

            // The helper receives the source entities and the materialized row list, so any change
            // it makes to those row objects is visible in the list returned below.
            this.CarregarColaboradoresAtivosDemandas(demandas, retorno);

            return retorno;
        }

        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa)
        {
            return new List<MacroSetor>();
        }

        public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
        {
            return new List<Regiao>();
        }

        public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
        {
            return new List<Setor>();
        }

        public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
        {
            return new List<Bairro>();
        }

        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            return new List<Equipe>();
        }

        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            return new List<TipoServico>();
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            return new List<SubTipoServico>();
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            return new List<TipoFiscal>();
        }

        /// <summary>
        /// Loads the open demands of the company. It differs from the private overload in two ways:
        /// the photo count is computed from the loaded appointments, and the status name is
        /// trimmed.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandasAbertas(codigoEmpresa);

            // Appointments and their FotoDemandas are requested together so that the photo sum in
            // the projection can read them.
            var demandas = _servicoBD.CarregarPorEspecificacoes<Demanda>(especificacao, x => x.ApontamentoDemandas.Select(z => z.FotoDemandas));

            var especificacaoUsuario = DemandaTarefaEspecificacao.CarregarUsuariosPorEmpresa(codigoEmpresa);

            var usuarios = _servicoBD.CarregarPorEspecificacoes<Usuario>(especificacaoUsuario);

            var retorno = demandas.Join(usuarios, d => d.CodigoResponsavel, u => u.Codigo, (d, u) => new GridDemanda
            {
                Codigo = d.Codigo,
                CodigoBairro = d.CodigoBairro,
                CodigoFiscal = d.CodigoFiscal,
                CodigoMacroSetor = d.CodigoMacroSetor,
                CodigoRegiao = d.CodigoRegiao,
                CodigoResponsavel = d.CodigoResponsavel,
                CodigoSetor = d.CodigoSetor,
                CodigoSubTipoServico = d.CodigoSubTipoServico,
                CodigoTipoServico = d.CodigoTipoServico,
                DataAbertura = d.DataAbertura,
                DataFechamento = d.DataFechamento,
                EmailSolicitante = d.EmailSolicitante,
                Endereco = d.Endereco,
                Latitude = d.Latitude,
                Longitude = d.Longitude,
                NomeSolicitante = d.NomeSolicitante,
                Observacao = d.Observacao,
                Origem = d.Origem,
                Prioridade = d.Prioridade,
                Status = d.NomeStatus.Trim(),
                TelefoneSolicitante = d.TelefoneSolicitante,
                ResponsavelAbertura = u.Nome,
                CodigoEmpresa = d.CodigoEmpresa,
                QuantidadeApontamentos = d.ApontamentoDemandas.Sum(x => x.FotoDemandas.Count)
            }).ToList();

            this.CarregarColaboradoresAtivosDemandas(demandas, retorno);

            return retorno;
        }

        /// <summary>
        /// Loads the open tasks with their appointments and photos. QuantidadeApontamentos is
        /// computed here as the total number of photos, not taken from the stored field.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefas(int codigoEmpresa)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarTarefasAbertas(codigoEmpresa);

            // ToList runs the query once, so the projection and the collaborator helper both read
            // the same task instances.
            var tarefas = _servicoBD.CarregarPorEspecificacoes<Tarefa>(especificacao, x => x.ApontamentoTarefas.Select(z => z.FotoTarefas)).ToList();

            var retorno = tarefas.Select(t => new GridTarefa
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
                QuantidadeApontamentos = t.ApontamentoTarefas.Sum(z => z.FotoTarefas.Count()),
                Status = t.Status,
                NomeStatus = t.NomeStatus,
                StatusAgendamento = t.StatusAgendamento,
                Observacao = t.Observacao,
            }).ToList();

            // Collaborators are attached after the rows exist, using the task entities alongside
            // the rows built from them.
            this.CarregarColaboradoresAtivosTarefa(tarefas, retorno);

            return retorno;
        }

        /// <summary>
        /// Loads tasks for a period and uses the stored QuantidadeApontamentos. No appointments or
        /// photos are requested here.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarTarefasPorPeriodo(codigoEmpresa, dataInicial, dataFinal);

            var tarefas = _servicoBD.CarregarPorEspecificacoes<Tarefa>(especificacao);

            var retorno = tarefas.Select(t => new GridTarefa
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
                Observacao = t.Observacao,
            }).ToList();

            // The helper is given a list made from the loaded tasks, together with the rows built
            // from them.
            this.CarregarColaboradoresAtivosTarefa(tarefas.ToList(), retorno);

            return retorno;
        }

        /// <summary>
        /// Same projection as CarregarTarefasPorPeriodo, but the specification filters on the end
        /// of the period.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarTarefasPorPeriodoFim(codigoEmpresa, dataInicial, dataFinal);

            var tarefas = _servicoBD.CarregarPorEspecificacoes<Tarefa>(especificacao);

            var retorno = tarefas.Select(t => new GridTarefa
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
                Observacao = t.Observacao,
            }).ToList();

            this.CarregarColaboradoresAtivosTarefa(tarefas.ToList(), retorno);

            return retorno;
        }

        /// <summary>
        /// Builds a single grid row for one task. The row also carries its collaborators, each
        /// formatted as matricula, " - ", then the collaborator's name.
        /// </summary>
        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            // The task is fetched by code; a task of another company yields no result.
            var tarefa = _servicoBD.CarregarPorCodigo<Tarefa>(codigoTarefa);

            // A task found under another company returns null before any collaborator query runs.
            if (tarefa != null && tarefa.CodigoEmpresa != codigoEmpresa)
            {
                return null;
            }

            // Collaborators are loaded by task code alone, after the company check above has
            // passed.
            var especificacaoColaborador = DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(codigoTarefa);

            var colaboradores = _servicoBD.CarregarPorEspecificacoes<TarefaColaborador>(especificacaoColaborador);

            return new GridTarefa
            {
                Codigo = tarefa.Codigo,
                CodigoBairro = tarefa.CodigoBairro,
                CodigoEmpresa = tarefa.CodigoEmpresa,
                CodigoEquipe = tarefa.CodigoEquipe,
                CodigoFiscal = tarefa.CodigoFiscal,
                CodigoMacroSetor = tarefa.CodigoMacroSetor,
                CodigoRegiao = tarefa.CodigoRegiao,
                CodigoSetor = tarefa.CodigoSetor,
                DataHoraFim = tarefa.DataHoraFim,
                DataHoraInicio = tarefa.DataHoraInicio,
                QuantidadeApontamentos = tarefa.QuantidadeApontamentos,
                Status = tarefa.Status,
                NomeStatus = tarefa.NomeStatus,
                StatusAgendamento = tarefa.StatusAgendamento,
                Colaboradores = colaboradores != null ? colaboradores.Select(x => x.MatriculaColaborador + " - " + x.NomeColaborador).ToList() : null,
            };
        }
    }
}
