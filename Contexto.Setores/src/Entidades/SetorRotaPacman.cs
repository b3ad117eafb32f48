using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Checkpoint of a route, placed by sequence and radius around its coordinates.
    /// </summary>
    [Serializable]
    public class SetorRotaPacman
    {
        #region Propriedades

        /// <summary>
        ///     Código do pacman da rota
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código da rota
        /// </summary>
        public int CodigoRota { get; set; }

        /// <summary>
        ///     Sequência do pacman, indica qual a posição do pacman dentro da rota
        /// </summary>
        public int? Sequencia { get; set; }

        /// <summary>
        ///     Descrição da rua do pacman
        /// </summary>
        public string Rua { get; set; }

        /// <summary>
        ///     Descrição da transversal inicial do pacman
        /// </summary>
        public string TransversalInicio { get; set; }

        /// <summary>
        ///     Descrição da transversal final do pacman
        /// </summary>
        public string TransversalFim { get; set; }

        /// <summary>
        ///     Tipo do pacman
        /// </summary>
        public string Tipo { get; set; }

        /// <summary>
        ///     Raio do pacman
        /// </summary>
        public int? Raio { get; set; }

        /// <summary>
        ///     Latitude do pacman
        /// </summary>
        public int? Latitude { get; set; }

        /// <summary>
        ///     Longitude do pacman
        /// </summary>
        public int? Longitude { get; set; }

        /// <summary>
        /// Código do trecho
        /// </summary>
        public int? CodigoTrecho { get; set; }

        /// <summary>
        /// Armazena o cumprido do trecho.
        /// </summary>
        public string Cumprido { get; set; }

        /// <summary>
        /// DataHora referente ao encerramento do setor com base no cumprimento de ontem.
        /// </summary>
        public DateTime? DataHora { get; set; }

        /// <summary>
        /// Active flag stored as text.
        /// </summary>
        public string Ativo { get; set; }

        #endregion

        #region Navegacao

        /// <summary>
        ///     Rota
        /// </summary>
        public virtual SetorRota SetorRota { get; set; }

        /// <summary>
        ///     Inconformidades vinculadas ao pacman
        /// </summary>
        public virtual ICollection<SetorInconformidadePacman> InconformidadePacmans { get; set; }

        /// <summary>
        ///     Cumprimentos vinculados ao pacman
        /// </summary>
        public virtual ICollection<SetorCumprimentoPacman> CumprimentoPacmans { get; set; }

        /// <summary>
        ///     Contestações do trecho
        /// </summary>
        public virtual ICollection<ContestacaoTrecho> ContestacaoTrecho { get; set; }

        /// <summary>
        ///     Ocorrências referentes ao Pacman.
        /// </summary>
        public virtual ICollection<OcorrenciaPacman> OcorrenciaPacman { get; set; }

        #endregion
    }
}
