/*
 * Holds one company's settings as flat properties: identity and address, e-mail server settings,
 * map and compression levels, many Bus-prefixed tolerances, and flags. Many yes/no settings such
 * as Ativa, SSL and Apagado are strings rather than bool, so their encoding is decided by the code
 * that reads them. The four collections give the company's demands, tasks, vehicles and vehicle
 * types.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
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
        /// <summary>
        /// Ativa is a string flag; this class does not fix which values it accepts.
        /// </summary>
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
        /// <summary>
        /// CidadePadrao is a nullable int, so null means no default is stored, while MapaInicial is
        /// free text.
        /// </summary>
        public int? CidadePadrao { get; set; }
        public string MapaInicial { get; set; }        
        /// <summary>
        /// The four compression levels are independent nullable ints; nothing here orders or bounds
        /// them.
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
        /// <summary>
        /// PortaEmail is nullable, so a missing port reads as null rather than zero.
        /// </summary>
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
        /// <summary>
        /// Time-related settings use two types: these are TimeSpan?, but the Bus fields from
        /// BusPrevisaoDeltaChegadaAD on are DateTime?, so the two groups cannot be compared or
        /// assigned to each other directly.
        /// </summary>
        public TimeSpan? BusComboioTolerTempo { get; set; }
        public int? BusComboioTolerDistanciaMet { get; set; }
        public TimeSpan? BusHoraDelLinhasFinalizadas { get; set; }
        public int? BusPercentualCalcPrevisao { get; set; }
        public int? BusItinerarioEntrada { get; set; }
        public string UsarChrome { get; set; }
        public DateTime? BusPrevisaoDeltaChegadaAD { get; set; }
        public DateTime? BusPrevisaoDeltaChegadaAT { get; set; }
        public DateTime? BusTolerDeltaChegAtrasada { get; set; }
        public DateTime? BusTolerDeltaSaidaAtrasada { get; set; }
        public DateTime? BusTolerDeltaSaidaAdiantada { get; set; }
        public DateTime? BusTolerDeltaChegAdiantada { get; set; }
        public DateTime? BusToleranciaChegAtrasada { get; set; }
        public DateTime? BusToleranciaSaidaAdiantada { get; set; }
        public DateTime? BusToleranciaSaidaAtrasada { get; set; }
        public DateTime? BusToleranciaChegAdiantada { get; set; }
        public string SinoticoVisibilidadeDIFF { get; set; }
        public TimeSpan? SinoticoDetalhesTempo { get; set; }
        public int? SinoticoDetalhesDistancia { get; set; }
        public DateTime? BusTempoIniciaFcvSegundo_RT { get; set; }
        /// <summary>
        /// Apagado is a string flag, matching the Apagado field carried by most other entities
        /// here.
        /// </summary>
        public string Apagado { get; set; }

        /// <summary>
        /// Each entity in these collections carries CodigoEmpresa and an Empresa reference back to
        /// this class.
        /// </summary>
        public virtual ICollection<Demanda> Demandas { get; set; }
        public virtual ICollection<Tarefa> Tarefas { get; set; }
        public virtual ICollection<Veiculo> Veiculos { get; set; }
        public virtual ICollection<TipoVeiculo> TiposVeiculos { get; set; }
    }
}
