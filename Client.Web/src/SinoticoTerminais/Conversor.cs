/*
 * Turns operation-domain query results into the lower-case result types and the
 * SinoticoTerminais.Entidades types, building one output object for each input item. The public
 * converters take trip records (FcvOP, which is aliased here as LinhaTabela), positions, vehicles,
 * vehicle types and service events. For trips, private helpers are called for terminals, itinerary
 * links, the current position and the assigned vehicle, and ToArray runs each nested sequence
 * straight away so every trip result holds finished arrays. Every member is static and builds
 * fresh objects, so no state carries over between calls. The sequence converters share two
 * conventions: a null input yields one default-constructed item instead of an empty sequence, and
 * missing nullable values become DateTime.MinValue, 0 or string.Empty depending on the field.
 */
using System.Collections.Generic;
using System.Linq;
using Client.Web;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.Consulta;
using Dominio.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;
using InfraEstrutura;
using LinhaEnlace = Dominio.Operacao.ObjetoValor.LinhaEnlaceOP;
using LinhaTerminal = Dominio.Operacao.ObjetoValor.LinhaTerminalOP;
using EventosServico = SinoticoTerminais.Entidades.EventosServico;
using PainelGestaoVeiculos = SinoticoTerminais.Entidades.PainelGestaoVeiculos;
using VeiculosTipos = SinoticoTerminais.Entidades.VeiculosTipos;
using LinhaEnlaceOP = Dominio.Operacao.ObjetoValor.LinhaEnlaceOP;
using LinhaTabela = Dominio.Operacao.ObjetoValor.FcvOP;

namespace SinoticoTerminais
{
    /// <summary>
    /// Stateless conversion helpers. The sequence methods are iterators, so nothing in them runs,
    /// not even the null check, until the caller enumerates the result. Enumerating the same result
    /// twice converts every item twice and builds new objects each time.
    /// </summary>
    public static class Conversor
    {
        #region METODOS PARA RETORNAR CURSOR

        /// <summary>
        ///   Converte a entidade posicaoAtualizacao para a entidade de consulta.
        /// </summary>
        /// <param name = "posicoes">Entidades de posição para atualização.</param>
        /// <returns>Retornar um vetor da entidade de consulta linhasHistoricoAtualizacao</returns>
        public static IEnumerable<linhasHistoricoAtualizacao2> ConverterPosicoes(IEnumerable<PosicaoAtualizacao> posicoes)
        {
            // A null input produces a single linhasHistoricoAtualizacao2 with default field
            // values, so a caller sees one item, not zero; an empty collection gives zero items.
            // CodigoFCV is copied into codigoLinhaTabela, and a missing arrival forecast becomes
            // DateTime.MinValue. The cast binds before the division, so each coordinate is first
            // truncated to int and then integer-divided, dropping the remainder. For example,
            // 12345678 becomes 12, and -12345678 becomes -12 because integer division truncates
            // toward zero.
            if (posicoes == null) yield return new linhasHistoricoAtualizacao2();
            else
                foreach (var posicao in posicoes)
                    yield return new linhasHistoricoAtualizacao2
                                     {
                                         codigoLinhaTabela = posicao.CodigoFCV,
                                         codigoPontoOnibus = posicao.CodigoPontoOnibus,
                                         codigoRegistroTerminal = posicao.CodigoRegistroTerminal,
                                         dataHora = posicao.DataHora,
                                         DataHoraPrevisaoChegada = posicao.PrevisaoChegada ?? System.DateTime.MinValue,
                                         distanciaPercentual = posicao.DistanciaPercentualBus,
                                         InconformidadePrevisaoChegada = posicao.InconformidadeChegada,
                                         latitude = (int) posicao.Latitude/1000000,
                                         longitude = (int) posicao.Longitude/1000000
                                     };
        }


        /// <summary>
        ///   Converte a entidade LinhaTabela para a entidade de consulta.
        /// </summary>
        /// <param name = "fcvs">Entidades de consulta das fichas de cumprimentos de viagens.</param>
        /// <returns>Retornar um vetor de linhaTabela.</returns>
        public static IEnumerable<linhaTabela2> ConverterFcvs(IEnumerable<LinhaTabela> fcvs)
        {
            // LinhaTabela is an alias for FcvOP, so this takes the same input as
            // ConverterFcvsCargaInicial. It differs only in using ConverterHistorico, which copies
            // distanciaPercentual unchanged. Null nullable fields map to 0 or DateTime.MinValue,
            // and a null Veiculo gives codigoVeiculo 0 and an empty identificadorVeiculo. Each
            // nested ToArray runs its helper as this item is yielded. Those helpers yield one
            // default item for null input, so linhasHistorico and ListaVeiculos always hold
            // exactly one element, and a null TerminaisTR gives a one-element linhasTerminais.
            // linhasEntidades is always an empty array.
            if (fcvs == null) yield return new linhaTabela2();
            else
                foreach (LinhaTabela fcv in fcvs)
                    yield return new linhaTabela2
                                     {
                                         codigo = fcv.Codigo,
                                         codigoLinha = fcv.CodigoLinha ?? 0,
                                         codigoTerminalProximo = fcv.CodigoProximoTerminal,
                                         codigoTerminalVigente = fcv.CodigoEnlaceVigente,
                                         codigoVeiculo = (fcv.Veiculo != null) ? fcv.Veiculo.CodigoVeiculo : 0,
                                         dataExecucao = fcv.DataExecucao ?? System.DateTime.MinValue,
                                         DataHoraInsercao = fcv.DataInsercao,
                                         dataHoraAtivacao = fcv.Ativacao ?? System.DateTime.MinValue,
                                         dataHoraFimRealizado = fcv.DataHoraFimRealizado ?? System.DateTime.MinValue,
                                         dataHoraInicio = fcv.DataHoraInicio ?? System.DateTime.MinValue,
                                         dentroTerminal = fcv.DentroTerminal,
                                         descricaoLinha = fcv.DescricaoLinha,
                                         identificadorJornada = fcv.IdentificadorJornada,
                                         identificadorLinha = fcv.IdentificadorLinha,
                                         identificadorTabela = fcv.IdentificadorTabela,
                                         identificadorVeiculo = fcv.Veiculo != null ? fcv.Veiculo.IdentificadorVeiculo : string.Empty,
                                         linhasTerminais = ConverterTerminais(fcv.TerminaisTR).ToArray(),
                                         tipoVeiculo = fcv.TipoVeiculo,
                                         viagens = fcv.ViagensPrevistas ?? 0,
                                         PainelInfoDentroTerminal = fcv.PainelInfoDentroTerminal,
                                         PainelInfoDentroTerminalCodigo = fcv.CodigoTerminalDentro,
                                         linhasHistorico = ConverterHistorico(fcv.PosicaoAtual).ToArray(),
                                         ListaVeiculos = ConversorLinhaTabelaVeiculo(fcv.Veiculo).ToArray(),
                                         linhasEntidades = ConverterEntidades()
                                     };
        }

        /// <summary>
        ///   Converte a entidade LinhaTabela para a entidade de consulta.
        /// </summary>
        /// <param name = "fcvs">Entidades de consulta das fichas de cumprimentos de viagens.</param>
        /// <returns>Retornar um vetor de linhaTabelaAtualizacao</returns>
        public static IEnumerable<linhaTabelaAtualizacao2> ConverterFcvsAtualizacao(IEnumerable<FcvOP> fcvs)
        {
            // Builds the lighter update shape. It keeps the scalar fields that ConverterFcvs maps,
            // but carries no position history, vehicle list or entity list, and it adds trip
            // counters. viagens and viagensPrevistaReal both come from ViagensPrevistas, so both
            // read 0 when it is null. viagensRealizada comes from ViagensRealizadas with the same
            // 0 default. Terminals go through ConverterTerminaisAtualizacao, which leaves out
            // itinerary links, and a null TerminaisTR still yields a one-element array of
            // defaults.
            if (fcvs == null) yield return new linhaTabelaAtualizacao2();
            else
                foreach (FcvOP fcv in fcvs)
                    yield return new linhaTabelaAtualizacao2
                                     {
                                         codigo = fcv.Codigo,
                                         codigoLinha = fcv.CodigoLinha ?? 0,
                                         codigoTerminalProximo = fcv.CodigoProximoTerminal,
                                         codigoTerminalVigente = fcv.CodigoEnlaceVigente,
                                         codigoVeiculo = (fcv.Veiculo != null) ? fcv.Veiculo.CodigoVeiculo : 0,
                                         dataExecucao = fcv.DataExecucao ?? System.DateTime.MinValue,
                                         DataHoraInsercao = fcv.DataInsercao,
                                         dataHoraAtivacao = fcv.Ativacao ?? System.DateTime.MinValue,
                                         dataHoraFimRealizado = fcv.DataHoraFimRealizado ?? System.DateTime.MinValue,
                                         dataHoraInicio = fcv.DataHoraInicio ?? System.DateTime.MinValue,
                                         dentroTerminal = fcv.DentroTerminal,
                                         descricaoLinha = fcv.DescricaoLinha,
                                         identificadorJornada = fcv.IdentificadorJornada,
                                         identificadorLinha = fcv.IdentificadorLinha,
                                         identificadorTabela = fcv.IdentificadorTabela,
                                         identificadorVeiculo = fcv.Veiculo != null ? fcv.Veiculo.IdentificadorVeiculo : string.Empty,
                                         tipoVeiculo = fcv.TipoVeiculo,
                                         viagens = fcv.ViagensPrevistas ?? 0,
                                         PainelInfoDentroTerminal = fcv.PainelInfoDentroTerminal,
                                         PainelInfoDentroTerminalCodigo = fcv.CodigoTerminalDentro,
                                         viagensPrevistaReal = fcv.ViagensPrevistas ?? 0,
                                         viagensRealizada = fcv.ViagensRealizadas ?? 0,
                                         linhasTerminaisAtualizacao = ConverterTerminaisAtualizacao(fcv.TerminaisTR).ToArray()
                                     };
        }

        /// <summary>
        ///   Converte a entidade de consulta LinhaTerminal para a entidade de consulta linhasTerminaisAtualizacao.
        /// </summary>
        /// <param name = "terminais">Entidade de consulta LinhaTerminal</param>
        /// <returns>Retorna um vetor da entidade de consulta linhasTerminaisAtualizacao.</returns>
        private static IEnumerable<linhasTerminaisAtualizacao2> ConverterTerminaisAtualizacao(IEnumerable<LinhaTerminal> terminais)
        {
            // Uses the same field mapping as ConverterTerminais, minus LinhasEnlacesItinerario, so
            // a terminal field added in one method has to be added in the other as well. Every
            // status flag (early, late, annulled, suppressed, planning break and operator
            // exclusion, for both arrival and departure) passes through the ToBool extension.
            // Planned times are copied as they are, while a missing realised arrival or departure
            // time becomes DateTime.MinValue. A null input yields one default item.
            if (terminais == null) yield return new linhasTerminaisAtualizacao2();
            else
                foreach (LinhaTerminal terminal in terminais)
                    yield return new linhasTerminaisAtualizacao2
                                     {
                                         chegadaAdiantada = terminal.ChegadaAdiantada.ToBool(),
                                         chegadaAtrasada = terminal.ChegadaAtrasada.ToBool(),
                                         codigo = terminal.Codigo,
                                         codigoGrupoEntidade = terminal.CodigoGrupoEntidade,
                                         codigoLinhasTabelas = terminal.CodigoLinhasTabelas,
                                         descricaoTerminal = terminal.DescricaoTerminal,
                                         excluidoOperador = terminal.ExcluidoOperador.ToBool(),
                                         horaPrevistaChegada = terminal.ChegadaPrevista,
                                         horaPrevistaSaida = terminal.SaidaPrevista,
                                         horaRealizadaChegada = terminal.ChegadaRealizada ?? System.DateTime.MinValue,
                                         horaRealizadaSaida = terminal.SaidaRealizada ?? System.DateTime.MinValue,
                                         identificadorItinerario = terminal.IdentificadorItinerario,
                                         identificadorTerminal = terminal.IdentificadorTerminal,
                                         saidaAdiantada = terminal.SaidaAdiantada.ToBool(),
                                         saidaAtrasada = terminal.SaidaAtrasada.ToBool(),
                                         ChegadaAnulada = terminal.ChegadaAnulada.ToBool(),
                                         SaidaAnulada = terminal.SaidaAnulada.ToBool(),
                                         ChegadaSuprimida = terminal.ChegadaSuprimida.ToBool(),
                                         SaidaSuprimida = terminal.SaidaSuprimida.ToBool(),
                                         ChegadaQuebraPlanejamento = terminal.ChegadaQuebraPlanejamento.ToBool(),
                                         SaidaQuebraPlanejamento = terminal.SaidaQuebraPlanejamento.ToBool(),
                                     };
        }

        /// <summary>
        ///   Converte a entidade de consulta LinhaTerminal para a entidade de consulta linhasTerminais.
        /// </summary>
        /// <param name = "terminais">Entidade de consulta LinhaTerminal.</param>
        /// <returns>Retorna um vetor da entidade de consulta linhasTerminais.</returns>
        private static IEnumerable<linhasTerminais2> ConverterTerminais(IEnumerable<LinhaTerminal> terminais)
        {
            // Terminal mapping used by both the full and the initial-load trip converters. Besides
            // the flags and times it shares with ConverterTerminaisAtualizacao, each terminal gets
            // its itinerary link from ConverterEnlaces. That method returns a single object rather
            // than a sequence and replaces a null link with a default one, so
            // LinhasEnlacesItinerario is never null. Missing realised times become
            // DateTime.MinValue, and a null input yields one default item.
            if (terminais == null) yield return new linhasTerminais2();
            else
                foreach (LinhaTerminal terminal in terminais)
                    yield return new linhasTerminais2
                                     {
                                         chegadaAdiantada = terminal.ChegadaAdiantada.ToBool(),
                                         chegadaAtrasada = terminal.ChegadaAtrasada.ToBool(),
                                         codigo = terminal.Codigo,
                                         codigoGrupoEntidade = terminal.CodigoGrupoEntidade,
                                         codigoLinhasTabelas = terminal.CodigoLinhasTabelas,
                                         descricaoTerminal = terminal.DescricaoTerminal,
                                         excluidoOperador = terminal.ExcluidoOperador.ToBool(),
                                         horaPrevistaChegada = terminal.ChegadaPrevista,
                                         horaPrevistaSaida = terminal.SaidaPrevista,
                                         horaRealizadaChegada = terminal.ChegadaRealizada ?? System.DateTime.MinValue,
                                         horaRealizadaSaida = terminal.SaidaRealizada ?? System.DateTime.MinValue,
                                         identificadorItinerario = terminal.IdentificadorItinerario,
                                         identificadorTerminal = terminal.IdentificadorTerminal,
                                         saidaAdiantada = terminal.SaidaAdiantada.ToBool(),
                                         saidaAtrasada = terminal.SaidaAtrasada.ToBool(),
                                         ChegadaAnulada = terminal.ChegadaAnulada.ToBool(),
                                         SaidaAnulada = terminal.SaidaAnulada.ToBool(),
                                         ChegadaSuprimida = terminal.ChegadaSuprimida.ToBool(),
                                         SaidaSuprimida = terminal.SaidaSuprimida.ToBool(),
                                         ChegadaQuebraPlanejamento = terminal.ChegadaQuebraPlanejamento.ToBool(),
                                         SaidaQuebraPlanejamento = terminal.SaidaQuebraPlanejamento.ToBool(),
                                         LinhasEnlacesItinerario = ConverterEnlaces(terminal.LinhaEnlace),
                                     };
        }

        /// <summary>
        ///   Converte a entidade de consulta LinhaMotorista para a entidade de consulta linhasMotorista.
        /// </summary>
        /// <param name = "motoristas">Entidade de consulta LinhaMotorista.</param>
        /// <returns>Retorna um vetor da entidade de consulta linhasMotorista.</returns>
        private static IEnumerable<linhasMotorista2> ConverterMotoristas(IEnumerable<LinhaMotorista> motoristas)
        {
            // Copies each driver record: Matricula goes to identificador, Descricao to
            // descricaoMotorista, CodigoLinhasTabela to codigoLinhaTabela, and the entry and exit
            // times to entradaPrevista and saidaPrevista unchanged. As with the other iterators, a
            // null input yields one default linhasMotorista2, and the work is deferred until
            // enumeration.
            if (motoristas == null) yield return new linhasMotorista2();
            else
                foreach (LinhaMotorista motorista in motoristas)
                    yield return new linhasMotorista2
                                     {
                                         codigoLinhaTabela = motorista.CodigoLinhasTabela,
                                         descricaoMotorista = motorista.Descricao,
                                         entradaPrevista = motorista.Entrada,
                                         identificador = motorista.Matricula,
                                         saidaPrevista = motorista.Saida
                                     };
        }

        /// <summary>
        ///   Converte a entidade de consulta LinhaCobrador para a entidade de consulta linhasCobradores.
        /// </summary>
        /// <param name = "cobradores">Entidade de consulta LinhaCobrador.</param>
        /// <returns>Retorna um vetor da entidade de consulta linhasCobradores.</returns>
        private static IEnumerable<linhasCobradores2> ConverterCobradores(IEnumerable<LinhaCobrador> cobradores)
        {
            // Mirrors ConverterMotoristas for collectors, reading the same source fields, except
            // that Descricao goes to descricaoCobrador. A null input yields one default
            // linhasCobradores2, while an empty collection yields none.
            if (cobradores == null) yield return new linhasCobradores2();
            else
                foreach (LinhaCobrador cobrador in cobradores)
                    yield return new linhasCobradores2
                                     {
                                         codigoLinhaTabela = cobrador.CodigoLinhasTabela,
                                         descricaoCobrador = cobrador.Descricao,
                                         entradaPrevista = cobrador.Entrada,
                                         identificador = cobrador.Matricula,
                                         saidaPrevista = cobrador.Saida
                                     };
        }

        /// <summary>
        ///   Converte a entidade de consulta PosicaoOP para a entidade de consulta linhasHistorico.
        /// </summary>
        /// <param name = "posicao">Entidade de consulta PosicaoOP.</param>
        /// <returns>Retorna um vetor da entidade de consulta linhasHistorico.</returns>
        private static IEnumerable<linhasHistorico2> ConverterHistorico(PosicaoOP posicao)
        {
            // Wraps the single current position in a sequence so the caller can apply ToArray.
            // Both branches yield exactly once, so the result always has length one.
            // distanciaPercentual is copied as is, unlike in ConverterHistoricoCargaInicial. The
            // coordinates get the same cast-then-integer-divide truncation as in
            // ConverterPosicoes; for example, 98765432 becomes 98.
            if (posicao == null) yield return new linhasHistorico2();
            else
                yield return new linhasHistorico2
                                 {
                                     codigoPontoOnibus = posicao.CodigoPontoOnibus,
                                     codigoRegistroTerminal = posicao.CodigoRegistroTerminal,
                                     dataHora = posicao.DataHora,
                                     DataHoraPrevisaoChegada = posicao.PrevisaoChegada ?? System.DateTime.MinValue,
                                     distanciaPercentual = posicao.DistanciaPercentualBus,
                                     InconformidadePrevisaoChegada = posicao.InconformidadeChegada,
                                     latitude = (int) posicao.Latitude/1000000,
                                     longitude = (int) posicao.Longitude/1000000
                                 };
        }

        /// <summary>
        ///   Converte a entidade de consulta LinhaTabelaVeiculo para a entidade de consulta veiculosLinhasTabelas.
        /// </summary>
        /// <param name = "veiculo">Entidade de consulta LinhaTabelaVeiculo.</param>
        /// <returns>Retorna um vetor da entidade de consulta veiculosLinhasTabelas.</returns>
        private static IEnumerable<veiculosLinhasTabelas2> ConversorLinhaTabelaVeiculo(LinhaTabelaVeiculo veiculo)
        {
            // Turns the trip's single assigned vehicle into a one-element sequence for
            // ListaVeiculos. A null vehicle still produces one default entry, so that list never
            // comes back empty. A missing start time becomes DateTime.MinValue, and the other
            // fields are copied directly.
            if (veiculo == null) yield return new veiculosLinhasTabelas2();
            else
                yield return new veiculosLinhasTabelas2
                                 {
                                     codigo = veiculo.Codigo,
                                     codigoLinhaTabela = veiculo.CodigoLinhaTabela,
                                     codigoVeiculo = veiculo.CodigoVeiculo,
                                     dataHoraInicio = veiculo.DataHoraInicio ?? System.DateTime.MinValue,
                                     identificadorVeiculo = veiculo.IdentificadorVeiculo,
                                 };
        }

        /// <summary>
        ///   Converte a entidade Veiculo para a entidade PainelGestaoVeiculos.
        /// </summary>
        /// <param name = "veiculos">Entidade de consulta Veiculo.</param>
        /// <returns>Retorna um vetor de PainelGestaoVeiculos.</returns>
        public static IEnumerable<PainelGestaoVeiculos> ConverterVeiculos(IEnumerable<Veiculo> veiculos)
        {
            // Maps each vehicle to a PainelGestaoVeiculos, copying the code, company, type code,
            // identifier and Cadeirante value one-to-one. A null input yields one default
            // PainelGestaoVeiculos rather than an empty sequence.
            if (veiculos == null) yield return new PainelGestaoVeiculos();
            else
                foreach (Veiculo veiculo in veiculos)
                    yield return new PainelGestaoVeiculos
                                     {
                                         Codigo = veiculo.Codigo,
                                         CodigoEmpresa = veiculo.CodigoEmpresa,
                                         CodigoTipo = veiculo.CodigoTipo,
                                         Identificador = veiculo.Identificador,
                                         Cadeirante = veiculo.Cadeirante
                                     };
        }

        /// <summary>
        ///   Converte a entidade TipoVeiculo para a entidade VeiculosTipos.
        /// </summary>
        /// <param name = "tiposVeiculos">Entidade de consulta TipoVeiculo.</param>
        /// <returns>Retorna um vetor de VeiculosTipos.</returns>
        public static IEnumerable<VeiculosTipos> ConverterTiposVeiculos(IEnumerable<TipoVeiculo> tiposVeiculos)
        {
            // Maps each vehicle type to a VeiculosTipos, carrying code, company, description,
            // category and all three icon fields unchanged. A null input yields one default
            // VeiculosTipos whose fields are all defaults.
            if (tiposVeiculos == null) yield return new VeiculosTipos();
            else
                foreach (TipoVeiculo tipo in tiposVeiculos)
                    yield return new VeiculosTipos
                                     {
                                         Codigo = tipo.Codigo,
                                         CodigoEmpresa = tipo.CodigoEmpresa,
                                         Descricao = tipo.Descricao,
                                         Icone = tipo.Icone,
                                         IconeDeslocamento = tipo.IconeDeslocamento,
                                         IconeParado = tipo.IconeParado,
                                         Categoria = tipo.Categoria,
                                     };
        }

        /// <summary>
        /// Converter a entidade ServicoEventos para a entidade EventosServico.
        /// </summary>
        /// <param name="servicos">Entidade da consulta ServicoEventos.</param>
        /// <returns>Retorna uma lista de Eventos de serviços.</returns>
        public static IEnumerable<EventosServico> ConverterServicoEventos(IEnumerable<ServicoEventos> servicos)
        {
            // Copies the description, line and service of each service event. A null query result
            // still produces one item whose fields are defaults. An empty collection produces
            // nothing.
            if (servicos == null) yield return new EventosServico();
            else
            foreach (var servico in servicos)
                    yield return new EventosServico
                    {
                        Descricao = servico.Descricao,
                        Linha = servico.Linha,
                        Servico = servico.Servico
                    };
        }
        #endregion

        /// <summary>
        ///   Converte a entidade de consulta LinhaEnlace para a entidade de consulta linhasEnlacesItinerarios.
        /// </summary>
        /// <param name = "enlace">Entidade de consulta LinhaEnlace.</param>
        /// <returns>Retorna uma entidade de consulta linhasEnlacesItinerarios.</returns>
        private static linhasEnlacesItinerarios2 ConverterEnlaces(LinhaEnlace enlace)
        {
            // Converts a single object and is not an iterator, so it runs as soon as it is called.
            // A null link returns an empty linhasEnlacesItinerarios2 instead of null.
            // CodigoGrupoEntidadeIni and CodigoGrupoEntidadeFim fill codigoTerminalInicio and
            // codigoTerminalFim, and a missing line code or total distance becomes 0. The four
            // tolerances are read from their int-valued properties. The coordinate and bus-stop
            // lists are set to null explicitly, so consumers of this result get null there, not
            // empty lists.
            return (enlace == null)
                       ? new linhasEnlacesItinerarios2()
                       : new linhasEnlacesItinerarios2
                             {
                                 codigo = enlace.Codigo,
                                 codigoLinha = enlace.CodigoLinha ?? 0,
                                 codigoTerminalFim = enlace.CodigoGrupoEntidadeFim,
                                 codigoTerminalInicio = enlace.CodigoGrupoEntidadeIni,
                                 descricao = enlace.Descricao,
                                 distanciaTotalMetros = enlace.DistanciaTotal ?? 0,
                                 identificador = enlace.Identificador,
                                 listaLinhasEnlaceViasItinerariosCoordenadas = null,
                                 listaLinhasEnlaceViasPontosOnibus = null,
                                 Plataforma = enlace.Plataforma,
                                 toleranciaChegadaAdiantada = enlace.ToleranciaChegadaAdiantadaInt,
                                 toleranciaChegadaAtrasada = enlace.ToleranciaChegadaAtrasadaInt,
                                 toleranciaSaidaAdiantada = enlace.ToleranciaSaidaAdiantadaInt,
                                 toleranciaSaidaAtrasada = enlace.ToleranciaSaidaAtrasadaInt,
                             };
        }

        /// <summary>
        /// Returns a new zero-length array on every call, so linhasEntidades is non-null but always
        /// empty in both trip converters that use it.
        /// </summary>
        private static linhasEntidades2[] ConverterEntidades()
        {
            // A fresh array for each call means no two results share this instance.
            var linhasEntidades = new linhasEntidades2[0];

            return linhasEntidades;
        }

        /// <summary>
        /// Converts the time-of-day part of a DateTime to whole minutes. The date, seconds and
        /// smaller units are ignored.
        /// </summary>
        private static int ConverterTempoTolerancia(System.DateTime data)
        {
            // Starts at zero so that a time in the first hour contributes only its minutes.
            var tempo = 0;

            // This guard does not change the result, since 0 * 60 is already 0; for 00:45, tempo
            // stays 0 and the method returns 45.
            if (data.Hour > 0)
                tempo = data.Hour*60;

            // Example: 01:30:59 gives 60 + 30 = 90, and 23:59 gives 1380 + 59 = 1439, the largest
            // value this can return.
            return tempo + data.Minute;
        }

        /// <summary>
        /// Initial-load variant of ConverterFcvs. It has the identical field mapping over the same
        /// FcvOP input, except that the position history comes from ConverterHistoricoCargaInicial,
        /// which inverts the percentage distance. Nested arrays follow the same one-element rules
        /// for a null terminal list, position or vehicle, and linhasEntidades is always empty.
        /// </summary>
        public static IEnumerable<linhaTabela2> ConverterFcvsCargaInicial(IEnumerable<FcvOP> fcvs)
        {
            // A null input yields one default linhaTabela2, like the other iterators. The check
            // itself runs on the first enumeration, not when the method is called.
            if (fcvs == null) yield return new linhaTabela2();
            else
                foreach (FcvOP fcv in fcvs)
                    yield return new linhaTabela2
                    {
                        codigo = fcv.Codigo,
                        codigoLinha = fcv.CodigoLinha ?? 0,
                        codigoTerminalProximo = fcv.CodigoProximoTerminal,
                        codigoTerminalVigente = fcv.CodigoEnlaceVigente,
                        codigoVeiculo = (fcv.Veiculo != null) ? fcv.Veiculo.CodigoVeiculo : 0,
                        dataExecucao = fcv.DataExecucao ?? System.DateTime.MinValue,
                        DataHoraInsercao = fcv.DataInsercao,
                        dataHoraAtivacao = fcv.Ativacao ?? System.DateTime.MinValue,
                        dataHoraFimRealizado = fcv.DataHoraFimRealizado ?? System.DateTime.MinValue,
                        dataHoraInicio = fcv.DataHoraInicio ?? System.DateTime.MinValue,
                        dentroTerminal = fcv.DentroTerminal,
                        descricaoLinha = fcv.DescricaoLinha,
                        identificadorJornada = fcv.IdentificadorJornada,
                        identificadorLinha = fcv.IdentificadorLinha,
                        identificadorTabela = fcv.IdentificadorTabela,
                        identificadorVeiculo = fcv.Veiculo != null ? fcv.Veiculo.IdentificadorVeiculo : string.Empty,
                        linhasTerminais = ConverterTerminais(fcv.TerminaisTR).ToArray(),
                        tipoVeiculo = fcv.TipoVeiculo,
                        viagens = fcv.ViagensPrevistas ?? 0,
                        PainelInfoDentroTerminal = fcv.PainelInfoDentroTerminal,
                        PainelInfoDentroTerminalCodigo = fcv.CodigoTerminalDentro,
                        linhasHistorico = ConverterHistoricoCargaInicial(fcv.PosicaoAtual).ToArray(),
                        ListaVeiculos = ConversorLinhaTabelaVeiculo(fcv.Veiculo).ToArray(),
                        linhasEntidades = ConverterEntidades()
                    };
        }

        /// <summary>
        /// Same as ConverterHistorico except for distanciaPercentual, which is reported as the
        /// complement 100 minus the value when the value is non-negative, and as 0 otherwise.
        /// </summary>
        private static IEnumerable<linhasHistorico2> ConverterHistoricoCargaInicial(PosicaoOP posicao)
        {
            // Example: a DistanciaPercentualBus of 30 gives 100 + (30 * -1) = 70; 0 gives 100; -5
            // gives 0; and 120 gives -20, because only negative values are tested. A null position
            // still yields one default item, and the coordinates are truncated and divided as in
            // ConverterHistorico.
            if (posicao == null) yield return new linhasHistorico2();
            else
                yield return new linhasHistorico2
                {
                    codigoPontoOnibus = posicao.CodigoPontoOnibus,
                    codigoRegistroTerminal = posicao.CodigoRegistroTerminal,
                    dataHora = posicao.DataHora,
                    DataHoraPrevisaoChegada = posicao.PrevisaoChegada ?? System.DateTime.MinValue,
                    distanciaPercentual = posicao.DistanciaPercentualBus >= 0 ? 100 + (posicao.DistanciaPercentualBus * -1) : 0,
                    InconformidadePrevisaoChegada = posicao.InconformidadeChegada,
                    latitude = (int)posicao.Latitude / 1000000,
                    longitude = (int)posicao.Longitude / 1000000
                };
        }
    }
}
