/*
 * Associates a vehicle code with a control group code and its description.
 */
namespace Dominio.Veiculos.ObjetoValor
{
    public class GrupoControle
    {
        public int CodigoGrupoControle { get; set; }

        public int CodigoVeiculo { get; set; }

        public string DescricaoGrupoControle { get; set; }

    }
}
