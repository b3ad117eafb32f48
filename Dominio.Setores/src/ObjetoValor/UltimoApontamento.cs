/*
 * A vehicle's latest entry: vehicle code, control text and its sector status.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class UltimoApontamento
    {
        public int CodigoVeiculo { get; set; }
        public string Controle { get; set; }
        public StatusSetor StatusSetor { get; set; }
    }
}
