/*
 * Serializable set of the operation codes, line codes and company code tied to a user.
 */
using System;
using System.Collections.Generic;


namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class UsuarioLinhasOperacoes
    {
        public List<int> ListaOperacoes { get; set; }
        public List<int> ListaLinhas { get; set; }
        public int CodigoEmpresa { get; set; }
    }
}
