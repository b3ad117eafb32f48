/*
 * Pairs a stretch code with its description text.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class TrechoDescricao
    {
        public int CodigoTrecho { get; set; }
        public string Descricao { get; set; }
    }
}
