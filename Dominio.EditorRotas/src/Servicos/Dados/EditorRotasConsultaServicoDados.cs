/*
 * Serves route-editor queries through a chain built in the constructor: an
 * EditorRotasConsultaServicoDadosBD wrapped in an EditorRotasConsultaServicoDadosCache that also
 * gets the ICache and the common query service. Each public method forwards its arguments to that
 * chain inside a try/catch. Any exception thrown during the call is logged through Logger.Error
 * and replaced with a fallback instead of propagating. The fallback is an empty List for
 * collection queries, null for single-object and grid results, and false for the permission check.
 * As a result, callers cannot tell a failure from an empty answer and must handle null.
 */
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Filtro;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using Contexto.EditorRotas.DB;
using Dominio.Comum.Contratos.Dados;
using Contexto.EditorRotas.Entidades;

namespace Dominio.EditorRotas.Servicos.Dados {
    [ActiveClassUnityDados]
    public sealed class EditorRotasConsultaServicoDados : IEditorRotasConsultaServicoDados {
        /// <summary>
        /// Outermost layer of the chain; it is typed by the same interface this class implements,
        /// so every query here maps onto a member of the same name on it.
        /// </summary>
        private readonly IEditorRotasConsultaServicoDados _servico;

        /// <summary>
        /// Builds the chain once per instance: servicoComum goes to both the database layer and the
        /// cache layer, repositoryDapper only to the database layer, and the cache only to the
        /// cache layer.
        /// </summary>
        public EditorRotasConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoEditorRotas> servicoBD, ICache cache, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper) {
            _servico = new EditorRotasConsultaServicoDadosCache(new EditorRotasConsultaServicoDadosBD(servicoBD, servicoComum, repositoryDapper), cache, servicoComum);
        }

        /// <summary>
        /// Disposes only the outer cache layer; anything further down is handled by that layer's
        /// own Dispose.
        /// </summary>
        public void Dispose() => _servico.Dispose();
        
        /// <summary>
        /// Pattern for every query below: the result is returned directly, so only exceptions
        /// raised while the call runs are caught. A deferred sequence that fails later, while the
        /// caller enumerates it, escapes this try/catch.
        /// </summary>
        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp) {
            try {
                return _servico.CarregarFormaSetor(codigoSetor, codigoRota, rotaTemp);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<SetorArea>();
            }
        }

        /// <summary>
        /// Unlike the other list queries, the paged grid result falls back to null rather than an
        /// empty ResultGrid, so callers must null-check before reading it.
        /// </summary>
        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(FilterItens filtro) {
            try {
                return _servico.CarregarSetoresUsuarioFiltrada(filtro);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario) {
            try {
                return _servico.CarregarSetoresUsuario(codigoUsuario);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<GridEditorRotas>();
            }
        }

        /// <summary>
        /// This overload takes a bool and returns PacmansMapa. The overload at CarregarPacmans(int)
        /// returns SetorRotaPacman instead, so dropping the second argument changes the result
        /// type.
        /// </summary>
        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp) {
            try {
                return _servico.CarregarPacmans(codigoRota, temp);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<PacmansMapa>();
            }
        }

        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp) {
            try {
                return _servico.CarregarRota(codigoRota, rotaTemp);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<PontosRota>();
            }
        }

        /// <summary>
        /// Returns null on failure, so a caller reading configuration fields without checking would
        /// throw NullReferenceException.
        /// </summary>
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa) {
            try {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor) {
            try {
                return _servico.CarregarRotasSetor(codigoSetor);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<RotaSetor>();
            }
        }

        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data) {
            try {
                return _servico.CarregarVeiculosSetor(codigoSetor, data);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<VeiculoSetor>();
            }
        }

        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa) {
            try {
                return _servico.CarregarTodosVeiculos(codigoEmpresa);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<VeiculoSetor>();
            }
        }

        /// <summary>
        /// The date range is passed through unchecked; a range with dtInicio after dtFim is left
        /// entirely to the inner service.
        /// </summary>
        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim) {
            try {
                return _servico.CarregarHistorico(codigoVeiculo, dtInicio, dtFim);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<PontosRota>();
            }
        }

        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp) {
            try {
                return _servico.CarregarInformacaoRotaPorCodigoRota(codigoRota, rotaTemp);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario) {
            try {
                return _servico.CarregarSetores(codigoUsuario);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<SetorDescricao>();
            }
        }

        public GridEditorRotas CarregarNovaRota(int codigoRota) {
            try {
                return _servico.CarregarNovaRota(codigoRota);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp) {
            try {
                return _servico.CarregarInconformidades(codigoRota, temp);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<InconformidadesTrechos>();
            }
        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo) {
            try {
                return _servico.CarregarDadosVeiculo(codigoVeiculo);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public SetorRealizado CarregarSetoresRealizados(int codigoSetor) {
            try {
                return _servico.CarregarSetoresRealizados(codigoSetor);
            } catch (Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes no arguments, so which rows come back is decided wholly by the inner service. On
        /// failure it returns an empty list, which looks the same as finding no rows.
        /// </summary>
        public IEnumerable<GridEditorRotas> CarregarSetorRotaPorDataAgendada() {
            try {
                return _servico.CarregarSetorRotaPorDataAgendada();
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<GridEditorRotas>();
            }
        }

        /// <summary>
        /// An empty list here means either that the query found no routes or that it failed; only
        /// the logged error tells the two apart.
        /// </summary>
        public IEnumerable<int> CarregarRotasSemPacmans() {
            try {
                return _servico.CarregarRotasSemPacmans();
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<int>();
            }
        }

        public IEnumerable<SetorRotaPacman> CarregarPacmans(int codigoRota) {
            try {
                return _servico.CarregarPacmans(codigoRota);
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<SetorRotaPacman>();
            }
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes() {
            try {
                return _servico.CarregarRotasTrechosInstrucoes();
            } catch (Exception ex) {
                Logger.Error(ex);
                return new List<RotasTrechosInstrucoes>();
            }
        }

        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota) {
            try {

                return _servico.CarregarSetorRotaHorarioTemp(codigoRota);
            }catch(Exception ex) {
                Logger.Error(ex);

                return new List<SetorRotaHorarioTemp>();
            }
        }

        /// <summary>
        /// Callers that omit rotasTemp pass false. On failure this returns null, not an empty
        /// PeriodoVisitaAgendaDto.
        /// </summary>
        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp = false) {
            try {

                return _servico.CarregarAgendaSetor(codigoSetor, codigoRota, rotasTemp);
            }catch(Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<SetorRotaTrechoTemp> CarregarSetorRotaTrechoTemp(int codigoRota) {
            try {

                return _servico.CarregarSetorRotaTrechoTemp(codigoRota);
            } catch (Exception ex) {
                Logger.Error(ex);

                return new List<SetorRotaTrechoTemp>();
            }
        }

        /// <summary>
        /// Failure falls back to false, so an exception during the check yields "no permission"
        /// rather than an error. The logged entry is the only sign that the false came from a
        /// failure.
        /// </summary>
        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor) {
            try {

                return _servico.CarregarPermissaoUsuarioSetor(codigoUsuario, codigoSetor);
            } catch(Exception ex) {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// A null result here means either that the inner service returned null or that the call
        /// failed.
        /// </summary>
        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp) {
            try {
                return _servico.CarregarItemGridEditorRotas(codigoUsuario, codigoRota, rotasTemp);
            }catch(Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp) {
            try {
                return _servico.CarregarAgendaRota(codigoRota, rotasTemp);
            } catch(Exception ex) {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Selects the sector shape by description within codigoEmpresa instead of by sector code.
        /// Like CarregarFormaSetor, it falls back to an empty list on failure.
        /// </summary>
        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool rotaTemp, int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarFormaSetorPorDescricao(descricaoSetor, codigoRota, rotaTemp, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new List<SetorArea>();
            }
        }
    }
}
