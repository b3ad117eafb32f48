/*
 * Pairs a sector code with its description and nickname.
 */
namespace Dominio.EditorRotas.ObjetoValor
{
    public class SetorDescricao
    {
        #region Properties

        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Apelido { get; set; }

        #endregion       
    }
}
