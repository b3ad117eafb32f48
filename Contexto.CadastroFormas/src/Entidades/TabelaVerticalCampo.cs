/*
 * A described field of the vertical table given by CodigoTabela, with a string flag.
 */
using System;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class TabelaVerticalCampo
    {
        public int Codigo { get; set; }

        public int CodigoTabela { get; set; }

        public string Apagado { get; set; }

        public string Descricao { get; set; }
    }
}
