/*
 * Describes a rotograma section of a line: its speeds with and without rain, its stop and
 * time-restriction flags, and the sequence range it covers.
 */
using System;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação do rotograma da Linha
    /// </summary>
    public class LinhaRotogramaViewModel
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int VelocidadeSemChuva { get; set; }
        public int VelocidadeComChuva { get; set; }
        /// <summary>
        /// These flags stay raw strings. Unlike LinhaEntidadeViewModel, no boolean conversion
        /// happens here.
        /// </summary>
        public string ParadaPermitida { get; set; }
        public string PossuiRestricaoHorario { get; set; }
        /// <summary>
        /// Both times are optional. Nothing here checks their order or ties them to
        /// PossuiRestricaoHorario.
        /// </summary>
        public TimeSpan? RestricaoDe { get; set; }
        public TimeSpan? RestricaoAte { get; set; }
        /// <summary>
        /// The sequence bounds are not nullable, so they default to 0 when unset.
        /// </summary>
        public int SequenciaInicial { get; set; }
        public int SequenciaFinal { get; set; }
        public string Apagado { get; set; }

        #endregion
    }
}
