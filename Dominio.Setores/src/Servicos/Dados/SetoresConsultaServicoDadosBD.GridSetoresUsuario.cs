/*
 * Builds a user's sector grid for one day and loads the data that fills it.
 * CarregarGridSetoresUsuario merges planned rows with rows for nonexistent sectors by id. It then
 * fills driver names through AtualizaMotoristaSetores, followed by percentages, pacman counts and
 * contest status through AtualizarCumprimentoEContestacaoSetorGrid; both change the same
 * GridSetores list in place. Other helpers batch sector codes into SQL queries, group permission
 * rows into one contest status per sector, and decide from activation history whether a sector
 * shows on a date. Raw SQL runs through _repositoryDapper, and entities load through _servicoBD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.Setores;
using Contexto.Setores.DB;
using Dominio.Setores.Contratos.Dados;
using Contexto.Setores.Entidades;
using Dominio.Setores.ObjetoValor;
using Contexto.Comum.ObjetoValor;
using Dominio.Setores.Especificacao;
using InfraEstrutura.Extensions;
using Contexto.Setores.Tipos;
using Dominio.Setores.ObjetoValor.Tabelas;
using Dominio.Setores.Query;
using Dominio.Setores.ObjetoValor.Eventos;
using Dominio.Setores.Atributos;
using Dominio.Setores.ObjetoValor.Chat;
using Aplicacao.Geral.AcessoExterno.ObjetoValor.Setores;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.Dapper;
using Dominio.Setores.Extensoes.Frota;
using Dominio.Setores.Extensoes;
using Contexto.Setores.Enumeradores;
using InfraEstrutura.Geral.Dominio.Servicos;
using Dominio.Geral.AcessoExterno.ObjetoValor.Setores;
using Contexto.Comum;
using Contexto.Comum.Enumeradores;
using System.Transactions;
using Dominio.Comum.ObjetoValor;

namespace Dominio.Setores.Servicos.Dados
{
    internal partial class SetoresConsultaServicoDadosBD : ISetoresConsultaServicoDados, IDisposable
    {
        #region 1500

        /// <summary>
        /// Returns the agenda rows for the distinct sector codes, running one formatted query per
        /// batch of codes rather than one query for the whole set.
        /// </summary>
        private IEnumerable<SetorDataAgenda> CarregarAgendaEspecificaSetores(IEnumerable<int> setores)
        {
            setores = setores.Distinct();
            List<SetorDataAgenda> lista = new List<SetorDataAgenda>();
            // Batch size: 3200 distinct codes give batches of 1500, 1500 and 200, so three queries
            // run and the loop stops when Skip(4500) finds nothing.
            int take = 1500;
            int save = 0;
            while (setores.Skip(save).Any())
            {
                // The codes are joined with commas and placed into the query text, so each batch
                // becomes a comma list inside the SQL.
                string strSql = string.Format(Dominio.Setores.Query.Query.QueryAgendaSetoresData, string.Join(",", setores.Skip(save).Take(take)));
                lista.AddRange(_repositoryDapper.GetList<SetorDataAgenda>(strSql)?.ToList());
                save += take;
            }
            return lista;
        }
        #endregion

        #region Contestacoes

        /// <summary>
        /// Produces one SetorUsuario per distinct CodigoSetor, with its Contestacao taken from
        /// GetContestacao over all permission rows of that sector.
        /// </summary>
        private IEnumerable<SetorUsuario> CarregarContestacaoSetoresUsuarios(List<SetorPermissaoUsuario> setores, int codigoUsuario)
        {
            #region Obter tipo de contestacao
            // Reads the contest type configured for the user's company by joining the user to the
            // company settings.
            string queryParam = $@"SELECT EC.TIPO_CONTESTACAO_SETOR FROM EMPRESAS_CONFIGURACOES EC JOIN USUARIOS U ON EC.CODIGO_EMPRESA = U.CODIGOEMPRESA AND U.CODIGO = {codigoUsuario}";
            var tipoContestacao = _repositoryDapper.GetOne<int?>(queryParam);
            // A null result, meaning no row or no value, counts as not by points, the same as any
            // other type.
            bool contestacaoPontos = tipoContestacao != null && tipoContestacao == (int)TipoContestacaoSetor.Ponto; // por pontos o valor é 1
            #endregion


            List<SetorUsuario> lista = new List<SetorUsuario>();
            // Groups the permission rows by sector so each sector is evaluated once with all of
            // its rows.
            var porset = setores.GroupBy(x => x.CodigoSetor).Select(x => new { Setor = x.Key, itens = x.ToList() })
                .ToList();
            porset.ForEach(x =>
            {
                var contestacao = GetContestacao(x.itens, contestacaoPontos);
                SetorUsuario destino = new SetorUsuario()
                {
                    CodigoSetor = x.Setor,
                    Contestacao = contestacao
                };
                lista.Add(destino);

            });

            return lista;
        }
        #endregion
        /// <summary>
        /// Returns an empty list instead of throwing when any step fails; the error is only logged.
        /// </summary>
        public IEnumerable<GridSetores> CarregarGridSetoresUsuario(int codigoUsuario, DateTime data)
        {
            try
            {
                // Planned rows come before the nonexistent-sector rows in the Concat, and GroupBy
                // keeps that order, so when both share an id the planned row supplies every field.
                var resultado = CarregarSetoresPlanejadosGrid(data, codigoUsuario).Concat(CarregarSetoresInexistentesGrid(data))
                    .GroupBy(x => x.id)
                    .Select(x => new GridSetores
                        {
                            CodigoAgenda = x.FirstOrDefault().CodigoAgenda,
                            CodigoSetorOperacao = x.FirstOrDefault().CodigoSetorOperacao,
                            CodigoSetor = x.FirstOrDefault().CodigoSetor,
                            CodigoVeiculo = x.FirstOrDefault().CodigoVeiculo,
                            CodigoTipoVeiculo = x.FirstOrDefault().CodigoTipoVeiculo,
                            CodigoAtividade = x.FirstOrDefault().CodigoAtividade,
                            CodigoOperacao = x.FirstOrDefault().CodigoOperacao,
                            Agenda = x.FirstOrDefault().Agenda ?? string.Empty,
                            Atividade = x.FirstOrDefault().Atividade,
                            AtividadeCor = x.FirstOrDefault().AtividadeCor,
                            NivelStatus = x.FirstOrDefault().NivelStatus,
                            Controle = x.FirstOrDefault().Controle,
                            DataExecucao = x.FirstOrDefault().DataExecucao,
                            DataInicioAtividade = x.FirstOrDefault().DataInicioAtividade,
                            MacroSetor = x.FirstOrDefault().MacroSetor,
                            Operacao = x.FirstOrDefault().Operacao,
                            Placa = x.FirstOrDefault().Placa,
                            Setor = x.FirstOrDefault().Setor,
                            Veiculo = x.FirstOrDefault().Veiculo,
                            Situacao = x.FirstOrDefault().Situacao,
                            Logradouro = x.FirstOrDefault().Logradouro,
                            Turno = x.FirstOrDefault().Turno ?? string.Empty,
                            UltimoPeriodico = x.FirstOrDefault().UltimoPeriodico,
                            Velocidade = x.FirstOrDefault().Velocidade,
                            Latitude = x.FirstOrDefault().Latitude,
                            Longitude = x.FirstOrDefault().Longitude,
                            Ignicao = x.FirstOrDefault().Ignicao,
                            Conectado = x.FirstOrDefault().Conectado,
                            StatusAbertura = x.FirstOrDefault().StatusAbertura,
                            CodigoEmpresa = x.FirstOrDefault().CodigoEmpresa,
                            CodigoGrupoSetor = x.FirstOrDefault().CodigoGrupoSetor,
                        }).ToList();

                // Driver names are filled first; the next step only adds percentages, pacmans and
                // contest status to the same objects.
                AtualizaMotoristaSetores(resultado);

                AtualizarCumprimentoEContestacaoSetorGrid(resultado, data, codigoUsuario);

                return resultado;
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return new List<GridSetores>();
            }
        }

        /// <summary>
        /// Sets Motorista as a comma-joined list of driver names for each row with a positive
        /// vehicle code; other rows keep their current value.
        /// </summary>
        private void AtualizaMotoristaSetores(List<GridSetores> resultado)
        {
            var carregados = resultado.Where(a => a.CodigoVeiculo.HasValue).ToList();
            // Events are loaded once for all rows with a vehicle, using the vehicle, the Controle
            // session and the activity start.
            var motoristasSetores = CarregarMotoristasSetores(carregados.Select(x => new SetorEvento { CodigoVeiculo = x.CodigoVeiculo.GetValueOrDefault(), Controle = x.Controle, DataInicioAtividade = x.DataInicioAtividade }).ToList());
            if (resultado.Any())
            {
                carregados.ForEach(r =>
                {
                    if (r.CodigoVeiculo > 0)
                    {
                        // Drivers are loaded again for every row, by the row's company.
                        var motoristas = _servicoComum.CarregarMotoristas(r.CodigoEmpresa);
                        // An event belongs to this row when its vehicle matches and its Sessao
                        // equals the row's Controle; its ChaveEstrangeiraRepositorio is matched
                        // against driver Matricula below.
                        var motoristasEncontrados = motoristasSetores.Where(x => x != null && x.CodigoVeiculo == r.CodigoVeiculo.GetValueOrDefault() && x.Sessao == r.Controle).Select(x => x.ChaveEstrangeiraRepositorio);
                        // A driver with no operation matches any row; otherwise its operation must
                        // equal the row's.
                        var motoristasEncontradosOperacao = motoristas.Where(x => motoristasEncontrados.Contains(x.Matricula) && (!x.CodigoOperacao.HasValue || r.CodigoOperacao == x.CodigoOperacao));
                        r.Motorista = motoristasEncontradosOperacao != null && motoristasEncontradosOperacao.Any() ? string.Join(",", motoristasEncontradosOperacao.Select(x => x.Nome)) : string.Empty;
                    }
                });
            }
        }


        /// <summary>
        /// Returns true when there is no history at all. Example: newest entry activated on day 5
        /// and removed on day 12 is shown for days 5 to 12 and hidden on day 13 or before day 5.
        /// </summary>
        private bool VerificarSeSetorPodeSerExibido(IEnumerable<SetorGrupoSetorHistorico> historicoSetores, DateTime data)
        {
            // Only the newest history entry decides.
            var historicoOrdenado = historicoSetores.OrderByDescending(x => x.DataAtivacao).AsEnumerable();

            foreach (var item in historicoOrdenado)
            {
                if (item.DataAtivacao.Date > data.Date) return false;
                // The character F on the newest entry hides the sector whatever its dates.
                if (item.ExibeSetores == 'F') return false;
                if (!item.DataRemocao.HasValue) return true;
                return item.DataRemocao.Value.Date >= data.Date;
            }
            return true;
        }

        /// <summary>
        /// Fills each row's percentages, pacman totals and contest status for the requested day;
        /// anything not found stays at zero.
        /// </summary>
        private void AtualizarCumprimentoEContestacaoSetorGrid(List<GridSetores> lista, DateTime data, int codigoUsuario)
        {
            var dataAtual = data.Date;
            // The end of the window is one minute before the next midnight, so it equals 23:59
            // of the requested day.
            var dataFinal = dataAtual.AddDays(1).AddMinutes(-1);

            // All lookups load before the parallel loop, which only reads them and writes to each
            // row's own object.
            var porcentagens = CarregarPorcentagemSetores(data);
            // Pacmans are requested only for rows that have a sector code, passed as a comma list.
            var pacmans = CarregarPacmansSetores(string.Join(",", lista.Where(x => x.CodigoSetor.HasValue).Select(x => x.CodigoSetor.Value)), data);
            var usuario = _servicoBD.CarregarPorCodigo<Contexto.Setores.Entidades.Usuario>(codigoUsuario);

            var contestacoes = _servicoBD.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarContestacaoPorData(dataAtual,
                                dataFinal)).ToList();

            lista.AsParallel().ForAll(setor =>
            {
                setor.Porcentagem = porcentagens?.FirstOrDefault(x => x.Setor.Codigo == setor.CodigoSetor)?.Porcentagem ?? default(double);
                setor.PorcentagemForaOrdem = porcentagens?.FirstOrDefault(x => x.Setor.Codigo == setor.CodigoSetor)?.PorcentagemForaOrdem ?? default(double);
                setor.TotalPacman = pacmans?.FirstOrDefault(x => x.CodigoSetor == setor.CodigoSetor)?.TotalPacmans ?? default(int);
                setor.PacmanQueimados = pacmans?.FirstOrDefault(x => x.CodigoSetor == setor.CodigoSetor)?.PacmansQueimados ?? default(int);

                var contestacaoSetor = contestacoes.Where(c => c.CodigoSetor == setor.CodigoSetor).ToList();
                // A sector with no contest in the day's window gets NaoEhSetor; otherwise
                // GetContestacao decides from those contests and the user's company.
                setor.Contestacao = (contestacaoSetor.Count == 0) ? StatusContestacao.NaoEhSetor : GetContestacao(contestacaoSetor, usuario.CodigoEmpresa);
            });
        }
    }
}
