/*
 * Holds a company row, which EmpresaMap stores in EMPRESAS: registration and address data,
 * single-character flags kept as strings, e-mail settings, integration credentials, and many
 * optional bus-operation tolerances, compression levels and distances. Nullable Int32, TimeSpan
 * and DateTime members correspond to columns that may hold no value, while CodigoInstancia, a
 * plain int, can never be null. The collections at the end link a company to its lines, vehicles,
 * vehicle types, users, vehicle alarms, periods and ConfiguracaoConvocacao rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace Contexto.EditorLinhas.Entidades
{
	[System.SerializableAttribute()]
	public class Empresa
	{
		#region Propriedades
		/// <summary>
		/// The database generates Codigo on insert, as set in EmpresaMap.
		/// </summary>
		public int Codigo
		{ get; set; }

		public string Descricao
		{ get; set; }

		public string RazaoSocial
		{ get; set; }

		/// <summary>
		/// At most 20 characters; a punctuated value such as 00.000.000/0000-00 is 18 characters
		/// and fits.
		/// </summary>
		public string CNPJ
		{ get; set; }

		public string EnderecoRua
		{ get; set; }

		public Int32? EnderecoNumero
		{ get; set; }

		public string EnderecoBairro
		{ get; set; }

		public string EnderecoCidade
		{ get; set; }

		public string EnderecoCep
		{ get; set; }

		/// <summary>
		/// Ativa is a required fixed one-character column, so null fails validation on save.
		/// </summary>
		public string Ativa
		{ get; set; }

		/// <summary>
		/// Fixed at two characters but optional, so a missing state is stored as null rather than
		/// as blanks.
		/// </summary>
		public string EnderecoUf
		{ get; set; }

		public string EnderecoComplemento
		{ get; set; }

		public string Apelido
		{ get; set; }

		/// <summary>
		/// Required and fixed at two characters, unlike the one-character flags around it.
		/// </summary>
		public string TipoEmpresa
		{ get; set; }

		public int CodigoInstancia
		{ get; set; }

		public string Visibilidade
		{ get; set; }

		public string AlarmeNivelAlto
		{ get; set; }

		public string AlarmeNivelMedio
		{ get; set; }

		public string AlarmeNivelBaixo
		{ get; set; }

		/// <summary>
		/// Allowed up to 3072 characters, the longest string limit in EmpresaMap.
		/// </summary>
		public string ChaveGoogle
		{ get; set; }

		public string LogoTipoFormato
		{ get; set; }

		public string UsarDataSul
		{ get; set; }

		public string NomeUsuarioDataSul
		{ get; set; }

		public string SenhaDataSul
		{ get; set; }

		public string ChaveDataSul
		{ get; set; }

		public string NamespaceDatasul
		{ get; set; }

		/// <summary>
		/// Nullable, so a company can have no default city.
		/// </summary>
		public Int32? CidadePadrao
		{ get; set; }

		public string MapaInicial
		{ get; set; }

		public Int32? CompressaoNivel1
		{ get; set; }

		public Int32? CompressaoNivel2
		{ get; set; }

		public Int32? CompressaoNivel3
		{ get; set; }

		public Int32? CompressaoNivel4
		{ get; set; }

		public string UsarAniel
		{ get; set; }

		public string UtilizaGrupoCg
		{ get; set; }

		public string Senha
		{ get; set; }

		public string Email
		{ get; set; }

		public string ServidorEmail
		{ get; set; }

		public Int32? PortaEmail
		{ get; set; }

		public string AutenticacaoEmail
		{ get; set; }

		public string UsuarioEmail
		{ get; set; }

		public string SenhaEmail
		{ get; set; }

		public string SSL
		{ get; set; }

		public string MetodoSSL
		{ get; set; }

		public Int32? BusTerminalSaida
		{ get; set; }

		public Int32? BusCompressaoEntlinhaAtiva
		{ get; set; }

		public Int32? BusCompressaoEntlinhaInativa
		{ get; set; }

		public Int32? BusCompressaoSaida
		{ get; set; }

		public Int32? BusItinerarioSaida
		{ get; set; }

		public Int32? BusItinerarioDistancia
		{ get; set; }

		/// <summary>
		/// BusComboioTolerTempo, BusHoraDelLinhasFinalizadas and SinoticoDetalhesTempo are TimeSpan
		/// values, while the Bus delta and tolerance members further down are DateTime values; code
		/// that reads both kinds has to handle each type separately.
		/// </summary>
		public TimeSpan? BusComboioTolerTempo
		{ get; set; }

		public Int32? BusComboioTolerDistanciaMet
		{ get; set; }

		public TimeSpan? BusHoraDelLinhasFinalizadas
		{ get; set; }

		public Int32? BusPercentualCalcPrevisao
		{ get; set; }

		public Int32? BusItinerarioEntrada
		{ get; set; }

		public string UsarChrome
		{ get; set; }

		/// <summary>
		/// From here to BusToleranciaChegAdiantada, every tolerance is a nullable DateTime, so an
		/// unset tolerance reads as null and not as a zero duration.
		/// </summary>
		public DateTime? BusPrevisaoDeltaChegadaAD
		{ get; set; }

		public DateTime? BusPrevisaoDeltaChegadaAT
		{ get; set; }

		public DateTime? BusTolerDeltaChegAtrasada
		{ get; set; }

		public DateTime? BusTolerDeltaSaidaAtrasada
		{ get; set; }

		public DateTime? BusTolerDeltaSaidaAdiantada
		{ get; set; }

		public DateTime? BusTolerDeltaChegAdiantada
		{ get; set; }

		public DateTime? BusToleranciaChegAtrasada
		{ get; set; }

		public DateTime? BusToleranciaSaidaAdiantada
		{ get; set; }

		public DateTime? BusToleranciaSaidaAtrasada
		{ get; set; }

		public DateTime? BusToleranciaChegAdiantada
		{ get; set; }

		public string SinoticoVisibilidadeDIFF
		{ get; set; }

		public TimeSpan? SinoticoDetalhesTempo
		{ get; set; }

		public Int32? SinoticoDetalhesDistancia
		{ get; set; }

		public DateTime? BusTempoIniciaFcvSegundo_RT
		{ get; set; }

		/// <summary>
		/// Apagado is a required fixed one-character column in EmpresaMap.
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		/// Mapped to QTD_MAX_DIAS_ANTERIORES, whose word order differs from the property name.
		/// </summary>
		public Int32? QtdDiasMaximoAnteriores
		{ get; set; }

		public Int32? BusDistanciaAfastamento
		{ get; set; }

		/// <summary>
		/// Written as int? rather than Int32?; both are the same nullable type.
		/// </summary>
		public int? CodigoEmpresaPlanejamento
		{ get; set; }
		#endregion
		#region Referências

		public virtual ICollection<Linha> Linhas
		{ get; set; }

		public virtual ICollection<Veiculo> Veiculos
		{ get; set; }

		public virtual ICollection<TipoVeiculo> TiposVeiculos
		{ get; set; }

		public virtual ICollection<Usuario> Usuarios
		{ get; set; }

		public virtual ICollection<VeiculoAlarme> VeiculosAlarmes
		{ get; set; }

		public virtual ICollection<Periodo> Periodos
		{ get; set; }

		public virtual ICollection<ConfiguracaoConvocacao> ConfiguracaoConvocacao
		{ get; set; }
		#endregion
	} // Fim da classe Empresa
}
