/*
 * Holds a company's full settings record: identity and address, alarm levels, mail server
 * settings, credentials for an external integration, map defaults, compression levels and many
 * bus-operation tolerances, plus its users and manual sectors. Apart from Codigo and
 * CodigoInstancia, the numeric and time settings are nullable, so an unset column stays null
 * instead of becoming zero or a default time. Yes/no style settings are plain strings with no
 * conversion in this class.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class Empresa
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string EnderecoRua { get; set; }
        public int? EnderecoNumero { get; set; }
        public string EnderecoBairro { get; set; }
        public string EnderecoCidade { get; set; }
        public string EnderecoCep { get; set; }
        public string Ativa { get; set; }
        public string EnderecoUf { get; set; }
        public string EnderecoComplemento { get; set; }
        public string Apelido { get; set; }
        public string TipoEmpresa { get; set; }
        public int CodigoInstancia { get; set; }
        public string Visibilidade { get; set; }
        public string AlarmeNivelAlto { get; set; }
        public string AlarmeNivelMedio { get; set; }
        public string AlarmeNivelBaixo { get; set; }
        public string ChaveGoogle { get; set; }
        public string LogoTipoFormato { get; set; }
        public string UsarDataSul { get; set; }
        public string NomeUsuarioDataSul { get; set; }
        public string SenhaDataSul { get; set; }
        public string ChaveDataSul { get; set; }
        public string NamespaceDatasul { get; set; }
        public int? CidadePadrao { get; set; }
        public string MapaInicial { get; set; }
        /// <summary>
        /// Four nullable compression levels. Null means no value was stored, and callers must
        /// handle it rather than read it as zero.
        /// </summary>
        public int? CompressaoNivel1 { get; set; }
        public int? CompressaoNivel2 { get; set; }
        public int? CompressaoNivel3 { get; set; }
        public int? CompressaoNivel4 { get; set; }
        public string UsarAniel { get; set; }
        public string UtilizaGrupoCg { get; set; }
        public string Senha { get; set; }
        public string Email { get; set; }
        public string ServidorEmail { get; set; }
        public int? PortaEmail { get; set; }
        public string AutenticacaoEmail { get; set; }
        public string UsuarioEmail { get; set; }
        public string SenhaEmail { get; set; }
        public string SSL { get; set; }
        public string MetodoSSL { get; set; }
        public int? BusTerminalSaida { get; set; }
        public int? BusCompressaoEntlinhaAtiva { get; set; }
        public int? BusCompressaoEntlinhaInativa { get; set; }
        public int? BusCompressaoSaida { get; set; }
        public int? BusItinerarioSaida { get; set; }
        public int? BusItinerarioDistancia { get; set; }
        public TimeSpan? BusComboioTolerTempo { get; set; }
        public int? BusComboioTolerDistanciaMet { get; set; }
        public TimeSpan? BusHoraDelLinhasFinalizadas { get; set; }
        public int? BusPercentualCalcPrevisao { get; set; }
        public int? BusItinerarioEntrada { get; set; }
        public string UsarChrome { get; set; }
        /// <summary>
        /// Unlike BusComboioTolerTempo, which is a TimeSpan, these delta tolerances are nullable
        /// DateTime values, so code that reads them must treat them as DateTime.
        /// </summary>
        public DateTime? BusPrevisaoDeltaChegadaAD { get; set; }
        public DateTime? BusPrevisaoDeltaChegadaAT { get; set; }
        public DateTime? BusTolerDeltaChegAtrasada { get; set; }
        public DateTime? BusTolerDeltaSaidaAtrasada { get; set; }
        public DateTime? BusTolerDeltaSaidaAdiantada { get; set; }
        public DateTime? BusTolerDeltaChegAdiantada { get; set; }

        /// <summary>
        /// A second set of tolerances covering the same four arrival and departure cases as the
        /// delta set above, also typed as nullable DateTime.
        /// </summary>
        public DateTime? BusToleranciaChegAtrasada { get; set; }
        public DateTime? BusToleranciaSaidaAdiantada { get; set; }
        public DateTime? BusToleranciaSaidaAtrasada { get; set; }
        public DateTime? BusToleranciaChegAdiantada { get; set; }

        public string SinoticoVisibilidadeDIFF { get; set; }
        public TimeSpan? SinoticoDetalhesTempo { get; set; }
        public int? SinoticoDetalhesDistancia { get; set; }
        public DateTime? BusTempoIniciaFcvSegundo_RT { get; set; }
        public string Apagado { get; set; }
        /// <summary>
        /// Nullable, so a missing limit stays distinct from a limit of zero.
        /// </summary>
        public int? QtdDiasMaximoAnteriores { get; set; }
        public int? BusDistanciaAfastamento { get; set; }

        /// <summary>
        /// Navigation collections to the company's users and manual sectors. They are declared
        /// virtual, which lets Entity Framework proxies load them on access when lazy loading is
        /// enabled.
        /// </summary>
        public virtual ICollection<Usuario> Usuarios { get; set; }
        public virtual ICollection<SetorManual> SetoresManuais { get; set; }
    }
}
