/*
 * Plain carrier linking an FCV code and a terminal code to a garage name.
 */
namespace Dominio.Operacao.ObjetoValor
{
    public class DtoGaragem
    {
        public int CodigoFcv { get; set; }
        public int CodigoTerminal { get; set; }
        public string Garagem { get; set; }
    }
}
