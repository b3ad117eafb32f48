using System;
using System.Collections.Generic;

namespace Dominio.EditorRD.ObjetoValor.EdicaoRD
{
    /// <summary>
    /// Uma função da RD com os seus apontamentos. Clone copia a lista, não os apontamentos.
    /// </summary>
    public class RDFuncaoEdicao : ICloneable
    {
        public int CodigoMacroFuncao { get; set; }

        public string NomeFuncao { get; set; }

        public string Posicao { get; set; }

        public IEnumerable<RDApontamento> OpcoesApontamentos { get; set; }

        public List<RDFuncaoApontamentoEdicao> ListaApontamentos { get; set; }

        public object Clone()
        {
            var clone = (RDFuncaoEdicao)MemberwiseClone();
            clone.ListaApontamentos = ListaApontamentos != null ? new List<RDFuncaoApontamentoEdicao>(ListaApontamentos) : null;
            return clone;
        }
    }
}
