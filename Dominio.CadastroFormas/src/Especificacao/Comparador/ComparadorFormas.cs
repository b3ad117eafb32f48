/*
 * Equality comparer that treats two FormaOV values as the same form when their Codigo matches,
 * ignoring every other field. The shared Instance serves Distinct calls and set lookups, and the
 * hash is consistent with that equality.
 */
using System.Collections.Generic;

namespace Dominio.CadastroFormas.Especificacao.Comparador
{
    public class ComparadorFormas : IEqualityComparer<Dominio.CadastroFormas.ObjetoValor.FormaOV>
    {
        public static readonly ComparadorFormas Instance = new ComparadorFormas();

        public bool Equals(Dominio.CadastroFormas.ObjetoValor.FormaOV x, Dominio.CadastroFormas.ObjetoValor.FormaOV y)
        {
            return x.Codigo == y.Codigo;
        }

        public int GetHashCode(Dominio.CadastroFormas.ObjetoValor.FormaOV obj)
        {
            return obj.Codigo.GetHashCode();
        }
    }
}
