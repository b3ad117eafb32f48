/*
 * Carries an operation code and a flag for RFID search.
 */
namespace Area.Operacao.Models
{
    public class OperacaoModel
    {
        public int Codigo { get; set; }
        public bool PesquisaRfid { get; set; }
    }
}
