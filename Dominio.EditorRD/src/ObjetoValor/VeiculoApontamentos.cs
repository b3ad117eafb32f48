using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Apontamentos de uma RD de um veículo, agrupados por função. ListaFuncoes traz a descrição
    /// de cada função pela sua posição na macro árvore.
    /// </summary>
    public class VeiculoApontamentos
    {
        public int CodigoSetorRealizado { get; set; }

        public int CodigoSetorManual { get; set; }

        public string Controle { get; set; }

        public DateTime DataExecucao { get; set; }

        public int CodigoVeiculo { get; set; }

        /// <summary>
        /// Descrição e identificador do veículo separados por "-".
        /// </summary>
        public string DescricaoVeiculo { get; set; }

        public int CodigoOperacao { get; set; }

        public string DescricaoOperacao { get; set; }

        public int CodigoMacro { get; set; }

        public string DescricaoMacro { get; set; }

        public Dictionary<string, string> ListaFuncoes { get; set; }

        public List<FuncaoApontamento> Apontamentos { get; set; }
    }
}
