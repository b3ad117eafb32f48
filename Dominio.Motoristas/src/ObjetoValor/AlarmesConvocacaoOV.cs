/*
 * Read model for one alarm linked to a convocation. It extends VinculoConvocacaoAlarme with
 * terminal and line data, and builds read-only display text from its own fields and the inherited
 * Status and InformacoesAdicionais.
 */
using System;
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.ObjetoValor;

namespace Dominio.Motoristas.ObjetoValor
{
    public class AlarmesConvocacaoOV : VinculoConvocacaoAlarme
    {
        public int CodigoRegistroTerminal { get; set; }

        public int CodigoLinha { get; set; }

        public string DescricaoTerminalOrigem { get; set; }

        public string DescricaoTerminalDestino { get; set; }

        /// <summary>
        /// Both terminal names must be present: origin "A" and destination "B" give "A &gt; B", and
        /// anything less gives empty text.
        /// </summary>
        public string Enlace => (!string.IsNullOrEmpty(DescricaoTerminalOrigem) && !string.IsNullOrEmpty(DescricaoTerminalDestino)) ? DescricaoTerminalOrigem + " > " + DescricaoTerminalDestino : string.Empty;

        public TimeSpan? TempoPermanencia { get; set; }

        /// <summary>
        /// Uses the Minutes and Seconds components, not totals, so hours are dropped. For example,
        /// 2min 5s shows "2min 5s", 45s shows "45s", and exactly one hour shows nothing.
        /// </summary>
        public string TempoPermanenciaDisplay => TempoPermanencia.HasValue && TempoPermanencia.Value.Minutes > 0 ? string.Format("(Tempo de permanência: {0}min {1}s)", TempoPermanencia.Value.Minutes, TempoPermanencia.Value.Seconds) : TempoPermanencia.HasValue && TempoPermanencia.Value.Seconds > 0 ? string.Format("(Tempo de permanência: {0}s)", TempoPermanencia.HasValue ? TempoPermanencia.Value.Seconds : 0) : string.Empty;

        /// <summary>
        /// InformacoesAdicionais holds two parts separated by '$'. "x$y" gives "x" here and "y" in
        /// TempoInfoAdicionais. Without a '$' the whole text lands here and the time part is empty.
        /// A null value throws NullReferenceException.
        /// </summary>
        public string InfoAdicionais => InformacoesAdicionais.Split('$')[0];

        public string TempoInfoAdicionais => InformacoesAdicionais.Split('$').Length > 1 ? InformacoesAdicionais.Split('$')[1] : string.Empty;

        public string StatusAlarme
        {
            get
            {
                // Unknown codes and null fall to the default and read "Inválido", the same as "I".
                switch (Status)
                {
                    case "D":
                        return "Deletado";
                    case "I":
                        return "Inválido";
                    case "A":
                        return "Abonado";
                    case "F":
                        return "Finalizado";
                    default:
                        return "Inválido";
                }
            }
        }

        public string TempoTotalAlarme { get; set; }

        public string ObservacaoTratamento { get; set; }
    }
}
