using System;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.RD.Tipos;

namespace Contexto.RD.Entidades
{
    /// <summary>
    /// Audit record of an action on a manual entry or an executed run.
    /// </summary>
    public class SetorManualHistorico
    {
        #region Propriedades

        /// <summary>
        ///     Código do histórico
        /// </summary>
        public int Codigo { get; set; }

        /// <summary>
        ///     Código do setor manual
        /// </summary>
        public int? CodigoSetorManual { get; set; }

        /// <summary>
        ///     Código do setor realizado
        /// </summary>
        public int? CodigoSetorRealizado { get; set; }

        /// <summary>
        ///     Código do usuário que realizou a ação
        /// </summary>
        public int CodigoUsuario { get; set; }

        /// <summary>
        ///     Código do tipo do histórico (Visualização, Criação, Modificação, Reprovação)
        /// </summary>
        public TiposHistoricos Tipo { get; set; }

        /// <summary>
        ///     Data/Hora da inserção
        /// </summary>
        public DateTime DataHora { get; set; }

        /// <summary>
        ///     Indica se o setor manual foi homologado
        /// </summary>
        public TiposLogicos Homologado { get; set; }

        /// <summary>
        ///     Nome do usuário que criou/alterou/visualizou o apontamento. 
        /// </summary>
        public string NomeUsuario { get; set; }

        /// <summary>
        ///     Indica se a RD foi reprovada ('T' ou 'F'); sem valor quando o histórico não trata de reprovação.
        /// </summary>
        [NotMapped]
        public char Reprovado
        {
            get { return string.IsNullOrEmpty(this.ReprovadoFlag) ? '\0' : this.ReprovadoFlag[0]; }
            set { this.ReprovadoFlag = value == '\0' ? null : value.ToString(); }
        }

        /// <summary>
        ///     Valor gravado de Reprovado
        /// </summary>
        public string ReprovadoFlag { get; set; }

        #endregion

        #region Navegacao
        /// <summary>
        ///     Setor manual relacionado
        /// </summary>
        public virtual SetorManual SetorManual { get; set; } 
        #endregion
    }
}
