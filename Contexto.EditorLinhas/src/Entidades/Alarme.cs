/*
 * Serializable alarm record that ties a company, a technology and an optional operation code to
 * its AlarmeEvento collection and to an OperacaoTecnologia navigation.
 */
namespace Contexto.EditorLinhas.Entidades
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class Alarme
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Modelo { get; set; }
        public string Apagado { get; set; }
        public int CodigoTecnologia { get; set; }
        /// <summary>
        /// Nullable, unlike the other codes, so an alarm can exist with no operation.
        /// </summary>
        public Nullable<int> CodigoOperacoes { get; set; }

        public virtual System.Collections.Generic.ICollection<AlarmeEvento> AlarmesEventos { get; set; }
        public virtual OperacaoTecnologia OperacaoTecnologia { get; set; }
    }
}
