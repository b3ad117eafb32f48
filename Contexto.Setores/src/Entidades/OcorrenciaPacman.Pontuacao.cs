using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{  
    /// <summary>
    /// Scored event raised for checkpoints; the Tipo letters select the level.
    /// </summary>
    [Serializable]
    public class OcorrenciaPacman
    {
        /// <summary>
        /// CÓdigo da ocorrencia do pacman
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        /// Código do pacman
        /// </summary>
        public int CodigoPacman { get; set; }

        /// <summary>
        /// DataHora em que ocorreu a ocorrencia do pacman
        /// </summary>
        public DateTime? DataHoraOcorrencia { get; set; }

        /// <summary>
        /// Tipo da Ocorrencia. S=Setor;R=Rota;T=Trecho;P=Pacman
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        /// Nota da pontuação do pacman. Este valor que será somado ao pontos de pontuação que será visível na tela de setores.
        /// </summary>
        public int Nota { get; set; }

        /// <summary>
        /// Informação da regra que gerou a ocorrencia
        /// </summary>
        public string Informacao { get; set; }

        /// <summary>
        /// Checkpoints linked to this event.
        /// </summary>
        public virtual ICollection<SetorRotaPacman> SetorRotaPacman { get; set; }
    }
}
