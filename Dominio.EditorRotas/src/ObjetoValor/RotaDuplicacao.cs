/*
 * Names the source route, target sector, description and nickname for a route duplication, plus a
 * temporary-route flag.
 */
namespace Dominio.EditorRotas.ObjetoValor
{
    public class RotaDuplicacao
    {
        #region Properties

        public int CodigoRotaDuplicada { get; set; }

        public bool RotasTemp { get; set; }
        
        public string Descricao { get; set; }

        public string Apelido { get; set; }

        public int CodigoSetor { get; set; }

        #endregion       
    }
}
