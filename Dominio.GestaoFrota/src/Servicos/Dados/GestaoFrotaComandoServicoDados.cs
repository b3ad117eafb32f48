/*
 * Validates and records the swap of a vehicle onto a line-table journey. The work runs through
 * three layers built as one chain. The outer class catches any exception, logs it and returns
 * null. The events class forwards each call unchanged, and the BD class runs the queries and the
 * insert. Validation fills DataHoraInicio and DataHoraFim on the command and returns that same
 * command in its non-error responses, so it can then be passed to the swap, which keeps the start
 * but clears the end before saving.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.GestaoFrota.Contratos.Dados;
using Dominio.GestaoFrota.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;

namespace Dominio.GestaoFrota.Servicos.Dados
{
    /// <summary>
    /// Command-side entry point. Both public methods go to _servicoEventos and turn any exception
    /// into a logged null, so callers must treat null as a failure separate from an Erro or
    /// Resposta value.
    /// </summary>
    [ActiveClassUnityDados]
    public class GestaoFrotaComandoServicoDados : IGestaoFrotaComandoServicoDados, IGestaoFrotaComandoServicoDadosBDEventos
    {
        #region Objeto global

        private IConsultaEntidadesDominioServico<ContextoOperacao> _BD;
        private IContextoComandoDominio<ContextoOperacao> _contexto;
        private ICache _cache;

        private GestaoFrotaComandoServicoDadosBD _servicoBD;
        private GestaoFrotaComandoServicoDadosEventos _servicoEventos;

        #endregion

        #region Construtores

        public GestaoFrotaComandoServicoDados(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD, ICache cache, IContextoComandoDominio<ContextoOperacao> contexto)
        {
            _BD = servicoBD;
            _cache = cache;
            _contexto = contexto;
            // The events layer wraps the BD layer, so the BD layer is built first. Every call then
            // takes the path events, BD, query service or repository.
            _servicoBD = new GestaoFrotaComandoServicoDadosBD(_BD, contexto);
            _servicoEventos = new GestaoFrotaComandoServicoDadosEventos(_servicoBD);
        }

        #endregion

        #region Métodos Públicos

        public RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando)
        {
            try
            {
                return _servicoEventos.TrocarVeiculoPorLinhaTabela(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion

        #region Destrutores

        /// <summary>
        /// The query service is disposed here and again through both inner services, because
        /// _servicoEventos disposes _servicoBD and _servicoBD disposes the same object it was given
        /// as _BD.
        /// </summary>
        public void Dispose()
        {
            _BD.Dispose();

            _servicoBD.Dispose();
            _servicoEventos.Dispose();
        }

        #endregion

        #region Métodos Públicos

        public RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando)
        {
            try
            {
                return _servicoEventos.ValidaTrocaDeVeiculo(comando);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads through the query service and writes through a repository on the command context.
    /// </summary>
    public class GestaoFrotaComandoServicoDadosBD : IGestaoFrotaComandoServicoDadosBDEventos
    {
        #region Objeto Global

        private IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;
        private IContextoComandoDominio<ContextoOperacao> _contexto;

        #endregion

        #region Construtores
        public GestaoFrotaComandoServicoDadosBD(IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD, IContextoComandoDominio<ContextoOperacao> _contexto)
        {
            this._servicoBD = _servicoBD;
            this._contexto = _contexto;
        }
        #endregion

        #region Métodos Públicos

        public RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando)
        {
            // A new repository is created on each call over the shared command context, and
            // SaveChanges below commits through it.
            var repositorio = new RepositorioComandoDominio<LinhaJornadaTrocaVeiculo, ContextoOperacao>(_contexto);

            var especificacaoLinha = Dominio.GestaoFrota.Especificacao.GestaoFrotaEspecificacao.CarregarLinhaTabelaJornada(comando.CodigoLinhaTabelaJornada);
            var linhaTabelaJornadaTroca = _servicoBD.CarregarPorEspecificacoes<LinhaTabelaJornadaTrocaVeiculo>(especificacaoLinha).FirstOrDefault();

            var veiculo = _servicoBD.CarregarPorCodigo<Veiculo>(comando.CodigoVeiculo);

            // Both the journey row and the vehicle must exist. Otherwise nothing is written and
            // the response carries Erro = true instead of throwing.
            if (linhaTabelaJornadaTroca != null && veiculo != null)
            {
                // The end time is cleared on the command object itself, so any end computed by
                // ValidaTrocaDeVeiculo is discarded and the stored swap has no end. The caller's
                // command sees this change as well.
                comando.DataHoraFim = null;
                // New swap rows start with Apagado and Aplicado both "F" and take their insertion
                // stamp from the local clock.
                var linhaJornadaTrocaVeiculo = new LinhaJornadaTrocaVeiculo()
                {
                    CodigoJornada = comando.CodigoLinhaTabelaJornada,
                    CodigoVeiculo = comando.CodigoVeiculo,
                    Apagado = "F",
                    Aplicado = "F",
                    DataExecucao = comando.DataHoraExecucao,
                    DataHoraInicio = comando.DataHoraInicio,
                    DataHoraFim = comando.DataHoraFim,
                    DataHoraInsercao = DateTime.Now
                };
                repositorio.Adicionar(linhaJornadaTrocaVeiculo);
                repositorio.SaveChanges();
                return new RespostaComandoTrocaVeiculo()
                {
                    Erro = false,
                };
            }
            else
            {
                return new RespostaComandoTrocaVeiculo()
                {
                    Erro = true
                };
            }
        }
        #endregion

        #region Destrutores

        public void Dispose()
        {
            _servicoBD.Dispose();
        }
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Derives the swap's start and end from the journey's clock times and rejects an inverted
        /// range. It then checks the vehicle's planned line-tables: an overlapping one asks for
        /// confirmation, an upcoming one gives a warning, and none gives ValidacaoOk.
        /// </summary>
        public RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando)
        {
            var especificacaoLinha = Dominio.GestaoFrota.Especificacao.GestaoFrotaEspecificacao.CarregarLinhaTabelaJornada(comando.CodigoLinhaTabelaJornada);
            var linhaTabelaJornadaTroca = _servicoBD.CarregarPorEspecificacoes<LinhaTabelaJornadaTrocaVeiculo>(especificacaoLinha).FirstOrDefault();

            // HoraFimJornada is read as "H:M". If the journey row is missing or the value has no
            // ':', these lines throw, and the outer class logs the exception and returns null.
            var horas = Convert.ToInt32(linhaTabelaJornadaTroca.HoraFimJornada.Split(':')[0]);
            var minutos = Convert.ToInt32(linhaTabelaJornadaTroca.HoraFimJornada.Split(':')[1]);

            // The clock time is added to DataHoraExecucao as an offset. With DataHoraExecucao at
            // 00:00 and "14:30", DataHoraFim is 14:30 that day. Hours above 23, such as "25:10",
            // roll over to 01:10 the next day.
            comando.DataHoraFim = comando.DataHoraExecucao.AddHours(Convert.ToInt32(horas));
            comando.DataHoraFim = comando.DataHoraFim.Value.AddMinutes(Convert.ToInt32(minutos));

            horas = Convert.ToInt32(linhaTabelaJornadaTroca.HoraInicioJornada.Split(':')[0]);
            minutos = Convert.ToInt32(linhaTabelaJornadaTroca.HoraInicioJornada.Split(':')[1]);

            comando.DataHoraInicio = comando.DataHoraExecucao.AddHours(Convert.ToInt32(horas));
            comando.DataHoraInicio = comando.DataHoraInicio.AddMinutes(Convert.ToInt32(minutos));

            // With a start of "22:00" and an end of "06:00", the end falls before the start, so
            // the method returns DataInicioMaiorQueDataFim with no Comando attached. Equal start
            // and end times pass.
            if (comando.DataHoraFim < comando.DataHoraInicio)
            {
                return new RespostaValidacaoTrocaVeiculo()
                {
                    Mensagem = App_GlobalResources.GestaoFrota.RespostaDataInicioMaiorDataFim,
                    Resposta = Enumeradores.TipoRespostaTrocaVeiculo.DataInicioMaiorQueDataFim
                };
            }

            // First check: line-tables matched by the within-planned specification for this
            // execution date, computed period and vehicle, loaded with their terminals and line.
            var linhasTabelas = _servicoBD.CarregarPorEspecificacoes<LinhaTabela>(Dominio.GestaoFrota.Especificacao.GestaoFrotaEspecificacao.CarregarLinhasPorDataDentroDoPlanejado(comando.DataHoraExecucao, comando.DataHoraInicio, comando.DataHoraFim, comando.CodigoVeiculo),
                lt => lt.Terminais,
                lt => lt.Linhas
            ).ToList();

            // Only the first match is reported. Its terminals are sorted by Codigo so that the
            // first terminal's ChegadaPrevista and the last terminal's SaidaPrevista bound the
            // period shown in the message.
            if (linhasTabelas != null && linhasTabelas.Count > 0)
            {
                var linhatabela = linhasTabelas.First();
                linhatabela.Terminais = linhatabela.Terminais.OrderBy(t => t.Codigo).ToList();

                return new RespostaValidacaoTrocaVeiculo()
                {
                    Mensagem = string.Format(App_GlobalResources.GestaoFrota.RespostaExisteFcvDurantePeriodoInformado, string.Format("{0}/{1}/{2} - {3}", linhatabela.Linhas.Identificador, linhatabela.IdentificadorTabela, linhatabela.IdentificadorJornada, linhatabela.Linhas.Descricao), linhatabela.Terminais.First().ChegadaPrevista, linhatabela.Terminais.Last().SaidaPrevista),
                    Resposta = Enumeradores.TipoRespostaTrocaVeiculo.NecessidadeDeConfirmacao,
                    Comando = comando
                };
            }

            // This second check runs only when the first found nothing. Results are ordered by
            // DataHoraInicio, so the earliest line-table is reported, with only its first
            // terminal's ChegadaPrevista.
            linhasTabelas = _servicoBD.CarregarPorEspecificacoes<LinhaTabela>(Dominio.GestaoFrota.Especificacao.GestaoFrotaEspecificacao.CarregarLinhasPorDataProximoDoPlanejado(comando.DataHoraExecucao, comando.DataHoraInicio, comando.DataHoraFim, comando.CodigoVeiculo),
                lt => lt.Terminais,
                lt => lt.Linhas
            ).OrderBy(lt => lt.DataHoraInicio).ToList();

            if (linhasTabelas != null && linhasTabelas.Count > 0)
            {
                var linhatabela = linhasTabelas.First();
                linhatabela.Terminais = linhatabela.Terminais.OrderBy(t => t.Codigo).ToList();

                return new RespostaValidacaoTrocaVeiculo()
                {
                    Mensagem = string.Format(App_GlobalResources.GestaoFrota.RespostaExisteFcvProximaPeridodoInformado, string.Format("{0}/{1}/{2} - {3}", linhatabela.Linhas.Identificador, linhatabela.IdentificadorTabela, linhatabela.IdentificadorJornada, linhatabela.Linhas.Descricao), linhatabela.Terminais.First().ChegadaPrevista),
                    Resposta = Enumeradores.TipoRespostaTrocaVeiculo.AvisoDeFcvProxima,
                    Comando = comando
                };
            }

            // No conflicts were found: the response has an empty message and carries the command
            // with its computed start and end.
            return new RespostaValidacaoTrocaVeiculo()
            {
                Mensagem = string.Empty,
                Resposta = Enumeradores.TipoRespostaTrocaVeiculo.ValidacaoOk,
                Comando = comando
            };
        }

        #endregion
    }

    /// <summary>
    /// Pass-through layer between the outer class and the BD class. Both methods and Dispose
    /// forward to the wrapped implementation without change.
    /// </summary>
    public class GestaoFrotaComandoServicoDadosEventos : IGestaoFrotaComandoServicoDadosBDEventos
    {
        #region Objeto Global

        private IGestaoFrotaComandoServicoDadosBDEventos _servicoBD;
        #endregion

        #region Construtores
        public GestaoFrotaComandoServicoDadosEventos(IGestaoFrotaComandoServicoDadosBDEventos servicoBD)
        {
            _servicoBD = servicoBD;
        }
        #endregion

        #region Métodos Públicos

        public RespostaComandoTrocaVeiculo TrocarVeiculoPorLinhaTabela(LinhaTabelaAlterarVeiculoComando comando)
        {
            return _servicoBD.TrocarVeiculoPorLinhaTabela(comando);
        }

        #endregion

        #region Destrutores

        public void Dispose()
        {
            _servicoBD.Dispose();
        }

        #endregion

        #region Métodos Públicos

        public RespostaValidacaoTrocaVeiculo ValidaTrocaDeVeiculo(LinhaTabelaAlterarVeiculoComando comando)
        {
            return _servicoBD.ValidaTrocaDeVeiculo(comando);
        }

        #endregion
    }
}
