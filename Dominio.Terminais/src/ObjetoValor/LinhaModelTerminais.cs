/*
 * Pairs a description with a parent code stored as a string.
 */
namespace Dominio.Terminais.ObjetoValor
{
    public class LinhaModelTerminais
    {
        public string Descricao { get; set; }
        public string CodigoPai { get; set; }
    }
}
