/*
 * Serializable line with code, description and identifier.
 */
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class LinhaDE
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
    }
}
