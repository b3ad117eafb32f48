using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    #region Setores

	/// <summary>
	/// Service sector planned for a macro sector, with its tolerance rules and display colors.
	/// </summary>
	[Serializable]
    public class Setor
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoMacroSetor { get; set; }
        public int CodigoTipo { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }
        public int? Cor { get; set; }

        /// <summary>
        ///    Apagado
        /// </summary>
        public string Apagado { get; set; }
        public string Garagem { get; set; }
        public string Frequencia { get; set; }
        public string Turno { get; set; }
        public string ChaveEstrangeira { get; set; }

        /// <summary>
        ///     Define a ocorrência pacman do setor.
        /// </summary>
        public string VerificaPacman { get; set; }

        /// <summary>
        ///     Define se o setor está ativo
        /// </summary>
        public string Ativo { get; set; }


        public string VerificaInconformidade { get; set; }
        
        /// <summary>
        /// Hora mínima de tolerância de violação
        /// </summary>
        public DateTime? ToleranciaTipoMinimo { get; set; }

        /// <summary>
        /// Hora máxima de tolerância de violação
        /// </summary>
        public DateTime? ToleranciaTipoMaximo { get; set; }

        /// <summary>
        /// Distância mínima de tolerância de violação
        /// </summary>
        public int? ToleranciaDistanciaMinima { get; set; }

        /// <summary>
        /// Distância máxima de tolerância de violção
        /// </summary>
        public int? ToleranciaDistanciaMaxima { get; set; }

        /// <summary>
        /// Cor da violção de tolerância de tipo mínimo
        /// </summary>
        public string CorTipoMin { get; set; }

        /// <summary>
        /// Cor da violção de tolerância de tipo máximo
        /// </summary>
        public string CorTipoMax { get; set; }

        /// <summary>
        /// Cor da violção de tolerância de distância mínima
        /// </summary>
        public string CorDistanciaMinima { get; set; }

        /// <summary>
        /// Cor da violção de tolerância de distância máxima
        /// </summary>
        public string CorDistanciaMaxima { get; set; }

        /// <summary>
        /// Coordinates are stored as integers, like every other latitude and longitude in these
        /// entities.
        /// </summary>
        public int? CentroLatitude { get; set; }
        public int? CentroLongitude { get; set; }
        public int? Crc { get; set; }
        public string VerificaTrechoDesabilitado { get; set; }

        #endregion

        #region Navegacao

        /// <summary>
        ///     Áreas de um setor
        /// </summary>
        public virtual ICollection<SetorArea> Areas { get; set; }

        /// <summary>
        ///     Setores manuais vinculados ao setor
        /// </summary>
        public virtual ICollection<SetorManual> SetoresManuais { get; set; }
        #endregion
    }

    #endregion
}
