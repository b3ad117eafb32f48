/*
 * Turns the line-table records received from the bus service into domain FcvOP objects, with their
 * terminals, links, bus stops, vehicles, drivers, conductors and current position. ConverterLinhas
 * drives the work and calls one private converter per child array. Those converters are lazy
 * iterators, made into lists as each FcvOP is built. The only shared state is the set of field
 * codes given to the constructor, which ConverterPontos uses to pick each stop's description. The
 * Extenders helpers turn flags into "T"/"F" strings and scale fixed-point integers to doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Operacao;
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;

namespace ServicoRalriLio.Controller
{
    /// <summary>
    /// An instance holds no state besides the field-code dictionary, so it can convert any number
    /// of batches.
    /// </summary>
    public class ConversorLinhas
    {
        /// <summary>
        /// Field codes whose value becomes a bus stop's description. Only the keys are consulted,
        /// through ContainsKey, so the bool values play no part.
        /// </summary>
        Dictionary<int, bool> m_CamposDescricao;

        public ConversorLinhas(Dictionary<int, bool> camposDescricao)
        {
            m_CamposDescricao = camposDescricao;
        }

        /// <summary>
        /// Deferred iterator: nothing is converted until the result is enumerated, and enumerating
        /// it again builds fresh FcvOP objects. A null array gives an empty sequence. Each output
        /// takes its Guid as the string form of LinhaTabelaGuid and its position from the first
        /// history entry only.
        /// </summary>
        public IEnumerable<FcvOP> ConverterLinhas(linhaTabela[] linhasBus)
        {
            if (linhasBus != null)
            {
                foreach (var bus in linhasBus)
                {
                    FcvOP saida = new FcvOP();
                    // The child lists are materialised with ToList here, so each FcvOP holds its
                    // own lists. When the source array is null, these lists are empty.
                    saida.TerminaisTR = ConverterEnlaces(bus.linhasTerminais).ToList();
                    saida.LinhasTabelasVeiculos = ConverterVeiculos(bus.ListaVeiculos).ToList();
                    saida.LinhasCobradores = ConverterCobradores(bus.cobradores).ToList();

                    saida.Codigo = bus.codigo;
                    saida.CodigoLinha = bus.codigoLinha;
                    saida.DataExecucao = bus.dataExecucao;
                    saida.Ativacao = bus.dataHoraAtivacao;
                    saida.DataHoraInicio = bus.dataHoraInicio;
                    saida.DataHoraFimRealizado = bus.dataHoraFimRealizado;
                    saida.DataInsercao = bus.DataHoraInsercao;
                    saida.DescricaoLinha = bus.descricaoLinha;
                    saida.IdentificadorJornada = bus.identificadorJornada;
                    saida.IdentificadorLinha = bus.identificadorLinha;
                    saida.IdentificadorTabela = bus.identificadorTabela;
                    saida.LinhasMotoristas = ConverterMotoristas(bus.motoristas).ToList();
                    // viagens needs an explicit cast to float, while the planned and realised trip
                    // counts are assigned without conversion.
                    saida.Viagens = (float)bus.viagens;
                    saida.ViagensPrevistas = bus.viagensPrevistaReal;
                    saida.ViagensRealizadas = bus.viagensRealizada;
                    saida.Guid = bus.LinhaTabelaGuid.ToString();
                    saida.TipoVeiculo = bus.tipoVeiculo;
                    saida.CodigoEnlaceVigente = bus.codigoTerminalVigente;
                    saida.CodigoProximoTerminal = bus.codigoTerminalProximo;
                    saida.CodigoTerminalDentro = bus.PainelInfoDentroTerminalCodigo;
                    saida.PainelInfoDentroTerminal = bus.PainelInfoDentroTerminal;
                    saida.PosicaoAtual = ConverterHistorico(bus.linhasHistorico);

                    // Set unconditionally; no source field is read to decide whether the line is
                    // active.
                    saida.LinhaAtiva = true;

                    yield return saida;
                }
            }
        }

        /// <summary>
        /// A null source yields nothing, so callers doing ToList get an empty list.
        /// </summary>
        IEnumerable<LinhaMotorista> ConverterMotoristas(linhasMotorista[] linhasMotorista)
        {
            if (linhasMotorista == null)
            {
                yield break;
            }
            else
            {
                foreach (var motorista in linhasMotorista)
                {
                    LinhaMotorista saida = new LinhaMotorista();
                    saida.Descricao = motorista.descricaoMotorista;
                    saida.Entrada = motorista.entradaPrevista;
                    // The driver's identificador becomes the Matricula, and entry and exit are the
                    // planned times.
                    saida.Matricula = motorista.identificador;
                    saida.Saida = motorista.saidaPrevista;

                    yield return saida;
                }
            }
        }

        /// <summary>
        /// Null input yields nothing, as in the other converters. Each flag is turned into
        /// "T" or "F" by ToBString.
        /// </summary>
        IEnumerable<LinhaTerminalOP> ConverterEnlaces(linhasTerminais[] linhasTerminais)
        {
            if (linhasTerminais == null)
            {
                yield break;
            }
            else
            {
                // Output order follows the source array, one LinhaTerminalOP per element.
                for (int i = 0; i < linhasTerminais.Length; i++)
                {
                    var terminalAtual = linhasTerminais[i];

                    LinhaTerminalOP terminal = new LinhaTerminalOP();
                    // Planned and realised times are copied as received, with no conversion.
                    terminal.ChegadaPrevista = terminalAtual.horaPrevistaChegada;
                    terminal.ChegadaRealizada = terminalAtual.horaRealizadaChegada;
                    terminal.SaidaPrevista = terminalAtual.horaPrevistaSaida;
                    terminal.SaidaRealizada = terminalAtual.horaRealizadaSaida;
                    terminal.Codigo = terminalAtual.codigo;
                    terminal.IdentificadorItinerario = terminalAtual.identificadorItinerario;
                    terminal.IdentificadorTerminal = terminalAtual.identificadorTerminal;
                    terminal.DescricaoTerminal = terminalAtual.descricaoTerminal;
                    terminal.CodigoGrupoEntidade = terminalAtual.codigoGrupoEntidade;
                    terminal.ChegadaAdiantada = terminalAtual.chegadaAdiantada.ToBString();
                    terminal.ChegadaAnulada = terminalAtual.ChegadaAnulada.ToBString();
                    terminal.ChegadaAtrasada = terminalAtual.chegadaAtrasada.ToBString();
                    // The bus sends no operational-delay flag, so it is always "F" here, on arrival
                    // and departure.
                    terminal.ChegadaAtrasoOperacao = "F";
                    terminal.ChegadaQuebraPlanejamento = terminalAtual.ChegadaQuebraPlanejamento.ToBString();
                    terminal.ChegadaSuprimida = terminalAtual.ChegadaSuprimida.ToBString();
                    terminal.SaidaAdiantada = terminalAtual.saidaAdiantada.ToBString();
                    terminal.SaidaAnulada = terminalAtual.SaidaAnulada.ToBString();
                    terminal.SaidaAtrasada = terminalAtual.saidaAtrasada.ToBString();
                    terminal.SaidaAtrasoOperacao = "F";
                    terminal.SaidaQuebraPlanejamento = terminalAtual.SaidaQuebraPlanejamento.ToBString();
                    terminal.SaidaSuprimida = terminalAtual.SaidaSuprimida.ToBString();

                    // Without itinerary links, the distance, stop list and LinhaEnlace are left
                    // unset and keep whatever LinhaTerminalOP initialises them to.
                    if (terminalAtual.LinhasEnlacesItinerario != null)
                    {
                        terminal.DistanciaTotalEtinerario = terminalAtual.LinhasEnlacesItinerario.distanciaTotalMetros;
                        // The stops are made into a list here, so their new Guids are fixed once
                        // per conversion and not generated again on each enumeration.
                        terminal.PontosOnibusTR = ConverterPontos(terminalAtual.LinhasEnlacesItinerario.listaLinhasEnlaceViasPontosOnibus).ToList();
                    }

                    //Insere o Enlace
                    if (terminalAtual.LinhasEnlacesItinerario != null)
                    {
                        terminal.LinhaEnlace = new LinhaEnlaceOP();
                        terminal.LinhaEnlace.Codigo = terminalAtual.LinhasEnlacesItinerario.codigo;
                        terminal.LinhaEnlace.CodigoLinha = terminalAtual.LinhasEnlacesItinerario.codigoLinha;
                        terminal.LinhaEnlace.CodigoGrupoEntidadeIni = terminalAtual.LinhasEnlacesItinerario.codigoTerminalInicio;
                        terminal.LinhaEnlace.CodigoGrupoEntidadeFim = terminalAtual.LinhasEnlacesItinerario.codigoTerminalFim;
                        terminal.LinhaEnlace.Descricao = terminalAtual.LinhasEnlacesItinerario.descricao;
                        terminal.LinhaEnlace.DistanciaTotal = terminalAtual.LinhasEnlacesItinerario.distanciaTotalMetros;
                        terminal.LinhaEnlace.Identificador = terminalAtual.LinhasEnlacesItinerario.identificador;
                        terminal.LinhaEnlace.Plataforma = terminalAtual.LinhasEnlacesItinerario.Plataforma;
                        // Tolerances are copied as raw integers into the ...Int properties. Unlike
                        // coordinates, they are not scaled by ToLatLng here.
                        terminal.LinhaEnlace.ToleranciaChegadaAdiantadaInt = terminalAtual.LinhasEnlacesItinerario.toleranciaChegadaAdiantada;
                        terminal.LinhaEnlace.ToleranciaChegadaAtrasadaInt = terminalAtual.LinhasEnlacesItinerario.toleranciaChegadaAtrasada;
                        terminal.LinhaEnlace.ToleranciaSaidaAdiantadaInt = terminalAtual.LinhasEnlacesItinerario.toleranciaSaidaAdiantada;
                        terminal.LinhaEnlace.ToleranciaSaidaAtrasadaInt = terminalAtual.LinhasEnlacesItinerario.toleranciaSaidaAtrasada;

                        terminal.DistanciaTotalEtinerario = terminalAtual.LinhasEnlacesItinerario.distanciaTotalMetros;
                    }

                    yield return terminal;
                }
            }
        }

        /// <summary>
        /// As in the other converters, a null or empty array yields an empty sequence.
        /// </summary>
        IEnumerable<PontoOnibusOP> ConverterPontos(linhasEnlacesItinerariosPontosOnibus[] linhasPontosOnibus)
        {
            if (linhasPontosOnibus == null || linhasPontosOnibus.Length == 0)
                yield break;

            foreach (var ponto in linhasPontosOnibus)
            {
                PontoOnibusOP pontoSaida = new PontoOnibusOP();
                pontoSaida.Codigo = ponto.codigoGrupoEntidade;
                // A new random Guid is made for every stop each time this runs, so it does not
                // identify the same stop across conversions.
                pontoSaida.Guid = Guid.NewGuid();
                // Descricao comes from the first entity field whose code is a key of
                // m_CamposDescricao, and break ends the search there. For example, with key 5 and
                // fields coded 3, 5 and 7 holding "A", "B" and "C", Descricao becomes "B". If no
                // code matches, Descricao is not assigned.
                foreach (var campo in ponto.entidade.valoresEntidade)
                {
                    if (m_CamposDescricao.ContainsKey(campo.codigoCampo))
                    {
                        pontoSaida.Descricao = campo.valor;
                        break;
                    }
                }
                pontoSaida.Distancia = ponto.distanciaMetros;
                pontoSaida.DistanciaPercentual = ponto.distanciaPercentual;
                yield return pontoSaida;
            }
        }

        /// <summary>
        /// Not an iterator, so it runs at once when ConverterLinhas reaches it for each line.
        /// </summary>
        private PosicaoOP ConverterHistorico(linhasHistorico[] linhasHistorico)
        {
            // A null or empty array returns a default PosicaoOP, not null, so PosicaoAtual is
            // never left null.
            if (linhasHistorico == null || linhasHistorico.Length == 0)
                return new PosicaoOP();
            else
            {
               // Only element 0 is read, and any later entries are ignored. Latitude and longitude
               // are scaled from fixed-point integers, so 12345678 becomes about 12.345678.
               return new PosicaoOP
                    {
                        DataHora = linhasHistorico[0].dataHora,
                        InconformidadeChegada = linhasHistorico[0].InconformidadePrevisaoChegada,
                        DistanciaPercentualBus = linhasHistorico[0].distanciaPercentual,
                        Latitude = linhasHistorico[0].latitude.ToLatLng(),
                        Longitude = linhasHistorico[0].longitude.ToLatLng(),
                        CodigoRegistroTerminal = linhasHistorico[0].codigoRegistroTerminal,
                        CodigoPontoOnibus = linhasHistorico[0].codigoPontoOnibus,
                        PrevisaoChegada = linhasHistorico[0].DataHoraPrevisaoChegada
                    };
            }

        }
        /// <summary>
        /// A null source yields nothing, the same as for drivers.
        /// </summary>
        IEnumerable<LinhaCobrador> ConverterCobradores(linhasCobradores[] linhasCobradores)
        {
            if (linhasCobradores == null)
            {
                yield break;
            }
            else
            {
                foreach (var cobrador in linhasCobradores)
                {

                    LinhaCobrador saida = new LinhaCobrador();
                    saida.Descricao = cobrador.descricaoCobrador;
                    saida.Entrada = cobrador.entradaPrevista;
                    // As for drivers, identificador supplies the Matricula.
                    saida.Matricula = cobrador.identificador;
                    saida.Saida = cobrador.saidaPrevista;

                    yield return saida;
                }
            }
        }

        /// <summary>
        /// A null source yields nothing, the same as for drivers.
        /// </summary>
        IEnumerable<LinhaTabelaVeiculo> ConverterVeiculos(veiculosLinhasTabelas[] veiculos)
        {
            if (veiculos == null)
            {
                yield break;
            }
            else
            {
                foreach (var veiculo in veiculos)
                {
                    // Fields are copied one to one with no conversion, giving one vehicle entry
                    // per source element.
                    yield return (new LinhaTabelaVeiculo
                    {
                        Codigo = veiculo.codigo,
                        CodigoLinhaTabela = veiculo.codigoLinhaTabela,
                        CodigoVeiculo = veiculo.codigoVeiculo,
                        DataHoraInicio = veiculo.dataHoraInicio,
                        IdentificadorVeiculo = veiculo.identificadorVeiculo
                    });
                }

            }
        }
    }


    public static class Extenders
    {
        /// <summary>
        /// Gives "T" for true and "F" for false, the encoding the LinhaTerminalOP flag properties
        /// hold.
        /// </summary>
        public static string ToBString(this bool valor)
        {
            return valor ? "T" : "F";
        }

        /// <summary>
        /// Converte um numero do BRIGDE (Utilizado em Coordenadas, Toleranncias e outros valores decimais) para um padrao ponto flutuante conhecido.
        /// </summary>
        public static double ToLatLng(this int latLng)
        {
            // The divisor is a float literal widened to double. 1,000,000 is exact in float, so
            // this is a plain division by one million: -4567890 gives -4.56789 and 1500000 gives
            // 1.5.
            return ((double)latLng) / 1000000.0f;
        }
    }
}
