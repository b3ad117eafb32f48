/*
 * Describes an active panel, with origin terminal, terminal, panel and line codes kept as strings,
 * alongside link count, template and a TiposLogicos display flag.
 */
using System;
using Contexto.Terminais.Tipos;

namespace Dominio.Terminais.ObjetoValor
{
    public class PainelAtivo
    {
        public string CodigoTerminalOrigem { get; set; }
        public string CodigoTerminal { get; set; }
        public string CodigoPainel { get; set; }
        public string Linha { get; set; }
        public Int32 QtdEnlaces { get; set; }
        public int CodigoTemplate { get; set; }
        public string DescricaoTemplate { get; set; }
        public TiposLogicos ExibeTextoDentroEnum { get; set; }
    }
}
