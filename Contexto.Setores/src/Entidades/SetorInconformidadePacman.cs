using System;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Checkpoint inside a non-compliance, with its own met flag.
    /// </summary>
    [Serializable]
    public class SetorInconformidadePacman
    {       
        #region Propriedades
        /// <summary>
        /// Código da inconformidade do pacman
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código da inconformidade
        /// </summary>
        public int CodigoInconformidade { get; set; }

        /// <summary>
        /// Código do pacman
        /// </summary>
        public int CodigoPacman { get; set; }

        /// <summary>
        /// Indica se o pacman foi cumprido ou não
        /// </summary>
        public string Cumprido { get; set; }

        #endregion

        #region Navegacao
        /// <summary>
        /// Pacman relacionado
        /// </summary>
        public virtual SetorRotaPacman SetorRotaPacman { get; set; } 
        #endregion
    }
}
