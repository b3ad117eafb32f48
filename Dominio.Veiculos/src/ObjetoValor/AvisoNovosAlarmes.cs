/*
 * Flat, behavior-free notice of a vehicle alarm: codes, position, two timestamps, status, text
 * fields, meter readings and event identifiers.
 */
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    public class AvisoNovosAlarmes
    {
        public int CodigoAlarmeVeiculo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoOperacao { get; set; }
        /// <summary>
        /// Latitude and Longitude are ints, matching Alarme.
        /// </summary>
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        /// <summary>
        /// DataHora and DataHora_Original are independent values; nothing here keeps them in step.
        /// </summary>
        public DateTime DataHora { get; set; }
        public DateTime DataHora_Original { get; set; }
        public int Velocidade { get; set; }
        public string Logradouro { get; set; }
        public string Status { get; set; }
        public int NivelAcesso { get; set; }
        public int Prioridade { get; set; }
        public int CodigoinconformidadePacMan { get; set; }
        public string CodigoOS { get; set; }
        public int TipoAtraso { get; set; }

        public string Identificador { get; set; }
        public string Placa { get; set; }
        public string DescricaoAlarme { get; set; }
        public string DescricaOperador { get; set; }
        public string Operacao { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// The notification flags are strings here, whereas Alarme and AlarmeVeiculoAtualizacao
        /// hold them as bool, so values must be converted when mapping between these types.
        /// </summary>
        public string NotificarRastVeiculos { get; set; }
        /// <summary>
        /// Arrays start null, not empty, so check them before iterating.
        /// </summary>
        public string[] Informacoes_Dinamicas { get; set; }
        public string NotificarRastSetores { get; set; }
        public string Motorista { get; set; }
        /// <summary>
        /// Hodometro is nullable and may be absent, while Horimetro defaults to 0.
        /// </summary>
        public double? Hodometro { get; set; }
        public int Horimetro { get; set; }
        public int CodigoLinha { get; set; }
        public int RegraOrigem { get; set; }
        public int CodigoRegistroTerminal { get; set; }
        public int CodigoRegistroTerminalOcorrencia { get; set; }
        public string[] Adicionais { get; set; }

        public string IdentificadorEvento { get; set; }
        public string IdentificadorEventoConcatenado { get; set; }
        public int SincronizadorEvento { get; set; }
    }
}
