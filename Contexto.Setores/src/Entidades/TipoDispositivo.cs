/*
 * Serializable device type record tied to a technology code. Its flags, such as Rastreador and
 * Inativo, are plain strings, and Posicao is a non-nullable integer.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class TipoDispositivo
    {
        #region Properties

        public int Codigo { get; set; }

        public int CodigoTecnologia { get; set; }

        public string Descricao { get; set; }

        public string Apelido { get; set; }

        public string Rastreador { get; set; }

        /// <summary>
        ///     Apagado
        /// </summary>
        public string Apagado { get; set; }

        /// <summary>
        /// Posicao is not nullable, so a new instance holds 0 until it is set.
        /// </summary>
        public int Posicao { get; set; }

        public string Inativo { get; set; }

        public string Identificador { get; set; }

        #endregion
    }
}
