using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor.EdicaoRD
{
    /// <summary>
    /// RD aberta no módulo de edição: dados da operação e apontamentos agrupados por função.
    /// </summary>
    public class RDEdicao
    {
        public RDDadosOperacao DadosOperacao { get; set; }

        public List<RDFuncaoEdicao> Funcoes { get; set; }

        public bool Homologado { get; set; }

        public string Reprovado { get; set; }

        public string Observacao { get; set; }
    }
}
