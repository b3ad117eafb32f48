using Dominio.EditorLinhas.ObjetoValor;
using System.Collections.Generic;

namespace Dominio.EditorLinhas.Especificacao.Comparador
{
    /// <summary>
    /// Two stops count as equal when CodigoGrupoEntidade matches, and the hash is taken from
    /// CodigoGrupoEntidade too. A null argument throws.
    /// </summary>
    public class ComparadorPontoCoordenado : IEqualityComparer<PontoOnibusCoordenadasOV>
    {
        public static readonly ComparadorPontoCoordenado Instance = new ComparadorPontoCoordenado();

        public bool Equals(PontoOnibusCoordenadasOV x, PontoOnibusCoordenadasOV y)
        {
            return x.CodigoGrupoEntidade == y.CodigoGrupoEntidade;
        }

        public int GetHashCode(PontoOnibusCoordenadasOV obj)
        {
            return obj.CodigoGrupoEntidade.GetHashCode();
        }
    }
}
