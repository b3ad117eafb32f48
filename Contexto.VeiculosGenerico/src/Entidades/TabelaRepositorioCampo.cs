/*
 * One field value of a TabelaRepositorio, linked by CodigoTabelaRepositorio, with separate string,
 * integer and float value slots and optional macro codes.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.VeiculosGenerico.Entidades
{
    [Serializable]
    public class TabelaRepositorioCampo
    {
        public Int32 Codigo { get; set; }
        public Int32 CodigoTabelaRepositorio { get; set; }
        public Int32? CodigoMacroArvore { get; set; }
        public String ValorString { get; set; }
        public Int32? ValorInteiro { get; set; }
        public Single? ValorFloat { get; set; }
        public Int32? CodigoMacroValorValido { get; set; }
    }
}
