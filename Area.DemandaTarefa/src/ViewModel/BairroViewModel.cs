using System.Collections.Generic;
using Dominio.DemandaTarefa.ObjetoValor;

namespace Area.DemandaTarefa.ViewModel
{
    /// <summary>
    /// Um bairro (mapeado de TabelasDinamicas.Bairro) com suas demandas e os totais de demandas e
    /// tarefas.
    /// </summary>
    public class BairroViewModel
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int CodigoSetor { get; set; }

        public List<DemandaEdicao> Demandas { get; set; }
        public int PrioridadeAlta { get; set; }
        public int PrioridadeMedia { get; set; }
        public int PrioridadeBaixa { get; set; }
        public List<TipoDemanda> TiposDemandas { get; set; }

        public int QuantidadeTarefasBairro { get; set; }
        public int QuantidadeDiasSemTarefa { get; set; }
    }
}
