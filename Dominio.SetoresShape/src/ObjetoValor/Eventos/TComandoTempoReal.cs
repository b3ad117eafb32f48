/*
 * Carries a vehicle code with a boolean status for a real-time command.
 */
namespace Dominio.SetoresShape.ObjetoValor.Eventos
{
    public class TComandoTempoReal
    {
        #region Propriedades
        public int CodigoVeiculo { get; set; }
        public bool Status { get; set; }
        #endregion
    }
}
