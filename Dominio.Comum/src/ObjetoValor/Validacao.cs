/*
 * Accumulates validation error messages. It starts successful with an empty list. Adding any error
 * sets Sucesso to false, and no method here sets it back to true.
 */
using System.Collections.Generic;

namespace Dominio.Comum.ObjetoValor
{
    public class Validacao
    {
        public Validacao()
        {
            Sucesso = true;
            Erros = new List<string>();
        }
        public bool Sucesso { get; set; }
        public List<string> Erros { get; set; }

        public void AdicionarErro(string error)
        {
            Erros.Add(error);
            Sucesso = false;
        }

        public bool PossuiErro()
        {
            return !Sucesso;
        }
    }
}
