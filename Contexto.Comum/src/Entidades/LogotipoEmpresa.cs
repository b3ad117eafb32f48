/*
 * Serializable pair of an empresa code and its logo image as raw bytes.
 */
using System;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class LogotipoEmpresa
    {
        public int CodigoEmpresa { get; set; }
        public Byte[] Logotipo { get; set; }        
    }
}
