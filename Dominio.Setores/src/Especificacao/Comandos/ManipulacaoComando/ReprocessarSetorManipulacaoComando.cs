/*
 * Reprocesses one setor for an execution date from a list of vehicle collection trips, and
 * rewrites the realized sectors and manual route sheets (RDs) that those trips touch.
 * ExecutarComando first retires overlapping realized sectors of other setores and checks that the
 * setor has a finishing operation status with configured macro tree nodes. It then walks the trips
 * vehicle by vehicle and realized sector by realized sector. Each group either updates or copies
 * the realized sector, and versions or creates a manual sheet, or a fresh sheet is built when no
 * finished realized sector covers the trips. Realized runs of the setor that the command no longer
 * lists are then retired or detached. The macro tree configuration, flag identifiers and
 * `controle` numbers are looked up through the helper methods. Everything runs inside the
 * Serializable transaction passed to the base class and one handler-level lock.
 */
#region

using Aplicacao.Geral;
using AutoMapper;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Especificacao.Comandos;
using Dominio.Setores.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Transactions;
using static Contexto.Setores.Tipos.Identificadores;

#endregion

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed partial class ReprocessarSetorManipulacaoComando :
        ManipuladorComandoGenerico<ReprocessarSetorComando, ContextoSetores>
    {
        /// <summary>
        /// Instance-level lock object, so it only serializes concurrent ExecutarComando calls on
        /// this handler instance, not across instances.
        /// </summary>
        private readonly object syncObj = new object();

        /// <summary>
        /// Asks the base handler for a transactional repository at IsolationLevel.Serializable, so
        /// the reads that pick `controle` numbers and overlapping sectors run in the same
        /// transaction as the writes that depend on them.
        /// </summary>
        public ReprocessarSetorManipulacaoComando(
            IContextoComandoDominio<ContextoSetores>
                contexto) : base(
            contexto,
            RepositorioTipoComandoTransacao.Sim,
            IsolationLevel.Serializable)
        {
            // Registers the DTO-to-entity map in AutoMapper's static configuration. The
            // apontamento DTOs built below are turned into SetorManualApontamento entities through
            // MapearListaPara, and that conversion works on this pair of types.
            Mapper.CreateMap<SetorManualApontamentoDto, SetorManualApontamento>();
        }

        /// <summary>
        /// Returns a success response with Mensagem "OK" and a null Resposta, or a
        /// configuration-error response, or a generic error response when anything throws. The
        /// order of the steps inside matters, because later steps read the realized sectors and
        /// `controle` numbers that earlier steps wrote and saved.
        /// </summary>
        public override IRespostaComando ExecutarComando(ReprocessarSetorComando comando)
        {
            try
            {
                // Only one reprocessing at a time runs through this instance; the lock is held
                // across every save below.
                lock (this.syncObj)
                {
                    // A null list becomes empty so the LINQ below does not throw. With an empty
                    // list no trip is reprocessed, but AdicionaSetoresInexistentes then treats
                    // every finished, non-deleted realized run of this setor and date as removed.
                    if (comando.VeiculosColetas == null)
                        comando.VeiculosColetas = new List<VeiculosColetaReprocessamento>();

                    // Runs before the configuration check. It marks as deleted any realized sector
                    // of another setor that covers a trip's start, so those sectors are already
                    // changed in the tracked entities even when the method then returns the
                    // configuration error.
                    this.DesativaOutrosSetoresRealizados(comando);

                    // Null when no operation linked to this setor has a status that finalizes the
                    // setor. That case, or an empty macro tree configuration, leads to
                    // GetErroConfiguracao.
                    var operacaoStatusSetor = this.GetOperacaostatusSetores(comando);

                    if (operacaoStatusSetor != null && this.CarregarSetorManualConfiguracaoMacrosArvore(operacaoStatusSetor).Any())
                    {
                        // Trips are handled per vehicle, and changes are saved after each vehicle.
                        // A new realized sector or manual sheet created for one vehicle is
                        // therefore visible to the `controle` numbering of later steps.
                        comando.VeiculosColetas
                            .GroupBy(x => x.CodigoVeiculo)
                            .ToList()
                            .ForEach(veiculoColeta =>
                            {
                                // Rewrites realized sectors and manual sheets for this vehicle's
                                // trips. It may set CodigoSetorRealizado on the trip objects,
                                // which AdicionaSetoresInexistentes reads afterwards.
                                this.ReprocessarSetorRealizado(comando, veiculoColeta.ToList(), operacaoStatusSetor);
                                // Unresolved alarms inside each trip's time window are set to "I",
                                // since the trip they were raised against is being reprocessed.
                                InvalidaAlarmeQuebraPlanejamento(veiculoColeta.ToList());
                                this.Repositorio.SaveChanges();
                            });

                        // Must run after all vehicles are processed. It relies on the trips'
                        // CodigoSetorRealizado values, including codes of copies just created, to
                        // tell which realized runs of this setor were dropped from the command.
                        this.AdicionaSetoresInexistentes(comando, operacaoStatusSetor);
                        // Closes the first open setor-descumprido alarm of this setor and date;
                        // the SaveChanges that follows persists it together with the retired
                        // sectors.
                        this.FinalizaAlarmeSetorDescumprido(comando.CodigoSetor, comando.DataExecucao);
                        this.Repositorio.SaveChanges();

                        return new RespostaComandoGenerico<string>
                        {
                            IsSucesso = true,
                            Mensagem = "OK",
                            Resposta = null
                        };
                    }
                    else
                        return GetErroConfiguracao();
                }
            }
            catch (Exception e)
            {
                // Every exception, including those from missing configuration rows dereferenced in
                // the helpers, is logged and turned into the same generic error response; the
                // caller gets no detail beyond the log.
                this.Logger.LogError(e);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Erro!",
                    Resposta = "Erro ao reprocessar! Consulte o elmah."
                };
            }
        }

        /// <summary>
        /// Fixed failure response returned when no finishing operation status or no macro tree
        /// configuration exists for the setor.
        /// </summary>
        private RespostaComandoGenerico<string> GetErroConfiguracao()
        {
            return new RespostaComandoGenerico<string>
            {
                IsSucesso = false,
                Mensagem = "Erro de Configuração",
                Resposta = "Favor revisar configurações de operações do setor, status do setor e configurações de rd manuais"
            };
        }

        /// <summary>
        /// For one vehicle, groups the trips by the realized sector they currently point to. If
        /// that sector exists and has an end time, the trips inside its time window rewrite it and
        /// its manual sheet, and the trips outside the window get a new sheet. If the sector is
        /// missing or still open, all the trips get a new manual sheet with a new realized sector.
        /// </summary>
        private void ReprocessarSetorRealizado(ReprocessarSetorComando comando, List<VeiculosColetaReprocessamento> veiculosColeta,
            OperacoesStatusSetores operacaoStatusSetor
            )
        {
            // Trips with no CodigoSetorRealizado form one group with a null key. For that group no
            // sector is loaded, and the group goes to GerarNovaRDComSetorRealizado.
            veiculosColeta.GroupBy(x => x.CodigoSetorRealizado)
                .ToList()
                .ForEach(viagens =>
                {
                    // The realized code is the group key, but the original setor is read from the
                    // group's first trip only, so all trips in the group are assumed to share it.
                    int? codigoSetorRealizado = viagens.FirstOrDefault()?.CodigoSetorRealizado;
                    int? codigoSetor = viagens.FirstOrDefault()?.CodigoSetor;
                    SetorRealizado setorRealizado = codigoSetorRealizado.HasValue
                        ? this.Repositorio.CarregarPorCodigo<SetorRealizado>(codigoSetorRealizado.Value)
                        : null;

                    // An open realized sector (no DataHoraFim) is never edited here; its trips are
                    // always turned into a new sheet instead.
                    if(setorRealizado != null && setorRealizado.DataHoraFim.HasValue)
                    {
                        // A trip is inside when it starts at or after the sector's start and ends
                        // at or before its end. For a sector from 08:00 to 12:00, a trip from
                        // 11:30 to 12:10 is outside and goes to the new-sheet path below.
                        var viagensInterno = viagens.Where(x =>
                          x.DataHoraInicio >= setorRealizado.DataHoraInicio
                          && x.DataHoraFim <= setorRealizado.DataHoraFim
                      );

                        if (viagensInterno.Any())
                        {
                            // The manual sheet currently linked to this realized sector, if any.
                            // Its controle decides whether the sector is copied or updated in
                            // place.
                            var setorManual = this.Repositorio
                           .CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetorManualPorCodigoSetorRealizado(setorRealizado.Codigo))
                           .FirstOrDefault();


                            SetorRealizado setorRealizadoNovo = null;
                            // The sector is copied when the trips came from another setor and the
                            // sheet's controle differs from the sector's. With no sheet at all,
                            // setorManual?.Controle is null, so a sector that has a controle and
                            // came from another setor is copied. In every other case the sector
                            // itself is moved to the target setor.
                            if (codigoSetor != comando.CodigoSetor && setorManual?.Controle != setorRealizado.Controle)
                            {
                                // Copiar setor realizado, alterar setor e flag, sempre criar nova versao de setor manual achado ou não
                                setorRealizadoNovo = this.CopiaSetorRealizado(comando.DataExecucao, viagensInterno.FirstOrDefault().CodigoVeiculo, setorRealizado, setorManual, comando.CodigoSetor, ProcessadoFlagSetorRealizado.Reprocessamento);
                                // Salvar novo setor realizado

                                this.Repositorio.Adicionar(setorRealizadoNovo);
                                // Saved immediately so the copy gets its Codigo before the trips
                                // and the manual sheet reference it.
                                Repositorio.SaveChanges();

                                // viagensInterno is a deferred query, but it filters on times
                                // only, so re-running it after this assignment still returns the
                                // same trips.
                                viagensInterno.ToList().ForEach(x => x.CodigoSetorRealizado = setorRealizadoNovo.Codigo);
                            }
                            else
                            {
                                // In-place path: the existing sector is moved to the command's
                                // setor and flagged as reprocessed and realized-conforming; no
                                // copy is made.
                                setorRealizado.CodigoSetor = comando.CodigoSetor;
                                setorRealizado.Status = StatusSetorRealizado.RealizadoConforme.GetEnumDescription();
                                setorRealizado.Processado = ProcessadoFlagSetorRealizado.Reprocessamento.GetEnumDescription();
                                this.Repositorio.Atualizar(setorRealizado);
                            }

                            // An existing sheet gets a new version (old entries and collections
                            // soft-deleted, new copies added). Otherwise a sheet is built from the
                            // vehicle's original records under the realized sector's controle.
                            // setorRealizadoNovo is null on the in-place path.
                            if (setorManual != null)
                                GerarNovaVersaoSetorManual(viagensInterno.ToList(), setorManual, setorRealizadoNovo, comando, operacaoStatusSetor);
                            else
                                AdicionarSetorManual(setorRealizado, setorRealizadoNovo, comando, operacaoStatusSetor, viagensInterno.ToList());
                        }

                        // Except uses the default equality of VeiculosColetaReprocessamento, so
                        // these are the group's trips that fell outside the sector's window.
                        var viagensExceto = viagens.Except(viagensInterno).ToList();

                        if (viagensExceto.Any())
                            GerarNovaRDComSetorRealizado(viagensExceto.ToList(), comando, operacaoStatusSetor);
                    }
                    else
                        GerarNovaRDComSetorRealizado(viagens.ToList(), comando, operacaoStatusSetor);
                });
        }

        /// <summary>
        /// Returns the next manual controle for a vehicle and day: the execution date as yyMMdd,
        /// then "M", then a counter of at least two digits. The counter is one more than the
        /// highest counter among that vehicle's manual sheets for that date, or 1 when there are
        /// none. For example, with sheets ending M01 and M03 the result ends M04.
        /// </summary>
        public string GerarCodigoUnicoPorRD(int codigoVeiculo, DateTime dataExecucao)
        {

            //gerar CodigoUnico
            var currentDate = dataExecucao.Date;
            // All SetorManual rows are taken, soft-deleted ones included, so a counter used by a
            // deleted sheet is never reissued.
            var setoresManuais = this.Repositorio.CarregarTodos<SetorManual>().AsQueryable();
            var setoresControles = setoresManuais.Where(sm => sm.CodigoVeiculo == codigoVeiculo && sm.DataExecucao == currentDate).Select(sm => sm.Controle).ToList();
            int proximo = 1;
            // Substring(7) skips the six date digits and the "M", so every matching controle must
            // have only digits after position 7, or int.Parse throws. After M99 the counter
            // formats as three digits, for example M100.
            if (setoresControles.Any()) proximo = setoresControles.Max(x => int.Parse(x.Substring(7))) + 1;

            return $"{dataExecucao.ToString("yyMMdd")}M{proximo:D2}";
        }

        /// <summary>
        /// Builds a brand-new realized sector and manual sheet around trips that no finished
        /// realized sector covers. Three header entries are placed just before the first trip, a
        /// start and an end entry for each trip, and one closing entry just after the last trip.
        /// Then grouping numbers, flags, drivers, collections and a history row are filled in, and
        /// the sheet is saved.
        /// </summary>
        private void GerarNovaRDComSetorRealizado(List<VeiculosColetaReprocessamento> veiculosColeta, ReprocessarSetorComando comando, OperacoesStatusSetores operacaoStatusSetor)
        {
            // The sheet's window comes from the earliest trip start and the latest trip end; the
            // trips need not arrive sorted.
            var dtMin = veiculosColeta.Min(x => x.DataHoraInicio);
            var dtMax = veiculosColeta.Max(x => x.DataHoraFim);
            var veiculoId = veiculosColeta.FirstOrDefault().CodigoVeiculo;

            // Header entries are spaced one second apart before the first trip so they sort ahead
            // of it in order. For a first trip at 08:00:00 they fall at 07:59:57, 07:59:58 and
            // 07:59:59; a last trip ending at 09:30:00 gives the closing entry at 09:30:01.
            var dtFirstApontamento = dtMin.AddSeconds(-3);
            var dtImeSeguinte = dtMin.AddSeconds(-2);
            var dtImeAnterior = dtMin.AddSeconds(-1);
            var dtFirstApontamentoFinal = dtMax.AddSeconds(1);

            // Generated before anything is saved in this method, from the sheets saved by earlier
            // groups and vehicles; the SaveChanges at the end makes this sheet count for the next
            // call.
            var control = GerarCodigoUnicoPorRD(veiculoId, comando.DataExecucao);

            // The new realized sector spans from dtImeSeguinte (first trip minus 2 s) to the last
            // trip plus 1 s, not from the first header entry at minus 3 s.
            var setorRealizado = GeraNovoSetorRealizado(comando.CodigoSetor, veiculoId, control, dtImeSeguinte, dtFirstApontamentoFinal, comando.DataExecucao, operacaoStatusSetor.Codigo);
            // GeraNovoSetorRealizado has already saved the sector, so setorRealizado.Codigo is set
            // when the sheet copies it into CodigoSetorRealizado. The sheet starts not
            // homologated.
            var setorManual = this.GetNewSetorManual(comando, veiculoId, dtImeSeguinte, dtFirstApontamentoFinal, control, setorRealizado, TiposLogicos.False);

            var setor = this.Repositorio.CarregarPorCodigo<Setor>(comando.CodigoSetor);

            // The first configuration row supplies the macro code and the regional and setor
            // nodes. An empty list makes macroConfiguracao null and the next line throw, but
            // ExecutarComando has already checked the list is non-empty.
            var macrosArvores = CarregarSetorManualConfiguracaoMacrosArvore(operacaoStatusSetor);

            var macroConfiguracao = macrosArvores.FirstOrDefault();
            // Nodes built straight from the configuration's regional and setor fields, with code 0
            // when the configuration names none.
            var macroArvoreRegional = new MacroArvore(macroConfiguracao.CodigoMacroArvoreRegional ?? 0, macroConfiguracao.RegionalDescricao, macroConfiguracao.RegionalPosicao, macroConfiguracao.RegionalStatus);
            var macroArvoreSetor = new MacroArvore(macroConfiguracao.CodigoMacroArvoreSetor ?? 0, macroConfiguracao.SetorDescricao, macroConfiguracao.SetorPosicao, macroConfiguracao.SetorStatus);

            // Finds the regional child node whose Valor prefixes the setor's ChaveEstrangeira;
            // that prefix is stripped from the key for the setor entry's value below.
            var regiaoFuncao = this.GetRegiaoFuncao(macroConfiguracao.CodigoMacro, macroConfiguracao.RegionalPosicao, setor.ChaveEstrangeira);
            // The integer arguments are vector positions, matched by GetMacroArvore against the
            // flag positions computed in CarregarSetorManualConfiguracaoMacrosArvore.
            var macroArvoreSetorIME = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.SetorManual.GetEnumDescription(), 11 /*IME*/);
            var macroCampoAtividade = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.MacroArvoreAtividade.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagCampo.CampoAtividade);
            // The function node for activity entries is the node of the same macro whose position
            // equals the first two characters of the activity field's position, for example "03"
            // for a field at "0304".
            var funcaoAtividade = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, macroCampoAtividade.Posicao.Substring(0, 2))).FirstOrDefault();
            var valorMacroInicioColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.IniciarColeta);
            var valorMacroFimColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.FinalizarColeta);
            var macroArvoreSetorExecucao = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.MacroArvoreAtividade.GetEnumDescription(), 18);
            var funcaoAtividadeMacroExecucao = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, macroArvoreSetorExecucao.Posicao.Substring(0, 2))).FirstOrDefault();
            var valorMacroVeiculoPrefixo = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), 11 /*PrefixoVeiculo*/);
            // From the vehicle-prefix node's position, the four-character prefix gives the region
            // node and the two-character prefix the operation node; a position "010203" gives
            // "0102" and "01". The closing entry uses both.
            var macroRegiao = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, valorMacroVeiculoPrefixo.Posicao.Substring(0, 4))).FirstOrDefault();
            var macroOperacao = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, valorMacroVeiculoPrefixo.Posicao.Substring(0, 2))).FirstOrDefault();

            // Repoints the trips to the new sector so AdicionaSetoresInexistentes later sees this
            // sector's code among the command's realized codes.
            veiculosColeta.ForEach(x => x.CodigoSetorRealizado = setorRealizado.Codigo);
            // The regional Valor is used as a regex anchored at the start of the trimmed key. With
            // Valor "AB" and key "AB123" the setor entry gets "123"; without a regional match it
            // gets an empty string.
            string valor = regiaoFuncao != null
                ? Regex.Replace(setor.ChaveEstrangeira.Trim(), $"^{regiaoFuncao.Valor}", string.Empty)
                : string.Empty;

            // The last argument (10, 11, 20) sets Agrupamento, but the loop further down
            // overwrites Agrupamento for every entry.
            var apontamentos = new List<SetorManualApontamentoDto>
            {
                //IME Seguinte
                GerarApontamentoManual(setorManual, comando.DataExecucao, dtFirstApontamento, macroArvoreRegional, macroArvoreSetorIME, regiaoFuncao, null, 10),
                GerarApontamentoManual(setorManual,comando.DataExecucao,dtImeSeguinte, macroArvoreSetor, macroArvoreSetorIME, null, valor, 11),
                GerarApontamentoManual(setorManual,comando.DataExecucao,dtImeAnterior, macroArvoreSetorExecucao, funcaoAtividadeMacroExecucao, null, veiculosColeta.FirstOrDefault().Matricula, 20)
            };

            // Two entries per trip, start then end, in the order the trips were given; the index
            // argument of SelectMany is unused.
            var apontamentosColeta = veiculosColeta.SelectMany((x, index) => new List<SetorManualApontamentoDto>()
            {
                GerarApontamentoManual(setorManual, comando.DataExecucao, x.DataHoraInicio, macroCampoAtividade, funcaoAtividade, valorMacroInicioColeta, null),
                GerarApontamentoManual(setorManual, comando.DataExecucao, x.DataHoraFim, macroCampoAtividade, funcaoAtividade, valorMacroFimColeta, null)
            });

            apontamentos.AddRange(apontamentosColeta);

            // The closing entry has no explicit value, so its Valor comes from the vehicle-prefix
            // node's Valor.
            apontamentos.Add(GerarApontamentoManual(setorManual, comando.DataExecucao, dtFirstApontamentoFinal, macroRegiao, macroOperacao, valorMacroVeiculoPrefixo, null));


            // Copies the macro's CRC, version, description and operation, and the setor's shift,
            // into the sheet.
            this.AdicionarInfosSetorManual(comando, setorManual, macroConfiguracao.CodigoMacro);

            // Status codes of 0 (no field node) and missing valid-value statuses are left out, so
            // entries without configured nodes get no flag identifiers.
            var codigoStatusConfig = apontamentos.Select(x => x.MacroStatusCampo).Where(x => x > 0).ToList();
            var codigoValorValidoConfig = apontamentos.Select(x => x.ValorValidoStatus).Where(x => x > 0).ToList();
            var listaFlag = GetFlagTecnologiaValorValido(codigoStatusConfig, codigoValorValidoConfig);

            // Numbers the distinct CodigoMacroFuncao values 1, 2, 3… in order of first appearance.
            // A null function code forms its own group.
            var sequenciaPorMacroFuncao = apontamentos.GroupBy(x => x.CodigoMacroFuncao).Select((x, index) => new { CodigoMacroFuncao = x.Key, Sequencia = index + 1 });

            foreach (var itemApontamento in apontamentos.Select((apontamento, index) => new { Apontamento = apontamento, Sequencia = index }))
            {
                var apontamento = itemApontamento.Apontamento;
                var mf = sequenciaPorMacroFuncao.FirstOrDefault(x => x.CodigoMacroFuncao == apontamento.CodigoMacroFuncao).Sequencia;
                var ms = itemApontamento.Sequencia;
                // Agrupamento concatenates the function's sequence with the entry's zero-based
                // index as text. An entry at index 4 whose function appeared second gets "24",
                // that is 24; at index 12 it gets 212.
                apontamento.Agrupamento = int.Parse($"{mf}{ms}");
                var listaFlagFiltrada = listaFlag.Where(x => x.CodigoStatus == apontamento.ValorValidoStatus);
                var listaFlagFiltradaStatus = listaFlag.Where(x => x.CodigoStatus == apontamento.MacroStatusCampo);
                // A status may map to several flag types, so the identifiers are joined with
                // commas.
                if (listaFlagFiltrada.Any())
                    apontamento.ValorValidoTipoFlag = string.Join(",", listaFlagFiltrada.Select(x => x.Identificador).ToArray());

                if (listaFlagFiltradaStatus.Any())
                    apontamento.TipoFlagCampo = string.Join(",", listaFlagFiltradaStatus.Select(x => x.Identificador).ToArray());
            }

            // Must run after the flag loop, because drivers are recognized by the TipoFlagCampo it
            // just set.
            this.CarregarMotoristas(setorManual, apontamentos);

            // CodigoSetorManual is still the unsaved sheet's value here; the collections are saved
            // together with the sheet below.
            setorManual.Coletas = veiculosColeta.Select(x => new SetorManualColeta
            {
                CodigoSetorManual = setorManual.Codigo,
                DataHoraInicio = x.DataHoraInicio,
                DataHoraFim = x.DataHoraFim,
                Processado = "F",
                Apagado = "F"
            }).ToList();

            // Each generated sheet starts with one Normal history row recording the requesting
            // user; a missing user code becomes 0.
            setorManual.Historicos = new List<SetorManualHistorico>
            {
                new SetorManualHistorico
                {
                    CodigoUsuario = comando.CodigoUsuario.GetValueOrDefault(),
                    DataHora = DateTime.Now,
                    Homologado = setorManual.Homologado,
                    NomeUsuario = comando.NomeUsuario,
                    Tipo = TiposHistoricos.Normal
                }
            };

            setorManual.Apontamentos = apontamentos.MapearListaPara<SetorManualApontamento>().ToList();

            // Saved here together with its entries, collections and history, so that the next
            // controle number generated for this vehicle sees this sheet.
            this.Repositorio.Adicionar(setorManual);
            this.Repositorio.SaveChanges();
        }

        /// <summary>
        /// Gerar novo setor realizado manual com status realizado conforme
        /// </summary>
        /// <param name="codigoSetor"></param>
        /// <param name="codigoVeiculo"></param>
        /// <param name="controle"></param>
        /// <param name="dataHoraSetor"></param>
        /// <param name="dataHoraFimMacro"></param>
        /// <param name="dataExecucao"></param>
        /// <param name="codigoStatus"></param>
        /// <returns></returns>
        private SetorRealizado GeraNovoSetorRealizado(int codigoSetor, int codigoVeiculo, string controle, DateTime dataHoraSetor, DateTime dataHoraFimMacro, DateTime dataExecucao, int codigoStatus)
        {
            // Builds a manual, realized-conforming sector with zero coordinates and TipoCriacao
            // "M". Its end time doubles as the finalization time. StatusAbertura comes from the
            // enum's GetHashCode.
            var setorRealizado = new SetorRealizado
            {
                CodigoSetor = codigoSetor,
                CodigoVeiculo = codigoVeiculo,
                Controle = controle,
                DataHoraInicio = dataHoraSetor,
                DataHoraFim = dataHoraFimMacro,
                DataExecucao = dataExecucao,
                StatusAbertura = StatusAberturaSetorRealizado.Manual_Recepção_Fornecedor.GetHashCode(),
                CodigoStatus = codigoStatus,
                Latitude = 0,
                Longitude = 0,
                DataHoraInsercao = DateTime.Now,
                Minerado = "F",
                Processado = ProcessadoFlagSetorRealizado.Reprocessamento.GetEnumDescription(),
                Status = StatusSetorRealizado.RealizadoConforme.GetEnumDescription(),
                DataHoraFinalizacao = dataHoraFimMacro,
                TipoCriacao = "M",
                InconformidadeTrena = "F",
                Inconformidade = "F"
            };

            // Saved here, not by the caller, so the returned object already has its database
            // Codigo.
            this.Repositorio.Adicionar(setorRealizado);
            this.Repositorio.SaveChanges();

            return setorRealizado;
        }

        /// <summary>
        /// Usado em todas manipulações de reprocessamento, não faz sentido ser chamada sem um setor realizado
        /// </summary>
        /// <param name="setorRealizado"></param>
        /// <param name="setorRealizadoNovo"></param>
        /// <param name="comando"></param>
        /// <param name="operacaoStatusSetor"></param>
        /// <param name="veiculosColeta"></param>
        private void AdicionarSetorManual(SetorRealizado setorRealizado, SetorRealizado setorRealizadoNovo, ReprocessarSetorComando comando, OperacoesStatusSetores operacaoStatusSetor, List<VeiculosColetaReprocessamento> veiculosColeta = null)
        {
            // Builds a new manual sheet from the records the vehicle stored under the original
            // realized sector's controle. Dates, homologation and controle come from the copied
            // sector when there is one. With a trip list, unedited start and end entries are
            // dropped, edited ones are retimed, and trips without entries get a new start/end
            // pair. The sheet is then saved at once.
            var codigoVeiculo = setorRealizado.CodigoVeiculo.GetValueOrDefault();
            // Reuses the copy's controle so sector and sheet match; otherwise a new controle is
            // generated even though the sheet links to the original sector.
            var controle = setorRealizadoNovo != null ? setorRealizadoNovo.Controle : this.GerarCodigoUnicoPorRD(codigoVeiculo, comando.DataExecucao);
            var dtMin = (setorRealizadoNovo ?? setorRealizado).DataHoraInicio;
            var dtMax = (setorRealizadoNovo ?? setorRealizado).DataHoraFim;
            // Only a status of exactly "H" makes the new sheet homologated.
            var homologado = (setorRealizadoNovo ?? setorRealizado).Status.Equals("H") ? TiposLogicos.True : TiposLogicos.False;
            var setorManual = this.GetNewSetorManual(comando, codigoVeiculo, dtMin, dtMax, controle, setorRealizadoNovo ?? setorRealizado, homologado);

            // Entries are always read from the original sector's session, even when the sheet will
            // link to the copy.
            var apontamentos = this.CarregarApontamentosOriginais(setorRealizado, codigoVeiculo, setorManual);
            var macrosArvores = this.CarregarSetorManualConfiguracaoMacrosArvore(operacaoStatusSetor);

            var macroConfiguracao = macrosArvores.FirstOrDefault();
            var macroCampoAtividade = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.MacroArvoreAtividade.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagCampo.CampoAtividade);
            var funcaoAtividade = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, macroCampoAtividade.Posicao.Substring(0, 2))).FirstOrDefault();
            var valorMacroInicioColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.IniciarColeta);
            var valorMacroFimColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.FinalizarColeta);

            // Without a trip list, as when called from AdicionaSetoresInexistentes, every original
            // entry is kept unchanged.
            if (veiculosColeta != null)
            {
                var codigosApontamentosIniColetaEditados = veiculosColeta.Select(x => x.CodigoApontamentoInicio);
                var codigosApontamentosFimColetaEditados = veiculosColeta.Select(x => x.CodigoApontamentoFim);
                // Start or end entries are kept only when a trip names their record code as
                // CodigoApontamentoInicio or CodigoApontamentoFim. All the fields of one record
                // share that code, so they stay or go together.
                apontamentos.RemoveAll(x => (x.CodigoValorValido == valorMacroInicioColeta.Codigo && !codigosApontamentosIniColetaEditados.Contains(x.CodigoTabelaRepositorio))
                  || (x.CodigoValorValido == valorMacroFimColeta.Codigo && !codigosApontamentosFimColetaEditados.Contains(x.CodigoTabelaRepositorio)));
            }

            // Takes the macro from the first remaining entry. With no entries, First throws, and
            // the exception reaches ExecutarComando's catch.
            var codigoMacro = apontamentos.Select(x => x.CodigoMacro).First();

            this.AdicionarInfosSetorManual(comando, setorManual, codigoMacro.Value);

            var setor = this.Repositorio.CarregarPorCodigo<Setor>(comando.CodigoSetor);

            // Unlike GerarNovaRDComSetorRealizado, the macro used here is the one from the
            // vehicle's own records, combined with the regional position from the first
            // configuration row.
            var regiaoFuncao = this.GetRegiaoFuncao(codigoMacro.Value, macrosArvores.FirstOrDefault().RegionalPosicao, setor.ChaveEstrangeira);

            // Only the first entry on the configured setor node gets the setor key with the
            // regional prefix stripped; later entries on that node keep their recorded value.
            var primeiroApontamentoIme =
               apontamentos.FirstOrDefault(x => x.CodigoMacroArvore == macrosArvores.FirstOrDefault().CodigoMacroArvoreSetor);

            if (primeiroApontamentoIme != null)
                primeiroApontamentoIme.Valor = regiaoFuncao != null ? Regex.Replace(setor.ChaveEstrangeira.Trim(), $"^{regiaoFuncao.Valor}", "") : string.Empty;

            // An edited entry takes the trip's start time if it is the trip's start record,
            // otherwise the trip's end time.
            foreach (var item in apontamentos)
            {
                if (veiculosColeta != null)
                {
                    var veiculoCorrente = veiculosColeta.FirstOrDefault(x => x.CodigoApontamentoInicio == item.CodigoTabelaRepositorio || x.CodigoApontamentoFim == item.CodigoTabelaRepositorio);
                    if (veiculoCorrente != null)
                        item.DataHoraApontamento = veiculoCorrente.CodigoApontamentoInicio == item.CodigoTabelaRepositorio
                            ? veiculoCorrente.DataHoraInicio
                            : veiculoCorrente.DataHoraFim;
                }
            }

            if (veiculosColeta != null)
            {
                // Trips with neither record code were not in the original records, so new start
                // and end entries are built for them.
                var veiculoColetaNotFound = veiculosColeta
                    .Where(x => !x.CodigoApontamentoInicio.HasValue && !x.CodigoApontamentoFim.HasValue).ToList();

                //Dar tratamento para coletas que não tinha apontamento ime. Adição de mais mais corpo da RD que ao reprocessar uma coleta que tinha sido criada a partir de uma RD
                veiculoColetaNotFound.ForEach(veiculoColeta =>
                {
                    // Anchors the new pair after the latest entry at or before the trip's start.
                    // When no entry is that early, IndexOf(null) returns -1 and the pair is
                    // inserted at position 0.
                    var ultimoApontamento = apontamentos.Where(x => x.DataHoraApontamento <= veiculoColeta.DataHoraInicio).OrderBy(x => x.DataHoraApontamento).LastOrDefault();

                    List<SetorManualApontamentoDto> apontamentosColeta = new List<SetorManualApontamentoDto>
                    {
                        GerarApontamentoManual(setorManual, comando.DataExecucao, veiculoColeta.DataHoraInicio, macroCampoAtividade, funcaoAtividade, valorMacroInicioColeta, null),
                        GerarApontamentoManual(setorManual, comando.DataExecucao, veiculoColeta.DataHoraFim, macroCampoAtividade, funcaoAtividade, valorMacroFimColeta, null)
                    };

                    // Entries inserted for one trip shift positions, so each later trip looks up
                    // its anchor again in the updated list.
                    var posicaoUltimoApontamento = apontamentos.IndexOf(ultimoApontamento);
                    apontamentos.InsertRange(posicaoUltimoApontamento + 1, apontamentosColeta);
                });
            }

            // Sequencing and flags are computed only after all insertions, so the inserted entries
            // are numbered and flagged like the others.
            var sequenciaPorMacroFuncao = apontamentos.GroupBy(x => x.CodigoMacroFuncao).Select((x, index) => new { CodigoMacroFuncao = x.Key, Sequencia = index + 1 });
            var codigoStatusConfig = apontamentos.Select(x => x.MacroStatusCampo).Where(x => x > 0).ToList();
            var codigoValorValidoConfig = apontamentos.Select(x => x.ValorValidoStatus).Where(x => x > 0).ToList();
            var listaFlag = GetFlagTecnologiaValorValido(codigoStatusConfig, codigoValorValidoConfig);

            foreach (var itemApontamento in apontamentos.Select((apontamento, index) => new { Apontamento = apontamento, Sequencia = index }))
            {
                var apontamento = itemApontamento.Apontamento;

                // Finds the vehicle's first odometer reading strictly after the entry's time; one
                // query per entry.
                var hodometroMemoria = this.Repositorio.CarregarTodos<VeiculoHodometro>()
                    .AsQueryable()
                    .Where(r =>
                    r.CodigoVeiculo == setorManual.CodigoVeiculo
                    && r.DataHora != null
                    && r.DataHora.Value > apontamento.DataHoraApontamento)
                    .OrderBy(x => x.DataHora.Value)
                    .FirstOrDefault();

                var codigoMacroFuncao = sequenciaPorMacroFuncao.FirstOrDefault(x => x.CodigoMacroFuncao == apontamento.CodigoMacroFuncao).Sequencia;
                var ms = itemApontamento.Sequencia;

                if (hodometroMemoria != null)
                {
                    // The odometer value is truncated to int, and missing values become 0. Entries
                    // with no later reading keep the odometer values they already had.
                    apontamento.VeiculoHodometro = hodometroMemoria.Hodometro.HasValue ? (int)hodometroMemoria.Hodometro.Value : 0;
                    apontamento.VeiculoHodometroPulsoAcumulado = hodometroMemoria.PulsosAcumulados != null ? hodometroMemoria.PulsosAcumulados.Value : 0;
                }

                // Same concatenated grouping number as in GerarNovaRDComSetorRealizado: function
                // sequence followed by zero-based position.
                apontamento.Agrupamento = int.Parse($"{codigoMacroFuncao}{ms}");
                var listaFlagFiltrada = listaFlag.Where(x => x.CodigoStatus == apontamento.ValorValidoStatus);
                var listaFlagFiltradaStatus = listaFlag.Where(x => x.CodigoStatus == apontamento.MacroStatusCampo);

                if (listaFlagFiltrada.Any())
                    apontamento.ValorValidoTipoFlag = string.Join(",", listaFlagFiltrada.Select(x => x.Identificador).ToArray());

                if (listaFlagFiltradaStatus.Any())
                    apontamento.TipoFlagCampo = string.Join(",", listaFlagFiltradaStatus.Select(x => x.Identificador).ToArray());
            }

            // Collections are only created when trips were supplied; a sheet made for a dropped
            // realized run has none.
            if (veiculosColeta != null)
            {
                setorManual.Coletas = veiculosColeta.Select(x => new SetorManualColeta
                {
                    DataHoraInicio = x.DataHoraInicio,
                    DataHoraFim = x.DataHoraFim,
                    Processado = "F",
                    Apagado = "F"
                }).ToList();
            }

            setorManual.Historicos = new List<SetorManualHistorico>
            {
                new SetorManualHistorico
                {
                    CodigoUsuario = comando.CodigoUsuario.GetValueOrDefault(),
                    DataHora = DateTime.Now,
                    Homologado = setorManual.Homologado,
                    NomeUsuario = comando.NomeUsuario,
                    Tipo = TiposHistoricos.Normal
                }
            };

            // Runs after the flag loop so TipoFlagCampo already identifies the driver entries.
            this.CarregarMotoristas(setorManual, apontamentos);

            setorManual.Apontamentos = apontamentos.MapearListaPara<SetorManualApontamento>().ToList();
            // Saved at once, together with its entries, collections and history, so a later
            // GerarCodigoUnicoPorRD for the same vehicle and date counts this sheet's controle.
            this.Repositorio.Adicionar(setorManual);
            this.Repositorio.SaveChanges();
        }

        /// <summary>
        /// Versions an existing sheet in place. Its live entries and collections are soft-deleted,
        /// copies of the entries are edited like in AdicionarSetorManual and added back as new rows
        /// under the new version, and new collections and a history row are added. Nothing is saved
        /// here; the SaveChanges after each vehicle in ExecutarComando persists it.
        /// </summary>
        private void GerarNovaVersaoSetorManual(List<VeiculosColetaReprocessamento> veiculosColeta, SetorManual setorManual, SetorRealizado setorRealizadoNovo, ReprocessarSetorComando comando, OperacoesStatusSetores operacaoStatusSetor)
        {
            //Inativar versao antiga da RD
            setorManual.DataHoraModificado = DateTime.Now;
            // Adds Atualizado_Manual.GetHashCode() to the sheet's version; the new entries below
            // take this version, the soft-deleted ones keep the old one.
            setorManual.VersaoRecuperacao = setorManual.VersaoRecuperacao + VersaoRecuperacao.Atualizado_Manual.GetHashCode();
            setorManual.RecuperarRdOriginal = TiposLogicos.False;
            setorManual.CodigoSetor = comando.CodigoSetor;

            // Only when the realized sector was copied does the sheet move to the copy; on the
            // in-place path it keeps pointing at the updated original.
            if (setorRealizadoNovo != null)
                setorManual.CodigoSetorRealizado = setorRealizadoNovo.Codigo;

            var macrosArvores = CarregarSetorManualConfiguracaoMacrosArvore(operacaoStatusSetor);

            var macroConfiguracao = macrosArvores.FirstOrDefault();
            var macroCampoAtividade = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.MacroArvoreAtividade.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagCampo.CampoAtividade);
            var funcaoAtividade = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarergarMacroArvorePorPosicao(macroConfiguracao.CodigoMacro, macroCampoAtividade.Posicao.Substring(0, 2))).FirstOrDefault();
            var valorMacroInicioColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.IniciarColeta);
            var valorMacroFimColeta = GetMacroArvore(macrosArvores, Contexto.Setores.Tipos.MacroTipo.Valor.GetEnumDescription(), (int)Contexto.Setores.Tipos.ApontamentoFlagPosicaoVetor.FlagValorValido.FinalizarColeta);

            // Only entries not already deleted are copied, so entries from earlier versions are
            // not brought back.
            var apontamentoOriginal = this.Repositorio
                .CarregarTodos<SetorManualApontamento>()
                .AsQueryable()
                .Where(r => r.CodigoSetorManual == setorManual.Codigo && r.Apagado == TiposLogicos.False)
                .ToList();

            // Inativar apontamentos SetorManual anteriores
            foreach (var item in apontamentoOriginal)
            {
                item.Apagado = TiposLogicos.True;
                this.Repositorio.Atualizar(item);
            }

            // The copies are made after the originals are flagged, so each copy starts with
            // Apagado true; it is reset to false in the loop below.
            var newApontamentos = apontamentoOriginal.Select(x => x.GetCopy()).ToList();
            var codigosApontamentosIniColetaEditados = veiculosColeta.Select(x => x.CodigoApontamentoInicio);
            var codigosApontamentosFimColetaEditados = veiculosColeta.Select(x => x.CodigoApontamentoFim);

            // Here the trips' record codes are compared with the sheet entry's own Codigo, not
            // with CodigoTabelaRepositorio as in AdicionarSetorManual.
            newApontamentos.RemoveAll(x => (x.CodigoValorValido == valorMacroInicioColeta.Codigo && !codigosApontamentosIniColetaEditados.Contains(x.Codigo))
                     || (x.CodigoValorValido == valorMacroFimColeta.Codigo && !codigosApontamentosFimColetaEditados.Contains(x.Codigo)));

            // The macro comes from the first configuration row, not from the entries.
            var codigoConfigFirstMacro = macrosArvores.Select(x => x.CodigoMacro).First();

            var setor = this.Repositorio.CarregarPorCodigo<Setor>(comando.CodigoSetor);

            var regiaoFuncao = this.GetRegiaoFuncao(codigoConfigFirstMacro, macrosArvores.FirstOrDefault().RegionalPosicao, setor.ChaveEstrangeira);

            this.AdicionarInfosSetorManual(comando, setorManual, codigoConfigFirstMacro);

            var primeiroApontamentoIme = newApontamentos.FirstOrDefault(x => x.CodigoMacroArvore == macrosArvores.FirstOrDefault().CodigoMacroArvoreSetor);

            if (primeiroApontamentoIme != null)
                primeiroApontamentoIme.Valor = regiaoFuncao != null ? Regex.Replace(setor.ChaveEstrangeira.Trim(), $"^{regiaoFuncao.Valor}", "") : string.Empty;

            foreach (var item in newApontamentos)
            {
                var veiculoColeta = veiculosColeta.FirstOrDefault(x => x.CodigoApontamentoInicio == item.Codigo || x.CodigoApontamentoFim == item.Codigo);
                if (veiculoColeta != null)
                    item.DataHoraApontamento = veiculoColeta.CodigoApontamentoInicio == item.Codigo
                        ? veiculoColeta.DataHoraInicio
                        : veiculoColeta.DataHoraFim;
            }

            // Same insertion rule as in AdicionarSetorManual. The pair is inserted after the
            // latest entry at or before the trip start, or at position 0 when none is that early,
            // and is first converted to entities.
            veiculosColeta
                .Where(x => !x.CodigoApontamentoInicio.HasValue && !x.CodigoApontamentoFim.HasValue)
                .ToList()
                .ForEach(veiculoColeta =>
                {
                    //Dar tratamento para coletas que não tinha apontamento ime. Adição de mais mais corpo da RD que ao reprocessar uma coleta que tinha sido criada a partir de uma RD
                    var ultimoApontamento = newApontamentos.Where(x => x.DataHoraApontamento <= veiculoColeta.DataHoraInicio).OrderBy(x => x.DataHoraApontamento).LastOrDefault();

                    List<SetorManualApontamentoDto> apontamentosColeta = new List<SetorManualApontamentoDto>
                    {
                        GerarApontamentoManual(setorManual, comando.DataExecucao, veiculoColeta.DataHoraInicio, macroCampoAtividade, funcaoAtividade, valorMacroInicioColeta, null),
                        GerarApontamentoManual(setorManual, comando.DataExecucao, veiculoColeta.DataHoraFim, macroCampoAtividade, funcaoAtividade, valorMacroFimColeta, null)
                    };

                    var posicaoUltimoApontamento = newApontamentos.IndexOf(ultimoApontamento);
                    newApontamentos.InsertRange(posicaoUltimoApontamento + 1, apontamentosColeta.MapearListaPara<SetorManualApontamento>());
                });

            // The sheet's navigation collections may be null on a loaded entity, so they are
            // created before the new rows are added.
            if (setorManual.Apontamentos == null)
                setorManual.Apontamentos = new List<SetorManualApontamento>();

            var codigoStatusConfig = newApontamentos.Select(x => x.MacroStatusCampo).Where(x => x > 0).ToList();
            var codigoValorValidoConfig = newApontamentos.Select(x => x.ValorValidoStatus).Where(x => x > 0).ToList();
            var listaFlag = GetFlagTecnologiaValorValido(codigoStatusConfig, codigoValorValidoConfig);

            var sequenciaPorMacroFuncao = newApontamentos.GroupBy(x => x.CodigoMacroFuncao).Select((x, index) => new { CodigoMacroFuncao = x.Key, Sequencia = index + 1 });

            foreach (var itemApontamento in newApontamentos.Select((apontamento, index) => new { Apontamento = apontamento, Sequencia = index }))
            {
                var apontamento = itemApontamento.Apontamento;
                var mf = sequenciaPorMacroFuncao.FirstOrDefault(x => x.CodigoMacroFuncao == apontamento.CodigoMacroFuncao).Sequencia;
                var ms = itemApontamento.Sequencia;
                var listaFlagFiltrada = listaFlag.Where(x => x.CodigoStatus == apontamento.ValorValidoStatus);
                var listaFlagFiltradaStatus = listaFlag.Where(x => x.CodigoStatus == apontamento.MacroStatusCampo);
                if (listaFlagFiltrada.Any())
                    apontamento.ValorValidoTipoFlag = string.Join(",", listaFlagFiltrada.Select(x => x.Identificador).ToArray());

                if (listaFlagFiltradaStatus.Any())
                    apontamento.TipoFlagCampo = string.Join(",", listaFlagFiltradaStatus.Select(x => x.Identificador).ToArray());

                // Resetting Codigo to 0 and Apagado to false makes each copy a new live row
                // instead of an update to the soft-deleted original.
                apontamento.Codigo = 0;
                apontamento.Agrupamento = int.Parse($"{mf}{ms}");
                apontamento.Apagado = TiposLogicos.False;
                apontamento.VersaoRecuperacao = setorManual.VersaoRecuperacao;
                setorManual.Apontamentos.Add(apontamento);
                this.Repositorio.Adicionar(apontamento);
            }

            //Inativar versao antiga da Col
            var setorManualColeta = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetorManualColetaPorCodigoSetorManual(setorManual.Codigo)).ToList();
            // Every collection row of the sheet returned by the specification is set to "T", then
            // the command's trips are added again as new rows.
            setorManualColeta?.ForEach(x =>
            {
                x.Apagado = "T";
                this.Repositorio.Atualizar(x);
            });

            if (setorManual.Coletas == null)
                setorManual.Coletas = new List<SetorManualColeta>();

            veiculosColeta.ForEach(x =>
            {
                var s = new SetorManualColeta
                {
                    CodigoSetorManual = setorManual.Codigo,
                    DataHoraInicio = x.DataHoraInicio,
                    DataHoraFim = x.DataHoraFim,
                    Processado = "F",
                    Apagado = "F"
                };
                setorManual.Coletas.Add(s);
                this.Repositorio.Adicionar(s);
            });

            if (setorManual.Historicos == null)
                setorManual.Historicos = new List<SetorManualHistorico>();

            // The new history row records the sheet's homologation state after this change.
            var sh = new SetorManualHistorico()
            {
                CodigoSetorManual = setorManual.Codigo,
                CodigoUsuario = comando.CodigoUsuario.GetValueOrDefault(),
                DataHora = DateTime.Now,
                Homologado = setorManual.Homologado,
                NomeUsuario = comando.NomeUsuario,
                Tipo = TiposHistoricos.Normal
            };

            setorManual.Historicos.Add(sh);

            this.Repositorio.Adicionar(sh);
            // The sheet is marked for update; its versioned children were added to the repository
            // one by one above.
            this.Repositorio.Atualizar(setorManual);
        }

        /// <summary>
        /// Retorna a primeira macro árvore da lista de configurações com o tipo e a posição de vetor informados, ou null quando não houver
        /// </summary>
        /// <param name="macrosArvores"></param>
        /// <param name="macroArvoreTipo"></param>
        /// <param name="posicaoVetor"></param>
        /// <returns></returns>
        private MacroArvore GetMacroArvore(List<SetorManualConfiguracaoDto> macrosArvores, string macroArvoreTipo, int posicaoVetor)
        {
            // A configuration DTO with no flag position has PosicaoVetor null, which
            // GetValueOrDefault turns into 0. A call with position 0 therefore matches nodes
            // without flags.
            return macrosArvores.Where(x => x.MacroArvoreTipo == macroArvoreTipo && x.PosicaoVetor.GetValueOrDefault() == posicaoVetor)
                .Select(ParseToMacroArvore).FirstOrDefault();
        }

        /// <summary>
        /// Inválida os alarmes antigos caso a viagem seja alterada
        /// </summary>
        /// <param name="veiculosColeta"></param>
        private void InvalidaAlarmeQuebraPlanejamento(List<VeiculosColetaReprocessamento> veiculosColeta)
        {
            // Alarms for each trip are loaded and set to "I" one trip at a time; the same alarm
            // can be updated twice when trip windows overlap.
            veiculosColeta.ForEach(veiculoAlarme =>
            {
                var alarmeEventos = this.CarregarListaAlarmes(veiculoAlarme.CodigoVeiculo, veiculoAlarme.DataHoraInicio, veiculoAlarme.DataHoraFim);
                alarmeEventos.ForEach(x =>
                {
                    x.Status = "I";
                    this.Repositorio.Atualizar(x);
                });
            });
        }

        /// <summary>
        /// Handles realized runs of this setor and date that the command no longer covers. Manual
        /// runs are marked deleted. Runs without a matching manual sheet are replaced by a manual
        /// copy with a generated sheet. Runs with a matching sheet are detached from the setor.
        /// </summary>
        private void AdicionaSetoresInexistentes(ReprocessarSetorComando comando, OperacoesStatusSetores operacaoStatusSetor)
        {
            var listaCodigoVeiculo = comando.VeiculosColetas.Select(x => x.CodigoVeiculo).ToList();
            var listaCodigosSetorRealizado = comando.VeiculosColetas.Select(x => x.CodigoSetorRealizado).ToList();
            var setoresRealizados = this.Repositorio.CarregarTodos<SetorRealizado>().AsQueryable();
            var processadoFlagSetorRealizado = ProcessadoFlagSetorRealizado.Deletado.GetEnumDescription();

            // A run counts as removed when it is finished, not deleted, of this setor and date,
            // and either its vehicle is absent from the command or none of the trips names its
            // code. The CodigoSetorRealizado values read here include those set during
            // reprocessing.
            var setoresRealizadosRemovidos = setoresRealizados
                .Where(setorRealizado =>
                    setorRealizado.DataExecucao == comando.DataExecucao
                    && (!listaCodigoVeiculo.Contains(setorRealizado.CodigoVeiculo ?? 0)
                    || (listaCodigoVeiculo.Contains(setorRealizado.CodigoVeiculo ?? 0) && !listaCodigosSetorRealizado.Contains(setorRealizado.Codigo)))
                    && setorRealizado.Processado != processadoFlagSetorRealizado
                    && setorRealizado.DataHoraFim.HasValue
                    && setorRealizado.CodigoSetor == comando.CodigoSetor)
                .DistinctBy(sr => sr.Codigo);

            List<int> listaCodigoSetorRealizado = setoresRealizadosRemovidos.Select(x => x.Codigo).ToList();

            List<SetorManual> setoresManuais = this.Repositorio
                .CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetorManualPorCodigosSetorRealizados(listaCodigoSetorRealizado)).ToList();

            setoresRealizadosRemovidos.ToList()
                .ForEach(setorRealizadoAntigo =>
                {
                    // Runs already created manually (TipoCriacao "M") are simply flagged deleted,
                    // with no copy or sheet.
                    if(setorRealizadoAntigo.TipoCriacao.Equals("M"))
                    {
                        setorRealizadoAntigo.Processado = ProcessadoFlagSetorRealizado.Deletado.GetEnumDescription();
                    }
                    else if (!setoresManuais.Any(sm =>
                             sm.CodigoSetorRealizado == setorRealizadoAntigo.Codigo &&
                             sm.Controle == setorRealizadoAntigo.Controle))
                    {
                        // The original is retired as deleted, and a copy with no setor and the
                        // Alterado flag takes its place, with a manual sheet built from the
                        // original's records.
                        setorRealizadoAntigo.Status = StatusSetorRealizado.RealizadoConforme.GetEnumDescription();
                        setorRealizadoAntigo.Processado = processadoFlagSetorRealizado;

                        // CodigoSetor null makes the copy belong to no setor. Without a sheet,
                        // CopiaSetorRealizado generates a fresh controle for it.
                        var setorRealizadoCopia = this.CopiaSetorRealizado(comando.DataExecucao, setorRealizadoAntigo.CodigoVeiculo.GetValueOrDefault(), setorRealizadoAntigo, null, null, ProcessadoFlagSetorRealizado.Alterado);
                        this.Repositorio.Adicionar(setorRealizadoCopia);
                        // Saved before AdicionarSetorManual so the copy's Codigo and controle are
                        // set when the sheet links to them.
                        this.Repositorio.SaveChanges();

                        this.AdicionarSetorManual(setorRealizadoAntigo, setorRealizadoCopia, comando, operacaoStatusSetor);
                    }
                    else
                    {
                        // A run whose sheet shares its controle is kept, but it no longer belongs
                        // to this setor or its fulfilment.
                        setorRealizadoAntigo.CodigoSetor = null;
                        setorRealizadoAntigo.CodigoSetorCumprimento = null;
                        setorRealizadoAntigo.Processado = ProcessadoFlagSetorRealizado.Alterado.GetEnumDescription();
                    }

                    this.Repositorio.Atualizar(setorRealizadoAntigo);

                });
        }

        private void FinalizaAlarmeSetorDescumprido(int codigoSetor, DateTime dataExecucao)
        {
            // Only the first alarm returned by the specification is closed. There is no Atualizar
            // call; the change relies on the SaveChanges that follows in ExecutarComando.
            var descumprido = this.Repositorio
                .CarregarPorEspecificacoes(SetoresEspecificacao.CarregarSetoresDescumpridosAlarmes(codigoSetor, dataExecucao)).FirstOrDefault();

            if (descumprido != null)
            {
                descumprido.Status = StatusSetorDescumpridoAlarme.Encerrado.GetEnumDescription();
            }
        }

        private SetorManual GetNewSetorManual(ReprocessarSetorComando comando, int codigoVeiculo, DateTime? dataHoraInicio,
            DateTime? dataHoraFim, string controle, SetorRealizado setorRealizado, TiposLogicos homologado)
        {
            // Builds the unsaved sheet header. The realized sector must already have its Codigo,
            // and the version starts at Atualizado_Manual.GetHashCode().
            return new SetorManual
            {
                VersaoRecuperacao = VersaoRecuperacao.Atualizado_Manual.GetHashCode(),
                CodigoEmpresa = comando.CodigoEmpresa.GetValueOrDefault(),
                CodigoSetor = comando.CodigoSetor,
                DataHoraInsercao = DateTime.Now,
                DataExecucao = comando.DataExecucao,
                CodigoVeiculo = codigoVeiculo,
                Controle = controle,
                CodigoSetorRealizado = setorRealizado.Codigo,
                DataHoraInicio = dataHoraInicio,
                DataHoraFim = dataHoraFim,
                Homologado = homologado,
                Apagado = TiposLogicos.False,
                DataHoraModificado = DateTime.Now,
                RecuperarRdOriginal = TiposLogicos.False
            };
        }

        private OperacoesStatusSetores GetOperacaostatusSetores(ReprocessarSetorComando comando)
        {
            var operacaoSetors = this.Repositorio.CarregarTodos<OperacaoSetor>().AsQueryable();
            var operacoesStatusSetores = this.Repositorio.CarregarTodos<OperacoesStatusSetores>().AsQueryable();

            // Picks the first status, among the operations linked to the setor, whose
            // FinalizaSetor equals the True description; with several matches, which one comes
            // first is not ordered.
            return operacaoSetors
                .Join(operacoesStatusSetores, os => os.CodigoOperacao, oss => oss.CodigoOperacao, (os, oss) => new { os, oss })
                .Where(x => x.oss.FinalizaSetor.Equals(TiposLogicos.True.GetEnumDescription()) && x.os.CodigoSetor == comando.CodigoSetor)
                .Select(x => x.oss)
                .FirstOrDefault();
        }

        /// <summary>
        /// Copies macro metadata and the setor's shift into the sheet. Both lookups must find a
        /// row. A setor without an active agenda period makes turno null, and reading it throws
        /// into ExecutarComando's catch.
        /// </summary>
        private void AdicionarInfosSetorManual(ReprocessarSetorComando comando, SetorManual setorManual, int codigoMacro)
        {
            var macro = this.Repositorio.CarregarPorCodigo<Macros>(codigoMacro);
            var turno = this.CarregarPeriodoSetor(comando.CodigoSetor);

            // A null CRC becomes an empty string rather than null.
            setorManual.CRC = macro.CRC?.ToString() ?? string.Empty;
            setorManual.Versao = macro.Versao;
            setorManual.MacroDescricao = macro.Descricao;
            setorManual.MacroDescricao = macro.Descricao;
            setorManual.CodigoMacro = codigoMacro;
            setorManual.CodigoOperacao = macro.CodigoOperacao;
            setorManual.Turno = turno.Descricao;
            setorManual.CodigoTurno = turno.Codigo;
        }

        /// <summary>
        /// Looks for a node of the macro exactly two characters deeper than the given position and
        /// starting with it, whose Valor is a prefix of the setor's key. For the position "0102"
        /// only six-character positions such as "010203" qualify.
        /// </summary>
        private MacroArvore GetRegiaoFuncao(int codigoMacro, string posicao, string chaveEstrangeiraSetor)
        {
            // The position is trimmed to get its length, but StartsWith below uses the untrimmed
            // position.
            var numeroPosicoes = (posicao.Trim().Length) + 2;

            return this.Repositorio
                .CarregarTodos<MacroArvore>()
                .AsQueryable()
                .FirstOrDefault(r => r.CodigoMacro == codigoMacro
                && r.Posicao.Trim() != null
                && r.Posicao.Trim() != string.Empty
                && r.Posicao.Trim().Length == numeroPosicoes
                && r.Posicao.Trim().StartsWith(posicao) &&
                         chaveEstrangeiraSetor.StartsWith(r.Valor.Trim()));
        }

        /// <summary>
        /// Turns one configuration DTO into a detached MacroArvore holding the node fields. A null
        /// DTO gives code 0 and null fields.
        /// </summary>
        private MacroArvore ParseToMacroArvore(SetorManualConfiguracaoDto setorManualConfiguracao)
        {
            return new MacroArvore
            {
                Codigo = setorManualConfiguracao?.CodigoMacroArvore ?? 0,
                Status = setorManualConfiguracao?.MacroArvoreStatus,
                Posicao = setorManualConfiguracao?.MacroArvorePosicao,
                Tipo = setorManualConfiguracao?.MacroArvoreTipo,
                Descricao = setorManualConfiguracao?.MacroArvoreDescricao,
                Valor = setorManualConfiguracao?.MacroArvoreValor,
            };
        }

        /// <summary>
        ///     Carregar alarme eventos
        /// </summary>
        private List<VeiculoAlarme> CarregarListaAlarmes(int codigoVeiculo, DateTime dtMin, DateTime dtMax)
        {
            var alarmesEventos = this.Repositorio.CarregarTodos<AlarmeEvento>().AsQueryable();
            var veiculosAlarmes = this.Repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarPorCodigoVeiculo(codigoVeiculo)).AsQueryable();

            // Returns the vehicle's alarms whose event notifies realized setores, whose time lies
            // within the inclusive window, that are tied to a setor fulfilment and are not
            // resolved, newest first.
            return alarmesEventos.Join(veiculosAlarmes, ae => ae.Codigo, va => va.CodigoAlarmeEvento, (ae, va) => new { ae, va })
                .Where(x => x.ae.NotificarRastSetores.Equals(TiposLogicos.True.GetEnumDescription())
                        && x.va.DataHoraAlarme >= dtMin
                        && x.va.DataHoraAlarme <= dtMax
                        && x.va.CodigoSetorCumprimento.HasValue
                        && x.va.Status.Equals(StatusVeiculoAlarme.Resolvido.GetEnumDescription()) == false)
                .OrderByDescending(x => x.va.DataHoraAlarme)
                .Select(x => x.va)
                .ToList();
        }

        /// <summary>
        ///  Marca como deletados os setores realizados de outros setores que se sobrepõem às coletas reprocessadas
        /// </summary>
        /// <param name="comando"></param>
        private void DesativaOutrosSetoresRealizados(ReprocessarSetorComando comando)
        {
            // Retires realized sectors of other setores that cover any trip start. Then every
            // other non-deleted realized sector sharing a retired sector's setor and date is
            // flagged for reprocessing.
            var processadoDeletado = ProcessadoFlagSetorRealizado.Deletado.GetEnumDescription();

            var setoresRealizados = this.Repositorio.CarregarTodos<SetorRealizado>().Where(x => x.Processado.Equals(processadoDeletado) == false).AsQueryable();
            IEnumerable<SetorRealizado> setorsRealizadosAfetados = Enumerable.Empty<SetorRealizado>();

            // Trips sharing vehicle and start time are checked once.
            comando.VeiculosColetas
                .DistinctBy(x => new { x.CodigoVeiculo, x.DataHoraInicio })
                .ToList()
                .ForEach(x =>
                {
                    // A sector overlaps when its window contains the trip's start, inclusively;
                    // trips that only end inside a sector do not retire it. Union drops sectors
                    // matched by several trips.
                    setorsRealizadosAfetados = setorsRealizadosAfetados.Union(setoresRealizados.Where(setorRealizado =>
                        setorRealizado.DataHoraInicio <= x.DataHoraInicio
                        && setorRealizado.DataHoraFim >= x.DataHoraInicio
                        && setorRealizado.CodigoVeiculo == x.CodigoVeiculo
                        && setorRealizado.DataHoraFim.HasValue
                        && setorRealizado.CodigoSetor != comando.CodigoSetor));
                });

            // The deferred union is materialized once here, before the entities are changed.
            List<SetorRealizado> setores = setorsRealizadosAfetados.ToList();

            foreach (SetorRealizado setorRealizado in setores)
            {
                setorRealizado.Processado = processadoDeletado;
                setorRealizado.Status = StatusSetorRealizado.RealizadoConforme.GetEnumDescription();
                Repositorio.Atualizar(setorRealizado);
            }

            IEnumerable<SetorRealizado> setoresAfetadosDisponiveis = Enumerable.Empty<SetorRealizado>();
            // Collects sibling sectors of the same setor and date as each retired one, excluding
            // that sector itself.
            setores.ForEach(x =>
               {
                   setoresAfetadosDisponiveis = setoresAfetadosDisponiveis.Union(setoresRealizados.Where(setorRealizado =>
                        setorRealizado.CodigoSetor == x.CodigoSetor
                        && setorRealizado.DataExecucao == x.DataExecucao
                        && setorRealizado.Codigo != x.Codigo
                        && setorRealizado.Processado != processadoDeletado));
               });
            var setoresRealizadosAfetadosDisponiveis = setoresAfetadosDisponiveis.ToList();

            // Siblings are only re-flagged as Reprocessamento, not deleted.
            foreach (SetorRealizado setorRealizado in setoresRealizadosAfetadosDisponiveis)
            {
                setorRealizado.Processado = ProcessadoFlagSetorRealizado.Reprocessamento.GetEnumDescription();
                Repositorio.Atualizar(setorRealizado);
            }
        }

        /// <summary>
        /// Cópia simples de Setor realizado com atualelizações p/ reprocessamento
        /// </summary>
        /// <param name="dataExecucao"></param>
        /// <param name="codigoVeiculo"></param>
        /// <param name="setorRealizado"></param>
        /// <param name="setorManual"></param>
        /// <param name="codigoSetor"></param>
        /// <param name="flagProcessado"></param>
        /// <returns></returns>
        private SetorRealizado CopiaSetorRealizado(DateTime dataExecucao, int codigoVeiculo, SetorRealizado setorRealizado, SetorManual setorManual, int? codigoSetor, ProcessadoFlagSetorRealizado flagProcessado)
        {
            // Returns an unsaved copy of the sector, linked to the given setor (possibly null)
            // with cleared fulfilment, realized-conforming status, the given processed flag,
            // TipoCriacao "M", and the sheet's controle or a newly generated one.
            var setorRealizadoCopia = setorRealizado.GetCopy();

            // Codigo 0 makes the repository insert the copy as a new row when the caller adds it.
            setorRealizadoCopia.Codigo = 0;
            setorRealizadoCopia.CodigoSetorCumprimento = null;
            setorRealizadoCopia.CodigoSetor = codigoSetor;
            setorRealizadoCopia.DataHoraInsercao = DateTime.Now;
            setorRealizadoCopia.Status = StatusSetorRealizado.RealizadoConforme.GetEnumDescription();
            setorRealizadoCopia.Processado = flagProcessado.GetEnumDescription();
            // Without a sheet, GerarCodigoUnicoPorRD is called for the given vehicle, so the copy
            // gets the next free manual controle for that day.
            setorRealizadoCopia.Controle = setorManual?.Controle ?? GerarCodigoUnicoPorRD(codigoVeiculo, dataExecucao);
            setorRealizadoCopia.TipoCriacao = "M";

            return setorRealizadoCopia;
        }

        /// <summary>
        /// Gera um apontemnto manual genérico apartir das configurações
        /// </summary>
        /// <param name="setorManual"></param>
        /// <param name="dataExecucao"></param>
        /// <param name="dataApontamento"></param>
        /// <param name="macroArvoreAtividade"></param>
        /// <param name="macroArvoreFuncao"></param>
        /// <param name="macroArvoreValorValido"></param>
        /// <param name="valor"></param>
        /// <returns></returns>
        private static SetorManualApontamentoDto GerarApontamentoManual(SetorManual setorManual, DateTime dataExecucao, DateTime dataApontamento, MacroArvore macroArvoreAtividade, MacroArvore macroArvoreFuncao, MacroArvore macroArvoreValorValido, string valor = null, int agrupamento = 0)
        {
            // Builds an entry DTO from up to three tree nodes. The valid-value node's Valor
            // overrides the explicit valor. A missing field node gives code 0 and status 0, and
            // that status is later skipped for flags. Odometers start at 0, and the version is
            // copied from the sheet.
            return new SetorManualApontamentoDto
            {
                CodigoSetorManual = setorManual.Codigo,
                CodigoMacroArvore = macroArvoreAtividade?.Codigo ?? 0,
                CodigoMacroFuncao = macroArvoreFuncao?.Codigo,
                TipoValor = TiposValores.Texto,
                Valor = macroArvoreValorValido?.Valor ?? valor,
                DataHoraApontamento = dataApontamento,
                ValorValidoDescricao = macroArvoreValorValido?.Descricao,
                ValorValidoPosicaoCampo = macroArvoreValorValido?.Posicao,
                ValorValidoStatus = macroArvoreValorValido?.Status,
                CodigoValorValido = macroArvoreValorValido?.Codigo,
                Apagado = TiposLogicos.False,
                MacroDescricaoCampo = macroArvoreAtividade?.Descricao,
                MacroPosicaoCampo = macroArvoreAtividade?.Posicao,
                MacroStatusCampo = macroArvoreAtividade?.Status ?? 0,
                NomeMacroFuncao = macroArvoreFuncao?.Descricao ?? string.Empty,
                PosicaoMacroFuncao = macroArvoreFuncao?.Posicao ?? string.Empty,
                VersaoRecuperacao = setorManual.VersaoRecuperacao,
                DataExecucao = dataExecucao,
                Hodometro1 = 0,
                Hodometro2 = 0,
                Horimetro = 0,
                Agrupamento = agrupamento
            };
        }

        /// <summary>
        /// Fills the sheet's driver names and registrations from entries flagged as driver. Values
        /// are looked up among the company's drivers, each registration is counted once, and names
        /// and registrations are stored comma-joined in matching order.
        /// </summary>
        private void CarregarMotoristas(SetorManual setorManual, IList<SetorManualApontamentoDto> listaApontamentos)
        {
            var motoristaEspecificacao = SetoresEspecificacao.CarregarMotoristasPorCodigoEmpresa(setorManual.CodigoEmpresa);
            var motoristas = this.Repositorio.CarregarPorEspecificacoes(motoristaEspecificacao);
            var nomeMotorista = new List<string>();
            var matriculaMotorista = new List<string>();

            foreach (var apontamento in listaApontamentos)
            {
                // The registration list also prevents looking up the same driver twice.
                if (apontamento.TipoFlagCampo == Identificadores.Motorista.GetEnumDescription() && !matriculaMotorista.Contains(apontamento.Valor))
                {
                    var motorista = motoristas.FirstOrDefault(r => r.Matricula == apontamento.Valor);
                    if (motorista != null)
                    {
                        nomeMotorista.Add(motorista.Nome);
                        matriculaMotorista.Add(motorista.Matricula);
                    }
                }
            }

            // When no driver is found, the sheet's existing NomeMotorista and MatriculaMotorista
            // stay as they were.
            if (nomeMotorista.Count > 0) setorManual.NomeMotorista = string.Join(",", nomeMotorista.ToArray());
            if (matriculaMotorista.Count > 0) setorManual.MatriculaMotorista = string.Join(",", matriculaMotorista.ToArray());
        }
    

        /// <summary>
        /// Nós da árvore das macros configuradas para as RDs manuais da operação do status, um por
        /// flag de tecnologia do status do nó, com os nós regional e de setor da configuração.
        /// Lista vazia quando a operação não tem configuração.
        /// </summary>
        private List<SetorManualConfiguracaoDto> CarregarSetorManualConfiguracaoMacrosArvore(OperacoesStatusSetores operacaoStatusSetor)
        {
            // Returns one DTO per non-deleted tree node and flag position of its status, for every
            // configuration of the operation, in configuration code order. Each DTO also carries
            // the configuration's regional and setor nodes. A node whose status has no flags
            // yields one DTO with a null position.
            var lista = new List<SetorManualConfiguracaoDto>();
            var configuracoes = this.Repositorio.CarregarTodos<SetorManualConfiguracao>()
                .AsQueryable()
                .Where(x => x.CodigoOperacao == operacaoStatusSetor.CodigoOperacao)
                .OrderBy(x => x.Codigo)
                .ToList();

            foreach (var configuracao in configuracoes)
            {
                var macrosArvore = this.Repositorio.CarregarTodos<MacroArvore>()
                    .AsQueryable()
                    .Where(x => x.CodigoMacro == configuracao.CodigoMacro)
                    .ToList();

                // Distinct statuses of all nodes of the macro, used to fetch their flag vector
                // positions in one query per configuration.
                var status = macrosArvore.Where(x => x.Status.HasValue).Select(x => x.Status.Value).Distinct().ToList();
                var flags = (from fs in this.Repositorio.CarregarTodos<FlagStatus>().AsQueryable()
                             join ft in this.Repositorio.CarregarTodos<FlagTecnologia>().AsQueryable() on fs.CodigoFlag equals ft.Codigo
                             where status.Contains(fs.CodigoStatus)
                             select new { fs.CodigoStatus, ft.PosicaoVetor }).ToList();

                // The regional and setor nodes are searched in the macro's own tree first, then
                // loaded by code, so they may belong to another macro.
                var regional = macrosArvore.FirstOrDefault(x => x.Codigo == configuracao.MacroArvoreRegional)
                               ?? (configuracao.MacroArvoreRegional.HasValue ? this.Repositorio.CarregarPorCodigo<MacroArvore>(configuracao.MacroArvoreRegional.Value) : null);
                var setor = macrosArvore.FirstOrDefault(x => x.Codigo == configuracao.MacroArvoreSetor)
                            ?? (configuracao.MacroArvoreSetor.HasValue ? this.Repositorio.CarregarPorCodigo<MacroArvore>(configuracao.MacroArvoreSetor.Value) : null);

                // Deleted nodes produce no DTO, but they still count for the regional and setor
                // lookups above.
                foreach (var macroArvore in macrosArvore.Where(x => !"T".Equals(x.Apagado)))
                {
                    // A node whose status has flags at positions 3 and 7 yields two DTOs, one with
                    // PosicaoVetor 3 and one with 7, so GetMacroArvore finds it by either
                    // position.
                    var posicoes = flags.Where(f => f.CodigoStatus == macroArvore.Status).Select(f => f.PosicaoVetor).Distinct().ToList();
                    if (!posicoes.Any())
                        posicoes.Add(null);

                    lista.AddRange(posicoes.Select(posicao => new SetorManualConfiguracaoDto
                    {
                        CodigoSetorManualConfiguracao = configuracao.Codigo,
                        CodigoMacro = configuracao.CodigoMacro,
                        CodigoOperacao = configuracao.CodigoOperacao,
                        CodigoMacroArvoreRegional = configuracao.MacroArvoreRegional,
                        CodigoMacroArvoreSetor = configuracao.MacroArvoreSetor,
                        RegionalDescricao = regional?.Descricao,
                        RegionalPosicao = regional?.Posicao,
                        RegionalStatus = regional?.Status,
                        SetorDescricao = setor?.Descricao,
                        SetorPosicao = setor?.Posicao,
                        SetorStatus = setor?.Status,
                        CodigoMacroArvore = macroArvore.Codigo,
                        MacroArvoreStatus = macroArvore.Status,
                        MacroArvoreTipo = macroArvore.Tipo,
                        MacroArvoreValor = macroArvore.Valor,
                        MacroArvorePosicao = macroArvore.Posicao,
                        MacroArvoreDescricao = macroArvore.Descricao,
                        PosicaoVetor = posicao
                    }));
                }
            }

            return lista;
        }

        /// <summary>
        /// Identificadores dos tipos de flag (FLAGS_TIPOS) ligados a cada um dos status informados.
        /// </summary>
        private List<FlagTecnologiaValorValido> GetFlagTecnologiaValorValido(List<int> codigosStatus, List<int?> codigosValorValido)
        {
            // Merges field statuses and valid-value statuses into one distinct list. An empty list
            // returns an empty result without querying.
            var status = codigosStatus.Concat(codigosValorValido.Where(x => x.HasValue).Select(x => x.Value)).Distinct().ToList();

            if (!status.Any())
                return new List<FlagTecnologiaValorValido>();

            // One row per status and flag pair, skipping flag links marked "T"; callers group the
            // rows by CodigoStatus to join the identifiers.
            return (from fs in this.Repositorio.CarregarTodos<FlagStatus>().AsQueryable()
                    join ft in this.Repositorio.CarregarTodos<FlagTecnologia>().AsQueryable() on fs.CodigoFlag equals ft.Codigo
                    join tipo in this.Repositorio.CarregarTodos<FlagTipo>().AsQueryable() on ft.Tipo equals tipo.Codigo
                    where status.Contains(fs.CodigoStatus) && fs.Apagado != "T"
                    select new FlagTecnologiaValorValido
                    {
                        CodigoStatus = fs.CodigoStatus,
                        Identificador = tipo.Identificador
                    }).ToList();
        }

        /// <summary>
        /// Os apontamentos gravados pelo veículo na sessão do setor realizado, um por campo, em
        /// ordem de horário, na forma de apontamentos da RD manual.
        /// </summary>
        private List<SetorManualApontamentoDto> CarregarApontamentosOriginais(SetorRealizado setorRealizado, int codigoVeiculo, SetorManual setorManual)
        {
            // The realized sector's controle is the session under which the vehicle's records were
            // stored.
            var sessao = setorRealizado.Controle;
            // Sorting happens in memory after the join: by record time, then by field row code
            // within a record, which keeps the fields in the order they were stored.
            var registros = (from tr in this.Repositorio.CarregarTodos<TabelaRepositorio>().AsQueryable()
                             join trc in this.Repositorio.CarregarTodos<TabelaRepositorioCampo>().AsQueryable() on tr.Codigo equals trc.CodigoTabelaRepositorio
                             where tr.CodigoVeiculo == codigoVeiculo && tr.Sessao == sessao
                             select new { tr, trc }).ToList()
                            .OrderBy(x => x.tr.DataHora).ThenBy(x => x.trc.Codigo).ToList();

            // Collects field and valid-value node codes, finds their macros, and loads those
            // macros' whole trees so the function nodes can be resolved without further queries.
            var codigosNos = registros.Select(x => x.trc.CodigoMacroArvore)
                .Concat(registros.Select(x => x.trc.CodigoMacroValorValido))
                .Where(x => x.HasValue).Distinct().ToList();
            var codigosMacro = this.Repositorio.CarregarTodos<MacroArvore>().AsQueryable()
                .Where(x => codigosNos.Contains(x.Codigo))
                .Select(x => x.CodigoMacro).Distinct().ToList();
            var arvore = this.Repositorio.CarregarTodos<MacroArvore>().AsQueryable()
                .Where(x => codigosMacro.Contains(x.CodigoMacro))
                .ToList();

            return registros.Select(x =>
            {
                var campo = arvore.FirstOrDefault(n => n.Codigo == x.trc.CodigoMacroArvore);
                var valorValido = x.trc.CodigoMacroValorValido.HasValue ? arvore.FirstOrDefault(n => n.Codigo == x.trc.CodigoMacroValorValido) : null;
                // A função é o nó do mesmo macro na posição de dois caracteres que prefixa a do campo.
                var posicaoFuncao = campo?.Posicao != null && campo.Posicao.Trim().Length >= 2 ? campo.Posicao.Trim().Substring(0, 2) : null;
                var funcao = posicaoFuncao != null ? arvore.FirstOrDefault(n => n.CodigoMacro == campo.CodigoMacro && n.Posicao != null && n.Posicao.Trim() == posicaoFuncao) : null;

                // The value comes from the valid-value node first, then the string, integer and
                // float columns in that order. A record without a time takes the sector's start,
                // or else the sheet's insertion time.
                return new SetorManualApontamentoDto
                {
                    CodigoSetorManual = setorManual.Codigo,
                    CodigoMacroArvore = x.trc.CodigoMacroArvore ?? 0,
                    CodigoMacroFuncao = funcao?.Codigo,
                    TipoValor = TiposValores.Texto,
                    CodigoValorValido = x.trc.CodigoMacroValorValido,
                    Valor = valorValido?.Valor ?? x.trc.ValorString ?? x.trc.ValorInteiro?.ToString() ?? x.trc.ValorFloat?.ToString(),
                    DataHoraApontamento = x.tr.DataHora ?? setorRealizado.DataHoraInicio ?? setorManual.DataHoraInsercao,
                    DataExecucao = setorRealizado.DataExecucao,
                    Horimetro = x.tr.Horimetro,
                    Apagado = TiposLogicos.False,
                    MacroDescricaoCampo = campo?.Descricao,
                    MacroPosicaoCampo = campo?.Posicao,
                    MacroStatusCampo = campo?.Status ?? 0,
                    ValorValidoDescricao = valorValido?.Descricao,
                    ValorValidoPosicaoCampo = valorValido?.Posicao,
                    ValorValidoStatus = valorValido?.Status,
                    NomeMacroFuncao = funcao?.Descricao ?? string.Empty,
                    PosicaoMacroFuncao = funcao?.Posicao ?? string.Empty,
                    VersaoRecuperacao = setorManual.VersaoRecuperacao,
                    CodigoMacro = campo?.CodigoMacro,
                    CodigoTabelaRepositorio = x.tr.Codigo,
                    Hodometro1 = x.tr.Hodometro1,
                    Hodometro2 = x.tr.Hodometro2
                };
            }).ToList();
        }

        /// <summary>
        /// O turno (período) da agenda de visita do setor; null quando o setor não tem agenda.
        /// </summary>
        private Periodos CarregarPeriodoSetor(int codigoSetor)
        {
            // Follows the setor's operation links to their visit agenda and the agenda's period,
            // keeping only rows whose Apagado is "F"; with several matches the first returned is
            // used.
            return (from os in this.Repositorio.CarregarTodos<OperacaoSetor>().AsQueryable()
                    join pva in this.Repositorio.CarregarTodos<PeriodoVisitaAgenda>().AsQueryable() on os.CodigoAgenda equals pva.CodigoPeriodoVisita
                    join p in this.Repositorio.CarregarTodos<Periodos>().AsQueryable() on pva.CodigoPeriodo equals p.Codigo
                    where os.CodigoSetor == codigoSetor && pva.Apagado == "F" && p.Apagado == "F"
                    select p).FirstOrDefault();
        }
    }
}
