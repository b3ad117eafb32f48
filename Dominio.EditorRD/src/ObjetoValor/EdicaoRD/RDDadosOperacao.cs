using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor.EdicaoRD
{
    /// <summary>
    /// Cabeçalho da RD em edição: operação, macro, veículo, turno e as funções que podem ser apontadas.
    /// </summary>
    public class RDDadosOperacao
    {
        public string Controle { get; set; }

        public DateTime DataExecucaoSetorManual { get; set; }

        public ItemCheckbox Operacao { get; set; }

        public ItemCheckbox Macro { get; set; }

        public RDVeiculos Veiculo { get; set; }

        public int CodigoRDManual { get; set; }

        public int? CodigoSetorRealizado { get; set; }

        public IEnumerable<RDApontamento> OpcoesFuncoes { get; set; }

        public string Turno { get; set; }

        public int? CodigoTurno { get; set; }
    }
}
