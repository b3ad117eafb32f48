/*
 * Holds a single count value, Quantidade, as a plain data carrier.
 */
namespace Dominio.EditorRD.Servicos.Dados
{
    public class RdQuantidade
    {
        public int Quantidade { get; set; }
    }
}
