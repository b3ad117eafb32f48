/*
 * A flat row of a user's routes with sector and route names and raw distances. Status and geocode
 * are plain ints here, not the enums used by the grid classes.
 */
namespace Dominio.EditorRotas.ObjetoValor
{
    using System;

    public class RotasUsuariosProc
    {
        #region Properties

        public int CodigoSetor { get; set; }
        public int CodigoRota { get; set; }
        public string MacroSetor { get; set; }
        public string Setor { get; set; }
        public string Descricao { get; set; }
        public string Rota { get; set; }
        /// <summary>
        /// Non-nullable, unlike GridEditorRotas, so a missing date cannot be told apart from
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataAtivacao { get; set; }
        public int Status { get; set; }
        public int Geocode { get; set; }
        public int Etapa { get; set; }
        public int QtdPacmans { get; set; }
        public int KmTotal { get; set; }
        public int KmColeta { get; set; }
        public int KmDeslocamento { get; set; }
        public int KmManual { get; set; }
        public int KmTotalSetor { get; set; }
        public int KmColetaSetor { get; set; }
        public int KmDeslocamentoSetor { get; set; }
        public int KmSetorManual { get; set; }
        /// <summary>
        /// Also non-nullable; the temporary-route flag that follows is text, not bool.
        /// </summary>
        public DateTime AgendamentoGeocode { get; set; }
        public string RotaTemp { get; set; }
        #endregion
    }

}
