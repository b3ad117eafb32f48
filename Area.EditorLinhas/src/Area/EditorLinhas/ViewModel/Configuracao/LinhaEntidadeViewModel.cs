/*
 * Holds a line entity for the editor. Four boolean properties read string flags, where only "T"
 * counts as true, and cache the result. Json.NET serializes the boolean forms and skips the raw
 * strings.
 */
using System;
using Dominio.EditorLinhas.ObjetoValor;
using Newtonsoft.Json;

namespace Area.EditorLinhas.ViewModel.Configuracao
{
    /// <summary>
    /// Representação da entidade Linha
    /// </summary>
    public class LinhaEntidadeViewModel
    {
        #region Propriedades

        /// <summary>
        /// Each field stays null until its property is first read or set. After that, changing the
        /// matching string flag has no effect on the cached value.
        /// </summary>
        private bool? isApagado;
        private bool? hasPossuiPontoControle;
        private bool? hasPossuiRegraSentido;
        private bool? isEditando;

        public int Codigo { get; set; }
        public int CodigoGrupoEntidade { get; set; }
        public int? PontoControleLatitude { get; set; }
        public int? PontoControleLongitude { get; set; }
        public int? PontoControleRaio { get; set; }
        public int? Tipo { get; set; }

        public bool IsApagado
        {
            get
            {
                // "T" gives true. "t", "F", an empty string and null all give false, because
                // string Equals is ordinal and case-sensitive. If this is read before Apagado is
                // assigned, false is cached for good.
                if (isApagado == null) isApagado = "T".Equals(Apagado);
                return isApagado.Value;
            }
            // Setting the property overrides the string flag without changing Apagado. Later reads
            // return this value.
            set { isApagado = value; }
        }

        public bool HasPossuiPontoControle
        {

            get
            {
                if (hasPossuiPontoControle == null) hasPossuiPontoControle = "T".Equals(PossuiPontoControle);
                return hasPossuiPontoControle.Value;
            }
            set { hasPossuiPontoControle = value; }

        }

        public bool HasPossuiRegraSentido
        {
            get
            {
                if (hasPossuiRegraSentido == null) hasPossuiRegraSentido = "T".Equals(PossuiRegraSentido);
                return hasPossuiRegraSentido.Value;
            }
            set { hasPossuiRegraSentido = value; }
        }
        public bool IsEditando { 
            get
            {
               if(isEditando == null) isEditando = "T".Equals(Editando);
                return isEditando.Value;
            }
            set { isEditando = value; }
        }

        /// <summary>
        /// Json.NET skips the string flags. When a model is deserialized they stay null, so each
        /// boolean is false unless the JSON sets it directly.
        /// </summary>
        [JsonIgnore]
        public string Apagado { get; set; }
        [JsonIgnore]
        public String Editando { get; set; }
        [JsonIgnore]
        public String PossuiPontoControle { get; set; }
        [JsonIgnore]
        public String PossuiRegraSentido { get; set; }

        public TerminalCoordenadaOV Terminal { get; set; }
        public String Descricao { get; set; }
        #endregion
    }
}
