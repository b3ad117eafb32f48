using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Sequência de apontamentos de uma mesma função; NomeFuncao guarda a posição da função na
    /// macro árvore. Clone copia a lista, não os apontamentos.
    /// </summary>
    public class FuncaoApontamento : ICloneable
    {
        public string NomeFuncao { get; set; }

        public List<ApontamentosVeiculo> Apontamentos { get; set; }

        public object Clone()
        {
            var clone = (FuncaoApontamento)MemberwiseClone();
            clone.Apontamentos = Apontamentos != null ? new List<ApontamentosVeiculo>(Apontamentos) : null;
            return clone;
        }
    }
}
