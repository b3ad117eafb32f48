/*
 * Pairs a company code with the sequence of Terminais value objects configured for it.
 */
using Dominio.Terminais.Enumeradores;
using System.Collections.Generic;

namespace Dominio.Terminais.ObjetoValor
{
    public class Configuracao
    {
        public int CodigoEmpresa { get; set; }
        public IEnumerable<Terminais> Terminais { get; set; }
    }
}
