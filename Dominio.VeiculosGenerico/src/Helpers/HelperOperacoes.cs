using Contexto.VeiculosGenerico.Entidades;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Helpers
{
    /// <summary>
    /// Static list of operations; the setter also recomputes isFeriado.
    /// </summary>
    public static class HelperOperacoes
    {
        static List<Operacoes> _operacoes;
        public static List<Operacoes> Operacoes
        {
            get
            {
                return _operacoes;
            }

            set
            {
                _operacoes = value;
                // Assigning null throws here; isFeriado is set only when the start is at or before
                // now and the end is at or after now.
                _operacoes.ForEach(o => o.isFeriado = (o.HoraInicioVerao <= System.DateTime.Now && o.HoraFimVerao >= System.DateTime.Now));
            }
        }
    }
}
