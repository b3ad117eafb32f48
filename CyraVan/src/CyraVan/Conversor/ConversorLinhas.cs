/*
 * Maps the tracking service's line-table load records into domain operation entities. Converter on
 * an array passes each element in order to the single-record Converter. That method copies scalar
 * fields and hands nested collections (terminals, vehicles, conductors, drivers) and the latest
 * history position to private helpers. Each collection helper returns an empty list, never null,
 * when its input array is null or empty, while a missing history yields a null position. Terminal
 * conversion also builds each terminal's itinerary link and bus stops, and turns boolean flags
 * into "T"/"F" strings via ToBString. The class holds no fields, so no state is kept between
 * calls.
 */
using Contexto.Operacao.Entidades;
using Dominio.Operacao.ObjetoValor;
using System;
using System.Collections.Generic;

namespace CyraVan.Conversor
{
	internal class ConversorLinhas
	{
		/// <summary>
		/// Keeps input order; the array itself must not be null, since foreach over a null array
		/// throws NullReferenceException.
		/// </summary>
		internal List<FcvOP> Converter(Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga[] linhas)
		{
			var listaRetorno = new List<FcvOP>();

			foreach (var linha in linhas)
				listaRetorno.Add(Converter(linha));

			return listaRetorno;
		}

		/// <summary>
		/// Builds one FcvOP from a load record; nullable trip counts are cast to the entity's
		/// float? and double? types, and the record's GUID is stored as its string form.
		/// </summary>
		internal FcvOP Converter(Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga bus)
		{
			var registro = new FcvOP() {
				TerminaisTR = ConverterEnlaces(bus, bus.LinhasTerminais),
				LinhasTabelasVeiculos = ConverterVeiculos(bus, bus.ListaVeiculos),
				LinhasCobradores = ConverterCobradores(bus, bus.ListaCobradores),
				Codigo = bus.Codigo,
				CodigoLinha = bus.CodigoLinha,
				DataExecucao = bus.DataExecucao,
				Ativacao = bus.DataHoraAtivacao,
				DataHoraInicio = bus.DataHoraInicio,
				DataHoraFimRealizado = bus.DataHoraFimRealizado,
				DataInsercao = bus.DataHoraInsercao,
				DescricaoLinha = bus.DescricaoLinha,
				IdentificadorJornada = bus.IdentificadorJornada,
				IdentificadorLinha = bus.IdentificadorLinha,
				IdentificadorTabela = bus.IdentificadorTabela,
				LinhasMotoristas = ConverterMotoristas(bus, bus.ListaMotoristas),
				Viagens = (float?)bus.Viagens,
				ViagensPrevistas = (double?)bus.ViagensPrevistaReal,
				ViagensRealizadas = (double?)bus.ViagensRealizada,
				Guid = bus.LinhaTabelaGuid.ToString(),
				StatusIntegracao = bus.StatusIntegracao,
				CodigoEnlaceVigente = bus.CodigoTerminalVigente,
				CodigoProximoTerminal = bus.CodigoProximoTerminal,
				CodigoTerminalDentro = bus.PainelInfoDentroTerminalCodigo,
				PosicaoAtual = ConverterHistorico(bus.LinhasHistorico),
				PainelInfoDentroTerminal = bus.PainelInfoDentroTerminal,
				DentroTerminal = bus.DentroTerminal,
				CodigoOperacao = bus.CodigoOperacao,
				LinhaAtiva = bus.LinhaAtivaQuadroSinotico
			};



			return registro;
		}

		/// <summary>
		/// Returns null when the service sent no history, so PosicaoAtual on the result may be null
		/// while the collection properties never are.
		/// </summary>
		private PosicaoOP ConverterHistorico(Rastreamento.CyraVan.ServicoLinhas.LinhasHistoricoAtualizacao linhasHistoricoAtualizacao)
		{
			if (linhasHistoricoAtualizacao == null)
			{
				return null;
			}

			return new PosicaoOP
			{
				CodigoPontoOnibus = linhasHistoricoAtualizacao.CodigoPontoOnibus,
				CodigoRegistroTerminal = linhasHistoricoAtualizacao.CodigoRegistroTerminal,
				DataHora = linhasHistoricoAtualizacao.DataHora,
				PrevisaoChegada = linhasHistoricoAtualizacao.DataHoraPrevisaoChegada,
				DistanciaPercentualBus = linhasHistoricoAtualizacao.DistanciaPercentual,
				InconformidadeChegada = linhasHistoricoAtualizacao.InconformidadePrevisaoChegada,
				Latitude = (double)linhasHistoricoAtualizacao.Latitude,
				Longitude = (double)linhasHistoricoAtualizacao.Longitude
			};
		}

		private List<LinhaMotorista> ConverterMotoristas(
			Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga bus,
			Rastreamento.CyraVan.ServicoLinhas.LinhasMotorista[] motoristas)
		{
			// Null and empty arrays both give a fresh empty list, so LinhasMotoristas can be
			// enumerated without a null check; the conductor, vehicle and terminal helpers use the
			// same guard.
			if (motoristas == null || motoristas.Length == 0)
				return new List<LinhaMotorista>();

			List<LinhaMotorista> retorno = new List<LinhaMotorista>();

			foreach (var mot in motoristas)
			{
				retorno.Add(new LinhaMotorista()
				{
					CodigoLinhasTabela = mot.CodigoLinhaTabela,
					Descricao = mot.DescricaoMotorista,
					Entrada = mot.EntradaPrevista,
					Matricula = mot.Identificador,
					Saida = mot.SaidaPrevista
				});
			}

			return retorno;
		}

		/// <summary>
		/// Mirrors ConverterMotoristas field for field, reading DescricaoCobrador in place of
		/// DescricaoMotorista, with Identificador becoming Matricula.
		/// </summary>
		private List<LinhaCobrador> ConverterCobradores(
			Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga bus,
			Rastreamento.CyraVan.ServicoLinhas.LinhasCobradores[] cobradores)
		{
			if (cobradores == null || cobradores.Length == 0)
				return new List<LinhaCobrador>();

			List<LinhaCobrador> retorno = new List<LinhaCobrador>();

			foreach (var cob in cobradores)
			{
				retorno.Add(new LinhaCobrador()
				{
					CodigoLinhasTabela = cob.CodigoLinhaTabela,
					Descricao = cob.DescricaoCobrador,
					Entrada = cob.EntradaPrevista,
					Matricula = cob.Identificador,
					Saida = cob.SaidaPrevista
				});
			}

			return retorno;
		}

		/// <summary>
		/// Copies each vehicle assignment's codes and its start/end time window unchanged, in input
		/// order.
		/// </summary>
		private List<LinhaTabelaVeiculo> ConverterVeiculos(
			Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga bus,
			Rastreamento.CyraVan.ServicoLinhas.VeiculosLinhasTabelas[] veiculos)
		{
			if (veiculos == null || veiculos.Length == 0)
				return new List<LinhaTabelaVeiculo>();

			List<LinhaTabelaVeiculo> retorno = new List<LinhaTabelaVeiculo>();

			foreach (var veic in veiculos)
				retorno.Add(new LinhaTabelaVeiculo
				{
					Codigo = veic.Codigo,
					CodigoLinhaTabela = veic.CodigoLinhaTabela,
					CodigoVeiculo = veic.CodigoVeiculo,
					DataHoraFim = veic.DataHoraFim,
					DataHoraInicio = veic.DataHoraInicio,
					IdentificadorVeiculo = veic.IdentificadorVeiculo
				});

			return retorno;
		}

		/// <summary>
		/// Planned arrival and departure must be present, because .Value on an empty Nullable
		/// throws InvalidOperationException; realized times are copied as given.
		/// </summary>
		private List<LinhaTerminalOP> ConverterEnlaces(
			Rastreamento.CyraVan.ServicoLinhas.LinhaTabelaCarga bus,
			Rastreamento.CyraVan.ServicoLinhas.LinhasTerminais[] terminais)
		{
			if (terminais == null || terminais.Length == 0)
				return new List<LinhaTerminalOP>();

			List<LinhaTerminalOP> retorno = new List<LinhaTerminalOP>();

			foreach (var term in terminais)
			{
				// The service sends no operational-delay flag, so ChegadaAtrasoOperacao and
				// SaidaAtrasoOperacao are always "F" here.
				var terminal = new LinhaTerminalOP
				{
					ChegadaPrevista = term.HoraPrevistaChegada.Value,
					ChegadaRealizada = term.HoraRealizadaChegada,
					SaidaPrevista = term.HoraPrevistaSaida.Value,
					SaidaRealizada = term.HoraRealizadaSaida,
					Codigo = term.Codigo,
					IdentificadorItinerario = term.IdentificadorItinerario,
					IdentificadorTerminal = term.IdentificadorTerminal,
					DescricaoTerminal = term.DescricaoTerminal,
					CodigoGrupoEntidade = term.CodigoGrupoEntidade,
					ChegadaAdiantada = term.ChegadaAdiantada.ToBString(),
					ChegadaAnulada = term.ChegadaAnulada.ToBString(),
					ChegadaAtrasada = term.ChegadaAtrasada.ToBString(),
					ChegadaAtrasoOperacao = "F",
					ChegadaQuebraPlanejamento = term.ChegadaQuebraPlanejamento.ToBString(),
					ChegadaSuprimida = term.ChegadaSuprimida.ToBString(),
					SaidaAdiantada = term.SaidaAdiantada.ToBString(),
					SaidaAnulada = term.SaidaAnulada.ToBString(),
					SaidaAtrasada = term.SaidaAtrasada.ToBString(),
					SaidaAtrasoOperacao = "F",
					SaidaQuebraPlanejamento = term.SaidaQuebraPlanejamento.ToBString(),
					SaidaSuprimida = term.SaidaSuprimida.ToBString(),
					CodigoOperacao = term.CodigoOperacao,
					TerminalAvulso = term.TerminalAvulso.ToBString(),
					IdentificadorLinha = term.IdentificadorLinha,
					CodigoLinha = term.CodigoLinha,
					CodigoLinhasTabelas = term.CodigoLinhasTabelas,
					DescricaoLinha = term.DescricaoLinha,
					Distancia = term.DistanciaEnlace,
					VelocidadeMedia = term.VelociadeMedia
				};

				// Bus stops are converted only when the service sent a list; otherwise
				// PontosOnibus is left unassigned.
				if (term.ListaLinhaTerminalPontoOnibus != null)
				{
					terminal.PontosOnibus = ConverterListaPontoOnibus(term.ListaLinhaTerminalPontoOnibus);
				}

				// Without itinerary data, LinhaEnlace and DistanciaTotalEtinerario are left
				// unassigned.
				if (term.LinhasEnlacesItinerario != null)
				{
					terminal.LinhaEnlace = new LinhaEnlaceOP
					{
						Codigo = term.LinhasEnlacesItinerario.Codigo,
						CodigoLinha = term.LinhasEnlacesItinerario.CodigoLinha,
						CodigoGrupoEntidadeIni = term.LinhasEnlacesItinerario.CodigoTerminalInicio,
						CodigoGrupoEntidadeFim = term.LinhasEnlacesItinerario.CodigoTerminalFim,
						Descricao = term.LinhasEnlacesItinerario.Descricao,
						DistanciaTotal = term.LinhasEnlacesItinerario.DistanciaTotalMetros,
						Identificador = term.LinhasEnlacesItinerario.Identificador,
						Plataforma = term.LinhasEnlacesItinerario.Plataforma,
						ToleranciaChegadaAdiantadaInt = term.LinhasEnlacesItinerario.ToleranciaChegadaAdiantada.HasValue ?
							ConverterTempoTolerancia(term.LinhasEnlacesItinerario.ToleranciaChegadaAdiantada.Value) : 0,
						ToleranciaChegadaAtrasadaInt = term.LinhasEnlacesItinerario.ToleranciaChegadaAtrasada.HasValue ?
								ConverterTempoTolerancia(term.LinhasEnlacesItinerario.ToleranciaChegadaAtrasada.Value) : 0,
						ToleranciaSaidaAdiantadaInt = term.LinhasEnlacesItinerario.ToleranciaSaidaAdiantada.HasValue ?
								ConverterTempoTolerancia(term.LinhasEnlacesItinerario.ToleranciaSaidaAdiantada.Value) : 0,
						ToleranciaSaidaAtrasadaInt = term.LinhasEnlacesItinerario.ToleranciaSaidaAtrasada.HasValue ?
								ConverterTempoTolerancia(term.LinhasEnlacesItinerario.ToleranciaSaidaAtrasada.Value) : 0,
					};

					// The itinerary's total metres are also copied onto the terminal itself, so
					// the value is readable without going through LinhaEnlace.
					terminal.DistanciaTotalEtinerario = term.LinhasEnlacesItinerario.DistanciaTotalMetros;
				}

				retorno.Add(terminal);
			}

			return retorno;
		}

		/// <summary>
		/// Called only with a non-null array from ConverterEnlaces; an empty array yields an empty
		/// list.
		/// </summary>
		private List<PontoOnibusTR> ConverterListaPontoOnibus(Rastreamento.CyraVan.ServicoLinhas.LinhaTerminalPontoOnibus[] linhaTerminalPontoOnibus)
		{
			var retorno = new List<PontoOnibusTR>();

			foreach(var p in linhaTerminalPontoOnibus)
			{
				retorno.Add(new PontoOnibusTR
				{
					Codigo = p.Codigo,
					DistanciaPercentual = p.DistanciaPercentual,
					DataHoraRealizadaPassagem = p.DataHoraRealizadaPassagem,
					DataHoraRealizadaParada = p.DataHoraRealizadaParada,
					CodigoLinhaTerminal = p.CodigoLinhaTerminal,
					CodigoLinhaTabela = p.CodigoLinhaTabela,
					CodigoLinhaEnlacePtoOnibus = p.CodigoLinhaEnlacePtoOnibus
				});
			}

			return retorno;
		}

		/// <summary>
		/// Reads only the hour and minute of the DateTime: 01:15:40 gives 60 + 15 = 75, and the
		/// date and seconds are dropped.
		/// </summary>
		private static int ConverterTempoTolerancia(DateTime data)
		{
			int minutosHora = 0;

			// Hour 0 leaves minutosHora at 0, the same result the multiplication would give.
			if (data.Hour > 0)
				minutosHora = data.Hour * 60;
			
			return minutosHora + data.Minute;				
		}
	}
}
