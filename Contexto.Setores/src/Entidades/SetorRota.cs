using Contexto.Setores.Objetos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Setores.Entidades
{
    /// <summary>
    /// Planned route of a sector, with its checkpoints and segments.
    /// </summary>
    [Serializable]
    public class SetorRota
    {
        /// <summary>
        /// Creates the color holder so callers never see it null after construction.
        /// </summary>
        public SetorRota()
        {
            // Not persisted; the colors are filled at runtime.
            this.CorSetorRota = new CorViagem();
        }

        /// <summary>
        ///     Objeto que armazena as cores da viagem.
        /// </summary>
        [NotMapped]
        public CorViagem CorSetorRota { get; set; }

        #region Propriedades

        /// <summary>
        ///     Código da rota
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor
        /// </summary>
        public int CodigoSetor { get; set; }

        /// <summary>
        ///     Descrição da rota
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        ///     Descrição abreviada da rota
        /// </summary>
        public string Apelido { get; set; }

        /// <summary>
        ///     Cor da rota
        /// </summary>
        public int? Cor { get; set; }

        /// <summary>
        ///    Apagado
        /// </summary>
        public string Apagado { get; set; }

        /// <summary>
        /// Indica se a rota está ativa
        /// </summary>
        public string Ativo { get; set; }

        /// <summary>
        /// Sequence start, checksum and last point are stored as raw integers with no validation
        /// here.
        /// </summary>
        public int? InicioSequencia { get; set; }
        public int? Crc { get; set; }
        public string ModoEdicao { get; set; }
        public int? UltimoPonto { get; set; }
        public DateTime? DataAtivacao { get; set; }

        /// <summary>
        /// Mostra se a rota foi processada ou não
        /// </summary>
        public string Processado { get; set; }

        /// <summary>
        ///     Indica se os pacmans do setor serão seletivos (Serão validados apenas os pacmans vinculados aos trechos) 
        /// </summary>
        public string PacmanSeletivo { get; set; }

        public string Minerado { get; set; }

        /// <summary>
        /// Armazena a data de ativação da rota
        /// </summary>
        public DateTime? DataHoraUltAtivacao { get; set; }

        /// <summary>
        /// Armazena a data de desativação da rota
        /// </summary>
        public DateTime? DataHoraUltDesativacao { get; set; }

        /// <summary>
        ///     Distancia para buscar mais iniciais e ultimos veiculos
        /// </summary>
        [NotMapped]
        public int Distancia { get; set; }

        #endregion

        #region Navegacao

        /// <summary>
        ///     Pacmans da rota
        /// </summary>
        public virtual ICollection<SetorRotaPacman> Pacmans { get; set; }

        /// <summary>
        /// Route segments, each one ordered by its own Sequencia.
        /// </summary>
        public virtual ICollection<SetorRotaTrecho> SetorRotaTrecho { get; set; }

        #endregion
    }

}
