/*
 * Holds one terminal stop of a LinhaTabela as a plain entity with no behaviour: planned arrival
 * and departure times are always present, realized ones are nullable, and string flags describe
 * each side of the stop. It points to its LinhaTabela by code and navigation, optionally to a
 * second LinhaTabela, a Linha and an Operacoes row, and holds collections of forms and vehicle
 * alarms.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Veiculos.Entidades
{
    [Serializable]
    public class LinhaTerminal
    {
        public int Codigo { get; set; }

        public DateTime ChegadaPrevista { get; set; }

        /// <summary>
        /// Nullable unlike ChegadaPrevista, so a row can exist with only the planned time;
        /// SaidaRealizada pairs with SaidaPrevista the same way.
        /// </summary>
        public DateTime? ChegadaRealizada { get; set; }

        public DateTime SaidaPrevista { get; set; }

        public DateTime? SaidaRealizada { get; set; }

        public string ExcluidoOperador { get; set; }

        public string DescricaoTerminal { get; set; }

        public string TerminalVigente { get; set; }

        public string IdentificadorTerminal { get; set; }

        public string IdentificadorProximoTerminal { get; set; }

        public int CodigoGrupoEntidade { get; set; }

        public string IdentificadorItinerario { get; set; }

        public string ChegadaAtrasada { get; set; }

        public string ChegadaAdiantada { get; set; }

        public string SaidaAtrasada { get; set; }

        public string SaidaAdiantada { get; set; }

        public string ChegadaAnulada { get; set; }

        public string SaidaAnulada { get; set; }

        public int? CodigoLinhaTabelaOrigem { get; set; }

        public string ChegadaVeiculo { get; set; }

        public string SaidaVeiculo { get; set; }

        public string ChegadaReprocesso { get; set; }

        public string SaidaReprocesso { get; set; }

        public string ChegadaSuprimida { get; set; }

        public string SaidaSuprimida { get; set; }

        public string ChegadaQuebraPlanejamento { get; set; }

        public string SaidaQuebraPlanejamento { get; set; }

        public string ChegadaAtrasoOperacao { get; set; }

        public string SaidaAtrasoOperacao { get; set; }

        /// <summary>
        /// Non-nullable code paired with the LinhasTabelas navigation below; the two should name
        /// the same LinhaTabela when both are set.
        /// </summary>
        public int CodigoLinhasTabelas { get; set; }

        public LinhaTabela LinhasTabelas { get; set; }

        /// <summary>
        /// This is a second reference to LinhaTabela, paired with the nullable
        /// CodigoLinhaTabelaOrigem, separate from LinhasTabelas.
        /// </summary>
        public LinhaTabela LinhaTabelaOrigem { get; set; }

        public int? CodigoOperacao { get; set; }

        public virtual Operacoes Operacao { get; set; }

        public virtual ICollection<LinhaTerminalForma> LinhasTerminaisFormas { get; set; }

        public virtual ICollection<VeiculoAlarme> VeiculosAlarmes { get; set; }

        /// <summary>
        /// Nullable, so a terminal may carry no Linha; the identifier and description strings
        /// beside it are kept apart from the Linha navigation.
        /// </summary>
        public int? CodigoLinha { get; set; }

        public string TerminalAvulso { get; set; }

        public string IdentificadorLinha { get; set; }

        public Linha Linha { get; set; }

        public string DescricaoLinha { get; set; }

        public float? VelocidadeMedia { get; set; }

        public int? Distancia { get; set; }

        public int? Hodometro1 { get; set; }

        public int? Hodometro2 { get; set; }

        public int? Horimetro { get; set; }
    }
}
