/*
 * Extends a periodic vehicle reading with the columns of a vehicle grid, each titled through
 * AttrColumnGrid. Most display properties are computed on every read. Stopped time runs from
 * DataHoraParado, or else DataHora, up to the current local clock. Its colour and the ignore rule
 * come from the HelperTempoParado singleton, keyed by CodigoEmpresa and TipoVeiculo. Values
 * therefore change between reads and depend on settings stored in that helper beforehand.
 */
using Aplicacao.Geral.Componente.Estrutura;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.ObjetoValor.Eventos;
using Dominio.SetoresShape.ObjetoValor.Helpers;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dominio.SetoresShape.ObjetoValor
{
    public class VeiculoItemGrid : VeiculoPeriodico
    {
        #region Propriedades

        [AttrColumnGrid("Tipo")]
        public int TipoVeiculo { get; set; }

        [AttrColumnGrid("Identificador")]
        public string Identificador { get; set; }

        [AttrColumnGrid("Veículo")]
        public string Descricao { get; set; }

        [AttrColumnGrid("Placa")]
        public string Placa { get; set; }
        public int CodigoEmpresa { get; set; }

        [AttrColumnGrid("Número de Série")]
        public string NumeroSerie { get; set; }

        /// <summary>
        /// These two columns show the base class's Conectado and Ignicao values.
        /// </summary>
        [AttrColumnGrid("AVL")]
        public string StatusConectado { get { return this.Conectado; } set { var valor = value; }}

        [AttrColumnGrid("Ignição")]
        public string StatusIgnicao { get { return this.Ignicao; } set { string valor = value; }}
        [AttrColumnGrid("Data/Hora")]
        public string DataHoraUltimoPeriodico
        {
            get
            {
                // Without a timestamp the column shows DateTime.MinValue formatted, not an empty
                // cell.
                if (DataHora.HasValue)
                    return string.Format("{0:dd/MM/yyyy HH:mm:ss}", this.DataHora.Value);
                else
                    return string.Format("{0:dd/MM/yyyy HH:mm:ss}", DateTime.MinValue);
            }
            set { var valor = value; }
        }

        [AttrColumnGrid("Velocidade")]
        public string VelocidadeDisplay {
            get
            {
                string velocidadeStatus = "0 km/h";
                // A null speed shows as 0 km/h, the same as a stopped vehicle.
                if (this.Velocidade != null)
                    velocidadeStatus = string.Format("{0} km/h", this.Velocidade.Value);
                return velocidadeStatus;
            }
        }
        [AttrColumnGrid("Tempo Parado")]
        public string TempoParado {
            // Ignored types and any nonzero speed show 00:00h, while a null speed or a stopped
            // vehicle with no timestamp shows --:--. Under a day the text is hours and minutes, so
            // 2 h 5 min gives 02:05h. From one day on only whole days appear, so 1 day 20 h gives
            // 1 dia(s).
            get
            {
                if (!IgnorarTempoParado)
                {
                    if (Velocidade != null)
                    {
                        if (Velocidade == 0)
                        {
                            if ( TempoCalculado.HasValue )
                            {
                                if (TempoCalculado.Value.Days < 1)
                                    return String.Format("{0:00}:{1:00}h", TempoCalculado.Value.Hours, TempoCalculado.Value.Minutes);
                                var totalDias = TempoCalculado.Value.Days;
                                return totalDias + " dia(s)"; //show Days
                            }
                            return "--:--";
                        }
                        return "00:00h";
                    }
                    return "--:--";
                }
                else return "00:00h";
            }
        }

        [AttrColumnGrid("Grupo de Controle")]
        public IEnumerable<GrupoControleVeiculo> GrupoControle { get; set; }
        public string Motorista { get; set; }
        public int CodigoOperacao { get; set; }
        public string DescricaoOperacao { get; set; }
        [AttrColumnGrid("Operação")]
        public IEnumerable<OperacaoVinculadaVeiculo> OperacoesVinculadasVeiculo { get; set; }
        public DateTime? DataUltimoAlarme { get; set; }

        public DateTime? DataHoraParado { get; set; }

        /// <summary>
        /// Fractional minutes, so 1 h 30 min 30 s gives 90.5. It is zero while moving or when no
        /// timestamp exists.
        /// </summary>
        public double TotalMinutosParado {
            get
            {
                if (!VerificadorVelocidade)
                    if (TempoCalculado != null)
                        return TempoCalculado.Value.TotalMinutes;
                return 0.0;
            }
        }

        public string CorTempoParado { get {
                if (!VerificadorVelocidade)
                    return HelperTempoParado.Instance.GetColorTempoParado(TempoCalculado, this.CodigoEmpresa, this.TipoVeiculo);
                return null;
            } }

        /// <summary>
        /// Subtracts DataHoraParado, or else DataHora, from DateTime.Now as given, ignoring their
        /// Kind. Null while moving or when neither time is set.
        /// </summary>
        public TimeSpan? TempoCalculado { get {
                if (!VerificadorVelocidade)
                {
                    if (DataHoraParado.HasValue)
                        return DateTime.Now - DataHoraParado.Value;
                    else if (DataHora.HasValue)
                        return DateTime.Now - DataHora.Value;
                }
                return null;
            } }

        /// <summary>
        /// Null, zero and negative speeds all count as not moving.
        /// </summary>
        public bool VerificadorVelocidade { get {
                return Velocidade != null && Velocidade > 0;
            } }

        /// <summary>
        /// Asks the helper on every read, so each TempoParado or TempoParadoTimestamp read takes
        /// the helper's lock.
        /// </summary>
        private bool IgnorarTempoParado { get {
            return HelperTempoParado.Instance.VerificarTipoVeiculoIgnorarTempoParado(this.CodigoEmpresa, this.TipoVeiculo);
            } }

        public string TipoDeVeiculo { get; set; }

		public long DataHoraTimestamp
		{
			get
			{
				// A missing DataHora yields tick 0, the earliest possible value, so such rows sort
				// first ascending.
				return DataHora != null ? DataHora.Value.Ticks : (new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
			}
		}

        public long TempoParadoTimestamp
        {
            get
            {
                // Zero for ignored types, moving vehicles or missing timestamps. Otherwise it is
                // the stopped duration in ticks, at 10,000,000 per second.
                return !IgnorarTempoParado ? TempoCalculado != null ? TempoCalculado.Value.Ticks : 0L : 0L;
            }
        }

        private static DateTime dateTimeStamp = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #endregion

    }
}
