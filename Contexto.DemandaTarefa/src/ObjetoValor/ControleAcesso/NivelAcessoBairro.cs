using System;

namespace Contexto.DemandaTarefa.ObjetoValor.ControleAcesso
{
    /// <summary>
    /// Access scope at neighbourhood level; each code narrows the one before, from macro-sector
    /// down to neighbourhood.
    /// </summary>
    public class NivelAcessoBairro
    {
        public int CodigoMacroSetor { get; set; }
        public int CodigoRegiao { get; set; }
        public int CodigoSetor { get; set; }
        public int CodigoBairro { get; set; }

        /// <summary>
        /// Existing comment says access-level checks ignore this field.
        /// </summary>
        [NonSerialized]
        public int CodigoEquipe;//para fins agr o nivel acesso ignora essa prop
        [NonSerialized]
        public int CodigoVinculacaoTabelasEquipe;//para fins agr o nivel acesso ignora essa prop
    }
}
