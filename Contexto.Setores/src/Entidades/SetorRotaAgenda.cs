/*
 * Serializable weekly schedule for one route, found by CodigoRota, with one string value for each
 * of the seven weekdays.
 */
using System;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class SetorRotaAgenda
    {
        #region Propriedades

        public int Codigo { get; set; }

        public int CodigoRota { get; set; }

        /// <summary>
        /// The class does not limit which values a weekday string may hold.
        /// </summary>
        public string Segunda { get; set; }

        public string Terca { get; set; }

        public string Quarta { get; set; }

        public string Quinta { get; set; }

        public string Sexta { get; set; }

        public string Sabado { get; set; }

        public string Domingo { get; set; }

        #endregion
    }
}
