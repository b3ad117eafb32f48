/*
 * Transfer object for one alarm notice, carrying codes for the alarm, event, vehicle, device,
 * company and operation along with position, time, odometer, hourmeter, text fields and string
 * arrays for extra data. Nothing here computes or validates a value.
 */
using System;

namespace Dominio.VeiculosGenerico.ObjetoValor.Eventos
{
    public class TAvisoNovosAlarmes
    {
        public int CodigoAlarmeVeiculo { get; set; }
        public int CodigoAlarmeEvento { get; set; }
        public int CodigoVeiculo { get; set; }
        public int CodigoDispositivo { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoOperacao { get; set; }
        public int Latitude { get; set; }
        public int Longitude { get; set; }
        /// <summary>
        /// Both timestamps are set independently, and nothing in this type ties DataHora to
        /// DataHora_Original.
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
        /// The notify fields are strings here, whereas TAlarme holds its notify flags as booleans.
        /// </summary>
        public string NotificarRastVeiculos { get; set; }
        /// <summary>
        /// Array fields stay null, not empty, until they are assigned.
        /// </summary>
        public string[] Informacoes_Dinamicas { get; set; }
        public string NotificarRastSetores { get; set; }
        public string Motorista { get; set; }
        /// <summary>
        /// Hodometro is a whole int here, unlike the double in TPontoPeriodico and the split
        /// integer pair in VeiculoPeriodico.
        /// </summary>
        public int Hodometro { get; set; }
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
