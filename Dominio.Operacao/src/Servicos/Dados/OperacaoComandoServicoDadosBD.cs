using System;
using System.Collections.Generic;
using System.Data;
using AutoMapper;
using Dapper;
using Dominio.Geral.Especificacoes;
using Dominio.Operacao.Contratos.Dados;
using Dominio.Operacao.Especificacao;
using Dominio.Operacao.Especificacao.Comandos;
using Dominio.Operacao.Especificacao.Verificacoes;
using Dominio.Operacao.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.CQRS;
using InfraEstrutura.Geral.Dominio.Contexto;
using System.Linq;
using System.Linq.Expressions;
using Dominio.Operacao.Query;
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using FirebirdSql.Data.FirebirdClient;

namespace Dominio.Operacao.Servicos.Dados
{
    /// <summary>
    /// Every repository created by these methods wraps _contexto, so all entity reads and writes go
    /// through that one context; Dispose releases it.
    /// </summary>
    public sealed class OperacaoComandoServicoDadosBD : IOperacaoComandoServicoDados
    {
        private readonly IContextoComandoDominio<ContextoOperacao> _contexto;
        private readonly IRepositoryDapper _repositoryDapper;
        /// <summary>
        /// Rule that decides whether handling an alarm must recount FCV trips; built once in the
        /// constructor and cleared in Dispose.
        /// </summary>
        private IEspecificacao<VeiculoAlarme> regraRecalculoViagens = null;
        public OperacaoComandoServicoDadosBD(IContextoComandoDominio<ContextoOperacao> contexto, IRepositoryDapper repositoryDapper)
        {
            _contexto = contexto;
            _repositoryDapper = repositoryDapper;

            // These maps are registered on AutoMapper's static Mapper, so they are shared with
            // every other caller of Mapper.Map in the process; several methods below register the
            // same type pairs again with members ignored.
            Mapper.CreateMap<TratarAlarmeComando, VeiculoAlarme>();
            Mapper.CreateMap<TratarAlarmesComboioComando, VeiculoAlarme>();
            Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>();
            Mapper.CreateMap<CorrecaoTerminalComando, CorrecaoLinhaTerminal>();
            Mapper.CreateMap<CorrecaoLinhaTerminal, LinhaTerminal>();
            Mapper.CreateMap<LinhaTerminal, CorrecaoLinhaTerminal>();
            Mapper.CreateMap<TerminalQuebraPlanejamentoComando, LinhaTerminal>();
            Mapper.CreateMap<FiltroUsuarioComando, FiltroUsuario>();
            regraRecalculoViagens = OperacaoDetalhesEspecificacao.AlarmeRecalculoViagens();
        }

        /// <summary>
        /// Loads the alarm by code with its event and user type, records the old status, runs the
        /// trip recount, applies the command and saves, returning the updated entity.
        /// </summary>
        public VeiculoAlarme TratarAlarme(TratarAlarmeComando comando)
        {
            var ctxAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var alarme = ctxAlarme.CarregarPorEspecificacoes(new EspecificacaoDireta<VeiculoAlarme>(s => s.Codigo == comando.Codigo), x => x.AlarmesEventos.TipoUsuario).FirstOrDefault();
            // Copied before the command is mapped so the returned alarm still carries the status
            // it had in the database.
            alarme.StatusAntigo = alarme.Status;
            // Runs before Mapper.Map, so the recalculation rule is tested against the stored
            // alarm, not the values in the command.
            VerificarAtualizaçãoFcv(alarme);

            Mapper.Map<TratarAlarmeComando, VeiculoAlarme>(comando, alarme);
            // A justification code of 0 is stored as null; the same conversion is repeated
            // wherever an alarm is saved in this class.
            alarme.CodigoJustificativaTabVertical = (alarme.CodigoJustificativaTabVertical == 0) ? null : alarme.CodigoJustificativaTabVertical;
            alarme.CodigoJustificativaInvalidacao = (alarme.CodigoJustificativaInvalidacao == 0) ? null : alarme.CodigoJustificativaInvalidacao;
            ctxAlarme.Atualizar(alarme);
            ctxAlarme.SaveChanges();

            return alarme;
        }

        /// <summary>
        /// Recounts planned and realized trips of the FCV the alarm belongs to and saves them on
        /// its LinhaTabela; does nothing unless the alarm satisfies regraRecalculoViagens and has a
        /// line code.
        /// </summary>
        private void VerificarAtualizaçãoFcv(VeiculoAlarme alarme)
        {
            if (regraRecalculoViagens.Satisfazer(alarme) && alarme.CodigoLinha.HasValue)
            {
                ViagensFCV viagens = null;
                var ctxLinhaTabela = new RepositorioComandoDominio<LinhaTabela, ContextoOperacao>(_contexto);
                var ctxLinhaTerminal = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);

                var linha = ctxLinhaTabela.CarregarPorCodigo(alarme.CodigoLinha.Value);
                // The terminals are selected through the FCV code of the loaded line, then handed
                // with the line's current trip data to CalculoViagens, which returns the new
                // counts or null.
                var especificacaoLinhaTerminal = OperacaoDetalhesEspecificacao.CarregarTerminaisPorCodigoFcv(linha.Codigo);
                var listaTerminal = ctxLinhaTerminal.CarregarPorEspecificacoes(especificacaoLinhaTerminal);
                // When no terminals or no result come back, viagens stays null and the line is
                // neither changed nor saved.
                if (listaTerminal != null)
                    viagens = Especificacao.Calculos.CalculoViagens.AtualizarViagensPrevRealizadas(listaTerminal.ToList(), linha.Viagens);

                if (viagens != null)
                {
                    linha.ViagensPrevistas = viagens.ViagensPrevistas;
                    linha.ViagensRealizadas = viagens.ViagensRealizadas;

                    // Atualizado becomes "T" unless the FCV is both cancelled and finished; an
                    // Ativacao value forces the flag anyway. Example: cancelled with an end time
                    // and no Ativacao leaves the flag untouched, while the same line with Ativacao
                    // set is flagged.
                    if (!(linha.Cancelado.ToBool() && !linha.DataHoraFimRealizado.IsNull()) || !linha.Ativacao.IsNull())
                    {
                        linha.Atualizado = "T";
                    }

                    ctxLinhaTabela.Atualizar(linha);
                    ctxLinhaTabela.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Applies the operator's realized arrival and departure times to a run of terminals of one
        /// FCV, then recomputes odometer, fuel, partial fuel and average speed for each edited
        /// terminal and for the terminal that follows it. Each terminal is saved as it is
        /// processed; the driver rows are saved once at the end, and the method always returns true
        /// when it completes.
        /// </summary>
        public bool AlterarTerminaisQuebraPlanejamento(List<TerminalQuebraPlanejamentoComando> comandos)
        {
            var linha = new LinhaTerminal();
            var linhaAnterior = new LinhaTerminal();
            var repositorio = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);
            var repositorioTabela = new RepositorioComandoDominio<LinhaTabelaVeiculo, ContextoOperacao>(_contexto);
            var repositorioHistorico = new RepositorioComandoDominio<RastreamentoHistorico, ContextoOperacao>(_contexto);
            var repositorioMotorista = new RepositorioComandoDominio<LinhasTabelasMinMotorista, ContextoOperacao>(_contexto);

            IEnumerable<RastreamentoHistorico> historicos = null;

            // Ordering by code gives the processing order used below; the first element also
            // supplies the FCV used to find the vehicle.
            var comandosOrdenados = comandos.OrderBy(r => r.Codigo).ToArray();

            // First pass: each command's realized times are shifted by a day when that brings them
            // closer to the terminal's planned times, writing the result back into the command
            // objects.
            comandosOrdenados.ToList().ForEach(x =>
            {
                var terminal = repositorio.CarregarPorCodigo(x.Codigo);

                x.HoraRealizadaChegada = GetDataHora(x.HoraRealizadaChegada, terminal.ChegadaPrevista);
                x.HoraRealizadaSaida = GetDataHora(x.HoraRealizadaSaida, terminal.SaidaPrevista);
            });

            // The history window starts 30 minutes before the earliest realized arrival and ends
            // at the latest realized departure; LINQ Min and Max skip null times and give null
            // only when every time is null.
            var min = comandosOrdenados.Min(x => x.HoraRealizadaChegada)?.AddMinutes(-30);
            var max = comandosOrdenados.Max(x => x.HoraRealizadaSaida);

            // The vehicle is taken from the FCV's vehicle assignment with the latest
            // DataHoraInicio; null when the FCV has none.
            var codigoVeiculo = repositorioTabela.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarVeiculoFcv(comandosOrdenados[0].CodigoLinhasTabelas)).AsQueryable().OrderByDescending(x => x.DataHoraInicio).FirstOrDefault()?.CodigoVeiculo;

            // When the window or the vehicle is missing, historicos stays null and
            // AtualizarHistorico queries history per terminal instead of filtering this preloaded
            // list.
            if (codigoVeiculo.HasValue && min != null && max != null)
                historicos = repositorioHistorico.CarregarPorEspecificacoes(OperacaoDetalhesEspecificacao.CarregarHistoricoPorData(codigoVeiculo.Value, min, max)).ToList();

            // The loop walks from the first terminal to the last. The terminal next in planned
            // arrival time, held in linha, gets its fuel recomputed against the terminal being
            // edited.
            for (int i = 0; i < comandosOrdenados.Count(); i++)
            {
                var comando = comandosOrdenados[i];
                // The terminal under edit is loaded fresh each iteration; linha is the terminal of
                // the same FCV with the earliest planned arrival after it, or null when there is
                // none.
                var linhaAnteriorAtualizar = repositorio.CarregarPorCodigo(comando.Codigo);
                linha = repositorio.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarTerminalProximoPorFCVeData(comando.CodigoLinhasTabelas, linhaAnteriorAtualizar.ChegadaPrevista)).AsQueryable().OrderBy(x => x.ChegadaPrevista).FirstOrDefault();
                // The command is mapped onto the entity, then the realized times are set
                // explicitly to the day-adjusted values from the first pass.
                Mapper.Map(comando, linhaAnteriorAtualizar);
                linhaAnteriorAtualizar.ChegadaRealizada = comando.HoraRealizadaChegada;
                linhaAnteriorAtualizar.SaidaRealizada = comando.HoraRealizadaSaida;

                // Only the first terminal looks up its predecessor in the database; later
                // iterations reuse the terminal saved in the previous iteration (assigned below),
                // so the chain follows code order.
                if (i == 0)
                    linhaAnterior = repositorio.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarTerminalAnteriorPorFCVeData(comando.CodigoLinhasTabelas, linhaAnteriorAtualizar.ChegadaPrevista)).AsQueryable().OrderByDescending(x => x.ChegadaPrevista).FirstOrDefault();
                // An empty LinhaTerminal stands in when the first terminal has no predecessor; its
                // null consumption makes AtualizarHistorico set Consumo to 0.
                if (linhaAnterior == null)
                    linhaAnterior = new LinhaTerminal();

                // Order matters: history must fill ConsumoAbsoluto before the next terminal's fuel
                // is derived from it, and speed uses the predecessor's SaidaRealizada as already
                // set.
                linhaAnteriorAtualizar = AtualizarHistorico(linhaAnteriorAtualizar, linhaAnterior, codigoVeiculo, historicos, repositorioHistorico);
                linhaAnteriorAtualizar = CalcularVelocidadeMedia(linhaAnterior, linhaAnteriorAtualizar);
                linhaAnteriorAtualizar.RelatorioKmPlanejada = comando.RelatorioKmPlanejada;

                // The next terminal's fuel is derived only when its IdentificadorTerminal matches
                // the edited terminal's IdentificadorProximoTerminal.
                if (linhaAnteriorAtualizar.IdentificadorProximoTerminal != null && linha != null && linha.IdentificadorTerminal.Equals(linhaAnteriorAtualizar.IdentificadorProximoTerminal))
                {
                    // Consumption is the rise in absolute fuel from the edited terminal to the
                    // next one, or 0 when it does not rise or the edited terminal has none.
                    // Example: 1000 here and 1035 next gives 35, which also becomes this
                    // terminal's ConsumoParcial; 1035 here and 1000 next gives 0.
                    linha.Consumo = ((linha.ConsumoAbsoluto.GetValueOrDefault() > linhaAnteriorAtualizar.ConsumoAbsoluto.GetValueOrDefault()) && linhaAnteriorAtualizar.ConsumoAbsoluto.GetValueOrDefault() != 0) ? (linha.ConsumoAbsoluto - linhaAnteriorAtualizar.ConsumoAbsoluto) : 0;
                    if (linha.Consumo > 0) linhaAnteriorAtualizar.ConsumoParcial = linha.Consumo;
                }

                // One row carrying only the FCV code is queued per command; they are all saved by
                // the final repositorioMotorista.SaveChanges.
                var linhaTabelaVeiculo = new LinhasTabelasMinMotorista()
                {
                    CodigoLinhaTabela = linhaAnteriorAtualizar.CodigoLinhasTabelas,
                };
                repositorioMotorista.Adicionar(linhaTabelaVeiculo);
                // The edited terminal becomes the predecessor for the next command and for the
                // speed step after the loop.
                linhaAnterior = linhaAnteriorAtualizar;

                // Runs only when the identifier check above did not assign Consumo, since that
                // path always leaves a non-null value; it refills the next terminal's history
                // against the edited one.
                if (linha != null && linha.ConsumoAbsoluto != null && linha.Consumo == null && linha.ChegadaRealizada != null)
                    linha = AtualizarHistorico(linha, linhaAnteriorAtualizar, codigoVeiculo, historicos, repositorioHistorico);

                // Only the three fuel fields are copied onto a freshly loaded entity, so other
                // changes made to linha in memory are not written.
                if (linha != null)
                {
                    var linhaAtualizar = repositorio.CarregarPorCodigo(linha.Codigo);
                    linhaAtualizar.Consumo = linha.Consumo;
                    linhaAtualizar.ConsumoAbsoluto = linha.ConsumoAbsoluto;
                    linhaAtualizar.ConsumoParcial = linha.ConsumoParcial;

                    repositorio.Atualizar(linhaAtualizar);
                    repositorio.SaveChanges();
                }

                repositorio.Atualizar(linhaAnteriorAtualizar);
                repositorio.SaveChanges();
            }

            // After the loop, the average speed of the last next terminal found is recomputed
            // against the last terminal processed, which is the highest code.
            if (linha != null)
            {
                // The speed is computed on linha but stored through a freshly loaded entity,
                // copying only VelocidadeMedia.
                var linhaTerminal = repositorio.CarregarPorCodigo(linha.Codigo);
                linha = CalcularVelocidadeMedia(linhaAnterior, linha);
                linhaTerminal.VelocidadeMedia = linha.VelocidadeMedia;

                repositorio.Atualizar(linhaTerminal);
                repositorio.SaveChanges();
            }
            // Saved after all terminals so the queued driver rows are written in one call.
            repositorioMotorista.SaveChanges();

            return true;
        }

        /// <summary>
        /// Returns the realized time moved by -1, 0 or +1 day, whichever lands closest to the
        /// planned time; null stays null. Example: planned 23:50, realized 00:10 on the same date
        /// gives differences of 85200, 171600 and -1200 seconds, so the +1 day value is chosen.
        /// </summary>
        private DateTime? GetDataHora(DateTime? realizada, DateTime prevista)
        {
            DateTime? retorno = realizada;

            if (realizada != null)
            {
                // Each difference is planned minus a candidate, in seconds; a candidate on the
                // wrong day is about 86400 seconds away.
                var dif1 = (prevista - (DateTime)realizada).TotalSeconds;
                var dif2 = (prevista - ((DateTime)realizada).AddDays(-1)).TotalSeconds;
                var dif3 = (prevista - ((DateTime)realizada).AddDays(1)).TotalSeconds;
                double[] numbers = { dif1, dif3, dif2 };
                // Keeps the value nearest zero; on an exact tie the later element wins, so with
                // realized exactly 12 hours before planned the +1 day candidate is picked over the
                // unchanged one.
                var closest = numbers.Aggregate((x, y) => Math.Abs(x - 0) < Math.Abs(y - 0) ? x : y);

                // The three differences are 86400 seconds apart, so the chosen value matches
                // exactly one branch.
                if (closest == dif1)
                    retorno = ((DateTime)realizada);
                else if (closest == dif2)
                    retorno = ((DateTime)realizada).AddDays(-1);
                else if (closest == dif3)
                    retorno = ((DateTime)realizada).AddDays(1);
            }

            return retorno;
        }

        /// <summary>
        /// Fills a terminal's vehicle codes, odometers and fuel from the last tracking record at or
        /// before its realized arrival and departure, and returns the same object. Uses the
        /// preloaded historicos when given, otherwise queries the repository per time.
        /// </summary>
        private LinhaTerminal AtualizarHistorico(LinhaTerminal terminal, LinhaTerminal terminalAnterior, int? codigoVeiculo, IEnumerable<RastreamentoHistorico> historicos, RepositorioComandoDominio<RastreamentoHistorico, ContextoOperacao> repositorioHistorico)
        {
            // Without a vehicle from the FCV, the predecessor's arrival vehicle, then its
            // departure vehicle, is used; with neither the terminal is returned unchanged.
            if (!codigoVeiculo.HasValue)
                codigoVeiculo = terminalAnterior?.CodigoVeiculoChegada ?? terminalAnterior?.CodigoVeiculoSaida;

            if (codigoVeiculo.HasValue)
            {
                // A vehicle code is recorded only for the events that actually have a realized
                // time.
                terminal.CodigoVeiculoChegada = (terminal.ChegadaRealizada != null) ? codigoVeiculo : null;
                terminal.CodigoVeiculoSaida = (terminal.SaidaRealizada != null) ? codigoVeiculo : null;

                if (terminal.ChegadaRealizada != null)
                {
                    RastreamentoHistorico historico, historicoSaida;

                    // Null historicos means the caller could not preload a window, so each lookup
                    // queries the last record for the vehicle up to that time.
                    if (historicos == null)
                    {
                        historico = repositorioHistorico.CarregarPorEspecificacoes(OperacaoDetalhesEspecificacao.CarregarUltimoHistoricoVeiculoData((int)codigoVeiculo, (DateTime)terminal.ChegadaRealizada)).AsQueryable().OrderByDescending(x => x.DataHora).FirstOrDefault();
                        historicoSaida = (terminal.SaidaRealizada != null) ? repositorioHistorico.CarregarPorEspecificacoes(OperacaoDetalhesEspecificacao.CarregarUltimoHistoricoVeiculoData((int)codigoVeiculo, (DateTime)terminal.SaidaRealizada)).AsQueryable().OrderByDescending(x => x.DataHora).FirstOrDefault() : null;
                    }
                    else
                    {
                        historico = historicos.Where(x => x.DataHora <= terminal.ChegadaRealizada).OrderByDescending(x => x.DataHora).FirstOrDefault();
                        // With a null SaidaRealizada the lifted comparison is false for every
                        // record, so historicoSaida comes out null.
                        historicoSaida = historicos.Where(x => x.DataHora <= terminal.SaidaRealizada).OrderByDescending(x => x.DataHora).FirstOrDefault();
                    }

                    if (historico != null)
                    {
                        terminal.Hodometro1 = historico.Hodometro;
                        terminal.Hodometro2 = historico.HodometroSobra;
                        if (historicoSaida != null)
                        {
                            terminal.Hodometro_Saida = historicoSaida.Hodometro;
                            terminal.Hodometro_Sobra_Saida = historicoSaida.HodometroSobra;
                        }
                        terminal.ConsumoAbsoluto = historico.ConsumoAbsoluto.GetValueOrDefault();
                        // Consumption is this record's absolute fuel minus the predecessor's, and
                        // 0 when the predecessor has none. Example: predecessor 1500 and record
                        // 1520 give 20.
                        terminal.Consumo = (terminalAnterior.ConsumoAbsoluto.GetValueOrDefault() == 0) ? 0 : (historico.ConsumoAbsoluto.GetValueOrDefault() - terminalAnterior.ConsumoAbsoluto.GetValueOrDefault());
                    }
                }
            }

            return terminal;
        }

        /// <summary>
        /// Sets linhaTerminal.VelocidadeMedia from its Distancia and the time between the
        /// predecessor's realized departure and this terminal's realized arrival, returning
        /// linhaTerminal.
        /// </summary>
        private LinhaTerminal CalcularVelocidadeMedia(LinhaTerminal linhaTerminalAnterior, LinhaTerminal linhaTerminal)
        {
            // When either side is null nothing is computed and the non-null one (or null) is
            // returned as it is.
            if (linhaTerminal == null || linhaTerminalAnterior == null)
                return linhaTerminal ?? linhaTerminalAnterior;

            // Speed is Distancia divided by elapsed seconds times 3.6, and 0 when a value is
            // missing, either arrival is a planning break or suppressed, or the elapsed time is
            // not positive. Example: 1200 over 120 seconds gives 10 times 3.6, so 36.
            var velocidade = (linhaTerminal.Distancia != null && !linhaTerminal.ChegadaQuebraPlanejamento.Equals("T")
                                    && !linhaTerminal.ChegadaSuprimida.Equals("T") && linhaTerminal.ChegadaRealizada != null
                                    && linhaTerminalAnterior.SaidaRealizada != null && !linhaTerminalAnterior.ChegadaQuebraPlanejamento.Equals("T")
                                    && !linhaTerminalAnterior.ChegadaSuprimida.Equals("T")
                                    && ((DateTime)linhaTerminal.ChegadaRealizada - (DateTime)linhaTerminalAnterior.SaidaRealizada).TotalSeconds > 0) ? ((float?)(((double?)linhaTerminal.Distancia / ((DateTime)linhaTerminal.ChegadaRealizada - (DateTime)linhaTerminalAnterior.SaidaRealizada).TotalSeconds) * 3.6)) : 0;

            if (velocidade < 0)
                velocidade = 0;

            linhaTerminal.VelocidadeMedia = velocidade;

            return linhaTerminal;
        }

        /// <summary>
        /// Sets exactly one early or late flag on the terminal: the first non-blank of
        /// ChegadaAdiantada, ChegadaAtrasada, SaidaAdiantada, SaidaAtrasada in that order. With all
        /// four blank the terminal is still saved unchanged.
        /// </summary>
        public bool AlterarTerminaisAdiantadoAtrasado(TerminalAdiantadoOuAtrasadoComando comando)
        {
            var repositorio = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);
            var linha = repositorio.CarregarPorCodigo(comando.CodigoTerminal);

            if (!String.IsNullOrWhiteSpace(comando.ChegadaAdiantada))
            {
                linha.ChegadaAdiantada = comando.ChegadaAdiantada;
            }
            else if (!String.IsNullOrWhiteSpace(comando.ChegadaAtrasada))
            {
                linha.ChegadaAtrasada = comando.ChegadaAtrasada;
            }
            else if (!String.IsNullOrWhiteSpace(comando.SaidaAdiantada))
            {
                linha.SaidaAdiantada = comando.SaidaAdiantada;
            }
            else if (!String.IsNullOrWhiteSpace(comando.SaidaAtrasada))
            {
                linha.SaidaAtrasada = comando.SaidaAtrasada;
            }

            repositorio.Atualizar(linha);
            repositorio.SaveChanges();
            return true;
        }

        /// <summary>
        /// Stores the command's IncluirBI flag in Valido through ToStringBD and returns it read
        /// back with ToBool.
        /// </summary>
        public bool IncluirBI(IncluirBIComando incluir)
        {
            var repositorio = new RepositorioComandoDominio<LinhaTabela, ContextoOperacao>(_contexto);
            var fcv = repositorio.CarregarPorCodigo(incluir.CodigoFcv);
            fcv.Valido = incluir.IncluirBI.ToStringBD();
            repositorio.Atualizar(fcv);
            repositorio.SaveChanges();
            return fcv.Valido.ToBool();
        }

        /// <summary>
        /// Handles a convoy alarm: loads it with its dynamic info rows, applies the command,
        /// creates one child alarm per vehicle in the command and saves the parent.
        /// </summary>
        public VeiculoAlarme TratarAlarmeComboio(TratarAlarmesComboioComando comando)
        {
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var espEventoBus = OperacaoDetalhesEspecificacao.CarregarAlarmePorCodigo(comando.Codigo);

            // The dynamic info rows are included because GerarAlarmesFilhosComboio reads them to
            // fill children for other vehicles.
            var alarme = ctxVeiculoAlarme.CarregarPorEspecificacoes(espEventoBus, v => v.VeiculosAlarmesInfDin).FirstOrDefault();
            alarme.StatusAntigo = alarme.Status;

            Mapper.Map<TratarAlarmesComboioComando, VeiculoAlarme>(comando, alarme);
            // Children are created from the parent after mapping, so they copy the command's
            // values; the child builder does its own zero-to-null conversion.
            GerarAlarmesFilhosComboio(comando, alarme);
            alarme.CodigoJustificativaTabVertical = (alarme.CodigoJustificativaTabVertical == 0) ? null : alarme.CodigoJustificativaTabVertical;
            alarme.CodigoJustificativaInvalidacao = (alarme.CodigoJustificativaInvalidacao == 0) ? null : alarme.CodigoJustificativaInvalidacao;
            ctxVeiculoAlarme.Atualizar(alarme);
            ctxVeiculoAlarme.SaveChanges();
            return alarme;
        }

        /// <summary>
        /// Edits an alarm by cloning it in the database, marking the original with the command's
        /// reversal and processed values, and applying the command to the clone. The dynamic info
        /// rows of the original are copied to the clone, and both alarms are returned.
        /// </summary>
        public VeiculosAlarmesEditadosDE EditarAlarme(EditarAlarmeComando comando)
        {
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var ctxVeiculoAlarmeInf = new RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoOperacao>(_contexto);
            var alarmeOrigemPreEditado = ctxVeiculoAlarme.CarregarPorCodigo(comando.Codigo);
            var especificacaoInformacoesDinamicasAlarme = OperacaoDetalhesEspecificacao.CarregarVeiculosAlarmesInfDinPorCodigoAlarme(comando.Codigo);
            // Read before the clone exists, so only the original's info rows are copied below.
            var informacoesDinamicasAlarme = ctxVeiculoAlarmeInf.CarregarPorEspecificacoes(especificacaoInformacoesDinamicasAlarme);

            // PROC_CLONAR_ALARME receives the original's code as CODIGO_ALARME and returns the
            // code of the new row, which is then loaded as the alarm to edit.
            var fbParameter = new FbParameter("CODIGO_ALARME", alarmeOrigemPreEditado.Codigo);
            int codigoProcedure = _contexto.ExecutarProcedure<int>("PROC_CLONAR_ALARME", fbParameter);
            var alarme = ctxVeiculoAlarme.CarregarPorCodigo(codigoProcedure);

            // The original is updated with the command's history flags but saved only with the
            // clone by the SaveChanges further down.
            alarmeOrigemPreEditado.Estornado = comando.AlarmeHistoricoEstornado;
            alarmeOrigemPreEditado.Processado = comando.AlarmeHistoricoProcessado;
            alarmeOrigemPreEditado.CodigoJustificativaTabVertical = (alarmeOrigemPreEditado.CodigoJustificativaTabVertical == 0) ? null : alarmeOrigemPreEditado.CodigoJustificativaTabVertical;
            alarmeOrigemPreEditado.CodigoJustificativaInvalidacao = (alarmeOrigemPreEditado.CodigoJustificativaInvalidacao == 0) ? null : alarmeOrigemPreEditado.CodigoJustificativaInvalidacao;

            ctxVeiculoAlarme.Atualizar(alarmeOrigemPreEditado);

            // Links the clone back to the original so the edit history can be followed.
            alarme.CodigoAlarmeOrigem = alarmeOrigemPreEditado.Codigo;
            alarme.Processado = comando.AlarmeNovoProcessado;
            alarme.CodigoUsuario = comando.CodigoUsuario;
            alarme.CodigoJustificativaTabVertical = alarme.CodigoJustificativaTabVertical == 0 ? null : alarme.CodigoJustificativaTabVertical;
            alarme.CodigoJustificativaInvalidacao = alarme.CodigoJustificativaInvalidacao == 0 ? null : alarme.CodigoJustificativaInvalidacao;

            Mapper.Map<EditarAlarmeComando, VeiculoAlarme>(comando, alarme);
            // Reassigned after mapping because the command holds the original's Codigo; this keeps
            // the update on the cloned row.
            alarme.Codigo = codigoProcedure;
            ctxVeiculoAlarme.Atualizar(alarme);
            // Runs on the clone after the command is applied, so the trip recount rule sees the
            // edited values.
            VerificarAtualizaçãoFcv(alarme);
            ctxVeiculoAlarme.SaveChanges();

            if (informacoesDinamicasAlarme != null && informacoesDinamicasAlarme.Any())
            {
                foreach (var inf in informacoesDinamicasAlarme)
                {
                    var infComboioWeb = new VeiculoAlarmeInfDin()
                    {
                        Informacao = inf.Informacao,
                        CodigoVeiculosAlarmes = alarme.Codigo
                    };
                    ctxVeiculoAlarmeInf.Adicionar(infComboioWeb);
                }
                ctxVeiculoAlarmeInf.SaveChanges();
            }

            // Set on the returned object after saving, giving the caller the original's status for
            // comparison.
            alarme.StatusAntigo = alarmeOrigemPreEditado.Status;

            return new VeiculosAlarmesEditadosDE() { AlarmeEditado = alarme, AlarmeEstornado = alarmeOrigemPreEditado };
        }

        /// <summary>
        /// Stores a snapshot of each terminal's realized times, fuel, odometers and flags in
        /// CorrecaoLinhaTerminal under the terminal's own code, so
        /// ReverterEstruturaOriginalTerminais can restore it.
        /// </summary>
        public bool SalvarEstruturaOriginalTerminais(List<CorrecaoTerminalComando> comandos)
        {
            var ctxCorrecaoLinhaTerminal = new RepositorioComandoDominio<CorrecaoLinhaTerminal, ContextoOperacao>(_contexto);
            var ctxLinhaTerminal = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);

            foreach (var comando in comandos)
            {
                // A terminal that already has a snapshot is skipped, so repeated corrections keep
                // the first captured state.
                var corrigido = ctxCorrecaoLinhaTerminal.CarregarPorCodigo(comando.CodigoTerminal);
                if (corrigido != null)
                    continue;

                var terminal = ctxLinhaTerminal.CarregarPorCodigo(comando.CodigoTerminal);
                var correcao = new CorrecaoLinhaTerminal();

                Mapper.Map<LinhaTerminal, CorrecaoLinhaTerminal>(terminal, correcao);
                correcao.HoraRealizadaChegada = terminal.ChegadaRealizada;
                correcao.HoraRealizadaSaida = terminal.SaidaRealizada;
                correcao.Consumo = terminal.Consumo;
                correcao.ConsumoAbsoluto = terminal.ConsumoAbsoluto;
                correcao.Hodometro = terminal.Hodometro1;
                correcao.Hodometro_Sobra = terminal.Hodometro2;
                correcao.Hodometro_Saida = terminal.Hodometro_Saida;
                correcao.Hodometro_Saida_Sobra = terminal.Hodometro_Sobra_Saida;
                // The snapshot key equals the terminal code, which is how the revert method finds
                // it with CarregarPorCodigo.
                correcao.Codigo = comando.CodigoTerminal;
                correcao.CodigoVeiculoAlarme = comando.CodigoVeiculoAlarme;
                correcao.CodigoLinhasTabelas = comando.CodigoLinhasTabelas;

                var corrigir = ctxCorrecaoLinhaTerminal.Adicionar(correcao);
                ctxCorrecaoLinhaTerminal.SaveChanges();

                // Each snapshot is saved as it is added, so snapshots taken before a failed one
                // stay stored when false is returned.
                if (corrigir == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Restores terminals from their snapshots in code order, recomputing each one's speed
        /// against its predecessor, then fixes the speed of the terminal that follows the last
        /// restored one. Returns false at the first terminal without a snapshot, with earlier
        /// terminals already saved.
        /// </summary>
        public bool ReverterEstruturaOriginalTerminais(List<ReverterCorrecaoTerminalComando> reversao)
        {
            var ctxLinhaTerminal = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);
            var ctxCorrecaoLinhaTerminal = new RepositorioComandoDominio<CorrecaoLinhaTerminal, ContextoOperacao>(_contexto);
            var terminalCorrecao = reversao.OrderBy(r => r.CodigoTerminal).ToArray();
            var terminalAnterior = new LinhaTerminal();

            for (var i = 0; i < terminalCorrecao.Count(); i++)
            {
                var comandoTerminal = terminalCorrecao[i];
                var terminal = ctxLinhaTerminal.CarregarPorCodigo(comandoTerminal.CodigoTerminal);

                // The predecessor is looked up only for the first terminal; afterwards the
                // terminal just restored plays that role.
                if (i == 0)
                    terminalAnterior = ctxLinhaTerminal.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarTerminalAnteriorPorCodigoELinha(comandoTerminal.CodigoTerminal, comandoTerminal.CodigoLinhaTabela)).FirstOrDefault();

                var correcao = ctxCorrecaoLinhaTerminal.CarregarPorCodigo(comandoTerminal.CodigoTerminal);

                if (correcao == null)
                    return false;

                Mapper.Map<CorrecaoLinhaTerminal, LinhaTerminal>(correcao, terminal);
                terminal.ChegadaRealizada = correcao.HoraRealizadaChegada;
                terminal.SaidaRealizada = correcao.HoraRealizadaSaida;
                // Speed is computed from the snapshot's realized times and the predecessor's
                // departure before the remaining fields are copied.
                terminal = CalcularVelocidadeMedia(terminalAnterior, terminal);
                // Consumption and absolute consumption are restored from the snapshot fields
                // here.
                terminal.ConsumoAbsoluto = correcao.ConsumoAbsoluto;
                terminal.Consumo = correcao.Consumo;
                terminal.ChegadaQuebraPlanejamento = correcao.ChegadaQuebraPlanejamento;
                terminal.ChegadaAnulada = correcao.ChegadaAnulada;
                terminal.ChegadaSuprimida = correcao.ChegadaSuprimida;
                terminal.SaidaQuebraPlanejamento = correcao.SaidaQuebraPlanejamento;
                terminal.SaidaAnulada = correcao.SaidaAnulada;
                terminal.SaidaSuprimida = correcao.SaidaSuprimida;
                terminal.Hodometro1 = correcao.Hodometro;
                terminal.Hodometro2 = correcao.Hodometro_Sobra;
                terminal.Hodometro_Saida = correcao.Hodometro_Saida;
                terminal.Hodometro_Sobra_Saida = correcao.Hodometro_Saida_Sobra;

                ctxLinhaTerminal.Atualizar(terminal);
                ctxLinhaTerminal.SaveChanges();
                terminalAnterior = terminal;
            }

            // The terminal after the last restored one gets its speed recomputed and saved.
            var terminalPosterior = ctxLinhaTerminal.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarTerminalPosteriorPorCodigoELinha(terminalAnterior.Codigo, terminalAnterior.CodigoLinhasTabelas)).FirstOrDefault();
            // If no later terminal is found, CalcularVelocidadeMedia returns the last restored
            // terminal, which is then passed to Atualizar and saved again.
            terminalPosterior = CalcularVelocidadeMedia(terminalAnterior, terminalPosterior);
            ctxLinhaTerminal.Atualizar(terminalPosterior);
            ctxLinhaTerminal.SaveChanges();

            return true;
        }

        /// <summary>
        /// Edits a convoy alarm: the old alarm and its children are marked with the command's
        /// reversal and processed values, a new alarm is inserted from a copy of the old one with
        /// the command applied, its info rows are copied, and new children are generated for it.
        /// </summary>
        public VeiculoAlarme EditarAlarmeComboio(EditarAlarmeComboioComando comandoEditarComboio)
        {
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var ctxVeiculoAlarmeInf = new RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoOperacao>(_contexto);
            var espEventoBus = OperacaoDetalhesEspecificacao.CarregarAlarmePorCodigo(comandoEditarComboio.Codigo);

            //Busca Alarme para edição
            var alarmePreEditado = ctxVeiculoAlarme.CarregarPorEspecificacoes(espEventoBus, v => v.VeiculosAlarmesInfDin).FirstOrDefault();

            // Registers the self map with Codigo ignored on the static Mapper, so the copy keeps
            // the default key and is inserted as a new row.
            Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>().ForMember(va => va.Codigo, opt => opt.Ignore());
            var alarmeNovo = new VeiculoAlarme();
            Mapper.Map(alarmePreEditado, alarmeNovo);

            //Busca Alarmes Filhos para serem estornados
            var espAlarmesFilhos = OperacaoDetalhesEspecificacao.CarregarAlarmesFilhos(comandoEditarComboio.Codigo);
            // Children are selected by the old alarm's code; they are reversed alongside their
            // parent.
            var alarmesFilhos = ctxVeiculoAlarme.CarregarPorEspecificacoes(espAlarmesFilhos);

            //Estorna Alarme pai e Filhos de Comboio
            alarmePreEditado.Estornado = comandoEditarComboio.EstornadoAlarmeEditado;
            alarmePreEditado.Processado = comandoEditarComboio.ProcessadoAlarmeEditado;

            if (alarmesFilhos != null && alarmesFilhos.Any())
            {
                foreach (var alarmeFilho in alarmesFilhos)
                {
                    alarmeFilho.Estornado = comandoEditarComboio.EstornadoAlarmeEditado;
                    alarmeFilho.Processado = comandoEditarComboio.ProcessadoAlarmeEditado;
                    alarmeFilho.CodigoJustificativaTabVertical = (alarmeFilho.CodigoJustificativaTabVertical == 0) ? null : alarmeFilho.CodigoJustificativaTabVertical;
                    alarmeFilho.CodigoJustificativaInvalidacao = (alarmeFilho.CodigoJustificativaInvalidacao == 0) ? null : alarmeFilho.CodigoJustificativaInvalidacao;
                    ctxVeiculoAlarme.Atualizar(alarmeFilho);
                }
            }
            alarmePreEditado.CodigoJustificativaTabVertical = (alarmePreEditado.CodigoJustificativaTabVertical == 0) ? null : alarmePreEditado.CodigoJustificativaTabVertical;
            alarmePreEditado.CodigoJustificativaInvalidacao = (alarmePreEditado.CodigoJustificativaInvalidacao == 0) ? null : alarmePreEditado.CodigoJustificativaInvalidacao;
            ctxVeiculoAlarme.Atualizar(alarmePreEditado);

            //Cria e Salva novo alarme da Edição
            Mapper.CreateMap<TratarAlarmesComboioComando, VeiculoAlarme>().ForMember(va => va.Codigo, opt => opt.Ignore());
            Mapper.Map(comandoEditarComboio, alarmeNovo);

            alarmeNovo.CodigoAlarmeOrigem = alarmePreEditado.Codigo;
            // Cleared so the old alarm's info rows are not attached to the new one; copies
            // carrying the new alarm's code are built below.
            alarmeNovo.VeiculosAlarmesInfDin = null;
            alarmeNovo.CodigoJustificativaTabVertical = alarmeNovo.CodigoJustificativaTabVertical == 0 ? null : alarmeNovo.CodigoJustificativaTabVertical;
            alarmeNovo.CodigoJustificativaInvalidacao = alarmeNovo.CodigoJustificativaInvalidacao == 0 ? null : alarmeNovo.CodigoJustificativaInvalidacao;
            // Saved before the info rows are copied, since the copies need novoAlarme.Codigo.
            var novoAlarme = ctxVeiculoAlarme.Adicionar(alarmeNovo);
            ctxVeiculoAlarme.SaveChanges();

            // The copies are also added to novoAlarme.VeiculosAlarmesInfDin in memory because
            // GerarAlarmesFilhosComboio reads that list to fill children for other vehicles.
            if (alarmePreEditado.VeiculosAlarmesInfDin != null && alarmePreEditado.VeiculosAlarmesInfDin.Count > 0)
            {
                novoAlarme.VeiculosAlarmesInfDin = new List<VeiculoAlarmeInfDin>();
                Mapper.CreateMap<VeiculoAlarmeInfDin, VeiculoAlarmeInfDin>().ForMember(va => va.Codigo, opt => opt.Ignore()).ForMember(va => va.VeiculosAlarmes, opt => opt.Ignore());

                foreach (var infPreEdicao in alarmePreEditado.VeiculosAlarmesInfDin.OrderBy(vi => vi.Codigo))
                {
                    var infComboioWeb = new VeiculoAlarmeInfDin();
                    Mapper.Map(infPreEdicao, infComboioWeb);
                    infComboioWeb.CodigoVeiculosAlarmes = novoAlarme.Codigo;

                    novoAlarme.VeiculosAlarmesInfDin.Add(infComboioWeb);
                    ctxVeiculoAlarmeInf.Adicionar(infComboioWeb);
                }
                ctxVeiculoAlarmeInf.SaveChanges();
            }

            // Children are generated for the new alarm, so CodigoAlarmePai points to it and not to
            // the reversed one.
            GerarAlarmesFilhosComboio(comandoEditarComboio, novoAlarme);
            novoAlarme.StatusAntigo = alarmePreEditado.Status;
            return novoAlarme;
        }

        /// <summary>
        /// Creates one child alarm per vehicle code in the command, each a copy of the parent
        /// without info rows, and saves them together. Nothing happens when the list is null or
        /// empty.
        /// </summary>
        private void GerarAlarmesFilhosComboio(TratarAlarmesComboioComando comando, VeiculoAlarme alarmePai)
        {
            var ctxEventoBus = new RepositorioComandoDominio<AlarmesEventoBus, ContextoOperacao>(_contexto);
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var listaAlarmesFilhos = new List<VeiculoAlarme>();
            VeiculoAlarme alarmesFilho = null;

            if (comando.CodigosVeiculos != null && comando.CodigosVeiculos.Count > 0)
            {
                // Loaded once; its first entry supplies the event code given to every child.
                var espEventoBus = OperacaoDetalhesEspecificacao.CarregarEventoBusComboioFinalizacao();
                var listaEventoBus = ctxEventoBus.CarregarPorEspecificacoes(espEventoBus).ToList();

                for (int i = 0; i < comando.CodigosVeiculos.Count; i++)
                {
                    // Re-registered on the static Mapper on each iteration so the copy leaves the
                    // parent's info rows out of the child.
                    Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>().ForMember(x => x.VeiculosAlarmesInfDin, opt => opt.Ignore());
                    alarmesFilho = new VeiculoAlarme();
                    Mapper.Map(alarmePai, alarmesFilho);

                    // Reset so each child is inserted as a new row whatever the map copied.
                    alarmesFilho.Codigo = 0;

                    var codigoVeiculo = comando.CodigosVeiculos[i];
                    // For the parent's own vehicle the child keeps the copied vehicle, line and
                    // terminal. For any other code in the list, those three come from the parent's
                    // info rows ordered by code, and only when there are exactly three; the listed
                    // vehicle code is used only for this comparison.
                    if (!codigoVeiculo.Equals(alarmePai.CodigoVeiculo))
                    {
                        var infs = alarmePai.VeiculosAlarmesInfDin.OrderBy(vi => vi.Codigo).Select(vi => vi.Informacao).ToArray();
                        if (infs != null && infs.Count() == 3)
                        {
                            alarmesFilho.CodigoVeiculo = int.Parse(infs[0]);
                            alarmesFilho.CodigoLinha = int.Parse(infs[1]);
                            alarmesFilho.CodigoRegistroTerminal = int.Parse(infs[2]);
                        }
                    }

                    // Child end time is the alarm time plus the convoy duration in minutes.
                    // Example: alarm at 10:00 with TempoTotalComboio 45 ends at 10:45.
                    if (alarmePai.DataHoraAlarme.HasValue)
                        alarmesFilho.DataHoraFim = alarmePai.DataHoraAlarme.Value.AddMinutes(comando.TempoTotalComboio);

                    alarmesFilho.Processado = "F";
                    alarmesFilho.AguardoHistorico = "F";
                    alarmesFilho.DataHoraInsercao = DateTime.Now;
                    alarmesFilho.CodigoAlarmesJustificativas = null;
                    alarmesFilho.CodigoInconformPacMan = null;
                    alarmesFilho.TipoAtraso = null;
                    alarmesFilho.CodigoAlarmePai = alarmePai.Codigo;
                    alarmesFilho.CodigoJustificativaTabVertical = (alarmesFilho.CodigoJustificativaTabVertical == 0) ? null : alarmesFilho.CodigoJustificativaTabVertical;
                    alarmesFilho.CodigoJustificativaInvalidacao = (alarmesFilho.CodigoJustificativaInvalidacao == 0) ? null : alarmesFilho.CodigoJustificativaInvalidacao;
                    // Without a finalization event, the child keeps the event code copied from the
                    // parent.
                    if (listaEventoBus != null && listaEventoBus.Count() > 0)
                        alarmesFilho.CodigoAlarmeEvento = listaEventoBus.FirstOrDefault().CodigoAlarmesEventos;
                    alarmesFilho.RegraOrigem = (int)Enumeradores.MsgOrigemRegra.Interno;

                    listaAlarmesFilhos.Add(alarmesFilho);
                }
                // All children are added first and saved in one call.
                foreach (var alarme in listaAlarmesFilhos)
                    ctxVeiculoAlarme.Adicionar(alarme);

                ctxVeiculoAlarme.SaveChanges();
            }
        }

        /// <summary>
        /// Group version of TratarAlarme: each alarm is loaded by code, its old status recorded,
        /// the trip recount run, the command applied and saved. Each alarm is saved on its own, so
        /// earlier alarms stay saved if a later one fails.
        /// </summary>
        public List<VeiculoAlarme> TratarGrupoAlarmes(List<TratarAlarmeComando> comandos)
        {
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var listaRetorno = new List<VeiculoAlarme>();

            foreach (var comando in comandos)
            {
                // Loaded by code only, without the event and user type included by TratarAlarme.
                var alarme = ctxVeiculoAlarme.CarregarPorCodigo(comando.Codigo);
                alarme.StatusAntigo = alarme.Status;
                VerificarAtualizaçãoFcv(alarme);

                Mapper.Map<TratarAlarmeComando, VeiculoAlarme>(comando, alarme);
                alarme.CodigoJustificativaTabVertical = (alarme.CodigoJustificativaTabVertical == 0) ? null : alarme.CodigoJustificativaTabVertical;
                alarme.CodigoJustificativaInvalidacao = (alarme.CodigoJustificativaInvalidacao == 0) ? null : alarme.CodigoJustificativaInvalidacao;
                ctxVeiculoAlarme.Atualizar(alarme);
                ctxVeiculoAlarme.SaveChanges();

                listaRetorno.Add(alarme);
            }

            return listaRetorno;
        }

        /// <summary>
        /// Group version of alarm editing that copies each alarm through the static self map
        /// instead of the cloning procedure, inserting the copy as a new row and marking the
        /// original with the command's history flags. Returns one original and copy pair per
        /// command, in command order.
        /// </summary>
        public List<VeiculosAlarmesEditadosDE> EditarGrupoAlarmes(List<EditarAlarmeComando> comandos)
        {
            var ctxVeiculoAlarme = new RepositorioComandoDominio<VeiculoAlarme, ContextoOperacao>(_contexto);
            var ctxVeiculoAlarmeInf = new RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoOperacao>(_contexto);
            var listaretorno = new List<VeiculosAlarmesEditadosDE>();

            foreach (var comando in comandos)
            {
                var alarme = new VeiculoAlarme();
                var alarmeEditado = ctxVeiculoAlarme.CarregarPorCodigo(comando.Codigo);
                var especificacaoInformacoesDinamicasAlarme = OperacaoDetalhesEspecificacao.CarregarVeiculosAlarmesInfDinPorCodigoAlarme(comando.Codigo);
                var informacoesDinamicasAlarme = ctxVeiculoAlarmeInf.CarregarPorEspecificacoes(especificacaoInformacoesDinamicasAlarme);

                // The copy is taken before the original's flags change, so it keeps the stored
                // values.
                Mapper.Map(alarmeEditado, alarme);

                alarmeEditado.Estornado = comando.AlarmeHistoricoEstornado;
                alarmeEditado.Processado = comando.AlarmeHistoricoProcessado;

                alarmeEditado.CodigoJustificativaTabVertical = (alarmeEditado.CodigoJustificativaTabVertical == 0) ? null : alarmeEditado.CodigoJustificativaTabVertical;
                alarmeEditado.CodigoJustificativaInvalidacao = (alarmeEditado.CodigoJustificativaInvalidacao == 0) ? null : alarmeEditado.CodigoJustificativaInvalidacao;
                ctxVeiculoAlarme.Atualizar(alarmeEditado);

                alarme.CodigoAlarmeOrigem = alarmeEditado.Codigo;
                alarme.Processado = comando.AlarmeNovoProcessado;
                alarme.CodigoUsuario = comando.CodigoUsuario;

                alarme.CodigoJustificativaTabVertical = alarme.CodigoJustificativaTabVertical == 0 ? null : alarme.CodigoJustificativaTabVertical;
                alarme.CodigoJustificativaInvalidacao = alarme.CodigoJustificativaInvalidacao == 0 ? null : alarme.CodigoJustificativaInvalidacao;

                Mapper.Map<EditarAlarmeComando, VeiculoAlarme>(comando, alarme);
                // Reset after mapping the command so the copy is added as a new row instead of
                // reusing the command's or original's code.
                alarme.Codigo = 0;
                ctxVeiculoAlarme.Adicionar(alarme);
                ctxVeiculoAlarme.SaveChanges();

                // Runs after the save, on the new alarm, so the recount rule sees the edited
                // values.
                VerificarAtualizaçãoFcv(alarme);

                alarme.StatusAntigo = alarmeEditado.Status;
                listaretorno.Add(new VeiculosAlarmesEditadosDE() { AlarmeEditado = alarme, AlarmeEstornado = alarmeEditado });

                if (informacoesDinamicasAlarme != null && informacoesDinamicasAlarme.Count() > 0)
                {
                    foreach (var inf in informacoesDinamicasAlarme)
                    {
                        var infComboioWeb = new VeiculoAlarmeInfDin();
                        infComboioWeb.Informacao = inf.Informacao;
                        infComboioWeb.CodigoVeiculosAlarmes = alarme.Codigo;

                        ctxVeiculoAlarmeInf.Adicionar(infComboioWeb);
                    }
                    ctxVeiculoAlarmeInf.SaveChanges();
                }
            }

            return listaretorno;
        }

        /// <summary>
        /// Group version of AlterarTerminaisAdiantadoAtrasado with the same first-non-blank rule,
        /// saving each terminal as it goes.
        /// </summary>
        public bool AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<TerminalAdiantadoOuAtrasadoComando> comandos)
        {
            var ctxLinhaTerminal = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);

            foreach (var comando in comandos)
            {
                var terminal = ctxLinhaTerminal.CarregarPorCodigo(comando.CodigoTerminal);
                if (!String.IsNullOrWhiteSpace(comando.ChegadaAdiantada))
                {
                    terminal.ChegadaAdiantada = comando.ChegadaAdiantada;
                }
                else if (!String.IsNullOrWhiteSpace(comando.ChegadaAtrasada))
                {
                    terminal.ChegadaAtrasada = comando.ChegadaAtrasada;
                }
                else if (!String.IsNullOrWhiteSpace(comando.SaidaAdiantada))
                {
                    terminal.SaidaAdiantada = comando.SaidaAdiantada;
                }
                else if (!String.IsNullOrWhiteSpace(comando.SaidaAtrasada))
                {
                    terminal.SaidaAtrasada = comando.SaidaAtrasada;
                }

                ctxLinhaTerminal.Atualizar(terminal);
                ctxLinhaTerminal.SaveChanges();
            }

            return true;
        }

        /// <summary>
        /// Closes an FCV with the command's update flag, end time and end type, and returns the
        /// saved entity.
        /// </summary>
        public LinhaTabela FinalizarFCV(FinalizarFCVComando comando)
        {
            var ctxlinhaTabela = new RepositorioComandoDominio<LinhaTabela, ContextoOperacao>(_contexto);
            var fcv = ctxlinhaTabela.CarregarPorCodigo(comando.CodigoFCV);
            fcv.Atualizado = comando.Atualizado.ToStringBD();
            fcv.DataHoraFimRealizado = comando.DataFimRealizado;
            fcv.TipoFimRealizado = comando.TipoFimRealizado;
            ctxlinhaTabela.Atualizar(fcv);
            ctxlinhaTabela.SaveChanges();
            return fcv;

        }

        /// <summary>
        /// Clears the rule and disposes the shared context; the cast requires the context to
        /// implement IDisposable.
        /// </summary>
        public void Dispose()
        {
            regraRecalculoViagens = null;
            ((IDisposable)this._contexto).Dispose();
        }

        /// <summary>
        /// Inserts or updates the filter of one user, then logs every stored filter field to file.
        /// Returns false for a null command, a user code of 0, or any exception, which is logged.
        /// </summary>
        public bool ManterFiltroUsuario(FiltroUsuarioComando filtroComando)
        {
            try
            {
                var ctxFiltro = new RepositorioComandoDominio<FiltroUsuario, ContextoOperacao>(_contexto);
                if (filtroComando == null || filtroComando.CodigoUsuario == 0)
                    return false;
                var specFiltroUsuario = OperacaoEspecificacao.CarregarFiltroUsuarioPorUsuario(filtroComando.CodigoUsuario);
                var filtro = ctxFiltro.CarregarPorEspecificacoes(specFiltroUsuario).FirstOrDefault();

                // An existing filter for the user is overwritten by mapping; otherwise the
                // command's own conversion creates a new one.
                if (filtro != null)
                {
                    Mapper.Map(filtroComando, filtro); ;
                    ctxFiltro.Atualizar(filtro);
                }
                else
                {
                    filtro = filtroComando.ToFiltroUsuario();
                    ctxFiltro.Adicionar(filtro);
                }

                ctxFiltro.SaveChanges();
                var message = $"Filtro Salvo para o Usuário ={filtro.CodigoUsuario}\r\n" +
                               $"                           Linhas{filtro.Linhas}\r\n" +
                               $"                           Terminais={filtro.Terminais}\r\n" +
                               $"                           Veiculos={filtro.Veiculos}\r\n" +
                               $"                           Tabelas={filtro.Tabelas}\r\n" +
                               $"                           TiposAlarmes={filtro.TiposAlarmes}\r\n" +
                               $"                           StatusFCV={filtro.StatusFcv}\r\n" +
                               $"                           StatusAlarmes={filtro.StatusAlarme}\r\n" +
                               $"                           LinhasOrigens={filtro.LinhasOrigens}\r\n" +
                               $"                           Operacoes={filtro.Operacoes}\r\n" +
                               $"                           Motoristas={filtro.Motoristas}\r\n" +
                               $"                           EstadosFCVAtiva={filtro.EstadosFCVAtiva}\r\n" +
                               $"                           EstadosFCVFinalizada={filtro.EstadosFCVFinalizada}\r\n" +
                               $"                           DataHora={(!filtro.DataHora.IsNull() ? filtro.DataHora.Value.ToString() : string.Empty)}\r\n" +
                               $"                           EstadosFCVInativa={filtro.EstadosFCVInativa}";

                // The message is built from the saved entity, so it shows the values actually
                // stored.
                Logger.Info(message, TipoInfoLogger.SomenteGravarArquivo);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Saves circle geometry for shapes and their linked references, then runs the FCV
        /// reprocessing query, all in one transaction on the Dapper connection. Any exception rolls
        /// back every update and returns a failure response.
        /// </summary>
        public RespostaComando
            SalvarFormaReferencia(SalvarFormaReferenciaComando comando)
        {
            using (var conn = _repositoryDapper.Connection)
            {
                conn.Open();
                // Every statement below passes this transaction, so a failure in the reprocessing
                // query also undoes the shape updates.
                var dbTransaction = conn.BeginTransaction();
                try
                {
                    // A list that deserializes to null skips all shape updates, but the FCV is
                    // still reprocessed.
                    List<FormaCircular> lista = comando.ListaFormaCircular.FromJson<List<FormaCircular>>();
                    if(lista != null)
                    {
                        foreach (var formaCircular in lista)
                        {
                            conn.Execute(@"UPDATE FORMAS SET RAIO = @Raio, CENTRO_LATITUDE = @Latitude, CENTRO_LONGITUDE = @Longitude
                                              WHERE CODIGO = @Codigo", new { formaCircular.Raio, formaCircular.Latitude, formaCircular.Longitude, Codigo = formaCircular.CodigoForma }, dbTransaction);
                            // The identifier is read after the update in the same transaction; it
                            // decides whether a linked reference row gets the same radius and
                            // center.
                            var identificador = conn.QueryFirstOrDefault<string>("SELECT IDENTIFICADOR FROM FORMAS WHERE CODIGO = @Codigo", new { Codigo = formaCircular.CodigoForma }, dbTransaction);
                            if (!string.IsNullOrEmpty(identificador))
                            {
                                // Both prefixes lead to REFERENCIAS, with the prefix removed to
                                // form the code. Example: an identifier "REF_15" updates the
                                // reference with code "15".
                                if (identificador.StartsWith("REF_"))
                                {
                                    string codigoReferencia = identificador.Replace("REF_", "");
                                    conn.Execute(@"UPDATE REFERENCIAS SET RAIO = @Raio, LATITUDE = @Latitude, LONGITUDE = @Longitude 
                                                      WHERE CODIGO = @Codigo", new { formaCircular.Raio, formaCircular.Latitude, formaCircular.Longitude, Codigo = codigoReferencia }, dbTransaction);
                                }
                                else if (identificador.StartsWith("CLI_"))
                                {
                                    string codigoMconhecimento = identificador.Replace("CLI_", "");
                                    conn.Execute(@"UPDATE REFERENCIAS SET RAIO = @Raio, LATITUDE = @Latitude, LONGITUDE = @Longitude 
                                                      WHERE CODIGO = @Codigo", new { formaCircular.Raio, formaCircular.Latitude, formaCircular.Longitude, Codigo = codigoMconhecimento }, dbTransaction);
                                }
                            }
                        }
                    }



                    // The FCV code is placed into the query text by string.Format, not passed as a
                    // parameter.
                    conn.Execute(string.Format(Queries.QueryReprocessamentoFCV, comando.CodigoFCV), null, dbTransaction);
                    dbTransaction.Commit();

                    return new RespostaComando
                    {
                        Sucesso = true
                    };
                }
                catch (Exception ex)
                {
                    dbTransaction.Rollback();
                    Logger.Error(ex);
                    return new RespostaComando
                    {
                        MensagemErro = "Erro ao salvar formas e reprocessar FCV",
                        Sucesso = false,
                    };
                }
            }
        }

        /// <summary>
        /// Stores the command's approval value on the FCV and always returns true once saved.
        /// </summary>
        public bool AprovarFCV(AprovarFCVComando comando)
        {
            var fcvContext = new RepositorioComandoDominio<LinhaTabela, ContextoOperacao>(_contexto);
            var fcv = fcvContext.CarregarPorCodigo(comando.Codigo);
            fcv.Aprovado = comando.Aprovar;
            fcvContext.Atualizar(fcv);
            fcvContext.SaveChanges();
            return true;
        }

        /// <summary>
        /// Applies edited realized times and flags to every terminal of an FCV, recomputing
        /// history-based fuel and odometers and speed in code order, then saves once. Returns the
        /// command's FCV on success, or a failure response after logging any exception.
        /// </summary>
        public RespostaComando
            SalvarEdicaoFCV(SalvarEdicaoFCVComando comando)
        {
            try
            {
                var terminalAnterior = new LinhaTerminal();
                var repositorio = new RepositorioComandoDominio<LinhaTerminal, ContextoOperacao>(_contexto);
                var repositorioTabela = new RepositorioComandoDominio<LinhaTabelaVeiculo, ContextoOperacao>(_contexto);
                var repositorioHistorico = new RepositorioComandoDominio<RastreamentoHistorico, ContextoOperacao>(_contexto);

                IEnumerable<RastreamentoHistorico> historicos = null;

                // Ordered by code so each terminal's predecessor is the one processed before it.
                var terminais = comando.Fcv.Terminais.OrderBy(r => r.Codigo).ToArray();

                // The day adjustment is written into the command's terminal objects, so the FCV
                // returned in Objeto carries the adjusted times.
                terminais.ToList().ForEach(x =>
                {
                    var terminalContext = repositorio.CarregarPorCodigo(x.Codigo);

                    x.ChegadaRealizada = GetDataHora(x.ChegadaRealizada, terminalContext.ChegadaPrevista);
                    x.SaidaRealizada = GetDataHora(x.SaidaRealizada, terminalContext.SaidaPrevista);
                });

                var min = terminais.Min(x => x.ChegadaRealizada)?.AddMinutes(-30);
                var max = terminais.Max(x => x.SaidaRealizada);

                var codigoVeiculo = repositorioTabela.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarVeiculoFcv(terminais[0].CodigoLinhasTabelas)).AsQueryable().OrderByDescending(x => x.DataHoraInicio).FirstOrDefault()?.CodigoVeiculo;

                // Unlike AlterarTerminaisQuebraPlanejamento, history is preloaded whenever a
                // vehicle is found, even when min or max is null.
                if (codigoVeiculo.HasValue)
                    historicos = repositorioHistorico.CarregarPorEspecificacoes(OperacaoDetalhesEspecificacao.CarregarHistoricoPorData(codigoVeiculo.Value, min, max)).ToList();

                // Each terminal is updated in memory here and written by the single SaveChanges
                // after the loop.
                for (int i = 0; i < terminais.Count(); i++)
                {
                    var terminalEdicao = terminais[i];
                    var terminalContext = repositorio.CarregarPorCodigo(terminalEdicao.Codigo);
                    terminalContext.RelatorioKmPlanejada = terminalEdicao.RelatorioKmPlanejada;
                    terminalContext.ChegadaRealizada = terminalEdicao.ChegadaRealizada;
                    terminalContext.SaidaRealizada = terminalEdicao.SaidaRealizada;
                    terminalContext.ChegadaSuprimida = terminalEdicao.ChegadaSuprimida;
                    terminalContext.ChegadaQuebraPlanejamento = terminalEdicao.ChegadaQuebraPlanejamento;
                    terminalContext.ChegadaAnulada = terminalEdicao.ChegadaAnulada;
                    terminalContext.SaidaSuprimida = terminalEdicao.SaidaSuprimida;
                    terminalContext.SaidaQuebraPlanejamento = terminalEdicao.SaidaQuebraPlanejamento;
                    terminalContext.SaidaAnulada = terminalEdicao.SaidaAnulada;
                    terminalContext.CodigoOperacao = terminalEdicao.CodigoOperacao;

                    // As in AlterarTerminaisQuebraPlanejamento, only the first terminal's
                    // predecessor is loaded; later ones use the terminal processed just before.
                    if (i == 0)
                        terminalAnterior = repositorio.CarregarPorEspecificacoes(OperacaoEspecificacao.CarregarTerminalAnteriorPorFCVeData(terminalEdicao.CodigoLinhasTabelas, terminalContext.ChegadaPrevista)).AsQueryable().OrderByDescending(x => x.ChegadaPrevista).FirstOrDefault();
                    if (terminalAnterior == null)
                        terminalAnterior = new LinhaTerminal();

                    terminalContext = AtualizarHistorico(terminalContext, terminalAnterior, codigoVeiculo, historicos, repositorioHistorico);
                    terminalContext = CalcularVelocidadeMedia(terminalAnterior, terminalContext);

                    repositorio.Atualizar(terminalContext);

                    terminalAnterior = terminalContext;
                }

                // One save for all terminals, so an exception before this point leaves every
                // terminal in the FCV unwritten.
                repositorio.SaveChanges();

                return new RespostaComando
                {
                    Sucesso = true,
                    Objeto = comando.Fcv
                };
            }
            catch (Exception ex)
            {
                // The failure response carries no message, unlike SalvarFormaReferencia.
                Logger.Error(ex);
                return new RespostaComando
                {
                    Sucesso = false,
                };
            }


        }
    }
}
