/*
 * Carries one task entry being edited: the chosen service subtype and unit codes with the lists
 * they are picked from, plus measure, observation and photo.
 */
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class TarefaApontamentoOV
    {
        public int Index { get; set; }
        public int Codigo { get; set; }
        public int CodigoTarefa { get; set; }
        public int CodigoTipoServico { get; set; }
        public IEnumerable<SubTipoServico> ListaSubTipoServico { get; set; }
        public int CodigoSubTipoServico { get; set; }
        public IEnumerable<Medidas> ListaUnidadesMedida { get; set; }
        /// <summary>
        /// The unit code is nullable, so an entry can have no unit.
        /// </summary>
        public Nullable<int> CodigoMedida { get; set; }
        public string DescricaoMedida { get; set; }
        public double? Medida { get; set; }
        public string Observacao { get; set; }
        public string FotoApontamento { get; set; }
    }
}
