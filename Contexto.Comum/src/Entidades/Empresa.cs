/*
 * Holds one empresa's registration, address and a wide set of per-company settings, in a flat
 * shape with no behaviour of its own. Yes/no options are strings, counts and distances are int?,
 * and time values are split between TimeSpan? and DateTime? fields. Usuarios is the only
 * navigation member. It is a virtual collection, so a proxy-generating mapper can override it.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.Enumeradores;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Comum.Entidades
{
    public class Empresa
    {
        /// <summary>
        /// Sets nothing. Strings and nullable fields start null, Codigo and CodigoInstancia start
        /// at 0, and Usuarios stays null until it is assigned or loaded.
        /// </summary>
        public Empresa()
        {
        }

        public int Codigo { get; set; }
        public System.String Descricao { get; set; }
        public System.String RazaoSocial { get; set; }
        public System.String CNPJ { get; set; }
        public System.String EnderecoRua { get; set; }
        /// <summary>
        /// Nullable int, so only a numeric street number, or no value, fits here.
        /// </summary>
        public System.Nullable<int> EnderecoNumero { get; set; }
        public System.String EnderecoBairro { get; set; }
        public System.String EnderecoCidade { get; set; }
        public System.String EnderecoCep { get; set; }
        public System.String Ativa { get; set; }
        public System.String EnderecoUf { get; set; }
        public System.String EnderecoComplemento { get; set; }
        public System.String Apelido { get; set; }
        public System.String TipoEmpresa { get; set; }
        public int CodigoInstancia { get; set; }
        public System.String Visibilidade { get; set; }
        public System.String AlarmeNivelAlto { get; set; }
        public System.String AlarmeNivelMedio { get; set; }
        public System.String AlarmeNivelBaixo { get; set; }
        public System.String ChaveGoogle { get; set; }
        public System.String LogoTipoFormato { get; set; }
        public System.String UsarDataSul { get; set; }
        public System.String NomeUsuarioDataSul { get; set; }
        public System.String SenhaDataSul { get; set; }
        public System.String ChaveDataSul { get; set; }
        public System.String NamespaceDatasul { get; set; }
        public System.Nullable<int> CidadePadrao { get; set; }
        public System.String MapaInicial { get; set; }
        /// <summary>
        /// Four compression levels, each nullable on its own. Nothing in the class requires them to
        /// be ordered or filled together.
        /// </summary>
        public System.Nullable<int> CompressaoNivel1 { get; set; }
        public System.Nullable<int> CompressaoNivel2 { get; set; }
        public System.Nullable<int> CompressaoNivel3 { get; set; }
        public System.Nullable<int> CompressaoNivel4 { get; set; }
        public System.String UsarAniel { get; set; }
        public System.String UtilizaGrupoCg { get; set; }
        public System.String Senha { get; set; }
        public System.String Email { get; set; }
        /// <summary>
        /// Mail server settings. The port is int?, while the authentication and SSL choices are
        /// strings, so the type does not fix their accepted values.
        /// </summary>
        public System.String ServidorEmail { get; set; }
        public System.Nullable<int> PortaEmail { get; set; }
        public System.String AutenticacaoEmail { get; set; }
        public System.String UsuarioEmail { get; set; }
        public System.String SenhaEmail { get; set; }
        public System.String SSL { get; set; }
        public System.String MetodoSSL { get; set; }
        public System.Nullable<int> BusTerminalSaida { get; set; }
        public System.Nullable<int> BusCompressaoEntlinhaAtiva { get; set; }
        public System.Nullable<int> BusCompressaoEntlinhaInativa { get; set; }
        public System.Nullable<int> BusCompressaoSaida { get; set; }
        public System.Nullable<int> BusItinerarioSaida { get; set; }
        public System.Nullable<int> BusItinerarioDistancia { get; set; }
        /// <summary>
        /// BusComboioTolerTempo and BusHoraDelLinhasFinalizadas are TimeSpan?, but the Bus
        /// tolerance and delta fields below are DateTime?. Code reading those later fields gets a
        /// full date and time, not a duration.
        /// </summary>
        public System.Nullable<System.TimeSpan> BusComboioTolerTempo { get; set; }
        public System.Nullable<int> BusComboioTolerDistanciaMet { get; set; }
        public System.Nullable<System.TimeSpan> BusHoraDelLinhasFinalizadas { get; set; }
        public System.Nullable<int> BusPercentualCalcPrevisao { get; set; }
        public System.Nullable<int> BusItinerarioEntrada { get; set; }
        public System.String UsarChrome { get; set; }
        public System.Nullable<System.DateTime> BusPrevisaoDeltaChegadaAD { get; set; }
        public System.Nullable<System.DateTime> BusPrevisaoDeltaChegadaAT { get; set; }
        public System.Nullable<System.DateTime> BusTolerDeltaChegAtrasada { get; set; }
        public System.Nullable<System.DateTime> BusTolerDeltaSaidaAtrasada { get; set; }
        public System.Nullable<System.DateTime> BusTolerDeltaSaidaAdiantada { get; set; }
        public System.Nullable<System.DateTime> BusTolerDeltaChegAdiantada { get; set; }
        public System.Nullable<System.DateTime> BusToleranciaChegAtrasada { get; set; }
        public System.Nullable<System.DateTime> BusToleranciaSaidaAdiantada { get; set; }
        public System.Nullable<System.DateTime> BusToleranciaSaidaAtrasada { get; set; }
        public System.Nullable<System.DateTime> BusToleranciaChegAdiantada { get; set; }
        public System.String SinoticoVisibilidadeDIFF { get; set; }
        /// <summary>
        /// SinoticoDetalhesTempo is a TimeSpan? and SinoticoDetalhesDistancia an int?, so either,
        /// both or neither can be set.
        /// </summary>
        public System.Nullable<System.TimeSpan> SinoticoDetalhesTempo { get; set; }
        public System.Nullable<int> SinoticoDetalhesDistancia { get; set; }
        public System.Nullable<System.DateTime> BusTempoIniciaFcvSegundo_RT { get; set; }
        public System.Nullable<int> BusDistanciaAfastamento { get; set; }
        /// <summary>
        /// A string flag like Ativa. The class does not link the two.
        /// </summary>
        public System.String Apagado { get; set; }
        public System.Nullable<int> CodigoEmpresaPlanejamento { get; set; }
        public System.String UsarGMTOperacao { get; set; }

        /// <summary>
        /// Virtual, so a proxy-generating mapper can override it for lazy loading. It is null on a
        /// new instance until assigned or loaded.
        /// </summary>
        public virtual ICollection<Usuario> Usuarios { get; set; }
    }
}
