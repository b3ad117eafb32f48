/*
 * Carries a single code.
 */
namespace Dominio.EditorRotas.ObjetoValor
{
    public class RotaProcedure
    {
        #region Properties

        public int Codigo { get; set; }
        
        #endregion       
    }
}
