/*
 * Holds one entry recorded against a task through CodigoTarefa: location codes, date, optional
 * coordinates, service type, status, an optional measure and its photos. Clone makes a shallow
 * copy.
 */
using System;
using System.Collections.Generic;

namespace Contexto.DemandaTarefa.Entidades
{
    public class TarefaApontamento : ICloneable
    {
        public int Codigo { get; set; }
        public int CodigoTarefa { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoBairro { get; set; }
        public DateTime Data { get; set; }
        public int? Latitude { get; set; }
        public int? Longitude { get; set; }
        public string Endereco { get; set; }
        public Tipos.StatusTarefa Status { get; set; }
        public string NomeStatus { get; set; }
        public int CodigoTipoServico { get; set; }
        public string Guid { get; set; }
        public Tipos.TiposLogicos EnderecoProspectado { get; set; }
        public int CodigoSubTipoServico { get; set; }
        /// <summary>
        /// CodigoMedida, DescricaoMedida and Medida are each optional and independent; nothing here
        /// ties the text to the code.
        /// </summary>
        public int? CodigoMedida { get; set; }
        public string DescricaoMedida { get; set; }
        public double? Medida { get; set; }
        public string Observacao { get; set; }

        public virtual Tarefa Tarefa { get; set; }
        public virtual ICollection<TarefaApontamentoFoto> FotoTarefas { get; set; }

        /// <summary>
        /// The copy shares FotoTarefas and Tarefa with the original, so changing one changes the
        /// other.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
