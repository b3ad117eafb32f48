using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System;

namespace Contexto.CadastroFormas.Entidades
{
	/// <summary>
	/// Classe que representa a empresa
	/// </summary>
	[System.SerializableAttribute()]
	public class Empresa
	{
		#region Propriedades
		/// <summary>
		///  Obtém ou define Codigo
		/// </summary>
		public int Codigo
		{ get; set; }

		/// <summary>
		///  Obtém ou define Descricao
		/// </summary>
		public string Descricao
		{ get; set; }

		/// <summary>
		///  Obtém ou define RazaoSocial
		/// </summary>
		public string RazaoSocial
		{ get; set; }

		/// <summary>
		///  Obtém ou define CNPJ
		/// </summary>
		public string CNPJ
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoRua
		/// </summary>
		public string EnderecoRua
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoNumero
		/// </summary>
		public Int32? EnderecoNumero
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoBairro
		/// </summary>
		public string EnderecoBairro
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoCidade
		/// </summary>
		public string EnderecoCidade
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoCep
		/// </summary>
		public string EnderecoCep
		{ get; set; }

		/// <summary>
		///  Obtém ou define Ativa
		/// </summary>
		public string Ativa
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoUf
		/// </summary>
		public string EnderecoUf
		{ get; set; }

		/// <summary>
		///  Obtém ou define EnderecoComplemento
		/// </summary>
		public string EnderecoComplemento
		{ get; set; }

		/// <summary>
		///  Obtém ou define Apelido
		/// </summary>
		public string Apelido
		{ get; set; }

		/// <summary>
		///  Obtém ou define TipoEmpresa
		/// </summary>
		public string TipoEmpresa
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoInstancia
		/// </summary>
		public int CodigoInstancia
		{ get; set; }

		/// <summary>
		///  Obtém ou define Visibilidade
		/// </summary>
		public string Visibilidade
		{ get; set; }

		/// <summary>
		///  Obtém ou define AlarmeNivelAlto
		/// </summary>
		public string AlarmeNivelAlto
		{ get; set; }

		/// <summary>
		///  Obtém ou define AlarmeNivelMedio
		/// </summary>
		public string AlarmeNivelMedio
		{ get; set; }

		/// <summary>
		///  Obtém ou define AlarmeNivelBaixo
		/// </summary>
		public string AlarmeNivelBaixo
		{ get; set; }

		/// <summary>
		///  Obtém ou define ChaveGoogle
		/// </summary>
		public string ChaveGoogle
		{ get; set; }

		/// <summary>
		///  Obtém ou define LogoTipoFormato
		/// </summary>
		public string LogoTipoFormato
		{ get; set; }

		/// <summary>
		///  Obtém ou define UsarDataSul
		/// </summary>
		public string UsarDataSul
		{ get; set; }

		/// <summary>
		///  Obtém ou define NomeUsuarioDataSul
		/// </summary>
		public string NomeUsuarioDataSul
		{ get; set; }

		/// <summary>
		///  Obtém ou define SenhaDataSul
		/// </summary>
		public string SenhaDataSul
		{ get; set; }

		/// <summary>
		///  Obtém ou define ChaveDataSul
		/// </summary>
		public string ChaveDataSul
		{ get; set; }

		/// <summary>
		///  Obtém ou define NamespaceDatasul
		/// </summary>
		public string NamespaceDatasul
		{ get; set; }

		/// <summary>
		///  Obtém ou define CidadePadrao
		/// </summary>
		public Int32? CidadePadrao
		{ get; set; }

		/// <summary>
		///  Obtém ou define MapaInicial
		/// </summary>
		public string MapaInicial
		{ get; set; }

		/// <summary>
		///  Obtém ou define CompressaoNivel1
		/// </summary>
		public Int32? CompressaoNivel1
		{ get; set; }

		/// <summary>
		///  Obtém ou define CompressaoNivel2
		/// </summary>
		public Int32? CompressaoNivel2
		{ get; set; }

		/// <summary>
		///  Obtém ou define CompressaoNivel3
		/// </summary>
		public Int32? CompressaoNivel3
		{ get; set; }

		/// <summary>
		///  Obtém ou define CompressaoNivel4
		/// </summary>
		public Int32? CompressaoNivel4
		{ get; set; }

		/// <summary>
		///  Obtém ou define UsarAniel
		/// </summary>
		public string UsarAniel
		{ get; set; }

		/// <summary>
		///  Obtém ou define UtilizaGrupoCg
		/// </summary>
		public string UtilizaGrupoCg
		{ get; set; }

		/// <summary>
		///  Obtém ou define Senha
		/// </summary>
		public string Senha
		{ get; set; }

		/// <summary>
		///  Obtém ou define Email
		/// </summary>
		public string Email
		{ get; set; }

		/// <summary>
		///  Obtém ou define ServidorEmail
		/// </summary>
		public string ServidorEmail
		{ get; set; }

		/// <summary>
		///  Obtém ou define PortaEmail
		/// </summary>
		public Int32? PortaEmail
		{ get; set; }

		/// <summary>
		///  Obtém ou define AutenticacaoEmail
		/// </summary>
		public string AutenticacaoEmail
		{ get; set; }

		/// <summary>
		///  Obtém ou define UsuarioEmail
		/// </summary>
		public string UsuarioEmail
		{ get; set; }

		/// <summary>
		///  Obtém ou define SenhaEmail
		/// </summary>
		public string SenhaEmail
		{ get; set; }

		/// <summary>
		///  Obtém ou define SSL
		/// </summary>
		public string SSL
		{ get; set; }

		/// <summary>
		///  Obtém ou define MetodoSSL
		/// </summary>
		public string MetodoSSL
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusTerminalSaida
		/// </summary>
		public Int32? BusTerminalSaida
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusCompressaoEntlinhaAtiva
		/// </summary>
		public Int32? BusCompressaoEntlinhaAtiva
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusCompressaoEntlinhaInativa
		/// </summary>
		public Int32? BusCompressaoEntlinhaInativa
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusCompressaoSaida
		/// </summary>
		public Int32? BusCompressaoSaida
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusItinerarioSaida
		/// </summary>
		public Int32? BusItinerarioSaida
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusItinerarioDistancia
		/// </summary>
		public Int32? BusItinerarioDistancia
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusComboioTolerTempo
		/// </summary>
		public TimeSpan? BusComboioTolerTempo
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusComboioTolerDistanciaMet
		/// </summary>
		public Int32? BusComboioTolerDistanciaMet
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusHoraDelLinhasFinalizadas
		/// </summary>
		public TimeSpan? BusHoraDelLinhasFinalizadas
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusPercentualCalcPrevisao
		/// </summary>
		public Int32? BusPercentualCalcPrevisao
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusItinerarioEntrada
		/// </summary>
		public Int32? BusItinerarioEntrada
		{ get; set; }

		/// <summary>
		///  Obtém ou define UsarChrome
		/// </summary>
		public string UsarChrome
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusPrevisaoDeltaChegadaAD
		/// </summary>
		public DateTime? BusPrevisaoDeltaChegadaAD
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusPrevisaoDeltaChegadaAT
		/// </summary>
		public DateTime? BusPrevisaoDeltaChegadaAT
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusTolerDeltaChegAtrasada
		/// </summary>
		public DateTime? BusTolerDeltaChegAtrasada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusTolerDeltaSaidaAtrasada
		/// </summary>
		public DateTime? BusTolerDeltaSaidaAtrasada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusTolerDeltaSaidaAdiantada
		/// </summary>
		public DateTime? BusTolerDeltaSaidaAdiantada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusTolerDeltaChegAdiantada
		/// </summary>
		public DateTime? BusTolerDeltaChegAdiantada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusToleranciaChegAtrasada
		/// </summary>
		public DateTime? BusToleranciaChegAtrasada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusToleranciaSaidaAdiantada
		/// </summary>
		public DateTime? BusToleranciaSaidaAdiantada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusToleranciaSaidaAtrasada
		/// </summary>
		public DateTime? BusToleranciaSaidaAtrasada
		{ get; set; }

		/// <summary>
		///  Obtém ou define BusToleranciaChegAdiantada
		/// </summary>
		public DateTime? BusToleranciaChegAdiantada
		{ get; set; }

		/// <summary>
		///  Obtém ou define SinoticoVisibilidadeDIFF
		/// </summary>
		public string SinoticoVisibilidadeDIFF
		{ get; set; }

		/// <summary>
		///  Obtém ou define SinoticoDetalhesTempo
		/// </summary>
		public TimeSpan? SinoticoDetalhesTempo
		{ get; set; }

		/// <summary>
		///  Obtém ou define SinoticoDetalhesDistancia
		/// </summary>
		public Int32? SinoticoDetalhesDistancia
		{ get; set; }

		/// <summary>
		/// The suffix Segundo_RT is kept as it stands because the name is matched to a column by
		/// convention; renaming the property changes the mapping. The value is a nullable DateTime
		/// even though the name speaks of a time to start, so only the part the callers read is
		/// meaningful.
		/// </summary>
		public DateTime? BusTempoIniciaFcvSegundo_RT
		{ get; set; }

		/// <summary>
		/// Propriedade que define o apagado
		/// </summary>
		public string Apagado
		{ get; set; }

		/// <summary>
		/// QtdDiasMaximoAnteriores
		/// </summary>
		public Int32? QtdDiasMaximoAnteriores
		{ get; set; }

		/// <summary>
		/// Distância total de afastamento entre os Grupos que será usado para validar inicio/fim da tabela.
		/// </summary>
		public Int32? BusDistanciaAfastamento
		{ get; set; }

		/// <summary>
		///  Obtém ou define CodigoEmpresaPlanejamento
		/// </summary>
		public int? CodigoEmpresaPlanejamento
		{ get; set; }

		#endregion
		#region Referências
		
		/// <summary>
		/// Propriedade de auto-relacionamento para o cadastro de empresa, utilizada para o cadastro de matriz ;
		/// </summary>
		[NotMapped]
		public virtual Empresa Empresa1
		{ get; set; }

		/// <summary>
		/// Linhas associadas a empresa
		/// </summary>
		public virtual ICollection<Linha> Linhas
		{ get; set; }

		/// <summary>
		/// Veiculo associados a empresa
		/// </summary>
		public virtual ICollection<Veiculo> Veiculos
		{ get; set; }

		/// <summary>
		/// Tipo de veiculo associados a empresa
		/// </summary>
		public virtual ICollection<TipoVeiculo> TiposVeiculos
		{ get; set; }

		/// <summary>
		/// Usuários associados a empresa;
		/// </summary>
		public virtual ICollection<Usuario> Usuarios
		{ get; set; }

		/// <summary>
		/// Virtual like the other collections of this entity so Entity Framework can lazy-load it.
		/// No constructor creates these collections, so on a new Empresa every collection here is
		/// null until assigned or loaded.
		/// </summary>
		public virtual ICollection<VeiculoAlarme> VeiculosAlarmes
		{ get; set; }

		/// <summary>
		/// Relacionamento para a tabela cad_periodo
		/// </summary>
		public virtual ICollection<Periodo> Periodos
		{ get; set; }

		/// <summary>
		/// Relacionamento para a tabela Configuração de Convocação
		/// </summary>
		public virtual ICollection<ConfiguracaoConvocacao> ConfiguracaoConvocacao
		{ get; set; }
		#endregion
	} // Fim da classe Empresa
}
