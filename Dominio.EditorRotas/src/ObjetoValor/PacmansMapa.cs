/*
 * Describes a map marker of a route: integer coordinates, radius and sequence, a text active flag
 * and a displacement flag.
 */
#region using directives


#endregion

namespace Dominio.EditorRotas.ObjetoValor
{
    public class PacmansMapa
    {
        #region Properties

        public int Codigo { get; set; }

        public int? Latitude { get; set; }

        public int? Longitude { get; set; }

        public int? Raio { get; set; }

        public int? Sequencia { get; set; }

        public int CodigoRota { get; set; }

        public string Ativo { get; set; }

        public bool Deslocamento { get; set; }

        #endregion
    }
}
